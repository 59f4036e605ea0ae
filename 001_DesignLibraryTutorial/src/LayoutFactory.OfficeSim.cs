/*
 * Drives the office screen's day-by-day simulation loop and the dialogs that interrupt it.
 * OfficeSimStart trims old status rows, advances the league one day and calls OfficeSim. OfficeSim
 * first checks the blocking cases (game over without Pro, over the cap, invalid lineup), then
 * handles playoff, ad, contract, trade and general notifications, and finally either calls
 * OfficeSimStart again or ends the loop through OfficeSimStop. The shared PauseSim flag is the
 * brake: most notification paths set it before opening a dialog, and some dialog buttons clear it.
 * Open dialogs are tracked on NotificationStack. The remaining methods build the trial-ended and
 * over-cap dialogs and write the user's playoff games into the calendar adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Android.Support.V7.App;
using System.Net.NetworkInformation;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.ListViews;
using Plugin.InAppBilling;
using Net.ArcanaStudio.ColorPicker;
using Firebase.Storage;
using Plugin.LatestVersion;
using Android.Graphics.Drawables;
using Android.Gms.Ads;
using Xamarin.Essentials;
using static Android.Widget.TextView;
using static DesignLibrary_Tutorial.Views.MyScout;
using DesignLibrary_Tutorial.Views;
using Hockey_Legacy_2;
using static HLMCore.Link;
using static Hockey_Legacy_2.Model.League;
using Firebase.Analytics;
using Android.Support.V4.App;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Set by the progression summary check and cleared by the next call of
        /// OfficeSimNotification, so only the call right after a summary skips the summary check.
        /// </summary>
        private static bool ProgresShow { get; set; }

        /// <summary>
        /// Shows at most one queued notification per call, taken from the head of
        /// Link.Today.Notifications, and on day 2 of month 9 a summary of the user's players whose
        /// overall changed. A regular notification is removed from the list only by one of its
        /// dialog buttons, not when it is shown.
        /// </summary>
        private static void OfficeSimNotification()
        {
            if (League.GameConfig.Notification || League.GameConfig.ChampionNotification)
            {
                if (Link.Today.Notifications.Count > 0)
                {
                    Hockey_Legacy_2.Model.Notification n = Link.Today.Notifications.First();
                    // A null head or ID 0 skips this branch; ID 0 is handled by the champion
                    // branch below. ButtonMessage must hold at least two entries, since index 1 is
                    // read later.
                    if (League.GameConfig.Notification && n != null && n.ID != 0)
                    {
                        // Skips ID 2 once League.LotteryDone is true and ID 5 once
                        // League.DraftDone is true. Every other ID passes. A skipped notification
                        // is not removed here.
                        if (((n.ID != 2 || !League.LotteryDone)) && ((n.ID != 5 || !League.DraftDone)))
                        {
                            List<Button> buttonList = new List<Button>();

                            // With PauseSim set, OfficeSim calls OfficeSimStop instead of
                            // OfficeSimStart after this day.
                            PauseSim = true;
                            FlatDialog alert = null;

                            // Buttons use the second entry of the notification team's colors, or
                            // Link.PrimaryColor when no team is attached.
                            Color c = (n.Team == null) ? Link.PrimaryColor : Link.GetTeamColor(n.Team.ID)[1];

                            // The captions set on the negative and positive buttons are
                            // placeholders. Both are overwritten below with the ButtonMessage
                            // entries.
                            Button negativeButton = new Button(Fragment1.LaView.Context);
                            negativeButton.Text = "Negative";
                            negativeButton.SetTextColor(c);
                            negativeButton.SetBackgroundColor(Color.White);

                            GradientDrawable d1 = new GradientDrawable();
                            d1.SetShape(ShapeType.Rectangle);
                            d1.SetColor(c);
                            d1.SetCornerRadius(45);

                            Button positiveButton = new Button(Fragment1.LaView.Context);
                            positiveButton.Text = "Positive";
                            positiveButton.SetTextColor(Color.White);
                            positiveButton.Background = d1;


                            // IDs 9, 10 and 11 get a fixed title. ID 3 has its {CAP_INCREASE}
                            // token replaced with this year's cap minus last year's: a cap of 80
                            // after 78 inserts 2, formatted by Conv.ToString. Every other ID
                            // passes its message unchanged.
                            if (n.ID == 9 || n.ID == 11 || n.ID == 10)
                                alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, "Scouting Staff", n.Message);
                            else if (n.ID == 3)
                            {
                                alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, n.Message.Replace("{CAP_INCREASE}", Conv.ToString(League.SalaryCap - League.LastYearSalaryCap)));
                            }
                            else
                                alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, n.Message);


                            if (n.Team != null)
                            {
                                alert.Team = n.Team;
                            }

                            positiveButton.Text = n.ButtonMessage[0];
                            // A fresh drawable is built so the auto button doesn't share the
                            // positive button's background instance.
                            d1 = new GradientDrawable();
                            d1.SetShape(ShapeType.Rectangle);
                            d1.SetColor(c);
                            d1.SetCornerRadius(45);

                            Button autoButton = new Button(Fragment1.LaView.Context);
                            autoButton.SetTextColor(Color.White);
                            autoButton.Background = d1;
                            // buttonList is filled after the dialog is built but before Show. The
                            // order is positive, then AUTO ASSIGN for ID 9 only, then negative. An
                            // empty ButtonMessage entry leaves that button out.
                            if (n.ButtonMessage[0] != "")
                                buttonList.Add(positiveButton);

                            if (n.ID == 9)
                            {
                                autoButton.Text = "AUTO ASSIGN";
                                buttonList.Add(autoButton);
                            }

                            if (n.ButtonMessage[1] != "")
                                buttonList.Add(negativeButton);

                            negativeButton.Text = n.ButtonMessage[1];

                            // Shown first and then pushed; each button handler pops it again.
                            alert.Show();

                            NotificationStack.Push(alert);
                            // Negative pops the stack, clears PauseSim, consumes the head
                            // notification, sets ForceSimText and closes the dialog. The bottom
                            // sheet is shown again while Today.ID is still below CalendarClickId,
                            // the day the loop runs up to, and dismissed otherwise.
                            negativeButton.Click += (object sender, EventArgs e) =>
                            {
                                NotificationStack.Pop();
                                PauseSim = false;

                                // The count check keeps RemoveAt(0) from throwing if the list was
                                // emptied while the dialog was open.
                                if (Link.Today.Notifications.Count > 0)
                                {
                                    Link.Today.Notifications.RemoveAt(0);
                                }

                                ForceSimText = true;

                                alert.Dismiss();

                                if (Link.Today.ID < CalendarClickId)
                                {
                                    MainActivity.ShowBottomSheet();
                                }
                                else
                                {
                                    MainActivity.DismissBottomSheet();
                                }

                            };
                            // Positive consumes the notification and switches to the page matching
                            // its ID. It leaves PauseSim set, so the loop stays stopped. IDs with
                            // no branch here, such as 10, only close the dialog.
                            positiveButton.Click += (object sender, EventArgs e) =>
                            {
                                NotificationStack.Pop();
                                alert.Dismiss();

                                if (Link.Today.Notifications.Count > 0)
                                {
                                    Link.Today.Notifications.RemoveAt(0);
                                }

                                if (n.ID == 1)
                                {
                                    alert.Dismiss();
                                    MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, false);
                                }
                                else if (n.ID == 2)
                                {
                                    MainActivity.PageSwitch(Enum.Page.Lottery, "Lottery", ViewStates.Gone, null, ViewStates.Gone);
                                    MainActivity.SetNavVisibility();
                                }
                                else if (n.ID == 3)
                                {
                                    MainActivity.PageSwitch(Enum.Page.Contract, "Contract", ViewStates.Gone, null, ViewStates.Visible, true);
                                }
                                else if (n.ID == 5)
                                {
                                    MainActivity.SetDrawerState(false);
                                    // The draft page title uses the next year; a League.Year of 10
                                    // gives "11 Draft".
                                    MainActivity.PageSwitch(Enum.Page.Draft, (League.Year + 1).ToString() + " Draft", ViewStates.Visible, new string[] { "SELECTION", "DRAFT BOARD", "TRADE" }, ViewStates.Gone);
                                }
                                else if (n.ID == 6)
                                {
                                    MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone);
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
                            // For ID 9, AUTO ASSIGN runs League.ScoutAutoAssign. It then fires the
                            // negative handler through CallOnClick, so the dialog is popped,
                            // unpaused and consumed exactly as with the negative button.
                            autoButton.Click += (object sender, EventArgs e) =>
                            {
                                if (n.ID == 9)
                                {
                                    League.ScoutAutoAssign();
                                }
                                negativeButton.CallOnClick();
                            };
                        }
                    }
                    else if (League.GameConfig.ChampionNotification && n != null && n.ID == 0)
                    {
                        PauseSim = true;
                        LinearLayout ly = new LinearLayout(Fragment1.LaView.Context);

                        FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, ly);
                        GetChampion(ly, Fragment1.LaView.Context, n.Message, alert);
                        alert.SetBody(ly);
                        NotificationStack.Push(alert);
                        alert.Show();
                    }
                }
            }

            // The progression summary is checked apart from the notification above, so both can
            // open on the same call.
            if (League.GameConfig.Notification)
            {
                if (!ProgresShow)
                {
                    if (Link.Today.Date.Day == 2 && Link.Today.Date.Month == 9)
                    {
                        List<string[]> PlayerProgedList = new List<string[]>();
                        // Skaters come first, then goalies, each group sorted by rating change,
                        // largest first; unchanged players are left out. Delta 3 at overall 72
                        // yields "+3(72)", delta -2 at overall 70 yields "-2(70)". The name is
                        // ShortFirstName and LastName joined with no separator, and the player ID
                        // is the third field.
                        foreach (Skater skater in from x in League.SkaterList where x.TeamID == Link.UserTeamID && x.GetDeltaOverall() != 0 orderby x.GetDeltaOverall() descending select x)
                        {
                            int delta = skater.GetDeltaOverall();
                            string str = delta.ToString();
                            if (delta > 0)
                                str = "+" + delta;
                            PlayerProgedList.Add(new string[] { skater.ShortFirstName + skater.LastName, str + "(" + skater.Overall + ")", skater.ID.ToString() });
                        }
                        foreach (Goalie goalie in from x in League.GoalieList where x.TeamID == Link.UserTeamID && x.GetDeltaOverall() != 0 orderby x.GetDeltaOverall() descending select x)
                        {
                            int delta = goalie.GetDeltaOverall();
                            string str = delta.ToString();
                            if (delta > 0)
                                str = "+" + delta;
                            PlayerProgedList.Add(new string[] { goalie.ShortFirstName + goalie.LastName, str + "(" + goalie.Overall + ")", goalie.ID.ToString() });
                        }

                        GradientDrawable d1 = new GradientDrawable();
                        d1.SetShape(ShapeType.Rectangle);
                        d1.SetColor(Link.GetTeamColor(Link.UserTeam.ID)[1]);
                        d1.SetCornerRadius(45);

                        Button positiveButton = new Button(Fragment1.LaView.Context);
                        positiveButton.Text = "DISMISS";
                        positiveButton.SetTextColor(Color.White);
                        positiveButton.Background = d1;

                        // The dialog opens only if at least one player changed. ProgresShow is set
                        // and the method returns either way, so the next call skips the summary
                        // and resets the flag.
                        if (PlayerProgedList.Count > 0)
                        {
                            PauseSim = true;
                            var fd = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, new List<Button> { positiveButton }, PlayerProgedList, LayoutType.Progression);

                            // DISMISS clears PauseSim, sets ForceSimText and always shows the
                            // bottom sheet again. This dialog is never pushed on
                            // NotificationStack, so nothing is popped.
                            positiveButton.Click += (object sender, EventArgs e) =>
                            {
                                PauseSim = false;
                                ForceSimText = true;

                                fd.Dismiss();

                                MainActivity.ShowBottomSheet();
                            };

                            fd.Show();
                        }
                        ProgresShow = true;
                        return;
                    }
                }

                if (ProgresShow)
                {
                    ProgresShow = false;
                }
            }
        }

        /// <summary>
        /// One loop step: drops PreviousStatusInfo rows whose second field, read as an int, is
        /// below today's ID. It then passes the next day's ID to League.Sim and evaluates the
        /// result in OfficeSim.
        /// </summary>
        private static void OfficeSimStart()
        {
            try
            {
                // A non-numeric second field makes Convert.ToInt32 throw. The exception is caught
                // and logged, so the day is still simmed.
                League.PreviousStatusInfo.RemoveAll(x => Convert.ToInt32(x[1]) < Link.Today.ID);
            }
            catch (Exception)
            {
                Link.FirebaseHelper.Log("PreViousStatusInfo9875");
            }

            League.Sim(Link.Today.ID + 1);

            OfficeSim();
        }

        /// <summary>
        /// Dismisses the bottom sheet only when its fragment is resumed. It calls CalendarNewYear
        /// when League.Today is the last entry of Link.DayList, then switches to the Office page.
        /// </summary>
        private static void OfficeSimStop()
        {
            if (MainActivity.BottomSheetFragment.IsResumed)
            {
                MainActivity.DismissBottomSheet();
            }

            if (League.Today.ID == Link.DayList.Last().ID)
            {
                CalendarNewYear();
            }

            MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone);
        }

        /// <summary>
        /// Runs after each simmed day. The first three branches are exclusive stops: each calls its
        /// handler and returns without calling OfficeSimStart or OfficeSimStop. Only the final
        /// branch processes the day's events and decides whether to continue.
        /// </summary>
        private static void OfficeSim()
        {
            MainActivity.SetNavVisibility();
            Link.FirebaseHelper.SetDay(Link.Today.Date);

            if (League.GameOver && !MainActivity.Pro)
            {
                OfficeSimProCheck();
            }
            else if (Link.UserTeam.LastCapSpend > Link.SalaryCap && !Link.Today.Offseason)
            {
                OfficeSimNoCap();
            }
            else if (!CalendarSimInjury() && Link.IsGame(Link.UserTeamID, Link.Today.ID) != null && !Link.IsGame(Link.UserTeamID, Link.Today.ID).Simmed && !Link.UserTeam.LineUp.IsValid())
            {
                OfficeSimNoLineup();
            }
            else
            {
                // Null when DayList has no entry with the previous ID, which skips both playoff
                // checks. Otherwise the matchup and playoff handlers can both run for the same
                // day.
                Day yesterday = Link.DayList.FirstOrDefault(x => x.ID == (League.Today.ID - 1));

                if (yesterday != null && yesterday.PlayoffMatchup)
                {
                    OfficeSimPlayoffMatchup();

                }

                if (yesterday != null && yesterday.Playoff)
                {
                    try
                    {
                        OfficeSimPlayoff(yesterday);
                    }
                    catch (Exception ex)
                    {
                        // Uploads an error report tied to Link.LastLoadSave, then rethrows, so
                        // nothing after this point runs for the day.
                        Link.FirebaseHelper.UploadError(Link.LastLoadSave, "OfficeSimPlayoff", "OfficeSimPlayoff.First");
                        throw ex;
                    }
                }


                // Players without Pro, or any player when ForceAds is set, get an interstitial on
                // day IDs 15 and 296 (365 - 69).
                if (!MainActivity.Pro || MainActivity.ForceAds)
                {
                    if (Link.Today.ID == 15 || Link.Today.ID == 365 - 69)
                    {
                        // A true AdShown is reset to false without pausing. Otherwise PauseSim
                        // stops the loop and GetInterstitial is requested.
                        if (!AdShown)
                        {
                            PauseSim = true;

                            GetInterstitial();
                        }
                        else
                            AdShown = false;
                    }
                }


                if (League.ContractAnswer != null && League.ContractAnswer.Count > 0)
                {
                    OfficeSimContractAnswer();
                }



                if (Link.Notifications != null)
                {
                    // Only the first contract alert dated today is passed to RFAAlert, and the
                    // loop pauses for it.
                    if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsContract) > 0)
                    {
                        Alert a = Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsContract);

                        PauseSim = true;
                        RFAAlert(a);
                    }
                }

                if (League.GameConfig.TradeAlert && Link.Notifications != null)
                {
                    if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsTrade) > 0)
                    {
                        OfficeSimTrade();
                    }
                }

                if (League.GameConfig.Notification)
                {
                    OfficeSimNotification();
                }


                // The loop continues only while today is before CalendarClickId and nothing set
                // PauseSim. Each continuation nests another OfficeSimStart and OfficeSim call.
                if (Link.Today.ID < CalendarClickId && !PauseSim)
                {
                    OfficeSimStart();
                }
                else
                {
                    OfficeSimStop();
                }

            }
        }

        /// <summary>
        /// Holds the open dialogs with the newest on top. Dialogs are pushed when opened and popped
        /// by their button handlers before they close.
        /// </summary>
        public static Stack<FlatDialog> NotificationStack { get; set; } = new Stack<FlatDialog>();

        /// <summary>
        /// Builds the trial-ended dialog with a primary-colored upgrade button and a white dismiss
        /// button. Both buttons dismiss the bottom sheet, pop the stack and close the dialog; only
        /// the upgrade button then switches to the Pro page.
        /// </summary>
        private static void CalendarSimGameOver()
        {
            List<Button> buttonList = new List<Button>();
            Button negativeButton = new Button(Fragment1.LaView.Context);
            negativeButton.Text = "DISMISS";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            GradientDrawable d1 = new GradientDrawable();
            d1.SetShape(ShapeType.Rectangle);
            d1.SetColor(Link.PrimaryColor);
            d1.SetCornerRadius(45);

            Button positiveButton = new Button(Fragment1.LaView.Context);
            positiveButton.Text = "GET HLM PRO";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = d1;
            buttonList.Add(positiveButton);

            buttonList.Add(negativeButton);

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, "Trial ended!", "You reached the maximum amount of seasons allowed in the trial version. If you liked the game, you can get the Pro version to continue.");

            alert.Show();

            NotificationStack.Push(alert);

            negativeButton.Click += (object sender, EventArgs e) =>
            {
                MainActivity.DismissBottomSheet();
                NotificationStack.Pop();

                alert.Dismiss();
            };
            positiveButton.Click += (object sender, EventArgs e) =>
            {
                MainActivity.DismissBottomSheet();


                NotificationStack.Pop();
                alert.Dismiss();

                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone, null, ViewStates.Gone);

            };
        }

        /// <summary>
        /// Builds the over-cap warning. The trade button is offered only when Link.Today.Trade is
        /// true, while the roster-move and cancel buttons are always added after it. Every handler
        /// first resets CalendarTeamStats to the user team's Stats.Fiche.
        /// </summary>
        private static void CalendarSimOverSalaryCap()
        {
            List<Button> buttonList = new List<Button>();
            Button negativeButton = new Button(Fragment1.LaView.Context);
            negativeButton.Text = "CANCEL";
            negativeButton.SetTextColor(Link.PrimaryColor);
            negativeButton.SetBackgroundColor(Color.White);

            GradientDrawable d1 = new GradientDrawable();
            d1.SetShape(ShapeType.Rectangle);
            d1.SetColor(Link.PrimaryColor);
            d1.SetCornerRadius(45);

            Button positiveButton = new Button(Fragment1.LaView.Context);
            positiveButton.Text = "GO TO TRADE";
            positiveButton.SetTextColor(Color.White);
            positiveButton.Background = d1;

            // A second drawable gives the roster-move button its own background instance.
            d1 = new GradientDrawable();
            d1.SetShape(ShapeType.Rectangle);
            d1.SetColor(Link.PrimaryColor);
            d1.SetCornerRadius(45);

            Button positiveButton2 = new Button(Fragment1.LaView.Context);
            positiveButton2.Text = "GO TO ROSTER MOVE";
            positiveButton2.SetTextColor(Color.White);
            positiveButton2.Background = d1;

            if (Link.Today.Trade)
            {
                buttonList.Add(positiveButton);
            }
            buttonList.Add(positiveButton2);
            buttonList.Add(negativeButton);



            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, "Warning!", "Your team is over the salary cap, to continue, you need to be under it. Try to trade or edit your roster");

            // Here the dialog is pushed before Show, the reverse of the notification dialog; each
            // handler pops it.
            NotificationStack.Push(alert);
            alert.Show();

            negativeButton.Click += (object sender, EventArgs e) =>
            {
                CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
                MainActivity.DismissBottomSheet();
                NotificationStack.Pop();
                alert.Dismiss();
                // Cancel is the only button here that calls CalendarSimEnd; the other two switch
                // pages instead.
                CalendarSimEnd();
            };
            positiveButton.Click += (object sender, EventArgs e) =>
            {
                CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;
                MainActivity.DismissBottomSheet();

                NotificationStack.Pop();
                alert.Dismiss();

                MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone);

            };
            positiveButton2.Click += (object sender, EventArgs e) =>
            {
                CalendarTeamStats.Text = Link.UserTeam.Stats.Fiche;

                NotificationStack.Pop();

                MainActivity.DismissBottomSheet();


                alert.Dismiss();

                MainActivity.PageSwitch(Enum.Page.RosterMove, "Roster Move", ViewStates.Gone, null, ViewStates.Gone);
            };
        }

        /// <summary>
        /// Rewrites the calendar rows for the user's games in the current playoff round. Only the
        /// first series of League.PlayoffRound that contains the user's team is used, because of
        /// the break after its games.
        /// </summary>
        private static void CalendarSimPlayoffMatchup(Day yesterday)
        {
            if (yesterday != null && yesterday.PlayoffMatchup)
            {
                foreach (Serie s in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
                {
                    if (s.Higher.ID == Link.UserTeamID || s.Lower.ID == Link.UserTeamID)
                    {

                        foreach (Game g in s.Games)
                        {
                            // Days are matched on day and month only, taking the first hit; First
                            // throws if no DayList entry matches.
                            Day d = Link.DayList.First(x => x.Date.Day == g.Date.Day && x.Date.Month == g.Date.Month);

                            // The opponent's short city is the other side of the series, whichever
                            // seed the user holds.
                            string str = "";
                            if (s.Higher.ID == Link.UserTeamID)
                            {
                                str = s.Lower.ShortCity;

                            }
                            else
                            {
                                str = s.Higher.ShortCity;
                            }

                            // Home games read "vs" plus the away city, road games "@" plus the
                            // home city.
                            string away = "";
                            if (g.Home.ID == Link.UserTeamID)
                            {
                                away = "vs " + g.Away.ShortCity;
                            }
                            else
                            {
                                away = "@ " + g.Home.ShortCity;
                            }


                            // Each row is day of month, matchup label, day ID, opponent, an empty
                            // field and month. A home game on day 14 of month 4 against short city
                            // XYZ gives {"14", "vs XYZ", id, "XYZ", "", "4"}. In the small version
                            // mItems is indexed by day of month minus one (day 14 gives 13),
                            // otherwise by the same DayList index as Data.
                            if (AdapterCalendar.SmallVersion)
                            {

                                AdapterCalendar.Data[Link.DayList.IndexOf(d)] = new string[6] { d.Date.Day.ToString(), away, d.ID.ToString(), str, "", d.Date.Month.ToString() };
                                AdapterCalendar.mItems[d.Date.Day - 1] = new string[6] { d.Date.Day.ToString(), away, d.ID.ToString(), str, "", d.Date.Month.ToString() };



                            }
                            else
                            {
                                AdapterCalendar.Data[Link.DayList.IndexOf(d)] = new string[6] { d.Date.Day.ToString(), away, d.ID.ToString(), str, "", d.Date.Month.ToString() };
                                AdapterCalendar.mItems[Link.DayList.IndexOf(d)] = new string[6] { d.Date.Day.ToString(), away, d.ID.ToString(), str, "", d.Date.Month.ToString() };
                            }
                        }

                        // The adapter is notified once, after every game of the series has been
                        // written.
                        AdapterCalendar.NotifyDataSetChanged();
                        break;
                    }
                }
            }
        }
    }
}
