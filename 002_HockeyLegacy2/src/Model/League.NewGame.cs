/*
 * Builds and tears down the league's static game state: a full new career, a lighter load used for
 * the team assets, and the parsers for user-made data that both rely on. NewGame resets counters
 * and collections, builds the day calendar and loads base players and prospects. It then lays
 * custom and edited players, prospects and picks over them by ID, loads teams, picks and games,
 * and finishes each player's draft record, contracts, stats and scouts. Load and LoadTeamAssets
 * overlay in the same order but swallow failures and skip the career-only steps, and UnLoad
 * empties what they fill. Because every collection is a static member shared by these methods,
 * call order matters: edits apply only after the base lists exist, and picks change owner only
 * after both teams and picks are loaded.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using HLMCore.Model;
using System.Globalization;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        public const int MIN_FOWARD = 12, MIN_DEFENSE = 6, MIN_OVERALL_VALUE = 80, MAX_OVERALL_VALUE = 93, REGRESSION_AGE = 33, ELC_MAX = 925000, ELC_MIN = 700000, FOURTH_LINER_VALUE = 300, MAX_GOALIE = 8, MAX_SHOWN_VALUE = 6000;

        private static List<string> ListePrénomC, ListePrénomA, ListePrénomF, ListePrénomS, ListePrénomR, ListePrénomT;
        public static List<string> ListeNomC, ListeNomA, ListeNomF, ListeNomS, ListeNomR, ListeNomT;
        public static Draft TheDraft;
        public static List<Team> FinalFour;
        public static Action<string> OnSaveError { get; set; }
        /// <summary>
        /// Supplies the paths and streams every loader here reads; if it is null, GetSave throws,
        /// while the try blocks in the custom loaders swallow the error and leave their lists
        /// empty.
        /// </summary>
        public static IFileLoader FileLoad { get; set; }
        public static List<DraftItem> DraftItemList { get; set; }
        public static List<Retired> RetiredList { get; set; }
        public static List<Skater> SkaterList { get; set; }
        public static List<Goalie> GoalieList { get; set; }
        public static List<Rookie> RookieList { get; set; }
        /// <summary>
        /// Receives copies of custom prospects and the replacements from edited prospects, so it
        /// must already be non-null when NewGame or LoadTeamAssets reach those steps.
        /// </summary>
        public static List<Rookie> GeneratedRookieList { get; set; }
        public static List<Player> Retired { get; set; }
        /// <summary>
        /// CustomPlayer, CustomRookie, EditedPlayer, EditedProspect and EditedPick are recreated
        /// and filled by LoadCustomPlayer, and EditedPick is also appended to from the custom pick
        /// file in LoadTeamAssets.
        /// </summary>
        public static List<Player> CustomPlayer { get; set; }
        public static List<Rookie> CustomRookie { get; set; }
        public static List<Player> EditedPlayer { get; set; }
        public static List<Rookie> EditedProspect { get; set; }
        public static List<Pick> EditedPick { get; set; }
        public static List<Player> WatchList { get; set; }
        public static List<Team> TeamList { get; set; }
        public static List<Pick> PickList { get; set; }
        public static List<Game> GameList { get; set; }
        public static List<Serie> PlayoffList { get; set; }
        public static List<Alert> Notifications { get; set; }
        public static List<TradeOffer> ThisMonthTradeOffer { get; set; }
        public static List<Scout> ScoutList { get; set; }
        public static int SalaryCap { get; set; }
        public static int LastYearSalaryCap { get; set; }
        /// <summary>
        /// Derived as the cap plus 10,000,000, so a cap of 80,000,000 gives 90,000,000; the setter
        /// discards whatever is assigned.
        /// </summary>
        public static int HardCap { get { return SalaryCap + (10000000); } set { } }

        public static int SalaryCapMin { get; set; }

        /// <summary>
        /// These limit properties return fixed values, and their empty setters ignore any
        /// assignment.
        /// </summary>
        public static int MaxContract { get { return 50; } set { } }
        /// <summary>
        /// Twenty percent of the current cap, computed in float and rounded by Convert.ToInt32: a
        /// cap of 80,000,000 gives 16,000,000.
        /// </summary>
        public static int MaxSalary { get { return Convert.ToInt32(SalaryCap * 0.2f); } set { } }
        public static int MinSalary { get { return 650000; } set { } }
        public static int MaxSalary2Way { get { return 950000; } set { } }
        public static int MaxContractYear { get { return 20; } }
        public static int AgeOfUfa { get { return 27; } }
        public static int YearOfUfa { get { return 7; } }
        public static int MaxGoalieOnRoster { get { return 3; } set { } }
        public static int MinGoalieOnRoster { get { return 2; } set { } }
        public static int MaxOnRoster { get { return 23; } set { } }
        public static int MinOnRoster { get { return 20; } set { } }
        private static int PlayerID { get; set; }
        /// <summary>
        /// Indexes DayList by DayID, so it throws ArgumentOutOfRangeException when DayID is outside
        /// the calendar AddDay built.
        /// </summary>
        public static Day Today { get { return DayList[DayID]; } set { } }
        public static List<Day> DayList { get; set; }
        public static int Year { get; set; }
        public static int DayID { get; set; }
        public static List<int> PickValue { get; set; }
        public static bool SimStop { get; set; }
        public static int LastSimID { get; set; }
        public static int LastNumberRound { get; set; }
        public static int PlayoffRound { get; set; }
        public static bool LotteryDone { get; set; }
        public static bool DraftDone { get; set; }
        public static List<string[]> ContractAnswer { get; set; }
        public static List<Serie>[] PlayoffsState { get; set; }
        public static Config GameConfig { get; set; }
        public static bool GameOver { get; set; }
        public static List<string[]> PreviousStatusInfo { get; set; }

        /// <summary>
        /// Requires EditedPlayer, EditedProspect and EditedPick to be non-null unless DefaultRoster
        /// is set, and CustomPlayer to be non-null when the CustomPlayer flag is set;
        /// LoadCustomPlayer is what fills them.
        /// </summary>
        public static void NewGame(int teamId, Config config)
        {
            USER_TEAM = teamId;
            GeneratedTeamID = teamId;
            GameConfig = new Config(config);
            DraftDone = false;
            LotteryDone = false;
            PlayoffOver = true;
            GameOver = false;
            WatchList = new List<Player>();
            LastYearSalaryCap = BASE_CAP;
            SalaryCap = BASE_CAP;
            SalaryCapMin = 0;
            Year = YEAR;
            PlayerID = 0;
            RookieList = new List<Rookie>();
            Retired = new List<Player>();
            ContractAnswer = new List<string[]>();
            // Four slots whose lists stay null until later code assigns them.
            PlayoffsState = new List<Serie>[4];
            Notifications = new List<Alert>();
            PreviousStatusInfo = new List<string[]>();
            ThisMonthTradeOffer = new List<TradeOffer>();
            RetiredList = new List<Retired>();
            DraftItemList = new List<DraftItem>();
            // Must follow the Year assignment, because AddDay checks whether Year + 1 is a leap
            // year to size the calendar.
            AddDay(0);
            // Base players load first, since custom entries are appended to SkaterList and
            // GoalieList and edited entries replace items already in them.
            LoadPlayers2();
            LoadRookies();
            Hockey_Legacy_2.Model.RookieFactory.NameFileInit();
            // CustomRookie is null-checked here, whereas CustomPlayer and the edited lists are
            // iterated without a check.
            if (CustomRookie != null)
            {
                foreach (Rookie j in CustomRookie)
                {
                    GeneratedRookieList.Add((Rookie)j.Copy());
                }
            }
            if (GameConfig.CustomPlayer)
            {
                foreach (Player j in CustomPlayer)
                {
                    // Position.G goes to the goalie list; every other position is cast to Skater.
                    if (j.Position == Position.G)
                    {
                        GoalieList.Add((Goalie)j.Copy());
                    }
                    else
                    {
                        SkaterList.Add((Skater)j.Copy());
                    }
                }
            }
            if (!GameConfig.DefaultRoster)
            {
                // An edited player replaces the base entry with the same ID at its own index, so
                // list order is kept, and an edit whose ID matches nobody is dropped silently. The
                // replaced entry's names become OriginalFirstName and OriginalLastName on both the
                // new entry and the edit record.
                foreach (Player j in EditedPlayer)
                {
                    if (j.Position == Position.G)
                    {
                        Goalie i = GoalieList.FirstOrDefault(x => x.ID == j.ID);
                        if (i != null)
                        {
                            int index = GoalieList.IndexOf(i);
                            GoalieList[index] = (Goalie)j.Copy();
                            GoalieList[index].OriginalFirstName = i.FirstName;
                            GoalieList[index].OriginalLastName = i.LastName;
                            j.OriginalLastName = i.LastName;
                            j.OriginalFirstName = i.FirstName;
                        }
                    }
                    else
                    {
                        Skater i = SkaterList.FirstOrDefault(x => x.ID == j.ID);
                        if (i != null)
                        {
                            int index = SkaterList.IndexOf(i);
                            SkaterList[index] = (Skater)j.Copy();
                            SkaterList[index].OriginalFirstName = i.FirstName;
                            SkaterList[index].OriginalLastName = i.LastName;
                            j.OriginalLastName = i.LastName;
                            j.OriginalFirstName = i.FirstName;
                        }
                    }
                }

                // Edited prospects replace generated prospects by ID in the same way; unmatched
                // IDs are ignored.
                foreach (Rookie i in EditedProspect)
                {
                    Rookie j = GeneratedRookieList.FirstOrDefault(x => x.ID == i.ID);
                    if (j != null)
                    {
                        GeneratedRookieList[GeneratedRookieList.IndexOf(j)] = (Rookie)i.Copy();
                    }
                }
            }


            // Teams load after players, custom team overrides need TeamList to exist, and
            // CreateRookie2 runs once teams are in place.
            LoadTeams();
            LoadCustomTeams();
            CreateRookie2();

            foreach (Team j in TeamList)
            {
                // Lineups are set only now, after every roster change above is applied.
                j.LineUp.SetLineUp(true);
                j.LineUp.SetGoalieRatio();
            }
            LoadPick();

            if (!GameConfig.DefaultRoster)
            {
                // Each edited pick's copy takes the slot of the pick with the same ID, and the
                // pick moves between teams; First throws if the ID or either owner is absent.
                foreach (Pick p in EditedPick)
                {
                    Pick PickRef = PickList.First(x => x.ID == p.ID);
                    Pick p2 = p.Copy();
                    PickList[PickList.IndexOf(PickRef)] = p2;
                    // The previous owner is read from PickRef before the swap, so the pick leaves
                    // the old owner's list and the copy joins the edited owner's list.
                    TeamList.First(x => x.ID == PickRef.Owner).PickList.RemoveAll(x => x.ID == PickRef.ID);
                    TeamList.First(x => x.ID == p.Owner).PickList.Add(p2);
                }
            }

            // An existing schedule from an earlier session is emptied before LoadGame runs.
            if (GameList != null)
                GameList.Clear();

            LoadGame();
            TrophyManagement.SetUp();

            FinalFour = new List<Team>();
            PlayoffList = new List<Serie>();

            foreach (Skater j in SkaterList)
            {
                // Only players not marked Custom get a generated last name, and only when
                // GeneratedNames is on.
                if (!j.Custom && GameConfig.GeneratedNames)
                {
                    j.GenerateLastName();
                }

                if (GameConfig.Abbreviation == true)
                {
                    // Shortens the first name to its initial, e.g., "Sam" becomes "S."; an empty
                    // first name throws IndexOutOfRangeException.
                    j.FirstName = j.FirstName[0] + ".";
                }
                // Drafted holds year, round, pick and team ID at indexes 0 to 3; a year of 1950 or
                // earlier is treated as no draft record, so no history entry is added.
                if (j.Drafted[0] > 1950)
                {
                    // Team IDs 11 and 27 in draft records are mapped to 52 and 53 before the team
                    // lookup below.
                    if (j.Drafted[3] == 11)
                    {
                        j.Drafted[3] = 52;
                    }
                    else if (j.Drafted[3] == 27)
                    {
                        j.Drafted[3] = 53;
                    }
                    // Turns the pick within a round into an overall number assuming 31 picks per
                    // round: round 3, pick 4 gives 31 * 2 + 4 = 66.
                    j.Drafted[2] = 31 * (j.Drafted[1] - 1) + j.Drafted[2];
                    // TeamList.First throws InvalidOperationException if the drafting team ID has
                    // no team.
                    j.AddHistory(HistoryTransaction.Draft, j.Drafted[0] + " Draft - Round " + j.Drafted[1] + " - (" + j.Drafted[2] + ") by " + TeamList.First(x => x.ID == j.Drafted[3]).City);
                }
                j.Offers.Clear();
            }

            // Goalies go through the same name, draft and offer steps as skaters.
            foreach (Goalie j in GoalieList)
            {
                if (!j.Custom && GameConfig.GeneratedNames)
                {
                    j.GenerateLastName();
                }

                if (GameConfig.Abbreviation == true)
                {
                    j.FirstName = j.FirstName[0] + ".";
                }
                if (j.Drafted[0] > 1950)
                {
                    if (j.Drafted[3] == 11)
                    {
                        j.Drafted[3] = 52;
                    }
                    else if (j.Drafted[3] == 27)
                    {
                        j.Drafted[3] = 53;
                    }
                    j.Drafted[2] = 31 * (j.Drafted[1] - 1) + j.Drafted[2];
                    j.AddHistory(HistoryTransaction.Draft, j.Drafted[0] + " Draft - Round " + j.Drafted[1] + " - (" + j.Drafted[2] + ") by " + TeamList.First(x => x.ID == j.Drafted[3]).City);
                }
                j.Offers.Clear();
            }
            // The save name is the team's original city plus the current time written as year,
            // day, month, then time; without a matching team it starts with "NO TEAM".
            Team t = TeamList.FirstOrDefault(x => x.ID == teamId);
            if (t != null)
                SAVE_NAME = t.OriginalCity + "(" + DateTime.Now.ToString("yyyy-dd-MM HH:mm:ss", CultureInfo.InvariantCulture) + ")";
            else
                SAVE_NAME = "NO TEAM (" + DateTime.Now.ToString("yyyy-dd-MM HH:mm:ss", CultureInfo.InvariantCulture) + ")";
            // Contracts are settled in this order: free agents, unsigned prospects, then first
            // contracts; NewGame passes true where LoadTeamAssets passes false.
            SetFreeAgent(true);
            SetUnsignedProspect();
            SetFirstContract();
            if (GameConfig.EnableStats == true)
            {
                LoadStats();
            }

            // ChangedTeam runs for every player only after contracts and stats are set.
            foreach (Skater j in SkaterList)
            {
                j.ChangedTeam();
            }
            foreach (Goalie j in GoalieList)
            {
                j.ChangedTeam();
            }

            // The scout list starts empty, then league scouts and the user's scouts are generated
            // into it.
            ScoutList = new List<Scout>();
            GenerateLeagueScout();
            GenerateUserScout();
            {
                // First throws if USER_TEAM names no team, unlike the null-tolerant lookup used
                // for the save name.
                TeamList.First(x => x.ID == USER_TEAM).GenerateNumber();
            }
            // With the staff cap disabled, the scout cap becomes 100 * 80,000 = 8,000,000;
            // otherwise it is 2,000,000.
            if (GameConfig.StaffCapDisabled)
            {
                MAX_SCOUT_CAP = 100 * 80000;
            }
            else
            {
                MAX_SCOUT_CAP = 2000000;
            }
            Validate();
            // Cleared last, so anything added to News during setup is discarded.
            News.Clear();
        }

        /// <summary>
        /// Year is fixed at 2019 before AddDay(0), so the calendar is sized from 2020, a leap year,
        /// and gets 366 days.
        /// </summary>
        public static void Load()
        {
            Year = 2019;
            SalaryCap = BASE_CAP;
            LastYearSalaryCap = SalaryCap;
            SalaryCapMin = 0;
            RookieList = new List<Rookie>();
            Retired = new List<Player>();
            ContractAnswer = new List<string[]>();
            PlayoffsState = new List<Serie>[4];
            Notifications = new List<Alert>();
            PreviousStatusInfo = new List<string[]>();
            ThisMonthTradeOffer = new List<TradeOffer>();
            RetiredList = new List<Retired>();
            DraftItemList = new List<DraftItem>();
            AddDay(0);
            LoadTeamAssets();
        }
        /// <summary>
        /// Reads the custom data first, so the lists it overlays exist. Unlike NewGame, custom
        /// players are appended whatever the config says, draft pick numbers stay per round, and no
        /// lineups, games, stats or scouts are set up. Any exception in the overlay block stops the
        /// remaining overlays but keeps those already applied.
        /// </summary>
        public static void LoadTeamAssets()
        {
            LoadCustomPlayer();
            LoadPlayers2();
            LoadRookies();
            try
            {
                foreach (Player j in CustomPlayer)
                {
                    if (j.Position == Position.G)
                    {
                        GoalieList.Add((Goalie)j.Copy());
                    }
                    else
                    {
                        SkaterList.Add((Skater)j.Copy());
                    }
                }

                foreach (Player j in EditedPlayer)
                {
                    if (j.Position == Position.G)
                    {
                        Goalie i = GoalieList.FirstOrDefault(x => x.ID == j.ID);
                        if (i != null)
                        {
                            int index = GoalieList.IndexOf(i);
                            GoalieList[index] = (Goalie)j.Copy();
                            GoalieList[index].OriginalFirstName = i.FirstName;
                            GoalieList[index].OriginalLastName = i.LastName;
                            j.OriginalLastName = i.LastName;
                            j.OriginalFirstName = i.FirstName;
                        }
                    }
                    else
                    {
                        Skater i = SkaterList.FirstOrDefault(x => x.ID == j.ID);
                        if (i != null)
                        {
                            int index = SkaterList.IndexOf(i);
                            SkaterList[index] = (Skater)j.Copy();
                            SkaterList[index].OriginalFirstName = i.FirstName;
                            SkaterList[index].OriginalLastName = i.LastName;
                            j.OriginalLastName = i.LastName;
                            j.OriginalFirstName = i.FirstName;
                        }
                    }
                }

                foreach (Rookie i in EditedProspect)
                {
                    Rookie j = GeneratedRookieList.FirstOrDefault(x => x.ID == i.ID);
                    if (j != null)
                    {
                        GeneratedRookieList[GeneratedRookieList.IndexOf(j)] = (Rookie)i.Copy();
                    }
                }
            }
            catch (Exception)
            {

            }
            LoadTeams();
            LoadCustomTeams();

            try
            {
                // One pick per line; blank lines are skipped, and a parse error stops reading but
                // keeps the picks parsed before it.
                using (StreamReader sr = new StreamReader(FileLoad.LoadCustomPick()))
                {
                    int i = 0;
                    while (!sr.EndOfStream)
                    {
                        string chaine = sr.ReadLine();
                        if (chaine != "")
                        {
                            string[] jetons = chaine.Split(';');
                            EditedPick.Add(GetCustomPickFromString(chaine));
                        }
                        i++;
                    }
                    sr.Close();
                }
            }
            catch (Exception e)
            {
            }
            // Picks load after teams, because applying an edited pick moves it between teams'
            // PickList collections.
            LoadPick();
            try
            {
                foreach (Pick p in EditedPick)
                {
                    Pick PickRef = PickList.First(x => x.ID == p.ID);
                    Pick p2 = p.Copy();
                    PickList[PickList.IndexOf(PickRef)] = p2;
                    TeamList.First(x => x.ID == PickRef.Owner).PickList.RemoveAll(x => x.ID == PickRef.ID);
                    TeamList.First(x => x.ID == p.Owner).PickList.Add(p2);
                }
            }
            catch (Exception e)
            {
            }

            foreach (Skater j in SkaterList)
            {                
                // Same team ID mapping as NewGame, but Drafted[2] keeps its per-round value here.
                if (j.Drafted[0] > 1950)
                {
                    if (j.Drafted[3] == 11)
                    {
                        j.Drafted[3] = 52;
                    }
                    else if (j.Drafted[3] == 27)
                    {
                        j.Drafted[3] = 53;
                    }
                    j.AddHistory(HistoryTransaction.Draft, j.Drafted[0] + " Draft - Round " + j.Drafted[1] + " - (" + j.Drafted[2] + ") by " + TeamList.First(x => x.ID == j.Drafted[3]).City);
                }
                j.Offers.Clear();
            }
            foreach (Goalie j in GoalieList)
            {
                if (j.Drafted[0] > 1950)
                {
                    if (j.Drafted[3] == 11)
                    {
                        j.Drafted[3] = 52;
                    }
                    else if (j.Drafted[3] == 27)
                    {
                        j.Drafted[3] = 53;
                    }
                    j.AddHistory(HistoryTransaction.Draft, j.Drafted[0] + " Draft - Round " + j.Drafted[1] + " - (" + j.Drafted[2] + ") by " + TeamList.First(x => x.ID == j.Drafted[3]).City);
                }
                j.Offers.Clear();
            }      
            SetFreeAgent(false);
            SetUnsignedProspect();
        }
        /// <summary>
        /// Empties the collections Load and NewGame fill and zeroes the caps; each list must
        /// already exist or Clear throws. Because DayList is emptied, Today fails until AddDay(0)
        /// rebuilds it, and TeamList, GameList and the custom lists are left as they are.
        /// </summary>
        public static void UnLoad()
        {
            RookieList.Clear();
            Retired.Clear();
            ContractAnswer.Clear();
            PlayoffsState = new List<Serie>[4];
            Notifications.Clear();
            PreviousStatusInfo.Clear();
            ThisMonthTradeOffer.Clear();
            RetiredList.Clear();
            DraftItemList.Clear();
            DayList.Clear();
            SkaterList.Clear();
            GoalieList.Clear();
            PickList.Clear();
            SalaryCap = 0;
            SalaryCapMin = 0;
            LastYearSalaryCap = 0;
        }
        /// <summary>
        /// Reloads only the base players, with no custom or edited overlays.
        /// </summary>
        public static void Reload()
        {
            LoadPlayers2();
        }

        /// <summary>
        /// Returns the full paths of all files directly in the save folder, with no filter and no
        /// subfolders; a missing folder throws DirectoryNotFoundException.
        /// </summary>
        public static string[] GetSave()
        {
            string[] save = Directory.GetFiles(FileLoad.Path() + "/");
            return save;
        }

        /// <summary>
        /// With dayID 0, the calendar starts as a new list; otherwise days from dayID to the end
        /// are appended to the existing list. If Year + 1 is a leap year, one day is added: with
        /// Year 2019, days 0 through 365 give 366 entries.
        /// </summary>
        public static void AddDay(int dayID)
        {
            if (dayID == 0)
            {
                DayList = new List<Day>();
            }

            int regularseasonday = 364;
            DayID = dayID;

            if (DateTime.IsLeapYear(Year + 1))
            {
                regularseasonday ++;
            }

            for (int i = dayID; i <= regularseasonday; i++)
            {
                DayList.Add(new Day(i));
            }

        }
        /// <summary>
        /// Recreates all five custom and edited lists before parsing, so repeated calls do not pile
        /// up duplicates.
        /// </summary>
        public static void LoadCustomPlayer()
        {
            CustomPlayer = new List<Player>();
            CustomRookie = new List<Rookie>();
            EditedPlayer = new List<Player>();
            EditedProspect = new List<Rookie>();
            EditedPick = new List<Pick>();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(FileLoad.LoadCustomPlayer());
                int i = 0;
                while (!sr.EndOfStream)
                {
                    string chaine = sr.ReadLine();
                    string[] jetons = chaine.Split(';');
                    // The first field tags each line: "1" for a custom player, "0" for a custom
                    // prospect, "2" for an edited player, "3" for an edited prospect; any other
                    // tag is skipped.
                    if (jetons[0] == "1")
                    {
                        CustomPlayer.Add(GetCustomPlayerFromString(chaine));
                    }
                    else if (jetons[0] == "0")
                    {
                        CustomRookie.Add(GetCustomProspectFromString(chaine));
                    }
                    else if (jetons[0] == "2")
                    {
                        EditedPlayer.Add(GetCustomPlayerFromString(chaine));
                    }
                    else if (jetons[0] == "3")
                    {
                        EditedProspect.Add(GetCustomProspectFromString(chaine));
                    }
                    i++;
                }
                sr.Close();
            }
            catch (Exception e)
            {
                // On any error, reading stops and the reader is closed, and entries parsed before
                // the failure stay in the lists.
                if(sr != null)
                {
                    sr.Close();
                }
            }

        }
        /// <summary>
        /// Each line is team ID; city; short city; name; then three colours. It must run after
        /// LoadTeams, and lines whose ID matches no team are ignored.
        /// </summary>
        public static void LoadCustomTeams()
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(FileLoad.LoadCustomTeams());
                int i = 0;
                while (!sr.EndOfStream)
                {
                    string chaine = sr.ReadLine();
                    string[] jetons = chaine.Split(';');
                    Team getteam = TeamList.FirstOrDefault(x => x.ID == Convert.ToInt32(jetons[0]));
                    if (getteam != null)
                    {
                        getteam.City = jetons[1];
                        getteam.ShortCity = jetons[2];
                        getteam.Name = jetons[3];
                        string[] color = jetons[4].Split(',');
                        string[] color2 = jetons[5].Split(',');
                        string[] color3 = jetons[6].Split(',');
                        // Each colour field is three comma-separated integers, e.g., "200,16,46"
                        // gives {200, 16, 46}; fewer parts throw and end the whole load.
                        getteam.CustomPrimaryColor = new int[] { Convert.ToInt32(color[0]), Convert.ToInt32(color[1]), Convert.ToInt32(color[2]) };
                        getteam.CustomSecondaryColor = new int[] { Convert.ToInt32(color2[0]), Convert.ToInt32(color2[1]), Convert.ToInt32(color2[2]) };
                        getteam.CustomComplementaryColor = new int[] { Convert.ToInt32(color3[0]), Convert.ToInt32(color3[1]), Convert.ToInt32(color3[2]) };
                    }

                    i++;
                }
                sr.Close();
            }
            catch (Exception e)
            {
                if(sr != null)
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// Field 0 is the line's tag and is not read. Fields 1 to 19 are ID, names, height, weight,
        /// birth year, month and day, position, hand, city, overall, defense, potential,
        /// motivation, type, class, draft year and injury.
        /// </summary>
        public static Rookie GetCustomProspectFromString(string content)
        {
            string line = content;
            string[] jeton;

            char[] delim = { ';' };
            jeton = line.Split(delim);

            int id = Convert.ToInt32(jeton[1]);
            string fname = jeton[2];
            string lname = jeton[3];
            // Height is parsed with ToInt16, so values outside the short range throw
            // OverflowException.
            int height = Convert.ToInt16(jeton[4]); int weight = Convert.ToInt32(jeton[5]); int year = Convert.ToInt32(jeton[6]); int month = Convert.ToInt32(jeton[7]); int day = Convert.ToInt32(jeton[8]);
            int draftYear = Convert.ToInt32(jeton[18]);
            Position position = GetPositionFromString(jeton[9]);
            // Convert.ToChar on a string needs exactly one character, otherwise it throws
            // FormatException.
            Handed handed = GetHandedFromChar(Convert.ToChar(jeton[10]));
            string city = jeton[11];
            int overall = Convert.ToInt16(jeton[12]);
            int defense;
            Potential potential = GetPotFromInt(Convert.ToInt32(jeton[14]));
            Motivation motivation = GetMotFromInt(Convert.ToInt32(jeton[15]));
            PlayerType pType = GetTypeFromInt(Convert.ToInt32(jeton[16]));
            DraftClass prospectClass = (DraftClass)Convert.ToInt32(jeton[17]);
            // Parsed as an integer before being stored as a float, so text such as "1.5" throws
            // FormatException.
            float injury = Convert.ToInt32(jeton[19]);

            // For goalies, defense copies overall and the type is forced to HYB, so field 13 is
            // never read.
            if (position == Position.G)
            {
                defense = overall;
                pType = PlayerType.HYB;
            }
            else
            {
                defense = Convert.ToInt16(jeton[13]);
            }
            // The last argument comes from Generator.Next(1, 100), which ranges from 1 to 99
            // because the upper bound is exclusive.
            var player = new Hockey_Legacy_2.Model.Rookie(id, fname, lname, position, handed, potential, motivation, pType, height, weight, overall, draftYear, city, prospectClass, new DateTime(year, month, day), defense, injury, League.Generator.Next(1, 100));
            return player;
        }
    }
}
