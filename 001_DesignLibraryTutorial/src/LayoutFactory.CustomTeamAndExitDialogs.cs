/*
 * Builds the custom-team editing screen and several modal dialogs for the league screens.
 * GetCustomTeam fills the columnTeams container with one block per team, sorted by city. Each
 * block has a coloured name bar, the original logo, and either the custom logo or a "+"
 * placeholder; clicks on these are handled by a per-row scope object. The exit dialogs wrap button
 * lists in FlatDialog and route clicks to static helpers that simulate the lottery or game, switch
 * pages, or save and reload the league. RFAAlert turns an offer-sheet notification into a
 * non-cancelable dialog pushed onto NotificationStack, and each of its buttons pops and dismisses
 * the top dialog.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using Android.Views;
using DesignLibrary_Tutorial.Material;
using System.Collections.Generic;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using DesignLibrary_Tutorial.ListViews;
using System.Linq;
using Android.Net;
using DesignLibrary_Tutorial.Views;
using Android.Util;
using System.Threading.Tasks;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        public static void GetCustomTeam(View view)
        {
            // When League.TeamList is null, the condition is logged and Link.EmergencyLoad is
            // called before any row is built.
            if (League.TeamList == null)
            {
                Link.FirebaseHelper.LogException("GetTeamSelection TeamList is null");
                Link.EmergencyLoad();
            }
            // Called first here, and again by the reset handler before that handler rebuilds the
            // screen by calling this method.
            ClearFragment1(view);

            LinearLayout columnTeams = view.FindViewById<LinearLayout>(Resource.Id.columnTeams);
            // OrderBy is a stable sort, so teams that share a city keep their relative order from
            // Link.TeamList.
            foreach (Team teams in Link.TeamList.OrderBy(x => x.City))
            {
                var team = teams;
                var holderView = new LinearLayout(view.Context);
                holderView.Orientation = Orientation.Vertical;
                holderView.SetPadding(0, 0, 0, 20);

                var namecontainer = new LinearLayout(view.Context);
                namecontainer.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                namecontainer.SetPadding(5, 5, 5, 5);
                namecontainer.Orientation = Orientation.Horizontal;
                // The bar is coloured with the element at index 1 of the array that
                // Link.GetTeamColor returns for this team.
                namecontainer.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);

                var name = new TextView(view.Context);
                name.Text = team.City + " " + team.Name;
                name.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
                name.SetTextColor(Color.White);
                name.SetTextSize(ComplexUnitType.Sp, 25);
                name.SetPadding(0, 0, 15, 0);

                TextView edit = new TextView(view.Context);
                edit.Text = "EDIT";
                // The EDIT label takes the rest of the bar's width with end alignment, so it sits
                // at the right edge after the team name.
                edit.LayoutParameters = new LinearLayout.LayoutParams(
                    LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                edit.SetTextColor(Color.White);
                edit.SetTextSize(ComplexUnitType.Sp, 20);
                edit.SetPadding(0, 0, 15, 0);
                edit.Gravity = GravityFlags.Right;
                edit.TextAlignment = TextAlignment.TextEnd;

                // A fresh scope chain is built on every iteration, so each row's handlers act on
                // their own team and views while still reaching the screen's root view through
                // parent. The logo views are added to it further down, before their click handlers
                // are attached.
                var rowScope = new CustomTeamRowScope { name = name, namecontainer = namecontainer, teamScope = new CustomTeamScope { team = team, parent = new CustomTeamsScope { view = view } } };
                // The handler is on the whole bar rather than the EDIT label, so a tap anywhere on
                // the team name opens editing.
                namecontainer.Click += (sender, e) =>
                {
                    rowScope.OnEditTeamClick(sender, e);
                };

                namecontainer.AddView(name);
                namecontainer.AddView(edit);

                holderView.AddView(namecontainer);

                // imageUri comes from the team's original short city and newLogoUri from its ID.
                // The two are compared as strings below to decide which logo slot to show.
                var imageUri = Link.GetUriFromShortCityForce(team.OriginalShortCity);
                var newLogoUri = Link.GetUriFromShortCity(team.ID);

                var parentLogo = new LinearLayout(view.Context);
                parentLogo.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                parentLogo.SetPadding(5, 5, 5, 5);
                // With WeightSum 1 and two children of width 0 and weight 0.5, the original and
                // custom columns each take half of the row.
                parentLogo.WeightSum = 1;

                LinearLayout originalLogoParent = new LinearLayout(view.Context);
                originalLogoParent.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
                originalLogoParent.SetPadding(5, 5, 5, 5);
                originalLogoParent.Orientation = Orientation.Vertical;
                originalLogoParent.SetGravity(GravityFlags.Center);

                ImageView originalLogo = new ImageView(view.Context);
                originalLogo.SetImageURI(imageUri);
                // LinearLayout.LayoutParams sizes are in pixels, so every logo box here is 100x100
                // px regardless of screen density.
                originalLogo.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
                originalLogoParent.AddView(originalLogo);

                TextView originaltext = new TextView(view.Context);
                originaltext.Text = "Original";
                originaltext.Gravity = GravityFlags.Center;
                originalLogoParent.AddView(originaltext);

                parentLogo.AddView(originalLogoParent);

                LinearLayout newLogoParent = new LinearLayout(view.Context);
                newLogoParent.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
                newLogoParent.SetPadding(5, 5, 5, 5);
                newLogoParent.SetGravity(GravityFlags.Center);
                newLogoParent.Orientation = Orientation.Vertical;

                var newLogo = new ImageView(view.Context);
                newLogo.SetImageURI(Link.GetUriFromShortCity(team.ID));
                newLogo.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
                newLogoParent.AddView(newLogo);

                LinearLayout addLogo = new LinearLayout(view.Context);
                addLogo.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
                addLogo.Orientation = Orientation.Vertical;
                addLogo.SetBackgroundColor(Color.ParseColor("#BDBDBD"));
                addLogo.SetGravity(GravityFlags.Center);

                TextView plus = new TextView(view.Context);
                plus.Text = "+";
                plus.SetTextSize(ComplexUnitType.Sp, 30);
                plus.SetTextColor(Color.ParseColor("#757575"));
                plus.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                plus.Gravity = GravityFlags.Center;
                plus.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                addLogo.AddView(plus);

                // Both alternatives for the custom slot are stored on the row scope so its click
                // handlers can work with them.
                rowScope.addLogo = addLogo;
                rowScope.newLogo = newLogo;
                addLogo.Click += rowScope.OnAddLogoClick;
                newLogoParent.AddView(addLogo);

                newLogo.Click += rowScope.OnLogoClick;

                // Differing URI strings mean the team has its own logo, so that image is shown and
                // the "+" box is hidden. Equal strings, for example when both resolve to the same
                // original file, show only the "+" box.
                if (imageUri.ToString() != newLogoUri.ToString())
                {
                    newLogo.Visibility = ViewStates.Visible;
                    addLogo.Visibility = ViewStates.Gone;
                }
                else
                {
                    newLogo.Visibility = ViewStates.Gone;
                    addLogo.Visibility = ViewStates.Visible;
                }

                TextView newtext = new TextView(view.Context);
                newtext.Text = "Custom";
                newtext.Gravity = GravityFlags.Center;
                newLogoParent.AddView(newtext);

                parentLogo.AddView(newLogoParent);
                holderView.AddView(parentLogo);

                TextView warning = new TextView(view.Context);
                warning.Text = "Recommended size 150x150 (px)";
                warning.SetTypeface(Typeface.Default, TypefaceStyle.Italic);
                warning.Gravity = GravityFlags.Center;
                warning.SetPadding(5, 10, 0, 10);
                holderView.AddView(warning);

                columnTeams.AddView(holderView);
            }

            // The reset link is added once, after every team block, and is visible only when
            // MainActivity.Pro is true.
            TextView reset = new TextView(view.Context);
            reset.Text = "RESET TEAMS";
            reset.SetTextColor(Link.PrimaryColor);
            reset.SetTypeface(reset.Typeface, TypefaceStyle.Bold);
            reset.Gravity = GravityFlags.Right;
            reset.SetPadding(0, 30, 15, 30);
            reset.Visibility = MainActivity.Pro ? ViewStates.Visible : ViewStates.Gone;

            reset.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // Resetting restores the team list, clears the fragment and calls GetCustomTeam again
            // on the same view, so the whole list, including a new reset link, is rebuilt.
            reset.Click += (sender, e) =>
            {
                Link.ResetTeamList();
                ClearFragment1(view);
                GetCustomTeam(view);
            };
            columnTeams.AddView(reset);
        }

        /// <summary>
        /// Builds a two-button exit dialog for the lottery screen. The buttons go into the list
        /// positive first, and that order is passed to FlatDialog.
        /// </summary>
        public static FlatDialog GetExitLotteryDialog(Activity a, View v)
        {
            var l = new List<Button>();

            Button negativeButton = new Button(v.Context);
            negativeButton.Text = "CANCEL";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            // A rectangle with 45 px corners filled with the primary colour serves as the filled
            // style for the main action button.
            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45f);

            Button positiveButton = new Button(v.Context);
            positiveButton.Text = "QUIT";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = shape;

            l.Add(positiveButton);
            l.Add(negativeButton);

            // The dialog is created before the click handlers are attached because both handlers
            // capture alert in order to dismiss it.
            var alert = new FlatDialog(a, v, l, "Exit", "If you exit, the lottery will be simulated");

            negativeButton.Click += delegate (object sender, EventArgs e) { LotteryCancel_Click(sender, e, alert); };

            positiveButton.Click += delegate (object sender, EventArgs e) { LotteryQuit_Click(sender, e, alert); };

            return alert;
        }

        /// <summary>
        /// Same layout as the lottery exit dialog, but QUIT goes to PlayByPlayQuit_Click; CANCEL
        /// reuses LotteryCancel_Click, which only dismisses.
        /// </summary>
        public static FlatDialog GetPlayByPlayExitDialog(Activity a, View v)
        {
            var l = new List<Button>();

            Button negativeButton = new Button(v.Context);
            negativeButton.Text = "CANCEL";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45f);

            Button positiveButton = new Button(v.Context);
            positiveButton.Text = "QUIT";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = shape;

            l.Add(positiveButton);
            l.Add(negativeButton);

            var alert = new FlatDialog(a, v, l, "Exit", "If you exit, the game will be simulated");

            negativeButton.Click += delegate (object sender, EventArgs e) { LotteryCancel_Click(sender, e, alert); };

            positiveButton.Click += delegate (object sender, EventArgs e) { PlayByPlayQuit_Click(sender, e, alert); };

            return alert;
        }

        /// <summary>
        /// The lottery runs only while the reveal button is hidden and League.LotteryDone is false,
        /// so quitting never simulates an already finished lottery. The user is then sent to the
        /// Office page.
        /// </summary>
        static void LotteryQuit_Click(object sender, EventArgs e, FlatDialog alert)
        {
            if (RevealPick.Button.Visibility == ViewStates.Gone && !League.LotteryDone)
            {
                League.Lottery();
            }
            MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
            MainActivity.ResetNavVisibility();
            alert.Dismiss();
        }

        /// <summary>
        /// LastGameView.Quit is called before the reference is set to null, because the static
        /// field is the only path to the running game view.
        /// </summary>
        static void PlayByPlayQuit_Click(object sender, EventArgs e, FlatDialog alert)
        {
            LastGameView.Quit();

            MainActivity.ResetNavVisibility();
            LastGameView = null;
            alert.Dismiss();
        }

        static void LotteryCancel_Click(object sender, EventArgs e, FlatDialog alert)
        {
            alert.Dismiss();
        }

        /// <summary>
        /// Offers three choices, added in the order save-and-quit, quit-without-saving, then
        /// cancel.
        /// </summary>
        public static FlatDialog GetExitDialog(Activity a, View v)
        {
            var l = new List<Button>();

            Button negativeButton = new Button(v.Context);
            negativeButton.Text = "CANCEL";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45f);

            Button middleButton = new Button(v.Context);
            middleButton.Text = "SAVE AND QUIT";
            middleButton.SetTextColor(Color.White);
            middleButton.Background = shape;

            // The second filled button gets its own drawable instance instead of sharing the first
            // one.
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45f);
            Button positiveButton = new Button(v.Context);
            positiveButton.Text = "QUIT WITHOUT SAVING";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = shape;

            l.Add(middleButton);
            l.Add(positiveButton);
            l.Add(negativeButton);

            var alert = new FlatDialog(a, v, l, "Exit");

            negativeButton.Click += delegate
            {
                alert.Dismiss();
            };

            // The handler is async so that awaiting Task.Delay(100) returns control to the UI
            // thread, letting the progress dialog draw before the save runs. After saving it
            // switches to the menu, unloads and reloads the league, and reloads the name pack
            // before hiding the progress dialog.
            middleButton.Click += async delegate
            {
                ProgressDialogShow("Saving in progress... Don't close the app");
                await Task.Delay(100);
                League.Save(League.SAVE_NAME);
                MainActivity.PageSwitch(Enum.Page.Menu, "HLM 20", ViewStates.Gone, null, ViewStates.Gone, false);
                League.UnLoad();
                League.Load();
                MainActivity.LoadNamePack();
                ProgressDialogHide();
                alert.Dismiss();
            };

            // Discards in-memory changes by unloading and reloading the league without calling
            // Save. Here the page switch happens after the reload rather than before it.
            positiveButton.Click += delegate
            {
                League.UnLoad();
                League.Load();
                MainActivity.LoadNamePack();
                MainActivity.PageSwitch(Enum.Page.Menu, "HLM 20", ViewStates.Gone, null, ViewStates.Gone, false);
                alert.Dismiss();
            };

            return alert;
        }

        /// <summary>
        /// The calendar is rebound with DateData cleared only when an adapter with items already
        /// exists. DraftView.Reset runs in every case.
        /// </summary>
        public static void Clear()
        {
            if (AdapterCalendar != null && AdapterCalendar.mItems != null)
            {
                DateData = null;
                SetAdapterCalendar(Fragment1.LaView);
            }
            DraftView.Reset();
        }

        /// <summary>
        /// Shows the user's decision dialog for a restricted free agent offer sheet. A null
        /// compensation result skips the dialog and silently drops the notification and the offer
        /// sheet. Every dialog shown is pushed onto NotificationStack, and its buttons pop from
        /// there.
        /// </summary>
        public static void RFAAlert(Alert alertReceived)
        {
            // The placeholder titles and "Positive"/"Negative" labels are replaced in every branch
            // that reaches the dialog, and the button handlers read those replaced labels.
            var title = "";
            string message = "";
            var l = new List<Button>();
            FlatDialog alert = null;

            Button negativeButton = new Button(Fragment1.LaView.Context);
            negativeButton.Text = "Negative";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45f);

            Button positiveButton = new Button(Fragment1.LaView.Context);
            positiveButton.Text = "Positive";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = shape;

            Button middleButton = null;

            // haveCapSpace allows equality: with cap space 5,000,000 and salary 5,000,000 it is
            // true. The recall branch below uses a strict greater-than, so that same case counts
            // there as no cap space.
            var haveCapSpace = Link.UserTeam.CapSpace - alertReceived.Contract.Salary >= 0;

            // Compensation is computed from salary, length and the offering team. First throws if
            // no team has the contract's TeamID.
            var rfaCompensation = League.RFACompensation(alertReceived.Contract.Salary, alertReceived.Contract.Lenght, Link.TeamList.First(x => x.ID == alertReceived.Contract.TeamID));

            if (rfaCompensation != null)
            {
                // Only contract alerts produce a dialog here; a non-contract alert with
                // compensation does nothing.
                if (alertReceived.IsContract)
                {
                    // A first-time offer gets three buttons: Match, Give, and a one-week deferral.
                    // The middle button reuses the same filled drawable as the positive button.
                    if (!alertReceived.Recall)
                    {
                        middleButton = new Button(Fragment1.LaView.Context);
                        middleButton.Text = "Positive";
                        middleButton.SetTextColor(Color.White);
                        middleButton.Background = shape;

                        title = "OFFER SHEET";

                        if (haveCapSpace)
                        {
                            message = alertReceived.Player.FirstName + " " + alertReceived.Player.LastName + " has received an offer sheet from " + Link.TeamList.First(x => x.ID == alertReceived.Contract.TeamID).City + " worth " + alertReceived.Contract.Lenght + "x" + Conv.ToString(alertReceived.Contract.Salary) + ". You can either match the offer and keep the player or give the player and receive these draft picks. You have a week to make your decision." + Environment.NewLine + Environment.NewLine;
                        }
                        else
                        {
                            message = alertReceived.Player.FirstName + " " + alertReceived.Player.LastName + " has received an offer sheet from " + Link.TeamList.First(x => x.ID == alertReceived.Contract.TeamID).City + " worth " + alertReceived.Contract.Lenght + "x" + Conv.ToString(alertReceived.Contract.Salary) + ". You can either match the offer and keep the player or give the player and receive these draft picks.  However, you don't have the cap space to match the offer." + Environment.NewLine + Environment.NewLine;
                        }

                        // An empty compensation list appends "no draft pick."; otherwise each
                        // pick's string form is appended on its own line.
                        if (rfaCompensation.Count == 0)
                        {
                            message += "no draft pick.";
                        }
                        else
                        {
                            foreach (var pick in rfaCompensation)
                            {
                                message += pick + Environment.NewLine;
                            }
                        }

                        // Without cap space, Match stays in the dialog but is disabled and greyed
                        // with a new drawable, leaving only Give or the deferral.
                        if (!haveCapSpace)
                        {
                            positiveButton.Enabled = false;
                            positiveButton.Text = "Match";
                            shape = new GradientDrawable();
                            shape.SetShape(ShapeType.Rectangle);
                            shape.SetColor(Color.Gray);
                            shape.SetCornerRadius(45f);

                            positiveButton.Background = shape;

                            middleButton.Text = "Give";
                            negativeButton.Text = "Remind me in a week";
                        }
                        else
                        {
                            positiveButton.Text = "Match";
                            middleButton.Text = "Give";
                            negativeButton.Text = "Remind me in a week";
                        }
                    }
                    else
                    {
                        // A recalled offer allows no deferral. With enough cap space the choice is
                        // Match or Give; otherwise Give is the only option.
                        title = "OFFER SHEET";
                        if (Link.UserTeam.CapSpace > alertReceived.Contract.Salary)
                        {
                            message = alertReceived.Player.FirstName + " " + alertReceived.Player.LastName + " has received an offer sheet from " + Link.TeamList.First(x => x.ID == alertReceived.Contract.TeamID).City + " worth " + alertReceived.Contract.Lenght + "x" + Conv.ToString(alertReceived.Contract.Salary) + ". You can either match the offer and keep the player or give the player and receive these draft picks. You need to decide now." + Environment.NewLine + Environment.NewLine;

                            if (rfaCompensation.Count == 0)
                            {
                                message += "no draft pick.";
                            }
                            else
                            {
                                foreach (var pick in rfaCompensation)
                                {
                                    message += pick + Environment.NewLine;
                                }
                            }

                            positiveButton.Text = "Match";
                            negativeButton.Text = "Give";
                        }
                        else
                        {
                            message = alertReceived.Player.FirstName + " " + alertReceived.Player.LastName + " has received an offer sheet from " + Link.TeamList.First(x => x.ID == alertReceived.Contract.TeamID).City + " worth " + alertReceived.Contract.Lenght + "x" + Conv.ToString(alertReceived.Contract.Salary) + ". However you don't have the cap space to match the offer. You will receive these draft pick in compensation." + Environment.NewLine + Environment.NewLine;

                            if (rfaCompensation.Count == 0)
                            {
                                message += "no draft pick.";
                            }
                            else
                            {
                                foreach (var pick in rfaCompensation)
                                {
                                    message += pick + Environment.NewLine;
                                }
                            }
                            positiveButton.Text = "Give";

                            // Setting negativeButton to null keeps it out of the list and skips
                            // its handler, so this dialog shows only the Give button.
                            negativeButton = null;
                        }
                    }

                    // The buttons are added in the order positive, middle, negative; any null
                    // button is left out.
                    l.Add(positiveButton);

                    if (middleButton != null)
                    {
                        l.Add(middleButton);
                    }

                    if (negativeButton != null)
                    {
                        l.Add(negativeButton);
                    }

                    // Each handler decides its action from the button's final label rather than
                    // from the branch that built it: Match calls MatchOfferSheet(true), and Give
                    // calls MatchOfferSheet(false). It then pops whichever dialog is on top of
                    // NotificationStack and dismisses it, overwriting the captured alert variable.
                    positiveButton.Click += delegate (object sender, EventArgs e)
                    {
                        if (positiveButton.Text == "Match")
                        {
                            Link.UserTeam.MatchOfferSheet(true, alertReceived.Player);
                        }
                        else if(positiveButton.Text == "Give")
                        {
                            Link.UserTeam.MatchOfferSheet(false, alertReceived.Player);
                        }
                        alert = NotificationStack.Pop();
                        alert.Dismiss();
                    };

                    if (middleButton != null)
                    {
                        middleButton.Click += delegate (object sender, EventArgs e)
                        {
                            if (middleButton.Text == "Give")
                            {
                                Link.UserTeam.MatchOfferSheet(false, alertReceived.Player);
                            }
                            alert = NotificationStack.Pop();
                            alert.Dismiss();
                        };
                    }

                    if (negativeButton != null)
                    {
                        negativeButton.Click += delegate (object sender, EventArgs e)
                        {
                            // The deferral only removes the alert from League.Notifications;
                            // MatchOfferSheet is not called.
                            if (negativeButton.Text == "Remind me in a week")
                            {
                                League.Notifications.Remove(alertReceived);
                            }
                            else if(negativeButton.Text == "Give")
                            {
                                Link.UserTeam.MatchOfferSheet(false, alertReceived.Player);
                            }
                            alert = NotificationStack.Pop();
                            alert.Dismiss();
                        };
                    }

                    // The dialog is attached to the current activity from the CurrentActivity
                    // plugin. Because back and outside touches are disabled, one of the buttons is
                    // the only way to close it. It is pushed after Show, so a handler's Pop
                    // reaches it while no newer dialog sits above it.
                    alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, l, title, message);
                    alert.SetCancelable(false);
                    alert.SetCanceledOnTouchOutside(false);
                    alert.Show();
                    NotificationStack.Push(alert);
                }
            }
            else
            {
                // With no compensation, both the notification and the player's offer sheet are
                // removed without asking the user.
                League.Notifications.Remove(alertReceived);
                Link.UserTeam.RemoveOfferSheet(alertReceived.Player);
            }
        }
    }
}
