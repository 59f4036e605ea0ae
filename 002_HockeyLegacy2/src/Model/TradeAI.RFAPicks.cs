/*
 * Judges computer-side trades and hands out contracts to players for computer teams. Accept
 * compares the summed Value of each side's players and picks. FixSalary adds a cheap skater to a
 * side's list when that team would end up over the cap. SuperFixPlayer walks the league's skater
 * and goalie lists, signing each player and moving some to new teams for draft picks. Those moves
 * rely on InRange, which caps the pick cost against the player's Value, and RFAPickTransaction,
 * which moves the picks from the signing team to the player's former team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Model;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        // Check to see if the trade is a good trade for the computer
        public static bool Accept(List<Player> t1, List<Player> t2, List<Pick> p1, List<Pick> p2)
        {
            bool accept = false;
            // Each side's worth is the plain sum of Value over its players and picks; empty lists
            // add zero, so a side giving nothing is worth 0.
            int skaterCount1 = t1.Sum(x => x.Value) + p1.Sum(x => x.Value);
            int skaterCount2 = t2.Sum(x => x.Value) + p2.Sum(x => x.Value);

            //This handles when the user team is overpaying, consistancy for AI
            if (skaterCount1 >= skaterCount2)
            {
                // When side one gives at least as much, the deal passes only if side two's total
                // scaled by SPARE still reaches side one's; e.g. 100 against 90 passes when 90 *
                // SPARE is at least 100.
                if (skaterCount2 * SPARE >= skaterCount1)
                {
                    accept = true;
                }
            }
            //This handles when the AI is trying to decide to overpay or not
            else if (skaterCount2 > skaterCount1)
            {
                // When side two gives more, up to 20% more is tolerated: with side one at 100, a
                // side two of 120 passes and 121 fails.
                if (skaterCount1 * 1.2 >= skaterCount2)
                {
                    accept = true;
                }
            }

            return accept;
        }

        /// <summary>
        /// Returns false only when a team over the cap has no skater that can be added to cover the
        /// shortfall, and true otherwise. The added player goes into p1 or p2 in place. Team two is
        /// examined only when team one has no deficit, so at most one player is added per call.
        /// </summary>
        public static bool FixSalary(List<Player> p1, List<Player> p2, Team t1, Team t2)
        {
            bool use = true;
            Player result = null;

            //Team1 has cap space problems
            int space = GetCapSpaceFromAssets(p1, p2, t1);
            if (space < 0)
            {
                // The candidate is a skater on team one who is not already in the deal, is under
                // contract, earns at least the deficit and is worth no more than FIX_MAX_VALUE;
                // the lowest Value wins. With space at -500, only salaries of 500 or more qualify.
                result = t1.SkaterList.Where(x => p1.Contains(x) == false && x.Contract != null && x.Contract.Salary >= Math.Abs(space) && x.Value <= FIX_MAX_VALUE).OrderBy(y => y.Value).FirstOrDefault();
                if (result == null)
                {
                    use = false;
                }
                else
                {
                    p1.Add(result);
                }
            }
            else
            {
                // Same check with the roles swapped, reached only when team one is not short.
                space = GetCapSpaceFromAssets(p2, p1, t2);
                if (space < 0)
                {
                    result = t2.SkaterList.Where(x => p2.Contains(x) == false && x.Contract != null && x.Contract.Salary >= Math.Abs(space) && x.Value <= FIX_MAX_VALUE).OrderBy(y => y.Value).FirstOrDefault();
                    if (result == null)
                    {
                        use = false;
                    }
                    else
                    {
                        p2.Add(result);
                    }
                }
            }

            return use;
        }

        /// <summary>
        /// Runs six passes in order: skaters whose Ranking is true stay with their team, skaters
        /// whose Ranking is false are offered to computer teams, then a one-year fallback runs, and
        /// the same three passes repeat for goalies. Where a pass sorts by descending Value,
        /// stronger players claim cap space first.
        /// </summary>
        public static string SuperFixPlayer()
        {
            Team temp = null;
            List<Pick> pick;
            bool usedCapSpace = false;

            //Remove Team only signings
            foreach (Skater s in League.SkaterList.Where(x => x.Ranking == true).OrderByDescending(z => z.Value).ToList())
            {
                // GetAskContract fills AskingContract, which the salary steps below read.
                s.GetAskContract();
                usedCapSpace = false;
                // Only a non-user team is matched, so a player on the user's team gets no contract
                // in this pass.
                temp = League.TeamList.FirstOrDefault(x => x.ID == s.TeamID && x.IsUser == false);
                for (int i = 0; i < 3 && !usedCapSpace; i++)
                {
                    // Each attempt lowers the ask by 10%: i = 0, 1, 2 gives 100%, 90% and 80% of
                    // RealSalary, so an ask of 1,000,000 tries 1,000,000, 900,000 and 800,000.
                    // Only the first attempt keeps the asked length; later ones offer one year.
                    int money = Convert.ToInt32(s.AskingContract.RealSalary * (1 - (.10f * i)));
                    if (temp != null)
                    {
                        if (temp.CapSpace > money)
                        {
                            Contract c = new Model.Contract(s.TeamID, money, i == 0 ? s.AskingContract.Lenght : 1, true, Model.League.Year);
                            // The contract is applied only if it reports a positive length;
                            // otherwise the next, cheaper attempt runs.
                            if (c.Lenght > 0)
                            {
                                s.Contract = c;
                                News.AddFA(temp, s, s.Contract);
                                s.Contract.Temporary = false;
                                usedCapSpace = true;
                            }
                        }
                    }
                }
            }

            // Here temp is the player's current team, the one that receives the picks if he moves.
            foreach (Skater s in League.SkaterList.Where(x => x.Ranking == false).OrderByDescending(z => z.Value).ToList())
            {
                s.GetAskContract();
                usedCapSpace = false;
                //Money is the highest average money
                //There are not tied to the highest value here intially to control stupid contracts
                for (int i = 0; i < 4 && !usedCapSpace; i++)
                {
                    temp = League.TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                    // This pass tries four steps, down to 70% of RealSalary.
                    int money = Convert.ToInt32(s.AskingContract.RealSalary * (1 - (.10f * i)));

                    int length = s.AskingContract.Lenght;
                    // Candidates are computer teams with more cap space than the offer.
                    // OrderByDescending on a bool puts true first, so teams other than the current
                    // one are tried before it, and each group is sorted by Overall, highest first.
                    foreach (Team t in RemoveUserTeam(League.TeamList.Where(TM => TM.IsUser == false && TM.CapSpace > money).OrderByDescending(x => x.ID != s.TeamID).ThenByDescending(y => y.Overall).ToList()))
                    {
                        // Compensation is computed from the asked length even when the contract
                        // offered is one year; a null result skips the team.
                        pick = League.RFACompensation(money, length, t);
                        if (pick != null)
                        {
                            //Only sign when the cost fo the pick for Overpay is tolerible to the owner
                            if (InRange(pick.Sum(y => y.Value), s.Value, 1.2f))
                            {
                                Model.Contract c = new Contract(t.ID, money, i == 0 ? s.AskingContract.Lenght : 1, true, League.Year);
                                if (c.Lenght > 0)
                                {
                                    s.TeamID = t.ID;
                                    s.Contract = c;
                                    s.Contract.Temporary = false;
                                    t.Add(s, true);
                                    // temp was looked up before TeamID changed, so it still names
                                    // the previous team that loses the player and gains the picks.
                                    temp.Remove(s, true);
                                    News.AddFA(t, s, s.Contract);
                                    //This removes the pick and adds them
                                    RFAPickTransaction(temp, t, pick);
                                    usedCapSpace = true;
                                    // break leaves the team loop, and usedCapSpace then ends the
                                    // salary loop.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //Set all remaining skaters to a 1 year deal for the best price
            foreach (Skater s in League.SkaterList.Where(x => x.Ranking == false).ToList())
            {
                // This pass covers every skater whose Ranking is false and replaces the ask with a
                // one-year deal priced by GetReducedOneYearDeal.
                s.GetAskContract();
                s.AskingContract.RealSalary = s.GetReducedOneYearDeal();
                s.AskingContract.Lenght = 1;

                // Here the bool order is reversed: the current team is tried first, then the
                // others by Overall. Because of the break, only the first listed team signs him;
                // if no team has room, the skater is left unchanged.
                foreach (Team t in RemoveUserTeam(League.TeamList.Where(TM => TM.IsUser == false && TM.CapSpace > s.AskingContract.Salary).OrderByDescending(x => x.ID == s.TeamID).ThenByDescending(y => y.Overall).ToList()))
                {
                    s.TeamID = t.ID;
                    s.Contract = new Model.Contract(s.TeamID, s.AskingContract.Salary, s.AskingContract.Lenght, s.AskingContract.OneWay);
                    t.Add(s, true);
                    News.AddFA(t, s, s.Contract);
                    break;
                }
            }

            // Goalies go through the same three passes as skaters.
            foreach (Goalie s in League.GoalieList.Where(x => x.Ranking == true).OrderByDescending(z => z.Value).ToList())
            {
                s.GetAskContract();
                usedCapSpace = false;
                //Remove team only signings
                temp = League.TeamList.FirstOrDefault(x => x.ID == s.TeamID && x.IsUser == false);
                for (int i = 0; i < 3 && !usedCapSpace; i++)
                {
                    int money = Convert.ToInt32(s.AskingContract.RealSalary * (1 - (.10f * i)));
                    if (temp != null)
                    {
                        if (temp.CapSpace > money)
                        {
                            Contract c = new Model.Contract(s.TeamID, money, i == 0 ? s.AskingContract.Lenght : 1, true, Model.League.Year);
                            if (c.Lenght > 0)
                            {
                                s.Contract = c;
                                News.AddFA(temp, s, s.Contract);
                                s.Contract.Temporary = false;
                                usedCapSpace = true;
                            }
                        }
                    }
                }
            }

            usedCapSpace = false;
            foreach (Goalie s in League.GoalieList.Where(x => x.Ranking == false).OrderByDescending(z => z.Value).ToList())
            {
                s.GetAskContract();
                usedCapSpace = false;
                for (int i = 0; i < 4 && !usedCapSpace; i++)
                {
                    // Unlike the skater pass, a goalie with no AskingContract is skipped on every
                    // attempt.
                    if (s.AskingContract != null)
                    {
                        temp = League.TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                        int money = Convert.ToInt32(s.AskingContract.RealSalary * (1 - (.10f * i)));
                        int length = s.AskingContract.Lenght;
                        foreach (Team t in RemoveUserTeam(League.TeamList.Where(TM => TM.IsUser == false && TM.CapSpace > money).OrderByDescending(x => x.ID != s.TeamID).ThenByDescending(y => y.Overall).ToList()))
                        {
                            pick = League.RFACompensation(money, length, t);
                            if (pick != null)
                            {
                                //Only sign when the cost fo the pick for Overpay is tolerible to the owner
                                if (InRange(pick.Sum(y => y.Value), s.Value, 1.2f))
                                {
                                    Contract c = new Model.Contract(t.ID, money, i == 0 ? s.AskingContract.Lenght : 1, true, Model.League.Year);
                                    if (c.Lenght > 0)
                                    {
                                        s.TeamID = t.ID;
                                        s.Contract = c;
                                        s.Contract.Temporary = false;
                                        t.Add(s, true);
                                        temp.Remove(s, true);
                                        News.AddFA(t, s, s.Contract);
                                        //This removes the pick and adds them
                                        RFAPickTransaction(temp, t, pick);
                                        usedCapSpace = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Set all remaining goalies to a 1 year deal for the best price
            foreach (Goalie s in League.GoalieList.Where(x => x.Ranking == false).ToList())
            {
                s.GetAskContract();
                s.AskingContract.RealSalary = s.GetReducedOneYearDeal();
                s.AskingContract.Lenght = 1;

                foreach (Team t in RemoveUserTeam(League.TeamList.Where(TM => TM.IsUser == false && TM.CapSpace > s.AskingContract.Salary).OrderByDescending(x => x.ID == s.TeamID).ThenByDescending(y => y.Overall).ToList()))
                {
                    s.TeamID = t.ID;
                    s.Contract = new Model.Contract(s.TeamID, s.AskingContract.Salary, s.AskingContract.Lenght, s.AskingContract.OneWay);
                    // The contract's TeamID is also set explicitly here.
                    s.Contract.TeamID = s.TeamID;
                    t.Add(s, true);
                    News.AddFA(t, s, s.Contract);
                    break;
                }
            }
            // The result is always empty, so callers get no message from it.
            return "";
        }

        private static bool InRange(int myValue, int yourValue, float range)
        {
            // True when myValue does not exceed yourValue scaled by range; e.g. 54 against 45 with
            // 1.2 is true, since 45 * 1.2 = 54.
            return myValue <= yourValue * range;
        }

        //This method should not be used for user trades. For consistancy, this is for the AI only
        public static void RFAPickTransaction(Team owner, Team buyer, List<Pick> pick)
        {
            // The owner receives every pick, and each pick is removed from the buyer and re-tagged
            // with the owner's ID, so the owner ends up holding the same Pick objects.
            owner.PickList.AddRange(pick);
            foreach (Pick p in pick)
            {
                buyer.Remove(p);
                p.Owner = owner.ID;
            }
        }
    }
}
