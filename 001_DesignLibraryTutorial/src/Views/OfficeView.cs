/*
 * Builds a dashboard screen for the user's team inside an Android view tree, entirely from code,
 * with no layout file for the sections. Reset must run first: it stores the host view, its context
 * and the screen density, which the builders read. Build then runs Build1, which clears and
 * rescrolls the main layout through SetActiveView and appends sections in a fixed order:
 * quick-navigation chips, a seven-day calendar strip, a playoff series card or season progress
 * bar, a rating card, injuries, leader lists, the division standing and a team summary. All data
 * comes from the static Link and League state. Tap handlers switch pages through MainActivity or
 * open TeamCardActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// Keeps no views between builds apart from the host view. Each Build clears the main layout
    /// and recreates every section from the current static data, so calling Build again refreshes
    /// the screen rather than adding to it.
    /// </summary>
    public class OfficeView
    {
        /// <summary>
        /// Screen density from Reset. Sizes in dp are multiplied by it and rounded with
        /// Convert.ToInt32 to get pixels. For example, 5 dp at density 1.5 is 7.5, which
        /// Convert.ToInt32 rounds to the even value 8. Paddings written as bare integers elsewhere
        /// in this class skip this step, so they stay raw pixels.
        /// </summary>
        float DP {get; set;}
        LinearLayout Layout { get; set; }
        /// <summary>
        /// Taken from the host view in Reset. The builders pass it to every view constructor and
        /// use it to start activities, so it must be set before Build runs.
        /// </summary>
        Context Context { get; set; }
        /// <summary>
        /// The host view given to Reset. SetActiveView finds the quick-navigation and main layouts
        /// under it by resource id. The event icons in the calendar tiles are loaded from its
        /// Resources.
        /// </summary>
        View View { get; set; }
        /// <summary>
        /// Label/value pairs rebuilt from scratch on each GetTeamInformation call. Index 0 is the
        /// row label and index 1 the displayed value. Rows render in the order they are added.
        /// </summary>
        List<string[]> MyTeamInfo {get; set;}


        /// <summary>
        /// Does nothing. The instance cannot build anything until Reset has supplied a view,
        /// because Context, View and DP are read by the builders.
        /// </summary>
        public OfficeView()
        {
        }

        /// <summary>
        /// Call Reset again whenever the host view changes. The builders only read these three
        /// properties and never look the view up themselves.
        /// </summary>
        public void Reset(View view)
        {
            View = view;
            Context = View.Context;
            // DisplayMetrics.Density is the dp-to-pixel factor: 1.0 on a 160 dpi baseline screen
            // and 2.0 on a 320 dpi screen. Every DP-scaled size in this class depends on it.
            DP = Context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// Public entry point. It forwards to Build1, which does the error check and assembles the
        /// sections.
        /// </summary>
        public void Build()
        {
            Build1();
        }

        /// <summary>
        /// Prepares the page for a fresh build and returns the container that every section is
        /// appended to. Both resource ids must exist under View: FindViewById returns null for a
        /// missing id, and the RemoveAllViews calls would then throw.
        /// </summary>
        public LinearLayout SetActiveView()
        {
            //Hide Navigation
            LinearLayout quickNaviguationLayout = View.FindViewById<LinearLayout>(Resource.Id.quickNaviguationLayout);
            // Empties the separate quick-navigation container. GetQuickNaviguation later adds its
            // chip row to the main layout passed in, not to this container, so this container
            // stays empty after a build.
            quickNaviguationLayout.RemoveAllViews();

            //Active The Main Layout
            LinearLayout layout = View.FindViewById<LinearLayout>(Resource.Id.officeMainLayout);
            // Removes the previous build's sections. Without it, each Build call would stack a
            // second copy of the whole dashboard below the first.
            layout.RemoveAllViews();

            //Top Position
            View back = (View)layout.Parent;
            // Assumes the main layout sits two levels below the view that scrolls: its parent,
            // then that parent's parent. If the layout file changes this nesting, the cast still
            // succeeds but a different view gets scrolled.
            View scroll = (View)back.Parent;
            // Returns the scroll position to the top, so a rebuilt page does not open partway down
            // from the last visit.
            scroll.ScrollTo(0, 0);

            //Return Selected Layouts
            return View.FindViewById<LinearLayout>(Resource.Id.officeMainLayout);
        }

        /// <summary>
        /// List.IndexOf finds Link.Today in Link.DayList through Equals. It returns -1 when Today
        /// is not in the list. The callers then take their start-of-year paths, because -1 is not
        /// greater than 2.
        /// </summary>
        int GetIndexOfToday()
        {
            return Link.DayList.IndexOf(Link.Today);
        }

        /// <summary>
        /// Builds the seven-day window shown in the calendar strip. In mid-year, today sits in slot
        /// 3 with three days on each side. Near either end of the list, the window is clamped to
        /// the first or last seven days. Example with 100 days: index 50 gives slots of days 47–53;
        /// index 1 gives days 0–6, with today in slot 1; index 98 gives days 93–99, with today in
        /// slot 5. The first two branches need at least seven days in the list, or the indexing
        /// goes out of range.
        /// </summary>
        Day[] SetDaysArray()
        {
            //Init
            Day[] days = new Day[7];

            //Set Today at Center
            days[3] = Link.Today;

            int indexOfToday = GetIndexOfToday();

            // Fewer than three days come before today (index 0, 1 or 2, or -1 when not found), so
            // the window starts at the first day of the list.
            if (indexOfToday <= 2)
            {
                //Top of the Year
                for (int i = 0; i < 7; i++)
                {
                    days[i] = Link.DayList[i];
                }
            }
            else if (indexOfToday >= Link.DayList.Count - 3)
            {
                //End of the Year
                for (int i = 0; i < 7; i++)
                {
                    days[i] = Link.DayList[Link.DayList.Count - 7 + i];
                }
            }
            else
            {
                //Middle of the Year
                for (int i = 0; i < 3; i++)
                {
                    days[i] = Link.DayList[indexOfToday - 3 + i];
                }

                // Fills slots 4–6 with the three days after today. A slot is left null when its
                // index would reach or pass the end of the list. SetCalendarView skips null slots,
                // and GetCalendarLayout does not wire a click for them.
                for (int i = 0; i < 3; i++)
                {
                    if (indexOfToday + i + 1 > Link.DayList.Count)
                        days[4 + i] = null;
                    else if (indexOfToday + i + 1 >= Link.DayList.Count)
                        days[4 + i] = null;
                    else
                        days[4 + i] = Link.DayList[indexOfToday + i + 1];
                }
            }

            return days;
        }

        /// <summary>
        /// Turns the seven-day window into tiles. Each non-null day gets a vertical container: the
        /// date number on top, a 30 dp row with the opponent logo or event icon, and the game text
        /// below, all on a bordered light background. Each tile is written to dates[i] and added to
        /// calendarLayout, so slots for null days stay null in dates.
        /// </summary>
        void SetCalendarView(LinearLayout[] dates, Day[] days, int indexOfToday, LinearLayout calendarLayout)
        {
            for (int i = 0; i < 7; i++)
            {
                if (days[i] != null)
                {
                    Game game = null;
                    // Any exception from the game lookup is swallowed and game stays null. That
                    // day's tile is then drawn as a day with no game instead of stopping the whole
                    // strip.
                    try
                    {
                        game = (days[i] != null ? Link.IsGame(Link.UserTeamID, days[i].ID) : null);
                    }
                    catch (Exception)
                    {
                    }

                    var gameText = "";
                    var team = "";
                    var vs = "";
                    // -1 means no opponent. The logo URI is only requested when game is not null,
                    // so this value is never passed on.
                    var teamId = -1;

                    if(game != null)
                    {
                        // The prefix tells home from away. If the user's team is home, the text
                        // reads "vs " and the opponent is the away team. Otherwise it reads "@ "
                        // and the opponent is the home team. teamId follows the opponent so the
                        // logo matches the text.
                        if(game.Home.ID == Link.UserTeamID)
                        {
                            vs = "vs ";
                            team = game.Away.ShortCity;
                            teamId = game.Away.ID;
                        }
                        else
                        {
                            vs = "@ ";
                            team = game.Home.ShortCity;
                            teamId = game.Home.ID;
                        }

                        // A simulated game shows its result and score. A game not yet played shows
                        // the prefix and the opponent's ShortCity.
                        if (game.Simmed)
                        {
                            var result = "";
                            var gf = "";
                            var ga = "";

                            // Picks the result label from the OT flag and whether Link.UserTeamID
                            // won. A regulation win is "W", an overtime win "OTW" and an overtime
                            // loss "OTL". Everything else falls to "L".
                            if (!game.OT && game.Winner.ID == Link.UserTeamID)
                                result = "W";
                            else if (game.OT && game.Winner.ID == Link.UserTeamID)
                                result = "OTW";
                            else if (game.OT && game.Winner.ID != Link.UserTeamID)
                                result = "OTL";
                            else
                                result = "L";

                            // gf is the winner's score and ga the loser's, whichever side the user
                            // played. For example, if the user was home and lost 2–4, ScoreHome is
                            // 2 and ScoreAway 4, the away team is the winner, gf is "4", ga is
                            // "2", and the tile reads "L 4-2".
                            gf = game.Home.ID == game.Winner.ID ? game.ScoreHome.ToString() : game.ScoreAway.ToString();
                            ga = game.Home.ID == game.Winner.ID ? game.ScoreAway.ToString() : game.ScoreHome.ToString();

                            // Joins the label and the score with spaces. For example, an overtime
                            // win scored 3–2 reads "OTW 3-2".
                            gameText = result + " " + gf + "-" + ga;
                        }
                        else
                        {
                            // An extra space is inserted between the prefix, which already ends in
                            // a space, and the opponent's ShortCity.
                            gameText = vs + " " + team;
                        }
                    }

                    // Width 0 with weight 1 gives each tile an equal share of calendarLayout,
                    // whose WeightSum is 7. With seven tiles, each gets one seventh of the width.
                    LinearLayout container = new LinearLayout(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1)
                    };
                    container.Orientation = Orientation.Vertical;

                    LinearLayout topLayout = new LinearLayout(Context);
                    topLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    topLayout.Orientation = Orientation.Horizontal;

                    TextView tv = new TextView(Context);
                    tv.Text = (days[i] != null ? days[i].Date.Day.ToString() : "");
                    // The date number starts grey. It is recoloured with Link.PrimaryColor further
                    // down when this tile is today's.
                    tv.SetTextColor(new Color(189, 189, 189));
                    tv.SetPadding(Convert.ToInt32(5 * DP), 0, Convert.ToInt32(5 * DP), 0);
                    topLayout.AddView(tv);

                    LinearLayout middleLayout = new LinearLayout(Context);
                    // A fixed 30 dp row holds the 25 dp image, so tiles keep the same height
                    // whether or not a logo or icon is present.
                    middleLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(30 * DP));
                    middleLayout.Orientation = Orientation.Horizontal;
                    middleLayout.SetGravity(GravityFlags.Center);

                    ImageView image = new ImageView(Context);
                    image.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(25 * DP), Convert.ToInt32(25 * DP));
                    if(game != null)
                        image.SetImageURI(Link.GetUriFromShortCity(teamId));

                    middleLayout.AddView(image);

                    LinearLayout bottomLayout = new LinearLayout(Context);
                    bottomLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    bottomLayout.Orientation = Orientation.Horizontal;

                    TextView gameDesc = new TextView(Context);
                    gameDesc.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    gameDesc.Text = gameText;
                    // Sized in dip rather than sp, so the game text does not grow with the user's
                    // font-size setting.
                    gameDesc.SetTextSize(Android.Util.ComplexUnitType.Dip, 8);
                    gameDesc.Gravity = GravityFlags.Center;
                    gameDesc.SetTextColor(Color.ParseColor("#9e9e9e"));
                    bottomLayout.AddView(gameDesc);

                    // Each tile gets its own drawable, because the stroke colour differs per day.
                    // A shared instance would take the last colour set.
                    var draw = new GradientDrawable();
                    draw.SetShape(ShapeType.Rectangle);
                    draw.SetColor(new Color(245,245,245));

                    // The event checks are ordered and stop at the first match. A day that is both
                    // a draft day and a free-agency day shows only the draft stroke and icon. The
                    // trade-deadline case sets a stroke but no icon. Stroke width 5 is raw pixels,
                    // not scaled by DP.
                    if (days[i].TradeDeadLineDay)
                    {
                        draw.SetStroke(5, Color.ParseColor("#0288D1"));
                    }
                    else if (days[i].Draft)
                    {
                        draw.SetStroke(5, Color.ParseColor("#B71C1C"));
                        // The icon is set as the ImageView background, so when there is also a
                        // game, the opponent logo set through SetImageURI draws on top of it.
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_draft));
                    }
                    else if (days[i].ContractExtensionPeriod)
                    {
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_contract));
                        draw.SetStroke(5, Color.ParseColor("#E65100"));
                    }
                    else if (days[i].FreeAgencyDay)
                    {
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_fa));
                        draw.SetStroke(5, Color.ParseColor("#1A237E"));
                    }
                    else if (days[i].Lottery)
                    {
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_lottery));
                        draw.SetStroke(5, Color.ParseColor("#2E7D32"));
                    }
                    else if (days[i].RetirementDay)
                    {
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_retire));
                        draw.SetStroke(5, Color.ParseColor("#424242"));
                    }
                    else if (days[i].ScoutingAssignement)
                    {
                        draw.SetStroke(5, Color.ParseColor("#009688"));
                        image.SetBackgroundDrawable(View.Resources.GetDrawable(Resource.Drawable.icon_act_scouting));
                    }
                    
                    // Finds which slot holds today, using the same three cases as SetDaysArray. At
                    // the start of the year, the slot equals the index. In mid-year it is slot 3.
                    // At the end it is index − Count + 7: for example, index 98 of 100 gives slot
                    // 5, where day 98 was placed. An index of -1 matches no slot, so no tile is
                    // highlighted.
                    int active = indexOfToday <= 2 ? indexOfToday : 3;

                    if (indexOfToday >= Link.DayList.Count - 3)
                        active = indexOfToday - Link.DayList.Count + 7;

                    if (i == active)
                    {
                        // Today's border and date number use Link.PrimaryColor. SetStroke replaces
                        // any event colour set above, so a special day that is also today shows
                        // only the primary colour.
                        draw.SetStroke(5, Link.PrimaryColor);
                        tv.SetTextColor(Link.PrimaryColor);
                    }

                    container.AddView(topLayout);
                    container.AddView(middleLayout);
                    container.AddView(bottomLayout);
                    container.Background = draw;

                    // Recorded so GetCalendarLayout can attach a click handler to each tile after
                    // the strip is built.
                    dates[i] = container;
                    calendarLayout.AddView(container);

                }
            }
        }

        /// <summary>
        /// Adds the calendar header and strip to layout. If LayoutFactory reports an error state,
        /// it starts the error activity and adds nothing, leaving this part of the page empty.
        /// </summary>
        void GetCalendarLayout(LinearLayout layout)
        {
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
            {
                LayoutFactory.ResetErrorActivity();

                //Top Info
                LinearLayout topCalendarLayout = new LinearLayout(Context);
                topCalendarLayout.Orientation = Orientation.Horizontal;
                // Header width is split 0.75/0.25 between the long date and the VIEW MORE link.
                topCalendarLayout.WeightSum = 1;
                topCalendarLayout.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(7 * DP), Convert.ToInt32(12 * DP));
                topCalendarLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                
                TextView date = new TextView(Context);
                date.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.75f);
                // ToLongDateString uses the device's current culture, so the header wording and
                // order follow the locale.
                date.Text = Link.Today.Date.ToLongDateString();
                // An alpha of 80 out of 255 gives black at about 31% opacity, a muted grey.
                date.SetTextColor(new Color(0,0,0,80));
                date.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                TextView viewMore = new TextView(Context);
                viewMore.Text = "VIEW MORE";
                viewMore.SetTextColor(Link.PrimaryColor);
                viewMore.SetTypeface(viewMore.Typeface, Android.Graphics.TypefaceStyle.Bold);
                viewMore.Gravity = GravityFlags.Right;
                // The 15-pixel top padding is raw pixels, not multiplied by DP, so this gap
                // shrinks relative to other spacing on dense screens.
                viewMore.SetPadding(0, 15, 0, 0);
                viewMore.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent,0.25f);
                viewMore.Click += delegate
                {
                    MainActivity.PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);
                };
                
                topCalendarLayout.AddView(date);
                topCalendarLayout.AddView(viewMore);
                
                layout.AddView(topCalendarLayout);

                //Calendar
                LinearLayout calendarLayout = new LinearLayout(Context);
                // A WeightSum of 7 matches seven weight-1 tiles. If some slots were null and
                // produced no tile, the missing weight would stay as empty space at the end of the
                // row.
                calendarLayout.WeightSum = 7;

                // The window and today's index are computed from the same Link state at the same
                // moment, so the highlighted slot in SetCalendarView matches the days placed in
                // the array.
                Day[] days = SetDaysArray();
                int indexOfToday = GetIndexOfToday();
                LinearLayout[] dates = new LinearLayout[7];
                
                SetCalendarView(dates, days, indexOfToday, calendarLayout);

                // Each tile stores its day's ID in LayoutFactory.CalendarClickId and then opens
                // the bottom sheet. The ID is assigned before ShowBottomSheet is called. The null
                // checks skip slots that SetDaysArray left empty.
                if(dates[0] != null)
                    dates[0].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[0].ID;
                    MainActivity.ShowBottomSheet();
                };

                if (dates[1] != null)
                    dates[1].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[1].ID;
                    MainActivity.ShowBottomSheet();
                };

                if (dates[2] != null)
                    dates[2].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[2].ID;
                    MainActivity.ShowBottomSheet();
                };

                dates[3].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[3].ID;
                    MainActivity.ShowBottomSheet();
                };

                if (dates[4] != null)
                    dates[4].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[4].ID;
                    MainActivity.ShowBottomSheet();
                };

                if (dates[5] != null)
                    dates[5].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[5].ID;
                    MainActivity.ShowBottomSheet();
                };

                if (dates[6] != null)
                    dates[6].Click += delegate
                {
                    LayoutFactory.CalendarClickId = days[6].ID;
                    MainActivity.ShowBottomSheet();
                };
                
                layout.AddView(calendarLayout);
            }
            
        }

        /// <summary>
        /// During playoffs outside the offseason, this shows the user's current series when the
        /// team's top goalie has playoff stats for this season. The card has the user's logo, then
        /// round, wins and matchup, then the opponent's logo. In every other case it shows a season
        /// progress bar of games played out of 82.
        /// </summary>
        void GetPlayoffLayout(LinearLayout layout)
        {
            if (Link.Today.Playoff && !Link.Today.Offseason)
            {
                // The goalie with the highest Overall serves as the check for whether playoff
                // stats belong to this season. First() throws on an empty GoalieList, so the
                // user's team needs at least one goalie here.
                var myLeaderD1 = Link.UserTeam.GoalieList.OrderByDescending(x => x.Overall).First();
                if (myLeaderD1.YearPOStats != null)
                {
                    // Builds the season key from League.Year and the next year, joined by a slash:
                    // a Year of Y yields "Y/Y+1". It must match YearPOStats.Season exactly for the
                    // series card to show.
                    var season = League.Year.ToString() + "/" + (League.Year + 1);

                    if (myLeaderD1.YearPOStats.Season == season)
                    {
                        // Keeps series where both teams are set, sorts the deepest round first,
                        // keeps those involving the user's team, and takes the first one. The
                        // result is the latest round the user has reached, or null when there is
                        // none, in which case nothing is added.
                        var serie = League.PlayoffList.ToList()
                            .Where(x => x.Higher != null && x.Lower != null)
                            .OrderByDescending(x => x.Round)
                            .Where(x => x.Higher.ID == Link.UserTeamID || x.Lower.ID == Link.UserTeamID)
                            .FirstOrDefault();
                        
                        if (serie != null)
                        {
                            if (serie.Higher != null)
                            {
                                var otherTeam = serie.Higher;

                                // The opponent is whichever side is not the user. The user can be
                                // either the Higher or the Lower team.
                                if (otherTeam.ID == Link.UserTeamID)
                                    otherTeam = serie.Lower;

                                LinearLayout mainContainer = new LinearLayout(Context);
                                mainContainer.SetBackgroundColor(Color.White);
                                mainContainer.Orientation = Orientation.Vertical;

                                // A tap anywhere on the card that is not handled by the logo
                                // panels opens the Playoffs page.
                                mainContainer.Click += delegate
                                {
                                    MainActivity.PageSwitch(Enum.Page.Playoffs, "Playoffs", ViewStates.Gone, null, ViewStates.Gone, false);
                                };

                                LinearLayout mainPlayoffLayout = new LinearLayout(Context, null, Resource.Style.RippleEffect);
                                mainPlayoffLayout.Orientation = Orientation.Vertical;

                                LinearLayout playoffInfo = new LinearLayout(Context);
                                var param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                                playoffInfo.Orientation = Orientation.Horizontal;
                                playoffInfo.WeightSum = 1;

                                LinearLayout myTeamLayout = new LinearLayout(Context);
                                myTeamLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.2f);
                                myTeamLayout.SetBackgroundColor(Link.PrimaryColor);
                                myTeamLayout.SetGravity(GravityFlags.Center);
                                // Tap and long-press open the same TeamCardActivity for the user's
                                // team. The team ID is passed as a string extra under the key "0".
                                myTeamLayout.Click += delegate
                                {
                                    var intent = new Intent(Context, typeof(TeamCardActivity));
                                    intent.PutExtra("0", Link.UserTeamID.ToString());
                                    Context.StartActivity(intent);
                                };
                                myTeamLayout.LongClick += delegate
                                {
                                    var intent = new Intent(Context, typeof(TeamCardActivity));
                                    intent.PutExtra("0", Link.UserTeamID.ToString());
                                    Context.StartActivity(intent);
                                };

                                SquareLayout insideMyTeam = new SquareLayout(Context);
                                // An 80 dp square holds a 50 dp logo with 5 dp padding, centred
                                // inside the 0.2-weight side panel.
                                param = new LinearLayout.LayoutParams(Convert.ToInt32(80 * DP), Convert.ToInt32(80 * DP));
                                insideMyTeam.LayoutParameters = param;
                                insideMyTeam.SetGravity(GravityFlags.Center);
                                insideMyTeam.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP));
                                ImageView logoMyTeam = new ImageView(Context);
                                logoMyTeam.SetImageURI(Link.GetUriFromShortCity(Link.UserTeam.ID));
                                logoMyTeam.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(50 * DP), Convert.ToInt32(50 * DP));

                                insideMyTeam.AddView(logoMyTeam);

                                myTeamLayout.AddView(insideMyTeam);

                                var myTGames = "0";
                                var otherGames = "0";

                                // Win[0] is read as the Higher team's wins and Win[1] as the Lower
                                // team's. The user's count goes on the left. For example, if the
                                // user is Lower and Win is {3, 1}, the left shows 1 and the right
                                // shows 3.
                                if (serie.Higher.ID == Link.UserTeamID)
                                {
                                    myTGames = serie.Win[0].ToString();
                                    otherGames = serie.Win[1].ToString();
                                }
                                else
                                {
                                    myTGames = serie.Win[1].ToString();
                                    otherGames = serie.Win[0].ToString();
                                }

                                LinearLayout midContainer = new LinearLayout(Context);
                                param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.6f);
                                midContainer.Orientation = Orientation.Vertical;
                                midContainer.LayoutParameters = param;
                                midContainer.WeightSum = 1;

                                // The default covers round 1. Any round number outside 2–4 also
                                // shows "1st Round".
                                var round = "1st Round";

                                if (serie.Round == 2)
                                    round = "2nd Round";
                                else if (serie.Round == 3)
                                    round = "3rd Round";
                                else if (serie.Round == 4)
                                    round = "Legacy Finals";

                                TextView roundText = new TextView(Context);
                                param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                                roundText.LayoutParameters = param;
                                roundText.Text = round;
                                roundText.SetTextColor(Color.Black);
                                roundText.Gravity = GravityFlags.Center;
                                roundText.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                                roundText.SetPadding(0, 10, 0, 0);

                                LinearLayout scoreLayout = new LinearLayout(Context);
                                param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                                scoreLayout.Orientation = Orientation.Horizontal;
                                scoreLayout.WeightSum = 1;

                                TextView myTeamGames = new TextView(Context);
                                param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.5f);
                                myTeamGames.LayoutParameters = param;
                                myTeamGames.Text = myTGames;
                                myTeamGames.SetTextColor(Color.Black);
                                // Left and right alignment inside two 0.5-weight halves put the
                                // user's wins at the left edge and the opponent's at the right
                                // edge, under the two logos.
                                myTeamGames.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                                myTeamGames.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
                                myTeamGames.SetPadding(15, 0, 0, 0);

                                TextView otherTeamGames = new TextView(Context);
                                param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.5f);
                                otherTeamGames.LayoutParameters = param;
                                otherTeamGames.Text = otherGames;
                                otherTeamGames.SetTextColor(Color.Black);
                                otherTeamGames.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                                otherTeamGames.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
                                otherTeamGames.SetPadding(0, 0, 15, 0);
                                
                                scoreLayout.AddView(myTeamGames);
                                scoreLayout.AddView(otherTeamGames);

                                var winText = "";

                                // The matchup text always names the user's city first, matching
                                // the left-hand logo.
                                if (serie.Higher.ID == Link.UserTeamID)
                                {
                                    winText = serie.Higher.City + " vs " + serie.Lower.City;
                                }
                                else
                                {
                                    winText = serie.Lower.City + " vs " + serie.Higher.City;
                                }

                                TextView winOption = new TextView(Context);
                                param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                                winOption.LayoutParameters = param;
                                winOption.Text = winText;
                                winOption.SetTextColor(Color.Black);
                                winOption.Gravity = GravityFlags.Center;
                                winOption.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                                winOption.SetPadding(0, 0, 0, 10);
                                
                                midContainer.AddView(roundText);
                                midContainer.AddView(scoreLayout);
                                midContainer.AddView(winOption);

                                LinearLayout otherTeamLayout = new LinearLayout(Context);
                                otherTeamLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.2f);
                                // The opponent panel uses the second entry of the colour array
                                // that Link.GetTeamColor returns for that team. The user's panel
                                // uses Link.PrimaryColor.
                                otherTeamLayout.SetBackgroundColor(Link.GetTeamColor(otherTeam.ID)[1]);
                                otherTeamLayout.SetGravity(GravityFlags.Center);
                                otherTeamLayout.Click += delegate
                                {
                                    var intent = new Intent(Context, typeof(TeamCardActivity));
                                    intent.PutExtra("0", otherTeam.ID.ToString());
                                    Context.StartActivity(intent);
                                };
                                otherTeamLayout.LongClick += delegate
                                {
                                    var intent = new Intent(Context, typeof(TeamCardActivity));
                                    intent.PutExtra("0", otherTeam.ID.ToString());
                                    Context.StartActivity(intent);
                                };

                                SquareLayout otherTeamInside = new SquareLayout(Context);
                                param = new LinearLayout.LayoutParams(Convert.ToInt32(80 * DP), Convert.ToInt32(80 * DP));
                                otherTeamInside.LayoutParameters = param;
                                otherTeamInside.SetGravity(GravityFlags.Center);
                                otherTeamInside.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(5 * DP));

                                otherTeamLayout.AddView(otherTeamInside);
                                ImageView otherTeamLogo = new ImageView(Context);
                                otherTeamLogo.SetImageURI(Link.GetUriFromShortCity(otherTeam.ID));
                                otherTeamLogo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(50 * DP), Convert.ToInt32(50 * DP));

                                otherTeamInside.AddView(otherTeamLogo);

                                playoffInfo.AddView(myTeamLayout);
                                playoffInfo.AddView(midContainer);
                                playoffInfo.AddView(otherTeamLayout);

                                mainPlayoffLayout.AddView(playoffInfo);
                                mainContainer.AddView(mainPlayoffLayout);

                                layout.AddView(mainContainer);

                                LinearLayout divider = new LinearLayout(Context);
                                // A 1-pixel line of black at alpha 12 out of 255 separates the
                                // series card from what follows.
                                divider.SetBackgroundColor(new Color(0, 0, 0, 12));
                                divider.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
                                layout.AddView(divider);
                            }
                        }
                    }
                    else
                    {
                        // The float cast keeps the division from truncating: integer 41/82 would
                        // be 0, while the float gives 0.5. The percentage is then rounded, so 41
                        // games gives 50 and 20 games gives 24 (from 24.39). The bar gets layout
                        // as its parent argument, and the label reads, for example, "41/82".
                        LinearProgressBar linearProgressBar = new LinearProgressBar(Context, layout, Convert.ToInt32(((float)Link.UserTeam.Stats.GamePlayed / 82) * 100), Link.PrimaryColor, "Season", Link.UserTeam.Stats.GamePlayed + "/" + 82);
                    }
                }
                else
                {
                    // Same season bar when the top goalie has no playoff stats object at all.
                    LinearProgressBar linearProgressBar = new LinearProgressBar(Context, layout, Convert.ToInt32(((float)Link.UserTeam.Stats.GamePlayed / 82) * 100), Link.PrimaryColor, "Season", Link.UserTeam.Stats.GamePlayed + "/" + 82);
                }
            }
            else
            {
                // Same season bar outside the playoffs, or during the offseason.
                LinearProgressBar linearProgressBar = new LinearProgressBar(Context, layout, Convert.ToInt32(((float)Link.UserTeam.Stats.GamePlayed / 82) * 100), Link.PrimaryColor, "Season", Link.UserTeam.Stats.GamePlayed + "/" + 82);
            }
        }

        /// <summary>
        /// Adds the team rating card: a primary-colour square with the team logo on the left, and
        /// three circular bars for Offense, Defense and Goaltending on the right. Tap and
        /// long-press both open the user's TeamCardActivity.
        /// </summary>
        void GetTeamOverall(LinearLayout layout)
        {
            //Team Information
            CardView teamInfo = new CardView(Context, null, Resource.Style.custom_card_two_view);
            teamInfo.Click += delegate
            {
                var intent = new Intent(Context, typeof(TeamCardActivity));
                intent.PutExtra("0", Link.UserTeamID.ToString());
                Context.StartActivity(intent);
            };
            teamInfo.LongClick += delegate
            {
                var intent = new Intent(Context, typeof(TeamCardActivity));
                intent.PutExtra("0", Link.UserTeamID.ToString());
                Context.StartActivity(intent);
            };

            LinearLayout teamInfoLayout = new LinearLayout(Context, null, Resource.Style.RippleEffect);
            teamInfoLayout.Orientation = Orientation.Vertical;

            TextView officeHeader = new TextView(Context);

            //Team Info Body
            LinearLayout body = new LinearLayout(Context);
            var param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            body.Orientation = Orientation.Horizontal;
            body.WeightSum = 1;

            SquareLayout squareLayer = new SquareLayout(Context);
            param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            squareLayer.LayoutParameters = param;
            squareLayer.SetBackgroundColor(Link.PrimaryColor);
            squareLayer.SetGravity(GravityFlags.Center);
            squareLayer.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));

            ImageView teamLogo = new ImageView(Context);
            teamLogo.SetImageURI(Link.GetUriFromShortCity(Link.UserTeam.ID));
            teamLogo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(DP * 50), Convert.ToInt32(DP * 50));

            squareLayer.AddView(teamLogo);

            LinearLayout helper = new LinearLayout(Context);
            param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // Weight 1 gives helper the width that remains beside the logo square.
            param.Weight = 1;
            helper.LayoutParameters = param;
            helper.Orientation = Orientation.Horizontal;
            helper.WeightSum = 1;
            helper.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), 0, Convert.ToInt32(10 * DP));

            LinearLayout info = new LinearLayout(Context);
            param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            param.Weight = 0.7f;
            info.LayoutParameters = param;
            info.Orientation = Orientation.Vertical;
            info.WeightSum = 1;

            //Carreaux au milieu
            LinearLayout firstLayer = new LinearLayout(Context);
            // firstLayer gets weight 1 and secondLayer weight 0.2 inside info, whose WeightSum is
            // 1. The rating row therefore takes most of the height.
            param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0);
            param.Weight = 1f;
            firstLayer.LayoutParameters = param;
            firstLayer.WeightSum = 1;
            firstLayer.Orientation = Orientation.Horizontal;

            LinearLayout OW = new LinearLayout(Context);
            LinearLayout DW = new LinearLayout(Context);
            LinearLayout GW = new LinearLayout(Context);

            // This one LayoutParams instance is shared by OW, DW and GW. Changing it afterwards
            // would resize all three. Each gets 0.3 of firstLayer's WeightSum of 1, so 10% of the
            // width is left over.
            param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
            param.Weight = 0.3f;
            OW.LayoutParameters = param;
            OW.SetGravity(GravityFlags.Center);

            DW.LayoutParameters = param;
            DW.SetGravity(GravityFlags.Center);

            GW.LayoutParameters = param;
            GW.SetGravity(GravityFlags.Center);

            // Each bar is built into its own weighted container, using a team rating as its value,
            // a three-letter label, and green on grey colours.
            CircularProgressBar offRank = new CircularProgressBar(View, OW, Link.UserTeam.Offense, "OFF", new Color(82, 178, 2), Color.Gray, 55, true);
            CircularProgressBar defRank = new CircularProgressBar(View, DW, Link.UserTeam.Defense, "DEF", new Color(82, 178, 2), Color.Gray, 55, true);
            CircularProgressBar goaRank = new CircularProgressBar(View, GW, Link.UserTeam.Goaltending, "GOA", new Color(82, 178, 2), Color.Gray, 55, true);

            firstLayer.AddView(OW);
            firstLayer.AddView(DW);
            firstLayer.AddView(GW);

            //Carreaux en bas
            LinearLayout secondLayer = new LinearLayout(Context);
            // secondLayer is added to info with no children, so its 0.2 weight only reserves space
            // below the rating row.
            param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0);
            param.Weight = 0.2f;
            secondLayer.LayoutParameters = param;
            secondLayer.Orientation = Orientation.Horizontal;
            secondLayer.WeightSum = 1;
            secondLayer.SetGravity(GravityFlags.CenterVertical);

            
            // 15 dp horizontal padding on the card itself, applied after the card was created with
            // its style.
            teamInfo.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            
            info.AddView(firstLayer);
            info.AddView(secondLayer);
            
            helper.AddView(info);

            body.AddView(squareLayer);
            body.AddView(helper);

            teamInfoLayout.AddView(body);

            teamInfo.AddView(teamInfoLayout);

            layout.AddView(teamInfo);
        }

        /// <summary>
        /// Appears under the same conditions as the series card: playoffs, not offseason, and the
        /// top goalie's playoff stats matching this season. It lists up to five skaters on the
        /// user's team by playoff points. Each row shows rank, name and points, with a separator
        /// line after it.
        /// </summary>
        void GetTeamPlayoffStatsLayout(LinearLayout layout)
        {
            if (Link.Today.Playoff && !Link.Today.Offseason)
            {
                // First() throws when the user's team has no goalies, as in GetPlayoffLayout.
                var myLeaderD1 = Link.UserTeam.GoalieList.OrderByDescending(x => x.Overall).First();
                if (myLeaderD1.YearPOStats != null)
                {
                    var season = League.Year.ToString() + "/" + (League.Year + 1);

                    if (myLeaderD1.YearPOStats.Season == season)
                    {
                        LinearLayout playoffLeaderContainer = new LinearLayout(Context);
                        playoffLeaderContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        playoffLeaderContainer.SetPadding(15, 0, 15, 0);

                        CardView stats = new CardView(Context, null, Resource.Style.custom_card_two_view);
                        stats.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                        LinearLayout statsLayout = new LinearLayout(Context);
                        statsLayout.Orientation = Orientation.Vertical;
                        statsLayout.SetPadding(20, 20, 20, 20);

                        TextView title = new TextView(Context);
                        title.Text = "PLAYOFFS LEADER";
                        title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        title.SetTextColor(Color.Black);
                        title.SetPadding(0, 0, 0, 10);

                        statsLayout.AddView(title);

                        statsLayout.AddView(GetOfficeSpacer(Context));

                        // Skaters without playoff stats are filtered out before sorting, so the
                        // sort key never reads a null YearPOStats. Take(5) keeps the top five.
                        // Ties keep their SkaterList order because OrderByDescending is stable.
                        var winners = Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.YearPOStats != null).OrderByDescending(x => x.YearPOStats.Point).ToList().Take(5).ToList();
                        for (var i = 0; i < Math.Min(winners.Count, 5); i++)
                        {
                            LinearLayout rankingLayout = new LinearLayout(Context);
                            rankingLayout.Orientation = Orientation.Horizontal;
                            rankingLayout.WeightSum = 1;
                            rankingLayout.SetPadding(0, 15, 0, 15);

                            TextView rank = new TextView(Context);
                            rank.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f);
                            // Ranks are shown 1-based from the loop index. Tied players still get
                            // different numbers.
                            rank.Text = (i+1).ToString();
                            rank.SetTextColor(Color.Black);
                            rank.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                            rank.Gravity = GravityFlags.Center;

                            TextView name = new TextView(Context);
                            name.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.7f);
                            name.Text = winners[i].FirstName + " " + winners[i].LastName;
                            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                            name.Gravity = GravityFlags.Left;
                            
                            TextView stat = new TextView(Context);
                            stat.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
                            stat.Text = winners[i].YearPOStats.Point.ToString();
                            stat.SetTypeface(stat.Typeface, Android.Graphics.TypefaceStyle.Bold);
                            stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                            stat.Gravity = GravityFlags.Center;

                            rankingLayout.AddView(rank);
                            rankingLayout.AddView(name);
                            rankingLayout.AddView(stat);

                            statsLayout.AddView(rankingLayout);
                            statsLayout.AddView(GetOfficeSpacer(Context));
                        }

                        TextView viewMoreText = new TextView(Context);
                        viewMoreText.Text = "VIEW MORE";
                        viewMoreText.SetTextColor(Link.PrimaryColor);
                        viewMoreText.SetTypeface(viewMoreText.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        viewMoreText.Gravity = GravityFlags.Right;
                        viewMoreText.SetPadding(0, 15, 0, 0);
                        viewMoreText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        viewMoreText.Click += delegate
                        {
                            MainActivity.PageSwitch(Enum.Page.PlayoffStats, "Playoff Stats", ViewStates.Gone, null, ViewStates.Visible, true);
                        };

                        statsLayout.AddView(viewMoreText);

                        stats.AddView(statsLayout);
                        playoffLeaderContainer.AddView(stats);
                        layout.AddView(playoffLeaderContainer);

                        // A Block with empty text is constructed against layout after the card,
                        // the same way spacers are made between sections in Build1.
                        Block endBlock = new Block(Context, layout, "");
                    }
                }
            }
        }
        
        /// <summary>
        /// Lists every injured player on the user's team, skaters first and then goalies, in one
        /// card sorted by an injury value. The Block at the start is constructed whether or not
        /// anyone is injured. The card is skipped entirely when the list is empty.
        /// </summary>
        void GetInjuryLayout(LinearLayout layout)
        {
            Block endBlock = new Block(Context, layout, "");

            var injuredPlayers = new List<Player>();

            // Skaters and goalies both go into a List<Player>, so both kinds of player share the
            // FirstName, LastName and Injuries used below.
            foreach (var skt in Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.Injuries.Count > 0))
            {
                injuredPlayers.Add(skt);
            }

            foreach (var gol in Link.GoalieList.Where(x => x.TeamID == Link.UserTeamID && x.Injuries.Count > 0))
            {
                injuredPlayers.Add(gol);
            }

            if (injuredPlayers.Count > 0)
            {
                LinearLayout injuryReserve = new LinearLayout(Context);
                injuryReserve.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                injuryReserve.SetPadding(15, 0, 15, 0);

                CardView injuries = new CardView(Context, null, Resource.Style.custom_card_two_view);
                injuries.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                LinearLayout statsLayout = new LinearLayout(Context);
                statsLayout.Orientation = Orientation.Vertical;
                statsLayout.SetPadding(20, 20, 20, 20);

                TextView title = new TextView(Context);
                title.Text = "INJURIES";
                title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);
                title.SetTextColor(Color.Black);
                title.SetPadding(0, 0, 0, 10);

                statsLayout.AddView(title);

                statsLayout.AddView(GetOfficeSpacer(Context));

                // Sorts by each player's largest value of Recovery − GetTimeLeft(today) across
                // their injuries, smallest first. For example, a player with values 5 and 12 is
                // keyed at 12. Max cannot see an empty list here, because only players with at
                // least one injury were collected.
                injuredPlayers = injuredPlayers.OrderBy(x => x.Injuries.Max(y => y.Recovery - (y.GetTimeLeft(Link.Today.Date)))).ToList();
                for (var i = 0; i < injuredPlayers.Count; i++)
                {
                    LinearLayout rankingLayout = new LinearLayout(Context);
                    rankingLayout.Orientation = Orientation.Horizontal;
                    rankingLayout.WeightSum = 1;
                    rankingLayout.SetPadding(0, 15, 0, 15);

                    TextView rank = new TextView(Context);
                    rank.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f);
                    rank.Text = (i + 1).ToString();
                    rank.SetTextColor(Color.Black);
                    rank.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                    rank.Gravity = GravityFlags.Center;

                    TextView name = new TextView(Context);
                    name.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.7f);
                    name.Text = injuredPlayers[i].FirstName + " " + injuredPlayers[i].LastName;
                    name.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                    name.Gravity = GravityFlags.Left;

                    TextView stat = new TextView(Context);
                    stat.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
                    // Recomputes the same maximum used as the sort key and shows it, so the
                    // displayed number and the row order always agree.
                    stat.Text = injuredPlayers[i].Injuries.Max(x => x.Recovery - (x.GetTimeLeft(Link.Today.Date))).ToString();
                    stat.SetTypeface(stat.Typeface, Android.Graphics.TypefaceStyle.Bold);
                    stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                    stat.Gravity = GravityFlags.Center;

                    rankingLayout.AddView(rank);
                    rankingLayout.AddView(name);
                    rankingLayout.AddView(stat);

                    statsLayout.AddView(rankingLayout);
                    statsLayout.AddView(GetOfficeSpacer(Context));
                }

                TextView viewMoreText = new TextView(Context);
                viewMoreText.Text = "VIEW MORE";
                viewMoreText.SetTextColor(Link.PrimaryColor);
                viewMoreText.SetTypeface(viewMoreText.Typeface, Android.Graphics.TypefaceStyle.Bold);
                viewMoreText.Gravity = GravityFlags.Right;
                viewMoreText.SetPadding(0, 15, 0, 0);
                viewMoreText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                viewMoreText.Click += delegate
                {
                    // VIEW MORE opens the Injury Reserve page.
                    MainActivity.PageSwitch(Enum.Page.InjuryReserve, "Injury Reserve", ViewStates.Gone, null, ViewStates.Gone, false);
                };

                statsLayout.AddView(viewMoreText);

                injuries.AddView(statsLayout);
                injuryReserve.AddView(injuries);
                layout.AddView(injuryReserve);
            }
        }

        /// <summary>
        /// Lists up to five skaters on the user's team by this year's points. The card, title and
        /// VIEW MORE link are added even when no skater has stats, giving an empty list under the
        /// title.
        /// </summary>
        void GetPlayerStatsLayout(LinearLayout layout)
        {
            LinearLayout playerContainer = new LinearLayout(Context);
            playerContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            playerContainer.SetPadding(15, 0, 15, 0);

            CardView leaders = new CardView(Context, null, Resource.Style.custom_card_two_view);
            leaders.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            LinearLayout leadersLayout = new LinearLayout(Context);
            leadersLayout.Orientation = Orientation.Vertical;
            leadersLayout.SetPadding(20, 20, 20 , 20);

            TextView title = new TextView(Context);
            title.Text = "POINTS LEADER";
            title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);
            title.SetTextColor(Color.Black);
            title.SetPadding(0, 0, 0, 10);
            
            leadersLayout.AddView(title);

            leadersLayout.AddView(GetOfficeSpacer(Context));

            // GetThisYearStats is called for the filter, the sort key and again for display. The
            // filter keeps null results out of the later calls.
            var winners = Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.GetThisYearStats() != null).OrderByDescending(x => x.GetThisYearStats().Point).ToList().Take(5).ToList();
            for (var i = 0; i < winners.Count; i++)
            {
                LinearLayout rankingLayout = new LinearLayout(Context);
                rankingLayout.Orientation = Orientation.Horizontal;
                
                rankingLayout.WeightSum = 1;
                rankingLayout.SetPadding(0, 15, 0, 15);

                TextView rank = new TextView(Context);
                rank.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f);
                rank.Text = (i + 1).ToString();
                rank.SetTextColor(Color.Black);
                rank.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                rank.Gravity = GravityFlags.Center;

                TextView name = new TextView(Context);
                name.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.7f);
                name.Text = winners[i].FirstName + " " + winners[i].LastName;
                name.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                name.Gravity = GravityFlags.Left;

                TextView stat = new TextView(Context);
                stat.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
                stat.Text = winners[i].GetThisYearStats().Point.ToString();
                stat.SetTypeface(stat.Typeface, Android.Graphics.TypefaceStyle.Bold);
                stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                stat.Gravity = GravityFlags.Center;

                rankingLayout.AddView(rank);
                rankingLayout.AddView(name);
                rankingLayout.AddView(stat);

                leadersLayout.AddView(rankingLayout);
                leadersLayout.AddView(GetOfficeSpacer(Context));
            }

            TextView viewMoreText = new TextView(Context);
            viewMoreText.Text = "VIEW MORE";
            viewMoreText.SetTextColor(Link.PrimaryColor);
            viewMoreText.SetTypeface(viewMoreText.Typeface, Android.Graphics.TypefaceStyle.Bold);
            viewMoreText.Gravity = GravityFlags.Right;
            viewMoreText.SetPadding(0,15,0,0);
            viewMoreText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            viewMoreText.Click += delegate
            {
                // VIEW MORE opens Player Stats. The last argument here is true, while the calendar
                // and standings links pass false.
                MainActivity.PageSwitch(Enum.Page.PlayerStats, "Player Stats", ViewStates.Gone, null, ViewStates.Visible, true);
            };

            leadersLayout.AddView(viewMoreText);

            leaders.AddView(leadersLayout);
            playerContainer.AddView(leaders);
            layout.AddView(playerContainer);
        }

        /// <summary>
        /// Lists every team in the user's division by points, highest first, with the user's team
        /// name in bold. Unlike the player cards, this list is not capped, so its length is the
        /// division size.
        /// </summary>
        void GetTeamStatsLayout(LinearLayout layout)
        {
            LinearLayout standingContainer = new LinearLayout(Context);
            standingContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            standingContainer.SetPadding(15, 0, 15, 0);

            CardView standing = new CardView(Context, null, Resource.Style.custom_card_two_view);
            standing.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            LinearLayout statsLayout = new LinearLayout(Context);
            statsLayout.Orientation = Orientation.Vertical;
            statsLayout.SetPadding(20, 20, 20, 20);

            TextView title = new TextView(Context);
            title.Text = "TEAM STANDING";
            title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);
            title.SetTextColor(Color.Black);
            title.SetPadding(0, 0, 0, 10);

            statsLayout.AddView(title);

            statsLayout.AddView(GetOfficeSpacer(Context));

            // Ties on Points keep TeamList order, because OrderByDescending is a stable sort.
            var winners = Link.TeamList.Where(x => x.Division == Link.UserTeam.Division).OrderByDescending(x => x.Stats.Points).ToList();
            for(var i = 0; i < winners.Count; i++)
            {
                LinearLayout rankingLayout = new LinearLayout(Context);
                rankingLayout.Orientation = Orientation.Horizontal;
                rankingLayout.WeightSum = 1;
                rankingLayout.SetPadding(0, 15, 0, 15);

                TextView rank = new TextView(Context);
                rank.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f);
                rank.Text = (i + 1).ToString();
                rank.SetTextColor(Color.Black);
                rank.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                rank.Gravity = GravityFlags.Center;

                LinearLayout logoNameLayout = new LinearLayout(Context);
                logoNameLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.7f);
                logoNameLayout.Orientation = Orientation.Horizontal;
                logoNameLayout.SetGravity(GravityFlags.Center);

                ImageView logo = new ImageView(Context);
                // The logo width of 50 is raw pixels, not scaled by DP, unlike the logos in the
                // other cards.
                logo.LayoutParameters = new LinearLayout.LayoutParams(50, ViewGroup.LayoutParams.WrapContent);
                logo.SetImageURI(Link.GetUriFromShortCity(winners[i].ID));

                TextView name = new TextView(Context);
                name.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.65f);
                name.Text = winners[i].City + " " + winners[i].Name;
                name.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                name.SetPadding(10, 0, 0, 0);
                name.Gravity = GravityFlags.Left;

                // Compares each listed team with Link.UserTeam using ==. Only the matching row
                // gets a bold name.
                if (winners[i] == Link.UserTeam)
                {
                    name.SetTypeface(name.Typeface, Android.Graphics.TypefaceStyle.Bold);
                }

                TextView stat = new TextView(Context);
                stat.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
                stat.Text = winners[i].Stats.Points.ToString();
                stat.SetTypeface(stat.Typeface, Android.Graphics.TypefaceStyle.Bold);
                stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                stat.Gravity = GravityFlags.Center;

                rankingLayout.AddView(rank);
                logoNameLayout.AddView(logo);
                logoNameLayout.AddView(name);
                rankingLayout.AddView(logoNameLayout);
                rankingLayout.AddView(stat);

                statsLayout.AddView(rankingLayout);
                statsLayout.AddView(GetOfficeSpacer(Context));
            }

            TextView viewMoreText = new TextView(Context);
            viewMoreText.Text = "VIEW MORE";
            viewMoreText.SetTextColor(Link.PrimaryColor);
            viewMoreText.SetTypeface(viewMoreText.Typeface, Android.Graphics.TypefaceStyle.Bold);
            viewMoreText.Gravity = GravityFlags.Right;
            viewMoreText.SetPadding(0, 15, 0, 0);
            viewMoreText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            viewMoreText.Click += delegate
            {
                // The tab labels passed here are in mixed case. The standings chip in
                // GetQuickNaviguation passes the same tabs in upper case.
                MainActivity.PageSwitch(Enum.Page.TeamStanding, "Team Standing", ViewStates.Visible, new string[] { "Wild Card", "Division", "League" }, ViewStates.Gone, false);
            };

            statsLayout.AddView(viewMoreText);

            standing.AddView(statsLayout);
            standingContainer.AddView(standing);
            layout.AddView(standingContainer);
        }

        /// <summary>
        /// Fills MyTeamInfo with six label/value pairs for the user's team and draws them as rows:
        /// the label on the left and the bold value on the right, each half the width.
        /// </summary>
        void GetTeamInformation(LinearLayout layout)
        {
            LinearLayout myTeamContainer = new LinearLayout(Context);
            myTeamContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            myTeamContainer.SetPadding(15, 0, 15, 0);

            CardView myTeam = new CardView(Context, null, Resource.Style.custom_card_two_view);
            myTeam.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            LinearLayout teamInfoLayout = new LinearLayout(Context);
            teamInfoLayout.Orientation = Orientation.Vertical;
            teamInfoLayout.SetPadding(20, 20, 20 , 20);

            TextView title = new TextView(Context);
            title.Text = "MY TEAM";
            title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);
            title.SetTextColor(Color.Black);
            title.SetPadding(0, 0, 0, 10);

            teamInfoLayout.AddView(title);

            teamInfoLayout.AddView(GetOfficeSpacer(Context));

            //Get Information
            MyTeamInfo = new List<string[]>();
            // When the team has no Stats object, the record falls back to "0-0-0" instead of
            // reading Fiche.
            MyTeamInfo.Add(new string[] { "Record", Link.UserTeam.Stats == null ? "0-0-0" : Link.UserTeam.Stats.Fiche });
            MyTeamInfo.Add(new string[] { "Cap Space", Conv.ToString(Link.UserTeam.CapSpace) });
            // Contracts and lineup are shown as current count over the league maximum, for example
            // "21/23" when NumberContract is 21 and MaxContract is 23.
            MyTeamInfo.Add(new string[] { "Roster", Link.UserTeam.NumberContract + "/" + League.MaxContract});
            MyTeamInfo.Add(new string[] { "Lineup", Link.UserTeam.NumberOnRoster + "/" + League.MaxOnRoster});
            MyTeamInfo.Add(new string[] { "Status", Link.UserTeam.Status.ToString() });
            // Sums the ages of all lineup goalies and lineup skaters on the user's team, then
            // divides by the lineup skater count plus a fixed 2 for goalies. For example, goalies
            // aged 30 and 28 with 18 skaters totalling 470 give (58 + 470) / 20 = 26.4. Formatting
            // uses "0.0", and a comma decimal separator is replaced with a dot, so "26,4" becomes
            // "26.4". An empty lineup gives 0/2, shown as "0.0".
            MyTeamInfo.Add(new string[] { "Average Age", ((float)(Link.GoalieList.Where(x => x.TeamID == Link.UserTeamID && x.OnLineUp).Sum(x => x.Age) + Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.OnLineUp).Sum(x => x.Age))
                /(float)(2 + Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.OnLineUp).Count())).ToString("0.0").Replace(",",".")});

            // Draws the pairs in the order they were added to MyTeamInfo, with a separator line
            // after each row.
            for (var i = 0; i < MyTeamInfo.Count; i++)
            {
                LinearLayout rankingLayout = new LinearLayout(Context);
                rankingLayout.Orientation = Orientation.Horizontal;
                rankingLayout.WeightSum = 1;
                rankingLayout.SetPadding(0, 15, 0, 15);

                TextView rank = new TextView(Context);
                rank.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
                rank.Text = MyTeamInfo[i][0];
                rank.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                rank.SetPadding(10, 0, 0, 0);
                rank.Gravity = GravityFlags.Left;

                TextView stat = new TextView(Context);
                stat.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
                stat.Text = MyTeamInfo[i][1];
                stat.SetTypeface(stat.Typeface, Android.Graphics.TypefaceStyle.Bold);
                stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                stat.Gravity = GravityFlags.Right;

                rankingLayout.AddView(rank);
                rankingLayout.AddView(stat);

                teamInfoLayout.AddView(rankingLayout);
                teamInfoLayout.AddView(GetOfficeSpacer(Context));
            }

            myTeam.AddView(teamInfoLayout);
            myTeamContainer.AddView(myTeam);
            layout.AddView(myTeamContainer);
        }

        /// <summary>
        /// Assembles the whole page. If LayoutFactory reports an error state for View, it shows the
        /// error activity and returns before anything is cleared. Otherwise it clears the main
        /// layout and appends the sections in order, with Blocks between them. Reordering these
        /// calls reorders the page.
        /// </summary>
        public void Build1()
        {
            if (LayoutFactory.ShouldShowErrorActivity(View))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
            {
                LayoutFactory.ResetErrorActivity();

                LinearLayout base_Layout = SetActiveView();

                // The chip row is the first thing in the cleared main layout, placed above the
                // calendar.
                GetQuickNaviguation(base_Layout);

                GetCalendarLayout(base_Layout);

                Block block = new Block(Context, base_Layout, "");

                GetPlayoffLayout(base_Layout);

                // MainActivity.Pro decides what sits between the playoff section and the rating
                // card: a plain Block when true, or a banner from LayoutFactory.GetBanner when
                // false.
                if (MainActivity.Pro)
                {
                    Block spac1 = new Block(Context, base_Layout, "");
                }
                else
                {
                    LayoutFactory.GetBanner(Context, base_Layout,0);
                }

                GetTeamOverall(base_Layout);

                // The injury section adds its own leading Block, and its card only when someone is
                // injured. That is why no spacer is placed before it here.
                GetInjuryLayout(base_Layout);

                // This Block carries the text "Stats" and comes before the playoff-leader and
                // points-leader cards.
                Block spac2 = new Block(Context, base_Layout, "Stats");

                GetTeamPlayoffStatsLayout(base_Layout);
                
                GetPlayerStatsLayout(base_Layout);

                Block spac3 = new Block(Context, base_Layout, "");

                GetTeamStatsLayout(base_Layout);

                Block spac4 = new Block(Context, base_Layout, "");

                GetTeamInformation(base_Layout);

                Block spac5 = new Block(Context, base_Layout, "");

                // Three Blocks with empty text close the page, adding room after the team summary
                // card.
                Block end = new Block(Context, base_Layout, "");
                Block end2 = new Block(Context, base_Layout, "");
            }

        }

        /// <summary>
        /// Adds a horizontally scrolling row of chips, one per label from
        /// Link.Today.GetQuickNaviguation. A tap compares the chip's text with a fixed set of
        /// labels and switches to the matching page. A label that matches none of them does nothing
        /// when tapped.
        /// </summary>
        public void GetQuickNaviguation(LinearLayout layout)
        {
            HorizontalScrollView topScroll = new HorizontalScrollView(Context);
            topScroll.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Hides the horizontal scrollbar. The row still scrolls when the chips are wider than
            // the screen.
            topScroll.HorizontalScrollBarEnabled = false;

            LinearLayout topCalendarLayout = new LinearLayout(Context);
            topCalendarLayout.Orientation = Orientation.Horizontal;
            topCalendarLayout.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(7 * DP), Convert.ToInt32(12 * DP));
            topCalendarLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            string[] quickNavi = Link.Today.GetQuickNaviguation();

            for (var i = 0; i < quickNavi.Length; i++)
            {
                var container = new LinearLayout(Context);
                container.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                container.SetPadding(10, 0, 10, 0);

                Chip chip = new Chip(Context);

                // The text is set before Build receives the container, and the click handler is
                // attached afterwards to the chip's TextView.
                chip.SetText(quickNavi[i]);

                chip.Build(container);

                // chip is declared inside the loop body, so each delegate captures its own chip,
                // and each tap reads the text of the chip that was tapped.
                chip.TextView.Click += delegate
                {
                    // The comparisons are exact and case-sensitive. A label from
                    // GetQuickNaviguation must match one of these strings exactly, in upper case,
                    // to navigate anywhere.
                    if (chip.TextView.Text == "CALENDAR")
                        MainActivity.PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "LINEUP")
                        MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "OFFENSE", "DEFENSE", "VIEW LINE" }, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "TEAM STANDING")
                        MainActivity.PageSwitch(Enum.Page.TeamStanding, "Team Standing", ViewStates.Visible, new string[] { "WILD CARD", "DIVISION", "LEAGUE" }, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "PLAYER STATS")
                        MainActivity.PageSwitch(Enum.Page.PlayerStats, "Player Stats", ViewStates.Gone, null, ViewStates.Gone, true);
                    else if (chip.TextView.Text == "PLAYOFFS STATS")
                        MainActivity.PageSwitch(Enum.Page.PlayoffStats, "Playoffs Stats", ViewStates.Gone, null, ViewStates.Gone, true);
                    else if (chip.TextView.Text == "PLAYOFFS")
                        MainActivity.PageSwitch(Enum.Page.Playoffs, "Playoffs", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "CONTRACT")
                        MainActivity.PageSwitch(Enum.Page.Contract, "Contract", ViewStates.Gone, null, ViewStates.Gone, true);
                    else if (chip.TextView.Text == "FREE AGENCY")
                        MainActivity.PageSwitch(Enum.Page.FreeAgent, "Free Agency", ViewStates.Gone, null, ViewStates.Gone, true);
                    else if (chip.TextView.Text == "AWARDS")
                        MainActivity.PageSwitch(Enum.Page.Trophy, "Awards", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "SCOUTS")
                        MainActivity.PageSwitch(Enum.Page.MyScout, "Scouting Staff", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "SEARCH")
                        MainActivity.PageSwitch(Enum.Page.Search, "Player Search", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "ROSTER MOVE")
                        MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone, false);
                    else if (chip.TextView.Text == "TRADE")
                        MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, true);
                };

                topCalendarLayout.AddView(container);
            }

            topScroll.AddView(topCalendarLayout);
            layout.AddView(topScroll);
        }

        /// <summary>
        /// Returns a new full-width, 3-pixel, light-grey line on each call. An Android view can
        /// have only one parent, so one instance could not be reused between rows.
        /// </summary>
        private LinearLayout GetOfficeSpacer(Context ctx)
        {
            LinearLayout spacer = new LinearLayout(ctx);
            spacer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 3);
            spacer.SetBackgroundColor(Android.Graphics.Color.LightGray);
            return spacer;
        }
    }
}
