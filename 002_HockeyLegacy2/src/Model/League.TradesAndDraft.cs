/*
 * Carries out trades, free-agent signings and the entry draft on the shared League state. Trade
 * checks a proposed swap against the salary cap, contract limits, pick ownership and pending offer
 * sheets. It then either queues the deal as an alert for the user's team or lets the other club
 * judge it by summed Value, and on acceptance moves players, picks and retained salary. ForceTrade
 * makes the same moves with none of those checks. FAChooseContract lets each player with offers
 * choose one, handling RFA compensation and user offer sheets, and AnswerUserOffer records how the
 * user's bid ended. PickSelection numbers next year's picks from the standings, and both Draft
 * overloads draft from those picks.
 */
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        /// <summary>
        /// Sends t1p and t1pi from t1 to t2, and t2p and t2pi from t2 to t1, only if every check
        /// passes and t2's side accepts. When retain is given it holds one percentage per traded
        /// player, t1's players first and then t2's, so it needs at least t1p.Count + t2p.Count
        /// entries. Returns the acceptance, or true when the deal was only queued for the user's
        /// team to answer.
        /// </summary>
        public static bool Trade(Team t1, Team t2,
            List<Player> t1p, List<Player> t2p,
            List<Pick> t1pi, List<Pick> t2pi,
            List<int> retain = null, Need n = null)
        {

            // verification collects the result of every rule below, so more than one error message
            // can be shown for one proposal. isAccept stays false whenever a rule fails.
            bool verification = true;
            bool isAccept = false;

            int playersofTeam1 = t1p.Count;
            int playersofTeam2 = t2p.Count;

            // Each retained amount is salary times percentage over 100, rounded to an int. A
            // 4,000,000 salary with retain 25 adds 1,000,000 to the sending side's total.
            int retainsalarytp1 = 0;
            int retainsalarytp2 = 0;
            if (retain != null)
            {
                for (int i = 0; i < t1p.Count; i++)
                {
                    if (retain[i] != 0)
                        retainsalarytp1 += Convert.ToInt32(t1p[i].Contract.Salary * retain[i] / 100.0f);
                }
                for (int i = 0; i < t2p.Count; i++)
                {
                    if (retain[i + t1p.Count] != 0)
                        retainsalarytp2 += Convert.ToInt32(t2p[i].Contract.Salary * retain[i + t1p.Count] / 100.0f);
                }
            }

            // t1's payroll after the deal is its current spend, plus incoming salaries, plus what
            // it keeps on the players it sends, minus its outgoing salaries, minus what t2 keeps
            // on the incoming players. Players without a contract add nothing.
            if ((t1.CapSpend + t2p.Where(x => x.Contract != null).Sum(x => x.Contract.Salary) + retainsalarytp1 -
                t1p.Where(x => x.Contract != null).Sum(x => x.Contract.Salary)) - retainsalarytp2 > SalaryCap)
            {
                Error.New(t1.ShortCity + " would be over the salary cap");
                verification = false;
            }
            if ((t2.CapSpend + t1p.Where(x => x.Contract != null).Sum(x => x.Contract.Salary) + retainsalarytp2 -
                t2p.Where(x => x.Contract != null).Sum(x => x.Contract.Salary)) - retainsalarytp1 > SalaryCap)
            {
                Error.New(t2.ShortCity + " would be over the salary cap");
                verification = false;
            }
            // Only players holding a contract count toward MaxContract. These two checks fail
            // silently, with no error message.
            if (t1.NumberContract + t2p.Where(x => x.Contract != null).ToList().Count -
                t1p.Where(x => x.Contract != null).ToList().Count > MaxContract)
            {
                verification = false;
            }
            if (t2.NumberContract + t1p.Where(x => x.Contract != null).ToList().Count -
                t2p.Where(x => x.Contract != null).ToList().Count > MaxContract)
            {
                verification = false;
            }

            // Every offered pick must currently belong to the team offering it.
            if (t1pi.Count(x => x.Owner != t1.ID) > 0 || t2pi.Count(x => x.Owner != t2.ID) > 0)
            {
                verification = false;
            }

            // A player named in a contract notification, which is an offer sheet, blocks the
            // trade. Each loop reports only the first such player on its side.
            for (int i = 0; i < t2p.Count; i++)
            {
                if (Notifications.Count(x => x.IsContract && x.Player.ID == t2p[i].ID) > 0)
                {
                    Error.New(t2p[i].FirstName + " " + t2p[i].LastName + " can't be traded because he has an offer sheet");
                    verification = false;
                    break;
                }
            }
            for (int i = 0; i < t1p.Count; i++)
            {
                if (Notifications.Count(x => x.IsContract && x.Player.ID == t1p[i].ID) > 0)
                {
                    Error.New(t1p[i].FirstName + " " + t1p[i].LastName + " can't be traded because he has an offer sheet");
                    verification = false;
                    break;
                }
            }

            // Picks marked not tradeable block the deal. Only one is named, and t1's side is
            // checked first.
            if (t1pi.Count(x => x.Tradeable == false) + t2pi.Count(x => x.Tradeable == false) > 0)
            {
                if (t1pi.Count(x => x.Tradeable == false) > 0)
                    Error.New(t1pi.First(x => x.Tradeable == false).ToString() + " can't be traded because it is involved in an offer sheet");
                else
                    Error.New(t2pi.First(x => x.Tradeable == false).ToString() + " can't be traded because it is involved in an offer sheet");
                verification = false;
            }

            if (verification)
            {
                // When the user's team is the receiving side, nothing moves yet. An Alert with
                // both sides and the proposing team is queued, and true is returned to say the
                // proposal passed the checks.
                if (t2.ID == League.USER_TEAM)
                {
                    string offerSheet = "";
                    foreach (Player p in t1p)
                        offerSheet += p.LastName + " ";
                    foreach (Pick p in t1pi)
                        offerSheet += p.ToString() + " ";
                    offerSheet += Environment.NewLine + " for " + Environment.NewLine;
                    foreach (Player p in t2p)
                        offerSheet += p.LastName + " ";
                    foreach (Pick p in t2pi)
                        offerSheet += p.ToString() + " ";
                    // The alert expires on the next day's ID, or on 0 when today is the last entry
                    // in DayList.
                    int ExpiresOn = League.Today.ID + 1 >= League.DayList.Count() ? 0 : League.Today.ID + 1;
                    Notifications.Add(new Alert(ExpiresOn, t2p, t1p, t2pi, t1pi, t1));
                    return verification;
                }

                // amountsend is the value t2 would get and amountreceive the value t2 would give
                // up. Both players and picks count.
                int amountsend = 0;
                int amountreceive = 0;

                amountsend = t1p.Sum(x => x.Value);
                amountreceive = t2p.Sum(x => x.Value);

                amountsend += t1pi.Sum(x => x.Value);
                amountreceive += t2pi.Sum(x => x.Value);

                // Small deals use a fixed margin. With 90 sent and 100 received, the total is 190
                // and the gap is 10, so the deal is accepted. With 80 sent and 110 received, the
                // gap is 30, so it is refused.
                if (Math.Abs(amountsend) + Math.Abs(amountreceive) <= 200)
                {
                    isAccept = (amountreceive - amountsend) <= 20;
                }
                else
                {
                    // Larger deals use a ratio. If TradeDifficulty were 1, sending 150 for 160
                    // would be refused because 150 < 160, and sending 170 for 160 would be
                    // accepted.
                    if ((amountsend * GameConfig.TradeDifficulty) < amountreceive)
                        isAccept = false;
                    if (amountsend * GameConfig.TradeDifficulty >= amountreceive)
                        isAccept = true;
                }

                // A straight swap of one next-year pick for one next-year pick is refused when
                // t2's pick has the lower Total, meaning the earlier overall selection as numbered
                // by PickSelection, whatever the values say.
                if (t1pi.Count() == 1 && t2pi.Count() == 1 && t1p.Count() == 0 && t2p.Count() == 0 &&
                    t2pi.First().Total < t1pi.First().Total && t2pi.First().Year == t1pi.First().Year
                    && t2pi.First().Year == Year + 1)
                    isAccept = false;

                if (isAccept)
                {
                    // pi runs on through both player loops, so it lines up with the retain layout:
                    // t1's players first, then t2's.
                    int pi = 0;
                    foreach (Player p in t1p)
                    {
                        if (retain != null)
                        {
                            if (retain[pi] != 0)
                            {
                                // The retained share of the contract becomes dead cap on the
                                // sending team, and UpdateDeadSpace recomputes that team's
                                // dead-space total.
                                t1.DeadCapSpace.Add(p.Contract.Retain(retain[pi] / 100.0f));
                                t1.UpdateDeadSpace();
                            }
                        }
                        p.TeamID = t2.ID;
                        p.Offers.Clear();
                        // The player is cast by position so it lands in the receiving team's
                        // goalie or skater roster.
                        if (p.Position == Hockey_Legacy_2.Enumerable.Position.G)
                        {
                            t2.Add((Goalie)p, true);
                        }
                        else
                        {
                            t2.Add((Skater)p, true);
                        }
                        // The player is removed from the old roster only after it has been added
                        // to the new one. ChangedTeam then runs once the move is complete.
                        t1.Remove(p, true);
                        pi++;
                        p.ChangedTeam();
                    }
                    foreach (Player p in t2p)
                    {
                        if (retain != null)
                        {
                            if (retain[pi] != 0)
                            {
                                t2.DeadCapSpace.Add(p.Contract.Retain(retain[pi] / 100.0f));
                                t2.UpdateDeadSpace();
                            }
                        }
                        p.TeamID = t1.ID;
                        p.Offers.Clear();
                        if (p.Position == Hockey_Legacy_2.Enumerable.Position.G)
                        {
                            t1.Add((Goalie)p, true);
                        }
                        else
                        {
                            t1.Add((Skater)p, true);
                        }
                        t2.Remove(p, true);
                        pi++;
                        p.ChangedTeam();
                    }
                    foreach (Pick p in t1pi)
                    {
                        // Both the league-wide PickList entry and the two teams' own pick lists
                        // are updated, so ownership agrees everywhere.
                        PickList.Where(x => x.ID == p.ID).FirstOrDefault().Owner = t2.ID;
                        t1.Remove(p);
                        t2.Add(p);
                    }
                    foreach (Pick p in t2pi)
                    {
                        PickList.Where(x => x.ID == p.ID).FirstOrDefault().Owner = t1.ID;
                        t2.Remove(p);
                        t1.Add(p);
                    }

                    // Lineups are rebuilt once, after every player and pick has moved.
                    t1.LineUp.Update(true);
                    t2.LineUp.Update(true);
                    News.AddTrade(t1, t2, t1p, t2p, t1pi, t2pi);
                    Contract ask = null;
                    // A computer-run team that receives players under qualifying offer tries to
                    // sign them at their asking contract right away.
                    if (t1.ID != League.USER_TEAM)
                    {
                        foreach (Player p in t2p.Where(x => x.IsQA()))
                        {
                            p.GetAskContract();
                            ask = p.AskingContract;
                            ask.TeamID = t1.ID;
                            // The contract is signed only if it fits the team's cap space.
                            // Otherwise the player stays under qualifying offer. ChangedTeam runs
                            // in both cases.
                            if (t1.CapSpace >= ask.Salary)
                            {
                                p.Contract = ask;
                                p.QA = false;
                                News.AddFA(t1, p, ask);
                            }
                            p.ChangedTeam();
                        }
                    }
                    if (t2.ID != League.USER_TEAM)
                    {
                        foreach (Player p in t1p.Where(x => x.IsQA()))
                        {
                            p.GetAskContract();
                            ask = p.AskingContract;
                            ask.TeamID = t2.ID;
                            if (t2.CapSpace >= ask.Salary)
                            {
                                p.Contract = ask;
                                p.QA = false;
                                News.AddFA(t2, p, ask);
                            }
                            p.ChangedTeam();
                        }
                    }
                }
                // Lineups and team stock are set whenever the checks passed, even if the deal was
                // refused.
                t1.LineUp.SetLineUp(true);
                t2.LineUp.SetLineUp(true);
                t1.SetStock();
                t2.SetStock();
            }
            return isAccept;
        }
        /// <summary>
        /// Makes the same moves as an accepted Trade, including retained salary, pick ownership,
        /// news and the qualifying-offer signings. It does no cap, roster, ownership or offer-sheet
        /// check and does no valuation. It also never queues an alert for the user's team.
        /// </summary>
        public static bool ForceTrade(Team t1, Team t2,
            List<Player> t1p, List<Player> t2p,
            List<Pick> t1pi, List<Pick> t2pi,
            List<int> retain = null, Need n = null)
        {
            bool isAccept = false;

            // i walks the retain list the same way pi does in Trade: t1's players first, then
            // t2's.
            int i = 0;
            foreach (Player p in t1p)
            {
                if (retain != null)
                {
                    if (retain[i] != 0)
                    {
                        t1.DeadCapSpace.Add(p.Contract.Retain(retain[i] / 100.0f));
                        t1.UpdateDeadSpace();
                    }
                }
                if (p.Position == Hockey_Legacy_2.Enumerable.Position.G)
                {
                    t2.Add((Goalie)p, true);
                }
                else
                {
                    t2.Add((Skater)p, true);
                }
                t1.Remove(p, true);
                p.TeamID = t2.ID;
                i++;
                p.ChangedTeam();
            }
            foreach (Player p in t2p)
            {
                if (retain != null)
                {
                    if (retain[i] != 0)
                    {
                        t2.DeadCapSpace.Add(p.Contract.Retain(retain[i] / 100.0f));
                        t2.UpdateDeadSpace();
                    }
                }
                if (p.Position == Hockey_Legacy_2.Enumerable.Position.G)
                {
                    t1.Add((Goalie)p, true);
                }
                else
                {
                    t1.Add((Skater)p, true);
                }
                t2.Remove(p, true);
                p.TeamID = t1.ID;
                i++;
                p.ChangedTeam();
            }
            foreach (Pick p in t1pi)
            {
                PickList.Where(x => x.ID == p.ID).FirstOrDefault().Owner = t2.ID;
                t1.Remove(p);
                t2.Add(p);
            }
            foreach (Pick p in t2pi)
            {
                PickList.Where(x => x.ID == p.ID).FirstOrDefault().Owner = t1.ID;
                t2.Remove(p);
                t1.Add(p);
            }

            t1.LineUp.Update(true);
            t2.LineUp.Update(true);
            News.AddTrade(t1, t2, t1p, t2p, t1pi, t2pi);
            Contract ask = null;
            if (t1.ID != League.USER_TEAM)
            {
                foreach (Player p in t2p.Where(x => x.IsQA()))
                {
                    p.GetAskContract();
                    ask = p.AskingContract;
                    ask.TeamID = t1.ID;
                    if (t1.CapSpace >= ask.Salary)
                    {
                        p.Contract = ask;
                        p.QA = false;
                        News.AddFA(t1, p, ask);
                    }
                    p.ChangedTeam();
                }
            }
            if (t2.ID != League.USER_TEAM)
            {
                foreach (Player p in t1p.Where(x => x.IsQA()))
                {
                    p.GetAskContract();
                    ask = p.AskingContract;
                    ask.TeamID = t2.ID;
                    if (t2.CapSpace >= ask.Salary)
                    {
                        p.Contract = ask;
                        p.QA = false;
                        News.AddFA(t2, p, ask);
                    }
                    p.ChangedTeam();
                }
            }
            t1.LineUp.SetLineUp(true);
            t2.LineUp.SetLineUp(true);
            t1.SetStock();
            t2.SetStock();
            return isAccept;
        }

        /// <summary>
        /// Resolves free agency for every skater and then every goalie that has offers. Each player
        /// picks a contract through FreeAgencyChoose. The pick is applied only if the signing team
        /// has contract room and stays under the upper salary limit. UserPerspective is passed to
        /// Team.Add only when the player changes teams.
        /// </summary>
        public static void FAChooseContract(bool UserPerspective)
        {
            Contract ChosenOne = null;
            Team NewTeam = null;

            foreach (Skater s in SkaterList.Where(x => x.Offers.Count > 0).ToList())
            {
                // The user's offer is captured before the choice, because the offers are cleared
                // once the player signs.
                Contract userOffer = s.Offers.FirstOrDefault(x => x.TeamID == USER_TEAM);
                ChosenOne = s.FreeAgencyChoose();
                if (ChosenOne != null)
                {
                    NewTeam = TeamList.Where(x => x.ID == ChosenOne.TeamID).FirstOrDefault();
                    // The contract-count check is skipped when an RFA under qualifying offer
                    // re-signs with his own team.
                    if (Verification.MaxContract(NewTeam, 1) || (ChosenOne.TeamID == s.TeamID && s.IsRFA && s.IsQA()))
                    {
                        if (Verification.SalaryUnderUpper(NewTeam.CapSpend + ChosenOne.Salary))
                        {
                            // If the user's own player chooses another club, he does not sign
                            // directly. An offer sheet is recorded on the user's team instead, if
                            // CanOfferSheet allows it.
                            if (s.TeamID == League.USER_TEAM && ChosenOne.TeamID != League.USER_TEAM)
                            {
                                Team theUserTeam = TeamList.Where(x => x.ID == USER_TEAM).First();
                                if (theUserTeam.CanOfferSheet(s))
                                {
                                    theUserTeam.AddOfferSheet(s, ChosenOne);
                                }
                            }
                            else
                            {
                                s.Contract = ChosenOne;
                                Team u = null;
                                // When an RFA signs elsewhere, the picks returned by
                                // RFACompensation pass from the signing team q to the former team,
                                // and u remembers that former team.
                                if (ChosenOne.RFAContract)
                                {
                                    if (s.TeamID != 100 && s.Contract.TeamID != s.TeamID)
                                    {
                                        Team q = TeamList.Where(x => x.ID == s.Contract.TeamID).First();
                                        u = TeamList.Where(x => x.ID == s.TeamID).FirstOrDefault();
                                        List<Pick> compensation = RFACompensation(ChosenOne.Salary, ChosenOne.Lenght, NewTeam);
                                        if (compensation != null)
                                        {
                                            foreach (Pick pk in compensation)
                                            {
                                                // Each compensation pick is added to the former
                                                // team's list, removed from the signing team and
                                                // given the new owner, so all three records agree.
                                                TeamList.Where(x => x.ID == s.TeamID).First().PickList.Add(pk);
                                                q.Remove(pk);
                                                pk.Owner = s.TeamID;
                                            }
                                        }
                                    }
                                }
                                // The player is added to the new team before the old team u
                                // removes him.
                                if (s.TeamID != NewTeam.ID)
                                {
                                    s.TeamID = NewTeam.ID;
                                    NewTeam.Add(s, UserPerspective);
                                    if (ChosenOne.RFAContract)
                                    {
                                        if (u != null)
                                        {
                                            Console.WriteLine(s.LastName);
                                            u.Remove(s, true);
                                        }
                                    }
                                }
                                else
                                {
                                    // On a re-signing with the same team, the lineup is refreshed
                                    // without a full update and flagged for UpdateLineups.
                                    NewTeam.LineUp.Update(false);
                                    NewTeam.LineUp.ForceUpdate = true;
                                }

                                // This ensures the player sits in the signing team's roster even
                                // if the earlier steps did not add him.
                                if (NewTeam.SkaterList.Count(x => x.ID == s.ID) == 0)
                                    NewTeam.Add(s, false);

                                if (s.YearStats == null)
                                    s.ChangedTeam();

                                if (s.TeamID == USER_TEAM)
                                {
                                    // PreviousStatusInfo rows whose first field is this player's
                                    // ID, as text, are dropped once he is on the user's team.
                                    PreviousStatusInfo.RemoveAll(x => x[0] == s.ID + "");
                                }

                                // Clearing the offers keeps the player out of the next call's
                                // list, and it is what lets AnswerUserOffer see that the user's
                                // offer was settled.
                                s.Offers.Clear();
                                s.QA = false;
                                News.AddFA(NewTeam, s, ChosenOne);
                            }
                        }
                    }
                }
                // Runs for every player with offers, whether or not a contract was applied.
                AnswerUserOffer(s, userOffer);
            }

            // Goalies follow the same flow as skaters. In addition, the signing team must pass
            // MaxGoalie, and its lineup is always refreshed and flagged.
            foreach (Goalie s in GoalieList.Where(x => x.Offers.Count > 0).ToList())
            {
                Contract userOffer = s.Offers.FirstOrDefault(x => x.TeamID == USER_TEAM);
                ChosenOne = s.FreeAgencyChoose();
                if (ChosenOne != null)
                {
                    NewTeam = TeamList.Where(x => x.ID == ChosenOne.TeamID).FirstOrDefault();
                    if (Verification.MaxContract(NewTeam, 1) || (ChosenOne.TeamID == s.TeamID && s.IsRFA && s.IsQA()))
                    {
                        if (Verification.MaxGoalie(NewTeam, 1) && Verification.SalaryUnderUpper(NewTeam.CapSpend + ChosenOne.Salary))
                        {
                            if (s.TeamID == League.USER_TEAM && ChosenOne.TeamID != League.USER_TEAM)
                            {
                                Team theUserTeam = TeamList.Where(x => x.ID == USER_TEAM).First();
                                if (theUserTeam.CanOfferSheet(s))
                                {
                                    theUserTeam.AddOfferSheet(s, ChosenOne);
                                }
                            }
                            else
                            {
                                s.Contract = ChosenOne;
                                Team u = null;
                                if (ChosenOne.RFAContract)
                                {
                                    // Compensation is paid only if the player's current TeamID
                                    // matches an existing team.
                                    if (s.TeamID != 100 && TeamList.Where(x => x.ID == s.TeamID).ToList().Count > 0 && s.Contract.TeamID != s.TeamID)
                                    {
                                        Team q = TeamList.Where(x => x.ID == s.Contract.TeamID).First();
                                        u = TeamList.Where(x => x.ID == s.TeamID).ToList()[0];
                                        List<Pick> compensation = RFACompensation(ChosenOne.Salary, ChosenOne.Lenght, NewTeam); 
                                        if (compensation != null)
                                        {
                                            foreach (Pick pk in compensation)
                                            {
                                                TeamList.Where(x => x.ID == s.TeamID).First().PickList.Add(pk);
                                                q.Remove(pk);
                                                pk.Owner = s.TeamID;
                                            }
                                        }
                                    }
                                }
                                if (s.TeamID != NewTeam.ID)
                                {
                                    s.TeamID = NewTeam.ID;
                                    NewTeam.Add(s, UserPerspective);
                                    if (ChosenOne.RFAContract)
                                    {
                                        if (u != null)
                                        {
                                            u.Remove(s, true); 
                                        }
                                    }
                                }
                                if (NewTeam.GoalieList.Count(x => x.ID == s.ID) == 0)
                                    NewTeam.Add(s, false);

                                NewTeam.LineUp.Update(false);
                                NewTeam.LineUp.ForceUpdate = true;
                                
                                if (s.YearStats == null)
                                    s.ChangedTeam();

                                if (s.TeamID == USER_TEAM)
                                {
                                    PreviousStatusInfo.RemoveAll(x => x[0] == s.ID + "");
                                }

                                s.Offers.Clear();
                                s.QA = false;
                                News.AddFA(NewTeam, s, ChosenOne);
                            }
                        }
                    }
                }
                AnswerUserOffer(s, userOffer);
            }
        }

        // The user's offer is answered once the player signed it or let it go: the contract offer result dialog shows it
        private static void AnswerUserOffer(Player p, Contract userOffer)
        {
            // A row is added only once the user's offer is gone from the player's offers. It reads
            // Accepted when the player's contract is that offer, and Refused otherwise.
            if (userOffer != null && !p.Offers.Contains(userOffer))
                ContractAnswer.Add(new string[] { p.ShortFirstName + p.LastName, userOffer.Lenght + " x " + Conv.ToString(userOffer.Salary), p.Contract == userOffer ? "Accepted" : "Refused", "false" });
        }

        public static void UpdateLineups()
        {
            // Gives a full lineup update to each team that FAChooseContract flagged with
            // ForceUpdate.
            foreach (Team t in TeamList.Where(x => x.LineUp.ForceUpdate).ToList())
            {
                t.LineUp.Update(true);
            }
        }

        /// <summary>
        /// Sets Total, the overall selection number, on every next-year pick in rounds 1 to 7.
        /// Within each round the order is the reverse of GetLeagueStanding.
        /// </summary>
        public static void PickSelection()
        {
            // k is never reset between rounds, so numbering carries on. With 30 teams, round 2's
            // first pick gets Total 31.
            int k = 1;
            List<Team> leaguestanding = null;
            for (int j = 1; j < 8; j++)
            {
                leaguestanding = GetLeagueStanding();
                leaguestanding.Reverse();
                foreach (Team t in leaguestanding)
                {
                    // Picks are ordered by their Original team rather than their current owner, so
                    // traded picks keep their slot.
                    foreach (Pick p in PickList.Where(x => x.Year == Year + 1 && x.Original == t.ID && x.Round == j).ToList())
                    {
                        p.Total = k++;
                    }
                }
            }
        }



        public static void Draft(int j)
        {
            // Each call builds a fresh Draft from next year's picks before acting. Modes 0 to 4
            // map to SimAll, SimRound, Sim, Start and Pause. Any other value only rebuilds the
            // draft.
            TheDraft = new Draft(PickList.Where(x => x.Year == Year + 1).ToList());
            if (j == 0)
            {
                TheDraft.SimAll();
            }
            else if (j == 1)
            {
                TheDraft.SimRound();
            }
            else if (j == 2)
            {
                TheDraft.Sim();
            }
            else if (j == 3)
            {
                TheDraft.Start();
            }
            else if (j == 4)
            {
                TheDraft.Pause();
            }
            // Each team refreshes its picks after the draft step.
            foreach (Team t in TeamList)
            {
                t.UpdatePick();
            }
        }
        /// <summary>
        /// Uses the current draft and creates one only when none exists. The given rookie goes to
        /// the next pick, and the draft then advances.
        /// </summary>
        public static void Draft(Rookie r)
        {
            if (TheDraft == null)
                TheDraft = new Draft(PickList.Where(x => x.Year == Year + 1).ToList());
            TheDraft.Select(TheDraft.GetNext(), r);
            TheDraft.Next();
        }
    }
}
