/*
 * Builds the calendar's bottom sheets at runtime from plain Android views. CalendarBottomSheet
 * reads the day whose ID is in CalendarClickId from Link.DayList and looks up the user team's game
 * on that day. It fills the given layout with a matchup row or a no-event message, a sim button,
 * an optional play-by-play button and, on special league days, a message and an action button. The
 * views and buttons it makes are kept in static members of LayoutFactory, such as EventLayout,
 * NoEvent, SimButton and SimActionButton, so other methods of the class can reach them.
 * CalendarTextBottomSheet shows a prompt where the player picks a full-year or month-by-month
 * calendar, and saves that choice to the game config.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Enum = DesignLibrary_Tutorial.Enum;
using String = System.String;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// CalendarClickId must be set before this runs. The sheet is added to layout, and view
        /// only supplies the Context and is passed on to the sim click handler. If the day list is
        /// null, or the ID is not below its count, nothing is built; the season record label is
        /// refreshed and the sheet is closed instead.
        /// </summary>
        public static void CalendarBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
            // Density converts dp to pixels below: with a density of 2, the 15 dp padding becomes
            // 30 px and the 48 dp button height becomes 96 px.
            float density = view.Context.Resources.DisplayMetrics.Density;
            if (Link.DayList != null && CalendarClickId < Link.DayList.Count)
            {
                // The day is matched by its ID, not by its index. game stays null when the user
                // team does not play that day, and that null decides most of the layout below.
                Hockey_Legacy_2.Model.Day d = Link.DayList.First(x => x.ID == CalendarClickId);
                Hockey_Legacy_2.Model.Game game = Link.IsGame(Link.UserTeamID, CalendarClickId);
                // In these layout params, -1 and -2 are MatchParent and WrapContent. mainLayout
                // stacks the matchup row, the no-event text and the buttons vertically. A height
                // of 0 with weight 0.3 lets its parent share out height by weight.
                LinearLayout mainLayout = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, 0) { Weight = 0.3f },
                    WeightSum = 1,
                    Orientation = Orientation.Vertical
                };
                // EventLayout is stored in a static member so other code can toggle the matchup
                // row. It gets 15 dp of vertical padding and centers its child.
                EventLayout = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, -2),
                    Orientation = Orientation.Horizontal,
                    WeightSum = 1
                };
                EventLayout.SetPadding(Convert.ToInt32(0 * density), Convert.ToInt32(15 * density), Convert.ToInt32(0 * density), Convert.ToInt32(15 * density));
                EventLayout.SetGravity(GravityFlags.Center);

                // team holds five children in this order: home logo, home score, VS, away score,
                // away logo. Most have width 0, so their widths come from their weights.
                LinearLayout team = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, -2) { Gravity = GravityFlags.Center },
                    WeightSum = 1,
                    Orientation = Orientation.Horizontal
                };

                LinearLayout vs = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, -1) { Weight = 0.15f }
                };
                vs.SetGravity(GravityFlags.Center);
                // The VS label is bold at 20 sp, and its Typeface is reused below as the base for
                // every other bold text.
                TextView tvVs = new TextView(view.Context)
                {
                    Text = "VS",
                    LayoutParameters = new LinearLayout.LayoutParams(-2, -1) { Gravity = GravityFlags.Center },
                    Gravity = GravityFlags.Center
                };
                tvVs.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                tvVs.SetTextSize(ComplexUnitType.Sp, 20);

                // Each score column stacks a large value above a small city name.
                LinearLayout scoreHome = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, -1) { Weight = 0.175f },
                    Orientation = Orientation.Vertical
                };
                scoreHome.SetGravity(GravityFlags.Center);
                TextView scoreHomeText = new TextView(view.Context);
                TextView scoreHomeCity = new TextView(view.Context);

                // The upper text depends on the game state. A simmed game shows the final score at
                // 30 sp. An unsimmed playoff game shows the series record in parentheses at the
                // default size. An unsimmed regular-season game shows the team's season record at
                // 10 sp. With no game, both texts stay empty but are still styled.
                if (game != null)
                {
                    if (game.Simmed)
                    {
                        scoreHomeText.SetTextSize(ComplexUnitType.Sp, 30);
                        scoreHomeText.Text = game.ScoreHome.ToString();
                    }
                    else
                    {
                        if (d.Playoff)
                        {
                            // The series is found as the playoff entry whose Games list contains
                            // this game.
                            Hockey_Legacy_2.Model.Serie cs = Hockey_Legacy_2.Model.League.PlayoffList.FirstOrDefault(x => x.Games.Contains(game));
                            // Win[0] is printed first when this side is the series' Higher team;
                            // otherwise the two counts swap. With Win {3, 1}, the Higher side
                            // reads (3-1) and the other side (1-3).
                            if (cs.Higher.ID == game.Home.ID)
                            {
                                scoreHomeText.Text = "(" + cs.Win[0].ToString() + "-" + cs.Win[1].ToString() + ")";
                            }
                            else
                            {
                                scoreHomeText.Text = "(" + cs.Win[1].ToString() + "-" + cs.Win[0].ToString() + ")";

                            }
                        }
                        else
                        {
                            scoreHomeText.SetTextSize(ComplexUnitType.Sp, 10);
                            scoreHomeText.Text = game.Home.Stats.Fiche;
                        }

                    }

                    scoreHomeCity.SetTextSize(ComplexUnitType.Sp, 10);
                    scoreHomeCity.Text = game.Home.City;
                }
                scoreHomeText.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                scoreHomeText.Gravity = GravityFlags.Center;

                scoreHomeCity.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                scoreHomeCity.Gravity = GravityFlags.Center;

                LinearLayout scoreAway = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, -1) { Weight = 0.175f },
                    Orientation = Orientation.Vertical
                };
                scoreAway.SetGravity(GravityFlags.Center);
                TextView scoreAwayText = new TextView(view.Context);
                TextView scoreAwayCity = new TextView(view.Context);
                // The away column follows the same rules as the home column. Here the series-order
                // check compares Higher against Away.ID.
                if (game != null)
                {
                    if (game.Simmed)
                    {
                        scoreAwayText.SetTextSize(ComplexUnitType.Sp, 30);
                        scoreAwayText.Text = game.ScoreAway.ToString();
                    }
                    else
                    {
                        if (d.Playoff)
                        {
                            Hockey_Legacy_2.Model.Serie cs = Hockey_Legacy_2.Model.League.PlayoffList.FirstOrDefault(x => x.Games.Contains(game));
                            if (cs.Higher.ID == game.Away.ID)
                            {
                                scoreAwayText.Text = "(" + cs.Win[0].ToString() + "-" + cs.Win[1].ToString() + ")";
                            }
                            else
                            {
                                scoreAwayText.Text = "(" + cs.Win[1].ToString() + "-" + cs.Win[0].ToString() + ")";

                            }
                        }
                        else
                        {
                            scoreAwayText.SetTextSize(ComplexUnitType.Sp, 10);
                            scoreAwayText.Text = game.Away.Stats.Fiche;
                        }

                    }
                    scoreAwayCity.Text = game.Away.City;
                    scoreAwayCity.SetTextSize(ComplexUnitType.Sp, 10);
                }

                scoreAwayText.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                scoreAwayText.Gravity = GravityFlags.Center;

                scoreAwayCity.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                scoreAwayCity.Gravity = GravityFlags.Center;

                LinearLayout linearteamHome = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, -2) { Weight = 0.275f },
                    WeightSum = 1
                };
                // The home holder aligns its content to the right.
                linearteamHome.SetGravity(GravityFlags.Right);
                // Each logo is 150 px tall, not scaled by density. It takes weight 0.5 inside a
                // holder with WeightSum 1, so it fills half of that holder's width.
                ImageView teamHome = new ImageView(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, 150) { Weight = 0.5f }
                };
                if (game != null)
                {
                    // The logo is looked up from the team ID. With no game, both ImageViews stay
                    // blank but keep their space in the row.
                    teamHome.SetImageURI(Link.GetUriFromShortCity(game.Home.ID));
                }

                LinearLayout linearteamAway = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, -2) { Weight = 0.275f },
                    WeightSum = 1
                };
                ImageView teamAway = new ImageView(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, 150) { Weight = 0.5f, Gravity = GravityFlags.Left }
                };
                if (game != null)
                {
                    teamAway.SetImageURI(Link.GetUriFromShortCity(game.Away.ID));
                }
                // All views are attached here, after they are built. team joins EventLayout before
                // the away holder joins team. The away holder still ends up last in the row,
                // because team is the same object.
                linearteamHome.AddView(teamHome);
                team.AddView(linearteamHome);
                scoreHome.AddView(scoreHomeText);
                scoreHome.AddView(scoreHomeCity);
                scoreAway.AddView(scoreAwayText);
                scoreAway.AddView(scoreAwayCity);
                team.AddView(scoreHome);
                vs.AddView(tvVs);
                team.AddView(vs);
                team.AddView(scoreAway);
                EventLayout.AddView(team);
                linearteamAway.AddView(teamAway);
                team.AddView(linearteamAway);
                // EventLayout is added first, so the matchup row sits at the top of mainLayout.
                mainLayout.AddView(EventLayout);

                // NoEvent is also a static member. It starts Gone, and the checks below decide
                // whether it appears.
                NoEvent = new TextView(view.Context);


                NoEvent.Text = "No event on this date";
                NoEvent.SetTextColor(new Color(189, 189, 189));
                NoEvent.SetTextSize(ComplexUnitType.Sp, 20);
                NoEvent.SetPadding(0, 20, 0, 20);
                NoEvent.SetTypeface(tvVs.Typeface, TypefaceStyle.Bold);
                NoEvent.Gravity = GravityFlags.Center;
                NoEvent.Visibility = ViewStates.Gone;
                // This later call replaces the padding set a few lines up, leaving only 40 px at
                // the bottom.
                NoEvent.SetPadding(0, 0, 0, 40);
                mainLayout.SetPadding(0, 0, 0, 40);
                mainLayout.AddView(NoEvent);
                // Exactly one of the matchup row and the no-event text is shown, based on the game
                // lookup. The special-day branches below can turn the text on again while a
                // matchup is visible.
                if (game != null)
                {

                    NoEvent.Visibility = ViewStates.Gone;
                    EventLayout.Visibility = ViewStates.Visible;
                }
                else
                {

                    EventLayout.Visibility = ViewStates.Gone;
                    NoEvent.Visibility = ViewStates.Visible;
                }
                

                // The first MaterialButton argument is a string that includes the target date. It
                // starts with officeSheetSim on the Office page and calendarSheetSim elsewhere, so
                // the same day gives different strings on the two pages. The label uses the same
                // dd MMMM yyyy format in upper case.
                SimButton = new MaterialButton(MainActivity.ActivePage == Enum.Page.Office ? "officeSheetSim(" + d.Date.ToString("dd MMMM yyyy").ToUpper() + ")" : "calendarSheetSim(" + d.Date.ToString("dd MMMM yyyy").ToUpper() + ")", view.Context);
                SimButton.SetText("SIM TO " + d.Date.ToString("dd MMMM yyyy").ToUpper());
                SimButton.SetBackgroundColor(Link.PrimaryColor);
                SimButton.SetTextColor(Color.White);
                SimButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                // Build is called with mainLayout right after NoEvent was added to it, as with
                // each MaterialButton in this method.
                SimButton.Build(mainLayout);



                // playbyplay is an empty 40 px spacer that goes before the play-by-play button. It
                // is only added to the sheet when that button is built.
                LinearLayout playbyplay = new LinearLayout(view.Context);
                PlayByPlayButton = new MaterialButton("calendarPlayByPlayButton",  view.Context);

                PlayByPlayButton.SetText("PLAY BY PLAY");
                PlayByPlayButton.SetBackgroundColor(Link.PrimaryColor);
                PlayByPlayButton.SetTextColor(Color.White);
                PlayByPlayButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                // The handler captures this call's game and does nothing when it is null.
                PlayByPlayButton.Button.Click += (sender, e) =>
                {
                    if (game != null)
                    {
                        // FromOffice is set from the active page before any check runs, so it is
                        // recorded even when the request is then blocked.
                        FromOffice = MainActivity.ActivePage == Enum.Page.Office;
                        // The checks run in a fixed order. Negative cap space is tested first.
                        // Next comes an invalid lineup, but only if the user team has a game
                        // today, not on the clicked day.
                        if (Link.UserTeam.CapSpace < 0)
                        {
                            OfficeSimNoCap();
                        }
                        else if (Link.IsGame(Link.UserTeamID, Link.Today.ID) != null && !Link.UserTeam.LineUp.IsValid())
                        {
                            OfficeSimNoLineup();
                        }
                        else
                        {
                            // Only when both checks pass is the game stored for the play-by-play
                            // page. The page is switched before the sheet is dismissed.
                            PlayByPlayGame = game;
                            
                            MainActivity.PageSwitch(Enum.Page.PlayByPlay, game.Home.City + " vs " + game.Away.City, ViewStates.Gone, null, ViewStates.Gone, false);
                            MainActivity.DismissBottomSheet();
                            
                        }
                        
                    }
                };
                // The play-by-play button appears only for a day with a user game that is today or
                // earlier, and only while today's PlayByPlay flag is set.
                if (game != null && CalendarClickId <= Hockey_Legacy_2.Model.League.Today.ID && Hockey_Legacy_2.Model.League.Today.PlayByPlay)
                {
                    playbyplay.LayoutParameters =new LinearLayout.LayoutParams(-1, 40);
                    mainLayout.AddView(playbyplay);
                    PlayByPlayButton.Build(mainLayout);
                }

                // Past days hide the sim button and the spacer, today relabels the button SIM DAY,
                // and later days keep the SIM TO label.
                if (CalendarClickId < Hockey_Legacy_2.Model.League.Today.ID)
                {
                    SimButton.Button.Visibility = ViewStates.Gone;
                    playbyplay.Visibility = ViewStates.Gone;
                }
                else if (CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                {
                    SimButton.SetText("SIM DAY");
                }
                layout.AddView(mainLayout);



                // Special days form an else-if chain, so a day with several flags shows only the
                // first in this order: trade deadline, contract extension, draft, free agency,
                // lottery, retirement, scouting. Each branch sets the message and makes it
                // visible. Its action button, placed after a 20 px spacer, appears only when the
                // clicked day is today and today carries the same flag.
                if (d.TradeDeadLineDay)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Trade Deadline day!";
                    if (Link.Today.TradeDeadLineDay && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionTradeDeadLine", view.Context);
                        SimActionButton.SetText("GO TO TRADE");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.ContractExtensionPeriod)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Contract extension period!";
                    if (Hockey_Legacy_2.Model.League.Today.ContractExtensionPeriod && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionContract", view.Context);
                        SimActionButton.SetText("GO TO CONTRACT");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.Draft)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Draft day!";
                    // The draft button is also held back once the league marks the draft done. The
                    // lottery branch below does the same with LotteryDone.
                    if (Link.Today.Draft && !Hockey_Legacy_2.Model.League.DraftDone && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionDraft", view.Context);
                        SimActionButton.SetText("GO TO DRAFT");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.FreeAgencyDay)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Free Agency Debut!";
                    if (Hockey_Legacy_2.Model.League.Today.FreeAgencyDay && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionFreeAgent", view.Context);
                        SimActionButton.SetText("GO TO FREE AGENCY");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.Lottery)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Draft Lottery!";
                    if (Link.Today.Lottery && !Hockey_Legacy_2.Model.League.LotteryDone && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionLottery", view.Context);
                        SimActionButton.SetText("START LOTTERY");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.RetirementDay)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Retirement";
                    if (Link.Today.RetirementDay && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionRetirement", view.Context);
                        SimActionButton.SetText("GO TO RETIREMENT");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }
                else if (d.ScoutingAssignement)
                {
                    NoEvent.Visibility = ViewStates.Visible;
                    NoEvent.Text = "Scouts Assignment";
                    if (Link.Today.ScoutingAssignement && CalendarClickId == Hockey_Legacy_2.Model.League.Today.ID)
                    {
                        LinearLayout sep = new LinearLayout(view.Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(-1, 20)
                        };
                        mainLayout.AddView(sep);
                        SimActionButton = new MaterialButton("calendarActionScoutingStaff", view.Context);
                        SimActionButton.SetText("GO TO SCOUTING STAFF");
                        SimActionButton.SetBackgroundColor(Link.PrimaryColor);
                        SimActionButton.SetTextColor(Color.White);
                        SimActionButton.SetLayoutParams(new LinearLayout.LayoutParams(-1, Convert.ToInt32(density * 48f)));
                        SimActionButton.Build(mainLayout);
                    }
                }


                // The dialog is checked for null first. Cancel on outside touch is turned on, and
                // then general cancel is turned off, in that order.
                if (MainActivity.BottomSheetFragment.Dialog != null)
                {
                    MainActivity.BottomSheetFragment.Dialog.SetCanceledOnTouchOutside(true);
                    MainActivity.BottomSheetFragment.Dialog.SetCancelable(false);
                }

                // A lambda is used so SimButton_Click also receives the view this sheet was built
                // from.
                SimButton.Button.Click += (sender, e) => SimButton_Click(sender, e, view);

                // SimActionButton is wired only when it holds a button.
                if (SimActionButton != null)
                {
                    SimActionButton.Button.Click += SimActionButton_Click;
                }
                // ForceSimText is a one-shot flag. Outside the Office page it runs
                // SimBottomSheetText once and is then cleared; on the Office page it stays set.
                if (MainActivity.ActivePage != Enum.Page.Office && ForceSimText)
                {
                    SimBottomSheetText();
                    ForceSimText = false;
                }
            }
            else
            {
                // This is the fallback for a missing day list or an out-of-range ID: it refreshes
                // the team record label instead of building the sheet.
                CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
                MainActivity.DismissBottomSheet();
            }
        }
        /// <summary>
        /// Builds a prompt that asks the player to choose the calendar layout. Both cancel modes
        /// are off, so the dialog stays open until a choice is made. Each choice sets
        /// SeenFullCalendar, stores FullCalendar and saves the config before dismissing.
        /// </summary>
        public static void CalendarTextBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
            MainActivity.BottomSheetFragment.Dialog.SetCanceledOnTouchOutside(false);
            MainActivity.BottomSheetFragment.Dialog.SetCancelable(false);
            LinearLayout mainLayout = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
            };

            TextView text = new TextView(view.Context);
            text.SetTextColor(Color.Black);
            text.Text =
                "You now have the option to see the calendar month by month or year by year! The monthly view is better optimized for slower devices! You can change this by clicking on the option button next to your season record!";

            text.SetPadding(15, 10, 15, 10);
            // JustificationMode is missing on older Android versions. Any exception here is
            // ignored, so the text keeps its default alignment.
            try
            {
                text.JustificationMode = Android.Text.JustificationMode.InterWord;
            }
            catch (Exception) { 
                }
            mainLayout.AddView(text);
            LinearLayout button = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
            };


            // The two buttons sit right-aligned: a plain gray FULL YEAR and a filled MONTH BY
            // MONTH in the primary color.
            button.SetGravity(GravityFlags.Right | GravityFlags.CenterVertical);
            TextView btnLeft = new TextView(view.Context);
            btnLeft.SetTextColor(Color.Gray);
            btnLeft.Text = "FULL YEAR";
            btnLeft.SetTypeface(btnLeft.Typeface, TypefaceStyle.Bold);
            btnLeft.SetPadding(20, 15, 20, 15);

            // FULL YEAR re-enables outside-touch cancel and saves the choice. Then the sheet
            // closes and a progress dialog shows. The 100 ms await gives the UI thread a chance to
            // draw that dialog before the calendar page is rebuilt, and the dialog is hidden once
            // PageSwitch returns.
            btnLeft.Click += async(sender, e) =>
            {
                MainActivity.BottomSheetFragment.Dialog.SetCanceledOnTouchOutside(true);
                MainActivity.BottomSheetFragment.Dialog.SetCancelable(false);
                Link.GeneralGameConfig.SeenFullCalendar = true;
                Link.GeneralGameConfig.FullCalendar = true;
                Hockey_Legacy_2.Model.SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
                MainActivity.DismissBottomSheet();
                ProgressDialogShow("Loading in Progress...");
                await System.Threading.Tasks.Task.Delay(100);
                MainActivity.PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);
                ProgressDialogHide();
            };

            TextView btnRight = new TextView(view.Context);
            btnRight.SetTextColor(Color.White);
            btnRight.Text = "MONTH BY MONTH";
            btnRight.SetBackgroundColor(Link.PrimaryColor);
            btnRight.SetTypeface(btnRight.Typeface, TypefaceStyle.Bold);
            btnRight.SetPadding(20, 15, 20, 15);

            // MONTH BY MONTH saves FullCalendar as false and only closes the sheet; the current
            // page is not rebuilt here.
            btnRight.Click += (sender, e) =>
            {
                MainActivity.BottomSheetFragment.Dialog.SetCanceledOnTouchOutside(true);
                MainActivity.BottomSheetFragment.Dialog.SetCancelable(false);
                Link.GeneralGameConfig.SeenFullCalendar = true;
                Link.GeneralGameConfig.FullCalendar = false;
                Hockey_Legacy_2.Model.SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
                MainActivity.DismissBottomSheet();
            };
            // FULL YEAR is added before MONTH BY MONTH, so it appears on the left.
            button.AddView(btnLeft);
            button.AddView(btnRight);

            layout.AddView(mainLayout);
            layout.AddView(button);
        }
    }
}
