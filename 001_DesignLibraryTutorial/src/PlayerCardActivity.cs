/*
 * Builds a scrolling player page when created. OnCreate resolves the player from the ID extra,
 * trying skaters, then goalies, then retired players, and takes his team or else the free-agent
 * team. It then tints the bars with that team's colours and appends cards to the main content in
 * turn. Each Get method adds at most one card to the layout it is given, and a Material.Block
 * follows each call. The SECTION extra only moves statistics ahead of rating and contract. Player,
 * Team, Retired and DP are set in OnCreate before any card is built, and the later methods read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    // The card of a player (active, free agent or retired): details, ratings, contract, statistics and history.
    // Extras: "0" the player's ID; "1" (optional) the card is opened from a statistics page, which shows his statistics first.
    [Activity(Label = "",
        Theme = "@style/Theme.DesignDemo",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class PlayerCardActivity : AppCompatActivity
    {
        /// <summary>
        /// Intent extra keys. Both values are read with GetStringExtra, so callers must put
        /// strings; Roster and InjuryReserve pass the ID through ToString.
        /// </summary>
        public const string ID = "0";
        public const string SECTION = "1";

        /// <summary>
        /// Screen density, used to turn dp sizes into pixels. For example, 15 dp at density 2.0
        /// gives 30 px.
        /// </summary>
        private float DP;

        /// <summary>
        /// A second inflation of the PlayerActivity layout, separate from the content view. It is
        /// passed to CircularProgressBar and ResponsiveDataTable.
        /// </summary>
        View View { get; set; }

        Player Player { get; set; }

        Team Team { get; set; }

        /// <summary>
        /// True only when the player was found in the retired list. Retired players get no
        /// watch-list star, no potential or injury lines, and no contract button.
        /// </summary>
        bool Retired { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When the error screen must be shown, the page is set up for it and nothing about the
            // player is built.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                base.OnCreate(savedInstanceState);
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
            {
                LayoutFactory.ResetErrorActivity();
            }

            // The base call must come before SetContentView and the FindViewById calls below.
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PlayerActivity);
            // The screen stays on while this page is open.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            DP = Resources.DisplayMetrics.Density;

            View = LayoutInflater.Inflate(Resource.Layout.PlayerActivity, null);

            var Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(Toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Convert.ToInt32 of a null extra gives 0, so a missing ID becomes a search for player
            // 0.
            int id = Convert.ToInt32(Intent.GetStringExtra(ID));
            // The cast to Player gives the ?? operator a common type for the skater and goalie
            // results. Active lists are searched first, so an ID found there is never looked up
            // among retired players.
            Player = (Player)Link.SkaterList.FirstOrDefault(x => x.ID == id) ?? Link.GoalieList.FirstOrDefault(x => x.ID == id);
            if (Player == null)
            {
                Player = Link.RetiredList.FirstOrDefault(x => x.ID == id);
                Retired = Player != null;
            }
            // No match in any list: the player cannot be shown, so the error is reported and the
            // activity closes before any view uses Player.
            if (Player == null)
            {
                Toast.MakeText(this, "An error prevented the player to be shown...", ToastLength.Long).Show();
                Link.FirebaseHelper?.UploadError(Link.LastLoadSave, id + " could not get loaded", "PlayerCardActivity.NoPlayer");
                Finish();
                return;
            }

            // A TeamID that matches no team, as for free agents or retired players, falls back to
            // Link.FreeAgentTeam. Team is therefore never null below.
            Team = Link.TeamList.FirstOrDefault(x => x.ID == Player.TeamID) ?? Link.FreeAgentTeam;
            // The code reads at least three colours from this array. Index 1 tints the bars and
            // header, index 2 colours the statistics headers and the header stripe, and index 0
            // replaces index 1 where the two would match.
            Color[] teamColor = Link.GetTeamColor(Team.ID);

            // Gives the app bar a FixAppBar scrolling behaviour through its CoordinatorLayout
            // parameters.
            var temp = FindViewById<AppBarLayout>(Resource.Id.app_bar_layout);
            (temp.LayoutParameters as CoordinatorLayout.LayoutParams).Behavior = new FixAppBar();

            FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingToolbarLayout).ContentScrim = new ColorDrawable(teamColor[1]);
            // Status-bar colouring needs API 21 or later. The translucent flag is cleared so the
            // colour shows.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(teamColor[1]);
            }

            SetHeader(FindViewById<LinearLayout>(Resource.Id.mainLayout), teamColor);
            SetWatchList(FindViewById<FloatingActionButton>(Resource.Id.fav));

            LinearLayout body = FindViewById<LinearLayout>(Resource.Id.main_content);
            // 15 dp of side padding, converted to pixels with DP.
            body.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            body.FocusableInTouchMode = true;

            GetInformation(body);
            new Material.Block(this, body);
            // Any non-null SECTION value, even an empty string, moves the statistics up. Only its
            // presence is checked.
            if (Intent.GetStringExtra(SECTION) != null)
            {
                GetStats(body);
                new Material.Block(this, body);
                GetRating(body);
                new Material.Block(this, body);
                GetContract(body);
                new Material.Block(this, body);
            }
            else
            {
                GetRating(body);
                new Material.Block(this, body);
                GetContract(body);
                new Material.Block(this, body);
                GetStats(body);
                new Material.Block(this, body);
            }
            // History is always last. GetHistory may add no card, but the Block after it is still
            // added.
            GetHistory(body);
            new Material.Block(this, body);
        }

        private void SetHeader(LinearLayout mainLayout, Color[] teamColor)
        {
            LinearLayout headerLayerLayout = new LinearLayout(this);
            headerLayerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // When colours 1 and 2 are the same, colour 0 is used instead, so this strip stays
            // distinct from the middle one.
            headerLayerLayout.SetBackgroundColor(teamColor[1] == teamColor[2] ? teamColor[0] : teamColor[1]);
            headerLayerLayout.WeightSum = 1;
            headerLayerLayout.Orientation = Orientation.Horizontal;

            LinearLayout header = new LinearLayout(this);
            // The four children share a WeightSum of 1: three 0.1 stripes and a 0.7 logo area.
            header.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            header.SetBackgroundColor(teamColor[1] == teamColor[2] ? teamColor[0] : teamColor[1]);

            LinearLayout mid = new LinearLayout(this);
            mid.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            mid.SetBackgroundColor(teamColor[2]);

            LinearLayout end = new LinearLayout(this);
            end.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            end.SetBackgroundColor(Color.White);

            LinearLayout logoHolder = new LinearLayout(this);
            logoHolder.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.7f);
            // The side and bottom padding are raw pixels; only the top is scaled by DP.
            logoHolder.SetPadding(30, Convert.ToInt32(DP * 30), 30, 30);
            logoHolder.SetGravity(GravityFlags.Center);

            // A custom face takes priority over the team logo. A free agent with no custom face
            // gets an empty logo area.
            if (Link.CustomFace.Contains(Player.ID))
            {
                ImageView face = new ImageView(this);
                face.LayoutParameters = new LinearLayout.LayoutParams(300, 300);
                face.SetImageURI(Link.GetPlayerFace(Player.ID));
                logoHolder.AddView(face);
            }
            else if (Team.ShortCity != "FA")
            {
                logoHolder.AddView(LayoutFactory.ImageViewBuilder(this, Team.ID, new LinearLayout.LayoutParams(300, 300), false));
            }

            headerLayerLayout.AddView(header);
            headerLayerLayout.AddView(mid);
            headerLayerLayout.AddView(end);
            headerLayerLayout.AddView(logoHolder);
            mainLayout.AddView(headerLayerLayout);
        }

        // The star adds the player to the user's watch list, or takes him off it; it is lit while he is on it.
        private void SetWatchList(FloatingActionButton fab)
        {
            // The star is hidden for retired players and when no watch list exists. Because of
            // this early return, the click handler can use League.WatchList without a null check.
            if (Retired || League.WatchList == null)
            {
                fab.Visibility = ViewStates.Gone;
                return;
            }
            SetWatchListColor(fab);
            fab.Click += delegate
            {
                if (IsWatched())
                {
                    // Entries are matched by ID, not by reference, so every copy of the player is
                    // removed even if another Player object was stored.
                    League.WatchList.RemoveAll(x => x.ID == Player.ID);
                    Toast.MakeText(this, Player.LastName + " removed from your watchlist", ToastLength.Short).Show();
                }
                else
                {
                    League.WatchList.Add(Player);
                    Toast.MakeText(this, Player.LastName + " added to your watchlist", ToastLength.Short).Show();
                }
                // The colour is refreshed after each toggle, so the star shows the list's new
                // state.
                SetWatchListColor(fab);
            };
        }

        private void SetWatchListColor(FloatingActionButton fab)
        {
            // ComplementaryColor means the player is on the list; gray means he is not.
            fab.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(IsWatched() ? Link.ComplementaryColor : Color.Gray);
        }

        private bool IsWatched()
        {
            return League.WatchList.Any(x => x.ID == Player.ID);
        }

        private void GetInformation(LinearLayout linearLayout)
        {
            CardView card = new CardView(this, null, Resource.Style.CardView);

            LinearLayout layout = new LinearLayout(this, null, Resource.Style.CardExpand);
            layout.SetPadding(Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15));
            layout.Orientation = Orientation.Vertical;

            LinearLayout info = new LinearLayout(this);
            info.Orientation = Orientation.Horizontal;
            info.SetGravity(GravityFlags.CenterVertical);

            TextView name = new TextView(this);
            name.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            name.Text = Player.FirstName + " " + Player.LastName;
            name.SetPadding(5, 0, 25, 0);
            info.AddView(name);

            LinearLayout flag = new LinearLayout(this);
            flag.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(DP * 24), Convert.ToInt32(DP * 16));
            flag.SetBackgroundDrawable(Link.GetFlagFromCountry(Player.Country));
            info.AddView(flag);

            LinearLayout innerLayout = new LinearLayout(this);
            innerLayout.Orientation = Orientation.Vertical;

            TextView job = new TextView(this);
            job.SetPadding(5, 0, 0, 0);
            // Goalies show only position and age. Skaters also show handedness and player type.
            if (Player.Position != Position.G)
            {
                job.Text = Player.Position + " | " + (Player.Handed == Handed.L ? "Left" : "Right") + " | " + Player.Age + " yo | " + Conv.ToString(Player.PlayerType);
            }
            else
            {
                job.Text = Player.Position + " | " + Player.Age + " yo";
            }
            innerLayout.AddView(job);

            TextView team = new TextView(this);
            team.SetPadding(5, 0, 0, 0);
            // Trim removes the stray space when City or Name is empty. The jersey number is added
            // only when above 0.
            team.Text = Retired ? "Retired" : (Team.City + " " + Team.Name).Trim() + (Player.Number > 0 ? " | #" + Player.Number : "");
            innerLayout.AddView(team);

            TextView draft = new TextView(this);
            draft.SetPadding(5, 0, 0, 25);
            draft.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            draft.Text = Player.GetDraft();
            innerLayout.AddView(draft);

            if (!Retired)
            {
                LinearLayout potentialLayout = new LinearLayout(this);
                potentialLayout.Orientation = Orientation.Horizontal;
                // The potential badge is coloured by the player's motivation.
                new Badge(this, potentialLayout, Player.GetPotentialString(), Link.GetMotivationColor(Player.Motivation), Color.White);
                innerLayout.AddView(potentialLayout);

                if (Player.IsInjured())
                {
                    TextView injury = new TextView(this);
                    injury.SetPadding(5, 15, 0, 0);
                    injury.SetTextColor(Link.GetMotivationColor(Motivation.Poor));
                    injury.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    // The injury line appears only while IsInjured is true. The reserve note is
                    // added when OnInjuryReserve is also set.
                    injury.Text = "Injured" + (Player.OnInjuryReserve ? " (injury reserve)" : "");
                    innerLayout.AddView(injury);
                }
            }

            layout.AddView(info);
            layout.AddView(innerLayout);

            card.AddView(layout);
            linearLayout.AddView(card);
        }

        private void GetRating(LinearLayout layout)
        {
            LinearLayout insideLayout = NewCard(layout, "Rating");

            LinearLayout ratingLayout = new LinearLayout(this);
            ratingLayout.Orientation = Orientation.Horizontal;

            LinearLayout ovrLayout = new LinearLayout(this);
            LinearLayout offLayout = new LinearLayout(this);
            LinearLayout defLayout = new LinearLayout(this);

            // The three slots share one LayoutParams instance, each with weight 0.3, so they split
            // the row evenly.
            LinearLayout.LayoutParams circleLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            circleLayoutParams.Weight = 0.3f;

            ovrLayout.LayoutParameters = circleLayoutParams;
            ovrLayout.SetGravity(GravityFlags.Center);

            offLayout.LayoutParameters = circleLayoutParams;
            offLayout.SetGravity(GravityFlags.Center);

            defLayout.LayoutParameters = circleLayoutParams;
            defLayout.SetGravity(GravityFlags.Center);

            // A goalie's single OVR circle goes into the middle slot, so it sits centred between
            // the two empty slots.
            new CircularProgressBar(View, Player.Position == Position.G ? offLayout : ovrLayout, Player.Overall, "OVR", new Color(82, 178, 2), Color.Gray, 75);
            if (Player.Position != Position.G)
            {
                new CircularProgressBar(View, offLayout, Player.Offense, "OFF", new Color(82, 178, 2), Color.Gray, 75);
                new CircularProgressBar(View, defLayout, Player.Defense, "DEF", new Color(82, 178, 2), Color.Gray, 75);
            }

            ratingLayout.AddView(ovrLayout);
            ratingLayout.AddView(offLayout);
            ratingLayout.AddView(defLayout);

            insideLayout.AddView(ratingLayout);

            if (Player.Position != Position.G)
            {
                // Positions the Offense/Defense bar from the rating gap. Offense 80 and Defense 76
                // give 50 - 4*5 = 30; equal ratings give 50. A gap larger than 10 puts the value
                // outside 0 to 100.
                new LinearProgressBar(this, insideLayout, 50 - ((Player.Offense - Player.Defense) * 5), Link.GetTeamColor(Team.ID)[1], "Offense", "Defense");
            }
        }

        private void GetContract(LinearLayout layout)
        {
            LinearLayout insideLayout = NewCard(layout, "Contract");

            TextView contract = new TextView(this);
            contract.SetPadding(5, 0, 0, 10);
            contract.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
            if (Retired)
            {
                contract.Text = "Retired";
            }
            else if (Player.Contract == null || Player.Contract.Temporary)
            {
                Contract ask = Player.GetAskContract();
                contract.Text = Player.ContractType + " | asks " + ask.Lenght + " x " + Conv.ToString(ask.Salary);
            }
            else
            {
                // For example, Lenght 1 gives "1 year x <salary> | One-way | <ContractType> next
                // summer"; Lenght 3 gives "3 years" and no suffix.
                contract.Text = Player.Contract.Lenght + " year" + (Player.Contract.Lenght > 1 ? "s" : "") + " x " + Conv.ToString(Player.Contract.Salary)
                    + " | " + (Player.Contract.OneWay ? "One-way" : "Two-way")
                    + (Player.Contract.Lenght <= 1 ? " | " + Player.ContractType + " next summer" : "");
            }
            insideLayout.AddView(contract);

            // The button appears for any free agent, and for the user's own players when the
            // contract is missing or has at most one year left. Other teams' players cannot be
            // negotiated from here.
            if (!Retired && (Player.TeamID == Link.FreeAgentID || (Player.TeamID == Link.UserTeamID && (Player.Contract == null || Player.Contract.Lenght <= 1))))
            {
                LinearLayout buttonLayout = new LinearLayout(this);
                buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                buttonLayout.SetGravity(GravityFlags.Right);

                MaterialButton negotiate = new MaterialButton("playerCardNegotiate", this);
                negotiate.SetBackgroundColor(Link.PrimaryColor);
                // "EXTEND" for the user's players, "SIGN" for free agents.
                negotiate.SetText(Player.TeamID == Link.UserTeamID ? "EXTEND" : "SIGN");
                negotiate.Build(buttonLayout);
                negotiate.Button.Click += delegate
                {
                    Intent intent = new Intent(this, typeof(ContractCardActivity));
                    // ContractCardActivity gets only the ID, as a string, and must find the player
                    // itself.
                    intent.PutExtra(ContractCardActivity.ID, Player.ID.ToString());
                    StartActivity(intent);
                };
                insideLayout.AddView(buttonLayout);
            }
        }

        private void GetStats(LinearLayout layout)
        {
            CardView card = new CardView(this, null, Resource.Style.CardView);

            LinearLayout dataLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
            dataLayout.Orientation = Orientation.Vertical;
            dataLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            Color headerColor = Link.GetTeamColor(Team.ID)[2];
            // Skaters and goalies get different columns. A Player that is neither gets an empty
            // statistics card.
            if (Player is Skater skater)
            {
                string[] header = { "YEAR", "TEAM", "GP", "G", "A", "P", "+/-", "PIM" };
                // Column widths, one per header entry, so each width array must stay as long as
                // its header array.
                int[] width = { 75, 45, 30, 30, 30, 30, 35, 35 };
                new Header(this, dataLayout, "Regular Season", "", headerColor, Color.White, new List<string>());
                BuildTable(dataLayout, header, width, SkaterRows(skater.CareerStats));
                new Header(this, dataLayout, "Playoffs", "", headerColor, Color.White, new List<string>());
                BuildTable(dataLayout, header, width, SkaterRows(skater.CareerPOStats));
            }
            else if (Player is Goalie goalie)
            {
                string[] header = { "YEAR", "TEAM", "GP", "W", "L", "OTL", "GAA", "SV%" };
                int[] width = { 75, 45, 30, 30, 30, 30, 40, 45 };
                new Header(this, dataLayout, "Regular Season", "", headerColor, Color.White, new List<string>());
                BuildTable(dataLayout, header, width, GoalieRows(goalie.CareerStats));
                new Header(this, dataLayout, "Playoffs", "", headerColor, Color.White, new List<string>());
                BuildTable(dataLayout, header, width, GoalieRows(goalie.CareerPOStats));
            }

            card.AddView(dataLayout);
            layout.AddView(card);
        }

        private static List<string[]> SkaterRows(List<SkaterStats> stats)
        {
            // A null list becomes empty, so BuildTable shows "No games played". Rows are sorted
            // newest year first.
            return (stats ?? new List<SkaterStats>()).OrderByDescending(x => x.Year).Select(x => new string[]
            {
                x.Season,
                x.Team,
                x.GamePlayed.ToString(),
                x.Goal.ToString(),
                x.Assist.ToString(),
                x.Point.ToString(),
                (x.PlusMinus >= 0 ? "+" : "") + x.PlusMinus,
                x.PIM.ToString()
            }).ToList();
        }

        private static List<string[]> GoalieRows(List<GoalieStats> stats)
        {
            return (stats ?? new List<GoalieStats>()).OrderByDescending(x => x.Year).Select(x => new string[]
            {
                x.Season,
                x.Team,
                x.GamePlayed.ToString(),
                x.Win.ToString(),
                x.Loss.ToString(),
                x.OTL.ToString(),
                x.GAA.ToString("0.00"),
                x.SVS.ToString(".000")
            }).ToList();
        }

        private void BuildTable(LinearLayout layout, string[] header, int[] width, List<string[]> rows)
        {
            // An empty season list gets a text line instead of a table, so the table is never
            // built with no rows.
            if (rows.Count == 0)
            {
                TextView none = new TextView(this);
                none.Text = "No games played";
                none.SetPadding(5, 15, 0, 15);
                layout.AddView(none);
                return;
            }

            // Every column is centred; the array matches the header's length.
            GravityFlags[] gravity = header.Select(x => GravityFlags.Center).ToArray();

            ResponsiveDataTable table = new ResponsiveDataTable(View);
            table.HeaderGravity = gravity;
            table.ContentGravity = gravity;
            table.Header = header;
            table.Width = width;
            // Both row colours are white, so rows are not striped.
            table.BackgroundColorAlternate = Color.White;
            table.BackgroundColorPair = Color.White;
            table.TextColor = Color.Black;
            table.Holder = new StringList(rows);
            // DisableScroll is set on the table, which sits inside the page's scrolling content.
            table.DisableScroll = true;
            table.Build(layout);
        }

        private void GetHistory(LinearLayout layout)
        {
            // A null or empty history adds no card.
            if (Player.History == null || Player.History.Count == 0)
                return;

            LinearLayout insideLayout = NewCard(layout, "History");

            // Entries are shown in the reverse of their stored order. Each entry needs at least
            // three elements, since indexes 1 and 2 are read.
            foreach (string[] entry in Player.History.AsEnumerable().Reverse())
            {
                TextView date = new TextView(this);
                date.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                date.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                date.Text = entry[1];

                TextView text = new TextView(this);
                text.SetPadding(0, 0, 0, 10);
                text.Text = entry[2];

                insideLayout.AddView(date);
                insideLayout.AddView(text);
            }
        }

        // A card with its title, added to the layout; returns the card's content layout.
        private LinearLayout NewCard(LinearLayout layout, string title)
        {
            CardView card = new CardView(this, null, Resource.Style.CardView);

            LinearLayout insideLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
            insideLayout.SetPadding(Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15));
            insideLayout.Orientation = Orientation.Vertical;

            TextView name = new TextView(this);
            name.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            name.Text = title;
            insideLayout.AddView(name);

            card.AddView(insideLayout);
            layout.AddView(card);
            // Callers add their content to this layout, below the title.
            return insideLayout;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the up arrow enabled in OnCreate; it closes this page.
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true without inflating anything gives an empty options menu.
            return true;
        }
    }
}
