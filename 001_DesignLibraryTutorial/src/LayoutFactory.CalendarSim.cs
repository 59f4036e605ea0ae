/*
 * Runs the calendar simulation one day at a time and builds several screens in code: the playoff
 * bracket, the office, a partners card and seek-bar rows. CalendarSim and CalendarSimStart form a
 * loop. CalendarSim runs the stop checks and daily events, then, while the current day is before
 * CalendarClickId and PauseSim is false, calls CalendarSimStart. CalendarSimStart advances the
 * league one day, writes the user's previous result into the calendar adapter and posts
 * CalendarSim back onto a Handler. Because it is posted rather than called directly, the message
 * loop runs between days and the calendar can redraw as it advances. The screen builders all clear
 * the fragment and fill the myTeamView container, and the office reuses one static OfficeView.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Net.ArcanaStudio.ColorPicker;
using AlertDialog = Android.App.AlertDialog;
using Hockey_Legacy_2.Model;
using Math = System.Math;
using Color = Android.Graphics.Color;
using DesignLibrary_Tutorial.Material;
using Button = Android.Widget.Button;
using Android.App;
using Android.Views.Animations;
using Android.OS;
using Android.Util;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using DesignLibrary_Tutorial.ListViews;
using Android.Text;
using Android.Graphics.Drawables;
using DesignLibrary_Tutorial.Views;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Advances the league by one day, updates the calendar cell for the game just played, and
        /// queues the next CalendarSim pass.
        /// </summary>
        private static void CalendarSimStart()
        {
            // Drops status entries whose second field, parsed as an integer, is at or before the
            // current day ID, so only later entries remain; Convert.ToInt32 throws if that field
            // is not numeric.
            League.PreviousStatusInfo.RemoveAll(x => Convert.ToInt32(x[1]) <= Link.Today.ID);
            League.Sim(Link.Today.ID + 1);
            // On a Saturday, once today sits 21 or more positions past the first visible cell, the
            // grid scrolls down by one row height plus 2 pixels so the current day stays in view.
            if (League.Today.Date.DayOfWeek is DayOfWeek.Saturday && Link.Today.ID - CalendarGrid.FirstVisiblePosition >= 21)
                CalendarGrid.ScrollListBy(AdapterCalendar.Row.MeasuredHeight + 2);

            // After the sim, Link.Today.ID - 1 is the day just played, so this is the user's game
            // from that day, or null when the team had none.
            Game prevGame = Link.IsGame(Link.UserTeamID, Link.Today.ID - 1);
            if (prevGame is object)
            {
                int teamScore = prevGame.ScoreHome;
                int opponentScore = prevGame.ScoreAway;
                // W or OTW when the user's team won, L or OTL when it lost; the OT flag picks the
                // overtime variant.
                string outcome = "W";
                if (prevGame.Winner.ID != Link.UserTeam.ID)
                {
                    outcome = "L";
                    if (prevGame.OT)
                        outcome = "OTL";
                }
                else
                {
                    if (prevGame.OT == true)
                        outcome = "OTW";
                }
                // The score is always written winner-first through Max/Min, so a 2-5 loss shows as
                // "L 5-2".
                if (AdapterCalendar.SmallVersion == true)
                {
                    // mItems in the small view is indexed by day of month, so the previous day is
                    // Day - 2: on the 10th this is index 8, the 9th's cell. On the 1st the index
                    // would be -1 because the previous day is in last month, so that write is
                    // skipped.
                    if (Link.Today.Date.Day - 2 >= 0)
                        AdapterCalendar.mItems[Link.Today.Date.Day - 2][1] = outcome + " " + Math.Max(teamScore, opponentScore) + "-" + Math.Min(teamScore, opponentScore);
                    // Data is indexed by position in DayList, so IndexOf(Today) - 1 is the
                    // previous day's entry.
                    AdapterCalendar.Data[Link.DayList.IndexOf(Link.Today) - 1][1] = outcome + " " + Math.Max(teamScore, opponentScore) + "-" + Math.Min(teamScore, opponentScore);
                }
                else
                {
                    AdapterCalendar.Data[Link.DayList.IndexOf(Link.Today) - 1][1] = outcome + " " + Math.Max(teamScore, opponentScore) + "-" + Math.Min(teamScore, opponentScore);
                    AdapterCalendar.mItems[Link.DayList.IndexOf(Link.Today) - 1][1] = outcome + " " + Math.Max(teamScore, opponentScore) + "-" + Math.Min(teamScore, opponentScore);
                    DateData = AdapterCalendar.mItems;
                }
            }
            // Refreshes the grid after both writes so the new result is drawn.
            AdapterCalendar.NotifyDataSetChanged();
            if (AdapterCalendar.SmallVersion == true)
            {
                // When the sim crosses into a new month, the small calendar is rebuilt for the new
                // day's month.
                if (Link.Today.Date.Month != AdapterCalendar.ActiveMonth)
                    UpdateSmallCalendar(Link.Today.Date);
            }
            // The Handler is created on first use and then reused. Post queues CalendarSim instead
            // of calling it, so a long run does not grow the call stack.
            if (CalendarHandler is null)
                CalendarHandler = new Handler();
            CalendarHandler.Post(CalendarSim);
        }

        /// <summary>
        /// One pass of the sim loop. Each early return ends the run before CalendarSimEnd is
        /// reached.
        /// </summary>
        public static void CalendarSim()
        {
            MainActivity.SetNavVisibility();
            Link.FirebaseHelper.SetDay(Link.Today.Date);

            // Stop checks run in this order: game over (non-Pro only), then salary cap overage
            // outside the offseason, then an invalid lineup for today's unsimmed game.
            if (League.GameOver == true && MainActivity.Pro == false)
            {
                CalendarSimGameOver();
                return;
            }
            // Spending above the cap stops the sim only while Offseason is false.
            if (Link.UserTeam.LastCapSpend > Link.SalaryCap && Link.Today.Offseason == false)
            {
                CalendarSimOverSalaryCap();
                return;
            }
            Game todayGame = Link.IsGame(Link.UserTeamID, Link.Today.ID);
            // The lineup check runs only when CalendarSimInjury returns false. When it returns
            // true, this pass skips the lineup check.
            if (!CalendarSimInjury())
            {
                if (todayGame is object && todayGame.Simmed == false && !Link.UserTeam.LineUp.IsValid())
                {
                    OfficeSimNoLineup();
                    return;
                }
            }

            // d is the day before League.Today, or null when DayList holds no such ID; both
            // playoff steps receive it.
            Day d = Link.DayList.FirstOrDefault(x => x.ID == League.Today.ID - 1);
            CalendarSimPlayoffMatchup(d);
            CalendarSimPlayoff(d);
            CalendarSimContractOffer();
            CalendarSimCheckAds();
            CalendarSimRFAOffer();
            CalendarSimTradeOffer();
            CalendarSimNotification();

            // Continues to the next day while the current day ID is below CalendarClickId and
            // PauseSim is not set; otherwise the run finishes.
            if (Link.Today.ID < CalendarClickId && PauseSim == false)
            {
                CalendarSimStart();
                return;
            }
            CalendarSimEnd();
        }

        /// <summary>
        /// Sims one more day, clears the cached DateData and reopens the Calendar page.
        /// </summary>
        private static void CalendarNewYear()
        {
            League.Sim(Link.Today.ID + 1);
            DateData = null;
            MainActivity.PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);
        }

        /// <summary>
        /// Draws the playoff rounds reached so far into myTeamView, newest round at the top, or
        /// shows the error screen when ShouldShowErrorActivity returns true.
        /// </summary>
        public static void GetPlayoffsBracket(View view, bool forceActualRound)
        {
            if (ShouldShowErrorActivity(view))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
                LayoutFactory.ResetErrorActivity();
            MainActivity.SecondaryPageOpen = false;
            ClearFragment1(view);
            LinearLayout content = view.FindViewById<LinearLayout>(Resource.Id.myTeamView);
            float density = view.Context.Resources.DisplayMetrics.Density;
            Context context = view.Context;
            GetBanner(view.Context, content, 0);
            // The number of rounds reached comes from how many series the current round holds: 8
            // gives 1, 4 gives 2, 2 gives 3, and any other count (for example 1) gives 4.
            int roundsLeft = 0;
            if (League.PlayoffList.Where(x => x.Round == League.PlayoffRound).Count() == 8)
                roundsLeft = 1;
            else if (League.PlayoffList.Where(x => x.Round == League.PlayoffRound).Count() == 4)
                roundsLeft = 2;
            else if (League.PlayoffList.Where(x => x.Round == League.PlayoffRound).Count() == 2)
                roundsLeft = 3;
            else roundsLeft = 4;
            // Walks PlayoffsState from the last index down, so later rounds are drawn first. A
            // round is drawn when its state exists and its index is below the rounds reached. With
            // 4 series in the current round the value is 2, so indexes 1 and 0 appear, round two
            // above round one.
            for (int i = League.PlayoffsState.Length - 1; i >= 0; i--)
            {
                if (League.PlayoffsState[i] is object && (i + 1) <= roundsLeft)
                {
                    // An index of 4 or more keeps the empty header.
                    string def = "";
                    if (i == 0) def = "East Round One";
                    else if (i == 1) def = "East Round Two";
                    else if (i == 2) def = "Conference Finals";
                    else if (i == 3) def = "Finals";
                    new Block(view.Context, content, def);
                    int j = 0;
                    foreach (var item in League.PlayoffsState[i])
                    {
                        new PlayoffsCard(context, content, item);
                        // The West header is inserted after the fourth card of round one (j == 3)
                        // and after the second card of round two (j == 1). Cards before it fall
                        // under the East header.
                        if (i == 0 && j == 3)
                            new Block(view.Context, content, "West Round One");
                        else if (i == 1 && j == 1)
                            new Block(view.Context, content, "West Round Two");
                        j++;
                    }
                    // Empty Blocks act as spacers after each round and at the end of the page.
                    new Block(view.Context, content, "");
                }
            }
            new Block(view.Context, content, "");
        }

        private static Block DateBlock { get; set; }
        private static TextView OfficeGamePlayed { get; set; }
        private static TextView OfficePosition { get; set; }
        private static TextView OfficeCapSpace { get; set; }
        public static int AdError { get; set; }
        /// <summary>
        /// Shared across office visits; PrepareOffice creates it on first use.
        /// </summary>
        public static OfficeView OfficeView { get; set; }

        /// <summary>
        /// Creates the shared OfficeView once and keeps it. It also hides the FAB with a 200 ms
        /// scale-to-zero animation.
        /// </summary>
        static private void PrepareOffice()
        {
            if (OfficeView is null)
                OfficeView = new OfficeView();

            MainActivity.SecondaryPageOpen = false;
            MainActivity.FabVisible = false;
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
        }

        /// <summary>
        /// Order matters here: the fragment is cleared first, then the shared OfficeView is reset
        /// with this view before Build adds its content.
        /// </summary>
        public static void GetOffice(View view)
        {
            ClearFragment1(view);
            PrepareOffice();
            OfficeView.Reset(view);
            OfficeView.Build();
        }

        /// <summary>
        /// Builds one partner card: a white rounded panel with a thin border, holding a square logo
        /// area and a column of title, subtitle and VISIT text. Sizes in dp are multiplied by
        /// density, so the 16 dp padding becomes 32 px at density 2.
        /// </summary>
        public static void GetPartners(View v)
        {
            float density = v.Context.Resources.DisplayMetrics.Density;
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FabVisible = false;
            MainActivity.SetFABVisibility(ViewStates.Gone);
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
            ClearFragment1(v);
            LinearLayout content = v.FindViewById<LinearLayout>(Resource.Id.myTeamView);
            LinearLayout temp = new LinearLayout(v.Context);
            temp.SetPadding(30, 30, 30, 30);
            temp.Orientation = Orientation.Vertical;
            LinearLayout innerContainer = new LinearLayout(v.Context);
            innerContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            innerContainer.Orientation = Orientation.Horizontal;
            innerContainer.SetPadding(Convert.ToInt32(16 * density), Convert.ToInt32(16 * density), Convert.ToInt32(16 * density), Convert.ToInt32(16 * density));
            innerContainer.WeightSum = 1;
            GradientDrawable drawableNormal = new GradientDrawable();
            drawableNormal.SetShape(ShapeType.Rectangle);
            drawableNormal.SetColor(Color.White);
            drawableNormal.SetCornerRadius(4 * density);
            // The border is black at alpha 12 out of 255, which gives a very faint outline that is
            // 1 dp wide.
            drawableNormal.SetStroke(Convert.ToInt32(1 * density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            innerContainer.SetBackgroundDrawable(drawableNormal);
            SquareLayout squareLayout = new SquareLayout(v.Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, 150);
            squareLayout.LayoutParameters = layoutParams;
            squareLayout.SetGravity(GravityFlags.Center);
            squareLayout.SetPadding(Convert.ToInt32(10 * density), Convert.ToInt32(10 * density), Convert.ToInt32(10 * density), Convert.ToInt32(10 * density));
            SquareLayout imageLogo = new SquareLayout(v.Context);
            squareLayout.AddView(imageLogo);
            LinearLayout titleLayout = new LinearLayout(v.Context);
            titleLayout.Orientation = Orientation.Vertical;
            titleLayout.SetPadding(Convert.ToInt16(16 * density), 0, 0, 0);
            TextView title = new TextView(v.Context);
            title.Text = "VHL";
            title.SetTextSize(ComplexUnitType.Dip, 22);
            title.SetPadding(0, 0, 0, 20);
            titleLayout.AddView(title);
            TextView subtitle = new TextView(v.Context);
            subtitle.SetTextSize(ComplexUnitType.Dip, 14);
            subtitle.SetPadding(0, 0, 0, 20);
            titleLayout.AddView(subtitle);
            TextView visit = new TextView(v.Context);
            visit.Text = "VISIT";
            visit.SetTextColor(Link.PrimaryColor);
            visit.SetTypeface(visit.Typeface, TypefaceStyle.Bold);
            visit.SetTextSize(ComplexUnitType.Dip, 14);
            visit.SetPadding(0, 0, 0, 20);
            titleLayout.AddView(visit);
            innerContainer.AddView(squareLayout);
            innerContainer.AddView(titleLayout);
            innerContainer.Click += (sender, e) =>
            {

            };
            temp.AddView(innerContainer);
            new Block(v.Context, temp, "");
            content.AddView(temp);
        }

        /// <summary>
        /// Appends to layout, in this order, a bold title row, the SeekBar, a row holding the left
        /// and right end labels, and a 2 px grey divider. It returns the SeekBar so the caller can
        /// set progress and listeners; the bar's range is 0 to max.
        /// </summary>
        public static SeekBar SeekBarFactory(View view, LinearLayout layout, string title, string left, string right, int max)
        {
            LinearLayout layoutFull = new LinearLayout(view.Context);
            layoutFull.Orientation = Orientation.Vertical;
            LinearLayout.LayoutParams layoutParamsFull = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutFull.LayoutParameters = layoutParamsFull;
            layoutFull.WeightSum = 1;

            // This padding, and the other paddings in this method, are raw pixels that are not
            // scaled by density.
            layoutFull.SetPadding(40, 30, 40, 30);

            LinearLayout innerLayout1 = new LinearLayout(view.Context);
            innerLayout1.Orientation = Orientation.Vertical;
            layoutParamsFull = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
            innerLayout1.LayoutParameters = layoutParamsFull;
            innerLayout1.SetGravity(GravityFlags.CenterVertical);

            TextView title1 = new TextView(view.Context);
            title1.SetTypeface(title1.Typeface, TypefaceStyle.Bold);
            title1.SetTextSize(ComplexUnitType.Sp, 16);
            title1.Text = title;
            title1.SetTextColor(Android.Graphics.Color.Black);

            innerLayout1.AddView(title1);

            LinearLayout innerLayout2 = new LinearLayout(view.Context);
            layoutFull.Orientation = Orientation.Horizontal;

            layoutParamsFull = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            innerLayout2.LayoutParameters = layoutParamsFull;
            innerLayout2.WeightSum = 1;
            innerLayout2.SetPadding(40, 30, 40, 30);
            TextView leftText = new TextView(view.Context);
            leftText.SetTextSize(ComplexUnitType.Sp, 10);
            leftText.Text = left;
            leftText.Gravity = GravityFlags.Left;
            // Each label has width 0 and weight 0.5 against innerLayout2's WeightSum of 1, so each
            // takes half the row. The left label is left-aligned and the right label is
            // right-aligned.
            layoutParamsFull = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
            leftText.LayoutParameters = layoutParamsFull;

            TextView rightText = new TextView(view.Context);
            rightText.SetTextSize(ComplexUnitType.Sp, 10);
            rightText.Text = right;
            rightText.Gravity = GravityFlags.Right;
            layoutParamsFull = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
            rightText.LayoutParameters = layoutParamsFull;

            innerLayout2.AddView(leftText);
            innerLayout2.AddView(rightText);

            SeekBar seekBar = new SeekBar(view.Context);
            layoutParamsFull = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            seekBar.Max = max;
            seekBar.LayoutParameters = layoutParamsFull;

            layoutFull.AddView(innerLayout1);
            // The order of these AddView calls sets the on-screen order; the end labels sit below
            // the bar.
            layout.AddView(layoutFull);
            layout.AddView(seekBar);
            layout.AddView(innerLayout2);

            // Add line
            LinearLayout line = new LinearLayout(view.Context);
            line.Orientation = Orientation.Horizontal;
            layoutParamsFull = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 2);
            line.LayoutParameters = layoutParamsFull;
            line.SetBackgroundColor(Color.ParseColor("#eeeeee"));
            line.SetPadding(40, 0, 40, 30);
            layout.AddView(line);

            return seekBar;
        }


        private static LinearLayout GeneralSettings { get; set; }
        private static LinearLayout PerformanceSettings { get; set; }
        private static LinearLayout RosterSettings { get; set; }
        private static LinearLayout NotificationSettings { get; set; }
        private static LinearLayout TradeSettings { get; set; }
        private static LinearLayout FreeAgentSettings { get; set; }
        private static LinearLayout InjuriesSettings { get; set; }
        private static LinearLayout ChangeTeamSettings { get; set; }
        private static LinearLayout MenuContainer { get; set; }
    }
}
