/*
 * Handles the simulation buttons, clears pages when they are switched, and builds lineup pages and
 * tooltips. SimActionButton_Click reads the action button's text to choose a page switch.
 * SimButton_Click picks a branch from the active page and then from the sim button's text: the
 * Office page runs OfficeSim, "STOP SIM" sets PauseSim, and the other branches post CalendarSim
 * through a Handler. Every ClearFragment method calls DestroyViews, which drops the static view
 * references of every page except the active one, before it removes the fragment's child views.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Globalization;
using Android.Support.V4.Widget;
using Com.Tooltip;
using Color = Android.Graphics.Color;
using DesignLibrary_Tutorial.Views;
using Object = Java.Lang.Object;
using Android.OS;
using File = System.IO.File;
using Environment = System.Environment;

namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// Einzelne Layout Komponenten
    /// </summary>
    public static partial class LayoutFactory
    {
        //------------------------ Events

        private static void SimActionButton_Click(object sender, EventArgs e)
        {
            if (SimActionButton == null) Link.FirebaseHelper.Log(MainActivity.ActivePage, "SimActionButton_Click", "SimActionButton is null");
            if (SimActionButton.Button == null) Link.FirebaseHelper.Log(MainActivity.ActivePage, "SimActionButton_Click", "SimActionButton.Button is null");
            if (SimActionButton.Button.Text == null) Link.FirebaseHelper.Log(MainActivity.ActivePage, "SimActionButton_Click", "SimActionButton.Button.Text is null");
            // The button text alone picks the page, and each branch dismisses the bottom sheet
            // before switching. Text that matches no branch makes the click do nothing.
            if (SimActionButton.Button.Text == "GO TO TRADE")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone);
            }
            else if (SimActionButton.Button.Text == "GO TO DRAFT" && !League.DraftDone)
            {
                MainActivity.DismissBottomSheet();
                MainActivity.SetDrawerState(false);
                // The title uses the next season's year, so a League.Year of 5 gives "6 Draft".
                // The drawer is closed and the three draft tabs are passed to the page switch.
                MainActivity.PageSwitch(Enum.Page.Draft, (League.Year + 1) + " Draft", ViewStates.Visible, new string[] { "SELECTION", "DRAFT BOARD", "TRADE" });

            }
            else if (SimActionButton.Button.Text == "GO TO CONTRACT")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.Contract, "Contract", ViewStates.Gone);
            }
            else if (SimActionButton.Button.Text == "GO TO FREE AGENCY")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.FreeAgent, "Free Agency", ViewStates.Gone);
            }
            else if (SimActionButton.Button.Text == "START LOTTERY")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.Lottery, "Lottery", ViewStates.Gone);
                // Only the lottery branch calls SetNavVisibility after switching pages.
                MainActivity.SetNavVisibility();
            }
            else if (SimActionButton.Button.Text == "GO TO RETIREMENT")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.Retirement, "Retirement", ViewStates.Gone);
            }
            else if (SimActionButton.Button.Text == "GO TO SCOUTING STAFF")
            {
                MainActivity.DismissBottomSheet();
                MainActivity.PageSwitch(Enum.Page.MyScout, "Scouting Staff", ViewStates.Gone);
            }

        }

        /// <summary>
        /// This is an async void event handler. The extra view parameter is used only when the
        /// Office branch has to create the calendar adapter.
        /// </summary>
        private static async void SimButton_Click(object sender, EventArgs e, View view)
        {
            // The button is enabled first. The Office branch disables it again once its text has
            // changed to "Please Wait".
            SimButton.Enable();
            // Passing !true (false) stops a tap outside the bottom sheet dialog from dismissing
            // it.
            if (MainActivity.BottomSheetFragment.Dialog != null) MainActivity.BottomSheetFragment.Dialog.SetCanceledOnTouchOutside(!true);

            // The Office page is checked before any button text, so on that page the text only
            // decides whether CalendarClickId is bumped.
            if (MainActivity.ActivePage == Enum.Page.Office)
            {
                PauseSim = false;
                if (SimButton.Button.Text == "SIM DAY")
                {
                    //Damit die gestoppte Animation der RowHeights abgebrochen wird.
                    CalendarClickId++;
                }

                NoEvent.Text = "Simulating...";
                SimButton.SetText("Please Wait");
                SimButton.Disable();
                // Awaiting lets the UI thread handle pending work, such as drawing the new text
                // and the disabled state, before the synchronous OfficeSim call.
                await Task.Delay(100);
                // The calendar adapter is created lazily, on the first simulation started from the
                // Office page.
                if (AdapterCalendar == null) SetAdapterCalendar(view);
                OfficeSim();
            }
            else if (SimButton.Button.Text == "STOP SIM")
            {
                // Setting PauseSim asks the running calendar simulation to stop. "STOPPING..."
                // shows that the stop is pending and is not reset here. The calendar grid is
                // enabled again because SimBottomSheetText disabled it.
                PauseSim = true;
                if (CalendarGrid != null) CalendarGrid.Enabled = true;
                if (CalendarTeamStats != null) CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
                SimButton.Button.Text = "STOPPING...";
                MainActivity.DismissBottomSheet();
            }

            else if (SimButton.Button.Text == "SIM DAY")
            {
                NoEvent.Text = "Simulating...";
                SimButton.SetText("STOP SIM");
                CalendarClickId++;
                // A new Handler is made each time the simulation starts. It is created on the
                // click's thread, so Post queues CalendarSim on that thread's looper and does not
                // run it inline.
                CalendarHandler = new Handler();
                CalendarHandler.Post(() => CalendarSim());
            }
            else
            {
                // Any other button text scrolls the calendar toward today and starts the
                // simulation.
                SimBottomSheetText();

            }

        }

        /// <summary>
        /// Brings today's row or month into view, then starts the simulation the same way as the
        /// "SIM DAY" branch. It also hides the event layout.
        /// </summary>
        private static void SimBottomSheetText()
        {
            // The grid stays disabled while the simulation runs; the "STOP SIM" branch enables it
            // again.
            CalendarGrid.Enabled = false;
            //Nach unten scrollen zum obigen HomeMarkierung
            if (!AdapterCalendar.SmallVersion)
            {
                if (CalendarRowHeight == 0)
                {
                    // The row height is measured once and cached with 2 added. A value of 0 means
                    // it has not been measured yet.
                    CalendarRowHeight = AdapterCalendar.Row.MeasuredHeight + 2;
                }
                int moveHeight = CalendarRowHeight;
                // The target first row is Today.ID - 21, clamped at 0. For example, Today.ID 50
                // with row 10 first visible gives (29 - 10) * h = 19 rows down.
                int scrollPosDif = (Math.Max(Link.Today.ID - 21, 0) - CalendarGrid.FirstVisiblePosition) * moveHeight;
                // This records the starting direction. The loop stops as soon as the sign flips,
                // so it never scrolls back past the target.
                bool preventScroll = scrollPosDif > 0;
                // Scrolling is skipped when the list already shows its last item and today is at
                // or after the first visible row.
                if (!(CalendarGrid.LastVisiblePosition + 1 == AdapterCalendar.Count && Link.Today.ID >= CalendarGrid.FirstVisiblePosition))
                {
                    // Scrolls one row at a time until the grid is within one row height of the
                    // target.
                    while (Math.Abs(scrollPosDif) > moveHeight)
                    {
                        int prevFirstVisible = CalendarGrid.FirstVisiblePosition;
                        if (scrollPosDif < 0)
                        {
                            if (preventScroll) break;
                            CalendarGrid.ScrollListBy(-moveHeight);
                        }
                        else
                        {
                            if (!preventScroll) break;
                            CalendarGrid.ScrollListBy(moveHeight);
                        }
                        scrollPosDif = (Math.Max(Link.Today.ID - 21, 0) - CalendarGrid.FirstVisiblePosition) * moveHeight;
                        // If the first visible row did not change, for example at the edge of the
                        // list, the loop ends instead of spinning forever.
                        if (CalendarGrid.FirstVisiblePosition == prevFirstVisible) break;
                    }
                }
            }
            else
            {
                // In the small calendar the displayed month is changed only when today falls in a
                // different month.
                if (Link.Today.Date.Month != AdapterCalendar.ActiveMonth) UpdateSmallCalendar(Link.Today.Date);
            }
            PauseSim = false;
            EventLayout.Visibility = ViewStates.Gone;
            NoEvent.Visibility = ViewStates.Visible;
            NoEvent.Text = "Simulating...";
            SimButton.SetText("STOP SIM");
            CalendarHandler = new Handler();
            CalendarHandler.Post(() => CalendarSim());
        }

        //------------------------ Destroyer: Behandlung alle Clear und Destroyer 

        /// <summary>
        /// Cleared alle Referenzen und ggf. Eventlistener. Über eine IF_ELSE Command Bereiche aussparen
        /// </summary>
        public static void DestroyViews()
        {
            // Each block keeps the references of the active page and nulls them for all other
            // pages. Pages that share components are grouped, such as Contract with FreeAgent and
            // Trade with Draft and RosterEdit.
            if (!(MainActivity.ActivePage == Enum.Page.Calendar))
            {
                AdapterCalendar = null;
                CalendarTeamStats = null;
                // The scroll listener is detached before the grid reference is dropped.
                CalendarGrid?.SetOnScrollListener(null);
                CalendarGrid = null;
                CalendarHandler = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.PlayerStats || MainActivity.ActivePage == Enum.Page.PlayoffStats))
            {
                PlayerStatsBackdrop = null;
                PlayerStatsDataTable = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Contract || MainActivity.ActivePage == Enum.Page.FreeAgent))
            {
                ContractResponsiveDataTable = null;
                ContractBackDrop = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Retirement))
            {
                RetiredDataTable = null;
                RetiredBackdrop = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Search))
            {
                PlayerSearchDataTable = null;
                PlayerSearchBackdrop = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.DraftHistory))
            {
                DraftHistoryDataTable = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Records))
            {
                RecordView = null;
                RecordDataTable = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.RosterMove))
            {
                RosterMoveDataTable = null;
                RosterMoveBackDrop = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Trade || MainActivity.ActivePage == Enum.Page.Draft || MainActivity.ActivePage == Enum.Page.RosterEdit))
            {
                TradeDataTable = null;
                TradeBackdrop = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Lineup))
            {
                Views.LineupView.Clear();
            }
            if (!(MainActivity.ActivePage == Enum.Page.MyScout))
            {
                ScoutingDataTable = null;
                MyScout = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Office))
            {
                OfficeView = null;
            }
            if (!(MainActivity.ActivePage == Enum.Page.Options || MainActivity.ActivePage == Enum.Page.MenuOptions))
            {
                GeneralSettings = null;
                PerformanceSettings = null;
                RosterSettings = null;
                NotificationSettings = null;
                TradeSettings = null;
                FreeAgentSettings = null;
                InjuriesSettings = null;
                ChangeTeamSettings = null;
            }

            // MenuContainer is cleared whatever the active page is.
            MenuContainer = null;
        }

        //------------------------ Factory Methods

        /// <summary>
        /// Haupttrakt , welcher das Fragment 1 clearen. Am meisten Schuld am Speicherfehler
        /// </summary>
        public static void ClearFragment1(View view)
        {

            // DestroyViews runs before the views are removed, so the references of inactive pages
            // are gone first.
            var StatsContent = view.FindViewById<LinearLayout>(Resource.Id.mainContent);
            DestroyViews();
            StatsContent.RemoveAllViews();
            LinearLayout NormalContent = view.FindViewById<LinearLayout>(Resource.Id.normalContent); //ruft das statische Fragment1 auf
            NormalContent.RemoveAllViews(); //statische Fragment1 muss geleert werden, weil es sonst komisch beim Layout aufruf aussieht - bzw. da rumkommt, weil es nicht erst in Android Studio gestaltet wurde
            // The grandparent of normalContent is taken as the scroll container and scrolled to
            // the top, so the next page starts at its top.
            NestedScrollView ScrollView = (NestedScrollView)NormalContent.Parent.Parent;
            if (ScrollView != null) ScrollView.ScrollTo(0, 0);
        }

        /// <summary>
        /// Beispiele Fragment 3
        /// </summary>
        public static void ClearFragment3(View view)
        {

            // Clears the two lineup containers in the same way, after the shared DestroyViews.
            var statsContent = view.FindViewById<LinearLayout>(Resource.Id.lineContainer2);
            DestroyViews();
            statsContent.RemoveAllViews();

            LinearLayout normalContent = view.FindViewById<LinearLayout>(Resource.Id.insideLineup);
            normalContent.RemoveAllViews();

        }
        /// <summary>
        /// Test Bereich
        /// </summary>
        public static void ClearFragment2(View view)
        {
            // Clears the home and office containers after dropping the inactive page references.
            DestroyViews();
            var content = view.FindViewById<LinearLayout>(Resource.Id.homeContent);
            content.RemoveAllViews();

            var normalContent = view.FindViewById<LinearLayout>(Resource.Id.offContent);
            normalContent.RemoveAllViews();

        }

        /// <summary>
        /// Behandlung Lineup Factory von Start- und erste Reserve Reihe
        /// </summary>
        public static void GetLineupTeam(View view)
        {
            // The three lineup methods differ only in the number passed to Build: Reset is called
            // with the view first, and Build then fills it.
            Views.LineupView.Reset(view);
            Views.LineupView.Build(3);
        }
        /// <summary>
        /// Behandlung Lineup Factory von Start- und erste Reserve Reihe
        /// </summary>
        public static void GetLineupDefense(View view)
        {
            Views.LineupView.Reset(view);
            Views.LineupView.Build(2);
        }
        /// <summary>
        /// Behandlung Lineup Factory von Start- und erste Reserve Reihe
        /// </summary>
        public static void GetLineupOffense(View view)
        {
            Views.LineupView.Reset(view);
            Views.LineupView.Build(1);
        }


        /// <summary>
        /// The tooltip is built and shown at once, then returned. It is anchored to tv, closes when
        /// tapped, and uses position as its gravity.
        /// </summary>
        public static Tooltip TooltipGenerator(TextView tv, string text, int position)
        {
            return new Tooltip.Builder(tv)
        .SetText(text)
        .SetDismissOnClick(true)
        .SetCornerRadius(8)
        .SetTextColor((int)Color.White)
        .SetBackgroundColor((int)new Color(71, 71, 71))
        .SetGravity(position)
        .Show();
        }
    }
}
