/*
 * Runs trades started by a computer-controlled team that wants to move one player. Sell ranks
 * possible partners with GetBestTeam and drops banned teams. For each partner it fills four lists
 * (seller's outgoing players and picks, partner's players and picks), choosing return assets by
 * trade kind, with FindBestProspect and FindBestPick for prospect deals. IsFair judges the
 * package, and MakeEven, through AddPickPlayerSalary, adds assets to the weaker side.
 * OfferTimeRespected limits offers to the user team through the shared DaysWithoutOffer counter,
 * and SuperFixRFATrade drives Sell over every temporary RFA contract.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        /// <summary>
        /// Returns true as soon as League.Trade succeeds with one partner, in GetBestTeam's ranking
        /// order, and false if the seller is the user team or no partner works out. banned may be
        /// null; when not null, the user team can be appended to it during the call.
        /// </summary>
        public static bool Sell(Player p, Team t, PlayerTrade type, List<Team> banned)
        {
            // The user team never sells through this path; it gets false at once.
            if (t.ID != League.USER_TEAM)
            {
                var lst = GetBestTeam(p, t, type);
                // GetBestTeam builds a new list with ToList, so removing banned teams here leaves
                // League.TeamList untouched.
                if (banned != null)
                {
                    foreach (Team te in banned)
                    {
                        if (lst.Contains(te))
                        {
                            lst.Remove(te);
                        }
                    }
                }
                // J1/P1 hold what seller t gives and J2/P2 what the partner gives, matching the
                // argument order of IsFair, MakeEven and League.Trade.
                List<Player> J1 = new List<Player>(), J2 = new List<Player>();
                List<Pick> P1 = new List<Pick>(), P2 = new List<Pick>();
                if (TradeList == null)
                {
                    TradeList = new List<TradeOffer>();
                }
                int capSpace = t.CapSpace;
                foreach (var team in lst)
                {
                    // The lists are reused across partners; clearing them keeps assets picked for
                    // a rejected partner out of the next offer.
                    J1.Clear();
                    J2.Clear();
                    P1.Clear();
                    P2.Clear();
                    J1.Add(p);
                    if (type == PlayerTrade.Salary)
                    {
                        // Salary deals split on p.Value. For example, 500 looks for the partner's
                        // cheapest pick within a factor of SPARE of 500. A value of exactly 30
                        // falls into the last branch.
                        if (p.Value > 30 && p.Value < 1000)
                        {
                            var pi = League.PickList.Where(x => x.Owner == team.ID && x.Value >= (p.Value / SPARE) && x.Value <= (p.Value * SPARE)).OrderBy(x => x.Value).FirstOrDefault();
                            if (pi == null)
                            {
                                // The salary limit applies only when both players have contracts,
                                // and it caps the returning salary at 110% of the seller's cap
                                // space.
                                var j = team.SkaterList.Where(x => x.Value >= (p.Value / SPARE) && x.Value <= (p.Value * SPARE) && (p.Contract != null ? x.Contract != null ? x.Contract.Salary <= t.CapSpace * 1.1f : true : true)).OrderByDescending(x => x.Value).FirstOrDefault();

                                if (j == null)
                                {
                                    continue;
                                }
                                J2.Add(j);
                            }
                            else
                            {
                                P2.Add(pi);
                            }
                        }
                        else if (p.Value >= 1000 && p.Value < 5000)
                        {
                            // For mid-value players the return must be 25 or younger and earn at
                            // most half of p's salary. The most valuable match wins.
                            var j = team.SkaterList.Where(x => x.Value >= (p.Value / SPARE) && x.Value <= (p.Value * SPARE) && x.Age <= 25 && (p.Contract != null ? x.Contract != null ? x.Contract.Salary <= p.Contract.Salary / 2 : true : true)).OrderByDescending(x => x.Value).FirstOrDefault();
                            if (j == null)
                            {
                                continue;
                            }
                            J2.Add(j);
                        }
                        else if (p.Value >= 5000)
                        {
                            // The band is fixed around 5000, so a player worth 8000 is matched
                            // with a return worth roughly 5000.
                            var j = team.SkaterList.Where(x => x.Value >= (5000f / SPARE) && x.Value <= (5000f * SPARE) && x.Age <= 25 && (p.Contract != null ? x.Contract != null ? x.Contract.Salary <= p.Contract.Salary / 2 : true : true)).OrderByDescending(x => x.Value).FirstOrDefault();
                            if (j == null)
                            {
                                continue;
                            }
                            else
                            {
                                J2.Add(j);
                            }
                        }
                        else if (p.Value < 0)
                        {
                            // A negative value means the seller must add a sweetener. For p.Value
                            // = -100 it needs its cheapest pick worth more than |-100 + 30| = 70.
                            var pi = League.PickList.Where(x => x.Owner == t.ID && x.Value > Math.Abs(p.Value + 30)).OrderBy(x => x.Value).FirstOrDefault();
                            // The partner sends back its cheapest seventh-round pick if it owns
                            // one; a missing pick does not block the deal.
                            Pick minPick = League.PickList.Where(x => x.Owner == team.ID && x.Round == 7).OrderBy(x => x.Value).FirstOrDefault();
                            Player j = null;
                            if (pi == null)
                            {
                                // With no suitable pick, the seller instead adds one of its own
                                // skaters: 25 or younger, overall at most 80, and worth no more
                                // than |p.Value|.
                                j = t.SkaterList.Where(x => x.Value <= Math.Abs(p.Value) && x.Age <= 25 && x.Overall <= 80 && (p.Contract != null ? x.Contract != null ? x.Contract.Salary <= p.Contract.Salary / 2 : true : true)).OrderByDescending(x => x.Value).FirstOrDefault();
                                if (j == null)
                                {
                                    continue;
                                }
                                J1.Add(j);
                            }
                            else
                            {
                                P1.Add(pi);
                            }
                            if (minPick != null)
                            {
                                P2.Add(minPick);
                            }
                        }
                        else if (p.Value >= 0 && p.Value <= 30)
                        {
                            // Low-value players (0 to 30) fetch only the partner's cheapest
                            // seventh-round pick; a partner without one is skipped.
                            Pick minPick = League.PickList.Where(x => x.Owner == team.ID && x.Round == 7).OrderBy(x => x.Value).FirstOrDefault();
                            if (minPick == null)
                            {
                                continue;
                            }
                            P2.Add(minPick);
                        }
                    }
                    else if (type == PlayerTrade.Draft)
                    {
                        // Draft deals exchange only picks for the player.
                        if (p.Value >= 0)
                        {
                            Pick pi = League.PickList.Where(x => x.Owner == team.ID && x.Value >= (p.Value / SPARE) && x.Value <= (p.Value * SPARE)).OrderBy(x => x.Value).FirstOrDefault();
                            if (pi == null)
                            {
                                continue;
                            }
                            P2.Add(pi);
                        }
                        else
                        {
                            // Same sweetener rule as negative salary deals, but a pick is required
                            // from the seller; the partner's seventh-rounder stays optional.
                            Pick pi = League.PickList.Where(x => x.Owner == t.ID && x.Value > Math.Abs(p.Value + 30)).OrderBy(x => x.Value).FirstOrDefault();
                            Pick minPick = League.PickList.Where(x => x.Owner == team.ID && x.Round == 7).OrderBy(x => x.Value).FirstOrDefault();
                            if (pi == null)
                            {
                                continue;
                            }
                            P1.Add(pi);
                            if (minPick != null)
                            {
                                P2.Add(minPick);
                            }
                        }
                    }
                    else if (type == PlayerTrade.Prospect)
                    {
                        // capSpace1 is the seller's cap space, because prospects arriving from the
                        // partner must fit under the seller's cap.
                        int capSpace1 = t.CapSpace;
                        // These lists stop the second FindBest* calls from offering an asset
                        // already in the package.
                        List<Player> chosen = new List<Player>();
                        List<Pick> chosenPick = new List<Pick>();
                        var pl = FindBestProspect(team, p.Value, chosen, capSpace1);
                        Pick pi = null;
                        if (pl == null)
                        {
                            pi = FindBestPick(team, p.Value, chosenPick);
                        }
                        if (pi == null && pl == null)
                        {
                            continue;
                        }

                        if (pl != null)
                        {
                            J2.Add(pl);
                            chosen.Add(pl);
                        }
                        else
                        {
                            P2.Add(pi);
                            chosenPick.Add(pi);
                        }

                        if (!IsFair(J1, J2, P1, P2))
                        {
                            // diff is what the partner still owes. For example, p worth 1000
                            // against a 700 prospect gives 300, so a second asset worth about 300
                            // is sought.
                            int diff = p.Value - GetValueSum(J2, P2);
                            // A negative diff means the partner already overpays, so MakeEven is
                            // left to balance the deal.
                            if (diff < 0)
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    // Short-circuit order matters: the offer window is consumed
                                    // only after MakeEven succeeds, and Trade runs only inside the
                                    // window. Each pass calls MakeEven again on the same lists, so
                                    // a retry after a refused trade carries extra assets.
                                    if (MakeEven(t, team, J1, J2, P1, P2, type) && OfferTimeRespected(team) && League.Trade(t, team, J1, J2, P1, P2, null, null))
                                    {
                                        return true;
                                    }
                                }
                                continue;
                            }
                            pl = FindBestProspect(team, diff, chosen, capSpace1);
                            pi = FindBestPick(team, diff, chosenPick);
                            if (pl != null && pi != null)
                            {
                                // When both a prospect and a pick fit, the more valuable one is
                                // kept; ties go to the pick.
                                if (pi.Value >= pl.Value)
                                {
                                    P2.Add(pi);
                                    chosenPick.Add(pi);
                                }
                                else
                                {
                                    chosen.Add(pl);
                                    J2.Add(pl);
                                }
                            }
                            else if (pl != null)
                            {
                                J2.Add(pl);
                                chosen.Add(pl);
                            }
                            else if (pi != null)
                            {
                                P2.Add(pi);
                                chosenPick.Add(pi);
                            }
                            else
                            {
                                continue;
                            }
                            // If the second asset makes the deal fair, control leaves this block
                            // and reaches the shared check below, which takes its fair branch.
                            if (!IsFair(J1, J2, P1, P2))
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    if (MakeEven(t, team, J1, J2, P1, P2, type) && OfferTimeRespected(team) && League.Trade(t, team, J1, J2, P1, P2, null, null))
                                    {
                                        return true;
                                    }
                                }
                                continue;
                            }
                        }
                        else if (OfferTimeRespected(team) && League.Trade(t, team, J1, J2, P1, P2, null, null))
                        {
                            return true;
                        }
                        else
                        {
                            continue;
                        }
                    }


                    // Salary and Draft deals, and Prospect deals made fair by a second asset, all
                    // end here.
                    if (!IsFair(J1, J2, P1, P2))
                    {
                        // Only the first successful MakeEven leads to an offer; the break stops
                        // further attempts for this partner. A failed MakeEven can still have left
                        // some added assets in the lists for the next pass.
                        for (int i = 0; i < 3; i++)
                        {
                            if (MakeEven(t, team, J1, J2, P1, P2, type))
                            {
                                // The user team is banned before the offer-window check, so later
                                // Sell calls that share the same banned list skip it even when no
                                // offer is made.
                                if (team.ID == League.USER_TEAM)
                                {
                                    banned?.Add(team);
                                }
                                if (OfferTimeRespected(team) && League.Trade(t, team, J1, J2, P1, P2, null, null))
                                {
                                    return true;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (team.ID == League.USER_TEAM)
                        {
                            banned?.Add(team);
                        }
                        if (OfferTimeRespected(team) && League.Trade(t, team, J1, J2, P1, P2, null, null))
                        {
                            return true;
                        }
                    }
                }
                // Every candidate partner was skipped or refused.
                return false;
            }
            return false;
        }

        /// <summary>
        /// For the user team this passes only once DaysWithoutOffer has reached
        /// League.DAYS_WITHOUT_TRADE. It resets the counter on success, so the window is spent even
        /// if the following trade fails. AI teams always pass.
        /// </summary>
        public static bool OfferTimeRespected(Team t)
        {
            if (t.ID == League.USER_TEAM)
            {
                if (DaysWithoutOffer >= League.DAYS_WITHOUT_TRADE)
                {
                    DaysWithoutOffer = 0;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the most valuable skater 23 or younger on team t, not already in prospects, whose
        /// value is near value. Three bands are tried in turn; a negative value matches none of
        /// them and yields null.
        /// </summary>
        public static Player FindBestProspect(Team t, int value, List<Player> prospects, int capSpace)
        {
            Player pl = null;
            // The contract test: no contract passes. An expired contract passes only if the asking
            // salary fits capSpace. Otherwise the player passes if overall is at most 75 or salary
            // fits capSpace. First band for value 1000: 909.1 to 1000.
            pl = t.SkaterList.Where(x => !prospects.Contains(x) && x.Value <= value && x.Value >= value / 1.1f && x.Age <= 23 &&
                (x.Contract == null || (x.Contract.IsExpired ? x.AskingContract.Salary <= capSpace : x.Overall <= 75 || !(x.Contract.Salary > capSpace)))).OrderByDescending(x => x.Value).FirstOrDefault();
            if (pl == null)
            {
                // Second band, slightly above the target: 1000 to 1100 for value 1000.
                pl = t.SkaterList.Where(x => !prospects.Contains(x) && x.Value >= value && x.Value <= value * 1.1f && x.Age <= 23 &&
                    (x.Contract == null || (x.Contract.IsExpired ? x.AskingContract.Salary <= capSpace : x.Overall <= 75 || !(x.Contract.Salary > capSpace)))).OrderByDescending(x => x.Value).FirstOrDefault();
            }
            if (pl == null)
            {
                // Widest band, 600 to 1000 for value 1000. It contains the first band, so only
                // players between 600 and 909 are new here.
                pl = t.SkaterList.Where(x => !prospects.Contains(x) && x.Value <= value && x.Value >= value * 0.6f && x.Age <= 23 &&
                    (x.Contract == null || (x.Contract.IsExpired ? x.AskingContract.Salary <= capSpace : x.Overall <= 75 || !(x.Contract.Salary > capSpace)))).OrderByDescending(x => x.Value).FirstOrDefault();
            }
            return pl;
        }

        /// <summary>
        /// Uses the same three bands as FindBestProspect, but takes the first matching pick in
        /// League.PickList order, not the closest or most valuable.
        /// </summary>
        public static Pick FindBestPick(Team t, int value, List<Pick> picks)
        {
            Pick pi = null;
            pi = League.PickList.Where(x => x.Owner == t.ID).FirstOrDefault(x => !picks.Contains(x) && x.Value <= value && x.Value >= value / 1.1f);
            if (pi == null)
            {
                pi = League.PickList.Where(x => x.Owner == t.ID).FirstOrDefault(x => !picks.Contains(x) && x.Value >= value && x.Value <= value * 1.1f);
            }
            if (pi == null)
            {
                pi = League.PickList.Where(x => x.Owner == t.ID).FirstOrDefault(x => !picks.Contains(x) && x.Value <= value && x.Value >= value * 0.6f);
            }
            return pi;
        }
        /// <summary>
        /// Tops up the side worth less (side 1 on a tie) with assets that team itself gives, worth
        /// about the value gap. For example, 400 against 600 makes t1 add about 200 to its own
        /// lists. Players it adds may earn at most half the other side's contracted salary.
        /// </summary>
        public static bool MakeEven(Team t1, Team t2, List<Player> p1, List<Player> p2, List<Pick> pi1, List<Pick> pi2, PlayerTrade type)
        {
            int value1 = GetValueSum(p1, pi1);
            int value2 = GetValueSum(p2, pi2);
            List<Player> LowJ;
            List<Pick> LowP;
            Team LowT;
            List<Player> top;
            List<Pick> pptop;
            if (value1 <= value2)
            {
                LowJ = p2;
                LowP = pi2;
                LowT = t1;
                top = p1;
                pptop = pi1;
            }
            else
            {
                LowT = t2;
                top = p2;
                pptop = pi2;
                LowJ = p1;
                LowP = pi1;
            }
            // diff is the gap between the richer and poorer side, so it is never negative.
            int diff = GetValueSum(LowJ, LowP) - GetValueSum(top, pptop);
            bool success = true;
            if (type == PlayerTrade.Salary || type == PlayerTrade.Prospect)
            {
                // If one asset near diff isn't found, two assets near diff / 1.5 are tried. A gap
                // of 300 then becomes two assets of about 200 each.
                if (!AddPickPlayerSalary(diff, top, pptop, LowT, GetSalarySum(LowJ), type))
                {
                    success = AddPickPlayerSalary(diff / 1.5f, top, pptop, LowT, GetSalarySum(LowJ), type);
                    if (success)
                    {
                        // The second half-step can fail after the first was added, so MakeEven
                        // then returns false with the lists already extended.
                        success = AddPickPlayerSalary(diff / 1.5f, top, pptop, LowT, GetSalarySum(LowJ), type);
                    }
                }
            }
            else if (type == PlayerTrade.Draft)
            {
                // Draft deals get a single attempt, and AddPickPlayerSalary considers only picks
                // for them.
                success = AddPickPlayerSalary(diff, top, pptop, LowT, GetSalarySum(LowJ), type);
            }
            // Any other trade type returns true without adding anything.
            return success;
        }

        /// <summary>
        /// Adds to the given lists one asset owned by team whose value lies within a factor of
        /// SPARE of diff, trying a pick first and a contracted skater second.
        /// </summary>
        private static bool AddPickPlayerSalary(float diff, List<Player> players, List<Pick> picks, Team team, int otherTeamSalary, PlayerTrade type)
        {
            Player pl = null;
            // Takes the first match in League.PickList order and skips picks already in the
            // package.
            Pick pi = League.PickList.FirstOrDefault(x => x.Owner == team.ID && !picks.Contains(x) && x.Value >= (diff / SPARE) && x.Value <= (diff * SPARE));
            if (pi == null && type != PlayerTrade.Draft)
            {
                // The salary limit uses integer division: other side earning 5,000,001 allows at
                // most 2,500,000.
                pl = team.SkaterList.FirstOrDefault(x => !players.Contains(x) && x.Contract != null && x.Contract.Salary <= otherTeamSalary / 2 && x.Value >= (diff / SPARE) && x.Value <= (diff * SPARE));
                if (pl == null)
                {
                    return false;
                }
            }
            if (pi != null)
            {
                picks.Add(pi);
            }
            else if (pl != null)
            {
                players.Add(pl);
            }
            // A Draft deal with no matching pick also ends here and reports true without adding
            // anything.
            return true;
        }

        /// <summary>
        /// Small deals (absolute values totalling 200 or less) are fair when they differ by at most
        /// 20; 90 against 105 passes. Larger deals need value1 within a factor of SPARE of value2.
        /// </summary>
        public static bool IsFair(List<Player> p1, List<Player> p2, List<Pick> pi1, List<Pick> pi2)
        {
            int value1 = GetValueSum(p1, pi1);
            int value2 = GetValueSum(p2, pi2);
            if (Math.Abs(value1) + Math.Abs(value2) <= 200)
            {
                return Math.Abs(value1 - value2) <= 20;
            }
            else
            {
                return value1 >= value2 / SPARE && value1 <= value2 * SPARE;
            }
        }

        /// <summary>
        /// Ranks every other team as a trade partner for p. Teams that need the player come first,
        /// and the tiebreak depends on trade type.
        /// </summary>
        public static List<Team> GetBestTeam(Player p, Team t, PlayerTrade type)
        {
            List<Team> lst = new List<Team>();
            // An asking contract is computed first if missing, then GetMinAsk(8)'s salary serves
            // as the cap threshold for the filters.
            if (p.AskingContract == null)
            {
                p.GetAskContract();
            }
            int askingSalary = p.GetMinAsk(8).Salary;
            if (type == PlayerTrade.Draft)
            {
                // Draft partners need room for one more contract; ties go to teams with fewer
                // contracts, then lower spending.
                lst = League.TeamList.Where(x => x.NumberContract + 1 < League.MaxContract).OrderByDescending(x => x.NeedOrNot(p)).ThenBy(x => x.NumberContract).ThenBy(x => x.CapSpend).ToList();
            }
            else if (type == PlayerTrade.Salary)
            {
                if (p.Value < 0)
                {
                    // Negative-value salary dumps go only to teams with full cap room and a Status
                    // whose numeric value is 3 or more.
                    lst = League.TeamList.Where(x => x.CapSpace > askingSalary && Convert.ToInt16(x.Status) >= 3).OrderByDescending(x => x.NeedOrNot(p)).ThenBy(x => x.CapSpend).ToList();
                }
                else
                {
                    // Other salary deals allow 5% short of the asking salary.
                    lst = League.TeamList.Where(x => x.CapSpace > askingSalary * 0.95f).OrderByDescending(x => x.NeedOrNot(p)).ThenBy(x => x.CapSpend).ToList();
                }
            }
            else if (type == PlayerTrade.Prospect)
            {
                // Prospect deals need only half the asking salary in cap room, and ties are broken
                // by each team's Random value.
                lst = League.TeamList.Where(x => x.CapSpace >= askingSalary / 2).OrderByDescending(x => x.NeedOrNot(p)).ThenBy(x => x.Random).ToList();
            }
            else
            {
                lst = League.TeamList.Where(x => x.CapSpace > askingSalary).OrderByDescending(x => x.NeedOrNot(p)).ThenBy(x => x.Random).ToList();
            }
            // Only the seller is removed; the user team can remain a candidate.
            if (lst.Contains(t))
            {
                lst.Remove(t);
            }
            return lst;
        }
        private static int GetValueSum(List<Player> p, List<Pick> pi)
        {
            return p.Sum(x => x.Value) + pi.Sum(x => x.Value);
        }
        private static int GetSalarySum(List<Player> p)
        {
            // Players without a contract add nothing to the salary total.
            return p.Where(x => x.Contract != null).Sum(x => x.Contract.Salary);
        }
        /// <summary>
        /// Tries to trade every skater and goalie on a temporary RFA contract away from his current
        /// team for prospect-type returns.
        /// </summary>
        public static void SuperFixRFATrade()
        {
            List<Player> T = new List<Player>();
            T.AddRange(League.SkaterList.Where(x => x.Contract != null && x.Contract.Temporary && x.ContractType == ContractType.RFA));
            T.AddRange(League.GoalieList.Where(x => x.Contract != null && x.Contract.Temporary && x.ContractType == ContractType.RFA));
            List<Team> bannedlist = new List<Team>();
            // Every team that holds such a player is banned as a partner, so these players never
            // move to one of those teams.
            foreach (Player p in T)
            {
                var team = League.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                if (team != null)
                {
                    bannedlist.Add(team);
                }
            }
            // The most valuable players are handled first. The user team's players are skipped,
            // Sell's result is ignored, and the shared banned list can grow as Sell adds the user
            // team.
            foreach (var p in T.OrderByDescending(x => x.Value))
            {
                var team = League.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                if (team != null && team.ID != League.USER_TEAM)
                {
                    Sell(p, team, PlayerTrade.Prospect, bannedlist);
                }
            }
        }
    }
}
