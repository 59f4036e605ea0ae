/*
 * Balances a proposed two-team exchange of players and draft picks until the computer side accepts
 * it. Equalize sums each side's asset value and may seed a next-year pick or a gap-sized pick. It
 * then hands the lower-valued side to AddItems, which recursively adds that team's best eligible
 * pick or player until Accept passes, an item limit is exceeded or five levels are used.
 * FixContract and FixSalary patch roster and cap problems, which VerifyContract, VerifySalary and
 * GetCapSpaceFromAssets measure. The caller's lists are changed in place, and each team is always
 * paired with its own outgoing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        /// <summary>
        /// t1/p1 hold what team1 sends and t2/p2 what team2 sends, since each side's value is
        /// summed from its own lists and picks added for a team come from that team's PickList.
        /// Returns false with nothing changed when team1 is the user team or no item is offered at
        /// all; otherwise true comes only from the early balance check or from AddItems.
        /// </summary>
        public static Boolean Equalize(List<Player> t1, List<Player> t2, List<Pick> p1, List<Pick> p2, Team team1, Team team2, TradeType type)
        {
            int nb = t1.Count + t2.Count + p1.Count + p2.Count;
            if (team1.ID == League.USER_TEAM || nb < 1)
                return false;
            int val1 = t1.Sum(x => x.Value) + p1.Sum(x => x.Value);
            int val2 = t2.Sum(x => x.Value) + p2.Sum(x => x.Value);

            Team maxTeam = null;
            Team minTeam = null;
            List<Player> maxPl = null;
            List<Player> minPl = null;
            List<Pick> maxPi = null;
            List<Pick> minPi = null;

            #region firstroundPick
            // Runs only when one side is worth exactly zero and the other is negative, e.g. val1 =
            // 0, val2 = -50. The zero side then gets its cheapest next-year pick appended. For
            // team1 the first round is excluded for every trade type; for team2 it is excluded
            // only for Minor trades. val1 and val2 are not recomputed afterwards.
            if ((val1 == 0 && val2 < 0) || (val1 < 0 && val2 == 0))
            {
                if (val1 > val2)
                {
                    if (team1.PickList.Where(x => x.Year == League.Year + 1).Count() > 0)
                    {
                        if (type == TradeType.Minor)
                        {
                            if (team1.PickList.Count(x => x.Year == League.Year + 1 && x.Round != 1) > 0)
                            {
                                Pick pi = team1.PickList.Where(x => x.Year == League.Year + 1 && x.Round != 1).OrderBy(x => x.Value).FirstOrDefault();
                                if (pi != null)
                                    p1.Add(pi);
                            }
                        }
                        else
                        {
                            if (team1.PickList.Count(x => x.Year == League.Year + 1 && x.Round != 1) > 0)
                            {
                                Pick pi = team1.PickList.Where(x => x.Year == League.Year + 1 && x.Round != 1).OrderBy(x => x.Value).FirstOrDefault();
                                if (pi != null)
                                    p1.Add(pi);
                            }
                        }
                    }
                }
                else
                {
                    if (team2.PickList.Where(x => x.Year == League.Year + 1).Count() > 0)
                    {
                        if (type == TradeType.Minor)
                        {
                            Pick pi = team2.PickList.Where(x => x.Year == League.Year + 1 && x.Round != 1).OrderBy(x => x.Value).FirstOrDefault();
                            if (pi != null)
                                p2.Add(pi);
                        }
                        else
                        {
                            Pick pi = team2.PickList.Where(x => x.Year == League.Year + 1).OrderBy(x => x.Value).FirstOrDefault();
                            if (pi != null)
                                p2.Add(pi);
                        }
                    }
                }
            }
            #endregion

            // The richer side becomes max and the other min. When val1 equals val2 both stay null,
            // which skips the Trade pick below and the whole AddItems block, so the result is
            // false unless the balance check returns true.
            if (val1 > val2)
            {
                maxTeam = team1;
                maxPl = t1;
                maxPi = p1;
                if (maxTeam != null)
                {
                    minTeam = team2;
                    minPl = t2;
                    minPi = p2;
                }
            }
            else if (val2 > val1)
            {
                maxTeam = team2;
                maxPl = t2;
                maxPi = p2;
                if (maxTeam != null)
                {
                    minTeam = team1;
                    minPl = t1;
                    minPi = p1;
                }
            }
            if (minTeam != null && type == TradeType.Trade)
            {
                // For Trade only, the min team adds its most valuable pick no larger than the raw
                // gap, with the earliest year winning ties; e.g. val1 = 300 and val2 = 200 allow
                // team2 picks worth up to 100.
                Pick pi = minTeam.PickList.Where(x => x.Value <= Math.Abs(val1 - val2)).OrderByDescending(x => x.Value).ThenBy(x => x.Year).FirstOrDefault();
                if (pi != null)
                    minPi.Add(pi);
            }

            // Balanced means each side times SPARE covers the other and both sides hold at least
            // one item; with val1 = 100 and val2 = 90 this needs 90 * SPARE >= 100 and 100 * SPARE
            // >= 90. The values are the totals summed at entry, so picks appended above count only
            // toward the item counts here.
            if ((val2) * SPARE >= val1 && (val1) * SPARE >= val2 && p1.Count + t1.Count > 0 && p2.Count + t2.Count > 0)
            {
                 return true;
            }

            Boolean status = false;
            if (maxTeam != null && minTeam != null)
            {
                Pick pi;
                // An empty side gets that team's lowest-valued pick of any year, so both sides
                // give something before AddItems balances the values.
                if ((t1.Count + p1.Count) == 0)
                {
                    pi = team1.PickList.OrderBy(x => x.Value).FirstOrDefault();
                    if (pi != null)
                        p1.Add(pi);
                }
                else if ((t2.Count + p2.Count) == 0)
                {
                    pi = team2.PickList.OrderBy(x => x.Value).FirstOrDefault();
                    if (pi != null)
                        p2.Add(pi);
                }
                // Depth starts at 1; AddItems gives up after its fifth level.
                status = TradeAI.AddItems(maxPl, minPl, maxPi, minPi, maxTeam, minTeam, 1, type);

                // After balancing, a round-7 pick on the min side is dropped if the min side
                // without it, times SPARE, still covers the max side.
                if (minPi.Count(x => x.Round == 7) > 0)
                {
                    pi = minPi.Where(x => x.Round == 7).FirstOrDefault();
                    if (pi != null)
                    {
                        if (((minPl.Sum(x => x.Value) + minPi.Sum(x => x.Value)) - pi.Value) * SPARE >= ((maxPl.Sum(x => x.Value) + maxPi.Sum(x => x.Value))))
                        {
                            minPi.Remove(pi);
                        }
                    }
                }

                // Likewise a round-7 pick on the max side is dropped if the min side times SPARE
                // covers the max side without it. Both removals come after status is set, so they
                // do not change the returned result.
                if (maxPi.Count(x => x.Round == 7) > 0)
                {
                    pi = maxPi.Where(x => x.Round == 7).FirstOrDefault();
                    if (pi != null)
                    {
                        if (((minPl.Sum(x => x.Value) + minPi.Sum(x => x.Value)) * SPARE) >= (maxPl.Sum(x => x.Value) + maxPi.Sum(x => x.Value) - pi.Value))
                        {
                            maxPi.Remove(pi);
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Adds one asset from the min team per call and recurses with depth + 1 until Accept
        /// passes. A call at depth 5 that still fails returns false, so one Equalize adds at most
        /// five assets here. The gap is recomputed on each call, so candidates must be worth no
        /// more than the current gap times SPARE, and that limit shrinks as items are added.
        /// </summary>
        public static Boolean AddItems(List<Player> maxPl, List<Player> minPl, List<Pick> maxPi, List<Pick> minPi, Team max, Team min, int depth, TradeType type)
        {
            Boolean status = false;
            int val1 = maxPl.Sum(x => x.Value) + maxPi.Sum(x => x.Value);
            int val2 = minPl.Sum(x => x.Value) + minPi.Sum(x => x.Value);
            List<Pick> assetPick = new List<Pick>();

            List<Player> assetPlayers = new List<Player>();
            foreach (Skater plr in min.SkaterList.Where(x => minPl.Contains(x) == false && !x.AutoGenerated && !min.Needs.Contains(x.Need()) && x.Value <= Math.Abs(val1 - val2) * SPARE).ToList())
            {
                if (type == TradeType.Minor || type == TradeType.Trade)
                {
                    if (plr.Overall <= 84)
                    {
                        if (type == TradeType.Minor )
                        {
                            if(plr.Position != Position.D && min.NbAHLFoward > 0)
                                assetPlayers.Add(plr);
                            if (plr.Position == Position.D && min.NbAHLDefense > 0)
                                assetPlayers.Add(plr);
                        }
                        else
                            assetPlayers.Add(plr);
                        continue;
                    }
                }
                if (type != TradeType.Selling && type != TradeType.Minor && type != TradeType.Salary)
                {
                    assetPlayers.Add(plr);
                }
            }

            foreach (Goalie plr in min.GoalieList.Where(x => minPl.Contains(x) == false && !x.AutoGenerated && !min.Needs.Contains(x.Need()) && x.Value <= Math.Abs(val1 - val2) * SPARE).ToList())
            {
                // Unless the min team is rebuilding, it keeps its goalies when it has at most one
                // rated 84 or higher; the count does not depend on plr, so this skips every
                // goalie.
                if (min.Status != Status.Rebuilding)
                {
                    if (min.GoalieList.Count(x => (x.Overall) >= 84) <= 1)
                        continue;
                }

                // Trade takes goalies of any rating. Minor takes only those under 84, and only
                // when the team has more than two salaried goalies rated 76 or higher. Salary
                // takes only those with no contract or a salary of at most 250,000, Selling takes
                // none, and other types take all.
                if (type == TradeType.Minor || type == TradeType.Trade)
                {

                    if (plr.Overall < 84)
                    {
                        if (type == TradeType.Minor)
                        {
                            if (min.GoalieList.Count(x => (x.Overall) >= 76 && x.Contract != null && x.Contract.Salary > 0) > 2)
                                assetPlayers.Add(plr);
                        }
                        else
                            assetPlayers.Add(plr);
                        continue;
                    }
                }
                if (type == TradeType.Salary)
                {
                    if (plr.Contract == null)
                    {
                        assetPlayers.Add(plr);
                    }
                    else if (plr.Contract != null && plr.Contract.Salary <= 250000)
                    {
                        assetPlayers.Add(plr);
                    }
                }
                else if (type != TradeType.Selling && type != TradeType.Minor)
                {
                    assetPlayers.Add(plr);
                }
            }

            foreach (Pick pk in min.PickList.Where(x => minPi.Contains(x) == false && x.Value <= Math.Abs(val1 - val2) * SPARE).ToList())
            {
                // Minor never offers a first-round pick; every other type may offer any pick
                // within the gap.
                if (type == TradeType.Minor && pk.Round != 1)
                    assetPick.Add(pk);
                else if(type != TradeType.Minor)
                    assetPick.Add(pk);
            }

            // Sorted best first, so index 0 is the most valuable candidate; among equal-valued
            // picks the earliest year comes first.
            assetPick = assetPick.OrderByDescending(x => x.Value).ThenBy(x => x.Year).ToList();
            assetPlayers = assetPlayers.OrderByDescending(x => x.Value).ToList();
            Boolean added = false;
            if (assetPick.Count > 0)
            {
                // Contending and playoff-chasing teams pay with their best pick before any player.
                if(min.Status == Status.Contender || min.Status == Status.FightingForPlayoffs)
                {
                    minPi.Add(assetPick[0]);
                    added = true;
                }
            }
            if (!added)
            {
                // With nothing left to add, the current lists are judged as they stand, without
                // contract or salary fixes.
                if (assetPick.Count == 0 && assetPlayers.Count == 0)
                {
                    return Accept(maxPl, minPl, maxPi, minPi);
                }

                Boolean pick = true;
                if(assetPick.Count == 0)
                {
                    pick = false;
                }
                else if(assetPlayers.Count == 0)
                {
                    pick = true;
                }
                else
                {
                    // Otherwise the more valuable of the top pick and the top player is added,
                    // with the pick winning ties; e.g. a pick worth 120 against a player worth 120
                    // adds the pick.
                    pick = assetPick[0].Value >= assetPlayers[0].Value ? true : false;
                }

                if (pick == true)
                {
                    minPi.Add(assetPick[0]);
                }
                else
                {
                    minPl.Add(assetPlayers[0]);
                }
            }

            // More than five items from the min team, or more than five picks in total, ends this
            // branch with false and no recursion.
            if ((minPi.Count + minPl.Count) > 5 || (maxPi.Count + minPi.Count) > 5)
                status = false;

            else if (Accept(maxPl, minPl, maxPi, minPi))
            {
                // The roster and cap fixes may add players to either list, so Accept is checked
                // again afterwards; a failed fix abandons the trade.
                if (!FixContract(maxPl, minPl, max, min))
                    return false;
                if (!FixSalary(maxPl, minPl, max, min))
                    return false;
                if (Accept(maxPl, minPl, maxPi, minPi))
                    status = true;
                else
                {
                    if (depth >= 5)
                        return false;

                    // depth += 1 passes the incremented value to the recursive call.
                    status = TradeAI.AddItems(maxPl, minPl, maxPi, minPi, max, min, depth += 1, type);
                }

            }
            else
            {
                if (depth >= 5)
                    return false;
                status = TradeAI.AddItems(maxPl, minPl, maxPi, minPi, max, min, depth += 1, type);
            }
            return status;
        }

        /// <summary>
        /// p1 is what t1 sends and p2 what t2 sends, and each team is checked once from its own
        /// side. On a goalie (2), defence (3) or forward (4) shortfall, the other team adds its
        /// lowest-valued player of that kind not yet offered, worth at most FIX_MAX_VALUE and with
        /// a salary that fits the receiving team's post-trade cap space. Codes 1 and -1 change
        /// nothing. Returns false if a needed player is not found.
        /// </summary>
        public static Boolean FixContract(List<Player> p1, List<Player> p2, Team t1, Team t2)
        {
            Boolean status = true;
            Player plr = null;
            int problem = VerifyContract(p1, p2, t1);
            if (problem != 0)
            {
                if (problem == 2)
                {
                    plr = t2.GoalieList.Where(x => p2.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p1, p2, t1)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p2.Add(plr);
                }
                else if (problem == 3)
                {
                    plr = t2.SkaterList.Where(x => p2.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Position == Position.D && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p1, p2, t1)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p2.Add(plr);
                }
                else if (problem == 4)
                {
                    plr = t2.SkaterList.Where(x => p2.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Position != Position.D && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p1, p2, t1)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p2.Add(plr);
                }
            }

            plr = null;
            problem = VerifyContract(p2, p1, t2);
            if (problem != 0)
            {
                if (problem == 2)
                {
                    plr = t1.GoalieList.Where(x => p1.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p2, p1, t2)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p1.Add(plr);
                }
                else if (problem == 3)
                {
                    plr = t1.SkaterList.Where(x => p1.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Position == Position.D && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p2, p1, t2)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p1.Add(plr);
                }
                else if (problem == 4)
                {
                    plr = t1.SkaterList.Where(x => p1.Contains(x) == false && x.Value <= FIX_MAX_VALUE && x.Position != Position.D && x.Contract != null && x.Contract.Salary <= TradeAI.GetCapSpaceFromAssets(p2, p1, t2)).OrderBy(x => x.Value).FirstOrDefault();
                    if (plr == null)
                        status = false;
                    else
                        p1.Add(plr);
                }
            }
            return status;
        }

        /// <summary>
        /// Cap space after the trade is current space plus salaries sent away (p1) minus salaries
        /// received (p2), with contract-less players counting zero. E.g. 1,000,000 of space,
        /// sending 600,000 and receiving 400,000, gives 1,200,000.
        /// </summary>
        public static int GetCapSpaceFromAssets(List<Player> p1, List<Player> p2, Team t1)
        { 
            return t1.CapSpace + p1.Where(x => x.Contract != null).Sum(x => x.Contract.Salary) - p2.Where(x => x.Contract != null).Sum(x => x.Contract.Salary);
        }

        /// <summary>
        /// True only when neither team exceeds the salary cap and neither has a contract or roster
        /// error; r1 and r2 are passed as 0.
        /// </summary>
        public static Boolean Verify(List<Player> p1, List<Player> p2, Team t1, Team t2)
        {
            return (VerifySalary(p1, p2, t1, 0, 0) == 0 && VerifySalary(p2, p1, t2, 0, 0) == 0 && VerifyContract(p1, p2, t1) == 0 && VerifyContract(p2, p1, t2) == 0);

        }

        /// <summary>
        /// Returns 1 when post-trade payroll exceeds League.SalaryCap, else 0. Payroll is CapSpend
        /// plus incoming salaries (p2) minus outgoing (p1), plus r1 minus r2; e.g. 80,000,000
        /// spent, 3,000,000 in and 1,000,000 out with r1 = r2 = 0 gives 82,000,000 to compare.
        /// </summary>
        public static int VerifySalary(List<Player> p1, List<Player> p2, Team t1, int r1, int r2)
        {
            int error = 0;
            if (t1.CapSpend + p2.Where(x => x.Contract != null).Sum(x => x.Contract.Salary) - p1.Where(x => x.Contract != null).Sum(x => x.Contract.Salary) + r1 - r2 > League.SalaryCap)
                error = 1;
            return error;
        }

        /// <summary>
        /// Counts only unexpired contracts. The post-trade total gives 1 above League.MaxContract
        /// or -1 below League.MinOnRoster. Then fewer than 2 goalies, 6 defencemen or 12 forwards
        /// give 2, 3 or 4. Later checks overwrite earlier ones, so a team short of both goalies and
        /// forwards reports 4, and a position error replaces a count error.
        /// </summary>
        public static int VerifyContract(List<Player> p1, List<Player> p2, Team t1)
        {
            int error = 0;
            int contract = t1.NumberContract;
            if (p2 != null)
            {
                contract += p2.Where(x => x.Contract != null && x.Contract.IsExpired == false).Count();
            }
            if (p1 != null)
            {
                contract -= p1.Where(x => x.Contract != null && x.Contract.IsExpired == false).Count();
            }
            if (contract > League.MaxContract)
                error = 1;
            else if (contract < League.MinOnRoster)
                error = -1;

            if ((t1.GoalieList.Where(x => x.Contract != null && x.Contract.IsExpired == false).Count() + p2.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position == Position.G).Count() - p1.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position == Position.G).Count()) < 2)
                error = 2;

            if ((t1.SkaterList.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position == Position.D).Count() + p2.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position == Position.D).Count() - p1.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position == Position.D).Count()) < 6)
                error = 3;

            // Forwards are the team's non-D skaters; goalies are also left out of the traded
            // lists.
            if ((t1.SkaterList.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position != Position.D).Count() + p2.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position != Position.D && x.Position != Position.G).Count() - p1.Where(x => x.Contract != null && x.Contract.IsExpired == false && x.Position != Position.D && x.Position != Position.G).Count()) < 12)
                error = 4;


            return error;
        }
    }
}
