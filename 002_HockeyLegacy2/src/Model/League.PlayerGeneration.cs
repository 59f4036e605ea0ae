/*
 * Builds draft-related league state. It reads per-country surname and first-name lists from asset
 * files, draws a country for each rookie slot under per-country caps, and runs a per-rookie
 * routine that spends shared photo and motivation quotas. It also creates filler skaters and
 * goalies with fixed ratings and attaches them to teams. It adds, removes and orders draft picks,
 * and maps short codes and integers to the position, handedness, type, potential and motivation
 * enums. All of it works on the static League state: TeamList, PickList, SkaterList, GoalieList,
 * RookieList, Generator and Year. AddPick needs a non-empty PickList, and GetId needs non-empty
 * skater and goalie lists.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Static class containing all player, team and any other informations of the ativ session
    /// </summary>
    public static partial class League
    {
        /// <summary>
        /// Loads every country's name lists, draws FOURTH_LINER_VALUE country indices under
        /// per-country caps, and then runs the per-rookie overload once for each index, in draw
        /// order, with shared quota arrays.
        /// </summary>
        public static void CreateRookie()
        {
            // Each call replaces the twelve name-list fields with fresh lists, so names from an
            // earlier call are dropped; 200 is only the starting capacity, and the lists grow past
            // it.
            ListePrénomC = new List<string>(200);
            ListeNomC = new List<string>(200);
            ListePrénomA = new List<string>(200);
            ListeNomA = new List<string>(200);
            ListePrénomF = new List<string>(200);
            ListeNomF = new List<string>(200);
            ListePrénomS = new List<string>(200);
            ListeNomS = new List<string>(200);
            ListePrénomR = new List<string>(200);
            ListeNomR = new List<string>(200);
            ListePrénomT = new List<string>(200);
            ListeNomT = new List<string>(200);

            StreamReader nomLireCanada, prénomLireCanada;
            StreamReader nomLireUsa, prénomLireUsa;
            StreamReader nomLireFinland, prénomLireFinland;
            StreamReader nomLireSweden, prénomLireSweden;
            StreamReader nomLireRussia, prénomLireRussia;
            StreamReader nomLireCzech, prénomLireCzech;

            // NCount falls in 60..84, so ACount = 140 - NCount falls in 56..80; for example,
            // NCount 70 gives ACount 70. FCount and SCount each fall in 30..39.
            int NCount = Generator.Next(60, 85);
            int ACount = 140 - NCount;

            int FCount = Generator.Next(30, 40);
            int SCount = Generator.Next(30, 40);

            // xC is the shared cap for indices 3 and 5, and it is lower by whatever SCount was
            // drawn.
            int xC = MIN_OVERALL_VALUE - SCount;

            // Paths are resolved two directory levels above the current working directory, so the
            // asset files are only found when the process starts from the expected folder. Each
            // line, including a blank one, becomes one list entry.
            nomLireCanada = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/CanadaNom.txt");
            while (!nomLireCanada.EndOfStream)
            {
                ListeNomC.Add(nomLireCanada.ReadLine());
            }

            prénomLireCanada = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/CanadaPrenom.txt");
            while (!prénomLireCanada.EndOfStream)
            {
                ListePrénomC.Add(prénomLireCanada.ReadLine());
            }
            nomLireUsa = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/AmeriqueNom.txt");
            while (!nomLireUsa.EndOfStream)
            {
                ListeNomA.Add(nomLireUsa.ReadLine());
            }

            prénomLireUsa = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/AmeriquePrenom.txt");
            while (!prénomLireUsa.EndOfStream)
            {
                ListePrénomA.Add(prénomLireUsa.ReadLine());
            }
            nomLireFinland = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/FinlandeNom.txt");
            while (!nomLireFinland.EndOfStream)
            {
                ListeNomF.Add(nomLireFinland.ReadLine());
            }

            prénomLireFinland = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/FinlandePrenom.txt");
            while (!prénomLireFinland.EndOfStream)
            {
                ListePrénomF.Add(prénomLireFinland.ReadLine());
            }
            nomLireSweden = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/SuedeNom.txt");
            while (!nomLireSweden.EndOfStream)
            {
                ListeNomS.Add(nomLireSweden.ReadLine());
            }

            prénomLireSweden = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/SuedePrenom.txt");
            while (!prénomLireSweden.EndOfStream)
            {
                ListePrénomS.Add(prénomLireSweden.ReadLine());
            }
            nomLireRussia = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/RussieNom.txt");
            while (!nomLireRussia.EndOfStream)
            {
                ListeNomR.Add(nomLireRussia.ReadLine());
            }

            prénomLireRussia = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/RussiePrenom.txt");
            while (!prénomLireRussia.EndOfStream)
            {
                ListePrénomR.Add(prénomLireRussia.ReadLine());
            }
            nomLireCzech = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/TchequeNom.txt");
            while (!nomLireCzech.EndOfStream)
            {
                ListeNomT.Add(nomLireCzech.ReadLine());
            }

            prénomLireCzech = new StreamReader(Path.GetDirectoryName(Path.GetDirectoryName(Directory.GetCurrentDirectory())) + "/Assets/Rookie/TchequePrenom.txt");
            while (!prénomLireCzech.EndOfStream)
            {
                ListePrénomT.Add(prénomLireCzech.ReadLine());
            }

            // Running counts of how many draws went to country indices 0 through 5; the cap checks
            // below read them.
            int AC = 0;
            int TC = 0;
            int CC = 0;
            int FC = 0;
            int SC = 0;
            int RC = 0;

            // Ordered country indices, one per rookie to create, with values 0 through 5.
            List<int> list = new List<int>();

            for (int x = 0; x < FOURTH_LINER_VALUE; x++)
            {
                // Caps are tested top-down from index 5, so a rejected draw can cascade downward.
                // For example, a 5 with RC over xC becomes 4; if SC is also over SCount it becomes
                // 3, and so on toward 0.
                int a = Generator.Next(0, 6);
                // Each count is compared before it is incremented, so an index keeps being
                // accepted until its count already exceeds its cap.
                if (RC > xC && a == 5)
                    a--;
                if (SC > SCount && a == 4)
                    a--;
                if (FC > xC && a == 3)
                    a--;
                if (CC > FCount && a == 2)
                    a--;
                if (TC > ACount && a == 1)
                    a--;
                // Index 0 is not shifted. It gets a fresh uniform draw, and that draw is not
                // checked against any cap again.
                if (AC > NCount && a == 0)
                    a = Generator.Next(0, 6);
                // Index to counter: 0 counts in AC, 1 in TC, 2 in CC, 3 in FC, 4 in SC, 5 in RC.
                // Indices 0 through 5 then select the Canada, USA, Finland, Sweden, Russia and
                // Czech lists.
                if (a == 0)
                    AC++;
                else if (a == 1)
                    TC++;
                else if (a == 2)
                    CC++;
                else if (a == 3)
                    FC++;
                else if (a == 4)
                    SC++;
                else if (a == 5)
                    RC++;
                list.Add(a);
            }
            // Photo-tier quotas: tier 0 gets 0..2, tier 1 gets 5..9 minus that amount (3..9), tier
            // 2 gets 14..24, tier 3 gets 70. For example, 1 gives {1, 6, 20, 70} when the other
            // draws are 7 and 20.
            int placeFranchiseMin = Generator.Next(0, 3);
            int[] place = { placeFranchiseMin, Generator.Next(5, 10) - placeFranchiseMin, Generator.Next(14, 25), 70 };
            // Motivation quotas: 10 Elite slots and 20 High slots for the whole batch.
            int[] placeM = { 10, 20 };
            // The same place and placeM arrays go to every call, and arrays are reference types,
            // so each decrement reduces what is left for later rookies.
            for (int u = 0; u < list.Count; u++)
            {
                Country c = Country.CAN;
                if (list[u] == 0)
                {
                    CreateRookie(c, ListeNomC, ListePrénomC, place, placeM);
                }
                else if (list[u] == 1)
                {
                    c = Country.USA;
                    CreateRookie(c, ListeNomA, ListePrénomA, place, placeM);
                }
                else if (list[u] == 2)
                {
                    c = Country.FIN;
                    CreateRookie(c, ListeNomF, ListePrénomF, place, placeM);
                }
                else if (list[u] == 3)
                {
                    c = Country.SWE;
                    CreateRookie(c, ListeNomS, ListePrénomS, place, placeM);
                }

                else if (list[u] == 4)
                {
                    c = Country.RUS;
                    CreateRookie(c, ListeNomR, ListePrénomR, place, placeM);
                }

                else if (list[u] == 5)
                {
                    c = Country.CZE;
                    CreateRookie(c, ListeNomT, ListePrénomT, place, placeM);
                }
            }
        }

        /// <summary>
        /// Rolls one rookie's attributes from the given surname list ln and first-name list lp. Its
        /// lasting effect on the caller is the decrement of the shared place and placeM quotas.
        /// </summary>
        private static void CreateRookie(Country c, List<string> ln, List<string> lp, int[] place, int[] placeM)
        {
            int sup = 0;
            // One draw in five raises the overall range by 10: from 50..69 to 60..79.
            if (Generator.Next(0, 5) == 0)
                sup += 10;
            int overall = Generator.Next(50 + sup, 70 + sup);
            int od = Generator.Next(-10, 10);
            // Both lists must be non-empty, because First throws InvalidOperationException on an
            // empty sequence. A negative Skip count skips nothing.
            string name = ln.Skip(Generator.Next(0, ln.Count) - 1).First();
            string firstName = lp.Skip(Generator.Next(0, lp.Count) - 1).First();
            int bMonth = Generator.Next(1, 13);
            int bDay = Generator.Next(1, 29);
            int type = Generator.Next(1, 11);
            int pictureBirthDate = Generator.Next(0, 170);
            int mot = Generator.Next(0, 20);
            int bYear = Year;
            if (type <= 5)
            {
                bYear = Year;
            }
            else if (type > 5 && type <= 8)
            {
                bYear = Year;
            }
            else if (type > 8 && type <= 10)
            {
                bYear = Year;
            }
            if (mot <= 11)
            {
                mot = Generator.Next(0, 3);
                int a = Generator.Next(0, 5);
                a = Generator.Next(0, 2);
            }

            else if (mot > 11 && mot <= 17)
            {
                int a = Generator.Next(0, 2);
                a = Generator.Next(0, 3);
            }
            // The first tier that still has quota and whose threshold is above the draw takes the
            // rookie. For example, a draw of 10 skips tier 0 (10 is not below 3) and takes tier 1
            // if any remains; if tier 1 is used up, it falls to tier 2 because 10 < 75.
            if (place[0] > 0 && pictureBirthDate < 3) //sans photo
            {
                place[0]--;

            }
            else if (place[1] > 0 && pictureBirthDate < 25) //bad photo
            {
                place[1]--;
            }
            else if (place[2] > 0 && pictureBirthDate < 75) //good photo
            {
                place[2]--;

            }
            else if (place[3] > 0 && pictureBirthDate < 170) //excellent photo
            {
                place[3]--;

            }
            else
            {
                // Reached when no tier has both quota left and a threshold above the draw, for
                // example a draw of 100 when tier 3 is used up. No quota is spent.
                int a = Generator.Next(0, 2);
            }

            // A draw of 0 takes an Elite slot while any remain. Otherwise b is incremented, so a 0
            // whose Elite quota is gone becomes 1 and is tried against the High quota.
            int b = Generator.Next(0, 2);
            Motivation mo = Motivation.Poor;
            if (b == 0 && placeM[0] > 0)
            {
                mo = Motivation.Elite;
                placeM[0]--;
            }
            else
            {
                b++;
            }
            if (b == 1 && placeM[1] > 0)
            {
                mo = Motivation.High;
                placeM[1]--;
            }
            // Without an Elite or High slot, the rookie has a 2/3 chance of Medium. If that fails,
            // a second draw gives Low with chance 2/3 (2/9 overall), and the remaining 1/9 stays
            // Poor.
            if (mo != Motivation.Elite && mo != Motivation.High && Generator.Next(0, 3) != 2)
            {
                mo = Motivation.Medium;
            }
            else if (mo != Motivation.Elite && mo != Motivation.High && Generator.Next(0, 3) != 2)
            {
                mo = Motivation.Low;
            }
        }

        /// <summary>
        /// Adds seven rounds of picks for the season five years ahead to every team. Each team is
        /// both original holder and owner, and each pick is added to both the league list and the
        /// team's list.
        /// </summary>
        public static void AddPick()
        {
            // New IDs count downward from one below the current minimum, so they cannot collide
            // with existing pick IDs. Min throws if PickList is empty.
            int id = PickList.Min(x => x.ID) - 1;
            int t = 1;
            for (int i = 0; i < League.TeamList.Count; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    Pick p = new Pick(id, League.Year + 5, League.TeamList[i].ID, League.TeamList[i].ID, j + 1, 1);
                    // Total runs team-major across all new picks: the first team gets 1..7, the
                    // second 8..14, and so on.
                    p.Total = t++;
                    League.PickList.Add(p);
                    League.TeamList[i].PickList.Add(p);
                    id--;
                }
            }
        }

        /// <summary>
        /// Deletes every pick of the given year, both from the league list and from each team's
        /// list.
        /// </summary>
        private static void RemovePicks(int year)
        {
            // ToList takes a snapshot first, because removing from a List while enumerating it
            // would throw InvalidOperationException.
            foreach (Pick p in League.PickList.Where(x => x.Year == year).ToList())
            {
                League.PickList.Remove(p);
            }
            for (int i = 0; i < League.TeamList.Count; i++)
            {
                foreach (Pick p in League.TeamList[i].PickList.Where(x => x.Year == year).ToList())
                {
                    League.TeamList[i].PickList.Remove(p);
                }
            }
        }

        /// <summary>
        /// Case-sensitive mapping: "C", "L"/"LW", "R"/"RW" and "D" are recognised, and any other
        /// string, including null, gives G.
        /// </summary>
        private static Position GetPositionFromString(string p)
        {
            Position pos = Position.G;
            if (p == "C")
                pos = Position.C;
            if (p == "L" || p == "LW")
                pos = Position.LW;
            if (p == "R" || p == "RW")
                pos = Position.RW;
            if (p == "D")
                pos = Position.D;
            return pos;
        }

        /// <summary>
        /// Only an uppercase 'R' gives right-handed; every other character gives L.
        /// </summary>
        private static Handed GetHandedFromChar(char h)
        {
            Handed hand = Handed.L;
            if (h == 'R')
                hand = Handed.R;
            return hand;
        }

        /// <summary>
        /// Codes 1 through 7 map to the listed types; 0, negatives and anything above 7 fall back
        /// to PWF.
        /// </summary>
        public static PlayerType GetTypeFromInt(int t)
        {
            PlayerType ptype = PlayerType.PWF;
            if (t == 1)
                ptype = PlayerType.DFD;
            if (t == 2)
                ptype = PlayerType.OFD;
            if (t == 3)
                ptype = PlayerType.TWD;
            if (t == 4)
                ptype = PlayerType.ENF;
            if (t == 5)
                ptype = PlayerType.PLM;
            if (t == 6)
                ptype = PlayerType.SNP;
            if (t == 7)
                ptype = PlayerType.TWF;
            return ptype;
        }

        /// <summary>
        /// Codes 0 through 5 run from Minor up to Elite; any other value, such as 6, gives
        /// Franchise.
        /// </summary>
        private static Potential GetPotFromInt(int p)
        {
            Potential pot = Potential.Franchise;
            if (p == 0)
                pot = Potential.Minor;
            if (p == 1)
                pot = Potential.Depth;
            if (p == 2)
                pot = Potential.Bottom9;
            if (p == 3)
                pot = Potential.Top9;
            if (p == 4)
                pot = Potential.Top6;
            if (p == 5)
                pot = Potential.Elite;
            return pot;
        }

        /// <summary>
        /// Codes 1 through 5 run from Low to Exact; 0 and any other value give Poor.
        /// </summary>
        private static Motivation GetMotFromInt(int m)
        {
            Motivation mot = Motivation.Poor;
            if (m == 1)
                mot = Motivation.Low;
            if (m == 2)
                mot = Motivation.Medium;
            if (m == 3)
                mot = Motivation.High;
            if (m == 4)
                mot = Motivation.Elite;
            if (m == 5)
                mot = Motivation.Exact;
            return mot;
        }



        /// <summary>
        /// Returns the highest player ID across skaters, goalies and, when it has entries, rookies.
        /// Callers add 1 to get a new ID. It throws if SkaterList or GoalieList is empty, because
        /// First needs an element.
        /// </summary>
        public static int GetId()
        {
            if (RookieList.Count > 0)
                return Math.Max(Math.Max(SkaterList.OrderByDescending(x => x.ID).First().ID, GoalieList.OrderByDescending(x => x.ID).First().ID), RookieList.OrderByDescending(x => x.ID).First().ID);
            else
                return Math.Max(SkaterList.OrderByDescending(x => x.ID).First().ID, GoalieList.OrderByDescending(x => x.ID).First().ID);
        }

        /// <summary>
        /// Creates a skater, or a goalie when p is G, with fixed ratings, a one-season
        /// minimum-salary contract and a birth date thirty years before Year. It registers the
        /// player in the league list and on the team, then returns it.
        /// </summary>
        public static Player GeneratePlayer(int teamID, Position p, PlayerType pt)
        {
            Player player;

            // The team must exist; if no team has this ID, indexing the empty result throws
            // ArgumentOutOfRangeException.
            Team t = TeamList.Where(x => x.ID == teamID).ToList()[0];
            Country[] ctrs = { Country.CAN, Country.CZE, Country.FIN, Country.RUS, Country.SWE, Country.USA };
            Country c = ctrs[Generator.Next(0, ctrs.Length - 1)];
            string[] names = RookieFactory.NameFromCountry(c);
            if (p != Position.G)
            {
                // The ID is computed before the player is added to SkaterList. The new player then
                // becomes the maximum, so back-to-back calls hand out consecutive IDs.
                Skater s = new Skater(GetId() + 1, teamID,
                                names[0], //ln
                                names[1], //fn
                                p,
                                Handed.L,
                                Potential.Depth,
                                Motivation.Exact,
                                pt,
                                65, //pt overall
                                61, //potential overall
                                0, //flag
                                new Contract(MinSalary, 1),
                                new DateTime(Year - 30, 2, 7),
                                new int[] { 1950, 0, 0, 0 },
                                new List<Trophy>(),
                                57,
                                150,
                                c.ToString(),
                                2f,  //SSC
                                0);
                s.SetAutoGenerated(true);
                s.SetPlayoffStats();
                SkaterList.Add(s);
                t.Add(s, false);
                player = s;
            }
            else
            {
                Goalie g = new Goalie(GetId() + 1, teamID,
                                names[0], //ln
                                names[1], //fn
                                p,
                                Handed.L,
                                Potential.Depth,
                                Motivation.Exact,
                                65, //pt overall
                                0, //flag
                                new Contract(MinSalary, 1),
                                new DateTime(Year - 30, 2, 7),
                                new int[] { 1950, 0, 0, 0 },
                                new List<Trophy>(),
                                57,
                                150,
                                c.ToString(),
                                2f,  //SSC
                                0);
                g.SetAutoGenerated(true);
                g.SetPlayoffStats();
                GoalieList.Add(g);
                t.Add(g, false);
                player = g;
            }
            return player;
        }
        /// <summary>
        /// Same flow as GeneratePlayer, but skaters get 77 current and 77 potential overall,
        /// goalies get 76, the SSC value is 1f instead of 2f, and the team Add call receives true
        /// instead of false.
        /// </summary>
        public static Player GeneratePlayerForce(int teamID, Position p, PlayerType pt)
        {
            Player player;

            Team t = TeamList.Where(x => x.ID == teamID).ToList()[0];
            Country[] ctrs = { Country.CAN, Country.CZE, Country.FIN, Country.RUS, Country.SWE, Country.USA };
            Country c = ctrs[Generator.Next(0, ctrs.Length - 1)];
            string[] names = RookieFactory.NameFromCountry(c);
            if (p != Position.G)
            {
                Skater s = new Skater(GetId() + 1, teamID,
                                names[0], //ln
                                names[1], //fn
                                p,
                                Handed.L,
                                Potential.Depth,
                                Motivation.Exact,
                                pt,
                                77, //pt overall
                                77, //potential overall
                                0, //flag
                                new Contract(MinSalary, 1),
                                new DateTime(Year - 30, 2, 7),
                                new int[] { 1950, 0, 0, 0 },
                                new List<Trophy>(),
                                57,
                                150,
                                c.ToString(),
                                1f,  //SSC
                                0);
                s.SetAutoGenerated(true);
                s.SetPlayoffStats();
                SkaterList.Add(s);
                t.Add(s, true);
                player = s;
            }
            else
            {
                Goalie g = new Goalie(GetId() + 1, teamID,
                                names[0], //ln
                                names[1], //fn
                                p,
                                Handed.L,
                                Potential.Depth,
                                Motivation.Exact,
                                76, //pt overall
                                0, //flag
                                new Contract(MinSalary, 1),
                                new DateTime(Year - 30, 2, 7),
                                new int[] { 1950, 0, 0, 0 },
                                new List<Trophy>(),
                                57,
                                150,
                                c.ToString(),
                                1f,  //SSC
                                0);
                g.SetAutoGenerated(true);
                g.SetPlayoffStats();
                GoalieList.Add(g);
                t.Add(g, true);
                player = g;
            }
            return player;
        }
        
        public static void NewSeason()
        {
        }

        private static void SetPickValue()
        {

        }

        /// <summary>
        /// Set the order of each pick
        /// </summary>
        public static void OrderPick()
        {
            // Gives each pick an overall slot from its round and from the standing index of the
            // team whose PickList holds it.
            List<Team> temp = GetLeagueStanding();
            Team t = null;
            for (int i = 0; i < temp.Count; i++)
            {
                t = temp[i];
                for (int j = 0; j < t.PickList.Count; j++)
                {
                    // Order = (Round - 1) * team count + 1 + standing index. For example, with 32
                    // teams, a round-2 pick held by the team at index 3 gets 32 + 1 + 3 = 36.
                    t.PickList[j].SetOrder(t.PickList[j].Round, (t.PickList[j].Round - 1) * TeamList.Count + 1 + i);
                }
            }
        }
    }
}
