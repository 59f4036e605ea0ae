/*
 * Works out and applies the pick compensation owed when a team signs an RFA, plus helpers that
 * match picks to a value gap and turn a potential and position into a code. Salary is first
 * normalized by contract length and then compared with fixed fractions of SalaryCap to choose a
 * tier of picks. RFACompensationEstimate describes that tier as text, while RFACompensation takes
 * the actual picks from the team's own stock and returns null when any of them is missing. SignRFA
 * makes the contract offer only when those picks are worth at most 1.2 times the player's value.
 * RFAtoUFA separately marks every RFA whose contract salary is at least MinSalary as a forced UFA.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        /// <summary>
        /// Looks only at team l's picks dated up to two years after League.Year and keeps those
        /// whose value, added to low, stays within 110% of high. It returns the one with the
        /// largest such value, or null when none fits.
        /// </summary>
        private static Pick FindClosestPick(int low, int high, Team l, Team h, int type) // retourne le pick le plus proche de la differrence
        {
            Pick closestPick = null;
            List<int> listeValeur = new List<int>();
            foreach (Pick p in l.PickList.Where(c => (c.Year <= League.Year + 2)).OrderBy(y => y.Value))
            {
                // Example: low 300 and high 1000 give a limit of 1100. Picks worth 500 and 800
                // pass (800 + 300 = 1100), 900 fails, so 800 is chosen.
                if (p.Value + low <= high * 1.1)
                {
                    listeValeur.Add(p.Value);
                }
            }
            // Sorting descending puts the largest qualifying value first, so the result is the
            // closest fit from below the limit.
            listeValeur = listeValeur.OrderByDescending(x => x).ToList();
            if (listeValeur.Count > 0)
            {
                // The pick is found again by its value; if several picks share that value, the
                // first one in PickList order is returned.
                closestPick = l.PickList.Where(c => (c.Year <= League.Year + 2 && c.Value == listeValeur[0])).ToList()[0];
            }
            return closestPick;
        }

        /// <summary>
        /// The order of the branches matters: a Bottom9 potential is caught by the third branch for
        /// every position, so D and G never reach their own branches with Bottom9.
        /// </summary>
        private static int ConvertToNeed(Potential p, Position po)
        {
            int i;

            // Centres and wingers with Unknown or Elite share one code, and Top6 and Top9 each get
            // their own; any other non-Bottom9 potential yields 0.
            if (po == Position.C && p !=
                Potential.Bottom9)
            {
                if (p == Potential.Unknown || p == Potential.Elite)
                {
                    i = 200;
                }
                else if (p == Potential.Top6)
                {
                    i = 400;
                }
                else if (p == Potential.Top9)
                {
                    i = 600;
                }
                else
                {
                    i = 0;
                }
            }
            else if ((po == Position.LW || po == Position.RW) && p !=
                Potential.Bottom9)
            {
                if (p == Potential.Unknown || p == Potential.Elite)
                {
                    i = 100;
                }
                else if (p == Potential.Top6)
                {
                    i = FOURTH_LINER_VALUE;
                }
                else if (p == Potential.Top9)
                {
                    i = 500;
                }
                else
                {
                    i = 0;
                }
            }
            else if (p == Potential.Bottom9)
            {
                // This applies to D and G too, because their branches come after this one.
                i = 700;
            }
            else if (po == Position.D)
            {
                if (p == Potential.Unknown || p == Potential.Elite)
                {
                    i = 800;
                }
                else if (p == Potential.Top6)
                {
                    i = 900;
                }
                else if (p == Potential.Top9)
                {
                    i = 1000;
                }
                else
                {
                    i = 0;
                }
            }
            else if (po == Position.G)
            {
                // Goalies split only in two: Unknown, Elite and Top6 give 1100, and every other
                // potential that reaches here gives 1200.
                if (p == Potential.Unknown || p == Potential.Elite || p == Potential.Top6)
                {
                    i = 1100;
                }
                else
                {
                    i = 1200;
                }
            }
            else
            {
                // Reached only by a position other than C, LW, RW, D or G with a potential other
                // than Bottom9.
                i = 2000;
            }
            return i;
        }

        public static List<string> RFACompensationEstimate(int salary, int year)
        {
            // Integer arithmetic: up to five years the salary is unchanged, and longer deals are
            // scaled by year/5. For example, 6,000,000 over 7 years becomes 42,000,000 / 5 =
            // 8,400,000. A year of 0 makes the divisor 0 and throws DivideByZeroException.
            salary = Convert.ToInt32((salary * year / Math.Min(5, year)));
            // The earliest pick year in the league-wide list is the base year for every tier; Min
            // throws if PickList is empty.
            int minPickYear = PickList.Min(x => x.Year);

            // Index 0 is never compared. Each tier runs from one fraction of SalaryCap up to the
            // next, and the last tier is open-ended.
            float[] salaryPercent = { 0, 0.017117f, 0.025935f, 0.05187f, 0.077805f, 0.10374f, 0.12967f};
            List<string> pickList = new List<string>();
            // Example: a normalized salary of 6% of the cap lies between 5.187% and 7.7805%, so
            // the tier is a 1st and a 3rd round pick in the base year.
            if (salary >= (SalaryCap * salaryPercent[1]) && salary < (SalaryCap * salaryPercent[2]))
            {
                pickList.Add(minPickYear + " 3rd round pick");
            }
            else if (salary >= (SalaryCap * salaryPercent[2]) && salary < (SalaryCap * salaryPercent[3]))
            {
                pickList.Add(minPickYear + " 2nd round pick");
            }
            else if (salary >= (SalaryCap * salaryPercent[3]) && salary < (SalaryCap * salaryPercent[4]))
            {
                pickList.Add(minPickYear + " 1st round pick");
                pickList.Add(minPickYear + " 3rd round pick");
            }
            else if (salary >= (SalaryCap * salaryPercent[4]) && salary < (SalaryCap * salaryPercent[5]))
            {
                pickList.Add(minPickYear + " 1st round pick");
                pickList.Add(minPickYear + " 2nd round pick");
                pickList.Add(minPickYear + " 3rd round pick");
            }
            else if (salary >= (SalaryCap * salaryPercent[5]) && salary < (SalaryCap * salaryPercent[6]))
            {
                pickList.Add(minPickYear + " 1st round pick");
                pickList.Add((minPickYear + 1) + " 1st round pick");
                pickList.Add(minPickYear + " 2nd round pick");
                pickList.Add(minPickYear + " 3rd round pick");
            }
            else if (salary >= (SalaryCap * salaryPercent[6]))
            {
                pickList.Add(minPickYear + " 1st round pick");
                pickList.Add((minPickYear + 1) + " 1st round pick");
                pickList.Add((minPickYear + 2) + " 1st round pick");
                pickList.Add((minPickYear + 3) + " 1st round pick");
            }

            // A salary below the lowest fraction matches no tier and returns an empty list.
            return pickList;
        }

        /// <summary>
        /// Uses the same normalization and tiers as RFACompensationEstimate; the two must stay in
        /// step or the estimate will name different picks than those taken here.
        /// </summary>
        public static List<Pick> RFACompensation(int salary, int year, Team t)
        {
            salary = Convert.ToInt32((salary * year / Math.Min(5, year)));
            int minPickYear = PickList.Min(x => x.Year);

            float[] salaryPercent = { 0, 0.017117f, 0.025935f, 0.05187f, 0.077805f, 0.10374f, 0.12967f };

            // Cleared as soon as any required pick is missing, and never set back to true.
            bool offerEligible = true;
            List<Pick> pickList = new List<Pick>();
            if (salary >= (SalaryCap * salaryPercent[1]) && salary < (SalaryCap * salaryPercent[2]))
            {
                // Only picks the team originally owned (Original equals its ID) count; acquired
                // picks of the same year and round are ignored. The first match is taken.
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }
            else if (salary >= (SalaryCap * salaryPercent[2]) && salary < (SalaryCap * salaryPercent[3]))
            {
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }
            else if (salary >= (SalaryCap * salaryPercent[3]) && salary < (SalaryCap * salaryPercent[4]))
            {
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                // Once a pick is missing, the offerEligible check stops the later lookups, and
                // their else branches just set the flag false again.
                if (offerEligible && t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }
            else if (salary >= (SalaryCap * salaryPercent[4]) && salary < (SalaryCap * salaryPercent[5]))
            {
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }
            else if (salary >= (SalaryCap * salaryPercent[5]) && salary < (SalaryCap * salaryPercent[6]))
            {
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                // The two top tiers ask for first-round picks in consecutive years starting from
                // the base year, not just the base year.
                if (offerEligible && t.PickList.Where(x => (x.Year == (minPickYear + 1) && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == (minPickYear + 1) && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 2 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 3 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }
            else if (salary >= (SalaryCap * salaryPercent[6]))
            {
                // The top tier needs the team's own first-round picks for four consecutive years;
                // a single missing one makes the whole offer ineligible.
                if (t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == minPickYear && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == (minPickYear + 1) && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == (minPickYear + 1) && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == (minPickYear + 2) && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == (minPickYear + 2) && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
                if (offerEligible && t.PickList.Where(x => (x.Year == (minPickYear + 3) && x.Round == 1 && x.Original == t.ID)).ToList().Count > 0)
                {
                    pickList.Add(t.PickList.Where(x => (x.Year == (minPickYear + 3) && x.Round == 1 && x.Original == t.ID)).ToList()[0]);
                }
                else
                {
                    offerEligible = false;
                }
            }

            // null means the team lacks a required pick; an empty list means no compensation is
            // due, which callers must treat differently.
            if (offerEligible)
            {
                return pickList;
            }
            return null;
        }

        public static void SignRFA(Player p, Team t, int salary, int lengt)
        {
            // null here blocks the offer entirely.
            List<Pick> pickList = RFACompensation(salary, lengt, t);
            if (pickList != null)
            {
                // Example: picks worth 300 and 250 total 550, and a player Value of 500 allows up
                // to 600, so the offer goes ahead. An empty list sums to 0 and passes whenever the
                // player's value is not negative.
                if (pickList.Sum(x => x.Value) <= (p.Value * 1.2f))
                {
                    Console.WriteLine("RFA OFFER!! " + p.LastName + " " + Conv.ToString(salary) + " " + pickList.Sum(x => x.Value));
                    // The picks are only checked here; this method does not move them itself.
                    p.ContractOffer(new Contract(t.ID, salary, lengt, true, false, true), t);
                }
            }
        }

        public static void RFAtoUFA()
        {
            // ToList takes a snapshot first, so the loop works over the players that matched
            // before any of them is changed.
            foreach (Skater p in SkaterList.Where(y => (y.IsRFA && y.Contract.Salary >= MinSalary)).ToList())
            {
                p.ForcedUFA = true;
                p.QA = false;
                // Setting ForcedUFA, clearing QA and moving TeamID to 101 happen together for each
                // matched player.
                p.TeamID = 101;
            }
            // Goalies are kept in a separate list, so they need the same treatment in their own
            // loop.
            foreach (Goalie g in GoalieList.Where(y => (y.IsRFA && y.Contract.Salary >= MinSalary)).ToList())
            {
                g.ForcedUFA = true;
                g.QA = false;
                g.TeamID = 101;
            }
        }
    }
}
