/*
 * Holds league-wide settings and the scouting routines for the user's team, which is found in
 * TeamList by USER_TEAM. ScoutAutoAssign groups the team's active scouts by favorite region, caps
 * how many stay in each region, moves the overflow to other regions, then gives each placed scout
 * an assignment and a prospect list built by GetUnscoutedRookie. ScoutContract counts scout and
 * dead-contract lengths down and reports expiries, and RemoveExpiredScout then drops zero-length
 * scouts from the user team, so it belongs after ScoutContract. ClearInjury wipes skater and
 * goalie injuries.
 */
using HLMCore.Model;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        public static int MAX_SCOUT_REGION = 3;
        public static int MAX_SCOUT_TOTAL = 12;
        public static int MAX_SCOUT_CAP = 2000000;
        public static float SCOUT_WEEK_BOOST = 0.005f;
        /// <summary>
        /// Caps the number of rookie IDs handed to each scout in ScoutAutoAssign.
        /// </summary>
        public static int MAX_SCOUT_PROSPECT = 15;
        public static int MIN_SCOUT_SALARY = 50000;
        public static int MAX_SCOUT_SALARY = 500000;
        public static int BASE_YEAR = 2019;
        public static int RosterVersion = 13;
        public static int YEAR = 2019;
        /// <summary>
        /// Team ID that every scouting method looks up with TeamList.First, which throws if no team
        /// has this ID.
        /// </summary>
        public static int USER_TEAM = 13;
        public static int BASE_CAP = 81500000;
        public static int DAYS_WITHOUT_TRADE = 7;
        public static int MAX_YEAR = 1000;

        public static string SAVE_NAME = "debug";

        public static string PATH = "C:/Users/player/Desktop/Dev/HLM Console/HLMConsoleProject/HLMConsoleProject/bin";

        #region Random
        /// <summary>
        /// One shared instance, so callers draw from a single sequence instead of creating new
        /// Random objects with possibly equal seeds.
        /// </summary>
        public static Random Generator = new Random();
        #endregion

        #region Scout

        public static int ScoutMonth = 0;

        public static void ScoutAutoAssign()
        {
            List<Scout> scoutIgnore = new List<Scout>();
            List<Scout> scoutFIN = new List<Scout>();
            List<Scout> scoutSWE = new List<Scout>();
            List<Scout> scoutCAN = new List<Scout>();
            List<Scout> scoutUSA = new List<Scout>();
            List<Scout> scoutCZE = new List<Scout>();
            List<Scout> scoutRUS = new List<Scout>();

            Team userTeam = TeamList.First(x => x.ID == League.USER_TEAM);
            // Array order matters: the reassignment loop indexes this array with GetRegionIndex,
            // the same index used into each scout's Region ratings.
            List<Scout>[] scoutList = { scoutCAN, scoutUSA, scoutSWE, scoutFIN, scoutRUS, scoutCZE };

            // min is the number of scouts each region keeps; a larger staff allows more per
            // region, 1, 2 or 3 depending on the scout count.
            int min = 1;
            int count = userTeam.ScoutList.Count();
            if (count >= MIN_FOWARD)
            {
                min = 3;
            }
            else if (count >= 6 && count < MIN_FOWARD)
            {
                min = 2;
            }

            // Only scouts with a salary and a contract length left take part; each one's
            // assignment is cleared first, so a scout who ends up in no region keeps no stale
            // assignment.
            foreach (Scout scout in userTeam.ScoutList.Where(x => x.Salary > 0 && x.Lenght > 0))
            {
                scout.ClearAssignement();
                Country favoriteRegion = scout.GetFavoriteRegion();
                if (favoriteRegion == Country.CAN)
                {
                    scoutCAN.Add(scout);
                }
                else if (favoriteRegion == Country.USA)
                {
                    scoutUSA.Add(scout);
                }
                else if (favoriteRegion == Country.FIN)
                {
                    scoutFIN.Add(scout);
                }
                else if (favoriteRegion == Country.SWE)
                {
                    scoutSWE.Add(scout);
                }
                else if (favoriteRegion == Country.RUS)
                {
                    scoutRUS.Add(scout);
                }
                else if (favoriteRegion == Country.CZE)
                {
                    scoutCZE.Add(scout);
                }
            }
            //Keep best scout for given country then, drop extra scout to other country
            scoutFIN = scoutFIN.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.FIN)]).ToList();
            scoutSWE = scoutSWE.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.SWE)]).ToList();
            scoutCAN = scoutCAN.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.CAN)]).ToList();
            scoutUSA = scoutUSA.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.USA)]).ToList();
            scoutRUS = scoutRUS.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.RUS)]).ToList();
            scoutCZE = scoutCZE.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.CZE)]).ToList();

            // Each list is sorted by its region rating, so the scouts past index min are the
            // weakest there; for example with min 2 and FIN ratings 80, 70, 60, 50 the 60 and 50
            // scouts move to scoutIgnore.
            while (scoutFIN.Count > min)
            {
                scoutIgnore.Add(scoutFIN[min]);
                scoutFIN.RemoveAt(min);
            }
            while (scoutSWE.Count > min)
            {
                scoutIgnore.Add(scoutSWE[min]);
                scoutSWE.RemoveAt(min);
            }
            while (scoutCAN.Count > min)
            {
                scoutIgnore.Add(scoutCAN[min]);
                scoutCAN.RemoveAt(min);
            }
            while (scoutUSA.Count > min)
            {
                scoutIgnore.Add(scoutUSA[min]);
                scoutUSA.RemoveAt(min);
            }
            while (scoutRUS.Count > min)
            {
                scoutIgnore.Add(scoutRUS[min]);
                scoutRUS.RemoveAt(min);
            }
            while (scoutCZE.Count > min)
            {
                scoutIgnore.Add(scoutCZE[min]);
                scoutCZE.RemoveAt(min);
            }

            // Rebuilt because the sorts above replaced the list objects, and the old array still
            // points at the unsorted lists.
            scoutList = new List<Scout>[] { scoutCAN, scoutUSA, scoutSWE, scoutFIN, scoutRUS, scoutCZE };

            //Reassign ignored scout to region where he's more familiar
            foreach (Scout scout in scoutIgnore.OrderByDescending(x => x.Value()))
            {
                foreach (Country region in scout.GetOrderedRegionFamiliarity())
                {
                    if (scoutList[scout.GetRegionIndex(region)].Count() < min)
                    {
                        scoutList[scout.GetRegionIndex(region)].Add(scout);
                        break;
                    }
                }
            }

            //Reorder scout by quality
            scoutFIN = scoutFIN.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.FIN)]).ToList();
            scoutSWE = scoutSWE.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.SWE)]).ToList();
            scoutCAN = scoutCAN.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.CAN)]).ToList();
            scoutUSA = scoutUSA.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.USA)]).ToList();
            scoutRUS = scoutRUS.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.RUS)]).ToList();
            scoutCZE = scoutCZE.OrderByDescending(x => x.Region[x.GetRegionIndex(Country.CZE)]).ToList();

            foreach (Scout scout in scoutFIN)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.FIN, 24, true);
                // The unscouted list is rebuilt for every scout after the earlier scouts got
                // theirs, and only the first MAX_SCOUT_PROSPECT IDs, highest PointScout first, are
                // kept.
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.FIN).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
            foreach (Scout scout in scoutSWE)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.SWE, 24, true);
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.SWE).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
            foreach (Scout scout in scoutCAN)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.CAN, 24, true);
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.CAN).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
            foreach (Scout scout in scoutUSA)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.USA, 24, true);
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.USA).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
            foreach (Scout scout in scoutRUS)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.RUS, 24, true);
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.RUS).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
            foreach (Scout scout in scoutCZE)
            {
                scout.ClearAssignement();
                scout.SetAssignement(Country.CZE, 24, true);
                scout.SetProspectList(GetUnscoutedRookie(userTeam.ScoutList, Country.CZE).Take(League.MAX_SCOUT_PROSPECT).ToList());
            }
        }

        /// <summary>
        /// Runs over the league-wide ScoutList, not just the user's team; returns true when at
        /// least one contract reached zero during this call.
        /// </summary>
        public static bool ScoutContract()
        {
            bool expired = false;
            foreach (Scout scout in ScoutList.Where(x => x.Lenght > 0))
            {
                scout.Lenght--;
                if (scout.Lenght == 0)
                {
                    expired = true;
                    // Salary is set to zero, which also takes the scout out of ScoutAutoAssign's
                    // Salary > 0 filter; asking salary is reset before GetAskingSalary computes it
                    // again.
                    scout.Salary = 0;
                    scout.AskingSalary = 0;

                    scout.GetAskingSalary();
                }
            }

            //Same with Dead Contract for Scout
            Team team = TeamList.First(x => x.ID == USER_TEAM);
            // The user team's dead scout contracts count down on the same schedule and are dropped
            // once they reach zero.
            foreach (Contract contract in team.DeadScoutContract)
            {
                contract.Lenght--;
            }
            team.DeadScoutContract.RemoveAll(x => x.Lenght == 0);

            return expired;
        }

        /// <summary>
        /// Scouts are matched by Id against the user team's list before removal; they stay in the
        /// league ScoutList with a zero length.
        /// </summary>
        public static void RemoveExpiredScout()
        {
            Team userTeam = TeamList.First(x => x.ID == USER_TEAM);
            //When scout contract end, scout is removed
            foreach (Scout scout in ScoutList.Where(x => x.Lenght == 0))
            {
                if (userTeam.ScoutList.Where(x => x.Id == scout.Id).Count() > 0)
                {
                    userTeam.ScoutList.Remove(scout);
                }
            }
        }

        /// <summary>
        /// Returns the IDs of all rookies playing in country c, ordered by PointScout descending,
        /// except those already in any given scout's Prospect list; with an empty scouts list every
        /// rookie of that country is returned, and the caller does the trimming.
        /// </summary>
        private static List<int> GetUnscoutedRookie(List<Scout> scouts, Country c)
        {
            List<int> scoutProspect = new List<int>();
            bool found = true;
            //Assign Prospect

            foreach (Rookie rookie in RookieList.Where(x => x.PlayingCountry == c).OrderByDescending(x => x.PointScout))
            {
                // Reset for each rookie, so the initial value of found never affects the result.
                found = false;
                foreach (Scout scout in scouts)
                {
                    if (scout.Prospect.Contains(rookie.ID))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    scoutProspect.Add(rookie.ID);
                }
            }
            return scoutProspect;
        }

        #endregion Scout
        #region Save related
        public static bool PlayoffOver = true;
        /// <summary>
        /// Rookies with a null or empty injury list are skipped; the rest lose all injuries and
        /// leave injury reserve.
        /// </summary>
        public static void ClearInjury()
        {
            foreach (Skater skater in SkaterList.Where(x => x.Injuries != null && x.Injuries.Count > 0))
            {
                skater.Injuries.Clear();
                skater.OnInjuryReserve = false;
            }

            foreach (Goalie goalie in GoalieList.Where(x => x.Injuries != null && x.Injuries.Count > 0))
            {
                goalie.Injuries.Clear();
                goalie.OnInjuryReserve = false;
            }
        }
        #endregion
    }
}
