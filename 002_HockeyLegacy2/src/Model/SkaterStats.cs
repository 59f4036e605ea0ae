/*
 * One row of a skater's numbers for one season and one team city, with Point always derived as
 * Goal plus Assist and Season shown as the year and the following year separated by a slash.
 */
using System;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class SkaterStats
    {
        public int GamePlayed { get; set; }
        public int Goal { get; set; }
        public int Assist { get; set; }
        /// <summary>
        /// Point has no setter, so the point value passed to the constructor is not stored.
        /// </summary>
        public int Point { get { return Goal + Assist; } }
        public int PlusMinus { get; set; }
        public int Shot { get; set; }
        public int PIM { get; set; }
        /// <summary>
        /// TimeOnIce is in seconds and is not set by the constructor.
        /// </summary>
        public int TimeOnIce { get; set; }
        public int Year { get; set; }
        public string Season { get { return Year + "/" + (Year + 1); } }
        public string Team { get; set; }

        public SkaterStats(int gamePlayed, int goal, int assist, int point, int plusMinus, int shot, int year, string team, int pim)
        {
            GamePlayed = gamePlayed;
            Goal = goal;
            Assist = assist;
            PlusMinus = plusMinus;
            Shot = shot;
            Year = year;
            Team = team;
            PIM = pim;
        }
    }
}
