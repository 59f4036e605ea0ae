/*
 * Holds one season's team totals and derives standings and per-game figures from them; the
 * counters are set through properties, while Points, PlusMinus, the four per-game averages, Fiche
 * and ToString are computed from those counters on every read, so no derived value is stored or
 * can go stale.
 */
using System;

namespace Hockey_Legacy_2.Model
{
    #region Using Directives

    using Enumerable;

    #endregion Using Directives
    /********************************************
     * Team statistics class.
     ********************************************/
    [Serializable]
    public class TeamStats
    {

        public string Season { get; set; }
        public int Win { get; set; }
        public int Loss { get; set; }
        public int OTL { get; set; }
        public int GamePlayed { get; set;  }
        /// <summary>
        /// Two points per win and one per overtime loss, with regulation losses adding nothing, so
        /// 10 W, 4 L and 3 OTL give 23.
        /// </summary>
        public int Points { get { return Win * 2 + OTL; } }

        public int GF { get; set; }
        public int GA { get; set; }   
        public int PlusMinus { get { return GF - GA; } }

        public int ShotFor { get; set; }
        public int ShotAgainst { get; set; }


        public float SFG
        {
            get
            {
                // With no games played the average is reported as 0 rather than dividing by zero,
                // which for a float would yield NaN or infinity.
                if (GamePlayed > 0)
                    return (float)ShotFor / GamePlayed;
                return 0;
            }
        }

        public float SAG
        {
            get
            {
                if (GamePlayed > 0)
                    return (float)ShotAgainst / GamePlayed;
                return 0;
            }
        }

        public float GFG
        {
            get
            {
                if (GamePlayed > 0)
                    return (float)GF / GamePlayed;
                return 0;
            }
        }


        public float GAG
        {
            get
            {
                if (GamePlayed > 0)
                    return (float)GA / GamePlayed;
                return 0;
            }
        }

        /// <summary>
        /// Record text in win, loss, overtime-loss order, so 10, 4 and 3 become "(10 - 4 - 3)".
        /// </summary>
        public string Fiche { get { return "(" + Win + " - " + Loss + " - " + OTL + ")"; } }

        public TeamResult Result { get; set; }




        public TeamStats()
        {
            // The season label spans the current league year and the next one, so a year of 5
            // gives "5/6".
            Season = League.Year + "/" + (League.Year + 1);
            GamePlayed = 0;
            Win = 0;
            Loss = 0;
            OTL = 0;
            GF = 0;
            GA = 0;
            ShotFor = 0;
            ShotAgainst = 0;
            Result = TeamResult.Null;
        }


        public override string ToString()
        {
            return GamePlayed + " GP "
                + Win + " W "
                + Loss + " L "
                + OTL + " OTL "
                + Points + " PTS "
                + GFG + " GF/G "
                + GAG + " GA/G "
                + PlusMinus + " +/- "
                + SFG + " SF/G "
                + SAG + " SA/G ";

        }


    }
}
