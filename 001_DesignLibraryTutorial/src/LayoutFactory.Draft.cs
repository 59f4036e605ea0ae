/*
 * Builds and drives the draft screen. GetDraft lays out a header showing round, pick and owning
 * team, a list with one row per pick, and three bottom buttons. The click handlers start, pause
 * and run the simulation through SimDraft, SimDraftRound and SimDraftTotal, or leave for the
 * scouting, trade or office pages. Each simulated pick goes through TheDraft.Sim and is then
 * written into the list by UpdateDraftCard. UpdateDraftView refreshes the header and sets the
 * centre button to EXIT once next year's pick list is empty, and every simulation loop stops on
 * that text. DraftItemsState holds the list rows while another page is open, so the next GetDraft
 * can rebuild the rows already filled.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Views;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.AdapterView;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Created lazily by GetDraft from next year's picks. It is cleared only by the EXIT
        /// button, so the same draft carries over between visits to the screen.
        /// </summary>
        private static Draft TheDraft { get; set; }
        private static TextView RoundPick { get; set; }
        private static TextView TeamSelect { get; set; }
        /// <summary>
        /// Its adapter is a DraftListView. UpdateDraftCard and the scroll calls cast it back to
        /// that type.
        /// </summary>
        private static ListView ListViewDraft { get; set; }
        /// <summary>
        /// Read by SimDraft before it schedules the next timed pick. PAUSE, UpdateDraftView and
        /// each opening of GetDraft set it to true.
        /// </summary>
        private static bool DraftPause { get; set; }
        /// <summary>
        /// Next year's picks ordered by Total. The simulation indexes it as Selection - 1 -
        /// simCount, where simCount is the number of saved rows that already hold a player.
        /// </summary>
        private static List<Pick> DraftPickList { get; set; }
        /// <summary>
        /// Snapshot of the adapter's Data taken just before switching to scouting or trade. When it
        /// is non-null, the next GetDraft reuses it instead of building blank rows.
        /// </summary>
        private static List<String[]> DraftItemsState { get; set; }
        /// <summary>
        /// A new handler is created whenever a simulation starts. The PAUSE branch removes all of
        /// its queued callbacks.
        /// </summary>
        private static Android.OS.Handler DraftHandler { get; set; }
        private static MaterialButton DraftStart { get; set; }
        private static MaterialButton RoundSelection { get; set; }
        private static MaterialButton ActionButton { get; set; }
        private static List<String> PopupMenuItem2 { get; set; }
        /// <summary>
        /// Builds the alternative draft screen through DraftView. Fragment 1 targets cardList1 and
        /// fragment 2 targets cardList3, and each clears its own fragment first. The error check
        /// runs first and returns early, so no page state is changed when the error activity is
        /// shown.
        /// </summary>
        public static void GetDraft2(int fragment, View view)
        {
            if (ShouldShowErrorActivity(view)) { InitialiseErrorActivity(); return; }
            ResetErrorActivity();
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            // A duration of 0 hides the floating button at once, while GetDraft animates it over
            // 200 ms.
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(0).Start();

            LinearLayout theLayout = null;

            if (fragment == 1) { theLayout = view.FindViewById<LinearLayout>(Resource.Id.cardList1); ClearFragment1(view); }
            else if (fragment == 2) { theLayout = view.FindViewById<LinearLayout>(Resource.Id.cardList3); ClearFragment2(view); }

            // The error reset and search-bar state are set before building.
            DraftView dv = new DraftView(view);
            dv.Build(theLayout, fragment);
        }

        /// <summary>
        /// GetDraft
        /// </summary>
        /// <param name="view">View</param>
        public static void GetDraft(View view)
        {
            // Any timed SimDraft still queued stops at its next step, because it only reschedules
            // while this is false.
            DraftPause = true;
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();

            //Check if draft exists yet
            if (TheDraft == null)
            {
                //Generate a new draft for next year
                TheDraft = new Draft(Link.PickList.Where(x => x.Year == League.Year + 1).ToList());
            }

            //Get a pick list
            DraftPickList = Link.PickList.Where(x => x.Year == League.Year + 1).OrderBy(x => x.Total).ToList();

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            ClearFragment1(view);

            LinearLayout theLayout = view.FindViewById<LinearLayout>(Resource.Id.cardList1);

            // The density converts dp to pixels. At a density of 2, the 10 dp padding below
            // becomes 20 px.
            var converter = view.Context.Resources.DisplayMetrics.Density;

            RelativeLayout relLayout3 = new RelativeLayout(view.Context);
            RelativeLayout.LayoutParams lay10 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            relLayout3.LayoutParameters = lay10;

            RelativeLayout relLayout1 = new RelativeLayout(view.Context);
            lay10 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            relLayout1.LayoutParameters = lay10;

            LinearLayout layTable1 = new LinearLayout(view.Context);
            LinearLayout.LayoutParams lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layTable1.LayoutParameters = lay11;
            layTable1.WeightSum = 1;
            layTable1.Orientation = Orientation.Vertical;

            LinearLayout layBottom = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layBottom.Orientation = Orientation.Horizontal;
            layBottom.SetPadding(Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10));
            layBottom.LayoutParameters = lay11;
            // Three children of weight 1 and zero width split the bar into equal thirds. In order
            // they hold the round button, the start button and the action button.
            layBottom.WeightSum = 3;

            LinearLayout layBottom1 = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1);
            layBottom1.Orientation = Orientation.Horizontal;
            layBottom1.LayoutParameters = lay11;
            layBottom1.SetGravity(Android.Views.GravityFlags.Center);

            LinearLayout layBottom2 = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1);
            layBottom2.Orientation = Orientation.Horizontal;
            layBottom2.LayoutParameters = lay11;
            layBottom2.SetGravity(Android.Views.GravityFlags.Center);

            LinearLayout layBottom3 = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1);
            layBottom3.Orientation = Orientation.Horizontal;
            layBottom3.LayoutParameters = lay11;
            layBottom3.SetGravity(Android.Views.GravityFlags.Center);

            DraftStart = new MaterialButton("draftStart", view.Context);
            DraftStart.SetText("START");

            int simCount = 0;
            // Only rows whose second column (the player name) is non-empty are counted. That gives
            // the number of picks already shown as made in the saved state.
            if (DraftItemsState != null) { simCount = DraftItemsState.Count(x => x.ElementAt(1) != ""); }

            if (Link.PickList.Where(x => x.Year == League.Year + 1).Count() > 0)
            {
                // Checks whether the current selection belongs to the user. With Selection 10 and
                // simCount 9, the index is 0, the first remaining entry of DraftPickList.
                if (DraftPickList[TheDraft.Selection - 1 - simCount].Owner == Link.UserTeamID)
                {
                    // These are the buttons from an earlier call to GetDraft, or null on the first
                    // call. The new buttons are created further down.
                    if (ActionButton != null) { ActionButton.Enable(); }
                    if (RoundSelection != null) { RoundSelection.Enable(); }
                    DraftStart.SetText("SELECT");
                }
            }
            else
            {
                if (ActionButton != null) { ActionButton.Disable(); }
                // When next year's pick list is empty, the centre button turns into EXIT.
                DraftStart.SetText("EXIT");
            }
            DraftStart.SetBackgroundColor(Link.PrimaryColor);
            DraftStart.TextColor = Color.White;

            DraftStart.Build(layBottom2);
            RoundSelection = new MaterialButton("draftRoundSelection", view.Context);
            // The number is capped at 7 but the suffix uses the raw round. A Round of 8 therefore
            // shows a 7 with the suffix for 8.
            RoundSelection.SetText(Math.Min(TheDraft.Round, 7) + Lang.GetNumberSuffix(TheDraft.Round) + " ROUND");
            RoundSelection.SetBackgroundColor(Link.PrimaryColor);
            RoundSelection.TextColor = Color.White;
            RoundSelection.Build(layBottom1);
            ActionButton = new MaterialButton("draftAction", view.Context);
            ActionButton.SetText("ACTION");
            ActionButton.SetBackgroundColor(Link.PrimaryColor);
            ActionButton.TextColor = Color.White;
            ActionButton.Build(layBottom3);

            LinearLayout layTableSelect = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layTableSelect.Orientation = Orientation.Vertical;
            layTableSelect.SetPadding(Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10), Convert.ToInt32(converter * 10));
            layTableSelect.LayoutParameters = lay11;
            layTableSelect.WeightSum = 1;

            LinearLayout layText2 = new LinearLayout(view.Context);
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layText2.Orientation = Orientation.Horizontal;
            layText2.SetPadding(Convert.ToInt32(converter * 5), Convert.ToInt32(converter * 3), Convert.ToInt32(converter * 5), Convert.ToInt32(converter * 3));
            layText2.SetBackgroundColor(Link.SecondaryColor);
            layText2.LayoutParameters = lay11;

            RoundPick = new TextView(view.Context);
            // When Round is 8, the pick number shows the team count, which is the last pick of a
            // round.
            RoundPick.Text = ("Round " + Math.Min(TheDraft.Round, 7) + " | Pick " + (TheDraft.Round == 8 ? League.TeamList.Count : TheDraft.Pick));
            RoundPick.SetTextColor(Color.White);

            // Looks up the pick whose overall number equals the current Selection. If there is
            // none, the header reads Draft Done.
            var teamOwner = Link.PickList.FirstOrDefault(x => x.Year == League.Year + 1 && x.Total == TheDraft.Selection);

            TeamSelect = new TextView(view.Context);
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            TeamSelect.LayoutParameters = lay11;
            TeamSelect.Gravity = GravityFlags.Right;
            TeamSelect.SetTextColor(Color.White);
            if (teamOwner == null)
            {
                TeamSelect.Text = ("Draft Done");
            }
            else
            {
                Team team = Link.TeamList.First(x => x.ID == teamOwner.Owner);
                TeamSelect.Text = team.ShortCity;
            }

            layText2.AddView(RoundPick);
            layText2.AddView(TeamSelect);
            layTableSelect.AddView(layText2);

            LinearLayout layTable5 = new LinearLayout(view.Context);
            // A height of 0 with weight .9 inside layTable1 (WeightSum 1) gives the list 90% of
            // the column's height.
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .9f);
            layTable5.Orientation = Orientation.Vertical;
            layTable5.LayoutParameters = lay11;

            List<string[]> draftItems = new List<string[]>();

            if (DraftItemsState != null)
            {
                // The saved list is reused as the same instance, and the rows for unmade picks are
                // then overwritten in place.
                draftItems = DraftItemsState;
                int plusPick = 0;
                // This is the number of rows before the first pick still in DraftPickList. With 30
                // teams there are 210 rows; if 180 picks remain, rewriting starts at row 30.
                var pickCount = (League.TeamList.Count * 7) - DraftPickList.Count;

                foreach (Pick p in DraftPickList.Where(x => x.Player == null))
                {
                    // A row has seven columns: pick number, name, overall, position, potential,
                    // motivation and team city. Unmade picks leave the five middle columns empty.
                    draftItems[pickCount + plusPick] = new string[] { p.Total.ToString(), "", "", "", "", "", Link.TeamList.First(x => x.ID == p.Owner).ShortCity };
                    plusPick++;
                }
            }
            else
            {
                foreach (Pick p in DraftPickList)
                {
                    draftItems.Add(new string[] { p.Total.ToString(), "", "", "", "", "", Link.TeamList.First(x => x.ID == p.Owner).ShortCity });
                }
            }

            ListViewDraft = new ListView(view.Context);
            lay11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            ListViewDraft.LayoutParameters = lay11;
            ListViewDraft.DividerHeight = 0;
            ListViews.DraftListView customAdapter1 = new ListViews.DraftListView(view.Context, draftItems, view.Resources);
            ListViewDraft.Adapter = customAdapter1;
            ListViewDraft.SmoothScrollToPosition(TheDraft.Round - 1);
            // Post defers the scroll until the list has been laid out. Pick - 2 is the index of
            // the pick made last in the current round.
            ListViewDraft.Post(delegate { ScrollToPosition((TheDraft.Pick - 2), ListViewDraft, 25); });

            layTable5.AddView(ListViewDraft);

            layTable1.AddView(layTable5);
            relLayout1.AddView(layTable1);
            relLayout3.AddView(relLayout1);

            layTableSelect.AddView(relLayout3);

            layBottom.AddView(layBottom1);
            layBottom.AddView(layBottom2);
            layBottom.AddView(layBottom3);

            theLayout.AddView(layBottom);
            theLayout.AddView(layTableSelect);

            var popupMenuItem = new List<String>();
            popupMenuItem.Add("1st Round");
            popupMenuItem.Add("2nd Round");
            popupMenuItem.Add("3rd Round");
            popupMenuItem.Add("4th Round");
            popupMenuItem.Add("5th Round");
            popupMenuItem.Add("6th Round");
            // The click handler below reads only the first character of each title as the round
            // number. This works because all seven labels start with a single digit.
            popupMenuItem.Add("7th Round");

            // The handler branches on the button's current text, so each text value is also the
            // screen's state.
            DraftStart.Button.Click += delegate
            {
                //Start/Pause Button
                if (DraftStart.Button.Text == "START")
                {
                    //Prepare for simulation
                    RoundSelection.Disable();
                    ActionButton.Disable();
                    ChangeRound(TheDraft.Round);

                    DraftPause = false;
                    DraftStart.SetText("PAUSE");

                    // SimDraft(750) then reschedules itself on this handler every 750 ms until the
                    // user's pick comes up, PAUSE is pressed or the draft ends.
                    DraftHandler = new Android.OS.Handler();
                    DraftHandler.Post(() => SimDraft(750));
                }
                else if (DraftStart.Button.Text == "PAUSE")
                {
                    //Prepare for pausing simulation
                    RoundSelection.Enable();
                    ActionButton.Enable();

                    DraftPause = true;
                    // A null token removes every pending callback and message on the handler,
                    // which stops the timed loop at once.
                    DraftHandler?.RemoveCallbacksAndMessages(null);
                    DraftStart.SetText("START");
                }
                else if (DraftStart.Button.Text == "SELECT")
                {
                    //Prepare for selection
                    DraftScout = true;
                    // The adapter data is saved before leaving, so that returning to the draft
                    // rebuilds the rows already filled.
                    DraftItemsState = ((DraftListView)ListViewDraft.Adapter).Data;
                    MainActivity.PageSwitch(Enum.Page.Scouting, "Scouting", ViewStates.Gone, null, ViewStates.Visible, true);
                }
                else if (DraftStart.Button.Text == "EXIT")
                {
                    //Exit draft
                    MainActivity.SetDrawerState(true);
                    MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
                    // Clearing TheDraft and DraftItemsState makes the next GetDraft start with a
                    // fresh draft and blank rows.
                    League.DraftDone = true;
                    DraftItemsState = null;
                    TheDraft = null;
                    MainActivity.SetNavBase();
                }
            };

            RoundSelection.Button.Click += delegate
            {
                //Select round
                var menuRoundSelection = new Android.Support.V7.Widget.PopupMenu(view.Context, RoundSelection.Button);
                foreach (String item in popupMenuItem)
                {
                    menuRoundSelection.Menu.Add(item);
                }

                menuRoundSelection.MenuItemClick += (s1, arg1) =>
                {
                    // Takes the first character of the chosen title, for example 3 from "3rd
                    // Round", and passes it to ChangeRound before refreshing the header.
                    ChangeRound(Convert.ToInt16(arg1.Item.TitleFormatted.ToString().Substring(0, 1)));
                    UpdateDraftView();
                };

                menuRoundSelection.Show();
            };

            PopupMenuItem2 = new List<String>();
            PopupMenuItem2.Add("Sim to user pick");
            PopupMenuItem2.Add("Sim round");
            PopupMenuItem2.Add("Sim draft");
            PopupMenuItem2.Add("Scouting");
            PopupMenuItem2.Add("Trade");

            ActionButton.Button.Click += delegate
            {
                // Once the draft has finished the action menu no longer opens, and the screen
                // offers only EXIT.
                if (DraftStart.Button.Text != "EXIT")
                {
                    //Select action
                    var popupMenu = new Android.Support.V7.Widget.PopupMenu(view.Context, ActionButton.Button);
                    foreach (String item in PopupMenuItem2)
                    {
                        popupMenu.Menu.Add(item);
                    }

                    popupMenu.MenuItemClick += (s1, arg1) =>
                    {
                        String selection = arg1.Item.TitleFormatted.ToString();

                        if (selection == "Sim to user pick")
                        {
                            DraftPause = false;
                            DraftHandler = new Android.OS.Handler();
                            // If the user still has a pick at or after the current selection,
                            // SimDraft(0) runs picks back to back until that pick comes up.
                            // Otherwise the whole remaining draft is simulated.
                            if (DraftPickList.Count(x => x.Owner == Link.UserTeamID && x.Total >= TheDraft.Selection) > 0) { SimDraft(0); } else { SimDraftTotal(); }
                        }
                        else if (selection == "Sim round")
                        {
                            DraftPause = false;
                            DraftHandler = new Android.OS.Handler();
                            // Runs to the end of the current round, or to the end of the draft
                            // when already in round 7.
                            SimDraftRound();
                        }
                        else if (selection == "Sim draft")
                        {
                            DraftPause = false;
                            DraftHandler = new Android.OS.Handler();
                            SimDraftTotal();
                        }
                        else if (selection == "Scouting")
                        {
                            DraftScout = true;
                            DraftItemsState = ((DraftListView)ListViewDraft.Adapter).Data;
                            MainActivity.PageSwitch(Enum.Page.Scouting, "Scouting", ViewStates.Gone, null, ViewStates.Visible, true);
                        }
                        else if (selection == "Trade")
                        {
                            // Saves the adapter rows like the scouting branch, so the draft screen
                            // can be rebuilt after trading.
                            DraftScout = true;
                            DraftItemsState = ((DraftListView)ListViewDraft.Adapter).Data;
                            MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, false);
                        }
                    };

                    popupMenu.Show();
                }
            };

            var pickPosition = 0;
            if (DraftItemsState != null)
            {
                // Selects the last row that holds a player. Without saved state, the list starts
                // at row 0.
                pickPosition = DraftItemsState.Count(x => x.ElementAt(1) != "") - 1;
            }

            ((ListView)ListViewDraft).SetSelection(pickPosition);

            // Called with the current round once the whole screen is built, the same call the
            // START branch makes.
            ChangeRound(TheDraft.Round);
        }

        /// <summary>
        /// SimDraftTotal
        /// </summary>
        private static void SimDraftTotal()
        {
            // Simulates every remaining pick synchronously, one pick per recursive call. The
            // recursion depth grows by one for each pick left.
            ChangeRound(TheDraft.Round);

            var currentRound = TheDraft.Round;

            //Sim draft
            TheDraft.Sim();

            //Update card
            UpdateDraftCard(TheDraft.RookieList.Last<Player>());

            // Round 7 is excluded, so the round view does not change when the last round rolls
            // over.
            if (currentRound != TheDraft.Round && currentRound != 7)
            {
                ChangeRound(TheDraft.Round);
            }

            UpdateDraftView();

            // UpdateDraftView sets the text to EXIT once next year's pick list is empty, which
            // ends the recursion.
            if (DraftStart.Button.Text != "EXIT")
            {
                SimDraftTotal();
            }
        }

        /// <summary>
        /// SimDraftRound
        /// </summary>
        private static void SimDraftRound()
        {
            // In round 7 the rest of the round is the rest of the draft, so the full simulation is
            // used.
            if (TheDraft.Round == 7)
            {
                SimDraftTotal();
            }
            else
            {
                ChangeRound(TheDraft.Round);

                var currentRound = TheDraft.Round;

                //Sim draft
                TheDraft.Sim();

                //Update card
                UpdateDraftCard(TheDraft.RookieList.Last());

                // This is the index of the next pick within the current round. With 30 teams, 35
                // rookies and Round 2, it is 35 - 30 = 5.
                var teamCount = TheDraft.RookieList.Count - (Link.TeamList.Count * (TheDraft.Round - 1));
                
                ((ListView)ListViewDraft).SmoothScrollToPosition(teamCount);

                UpdateDraftView();

                // When the round changes after this pick, the list is reset to the new round and
                // the recursion stops there. Otherwise the next pick of the same round is
                // simulated.
                if (currentRound != TheDraft.Round && currentRound != 7)
                {
                    ChangeRound(TheDraft.Round);
                    ((ListView)ListViewDraft).SmoothScrollToPosition(0);

                    var simCountX = 0;
                    if (DraftItemsState != null) { simCountX = DraftItemsState.Count(x => x.ElementAt(1) != ""); }

                    // If the first pick of the new round belongs to the user, the buttons are
                    // enabled for a selection. If not, the simulation still stops, waiting for the
                    // next user action.
                    if (DraftPickList[TheDraft.Selection - 1 - simCountX].Owner == Link.UserTeamID)
                    {
                        ActionButton.Enable();
                        RoundSelection.Enable();
                        DraftStart.SetText("SELECT");
                    }
                }
                else
                {
                    SimDraftRound();
                }
            }
        }

        /// <summary>
        /// SimDraft
        /// </summary>
        /// <param name="time">Time</param>
        private static void SimDraft(int time)
        {
            // A time of 0 means synchronous mode from the action menu. The round view is set here
            // because no START click has done it.
            if (time == 0) { ChangeRound(TheDraft.Round); }
            var currentRound = TheDraft.Round;

            //Sim draft
            TheDraft.Sim();

            //Update card
            UpdateDraftCard(TheDraft.RookieList.Last<Player>());

            // This is the index within the current round, computed the same way as in
            // SimDraftRound.
            var teamCount = TheDraft.RookieList.Count - (Link.TeamList.Count * (TheDraft.Round - 1));

            if (currentRound != TheDraft.Round)
            {
                ChangeRound(TheDraft.Round);
            }

            ((ListView)ListViewDraft).SmoothScrollToPosition(teamCount);
            UpdateDraftView();

            if (DraftStart.Button.Text != "EXIT")
            {
                var simCount = 0;
                if (DraftItemsState != null) { simCount = DraftItemsState.Count(x => x.ElementAt(1) != ""); }

                // Continues only when the next selection is not the user's and the draft is not
                // paused. A paused, non-user case schedules nothing and the loop ends.
                if (DraftPickList[TheDraft.Selection - 1 - simCount].Owner != Link.UserTeamID && DraftPause == false)
                {
                    if (time == 0)
                    {
                        // With time 0 the next pick runs immediately by recursion. Otherwise it is
                        // queued on DraftHandler after the given number of milliseconds.
                        SimDraft(time);
                    }
                    else
                    {
                        DraftHandler.PostDelayed(() => SimDraft(time), time);
                    }
                }
                else if (DraftPickList[TheDraft.Selection - 1 - simCount].Owner == Link.UserTeamID)
                {
                    // Pick 1 means the user's pick opens a new round, so the round view is
                    // refreshed before the selection is offered.
                    if (TheDraft.Pick == 1)
                    {
                        ChangeRound(TheDraft.Round);
                    }

                    ActionButton.Enable();
                    RoundSelection.Enable();
                    DraftStart.SetText("SELECT");
                }
            }
        }

        /// <summary>
        /// UpdateDraftCard
        /// </summary>
        /// <param name="p">Player</param>
        public static void UpdateDraftCard(Player p)
        {
            DraftListView customAdapter1 = (DraftListView)ListViewDraft.Adapter;
            // The pick number is taken from the first row whose name column is still empty.
            var pickNumber = (customAdapter1.mItems.First(x => x[1] == ""))[0];

            // Pick is 1-based and already points to the next pick, so the row just made is Pick -
            // 2. With Pick 5 that is index 3, the fourth pick.
            int pickIndex = TheDraft.Pick - 2;
            // When Pick is 1, the round has just rolled over, so the pick made was the last row of
            // the list.
            if (pickIndex < 0) { pickIndex = customAdapter1.Count - 1; }

            customAdapter1.mItems[pickIndex] = new string[] { pickNumber, (p.FirstName + " " + p.LastName), (p.Overall.ToString()), (p.Position.ToString()), (p.GetPotentialString()), (p.Motivation.ToString()), (Link.TeamList.First(x => x.ID == p.TeamID)).ShortCity };

            // The same array is written into Data at the rookie's overall position, keeping the
            // saved state in step with what is shown.
            customAdapter1.Data[TheDraft.RookieList.Count - 1] = customAdapter1.mItems[pickIndex];

            customAdapter1.NotifyDataSetChanged();
        }

        /// <summary>
        /// UpdateDraftCard
        /// </summary>
        /// <param name="pList">Player List</param>
        public static void UpdateDraftCard(List<Player> pList)
        {
            DraftListView customAdapter1 = (DraftListView)ListViewDraft.Adapter;

            for (int i = 0; i < pList.Count; i++)
            {
                var p = pList[i];

                // The lookup runs again on every pass, after the previous pass has filled a row.
                var pickNumber = (customAdapter1.mItems.First(x => x[1] == ""))[0];

                int offset = pList.Count - 1 - i;
                // Picks are placed backwards from the latest one. For 3 players with Pick 2, the
                // first player gets offset 2 and index -2, which wraps to Count - 2.
                int pickIndex = TheDraft.Pick - 2 - offset;
                if (pickIndex < 0) { pickIndex += customAdapter1.Count; }

                customAdapter1.mItems[pickIndex] = new string[] { pickNumber, (p.FirstName + " " + p.LastName), (p.Overall.ToString()), (p.Position.ToString()), (p.GetPotentialString()), (p.Motivation.ToString()), (Link.TeamList.First(x => x.ID == p.TeamID)).ShortCity };

                // Data is indexed by overall rookie order, so the same offset is taken from the
                // last rookie's position.
                customAdapter1.Data[TheDraft.RookieList.Count - 1 - offset] = customAdapter1.mItems[pickIndex];
            }

            customAdapter1.NotifyDataSetChanged();
        }

        /// <summary>
        /// UpdateDraftView
        /// </summary>
        private static void UpdateDraftView()
        {
            //if current round less that or equal to 7
            if (TheDraft.Round <= 7)
            {
                // Beyond round 7 the header keeps its last text.
                RoundPick.Text = ("Round " + TheDraft.Round + " | Pick " + TheDraft.Pick);
            }

            if (Link.PickList.Where(x => x.Year == League.Year + 1).Count() > 0)
            {
                var selectionNumber = TheDraft.Selection;
                // First requires a pick matching the current Selection whenever next year's pick
                // list is non-empty.
                var teamOwner = Link.PickList.First(x => x.Year == League.Year + 1 && x.Total == selectionNumber);

                Team team = Link.TeamList.First(x => x.ID == teamOwner.Owner);
                TeamSelect.Text = team.ShortCity;
            }
            else
            {
                // The EXIT text is the stop condition checked by SimDraft and SimDraftTotal.
                // Setting DraftPause as well keeps any timed loop from rescheduling.
                ActionButton.Disable();
                DraftStart.SetText("EXIT");
                DraftPause = true;
            }
        }
    }
}
