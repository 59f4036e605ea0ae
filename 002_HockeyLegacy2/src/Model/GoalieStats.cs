/*
 * One goalie's totals for one season and team. Shots against are not stored but derived from saves
 * plus goals against, and GAA and SVS are computed on each read, returning 0 when their
 * denominator is zero.
 */
using System;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class GoalieStats
    {
        public int GamePlayed { get; set; }
        public int Win { get; set; }
        public int OTL { get; set; }
        public int Loss { get; set; }
        public int TOI { get; set; }
        public int GoalAgainst { get; set; }
        public int Save { get; set; }
        public int Shutout { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// Joins the year and the year after it with a slash.
        /// </summary>
        public string Season { get { return Year + "/" + (Year + 1); } }
        public string Team { get; set; }

        /// <summary>
        /// Saves plus goals against, so only Save and GoalAgainst need updating; Shot is the same
        /// value.
        /// </summary>
        public int ShotAgainst { get { return Save + GoalAgainst; } }
        public int Shot { get { return ShotAgainst; } }

        public float GAA
        {
            get
            {
                // For example, 3 goals against over a TOI of 120 gives 1.5.
                if (TOI > 0)
                    return GoalAgainst * 60f / TOI;
                return 0;
            }
        }

        public float SVS
        {
            get
            {
                if (ShotAgainst > 0)
                    return (float)Save / ShotAgainst;
                return 0;
            }
        }

        /// <summary>
        /// Save and Shutout stay 0 here and are set separately, as GetThisYearStats does with an
        /// object initializer.
        /// </summary>
        public GoalieStats(int gamePlayed, int win, int otl, int loss, int toi, int goalAgainst, int year, string team)
        {
            GamePlayed = gamePlayed;
            Win = win;
            OTL = otl;
            Loss = loss;
            TOI = toi;
            GoalAgainst = goalAgainst;
            Year = year;
            Team = team;
        }
    }
}
