/*
 * Holds the running career's state for the Android UI. Init points League.FileLoad at the asset
 * manager, creates the save folder, loads the general config, sets NewUpdate from the roster files
 * and loads the league. NewSave and LoadSave then copy the user team's colours into PrimaryColor,
 * SecondaryColor and ComplementaryColor before MainActivity repaints. Most other members read
 * League's static lists on each access, so they return null or fail until a league is loaded.
 * Logos come from two path dictionaries that override the packaged drawables, and the free agent
 * and prospect pseudo teams are built on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Color = Android.Graphics.Color;
using Enum = DesignLibrary_Tutorial.Enum;
using FileSystem = DesignLibrary_Tutorial.FileSystem;
using Uri = Android.Net.Uri;

namespace HLMCore
{
    // The app's bridge to the league: the running career, the user's colours, logos, flags and faces.
    public static class Link
    {
        private const string PackageName = "calribex.hockeylegacymanager.x20";
        /// <summary>
        /// GetTeam checks these before searching TeamList, so a real team given one of these IDs
        /// could never be returned by GetTeam.
        /// </summary>
        public const int FreeAgentID = 100, ProspectID = 150;

        /// <summary>
        /// Paths of user-picked logo files. GetLogo looks them up by OriginalShortCity.ToUpper()
        /// and RemoveCustomLogo upper-cases too, but AddCustomLogo stores the key exactly as
        /// passed, so an entry added in lower case is never found or removed.
        /// </summary>
        private static readonly Dictionary<string, string> CustomLogo = new Dictionary<string, string>();
        /// <summary>
        /// Same rules as CustomLogo, for the small logo whose packaged fallback drawable name ends
        /// in "50".
        /// </summary>
        private static readonly Dictionary<string, string> CustomSmallLogo = new Dictionary<string, string>();
        /// <summary>
        /// Filled on first read by the FreeAgentTeam and ProspectTeam getters. Nothing here clears
        /// them, so they outlive a league reload, and they are never part of TeamList.
        /// </summary>
        private static Team freeAgentTeam, prospectTeam;

        public static AssetManager Assets { get; private set; }
        public static FirebaseHelper FirebaseHelper { get; set; }
        public static FileSystem FileSystem { get; set; }
        public static Config GeneralGameConfig { get; set; }
        public static string LastLoadSave { get; set; }
        public static bool CrashlyticsInit { get; set; }
        public static bool NewUpdate { get; set; }
        public static bool UnstableState { get; set; }
        public static bool BypassStateCheck { get; set; }
        /// <summary>
        /// Player IDs with a face picture; AddFace keeps it free of duplicates, and GetPlayerFace
        /// builds its path without looking here.
        /// </summary>
        public static List<int> CustomFace { get; } = new List<int>();

        /// <summary>
        /// Starting values, replaced by the user team's colours each time SetUserColor runs.
        /// </summary>
        public static Color PrimaryColor { get; set; } = new Color(197, 58, 50);
        public static Color SecondaryColor { get; set; } = new Color(166, 25, 46);
        public static Color ComplementaryColor { get; set; } = new Color(0, 30, 98);
        public static Color LightGray { get; } = new Color(238, 238, 238);
        /// <summary>
        /// Index 1 of GetTeamColor is the primary colour. While UserTeam is not found, the current
        /// PrimaryColor is used instead.
        /// </summary>
        public static Color FirstJersey { get { return UserTeam == null ? PrimaryColor : GetTeamColor(UserTeamID)[1]; } }

        /// <summary>
        /// The foreground activity as tracked by the CurrentActivity plugin; EmergencyLoad checks
        /// it for null before taking its assets.
        /// </summary>
        public static Activity Current { get { return CrossCurrentActivity.Current.Activity; } }

        /// <summary>
        /// This and the pass-throughs below read League on every access, so they always reflect
        /// whichever league is loaded at that moment.
        /// </summary>
        public static int UserTeamID { get { return League.USER_TEAM; } }
        public static Team UserTeam { get { return GetTeam(League.USER_TEAM); } }
        public static Day Today { get { return League.Today; } }
        public static int SalaryCap { get { return League.SalaryCap; } }
        public static List<Team> TeamList { get { return League.TeamList; } }
        public static List<Day> DayList { get { return League.DayList; } }
        public static List<Skater> SkaterList { get { return League.SkaterList; } }
        public static List<Goalie> GoalieList { get { return League.GoalieList; } }
        public static List<Pick> PickList { get { return League.PickList; } }
        public static List<Rookie> RookieList { get { return League.RookieList; } }
        public static List<Player> RetiredList { get { return League.Retired; } }
        public static List<Alert> Notifications { get { return League.Notifications; } }

        public static Team FreeAgentTeam
        {
            // Created once with no players and the gray "#616161". The same instance then serves
            // every later read, even before a league exists.
            get { return freeAgentTeam ?? (freeAgentTeam = NewPseudoTeam(FreeAgentID, "Free Agent", "FA")); }
        }

        public static Team ProspectTeam
        {
            get { return prospectTeam ?? (prospectTeam = NewPseudoTeam(ProspectID, "Prospect", "PO")); }
        }

        #region Career

        /// <summary>
        /// Order matters. FileLoad must be set before League.Load opens assets, and FileSystem must
        /// exist before the save path and config are built. CreateDirectory does nothing if the
        /// folder is already there.
        /// </summary>
        public static void Init(AssetManager assets)
        {
            Assets = assets;
            League.FileLoad = new Hockey_Legacy_2.Model.Android(name => assets.Open(name));
            FileSystem = new FileSystem();
            Directory.CreateDirectory(FileSystem.GetPath("/Save"));
            EmergencyLoadConfig();
            // True when the Roster folder holds a "<number>.txt" whose number differs from
            // League.RosterVersion. For example, "5.txt" with RosterVersion 6 sets it, while a
            // name such as "notes.txt" fails int.TryParse and is ignored.
            NewUpdate = Directory.Exists(FileSystem.GetPath("/Roster"))
                && Directory.GetFiles(FileSystem.GetPath("/Roster"), "*.txt").Any(x => int.TryParse(System.IO.Path.GetFileNameWithoutExtension(x), out int version) && version != League.RosterVersion);
            League.Load();
        }

        public static void InitFirebase(Context context)
        {
            FirebaseHelper = new FirebaseHelper(context);
        }

        /// <summary>
        /// Creates FileSystem itself when missing, so the config can be read before Init has run.
        /// </summary>
        public static void EmergencyLoadConfig()
        {
            if (FileSystem == null)
                FileSystem = new FileSystem();
            GeneralGameConfig = SaveUtil.LoadConfig(FileSystem.GetPath());
        }

        // The league of the menus is gone (the app was killed in the background): read it again from the assets.
        public static void EmergencyLoad()
        {
            // A null FileLoad means Init never ran in this process. The asset manager is then
            // taken from the foreground activity if none was kept; if both are null, Init receives
            // null.
            if (League.FileLoad == null)
            {
                if (Assets == null && Current != null)
                    Assets = Current.Assets;
                Init(Assets);
            }
            else
            {
                // Init already ran, so only the league data is read again; the file loader,
                // FileSystem and config are kept.
                League.Load();
            }
        }

        /// <summary>
        /// A null config falls back to the saved general config. LastLoadSave is built after
        /// NewGame because it uses League.SAVE_NAME. The Firebase calls are skipped until
        /// InitFirebase has run.
        /// </summary>
        public static void NewSave(int teamId, Config config)
        {
            League.NewGame(teamId, config ?? SaveUtil.LoadConfig(FileSystem.GetPath()));
            LastLoadSave = FileSystem.GetPath("/Save/" + League.SAVE_NAME + ".hlm");
            SetUserColor();
            FirebaseHelper?.SetTeam(UserTeam);
        }

        public static void LoadSave(string path)
        {
            // SaveUtil.Load reports success with an empty string. Any other text is logged and
            // shown as a toast, and the method returns before LastLoadSave, the colours or the
            // page are touched.
            string error = SaveUtil.Load(path);
            if (error != "")
            {
                FirebaseHelper?.LogException("LoadSave " + error);
                Toast.MakeText(Current, "This career can't be loaded", ToastLength.Long).Show();
                return;
            }
            // Same steps as NewSave, then the UI moves to the Office page and resets navigation.
            LastLoadSave = FileSystem.GetPath("/Save/" + League.SAVE_NAME + ".hlm");
            SetUserColor();
            FirebaseHelper?.SetTeam(UserTeam);
            MainActivity.PageSwitch(Enum.Page.Office, "Office");
            MainActivity.ResetNavVisibility();
        }

        public static void SetUserColor()
        {
            // GetTeamColor returns the order complementary, primary, secondary; with no matching
            // team its gray set is applied instead.
            var colors = GetTeamColor(UserTeamID);
            ComplementaryColor = colors[0];
            PrimaryColor = colors[1];
            SecondaryColor = colors[2];
            MainActivity.SetColor();
        }

        public static void ResetTeamList()
        {
            // Custom teams are deleted first, so League.LoadTeamAssets reads the team assets after
            // they are gone.
            SaveUtil.DeleteCustomTeams();
            League.LoadTeamAssets();
        }

        // True when the running career can be shown: the league is loaded and the user's team is in it.
        public static bool StateChecker()
        {
            return League.TeamList != null && League.DayList != null && UserTeam != null;
        }

        public static bool StateChecker(View view)
        {
            // A null view fails before the league is looked at.
            return view != null && StateChecker();
        }

        /// <summary>
        /// Only decodes Base64 and reads the bytes as UTF-8: "SGk=" gives "Hi". Text that is not
        /// valid Base64 gives an empty string instead of an exception.
        /// </summary>
        public static string Decrypt(string text)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        #endregion

        #region Teams, players and games

        /// <summary>
        /// The two pseudo team IDs are answered from the cached pseudo teams, even with no league
        /// loaded. Any other ID is a linear search of TeamList, giving null when the ID is missing
        /// or no list is loaded.
        /// </summary>
        public static Team GetTeam(int id)
        {
            if (id == FreeAgentID)
                return FreeAgentTeam;
            if (id == ProspectID)
                return ProspectTeam;
            return TeamList?.FirstOrDefault(x => x.ID == id);
        }

        /// <summary>
        /// Linear search giving null for an unknown ID. Unlike GetTeam, it needs SkaterList to be
        /// loaded; GetSkater and GetGoalie just forward here.
        /// </summary>
        public static Skater GetSkaterByID(int id)
        {
            return SkaterList.FirstOrDefault(x => x.ID == id);
        }

        public static Goalie GetGoalieByID(int id)
        {
            return GoalieList.FirstOrDefault(x => x.ID == id);
        }

        public static Skater GetSkater(int id)
        {
            return GetSkaterByID(id);
        }

        public static Goalie GetGoalie(int id)
        {
            return GetGoalieByID(id);
        }

        public static void SwitchSkater(Skater s1, Skater s2)
        {
            // Works on the user team's line-up, so UserTeam must be found.
            UserTeam.LineUp.SwitchSkater(s1, s2);
        }

        public static void SwitchGoalie(Goalie g1, Goalie g2)
        {
            UserTeam.LineUp.SwitchGoalie(g1, g2);
        }

        // The regular season game of the team on that day, null if it doesn't play.
        public static Game IsGame(int teamId, int dayId)
        {
            // Guards give null for a day index outside DayList or when no calendar or games are
            // loaded.
            if (dayId < 0 || DayList == null || dayId >= DayList.Count || League.GameList == null)
                return null;
            // Only the calendar date is compared and the time of day is dropped; the first game on
            // that date with the team at home or away wins.
            DateTime date = DayList[dayId].Date.Date;
            return League.GameList.FirstOrDefault(x => x.Date.Date == date && (x.Home.ID == teamId || x.Away.ID == teamId));
        }

        public static Game IsGameToday(int teamId, int dayOfYear)
        {
            // Compares only DayOfYear and not the year. The first match in GameList order is
            // returned, or null when there is no GameList.
            return League.GameList?.FirstOrDefault(x => x.Date.DayOfYear == dayOfYear && (x.Home.ID == teamId || x.Away.ID == teamId));
        }

        public static Game IsPlayoffGameToday(int teamId, int dayOfYear)
        {
            // Only series with the team as Higher or Lower are searched, and their games are
            // flattened. The first game on that day of the year is returned, or null when there is
            // no PlayoffList.
            return League.PlayoffList?
                .Where(x => x.Higher.ID == teamId || x.Lower.ID == teamId)
                .SelectMany(x => x.Games)
                .FirstOrDefault(x => x.Date.DayOfYear == dayOfYear);
        }

        #endregion

        #region Colours

        // { complementary, primary, secondary }: the team's own colours when it has custom ones, else from its colour in teams.txt.
        public static Color[] GetTeamColor(int teamId)
        {
            // Searches TeamList directly rather than through GetTeam, so the free agent and
            // prospect IDs get the gray set.
            Team team = TeamList?.FirstOrDefault(x => x.ID == teamId);
            if (team == null)
            {
                // Fallback grays in the same complementary, primary, secondary order.
                return new Color[] { new Color(66, 66, 66), new Color(97, 97, 97), new Color(33, 33, 33) };
            }
            // ToColor reads indexes 0 to 2, so each team colour array needs at least three values.
            return new Color[] { ToColor(team.ComplementaryColor), ToColor(team.PrimaryColor), ToColor(team.SecondaryColor) };
        }

        public static Color GetMotivationColor(Motivation motivation)
        {
            // Exact and Elite share the darkest green. Any value not listed, None included, falls
            // to the gray default.
            switch (motivation)
            {
                case Motivation.Exact:
                case Motivation.Elite:
                    return new Color(27, 94, 32);
                case Motivation.High:
                    return new Color(67, 160, 71);
                case Motivation.Medium:
                    return new Color(249, 168, 37);
                case Motivation.Low:
                    return new Color(239, 108, 0);
                case Motivation.Poor:
                    return new Color(198, 40, 40);
                default:
                    return new Color(117, 117, 117);
            }
        }

        public static Color GetMotivationColor(string motivation)
        {
            // Parsed case-sensitively. Unknown text gives None and so gray, while a numeric string
            // such as "2" parses to the member with that value.
            return GetMotivationColor(System.Enum.TryParse(motivation, out Motivation m) ? m : Motivation.None);
        }

        public static Color GetCountryColor(Country country)
        {
            // Only five countries have their own colour; every other country shares the default
            // blue.
            switch (country)
            {
                case Country.CAN:
                    return new Color(213, 43, 30);
                case Country.USA:
                    return new Color(60, 59, 110);
                case Country.RUS:
                    return new Color(0, 57, 166);
                case Country.FIN:
                    return new Color(0, 47, 108);
                case Country.SWE:
                    return new Color(254, 204, 0);
                default:
                    return new Color(17, 69, 126);
            }
        }

        // A flag is drawn as a rounded block of its country's colour.
        public static GradientDrawable GetFlagFromCountry(string country)
        {
            var flag = new GradientDrawable();
            flag.SetShape(ShapeType.Rectangle);
            flag.SetCornerRadius(6);
            // This parse ignores case, so "can" maps to CAN. A name that is not a Country gives
            // light gray.
            flag.SetColor(System.Enum.TryParse(country, true, out Country c) ? GetCountryColor(c) : Color.LightGray);
            return flag;
        }

        private static Color ToColor(int[] rgb)
        {
            return new Color(rgb[0], rgb[1], rgb[2]);
        }

        #endregion

        #region Images

        public static Uri GetURIFromDrawable(int drawableId)
        {
            // Built from the numeric resource ID rather than a drawable name.
            return Uri.Parse("android.resource://" + PackageName + "/" + drawableId);
        }

        public static Uri GetFlagURI(string country)
        {
            // A null country gives "flag_". The name is lower-cased to match the drawable resource
            // name.
            return Uri.Parse("android.resource://" + PackageName + "/drawable/flag_" + (country ?? "").ToLower());
        }

        public static Uri GetUriFromShortCity(int teamId)
        {
            // Full-size logo: the user's file if one is set and exists, else the packaged drawable
            // with no suffix.
            return GetLogo(teamId, CustomLogo, "");
        }

        public static Uri GetSmallUriFromShortCity(int teamId)
        {
            return GetLogo(teamId, CustomSmallLogo, "50");
        }

        // The logo the team was shipped with, never the one the user picked.
        public static Uri GetUriFromShortCityForce(string shortCity)
        {
            // Skips both custom dictionaries; shortCity must not be null.
            return Uri.Parse("android.resource://" + PackageName + "/drawable/" + shortCity.ToLower());
        }

        public static void AddCustomLogo(string shortCity, string path)
        {
            // Replaces any earlier path stored under the same key.
            CustomLogo[shortCity] = path;
        }

        public static void AddCustomSmallLogo(string shortCity, string path)
        {
            CustomSmallLogo[shortCity] = path;
        }

        public static void RemoveCustomLogo(string shortCity)
        {
            // Removes both sizes at once, using the upper-cased key.
            CustomLogo.Remove(shortCity.ToUpper());
            CustomSmallLogo.Remove(shortCity.ToUpper());
        }

        public static void AddFace(string playerId)
        {
            // Non-numeric IDs and IDs already listed are ignored.
            if (int.TryParse(playerId, out int id) && !CustomFace.Contains(id))
                CustomFace.Add(id);
        }

        public static Uri GetPlayerFace(int playerId)
        {
            // The path is built from the player ID without checking that the picture exists.
            return Uri.FromFile(new Java.IO.File(FileSystem.GetPath("/face/" + playerId + ".png")));
        }

        private static Uri GetLogo(int teamId, Dictionary<string, string> custom, string suffix)
        {
            // The key is OriginalShortCity, not the current short city. A custom path is used only
            // while its file still exists; otherwise the packaged drawable named after the
            // lower-cased short city plus suffix is used, e.g. "ABC" with "50" gives
            // drawable/abc50. A team that can't be found uses "fa".
            Team team = GetTeam(teamId);
            string shortCity = team == null ? "fa" : team.OriginalShortCity.ToLower();
            if (team != null && custom.TryGetValue(team.OriginalShortCity.ToUpper(), out string path) && File.Exists(path))
                return Uri.FromFile(new Java.IO.File(path));
            return Uri.Parse("android.resource://" + PackageName + "/drawable/" + shortCity + suffix);
        }

        #endregion

        #region Sorting of table columns

        public static int GetPotentialOrder(string potential)
        {
            // Lower values sort first. Roles of the same rank share a value, e.g. "Top 6", "Top 4"
            // and "Starter" are all 2; null or any other text gives 7.
            switch (potential)
            {
                case "Franchise":
                    return 0;
                case "Elite":
                    return 1;
                case "Top 6":
                case "Top 4":
                case "Starter":
                    return 2;
                case "Top 9":
                case "Low Starter":
                    return 3;
                case "4th line":
                case "7th D":
                case "Backup":
                    return 4;
                case "Depth":
                    return 5;
                case "Minor":
                    return 6;
                default:
                    return 7;
            }
        }

        public static int GetMotivationOrder(string motivation)
        {
            // Sorts by the enum's underlying value; text that doesn't parse takes None's value.
            return System.Enum.TryParse(motivation, out Motivation m) ? (int)m : (int)Motivation.None;
        }

        public static int GetTierOrder(string draftClass)
        {
            // An unknown tier gets int.MaxValue, so it sorts after every known tier in ascending
            // order.
            return System.Enum.TryParse(draftClass, out DraftClass d) ? (int)d : int.MaxValue;
        }

        public static int GetPlusMinus(string plusMinus)
        {
            // The "+" is removed before parsing: "+3" gives 3, "-2" stays -2, and anything
            // unparsable counts as 0.
            return int.TryParse(plusMinus.Replace("+", ""), out int value) ? value : 0;
        }

        #endregion

        // The action button of a card in a trade or a roster edition: its click and long click are the card's.
        public static void ButtonFactory(Button button, ViewGroup parent, string text, ListedCard card)
        {
            // A null text falls back to "PICK" or "PLAYER" by card kind. The colour is
            // PrimaryColor at call time and is not updated by a later SetUserColor. Each call adds
            // a further Click and LongClick handler to the button.
            button.Text = text ?? (card.IsPick ? "PICK" : "PLAYER");
            button.SetTextColor(Color.White);
            button.SetBackgroundColor(PrimaryColor);
            button.Click += (sender, e) => card.OnAddButtonClick();
            button.LongClick += (sender, e) => card.OnAddButtonLongClick();
            parent.AddView(button);
        }

        private static Team NewPseudoTeam(int id, string city, string shortCity)
        {
            // A pseudo team has no players, empty stats, no trophies and the gray colour.
            return new Team(id, city, shortCity, "#616161", false, new List<Skater>(), new List<Goalie>(), new TeamStats(), new List<Hockey_Legacy_2.Trophies.Trophy>(), 0, 0);
        }
    }
}
