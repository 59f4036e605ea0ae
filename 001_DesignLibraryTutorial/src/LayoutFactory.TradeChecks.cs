/*
 * Builds and wires the trade screen between a top team, reset to the user's team on creation, and
 * a bottom team, and also a roster-editing mode that moves players and picks between any two teams
 * without running a trade. TradeCreateView inflates the two scroll panels, picks the bottom team,
 * refreshes both headers and rebuilds both card lists, then registers handlers on the user's
 * cards, the trade button and the four team arrows. Those handlers share state through static
 * members of LayoutFactory: TopTeam, Team, the UserPlayer, CpuPlayer, UserPick and CpuPick
 * selections, and the two selected-team indexes. Roster moves are persisted through
 * RosterMovePlayer and RosterMovePick, which store edited copies rather than changing the base
 * lists.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        public static View.IOnLongClickListener OnLongClickListener { get; set; }
        public static View.IOnClickListener OnClickListener { get; set; }

        /// <summary>
        /// Counts the roster after Team.ViewMode.SC filtering, so players outside that view do not
        /// stop a team from counting as empty.
        /// </summary>
        public static bool IsEmpty(Team x)
        {
            List<Player> Roster = Team.GetFilteredList(x.Roster, Team.ViewMode.SC);
            return Roster.Count == 0;
        }

        /// <summary>
        /// True when the SC-filtered roster is below RosterLimits.MinForward; with a minimum of 12,
        /// a roster of 11 returns true and 12 returns false.
        /// </summary>
        public static bool IsAlmostEmpty(Team x)
        {
            List<Player> Roster = Team.GetFilteredList(x.Roster, Team.ViewMode.SC);
            return Roster.Count < x.Settings.RosterLimits.MinForward;
        }

        /// <summary>
        /// Cap room, projected cap and the LuxuryTireC threshold are integer-divided by 1000, while
        /// playerSalary is compared as given. Both tests must pass. First, projected cap plus the
        /// full salary, or plus a quarter of it, must stay at or under the threshold. Second, cap
        /// room must cover the full salary, or a quarter of it if the SC-filtered roster is not
        /// exactly at MaxForward. Example: cap room 2,500,000 gives cr 2500, so a salary of 8000
        /// fails in full but 2000 passes on an unfilled roster. A negative salary makes each test
        /// easier to pass.
        /// </summary>
        public static bool AdequateCap(Team t, int playerSalary)
        {
            int cr = Team.GetCapRoom(t) / 1000;
            int projCap = t.ProjectedCap / 1000;
            int lTireC = League.GameConfig.LuxuryTireC / 1000;
            bool rosterFull = Team.GetFilteredList(t.Roster, Team.ViewMode.SC).Count == t.Settings.RosterLimits.MaxForward;
            return (projCap + playerSalary <= lTireC || projCap + playerSalary / 4 <= lTireC) && (cr >= playerSalary || (cr >= playerSalary / 4 && !rosterFull));
        }

        /// <summary>
        /// User salary sums AAV. CPU salary uses each player's signed contract salary, or
        /// MarketValue() if the contract is unsigned. CpuPick comes from the shared static
        /// selection, not a parameter. The shape and salary checks only apply when TopTeam's
        /// unfiltered roster count equals MaxForward. Otherwise the method returns true at once.
        /// </summary>
        private static bool CanTradeSalary(List<Player> cpuPlayers, List<Player> userPlayers, List<Pick> userPicks)
        {
            int userSalary = userPlayers.Sum(x => x.AAV);
            int cpuSalary = cpuPlayers.Sum(x => ((x.Contract.Signed) ? x.Contract.Salary : x.MarketValue()));
            if (TopTeam.Roster.Count == TopTeam.Settings.RosterLimits.MaxForward)
            {
                // With a full roster, the top team may not take on more incoming salary than it
                // sends out.
                if (cpuSalary > userSalary)
                {
                    return false;
                }

                // Rejects the CPU side sending anything while the user offers only picks.
                if (cpuPlayers.Count + CpuPick.Count > 0 && userPicks.Count > 0 && userPlayers.Count == 0)
                {
                    return false;
                }
                // Rejects the user sending both picks and players when the CPU side sends nothing.
                if (cpuPlayers.Count + CpuPick.Count == 0 && userPicks.Count > 0 && userPlayers.Count > 0)
                {
                    return false;
                }

                // Rejects players-only user offers against a non-empty CPU side. Only cases that
                // got past the checks above reach the picks-only approval below and the cap check
                // after it.
                if (cpuPlayers.Count + CpuPick.Count > 0 && userPicks.Count == 0 && userPlayers.Count > 0)
                {
                    return false;
                }

                if (userPlayers.Count == 0 && userPicks.Count > 0)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            // Each team is checked with the salary difference it absorbs, so the receiving side
            // gets a positive figure and the giving side a negative one.
            return AdequateCap(TopTeam, userSalary - cpuSalary) && AdequateCap(Team, cpuSalary - userSalary);
        }

        /// <summary>
        /// Only the top team's header is handled here; the bottom team's header uses
        /// TradeUpdateOtherTeamTextViews.
        /// </summary>
        public static void TradeUpdateHomeTextViews(LinearLayout container, TextView text, string info, TextView leftArrowText, TextView RightArrowText)
        {
            // The free-agent placeholder hides the record container with Invisible, which keeps
            // its layout space. It then stretches the left arrow to MATCH_PARENT (-1, -1) and
            // shows it as a smaller "ADD A TEAM" prompt.
            if (TopTeam.ID == Link.FreeAgentID)
            {
                container.Visibility = ViewStates.Invisible;
                leftArrowText.Visibility = ViewStates.Visible;
                leftArrowText.Text = "ADD A TEAM";
                RightArrowText.Visibility = ViewStates.Visible;
                leftArrowText.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
                leftArrowText.SetTextSize(Android.Util.ComplexUnitType.Dip, 15f);
            }
            else
            {
                container.Visibility = ViewStates.Visible;
                // Real teams get their record header filled, and both arrows get their symbols
                // back at 30dip.
                HeaderPanel.SetRecordView(Fragments.Fragment1.LaView, text, info, TopTeam.City, TopTeam.Name, TopTeam.ID);
                leftArrowText.Visibility = ViewStates.Visible;
                leftArrowText.Text = "<";
                RightArrowText.Visibility = ViewStates.Visible;
                RightArrowText.Text = ">";
                leftArrowText.SetTextSize(Android.Util.ComplexUnitType.Dip, 30f);
            }
        }

        /// <summary>
        /// Mirrors TradeUpdateHomeTextViews for the bottom team, and also controls the value bar.
        /// The bar is Gone for the free-agent placeholder and in roster-editing mode, where no
        /// trade value is shown.
        /// </summary>
        public static void TradeUpdateOtherTeamTextViews(LinearLayout container, TextView text, string info, TextView leftArrowText, TextView RightArrowText, LinearLayout valueBar, bool rosterEdition = false)
        {
            if (Team.ID == Link.FreeAgentID)
            {
                container.Visibility = ViewStates.Invisible;
                valueBar.Visibility = ViewStates.Gone;
                leftArrowText.Visibility = ViewStates.Visible;
                leftArrowText.Text = "ADD A TEAM";
                RightArrowText.Visibility = ViewStates.Visible;
                leftArrowText.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
                leftArrowText.SetTextSize(Android.Util.ComplexUnitType.Dip, 15f);
            }
            else
            {
                container.Visibility = ViewStates.Visible;
                valueBar.Visibility = (rosterEdition) ? ViewStates.Gone : ViewStates.Visible;
                HeaderPanel.SetRecordView(Fragments.Fragment1.LaView, text, info, Team.City, Team.Name, Team.ID);
                leftArrowText.Visibility = ViewStates.Visible;
                leftArrowText.Text = "<";
                RightArrowText.Visibility = ViewStates.Visible;
                RightArrowText.Text = ">";
                leftArrowText.SetTextSize(Android.Util.ComplexUnitType.Dip, 30f);
            }
        }

        public static void TradeCreateView(FrameLayout laView, View view, LinearLayout scrollHomeLayout, LinearLayout tradeButton, TextView homeTeam, TextView homeLeftArrowText, TextView homeRightArrowText, LinearLayout homeTeamContent, LinearLayout awayTeamContent, LinearLayout scrollAwayLayout, TextView awayTeam, TextView leftArrowText, TextView rightArrowText, LinearLayout valueBar, bool rosterEdition = false)
        {
            // The inflater comes from the passed view's context, so this must run after the view
            // is attached to a context.
            LayoutInflater layoutInflater = (LayoutInflater)view.Context.GetSystemService(Context.LayoutInflaterService);

            // Inflates the Panorama layout twice, empties each copy and adds one to each scroll
            // container as a blank panel.
            LinearLayout scrollawayView = (LinearLayout)layoutInflater.Inflate(Resource.Layout.Panorama, null) as LinearLayout;
            LinearLayout scrollhomeView = (LinearLayout)layoutInflater.Inflate(Resource.Layout.Panorama, null) as LinearLayout;
            scrollhomeView.RemoveAllViews();
            scrollawayView.RemoveAllViews();
            scrollAwayLayout.AddView(scrollawayView);
            scrollHomeLayout.AddView(scrollhomeView);

            // The top side always restarts as the user's team. Team keeps any earlier value, so
            // the bottom team carries over between visits.
            TopTeam = Link.UserTeam;
            if (Team == null)
            {
                if (rosterEdition)
                {
                    Team = Link.FreeAgentTeam;
                }
                else
                {
                    // The default bottom team is the first team by city that is not the user's.
                    // First throws if the user's team is the only one.
                    Team = Link.TeamList.OrderBy(x => x.City).Where(x => x.ID != TopTeam.ID).First();
                }
            }

            // Clears both info texts before the headers are refreshed from them.
            HomeTeamInfo.Text = "";
            AwayTeamInfo.Text = "";

            TradeUpdateOtherTeamTextViews(awayTeamContent, awayTeam, AwayTeamInfo.Text, leftArrowText, rightArrowText, valueBar, rosterEdition);
            TradeUpdateHomeTeamInfo();
            TradeUpdateHomeTextViews(homeTeamContent, homeTeam, HomeTeamInfo, homeLeftArrowText, homeRightArrowText);

            // Both card lists are rebuilt before the loop below, so its handlers attach to the
            // cards UserPlayerLC holds after these rebuilds.
            TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
            TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);

            foreach (ListedCard l in UserPlayerLC)
            {
                l.Click += delegate
                {
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.SetSearchBarVisibility(true);
                    // The add card records -1 as the clicked index; other cards record their
                    // position in UserPlayerLC, matched by ID.
                    ClickedIndex = l.IsAddCard ? -1 : UserPlayerLC.FindIndex(x => x.ID == l.ID);
                    teamClickedID = TopTeam.ID;
                    GetTradeList(view, rosterEdition);
                };
                // A long press drops that card's pick or player from the user's selection, then
                // recomputes the trade, team info and progress value.
                l.LongClick += (_, e) =>
                {
                    if (l.IsPick)
                    {
                        TradeRemovePlayer(UserPick, l);
                    }
                    else
                    {
                        TradeRemovePlayer(UserPlayer, l);
                    }
                    GetTrade(view, rosterEdition);
                    TradeUpdateTeamInfo();
                    TradeUpdateProgressValue(rosterEdition);
                };
            }

            tradeButton.Click += (object sender, EventArgs e) =>
            {
                // In trade mode, a trade is attempted only when TradeError returns true and both
                // sides offer at least one player or pick.
                if (!rosterEdition && TradeError(view))
                {
                    if (CpuPlayer.Count + CpuPick.Count > 0 && UserPick.Count + UserPlayer.Count > 0)
                    {
                        // On success both lists are rebuilt and info refreshed. Fragments are
                        // pushed only when the trade screen is not the active page.
                        if (League.Trade(Link.UserTeam, Team, UserPlayer, CpuPlayer, UserPick, CpuPick, null, null))
                        {
                            Toast.MakeText(view.Context, "Trade accepted", ToastLength.Short).Show();
                            TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                            TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
                            TradeUpdateTeamInfo();
                            TradeUpdateProgressValue(rosterEdition);
                            if (MainActivity.ActivePage != Enum.Page.Trade)
                            {
                                MainActivity.Frag1.Push();
                                MainActivity.Frag2.Push();
                            }
                        }
                        else if (League.GameConfig.ForceTrade)
                        {
                            // When the league rejects the trade and ForceTrade is enabled, a
                            // dialog offers a rounded primary-colored force button and a white
                            // dismiss button.
                            List<Button> buttons = new List<Button>();
                            Button dismissButton = new Button(Fragments.Fragment1.LaView.Context);
                            dismissButton.Text = "DISMISS";
                            dismissButton.SetTextColor(Link.PrimaryColor);
                            dismissButton.SetBackgroundColor(Color.White);
                            GradientDrawable shape = new GradientDrawable();
                            shape.SetShape(ShapeType.Rectangle);
                            shape.SetColor(Link.PrimaryColor.ToArgb());
                            shape.SetCornerRadius(45f);
                            Button forceButton = new Button(Fragments.Fragment1.LaView.Context);
                            forceButton.Text = "FORCE TRADE";
                            forceButton.SetTextColor(Color.White);
                            forceButton.Background = shape;
                            buttons.Add(forceButton);
                            buttons.Add(dismissButton);
                            FlatDialog forceTradeDialog = new FlatDialog(MainActivity.Instance, view, buttons, "Trade Denied");
                            // If the dialog cannot be shown, the failure is logged and a plain
                            // "Trade denied" toast appears instead.
                            try
                            {
                                forceTradeDialog.Show();
                            }
                            catch (System.Exception)
                            {
                                Link.FirebaseHelper.LogException("Cant show forcetrade alert");
                                Toast.MakeText(view.Context, "Trade denied", ToastLength.Short).Show();
                            }
                            forceButton.Click += delegate
                            {
                                // Forcing runs League.ForceTrade with the same selections, then
                                // performs the same refresh as an accepted trade.
                                League.ForceTrade(Link.UserTeam, Team, UserPlayer, CpuPlayer, UserPick, CpuPick, null, null);
                                forceTradeDialog.Dismiss();
                                Toast.MakeText(view.Context, "Trade accepted", ToastLength.Short).Show();
                                TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                                TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
                                TradeUpdateTeamInfo();
                                TradeUpdateProgressValue(rosterEdition);
                                if (MainActivity.ActivePage != Enum.Page.Trade)
                                {
                                    MainActivity.Frag1.Push();
                                    MainActivity.Frag2.Push();
                                }
                            };
                            dismissButton.Click += delegate
                            {
                                forceTradeDialog.Dismiss();
                            };
                        }
                        else
                        {
                            Toast.MakeText(view.Context, "Trade denied", ToastLength.Short).Show();
                        }
                    }
                }
                else if (rosterEdition && CpuPlayer.Count + CpuPick.Count + UserPlayer.Count + UserPick.Count > 0)
                {
                    // Both team IDs are captured before any move, so the moves use the teams shown
                    // when the button was pressed. CPU-side items go to the top team and user-side
                    // items go to the bottom team.
                    int topTeamID = TopTeam.ID;
                    int bottomTeamID = Team.ID;
                    foreach (Player player in CpuPlayer)
                    {
                        RosterMovePlayer(player, topTeamID);
                    }
                    foreach (Pick pick in CpuPick)
                    {
                        RosterMovePick(pick, topTeamID);
                    }
                    foreach (Player player in UserPlayer)
                    {
                        RosterMovePlayer(player, bottomTeamID);
                    }
                    foreach (Pick pick in UserPick)
                    {
                        RosterMovePick(pick, bottomTeamID);
                    }
                    Toast.MakeText(view.Context, "Trade confirmed", ToastLength.Short).Show();
                    // Unlike the trade path, this refresh does not recompute the progress value.
                    TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                    TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
                    TradeUpdateTeamInfo();
                }
            };

            // The top-team arrows step through teams sorted by city. In roster-editing mode, the
            // free-agent team is inserted and the list re-sorted, so it sits at its city's
            // position.
            homeLeftArrowText.Click += (object sender, EventArgs e) =>
            {
                List<Team> activeTeamList = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    activeTeamList.Insert(0, Link.FreeAgentTeam);
                    activeTeamList = activeTeamList.OrderBy(x => x.City).ToList();
                }
                // Steps left with wraparound. If this lands on the bottom team, it steps once
                // more, wrapping again. Example with three teams: from index 0 it moves to 2, and
                // if that is the bottom team it settles on 1.
                if (TopSelectedTeamIndex > 0)
                {
                    TopSelectedTeamIndex--;
                }
                else
                {
                    TopSelectedTeamIndex = activeTeamList.Count - 1;
                }
                if (activeTeamList[TopSelectedTeamIndex].ID == Team.ID)
                {
                    TopSelectedTeamIndex--;
                    if (TopSelectedTeamIndex < 0)
                    {
                        TopSelectedTeamIndex = activeTeamList.Count - 1;
                    }
                }
                // The choice is stored in LastTopTeam. The home header and home card list are then
                // rebuilt.
                LastTopTeam = activeTeamList[TopSelectedTeamIndex];
                TradeUpdateAwayTeamInfo();
                TradeUpdateHomeTextViews(homeTeamContent, homeTeam, HomeTeamInfo, homeLeftArrowText, homeRightArrowText);
                TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
            };

            homeRightArrowText.Click += (object sender, EventArgs e) =>
            {
                List<Team> activeTeamList = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    activeTeamList.Insert(0, Link.FreeAgentTeam);
                    activeTeamList = activeTeamList.OrderBy(x => x.City).ToList();
                }
                // Same wraparound as the left arrow, moving forward. The last index wraps to 0,
                // and the bottom team is skipped.
                if (TopSelectedTeamIndex < activeTeamList.Count - 1)
                {
                    TopSelectedTeamIndex++;
                }
                else
                {
                    TopSelectedTeamIndex = 0;
                }
                if (activeTeamList[TopSelectedTeamIndex].ID == Team.ID)
                {
                    TopSelectedTeamIndex++;
                    if (TopSelectedTeamIndex > activeTeamList.Count - 1)
                    {
                        TopSelectedTeamIndex = 0;
                    }
                }
                LastTopTeam = activeTeamList[TopSelectedTeamIndex];
                TradeUpdateAwayTeamInfo();
                TradeUpdateHomeTextViews(homeTeamContent, homeTeam, HomeTeamInfo, homeLeftArrowText, homeRightArrowText);
                TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
            };

            // The bottom-team arrows use selectedTeamIndex and skip TopTeam. They refresh the
            // value bar through the LayoutFactory.valueBar field rather than the method's
            // parameter.
            rightArrowText.Click += (object sender, EventArgs e) =>
            {
                List<Team> activeTeamList = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    activeTeamList.Insert(0, Link.FreeAgentTeam);
                    activeTeamList = activeTeamList.OrderBy(x => x.City).ToList();
                }
                if (selectedTeamIndex < activeTeamList.Count - 1)
                {
                    selectedTeamIndex++;
                }
                else
                {
                    selectedTeamIndex = 0;
                }
                if (activeTeamList[selectedTeamIndex].ID == TopTeam.ID)
                {
                    selectedTeamIndex++;
                    if (selectedTeamIndex > activeTeamList.Count - 1)
                    {
                        selectedTeamIndex = 0;
                    }
                }
                // The choice is stored in LastBottomTeam before the away header and away card list
                // are rebuilt.
                LastBottomTeam = activeTeamList[selectedTeamIndex];
                TradeUpdateHomeTeamInfo();
                TradeUpdateOtherTeamTextViews(awayTeamContent, awayTeam, AwayTeamInfo, leftArrowText, rightArrowText, LayoutFactory.valueBar, rosterEdition);
                TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
            };

            leftArrowText.Click += (object sender, EventArgs e) =>
            {
                List<Team> activeTeamList = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    activeTeamList.Insert(0, Link.FreeAgentTeam);
                    activeTeamList = activeTeamList.OrderBy(x => x.City).ToList();
                }
                // Steps backward, wrapping from 0 to the last index, then steps past TopTeam if it
                // lands there.
                if (selectedTeamIndex > 0)
                {
                    selectedTeamIndex--;
                }
                else
                {
                    selectedTeamIndex = activeTeamList.Count - 1;
                }
                if (activeTeamList[selectedTeamIndex].ID == TopTeam.ID)
                {
                    selectedTeamIndex--;
                    if (selectedTeamIndex < 0)
                    {
                        selectedTeamIndex = activeTeamList.Count - 1;
                    }
                }
                LastBottomTeam = activeTeamList[selectedTeamIndex];
                TradeUpdateHomeTeamInfo();
                TradeUpdateOtherTeamTextViews(awayTeamContent, awayTeam, AwayTeamInfo, leftArrowText, rightArrowText, LayoutFactory.valueBar, rosterEdition);
                TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
            };
        }

        /// <summary>
        /// Works on a copy assigned to the target team. For custom players, the original's TeamID
        /// is also updated. Edits are saved and kept in League lists keyed by player ID.
        /// </summary>
        private static void RosterMovePlayer(Player player, int teamID)
        {
            Player copy = player.Copy();
            copy.TeamID = teamID;
            // A player leaving free agency gets a new contract built from the asking salary and
            // length computed by GetAskContract.
            if (player.TeamID == Link.FreeAgentID)
            {
                player.GetAskContract();
                copy.Contract = new Contract(teamID, player.AskingContract.Salary, player.AskingContract.Lenght);
            }
            // A player moved to free agency gets Contract(100, 0, 0), replacing any contract set
            // above.
            if (teamID == Link.FreeAgentID)
            {
                copy.Contract = new Contract(100, 0, 0);
            }
            bool isGoalie = copy.Position == Hockey_Legacy_2.Enumerable.Position.G;
            // Serializes through the Goalie or Skater ToText, chosen by position. That text is
            // both what is saved and what is compared below.
            string text = isGoalie ? ((Goalie)copy).ToText() : ((Skater)copy).ToText();
            if (copy.Custom)
            {
                player.TeamID = teamID;
                // Custom players are saved with a "1;" prefix and inserted or replaced in
                // League.CustomPlayer by ID.
                SaveUtil.WriteCustomPlayer("1;" + text);
                int index = League.CustomPlayer.FindIndex(x => x.ID == copy.ID);
                if (index < 0)
                {
                    League.CustomPlayer.Add(copy);
                }
                else
                {
                    League.CustomPlayer[index] = copy;
                }
            }
            else
            {
                // Stock players are compared with their base-list text. First throws if the ID is
                // missing from GoalieList or SkaterList.
                string original = isGoalie
                    ? Link.GoalieList.First(x => x.ID == copy.ID).ToText()
                    : Link.SkaterList.First(x => x.ID == copy.ID).ToText();
                if (original != text)
                {
                    // A changed stock player is saved with a "2;" prefix and inserted or replaced
                    // in League.EditedPlayer.
                    SaveUtil.WriteCustomPlayer("2;" + text);
                    int index = League.EditedPlayer.FindIndex(x => x.ID == copy.ID);
                    if (index < 0)
                    {
                        League.EditedPlayer.Add(copy);
                    }
                    else
                    {
                        League.EditedPlayer[index] = copy;
                    }
                }
                else
                {
                    // If the move brings the player back to the base text, the edit record and its
                    // saved entry are removed, so no edit remains.
                    League.EditedPlayer.RemoveAll(x => x.ID == copy.ID);
                    SaveUtil.DeleteCustomPlayer(copy.ID);
                }
            }
        }

        /// <summary>
        /// Same pattern as RosterMovePlayer for picks. The copy gets the new owner, and its text is
        /// compared with the PickList entry; First throws if the ID is absent.
        /// </summary>
        private static void RosterMovePick(Pick pick, int ownerID)
        {
            Pick copy = pick.Copy();
            copy.Owner = ownerID;
            string text = copy.ToText();
            if (Link.PickList.First(x => x.ID == copy.ID).ToText() != text)
            {
                // A differing pick is saved and marked Edited, then inserted or replaced in
                // League.EditedPick by ID.
                SaveUtil.WriteCustomPick(text);
                copy.Edited = true;
                int index = League.EditedPick.FindIndex(x => x.ID == copy.ID);
                if (index < 0)
                {
                    League.EditedPick.Add(copy);
                }
                else
                {
                    League.EditedPick[index] = copy;
                }
            }
            else
            {
                // A pick back in its base state has its edit record and saved entry removed.
                League.EditedPick.RemoveAll(x => x.ID == copy.ID);
                SaveUtil.DeleteCustomPick(copy.ID);
            }
        }
    }
}
