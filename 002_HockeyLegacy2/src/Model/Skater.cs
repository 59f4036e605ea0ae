/*
 * A Player subtype for forwards and defensemen that adds a defensive rating, a lineup slot and
 * per-season stat rows. Defense adds Augmentation to the stored rating, and Overall blends offense
 * and defense by position. Form compares points per game with what the offense rating predicts and
 * adjusts POffense and PDefense. YearStats and YearPOStats are references to the current rows
 * inside CareerStats and CareerPOStats. SetStats creates those rows, and ChangedTeam and
 * SetPlayoffStats decide when a new row is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Skater : Player
    {
        public int ODefense { get; set; }
        public int[] LineUpPosition { get; set; }
        public SkaterStats YearStats { get; set; }
        public SkaterStats YearPOStats { get; set; } = NoPlayoffGame();
        public List<SkaterStats> CareerStats { get; set; } = new List<SkaterStats>();
        public List<SkaterStats> CareerPOStats { get; set; } = new List<SkaterStats>();

        public Skater(int id, int teamId, string firstName, string lastName, Position position, Handed handed, Potential potential, Motivation motivation, PlayerType playerType, int offense, int defense, int number, Contract contract, DateTime birthday, int[] drafted, List<Trophy> trophies, int height, int weight, string country, float injuryResistance, int edited)
            : base(id, teamId, firstName, lastName, position, handed, potential, motivation, offense, number, contract, birthday, drafted, trophies, height, weight, country, injuryResistance, edited)
        {
            // PlayerType is set here instead of being passed to the base constructor.
            PlayerType = playerType;
            ODefense = defense;
            // Every new skater starts from the same lineup position, and CopyStats resets to it.
            LineUpPosition = new int[] { 2, 0, 0 };
        }

        public override int Defense { get { return ODefense + Augmentation; } }
        public int POffense { get { return Offense + Form; } }
        public int PDefense { get { return Defense + Form; } }

        public override int Overall
        {
            get
            {
                // A defenseman's overall is 25% offense and 75% defense, and a forward's is the
                // reverse; for example, a forward with 80 offense and 60 defense gives 60 + 15 =
                // 75.
                float offenseWeight = Position == Position.D ? 0.25f : 0.75f;
                return (int)Math.Round(Offense * offenseWeight + Defense * (1 - offenseWeight));
            }
        }

        // Hot or cold season: points per game against what the offense rating promises
        protected override int Form
        {
            get
            {
                // There is no form bonus before ten games are played this season.
                if (YearStats == null || YearStats.GamePlayed < 10)
                    return 0;
                // A forward with 80 offense is expected to score 0.5 points per game; at 0.9
                // points per game he gets (0.4 × 5) = 2, and the result is clamped to between -2
                // and +2.
                double expected = (Offense - 65) / (Position == Position.D ? 60.0 : 30.0);
                double pointsPerGame = (double)YearStats.Point / YearStats.GamePlayed;
                return Math.Max(-2, Math.Min(2, (int)Math.Round((pointsPerGame - expected) * 5)));
            }
        }

        // Weight of the skater in the assist draw
        public int OffensiveWeight
        {
            get
            {
                // The weight grows with the square of how far POffense sits above 50: POffense 70
                // gives 20·20/10 = 40, or 50 for PLM and OFD types; at or below 53 the integer
                // division yields 0.
                int weight = Math.Max(1, POffense - 50);
                weight = weight * weight / 10;
                return PlayerType == PlayerType.PLM || PlayerType == PlayerType.OFD ? weight * 5 / 4 : weight;
            }
        }

        public override void ChangedTeam()
        {
            // If he already has a row for this season with this team city, nothing changes.
            if (YearStats != null && YearStats.Year == League.Year && YearStats.Team == TeamCity)
                return;
            // A row with no games played is removed from the career so it leaves no empty line.
            if (YearStats != null && YearStats.GamePlayed == 0)
                CareerStats?.Remove(YearStats);
            // A playoff row from an earlier season is replaced by the placeholder.
            if (YearPOStats != null && YearPOStats.Year != League.Year)
                YearPOStats = NoPlayoffGame();
            YearStats = null;
            // A new regular-season row is opened only if he now belongs to a team.
            if (Team != null)
                SetStats(false);
        }

        public override void SetStats(bool playoff)
        {
            // The new row starts at zero for the current season and is labeled with the current
            // team city.
            SkaterStats row = new SkaterStats(0, 0, 0, 0, 0, 0, League.Year, TeamCity, 0);
            if (playoff)
            {
                CareerPOStats = CareerPOStats ?? new List<SkaterStats>();
                // The same object is appended to the career list and kept as the current row, so
                // later increments to it show up in the career.
                CareerPOStats.Add(YearPOStats = row);
            }
            else
            {
                CareerStats = CareerStats ?? new List<SkaterStats>();
                CareerStats.Add(YearStats = row);
            }
        }

        public override void SetPlayoffStats()
        {
            if (YearStats == null)
                SetStats(false);
            // A playoff row is opened when there is none, when it belongs to another season or
            // team, or when it is the placeholder, whose Year of 0 never matches.
            if (YearPOStats == null || YearPOStats.Year != League.Year || YearPOStats.Team != TeamCity)
                SetStats(true);
        }

        // This season's playoff row until he plays for a playoff team: kept out of the career rows, so the playoff pages read zeros
        private static SkaterStats NoPlayoffGame()
        {
            // Year 0 and a null team keep this row from matching any real season.
            return new SkaterStats(0, 0, 0, 0, 0, 0, 0, null, 0);
        }

        // This season, every team he played for
        public SkaterStats GetThisYearStats()
        {
            List<SkaterStats> rows = CareerStats?.Where(x => x.Year == League.Year).ToList();
            if (rows == null || rows.Count == 0)
                return null;
            // Rows from several teams are summed into one row labeled with the current team city;
            // Point comes from the summed goals and assists.
            return new SkaterStats(rows.Sum(x => x.GamePlayed), rows.Sum(x => x.Goal), rows.Sum(x => x.Assist), rows.Sum(x => x.Point), rows.Sum(x => x.PlusMinus), rows.Sum(x => x.Shot), League.Year, TeamCity, rows.Sum(x => x.PIM))
            {
                TimeOnIce = rows.Sum(x => x.TimeOnIce)
            };
        }

        // Average time on ice per game, time in seconds
        public string GetAverageTOI(int timeOnIce, int gamePlayed)
        {
            // For example, 5400 seconds over 4 games gives 1350 seconds, shown as "22:30"; with
            // zero games it shows "0:00".
            int seconds = gamePlayed > 0 ? timeOnIce / gamePlayed : 0;
            return seconds / 60 + ":" + (seconds % 60).ToString("00");
        }

        public string ToText()
        {
            return ToText(OOffense, ODefense);
        }

        protected override int GamesPlayedBefore(int year)
        {
            // Counts games from the seasons before the given year only, and 0 when there is no
            // career list.
            return CareerStats == null ? 0 : CareerStats.Where(x => x.Year < year).Sum(x => x.GamePlayed);
        }

        public int GetCareerGoalsCount(bool playoff)
        {
            List<SkaterStats> rows = playoff ? CareerPOStats : CareerStats;
            return rows == null ? 0 : rows.Sum(x => x.Goal);
        }

        protected override void CopyStats()
        {
            // The lists are replaced by new lists holding the same row objects, and the
            // current-season references are reset.
            CareerStats = CareerStats == null ? null : new List<SkaterStats>(CareerStats);
            CareerPOStats = CareerPOStats == null ? null : new List<SkaterStats>(CareerPOStats);
            YearStats = null;
            YearPOStats = NoPlayoffGame();
            LineUpPosition = new int[] { 2, 0, 0 };
        }
    }
}
