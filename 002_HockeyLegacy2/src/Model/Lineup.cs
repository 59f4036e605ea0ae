/*
 * Builds and keeps one team's game lineup: four forward lines of three, three defense pairs, two
 * goalies, a scratch list and a minor list, all drawn from League.SkaterList and League.GoalieList
 * by TeamID. SetLineUp is the main path. It refilters the player pools and takes injured players
 * off the roster. If goalies, forwards or defensemen run short, it generates players and runs
 * itself again. Otherwise it fills the FowardChart grid, reorders it with a fixed chain of Fix
 * passes and copies the grid into the line lists. Live player objects sit in NonSerialized fields
 * while Save turns them into the Save* ID lists, and Load rebuilds them after deserialization. The
 * Switch and Mouvement methods edit lines in place, keep each player's LineUpPosition triple
 * (group, line, slot) in step, and recompute LineOffense and LineDefense.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Only the ID lists, charts of IDs and plain values survive serialization, because every field
    /// holding Player objects is NonSerialized. After loading, those fields are null until Load
    /// rebuilds them.
    /// </summary>
    [Serializable]
    public class Lineup
    {
        public bool AutoRotation { get; set; } = true;
        #region Donnée Team
        /// <summary>
        /// The team's skater pool. Many methods reassign it from League.SkaterList, each with its
        /// own filter, so its contents depend on which method ran last.
        /// </summary>
        [NonSerialized]
        private List<Skater> _SkaterList;
        private List<Skater> SkaterList { get{ return _SkaterList; } set{ _SkaterList = value; } }

        /// <summary>
        /// The goalie pool, reassigned from League.GoalieList with varying filters in the same way
        /// as the skater pool.
        /// </summary>
        [NonSerialized]
        public List<Goalie> _GoalieList;
        public List<Goalie> GoalieList { get { return _GoalieList; } set { _GoalieList = value; } }

        /// <summary>
        /// The only link from this lineup to its team: every query against the league lists filters
        /// on it, and Load depends on it surviving serialization.
        /// </summary>
        private int TeamID { get; set; }

        /// <summary>
        /// Two goalie IDs written by SaveGoalie, with -1 for an empty slot. LoadGoalies reads -1 as
        /// a request to pick a goalie automatically.
        /// </summary>
        public int[] SaveGoalieChart { get; set; }
        [NonSerialized]
        public Goalie[] _GoalieChart;
        public Goalie[] GoalieChart { get { return _GoalieChart; } set { _GoalieChart = value; } }

        /// <summary>
        /// Indexed [side, pair]: side 0 or 1 within the pair, pair 0 to 2 from first to third,
        /// matching the order Defense entries are copied in.
        /// </summary>
        [NonSerialized]
        private Skater[,] _DefenseChart;
        private Skater[,] DefenseChart { get { return _DefenseChart; } set { _DefenseChart = value; } }

        /// <summary>
        /// Forward IDs indexed [row, line], with -1 for an empty cell. Row 0 holds left wings, row
        /// 1 centers and row 2 right wings, as SetLeftWing, SetCenter and SetRightWing fill them,
        /// and the line runs 0 to 3.
        /// </summary>
        public int[,] SaveFowardChart { get; set; }
        [NonSerialized]
        private Skater[,] _FowardChart;
        private Skater[,] FowardChart { get { return _FowardChart; } set { _FowardChart = value; } }
        /// <summary>
        /// Holds the four line lists themselves rather than copies, so a slot changed in FirstLine
        /// also shows here. It must be rebuilt by SetChart whenever a line list is replaced with a
        /// new instance.
        /// </summary>
        [NonSerialized]
        public List<List<Skater>> _FowardLineUp;
        public List<List<Skater>> FowardLineUp { get { return _FowardLineUp; } set { _FowardLineUp = value; } }
        /// <summary>
        /// Holds the three pair lists themselves, in the same way FowardLineUp holds the lines.
        /// </summary>
        [NonSerialized]
        public List<List<Skater>> _DefenseLineUp;
        public List<List<Skater>> DefenseLineUp { get { return _DefenseLineUp; } set { _DefenseLineUp = value; } }

        /// <summary>
        /// Saved IDs of the left-wing pool, which is the working pool SetFowards sorts and moves
        /// players between, not the first row of the chart.
        /// </summary>
        private List<int> SaveLeftWings { get; set; }
        [NonSerialized]
        private List<Skater> _LeftWings;
        private List<Skater> LeftWings { get { return _LeftWings; } set { _LeftWings = value; } }

        private List<int> SaveRightWings { get; set; }
        [NonSerialized]
        private List<Skater> _RightWings;
        private List<Skater> RightWings { get { return _RightWings; } set { _RightWings = value; } }

        private List<int> SaveCenter { get; set; }
        [NonSerialized]
        private List<Skater> _Center;
        private List<Skater> Center { get { return _Center; } set { _Center = value; } }
        
        private List<int> SaveDefense { get; set; }
        [NonSerialized]
        private List<Skater> _Defense;
        private List<Skater> Defense { get { return _Defense; } set { _Defense = value; } }
        #endregion

        #region CountList
        /// <summary>
        /// Counts non-defense skaters in SkaterList flagged OnRoster. The setter discards any
        /// value, and the count depends on the filter last used to build SkaterList.
        /// </summary>
        public int FowardOnRoser { get
            {
                return SkaterList.Count(x => x.OnRoster && x.Position != Position.D);
            } set{ } }
        /// <summary>
        /// Same count as above restricted to defensemen. SetRosterCompliant checks it against
        /// Verification.MaxDefenseOnRoster.
        /// </summary>
        public int DefenseOnRoster { get
            {
                return SkaterList.Count(x => x.OnRoster && x.Position == Position.D);
            } set{ } }
        /// <summary>
        /// Counts goalies in GoalieList flagged OnRoster; the setter discards assignments.
        /// </summary>
        public int GoalieOnRoser { get
            {
                return GoalieList.Count(x => x.OnRoster);
            } set { } }
        #endregion

        #region Line
        /// <summary>
        /// Each Save* line list holds the IDs of one line in slot order. SaveSkater writes them
        /// through Conv.ListToIntList and Load turns them back into skaters.
        /// </summary>
        public List<int> SaveFirstLine { get; set; }
        [NonSerialized]
        public List<Skater> _FirstLine;
        public List<Skater> FirstLine { get { return _FirstLine; } set { _FirstLine = value; } }

        public List<int> SaveSecondLine { get; set; }
        [NonSerialized]
        public List<Skater> _SecondLine;
        public List<Skater> SecondLine { get { return _SecondLine; } set { _SecondLine = value; } }

        public List<int> SaveThirdLine { get; set; }
        [NonSerialized]
        public List<Skater> _ThirdLine;
        public List<Skater> ThirdLine { get { return _ThirdLine; } set { _ThirdLine = value; } }

        public List<int> SaveForthLine { get; set; }
        [NonSerialized]
        public List<Skater> _ForthLine;
        public List<Skater> ForthLine { get { return _ForthLine; } set { _ForthLine = value; } }

        public List<int> SaveFirstPair { get; set; }
        [NonSerialized]
        public List<Skater> _FirstPair;
        public List<Skater> FirstPair { get { return _FirstPair; } set { _FirstPair = value; } }

        public List<int> SaveSecondPair { get; set; }
        [NonSerialized]
        public List<Skater> _SecondPair;
        public List<Skater> SecondPair { get { return _SecondPair; } set { _SecondPair = value; } }

        public List<int> SaveThirdPair { get; set; }
        [NonSerialized]
        public List<Skater> _ThirdPair;
        public List<Skater> ThirdPair { get { return _ThirdPair; } set { _ThirdPair = value; } }

        /// <summary>
        /// Pads with null until the list holds minCount entries and never removes any. startCount
        /// is read once because list.Count grows as items are added. For example, a list of 1 with
        /// minCount 3 gains two nulls.
        /// </summary>
        private void FixList(System.Collections.IList list, int minCount)
        {
            int startCount = list.Count;
            for (int i = 0; i < minCount - startCount; i++)
            {
                list.Add(null);
            }
        }

        /// <summary>
        /// Typed Player because it mixes skaters and goalies. That is why Load looks each saved ID
        /// up among skaters first and then among goalies.
        /// </summary>
        public List<int> SaveMinor { get; set; }
        [NonSerialized]
        public List<Player> _Minor;
        public List<Player> Minor { get { return _Minor; } set { _Minor = value; } }

        /// <summary>
        /// Rostered skaters not dressed on any line. GetSkaterLineupPosition and SwitchSkater mark
        /// them with the position triple {2, 0, 0}.
        /// </summary>
        public List<int> SaveScratch { get; set; }
        [NonSerialized]
        public List<Skater> _Scratch;
        public List<Skater> Scratch { get { return _Scratch; } set { _Scratch = value; } }
        #endregion
        #region TeamValue
        public float[] LineOffense { get; set; } // Forward 1.2 - 1.1 - 1.0 - 0.9 / Defense 1.05 - 1.0 - 0.95
        public float[] LineDefense { get; set; } // 1.2 - 1.1 - 1.0 - 0.9 / 1.2 - 1.1 - 0.9
        /// <summary>
        /// When set, the next SetLineUp runs as if auto were true and clears the flag, so it
        /// applies to one rebuild only.
        /// </summary>
        public bool ForceUpdate { get; set; }

        /// <summary>
        /// Toggled between 0 and 1 by SwitchGoalieIndex.
        /// </summary>
        private int LastGoalie { get; set; }
        /// <summary>
        /// Target for the better goalie's games played divided by the other goalie's.
        /// SetTodayStarter compares the actual ratio against it. SetLineUp overwrites it for every
        /// team except League.USER_TEAM.
        /// </summary>
        public float GoalieRatio { get; set; }
        #endregion

        #region Save Method
        /// <summary>
        /// Used when loading: all lists and charts stay null until Load runs.
        /// </summary>
        public Lineup() //Loader
        {           
        }

        /// <summary>
        /// Starts from rostered players with non-temporary contracts, then builds a full automatic
        /// lineup. The goalie ratio is computed last because GetSuggestedGoalieRatio reads both
        /// GoalieChart slots, which SetLineUp fills.
        /// </summary>
        public Lineup(int teamID)
        {
            LastGoalie = 0;

            TeamID = teamID;
            SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList(); ;

            SetLineUp(true);
            SetGoalieRatio();
        }

        /// <summary>
        /// Fills only the two pools. No lines, charts or scratch list are built, so SetLineUp or
        /// Load must run before anything reads them.
        /// </summary>
        public Lineup(int teamID, bool set)
        {
            TeamID = teamID;
            SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
        }

        /// <summary>
        /// Rebuilds live lists from the Save* IDs, which must all be non-null. Each ID is resolved
        /// against SkaterList, so a player who no longer passes the filter becomes a null entry and
        /// keeps its slot rather than shifting the others. Lines are padded to 3, pairs to 2 and
        /// Defense to 6, so the indexed reads in LoadDefense and SetLineOverall stay in range.
        /// </summary>
        public void Load()
        {
            SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();

            Scratch = new List<Skater>();
            foreach (int id in SaveScratch)
                Scratch.Add(SkaterList.FirstOrDefault(x => x.ID == id));

            Minor = new List<Player>();
            foreach(int id in SaveMinor)
            {
                // Minor players are looked up in the league lists instead of SkaterList because
                // SkaterList only keeps OnRoster players, and minor players are off the roster.
                Player player = League.SkaterList.FirstOrDefault(x => x.ID == id && x.TeamID == TeamID);
                if(player == null)
                    player = League.GoalieList.FirstOrDefault(x => x.ID == id && x.TeamID == TeamID);
                Minor.Add(player);
            }

            ThirdPair = new List<Skater>();
            foreach (int id in SaveThirdPair)
                ThirdPair.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            // A pair saved short, for example with one ID, is padded with a null so that both
            // slots exist.
            if (ThirdPair.Count < 2)
                FixList(ThirdPair, 2);

            SecondPair = new List<Skater>();
            foreach (int id in SaveSecondPair)
                SecondPair.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            if (SecondPair.Count < 2)
                FixList(SecondPair, 2);

            FirstPair = new List<Skater>();
            foreach (int id in SaveFirstPair)
                FirstPair.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            if (FirstPair.Count < 2)
                FixList(FirstPair, 2);

            ForthLine = new List<Skater>();
            foreach (int id in SaveForthLine)
                ForthLine.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            // Forward lines need three slots each, for LineUpPosition indices 0 to 2 and for
            // SetLineOverall.
            if (ForthLine.Count < 3)
                FixList(ForthLine, 3);

            ThirdLine = new List<Skater>();
            foreach (int id in SaveThirdLine)
                ThirdLine.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            if (ThirdLine.Count < 3)
                FixList(ThirdLine, 3);

            SecondLine = new List<Skater>();
            foreach (int id in SaveSecondLine)
                SecondLine.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            if (SecondLine.Count < 3)
                FixList(SecondLine, 3);

            FirstLine = new List<Skater>();
            foreach (int id in SaveFirstLine)
                FirstLine.Add(SkaterList.FirstOrDefault(x => x.ID == id));
            if (FirstLine.Count < 3)
                FixList(FirstLine, 3);

            LeftWings = new List<Skater>();
            foreach (int id in SaveLeftWings)
                LeftWings.Add(SkaterList.FirstOrDefault(x => x.ID == id));

            RightWings = new List<Skater>();
            foreach (int id in SaveRightWings)
                RightWings.Add(SkaterList.FirstOrDefault(x => x.ID == id));

            Center = new List<Skater>();
            foreach (int id in SaveCenter)
                Center.Add(SkaterList.FirstOrDefault(x => x.ID == id));

            Defense = new List<Skater>();
            foreach (int id in SaveDefense)
                Defense.Add(SkaterList.FirstOrDefault(x => x.ID == id));

            // LoadDefense reads Defense[0] to Defense[5] directly, so the list must hold at least
            // six entries even if some are null.
            if (Defense.Count < 6)
                FixList(Defense, 6);

            // Sized from the saved array; SaveGoalie always writes two entries.
            GoalieChart = new Goalie[SaveGoalieChart.Length];
            LoadGoalies();

            FowardChart = new Skater[3, 4];
            LoadForward();

            DefenseChart = new Skater[2, 3];
            LoadDefense();

            // Runs last so the lineup groups point at the line lists just built above.
            SetChart();
        }

        /// <summary>
        /// Regroups the current line and pair lists. Call it again after any of them is replaced
        /// with a new list, or FowardLineUp and DefenseLineUp keep pointing at the old ones.
        /// </summary>
        public void SetChart()
        {
            DefenseLineUp = new List<List<Skater>>();
            DefenseLineUp.Add(FirstPair);
            DefenseLineUp.Add(SecondPair);
            DefenseLineUp.Add(ThirdPair);

            FowardLineUp = new List<List<Skater>>();
            FowardLineUp.Add(FirstLine);
            FowardLineUp.Add(SecondLine);
            FowardLineUp.Add(ThirdLine);
            FowardLineUp.Add(ForthLine);
        }

        /// <summary>
        /// Copies Defense in order: entries 0 and 1 form the first pair, 2 and 3 the second, 4 and
        /// 5 the third.
        /// </summary>
        private void LoadDefense()
        {
            DefenseChart[0, 0] = Defense[0];
            DefenseChart[1, 0] = Defense[1];
            DefenseChart[0, 1] = Defense[2];
            DefenseChart[1, 1] = Defense[3];
            DefenseChart[0, 2] = Defense[4];
            DefenseChart[1, 2] = Defense[5];
        }
        /// <summary>
        /// Rebuilds the 3 by 4 grid from saved IDs. A cell whose ID matches no skater in SkaterList
        /// stays null.
        /// </summary>
        private void LoadForward()
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    FowardChart[i, j] = SkaterList.FirstOrDefault(x => x.ID == SaveFowardChart[i, j]);
        }
        /// <summary>
        /// A saved -1 with at least two goalies picks automatically: slot 0 gets the highest
        /// Overall and slot 1 the highest Overall other than slot 0. That second pick reads
        /// GoalieChart[0].ID, so slot 0 must be filled before slot 1. Every other case looks the ID
        /// up in GoalieList.
        /// </summary>
        private void LoadGoalies()
        {
            for (int i = 0; i < SaveGoalieChart.Length; i++)
            {
                if (SaveGoalieChart[i] == -1 && GoalieList.Count() > 1)
                {
                    if (i == 0)
                        GoalieChart[i] = GoalieList.OrderByDescending(x => x.Overall).FirstOrDefault();
                    else
                        GoalieChart[i] = GoalieList.OrderByDescending(x => x.Overall).FirstOrDefault(x => x.ID != GoalieChart[0].ID);
                }
                else
                    GoalieChart[i] = GoalieList.FirstOrDefault(x => x.ID == SaveGoalieChart[i]);
            }
        }

        /// <summary>
        /// Turns the live charts and lists into IDs before serialization; Load does the reverse.
        /// </summary>
        public void Save()
        {
            SaveGoalie();
            SaveForwardChart();
            SaveSkater();
        }
        /// <summary>
        /// Always writes exactly two entries, with -1 for a missing chart or an empty slot.
        /// </summary>
        private void SaveGoalie()
        {
            SaveGoalieChart = new int[2];
            for (int i = 0; i < 2; i++)
            {
                if (GoalieChart != null && GoalieChart[i] != null)
                    SaveGoalieChart[i] = GoalieChart[i].ID;
                else
                    SaveGoalieChart[i] = -1;
            }
        }
        /// <summary>
        /// Mirrors the 3 by 4 shape LoadForward expects, with -1 for null cells or a missing chart.
        /// </summary>
        private void SaveForwardChart()
        {
            SaveFowardChart = new int[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (FowardChart != null && FowardChart[i, j] != null)
                        SaveFowardChart[i, j] = FowardChart[i, j].ID;
                    else
                        SaveFowardChart[i, j] = -1;
                }
            }
        }

        /// <summary>
        /// Converts each live list to IDs with Conv.ListToIntList, passing in the previous saved
        /// list. Each list has its own try block, so a failure is rethrown with a message naming
        /// the list that failed. A failure stops the method and leaves later lists as they were.
        /// </summary>
        private void SaveSkater()
        {
            try
            {
                SaveFirstLine = Conv.ListToIntList(FirstLine, SaveFirstLine);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveFirstLine");
            }
            try
            {
                SaveSecondLine = Conv.ListToIntList(SecondLine, SaveSecondLine);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveSecondLine");
            }
            try
            {
                SaveThirdLine = Conv.ListToIntList(ThirdLine, SaveThirdLine);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveThirdLine");
            }
            try
            {
                SaveForthLine = Conv.ListToIntList(ForthLine, SaveForthLine);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveFourthline");
            }
            try
            {
                SaveFirstPair = Conv.ListToIntList(FirstPair, SaveFirstPair);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveFirstPair");
            }
            try
            {
                SaveSecondPair = Conv.ListToIntList(SecondPair, SaveSecondPair);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveSecondPair");
            }
            try
            {
                SaveThirdPair = Conv.ListToIntList(ThirdPair, SaveThirdPair);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveThirdPair");
            }
            try
            {
                SaveMinor = Conv.ListToIntList(Minor, SaveMinor);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveMinor");
            }
            try
            {
                SaveScratch = Conv.ListToIntList(Scratch, SaveScratch);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveScratch");
            }
            try
            {
                SaveLeftWings = Conv.ListToIntList(LeftWings, SaveLeftWings);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveLW");
            }
            try
            {
                SaveRightWings = Conv.ListToIntList(RightWings, SaveRightWings);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveRW");
            }
            try
            {
                SaveCenter = Conv.ListToIntList(Center, SaveCenter);

            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveC");
            }

            try
            {
                SaveDefense = Conv.ListToIntList(Defense, SaveDefense);
            }
            catch (Exception e)
            {
                throw new Exception("Lineup.ListToInt.SaveD");
            }
        }

        /// <summary>
        /// Returns {group, line, slot}: group 0 is forwards, 1 defense and 2 scratch or not placed.
        /// The scratch list is checked first. Defensemen are then searched only in the pairs and
        /// everyone else only in the lines. For example, a defenseman at SecondPair index 1 gives
        /// {1, 1, 1}, and a forward found nowhere gives {2, 0, 0}.
        /// </summary>
        public int[] GetSkaterLineupPosition(Skater s)
        {
            if (Scratch.Contains(s))
            {
                return new int[3] { 2, 0, 0 };
            }
            if (s.Position == Position.D)
            {
                if (FirstPair.Contains(s))
                {
                    int index = FirstPair.IndexOf(s);
                    return new int[3] { 1, 0, index };
                }
                else if (SecondPair.Contains(s))
                {
                    int index = SecondPair.IndexOf(s);
                    return new int[3] { 1, 1, index };
                }
                else if (ThirdPair.Contains(s))
                {
                    int index = ThirdPair.IndexOf(s);
                    return new int[3] { 1, 2, index };
                }
                return new int[3] { 2, 0, 0 };
            }
            else
            {
                if (FirstLine.Contains(s))
                {
                    int index = FirstLine.IndexOf(s);
                    return new int[3] { 0, 0, index };
                }
                else if (SecondLine.Contains(s))
                {
                    int index = SecondLine.IndexOf(s);
                    return new int[3] { 0, 1, index };
                }
                else if (ThirdLine.Contains(s))
                {
                    int index = ThirdLine.IndexOf(s);
                    return new int[3] { 0, 2, index };
                }
                else if (ForthLine.Contains(s))
                {
                    int index = ForthLine.IndexOf(s);
                    return new int[3] { 0, 3, index };
                }
                return new int[3] { 2, 0, 0 };
            }
        }

        /// <summary>
        /// Only acts on a skater currently off the roster. With fewer than three scratches, the
        /// skater simply joins the scratch list. Otherwise it competes with the weakest scratch of
        /// the same group.
        /// </summary>
        public void ReturnFromInjury(Skater skater)
        {
            Skater ToRemove = null;

            bool DefenceSkater = skater.Position == Position.D;

            if (!skater.OnRoster)
            {
                // The weakest scratch is picked by lowest Overall and, between equals, by higher
                // salary. If the skater's group has no scratches, any non-null scratch is
                // considered.
                if (Scratch.Count >= 3)
                {

                    if (DefenceSkater)
                    {
                        if (Scratch.Count(x => x != null && x.Position == Position.D) > 0)
                            ToRemove = Scratch.Where(x => x != null && x.Position == Position.D).OrderBy(x => x.Overall).ThenByDescending(x => x.Contract.Salary).FirstOrDefault();
                        else
                            ToRemove = Scratch.Where(x => x != null).OrderBy(x => x.Overall).ThenByDescending(x => x.Contract.Salary).FirstOrDefault();
                    }
                    else
                    {
                        if (Scratch.Count(x => x != null && x.Position != Position.D) > 0)
                            ToRemove = Scratch.Where(x => x != null && x.Position != Position.D).OrderBy(x => x.Overall).ThenByDescending(x => x.Contract.Salary).FirstOrDefault();
                        else
                            ToRemove = Scratch.Where(x => x != null).OrderBy(x => x.Overall).ThenByDescending(x => x.Contract.Salary).FirstOrDefault();
                    }
                }
                else
                {
                    skater.OnRoster = true;
                    skater.OnLineUp = false;
                    skater.LineUpPosition = new int[] { 2, 0, 0 };
                    Scratch.Add(skater);
                }

                if (ToRemove != null)
                {
                    // Ties go to the returning skater. Otherwise ToRemove stays, and the returning
                    // skater is left off the roster with its flags unchanged.
                    if(skater.Overall >= ToRemove.Overall)
                    {

                        skater.OnRoster = true;
                        skater.OnLineUp = false;
                        // ToRemove was picked from Scratch, so this returns the scratch triple {2,
                        // 0, 0}.
                        skater.LineUpPosition = GetSkaterLineupPosition(ToRemove);
                        ToRemove.OnRoster = false;
                        ToRemove.OnLineUp = false;
                        ToRemove.LineUpPosition = new int[] { 2, 0, 0 };
                        Scratch.Remove(ToRemove);
                        Scratch.Add(skater);
                    }
                }
                // This filter leaves out OnRoster, so SkaterList now also holds team players sent
                // off the roster, unlike the constructors' pools.
                SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired && !x.Contract.Temporary && x.Contract.Lenght > 0 && x.CanBeOnALineUp && !x.OnInjuryReserve).ToList();
            }
        }

        /// <summary>
        /// Acts only when both chart slots are filled. The weaker chart goalie is in slot 1 unless
        /// slot 0 has the lower Overall. The returning goalie replaces it on an equal or higher
        /// Overall. For example, with chart Overalls 70 and 75, slot 0 is the candidate, and a
        /// returning 72 takes it. The pool is refreshed in every case.
        /// </summary>
        public void ReturnFromInjury(Goalie goalie)
        {
            int indexRemplace = 1;
            Goalie ToRemove = GoalieChart[1];
            if(GoalieChart[0] != null && GoalieChart[1] != null)
            {
                if (GoalieChart[0].Overall < GoalieChart[1].Overall)
                {
                    ToRemove = GoalieChart[0];
                    indexRemplace = 0;
                }
                if(goalie.Overall >= ToRemove.Overall)
                {
                    goalie.OnRoster = true;
                    goalie.OnLineUp = false;
                    ToRemove.OnRoster = false;
                    ToRemove.OnLineUp = false;
                    GoalieChart[indexRemplace] = goalie;
                }
            }
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
        }

        private void SwitchGoalieIndex()
        {
            // Flips 0 to 1 and 1 to 0, since |0 − 1| = 1 and |1 − 1| = 0.
            LastGoalie = Math.Abs(LastGoalie - 1);
        }
        #endregion

        #region Update
        /// <summary>
        /// This filter only asks for a contract of nonzero length. Roster, injury and expiry are
        /// not checked, so the pools can hold players SetLineUp later leaves out. SetLineUp itself
        /// calls Update(false), so the two do not recurse into each other.
        /// </summary>
        public void Update(bool faireLineUp = true)
        {
            SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.Contract != null && x.Contract.Lenght != 0).ToList();
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.Contract != null && x.Contract.Lenght != 0).ToList();
            if (faireLineUp)
                SetLineUp(true);
        }
        #endregion

        #region Starter
        /// <summary>
        /// If a chart slot is empty, both slots are refilled with the top two goalies by POverall,
        /// which needs at least two in GoalieList. The games-played ratio of the higher-POverall
        /// goalie to the other is then compared with GoalieRatio.
        /// </summary>
        public void SetTodayStarter() // Déterminer quel goalie doit jouer
        {
            if (GoalieChart[0] == null || GoalieChart[1] == null)
            {
                GoalieList = GoalieList.OrderByDescending(x => x.POverall).ToList();
                GoalieChart[0] = GoalieList[0];
                GoalieChart[1] = GoalieList[1];
            }
                

            // Ties in POverall make slot 0 the winner; the loser is whichever slot has a different
            // ID.
            Goalie winner = GoalieChart[0].POverall >= GoalieChart[1].POverall ? GoalieChart[0] : GoalieChart[1];
            Goalie loser = winner.ID == GoalieChart[0].ID ? GoalieChart[1] : GoalieChart[0];

            SetStarterFromRatio(GetGoalieRatio(winner, loser), GoalieRatio);
        }

        public void SetGoalieRatio()
        {
            GoalieRatio = GetSuggestedGoalieRatio();
        }

        /// <summary>
        /// Maps the POverall gap between the two chart goalies to a games ratio: 10 or more gives
        /// 3.5, 7 or more 3.0, 5 or more 2.5, 3 or more 1.5 and 0 or more 1.0. For example, 80
        /// against 74 is a gap of 6, which gives 2.5. Both slots must be filled.
        /// </summary>
        public float GetSuggestedGoalieRatio()
        {
            Goalie winner = GoalieChart[0].POverall >= GoalieChart[1].POverall ? GoalieChart[0] : GoalieChart[1];
            Goalie loser = winner.ID == GoalieChart[0].ID ? GoalieChart[1] : GoalieChart[0];

            float result = 0;


            if (winner.POverall - loser.POverall >= 10)
                result = 3.5f;
            else if (winner.POverall - loser.POverall >= 7)
                result = 3.0f;
            else if (winner.POverall - loser.POverall >= 5)
                result = 2.5f;
            else if (winner.POverall - loser.POverall >= 3)
                result = 1.5f;
            else if (winner.POverall - loser.POverall >= 0)
                result = 1.0f;
            return result;
        }

        /// <summary>
        /// At or below target, the better goalie is behind its share, so it goes to slot 0: slots
        /// swap when slot 0's POverall is not higher. Above target, the weaker goalie goes to slot
        /// 0. For example, target 2.5 with 20 and 10 games played gives 2.0, so the better goalie
        /// goes to slot 0. On equal POverall either branch swaps.
        /// </summary>
        private void SetStarterFromRatio(float ratio, float target)
        {
            if (ratio <= target)
            {
                if (GoalieChart[0].POverall <= GoalieChart[1].POverall)
                    SwitchGoalie(GoalieChart[0], GoalieChart[1]);
            }
            else
            {
                if (GoalieChart[0].POverall >= GoalieChart[1].POverall)
                    SwitchGoalie(GoalieChart[1], GoalieChart[0]);
            }
        }

        /// <summary>
        /// Divides b's games played by w's. If b has played none the ratio is 0, which is always at
        /// or below a target. If only w has played none the ratio is 10. For example, 12 games
        /// against 4 gives 3.
        /// </summary>
        private float GetGoalieRatio(Goalie b, Goalie w)
        {
            float ratio = 1f;
            if ((b.YearStats.GamePlayed == 0 && w.YearStats.GamePlayed == 0) || (b.YearStats.GamePlayed == 0 && w.YearStats.GamePlayed > 0))
                ratio = 0;
            else if (b.YearStats.GamePlayed > 0 && w.YearStats.GamePlayed == 0)
                ratio = 10f;
            else
                ratio = (float)b.YearStats.GamePlayed / (float)w.YearStats.GamePlayed;
            return ratio;
        }

        #endregion

        #region LineUp
        /// <summary>
        /// Goalie selection. Auto takes the two highest POverall in GoalieList whatever their
        /// roster flag. Otherwise slot 0 is the best rostered goalie. Slot 1 is the second-best
        /// rostered goalie or, if there is none, the cheapest contracted goalie off the roster,
        /// which is then put on the roster. With no goalie off the roster, First throws.
        /// </summary>
        private void SetGoalie(bool auto)
        {
            if (GoalieList.Count < 2)
                GenerateGoalie();
            #region SetGoalie
            if (auto)
            {
                GoalieList = GoalieList.OrderByDescending(x => x.POverall).ToList();
                GoalieChart = new Goalie[2];
                GoalieChart[0] = GoalieList[0];
                GoalieChart[1] = GoalieList[1];
            }
            else
            {
                GoalieChart = new Goalie[2];
                GoalieChart[0] = GoalieList.Where(x => x.OnRoster).OrderByDescending(x => x.POverall).ToList()[0];
                Goalie minor;
                if ((GoalieList.Count(x => x.OnRoster) > 1))
                    minor = GoalieList.Where(x => x.OnRoster).OrderByDescending(x => x.POverall).ToList()[1];
                else
                {
                    minor = GoalieList.Where(x => x.Contract != null && !x.OnRoster).OrderBy(x => x.Contract.Salary).First();
                    minor.OnRoster = true;
                }
                GoalieChart[1] = minor;
            }

            // Clears flags from GoalieList index 2 on. In auto mode the list is sorted by
            // POverall, so these are everyone below the top two.
            for (int i = 2; i < GoalieList.Count(); i++)
            {
                GoalieList[i].OnRoster = false;
                GoalieList[i].OnLineUp = false;
            }
            GoalieChart[0].OnRoster = true;
            GoalieChart[0].OnLineUp = true;
            GoalieChart[1].OnRoster = true;
            GoalieChart[1].OnLineUp = true;

            // Adds to Minor only in auto mode. Minor must already exist; SetLineUp creates it just
            // before calling this.
            for (int i = 2; i < GoalieList.Count() && auto; i++)
                Minor.Add(GoalieList[i]);
            #endregion
        }

        /// <summary>
        /// Only acts when auto is true. Every forward and defenseman is first put on the roster.
        /// Then forwards past the top 14 and defensemen past the top 7, by POverall and then Value,
        /// are sent to Minor. For example, 16 forwards send indices 14 and 15 down.
        /// </summary>
        private void SetOnRoster(bool auto)
        {
            List<Skater> fowards = SkaterList.Where(x => x.Position != Position.D).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();

            if (auto)
                foreach (Skater player in fowards)
                    player.OnRoster = true;

            for (int i = 14; i < fowards.Count && auto; i++)
            {
                fowards[i].OnRoster = false;
                fowards[i].OnLineUp = false;
                Minor.Add(fowards[i]);
            }

            List<Skater> defenses = SkaterList.Where(x => x.Position == Position.D).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();

            if (auto)
                foreach (Skater player in defenses)
                    player.OnRoster = true;

            for (int i = 7; i < defenses.Count && auto; i++)
            {
                defenses[i].OnRoster = false;
                defenses[i].OnLineUp = false;
                Minor.Add(defenses[i]);
            }
        }

        private void SetFowards()
        {
            List<Skater> forwards = SkaterList.Where(x => x.Position != Position.D).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();

            // Only the top 12 forwards by POverall and Value can keep OnLineUp; the rest are
            // cleared before placement.
            for (int i = 12; i < forwards.Count; i++)
                forwards[i].OnLineUp = false;

            int nbCentre;

            nbCentre = Center.Count();
            SetCenter(nbCentre);
            
            // Both wing pools are re-sorted because SetCenter may have appended surplus centers to
            // their ends.
            LeftWings = LeftWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
            int nbLW = LeftWings.Count();

            RightWings = RightWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
            int nbRW = RightWings.Count();

            SetLeftWing(nbLW, nbRW);

            // Re-sorted again because SetLeftWing may have moved its surplus into RightWings.
            LeftWings = LeftWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
            nbLW = LeftWings.Count();

            RightWings = RightWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
            nbRW = RightWings.Count();

            SetRightWing(nbLW, nbRW);
            
            // nbLW is refreshed after SetRightWing may have moved right wings over. nbRW keeps the
            // count from before that call.
            nbLW = LeftWings.Count();
            FixLess4Center(nbLW, nbRW, nbCentre);
            FixCenter();
            FixTop6();
            FixTop9();
            FixCenterWinger2();
            FixWingerCenterSameLine();
            FixWinger3rdAnd4th();
            FixCenterWinger();
            Fix4thLineCenterUnder3rdLineCenter();
            FixMissPlacementWinger();

            // Each line gets [left wing, center, right wing] from one column. The lists are
            // appended to, so they must be empty here, as SetLineUp makes them.
            FirstLine.Add((FowardChart[0, 0]));
            FirstLine.Add((FowardChart[1, 0]));
            FirstLine.Add((FowardChart[2, 0]));
            SecondLine.Add((FowardChart[0, 1]));
            SecondLine.Add((FowardChart[1, 1]));
            SecondLine.Add((FowardChart[2, 1]));
            ThirdLine.Add((FowardChart[0, 2]));
            ThirdLine.Add((FowardChart[1, 2]));
            ThirdLine.Add((FowardChart[2, 2]));
            ForthLine.Add((FowardChart[0, 3]));
            ForthLine.Add((FowardChart[1, 3]));
            ForthLine.Add((FowardChart[2, 3]));

            // FowardLineUp must already exist; SetLineUp creates it before calling this.
            FowardLineUp.Add(FirstLine);
            FowardLineUp.Add(SecondLine);
            FowardLineUp.Add(ThirdLine);
            FowardLineUp.Add(ForthLine);

            foreach (Skater player in FirstLine)
            {
                if (player != null)
                    player.OnLineUp = true;
            }
            foreach (Skater player in SecondLine)
            {
                if (player != null)
                    player.OnLineUp = true;
            }
            foreach (Skater player in ThirdLine)
            {
                if (player != null)
                    player.OnLineUp = true;
            }
            foreach (Skater player in ForthLine)
            {
                if (player != null)
                    player.OnLineUp = true;
            }
            // Both goalie slots must be filled here, which SetGoalie guarantees earlier in
            // SetLineUp.
            GoalieChart[0].OnLineUp = true;
            GoalieChart[1].OnLineUp = true;

            // Records {0, line, slot}, where slot is the chart row. Every one of the 12 cells must
            // be non-null by this point.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    FowardChart[i, j].LineUpPosition = new int[] { 0, j, i };
        }


        /// <summary>
        /// Defense is sorted by POverall, so the six best fill the pairs in order. A seventh stays
        /// on the roster as an extra skater, not dressed. In auto mode, anyone from the eighth on
        /// is also taken off the roster, but unlike SetOnRoster they are not added to Minor here.
        /// </summary>
        private void SetDefenses(bool auto)
        {
            DefenseChart[0, 0] = Defense[0];
            DefenseChart[1, 0] = Defense[1];
            DefenseChart[0, 1] = Defense[2];
            DefenseChart[1, 1] = Defense[3];
            DefenseChart[0, 2] = Defense[4];
            DefenseChart[1, 2] = Defense[5];

            FirstPair.Add(DefenseChart[0, 0]);
            FirstPair.Add(DefenseChart[1, 0]);
            SecondPair.Add(DefenseChart[0, 1]);
            SecondPair.Add(DefenseChart[1, 1]);
            ThirdPair.Add(DefenseChart[0, 2]);
            ThirdPair.Add(DefenseChart[1, 2]);

            DefenseLineUp.Add(FirstPair);
            DefenseLineUp.Add(SecondPair);
            DefenseLineUp.Add(ThirdPair);

            for (int i = 0; i < 6; i++)
                Defense[i].OnLineUp = true;
            if (Defense.Count() >= 7)
            {
                Defense[6].OnLineUp = false;
                for (int i = 7; i < Defense.Count() && auto; i++)
                    Defense[i].OnRoster = false;
            }
            // Records {1, pair, side}, matching the [side, pair] layout of DefenseChart.
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                    DefenseChart[i, j].LineUpPosition = new int[] { 1, j, i };
        }

        /// <summary>
        /// First scratches every rostered skater not flagged OnLineUp. The second pass adds any
        /// rostered skater placed on no line, pair or scratch list. Then c is the number of the top
        /// four centers with POverall below 77. The method swaps up to c times, each time putting
        /// the best scratched forward with POverall of at least 75 in place of the first Center
        /// entry below 77. For example, centers at 80, 76, 74 and 70 give c = 3.
        /// </summary>
        private void SetScratches()
        {
            foreach (Skater player in SkaterList.Where(x => !x.OnLineUp && x.OnRoster).ToList())
            {
                Scratch.Add(player);
                player.LineUpPosition = new int[] { 2, 0, 0 };
            }

            foreach (Skater player in SkaterList.Where(x => x.OnRoster && !(Scratch.Contains(x) || FirstLine.Contains(x) || SecondLine.Contains(x) || ThirdLine.Contains(x) || ForthLine.Contains(x)
                                                                    || FirstPair.Contains(x) || SecondPair.Contains(x) || ThirdPair.Contains(x))).ToList())
            {
                Scratch.Add(player);
                player.LineUpPosition = new int[] { 2, 0, 0 };
            }

            int c = Center.OrderByDescending(x => x.POverall).Take(4).Count(x => x.POverall < 77);
            Skater bestScratch = null;
            for (int i = 0; i < c; i++)
            {
                bestScratch = Scratch.Where(x => x.Position != Position.D && !(x.POverall < 75)).OrderByDescending(x => x.POverall).FirstOrDefault();
                if (bestScratch != null)
                    SwitchSkater(Center.Where(x => x.POverall < 77).First(), bestScratch);
            }
        }

        /// <summary>
        /// Rebuilds the lineup. Auto mode first refreshes the pools through Update(false). A
        /// pending ForceUpdate turns the call into auto mode. The pools are then refiltered with
        /// the strict rules below, and all line lists start empty.
        /// </summary>
        public void SetLineUp(bool auto)
        {
            if (auto)
                Update(false);
            if (ForceUpdate)
            {
                ForceUpdate = false;
                auto = true;
            }
            // Set when players had to be generated. The remaining build is skipped and the method
            // runs again, so the new players go through the full placement.
            bool gen = false;

            // The numbers are only starting capacities; both lists begin empty and are filled by
            // SetFowards and SetDefenses.
            DefenseLineUp = new List<List<Skater>>(3);
            FowardLineUp = new List<List<Skater>>(4);

            //Query des joueurs sur le roster aptes pour le lineup
            SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired && !x.Contract.Temporary && x.Contract.Lenght > 0 && x.Contract.Salary > 0 && x.CanBeOnALineUp && !x.OnInjuryReserve).ToList();

            //Query des goalies sur le roster aptes pour le lineup
            GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired && !x.Contract.Temporary && x.Contract.Lenght > 0 && x.Contract.Salary > 0 && x.CanBeOnALineUp && !x.OnInjuryReserve).ToList();

            Scratch = new List<Skater>();
            FirstLine = new List<Skater>(3);
            SecondLine = new List<Skater>(3);
            ThirdLine = new List<Skater>(3);
            ForthLine = new List<Skater>(3);
            FirstPair = new List<Skater>(2);
            SecondPair = new List<Skater>(2);
            ThirdPair = new List<Skater>(2);

            // Must run before goalie and skater selection so injured players lose their roster
            // flags first.
            SetInjuryReserve();

            // With fewer than two goalies, one is generated and the whole build reruns through the
            // recursive call below.
            if (GoalieList.Count < 2)
            {
                GenerateGoalie();
                gen = true;
            }
                
            if (!gen)
            {
                Minor = new List<Player>();

                //Assigne les 2 gardiens qui vont compter le plus (POverall) au lineup, ex : si en ce moment le calcul indique X > Y > Z et qu'on a 15 joueurs sur le roster, Z sera un Minor
                SetGoalie(auto);

                //Setup de la liste des lignes offensives et défensives
                FowardChart = new Skater[3, 4];
                DefenseChart = new Skater[2, 3];

                SetOnRoster(auto);

                LeftWings = SkaterList.Where(x => x.Position == Position.LW && x.OnRoster).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
                RightWings = SkaterList.Where(x => x.Position == Position.RW && x.OnRoster).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
                Center = SkaterList.Where(x => x.Position == Position.C && x.OnRoster).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
                Defense = SkaterList.Where(x => x.Position == Position.D && x.OnRoster).OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();

                // Four lines of three need 12 forwards across the three position pools.
                if (Center.Count() + LeftWings.Count() + RightWings.Count() >= 12)
                    SetFowards();
                else
                {
                    //Generer les fowards manquants (on les mets tous dans Center tode suite, ils vont se faire trier un peu plus tard)
                    GenerateSkater();    
                    gen = true;
                }
            }

            if (!gen)
            {
                if (Defense.Count() >= 6)
                    SetDefenses(auto);
                else
                {
                    //Manque des defenseurs, on les genere
                    int genDefense = 6 - Defense.Count();
                    for(int i = 0; i < genDefense; i++)
                    {
                        SkaterList.Add((Skater)League.GeneratePlayer(TeamID,Position.D,PlayerType.TWD));
                    }
                    SetLineUp(true);
                    gen = true;
                }

                if (!gen)
                {
                    // Runs only after a complete build. Scratches must be set before
                    // SetRosterCompliant, which drops players from Scratch.
                    SetScratches();
                    SetLineOverall();
                    SetRosterCompliant();
                }
            }
            else
                SetLineUp(auto); //Recursion

            // Clears OnLineUp from scratched players, since some may still carry the flag from
            // earlier passes.
            foreach (Skater player in Scratch.Where(x => x.OnLineUp).ToList())
            {
                player.OnLineUp = false;
            }

            // First throws if no team with this TeamID is in League.TeamList.
            League.TeamList.First(x => x.ID == TeamID).SetStock();
            // For League.USER_TEAM the existing GoalieRatio is kept; every other team gets the
            // suggested value.
            if (TeamID != League.USER_TEAM)
            {
                GoalieRatio = GetSuggestedGoalieRatio();
            }
        }

        /// <summary>
        /// While Verification rejects the roster count, the scratched forward with the lowest
        /// Overall is dropped from the roster; defensemen are handled the same way. Last throws if
        /// the scratch list runs out of that group first. Rostered goalies with contracts are then
        /// cut, lowest Overall first, until two remain.
        /// </summary>
        private void SetRosterCompliant()
        {
            while (!Verification.MaxFowardOnRoster(FowardOnRoser))
            {
                Skater worstPlayer = Scratch.Where(x => x.Position != Position.D).OrderByDescending(x => x.Overall).Last();
                Scratch.Remove(worstPlayer);
                worstPlayer.OnRoster = false;
                worstPlayer.OnLineUp = false;
            }
            while (!Verification.MaxDefenseOnRoster(DefenseOnRoster))
            {
                Skater worstPlayer = Scratch.Where(x => x.Position == Position.D).OrderByDescending(x => x.Overall).Last();
                Scratch.Remove(worstPlayer);
                worstPlayer.OnRoster = false;
                worstPlayer.OnLineUp = false;
            }

            List<Goalie> goalies = League.GoalieList.Where(x => x.TeamID == TeamID && x.Contract != null && x.Contract.Lenght > 0 && x.Contract.Salary > 0 && x.OnRoster).ToList();
            while (goalies.Count > 2)
            {
                Goalie worstPlayer = goalies.OrderByDescending(x => x.Overall).Last();
                goalies.Remove(worstPlayer);
                worstPlayer.OnRoster = false;
                worstPlayer.OnLineUp = false;
            }
        }

        /// <summary>
        /// Takes every injured player of the team off both the roster and the lineup, whatever list
        /// they are in.
        /// </summary>
        private void SetInjuryReserve()
        {
            List<Skater> skatersInjury = League.SkaterList.Where(x => x.TeamID == TeamID && x.OnInjuryReserve).ToList();
            foreach (Skater player in skatersInjury)
            {
                player.OnRoster = false;
                player.OnLineUp = false;
            }

            List<Goalie> goaliesInjury = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnInjuryReserve).ToList();
            foreach (Goalie la in goaliesInjury)
            {
                la.OnRoster = false;
                la.OnLineUp = false;
            }
        }

        private void FixLess4Center(int nbLW, int nbRW, int nbCentre)
        {
            if (nbCentre < 4)
            {
                for (int i = 0; i < nbCentre; i++)
                {
                    FowardChart[1, i] = Center[i];
                }
                if (nbLW > 4)
                {
                    for (int i = 0; i < 4 - nbCentre; i++)
                    {
                        FowardChart[1, i + nbCentre] = LeftWings[i + 4];
                    }
                }
                if ((nbCentre + (nbLW - 4)) < 4 && nbRW > 4)
                {
                    for (int i = 0; i < 4 - (nbCentre + (nbLW - 4)); i++)
                    {
                        FowardChart[1, i + (nbCentre + (nbLW - 4))] = RightWings[i + 4];
                    }
                }
            }
        }

        /// <summary>
        /// With at least four right wings, the top four take row 2. Surplus right wings move from
        /// the end of the list, the lowest ranked, into LeftWings. LeftWings is then re-sorted and
        /// its top four overwrite row 0. With fewer than four right wings, nothing changes.
        /// </summary>
        private void SetRightWing(int nbLW, int nbRW)
        {
            if (nbRW >= 4)
            {
                for (int i = 0; i < 4; i++)
                    FowardChart[2, i] = RightWings[i];
                if (nbRW > 4)
                {
                    for (int i = 0; i < nbRW - 4; i++)
                    {
                        // Removes from the end so the indices still to be read do not shift.
                        LeftWings.Add(RightWings[nbRW - 1 - i]);
                        RightWings.RemoveAt(nbRW - 1 - i);
                    }
                }

                nbLW = LeftWings.Count();
                LeftWings = LeftWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
                for (int i = 0; i < 4; i++)
                {
                    FowardChart[0, i] = LeftWings[i];
                }
            }
        }

        /// <summary>
        /// Mirror of SetRightWing: the top four left wings take row 0. Only when there is surplus
        /// does it move to RightWings and refill row 2 from the re-sorted list.
        /// </summary>
        private void SetLeftWing(int nbLW, int nbRW)
        {
            if (nbLW >= 4)
            {
                for (int i = 0; i < 4; i++)
                    FowardChart[0, i] = LeftWings[i];
                if (nbLW > 4)
                {
                    for (int i = 0; i < nbLW - 4; i++)
                    {
                        RightWings.Add(LeftWings[nbLW - 1 - i]);
                        LeftWings.RemoveAt(nbLW - 1 - i);
                    }

                    nbRW = RightWings.Count();
                    RightWings = RightWings.OrderByDescending(x => x.POverall).ThenByDescending(x => x.Value).ToList();
                    for (int i = 0; i < 4; i++)
                    {
                        FowardChart[2, i] = RightWings[i];
                    }
                }
            }
        }

        /// <summary>
        /// With at least four centers, the top four take row 1. Each surplus center is always read
        /// at index 4, since RemoveAt shifts the next one into it. A left-handed center goes to
        /// LeftWings and a right-handed one to RightWings; any other Handed value is only removed
        /// from Center.
        /// </summary>
        private void SetCenter(int nbCentre)
        {
            if (nbCentre >= 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    FowardChart[1, i] = Center[i];
                }
                if (nbCentre > 4)
                {
                    for (int i = 0; i < nbCentre - 4; i++)
                    {
                        if (Center[4].Handed == Handed.L)
                            LeftWings.Add(Center[4]);
                        else if (Center[4].Handed == Handed.R)
                            RightWings.Add(Center[4]);
                        Center.RemoveAt(4);
                    }
                }
            }
        }

        /// <summary>
        /// The loop bound is re-read after each Add, since GoalieList grows inside the loop; with
        /// one goalie present, one is generated. A new goalie is put on the roster only while fewer
        /// than two goalies in the list are rostered.
        /// </summary>
        private void GenerateGoalie()
        {
            for (int i = 0; i < 2 - GoalieList.Count(); i++)
            {
                Goalie goalie = (Goalie)League.GeneratePlayer(TeamID, Position.G, PlayerType.Null);
                GoalieList.Add(goalie);

                if (GoalieList.Count(x => x.OnRoster) < 2)
                {
                    goalie.OnRoster = true;
                }
            }
        }
        /// <summary>
        /// Generates the shortfall up to 12 forwards: 10 present give 2 new ones. Only SkaterList
        /// is extended; the position pools are rebuilt on the rerun.
        /// </summary>
        private void GenerateSkater()
        {
            int genCount = 12 - (Center.Count() + LeftWings.Count() + RightWings.Count());
            for (int i = 0; i < genCount; i++)
            {
                Skater toadd = (Skater)League.GeneratePlayer(TeamID, Position.C, PlayerType.TWF);
                SkaterList.Add(toadd);
            }
        }

        private void FixTop9()
        {
            Skater tsw;
            if (FowardChart[0, 2].POffense > FowardChart[0, 1].POffense)
            {
                tsw = FowardChart[0, 2];
                FowardChart[0, 2] = FowardChart[0, 1];
                FowardChart[0, 1] = tsw;
            }
            if (FowardChart[0, 2].POffense > FowardChart[2, 1].POffense)
            {
                tsw = FowardChart[0, 2];
                FowardChart[0, 2] = FowardChart[2, 1];
                FowardChart[2, 1] = tsw;
            }
            if (FowardChart[2, 2].POffense > FowardChart[2, 1].POffense)
            {
                tsw = FowardChart[2, 2];
                FowardChart[2, 2] = FowardChart[2, 1];
                FowardChart[2, 1] = tsw;
            }
            if (FowardChart[2, 2].POffense > FowardChart[0, 1].POffense)
            {
                tsw = FowardChart[2, 2];
                FowardChart[2, 2] = FowardChart[0, 1];
                FowardChart[0, 1] = tsw;
            }

            for (int i = 0; i < 4; i++)
            {
                if (FowardChart[0, i].POverall > FowardChart[1, i].POverall && FowardChart[0, i].Position == Position.C)
                {
                    tsw = FowardChart[1, i];
                    FowardChart[1, i] = FowardChart[0, i];
                    FowardChart[0, i] = tsw;
                }
            }

            // A single bubble pass, so the center row is not always fully sorted. For example, 70,
            // 72, 75, 80 ends as 72, 75, 80, 70.
            for (int i = 0; i < 3; i++)
            {
                if (FowardChart[1, i].POverall < FowardChart[1, i + 1].POverall)
                {
                    tsw = FowardChart[1, i];
                    FowardChart[1, i] = FowardChart[1, i + 1];
                    FowardChart[1, i + 1] = tsw;
                }
            }
        }

        private void FixTop6()
        {
            Skater tsw;
            if (FowardChart[0, 1].POverall > FowardChart[0, 0].POverall)
            {
                tsw = FowardChart[0, 1];
                FowardChart[0, 1] = FowardChart[0, 0];
                FowardChart[0, 0] = tsw;
            }
            if (FowardChart[0, 1].POverall > FowardChart[2, 0].POverall)
            {
                tsw = FowardChart[0, 1];
                FowardChart[0, 1] = FowardChart[2, 0];
                FowardChart[2, 0] = tsw;
            }
            if (FowardChart[2, 1].POverall > FowardChart[2, 0].POverall)
            {
                tsw = FowardChart[2, 1];
                FowardChart[2, 1] = FowardChart[2, 0];
                FowardChart[2, 0] = tsw;
            }
            if (FowardChart[2, 1].POverall > FowardChart[0, 0].POverall)
            {
                tsw = FowardChart[2, 1];
                FowardChart[2, 1] = FowardChart[0, 0];
                FowardChart[0, 0] = tsw;
            }
        }

        /// <summary>
        /// The fourth-line center is checked against the second- and third-line wings by POverall,
        /// and the third-line center against the second-line wings by POffense. Ties also swap,
        /// because each test uses &gt;=.
        /// </summary>
        private void FixCenter()
        {
            Skater tsw;
            if (FowardChart[1, 3].POverall >= FowardChart[0, 1].POverall)
            {
                tsw = FowardChart[1, 3];
                FowardChart[1, 3] = FowardChart[0, 1];
                FowardChart[0, 1] = tsw;
            }
            if (FowardChart[1, 3].POverall >= FowardChart[2, 1].POverall)
            {
                tsw = FowardChart[1, 3];
                FowardChart[1, 3] = FowardChart[2, 1];
                FowardChart[2, 1] = tsw;
            }
            if (FowardChart[1, 2].POffense >= FowardChart[0, 1].POffense)
            {
                tsw = FowardChart[1, 2];
                FowardChart[1, 2] = FowardChart[0, 1];
                FowardChart[0, 1] = tsw;
            }
            if (FowardChart[1, 2].POffense >= FowardChart[2, 1].POffense)
            {
                tsw = FowardChart[1, 2];
                FowardChart[1, 2] = FowardChart[2, 1];
                FowardChart[2, 1] = tsw;
            }
            if (FowardChart[1, 3].POverall >= FowardChart[0, 2].POverall)
            {
                tsw = FowardChart[1, 3];
                FowardChart[1, 3] = FowardChart[0, 2];
                FowardChart[0, 2] = tsw;
            }
            if (FowardChart[1, 3].POverall >= FowardChart[2, 2].POverall)
            {
                tsw = FowardChart[1, 3];
                FowardChart[1, 3] = FowardChart[2, 2];
                FowardChart[2, 2] = tsw;
            }
        }

        /// <summary>
        /// Only when the third-line center slot holds a non-center. The best of the three
        /// fourth-liners by POverall is found, starting from the left wing, with only a strictly
        /// higher value replacing it. That player is swapped in if it beats the current third-line
        /// middle. lineFix is the chart row of the chosen player.
        /// </summary>
        private void FixCenterWinger2()
        {
            if (FowardChart[1, 2].Position != Position.C)
            {
                int maxOverallFix = FowardChart[0, 3].POverall;
                int lineFix = 0;
                for (int i = 0; i < 2; i++)
                {
                    if (FowardChart[1 + i, 3].POverall > maxOverallFix)
                    {
                        maxOverallFix = FowardChart[1 + i, 3].POverall;
                        lineFix = i + 1;
                    }
                }

                if (maxOverallFix > FowardChart[1, 2].POverall)
                {
                    Skater switchCenter = FowardChart[1, 2];
                    FowardChart[1, 2] = FowardChart[lineFix, 3];
                    FowardChart[lineFix, 3] = switchCenter;
                }
            }
        }

        /// <summary>
        /// For each line whose middle is not a natural center, a natural center on the same line's
        /// wing moves into the middle. If both wings are centers, the one with higher POverall is
        /// chosen, and the displaced player takes its wing slot.
        /// </summary>
        private void FixWingerCenterSameLine()
        {
            for (int i = 0; i < 4; i++)
            {
                if (FowardChart[1, i].Position != Position.C)
                {
                    Skater BestLineCenter = null;
                    int lineF = 2;
                    if (FowardChart[0, i].Position == Position.C)
                    {
                        BestLineCenter = FowardChart[0, i];
                        lineF = 0;
                    }
                    if (FowardChart[2, i].Position == Position.C)
                    {
                        if (BestLineCenter == null || BestLineCenter.POverall < FowardChart[2, i].POverall)
                        {
                            BestLineCenter = FowardChart[2, i];
                            lineF = 2;
                        }
                    }
                    if (BestLineCenter != null)
                    {
                        Skater switchCenter = FowardChart[1, i];
                        FowardChart[1, i] = BestLineCenter;
                        FowardChart[lineF, i] = switchCenter;
                    }
                }
            }
        }

        /// <summary>
        /// A fourth-line wing rated at least 2 above either third-line wing swaps with the weaker
        /// third-line wing: row 0 unless row 2 is lower. For example, a fourth-line left wing of 74
        /// against third-line wings of 71 and 73 swaps with the 71. The right-wing check runs
        /// after, on the updated grid.
        /// </summary>
        private void FixWinger3rdAnd4th()
        {
            Skater switchWinger;
            if ((FowardChart[0, 3].POverall - 2 >= FowardChart[0, 2].POverall) || (FowardChart[0, 3].POverall - 2 >= FowardChart[2, 2].POverall))
            {
                int remplacaInt = 0;
                if (FowardChart[2, 2].POverall < FowardChart[0, 2].POverall)
                    remplacaInt = 2;
                switchWinger = FowardChart[0, 3];
                FowardChart[0, 3] = FowardChart[remplacaInt, 2];
                FowardChart[remplacaInt, 2] = switchWinger;
            }
            if ((FowardChart[2, 3].POverall - 2 >= FowardChart[0, 2].POverall) || (FowardChart[2, 3].POverall - 2 >= FowardChart[2, 2].POverall))
            {
                int remplacaInt = 0;
                if (FowardChart[2, 2].POverall < FowardChart[0, 2].POverall)
                    remplacaInt = 2;
                switchWinger = FowardChart[2, 3];
                FowardChart[2, 3] = FowardChart[remplacaInt, 2];
                FowardChart[remplacaInt, 2] = switchWinger;
            }
        }

        /// <summary>
        /// When a line's middle is not a natural center but the next line's middle is, that center
        /// moves up if it rates at least the line's weaker wing, whose row is outerLine. After the
        /// two swaps the center is in the middle of line i. The old middle takes the weaker wing's
        /// slot, and that wing drops to the middle of line i+1.
        /// </summary>
        private void FixCenterWinger()
        {
            for (int i = 0; i < 3; i++)
            {
                if (FowardChart[1, i].Position != Position.C && FowardChart[1, i + 1].Position == Position.C)
                {
                    Skater switchFowards;
                    Skater nextLineCenter = FowardChart[1, i + 1];
                    int outerLine = (FowardChart[0, i].POverall >= FowardChart[2, i].POverall) ? 2 : 0;

                    if (nextLineCenter.POverall >= FowardChart[outerLine, i].POverall)
                    {
                        switchFowards = FowardChart[1, i];
                        FowardChart[1, i] = nextLineCenter;
                        FowardChart[1, i + 1] = switchFowards;

                        switchFowards = FowardChart[outerLine, i];
                        FowardChart[outerLine, i] = FowardChart[1, i + 1];
                        FowardChart[1, i + 1] = switchFowards;
                    }
                }
            }
        }

        private void Fix4thLineCenterUnder3rdLineCenter()
        {
            for (int i = 0; i < 3; i++)
            {
                Skater switchFowards;
                Skater bestLineCenter = null;
                int lineSwitch = 0;

                if (FowardChart[0, i].Position == Position.C)
                {
                    bestLineCenter = FowardChart[0, i];
                }
                if (FowardChart[2, i].Position == Position.C)
                {
                    if (bestLineCenter != null)
                    {
                        if (FowardChart[2, i].POverall < bestLineCenter.POverall)
                        {
                            bestLineCenter = FowardChart[2, i];
                            lineSwitch = 2;
                        }
                    }
                    else
                    {
                        bestLineCenter = FowardChart[2, i];
                        lineSwitch = 2;
                    }
                }
                if (bestLineCenter != null)
                {
                    if (FowardChart[1, i + 1].POverall > bestLineCenter.POverall)
                    {
                        switchFowards = FowardChart[1, i + 1];
                        FowardChart[1, i + 1] = bestLineCenter;
                        FowardChart[lineSwitch, i] = switchFowards;
                    }
                }
            }
        }

        /// <summary>
        /// For both wing rows, a player on the next line moves up one line only if it beats the
        /// current one in both POverall and Value. This is a single pass over adjacent lines.
        /// </summary>
        private void FixMissPlacementWinger()
        {
            for (int i = 0; i < 3; i++)
            {
                Skater J0;
                Skater J1;

                J0 = FowardChart[0, i + 1];
                J1 = FowardChart[0, i];
                if (J0.POverall > J1.POverall && J0.Value > J1.Value)
                {
                    FowardChart[0, i] = J0;
                    FowardChart[0, i + 1] = J1;
                }

                J0 = FowardChart[2, i + 1];
                J1 = FowardChart[2, i];
                if (J0.POverall > J1.POverall && J0.Value > J1.Value)
                {
                    FowardChart[2, i] = J0;
                    FowardChart[2, i + 1] = J1;
                }
            }
        }

        /// <summary>
        /// Each entry is the slot average times a line weight. An empty slot counts as 0 but the
        /// divisor stays 3 or 2. For example, forwards at 80, 70 and an empty slot give 150 / 3 ×
        /// 1.2 = 60. Every line list needs at least 3 entries and every pair list at least 2.
        /// </summary>
        public void SetLineOverall()
        {
            LineOffense = new float[7];
            LineDefense = new float[7];
            LineOffense[0] = ((FirstLine[0] != null ? FirstLine[0].POffense : 0) + (FirstLine[1] != null ? FirstLine[1].POffense : 0) + (FirstLine[2] != null ? FirstLine[2].POffense : 0)) / 3F * 1.2f;
            LineOffense[1] = ((SecondLine[0] != null ? SecondLine[0].POffense : 0) + (SecondLine[1] != null ? SecondLine[1].POffense : 0) + (SecondLine[2] != null ? SecondLine[2].POffense : 0)) / 3F * 1.1f;
            LineOffense[2] = ((ThirdLine[0] != null ? ThirdLine[0].POffense : 0) + (ThirdLine[1] != null ? ThirdLine[1].POffense : 0) + (ThirdLine[2] != null ? ThirdLine[2].POffense : 0)) / 3F * 1.0f;
            LineOffense[3] = ((ForthLine[0] != null ? ForthLine[0].POffense : 0) + (ForthLine[1] != null ? ForthLine[1].POffense : 0) + (ForthLine[2] != null ? ForthLine[2].POffense : 0)) / 3F * 0.9f;
            LineOffense[4] = ((FirstPair[0] != null ? FirstPair[0].POffense : 0) + (FirstPair[1] != null ? FirstPair[1].POffense : 0)) / 2F * 1.05f;
            LineOffense[5] = ((SecondPair[0] != null ? SecondPair[0].POffense : 0) + (SecondPair[1] != null ? SecondPair[1].POffense : 0)) / 2F * 1.0f;
            LineOffense[6] = ((ThirdPair[0] != null ? ThirdPair[0].POffense : 0) + (ThirdPair[1] != null ? ThirdPair[1].POffense : 0)) / 2F * 0.95f;

            LineDefense[0] = ((FirstLine[0] != null ? FirstLine[0].PDefense : 0) + (FirstLine[1] != null ? FirstLine[1].PDefense : 0) + (FirstLine[2] != null ? FirstLine[2].PDefense : 0)) / 3F * 1.2f;
            LineDefense[1] = ((SecondLine[0] != null ? SecondLine[0].PDefense : 0) + (SecondLine[1] != null ? SecondLine[1].PDefense : 0) + (SecondLine[2] != null ? SecondLine[2].PDefense : 0)) / 3F * 1.1f;
            LineDefense[2] = ((ThirdLine[0] != null ? ThirdLine[0].PDefense : 0) + (ThirdLine[1] != null ? ThirdLine[1].PDefense : 0) + (ThirdLine[2] != null ? ThirdLine[2].PDefense : 0)) / 3F * 1.0f;
            LineDefense[3] = ((ForthLine[0] != null ? ForthLine[0].PDefense : 0) + (ForthLine[1] != null ? ForthLine[1].PDefense : 0) + (ForthLine[2] != null ? ForthLine[2].PDefense : 0)) / 3F * 0.9f;
            LineDefense[4] = ((FirstPair[0] != null ? FirstPair[0].PDefense : 0) + (FirstPair[1] != null ? FirstPair[1].PDefense : 0)) / 2F * 1.2f;
            LineDefense[5] = ((SecondPair[0] != null ? SecondPair[0].PDefense : 0) + (SecondPair[1] != null ? SecondPair[1].PDefense : 0)) / 2F * 1.1f;
            LineDefense[6] = ((ThirdPair[0] != null ? ThirdPair[0].PDefense : 0) + (ThirdPair[1] != null ? ThirdPair[1].PDefense : 0)) / 2F * 0.9f;
        }

        /// <summary>
        /// Moves s1 from its recorded position to line2 and leaves its old slot null. From scratch,
        /// it leaves Scratch and is marked dressed; to group 2, it joins Scratch and is marked
        /// undressed. Whoever held line2 is overwritten, not moved. Charts are written as [slot,
        /// line], matching the triple order {group, line, slot}.
        /// </summary>
        public void SwitchSkater(Skater s1, int[] line2)
        {
            int[] linetemp = s1.LineUpPosition;
            Skater s2 = null;
            if (linetemp[0] == 0)
            {
                FowardChart[linetemp[2], linetemp[1]] = s2;
                if (linetemp[1] == 0)
                    FirstLine[linetemp[2]] = s2;
                else if (linetemp[1] == 1)
                    SecondLine[linetemp[2]] = s2;
                else if (linetemp[1] == 2)
                    ThirdLine[linetemp[2]] = s2;
                else if (linetemp[1] == 3)
                    ForthLine[linetemp[2]] = s2;
            }
            else if (linetemp[0] == 1)
            {
                DefenseChart[linetemp[2], linetemp[1]] = s2;
                if (linetemp[1] == 0)
                    FirstPair[linetemp[2]] = s2;
                else if (linetemp[1] == 1)
                    SecondPair[linetemp[2]] = s2;
                else if (linetemp[1] == 2)
                    ThirdPair[linetemp[2]] = s2;
            }
            else
            {
                Scratch.Remove(s1);
                s1.OnLineUp = true;
            }
            if (line2[0] == 0)
            {
                FowardChart[line2[2], line2[1]] = s1;
                if (line2[1] == 0)
                    FirstLine[line2[2]] = s1;
                else if (line2[1] == 1)
                    SecondLine[line2[2]] = s1;
                else if (line2[1] == 2)
                    ThirdLine[line2[2]] = s1;
                else if (line2[1] == 3)
                    ForthLine[line2[2]] = s1;
            }
            else if (line2[0] == 1)
            {
                DefenseChart[line2[2], line2[1]] = s1;
                if (line2[1] == 0)
                    FirstPair[line2[2]] = s1;
                else if (line2[1] == 1)
                    SecondPair[line2[2]] = s1;
                else if (line2[1] == 2)
                    ThirdPair[line2[2]] = s1;
            }
            else
            {
                Scratch.Add(s1);
                s1.OnLineUp = false;
            }
            s1.LineUpPosition = line2;
            SetLineOverall();
        }

        /// <summary>
        /// Exchanges two skaters' positions, roster and lineup flags, and position triples, so both
        /// LineUpPosition values must be current. When both are scratches, each is removed and
        /// re-added, which leaves both in Scratch in a new order.
        /// </summary>
        public void SwitchSkater(Skater s1, Skater s2)
        {
            bool s1OnRoster = s1.OnRoster;
            bool s1OnLineUp = s1.OnLineUp;

            int[] linetemp1 = s1.LineUpPosition;
            int[] linetemp2 = s2.LineUpPosition;

            s1.OnRoster = s2.OnRoster;
            s1.OnLineUp = s2.OnLineUp;

            s2.OnRoster = s1OnRoster;
            s2.OnLineUp = s1OnLineUp;

            if (linetemp1[0] == 0)
            {
                FowardChart[linetemp1[2], linetemp1[1]] = s2;
                if (linetemp1[1] == 0)
                    FirstLine[linetemp1[2]] = s2;
                else if (linetemp1[1] == 1)
                    SecondLine[linetemp1[2]] = s2;
                else if (linetemp1[1] == 2)
                    ThirdLine[linetemp1[2]] = s2;
                else if (linetemp1[1] == 3)
                    ForthLine[linetemp1[2]] = s2;
            }
            else if (linetemp1[0] == 1)
            {
                DefenseChart[linetemp1[2], linetemp1[1]] = s2;
                if (linetemp1[1] == 0)
                    FirstPair[linetemp1[2]] = s2;
                else if (linetemp1[1] == 1)
                    SecondPair[linetemp1[2]] = s2;
                else if (linetemp1[1] == 2)
                    ThirdPair[linetemp1[2]] = s2;
            }
            else
            {
                Scratch.Remove(s1);
                Scratch.Add(s2);
            }

            if (linetemp2[0] == 0)
            {
                FowardChart[linetemp2[2], linetemp2[1]] = s1;
                if (linetemp2[1] == 0)
                    FirstLine[linetemp2[2]] = s1;
                else if (linetemp2[1] == 1)
                    SecondLine[linetemp2[2]] = s1;
                else if (linetemp2[1] == 2)
                    ThirdLine[linetemp2[2]] = s1;
                else if (linetemp2[1] == 3)
                    ForthLine[linetemp2[2]] = s1;
            }
            else if (linetemp2[0] == 1)
            {
                DefenseChart[linetemp2[2], linetemp2[1]] = s1;
                if (linetemp2[1] == 0)
                    FirstPair[linetemp2[2]] = s1;
                else if (linetemp2[1] == 1)
                    SecondPair[linetemp2[2]] = s1;
                else if (linetemp2[1] == 2)
                    ThirdPair[linetemp2[2]] = s1;
            }
            else
            {
                Scratch.Remove(s2);
                Scratch.Add(s1);
            }
            s1.LineUpPosition = linetemp2;
            s2.LineUpPosition = linetemp1;

            SetLineOverall();
        }

        /// <summary>
        /// Finds each goalie's slot by ID and exchanges them, so both must be in GoalieChart.
        /// </summary>
        public void SwitchGoalie(Goalie g, Goalie g2)
        {
            int i = -1;
            int j = -1;
            bool y = false;
            for (int e = 0; e < GoalieChart.Length || !y; e++)
                if (GoalieChart[e].ID == g.ID) { i = e; y = true; }
            y = false;
            for (int e = 0; e < GoalieChart.Length || !y; e++)
                if (GoalieChart[e].ID == g2.ID) { j = e; y = true; }

            Goalie temp = GoalieChart[i];
            GoalieChart[i] = g2;
            GoalieChart[j] = temp;

            SetLineOverall();
        }

        /// <summary>
        /// Checks a whole batch of call-ups and send-downs against the team of the first player
        /// listed. The checks cover roster limits, goalie limits, at least 12 forwards and 6
        /// defensemen, and the salary cap. Each failure reports through Error. Nothing is applied
        /// unless all checks pass; then flags and Minor change and the lineup is rebuilt without
        /// auto mode. Two empty lists do nothing.
        /// </summary>
        public void Mouvement(List<Player> callUp, List<Player> sendDown)
        {
            bool IsValid = true;
           
            int tid = -1;
            if (callUp.Count > 0)
                tid = callUp[0].TeamID;
            else if (sendDown.Count > 0)
                tid = sendDown[0].TeamID;
            if (tid != -1)
            {
                Team target = League.TeamList.First(x => x.ID == tid);
                List<Goalie> goalies = target.GoalieList.Where(x => x.Contract != null).ToList();
                List<Skater> skaters = target.SkaterList.Where(x => x.Contract != null).ToList();

                if (target.NumberOnRoster + callUp.Count - sendDown.Count > League.MaxOnRoster)
                {
                    IsValid = false;
                    Error.RosterOverLimit();
                }
                if (goalies.Where(x => x.OnRoster).ToList().Count + callUp.Where(x => x.Position == Position.G).ToList().Count - sendDown.Where(x => x.Position == Position.G).ToList().Count > League.MaxGoalieOnRoster)
                {
                    IsValid = false;
                    Error.GoalieOverLimit();
                }
                if (target.NumberOnRoster + callUp.Count - sendDown.Count < League.MinOnRoster)
                {
                    IsValid = false;
                    Error.RosterUnderLimit();
                }
                if (goalies.Where(x => x.OnRoster).ToList().Count + callUp.Where(x => x.Position == Position.G).ToList().Count - sendDown.Where(x => x.Position == Position.G).ToList().Count < League.MinGoalieOnRoster)
                {
                    IsValid = false;
                    Error.GoalieUnderLimit();
                }
                // Forward and defense minimums count every contracted skater of the team, on the
                // roster or not.
                if (skaters.Where(x => x.Position != Position.D).Count() + callUp.Where(x => x.Position != Position.D).Count() - sendDown.Where(x => x.Position != Position.D).Count() < 12)
                {
                    IsValid = false;
                    Error.FowardUnderMin();
                }
                if (skaters.Where(x => x.Position == Position.D).Count() + callUp.Where(x => x.Position == Position.D).Count() - sendDown.Where(x => x.Position == Position.D).Count() < 6)
                {
                    IsValid = false;
                    Error.DefenseUnderMin();
                }
                if (target.CapSpend + callUp.Sum(x => x.SimulatedCapHit) - sendDown.Sum(x => x.SimulatedCapHit) > League.SalaryCap)
                {
                    IsValid = false;
                    Error.New("OverSalaryCap");
                }
                if (IsValid)
                {
                    foreach (Player player in callUp)
                    {
                        player.OnRoster = true;
                        Minor.Remove(player);
                        if (player.TeamID == League.USER_TEAM)
                            player.SetNumber();
                    }
                    
                    foreach (Player player in sendDown)
                    {
                        player.OnRoster = false;
                        player.OnLineUp = false;
                        Minor.Add(player);
                    }
                    SetLineUp(false);
                }
            }
        }

        /// <summary>
        /// Runs the same checks as Mouvement but edits the current lineup in place instead of
        /// rebuilding it. Send-downs go first and leave null holes in their slots. Each call-up
        /// then fills the first hole in line order, then a null in Scratch, or else joins the end
        /// of Scratch.
        /// </summary>
        public void MouvementNoUpdate(List<Player> callUp, List<Player> sendDown)
        {
            bool IsValid = true;

            int tid = -1;
            if (callUp.Count > 0)
                tid = callUp[0].TeamID;
            else if (sendDown.Count > 0)
                tid = sendDown[0].TeamID;
            if (tid != -1)
            {
                Team target = League.TeamList.First(x => x.ID == tid);
                List<Goalie> goalies = target.GoalieList.Where(x => x.Contract != null).ToList();
                List<Skater> skaters = target.SkaterList.Where(x => x.Contract != null).ToList();

                if (target.NumberOnRoster + callUp.Count - sendDown.Count > League.MaxOnRoster)
                {
                    IsValid = false;
                    Error.RosterOverLimit();
                }
                if (goalies.Where(x => x.OnRoster).ToList().Count + callUp.Where(x => x.Position == Position.G).ToList().Count - sendDown.Where(x => x.Position == Position.G).ToList().Count > League.MaxGoalieOnRoster)
                {
                    IsValid = false;
                    Error.GoalieOverLimit();
                }
                if (target.NumberOnRoster + callUp.Count - sendDown.Count < League.MinOnRoster)
                {
                    IsValid = false;
                    Error.RosterUnderLimit();
                }
                if (goalies.Where(x => x.OnRoster).ToList().Count + callUp.Where(x => x.Position == Position.G).ToList().Count - sendDown.Where(x => x.Position == Position.G).ToList().Count < League.MinGoalieOnRoster)
                {
                    IsValid = false;
                    Error.GoalieUnderLimit();
                }
                if (skaters.Where(x => x.Position != Position.D).Count() + callUp.Where(x => x.Position != Position.D).Count() - sendDown.Where(x => x.Position != Position.D).Count() < 12)
                {
                    IsValid = false;
                    Error.FowardUnderMin();
                }
                if (skaters.Where(x => x.Position == Position.D).Count() + callUp.Where(x => x.Position == Position.D).Count() - sendDown.Where(x => x.Position == Position.D).Count() < 6)
                {
                    IsValid = false;
                    Error.DefenseUnderMin();
                }
                if (target.CapSpend + callUp.Sum(x => x.SimulatedCapHit) - sendDown.Sum(x => x.SimulatedCapHit) > League.SalaryCap)
                {
                    IsValid = false;
                    Error.New("OverSalaryCap");
                }
                if (IsValid)
                {
                    // Processed before call-ups so their vacated slots are free for the players
                    // coming up.
                    foreach (Player player in sendDown)
                    {
                        player.OnRoster = false;
                        player.OnLineUp = false;
                        Minor.Add(player);
                        if(player.Position == Position.D)
                        {
                            if (FirstPair.Contains((Skater)player))
                            {
                                FirstPair[FirstPair.IndexOf((Skater)player)] = null;
                            }
                            else if (SecondPair.Contains((Skater)player))
                            {
                                SecondPair[SecondPair.IndexOf((Skater)player)] = null;
                            }
                            else if (ThirdPair.Contains((Skater)player))
                            {
                                ThirdPair[ThirdPair.IndexOf((Skater)player)] = null;
                            }
                            else if (Scratch.Contains((Skater)player))
                            {
                                Scratch.Remove((Skater)player);
                            }
                        }
                        else if(player.Position != Position.G)
                        {
                            if (FirstLine.Contains((Skater)player))
                            {
                                FirstLine[FirstLine.IndexOf((Skater)player)] = null;
                            }
                            else if (SecondLine.Contains((Skater)player))
                            {
                                SecondLine[SecondLine.IndexOf((Skater)player)] = null;
                            }
                            else if (ThirdLine.Contains((Skater)player))
                            {
                                ThirdLine[ThirdLine.IndexOf((Skater)player)] = null;
                            }
                            else if (ForthLine.Contains((Skater)player))
                            {
                                ForthLine[ForthLine.IndexOf((Skater)player)] = null;
                            }
                            else if (Scratch.Contains((Skater)player))
                            {
                                Scratch.Remove((Skater)player);
                            }
                        } 
                        else //Gardien
                        {
                            if(GoalieChart[0] != null && GoalieChart[0].ID == player.ID)
                            {
                                GoalieChart[0] = null;
                            }
                            else if (GoalieChart[1] != null && GoalieChart[1].ID == player.ID)
                            {
                                GoalieChart[1] = null;
                            }
                        }
                    }

                    foreach (Player player in callUp)
                    {
                        player.OnRoster = true;
                        Minor.Remove(player);
                        if (player.Position == Position.D)
                        {
                            if (FirstPair.Contains(null))
                            {
                                int remp = FirstPair.IndexOf(null);
                                FirstPair[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 1, 0, remp };
                            }
                            else if (SecondPair.Contains(null))
                            {
                                int remp = SecondPair.IndexOf(null);
                                SecondPair[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 1, 1, remp };
                            }
                            else if (ThirdPair.Contains(null))
                            {
                                int remp = ThirdPair.IndexOf(null);
                                ThirdPair[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 1, 2, remp };
                            }
                            else if (Scratch.Contains(null))
                            {
                                int remp = Scratch.IndexOf(null);
                                Scratch[remp] = (Skater)player;
                                player.OnLineUp = false;
                                ((Skater)player).LineUpPosition = new int[3] { 2, 0, 0 };
                            }
                            else
                            {
                                Scratch.Add((Skater)player);
                                player.OnLineUp = false;
                                ((Skater)player).LineUpPosition = new int[3] { 2, 0, 0 };
                            }
                        }
                        else if (player.Position != Position.G)
                        {
                            if (FirstLine.Contains(null))
                            {
                                int remp = FirstLine.IndexOf(null);
                                FirstLine[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 0, 0, remp };
                            }
                            else if (SecondLine.Contains(null))
                            {
                                int remp = SecondLine.IndexOf(null);
                                SecondLine[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 0, 1, remp };
                            }
                            else if (ThirdLine.Contains(null))
                            {
                                int remp = ThirdLine.IndexOf(null);
                                ThirdLine[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 0, 2, remp };
                            }
                            else if (ForthLine.Contains(null))
                            {
                                int remp = ForthLine.IndexOf(null);
                                ForthLine[remp] = (Skater)player;
                                player.OnLineUp = true;
                                ((Skater)player).LineUpPosition = new int[3] { 0, 3, remp };
                            }
                            else if (Scratch.Contains(null))
                            {
                                int remp = Scratch.IndexOf(null);
                                Scratch[remp] = (Skater)player;
                                player.OnLineUp = false;
                                ((Skater)player).LineUpPosition = new int[3] { 2, 0, 0 };
                            }
                            else
                            {
                                Scratch.Add((Skater)player);
                                player.OnLineUp = false;
                                ((Skater)player).LineUpPosition = new int[3] { 2, 0, 0 };
                            }
                        }
                        else //Gardien
                        {
                            // A goalie call-up fills slot 1 before slot 0. With both slots filled
                            // it is rostered but not charted.
                            if(GoalieChart[1] == null)
                            {
                                GoalieChart[1] = (Goalie)player;
                                player.OnLineUp = true;
                            }
                            else if (GoalieChart[0] == null)
                            {
                                GoalieChart[0] = (Goalie)player;
                                player.OnLineUp = true;
                            }
                        }
                        if (player.TeamID == League.USER_TEAM)
                            player.SetNumber();
                    }
                    // Line values are recomputed and the pools refreshed, since roster flags
                    // changed above.
                    SetLineOverall();
                    SkaterList = League.SkaterList.Where(x => x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired && !x.Contract.Temporary && x.Contract.Lenght > 0 && x.CanBeOnALineUp && !x.OnInjuryReserve).ToList();
                    GoalieList = League.GoalieList.Where(x => x.TeamID == TeamID && x.OnRoster && x.Contract != null && !x.Contract.Temporary).ToList();
                }
            }
        }
        #endregion

        #region Salary Moves
        /// <summary>
        /// Runs only when cap space is negative. Dressed skaters whose half salary exceeds the
        /// overage and whose POverall is at most 85 are sent down, lowest Overall first, until
        /// enough salary is counted as cleared. Scratched defensemen and forwards are then called
        /// up within the remaining cap, cheapest in Overall first, and a second Mouvement applies
        /// them.
        /// </summary>
        public void SalaryCompliant()
        {
            Team team = (from Team target in League.TeamList
                         where target.ID == TeamID
                         select target).First();
            int capSpace = team.CapSpace;
            if (capSpace < 0)
            {
                int salaryCleared = 0;
                List<Player> sendDown = new List<Player>();
                List<Player> callUp = new List<Player>();
                List<Skater> SalaryGlut = team.SkaterList.Where(x => x.OnLineUp && x.Contract != null && x.Contract.Salary * 0.5f > Math.Abs(capSpace) && x.POverall <= 85).OrderBy(x => x.Overall).ToList();
                int fowards = 0;
                int defenses = 0;
                foreach (Skater player in SalaryGlut)
                {
                    sendDown.Add(player);
                    if (player.Position != Position.D)
                        fowards++;
                    else
                        defenses++;
                    // A salary of 1,075,000 or more counts only its excess over the larger of half
                    // the salary and 325,000. For example, 2,000,000 clears 1,000,000, while
                    // 1,000,000 clears in full.
                    if (player.Contract.Salary >= 1075000)
                        salaryCleared -= Math.Max(Convert.ToInt32(player.Contract.Salary * 0.5f), 325000);
                    salaryCleared += player.Contract.Salary;
                    if (salaryCleared >= Math.Abs(capSpace))
                        break;
                }
                Mouvement(callUp, sendDown);
                sendDown.Clear();
                // Read after the first Mouvement, which rebuilt the lineup and Scratch through
                // SetLineUp(false).
                int capSpaceLeft = team.CapSpace;
                int scratchFowards = Scratch.Count(x => x.Position != Position.D);
                int scratchDefense = Scratch.Count(x => x.Position == Position.D);
                int Defenses = scratchDefense - defenses;
                // Runs 1 − Defenses times when that is positive. For example, one scratched
                // defenseman and one sent down give Defenses = 0, so one is called up.
                for (int count = Defenses; count < 1; count++)
                {
                    List<Skater> potenCallUp = (from x in team.SkaterList
                                                where x.Position == Position.D && x.OnRoster && !x.OnLineUp && x.Contract != null && x.Contract.Salary > 0 && x.Contract.Salary <= capSpaceLeft
                                                orderby x.Overall
                                                select x).ToList();
                    // Skips anyone already chosen so the same skater is never added twice.
                    potenCallUp.RemoveAll((Skater y) => callUp.Count((Player x) => x.ID == y.ID) > 0);
                    if (potenCallUp.Count <= 0)
                        break;
                    callUp.Add(potenCallUp.First());
                    capSpaceLeft -= potenCallUp.First().Contract.Salary;
                }
                int Fowards = scratchFowards - fowards;
                // The same selection for forwards, aiming at two spare forwards instead of one
                // defenseman.
                for (int count = Fowards; count < 2; count++)
                {
                    List<Skater> potenCallUp = (from x in team.SkaterList
                                                where x.Position != Position.D && x.OnRoster && !x.OnLineUp && x.Contract != null && x.Contract.Salary > 0 && x.Contract.Salary <= capSpaceLeft
                                                orderby x.Overall
                                                select x).ToList();
                    potenCallUp.RemoveAll((Skater y) => callUp.Count((Player x) => x.ID == y.ID) > 0);
                    if (potenCallUp.Count <= 0)
                        break;
                    callUp.Add(potenCallUp.First());
                    capSpaceLeft -= potenCallUp.First().Contract.Salary;
                }
                if (callUp.Count > 0)
                    Mouvement(callUp, sendDown);
            }
        }
        #endregion

        /// <summary>
        /// Walks the team's lists but clears roster and lineup flags only for players whose own
        /// TeamID equals 101, not this lineup's TeamID.
        /// </summary>
        public void ClearOnLineup()
        {
            foreach(Skater player in League.TeamList.First(x=>x.ID == TeamID).SkaterList.Where(x => x.TeamID == 101 && x.OnLineUp).ToList())
            {
                player.OnLineUp = false;
                player.OnRoster = false;
            }
            foreach (Goalie player in League.TeamList.First(x => x.ID == TeamID).GoalieList.Where(x => x.TeamID == 101 && x.OnLineUp).ToList())
            {
                player.OnLineUp = false;
                player.OnRoster = false;
            }
        }

        /// <summary>
        /// Builds a suggested roster without changing any flags. It takes the best 14 forwards, 7
        /// defensemen and 2 goalies by POverall and then Value, from players with unexpired
        /// contracts. Injuries and current roster flags are ignored, so the result holds at most 23
        /// players.
        /// </summary>
        public List<Player> GetOnRoster()
        {
            List<Player> l = new List<Player>();
            List<Skater> target = (from x in League.SkaterList
                                   where x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired
                                   select x).ToList();
            List<Skater> src = (from x in target
                                where x.Position != Position.D
                                orderby x.POverall descending, x.Value descending
                                select x).ToList();
            List<Skater> def = (from x in target
                                where x.Position == Position.D
                                orderby x.POverall descending, x.Value descending
                                select x).ToList();
            List<Goalie> goa = (from x in League.GoalieList
                                where x.TeamID == TeamID && x.Contract != null && !x.Contract.IsExpired
                                orderby x.POverall descending, x.Value descending
                                select x).ToList();
            l.AddRange(src.Take(14));
            l.AddRange(def.Take(7));
            l.AddRange(goa.Take(2));
            return (l);
        }

        /// <summary>
        /// True only when both goalie slots are filled and every line and pair has exactly 3 or 2
        /// non-null players. The line and pair lists must exist.
        /// </summary>
        public bool IsValid()
        {
            bool goalies = GoalieChart[0] != null && GoalieChart[1] != null;
            bool fowards;
            if(FirstLine.Where(x=>x != null).Count() == 3 && SecondLine.Where(x => x != null).Count() == 3 && ThirdLine.Where(x => x != null).Count() == 3 && ForthLine.Where(x => x != null).Count() == 3)
                fowards = true;
            else
                fowards = false;
            bool defenses;
            if(FirstPair.Where(x => x != null).Count() == 2 && SecondPair.Where(x => x != null).Count() == 2 && ThirdPair.Where(x => x != null).Count() == 2)
                defenses = true;
            else
                defenses = false;
            return goalies && fowards && defenses;
        }

        /// <summary>
        /// Checks through FowardLineUp and DefenseLineUp, so it reflects the line lists last
        /// grouped by SetChart or SetLineUp. Empty groups pass.
        /// </summary>
        public bool ChartIsValid()
        {
            foreach(List<Skater> line in FowardLineUp)
            {
                foreach(Skater player in line)
                {
                    if (player == null)
                        return false;
                }
            }
            foreach (List<Skater> line in DefenseLineUp)
            {
                foreach (Skater player in line)
                {
                    if (player == null)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes a record of fields joined by sep: the fixed lead "10", TeamID, 12 forward IDs
        /// line by line in left-wing, center, right-wing order, the 6 defense IDs, the 2 goalie IDs
        /// and the scratch IDs. Inner values are joined by sep2. Every line, pair and goalie slot
        /// must be filled, since each ID is read directly.
        /// </summary>
        public string Stringify(string sep = ";", string sep2 = ",")
        {
            string ret = "10";

            string forwardsStr = FirstLine[0].ID + sep2 + FirstLine[1].ID + sep2 + FirstLine[2].ID + sep2 +
                SecondLine[0].ID + sep2 + SecondLine[1].ID + sep2 + SecondLine[2].ID + sep2 +
                ThirdLine[0].ID + sep2 + ThirdLine[1].ID + sep2 + ThirdLine[2].ID + sep2 +
                ForthLine[0].ID + sep2 + ForthLine[1].ID + sep2 + ForthLine[2].ID;
            string defensesStr = FirstPair[0].ID + sep2 + FirstPair[1].ID + sep2 +
                SecondPair[0].ID + sep2 + SecondPair[1].ID + sep2 +
                ThirdPair[0].ID + sep2 + ThirdPair[1].ID;
            string goaliesStr = GoalieChart[0].ID + sep2 + GoalieChart[1].ID;

            string scratchStr = "";
            foreach (Skater scratch in Scratch)
                scratchStr += scratch.ID + sep2;
            // Drops the last character, which is the trailing sep2 when sep2 is one character,
            // like the default ",".
            if (scratchStr.Length > 0)
                scratchStr = scratchStr.Substring(0, scratchStr.Length - 1);


            var opers = new List<object> { TeamID, forwardsStr, defensesStr, goaliesStr, scratchStr };
            foreach (var item in opers)
            {
                ret += (sep + item.ToString());
            }
            return (ret);
        }
    }
}
