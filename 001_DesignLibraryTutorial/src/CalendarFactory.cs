/*
 * Builds the calendar page inside Fragment1 and holds the helpers that scroll it and show the
 * dialogs raised around simulating days. GetCalendar fills the shared AdapterCalendar, then builds
 * a seven-column GridView inside a ScrollView, topped by a weekday header and banner and followed
 * by a footer with the user team's icon and record. The methods share state through static fields
 * of the partial LayoutFactory class: CalendarGrid, AdapterCalendar, CalendarRowHeight,
 * CalendarClickId and CalendarTeamStats. ScrollToActivePosition is posted to run after layout, and
 * the OfficeSim dialogs pair every NotificationStack.Push with a Pop in each button handler.
 */
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System.Linq;
using System;
using System.Collections.Generic;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
		/// <summary>
		/// Rebuilds the whole calendar page into Resource.Id.Fragment1, unless the error check
		/// diverts to the error activity, in which case nothing of the calendar is built.
		/// </summary>
		public static void GetCalendar(View view)
        {
			if (ShouldShowErrorActivity(view))
			{
				InitialiseErrorActivity();
				return;
			}

			// Runs only on the normal path, after the error check has passed and before any view
			// is created.
			ResetErrorActivity();

            MainActivity.SecondaryPageOpen = false;

			ClearFragment1(view);

            LinearLayout LL = view.FindViewById<LinearLayout>(Resource.Id.Fragment1);
            // Scales the floating action button to zero over 200 ms, which hides it visually while
            // leaving it in the layout.
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();

            LinearLayout.LayoutParams LLParams;
            // Density converts dp values to pixels for the grid sizes below; for example, 90 dp at
            // density 2.0 gives 180 px.
            float scale = view.Context.Resources.DisplayMetrics.Density;

            ForceSimText = false;

            // Must run before the grid is created, because the grid takes the static
            // AdapterCalendar that this call prepares.
            SetAdapterCalendar(view);

            CalendarGrid = new GridView(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // Seven columns give one column per weekday, matching the seven header labels built
            // further down.
            CalendarGrid.SetNumColumns(7);
            // With ColumnStretch the 90 dp width is only a starting size, and columns widen to
            // fill the available width.
            CalendarGrid.SetColumnWidth(Convert.ToInt32(90 * scale));
            CalendarGrid.SetVerticalSpacing(Convert.ToInt32(1 * scale));
            CalendarGrid.SetHorizontalSpacing(Convert.ToInt32(1 * scale));
            CalendarGrid.StretchMode = StretchMode.ColumnStretch;
            CalendarGrid.SetGravity(GravityFlags.Center);
            CalendarGrid.LayoutParameters = LLParams;
            CalendarGrid.Adapter = AdapterCalendar;

            LinearLayout LL55 = new LinearLayout(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            LL55.LayoutParameters = LLParams;

            ScrollView SC66 = new ScrollView(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            SC66.LayoutParameters = LLParams;
            // FillViewport lets the inner layout and grid stretch to the scroll view's full height
            // even when their content is shorter.
            SC66.FillViewport = true;

            LL55.AddView(CalendarGrid);
            SC66.AddView(LL55);
            // Posting defers the scroll until the view hierarchy has been laid out, so
            // FirstVisiblePosition and the measured row height hold real values.
            SC66.Post(ScrollToActivePosition);

            // Sets the toolbar to the month of the cell two rows below the first visible one: with
            // seven columns, +14 skips two rows, so first position 21 reads DayList[35]. DayList
            // must hold an entry at that index. Lowercasing first matters because ToTitleCase
            // leaves words that are fully upper case unchanged.
            CalendarGrid.Scroll += delegate
            {
                MainActivity.SetToolbarText(System.Globalization.CultureInfo.CurrentCulture.TextInfo
                    .ToTitleCase(Link.DayList[CalendarGrid.FirstVisiblePosition + 14].Date.ToString("MMMM yyyy").ToLower()));
            };

            RelativeLayout RL2 = new RelativeLayout(view.Context);
            RelativeLayout.LayoutParams RLParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            RL2.LayoutParameters = RLParams;

            RelativeLayout RL28 = new RelativeLayout(view.Context);
            RLParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            RL28.LayoutParameters = RLParams;

            // LL3 is the vertical page column; its children's weights of 0.05 header, 0.85 grid
            // and 0.1 footer add up to its WeightSum of 1.
            LinearLayout LL3 = new LinearLayout(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            LL3.LayoutParameters = LLParams;
            LL3.WeightSum = 1;
            LL3.Orientation = Orientation.Vertical;

            LinearLayout LL4 = new LinearLayout(view.Context);
            // A zero height combined with a weight lets the parent's WeightSum decide this row's
            // share of the height.
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            LLParams.Weight = 0.05f;
            LL4.LayoutParameters = LLParams;
            LL4.WeightSum = 1;
            LL4.Orientation = Orientation.Vertical;
            LL4.SetBackgroundColor(Link.PrimaryColor);

            LinearLayout LL5 = new LinearLayout(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            LL5.LayoutParameters = LLParams;
            // A WeightSum of 7 with weight 1 on each label gives each label one seventh of the
            // width, so the labels line up over the grid's seven columns.
            LL5.WeightSum = 7;
            LL5.Orientation = Orientation.Horizontal;

            TextView TV1 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV1.LayoutParameters = LLParams;
            // The labels run Sunday to Saturday, so the adapter's cells must also start each row
            // on Sunday for the header to match.
            TV1.Text = "S";
            TV1.Gravity = GravityFlags.Center;
            TV1.SetTextColor(Color.White);
            TV1.SetTypeface(TV1.Typeface, TypefaceStyle.Bold);

            TextView TV2 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV2.LayoutParameters = LLParams;
            TV2.Text = "M";
            TV2.Gravity = GravityFlags.Center;
            TV2.SetTextColor(Color.White);
            TV2.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            TextView TV3 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV3.LayoutParameters = LLParams;
            TV3.Text = "T";
            TV3.Gravity = GravityFlags.Center;
            TV3.SetTextColor(Color.White);
            TV3.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            TextView TV4 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV4.LayoutParameters = LLParams;
            TV4.Text = "W";
            TV4.Gravity = GravityFlags.Center;
            TV4.SetTextColor(Color.White);
            TV4.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            TextView TV5 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV5.LayoutParameters = LLParams;
            TV5.Text = "T";
            TV5.Gravity = GravityFlags.Center;
            TV5.SetTextColor(Color.White);
            TV5.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            TextView TV6 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV6.LayoutParameters = LLParams;
            TV6.Text = "F";
            TV6.Gravity = GravityFlags.Center;
            TV6.SetTextColor(Color.White);
            TV6.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            TextView TV7 = new TextView(view.Context);
            LLParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            LLParams.Weight = 1;
            TV7.LayoutParameters = LLParams;
            TV7.Text = "S";
            TV7.Gravity = GravityFlags.Center;
            TV7.SetTextColor(Color.White);
            TV7.SetTypeface(TV2.Typeface, TypefaceStyle.Bold);

            LL5.AddView(TV1);
            LL5.AddView(TV2);
            LL5.AddView(TV3);
            LL5.AddView(TV4);
            LL5.AddView(TV5);
            LL5.AddView(TV6);
            LL5.AddView(TV7);

            LL4.AddView(LL5);

            // Holds the scrolling grid and takes 85% of the page height.
            LinearLayout LL9 = new LinearLayout(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            LLParams.Weight = 0.85f;
            LL9.LayoutParameters = LLParams;
            LL9.WeightSum = 1;
            LL9.Orientation = Orientation.Vertical;

            LL9.AddView(SC66);

            LinearLayout LL91 = new LinearLayout(view.Context);
            LLParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            LLParams.Weight = 0.1f;
            LL91.LayoutParameters = LLParams;
            LL91.WeightSum = 1;
            LL91.Orientation = Orientation.Horizontal;
            LL91.SetGravity(GravityFlags.Center);

            // The footer row is split 0.1 / 0.8 / 0.1 into a left spacer, a centred team block and
            // the right option area.
            LinearLayout LL911 = new LinearLayout(view.Context);
            LL911.Orientation = Orientation.Horizontal;
            LL911.WeightSum = 1;
            LL911.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            LinearLayout LLLeft = new LinearLayout(view.Context);
            LLLeft.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);

            LinearLayout LLRight = new LinearLayout(view.Context);
            LLRight.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1f);
            LLRight.SetGravity(GravityFlags.Center);

            TextView OptionBtn = new TextView(view.Context);
            // The text is drawn with MainActivity.IconFont, so what appears depends on that font's
            // glyph for this string.
            OptionBtn.Text = "cached";
            OptionBtn.SetTextColor(Color.White);
            OptionBtn.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            OptionBtn.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
            OptionBtn.SetBackgroundColor(Link.PrimaryColor);
            OptionBtn.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            // Padding is given in raw pixels, unlike the density-scaled sizes used for the grid
            // and the team icon.
            OptionBtn.SetPadding(8, 8, 8, 8);

            // The handler sits on the whole right container instead of the label, so a tap
            // anywhere in that tenth of the footer triggers it. The handler also receives the page
            // view and the label.
            LLRight.Click += (sender, e) => OptionBtn_Click(sender, e, view, OptionBtn);

            LLRight.AddView(OptionBtn);

            LinearLayout LL912 = new LinearLayout(view.Context);
            LL912.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.8f);
            LL912.Orientation = Orientation.Horizontal;
            LL912.SetGravity(GravityFlags.Center);

            // The team icon is a 50 dp square, and the right padding separates it from the record
            // text.
            ImageView TeamPreviewIcon = ImageViewBuilder(view.Context, Link.UserTeam.ID, new LinearLayout.LayoutParams(Convert.ToInt32(50 * scale), Convert.ToInt32(50 * scale)), false);
            TeamPreviewIcon.SetPadding(0, 0, 30, 0);

            // Kept in a static field instead of a local, so the rest of LayoutFactory can reach
            // the record text after the page is built.
            CalendarTeamStats = new TextView(view.Context);
            CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
            CalendarTeamStats.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);

            LL912.AddView(TeamPreviewIcon);
            LL912.AddView(CalendarTeamStats);

            LL911.AddView(LLLeft);
            LL911.AddView(LL912);
            LL911.AddView(LLRight);

            LL91.AddView(LL911);

            LL3.AddView(LL4);
            // The order of AddView calls sets the vertical order: header, then whatever GetBanner
            // adds to LL3, then grid, then footer.
            GetBanner(view.Context, LL3, 0);
            LL3.AddView(LL9);
            LL3.AddView(LL91);

            RL28.AddView(LL3);
            RL2.AddView(RL28);
            // The finished tree is RL2 > RL28 > LL3, attached to the fragment layout fetched
            // earlier.
            LL.AddView(RL2);

            // Index 2 of an item's string array holds the day ID, as in the rows written by
            // OfficeSimPlayoffMatchup. It is stored before the bottom sheet opens, so the sheet
            // can read which day was tapped.
            CalendarGrid.ItemClick += (sender, e) =>
            {
                CalendarClickId = Convert.ToInt32(AdapterCalendar.mItems[e.Position][2]);
                MainActivity.ShowBottomSheet();
            };
        }

        /// <summary>
        /// Scrolls a list by a fixed pixel step until the first visible item reaches position or
        /// the last item comes into view. The loop only ends when those positions change, so scroll
        /// must be a positive step.
        /// </summary>
        public static void ScrollToPosition(int position, ListView lv, int scroll)
        {
            while (lv.FirstVisiblePosition < position && lv.LastVisiblePosition < lv.Count - 1)
                lv.ScrollListBy(scroll);
        }

        /// <summary>
        /// Scrolls the calendar one row height at a time, aiming to put the cell 21 places before
        /// today (three weeks earlier, clamped at 0) at the top. posDiff is the item gap multiplied
        /// by the row height. For example, today 50 gives target 29; starting from position 0 the
        /// grid steps 7, 14, 21, 28, and stops when the gap is 1.
        /// </summary>
        public static void ScrollToActivePosition()
        {
            if (CalendarGrid != null)
            {
                // Measured only once and cached; 2 pixels are added to the adapter row's measured
                // height. If no row exists yet the height stays 0, posDiff becomes 0 and the loop
                // is skipped.
                if (CalendarRowHeight == 0 && AdapterCalendar.Row != null)
                    CalendarRowHeight = AdapterCalendar.Row.MeasuredHeight + 2;

                int scrollForChange = CalendarRowHeight;
                int posDiff = (Math.Max(Link.Today.ID - 21, 0) - CalendarGrid.FirstVisiblePosition) * scrollForChange;
                // The direction is fixed from the first difference. A later sign flip ends the
                // loop, which stops the grid from moving back and forth around the target.
                bool positive = posDiff > 0;

                while (Math.Abs(posDiff) > scrollForChange)
                {
                    // Stops once the last adapter item is visible, since the grid cannot move
                    // further down; this check also ends an upward scroll.
                    if (CalendarGrid.LastVisiblePosition + 1 == AdapterCalendar.Count)
                        break;
                    else
                    {
                        if (posDiff < 0)
                        {
                            if (positive)
                                break;

                            CalendarGrid.ScrollListBy(-scrollForChange);
                        }
                        else
                        {
                            if (!positive)
                                break;

                            CalendarGrid.ScrollListBy(scrollForChange);
                        }
                    }

                    // Recomputed from the grid's real first visible position after every step, so
                    // partial scrolls do not add up to drift.
                    posDiff = (Math.Max(Link.Today.ID - 21, 0) - CalendarGrid.FirstVisiblePosition) * scrollForChange;
                }
            }
        }

        /// <summary>
        /// Shows a two-button dialog, Pro first and dismiss second. Each handler pops
        /// NotificationStack before dismissing, so the stack keeps matching the open dialogs. The
        /// handlers are attached after Show, which works because a click can only come later.
        /// </summary>
        private static void OfficeSimProCheck()
        {
            List<Button> buttonList = new List<Button>();

            Button MainBtn = new Button(Fragments.Fragment1.LaView.Context);
            MainBtn.Text = "DISMISS";
            MainBtn.SetTextColor(Link.PrimaryColor);
            MainBtn.SetBackgroundColor(Color.White);
            Android.Graphics.Drawables.GradientDrawable gw1 = new Android.Graphics.Drawables.GradientDrawable();
            gw1.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gw1.SetColor(Link.PrimaryColor);
            // Corner radius is in pixels and is not scaled by density.
            gw1.SetCornerRadius(45);
            Button Pro = new Button(Fragments.Fragment1.LaView.Context);
            Pro.Text = "GET HLM PRO";
            Pro.SetTextColor(Color.White);
            Pro.Background = gw1;

            buttonList.Add(Pro);
            buttonList.Add(MainBtn);

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragments.Fragment1.LaView, buttonList,
                "Trial ended!", "You reached the maximum amount of seasons allowed in the trial version. If you liked the game, you can get the Pro version to continue.");

			NotificationStack.Push(alert);
			alert.Show();

            MainBtn.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
                alert.Dismiss();
            };

            Pro.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone, null, ViewStates.Gone, false);
            };
        }

        /// <summary>
        /// Offers trade only when Link.Today.Trade is true; roster move and cancel are always
        /// added. The list order sets the order of the dialog's buttons.
        /// </summary>
        public static void OfficeSimNoCap()
        {
            List<Button> buttonList = new List<Button>();

            Button MainBtn = new Button(Fragments.Fragment1.LaView.Context);
            MainBtn.Text = "CANCEL";
            MainBtn.SetTextColor(Link.PrimaryColor);
            MainBtn.SetBackgroundColor(Color.White);
            Android.Graphics.Drawables.GradientDrawable gw1 = new Android.Graphics.Drawables.GradientDrawable();
            gw1.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gw1.SetColor(Link.PrimaryColor);
            gw1.SetCornerRadius(45);
            Button Trade = new Button(Fragments.Fragment1.LaView.Context);
            Trade.Text = "GO TO TRADE";
            Trade.SetTextColor(Color.White);
            Trade.Background = gw1;
            Android.Graphics.Drawables.GradientDrawable gw2 = new Android.Graphics.Drawables.GradientDrawable();
            gw2.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gw2.SetColor(Link.PrimaryColor);
            gw2.SetCornerRadius(45);
            Button RosterMove = new Button(Fragments.Fragment1.LaView.Context);
            RosterMove.Text = "GO TO ROSTER MOVE";
            RosterMove.SetTextColor(Color.White);
            RosterMove.Background = gw2;

            // Trade is created even when it is not listed, and its click handler is attached
            // either way.
            if (Link.Today.Trade)
                buttonList.Add(Trade);

            buttonList.Add(RosterMove);
            buttonList.Add(MainBtn);

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragments.Fragment1.LaView, buttonList,
                "Warning!", "Your team is over the salary cap, to continue, you need to be under it. Try to trade or edit your roster");

			NotificationStack.Push(alert);
			alert.Show();

            MainBtn.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
            };

            Trade.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, false);
            };

            RosterMove.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone, false);
            };
        }

        /// <summary>
        /// Has the same layout as the salary-cap dialog, but the button held in Trade opens the
        /// Lineup page. Cancel here also ends the calendar simulation when the calendar is the
        /// active page.
        /// </summary>
        public static void OfficeSimNoLineup()
        {
            List<Button> buttonList = new List<Button>();

            Button MainBtn = new Button(Fragments.Fragment1.LaView.Context);
            MainBtn.Text = "CANCEL";
            MainBtn.SetTextColor(Link.PrimaryColor);
            MainBtn.SetBackgroundColor(Color.White);
            Android.Graphics.Drawables.GradientDrawable gw1 = new Android.Graphics.Drawables.GradientDrawable();
            gw1.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gw1.SetColor(Link.PrimaryColor);
            gw1.SetCornerRadius(45);
            Button Trade = new Button(Fragments.Fragment1.LaView.Context);
            Trade.Text = "GO TO LINEUP";
            Trade.SetTextColor(Color.White);
            Trade.Background = gw1;
            Android.Graphics.Drawables.GradientDrawable gw2 = new Android.Graphics.Drawables.GradientDrawable();
            gw2.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            gw2.SetColor(Link.PrimaryColor);
            gw2.SetCornerRadius(45);
            Button RosterMove = new Button(Fragments.Fragment1.LaView.Context);
            RosterMove.Text = "GO TO ROSTER MOVE";
            RosterMove.SetTextColor(Color.White);
            RosterMove.Background = gw2;

            if (Link.Today.Trade)
                buttonList.Add(Trade);

            buttonList.Add(RosterMove);
            buttonList.Add(MainBtn);

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragments.Fragment1.LaView, buttonList,
                "Warning!", "Your lineup is invalid.");

			NotificationStack.Push(alert);
			alert.Show();

            MainBtn.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                // The page check keeps CalendarSimEnd from running when the dialog was raised from
                // another page.
                if (MainActivity.ActivePage == Enum.Page.Calendar)
                    CalendarSimEnd();
            };

            Trade.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                // The Lineup page is opened with three tab titles and a visible tab bar, unlike
                // the other page switches here.
                MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone, false);
            };

            RosterMove.Click += delegate
            {
				NotificationStack.Pop();
				MainActivity.DismissBottomSheet();
				alert.Dismiss();
                MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone, false);
            };
        }

        /// <summary>
        /// Finds the series of the current playoff round that includes the user team, rewrites that
        /// team's game cells in the adapter, then stops after the first match.
        /// </summary>
        private static void OfficeSimPlayoffMatchup()
        {
            foreach (Serie S in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
            {
                if (S.Higher.ID == Link.UserTeamID || S.Lower.ID == Link.UserTeamID)
                {
                    foreach (Game g in S.Games)
                    {
                        // The day is matched by day and month only, ignoring the year, so the
                        // first DayList entry with that day and month wins. First throws if none
                        // matches.
                        Day D = Link.DayList.First(x => x.Date.Day == g.Date.Day && x.Date.Month == g.Date.Month);

                        string opp = "";

                        // The opponent is whichever side of the series is not the user team,
                        // independent of which team hosts each game.
                        if (S.Higher.ID == Link.UserTeamID)
                            opp = S.Lower.ShortCity;
                        else
                            opp = S.Higher.ShortCity;

                        string venue = "";

                        // Venue reads "vs" plus the away city for home games and "@" plus the host
                        // city otherwise.
                        if (g.Home.ID == Link.UserTeamID)
                            venue = "vs " + g.Away.ShortCity;
                        else
                            venue = "@ " + g.Home.ShortCity;

                        // Data is always indexed by the day's position in DayList. In the small
                        // version mItems holds one month and is indexed by day of month minus one,
                        // so a game on the 12th goes to mItems[11].
                        if (AdapterCalendar.SmallVersion)
                        {
                            // The cell layout is [day, venue, day ID, opponent, empty, month], and
                            // ItemClick reads the day ID from index 2.
                            AdapterCalendar.Data[Link.DayList.IndexOf(D)] = new string[] {
                                        D.Date.Day.ToString(), venue, D.ID.ToString(), opp, "", D.Date.Month.ToString()
                                    };

                            AdapterCalendar.mItems[D.Date.Day - 1] = new string[] {
                                        D.Date.Day.ToString(), venue, D.ID.ToString(), opp, "", D.Date.Month.ToString()
                                    };
                        }
                        else
                        {
                            AdapterCalendar.Data[Link.DayList.IndexOf(D)] = new string[] {
                                        D.Date.Day.ToString(), venue, D.ID.ToString(), opp, "", D.Date.Month.ToString()
                                    };

                            AdapterCalendar.mItems[Link.DayList.IndexOf(D)] = new string[] {
                                        D.Date.Day.ToString(), venue, D.ID.ToString(), opp, "", D.Date.Month.ToString()
                                    };
                        }
                    }

                    // A single refresh after all the games have been written redraws the grid
                    // once.
                    AdapterCalendar.NotifyDataSetChanged();

                    break;
                }
            }
        }
    }
}
