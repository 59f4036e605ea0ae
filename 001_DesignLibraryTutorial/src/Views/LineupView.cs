/*
 * Builds the lineup screens of a hockey team in code, on Android, from the static data reached
 * through Link. Build1 fills the forward page and Build2 the defence and goalie page for the
 * user's team. Build3 fills a read-only page for any other team, chosen from a popup menu. All
 * state lives in static properties, so Reset must run with the host view before any Build, and
 * Clear drops the references afterwards. On the user's pages, tapping two cards swaps their
 * players in Link.UserTeam.LineUp and refreshes the rating bars through
 * UpdateLineupCircularOverall. The Best Lines button of the options dialog runs Approved_Click,
 * which has the lineup rebuild itself and redraws every section in place.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;



namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// One static instance serves the whole process, so building a page replaces the references a
    /// previous build left in these properties. Handlers attached earlier read the properties when
    /// they fire, not when they were attached.
    /// </summary>
    public static class LineupView
    {
        /// <summary>
        /// Screen density read in Reset and used to turn dp values into pixels through
        /// Convert.ToInt32, which rounds halves to even. For example, at a density of 2.75, 10 * DP
        /// is 27.5 and becomes 28 pixels.
        /// </summary>
        private static float DP { get; set; }
        private static LinearLayout Layout { get; set; }
        private static Context Context { get; set; }
        /// <summary>
        /// Cards that receive forward clicks. Indexes 0 to 11 hold the four lines in the order LW,
        /// C, RW, and one card per scratched skater follows them. SetOffensiveLine clears the list,
        /// so SetOffensiveScratch must run after it or the scratch cards are lost from it.
        /// </summary>
        private static List<LineupCard> FowardLineupCardList { get; set; }
        /// <summary>
        /// Rating bars of the forward page's team card. GetTeamOverallLayout clears and refills
        /// this list, and UpdateLineupCircularOverall refreshes every bar in it.
        /// </summary>
        private static List<CircularProgressBar> LineupOverallListOffense { get; set; }
        /// <summary>
        /// Rating bars of the defence page's team card. Build2 clears and refills this list.
        /// </summary>
        private static List<CircularProgressBar> LineupOverallListDefense { get; set; }
        /// <summary>
        /// Cards that receive defence clicks. The six pair slots come first, in the order pair 1
        /// left, pair 1 right, and so on up to pair 3. Each scratched goalie card added by
        /// SetDefensiveScratch follows them.
        /// </summary>
        private static List<LineupCard> DefenseLineupCardList { get; set; }
        /// <summary>
        /// Cards that receive goalie clicks. SetDefensiveScratch clears the list and adds the
        /// goalie chart entries from index 2 onward, then SetGoalieLine appends G1 and G2. For that
        /// reason the backups always come before the two main cards.
        /// </summary>
        private static List<LineupCard> GoalieLineupCardList { get; set; }
        /// <summary>
        /// Options dialog made by SetLineupAlert during Build1. Taps on the team info area of
        /// either user page show it, but only once Build1 has created it.
        /// </summary>
        private static FlatDialog AlertOffense { get; set; }
        /// <summary>
        /// The dialog shown most recently. Approved_Click reads it so it can close that dialog
        /// after redrawing the lineup.
        /// </summary>
        private static FlatDialog ActiveAlert { get; set; }
        /// <summary>
        /// Root view given to Reset. Every FindViewById call and the Context of every new widget
        /// come from here.
        /// </summary>
        private static View View { get; set; }
        /// <summary>
        /// Containers that Build1 and Build2 create and that Approved_Click empties and refills.
        /// Each stays null until its page has been built, and Approved_Click logs the ones that are
        /// missing.
        /// </summary>
        private static LinearLayout OffensiveLineLayout { get; set; }
        private static LinearLayout OffensiveScratchLayout { get; set; }
        private static LinearLayout DefensiveLineLayout { get; set; }
        private static LinearLayout DefensiveScratchLayout { get; set; }
        private static LinearLayout GoalieLineLayout { get; set; }
        /// <summary>
        /// Content layout of the defence page, stored at the end of Build2. Approved_Click appends
        /// a new goalie container here when GoalieLineLayout is null.
        /// </summary>
        private static LinearLayout LayoutBuild2 { get; set; }
        /// <summary>
        /// Cards for the first two goalie chart entries, stored so that the auto rotation switch in
        /// Build2 can enable or disable them after the page is built. Each SetGoalieLine call
        /// replaces them.
        /// </summary>
        private static LineupCard G1 { get; set; }
        private static LineupCard G2 { get; set; }

        /// <summary>
        /// Nulls the stored views, dialogs and lists so they no longer hold widgets and their
        /// Context. The lists nulled here come back only through Reset, so Reset must run before
        /// any later Build.
        /// </summary>
        public static void Clear()
        {
            Layout = null;
            Context = null;
            FowardLineupCardList = null;
            LineupOverallListDefense = null;
            LineupOverallListOffense = null;
            DefenseLineupCardList = null;
            GoalieLineLayout = null;
            AlertOffense = null;
            ActiveAlert = null;
            OffensiveLineLayout = null;
            OffensiveScratchLayout = null;
            DefensiveLineLayout = null;
            DefensiveScratchLayout = null;
            LayoutBuild2 = null;
            G1 = null;
            G2 = null;
        }

        /// <summary>
        /// Must run before Build or any handler. It stores the root view and its Context and reads
        /// the display density into DP. It then creates each card or bar list that is null, leaving
        /// an existing list and its contents as they are, so calling it again does not empty
        /// anything.
        /// </summary>
        public static void Reset(View view)
        {
            View = view;
            Context = view.Context;       
            DP = Context.Resources.DisplayMetrics.Density;
            if (FowardLineupCardList == null)
                FowardLineupCardList = new List<LineupCard>();
            if (LineupOverallListOffense == null)
                LineupOverallListOffense = new List<CircularProgressBar>();
            if (LineupOverallListDefense == null)
                LineupOverallListDefense = new List<CircularProgressBar>();
            if (DefenseLineupCardList == null)
                DefenseLineupCardList = new List<LineupCard>();
            if (GoalieLineupCardList == null)
                GoalieLineupCardList = new List<LineupCard>();
        }

        /// <summary>
        /// Dispatches on the page number: 1 builds the forward page, 2 the defence and goalie page,
        /// 3 the other-teams page. Any other value builds nothing.
        /// </summary>
        public static void Build(int fragment)
        {
            if (fragment == 1)
                Build1();
            else if (fragment == 2)
                Build2();
            else if (fragment == 3)
                Build3();
        }

        /// <summary>
        /// Handles only page 1. It empties FragmentLineup2 as well as FragmentLineup1 and returns
        /// FragmentLineup1 for Build1 to fill. Any other number returns null and leaves the view
        /// untouched.
        /// </summary>
        public static LinearLayout SetActiveView(int fragment)
        {
            LinearLayout content = null;
            if (fragment == 1)
            {
                View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup2).RemoveAllViews();
                content = View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup1);
                content.RemoveAllViews();
            }

            return content;
        }

        /// <summary>
        /// Returns a new full-width banner holding the offseason read-only notice. Build1 puts it
        /// at the top of the page when Link.Today.Offseason is set. The padding here is in raw
        /// pixels, not scaled by DP.
        /// </summary>
        public static LinearLayout GetAlertBanner()
        {
            LinearLayout alertBanner = new LinearLayout(View.Context)
            {
                Orientation = Orientation.Horizontal,
            };
            alertBanner.SetPadding(5, 10, 5, 10);
            alertBanner.SetGravity(GravityFlags.Center);
            alertBanner.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            alertBanner.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFB300"));

            TextView lockedText = new TextView(View.Context)
            {
                Text = "Lineups are read-only during the offseason"
            };
            lockedText.SetPadding(0, 0, 10, 0);

            alertBanner.AddView(lockedText);
            return alertBanner;
        }

        /// <summary>
        /// Builds the user's team summary for the forward page: a logo tile, three rating bars, and
        /// a line with cap space and status. It clears LineupOverallListOffense before adding the
        /// new bars, so after a rebuild the refresh list holds only the bars that are on screen.
        /// </summary>
        public static LinearLayout GetTeamOverallLayout()
        {
            LinearLayout teamCardHolder = new LinearLayout(View.Context, null, Resource.Attribute.HLMCard)
            {
                Orientation = Orientation.Vertical
            };
            LineupOverallListOffense.Clear();
            TextView info = new TextView(View.Context);

            LinearLayout teamCard = new LinearLayout(View.Context);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            teamCard.Orientation = Orientation.Horizontal;
            teamCard.WeightSum = 1;
            SquareLayout teamIcon = new SquareLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            teamIcon.LayoutParameters = param;
            teamIcon.SetBackgroundColor(Link.PrimaryColor);
            teamIcon.SetGravity(GravityFlags.Center);
            // The same 10 dp on every side; at a density of 2, each side gets 20 pixels.
            teamIcon.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));

            var teamLogo = LayoutFactory.ImageViewBuilder(View.Context, Link.UserTeam.ID, false);
            teamLogo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(DP * 50), Convert.ToInt32(DP * 50));
            teamIcon.AddView(teamLogo);
            // Tapping the logo opens TeamCardActivity and passes the team ID as a string under the
            // key "0". The player card activities below use the same key.
            teamIcon.Click += delegate {
                var teamCardIntent = new Intent(View.Context, typeof(TeamCardActivity));
                teamCardIntent.PutExtra("0", Link.UserTeam.ID.ToString());
                View.Context.StartActivity(teamCardIntent);
            };

            LinearLayout teamInfoSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            param.Weight = 1;
            teamInfoSection.LayoutParameters = param;
            teamInfoSection.Orientation = Orientation.Horizontal;
            teamInfoSection.WeightSum = 1;
            teamInfoSection.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), 0, Convert.ToInt32(10 * DP));
            // Tapping the info area opens the options dialog only outside the offseason and only
            // after SetLineupAlert has set AlertOffense. ActiveAlert is set first so that
            // Approved_Click can close the dialog later.
            teamInfoSection.Click += delegate {
                if (!Link.Today.Offseason)
                    if (AlertOffense != null)
                    {
                        ActiveAlert = AlertOffense;
                        AlertOffense.Show();
                    }
            };

            LinearLayout teamInfoLayout = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            // teamInfoSection has a WeightSum of 1, so this column gets 0.6 of its width and the
            // button column gets 0.1. The remaining 0.3 is left to no child.
            param.Weight = 0.6f;
            teamInfoLayout.LayoutParameters = param;
            teamInfoLayout.Orientation = Orientation.Vertical;
            teamInfoLayout.WeightSum = 1;

            LinearLayout teamInfoButtonSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            param.Weight = 0.1f;
            teamInfoButtonSection.LayoutParameters = param;
            teamInfoButtonSection.SetGravity(GravityFlags.Center);
            TextView optionBtn = new TextView(View.Context);
            optionBtn.Text = "settings";
            optionBtn.SetTextColor(Android.Graphics.Color.White);
            optionBtn.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
            optionBtn.SetBackgroundColor(Link.PrimaryColor);
            // The label is drawn in MainActivity.IconFont. The button is Gone during the
            // offseason, the same condition under which the info tap does nothing.
            optionBtn.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            optionBtn.SetPadding(8, 8, 8, 8);
            optionBtn.Visibility = (Link.Today.Offseason ? ViewStates.Gone : ViewStates.Visible);
            teamInfoButtonSection.AddView(optionBtn);

            LinearLayout teamInfoCircularSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            // The vertical split of teamInfoLayout: the bar row takes 0.8 of the height and the
            // text row below it takes 0.2.
            param.Weight = 0.8f;
            teamInfoCircularSection.LayoutParameters = param;
            teamInfoCircularSection.WeightSum = 1;
            teamInfoCircularSection.Orientation = Orientation.Horizontal;

            LinearLayout overallSection = new LinearLayout(View.Context);
            LinearLayout offenseSection = new LinearLayout(View.Context);
            LinearLayout defenseSection = new LinearLayout(View.Context);
            // One LayoutParams object is shared by all three bar sections, each 0.3 of the row, so
            // changing it later changes all three at once.
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
            param.Weight = 0.3f;
            overallSection.LayoutParameters = param;
            overallSection.SetGravity(GravityFlags.Center);
            offenseSection.LayoutParameters = param;
            offenseSection.SetGravity(GravityFlags.Center);
            defenseSection.LayoutParameters = param;
            defenseSection.SetGravity(GravityFlags.Center);
            // The bar in overall shows Offense labelled OFF, offense shows Defense labelled DEF,
            // and defense shows Goaltending labelled GOA. UpdateLineupCircularOverall picks each
            // value by these label texts, so the labels and that method must stay in step.
            CircularProgressBar overall = new CircularProgressBar(View, overallSection, Link.UserTeam.Offense, "OFF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            CircularProgressBar offense = new CircularProgressBar(View, offenseSection, Link.UserTeam.Defense, "DEF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            CircularProgressBar defense = new CircularProgressBar(View, defenseSection, Link.UserTeam.Goaltending, "GOA", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            LineupOverallListOffense.Add(overall);
            LineupOverallListOffense.Add(offense);
            LineupOverallListOffense.Add(defense);

            LinearLayout teamInfoTextSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            param.Weight = 0.2f;
            teamInfoTextSection.LayoutParameters = param;
            teamInfoTextSection.Orientation = Orientation.Horizontal;
            teamInfoTextSection.WeightSum = 1;
            teamInfoTextSection.SetGravity(GravityFlags.CenterVertical);

            teamInfoCircularSection.AddView(overallSection);
            teamInfoCircularSection.AddView(offenseSection);
            teamInfoCircularSection.AddView(defenseSection);

            TextView teamInfoText = new TextView(View.Context);
            // The top padding of 0.5 dp rounds to 1 pixel at a density of 2.75 (1.375) and to 2
            // pixels at a density of 3 (1.5, rounded to even).
            teamInfoText.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(0.5 * DP), 0, 0);
            teamInfoText.Text = "Cap space: " + Conv.ToString(Link.UserTeam.CapSpace) + "\t Status: " + Link.UserTeam.Status;
            teamInfoText.SetTextSize(Android.Util.ComplexUnitType.Dip, 10);

            teamInfoTextSection.AddView(teamInfoText);

            teamCard.AddView(teamIcon);
            teamInfoLayout.AddView(teamInfoCircularSection);
            teamInfoLayout.AddView(teamInfoTextSection);
            teamInfoSection.AddView(teamInfoLayout);
            teamInfoSection.AddView(teamInfoButtonSection);
            teamCard.AddView(teamInfoSection);

            teamCardHolder.AddView(teamCard);

            return teamCardHolder;

        }

        /// <summary>
        /// Creates the options dialog for the forward page and stores it in AlertOffense, replacing
        /// any earlier one. The buttons go to FlatDialog in the order Best Lines, Go to Roster
        /// Move, Cancel. Best Lines runs Approved_Click. The roster button closes the dialog and
        /// then switches MainActivity to the roster move page.
        /// </summary>
        public static void SetLineupAlert()
        {
            List<Button> buttons = new List<Button>();
            var cancel = new Button(View.Context);
            cancel.Text = "Cancel";
            cancel.SetTextColor(Link.PrimaryColor);
            cancel.SetBackgroundColor(Android.Graphics.Color.White);

            // Each of the two filled buttons gets its own rounded GradientDrawable in
            // Link.PrimaryColor with a corner radius of 45. Cancel instead keeps a flat white
            // background.
            GradientDrawable bestLinesButtonShape = new GradientDrawable();
            bestLinesButtonShape.SetShape(ShapeType.Rectangle);
            bestLinesButtonShape.SetColor(Link.PrimaryColor);
            bestLinesButtonShape.SetCornerRadius(45);
            var bestLines = new Button(View.Context);
            bestLines.Text = "Best Lines";
            bestLines.SetTextColor(Android.Graphics.Color.White);
            bestLines.Background = bestLinesButtonShape;


            GradientDrawable gmRosterButtonShape = new GradientDrawable();
            gmRosterButtonShape.SetShape(ShapeType.Rectangle);
            gmRosterButtonShape.SetColor(Link.PrimaryColor);
            gmRosterButtonShape.SetCornerRadius(45);
            var gmRoster = new Button(View.Context);
            gmRoster.Text = "Go to Roster Move";
            gmRoster.SetTextColor(Android.Graphics.Color.White);
            gmRoster.Background = gmRosterButtonShape;

            buttons.Add(bestLines);
            buttons.Add(gmRoster);
            buttons.Add(cancel);

            // The dialog is attached to the foreground Activity that CrossCurrentActivity reports,
            // and View is passed along as well.
            AlertOffense = new FlatDialog(CrossCurrentActivity.Current.Activity, View, buttons, "What would you like to do?");

            cancel.Click += delegate {
                AlertOffense.Dismiss();
            };

            gmRoster.Click += delegate {
                AlertOffense.Dismiss();
                MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone, false);
            };

            bestLines.Click += Approved_Click;

        }

        /// <summary>
        /// Click handler for Best Lines in both options dialogs. It asks the user's lineup to
        /// rebuild itself with SetLineUp(false), then empties and redraws each section whose
        /// container exists. Next it attaches handlers to the new cards and refreshes the rating
        /// bars. Last, it closes the dialog recorded in ActiveAlert.
        /// </summary>
        private static void Approved_Click(object sender, EventArgs e)
        {
            // If SetLineUp throws, the goalie counts (all goalies and those OnRoster) are logged
            // and the exception is thrown again. No redraw happens in that case.
            try
            {
                Link.UserTeam.LineUp.SetLineUp(false);
            }
            catch (Exception ex)
            {
                Link.FirebaseHelper.Log("GoalieListCount " + Link.UserTeam.LineUp.GoalieList.Count());
                Link.FirebaseHelper.Log("GoalieListCountOnRoster " + Link.UserTeam.LineUp.GoalieList.Where(x => x.OnRoster).Count());
                Link.FirebaseHelper.Log("GoalieListCount " + Link.UserTeam.LineUp.GoalieList.Count());
                Link.FirebaseHelper.Log("GoalieListCount " + Link.UserTeam.LineUp.GoalieList.Count());
                throw ex;
            }


            // Both forward containers exist only after Build1 has run; otherwise each missing one
            // is logged and the forward sections are left as they are. The line is redrawn before
            // the scratches because SetOffensiveLine clears FowardLineupCardList.
            if (OffensiveLineLayout != null && OffensiveScratchLayout != null)
            {
                OffensiveLineLayout.RemoveAllViews();
                SetOffensiveLine(OffensiveLineLayout);
                OffensiveScratchLayout.RemoveAllViews();
                SetOffensiveScratch(OffensiveScratchLayout);
            }
            else
            {
                if (OffensiveLineLayout == null)
                {
                    Link.FirebaseHelper.LogException("OffensiveLineLayout is null");
                }
                if (OffensiveScratchLayout == null)
                {
                    Link.FirebaseHelper.LogException("OffensiveScratchLayout is null");
                }


            }

            // The defence pair is redrawn before its scratches because SetDefensiveLine clears
            // DefenseLineupCardList. The scratches also run before the goalie line, because
            // SetDefensiveScratch clears GoalieLineupCardList, to which SetGoalieLine then appends
            // G1 and G2.
            if (DefensiveScratchLayout != null && DefensiveLineLayout != null)
            {
                DefensiveLineLayout.RemoveAllViews();
                SetDefensiveLine(DefensiveLineLayout);
                DefensiveScratchLayout.RemoveAllViews();
                SetDefensiveScratch(DefensiveScratchLayout);
            }
            else
            {
                if (DefensiveLineLayout == null)
                {
                    Link.FirebaseHelper.LogException("DefensiveLineLayout is null");
                }
                if (DefensiveScratchLayout == null)
                {
                    Link.FirebaseHelper.LogException("DefensiveScratchLayout is null");
                }
            }


            // When the goalie container exists it is emptied and refilled in place, which also
            // replaces G1 and G2 with the new cards.
            if (GoalieLineLayout != null)
            {
                GoalieLineLayout.RemoveAllViews();
                SetGoalieLine(GoalieLineLayout);
            }


            else
            {
                // Without a goalie container, a new one is built and appended to LayoutBuild2. If
                // Build2 has never run, LayoutBuild2 is null, AddView throws, and the message is
                // logged instead.
                try
                {
                    GoalieLineLayout = new LinearLayout(Context);
                    GoalieLineLayout.Orientation = Orientation.Vertical;
                    GoalieLineLayout.RemoveAllViews();
                    SetGoalieLine(GoalieLineLayout);
                    LayoutBuild2.AddView(GoalieLineLayout);
                }
                catch (Exception exception)
                {
                    Link.FirebaseHelper.LogException($"GoalieLineLayout is null: {exception.Message}");
                }

            }




            // The cards were just recreated, so their click handlers must be attached again. Each
            // lambda captures its own lc, because foreach declares a new variable for every pass.
            foreach (var lc in FowardLineupCardList)
            {
                lc.Card.LongClick += (sender2, e2) => FowardLineupCard_LongClick(sender2, e2, lc);

                lc.Card.Click += (sender2, e2) => FowardLineupCard_Card_Click(sender2, e2, lc);
            }

            foreach (var lc in DefenseLineupCardList)
            {
                lc.Card.LongClick += (sender2, e2) => DefenseCard_LongClick(sender2, e2, lc);

                lc.Card.Click += (sender2, e2) => DefenseCard_Click(sender2, e2, lc);
            }

            foreach (var lc in GoalieLineupCardList)
            {
                lc.Card.LongClick += (sender2, e2) => GoalieCard_LongClick(sender2, e2, lc);

                lc.Card.Click += (sender2, e2) => GoalieCard_Click(sender2, e2, lc);
            }

            // The rebuilt lineup can change team ratings, so the bars on both user pages are
            // refreshed.
            LineupView.UpdateLineupCircularOverall();

            // Closes the dialog recorded by the last info or card tap. The null-conditional call
            // covers the case where no dialog has been shown yet.
            ActiveAlert?.Dismiss();
        }

        /// <summary>
        /// Clears FowardLineupCardList and fills the given layout with four rows, each holding
        /// three cards a third of the row wide for LW, C and RW. Slots come from FirstLine through
        /// ForthLine by way of GetPlayerFromLineup, so a line with fewer than three skaters shows
        /// empty cards at its end.
        /// </summary>
        private static void SetOffensiveLine(LinearLayout layout)
        {   
            FowardLineupCardList.Clear();
            if (Link.UserTeam.LineUp == null)
                Link.FirebaseHelper.Log(MainActivity.ActivePage, "SetOffensiveLine", "Team.Linup is null");

            LinearLayout line1 = new LinearLayout(View.Context);
            line1.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            line1.WeightSum = 1;
            line1.LayoutParameters = param;
            // Only the 10 dp top padding takes effect here, because Left, Right and Bottom are
            // layout positions and read 0 on a view that has not been laid out yet.
            line1.SetPadding(line1.Left, System.Convert.ToInt32(10f * DP), line1.Right, line1.Bottom);
            // The int array passed to each card is {group, line, slot}. Group 0 marks forwards,
            // line runs from 0 to 3, and slot is 0 for LW, 1 for C and 2 for RW. SetDefensiveLine
            // uses group 1, and scratch cards use {2, 0, 0}.
            LineupCard L1LW = new LineupCard(View.Context, line1, GetPlayerFromLineup(Link.UserTeam.LineUp.FirstLine, 0), GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
            LineupCard L1C = new LineupCard(View.Context, line1, GetPlayerFromLineup(Link.UserTeam.LineUp.FirstLine, 1), GravityFlags.Center, 0.33333333f, new int[3] { 0, 0, 1 });
            LineupCard L1RW = new LineupCard(View.Context, line1, GetPlayerFromLineup(Link.UserTeam.LineUp.FirstLine, 2), GravityFlags.Right, 0.33333333f, new int[3] { 0, 0, 2 });
            // Cards are added in slot order, so the tap handlers later read any selected pair in
            // this order rather than in the order they were tapped.
            FowardLineupCardList.Add(L1LW);
            FowardLineupCardList.Add(L1C);
            FowardLineupCardList.Add(L1RW);
            layout.AddView(line1);

            LinearLayout line2 = new LinearLayout(View.Context);
            line2.Orientation = Orientation.Horizontal;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            line2.WeightSum = 1;
            line2.LayoutParameters = param;
            line2.SetPadding(line2.Left, System.Convert.ToInt32(10f * DP), line2.Right, line2.Bottom);
            // Second line: for example, the centre card here carries {0, 1, 1}.
            LineupCard L2LW = new LineupCard(View.Context, line2, GetPlayerFromLineup(Link.UserTeam.LineUp.SecondLine, 0), GravityFlags.Left, 0.33333333f, new int[3] { 0, 1, 0 });
            LineupCard L2C = new LineupCard(View.Context, line2, GetPlayerFromLineup(Link.UserTeam.LineUp.SecondLine, 1), GravityFlags.Center, 0.33333333f, new int[3] { 0, 1, 1 });
            LineupCard L2RW = new LineupCard(View.Context, line2, GetPlayerFromLineup(Link.UserTeam.LineUp.SecondLine, 2), GravityFlags.Right, 0.33333333f, new int[3] { 0, 1, 2 });
            FowardLineupCardList.Add(L2LW);
            FowardLineupCardList.Add(L2C);
            FowardLineupCardList.Add(L2RW);
            layout.AddView(line2);

            LinearLayout line3 = new LinearLayout(View.Context);
            line3.Orientation = Orientation.Horizontal;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            line3.WeightSum = 1;
            line3.LayoutParameters = param;
            line3.SetPadding(line3.Left, System.Convert.ToInt32(10f * DP), line3.Right, line3.Bottom);
            LineupCard L3LW = new LineupCard(View.Context, line3, GetPlayerFromLineup(Link.UserTeam.LineUp.ThirdLine, 0), GravityFlags.Left, 0.33333333f, new int[3] { 0, 2, 0 });
            LineupCard L3C = new LineupCard(View.Context, line3, GetPlayerFromLineup(Link.UserTeam.LineUp.ThirdLine, 1), GravityFlags.Center, 0.33333333f, new int[3] { 0, 2, 1 });
            LineupCard L3RW = new LineupCard(View.Context, line3, GetPlayerFromLineup(Link.UserTeam.LineUp.ThirdLine, 2), GravityFlags.Right, 0.33333333f, new int[3] { 0, 2, 2 });
            FowardLineupCardList.Add(L3LW);
            FowardLineupCardList.Add(L3C);
            FowardLineupCardList.Add(L3RW);
            layout.AddView(line3);

            LinearLayout line4 = new LinearLayout(View.Context);
            line4.Orientation = Orientation.Horizontal;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            line4.WeightSum = 1;
            line4.LayoutParameters = param;
            line4.SetPadding(line4.Left, System.Convert.ToInt32(10f * DP), line4.Right, line4.Bottom);
            // If ForthLine holds only two skaters, GetPlayerFromLineup(ForthLine, 2) returns null
            // and the RW card at index 11 is empty. Tapping that card and then a filled one takes
            // the empty-case path in FowardLineupCard_Card_Click.
            LineupCard L4LW = new LineupCard(View.Context, line4, GetPlayerFromLineup(Link.UserTeam.LineUp.ForthLine, 0), GravityFlags.Left, 0.33333333f, new int[3] { 0, 3, 0 });
            LineupCard L4C = new LineupCard(View.Context, line4, GetPlayerFromLineup(Link.UserTeam.LineUp.ForthLine, 1), GravityFlags.Center, 0.33333333f, new int[3] { 0, 3, 1 });
            LineupCard L4RW = new LineupCard(View.Context, line4, GetPlayerFromLineup(Link.UserTeam.LineUp.ForthLine, 2), GravityFlags.Right, 0.33333333f, new int[3] { 0, 3, 2 });
            FowardLineupCardList.Add(L4LW);
            FowardLineupCardList.Add(L4C);
            FowardLineupCardList.Add(L4RW);
            layout.AddView(line4);
        }

        /// <summary>
        /// Adds one row with two half-width cards for GoalieChart[0] and GoalieChart[1] and stores
        /// them in G1 and G2. It appends them to GoalieLineupCardList without clearing it. While
        /// AutoRotation is on, both cards are disabled, and GoalieCard_Click separately refuses
        /// changes.
        /// </summary>
        private static void SetGoalieLine(LinearLayout layout)
        {
            LinearLayout goalieLine = new LinearLayout(View.Context);
            goalieLine.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            goalieLine.WeightSum = 1;
            goalieLine.LayoutParameters = param;
            goalieLine.SetPadding(goalieLine.Left, System.Convert.ToInt32(10f * DP), goalieLine.Right, goalieLine.Bottom);
            // Both goalie cards carry {0, 0, 0}. Goalie swaps go through Link.SwitchGoalie with
            // the two players, not through these arrays.
            G1 = new LineupCard(View.Context, goalieLine, Link.UserTeam.LineUp.GoalieChart[0], GravityFlags.Left, 0.5f, new int[3] { 0, 0, 0 });
            G2 = new LineupCard(View.Context, goalieLine, Link.UserTeam.LineUp.GoalieChart[1], GravityFlags.Right, 0.5f, new int[3] { 0, 0, 0 });
            GoalieLineupCardList.Add(G1);
            GoalieLineupCardList.Add(G2);

            if (Link.UserTeam.LineUp.AutoRotation)
            {
                G1.Disable();
                G2.Disable();
            }


            layout.AddView(goalieLine);
        }

        /// <summary>
        /// Adds a Scratched header and one row with a card a third wide for each non-null,
        /// non-goalie entry in LineUp.Scratch. Each card is appended to FowardLineupCardList so
        /// scratched skaters can be swapped into the lines. With no such entry, the row becomes
        /// Invisible and keeps its height, while the header becomes Gone.
        /// </summary>
        private static void SetOffensiveScratch(LinearLayout layout)
        {
            Block blockOffenseScratch = new Block(View.Context, layout, "Scratched", Link.SecondaryColor, Android.Graphics.Color.White);
            LinearLayout lineScratch = new LinearLayout(View.Context);
            lineScratch.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lineScratch.WeightSum = 1;
            lineScratch.LayoutParameters = param;
            lineScratch.SetPadding(lineScratch.Left, System.Convert.ToInt32(10f * DP), lineScratch.Right, lineScratch.Bottom);
            bool show = false;
            // For example, with Scratch holding a skater, a null and a goalie, only the skater
            // appears here. The goalie appears on the defence page through SetDefensiveScratch.
            foreach (var scratch in Link.UserTeam.LineUp.Scratch.Where(x => x != null && x.Position != Position.G))
            {
                show = true;
                LineupCard lc = new LineupCard(View.Context, lineScratch, scratch, GravityFlags.Left, 0.33333333f, new int[3] { 2, 0, 0 });
                FowardLineupCardList.Add(lc);
            }

            if (!show)
            {
                lineScratch.Visibility = ViewStates.Invisible;
                blockOffenseScratch.SetVisibility(ViewStates.Gone);
            }

            layout.AddView(lineScratch);
        }

        /// <summary>
        /// Clears DefenseLineupCardList and builds three rows of two half-width cards from
        /// FirstPair, SecondPair and ThirdPair. The cards are added to the list only after all
        /// three rows exist, so indexes 0 to 5 run pair 1 left, pair 1 right, through pair 3 right.
        /// </summary>
        private static void SetDefensiveLine(LinearLayout layout)
        {
            DefenseLineupCardList.Clear();
            LinearLayout pair1 = new LinearLayout(View.Context);
            pair1.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            pair1.WeightSum = 1;
            pair1.LayoutParameters = param;
            pair1.SetPadding(pair1.Left, System.Convert.ToInt32(10f * DP), pair1.Right, pair1.Bottom);

            LinearLayout pair2 = new LinearLayout(View.Context);
            pair2.Orientation = Orientation.Horizontal;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            pair2.WeightSum = 1;
            pair2.LayoutParameters = param;
            pair2.SetPadding(pair2.Left, System.Convert.ToInt32(10f * DP), pair2.Right, pair2.Bottom);

            LinearLayout pair3 = new LinearLayout(View.Context);
            pair3.Orientation = Orientation.Horizontal;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            pair3.WeightSum = 1;
            pair3.LayoutParameters = param;
            pair3.SetPadding(pair3.Left, System.Convert.ToInt32(10f * DP), pair3.Right, pair3.Bottom);

            // The card arrays are {1, pair, side}: group 1 marks defence, pair runs from 0 to 2,
            // and side is 0 for the left card and 1 for the right.
            LineupCard P1LW = new LineupCard(View.Context, pair1, GetPlayerFromLineup(Link.UserTeam.LineUp.FirstPair, 0), GravityFlags.Left, 0.5f, new int[3] { 1, 0, 0 });
            LineupCard P1RW = new LineupCard(View.Context, pair1, GetPlayerFromLineup(Link.UserTeam.LineUp.FirstPair, 1), GravityFlags.Right, 0.5f, new int[3] { 1, 0, 1 });
            layout.AddView(pair1);

            LineupCard P2LW = new LineupCard(View.Context, pair2, GetPlayerFromLineup(Link.UserTeam.LineUp.SecondPair, 0), GravityFlags.Left, 0.5f, new int[3] { 1, 1, 0 });
            LineupCard P2RW = new LineupCard(View.Context, pair2, GetPlayerFromLineup(Link.UserTeam.LineUp.SecondPair, 1), GravityFlags.Right, 0.5f, new int[3] { 1, 1, 1 });
            layout.AddView(pair2);

            LineupCard P3LW = new LineupCard(View.Context, pair3, GetPlayerFromLineup(Link.UserTeam.LineUp.ThirdPair, 0), GravityFlags.Left, 0.5f, new int[3] { 1, 2, 0 });
            LineupCard P3RW = new LineupCard(View.Context, pair3, GetPlayerFromLineup(Link.UserTeam.LineUp.ThirdPair, 1), GravityFlags.Right, 0.5f, new int[3] { 1, 2, 1 });
            layout.AddView(pair3);

            DefenseLineupCardList.Clear();
            DefenseLineupCardList.Add(P1LW);
            DefenseLineupCardList.Add(P1RW);
            DefenseLineupCardList.Add(P2LW);
            DefenseLineupCardList.Add(P2RW);
            DefenseLineupCardList.Add(P3LW);
            DefenseLineupCardList.Add(P3RW);
        }

        /// <summary>
        /// Adds a separator, a Scratched header and one row of cards for the goalie scratches and
        /// backup goalies. The two-argument Block is the form used throughout as a separator
        /// between sections. With no scratched or backup goalie, the row is Invisible and the
        /// header is Gone.
        /// </summary>
        private static void SetDefensiveScratch(LinearLayout layout)
        {
            Block blockGoalieScratch = new Block(View.Context, layout);
            Block blockDefenseScratch = new Block(View.Context, layout, "Scratched", Link.SecondaryColor, Android.Graphics.Color.White);
            LinearLayout lineScratch = new LinearLayout(View.Context);
            lineScratch.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lineScratch.WeightSum = 1;
            lineScratch.LayoutParameters = param;
            lineScratch.SetPadding(lineScratch.Left, System.Convert.ToInt32(10f * DP), lineScratch.Right, lineScratch.Bottom);
            // The goalie list is cleared here, before SetGoalieLine appends G1 and G2. Build2 and
            // Approved_Click therefore both call this method first.
            GoalieLineupCardList.Clear();

            bool show = false;
            // Scratched goalies, null entries excluded, are appended to DefenseLineupCardList, so
            // they take the defence click handlers.
            foreach (var scratch in Link.UserTeam.LineUp.Scratch.Where(x => x != null && x.Position == Position.G))
            {
                show = true;
                LineupCard lc = new LineupCard(View.Context, lineScratch, scratch, GravityFlags.Left, 0.33333333f, new int[3] { 2, 0, 0 });
                DefenseLineupCardList.Add(lc);
            }

            // Every goalie chart entry after the first two counts as a backup. A chart of length 3
            // gives one card, for GoalieChart[2], and a chart of length 2 gives none. Backup cards
            // go to GoalieLineupCardList so they can be swapped with G1 or G2.
            for (int i = 2; i < Link.UserTeam.LineUp.GoalieChart.Length; i++)
            {
                show = true;
                LineupCard lc = new LineupCard(View.Context, lineScratch, Link.UserTeam.LineUp.GoalieChart[i], GravityFlags.Left, 0.33333333f, new int[3] { 2, 0, 0 });
                GoalieLineupCardList.Add(lc);
            }


            if (!show)
            {
                lineScratch.Visibility = ViewStates.Invisible;
                blockDefenseScratch.SetVisibility(ViewStates.Gone);
            }

            layout.AddView(lineScratch);
        }

        /// <summary>
        /// Builds the forward page into FragmentLineup1 after emptying FragmentLineup2. From top to
        /// bottom it adds an optional offseason banner, a separator, the team card, then a
        /// separator for Pro users or a banner from LayoutFactory for others. After that come the
        /// LW/C/RW header, the four lines, a separator, the scratches and a final separator.
        /// Handlers are attached only after SetOffensiveScratch, so the scratch cards get them too.
        /// </summary>
        public static void Build1()
        {

            // Hands off to LayoutFactory.InitialiseErrorActivity and returns when LayoutFactory
            // reports an error state for this view. The check runs again after the page has been
            // emptied.
            if (LayoutFactory.ShouldShowErrorActivity(View))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }

            LayoutFactory.ResetErrorActivity();

            var content = SetActiveView(1);

            // A new list replaces the old one, so cards from a previous build no longer receive
            // clicks through it.
            FowardLineupCardList = new List<LineupCard>();

            if (LayoutFactory.ShouldShowErrorActivity())
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }

            LayoutFactory.ResetErrorActivity();

            // These checks only log. The build continues whatever they find.
            if (View == null)
                Link.FirebaseHelper.LogException("LINEUP BUILD 1 View is null");
            if (Context == null)
                Link.FirebaseHelper.LogException("LINEUP BUILD 1 context is null");

            if (content == null)
                Link.FirebaseHelper.LogException("LINEUP BUILD 1 layout is null");

            if (League.DayList == null)
                Link.FirebaseHelper.LogException("LINEUP BUILD 1 DayList is null: " + League.DayID);

            if (Link.Today.Offseason)
                content.AddView(GetAlertBanner());

            new Block(View.Context, content);

            // The team card sits in an outlined CardView with 15 dp of horizontal padding.
            CardView card = new CardView(View.Context, null, Resource.Attribute.HLMOutlineCard);
            card.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            card.AddView(GetTeamOverallLayout());
            content.AddView(card);

            // Runs after the team card exists and before the user can tap it, so AlertOffense is
            // ready by the first tap on the info area.
            SetLineupAlert();

            // Pro users get a separator. Others get LayoutFactory.GetBanner with 0 as its third
            // argument; Build2 and Build3 pass 1 and 2.
            if (MainActivity.Pro)
            {
                new Block(View.Context, content);
            }
            else
            {
                LayoutFactory.GetBanner(View.Context, content, 0);
            }

            // Column header with the three slot labels at a width factor of 0.93. Each label gets
            // a tooltip with the full position name.
            var offensiveBlock = new Block(View.Context, content, new string[] { "LW", "C", "RW" }, Link.SecondaryColor, Android.Graphics.Color.White, 0.93f);
            offensiveBlock.SetTooltip(offensiveBlock.TextViews, new string[] { "Left Wing", "Center", "Right Wing" }, new int[] { 48, 48, 48 });

            // Kept in a static property so that Approved_Click can empty and refill the forward
            // lines without rebuilding the page.
            OffensiveLineLayout = new LinearLayout(View.Context);
            OffensiveLineLayout.Orientation = Orientation.Vertical;

            SetOffensiveLine(OffensiveLineLayout);

            content.AddView(OffensiveLineLayout);

            new Block(View.Context, content);

            OffensiveScratchLayout = new LinearLayout(View.Context);
            OffensiveScratchLayout.Orientation = Orientation.Vertical;

            SetOffensiveScratch(OffensiveScratchLayout);

            content.AddView(OffensiveScratchLayout);

            new Block(View.Context, content);

            // Wires every forward card, scratches included. A tap selects or swaps, and a long
            // press opens the player card.
            foreach (var lc in FowardLineupCardList)
            {
                lc.Card.LongClick += (sender, e) => FowardLineupCard_LongClick(sender, e, lc);

                lc.Card.Click += (sender, e) => FowardLineupCard_Card_Click(sender, e, lc);
            }
        }

        /// <summary>
        /// Handles a tap on a forward card outside the offseason. It lets the card take the tap,
        /// and once two cards in FowardLineupCardList report Clicked, it clears both selections and
        /// swaps their players in the lineup and on screen. For example, tapping L1LW holding A and
        /// then L3C holding B calls Link.SwitchSkater(A, B), after which L1LW shows B and L3C shows
        /// A.
        /// </summary>
        private static void FowardLineupCard_Card_Click(object sender, EventArgs e, LineupCard lc)
        {
            // During the offseason a tap does nothing at all, not even select the card.
            if (!Link.Today.Offseason)
            {
                lc.OnClick(sender, e);

                // The pair is collected in list order, not tap order: tapping a scratch card first
                // and L2C second still gives L2C as lineupCards[0].
                if (FowardLineupCardList.Count(x => x.Clicked) >= 2)
                {
                    var players = new Hockey_Legacy_2.Model.Player[2];
                    var lineupCards = new LineupCard[2];
                    var i = 0;
                    foreach (var lcs in FowardLineupCardList.Where(x => x.Clicked))
                    {
                        // Both selections are cleared and their backgrounds reset before any swap,
                        // so a failed swap still leaves no card selected.
                        lcs.Clicked = false;
                        lcs.SetBackgroundColor();
                        lineupCards[i] = lcs;
                        players[i++] = lcs.Player;
                    }

                    // One slot is empty: the filled card's skater is moved to the empty card's
                    // Position through the lineup. For example, an empty RW slot at index 11
                    // followed by a scratched skater S calls SwitchSkater(S, slot 11's Position).
                    if (lineupCards[0].Player == null && lineupCards[1].Player != null)//Empty case
                    {
                        Link.UserTeam.LineUp.SwitchSkater((Skater)lineupCards[1].Player, lineupCards[0].Position);
                    }
                    else if (lineupCards[1].Player == null && lineupCards[0].Player != null)//Empty case
                    {
                        Link.UserTeam.LineUp.SwitchSkater((Skater)lineupCards[0].Player, lineupCards[1].Position);
                    }
                    else if (lineupCards[1].Player != null && lineupCards[0].Player != null)//Full case
                    {
                        // Both slots are filled, so the two skaters trade places through
                        // Link.SwitchSkater. When both slots are empty, no lineup call is made,
                        // but the cards are still updated below with nulls.
                        Link.SwitchSkater((Skater)players[0], (Skater)players[1]);
                    }

                    // Each card now shows the other card's former player, which matches whichever
                    // lineup change was made above.
                    lineupCards[0].Update(players[1]);
                    lineupCards[1].Update(players[0]);

                    // A swap can change the team's ratings, so the bars on both user pages are
                    // refreshed.
                    LineupView.UpdateLineupCircularOverall();
                }
            }
        }

        /// <summary>
        /// A long press on a filled card opens PlayerCardActivity with the player's ID under the
        /// key "0". An empty card ignores the long press.
        /// </summary>
        private static void FowardLineupCard_LongClick(object sender, View.LongClickEventArgs e, LineupCard lc)
        {
            if (lc.Player != null)
            {
                var context = View.Context;
                var intent = new Intent(context, typeof(PlayerCardActivity));
                intent.PutExtra("0", lc.Player.ID.ToString());
                context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Builds the defence and goalie page into FragmentLineup2 after emptying FragmentLineup3.
        /// It repeats the team card of GetTeamOverallLayout inline, adds its own options dialog,
        /// then the pairs, goalie scratches and backups, the two main goalies, and an AUTO ROTATION
        /// button. It stores the content in LayoutBuild2 and wires every card.
        /// </summary>
        public static void Build2()
        {
            if (LayoutFactory.ShouldShowErrorActivity(View))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }

            LayoutFactory.ResetErrorActivity();

            // Bars from the previous build are dropped before the new ones are added.
            LineupOverallListDefense.Clear();
            View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup3).RemoveAllViews();
            LinearLayout content = View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup2);
            content.RemoveAllViews();

            // The same offseason banner that GetAlertBanner returns, built inline here.
            if (Link.Today.Offseason)
            {
                LinearLayout alertBanner = new LinearLayout(View.Context)
                {
                    Orientation = Orientation.Horizontal,
                };
                alertBanner.SetPadding(5, 10, 5, 10);
                alertBanner.SetGravity(GravityFlags.Center);
                alertBanner.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                alertBanner.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFB300"));

                TextView lockedText = new TextView(View.Context)
                {
                    Text = "Lineups are read-only during the offseason",
                };

                lockedText.SetPadding(0, 0, 10, 0);

                alertBanner.AddView(lockedText);
                content.AddView(alertBanner);
            }

            // Same density value as DP, read again from the view.
            float positionDP = View.Context.Resources.DisplayMetrics.Density;
            var buttons = new List<Button>();
            var cancel = new Button(View.Context);
            cancel.Text = "Cancel";
            cancel.SetTextColor(Link.PrimaryColor);
            cancel.SetBackgroundColor(Android.Graphics.Color.White);

            GradientDrawable bestLinesButtonShape = new GradientDrawable();
            bestLinesButtonShape.SetShape(ShapeType.Rectangle);
            bestLinesButtonShape.SetColor(Link.PrimaryColor);
            bestLinesButtonShape.SetCornerRadius(45);
            var bestLines = new Button(View.Context);
            bestLines.Text = "Best Lines";
            bestLines.SetTextColor(Android.Graphics.Color.White);
            bestLines.Background = bestLinesButtonShape;


            GradientDrawable gmRosterButtonShape = new GradientDrawable();
            gmRosterButtonShape.SetShape(ShapeType.Rectangle);
            gmRosterButtonShape.SetColor(Link.PrimaryColor);
            gmRosterButtonShape.SetCornerRadius(45);
            var gmRoster = new Button(View.Context);
            gmRoster.Text = "Go to Roster Move";
            gmRoster.SetTextColor(Android.Graphics.Color.White);
            gmRoster.Background = gmRosterButtonShape;

            buttons.Add(bestLines);
            buttons.Add(gmRoster);
            buttons.Add(cancel);


            // This dialog belongs to this page only; the tap on the outer card at the end of
            // Build2 shows it. Its Best Lines button runs the same Approved_Click as the forward
            // page.
            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, View, buttons, "What would you like to do?");

            cancel.Click += delegate {
                alert.Dismiss();
            };

            gmRoster.Click += delegate {
                alert.Dismiss();
                MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone, false);
            };

            bestLines.Click += Approved_Click;


            // New lists, so that cards from an earlier build of this page no longer receive
            // clicks.
            DefenseLineupCardList = new List<LineupCard>();
            GoalieLineupCardList = new List<LineupCard>();

            CardView card = new CardView(View.Context, null, Resource.Attribute.HLMOutlineCard);
            LinearLayout teamCard = new LinearLayout(View.Context, null, Resource.Attribute.HLMCard);
            teamCard.Orientation = Orientation.Vertical;
            TextView info = new TextView(View.Context);

            LinearLayout wraper = new LinearLayout(View.Context);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            wraper.Orientation = Orientation.Horizontal;
            wraper.WeightSum = 1;
            SquareLayout teamIcon = new SquareLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            teamIcon.LayoutParameters = param;
            teamIcon.SetBackgroundColor(Link.PrimaryColor);
            teamIcon.SetGravity(GravityFlags.Center);
            teamIcon.SetPadding(Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP));

            var teamLogo = LayoutFactory.ImageViewBuilder(View.Context, Link.UserTeam.ID, false);
            teamLogo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(positionDP * 50), Convert.ToInt32(positionDP * 50));
            teamIcon.AddView(teamLogo);
            teamIcon.Click += delegate {
                var teamCardIntent = new Intent(View.Context, typeof(TeamCardActivity));
                // Passes Link.UserTeamID here, where Build1's card passes Link.UserTeam.ID.
                teamCardIntent.PutExtra("0", Link.UserTeamID.ToString());
                View.Context.StartActivity(teamCardIntent);
            };

            LinearLayout teamInfoSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            param.Weight = 1;
            teamInfoSection.LayoutParameters = param;
            teamInfoSection.Orientation = Orientation.Horizontal;
            teamInfoSection.WeightSum = 1;
            teamInfoSection.SetPadding(Convert.ToInt32(5 * positionDP), Convert.ToInt32(10 * positionDP), 0, Convert.ToInt32(10 * positionDP));
            // The info area shows AlertOffense, the forward page's dialog, and does so only after
            // Build1 has created it. The outer card shows this page's own dialog.
            teamInfoSection.Click += delegate {
                if (!Link.Today.Offseason)
                {
                    if (AlertOffense != null)
                    {
                        ActiveAlert = AlertOffense;
                        AlertOffense.Show(); 
                    }
                }
            };


            LinearLayout teamInfoLayout = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            param.Weight = 0.6f;
            teamInfoLayout.LayoutParameters = param;
            teamInfoLayout.Orientation = Orientation.Vertical;
            teamInfoLayout.WeightSum = 1;

            LinearLayout teamInfoButtonSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            param.Weight = 0.1f;
            teamInfoButtonSection.LayoutParameters = param;
            teamInfoButtonSection.SetGravity(GravityFlags.Center);
            TextView optionBtn = new TextView(View.Context);
            optionBtn.Text = "settings";
            optionBtn.SetTextColor(Android.Graphics.Color.White);
            optionBtn.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
            optionBtn.SetBackgroundColor(Link.PrimaryColor);
            optionBtn.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            optionBtn.SetPadding(8, 8, 8, 8);
            optionBtn.Visibility = (Link.Today.Offseason ? ViewStates.Gone : ViewStates.Visible);
            teamInfoButtonSection.AddView(optionBtn);

            LinearLayout teamInfoCircularSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            param.Weight = 0.8f;
            teamInfoCircularSection.LayoutParameters = param;
            teamInfoCircularSection.WeightSum = 1;
            teamInfoCircularSection.Orientation = Orientation.Horizontal;

            LinearLayout overallSection = new LinearLayout(View.Context);
            LinearLayout offenseSection = new LinearLayout(View.Context);
            LinearLayout defensetSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
            param.Weight = 0.3f;
            overallSection.LayoutParameters = param;
            overallSection.SetGravity(GravityFlags.Center);
            offenseSection.LayoutParameters = param;
            offenseSection.SetGravity(GravityFlags.Center);
            defensetSection.LayoutParameters = param;
            defensetSection.SetGravity(GravityFlags.Center);
            // The same labels and values as on the forward page, with the bars collected in
            // LineupOverallListDefense so that UpdateLineupCircularOverall refreshes them too.
            CircularProgressBar overall = new CircularProgressBar(View, overallSection, Link.UserTeam.Offense, "OFF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            CircularProgressBar offense = new CircularProgressBar(View, offenseSection, Link.UserTeam.Defense, "DEF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            CircularProgressBar defense = new CircularProgressBar(View, defensetSection, Link.UserTeam.Goaltending, "GOA", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
            LineupOverallListDefense.Add(overall);
            LineupOverallListDefense.Add(offense);
            LineupOverallListDefense.Add(defense);

            LinearLayout teamInfoTextSection = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            param.Weight = 0.2f;
            teamInfoTextSection.LayoutParameters = param;
            teamInfoTextSection.Orientation = Orientation.Horizontal;
            teamInfoTextSection.WeightSum = 1;
            teamInfoTextSection.SetGravity(GravityFlags.CenterVertical);

            teamInfoCircularSection.AddView(overallSection);
            teamInfoCircularSection.AddView(offenseSection);
            teamInfoCircularSection.AddView(defensetSection);

            TextView teamInfoText = new TextView(View.Context);
            teamInfoText.SetPadding(Convert.ToInt32(10 * positionDP), Convert.ToInt32(0.5 * positionDP), 0, 0);
            teamInfoText.Text = "Cap space: " + Conv.ToString(Link.UserTeam.CapSpace) + "\t Status: " + Link.UserTeam.Status;
            teamInfoText.SetTextSize(Android.Util.ComplexUnitType.Dip, 10);

            // A Block with an empty title goes above the card. Build3 uses the same spot to show
            // the selected team's city.
            Block teamNameBlock = new Block(View.Context, content, "");

            teamInfoTextSection.AddView(teamInfoText);

            wraper.AddView(teamIcon);
            teamInfoLayout.AddView(teamInfoCircularSection);
            teamInfoLayout.AddView(teamInfoTextSection);
            teamInfoSection.AddView(teamInfoLayout);

            teamInfoSection.AddView(teamInfoButtonSection);
            wraper.AddView(teamInfoSection);
            teamCard.AddView(wraper);



            card.SetPadding(Convert.ToInt32(15 * positionDP), 0, Convert.ToInt32(15 * positionDP), 0);
            card.AddView(teamCard);
            content.AddView(card);

            if (MainActivity.Pro)
            {
                new Block(View.Context, content);
            }
            else
            {
                LayoutFactory.GetBanner(View.Context, content, 1);
            }

            // Column header with the two defence labels and their tooltips, at the same 0.93 width
            // factor as the forward header.
            var defensiveBlock = new Block(View.Context, content, new String[] { "LD", "RD" }, Link.SecondaryColor, Android.Graphics.Color.White, 0.93f);
            defensiveBlock.SetTooltip(defensiveBlock.TextViews, new string[] { "Left Defense", "Right Defense" }, new int[] { 48, 48, 48 });

            DefensiveLineLayout = new LinearLayout(View.Context);
            DefensiveLineLayout.Orientation = Orientation.Vertical;

            // The order is pairs, then scratches, then goalies, because each step clears or
            // appends to the lists the previous one filled.
            SetDefensiveLine(DefensiveLineLayout);

            content.AddView(DefensiveLineLayout);

            DefensiveScratchLayout = new LinearLayout(View.Context);
            DefensiveScratchLayout.Orientation = Orientation.Vertical;

            SetDefensiveScratch(DefensiveScratchLayout);

            content.AddView(DefensiveScratchLayout);

            new Block(View.Context, content);

            var goalieBlock = new Block(View.Context, content, "Goalie", Link.SecondaryColor, Android.Graphics.Color.White);

            GoalieLineLayout = new LinearLayout(View.Context);
            GoalieLineLayout.Orientation = Orientation.Vertical;

            SetGoalieLine(GoalieLineLayout);

            // A right-aligned row holding the AUTO ROTATION button. It is added to the page after
            // GoalieLineLayout, so it appears below the goalie cards.
            LinearLayout lineupDistribution = new LinearLayout(Context);
            lineupDistribution.SetPadding(10, 20, 10, 20);
            lineupDistribution.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lineupDistribution.SetGravity(GravityFlags.Right);
            MaterialButton lineupChange = new MaterialButton("lineupDistribution", Context);
            lineupChange.SetBackgroundColor(Link.PrimaryColor);
            lineupChange.SetText("AUTO ROTATION");
            lineupChange.Build(lineupDistribution);

            // Every tap builds a new settings dialog from the current lineup values, holding a
            // ratio slider, an Enabled switch and a SAVE button.
            lineupChange.Button.Click += delegate {
                LinearLayout layout = new LinearLayout(Context);
                layout.Orientation = Orientation.Vertical;
                FlatDialog alertDistribution = new FlatDialog(CrossCurrentActivity.Current.Activity, View, layout);
                SeekBar sliderPosition = LayoutFactory.SeekBarFactory(View, layout, "Auto Goalie Rotation", "41 Games", "70 Games", 10);
                // Converts the stored ratio to a slider position as ratio / 0.5 - 2, rounded by
                // Convert.ToInt16. For example, a ratio of 2.5 gives 5 - 2 = 3, and a ratio of 1.0
                // gives 0.
                int previous = Convert.ToInt16((Link.UserTeam.LineUp.GoalieRatio / 0.5f)) - 2;
                sliderPosition.Progress = previous;

                sliderPosition.ProgressChanged += delegate (object sender2, SeekBar.ProgressChangedEventArgs e2) {
                    // The inverse mapping: position * 0.5 + 1, so position 0 means 1.0, position 3
                    // means 2.5, and each step adds 0.5. The value is written to the lineup as the
                    // slider moves.
                    Link.UserTeam.LineUp.GoalieRatio = sliderPosition.Progress * 0.5f + 1;
                };

                LinearLayout layout2 = new LinearLayout(Context);
                layout2.SetPadding(10, 10, 10, 10);
                layout2.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                Switch enabled = new Switch(Context);
                enabled.Text = "Enabled";
                enabled.Gravity = GravityFlags.Left;
                // The switch starts from AutoRotation, and the slider can be used only while the
                // switch is on.
                enabled.Checked = Link.UserTeam.LineUp.AutoRotation;
                sliderPosition.Enabled = enabled.Checked;

                // Toggling writes AutoRotation at once and enables or disables the slider, G1 and
                // G2. G1 and G2 are the cards from the latest SetGoalieLine call. Nothing waits
                // for SAVE.
                enabled.Click += delegate (object sender2, EventArgs e2) {
                    sliderPosition.Enabled = enabled.Checked;
                    Link.UserTeam.LineUp.AutoRotation = enabled.Checked;
                    if (enabled.Checked)
                    {
                        G1.Disable();
                        G2.Disable();
                    }
                    else
                    {
                        G1.Enable();
                        G2.Enable();
                    }
                };

                layout2.AddView(enabled);
                LinearLayout layout3 = new LinearLayout(Context);
                layout3.SetPadding(10, 10, 10, 10);
                layout3.SetGravity(GravityFlags.Right);
                layout3.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                MaterialButton btStop = new MaterialButton("saveGoalieRotation", Context);
                btStop.SetBackgroundColor(Link.PrimaryColor);
                btStop.SetText("SAVE");

                // SAVE only closes the dialog, because the slider and the switch have already
                // written their values.
                btStop.Button.Click += delegate {
                    alertDistribution.Dismiss();
                };

                btStop.Build(layout3);

                layout2.AddView(layout3);
                layout.AddView(layout2);
                // The whole body is assembled before the dialog receives it and is shown.
                alertDistribution.SetBody(layout);
                alertDistribution.Show();
            };

            content.AddView(GoalieLineLayout);
            content.AddView(lineupDistribution);
            // Stored for Approved_Click, which appends a new goalie container here if
            // GoalieLineLayout is missing.
            LayoutBuild2 = content;

            new Block(View.Context, content);

            // Defence cards, including the scratched goalies appended by SetDefensiveScratch, get
            // the defence handlers. Goalie cards, which are the backups followed by G1 and G2, get
            // the goalie handlers.
            foreach (var lc in DefenseLineupCardList)
            {
                lc.Card.LongClick += (sender, e) => DefenseCard_LongClick(sender, e, lc);

                lc.Card.Click += (sender, e) => DefenseCard_Click(sender, e, lc);
            }

            foreach (var lc in GoalieLineupCardList)
            {
                lc.Card.LongClick += (sender, e) => GoalieCard_LongClick(sender, e, lc);

                lc.Card.Click += (sender, e) => GoalieCard_Click(sender, e, lc);
            }

            // Tapping the outer card opens this page's dialog outside the offseason and records it
            // in ActiveAlert so Approved_Click can close it.
            card.Click += delegate {
                if (!Link.Today.Offseason)
                {
                    ActiveAlert = alert;
                    alert.Show();
                }
            };
        }

        /// <summary>
        /// Handles a tap on a goalie card outside the offseason. While AutoRotation is on, it shows
        /// a toast and returns before the card is selected. Once two goalie cards report Clicked,
        /// both selections are cleared and the two goalies are swapped.
        /// </summary>
        private static void GoalieCard_Click(object sender, EventArgs e, LineupCard lc)
        {
            if (!Link.Today.Offseason)
            {
                if (Link.UserTeam.LineUp.AutoRotation)
                {
                    Toast.MakeText(GoalieLineLayout.Context, "Disable auto rotation to change your goaltenders", ToastLength.Long).Show();
                    return;
                }


                lc.OnClick(sender, e);

                // Pairs are read in list order, which puts backups before G1 and G2. Tapping G1
                // and then backup B gives B as lineupCards[0] and G1 as lineupCards[1], so
                // Link.SwitchGoalie receives B's goalie first.
                if (GoalieLineupCardList.Count(x => x.Clicked) >= 2)
                {
                    var players = new Hockey_Legacy_2.Model.Player[2];
                    var lineupCards = new LineupCard[2];
                    var i = 0;
                    foreach (var lcs in GoalieLineupCardList.Where(x => x.Clicked))
                    {
                        lcs.Clicked = false;
                        lcs.SetBackgroundColor();
                        lineupCards[i] = lcs;
                        players[i++] = lcs.Player;
                    }

                    // Goalies are swapped only when both cards hold one. With an empty card, a
                    // toast is shown and the case is logged, and the cleared selections stay
                    // cleared.
                    if (players[0] != null && players[1] != null)//Full case
                    {
                        Link.SwitchGoalie((Goalie)players[0], (Goalie)players[1]);


                        lineupCards[0].Update(players[1]);
                        lineupCards[1].Update(players[0]);

                        LineupView.UpdateLineupCircularOverall();
                    }
                    else
                    {
                        Toast.MakeText(GoalieLineLayout.Context, "An error occured, check your lineup and try again later", ToastLength.Long).Show();
                        Link.FirebaseHelper.LogException("An error occured, check your lineup and try again later");
                    }
                }
            }
        }

        /// <summary>
        /// A long press on a filled goalie card opens that goalie's player card, and an empty card
        /// ignores it.
        /// </summary>
        private static void GoalieCard_LongClick(object sender, View.LongClickEventArgs e, LineupCard lc)
        {
            if (lc.Player != null)
            {
                var context = View.Context;
                var intent = new Intent(context, typeof(PlayerCardActivity));
                intent.PutExtra("0", lc.Player.ID.ToString());
                context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Handles a tap on a defence card outside the offseason, following the same rules as the
        /// forward handler. The pair is read in list order, and one empty slot takes the other
        /// card's skater. For example, tapping P2RW and then P1LW gives lineupCards[0] = P1LW,
        /// because P1LW comes first in DefenseLineupCardList.
        /// </summary>
        private static void DefenseCard_Click(object sender, EventArgs e, LineupCard lc)
        {
            if (!Link.Today.Offseason)
            {
                lc.OnClick(sender, e);

                if (DefenseLineupCardList.Count(x => x.Clicked) >= 2)
                {
                    var players = new Hockey_Legacy_2.Model.Player[2];
                    var lineupCards = new LineupCard[2];
                    var i = 0;
                    foreach (var lcs in DefenseLineupCardList.Where(x => x.Clicked))
                    {
                        lcs.Clicked = false;
                        lcs.SetBackgroundColor();
                        lineupCards[i] = lcs;
                        players[i++] = lcs.Player;
                    }

                    if (lineupCards[0].Player == null && lineupCards[1].Player != null)//Empty case
                    {
                        Link.UserTeam.LineUp.SwitchSkater((Skater)lineupCards[1].Player, lineupCards[0].Position);
                    }
                    else if (lineupCards[1].Player == null && lineupCards[0].Player != null)//Empty case
                    {
                        Link.UserTeam.LineUp.SwitchSkater((Skater)lineupCards[0].Player, lineupCards[1].Position);
                    }
                    else if (lineupCards[1].Player != null && lineupCards[0].Player != null)//Full case
                    {
                        Link.SwitchSkater((Skater)players[0], (Skater)players[1]);
                    }

                    lineupCards[0].Update(players[1]);
                    lineupCards[1].Update(players[0]);

                    LineupView.UpdateLineupCircularOverall();
                }
            }
        }

        /// <summary>
        /// A long press on a filled defence card opens that player's card, and an empty card
        /// ignores it.
        /// </summary>
        private static void DefenseCard_LongClick(object sender, View.LongClickEventArgs e, LineupCard lc)
        {
            if (lc.Player != null)
            {
                var context = View.Context;
                var intent = new Intent(context, typeof(PlayerCardActivity));
                intent.PutExtra("0", lc.Player.ID.ToString());
                context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Injured section of the other-teams page, holding its header, card row and separator, so
        /// hiding this one layout hides the whole section.
        /// </summary>
        private static LinearLayout InjuryLayout { get; set; }
        /// <summary>
        /// Builds a read-only lineup page for a team other than the user's into FragmentLineup3,
        /// after emptying FragmentLineup1. Outside the offseason it shows the first other team by
        /// city and lets a popup menu switch teams by updating the same cards in place. In the
        /// offseason it shows only a centred notice. Taps here never change any lineup.
        /// </summary>
        public static void Build3()
        {
            if (LayoutFactory.ShouldShowErrorActivity(View))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }

            LayoutFactory.ResetErrorActivity();

            View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup1).RemoveAllViews();
            LinearLayout content = View.FindViewById<LinearLayout>(Resource.Id.FragmentLineup3);
            content.RemoveAllViews();

            if (!Link.Today.Offseason)
            {
                // Shows the first team other than the user's, ordered by City. First throws when
                // no other team exists.
                Team team = Link.TeamList.Where(x => x.ID != Link.UserTeamID).OrderBy(x => x.City).First();
                float positionDP = View.Context.Resources.DisplayMetrics.Density;
                // A deferred query ordered like the one above. It is enumerated once, when the
                // menu entries are built.
                var teamList = Link.TeamList.Where(x => x.ID != Link.UserTeamID).OrderBy(x => x.City);
                // Local lists captured by the handlers below. The menu handler refills their cards
                // by index instead of building new ones.
                List<LineupCard> lineupCardList = new List<LineupCard>();
                List<LineupCard> lineupCardScratchList = new List<LineupCard>();
                List<LineupCard> lineupCardListGoalie = new List<LineupCard>();
                List<LineupCard> lineupCardInjuredList = new List<LineupCard>();

                CardView card = new CardView(View.Context, null, Resource.Attribute.HLMOutlineCard);
                LinearLayout teamCard = new LinearLayout(View.Context, null, Resource.Attribute.HLMCard);
                teamCard.Orientation = Orientation.Vertical;
                TextView info = new TextView(View.Context);

                LinearLayout wraper = new LinearLayout(View.Context);
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                wraper.Orientation = Orientation.Horizontal;
                wraper.WeightSum = 1;
                SquareLayout teamIcon = new SquareLayout(View.Context);
                param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
                teamIcon.LayoutParameters = param;
                // GetTeamColor entry 1 colours the logo tile and the filter button, and entry 2
                // colours the section headers, both here and after a menu choice.
                teamIcon.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                teamIcon.SetGravity(GravityFlags.Center);
                teamIcon.SetPadding(Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP), Convert.ToInt32(10 * positionDP));

                var teamLogo = LayoutFactory.ImageViewBuilder(View.Context, team.ID, false);
                teamLogo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(positionDP * 50), Convert.ToInt32(positionDP * 50));
                teamIcon.AddView(teamLogo);
                // Captures the local variable team, which the menu handler reassigns, so after a
                // switch the logo opens the newly chosen team.
                teamIcon.Click += delegate {
                    var teamCardIntent = new Intent(View.Context, typeof(TeamCardActivity));
                    teamCardIntent.PutExtra("0", team.ID.ToString());
                    View.Context.StartActivity(teamCardIntent);
                };

                TextView optionBtn = new TextView(View.Context);
                // The label is drawn in MainActivity.IconFont. The button anchors the team popup
                // menu, and a tap on the info area opens that menu.
                optionBtn.Text = "filter_list";
                optionBtn.SetTextColor(Android.Graphics.Color.White);
                optionBtn.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
                optionBtn.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                optionBtn.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
                optionBtn.SetPadding(8, 8, 8, 8);

                LinearLayout teamInfoSection = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                param.Weight = 1;
                teamInfoSection.LayoutParameters = param;
                teamInfoSection.Orientation = Orientation.Horizontal;
                teamInfoSection.WeightSum = 1;
                teamInfoSection.SetPadding(Convert.ToInt32(5 * positionDP), Convert.ToInt32(10 * positionDP), 0, Convert.ToInt32(10 * positionDP));

                LinearLayout teamInfoLayout = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
                param.Weight = 0.6f;
                teamInfoLayout.LayoutParameters = param;
                teamInfoLayout.Orientation = Orientation.Vertical;
                teamInfoLayout.WeightSum = 1;

                LinearLayout teamInfoButtonSection = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
                param.Weight = 0.1f;
                teamInfoButtonSection.LayoutParameters = param;
                teamInfoButtonSection.SetGravity(GravityFlags.Center);

                teamInfoButtonSection.AddView(optionBtn);

                LinearLayout teamInfoCircularSection = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
                param.Weight = 0.8f;
                teamInfoCircularSection.LayoutParameters = param;
                teamInfoCircularSection.WeightSum = 1;
                teamInfoCircularSection.Orientation = Orientation.Horizontal;

                LinearLayout overallSection = new LinearLayout(View.Context);
                LinearLayout offenseSection = new LinearLayout(View.Context);
                LinearLayout defenseSection = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
                param.Weight = 0.3f;
                overallSection.LayoutParameters = param;
                overallSection.SetGravity(GravityFlags.Center);
                offenseSection.LayoutParameters = param;
                offenseSection.SetGravity(GravityFlags.Center);
                defenseSection.LayoutParameters = param;
                defenseSection.SetGravity(GravityFlags.Center);
                // These bars are in neither refresh list, so UpdateLineupCircularOverall never
                // touches them. The menu handler updates them directly.
                CircularProgressBar overall = new CircularProgressBar(View, overallSection, team.Offense, "OFF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
                CircularProgressBar offense = new CircularProgressBar(View, offenseSection, team.Defense, "DEF", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);
                CircularProgressBar defense = new CircularProgressBar(View, defenseSection, team.Goaltending, "GOA", new Android.Graphics.Color(82, 178, 2), Android.Graphics.Color.Gray, 55, true);

                LinearLayout teamInfoTextSection = new LinearLayout(View.Context);
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
                param.Weight = 0.2f;
                teamInfoTextSection.LayoutParameters = param;
                teamInfoTextSection.Orientation = Orientation.Horizontal;
                teamInfoTextSection.WeightSum = 1;
                teamInfoTextSection.SetGravity(GravityFlags.CenterVertical);

                teamInfoCircularSection.AddView(overallSection);
                teamInfoCircularSection.AddView(offenseSection);
                teamInfoCircularSection.AddView(defenseSection);

                TextView teamInfoText = new TextView(View.Context);
                teamInfoText.SetPadding(Convert.ToInt32(10 * positionDP), Convert.ToInt32(0.5 * positionDP), 0, 0);
                teamInfoText.Text = "Cap space: " + Conv.ToString(team.CapSpace) + "\t Status: " + team.Status;
                teamInfoText.SetTextSize(Android.Util.ComplexUnitType.Dip, 10);


                // Header that shows the team's city. The menu handler changes its text on a
                // switch.
                Block teamNameBlock = new Block(View.Context, content, team.City);

                card.SetPadding(Convert.ToInt32(15 * positionDP), 0, Convert.ToInt32(15 * positionDP), 0);

                teamInfoTextSection.AddView(teamInfoText);

                wraper.AddView(teamIcon);
                teamInfoLayout.AddView(teamInfoCircularSection);
                teamInfoLayout.AddView(teamInfoTextSection);
                teamInfoSection.AddView(teamInfoLayout);
                teamInfoSection.AddView(teamInfoButtonSection);
                wraper.AddView(teamInfoSection);

                teamCard.AddView(wraper);
                card.AddView(teamCard);
                content.AddView(card);

                if (MainActivity.Pro)
                {
                    new Block(View.Context, content);
                }
                else
                {
                    LayoutFactory.GetBanner(View.Context, content, 2);
                }


                var blockOffense = new Block(View.Context, content, new String[] { "LW", "C", "RW" }, Link.GetTeamColor(team.ID)[2], Android.Graphics.Color.White, 0.93f);
                blockOffense.SetTooltip(blockOffense.TextViews, new string[] { "Left Wing", "Center", "Right Wing" }, new int[] { 48, 48, 48 });

                LinearLayout line1 = new LinearLayout(View.Context);
                line1.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                line1.WeightSum = 1;
                line1.LayoutParameters = param;
                line1.SetPadding(line1.PaddingLeft, System.Convert.ToInt32(10f * positionDP), line1.PaddingRight, line1.PaddingBottom);
                // Lines and pairs are indexed directly here, not through GetPlayerFromLineup, so
                // each line needs three entries and each pair two.
                LineupCard L1LW = new LineupCard(View.Context, line1, team.LineUp.FirstLine[0], GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L1C = new LineupCard(View.Context, line1, team.LineUp.FirstLine[1], GravityFlags.Center, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L1RW = new LineupCard(View.Context, line1, team.LineUp.FirstLine[2], GravityFlags.Right, 0.33333333f, new int[3] { 0, 0, 0 });
                content.AddView(line1);

                LinearLayout line2 = new LinearLayout(View.Context);
                line2.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                line2.WeightSum = 1;
                line2.LayoutParameters = param;
                line2.SetPadding(line2.PaddingLeft, System.Convert.ToInt32(10f * positionDP), line2.PaddingRight, line2.PaddingBottom);
                LineupCard L2LW = new LineupCard(View.Context, line2, team.LineUp.SecondLine[0], GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L2C = new LineupCard(View.Context, line2, team.LineUp.SecondLine[1], GravityFlags.Center, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L2RW = new LineupCard(View.Context, line2, team.LineUp.SecondLine[2], GravityFlags.Right, 0.33333333f, new int[3] { 0, 0, 0 });
                content.AddView(line2);

                LinearLayout line3 = new LinearLayout(View.Context);
                line3.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                line3.WeightSum = 1;
                line3.LayoutParameters = param;
                line3.SetPadding(line2.PaddingLeft, System.Convert.ToInt32(10f * positionDP), line2.PaddingRight, line2.PaddingBottom);
                LineupCard L3LW = new LineupCard(View.Context, line3, team.LineUp.ThirdLine[0], GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L3C = new LineupCard(View.Context, line3, team.LineUp.ThirdLine[1], GravityFlags.Center, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L3RW = new LineupCard(View.Context, line3, team.LineUp.ThirdLine[2], GravityFlags.Right, 0.33333333f, new int[3] { 0, 0, 0 });
                content.AddView(line3);

                LinearLayout line4 = new LinearLayout(View.Context);
                line4.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                line4.WeightSum = 1;
                line4.LayoutParameters = param;
                line4.SetPadding(line4.PaddingLeft, System.Convert.ToInt32(10f * positionDP), line4.PaddingRight, line4.PaddingBottom);
                LineupCard L4LW = new LineupCard(View.Context, line4, team.LineUp.ForthLine[0], GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L4C = new LineupCard(View.Context, line4, team.LineUp.ForthLine[1], GravityFlags.Center, 0.33333333f, new int[3] { 0, 0, 0 });
                LineupCard L4RW = new LineupCard(View.Context, line4, team.LineUp.ForthLine[2], GravityFlags.Right, 0.33333333f, new int[3] { 0, 0, 0 });
                content.AddView(line4);

                // Forwards take indexes 0 to 11 and defence 12 to 17. The menu handler updates the
                // cards by these fixed indexes.
                lineupCardList.Add(L1LW);
                lineupCardList.Add(L1C);
                lineupCardList.Add(L1RW);
                lineupCardList.Add(L2LW);
                lineupCardList.Add(L2C);
                lineupCardList.Add(L2RW);
                lineupCardList.Add(L3LW);
                lineupCardList.Add(L3C);
                lineupCardList.Add(L3RW);
                lineupCardList.Add(L4LW);
                lineupCardList.Add(L4C);
                lineupCardList.Add(L4RW);

                new Block(View.Context, content);

                var blockDefense = new Block(View.Context, content, new String[] { "LD", "RD" }, Link.GetTeamColor(team.ID)[2], Android.Graphics.Color.White, 0.93f);
                blockDefense.SetTooltip(blockDefense.TextViews, new string[] { "Left Defense", "Right Defense" }, new int[] { 48, 48, 48 });

                LinearLayout pair1 = new LinearLayout(View.Context);
                pair1.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                pair1.WeightSum = 1;
                pair1.LayoutParameters = param;
                pair1.SetPadding(pair1.PaddingLeft, System.Convert.ToInt32(10f * positionDP), pair1.PaddingRight, pair1.PaddingBottom);
                LineupCard P1LD = new LineupCard(View.Context, pair1, team.LineUp.FirstPair[0], GravityFlags.Left, 0.5f, new int[3] { 0, 0, 0 });
                LineupCard P1RD = new LineupCard(View.Context, pair1, team.LineUp.FirstPair[1], GravityFlags.Right, 0.5f, new int[3] { 0, 0, 0 });
                content.AddView(pair1);

                LinearLayout pair2 = new LinearLayout(View.Context);
                pair2.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                pair2.WeightSum = 1;
                pair2.LayoutParameters = param;
                pair2.SetPadding(pair2.PaddingLeft, System.Convert.ToInt32(10f * positionDP), pair2.PaddingRight, pair2.PaddingBottom);
                LineupCard P2LD = new LineupCard(View.Context, pair2, team.LineUp.SecondPair[0], GravityFlags.Left, 0.5f, new int[3] { 0, 0, 0 });
                LineupCard P2RD = new LineupCard(View.Context, pair2, team.LineUp.SecondPair[1], GravityFlags.Right, 0.5f, new int[3] { 0, 0, 0 });
                content.AddView(pair2);

                LinearLayout pair3 = new LinearLayout(View.Context);
                pair3.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                pair3.WeightSum = 1;
                pair3.LayoutParameters = param;
                pair3.SetPadding(pair3.PaddingLeft, System.Convert.ToInt32(10f * positionDP), pair3.PaddingRight, pair3.PaddingBottom);
                LineupCard P3LD = new LineupCard(View.Context, pair3, team.LineUp.ThirdPair[0], GravityFlags.Left, 0.5f, new int[3] { 0, 0, 0 });
                LineupCard P3RD = new LineupCard(View.Context, pair3, team.LineUp.ThirdPair[1], GravityFlags.Right, 0.5f, new int[3] { 0, 0, 0 });
                content.AddView(pair3);

                lineupCardList.Add(P1LD);
                lineupCardList.Add(P1RD);
                lineupCardList.Add(P2LD);
                lineupCardList.Add(P2RD);
                lineupCardList.Add(P3LD);
                lineupCardList.Add(P3RD);

                new Block(View.Context, content);

                var blockGoalie = new Block(View.Context, content, "Goalie", Link.GetTeamColor(team.ID)[2], Android.Graphics.Color.White);

                LinearLayout goalieLine = new LinearLayout(View.Context);
                goalieLine.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                goalieLine.WeightSum = 1;
                goalieLine.LayoutParameters = param;
                goalieLine.SetPadding(goalieLine.PaddingLeft, System.Convert.ToInt32(10f * positionDP), goalieLine.PaddingRight, goalieLine.PaddingBottom);
                LineupCard G1 = new LineupCard(View.Context, goalieLine, team.LineUp.GoalieChart[0], GravityFlags.Left, 0.5f, new int[3] { 0, 0, 0 });
                LineupCard G2 = new LineupCard(View.Context, goalieLine, team.LineUp.GoalieChart[1], GravityFlags.Right, 0.5f, new int[3] { 0, 0, 0 });
                lineupCardListGoalie.Add(G1);
                lineupCardListGoalie.Add(G2);
                content.AddView(goalieLine);

                new Block(View.Context, content);

                var blockScratch = new Block(View.Context, content, "Scratched", Link.GetTeamColor(team.ID)[2], Android.Graphics.Color.White);

                LinearLayout lineScratch = new LinearLayout(View.Context);
                lineScratch.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                lineScratch.WeightSum = 1;
                lineScratch.LayoutParameters = param;
                lineScratch.SetPadding(lineScratch.PaddingLeft, System.Convert.ToInt32(10f * positionDP), lineScratch.PaddingRight, lineScratch.PaddingBottom);
                bool show = false;
                // Unlike the user's pages, every Scratch entry is shown here, goalies and nulls
                // included.
                foreach (var scratch in team.LineUp.Scratch)
                {
                    show = true;
                    LineupCard lc = new LineupCard(View.Context, lineScratch, scratch, GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                    lineupCardScratchList.Add(lc);
                }

                for (int i = 2; i < team.LineUp.GoalieChart.Length; i++)
                {
                    show = true;
                    LineupCard lc = new LineupCard(View.Context, lineScratch, team.LineUp.GoalieChart[i], GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                    lineupCardScratchList.Add(lc);
                }

                // The row is padded to three cards with invisible placeholders so that a short
                // list keeps the same card widths. For example, one scratch and no backups adds
                // placeholders at indexes 1 and 2.
                if (lineupCardScratchList.Count < 3)
                {
                    for(int i = lineupCardScratchList.Count; i < 3; i++)
                    {
                        lineupCardScratchList.Add(new LineupCard(View.Context, lineScratch, null, GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 }));
                        lineupCardScratchList[i].Layout.Visibility = ViewStates.Invisible;
                    }
                }

                if (!show)
                {
                    lineScratch.Visibility = ViewStates.Invisible;
                    blockScratch.SetVisibility(ViewStates.Gone);
                }

                content.AddView(lineScratch);

                new Block(View.Context, content);

                InjuryLayout = new LinearLayout(Context);
                InjuryLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                InjuryLayout.Orientation = Orientation.Vertical;

                var blockInjury = new Block(View.Context, InjuryLayout, "Injured", Link.GetTeamColor(team.ID)[2], Android.Graphics.Color.White);
                LinearLayout lineInjury = new LinearLayout(View.Context);
                lineInjury.Orientation = Orientation.Horizontal;
                param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                lineInjury.WeightSum = 1;
                lineInjury.LayoutParameters = param;
                lineInjury.SetPadding(lineInjury.PaddingLeft, System.Convert.ToInt32(10f * positionDP), lineInjury.PaddingRight, lineInjury.PaddingBottom);

                // Injured skaters and goalies are the entries in Link.SkaterList and
                // Link.GoalieList with this team's ID and OnInjuryReserve set, with skaters placed
                // first.
                var injuredPlayers = Link.SkaterList.Where(x => x.TeamID == team.ID && x.OnInjuryReserve);
                foreach (var injuredPlayer in injuredPlayers)
                {
                    LineupCard lc = new LineupCard(View.Context, lineInjury, injuredPlayer, GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                    lineupCardInjuredList.Add(lc);
                }

                var injuredGoalies = Link.GoalieList.Where(x => x.TeamID == team.ID && x.OnInjuryReserve);
                foreach (var injuredGoalie in injuredGoalies)
                {
                    LineupCard lc = new LineupCard(View.Context, lineInjury, injuredGoalie, GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 });
                    lineupCardInjuredList.Add(lc);
                }

                // Padded to three cards, as with the scratches. The placeholders hold no player
                // and are made invisible.
                for (int i = lineupCardInjuredList.Count; i < 3; i++)
                {
                    lineupCardInjuredList.Add(new LineupCard(View.Context, lineInjury, null, GravityFlags.Left, 0.33333333f, new int[3] { 0, 0, 0 }));
                    lineupCardInjuredList[i].CardLayout.Visibility = ViewStates.Invisible;
                }

                InjuryLayout.AddView(lineInjury);
                content.AddView(InjuryLayout);

                new Block(View.Context, InjuryLayout);
                // The section starts hidden when team.GetInjuriesCount() is 0.
                if (team.GetInjuriesCount() == 0)
                {
                    InjuryLayout.Visibility = ViewStates.Gone;
                }

                // On this page a tap and a long press do the same thing, opening the player's
                // card. Empty cards ignore both, and no swap is possible.
                foreach (var lc in lineupCardList)
                {
                    lc.Card.LongClick += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };

                    lc.Card.Click += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };
                }

                foreach (var lc in lineupCardScratchList)
                {
                    lc.Card.Click += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };

                    lc.Card.LongClick += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };
                }

                foreach (var lc in lineupCardListGoalie)
                {
                    lc.Card.Click += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };

                    lc.Card.LongClick += (sender, e) =>
                    {
                        if (lc.Player == null) return;
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };
                }

                // Injured cards also open the player card on both a tap and a long press.
                foreach (var lc in lineupCardInjuredList)
                {
                    lc.Card.Click += (sender, e) =>
                    {
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };

                    lc.Card.LongClick += (sender, e) =>
                    {
                        var context = View.Context;
                        var intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", lc.Player.ID.ToString());
                        context.StartActivity(intent);
                    };
                }

                // One menu entry per other team, titled "City Name" in teamList order.
                Android.Support.V7.Widget.PopupMenu pm = new Android.Support.V7.Widget.PopupMenu(View.Context, optionBtn);
                foreach (var t in teamList.Select(x => $"{x.City} {x.Name}"))
                {
                    pm.Menu.Add(t);
                }

                teamInfoSection.Click += delegate {
                    pm.Show();
                };

                pm.MenuItemClick += delegate (object s2, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs arg1) {
                    // Finds the chosen team by matching the item's title against "City Name".
                    // First throws if no team matches. Reassigning team also changes what the logo
                    // tap opens.
                    team = Link.TeamList.First(x => $"{x.City} {x.Name}" == arg1.Item.TitleFormatted.ToString());
                    teamNameBlock.TextView.Text = team.City;
                    overall.Update(team.Offense);
                    offense.Update(team.Defense);
                    defense.Update(team.Goaltending);
                    teamLogo.SetImageURI(Link.GetUriFromShortCity(team.ID));
                    teamIcon.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                    optionBtn.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                    var color = Link.GetTeamColor(team.ID)[2];
                    blockOffense.SetBackgroudColor(color);
                    blockDefense.SetBackgroudColor(color);
                    blockGoalie.SetBackgroudColor(color);
                    blockScratch.SetBackgroudColor(color);
                    blockInjury.SetBackgroudColor(color);
                    teamInfoText.Text = "Cap space: " + Conv.ToString(team.CapSpace) + "\t Status: " + team.Status;

                    // Refills the eighteen line and pair cards by the fixed indexes set when they
                    // were built, then the two main goalies.
                    lineupCardList[0].Update(team.LineUp.FirstLine[0]);
                    lineupCardList[1].Update(team.LineUp.FirstLine[1]);
                    lineupCardList[2].Update(team.LineUp.FirstLine[2]);
                    lineupCardList[3].Update(team.LineUp.SecondLine[0]);
                    lineupCardList[4].Update(team.LineUp.SecondLine[1]);
                    lineupCardList[5].Update(team.LineUp.SecondLine[2]);
                    lineupCardList[6].Update(team.LineUp.ThirdLine[0]);
                    lineupCardList[7].Update(team.LineUp.ThirdLine[1]);
                    lineupCardList[8].Update(team.LineUp.ThirdLine[2]);
                    lineupCardList[9].Update(team.LineUp.ForthLine[0]);
                    lineupCardList[10].Update(team.LineUp.ForthLine[1]);
                    lineupCardList[11].Update(team.LineUp.ForthLine[2]);
                    lineupCardList[12].Update(team.LineUp.FirstPair[0]);
                    lineupCardList[13].Update(team.LineUp.FirstPair[1]);
                    lineupCardList[14].Update(team.LineUp.SecondPair[0]);
                    lineupCardList[15].Update(team.LineUp.SecondPair[1]);
                    lineupCardList[16].Update(team.LineUp.ThirdPair[0]);
                    lineupCardList[17].Update(team.LineUp.ThirdPair[1]);
                    lineupCardListGoalie[0].Update(team.LineUp.GoalieChart[0]);
                    lineupCardListGoalie[1].Update(team.LineUp.GoalieChart[1]);
                    // skip counts the scratch cards filled so far. For example, with two scratches
                    // and one backup, cards 0 and 1 get the scratches, card 2 gets GoalieChart[2],
                    // and skip ends at 3. Extra entries beyond the list's length are dropped.
                    int skip = 0;
                    for (int i = 0; i < team.LineUp.Scratch.Count; i++)
                    {
                        if (skip < lineupCardScratchList.Count)
                        {
                            lineupCardScratchList[skip].Update(team.LineUp.Scratch[i]);
                            lineupCardScratchList[skip].CardLayout.Visibility = ViewStates.Visible;
                            skip++;
                        }
                    }

                    for (int i = 2; i < team.LineUp.GoalieChart.Length; i++)
                    {
                        if (skip < lineupCardScratchList.Count)
                        {
                            lineupCardScratchList[skip].Update(team.LineUp.GoalieChart[i]);
                            lineupCardScratchList[skip].CardLayout.Visibility = ViewStates.Visible;
                            skip++;
                        }
                    }

                    // Hides unused cards up to the third. With one scratch and no backup, cards 1
                    // and 2 become Gone.
                    while (skip < 3)
                    {
                        if (skip < lineupCardScratchList.Count)
                        {
                            lineupCardScratchList[skip].CardLayout.Visibility = ViewStates.Gone;
                            skip++;
                        }
                    }

                    // With no injuries, the section is hidden and the handler ends here, after
                    // everything above has been updated.
                    if (team.GetInjuriesCount() == 0)
                    {
                        InjuryLayout.Visibility = ViewStates.Gone;
                        return;
                    }
                    
                    InjuryLayout.Visibility = ViewStates.Visible;
                    skip = 0;

                    // The injured cards are refilled in the same order as in the first build,
                    // skaters before goalies, up to the number of cards that exist.
                    var injuredPlayers = Link.SkaterList.Where(x => x.TeamID == team.ID && x.OnInjuryReserve);
                    foreach (var injuredPlayer in injuredPlayers)
                    {
                        if (skip < lineupCardInjuredList.Count)
                        {
                            lineupCardInjuredList[skip].Update(injuredPlayer);
                            lineupCardInjuredList[skip].CardLayout.Visibility = ViewStates.Visible;
                            skip++;
                        }
                    }

                    var injuredGoalies = Link.GoalieList.Where(x => x.TeamID == team.ID && x.OnInjuryReserve);
                    foreach (var injuredGoalie in injuredGoalies)
                    {
                        if (skip < lineupCardInjuredList.Count)
                        {
                            lineupCardInjuredList[skip].Update(injuredGoalie);
                            lineupCardInjuredList[skip].CardLayout.Visibility = ViewStates.Visible;
                            skip++;
                        }
                    }

                    // Unused injured cards up to the third become Invisible, so the row keeps its
                    // three-card spacing.
                    while (skip < 3)
                    {
                        if (skip < lineupCardInjuredList.Count)
                        {
                            lineupCardInjuredList[skip].CardLayout.Visibility = ViewStates.Invisible;
                            skip++;
                        }
                    }
                };
            }
            else
            {
                // Offseason notice, centred in a box 90% of MainActivity.ScreenHeight tall.
                LinearLayout stackWarningText = new LinearLayout(View.Context);
                LinearLayout.LayoutParams loutParamW = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.ScreenHeight * 0.9f));
                loutParamW.Weight = 1;
                stackWarningText.LayoutParameters = loutParamW;
                stackWarningText.SetGravity(GravityFlags.Center);
                stackWarningText.Visibility = ViewStates.Visible;
                TextView textWarning = new TextView(View.Context);
                textWarning.Text = "Lineups are available on September 1st";
                textWarning.SetTypeface(textWarning.Typeface, TypefaceStyle.BoldItalic);
                textWarning.SetTextSize(Android.Util.ComplexUnitType.Sp, 15f);
                textWarning.SetPadding(0, 30, 0, 30);
                stackWarningText.AddView(textWarning);
                content.AddView(stackWarningText);
            }
        }

        /// <summary>
        /// Returns the skater at index, or null when the index is past the end of the list or the
        /// entry is null. For example, a list of two with index 2 gives null, and the caller shows
        /// an empty card.
        /// </summary>
        private static Hockey_Legacy_2.Model.Skater GetPlayerFromLineup(List<Hockey_Legacy_2.Model.Skater> list, int index)
        {
            if (index >= list.Count())
                return null;

            if (list[index] != null)
                return list[index];

            return null;
        }

        /// <summary>
        /// Sets each bar on both user pages to the user team's current rating, chosen by the bar's
        /// label: OFF gets Offense, DEF gets Defense and GOA gets Goaltending. A bar with any other
        /// label is left unchanged.
        /// </summary>
        public static void UpdateLineupCircularOverall()
        {
            foreach (var progress in LineupOverallListDefense)
            {
                if (progress.Description.Text == "OFF")
                    progress.Update(Link.UserTeam.Offense);
                else if (progress.Description.Text == "DEF")
                    progress.Update(Link.UserTeam.Defense);
                else if (progress.Description.Text == "GOA")
                    progress.Update(Link.UserTeam.Goaltending);
            }

            foreach (var progress in LineupOverallListOffense)
            {
                if (progress.Description.Text == "OFF")
                    progress.Update(Link.UserTeam.Offense);
                else if (progress.Description.Text == "DEF")
                    progress.Update(Link.UserTeam.Defense);
                else if (progress.Description.Text == "GOA")
                    progress.Update(Link.UserTeam.Goaltending);
            }
        }

        /// <summary>
        /// Follows the same rule for a goalie array: null past the end or for a null entry,
        /// otherwise the goalie at index.
        /// </summary>
        private static Goalie GetGoalieFromLineup(Goalie[] list, int index)
        {
            if (index >= list.Count())
                return null;

            if (list[index] != null)
                return list[index];

            return null;
        }
    }
}
