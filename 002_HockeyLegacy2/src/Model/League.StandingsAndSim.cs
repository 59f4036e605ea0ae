/*
 * Ranks the teams in TeamList, builds playoff series from those rankings, and runs season upkeep:
 * purging generated players, retiring free agents, releasing players whose contracts ended,
 * saving, loading a save picked at the console, and simulating days. The methods read and write
 * static League state such as TeamList, SkaterList, GoalieList, PlayoffList, PlayoffRound, DayID
 * and SimStop. Standings(Wildcard) feeds the first-round GetPlayoffsMatchup(), which resets
 * PlayoffList. The list overload then appends later rounds and needs that list to be non-empty,
 * because it reads the highest round already stored. Released players get TeamID 100, and Garbage
 * retires players from that pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using System.IO;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {

        /// <summary>
        /// Returns a new list of teams, and every ordering uses the same tie-break chain: points
        /// high to low, then fewer games played first, then wins, goal difference and shot
        /// difference, each high to low. A value other than the three handled ones yields an empty
        /// list.
        /// </summary>
        public static List<Team> Standings(StandingType st = StandingType.Wildcard)
        {
            List<Team> l = new List<Team>(); 

            if (st == StandingType.League)
            {

                foreach (var item in GetLeagueStanding())
                {
                    l.Add(item);
                }

                return l;

            }
            else if (st == StandingType.Division)
            {
                // The division layout joins divisions 0 to 3 in that order, each sorted on its
                // own; teams with any other Division value are left out.
                foreach (var item in TeamList.Where(x => x.Division == 0).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
                foreach (var item in TeamList.Where(x => x.Division == 1).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
                foreach (var item in TeamList.Where(x => x.Division == 2).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
                foreach (var item in TeamList.Where(x => x.Division == 3).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
            }
            else if (st == StandingType.Wildcard)
            {
                // The wildcard layout is built for each pair of divisions (0 with 1, then 2 with
                // 3): the top three of the first division, the top three of the second, then the
                // remaining teams of both merged and re-sorted. With eight teams per division,
                // indices 0-2 hold division 0, 3-5 hold division 1, 6-15 hold the pooled rest, and
                // the second pair fills 16-31. Every division needs at least three teams, or
                // temp[i] is out of range.
                List<Team> l2 = new List<Team>();
                List<Team> temp = TeamList.Where(x => x.Division == 0).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
                for (int i = 0; i < 3; i++)
                {
                    l.Add(temp[i]);
                }
                for (int i = 3; i < temp.Count; i++)
                {
                    l2.Add(temp[i]);
                }
                temp = TeamList.Where(x => x.Division == 1).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
                for (int i = 0; i < 3; i++)
                {
                    l.Add(temp[i]);
                }
                for (int i = 3; i < temp.Count; i++)
                {
                    l2.Add(temp[i]);
                }
                foreach (var item in l2.OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
                
                // A fresh pool, so the teams of divisions 0 and 1 are not ranked together with
                // those of divisions 2 and 3.
                l2 = new List<Team>();
                temp = TeamList.Where(x => x.Division == 2).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
                for (int i = 0; i < 3; i++)
                {
                    l.Add(temp[i]);
                }
                for (int i = 3; i < temp.Count; i++)
                {
                    l2.Add(temp[i]);
                }
                temp = TeamList.Where(x => x.Division == 3).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
                for (int i = 0; i < 3; i++)
                {
                    l.Add(temp[i]);
                }
                for (int i = 3; i < temp.Count; i++)
                {
                    l2.Add(temp[i]);
                }
                foreach (var item in l2.OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList())
                {
                    l.Add(item);
                }
    
            }

            return l;
        }

        public static void GetPlayoffsMatchup()
        {
            PlayoffRound = 1;

            PlayoffList = new List<Serie>();
            // The number of conference 0 teams is used as the index where the second pair of
            // divisions starts in the wildcard list; with 16 such teams, the second group is read
            // from eco[16] to eco[23].
            int ecoPlayoffTeam = TeamList.Where(x => x.Conference == 0).ToList().Count;
            List<Team> eco = Standings(StandingType.Wildcard);
            // Within a group, indices 0 and 3 are the two division leaders, and 6 and 7 are the
            // first two wildcards. The leader with more points meets the lower wildcard at 7, and
            // ties go to index 0; the other leader meets 6. The second and third teams of each
            // division meet each other. The first two series start on day MIN_FOWARD of April the
            // next year, and the last two start on April 13.
            if(eco[0].Stats.Points >= eco[3].Stats.Points)
            {
                PlayoffList.Add(new Serie(eco[0], eco[7], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[1], eco[2], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[3], eco[6], false, new DateTime(Year + 1, 4, 13), 1));
                PlayoffList.Add(new Serie(eco[4], eco[5], false, new DateTime(Year + 1, 4, 13), 1));
            } else
            {
                PlayoffList.Add(new Serie(eco[0], eco[6], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[1], eco[2], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[3], eco[7], false, new DateTime(Year + 1, 4, 13), 1));
                PlayoffList.Add(new Serie(eco[4], eco[5], false, new DateTime(Year + 1, 4, 13), 1));
            }
            
            // The same pairing is applied to the second group, offset by ecoPlayoffTeam.
            if(eco[ecoPlayoffTeam].Stats.Points >= eco[3 + ecoPlayoffTeam].Stats.Points)
            {
                PlayoffList.Add(new Serie(eco[ecoPlayoffTeam], eco[7 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[1 + ecoPlayoffTeam], eco[2 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[3 + ecoPlayoffTeam], eco[6 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, 13), 1));
                PlayoffList.Add(new Serie(eco[4 + ecoPlayoffTeam], eco[5 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, 13), 1));
            } else
            {
                PlayoffList.Add(new Serie(eco[ecoPlayoffTeam], eco[6 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[1 + ecoPlayoffTeam], eco[2 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, MIN_FOWARD), 1));
                PlayoffList.Add(new Serie(eco[3 + ecoPlayoffTeam], eco[7 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, 13), 1));
                PlayoffList.Add(new Serie(eco[4 + ecoPlayoffTeam], eco[5 + ecoPlayoffTeam], false, new DateTime(Year + 1, 4, 13), 1));
            }

        }

        /// <summary>
        /// Builds the next round from tl taken two at a time: tl[0] meets tl[1], tl[2] meets tl[3],
        /// and so on. tl.Count must be even, or tl[i + 1] is out of range.
        /// </summary>
        public static void GetPlayoffsMatchup(List<Team> tl)
        {
            // One past the highest round stored. Max throws on an empty PlayoffList, so the
            // first-round overload must run first.
            PlayoffRound = PlayoffList.Max(x => x.Round) + 1;


            Team t1; Team t2;


            bool isWon = true;

            for (int i = 0; i < tl.Count; i++)
            {
                // The team with more points is listed first; on equal points, the order given in
                // tl is kept.
                if (tl[i].Stats.Points >= tl[i + 1].Stats.Points)
                {
                    t1 = tl[i];
                    t2 = tl[i+1];
                }
                else
                {
                    t1 = tl[i + 1];
                    t2 = tl[i];
                }

                DateTime k;
                // Start dates alternate between two and three days after Today: with four teams,
                // the first series starts at Today + 2 and the second at Today + 3.
                if (isWon)
                {
                    k = Today.Date.AddDays(2);
                }
                else
                {
                    k = Today.Date.AddDays(3);
                }

                PlayoffList.Add(new Serie(t1, t2, false, k, PlayoffRound));
                // Together with the loop's own increment, this steps i by two per pair.
                i++;

                isWon = !isWon;
            }

        }

        /// <summary>
        /// True if t ranks in the top three of its division, or in the top five of its conference
        /// once the top three of both divisions are taken out. These rankings use points, wins and
        /// goal difference only, without the games-played and shot tie-breaks of Standings, so on
        /// ties the result can differ from that list.
        /// </summary>
        public static bool IsPlayoffContender (Team t)
        {
            bool res = false;
            int conf = t.Conference;
            int div = t.Division;
            // The partner division maps 0 to 1, 2 to 3 and 3 to 2; division 1 and any other value
            // keep the initial 0.
            int otherDivsison = 0;
            if(div == 0)
            {
                otherDivsison = 1;
            } else if (div == 2)
            {
                otherDivsison = 3;
            } else if (div == 3)
            {
                otherDivsison = 2;
            }

            List<Team> temp = TeamList.Where(x => x.Conference == conf).ToList();

            if(TeamList.Where(x => x.Division == div).OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList().Take(3).Contains(t))
            {
                res = true;
            }

            // Remove on a team not in temp, such as one from another conference, returns false and
            // leaves temp unchanged.
            foreach (var item in TeamList.Where(x => x.Division == div).OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList().Take(3))
            {
                temp.Remove(item);
            }

            foreach (var item in TeamList.Where(x => x.Division == otherDivsison).OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList().Take(3))
            {
                temp.Remove(item);
            }

            // Five places among the rest, more than the two wildcard slots per group that
            // GetPlayoffsMatchup fills.
            if(temp.OrderByDescending(x => x.Stats.Points).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ToList().Take(5).Contains(t))
            {
                res = true;
            }


            return res;

        }

        /// <summary>
        /// Ranks the whole league with the same tie-break chain as Standings, returning a new list
        /// on each call.
        /// </summary>
        public static List<Team> GetLeagueStanding()
        {

            return TeamList.OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();

        }

        public static void Garbage()
        {
            SkaterList.RemoveAll(x => x.AutoGenerated);
            foreach (Team item in TeamList)
            {
                item.Update();
            }
            GoalieList.RemoveAll(x => x.AutoGenerated);
            foreach (Team item in TeamList)
            {
                item.Update();
                item.LineUp.SetLineUp(true);
            }

            // A player retires with overall at most 75 and value at most 150, or with age 34 or
            // more, overall at most 77 and value at most 150. A 35-year-old at overall 76 and
            // value 100 matches only the second rule, while a 30-year-old with the same ratings
            // stays.
            Retired.AddRange(SkaterList.Where(x => x.TeamID == 100 && x.Overall <= 75 && x.Value <= 150));
            Retired.AddRange(SkaterList.Where(x => x.TeamID == 100 && x.Age >= 34 && x.Overall <= 77 && x.Value <= 150));
            Retired.AddRange(GoalieList.Where(x => x.TeamID == 100 && x.Overall <= 75 && x.Value <= 150));
            Retired.AddRange(GoalieList.Where(x => x.TeamID == 100 && x.Age >= 34 && x.Overall <= 77 && x.Value <= 150));

            // A player who matches both rules was added twice, and Distinct removes the repeat.
            Retired = Retired.Distinct().ToList();

            // Removal uses the same predicates and runs after the AddRange calls, which must read
            // the lists while these players are still in them.
            SkaterList.RemoveAll(x => x.TeamID == 100 && x.Overall <= 75 && x.Value <= 150);
            GoalieList.RemoveAll(x => x.TeamID == 100 && x.Overall <= 75 && x.Value <= 150);

            SkaterList.RemoveAll(x => x.TeamID == 100 && x.Age >= 34 && x.Overall <= 77 && x.Value <= 150);
            GoalieList.RemoveAll(x => x.TeamID == 100 && x.Age >= 34 && x.Overall <= 77 && x.Value <= 150);
        }

        /// <summary>
        /// Takes players on temporary contracts out of both the lineup and the roster flags; the
        /// null check skips players without a contract.
        /// </summary>
        public static void RemoveOnLineup()
        {
            foreach (Skater item in SkaterList.Where(x => x.Contract != null && x.Contract.Temporary && x.OnLineUp).ToList())
            {
                item.OnLineUp = false;
                item.OnRoster = false;
            }
            foreach (Goalie item in GoalieList.Where(x => x.Contract != null && x.Contract.Temporary && x.OnLineUp).ToList())
            {
                item.OnLineUp = false;
                item.OnRoster = false;
            }
        }

        /// <summary>
        /// Releases players on a team (TeamID below 100) whose contract length has reached 0, or
        /// who have no contract and are UFA. They leave the team's own list when present and get
        /// TeamID 100. First requires a team to exist for every such TeamID.
        /// </summary>
        public static void RemoveOverUFAOnTeam()
        {

            // The matches are copied with ToList before the loop changes team membership and
            // TeamID.
            foreach (Skater item in SkaterList.Where(x => x.TeamID < 100 && x.Contract != null && x.Contract.Lenght == 0).ToList())
            {
                Team t = TeamList.First(x => x.ID == item.TeamID);
                if(t.SkaterList.Contains(item))
                {
                    t.Remove(item, true);
                } 
                item.TeamID = 100;
            }
            foreach (Goalie item in GoalieList.Where(x => x.TeamID < 100 && x.Contract != null && x.Contract.Lenght == 0).ToList())
            {
                Team t = TeamList.First(x => x.ID == item.TeamID);
                if (t.GoalieList.Contains(item))
                {
                    t.Remove(item, true);
                }
                item.TeamID = 100;
            }
            foreach (Skater item in SkaterList.Where(x => x.TeamID < 100 && x.Contract == null && x.ContractType == ContractType.UFA))
            {
                Team t = TeamList.First(x => x.ID == item.TeamID);
                if (t.SkaterList.Contains(item))
                {
                    t.Remove(item, true);
                }
                item.TeamID = 100;
            }
            foreach (Goalie item in GoalieList.Where(x => x.TeamID < 100 && x.Contract == null && x.ContractType == ContractType.UFA))
            {
                Team t = TeamList.First(x => x.ID == item.TeamID);
                if (t.GoalieList.Contains(item))
                {
                    t.Remove(item, true);
                }
                item.TeamID = 100;
            }
        }


        /// <summary>
        /// Hands the writing to a new SaveUtil with the given name.
        /// </summary>
        public static void Save(string filename)
        {
            var save = new SaveUtil();

            save.Save(filename);
        }


        /// <summary>
        /// The name loaded is the one picked at the console. The files in FileLoad.Path() are
        /// listed, numbered from 1, and the prompt repeats until the answer parses to a number from
        /// 1 to files.Length.
        /// </summary>
        public static void Load(string filename)
        {

            string[] files = Directory.GetFiles(FileLoad.Path() + "/");
            for (int i = 0; i < files.Length; i++)
            {
                Console.WriteLine((i + 1) + ": " + files[i].Split('/').Last());
            }
            Console.Write("Choose your file: ");

            string answer = Console.ReadLine();
            int response;
            // The prompt repeats on non-numbers and out-of-range numbers; a null read (end of
            // input) ends the loop.
            while ((!int.TryParse(answer, out response) || response < 1 || response > files.Length) && answer != null)
            {
                Console.Write("Choose your file: ");
                answer = Console.ReadLine();
            }
            response--;
            // Keeps the last path segment up to its first dot: .../career.sav gives career, and
            // my.save.dat gives my.
            filename = files[response].Split('/').Last().Split('.').First();

            SaveUtil.Load(filename);
            Console.WriteLine("Done");
            // Strips the -AutoSave suffix from the current save name after loading.
            SAVE_NAME = SAVE_NAME.Replace("-AutoSave", "");
        }

        /// <summary>
        /// Sims every unsimmed day whose ID is below id, in DayList order, then calls NewYear when
        /// the schedule is done.
        /// </summary>
        public static void Sim(int id)
        {
            LastSimID = id;
            foreach (Day item in DayList.Where(x => !x.Simmed && x.ID < id))
            {
                item.Sim();
                // SimStop is checked after each day's Sim, so a stop ends the loop after that day
                // and before DayID is advanced for it.
                if (SimStop)
                    break;

                DayID++;
            }

            // NewYear runs when DayID has reached the day count, or when id is past the last day,
            // even if the loop stopped early: with 200 days, Sim(201) always calls NewYear.
            if(DayID == DayList.Count() || id > DayList.Count())
            {
                NewYear();

            }

            // Cleared so that the next Sim call is not stopped by an old request.
            SimStop = false;
        }
    }
}
