/*
 * Shows the dialogs that interrupt a calendar simulation and closes out a simulation run.
 * CalendarSimNotification shows the first queued notification for today or a champion screen, then
 * a once-a-season summary of overall changes for the user team's players. CalendarSimInjury
 * reports recoveries and new injuries, and tells its caller whether it opened a dialog. Dialogs
 * set PauseSim, and most are pushed onto NotificationStack; their button handlers pop the stack
 * and remove the alert they handled. The simulation resumes (PauseSim cleared, ForceSimText set,
 * bottom sheet shown) only once the stack is empty, so stacked dialogs keep it paused until the
 * last one closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Views;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Handles at most one entry of Link.Today.Notifications per call: the head of the list.
        /// That entry is removed only by a button handler, so a later call sees the next one. The
        /// progression summary below is checked on every call, whether or not a notification was
        /// shown.
        /// </summary>
        static void CalendarSimNotification()
        {
            //Notification
            if (League.GameConfig.Notification || League.GameConfig.ChampionNotification)
            {
                // Guarding on Count means FirstOrDefault returns a null only if the list itself
                // holds a null entry.
                if (Link.Today.Notifications.Count > 0)
                {
                    Hockey_Legacy_2.Model.Notification n = Link.Today.Notifications.FirstOrDefault();
                    // ID 0 is left for the champion branch further down, so it never gets the
                    // generic button dialog here.
                    if (League.GameConfig.Notification && n != null && n.ID != 0)
                    {
                        // A lottery notice (ID 2) is suppressed once League.LotteryDone is set,
                        // and a draft notice (ID 5) once League.DraftDone is set. A suppressed
                        // entry is not removed in this method.
                        if (n.ID != 2 || !League.LotteryDone)
                        {
                            if (n.ID != 5 || !League.DraftDone)
                            {
                                List<Button> buttons = new List<Button>();
                                // The flag is set before any view is built so the simulation loop
                                // stops while the dialog is on screen.
                                PauseSim = true;
                                FlatDialog alert = null;
                                // Uses entry 1 of the team's colour set when the notification
                                // belongs to a team, and the app's primary colour otherwise. The
                                // same colour tints the outline-style negative button and fills
                                // the other two buttons.
                                Color negativeCol = n.Team == null ? Link.PrimaryColor : Link.GetTeamColor(n.Team.ID)[1];

                                Button negativeButton = new Button(Fragment1.LaView.Context);
                                negativeButton.Text = "Negative";
                                negativeButton.SetTextColor(negativeCol);
                                negativeButton.SetBackgroundColor(Color.White);

                                // A filled rectangle with a corner radius of 45 pixels gives the
                                // positive button its rounded background.
                                GradientDrawable gradientDrawable = new GradientDrawable();
                                gradientDrawable.SetShape(ShapeType.Rectangle);
                                gradientDrawable.SetColor(negativeCol);
                                gradientDrawable.SetCornerRadius(45);

                                Button positiveButton = new Button(Fragment1.LaView.Context);
                                positiveButton.Text = "Positive";
                                positiveButton.SetTextColor(Color.White);
                                positiveButton.Background = gradientDrawable;

                                // The scout button gets its own GradientDrawable instance instead
                                // of reusing the one assigned to the positive button.
                                gradientDrawable = new GradientDrawable();
                                gradientDrawable.SetShape(ShapeType.Rectangle);
                                gradientDrawable.SetColor(negativeCol);
                                gradientDrawable.SetCornerRadius(45);

                                Button scoutButton = new Button(Fragment1.LaView.Context);
                                scoutButton.SetTextColor(Color.White);
                                scoutButton.Background = gradientDrawable;

                                // ButtonMessage must hold at least two entries, and an empty entry
                                // hides that button. For example, {"View", ""} yields only the
                                // positive button. The list order (positive, optional scout,
                                // negative) is the order in which the buttons are passed to the
                                // dialog.
                                if (n.ButtonMessage[0] != "")
                                {
                                    buttons.Add(positiveButton);
                                }
                                // Only notification 9 adds the extra "AUTO ASSIGN" button.
                                if (n.ID == 9)
                                {
                                    scoutButton.Text = "AUTO ASSIGN";
                                    buttons.Add(scoutButton);
                                }
                                if (n.ButtonMessage[1] != "")
                                {
                                    buttons.Add(negativeButton);
                                }

                                // IDs 9, 10 and 11 all use the "Scouting Staff" title. ID 3 fills
                                // the {CAP_INCREASE} placeholder with SalaryCap minus
                                // LastYearSalaryCap. For example, 80,000,000 and 78,500,000 insert
                                // Conv.ToString of 1,500,000.
                                if (n.ID == 9 || n.ID == 11 || n.ID == 10)
                                {
                                    alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, "Scouting Staff", n.Message);
                                }
                                else if (n.ID == 3)
                                {
                                    alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, n.Message.Replace("{CAP_INCREASE}", Conv.ToString(League.SalaryCap - League.LastYearSalaryCap)));
                                }
                                else
                                {
                                    alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, n.Message);
                                }
                                if (n.Team != null) alert.Team = n.Team;
                                // The "Positive" and "Negative" texts set above are overwritten
                                // here with the notification's own button labels, after the dialog
                                // has received the button objects.
                                positiveButton.Text = n.ButtonMessage[0];
                                negativeButton.Text = n.ButtonMessage[1];
                                alert.Show();
                                // The stack depth is what each handler checks to decide whether
                                // another dialog is still open and the simulation must stay
                                // paused.
                                NotificationStack.Push(alert);


                                // When other dialogs remain on the stack, this handler keeps the
                                // simulation paused, drops the head notification, closes the
                                // dialog and returns early. Only the last dialog to close resumes
                                // the simulation and reopens the bottom sheet.
                                negativeButton.Click += (sender, e) =>
                                {
                                    NotificationStack.Pop();
                                    if (NotificationStack.Count > 0)
                                    {
                                        PauseSim = true;
                                        if (Link.Today.Notifications.Count > 0)
                                        {
                                            // RemoveAt(0) removes the entry this dialog displayed,
                                            // because that entry was taken from the head of the
                                            // same list.
                                            Link.Today.Notifications.RemoveAt(0);
                                        }
                                        alert.Dismiss();
                                        return;
                                    }
                                    PauseSim = false;
                                    if (Link.Today.Notifications.Count > 0)
                                    {
                                        Link.Today.Notifications.RemoveAt(0);
                                    }
                                    ForceSimText = true;
                                    alert.Dismiss();
                                    MainActivity.ShowBottomSheet();
                                };

                                // The positive handler pops, dismisses and removes the
                                // notification, then navigates to the page that matches the ID. It
                                // does not touch PauseSim. IDs with no branch here, such as 10,
                                // simply close the dialog.
                                positiveButton.Click += (sender, e) =>
                                {
                                    NotificationStack.Pop();
                                    alert.Dismiss();
                                    if (Link.Today.Notifications.Count > 0)
                                    {
                                        Link.Today.Notifications.RemoveAt(0);
                                    }
                                    if (n.ID == 1)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, false);
                                    }
                                    else if (n.ID == 2)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.Lottery, "Lottery", ViewStates.Gone, null, ViewStates.Gone, false);
                                        // After switching to the lottery page, the navigation
                                        // visibility is refreshed.
                                        MainActivity.SetNavVisibility();
                                    }
                                    else if (n.ID == 3)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.Contract, "Contract", ViewStates.Gone, null, ViewStates.Visible, true);
                                    }
                                    else if (n.ID == 5)
                                    {
                                        // The drawer is disabled before the draft page opens. The
                                        // title uses the next league year: Year 10 produces "11
                                        // Draft". The three tab labels are passed along with it.
                                        MainActivity.SetDrawerState(false);
                                        MainActivity.PageSwitch(Enum.Page.Draft, (League.Year + 1).ToString() + " Draft", ViewStates.Visible, new string[] { "SELECTION", "DRAFT BOARD", "TRADE" }, ViewStates.Gone, false);
                                    }
                                    else if (n.ID == 6)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone, false);
                                    }
                                    else if (n.ID == 7)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.Retirement, "Retirement", ViewStates.Gone, null, ViewStates.Visible, true);
                                    }
                                    else if (n.ID == 9 || n.ID == 11)
                                    {
                                        MainActivity.PageSwitch(Enum.Page.MyScout, "Scouting Staff", ViewStates.Gone, null, ViewStates.Visible, true);
                                    }
                                };
                                // Auto-assignment runs only for ID 9. The handler then fires the
                                // negative button's click so that popping, removal and resume
                                // logic stay in a single handler.
                                scoutButton.Click += (sender, e) =>
                                {
                                    if (n.ID == 9)
                                    {
                                        League.ScoutAutoAssign();
                                    }
                                    negativeButton.CallOnClick();
                                };
                            }
                        }
                    }


                    // This check also runs when only ChampionNotification is enabled, because it
                    // sits outside the League.GameConfig.Notification test above.
                    if (n != null)
                    {
                        // ID 0 produces a champion dialog whose body GetChampion fills into a
                        // LinearLayout, with the FlatDialog passed along. This dialog is pushed
                        // before Show, and no buttons are created here. The notification is not
                        // removed in this branch.
                        if (n.ID == 0 && League.GameConfig.ChampionNotification)
                        {
                            PauseSim = true;
                            LinearLayout ll = new LinearLayout(Fragment1.LaView.Context);
                            FlatDialog fd = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, ll);
                            GetChampion(ll, Fragment1.LaView.Context, n.Message, fd);
                            fd.SetBody(ll);
                            NotificationStack.Push(fd);
                            fd.Show();
                        }
                    }
                }
            }

            //Progression Notification
            if (League.GameConfig.Notification)
            {
                // ProgresShow acts as a latch so the summary appears once on the trigger day, even
                // though this method runs again on later calls during that day.
                if (!ProgresShow)
                {
                    // The trigger day is the 2nd day of month 9 in the simulated calendar.
                    if (Link.Today.Date.Day == 2)
                    {
                        if (Link.Today.Date.Month == 9)
                        {
                            List<string[]> scoreBoard = new List<string[]>();
                            // Takes the user team's skaters whose overall changed, largest gain
                            // first. Goalies are appended afterwards as a separate sorted block,
                            // so the two groups are never interleaved.
                            foreach (Skater s in League.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.GetDeltaOverall() != 0).OrderByDescending(x => x.GetDeltaOverall()))
                            {
                                // A positive change gets an explicit plus sign. Change 3 at
                                // overall 72 gives "+3(72)"; change -2 at overall 70 gives
                                // "-2(70)", because the sign already comes from ToString.
                                int change = s.GetDeltaOverall();
                                string score = change.ToString();
                                if (change > 0)
                                    score = "+" + change;

                                // Each row is {name, change with overall, player ID as text}. The
                                // short first name and the last name are joined with no separator.
                                scoreBoard.Add(new string[] { s.ShortFirstName + s.LastName, score + "(" + s.Overall + ")", s.ID.ToString() });
                            }
                            // Same row format as the skater loop, built from the user team's
                            // goalies.
                            foreach (Goalie g in League.GoalieList.Where(x => x.TeamID == Link.UserTeamID && x.GetDeltaOverall() != 0).OrderByDescending(x => x.GetDeltaOverall()))
                            {
                                int change = g.GetDeltaOverall();
                                string score = change.ToString();
                                if (change > 0)
                                    score = "+" + change;

                                scoreBoard.Add(new string[] { g.ShortFirstName + g.LastName, score + "(" + g.Overall + ")", g.ID.ToString() });
                            }

                            GradientDrawable gradientDrawable = new GradientDrawable();
                            gradientDrawable.SetShape(ShapeType.Rectangle);
                            // The dismiss button is filled with entry 1 of the user team's colour
                            // set, with the same 45-pixel corners as the other dialogs.
                            gradientDrawable.SetColor(Link.GetTeamColor(Link.UserTeam.ID)[1]);
                            gradientDrawable.SetCornerRadius(45);

                            Button positiveButton = new Button(Fragment1.LaView.Context);
                            positiveButton.Text = "DISMISS";
                            positiveButton.SetTextColor(Color.White);
                            positiveButton.Background = gradientDrawable;


                            // When no player changed, no dialog opens and the simulation is not
                            // paused, but the latch below is still set.
                            if (scoreBoard.Count > 0)
                            {
                                PauseSim = true;
                                // This dialog is not pushed onto NotificationStack, and its
                                // handler resumes the simulation without checking the stack depth.
                                FlatDialog fd = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, new List<Button> { positiveButton }, scoreBoard, LayoutType.Progression);

                                positiveButton.Click += (sender, e) =>
                                {
                                    PauseSim = false;
                                    ForceSimText = true;
                                    fd.Dismiss();
                                    MainActivity.ShowBottomSheet();
                                };
                                fd.Show();
                            }
                            ProgresShow = true;
                        }
                    }
                }
                // The latch is cleared on any day other than the 2nd, so the next season's trigger
                // day shows the summary again.
                if (ProgresShow)
                {
                    if (Link.Today.Date.Day != 2)
                    {
                        ProgresShow = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs two independent phases, recoveries first and then new injuries. Both can open a
        /// dialog in the same call, in which case the second sits on top of the first in
        /// NotificationStack. The method returns true when at least one dialog was shown.
        /// </summary>
        static bool CalendarSimInjury()
        {
            bool hasDialog = false;
            // A recovery is an alert for today with both IsInjury and IsInjuryHealty set. A new
            // injury is the same test with IsInjuryHealty false.
            if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty) > 0)
            {
                if (League.GameConfig.RecoveryNotification)
                {
                    // Every recovered player for today is merged into a single dialog. Names are
                    // joined with ", " and the trailing two characters are cut off, so "A B, C D,
                    // " becomes "A B, C D". The Count check above guarantees the string is long
                    // enough for Remove.
                    string name = "";
                    foreach (Alert notification in Link.Notifications.Where(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty))
                    {
                        name += notification.Player.FirstName + " " + notification.Player.LastName + ", ";
                    }
                    name = name.Remove(name.Length - 2);

                    List<Button> buttons = new List<Button>();
                    PauseSim = true;
                    FlatDialog alert = null;
                    Color negativeCol = Link.PrimaryColor;

                    Button negativeButton = new Button(Fragment1.LaView.Context);
                    negativeButton.Text = "Continue";
                    negativeButton.SetTextColor(negativeCol);
                    negativeButton.SetBackgroundColor(Color.White);

                    GradientDrawable gradientDrawable = new GradientDrawable();
                    gradientDrawable.SetShape(ShapeType.Rectangle);
                    gradientDrawable.SetColor(negativeCol);
                    gradientDrawable.SetCornerRadius(45);

                    // The positive and scout buttons below share one GradientDrawable instance as
                    // their background.
                    Button positiveButton = new Button(Fragment1.LaView.Context);
                    positiveButton.Text = "Best Lines";
                    positiveButton.SetTextColor(Color.White);
                    positiveButton.Background = gradientDrawable;

                    Button scoutButton = new Button(Fragment1.LaView.Context);
                    scoutButton.Text = "Edit Lines";
                    scoutButton.SetTextColor(Color.White);
                    scoutButton.Background = gradientDrawable;

                    // The buttons are passed in the order Best Lines, Edit Lines, Continue.
                    buttons.Add(positiveButton);
                    buttons.Add(scoutButton);
                    buttons.Add(negativeButton);
                    alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, "Injury Report", name + " has fully recovered from his injury and he is ready to play. Do you want to edit your lineup?");
                    hasDialog = true;
                    alert.Show();
                    NotificationStack.Push(alert);

                    // Continue pauses or resumes according to the stack depth, removes every
                    // recovery alert for today at once, and then closes the dialog.
                    negativeButton.Click += (sender, e) =>
                    {
                        NotificationStack.Pop();
                        if (NotificationStack.Count > 0)
                        {
                            PauseSim = true;
                        }
                        else
                        {
                            PauseSim = false;
                            ForceSimText = true;
                            MainActivity.ShowBottomSheet();
                        }
                        if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty) > 0)
                        {
                            Link.Notifications.RemoveAll(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty);
                        }
                        alert.Dismiss();
                    };

                    // Best Lines first rebuilds the user lineup with SetLineUp(true). It then
                    // follows the same pause, removal and dismiss steps as Continue.
                    positiveButton.Click += (sender, e) =>
                    {
                        NotificationStack.Pop();
                        Link.UserTeam.LineUp.SetLineUp(true);
                        if (NotificationStack.Count > 0)
                        {
                            PauseSim = true;
                        }
                        else
                        {
                            PauseSim = false;
                            ForceSimText = true;
                            MainActivity.ShowBottomSheet();
                        }
                        if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty) > 0)
                        {
                            Link.Notifications.RemoveAll(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty);
                        }
                        alert.Dismiss();
                    };
                    // Edit Lines removes today's recovery alerts and opens the lineup page with
                    // its three tabs. It does not change PauseSim.
                    scoutButton.Click += (sender, e) =>
                    {
                        NotificationStack.Pop();
                        alert.Dismiss();
                        if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty) > 0)
                        {
                            Link.Notifications.RemoveAll(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty);
                        }
                        MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone, false);
                    };
                }
                else
                {
                    // With recovery dialogs disabled, the lineup is rebuilt automatically. Today's
                    // recovery alerts are not removed in this path.
                    Link.UserTeam.LineUp.SetLineUp(true);
                }
            }

            // Only the first of today's new-injury alerts is shown per call. The handlers remove
            // that one alert, so each later call reports the next injury.
            if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false) > 0)
            {
                if (League.GameConfig.InjuryNotification)
                {
                    Alert alert = Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false);

                    string name = alert.Player.FirstName + " " + alert.Player.LastName;
                    // Uses the player's most recent injury record for the description and recovery
                    // length. For example, 14 recovery days produce "...is expected to miss 14
                    // days."
                    HLMCore.Model.Injury injury = alert.Player.Injuries.LastOrDefault();
                    if (injury != null)
                    {
                        List<Button> buttons = new List<Button>();
                        PauseSim = true;
                        FlatDialog alert1 = null;
                        Color negativeCol = Link.PrimaryColor;

                        Button negativeButton = new Button(Fragment1.LaView.Context);
                        negativeButton.Text = "Continue";
                        negativeButton.SetTextColor(negativeCol);
                        negativeButton.SetBackgroundColor(Color.White);

                        GradientDrawable gradientDrawable = new GradientDrawable();
                        gradientDrawable.SetShape(ShapeType.Rectangle);
                        gradientDrawable.SetColor(negativeCol);
                        gradientDrawable.SetCornerRadius(45);

                        Button positiveButton = new Button(Fragment1.LaView.Context);
                        positiveButton.Text = "Best Lines";
                        positiveButton.SetTextColor(Color.White);
                        positiveButton.Background = gradientDrawable;

                        Button scoutButton = new Button(Fragment1.LaView.Context);
                        scoutButton.Text = "Edit Lines";
                        scoutButton.SetTextColor(Color.White);
                        scoutButton.Background = gradientDrawable;

                        buttons.Add(positiveButton);
                        buttons.Add(scoutButton);
                        buttons.Add(negativeButton);
                        // The message states that the lineup has already been updated. The lineup
                        // is rebuilt here only by the Best Lines handler, or by the path where
                        // injury dialogs are disabled.
                        alert1 = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, "Injury Report", name + " " + injury.Description + " and is expected to miss " + injury.Recovery + " days. He has been placed on injury reserve and your lineup has been updated. What would you like to do?");
                        hasDialog = true;
                        alert1.Show();
                        NotificationStack.Push(alert1);

                        // Continue pops the stack, pauses or resumes by the remaining depth,
                        // removes the first matching alert, and then dismisses the dialog.
                        negativeButton.Click += (sender, e) =>
                        {
                            NotificationStack.Pop();
                            if (NotificationStack.Count > 0)
                            {
                                PauseSim = true;
                            }
                            else
                            {
                                PauseSim = false;
                                ForceSimText = true;
                                MainActivity.ShowBottomSheet();
                            }
                            if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false) > 0)
                            {
                                // Remove(First(...)) deletes the same alert that was shown, as
                                // long as the list order has not changed since the dialog opened.
                                Link.Notifications.Remove(Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false));
                            }
                            alert1.Dismiss();
                        };

                        // Best Lines dismisses the dialog before rebuilding the lineup, removes
                        // the alert, and only then decides whether to resume.
                        positiveButton.Click += (sender, e) =>
                        {
                            NotificationStack.Pop();
                            alert1.Dismiss();
                            Link.UserTeam.LineUp.SetLineUp(true);
                            if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false) > 0)
                            {
                                Link.Notifications.Remove(Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false));
                            }
                            if (NotificationStack.Count > 0)
                            {
                                PauseSim = true;
                            }
                            else
                            {
                                PauseSim = false;
                                ForceSimText = true;
                                MainActivity.ShowBottomSheet();
                            }
                        };
                        // Edit Lines removes the alert and opens the lineup page, leaving PauseSim
                        // as it was.
                        scoutButton.Click += (sender, e) =>
                        {
                            NotificationStack.Pop();
                            alert1.Dismiss();
                            if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false) > 0)
                            {
                                Link.Notifications.Remove(Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false));
                            }
                            MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone, false);
                        };
                    }
                    else
                    {
                        // An injury alert whose player has no injury record is discarded without a
                        // dialog, so it cannot block later alerts for today.
                        if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false) > 0)
                        {
                            Link.Notifications.Remove(Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsInjury && x.IsInjuryHealty == false));
                        }
                    }
                }
                else
                {
                    // With injury dialogs disabled, only the lineup rebuild happens. The alert
                    // stays in Link.Notifications.
                    Link.UserTeam.LineUp.SetLineUp(true);
                }
            }

            return hasDialog;
        }

        /// <summary>
        /// Restores the calendar after a simulation run. It re-enables the grid, refreshes the user
        /// team's stats text, and closes the bottom sheet only when its fragment is resumed.
        /// </summary>
        static void CalendarSimEnd()
        {
            CalendarGrid.Enabled = true;
            CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
            if (MainActivity.BottomSheetFragment.IsResumed)
            {
                MainActivity.DismissBottomSheet();
            }
            // Reaching the last entry of Link.DayList starts the new-year routine. Last() throws
            // if DayList is empty, so the list must hold at least one day.
            if (League.Today.ID == Link.DayList.Last().ID)
            {
                CalendarNewYear();
            }
        }
    }
}
