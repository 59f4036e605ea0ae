/*
 * Saves and restores the whole game state. The constructor copies the static League state into a
 * serializable snapshot, Save writes that snapshot with BinaryFormatter to a .hlm file under the
 * Save folder, and Load reads one back through SaveBinder. Load then pushes each part into League
 * through a fixed series of static *Load steps. Games are kept as Simplify strings, and only games
 * involving the user team also keep events, starters and skaters, in parallel lists that GameLoad
 * reads back by a running index. Separate static helpers handle the config file and the custom
 * team, player and pick text files, each rereading and rewriting a whole file keyed by one ';'
 * field.
 */
using Hockey_Legacy_2.Trophies;
using HLMCore.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Instances come either from the constructor, which reads League, or from deserialization in
    /// Load. Serializable lets BinaryFormatter write the backing field of every instance property.
    /// </summary>
    [Serializable]
    public class SaveUtil
    {
        public int DayID { get; private set; }
        public int SalaryCap { get; private set; }
        public int Year { get; private set; }
        public int ScoutMonth { get; private set; }
        public bool PlayoffOver { get; private set; }
        public int MaxScoutCap { get; private set; }
        public int LastYearSalaryCap { get; private set; }
        public bool LotteryDone { get; private set; }
        public bool DraftDone { get; private set; }
        public List<string[]> ContractAnswer { get; private set; }
        /// <summary>
        /// An array of series lists in which both the array entries and the series may be null; the
        /// constructor and MiscLoad skip nulls at both levels.
        /// </summary>
        public List<Serie>[] PlayoffState { get; private set; }
        public List<Rookie> RookieList { get; private set; }
        public List<Rookie> GeneratedRookieList { get; private set; }
        public List<Player> RetiredList { get; private set; }
        public List<Skater> SkaterList { get; private set; }
        public List<Goalie> GoalieList { get; private set; }
        public List<Team> TeamList { get; private set; }
        public List<Pick> PickList { get; private set; }
        /// <summary>
        /// Holds one Game.Simplify string per regular-season game, in League.GameList order.
        /// GameLoad rebuilds each Game from its string.
        /// </summary>
        public List<string> GameList { get; private set; }
        /// <summary>
        /// Holds the events of user-team games only, in the order those games appear in GameList.
        /// Index k belongs to the k-th user-team game, and GameStarter and GameSkater use the same
        /// indexing.
        /// </summary>
        public List<List<string[]>> GameEvent { get; set; }
        /// <summary>
        /// Holds one inner list per playoff series, aligned by index with SerieList, containing the
        /// Simplify strings of every game in that series.
        /// </summary>
        public List<List<string>> PlayoffGameList { get; private set; }
        /// <summary>
        /// Holds, per series, the events of that series' user-team games. PlayoffGameStarter and
        /// PlayoffGameSkater use the same series and game positions.
        /// </summary>
        public List<List<List<string[]>>> PlayoffGameEvent { get; private set; }
        /// <summary>
        /// Holds one two-element array per user-team game, with the home starter at [0] and the
        /// away starter at [1]. GameSkater stores its skater lists in the same home/away order.
        /// </summary>
        public List<Goalie[]> GameStarter { get; set; }
        public List<List<int>[]> GameSkater { get; set; }
        public List<List<Goalie[]>> PlayoffGameStarter { get; set; }
        public List<List<List<int>[]>> PlayoffGameSkater { get; set; }
        public List<Serie> SerieList { get; private set; }
        public List<Alert> NotificationList { get; private set; }
        public List<Trophy> TrophiesList { get; private set; }
        public List<string[]> NewsList { get; private set; }
        public List<TradeOffer> TradeOffer { get; private set; }
        public List<Team> FinalFour { get; private set; }
        public List<Player> WatchList { get; private set; }
        public List<Retired> LongRetiredList { get; private set; }
        public Config GameConfig { get; private set; }
        public List<DraftItem> DraftItemList { get; private set; }
        public List<Scout> ScoutList { get; private set; }
        public int UserTeam { get; private set; }
        public bool GameOver { get; private set; }

        /// <summary>
        /// May be null in a stored snapshot; MiscLoad replaces null with an empty list.
        /// </summary>
        public List<string[]> PreviousStatusInfo { get; set; }
        public int PlayoffRound { get; private set; }

        /// <summary>
        /// Hold the last streams used by Load and Save so that Close can shut them. They are
        /// static, so BinaryFormatter does not write them into the snapshot.
        /// </summary>
        private static FileStream LoadStream { get; set; }
        private static FileStream SaveStream { get; set; }

        /// <summary>
        /// Reads the static League state at the moment of the call. Save() is called on every team,
        /// final-four team and non-null playoff series before they are stored, and the load steps
        /// call Load() on the same objects after deserialization.
        /// </summary>
        public SaveUtil()
        {
            //League Stats
            DayID = League.DayID;
            SalaryCap = League.SalaryCap;
            LastYearSalaryCap = League.LastYearSalaryCap;
            Year = League.Year;
            PlayoffOver = League.PlayoffOver;
            ScoutMonth = League.ScoutMonth;

            //Lists
            RookieList = League.RookieList;
            GeneratedRookieList = League.GeneratedRookieList;
            RetiredList = League.Retired;
            SkaterList = League.SkaterList;
            WatchList = League.WatchList;
            GoalieList = League.GoalieList;

            // TeamLoad reverses this by calling Load on each team read back from the file.
            foreach (var t in League.TeamList)
            {
                t.Save();
            }
            TeamList = League.TeamList;

            PickList = League.PickList;
            LotteryDone = League.LotteryDone;
            TradeOffer = League.ThisMonthTradeOffer;
            DraftDone = League.DraftDone;
            NotificationList = League.Notifications;

            UserTeam = League.USER_TEAM;

            //empty list
            GameList = new List<string>();
            GameEvent = new List<List<string[]>>();

            GameStarter = new List<Goalie[]>();
            GameSkater = new List<List<int>[]>();

            PlayoffGameSkater = new List<List<List<int>[]>>();
            PlayoffGameStarter = new List<List<Goalie[]>>();
            GameOver = League.GameOver;
            PlayoffRound = League.PlayoffRound;
            PreviousStatusInfo = League.PreviousStatusInfo;
            LongRetiredList = League.RetiredList;



            //Game
            DraftItemList = League.DraftItemList;
            ScoutList = League.ScoutList;
            MaxScoutCap = League.MAX_SCOUT_CAP;

            // With user team 3, for example, a game 3 vs 7 adds a string to GameList plus one
            // entry each to GameEvent, GameStarter and GameSkater. A game 5 vs 7 adds only the
            // string. GameLoad depends on this pairing when it advances its counter.
            foreach (var t in League.GameList)
            {
                GameList.Add(t.Simplify());
                if (t.Home.ID == League.USER_TEAM || t.Away.ID == League.USER_TEAM)
                {
                    GameEvent.Add(t.Events);

                    GameStarter.Add(new[] { t.StarterHome, t.StarterAway });
                    GameSkater.Add(new[] { t.SkaterHome, t.SkaterAway });
                }
            }

            SerieList = League.PlayoffList;
            PlayoffGameList = new List<List<string>>();
            PlayoffGameEvent = new List<List<List<string[]>>>();

            // Without a playoff list, the four playoff lists stay empty and SerieList stays null,
            // which makes GameLoad return before it restores any series.
            if (League.PlayoffList != null)
            {
                foreach (var serie in League.PlayoffList)
                {
                    var tempList = new List<string>();
                    var tempEvent = new List<List<string[]>>();

                    var tempStarter = new List<Goalie[]>();
                    var tempSkater = new List<List<int>[]>();

                    foreach (var game in serie.Games)
                    {
                        tempList.Add(game.Simplify());

                        // A non-user game keeps only its string, so each series' event, starter
                        // and skater lists contain user games alone, in game order.
                        if (game.Home.ID != League.USER_TEAM && game.Away.ID != League.USER_TEAM) continue;

                        tempEvent.Add(game.Events);
                        tempStarter.Add(new[] { game.StarterHome, game.StarterAway });
                        tempSkater.Add(new[] { game.SkaterHome, game.SkaterAway });
                    }

                    PlayoffGameList.Add(tempList);
                    PlayoffGameEvent.Add(tempEvent);

                    PlayoffGameStarter.Add(tempStarter);
                    PlayoffGameSkater.Add(tempSkater);
                }
            }


            
            TrophiesList = TrophyManagement.TrophyList;
            NewsList = News.GetNews();
            foreach (var t in League.FinalFour)
            {
                t.Save();
            }
            FinalFour = League.FinalFour;

            ContractAnswer = League.ContractAnswer;

            // Skips null arrays and null series. League.PlayoffsState itself must be non-null
            // here, and also in MiscLoad, because Where is called on it directly.
            foreach (var t in League.PlayoffsState.Where(x => x != null))
            {
                foreach (var t1 in t.Where(x => x != null))
                {
                    t1.Save();
                }
            }
            PlayoffState = League.PlayoffsState;

            GameConfig = League.GameConfig;
        }

        /// <summary>
        /// Writes config to path + "/config.chlm", replacing any existing file. Any exception is
        /// swallowed and nothing is reported.
        /// </summary>
        public static void SaveConfig(Config config, string path)
        {
            try
            {
                using (Stream stream = File.Open(path + "/config.chlm", FileMode.Create))
                {
                    var binaryFormatter = new BinaryFormatter();

                    binaryFormatter.Serialize(stream, config);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads config.chlm from path through SaveBinder. On any failure, such as a missing file,
        /// a type the binder rejects, or an object that is not a Config, it returns a Config built
        /// from fixed default arguments.
        /// </summary>
        public static Config LoadConfig(string path)
        {
            Config config;

            try
            {
                using (Stream stream = File.Open(path + "/config.chlm", FileMode.Open))
                {
                    var binaryFormatter = new BinaryFormatter { Binder = new SaveBinder() };

                    config = (Config)binaryFormatter.Deserialize(stream);
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception)
            {
                config = new Config(1.1f, true, 0, true, true, false, false, false, true, 2, true, true, true, false, false, true, true, true, 1000, false, false, true, false, 1, false);
            }
            return config;

        }

        

        /// <summary>
        /// Writes this snapshot to &lt;FileLoad.Path()&gt;/Save/&lt;filename&gt;.hlm and keeps one
        /// backup generation. The existing .hlm becomes .hlmbk, and any older .hlmbk is deleted
        /// first because File.Move fails when the target already exists.
        /// </summary>
        public void Save(string filename)
        {
            try
            {
                Directory.CreateDirectory(Path.Combine(League.FileLoad.Path() + "/Save/"));

                if (File.Exists(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm")))
                {
                    if (File.Exists(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlmbk")))
                    {
                        File.Delete(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlmbk"));
                    }

                    File.Move(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm"), Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlmbk"));
                }

                // FileMode.Create creates the file or truncates an existing one. The stream is
                // kept in SaveStream for Close.
                using (var stream = File.Open(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm"), FileMode.Create))
                {
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(stream, this);
                    SaveStream = stream;
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Puts the backup back in place of a partly written .hlm. If this restore fails,
                // the report uses the prefix "INSIDE SAVING" with the original exception's
                // message. The "SAVING" report below follows in every failure case, and with no
                // OnSaveError handler attached nothing is reported.
                try
                {
                    if (File.Exists(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlmbk")))
                    {
                        if (File.Exists(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm")))
                        {
                            File.Delete(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm"));
                        }

                        File.Move(Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlmbk"), Path.Combine(League.FileLoad.Path() + "/Save/" + filename + ".hlm"));
                    }
                }
                catch (Exception)
                {
                    League.OnSaveError?.Invoke("INSIDE SAVING: " + ex.Message);
                }

                League.OnSaveError?.Invoke("SAVING: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads a save file by full path. It returns an empty string on success, or "&lt;stage&gt;
        /// &lt;message&gt;" on failure, where the stage is the last errorPosition reached; a
        /// rejected type, for example, gives "deserialise Not a save type: X".
        /// </summary>
        public static string Load(string filename)
        {
            var errorPosition = "close";
            try
            {
                Close(filename);
                errorPosition = "open";
                SaveUtil saveUtil;

                using (var stream = File.Open(filename, FileMode.Open))
                {
                    // The binder limits which types the file may name; a rejected type throws
                    // during Deserialize.
                    var binaryFormatter = new BinaryFormatter { Binder = new SaveBinder() };

                    errorPosition = "position";
                    stream.Position = 0;
                    stream.Seek(0, SeekOrigin.Begin);
                    errorPosition = "deserialise";
                    saveUtil = (SaveUtil)binaryFormatter.Deserialize(stream);
                    LoadStream = stream;
                    errorPosition = "close 2";
                    stream.Close();
                    stream.Dispose();
                }
                errorPosition = "loadingData";

                RookieFactory.NameFileInit();

                CapLoad(saveUtil);

                // The steps run in a set order. DayLoad must come before TeamLoad, which reads
                // League.Today.Offseason, and TeamLoad must come before GameLoad, which compares
                // games against the League.USER_TEAM that TeamLoad sets.
                DayLoad(saveUtil);

                RookieLoad(saveUtil);

                RetiredLoad(saveUtil);

                SkaterLoad(saveUtil);

                ScoutLoad(saveUtil);

                PickLoad(saveUtil);

                TeamLoad(saveUtil);

                GameLoad(saveUtil);

                DraftLoad(saveUtil);

                TrophyLoad(saveUtil);

                NotificationLoad(saveUtil);

                ConfigLoad(saveUtil);

                MiscLoad(saveUtil);

                errorPosition = "copyingsaves";

                // Strips the autosave marker, so the loaded game takes the base name. For example,
                // "Save/League1-AutoSave.hlm" becomes "Save/League1.hlm" and SAVE_NAME becomes
                // "League1".
                if (filename.Contains("- AutoSave"))
                    filename = filename.Replace("- AutoSave", "");
                if (filename.Contains("-AutoSave"))
                    filename = filename.Replace("-AutoSave", "");
                // Loading a backup promotes it: any .hlm of the same name is deleted and the
                // .hlmbk is renamed to .hlm, so the backup file is gone afterwards.
                if (filename.Contains(".hlmbk"))
                {
                    var newFileName = filename.Replace(".hlmbk", ".hlm");

                    var moveToFileName = filename;

                    if (File.Exists(newFileName))
                        File.Delete(newFileName);

                    File.Move(moveToFileName, newFileName);
                    filename = newFileName;
                }

                // Only '/' is treated as a path separator; the last segment with ".hlm" removed
                // becomes League.SAVE_NAME.
                League.SAVE_NAME = filename.Split('/').Last().Replace(".hlm", "");

                // Runs after all state is in place. Any exception it throws is reported with the
                // stage "copyingsaves".
                League.Validate();
            }
            catch (Exception ex)
            {
                return errorPosition + " " + ex.Message;
            }

            return "";
        }
        static void CapLoad(SaveUtil s)
        {
            League.SalaryCap = s.SalaryCap;
            // SalaryCapMin is derived rather than stored, as (int)(cap × 0.7386f) with truncation;
            // a cap of 1,000,000 gives 738,600.
            League.SalaryCapMin = (int)(s.SalaryCap * 0.7386f);
            League.LastYearSalaryCap = s.LastYearSalaryCap;
        }
        
        /// <summary>
        /// Rebuilds the calendar from DayID and Year. Days with an ID below DayID are marked
        /// simmed, and DayID must be a valid index into DayList for Today to be set.
        /// </summary>
        static void DayLoad(SaveUtil s)
        {
            League.DayID = s.DayID;

            League.Year = s.Year;

            League.DayList = new List<Day>();

            // Creates 365 days (IDs 0–364), or 366 when League.Year + 1 is a leap year. Year 2023,
            // for example, checks 2024 and gets IDs 0–365.
            var days = 364;

            if (DateTime.IsLeapYear(League.Year + 1))
                days++;

            for (var i = 0; i <= days; i++)
            {
                League.DayList.Add(new Day(i));
            }

            foreach (var day in League.DayList.Where(x => x.ID < League.DayID))
            {
                day.Simmed = true;
            }

            League.Today = League.DayList[League.DayID];
        }
        static void RookieLoad(SaveUtil s)
        {
            League.ScoutMonth = s.ScoutMonth;
            League.RookieList = s.RookieList;
            League.GeneratedRookieList = s.GeneratedRookieList;
        }
        static void RetiredLoad(SaveUtil s)
        {
            League.Retired = s.RetiredList;
            // A snapshot without LongRetiredList gets an empty list, so League.RetiredList is not
            // null after this step.
            if (s.LongRetiredList == null)
            {
                s.LongRetiredList = new List<Retired>();
            }
            League.RetiredList = s.LongRetiredList;
        }

        static void DraftLoad(SaveUtil s)
        {
            League.DraftItemList = s.DraftItemList;
        }

        static void ScoutLoad(SaveUtil s)
        {
            League.ScoutList = s.ScoutList;
            League.MAX_SCOUT_CAP = s.MaxScoutCap;
            // A stored scout cap of 0 is replaced by 2,000,000.
            if (League.MAX_SCOUT_CAP == 0) League.MAX_SCOUT_CAP = 2000000;
        }
        static void SkaterLoad(SaveUtil s)
        {
            League.SkaterList = s.SkaterList;

            League.GoalieList = s.GoalieList;
            League.WatchList = s.WatchList;

            // A missing watch list becomes empty, so later code always finds a list.
            if (League.WatchList == null)
            {
                League.WatchList = new List<Player>();
            }
        }
        /// <summary>
        /// Calls Team.Load on each team before the list reaches League, matching the Team.Save
        /// calls in the constructor.
        /// </summary>
        static void TeamLoad(SaveUtil s)
        {
            foreach (var t in s.TeamList)
            {
                t.Load();
            }
            League.TeamList = s.TeamList;

            // In the offseason, a team whose goalie chart lacks either of its first two entries
            // gets SetLineUp(true).
            if (League.Today.Offseason)
            {
                foreach (var t in s.TeamList)
                {
                    if (t.LineUp.GoalieChart[0] == null || t.LineUp.GoalieChart[1] == null)
                    {
                        t.LineUp.SetLineUp(true);
                    }
                }
            }

            foreach (var t in s.FinalFour)
            {
                t.Load();
            }
            League.FinalFour = s.FinalFour;

            // USER_TEAM is set here, and GameLoad, the next step, relies on it.
            League.USER_TEAM = s.UserTeam;
        }
        static void PickLoad(SaveUtil s)
        {
            League.PickList = s.PickList;
        }
        static void NotificationLoad(SaveUtil s)
        {
            League.Notifications = s.NotificationList;
        }

        /// <summary>
        /// Rebuilds League.GameList from the Simplify strings. count steps through GameEvent,
        /// GameStarter and GameSkater once per user-team game, in the same order the constructor
        /// filled them.
        /// </summary>
        static void GameLoad(SaveUtil s)
        {
            var templist = new List<Game>();
            var count = 0;
            foreach (var g in s.GameList)
            {
                // Strings with three or fewer ';'-separated fields, such as "a;b;c", are skipped
                // and produce no Game.
                if (g.Split(';').Length <= 3) continue;
                var simulateGame = new Game(g);

                if (simulateGame.Home.ID == League.USER_TEAM || simulateGame.Away.ID == League.USER_TEAM)
                {

                    simulateGame.Events = s.GameEvent[count];
                    simulateGame.StarterHome = s.GameStarter[count][0];
                    simulateGame.StarterAway = s.GameStarter[count][1];
                    simulateGame.SkaterHome = s.GameSkater[count][0];
                    simulateGame.SkaterAway = s.GameSkater[count][1];
                    count++;
                }

                templist.Add(simulateGame);
            }
            League.GameList = templist;
            League.LoadGame();

            var sortList = new List<Game>();
            var removeList = new List<Game>();

            // Handles repeated games with the same Date, Home.ID and Away.ID. The first occurrence
            // is kept and each later one is collected and passed to Remove. The Count scan makes
            // this quadratic in the number of games.
            foreach (var k in League.GameList)
            {
                if (sortList.Count(x => x.Date == k.Date && x.Home.ID == k.Home.ID && x.Away.ID == k.Away.ID) == 0)
                {
                    sortList.Add(k);
                }
                else
                {
                    removeList.Add(k);
                }
            }

            sortList.Clear();

            foreach (var k in removeList)
            {
                if (k == null) continue;
                League.GameList.Remove(k);
            }

            // Without saved series, the playoff list already in League is left unchanged.
            if (s.SerieList == null) return;
            // Series i is rebuilt from the i-th entry of each of the four playoff lists, which the
            // constructor filled in the same series order.
            for (var i = 0; i < s.SerieList.Count; i++)
            {
                s.SerieList[i].SetSeries(s.PlayoffGameList[i], s.PlayoffGameEvent[i], s.PlayoffGameStarter[i], s.PlayoffGameSkater[i]);
            }
            League.PlayoffList = s.SerieList;
        }
        /// <summary>
        /// Fill is called only after the stored trophy list is in place.
        /// </summary>
        static void TrophyLoad(SaveUtil s)
        {
            TrophyManagement.TrophyList = s.TrophiesList;
            TrophyManagement.Fill();
        }
        static void MiscLoad(SaveUtil s)
        {
            League.PlayoffOver = s.PlayoffOver;
            League.PlayoffRound = s.PlayoffRound;

            News.SetNews(s.NewsList);

            League.LotteryDone = s.LotteryDone;
            League.DraftDone = s.DraftDone;

            League.ContractAnswer = s.ContractAnswer;

            // Calls Load on each non-null series, matching the Save calls in the constructor.
            // PlayoffState must itself be non-null.
            foreach (var t in s.PlayoffState.Where(x => x != null))
            {
                foreach (var t1 in t.Where(x => x != null))
                {
                    t1.Load();
                }
            }
            League.PlayoffsState = s.PlayoffState;
            League.ThisMonthTradeOffer = s.TradeOffer;
            League.GameOver = s.GameOver;
            if (s.PreviousStatusInfo == null)
            {
                s.PreviousStatusInfo = new List<string[]>();
            }
            League.PreviousStatusInfo = s.PreviousStatusInfo;

        }
        static void ConfigLoad(SaveUtil s)
        {
            League.GameConfig = s.GameConfig;
        }
        /// <summary>
        /// Shuts the streams kept by the last Load and Save. Any exception, including one from a
        /// stream that is still null, ends the method quietly and skips the statements after it.
        /// </summary>
        public static void Close(string filename)
        {
            try
            {
                LoadStream.Close();
                LoadStream.Dispose();
                LoadStream.Flush();
                SaveStream.Close();
                SaveStream.Dispose();
                SaveStream.Flush();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Upserts one line in the custom pick file, keyed by its sixth ';' field (index 5);
        /// content "a;b;c;d;e;12", for example, has key "12". The whole file is read, empty lines
        /// are dropped, and the first line with the same key is replaced or else the content is
        /// appended. Every remaining line needs at least six fields, or Split(...)[5] throws.
        /// </summary>
        public static void WriteCustomPick(string content)
        {
            var id = content.Split(';')[5];

            var list = new List<string>();
            using (var sr = new StreamReader(League.FileLoad.LoadCustomPick()))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }

            // Dropping empty lines also removes the single empty line that the clearing helpers
            // write.
            list.RemoveAll(x => x == string.Empty);

            var index = -1;
            foreach (var s in list)
            {
                if (s.Split(';')[5] != id) continue;
                index = list.IndexOf(s);
                break;
            }

            if (index >= 0)
            {
                list[index] = content;
            }
            else
            {
                list.Add(content);
            }

            // The file is rewritten in full, with false meaning overwrite rather than append.
            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPick(), false))
            {
                foreach (var i in list)
                {
                    sw.WriteLine(i);
                }
            }
        }

        /// <summary>
        /// Empties the custom teams file by overwriting it with one empty line, which
        /// WriteCustomTeam discards on its next read.
        /// </summary>
        public static void DeleteCustomTeams()
        {
            using (var sw = new StreamWriter(League.FileLoad.LoadCustomTeams(), false))
            {
                sw.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// Works the same way as WriteCustomPick, but is keyed by the first field (index 0); every
        /// nonempty line needs at least one ';'-separated field.
        /// </summary>
        public static void WriteCustomTeam(string content)
        {
            var id = content.Split(';')[0];

            var list = new List<string>();
            using (var sr = new StreamReader(League.FileLoad.LoadCustomTeams()))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }

            list.RemoveAll(x => x == string.Empty);

            var index = -1;
            foreach (var s in list)
            {
                if (s.Split(';')[0] != id) continue;
                index = list.IndexOf(s);
                break;
            }

            if (index >= 0)
            {
                list[index] = content;
            }
            else
            {
                list.Add(content);
            }

            using (var sw = new StreamWriter(League.FileLoad.LoadCustomTeams(), false))
            {
                foreach (var i in list)
                {
                    sw.WriteLine(i);
                }
            }
        }

        /// <summary>
        /// Works the same way as WriteCustomPick, but is keyed by the second field (index 1), so
        /// every nonempty line needs at least two fields.
        /// </summary>
        public static void WriteCustomPlayer(string content)
        {
            var id = content.Split(';')[1];

            var list = new List<string>();
            using (var sr = new StreamReader(League.FileLoad.LoadCustomPlayer()))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }

            list.RemoveAll(x => x == string.Empty);

            var index = -1;
            foreach (var s in list)
            {
                if (s.Split(';')[1] != id) continue;
                index = list.IndexOf(s);
                break;
            }

            if (index >= 0)
            {
                list[index] = content;
            }
            else
            {
                list.Add(content);
            }

            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPlayer(), false))
            {
                foreach (var i in list)
                {
                    sw.WriteLine(i);
                }
            }
        }

        /// <summary>
        /// Removes the first line whose second field equals id as text. Lines with fewer than two
        /// fields, including empty ones, are skipped and kept, and the file is rewritten even when
        /// nothing matches.
        /// </summary>
        public static void DeleteCustomPlayer(int id)
        {
            var list = new List<string>();
            using (var sr = new StreamReader(League.FileLoad.LoadCustomPlayer()))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }

            var index = -1;
            foreach (var s in list)
            {
                var tempS = s.Split(';');
                if (tempS.Length < 2) continue;
                if (tempS[1] != id.ToString()) continue;
                index = list.IndexOf(s);
                break;
            }

            if (index >= 0)
            {
                list.RemoveAt(index);
            }

            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPlayer(), false))
            {
                foreach (var i in list)
                {
                    sw.WriteLine(i);
                }
            }
        }

        /// <summary>
        /// Matches on the fifth field (index 4) and skips lines with fewer than five fields;
        /// otherwise it behaves like DeleteCustomPlayer(int).
        /// </summary>
        public static void DeleteCustomPick(int id)
        {
            var list = new List<string>();
            using (var sr = new StreamReader(League.FileLoad.LoadCustomPick()))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }

            var index = -1;
            foreach (var s in list)
            {
                var tempS = s.Split(';');
                if (tempS.Length < 5) continue;
                if (tempS[4] != id.ToString()) continue;
                index = list.IndexOf(s);
                break;
            }

            if (index >= 0)
            {
                list.RemoveAt(index);
            }

            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPick(), false))
            {
                foreach (var i in list)
                {
                    sw.WriteLine(i);
                }
            }
        }

        /// <summary>
        /// Creates an empty file only when none exists. FileMode.Append creates a missing file
        /// without truncating, and the using block closes it at once.
        /// </summary>
        public static void CreateFile(string path)
        {
            if (File.Exists(path)) return;
            using (File.Open(path, FileMode.Append))
            {

            }
            return;
        }

        /// <summary>
        /// Clears both the custom player file and the custom pick file, leaving each with a single
        /// empty line.
        /// </summary>
        public static void DeleteCustomPlayer()
        {
            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPlayer(), false))
            {
                sw.WriteLine(string.Empty);
            }

            using (var sw = new StreamWriter(League.FileLoad.LoadCustomPick(), false))
            {
                sw.WriteLine(string.Empty);
            }
        }

    }

    // A save may come from anywhere: it is read back only into the game's own types and the plain values and collections that hold them.
    sealed class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Type.GetType with throwOnError set to true throws for a name it cannot resolve. A
        /// resolved type that fails Allowed throws a SerializationException, which Load reports
        /// with its stage and LoadConfig turns into the default config.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!Allowed(type))
                throw new SerializationException("Not a save type: " + typeName);
            return type;
        }

        /// <summary>
        /// Checks arrays by their element type and allows generic types only from
        /// System.Collections.Generic when every type argument also passes. Any other type passes
        /// only if it is in this assembly, is primitive, or is string.
        /// </summary>
        static bool Allowed(Type type)
        {
            if (type.IsArray)
                return Allowed(type.GetElementType());
            // List<string[]>, for example, passes because it is generic in that namespace and
            // string[] reduces to string. Nullable<int> fails, since its namespace is System.
            if (type.IsGenericType)
                return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(Allowed);
            // DateTime and decimal fail here because IsPrimitive is false for both and neither
            // belongs to this assembly.
            return type.Assembly == typeof(SaveUtil).Assembly || type.IsPrimitive || type == typeof(string);
        }
    }
}
