/*
 * Generates random draft prospects as Rookie objects for a requested draft tier. GetRookie loads
 * the per-country name lists on its first use and then calls one tier method. That method picks a
 * position from a cumulative table, draws two ratings from ranges set by the tier and position,
 * and passes its potential and motivation tables to Factory. Factory rolls the country,
 * handedness, potential, motivation, name, player type, height, weight, birth date and injury
 * resistance, then builds the Rookie. Every roll uses the shared League.Generator, and each
 * cumulative table is decoded by ValueFromRandom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Static, so every caller shares the name lists and lookup arrays for the life of the process.
    /// </summary>
    internal static class RookieFactory
    {
        #region Canada List
        /// <summary>
        /// NameFileInit fills these from the Canada first-name and last-name files, one entry per
        /// line. The 200 is only a starting capacity, not a limit. The other letter suffixes follow
        /// the enclosing region names.
        /// </summary>
        public static List<string> ListePrénomC = new List<string>(200);
        public static List<string> ListeNomC = new List<string>(200);
        #endregion
        #region USA List
        public static List<string> ListePrénomA = new List<string>(200);
        public static List<string> ListeNomA = new List<string>(200);
        #endregion
        #region Finland List
        public static List<string> ListePrénomF = new List<string>(200);
        public static List<string> ListeNomF = new List<string>(200);
        #endregion
        #region Sweden List
        public static List<string> ListePrénomS = new List<string>(200);
        public static List<string> ListeNomS = new List<string>(200);
        #endregion
        #region Russia List
        public static List<string> ListePrénomR = new List<string>(200);
        public static List<string> ListeNomR = new List<string>(200);
        #endregion
        #region Czech List
        public static List<string> ListePrénomT = new List<string>(200);
        public static List<string> ListeNomT = new List<string>(200);
        #endregion

        #region Arrays
        /// <summary>
        /// Indexed through ValueFromRandom with a tier's five-bound posOdd table, which yields
        /// indices 0 to 3 only. GetPosition later splits LW evenly into LW and RW.
        /// </summary>
        private static Position[] PositionArray = new Position[]
        {
            Position.C,
            Position.LW,
            Position.D,
            Position.G
        };
        /// <summary>
        /// The order must match CountryOdds: index i is chosen when the roll falls between
        /// CountryOdds[i] and CountryOdds[i+1].
        /// </summary>
        private static Country[] CountryArray = new Country[]
        {
            Country.CAN,
            Country.USA,
            Country.RUS,
            Country.SWE,
            Country.FIN,
            Country.CZE
        };
        /// <summary>
        /// Cumulative bounds on a 0..99 roll: CAN 0-26 (27%), USA 27-49 (23%), RUS 50-62, SWE 63-75
        /// and FIN 76-88 (13% each), CZE 89-99 (11%).
        /// </summary>
        private static int[] CountryOdds = new int[]
        {
            0,
            27,
            50,
            63,
            76,
            89,
            100
        };
        private static Handed[] HandedArray = new Handed[]
        {
            Handed.R,
            Handed.L
        };
        /// <summary>
        /// A 0..99 roll gives R for 0-64 (65%) and L for 65-99 (35%).
        /// </summary>
        private static int[] HandedOdds = new int[]
        {
            0,
            65,
            100
        };
        /// <summary>
        /// Every potOdd table has eight bounds, so ValueFromRandom returns indices 0 to 6 and can
        /// reach each entry here.
        /// </summary>
        private static Potential[] PotentialArray = new Potential[]
        {
            Potential.Minor,
            Potential.Depth,
            Potential.Bottom9,
            Potential.Top9,
            Potential.Top6,
            Potential.Elite,
            Potential.Franchise,
        };
        /// <summary>
        /// Paired with six-bound motOdd tables, which give indices 0 to 4.
        /// </summary>
        private static Motivation[] MotivationArray = new Motivation[]
        {
            Motivation.Poor,
            Motivation.Low,
            Motivation.Medium,
            Motivation.High,
            Motivation.Elite,
        };
        /// <summary>
        /// PlayerTypeFromPosition draws the first three only for defensemen and the last four only
        /// for forwards, by index range. Goalies get HYB, which is not in this array.
        /// </summary>
        private static PlayerType[] PlayerTypeArray = new PlayerType[]
        {
            PlayerType.DFD,
            PlayerType.OFD,
            PlayerType.TWD,
            PlayerType.PLM,
            PlayerType.PWF,
            PlayerType.TWF,
            PlayerType.SNP,
        };

        #endregion

        /// <summary>
        /// Loads the names only while the Canada first-name list is still empty, so NameFileInit
        /// runs once per process in normal use. Any DraftClass value not tested below leaves r
        /// null, and null is returned.
        /// </summary>
        public static Rookie GetRookie(DraftClass dc)
        {
            if (ListePrénomC.Count == 0)
                NameFileInit();
            Rookie r = null;
            if (dc == DraftClass.TOP1)
            {
                r = RookieTopOne();
            }
            else if (dc == DraftClass.TOP3)
            {
                r = RookieTopThree();
            }
            else if (dc == DraftClass.TOP5)
            {
                r = RookieTopFive();
            }
            else if (dc == DraftClass.TOP10)
            {
                r = RookieTopTen();
            }
            else if (dc == DraftClass.TOP20)
            {
                r = RookieTopTwenty();
            }
            else if (dc == DraftClass.R1)
            {
                r = RookieTopR1();
            }
            else if (dc == DraftClass.R2)
            {
                r = RookieTopR2();
            }
            else if (dc == DraftClass.R3)
            {
                r = RookieTopR3();
            }
            else if (dc == DraftClass.R4)
            {
                r = RookieTopR4();
            }
            else if (dc == DraftClass.R5)
            {
                r = RookieTopR5();
            }
            else if (dc == DraftClass.R6)
            {
                r = RookieTopR6();
            }
            else if (dc == DraftClass.R7)
            {
                r = RookieTopR7();
            }
            return r;
        }

        /// <summary>
        /// Strongest tier. Position roll 0..99999: C below 42857, LW from 42857 to 78750 (78579 +
        /// 172 = 78751), D from 78751 to 93356, G from 93357 up.
        /// </summary>
        private static Rookie RookieTopOne()
        {
            int[] posOdd = new int[]
            {
                0,
                42857,
                78579 + 172,
                93357,
                100000
            };
            // Factory rolls 1..99 here, so no value can fall between two -1 bounds. The first
            // usable pair is index 4: Top6 for 1-9, Elite for 10-84, Franchise for 85-99.
            int[] potOdd = new int[]
            {
                -1,
                -1,
                -1,
                -1,
                -1,
                10,
                85,
                100
            };
            // Roll 1..99 gives Medium for 1-64, High for 65-89 and Elite for 90-99. Poor and Low
            // cannot occur.
            int[] motOdd = new int[]
            {
                -1,
                -1,
                -1,
                65,
                90,
                100
            };
            // overall[0] goes to the constructor slot that GetGeneratedRookie fills from Offense,
            // and overall[1] to the Defense slot.
            int[] overall = null;
            Position p = GetPosition(posOdd);
            if (p == Position.D)
            {
                // The upper bound is exclusive, so a defenseman gets offense 70..77 and the higher
                // defense 76..85.
                overall = new int[2] { League.Generator.Next(68+2, 78), League.Generator.Next(76, 84+2) };
            }
            else if (p == Position.G)
            {
                // Only the first draw matters for a goalie, because Factory copies overall[0] into
                // overall[1].
                overall = new int[2] { League.Generator.Next(75, 81+2), League.Generator.Next(75, 81+2) };
            }
            else
            {
                // Forwards mirror defensemen: the higher range, 76..85, goes to offense.
                overall = new int[2] { League.Generator.Next(76, 84+2), League.Generator.Next(68+2, 78) };
            }
            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.TOP1);
        }

        private static Rookie RookieTopThree()
        {
            // C 0-46928, LW 46929-67356, D 67357-97428, G 97429-99999. Goalies are rarer here than
            // in the first-overall tier.
            int[] posOdd = new int[]
            {
                0,
                46929,
                67357,
                97429,
                100000
            };
            // Roll 1..99: Top6 1-19, Elite 20-94, Franchise 95-99.
            int[] potOdd = new int[]
            {
                -1,
                -1,
                -1,
                -1,
                -1,
                20,
                95,
                100
            };
            // Roll 1..99: Medium 1-79, High 80-94, Elite 95-99.
            int[] motOdd = new int[]
            {
                -1,
                -1,
                -1,
                80,
                95,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 68..75, defense 73..79.
                overall = new int[2] { League.Generator.Next(68, 76), League.Generator.Next(73, 80) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(73, 80), League.Generator.Next(73, 80) };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(73, 80), League.Generator.Next(68, 76) };
            }
            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.TOP3);
        }
        private static Rookie RookieTopFive()
        {
            // C 0-25499, LW 25500-57642, D 57643-97428, G 97429-99999.
            int[] posOdd = new int[]
            {
                0,
                25500,
                57643,
                97429,
                100000
            };
            // Roll 1..99: Top9 1-9, Top6 10-29, Elite 30-98, and Franchise only on 99.
            int[] potOdd = new int[]
            {
                -1,
                -1,
                -1,
                -1,
                10,
                30,
                99,
                100
            };
            int[] motOdd = new int[]
            {
                -1,
                -1,
                -1,
                80,
                95,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 62..69, defense 68..74.
                overall = new int[2] { League.Generator.Next(62, 70), League.Generator.Next(68, 75) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(68, 75), League.Generator.Next(68, 75) };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(68, 75), League.Generator.Next(62, 70) };
            }
            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.TOP5);
        }

        private static Rookie RookieTopTen()
        {
            int[] posOdd = new int[]
            {
                0,
                30500,
                66214,
                99571,
                100000
            };
            // Scale switches to 1000 because Factory reads the roll limit from the last entry.
            // Roll 1..999: Bottom9 1-99, Top9 100-199, Top6 200-749, Elite 750-998, and Franchise
            // only on 999.
            int[] potOdd = new int[]
            {
                -1,
                -1,
                -1,
                100,
                200,
                750,
                999,
                1000
            };
            // Roll 1..99: Low 1-14, Medium 15-79, High 80-94, Elite 95-99.
            int[] motOdd = new int[]
            {
                -1,
                -1,
                15,
                80,
                95,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 58..67, defense 60..73.
                overall = new int[2] { League.Generator.Next(58, 68), League.Generator.Next(60, 74) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(60, 74), League.Generator.Next(60, 74) };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(60, 74), League.Generator.Next(58, 68) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.TOP10);
        }

        private static Rookie RookieTopTwenty()
        {
            int[] posOdd = new int[]
            {
                0,
                26929,
                61214,
                95500,
                100000
            };
            // Scale 10000, roll 1..9999: Minor 1-199, Depth 200-399, Bottom9 400-1999, Top9
            // 2000-3499, Top6 3500-9499, Elite 9500-9994, Franchise 9995-9999.
            int[] potOdd = new int[]
            {
                -1,
                200,
                400,
                2000,
                3500,
                9500,
                9995,
                10000
            };
            // Roll 1..99: Low 1-24, Medium 25-79, High 80-94, Elite 95-99.
            int[] motOdd = new int[]
            {
                -1,
                -1,
                25,
                80,
                95,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 58..67, defense 60..69. The first-round tier below reuses these same
                // ranges.
                overall = new int[2] { League.Generator.Next(58, 68), League.Generator.Next(60, 70) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(60, 70), League.Generator.Next(60, 70) };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(60, 70), League.Generator.Next(58, 68) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.TOP20);
        }

        private static Rookie RookieTopR1()
        {
            int[] posOdd = new int[]
            {
                0,
                29996,
                64529,
                93306,
                100000
            };
            // Roll 1..9999: Minor 1-299, Depth 300-499, Bottom9 500-2999, Top9 3000-4999, Top6
            // 5000-9749, Elite 9750-9997, Franchise 9998-9999.
            int[] potOdd = new int[]
            {
                -1,
                300,
                500,
                3000,
                5000,
                9750,
                9998,
                10000
            };
            // Roll 1..99: Poor 1-9, Low 10-29, Medium 30-79, High 80-94, Elite 95-99.
            int[] motOdd = new int[]
            {
                -1,
                10,
                30,
                80,
                95,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                overall = new int[2] { League.Generator.Next(58, 68), League.Generator.Next(60, 70) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(60, 70), League.Generator.Next(60, 70) };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(60, 70), League.Generator.Next(58, 68) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R1);
        }
        private static Rookie RookieTopR2()
        {
            int[] posOdd = new int[]
            {
                0,
                21375,
                56400,
                91898,
                100000
            };
            // Roll 1..9999: Top9 spans 2000-8499, so most second-rounders land there.
            int[] potOdd = new int[]
            {
                -1,
                500,
                1000,
                2000,
                8500,
                9825,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                -1,
                15,
                40,
                83,
                97,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                overall = new int[2] { League.Generator.Next(55, 65), League.Generator.Next(58, 68) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(58, 68), League.Generator.Next(58, 68) };
                // Goalies swap in their own tables after the position is known. This works because
                // Factory reads potOdd and motOdd only after this reassignment. From this round
                // down, every later round does the same.
                potOdd = new int[]
                {
                    -1,
                    300,
                    1500,
                    3000,
                    5300,
                    9750,
                    9998,
                    10000
                };
                motOdd = new int[]
                {
                    -1,
                    10,
                    30,
                    83,
                    97,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(58, 68), League.Generator.Next(55, 65) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R2);
        }

        private static Rookie RookieTopR3()
        {
            int[] posOdd = new int[]
            {
                0,
                24480,
                57076,
                91136,
                100000
            };
            // A leading 0 instead of -1 changes nothing, because the roll starts at 1. Minor
            // covers 1-999.
            int[] potOdd = new int[]
            {
                0,
                1000,
                2000,
                4000,
                8750,
                9900,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                0,
                20,
                45,
                85,
                97,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 55..64, defense 57..66.
                overall = new int[2] { League.Generator.Next(55, 65), League.Generator.Next(57, 67) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(57, 67), League.Generator.Next(57, 67) };
                potOdd = new int[]
                {
                    -1,
                    500,
                    3000,
                    5000,
                    7300,
                    9825,
                    9999,
                    10000
                };
                motOdd = new int[]
                {
                    -1,
                    15,
                    40,
                    85,
                    97,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(57, 67), League.Generator.Next(55, 65) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R3);
        }

        private static Rookie RookieTopR4()
        {
            int[] posOdd = new int[]
            {
                0,
                19407,
                53686,
                89448,
                100000
            };
            // Roll 1..9999: Minor 1-1599, Depth 1600-5799, Bottom9 5800-6999, Top9 7000-9399, Top6
            // 9400-9899, Elite 9900-9998, Franchise only on 9999.
            int[] potOdd = new int[]
            {
                0,
                1600,
                5800,
                7000,
                9400,
                9900,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                0,
                25,
                50,
                87,
                98,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                // Offense 45..59, defense 45..64. Rounds five to seven reuse these ranges, with a
                // wider spread than earlier rounds.
                overall = new int[2] { League.Generator.Next(45, 60), League.Generator.Next(45, 65) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 65) };
                potOdd = new int[]
                {
                    -1,
                    500,
                    3000,
                    5000,
                    7300,
                    9825,
                    9999,
                    10000
                };
                motOdd = new int[]
                {
                    -1,
                    15,
                    40,
                    87,
                    98,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 60) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R4);
        }

        private static Rookie RookieTopR5()
        {
            int[] posOdd = new int[]
            {
                0,
                18817,
                50215,
                87099,
                100000
            };
            int[] potOdd = new int[]
            {
                0,
                1800,
                4500,
                7000,
                9500,
                9990,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                0,
                30,
                55,
                87,
                98,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                overall = new int[2] { League.Generator.Next(45, 60), League.Generator.Next(45, 65) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 65) };
                potOdd = new int[]
                {
                    -1,
                    500,
                    3000,
                    5000,
                    7500,
                    9825,
                    9999,
                    10000
                };
                motOdd = new int[]
                {
                    -1,
                    15,
                    40,
                    87,
                    98,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 60) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R5);
        }

        private static Rookie RookieTopR6()
        {
            int[] posOdd = new int[]
            {
                0,
                19180,
                50533,
                86595,
                100000
            };
            int[] potOdd = new int[]
            {
                0,
                2000,
                4500,
                7250,
                9750,
                9925,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                0,
                35,
                60,
                87,
                98,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                overall = new int[2] { League.Generator.Next(45, 60), League.Generator.Next(45, 65) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 65) };
                potOdd = new int[]
                {
                    0,
                    1000,
                    3000,
                    5000,
                    7800,
                    9900,
                    9999,
                    10000
                };
                // The sixth-round goalie motivation table differs from the skater one in every
                // upper bound. For example, Elite covers 90-99 instead of 98-99.
                motOdd = new int[]
                {
                    0,
                    20,
                    45,
                    80,
                    90,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 60) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R6);
        }

        private static Rookie RookieTopR7()
        {
            int[] posOdd = new int[]
            {
                0,
                13594,
                44053,
                87484,
                100000
            };
            // Roll 1..9999: Minor 1-2499, Depth 2500-4999, Bottom9 5000-7499, Top9 7500-9749, Top6
            // 9750-9949, Elite 9950-9998, Franchise 9999.
            int[] potOdd = new int[]
            {
                0,
                2500,
                5000,
                7500,
                9750,
                9950,
                9999,
                10000
            };
            int[] motOdd = new int[]
            {
                0,
                40,
                60,
                87,
                98,
                100
            };
            Position p = GetPosition(posOdd);
            int[] overall = null;
            if (p == Position.D)
            {
                overall = new int[2] { League.Generator.Next(45, 60), League.Generator.Next(45, 65) };
            }
            else if (p == Position.G)
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 65) };
                potOdd = new int[]
                {
                    0,
                    1600,
                    5800,
                    7500,
                    9000,
                    9900,
                    9999,
                    10000
                };
                motOdd = new int[]
                {
                    0,
                    25,
                    50,
                    87,
                    98,
                    100
                };
            }
            else
            {
                overall = new int[2] { League.Generator.Next(45, 65), League.Generator.Next(45, 60) };
            }

            return Factory(posOdd, potOdd, motOdd, p, overall, DraftClass.R7);
        }



        /// <summary>
        /// Scans adjacent bounds and returns the first i with array[i] &lt;= value &lt; array[i+1].
        /// Equal bounds form empty intervals that can never match. A value outside every interval,
        /// such as one at or above the last bound, returns 0 instead of failing. Example:
        /// CountryOdds with value 55 matches 50..63 and returns 2, which is RUS in CountryArray.
        /// </summary>
        private static int ValueFromRandom(int[] array, int value)
        {
            int idx = 0;
            bool find = false;
            for (int i = 0; i < array.Length - 1 && !find; i++)
            {
                if (value >= array[i] && value < array[i + 1])
                {
                    idx = i;
                    find = true;
                }
            }
            return idx;
        }

        private static Rookie Factory(int[] posOdd, int[] potOdd, int[] motOdd, Position position, int[] overall, DraftClass dc)
        {
            // Country and handedness rolls are 0..99, inside the 0..100 span of their tables.
            Country c = CountryArray[ValueFromRandom(CountryOdds, League.Generator.Next(0, 100))];
            Handed h = HandedArray[ValueFromRandom(HandedOdds, League.Generator.Next(0, 100))];
            // The roll runs from 1 to one below the table's last entry, so the scale (100, 1000 or
            // 10000) comes from the table itself. A bound of -1 or 0 at the front therefore never
            // matters.
            Potential pot = PotentialArray[ValueFromRandom(potOdd, League.Generator.Next(1, potOdd[potOdd.Length - 1]))];
            Motivation m = MotivationArray[ValueFromRandom(motOdd, League.Generator.Next(1, motOdd[motOdd.Length - 1]))];
            // n[0] and n[1] are indexed below, so the chosen country's first-name and last-name
            // lists must be loaded and non-empty.
            string[] n = NameFromCountry(c);
            // Runs before the goalie rating copy below. It only inspects overall for defensemen,
            // so the order does not matter here.
            PlayerType pt = PlayerTypeFromPosition(position, overall);
            int height = GetHeight();
	        int weight = GetWeight(height);
	        // Rolls 81-99 (19%) make the prospect one year older than League.Year minus 18.
	        int year = League.Year-18;
 			if(League.Generator.Next(0,100)>80)
            {
        		year--;
        	}
        	if(position==Position.G)
        	{
        		// On rolls 0 or 1 (2%), a goalie in any tier except Minor and Elite is raised to
        		// Elite, Franchise included.
        		if(pot!=Potential.Minor && pot!= Potential.Elite)
        			if(League.Generator.Next(0,100)<=1)
        				pot=Potential.Elite;
        		// Goalies carry one rating in both slots, so the second draw in the tier method is
        		// discarded.
        		overall[1]=overall[0];
        	}
        	int month = League.Generator.Next(1, 13);
            // Days stop at 28, so every month gives a valid DateTime.
            int day = League.Generator.Next(1, 29);
            // Injury resistance is 1 for rolls 0-24 (25%), 2 for 25-84 (60%) and 3 for 85-99
            // (15%).
            int door = League.Generator.Next(0, 100);
            float injRes = 1f;
            if (door >= 25 && door < 85)
                injRes = 2f;
            else if (door >= 85)
                injRes = 3f;
            // The id is one past League.GetId(). NameFromCountry returns the first name at n[0]
            // and the last name at n[1]. Height uses GetHeight's digit encoding. The final
            // argument is a fresh 1..99 roll.
            return new Rookie(League.GetId()+1, n[0], n[1], position, h, pot, m, pt, overall[0], overall[1], 0, null, new DateTime(year, month, day), height, weight, c.ToString(), dc, injRes,League.Generator.Next(1,100));
        }
        
        /// <summary>
        /// Copies every attribute of r into a new Rookie under a fresh League.GetId()+1 id. It
        /// passes the same 0 and null as Factory, and rerolls the last argument (1..99) instead of
        /// copying it.
        /// </summary>
        public static Rookie GetGeneratedRookie(Rookie r)
        {
        	return new Rookie(League.GetId()+1,
        	                  r.FirstName,
        	                  r.LastName,
        	                  r.Position,
        	                  r.Handed,
        	                  r.Potential,
        	                  r.Motivation,
        	                  r.PlayerType,
        	                  r.Offense,
        	                  r.Defense,
        	                  0,
        	                  null,
        	                  r.Birthday,
        	                  r.Height,
        	                  r.Weight,
        	                  r.Country,
        	                  r.DraftClass,
        	                  r.InjuryResistance,
        	                  League.Generator.Next(1,100)
        	                 );
        }
     
        private static Position GetPosition(int[] posOdd)
        {
            // The 0..99999 roll always falls inside a posOdd table, which runs from 0 to 100000,
            // so the fallback index 0 is never used here. RW is only produced by the coin flip
            // below.
            Position p = PositionArray[ValueFromRandom(posOdd, League.Generator.Next(0, 100000))];
            if(p==Position.LW && (League.Generator.Next(0,2)==0))
            	p=Position.RW;
            return p;
        }

        /// <summary>
        /// Returns the feet digit followed by the inches, read as one number: 6 ft 3 becomes 63 and
        /// 5 ft 10 becomes 510. GetWeight depends on this encoding. Rolls 0-65 (66%) give six feet.
        /// </summary>
        private static int GetHeight()
        {
            string feet = "5", inch = "0";
            if (League.Generator.Next(0, 100) <= 65)
            {
                feet = "6";
            }
            if (feet == "6")
            {
                // A 4 is rerolled to 3..8, so six-footers range from 60 to 68. The most likely is
                // 63 (1/5 + 1/30).
                inch = League.Generator.Next(0, 5).ToString();
                if (Convert.ToInt16(inch) >= 4)
                    inch = League.Generator.Next(3, 9).ToString();
            }
            else
            {
                // A 9 is rerolled to 6..8, so 5 ft 9 never occurs. Possible results are 56, 57,
                // 58, 510 and 511.
                inch = League.Generator.Next(9, 12).ToString();
                if (Convert.ToInt16(inch) == 9)
                {
                    inch = League.Generator.Next(6, 9).ToString();
                }
            }

            return Convert.ToInt32(feet + inch);
        }

        /// <summary>
        /// Decodes GetHeight's digit encoding to choose a base weight, then adds noise.
        /// </summary>
        private static int GetWeight(int height)
        {
            int value = 0;
            int[] inchWeight1 = new int[9]
            {
                190,
                195,
                200,
                205,
                210,
                215,
                220,
                225,
                230
            };

            string s = height.ToString();
            // The inch digit 0..8 indexes the nine-entry table, so 63 maps to 205.
            if (s[0] == '6')
                value = inchWeight1[(int)Char.GetNumericValue(s[1])];
            else if (s.Length == 3)
            {
                if (s[2] == '1')
                    value = 185;
                else value = 180;
            }
            else
            {
                // The two-digit five-foot heights are 56, which maps to 165, and 57 or 58, which
                // map to 170.
                if (s[1] == '6')
                    value = 165;
                else value = 170;
            }
            // Adds -10..+10, so a 63 height gives a weight between 195 and 215.
            return value +League.Generator.Next(-10,11);
        }

        private static PlayerType PlayerTypeFromPosition(Position p, int[] overall)
        {
            PlayerType pt = PlayerType.Null;
            if (p == Position.D)
            {
                // Indices 0..2 give DFD, OFD or TWD with equal odds before the adjustment.
                pt = PlayerTypeArray[League.Generator.Next(0, 3)];
                // A gap of 5 or more overrides a mismatched draw: offense ahead turns DFD into
                // OFD, and defense ahead turns OFD into DFD. TWD is never changed. Example: {70,
                // 76} has defense ahead by 6, so an OFD draw becomes DFD.
                if(overall[0]-overall[1]>=5 && pt == PlayerType.DFD)
                	pt = PlayerType.OFD;
                else if(overall[1]-overall[0]>=5 && pt == PlayerType.OFD)
                	pt = PlayerType.DFD;
            }
            else if (p == Position.G)
                pt = PlayerType.HYB;
            else
            {
                // Indices 3 to 6 give PLM, PWF, TWF or SNP.
                pt = PlayerTypeArray[League.Generator.Next(3, PlayerTypeArray.Length)];
            }

            return pt;
        }

        /// <summary>
        /// Reads twelve files line by line, last names before first names for each country. Lines
        /// are appended and never cleared, so a second call duplicates every entry. That is why
        /// GetRookie calls this only while the Canada first-name list is empty.
        /// </summary>
        public static void NameFileInit()
        {
            fichierNom = new StreamReader(League.FileLoad.LoadCanadaName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomC.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadCanadaFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomC.Add(fichierPrénom.ReadLine());
            }

            fichierNom = new StreamReader(League.FileLoad.LoadUsaName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomA.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadUsaFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomA.Add(fichierPrénom.ReadLine());
            }

            fichierNom = new StreamReader(League.FileLoad.LoadFinlandName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomF.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadFinlandFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomF.Add(fichierPrénom.ReadLine());
            }

            fichierNom = new StreamReader(League.FileLoad.LoadSwedenName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomS.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadSwedenFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomS.Add(fichierPrénom.ReadLine());
            }

            fichierNom = new StreamReader(League.FileLoad.LoadRussiaName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomR.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadRussiaFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomR.Add(fichierPrénom.ReadLine());
            }

            fichierNom = new StreamReader(League.FileLoad.LoadCzechName());
            while (!fichierNom.EndOfStream)
            {
                ListeNomT.Add(fichierNom.ReadLine());
            }
            fichierPrénom = new StreamReader(League.FileLoad.LoadCzechFirstname());
            while (!fichierPrénom.EndOfStream)
            {
                ListePrénomT.Add(fichierPrénom.ReadLine());
            }
            fichierNom.Close();
            fichierPrénom.Close();
        }
        /// <summary>
        /// Returns {first name, last name} drawn independently from the country's two lists.
        /// Skip(k).First() takes the k-th entry. An empty list makes First throw, and a country
        /// outside the six tested leaves the lists null. Both failures are caught and produce null.
        /// </summary>
        public static string[] NameFromCountry(Country c)
        {
            List<string> l = null;
            List<string> n = null;
            if (c == Country.CAN)
            {
                l = ListeNomC;
                n = ListePrénomC;
            }
            else if (c == Country.USA)
            {
                l = ListeNomA;
                n = ListePrénomA;
            }
            else if (c == Country.RUS)
            {
                l = ListeNomR;
                n = ListePrénomR;
            }
            else if (c == Country.SWE)
            {
                l = ListeNomS;
                n = ListePrénomS;
            }
            else if (c == Country.FIN)
            {
                l = ListeNomF;
                n = ListePrénomF;
            }
            else if (c == Country.CZE)
            {
                l = ListeNomT;
                n = ListePrénomT;
            }
            try
            {
                string d = l.Skip(League.Generator.Next(0, l.Count)).First();
                string f = n.Skip(League.Generator.Next(0, n.Count)).First();
                return new string[] { f, d };
            }
            catch (Exception) { }
            return null;
        }
        /// <summary>
        /// Each hold the reader most recently opened by NameFileInit. Every load overwrites the
        /// field.
        /// </summary>
        private static StreamReader fichierNom;
        private static StreamReader fichierPrénom;
    }
}
