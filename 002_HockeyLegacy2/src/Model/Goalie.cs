/*
 * A goalie version of Player that keeps one regular-season and one playoff GoalieStats row per
 * season and team. Each new row is appended to a career list and also becomes the current
 * YearStats or YearPOStats, which Game writes into directly. ChangedTeam, SetPlayoffStats and
 * CopyStats decide when a new row starts or the current ones reset. Until a playoff row is needed,
 * YearPOStats holds a zeroed year-0 placeholder that is kept out of the career lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Goalie : Player
    {
        public GoalieStats YearStats { get; set; }
        public GoalieStats YearPOStats { get; set; } = NoPlayoffGame();
        public List<GoalieStats> CareerStats { get; set; } = new List<GoalieStats>();
        public List<GoalieStats> CareerPOStats { get; set; } = new List<GoalieStats>();

        public Goalie(int id, int teamId, string firstName, string lastName, Position position, Handed handed, Potential potential, Motivation motivation, int rating, int number, Contract contract, DateTime birthday, int[] drafted, List<Trophy> trophies, int height, int weight, string country, float injuryResistance, int edited)
            : base(id, teamId, firstName, lastName, position, handed, potential, motivation, rating, number, contract, birthday, drafted, trophies, height, weight, country, injuryResistance, edited)
        {
            // Every goalie carries the HYB type whatever is passed in, so Conv.ToString shows
            // "Hybrid".
            PlayerType = PlayerType.HYB;
        }

        /// <summary>
        /// A goalie's single rating lives in Offense.
        /// </summary>
        public override int Overall { get { return Offense; } }

        // Hot or cold season: save percentage against what the rating promises
        protected override int Form
        {
            get
            {
                // Form stays 0 until at least five games and some shots against exist.
                if (YearStats == null || YearStats.GamePlayed < 5 || YearStats.ShotAgainst == 0)
                    return 0;
                // For example, Offense 85 expects .915; a save percentage of .925 gives 0.01 × 200
                // = 2, and the result is clamped to the range -2 to 2.
                double expected = 0.905 + (Offense - 80) * 0.002;
                return Math.Max(-2, Math.Min(2, (int)Math.Round((YearStats.SVS - expected) * 200)));
            }
        }

        public override void ChangedTeam()
        {
            // The same season and city keeps the current row.
            if (YearStats != null && YearStats.Year == League.Year && YearStats.Team == TeamCity)
                return;
            // A row with no games is removed from the career list, so a trade before playing
            // leaves no empty line.
            if (YearStats != null && YearStats.GamePlayed == 0)
                CareerStats?.Remove(YearStats);
            // A playoff row from an earlier season is swapped for the placeholder, while one from
            // this season is kept.
            if (YearPOStats != null && YearPOStats.Year != League.Year)
                YearPOStats = NoPlayoffGame();
            // A goalie without a team is left with no current row.
            YearStats = null;
            if (Team != null)
                SetStats(false);
        }

        public override void SetStats(bool playoff)
        {
            // A new zero row for the current year and city becomes current and is appended to the
            // matching career list; each call adds another row.
            GoalieStats row = new GoalieStats(0, 0, 0, 0, 0, 0, League.Year, TeamCity);
            if (playoff)
            {
                CareerPOStats = CareerPOStats ?? new List<GoalieStats>();
                CareerPOStats.Add(YearPOStats = row);
            }
            else
            {
                CareerStats = CareerStats ?? new List<GoalieStats>();
                CareerStats.Add(YearStats = row);
            }
        }

        public override void SetPlayoffStats()
        {
            if (YearStats == null)
                SetStats(false);
            // A new playoff row is needed when the current one is the year-0 placeholder, from
            // another season, or from another city.
            if (YearPOStats == null || YearPOStats.Year != League.Year || YearPOStats.Team != TeamCity)
                SetStats(true);
        }

        // This season's playoff row until he plays for a playoff team: kept out of the career rows, so the playoff pages read zeros
        private static GoalieStats NoPlayoffGame()
        {
            return new GoalieStats(0, 0, 0, 0, 0, 0, 0, null);
        }

        // This season, every team he played for
        public GoalieStats GetThisYearStats()
        {
            // Sums every row from this season across all teams, labels the total with the current
            // city, and does not store it; returns null when there is no row.
            List<GoalieStats> rows = CareerStats?.Where(x => x.Year == League.Year).ToList();
            if (rows == null || rows.Count == 0)
                return null;
            return new GoalieStats(rows.Sum(x => x.GamePlayed), rows.Sum(x => x.Win), rows.Sum(x => x.OTL), rows.Sum(x => x.Loss), rows.Sum(x => x.TOI), rows.Sum(x => x.GoalAgainst), League.Year, TeamCity)
            {
                Save = rows.Sum(x => x.Save),
                Shutout = rows.Sum(x => x.Shutout)
            };
        }

        public string ToText()
        {
            // Goalies have one rating, so it is passed as both values.
            return ToText(OOffense, OOffense);
        }

        protected override int GamesPlayedBefore(int year)
        {
            // Counts only games from seasons earlier than the given year.
            return CareerStats == null ? 0 : CareerStats.Where(x => x.Year < year).Sum(x => x.GamePlayed);
        }

        protected override void CopyStats()
        {
            // The lists are new, but they hold the same row objects. With YearStats null, the next
            // game creates a new row in this copy's own list instead of adding to a shared row.
            CareerStats = CareerStats == null ? null : new List<GoalieStats>(CareerStats);
            CareerPOStats = CareerPOStats == null ? null : new List<GoalieStats>(CareerPOStats);
            YearStats = null;
            YearPOStats = NoPlayoffGame();
        }
    }
}
