/*
 * Builds the compact month-grid calendar screen inside the first fragment and handles its two
 * controls. GetSmallCalendar checks for the error screen, clears the fragment and fills the shared
 * adapter, then nests weighted linear layouts: a header with the month title and weekday initials,
 * a banner, the seven-column grid, and a footer with the team logo, record text and a toggle
 * button. The grid, month label, icon and stats label are stored in static members of the partial
 * class, so the click handlers defined later can reach them after the method returns.
 * OptionBtn_Click switches between this screen and GetCalendar and flips the saved config flag,
 * while MonthSelection_Click retargets the grid to a chosen month of the season.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using static Android.Support.Design.Widget.BottomSheetBehavior;
using Hockey_Legacy_2.Model;
using Android.Graphics;
using Android.Util;
using static Android.App.ActionBar;
using Android.Text;
using Java.Lang;
using MenuItem = Android.Views.IMenuItem;
using Uri = Android.Net.Uri;
using DesignLibrary_Tutorial.ListViews;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        #region " Frag1 UI Display"

      
        /// <summary>
        /// Rebuilds the whole small calendar from scratch on each call, so calling it again
        /// replaces the previous views rather than adding to them.
        /// </summary>
        public static void GetSmallCalendar(View view)
        {
            // Misc
            if (ShouldShowErrorActivity(view)) { InitialiseErrorActivity(); return; }
            // Runs only once the error check has passed, which leaves the error state cleared
            // before the fragment is emptied and refilled.
            ResetErrorActivity();
            MainActivity.SecondaryPageOpen = false;
            ClearFragment1(view);

            // The container must already exist in the given view's layout, and everything built
            // below ends up as a single child of it.
            LinearLayout fragment1 = view.FindViewById<LinearLayout>(Resource.Id.fragment1_viewGroup);
            // Shrinks the floating action button to zero scale over 200 ms, hiding it while this
            // screen is shown.
            MainActivity.FAB.Animate().ScaleX(0.0f).ScaleY(0.0f).SetDuration(200).Start();

            // Variables
            float dpWidth = view.Context.Resources.DisplayMetrics.Density;
            ForceSimText = false;

            // The adapter must be prepared before it is assigned to the grid further down, since
            // the grid reads AdapterCalendar at that point.
            SetAdapterCalendarSmall(view);
            MainActivity.SetToolbarText("Calendar");

            CalendarGrid = new GridView(view.Context);
            var gridParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            // Seven columns match the seven weekday initials in the header. For example, at
            // density 2 the requested width is 180 px, and StretchColumnWidth then widens columns
            // to fill any leftover space.
            CalendarGrid.SetNumColumns(7);
            CalendarGrid.SetColumnWidth(System.Convert.ToInt32(90 * dpWidth));
            CalendarGrid.SetVerticalSpacing(System.Convert.ToInt32(1 * dpWidth));
            CalendarGrid.SetHorizontalSpacing(System.Convert.ToInt32(1 * dpWidth));
            CalendarGrid.StretchMode = StretchMode.StretchColumnWidth;
            CalendarGrid.SetGravity(GravityFlags.Center);
            CalendarGrid.LayoutParameters = gridParams;

            CalendarGrid.Adapter = AdapterCalendar;

            var calendarGridContainer = new LinearLayout(view.Context);
            var calendarGridContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            calendarGridContainer.LayoutParameters = calendarGridContainerParams;
            calendarGridContainer.AddView(CalendarGrid);

            var calendarTopContainer = new LinearLayout(view.Context);
            // The outer container takes a fixed pixel height from MainActivity.FullHeight, so its
            // weighted children share that height instead of the content size.
            var calendarTopContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, System.Convert.ToInt32(MainActivity.FullHeight));
            calendarTopContainer.LayoutParameters = calendarTopContainerParams;
            // The header (0.15), grid area (0.75) and footer (0.1) add up to this sum of 1,
            // splitting the height between them.
            calendarTopContainer.WeightSum = 1f;
            calendarTopContainer.Orientation = Orientation.Vertical;

            // Month Header
            var monthContainer = new LinearLayout(view.Context);
            var monthContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0);
            monthContainerParams.Weight = 0.15f;
            monthContainer.LayoutParameters = monthContainerParams;
            // The sum is 0.15 because it matches the two children inside, which are 0.09 for the
            // title row and 0.06 for the weekday row.
            monthContainer.WeightSum = 0.15f;
            monthContainer.Orientation = Orientation.Vertical;

            monthContainer.SetBackgroundColor(Link.PrimaryColor);

            var monthSubContainer = new LinearLayout(view.Context);
            var monthSubContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, 0.09f);
            monthSubContainer.LayoutParameters = monthSubContainerParams;
            monthSubContainer.WeightSum = 1f;
            monthSubContainer.Orientation = Orientation.Horizontal;
            monthSubContainer.SetPadding(10, 0, 5, 0);

            CalendarSmallMonth = new TextView(view.Context);
            // The title takes 0.7 of the row width and the icon area takes the remaining 0.3.
            var titleParams = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.7f);
            CalendarSmallMonth.LayoutParameters = titleParams;
            string month = Link.Today.Date.ToString("MMMM yyyy");
            // Upper-cases only the first character, because some cultures format month names in
            // lower case.
            CalendarSmallMonth.Text = char.ToUpper(month[0]) + month.Substring(1);
            CalendarSmallMonth.Gravity = GravityFlags.CenterVertical;
            CalendarSmallMonth.SetTextColor(Color.White);
            CalendarSmallMonth.SetTextSize(ComplexUnitType.Sp, 20f);
            CalendarSmallMonth.SetTypeface(CalendarSmallMonth.Typeface, TypefaceStyle.Bold);

           
            var ListTop = new LinearLayout(view.Context);
            ListTop.Orientation = Orientation.Horizontal;
            ListTop.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.3f);
            ListTop.SetGravity(GravityFlags.Right | GravityFlags.CenterVertical);

            CalendarSmallIcon = new TextView(view.Context);
            // This text is displayed in MainActivity.IconFont, which is set a few lines below,
            // rather than in the default typeface.
            CalendarSmallIcon.Text = "insert_invitation";
            CalendarSmallIcon.SetTextColor(Color.White);
            CalendarSmallIcon.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            CalendarSmallIcon.SetTextSize(ComplexUnitType.Dip, 18f);
            CalendarSmallIcon.SetBackgroundColor(Link.PrimaryColor);
            CalendarSmallIcon.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            CalendarSmallIcon.SetPadding(8, 8, 8, 8);

            // The click is attached to the whole title row, so tapping either the month text or
            // the icon opens the month popup. The view is captured so the handler can build the
            // popup with its context.
            monthSubContainer.Click += delegate (object sender, EventArgs e) { MonthSelection_Click(sender, e, view); };

            ListTop.AddView(CalendarSmallIcon);
            monthSubContainer.AddView(CalendarSmallMonth);
            monthSubContainer.AddView(ListTop);

            // Week day header
            var weekContainer = new LinearLayout(view.Context);
            var weekContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, 0.06f);
            weekContainer.LayoutParameters = weekContainerParams;
            // The sum of 7 with seven columns of weight 1 gives each weekday initial an equal
            // share, starting from Sunday to line up with the grid columns.
            weekContainer.WeightSum = 7f;
            weekContainer.Orientation = Orientation.Horizontal;
            weekContainer.SetGravity(GravityFlags.Center);

            var day1Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day1Params.Weight = 1f;
            var day2Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day2Params.Weight = 1f;
            var day3Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day3Params.Weight = 1f;
            var day4Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day4Params.Weight = 1f;
            var day5Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day5Params.Weight = 1f;
            var day6Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day6Params.Weight = 1f;
            var day7Params = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);
            day7Params.Weight = 1f;

            TextView day1 = new TextView(view.Context);
            day1.LayoutParameters = day1Params;
            day1.Text = "S";
            day1.Gravity = GravityFlags.Center;
            day1.SetTextColor(Color.White);
            day1.SetTypeface(day1.Typeface, TypefaceStyle.Bold);

            TextView day2 = new TextView(view.Context);
            day2.LayoutParameters = day2Params;
            day2.Text = "M";
            day2.Gravity = GravityFlags.Center;
            day2.SetTextColor(Color.White);
            day2.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            TextView day3 = new TextView(view.Context);
            day3.LayoutParameters = day3Params;
            day3.Text = "T";
            day3.Gravity = GravityFlags.Center;
            day3.SetTextColor(Color.White);
            day3.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            TextView day4 = new TextView(view.Context);
            day4.LayoutParameters = day4Params;
            day4.Text = "W";
            day4.Gravity = GravityFlags.Center;
            day4.SetTextColor(Color.White);
            day4.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            TextView day5 = new TextView(view.Context);
            day5.LayoutParameters = day5Params;
            day5.Text = "T";
            day5.Gravity = GravityFlags.Center;
            day5.SetTextColor(Color.White);
            day5.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            TextView day6 = new TextView(view.Context);
            day6.LayoutParameters = day6Params;
            day6.Text = "F";
            day6.Gravity = GravityFlags.Center;
            day6.SetTextColor(Color.White);
            day6.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            TextView day7 = new TextView(view.Context);
            day7.LayoutParameters = day7Params;
            day7.Text = "S";
            day7.Gravity = GravityFlags.Center;
            day7.SetTextColor(Color.White);
            day7.SetTypeface(day2.Typeface, TypefaceStyle.Bold);

            weekContainer.AddView(day1);
            weekContainer.AddView(day2);
            weekContainer.AddView(day3);
            weekContainer.AddView(day4);
            weekContainer.AddView(day5);
            weekContainer.AddView(day6);
            weekContainer.AddView(day7);

            monthContainer.AddView(monthSubContainer);
            monthContainer.AddView(weekContainer);

            var calendarBotContainer = new LinearLayout(view.Context);
            var calendarBotContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0);
            // The grid area receives 0.75 of the outer height.
            calendarBotContainerParams.Weight = 0.75f;
            calendarBotContainer.LayoutParameters = calendarBotContainerParams;
            calendarBotContainer.WeightSum = 1f;
            calendarBotContainer.Orientation = Orientation.Vertical;

            calendarBotContainer.AddView(calendarGridContainer);

            var buttonsContainer = new LinearLayout(view.Context);
            var buttonsContainerParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0);
            // The footer receives the last 0.1 of the outer height.
            buttonsContainerParams.Weight = 0.1f;
            buttonsContainer.LayoutParameters = buttonsContainerParams;
            buttonsContainer.WeightSum = 1f;
            buttonsContainer.Orientation = Orientation.Horizontal;
            buttonsContainer.SetGravity(GravityFlags.Center);

            var sim = new LinearLayout(view.Context);
            sim.Orientation = Orientation.Horizontal;
            sim.WeightSum = 1f;
            sim.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

            // Left spacer
            var ListLeft = new LinearLayout(view.Context);
            // The left spacer (0.1), centre group (0.8) and right button (0.1) fill the footer
            // row's sum of 1, so the team info stays centred.
            ListLeft.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.1f);

            // Team
            var ListCenter = new LinearLayout(view.Context);
            ListCenter.Orientation = Orientation.Horizontal;
            ListCenter.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 0.8f);
            ListCenter.SetGravity(GravityFlags.Center);
            // The logo is sized to a 50 dp square, converted to pixels with the density factor.
            ImageView teamLogoSmall = ImageViewBuilder(view.Context, Link.UserTeam.ID, new LinearLayout.LayoutParams(System.Convert.ToInt32(50 * dpWidth), System.Convert.ToInt32(50 * dpWidth)) ,false);
            teamLogoSmall.SetPadding(0, 0, 30, 0);

            CalendarTeamStats = new TextView(view.Context);
            // The stats text is stored in a shared static, so other code can update the label
            // without rebuilding the screen.
            CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
            CalendarTeamStats.SetTextSize(ComplexUnitType.Sp, 20f);

            var RightBtn = new LinearLayout(view.Context);
            RightBtn.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.1f);
            RightBtn.SetGravity(GravityFlags.Center);

            TextView optionBtn = new TextView(view.Context);
            optionBtn.Text = "cached";
            optionBtn.SetTextColor(Color.White);
            optionBtn.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            optionBtn.SetTextSize(ComplexUnitType.Dip, 18f);
            optionBtn.SetBackgroundColor(Link.PrimaryColor);
            optionBtn.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            optionBtn.SetPadding(8, 8, 8, 8);
            // The handler is attached to the RightBtn container rather than the glyph itself, so
            // the whole 0.1 cell acts as the button. The glyph is passed along to the handler.
            RightBtn.Click += delegate (object sender, EventArgs e) { OptionBtn_Click(sender, e, view, optionBtn); };
            RightBtn.AddView(optionBtn);

            ListCenter.AddView(teamLogoSmall);
            ListCenter.AddView(CalendarTeamStats);
            sim.AddView(ListLeft);
            sim.AddView(ListCenter);
            sim.AddView(RightBtn);
            buttonsContainer.AddView(sim);

            calendarTopContainer.AddView(monthContainer);
            // Views are added in order, so the banner sits between the header and the grid in the
            // vertical stack.
            GetBanner(view.Context, calendarTopContainer, 0);
            calendarTopContainer.AddView(calendarBotContainer);
            calendarTopContainer.AddView(buttonsContainer);

            fragment1.AddView(calendarTopContainer);

            CalendarGrid.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                // Column 2 of the tapped row in the adapter's items is converted to an int, which
                // throws if it is not numeric. It is stored in the shared CalendarClickId before
                // the bottom sheet opens.
                CalendarClickId = System.Convert.ToInt32(AdapterCalendar.mItems[e.Position][2]);
                MainActivity.ShowBottomSheet();
            };
        }
        /// <summary>
        /// This is an async void event handler, so any exception it raises is not returned to a
        /// caller.
        /// </summary>
        static async void OptionBtn_Click(object sender, EventArgs e, View view, TextView tv)
        {
            // If the adapter is null or not in small mode, the else branch rebuilds the small
            // calendar.
            if (AdapterCalendar != null && AdapterCalendar.SmallVersion)
            {
                // DateData is cleared before GetCalendar is called for the other layout.
                DateData = null;
                ProgressDialogShow("Loading in Progress...");
                // The 100 ms delay yields control so the progress dialog can appear before the
                // synchronous view building blocks the UI thread.
                await System.Threading.Tasks.Task.Delay(100);
                GetCalendar(view);
            }
            else
            {
                ProgressDialogShow("Loading in Progress...");
                await System.Threading.Tasks.Task.Delay(100);
                GetSmallCalendar(view);
            }

            ProgressDialogHide();
            if (Link.GeneralGameConfig != null)
            {
                // The FullCalendar flag is inverted after either branch runs, then saved. The
                // stored flag therefore tracks the switch only if it started out matching the
                // screen that was shown.
                Link.GeneralGameConfig.FullCalendar = !Link.GeneralGameConfig.FullCalendar;
                SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
            }
        }
        /// <summary>
        /// Updates the month label with the full month and year, but passes only the month number
        /// to the adapter, which handles the change from there.
        /// </summary>
        private static void UpdateSmallCalendar(DateTime date)
        {
            string month = date.ToString("MMMM yyyy");
            CalendarSmallMonth.Text = char.ToUpper(month[0]) + month.Substring(1);
            AdapterCalendar.ChangeMonth(date.Month);
        }

        private static void MonthSelection_Click(object sender, EventArgs e, View view)
        {
            // The popup is anchored to the calendar icon, even though it is opened by tapping
            // anywhere in the title row.
            var popup = new Android.Support.V7.Widget.PopupMenu(view.Context, CalendarSmallIcon);
            
            // The months are listed in season order, from September through to August.
            popup.Menu.Add("September");
            popup.Menu.Add("October");
            popup.Menu.Add("November");
            popup.Menu.Add("December");
            popup.Menu.Add("January");
            popup.Menu.Add("February");
            popup.Menu.Add("March");
            popup.Menu.Add("April");
            popup.Menu.Add("May");
            popup.Menu.Add("June");
            popup.Menu.Add("July");
            popup.Menu.Add("August");
    
            popup.MenuItemClick += (s1, arg1) =>
            {
                // Converts the chosen menu title back to a month number using Conv.GetMonthInt.
                int month = Conv.GetMonthInt(arg1.Item.ToString());
                int year = League.Year;


                // Months 1 to 8 belong to the second half of the season, so they fall in the year
                // after League.Year. For example, picking March gives 3, which is 8 or less, so
                // the year is League.Year + 1. Picking October gives 10, so the year stays
                // League.Year.
                if (month <= 8)
                {
                    year += 1;
                }

                // The day is fixed at 1, because only the month and year of this date are used.
                DateTime toDisplay = new DateTime(year, month, 1);
                UpdateSmallCalendar(toDisplay);
            };
          
            popup.Show();
        }

        #endregion
  
    }
}
