/*
 * Extends the static League state with helpers that all read or change its shared lists (TeamList,
 * SkaterList, GoalieList, ScoutList and the custom/edited lists). It computes a team's playoff
 * magic number, moves players between contract states by Contract.Lenght, decides offer-sheet
 * matches and runs filtered player searches. The GetCustom* methods build copies of league lists
 * that carry custom additions and edits without changing the source lists. The scout generators
 * create new scouts, numbering them after the highest existing Id.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;
using HLMCore;
using HLMCore.Model;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        /// <summary>
        /// Returns how many more points the team needs so that the ranked team it is measured
        /// against can no longer catch it; teams not in a playoff spot get 200.
        /// </summary>
        public static int GetMagicNumber(Team t)
        {
            if (t.IsPlayoffSpot())
            {
                // Chooses the division paired with the team's own: 0↔1 and 2↔3. Division 1 keeps
                // the default 0.
                int idd = 0;
                if (t.Division == 0)
                    idd = 1;
                else if (t.Division == 2)
                    idd = 3;
                else if (t.Division == 3)
                    idd = 2;
                // Both division standings use the same tie-break chain: points, then fewer games,
                // wins, goal difference and shot difference. Each division needs at least three
                // teams, or leader[i] throws below.
                List<Team> leader = TeamList.Where(x => x.Division == t.Division).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
                List<Team> leader2 = TeamList.Where(x => x.Division == idd).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();

                List<Team> challenger = TeamList.Where(x => x.Conference == t.Conference).OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();

                // Taking out the top three of both divisions leaves the conference teams still
                // competing for the remaining spots. Remove does nothing for a team not in the
                // list.
                for (int i = 0; i < 3; i++)
                {
                    challenger.Remove(leader[i]);
                    challenger.Remove(leader2[i]);
                }

                // The third team left after sorting by points alone is the target, so at least
                // three teams must remain.
                Team cible = challenger.OrderByDescending(x => x.Stats.Points).ToList()[2];
                // This is the target's maximum possible points, at 2 points a game over an 82-game
                // season. For example, 60 GP and 70 points give 2*22+70=114, so a team with 100
                // points gets 14.
                int pps = 2 * (82 - cible.Stats.GamePlayed) + cible.Stats.Points;
                return Math.Max(0, pps - t.Stats.Points);
            }
            return 200;
        }

        public static void ClearRetired()
        {
            Retired.Clear();
        }

        public static void ClearTradeOffer()
        {
            ThisMonthTradeOffer.Clear();
        }
        /// <summary>
        /// Releases every skater and goalie whose contract has zero length left. A player whose
        /// TeamID matches no team is skipped and keeps the contract. Passing update on to
        /// Team.Remove lets the caller control whatever that method does with it.
        /// </summary>
        public static void SetFreeAgent(bool update)
        {
            foreach (Skater s in SkaterList.Where(x => x.Contract != null && x.Contract.Lenght == 0))
            {
                Team t = TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                if (t != null)
                {
                    // TeamID is set before removal from the team. The contract is then cleared,
                    // HadContract is marked and GetAskContract runs for the new free agent.
                    s.TeamID = 100;
                    t.Remove(s, update);
                    s.Contract = null;
                    s.HadContract = true;
                    s.GetAskContract();
                }
            }

            foreach (Goalie s in GoalieList.Where(x => x.Contract != null && x.Contract.Lenght == 0))
            {
                Team t = TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                if (t != null)
                {
                    s.TeamID = 100;
                    t.Remove(s, update);
                    s.Contract = null;
                    s.HadContract = true;
                    s.GetAskContract();
                }
            }
        }
        /// <summary>
        /// Contracts with negative length are dropped, leaving those players unsigned. Zero-length
        /// contracts are left for SetFreeAgent.
        /// </summary>
        public static void SetUnsignedProspect()
        {
            foreach (Skater s in SkaterList.Where(x => x.Contract != null && x.Contract.Lenght < 0))
            {
                s.Contract = null;
            }
            foreach (Goalie s in GoalieList.Where(x => x.Contract != null && x.Contract.Lenght < 0))
            {
                s.Contract = null;
            }
        }
        public static void SetFirstContract()
        {
            // && binds tighter than ||, so this reads (Contract != null && Lenght != 0) || Age >=
            // 24. Players aged 24 or older are marked even without a contract.
            foreach (Skater s in SkaterList.Where(x => x.Contract != null && x.Contract.Lenght != 0 || x.Age >= 24))
            {
                s.HadContract = true;
            }
            foreach (Goalie s in GoalieList.Where(x => x.Contract != null && x.Contract.Lenght != 0 || x.Age >= 24))
            {
                s.HadContract = true;
            }
        }
        /// <summary>
        /// Replaces a null RookieList or Notifications with an empty list, so callers can iterate
        /// them without null checks.
        /// </summary>
        public static void Validate()
        {
            if (RookieList == null)
                RookieList = new List<Rookie>();
            if (Notifications == null)
                Notifications = new List<Alert>();
        }
        #region RestrictedFreeAgent
        /// <summary>
        /// Returns true only when compensation can be computed, the player's Value is at least the
        /// summed Value of the compensation picks, and the matching team has cap space for the
        /// salary. With an empty pick list the sum is 0, so cap space alone decides.
        /// </summary>
        public static bool MatchOfferSheet(Contract c, Player p, Team t, Team hostileTeam)
        {
            int value = p.Value;
            List<Pick> comp = RFACompensation(c.Salary, c.Lenght, hostileTeam);
            if (comp != null)
            {
                int compsum = comp.Count == 0 ? 0 : comp.Sum(x => x.Value);
                if (value >= compsum && t.CapSpace >= c.Salary)
                    return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Null enum filters and maximum bounds of 0 or less mean "no limit". Minimum bounds always
        /// apply, so passing 0 for a minimum on a non-negative stat filters nothing.
        /// </summary>
        public static List<Skater> Search(Enumerable.Position? position, Enumerable.PlayerType? playertype, Enumerable.Potential? potential, Enumerable.Motivation? motivation, int ageMin, int ageMax, int overallMin, int overallMax, int salaryMin, int salaryMax, int lenghtMin, int lenghtMax, int minDefense, int maxDefense, int minOffense, int maxOffense)
        {
            List<Skater> list1 = new List<Skater>();
            list1 =
                    (from x in SkaterList
                     where
                     (position == null ? true : x.Position == position) &&
                     (playertype == null ? true : x.PlayerType == playertype) &&
                     (potential == null ? true : x.Potential == potential) &&
                     (motivation == null ? true : x.Motivation == motivation) &&
                     x.Age >= ageMin &&
                     (ageMax > 0 ? x.Age <= ageMax : true) &&
                     x.Overall >= overallMin &&
                     (overallMax > 0 ? x.Overall <= overallMax : true) &&
                     x.Offense >= minOffense &&
                     (maxOffense > 0 ? x.Offense <= maxOffense : true) &&
                     x.Defense >= minDefense &&
                     (maxDefense > 0 ? x.Defense <= maxDefense : true)
                     select x).ToList();

            // Contract filters apply only if one of the four contract bounds is nonzero. Once they
            // apply, players without a contract drop out.
            if (salaryMin == 0 && salaryMax == 0 && lenghtMin == 0 && lenghtMax == 0)
                return list1;
            list1 =
                    (from x in list1
                     where
                     x.Contract != null &&
                     x.Contract.Salary >= salaryMin &&
                     (salaryMax > 0 ? x.Contract.Salary <= salaryMax : true) &&
                     x.Contract.Lenght > 0 &&
                     x.Contract.Lenght >= lenghtMin &&
                     (lenghtMax > 0 ? x.Contract.Lenght <= lenghtMax : true)
                     select x).ToList();
            return list1;
        }

        /// <summary>
        /// Works the same way as the skater search, but without position, type, offense or defense
        /// filters.
        /// </summary>
        public static List<Goalie> Search(Enumerable.Potential? potential, Enumerable.Motivation? motivation, int ageMin, int ageMax, int overallMin, int overallMax, int salaryMin, int salaryMax, int lenghtMin, int lenghtMax)
        {
            List<Goalie> list1 = new List<Goalie>();
            list1 =
                    (from x in GoalieList
                     where
                     (potential == null ? true : x.Potential == potential) &&
                     (motivation == null ? true : x.Motivation == motivation) &&
                     x.Age >= ageMin &&
                     (ageMax > 0 ? x.Age <= ageMax : true) &&
                     x.Overall >= overallMin &&
                     (overallMax > 0 ? x.Overall <= overallMax : true)
                     select x).ToList();

            if (salaryMin == 0 && salaryMax == 0 && lenghtMin == 0 && lenghtMax == 0)
                return list1;
            list1 =
                    (from x in list1
                     where
                     x.Contract != null &&
                     x.Contract.Salary >= salaryMin &&
                     (salaryMax > 0 ? x.Contract.Salary <= salaryMax : true) &&
                     x.Contract.Lenght >= lenghtMin &&
                     (lenghtMax > 0 ? x.Contract.Lenght <= lenghtMax : true)
                     select x).ToList();
            return list1;
        }

        /// <summary>
        /// Builds a new list without changing SkaterList: non-goalie custom players whose ID is not
        /// already in SkaterList are appended, then edited players replace matching entries with
        /// copies.
        /// </summary>
        public static List<Skater> GetCustomSkaterList()
        {
            List<Skater> l = SkaterList.ToList();

            foreach (Player p in CustomPlayer)
            {
                if (p.Position != Position.G)
                {
                    // Every custom player not at position G must be a Skater, or this cast throws.
                    Skater s = (Skater)p;
                    if (SkaterList.Count(x => x.ID == s.ID) == 0)
                    {
                        l.Add(s);
                    }
                }
            }
            // Edits run after the additions, so they can also replace custom players. Edits whose
            // ID is not in the list are ignored.
            foreach (Player player in EditedPlayer)
            {
                if (player.Position != Position.G)
                {
                    Skater s = l.FirstOrDefault(x => x.ID == player.ID);
                    if (s != null)
                    {
                        l[l.IndexOf(s)] = (Skater)player.Copy();
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Copies GeneratedRookieList and swaps in copies of edited prospects by ID. Edits with an
        /// unknown ID are ignored.
        /// </summary>
        public static List<Rookie> GetCustomGeneratedRookieList()
        {
            List<Rookie> l = GeneratedRookieList.ToList();
            foreach (Rookie player in EditedProspect)
            {
                Rookie s = l.FirstOrDefault(x => x.ID == player.ID);
                if (s != null)
                {
                    l[l.IndexOf(s)] = (Rookie)player.Copy();
                }
            }
            return l;
        }
        /// <summary>
        /// Mirrors GetCustomSkaterList for position G players cast to Goalie.
        /// </summary>
        public static List<Goalie> GetCustomGoalieList()
        {
            List<Goalie> l = GoalieList.ToList();

            foreach (Player p in CustomPlayer)
            {
                if (p.Position == Position.G)
                {
                    Goalie s = (Goalie)p;
                    if (GoalieList.Count(x => x.ID == s.ID) == 0)
                    {
                        l.Add(s);
                    }
                }
            }
            foreach (Player player in EditedPlayer)
            {
                if (player.Position == Position.G)
                {
                    Goalie s = l.FirstOrDefault(x => x.ID == player.ID);
                    if (s != null)
                    {
                        l[l.IndexOf(s)] = (Goalie)player.Copy();
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// First throws if an edited pick's ID is not in PickList, so every edited pick must exist
        /// there.
        /// </summary>
        public static List<Pick> GetCustomPickList()
        {
            List<Pick> l = PickList.ToList();
            foreach (Pick pick in EditedPick)
            {
                Pick p = l.First(x => x.ID == pick.ID);
                l[l.IndexOf(p)] = pick.Copy();
            }
            return l;
        }
        /// <summary>
        /// Gives the user team eight scouts: three Medium, three Poor and two Low. The user team
        /// must exist, or First throws.
        /// </summary>
        public static void GenerateUserScout()
        {
            Team t = TeamList.First(x => x.ID == USER_TEAM);
            Scout s = null;

            // The pool holds countries 0–5 once each, plus two random extra draws (Next's upper
            // bound is exclusive), for eight entries in all. The eight draws use up the pool, so
            // every country gets a scout and up to two get a second one.
            List<int> list = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                list.Add(i);
            }
            list.Add(League.Generator.Next(0, 6));
            list.Add(League.Generator.Next(0, 6));

            int lastId = ScoutList.Count > 0 ? ScoutList.Max(x => x.Id) : 0;

            for (int i = 0; i < 3; i++)
            {
                int index = list[League.Generator.Next(0, list.Count)];
                // Remove deletes only the first occurrence, so a duplicated country value stays
                // available for a later draw.
                list.Remove(index);
                // Ids continue from the current maximum, with the pre-increment giving max+1,
                // max+2 and so on. Salary and length are then set to the scout's own asking
                // values.
                s = HLMCore.Model.Scout.Generate(++lastId, Motivation.Medium, (Hockey_Legacy_2.Enumerable.Country)index, false);
                s.Salary = s.GetAskingSalary();
                s.Lenght = s.GetAskingLenght();

                t.AddScout(s);
                ScoutList.Add(s);
            }
            for (int i = 0; i < 3; i++)
            {
                int index = list[League.Generator.Next(0, list.Count)];
                list.Remove(index);
                s = HLMCore.Model.Scout.Generate(++lastId, Motivation.Poor, (Hockey_Legacy_2.Enumerable.Country)index, false);
                s.Salary = s.GetAskingSalary();
                s.Lenght = s.GetAskingLenght();

                t.AddScout(s);
                ScoutList.Add(s);
            }
            for (int i = 0; i < 2; i++)
            {
                int index = list[League.Generator.Next(0, list.Count)];
                list.Remove(index);
                s = HLMCore.Model.Scout.Generate(++lastId, Motivation.Low, (Hockey_Legacy_2.Enumerable.Country)index, false);
                s.Salary = s.GetAskingSalary();
                s.Lenght = s.GetAskingLenght();

                t.AddScout(s);
                ScoutList.Add(s);
            }
        }

        /// <summary>
        /// Sorts scouts with Salary 0 by their strongest region level and drops those whose best is
        /// Low. It then tops up the Salary-0 pool to 30 with new scouts whose motivations fill the
        /// gaps.
        /// </summary>
        public static void GenerateLeagueScout()
        {

            List<Motivation> motivationList = new List<Motivation>();

            List<Scout> highPrio = new List<Scout>();
            List<Scout> freeAgentPrio = new List<Scout>();
            List<Scout> minPrio = new List<Scout>();
            foreach (Scout s in ScoutList.Where(x => x.Salary == 0))
            {
                // Regions are scanned from the highest value down, and the first one mapping to a
                // listed level decides the bucket. Scouts with no region at Low or above land in
                // no bucket and are kept.
                foreach (float f in s.Region.ToList().OrderByDescending(x => x))
                {
                    if (s.GetRegionEnum(f) == Motivation.High || s.GetRegionEnum(f) == Motivation.Elite)
                    {
                        highPrio.Add(s);
                        break;
                    }
                    else if (s.GetRegionEnum(f) == Motivation.Medium)
                    {
                        freeAgentPrio.Add(s);
                        break;
                    }
                    else if (s.GetRegionEnum(f) == Motivation.Low)
                    {
                        minPrio.Add(s);
                        break;
                    }
                }
            }

            foreach (Scout s in minPrio)
            {
                ScoutList.Remove(s);
            }

            // Aims for two High-level scouts, adding new High entries only when fewer than two
            // exist.
            if (highPrio.Count == 0)
            {
                motivationList.Add(Motivation.High);
                motivationList.Add(Motivation.High);
            }

            else if (highPrio.Count == 1)
                motivationList.Add(Motivation.High);
            // Adds Medium entries until there are eight Medium-level scouts. Five Low and fifteen
            // Poor entries always follow.
            for (int i = 0; i < Math.Max(0, 8 - freeAgentPrio.Count); i++)
            {
                motivationList.Add(Motivation.Medium);
            }
            for (int i = 0; i < Math.Max(0, 5); i++)
            {
                motivationList.Add(Motivation.Low);
            }
            for (int i = 0; i < 15; i++)
            {
                motivationList.Add(Motivation.Poor);
            }
            // Counted after the removals above. This count is at least highPrio plus
            // freeAgentPrio, which keeps 30-count within motivationList's length, so
            // motivationList[i] stays in range.
            int count = ScoutList.Count(x => x.Salary == 0);


            // Motivations are consumed in list order, High first. For example, with no High
            // scouts, three Medium scouts and count 10, twenty scouts are made: 2 High, 5 Medium,
            // 5 Low and 8 Poor.
            for (int i = 0; i < 30 - count; i++)
            {
                int country = League.Generator.Next(0, 6);
                // The Id is recomputed from the growing list on each pass, starting at 0 when the
                // list is empty. Country is uniform over 0–5.
                Scout s = HLMCore.Model.Scout.Generate(ScoutList.Count > 0 ? ScoutList.Max(x => x.Id) + 1 : 0, motivationList[i], (Hockey_Legacy_2.Enumerable.Country)country, true);

                ScoutList.Add(s);
            }
        }
    }
}
