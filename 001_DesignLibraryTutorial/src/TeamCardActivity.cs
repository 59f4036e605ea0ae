/*
 * Builds a portrait screen that shows one team of the league, chosen by the team ID passed in the
 * launching intent. OnCreate first checks whether an error screen should be shown instead, then
 * sets up the toolbar, the team-coloured app bar and status bar, and a striped header with the
 * logo. It then fills the scrolling body with cards for general information, ratings, awards,
 * points leaders and season history, added in that order. Every builder method reads the Team
 * property and the DP density set in OnCreate, so they must run only after those are assigned. The
 * history card can be rebuilt in short or full form by a toggle link.
 */
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Views;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Helpers;
using Android.Support.Design.Widget;
using Android.Widget;
using Hockey_Legacy_2.Model;
using Android.Graphics.Drawables;
using Android.Graphics;
using Hockey_Legacy_2;
using Android.Support.V7.Widget;

namespace DesignLibrary_Tutorial
{
    [Activity(Label = "",
        Theme = "@style/Theme.DesignDemo",
        ScreenOrientation = ScreenOrientation.Portrait)]

    public class TeamCardActivity : AppCompatActivity
    {
        /// <summary>
        /// Key of the intent string extra that carries the team ID, read once in OnCreate.
        /// </summary>
        public const string ID = "0";

        /// <summary>
        /// Screen density from DisplayMetrics, used to turn dp values into pixels (for example 15
        /// dp at density 2 gives 30 px); assigned in OnCreate before any builder uses it.
        /// </summary>
        private float DP;

        /// <summary>
        /// Second, detached inflation of the same layout, handed as the host view to
        /// CircularProgressBar and ResponsiveDataTable.
        /// </summary>
        View View { get; set; }

        /// <summary>
        /// Team being shown; every builder method reads it, so it must be set before they run.
        /// </summary>
        Team Team { get; set; }

        /// <summary>
        /// Card holding the history table; its single child is swapped between the short and the
        /// full table by the VIEW MORE link.
        /// </summary>
        CardView StatsLayout { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When the error screen is due, base.OnCreate must still run before returning, because
            // Android requires every Activity's OnCreate to call the base method.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                base.OnCreate(savedInstanceState);
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
            {
                // Otherwise the error state is cleared before the normal screen is built.
                LayoutFactory.ResetErrorActivity();
            }

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PlayerActivity);
            // Keeps the display awake while this screen is in front.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            DP = Resources.DisplayMetrics.Density;

            View = LayoutInflater.Inflate(Resource.Layout.PlayerActivity, null);

            var Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(Toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Convert.ToInt32 returns 0 for a null extra and throws FormatException for text that
            // is not a number.
            int id = Convert.ToInt32(Intent.GetStringExtra(ID));

            // First throws InvalidOperationException when no team in League.TeamList has this ID,
            // so the ID must be a valid team.
            Team = League.TeamList.First(x => x.ID == id);

            var temp = FindViewById<AppBarLayout>(Resource.Id.app_bar_layout);
            (temp.LayoutParameters as CoordinatorLayout.LayoutParams).Behavior = new FixAppBar();

            FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingToolbarLayout).ContentScrim = new ColorDrawable(Link.GetTeamColor(Team.ID)[1]);
            // Status bar colouring exists only from API 21, so older devices keep the theme's
            // status bar.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                // Translucent status must be cleared and system bar backgrounds drawn, or
                // SetStatusBarColor has no visible effect.
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Link.GetTeamColor(Team.ID)[1]);
            }

            FloatingActionButton fab = FindViewById<FloatingActionButton>(Resource.Id.fav);
            fab.SetBackgroundColor(Link.ComplementaryColor);
            // The favourite button is styled but hidden on this screen.
            fab.Visibility = ViewStates.Gone;

            LinearLayout mainLayout = FindViewById<LinearLayout>(Resource.Id.mainLayout);

            // Header band of four columns whose weights 0.1, 0.1, 0.1 and 0.7 add up to the
            // WeightSum of 1: three colour stripes followed by the logo area.
            LinearLayout headerLayerLayout = new LinearLayout(this);
            headerLayerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // When team colours 1 and 2 are equal, colour 0 is used instead, so the first stripe
            // still differs from the middle stripe painted with colour 2.
            if (Link.GetTeamColor(Team.ID)[1] == Link.GetTeamColor(Team.ID)[2])
            {
                headerLayerLayout.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            }
            else
            {
                headerLayerLayout.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            }
            headerLayerLayout.WeightSum = 1;
            headerLayerLayout.Orientation = Orientation.Horizontal;

            LinearLayout header = new LinearLayout(this);
            header.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            if (Link.GetTeamColor(Team.ID)[1] == Link.GetTeamColor(Team.ID)[2])
            {
                header.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            }
            else
            {
                header.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            }

            LinearLayout mid = new LinearLayout(this);
            mid.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            mid.SetBackgroundColor(Link.GetTeamColor(Team.ID)[2]);

            LinearLayout end = new LinearLayout(this);
            end.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            end.SetBackgroundColor(Color.White);

            LinearLayout logoHolder = new LinearLayout(this);
            logoHolder.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.7f);
            // Side and bottom paddings are raw pixels, while the top padding is scaled by density.
            logoHolder.SetPadding(30, Convert.ToInt32(DP * 30), 30, 30);
            logoHolder.SetGravity(GravityFlags.Center);

            // The logo is a fixed 300 by 300 pixels, centred in the 0.7 share of the header.
            ImageView image = LayoutFactory.ImageViewBuilder(this, Team.ID, new LinearLayout.LayoutParams(300, 300), false);
            logoHolder.AddView(image);

            headerLayerLayout.AddView(header);
            headerLayerLayout.AddView(mid);
            headerLayerLayout.AddView(end);
            headerLayerLayout.AddView(logoHolder);
            mainLayout.AddView(headerLayerLayout);

            LinearLayout body = FindViewById<LinearLayout>(Resource.Id.main_content);
            body.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            body.FocusableInTouchMode = true;

            StatsLayout = new CardView(this, null, Resource.Style.CardView);

            // Sections are stacked in order: information, rating, awards, leaders and history,
            // with a Material.Block added to the body after each one.
            GetInformation(body);
            new Material.Block(this, body);
            GetRating(body);
            new Material.Block(this, body);
            GetAwards(body);
            new Material.Block(this, body);
            GetLeaders(body);
            new Material.Block(this, body);


            // The history card starts in short form, so at most ten past seasons plus the current
            // one.
            StatsLayout.AddView(GetStats(false));

            body.AddView(StatsLayout);

            TextView viewMore = new TextView(this);
            viewMore.Text = "VIEW MORE";
            viewMore.SetTextColor(Link.GetTeamColor(Team.ID)[0]);
            viewMore.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            viewMore.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            viewMore.Gravity = GravityFlags.Right;
            viewMore.SetPadding(5, 15, 0, 15);
            // The toggle reads the link's own text to know which state it is in, then clears the
            // card and rebuilds the table in the other form.
            viewMore.Click += delegate
            {
                if (viewMore.Text == "VIEW MORE")
                {
                    viewMore.Text = "VIEW LESS";
                    StatsLayout.RemoveAllViews();
                    StatsLayout.AddView(GetStats(true));
                }
                else
                {
                    viewMore.Text = "VIEW MORE";
                    StatsLayout.RemoveAllViews();
                    StatsLayout.AddView(GetStats(false));
                }
            };

            // The link is shown only when there are more than ten past seasons, which is exactly
            // when the short table leaves some out.
            if (Team.StatsList.Count > 10)
            {
                body.AddView(viewMore);
            }

            new Material.Block(this, body);

            LoadBackDrop();
        }

        /// <summary>
        /// Adds a card with the team's full name, contract count against 50, status, and a salary
        /// cap bar. A Material.Block is added to the parent before the card itself.
        /// </summary>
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
            name.Text = (Team.City + " " + Team.Name);
            name.SetPadding(5, 0, 25, 0);
            info.AddView(name);

            LinearLayout innerLayout = new LinearLayout(this);
            innerLayout.Orientation = Orientation.Vertical;

            TextView contract = new TextView(this);
            contract.Text = "Contracts: " + Team.NumberContract + "/50 | Status: " + Team.Status;
            contract.SetPadding(5, 0, 0, 25);
            contract.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            innerLayout.AddView(contract);

            // The bar measures spending above half the cap over the other half. Example: cap 80
            // and spend 60 give (60 - 40) / (80 - 40) = 0.5, so 50. Spending under half the cap
            // gives a negative value, and spending over the cap gives more than 100.
            float capSpend = Team.CapSpend - (League.SalaryCap * 0.5f);
            float range = League.SalaryCap - (League.SalaryCap * 0.5f);
            float percentage = capSpend / range;
            // Convert.ToInt16 rounds to the nearest whole number and throws OverflowException
            // outside the Int16 range, for example when the cap is 0.
            int barDone = Convert.ToInt16(100 * percentage);

            // The bar is handed innerLayout as its parent, and it is labelled with the spend over
            // the cap, both formatted by Conv.ToString.
            LinearProgressBar capPressure = new LinearProgressBar(
                this, innerLayout, (barDone),
                Link.GetTeamColor(Team.ID)[1],
                "Salary Cap",
                Hockey_Legacy_2.Model.Conv.ToString(Team.CapSpend).ToString() + "/" + Hockey_Legacy_2.Model.Conv.ToString(League.SalaryCap).ToString()
                );

            layout.AddView(info);
            layout.AddView(innerLayout);

            new Material.Block(this, linearLayout);
            card.AddView(layout);
            linearLayout.AddView(card);
        }

        /// <summary>
        /// Adds a "Rating" card with three circular gauges for offense, defense and goaltending,
        /// all drawn in the same green on gray.
        /// </summary>
        private void GetRating(LinearLayout layout)
        {
            CardView card = new CardView(this, null, Resource.Style.CardView);

            LinearLayout insideLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
            insideLayout.SetPadding(Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15));
            insideLayout.Orientation = Orientation.Vertical;

            TextView name = new TextView(this);
            name.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            name.Text = "Rating";

            LinearLayout ratingLayout = new LinearLayout(this);
            // This first value is replaced below before it is used; ratingLayout itself keeps
            // default layout parameters.
            LinearLayout.LayoutParams circleLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            ratingLayout.Orientation = Orientation.Horizontal;

            LinearLayout offLayout = new LinearLayout(this);
            LinearLayout defLayout = new LinearLayout(this);
            LinearLayout goaLayout = new LinearLayout(this);

            // One params object with weight 0.3 is shared by all three columns, so they split the
            // row equally.
            circleLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            circleLayoutParams.Weight = 0.3f;

            offLayout.LayoutParameters = circleLayoutParams;
            offLayout.SetGravity(GravityFlags.Center);

            defLayout.LayoutParameters = circleLayoutParams;
            defLayout.SetGravity(GravityFlags.Center);

            goaLayout.LayoutParameters = circleLayoutParams;
            goaLayout.SetGravity(GravityFlags.Center);

            // Each gauge gets the detached View as host, the column as parent, the team rating as
            // value and 75 as its last argument.
            new CircularProgressBar(View, offLayout, Team.Offense, "OFF", new Color(82, 178, 2), Color.Gray, 75);
            new CircularProgressBar(View, defLayout, Team.Defense, "DEF", new Color(82, 178, 2), Color.Gray, 75);
            new CircularProgressBar(View, goaLayout, Team.Goaltending, "GOA", new Color(82, 178, 2), Color.Gray, 75);

            ratingLayout.AddView(offLayout);
            ratingLayout.AddView(defLayout);
            ratingLayout.AddView(goaLayout);

            insideLayout.AddView(name);

            insideLayout.AddView(ratingLayout);

            card.AddView(insideLayout);

            layout.AddView(card);
        }

        /// <summary>
        /// Adds a "Points Leaders" card listing up to five skaters of this team by points this
        /// season, highest first.
        /// </summary>
        private void GetLeaders(LinearLayout layout)
        {
            // Skaters with no stats this season are filtered out first, because their points are
            // read in the sort and in the rows.
            List<Skater> Lskaters = League.SkaterList.Where(x => x.GetThisYearStats() != null && x.TeamID == Team.ID).OrderByDescending(x => x.GetThisYearStats().Point).Take(5).ToList();

            // The list is sorted by points in descending order, so if the leader has 0 points
            // every entry has 0, and the card is skipped in that case, as it is for an empty list.
            if (Lskaters.Count > 0 && Lskaters[0].GetThisYearStats().Point > 0)
            {
                CardView card = new CardView(this, null, Resource.Style.CardView);

                LinearLayout insideLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
                insideLayout.SetPadding(Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15));
                insideLayout.Orientation = Orientation.Vertical;

                TextView titleText = new TextView(this);
                titleText.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
                titleText.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
                titleText.Text = "Points Leaders";

                insideLayout.AddView(titleText);

                foreach (var item in Lskaters)
                {
                    LinearLayout dataLayout = new LinearLayout(this);
                    dataLayout.Orientation = Orientation.Horizontal;
                    dataLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    LinearLayout playerName = new LinearLayout(this);
                    playerName.Orientation = Orientation.Vertical;
                    playerName.SetGravity(GravityFlags.Start);

                    TextView nameText = new TextView(this);
                    nameText.SetTypeface(nameText.Typeface, TypefaceStyle.Bold);
                    nameText.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                    // The two parts of the name are joined with no separator added here.
                    nameText.Text = item.ShortFirstName + item.LastName;

                    TextView subInfo = new TextView(this);
                    subInfo.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    subInfo.Text = (item.Overall + " | " +
                            item.PlayerType + " | " +
                            item.Position);

                    TextView pts = new TextView(this);
                    // The points text reuses the name's typeface in bold and fills the rest of the
                    // row, aligned to the end so the numbers line up on the right.
                    pts.SetTypeface(nameText.Typeface, TypefaceStyle.Bold);
                    pts.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                    pts.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    pts.Gravity = GravityFlags.End;
                    pts.Text = item.GetThisYearStats().Point.ToString();

                    playerName.AddView(nameText);
                    playerName.AddView(subInfo);

                    dataLayout.AddView(playerName);
                    dataLayout.AddView(pts);

                    dataLayout.SetPadding(0, 0, 0, 10);

                    insideLayout.AddView(dataLayout);
                }
                card.AddView(insideLayout);
                layout.AddView(card);
            }
        }

        /// <summary>
        /// Adds an "Awards" card with three counts: league champion, President Trophy and the
        /// conference title of the team's own conference.
        /// </summary>
        private void GetAwards(LinearLayout layout)
        {
            CardView card = new CardView(this, null, Resource.Style.CardView);

            LinearLayout insideLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
            insideLayout.SetPadding(Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15), Convert.ToInt32(DP * 15));
            insideLayout.Orientation = Orientation.Vertical;

            TextView titleText = new TextView(this);
            titleText.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            titleText.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            titleText.Text = "Awards";

            LinearLayout AwardsLayout = new LinearLayout(this);

            LinearLayout.LayoutParams leaderLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            AwardsLayout.Orientation = Orientation.Horizontal;
            // Each of the three award columns has weight 0.1, so they add up to the WeightSum of
            // 0.3 and split the width equally.
            AwardsLayout.WeightSum = 0.3f;

            // Conference 1 is treated as West and any other value as East, here and in the count
            // below, so each label matches its count.
            string[] Awards = { "Legacy Champion", "President Trophy", (Team.Conference == 1) ? "West Champion" : "East Champion" };

            // Each count is the number of times this team's ID appears in the trophy's winner
            // list. For example, a list holding the ID twice gives 2.
            int[] Total =
            {
                Hockey_Legacy_2.Trophies.TrophyManagement.LC.WinnerList.Count(x => x.Equals(Team.ID)),
                Hockey_Legacy_2.Trophies.TrophyManagement.P.WinnerList.Count(x => x.Equals(Team.ID)),

                (Team.Conference == 1) ?
                Hockey_Legacy_2.Trophies.TrophyManagement.WSC.WinnerList.Count(x => x.Equals(Team.ID)) :
                Hockey_Legacy_2.Trophies.TrophyManagement.ESC.WinnerList.Count(x => x.Equals(Team.ID))
            };

            for (int i = 0; i < Awards.Count(); i++)
            {
                LinearLayout CircleLayout = new LinearLayout(this);
                CircleLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.1f);
                CircleLayout.SetPadding(30, 10, 30, 10);
                CircleLayout.SetGravity(GravityFlags.Center);
                CircleLayout.Orientation = Orientation.Vertical;

                TextView title = new TextView(this);
                title.Text = Total[i].ToString();
                title.SetTypeface(title.Typeface, TypefaceStyle.Bold);
                title.SetTextSize(Android.Util.ComplexUnitType.Sp, 19);
                title.SetPadding(0, 0, 0, 5);
                title.SetTextColor(Color.Black);
                title.Gravity = GravityFlags.Center;

                TextView desc = new TextView(this);
                desc.Text = Awards[i];
                desc.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                desc.SetPadding(0, 5, 0, 0);
                desc.Gravity = GravityFlags.Center;

                CircleLayout.AddView(title);
                CircleLayout.AddView(desc);

                AwardsLayout.AddView(CircleLayout);
            }

            insideLayout.AddView(titleText);
            insideLayout.AddView(AwardsLayout);
            card.AddView(insideLayout);
            layout.AddView(card);
        }

        /// <summary>
        /// Builds the season history table. With full false it shows the ten most recent past
        /// seasons; with true it shows all of them. In both cases the current season comes first.
        /// </summary>
        private Android.Widget.LinearLayout GetStats(bool full)
        {
            LinearLayout dataLayout = new LinearLayout(this, null, Resource.Style.CardExpand);
            dataLayout.Orientation = Android.Widget.Orientation.Vertical;
            dataLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            // The banner and the "History" header are added to the layout before the table, so
            // they sit above it.
            LayoutFactory.GetBanner(this, dataLayout, 0);

            new Header(this, dataLayout, "History", "", Link.GetTeamColor(Team.ID)[2], Color.White, new List<string>());

            List<string[]> formatedStats = new List<string[]>();
            List<Color> color = new List<Color>();

            // The short form sorts by season, then takes the first ten, so it keeps the ten latest
            // seasons.
            List<TeamStats> ListOfStats = (full)
                ? Team.StatsList.OrderByDescending(x => x.Season).ToList()
                : Team.StatsList.OrderByDescending(x => x.Season).ToList().Take(10).ToList();

            // The current season's stats go to the top, so the short table can hold eleven rows.
            ListOfStats.Insert(0, Team.Stats);

            foreach (TeamStats data in ListOfStats)
            {
                // One row has nine cells, matching the nine headers, widths and gravities below. A
                // plus sign is added to a plus-minus of zero or more.
                formatedStats.Add(new string[]{
                    data.Season,
                    data.Win.ToString(),
                    data.Loss.ToString(),
                    data.OTL.ToString(),
                    data.Points.ToString(),
                    (data.PlusMinus >= 0) ? "+" + data.PlusMinus.ToString() : data.PlusMinus.ToString(),
                    data.GF.ToString(),
                    data.GA.ToString(),
                    data.Result.ToShotTeamResult()
                });

                // Each playoff result listed here adds one chip colour: white for no playoffs or
                // no result, and a motivation colour for each round reached.
                if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.DidNotPlayoff || data.Result == Hockey_Legacy_2.Enumerable.TeamResult.Null)
                {
                    color.Add(Color.White);
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.FirstRoundLoser)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.Low));
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.SecondRoundLoser)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.FinalLoss));
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.ConferenceFinalLoser)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.NoChance));
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.FinalLoser)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.Medium));
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.Champion)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.High));
                }
                else if (data.Result == Hockey_Legacy_2.Enumerable.TeamResult.PresidentTrophy)
                {
                    color.Add(Link.GetMotivationColor(Hockey_Legacy_2.Enumerable.Motivation.Normal));
                }

            }

            // Column widths, in the same order as the headers: year, W, L, OTL, PTS, +/-, GF, GA
            // and RESULT.
            int[] textWidth = { 75, 25, 25, 25, 35, 35, 35, 35, 100 };

            DesignLibrary_Tutorial.Helpers.StringList holder = new DesignLibrary_Tutorial.Helpers.StringList(formatedStats);

            ResponsiveDataTable table = new ResponsiveDataTable(View);
            table.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.Header = new string[] { "YEAR", "W", "L", "OTL", "PTS", "+/-", "GF", "GA", "RESULT" };
            table.Width = textWidth;
            // Both row backgrounds are white, so the rows do not alternate in colour.
            table.BackgroundColorAlternate = Color.White;
            table.BackgroundColorPair = Color.White;
            table.TextColor = Color.Black;
            table.Holder = holder;
            // Scrolling is turned off for the table, which sits inside the page's own scrolling
            // body.
            table.DisableScroll = true;

            // Column 8, the RESULT column, gets the chip colours built above, in row order.
            table.AddChip(8, color);

            table.Build(dataLayout);

            return dataLayout;
        }

        /// <summary>
        /// The Home item comes from the up arrow turned on in OnCreate, and it closes this screen;
        /// other items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true lets the menu be displayed, though no items are added to it here.
            return true;
        }

        void LoadBackDrop() { }
    }
}
