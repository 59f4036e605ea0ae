/*
 * Reacts to events raised while the office simulation advances a day. It rewrites playoff entries
 * in the calendar adapter, shows contract answers, and turns a trade notification into a modal
 * offer dialog. The methods share static state. AdapterCalendar.Data is indexed in parallel with
 * Link.DayList. PauseSim is set to true whenever a dialog needs the user's input.
 * NotificationStack holds the open trade dialog so that its buttons can pop it, and the trade
 * editor's static fields are filled before the Trade page is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using DesignLibrary_Tutorial.Fragments;

// # THE DIFFERENT LAYOUTS USED ARE CREATED HERE.

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Keeps the calendar in step with the user's playoff run. It blanks the remaining days
        /// once the user's current series is decided, and fills in every game of a new round's
        /// series. Only the first series in the round that involves the user is written.
        /// </summary>
        private static void OfficeSimPlayoff(Day yesterday)

        {
            // Picks the user's series in the current round that already has a winner, whether the
            // user won it or lost it. The result is null when the user is eliminated earlier, is
            // still playing, or is not in the round.
            var myPlayoff = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).FirstOrDefault(x => x.Winner != null && (x.Winner.ID == Link.UserTeamID || x.Looser.ID == Link.UserTeamID));

            if (myPlayoff != null)
            {

                // The series is over with fewer than 7 games played, for example after a 4-0
                // sweep. Any day after today that was reserved for it must no longer show a game.
                if (myPlayoff.Games.Count(x => !x.Simmed) == 0 && myPlayoff.Games.Count() < 7)
                {
                    Day newDay = null;
                    // The filter runs on a ToList copy, so the loop can replace rows of
                    // AdapterCalendar.Data while it walks them. Column 2 of each row is the day
                    // ID.
                    foreach (var item in AdapterCalendar.Data.Where(x => Convert.ToInt32(x[2]) > Link.Today.ID).ToList())
                    {
                        newDay = Link.DayList.First(x => x.ID == Convert.ToInt32(item[2]));
                        // The row is located by the day's index in Link.DayList, which relies on
                        // Data and DayList keeping the same order. The game text and opponent are
                        // cleared, and the old column 4 is carried over. The new row has 5
                        // columns, without the month column that playoff rows have.
                        AdapterCalendar.Data[Link.DayList.IndexOf(newDay)] = new string[] { newDay.Date.Day.ToString(), "", newDay.ID.ToString(), "", AdapterCalendar.Data[Link.DayList.IndexOf(newDay)][4] };
                    }
                    AdapterCalendar.NotifyDataSetChanged();
                }
            }

            // Series pairings exist only once the round has started, so the calendar rows for its
            // games can be built on the first day of the round.
            if (yesterday.NewPlayoffRound)
            {
                foreach (var series in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
                {
                    if (series.Higher.ID == Link.UserTeamID || series.Lower.ID == Link.UserTeamID)
                    {
                        foreach (var g in series.Games)
                        {
                            // The calendar day is matched by day and month only, not by year.
                            // First throws if no day in DayList matches a game date.
                            Day playGameday = Link.DayList.First(x => x.Date.Day == g.Date.Day && x.Date.Month == g.Date.Month);
                            string matchop = "";
                            // The opponent is whichever side of the series is not the user,
                            // regardless of who hosts a given game.
                            if (series.Higher.ID == Link.UserTeamID)
                            {
                                matchop = series.Lower.ShortCity;
                            }
                            else
                            {
                                matchop = series.Higher.ShortCity;
                            }
                            string matchStr = "";
                            // Home games read "vs" and road games read "@". For example, if the
                            // user is the higher seed and team ABC hosts the game, the row gets "@
                            // ABC" with opponent "ABC".
                            if (g.Home.ID == Link.UserTeamID)
                            {
                                matchStr = "vs " + g.Away.ShortCity;
                            }
                            else
                            {
                                matchStr = "@ " + g.Home.ShortCity;
                            }

                            // Playoff rows have 6 columns: day number, match text, day ID,
                            // opponent, an empty slot, and the month.
                            AdapterCalendar.Data[Link.DayList.IndexOf(playGameday)] = new string[] { playGameday.Date.Day.ToString(), matchStr, playGameday.ID.ToString(), matchop, "", playGameday.Date.Month.ToString() };

                            // The small calendar holds one month, indexed by day of month minus
                            // one, so the 15th goes to slot 14. Games in other months are left out
                            // of mItems. The full calendar uses the same DayList index as Data.
                            if (AdapterCalendar.SmallVersion)
                            {
                                if (playGameday.Date.Month == AdapterCalendar.ActiveMonth)
                                {
                                    AdapterCalendar.mItems[playGameday.Date.Day - 1] = new string[] { playGameday.Date.Day.ToString(), matchStr, playGameday.ID.ToString(), matchop, "", playGameday.Date.Month.ToString()};
                                }
                            }
                            else
                            {
                                AdapterCalendar.mItems[Link.DayList.IndexOf(playGameday)] = new string[] { playGameday.Date.Day.ToString(), matchStr, playGameday.ID.ToString(), matchop, "", playGameday.Date.Month.ToString() };
                            }


                            
                        }
                        // One refresh covers all the games written above. The early return stops
                        // the scan, since the user plays at most one series per round.
                        AdapterCalendar.NotifyDataSetChanged();
                        return;
                    }
                }
            }
  
    
        }

        /// <summary>
        /// Answers marked "false" are kept and flipped to "true", so each one is held back for one
        /// call and shown on the next. Answers already marked "true" are shown now if notifications
        /// are on, and removed either way.
        /// </summary>
        private static void OfficeSimContractAnswer()
        {
            // Column 3 of each answer is compared as text. An entry holding any other value lands
            // in neither list and is dropped by the Clear below.
            var trueSign = League.ContractAnswer.Where(x => x[3] == "true").ToList();
            var falseSign = League.ContractAnswer.Where(x => x[3] == "false").ToList();
            foreach (var item in falseSign)
            {
                item[3] = "true";
            }
            // PauseSim stops the simulation while the dialog is open. When ContractNotification is
            // off, the "true" answers are still discarded without being shown.
            if (trueSign.Count > 0 && League.GameConfig.ContractNotification)
            {
                PauseSim = true;
                new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, new List<Button>(), trueSign.ToList()).Show();
            }
            // The list is rebuilt to hold only the deferred answers, which were re-marked "true"
            // above.
            League.ContractAnswer.Clear();
            League.ContractAnswer.AddRange(falseSign);
        }


        /// <summary>
        /// Set to true only while the Edit button's PageSwitch call runs, and reset right after it.
        /// Code that runs during that call can therefore tell it was opened from a trade offer.
        /// </summary>
        public static bool EditTrade { get; set; }
        /// <summary>
        /// Create and Open the Trade Dialog
        /// </summary>
        private static void OfficeSimTrade()

        {
            // First throws if no trade notification exists for today, so this runs only on days
            // flagged with a trade. The alert is removed before it is checked, so an invalid offer
            // is discarded without being shown.
            var alert = Link.Notifications.First(x => x.DayID == Link.Today.ID && x.IsTrade);
            League.Notifications.Remove(alert);

            if (alert.IsValid())
            {
                PauseSim = true;


                var awayTeam = alert.AwayTeam;
                var userPlayer = alert.UserPlayer;
                var userPick = alert.UserPick;
                var awayPlayer = alert.AwayPlayer;
                var awayPick = alert.AwayPick;
                // The dialog body is a vertical container. Its first child is a header row with
                // the two team names, each taking half the width through a weight of 0.5 out of
                // WeightSum 1.
                LinearLayout scroll = new LinearLayout(Fragment1.LaView.Context);
                scroll.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                scroll.SetPadding(20, 20, 20, 20);
                scroll.Orientation = Orientation.Vertical;

                LinearLayout tLay = new LinearLayout(Fragment1.LaView.Context);
                tLay.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                tLay.Orientation = Orientation.Horizontal;
                tLay.WeightSum = 1;

                TextView tvTeam = new TextView(Fragment1.LaView.Context);
                tvTeam.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f);
                tvTeam.SetBackgroundColor(Link.PrimaryColor);
                tvTeam.SetTextColor(Color.White);
                tvTeam.SetPadding(15, 5, 0, 5);
                tvTeam.Text = Link.UserTeam.City.ToUpper();
                TextView tvAway = new TextView(Fragment1.LaView.Context);
                tvAway.Gravity = GravityFlags.Right;
                tvAway.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f);
                // The away header uses entry 1 of the colours returned for the away team.
                tvAway.SetBackgroundColor(Link.GetTeamColor(awayTeam.ID)[1]);
                tvAway.SetTextColor(Color.White);
                tvAway.SetPadding(0, 5, 15, 5);
                tvAway.Text = awayTeam.City.ToUpper();

                tLay.AddView(tvTeam);
                tLay.AddView(tvAway);
                scroll.AddView(tLay);

                // Both sides always show exactly five rows. Items past the fifth are not listed,
                // and rows without an item stay blank.
                TextView[] leftText = new TextView[5];
                TextView[] rightText = new TextView[5];
                TextView tvuser = null;
                TextView tvaway = null;
                LinearLayout player = null;
                Color bg = Color.White;
                // The ID lists hold players only. Players are added to the display lists before
                // picks, so row i is a player exactly when i < the ID count, and the click
                // handlers below rely on this.
                List<int> userId = new List<int>(5);
                List<int> awayId = new List<int>(5);
                List<string> list1 = new List<string>();
                List<string> list2 = new List<string>();
                foreach (var pl in userPlayer)
                {

                    list1.Add(pl.ShortFirstName + pl.LastName + " (" + pl.Overall + ")");
                    userId.Add(pl.ID);
                }
                foreach (var pck in userPick)
                {
                    list1.Add(pck.ToString());
                }
                foreach (var pl in awayPlayer)
                {
                    list2.Add(pl.ShortFirstName + pl.LastName + " (" + pl.Overall + ")");
                    awayId.Add(pl.ID);
                }
                foreach (var pck in awayPick)
                {
                    list2.Add(pck.ToString());
                }

                // Rows alternate between two light shades, starting with the first shade on row 0.
                for (int i = 0; i < 5; i++)
                {
                    if (i % 2 == 0)
                        bg = new Color(239, 239, 231);
                    else
                        bg = new Color(246, 247, 239);


                    player = new LinearLayout(Fragment1.LaView.Context);
                    player.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                    player.Orientation = Orientation.Horizontal;
                    player.WeightSum = 1;
                    tvuser = new TextView(Fragment1.LaView.Context);
                    tvuser.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f);
                    tvuser.SetBackgroundColor(bg);
                    tvuser.SetTextColor(Color.Black);
                    tvuser.SetPadding(15, 5, 0, 5);
                    if (i < list1.Count)
                        tvuser.Text = list1[i];
                    leftText[i] = tvuser;

                    tvaway = new TextView(Fragment1.LaView.Context);
                    tvaway.Gravity = GravityFlags.Right;
                    tvaway.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f);
                    tvaway.SetBackgroundColor(bg);
                    tvaway.SetTextColor(Color.Black);
                    tvaway.SetPadding(0, 5, 15, 5);
                    if (i < list2.Count)
                        tvaway.Text = list2[i];
                    rightText[i] = tvaway;
                    player.AddView(tvuser);
                    player.AddView(tvaway);
                    scroll.AddView(player);
                }
                // The bar percentage is the user's share of the combined value, and negative
                // totals are clamped first. For example, 30 against 70 gives 30%. -10 against 40
                // sets sum to 0 for 0%. 40 against -10 sets sum to x0 = 30 for 100%. -20 against
                // -30 sets sum to -30 out of -50 for 60%.
                var sum = userPlayer.Sum(x => x.Value) + userPick.Sum(x => x.Value);
                var awaysum = awayPlayer.Sum(x => x.Value) + awayPick.Sum(x => x.Value);
                var x0 = sum + awaysum;

                if (sum < 0 && awaysum >= 0)
                    sum = 0;
                else if (sum >= 0 && awaysum < 0)
                    sum = x0;
                else if (sum < 0 && awaysum < 0)
                    sum = awaysum;


                var tvl = new LinearLayout(Fragment1.LaView.Context);
                // An empty 30-pixel-high row spaces the player rows from the value bar.
                tvl.LayoutParameters = new LinearLayout.LayoutParams(-1, 30);
                scroll.AddView(tvl);

                // A zero total would divide by zero, so the bar is set to 50 instead. The bar
                // receives the container, the percentage, the primary colour, and both short city
                // labels.
                if (!League.GameConfig.HideTradeValue)
                    new LinearProgressBar(Fragment1.LaView.Context, scroll, x0 == 0 ? 50 : Convert.ToInt32((float)sum / (float)x0 * (float)100), Link.PrimaryColor, Link.UserTeam.ShortCity, awayTeam.ShortCity);

                var buttonList = new List<Button>();
                Button decline = new Button(Fragment1.LaView.Context);
                decline.Text = "DECLINE";
                decline.SetTextColor(Link.PrimaryColor);
                decline.SetBackgroundColor(Color.White);
                // Accept and Edit each get their own rounded GradientDrawable instead of sharing
                // one, because a drawable instance carries state tied to the view it is set on.
                GradientDrawable gd = new GradientDrawable();
                gd.SetShape(ShapeType.Rectangle);
                gd.SetColor(Link.PrimaryColor);
                gd.SetCornerRadius(45);

                Button accept = new Button(Fragment1.LaView.Context);
                accept.Text = "Accept";
                accept.SetTextColor(Color.White);
                accept.Background = gd;

                gd = new GradientDrawable();
                gd.SetShape(ShapeType.Rectangle);
                gd.SetColor(Link.PrimaryColor);
                gd.SetCornerRadius(45);

                Button edit = new Button(Fragment1.LaView.Context);
                edit.Text = "EDIT";
                edit.SetTextColor(Color.White);
                edit.Background = gd;

                // The order of the list is the order FlatDialog receives the buttons: Accept,
                // Edit, Decline.
                buttonList.Add(accept);
                buttonList.Add(edit);
                buttonList.Add(decline);

                // The dialog is pushed onto NotificationStack so that the handlers below can pop
                // it. Making it non-cancelable means it can only be closed through its buttons.
                FlatDialog editDialog = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, "TRADE OFFER", "", scroll);
                editDialog.Show();
                NotificationStack.Push(editDialog);
                editDialog.SetCancelable(false);
                editDialog.SetCanceledOnTouchOutside(false);

                decline.Click += delegate
                {
                    NotificationStack.Pop();
                    editDialog.Dismiss();
                };

                // The dialog is re-read from the top of NotificationStack, on the assumption that
                // this dialog is still the top entry.
                accept.Click += delegate
                {
                    editDialog = NotificationStack.Pop();
                    try
                    {
                        // The two null arguments are passed as-is to League.Trade. If the trade
                        // throws, the error is uploaded with the day and away team, then rethrown.
                        // In that case the dialog has been popped but not dismissed.
                        League.Trade(Link.UserTeam, awayTeam, userPlayer, awayPlayer, userPick, awayPick, null, null);
                    }
                    catch (Exception e)
                    {
                        
                        Link.FirebaseHelper.UploadError(Link.LastLoadSave, "Day: " + League.DayID + " away team: " + awayTeam.ShortCity, "League.Trade.ObjNotSet");
                        throw e;
                    }
                    editDialog.Dismiss();
                };

                // Copies the offer into the trade editor's static fields. ToList gives the editor
                // its own lists, so edits do not change the alert's collections.
                edit.Click += delegate
                {
                    Team = awayTeam;
                    LastBottomTeam = awayTeam;
                    UserPlayer = userPlayer.ToList();
                    UserPick = userPick.ToList();
                    CpuPlayer = awayPlayer.ToList();
                    CpuPick = awayPick.ToList();
                    var t_list = Link.TeamList.OrderBy(x => x.City).ToList();
                    LastBottomTeam = awayTeam;
                    // The index is looked up in the team list sorted by city, so it matches a
                    // city-ordered team picker.
                    selectedTeamIndex = t_list.IndexOf(awayTeam);

                    EditTrade = true;
                    MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone, null, ViewStates.Gone, false);
                    EditTrade = false;




                    editDialog.Dismiss();
                };

                // Each away row opens the player card for the player at that row, with the player
                // ID as text under extra key "0". Rows holding picks, and blank rows, fail the
                // index check and do nothing.
                rightText[0].Click += delegate
                {
                    if (0 <= awayId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", awayId[0].ToString());
                        act.StartActivity(inte);
                    }
                };

                rightText[1].Click += delegate
                {
                    if (1 <= awayId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", awayId[1].ToString());
                        act.StartActivity(inte);
                    }
                };
                rightText[2].Click += delegate
                {
                    if (2 <= awayId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", awayId[2].ToString());
                        act.StartActivity(inte);
                    }
                };
                rightText[3].Click += delegate
                {
                    if (3 <= awayId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", awayId[3].ToString());
                        act.StartActivity(inte);
                    }
                };
                rightText[4].Click += delegate
                {
                    if (4 <= awayId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", awayId[4].ToString());
                        act.StartActivity(inte);
                    }
                };
                // The user's side uses the same scheme with userId: row i opens a card only when a
                // user player sits at index i.
                leftText[0].Click += delegate 
                {
                    if (0 <= userId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", userId[0].ToString());
                        act.StartActivity(inte);
                    }
                };
                leftText[1].Click += delegate
                {
                    if (1 <= userId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", userId[1].ToString());
                        act.StartActivity(inte);
                    }
                };
                leftText[2].Click += delegate
                {
                    if (2 <= userId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", userId[2].ToString());
                        act.StartActivity(inte);
                    }
                };
                leftText[3].Click += delegate
                {
                    if (3 <= userId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", userId[3].ToString());
                        act.StartActivity(inte);
                    }
                };
                leftText[4].Click += delegate
                {
                    if (4 <= userId.Count - 1)
                    {
                        var act = Fragment1.LaView.Context;
                        var inte = new Intent(act, typeof(PlayerCardActivity));
                        inte.PutExtra("0", userId[4].ToString());
                        act.StartActivity(inte);
                    }
                };
            }



        }
    }
}
