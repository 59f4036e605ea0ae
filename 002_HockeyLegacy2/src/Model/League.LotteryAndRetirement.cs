/*
 * Runs the draft lottery and player retirement on the shared static League state. Lottery makes
 * three weighted draws among non-playoff teams. It builds the full first-round order: the lottery
 * teams first, then the playoff teams through PickFromPlayoffsPosition. It writes each slot into
 * Total of next year's first-round picks and then sets LotteryDone. Retirement moves aging or
 * marginal players from SkaterList and GoalieList into Retired, detaching them from their teams.
 * It then refreshes every team and adds a RetiredList record with career totals for each retired
 * player who has games played.
 */
namespace Hockey_Legacy_2.Model
{
    using Hockey_Legacy_2.Enumerable;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using HLMCore.Model;

    public static partial class League
    {
        #region Public Methods and Operators

        /// <summary>
        /// Draws three lottery winners by index into the non-playoff teams sorted from worst to
        /// best, then lays out and stores the whole first-round order.
        /// </summary>
        public static void Lottery()
        {
            // PickSelection runs before anything here reads PickList or the standings.
            PickSelection();

            List<Team> order = new List<Team>();
            // One row per standing slot, worst team first, and one column per draw, with lot
            // picking the column. For 15 teams, column 0 adds up to 1000, so the worst team wins
            // the first draw with weight 185 of 1000.
            List<int[]> chance = new List<int[]>
            {
                new int[] { 185, 165, 144 },
                new int[] { 135, 130, 123 },
                new int[] { 115, 113, 111 },
                new int[] { 95, 96, 97 },
                new int[] { 85, 87, 89 },
                new int[] { 75, 78, 80 },
                new int[] { 65, 68, 71 },
                new int[] { 60, 63, 67 },
                new int[] { 50, 53, 57 },
                new int[] { 35, 38, 41 },
                new int[] { 30, 33, 36 },
                new int[] { 25, 27, 30 },
                new int[] { 20, 22, 24 },
                new int[] { 15, 17, 18 },
                new int[] { 10, 11, 12 }
            };

            // Holds the three winning indices in draw order; each is overwritten by its draw.
            int[] first = { 0, -1, -2 };

            int lot = 0;
            int number = -1;

            // Only as many rows as there are non-playoff teams take part, up to 15. Draws two and
            // three redraw until they land on an index not yet won, so they can only finish with
            // at least three entrants.
            int lotteryAmount = TeamList.Count(x => !x.Playoff);
            if (lotteryAmount > 15)
            {
                lotteryAmount = 15;
            }

            // The total weight of the first lotteryAmount rows in the current column; r is drawn
            // from 1 through this total.
            int sum = chance.Take(lotteryAmount).Sum(x => x[lot]);

            int r = Generator.Next(1, sum + 1);
            bool found = false;

            // Finds the row whose cumulative range holds r, as cum(i) < r <= cum(i+1). Example: r
            // = 200 with column 0 skips row 0 (1 to 185) and stops at row 1 (186 to 320).
            for (int i = 0; i < lotteryAmount && !found; i++)
            {
                if (r > chance.Take(i).Sum(x => x[lot]))
                {
                    if (r <= chance.Take(i + 1).Sum(x => x[lot]))
                    {
                        found = true;
                    }
                }

                if (found && i != number)
                {
                    number = i;
                }
            }

            first[0] = number;

            lot++;
            sum = chance.Take(lotteryAmount).Sum(x => x[lot]);
            r = Generator.Next(1, sum + 1);
            found = false;

            // Here the range test is cum(i) <= r < cum(i+1). An r equal to the full sum matches no
            // row, so the loop ends its pass unfound and the block at the end redraws.
            for (int i = 0; i < lotteryAmount && !found; i++)
            {
                if (r >= chance.Take(i).Sum(x => x[lot]) && r < chance.Take(i + 1).Sum(x => x[lot]))
                {
                    found = true;
                }

                // Hitting the first winner's index discards the draw. i = -1 restarts the scan
                // from row 0 after the loop's increment, using a fresh r.
                if (found && i == number)
                {
                    found = false;
                    i = -1;
                    r = Generator.Next(1, sum + 1);
                }

                if (found && i != number)
                {
                    number = i;
                }

                // A pass that reaches the last entrant without a match starts over with a new r,
                // so the loop only exits once a valid index is found.
                if (i + 1 >= lotteryAmount && !found)
                {
                    i = -1;
                    r = Generator.Next(1, sum + 1);
                }
            }

            first[1] = number;

            lot++;
            sum = chance.Take(lotteryAmount).Sum(x => x[lot]);
            r = Generator.Next(1, sum + 1);
            found = false;

            // The third draw repeats the second but rejects both earlier winners, first[0] and
            // first[1].
            for (int i = 0; i < lotteryAmount && !found; i++)
            {
                if (r >= chance.Take(i).Sum(x => x[lot]) && r < chance.Take(i + 1).Sum(x => x[lot]))
                {
                    found = true;
                }

                if (found)
                {
                    if (i == first[0] || i == first[1])
                    {
                        found = false;
                        i = -1;
                        r = Generator.Next(1, sum + 1);
                    }
                }

                if (found && i != first[0] && i != first[1])
                {
                    number = i;
                }

                if (i + 1 >= lotteryAmount && !found)
                {
                    i = -1;
                    r = Generator.Next(1, sum + 1);
                }
            }

            first[2] = number;

            int position = 4;

            // Non-playoff teams from worst to best: fewest points first, then fewest wins, then
            // lowest goal difference. The indices in first refer to this order.
            var teams = TeamList.Where(x => !x.Playoff).OrderBy(x => x.Stats.Points).ThenBy(x => x.Stats.Win).ThenBy(x => x.Stats.GF - x.Stats.GA).ToList();

            for (int i = 0; i < 3; i++)
            {
                // The three winners take slots 1 to 3 in the order they were drawn.
                order.Add(TeamList.Where(x => !x.Playoff).OrderBy(x => x.Stats.Points).ThenBy(x => x.Stats.Win).ThenBy(x => x.Stats.GF - x.Stats.GA).ToList()[first[i]]);
            }

            // The other non-playoff teams follow in standing order. Matching by ID skips the
            // winners, so a team that loses the lottery drops down only by the number of winners
            // below it.
            foreach (var team in teams.OrderBy(x => x.Stats.Points).ThenBy(x => x.Stats.Win).ThenBy(x => x.Stats.GF - x.Stats.GA).ToList())
            {
                if (order.Where(x => x.ID == team.ID).Count() == 0)
                {
                    order.Add(team);
                }
            }

            // Appends every playoff team after the non-playoff teams, so order covers the full
            // league.
            order = PickFromPlayoffsPosition(position, order);

            // The team at index i gets first-round pick number i + 1 for Year + 1. The pick is
            // found by its Original owner, so a traded pick keeps the slot its original team
            // earned. A team with no such pick makes both lookups throw.
            for (int i = 0; i < order.Count(); i++)
            {
                PickList.Where(x => x.Round == 1
                                    && x.Year == Year + 1
                                    && x.Original == order[i].ID).ToList()[0].Total = i + 1;

                try
                {
                    PickList.Where(x => x.Round == 1
                                        && x.Year == Year + 1
                                        && x.Original == order[i].ID)
                                        .FirstOrDefault().Total = i + 1;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // Set only after every pick has its Total.
            LotteryDone = true;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Appends playoff teams in three tiers. First come teams that are neither division leaders
        /// nor in FinalFour, worst first. Next come division leaders outside FinalFour, by points
        /// ascending. Last comes FinalFour in its own order.
        /// </summary>
        private static List<Team> PickFromPlayoffsPosition(int position, List<Team> order)
        {
            List<Team> notInFinalFour = TeamList.Where(x => x.Playoff).ToList();
            List<Team> champFinalist = new List<Team>();
            notInFinalFour = notInFinalFour.OrderBy(x => x.Stats.Points).ThenBy(x => x.Stats.Win).ThenBy(x => x.Stats.GF - x.Stats.GA).ToList();
            // Leaders are taken per division 0 to 3 from all of TeamList by points, wins and goal
            // difference, descending; the top one is removed here.
            for (int i = 0; i < 4; i++)
            {
                notInFinalFour.Remove(TeamList.Where(x => x.Division == i).OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList()[0]);
            }

            // Removes FinalFour members, but only those whose ID is still present in the list.
            foreach (var t in FinalFour)
            {
                if (notInFinalFour.Where(x => x.ID == t.ID).ToList().Count == 1)
                {
                    notInFinalFour.Remove(t);
                }
            }
            foreach (var f in notInFinalFour)
            {
                order.Add(f);
            }

            // Rebuilds the four division leaders with the same ranking as above, for the middle
            // tier.
            for (int i = 0; i < 4; i++)
            {
                champFinalist.Add(TeamList.Where(x => x.Division == i).OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList()[0]);
            }

            foreach (var t in FinalFour)
            {
                if (champFinalist.Where(x => x.ID == t.ID).ToList().Count == 1)
                {
                    champFinalist.Remove(t);
                }
            }

            foreach (var champF in champFinalist.OrderBy(x => x.Stats.Points).ToList())
            {
                order.Add(champF);
            }

            // FinalFour keeps the order of that collection, so its last member gets the final
            // pick.
            foreach (var f in FinalFour)
            {
                order.Add(f);
            }

            return order;
        }

        public static void Retirement()
        {
            float percent = 25;
            bool done = false;

            // ToList copies the matches first so SkaterList can be changed inside the loop.
            foreach (var x in SkaterList.Where(x => x.Age >= 36).ToList())
            {
                done = false;
                if (x.Age <= 37)
                {
                    percent = 30;
                }

                if (x.Age == 38)
                {
                    percent = 35;
                }

                if (x.Age == 39)
                {
                    percent = 45;
                }

                // Strong players get lower odds. Overall 88 gives 0.05 * 13 = 0.65, so a base of
                // 35 becomes 35 * 0.35 = 12.25. From overall 95 on, the factor reaches 1 and
                // percent becomes 0.
                if (x.Overall >= 86)
                {
                    percent *= 1 - Math.Min(0.05f * (x.Overall - 75), 1);
                }

                // Age 40 and up gets at least 60, which overrides the reduction for high overall.
                if (x.Age >= 40)
                {
                    percent = Math.Max(60, percent);
                }

                // Age 37 and up with overall 76 or less is set to 95, replacing every adjustment
                // above.
                if (x.Age >= 37 && x.Overall <= 76)
                {
                    percent = 95;
                }

                // Checked last, so overall 89 or more at age 37 or less ends at 0, whatever the
                // earlier rules set.
                if (x.Overall >= 89 && x.Age <= 37)
                {
                    percent = 0;
                }

                // The roll comes from Generator.Next(1, 101) and is compared with the float
                // percent; a match retires the skater and marks done.
                if (Generator.Next(1, 101) <= percent)
                {
                    Retired.Add(x);
                    // Only skaters whose TeamID is at most the team count are removed from a
                    // roster, followed by a lineup refresh.
                    if (x.TeamID <= TeamList.Count)
                    {
                        TeamList.First(y => y.ID == x.TeamID).Remove(x, false);
                        TeamList.First(y => y.ID == x.TeamID).LineUp.Update();
                    }

                    SkaterList.Remove(x);
                    done = true;
                }

                // These two checks only run when the roll did not already retire the player, so a
                // player is not retired twice in this pass.
                if (!done && x.Overall <= MIN_OVERALL_VALUE && x.Age >= 31 && x.TeamID == 100)
                {
                    Retired.Add(x);
                    SkaterList.Remove(x);
                    done = true;
                }

                // The loop only visits ages 36 and up, so this age test always holds. Every skater
                // with TeamID 100 who was not already retired retires here.
                if (!done && x.Age >= 34 && x.TeamID == 100)
                {
                    Retired.Add(x);
                    SkaterList.Remove(x);
                }
            }
            percent = 25;
            // Goalies use an else-if age ladder from 35 to 80 with the same high-overall reduction
            // and floor of 60. Unlike skaters, they have no rule that forces percent to 95.
            foreach (var x in GoalieList.Where(x => x.Age >= 36).ToList())
            {
                done = false;
                if (x.Age <= 37)
                {
                    percent = 35;
                }
                else if (x.Age == 38)
                {
                    percent = 45;
                }
                else if (x.Age == 39)
                {
                    percent = 50;
                }
                else if (x.Age == 40)
                {
                    percent = 65;
                }
                else if (x.Age > 40)
                {
                    percent = 80;
                }

                if (x.Overall >= 86)
                {
                    percent *= 1 - Math.Min(0.05f * (x.Overall - 75), 1);
                }

                if (x.Age >= 40)
                {
                    percent = Math.Max(60, percent);
                }

                if (x.Overall >= 89 && x.Age <= 37)
                {
                    percent = 0;
                }

                if (Generator.Next(1, 101) <= percent)
                {
                    Retired.Add(x);
                    // For goalies, roster removal uses TeamID < 100 instead of comparing with the
                    // team count.
                    if (x.TeamID < 100)
                    {
                        TeamList.First(y => y.ID == x.TeamID).Remove(x, false);
                        TeamList.First(y => y.ID == x.TeamID).LineUp.Update();
                    }

                    GoalieList.Remove(x);
                    done = true;
                }

                if (!done && x.Overall <= MIN_OVERALL_VALUE && x.Age >= 31 && x.TeamID == 100)
                {
                    Retired.Add(x);
                    GoalieList.Remove(x);
                    done = true;
                }

                if (!done && x.Age >= 34 && x.TeamID == 100)
                {
                    Retired.Add(x);
                    GoalieList.Remove(x);
                }
            }

            // These sweeps need no roll. Each pass retires skaters or goalies that match its
            // filter and clears their contracts.
            foreach (var x in SkaterList.Where(x => x.Overall <= 65 && x.Age >= 26 && x.TeamID == 100).ToList())
            {
                Retired.Add(x);
                SkaterList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }
            }

            foreach (var x in SkaterList.Where(x => (x.Potential == Potential.Depth || x.Potential == Potential.Minor) && x.TeamID == 100).ToList())
            {
                Retired.Add(x);
                SkaterList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }
            }

            foreach (var x in GoalieList.Where(x => x.Overall <= 65 && x.Age >= 26 && x.TeamID == 100).ToList())
            {
                Retired.Add(x);
                GoalieList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }

            }

            foreach (var x in GoalieList.Where(x => (x.Potential == Potential.Depth || x.Potential == Potential.Minor) && x.TeamID == 100).ToList())
            {
                Retired.Add(x);
                GoalieList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }
            }

            foreach (var x in SkaterList.Where(x => x.AutoGenerated).ToList())
            {
                Retired.Add(x);
                SkaterList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }

            }

            foreach (var x in GoalieList.Where(x => x.AutoGenerated).ToList())
            {
                Retired.Add(x);
                GoalieList.Remove(x);
                if (x.Contract != null)
                {
                    x.Contract = null;
                }
            }

            // Runs after all removals so that each team's data and lineup reflect the final
            // rosters.
            foreach (var team in TeamList)
            {
                team.Update();
                team.LineUp.Update(false);
            }

            // Distinct collapses entries added more than once, so a player yields at most one
            // record from this loop.
            Retired = Retired.Distinct().ToList();
            foreach (Player p in League.Retired.Where(x => !x.AutoGenerated))
            {
                if (p.Position == Position.G)
                {
                    Goalie g = (Goalie)p;

                    // Players with no regular-season or playoff games are skipped; a null stats
                    // collection counts as zero games.
                    if ((g.CareerStats == null || g.CareerStats.Sum(x => x.GamePlayed) <= 0) && (g.CareerPOStats == null || g.CareerPOStats.Sum(x => x.GamePlayed) <= 0))
                    {
                        continue;
                    }


                    // Slots 0 to 2 hold regular-season games, wins and shutouts, and slots 3 to 5
                    // hold the same for the playoffs. A null collection leaves its three slots at
                    // 0.
                    int[] stats = new int[6];
                    if (g.CareerStats != null)
                    {
                        stats[0] = g.CareerStats.Sum(x => x.GamePlayed);
                        stats[1] = g.CareerStats.Sum(x => x.Win);
                        stats[2] = g.CareerStats.Sum(x => x.Shutout);
                    }
                    if (g.CareerPOStats != null)
                    {
                        stats[3] = g.CareerPOStats.Sum(x => x.GamePlayed);
                        stats[4] = g.CareerPOStats.Sum(x => x.Win);
                        stats[5] = g.CareerPOStats.Sum(x => x.Shutout);
                    }

                    RetiredList.Add(new HLMCore.Model.Retired(g.ID, g.FirstName, g.LastName, g.Position, g.Country, stats[0], stats[1], stats[2], stats[3], stats[4], stats[5]));
                }
                else
                {
                    Skater s = (Skater)p;
                    if ((s.CareerStats == null || s.CareerStats.Sum(x => x.GamePlayed) <= 0) && (s.CareerPOStats == null || s.CareerPOStats.Sum(x => x.GamePlayed) <= 0))
                    {
                        continue;
                    }


                    // Skaters use the same layout with goals and assists in place of wins and
                    // shutouts.
                    int[] stats = new int[6];
                    if (s.CareerStats != null)
                    {
                        stats[0] = s.CareerStats.Sum(x => x.GamePlayed);
                        stats[1] = s.CareerStats.Sum(x => x.Goal);
                        stats[2] = s.CareerStats.Sum(x => x.Assist);
                    }
                    if (s.CareerPOStats != null)
                    {
                        stats[3] = s.CareerPOStats.Sum(x => x.GamePlayed);
                        stats[4] = s.CareerPOStats.Sum(x => x.Goal);
                        stats[5] = s.CareerPOStats.Sum(x => x.Assist);
                    }

                    RetiredList.Add(new HLMCore.Model.Retired(s.ID, s.FirstName, s.LastName, s.Position, s.Country, stats[0], stats[1], stats[2], stats[3], stats[4], stats[5]));
                }
            }
        }
        #endregion Methods
    }
}
