/*
 * Builds the Android view trees for the trade, statistics and contract screens, reading and
 * writing LayoutFactory's shared static state such as the trade lists, the selected teams and
 * ClickedIndex. The two CreateTeamHolder overloads build vertical cards with an image on top and
 * centred text below: one for listed players or picks, one for teams. BuildTeamTradeCard stacks
 * player cards and resets the trade state when the lower list is the user's own team. The three
 * BuildViewFor methods turn a string[,] into rows of weighted TextViews; the playoff and see-teams
 * variants also open a player card when a row is clicked. BuildLayoutForContractsCells makes
 * contract cards whose click runs a chain of checks and then opens a buyout, RFA or contract
 * screen.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Builds one card for a listed player, pick or add slot. In roster edition it does not
        /// draw detail lines; instead it attaches click and long-click handlers to the ListedCard's
        /// add-button events, and these handlers drive the trade screen. The isTop parameter is not
        /// read; the side comes from l.IsTop.
        /// </summary>
        public static View CreateTeamHolder(ListedCard l, bool rosterEdition, View view, bool isUser = false, bool isTop = false)
        {
            // -1 and -2 are the Android MatchParent and WrapContent values, so the card fills the
            // parent's width and wraps its content in height.
            LinearLayout layout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
            };
            layout.SetGravity(GravityFlags.Center);
            layout.Orientation = Orientation.Vertical;
            layout.SetPadding(0, 0, 0, 16);
            // TryAddingImage is cast to ImageView, so it must return an ImageView for every card
            // type or the cast throws. The image gets a fixed height of 470 pixels and is
            // centre-cropped to fill it.
            ImageView toAdd = (ImageView)TryAddingImage(l);
            toAdd.LayoutParameters = new LinearLayout.LayoutParams(-1, 470);
            toAdd.SetPadding(10, 0, 10, 0);
            ((LinearLayout.LayoutParams)toAdd.LayoutParameters).SetMargins(0, 0, 0, 8);
            layout.AddView(toAdd);
            toAdd.SetScaleType(ImageView.ScaleType.CenterCrop);
            LinearLayout buttonContainer = new LinearLayout(view.Context);
            buttonContainer.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            buttonContainer.Orientation = Orientation.Vertical;
            buttonContainer.SetPadding(0, 0, 0, 50);
            TextView textView = new TextView(view.Context);
            textView.TextAlignment = TextAlignment.Center;
            textView.Text = l.TopLeft;
            ((TextView)textView).SetTextColor(Android.Graphics.Color.Black);
            ((TextView)textView).SetTextSize(Android.Util.ComplexUnitType.Sp, 30);
            textView.SetPadding(16, 0, 16, 0);
            buttonContainer.AddView(textView);
            // Cards that are not real get the transparent background drawable and a 20-pixel
            // margin around the text block. A later SetBackgroundColor for the user's side
            // replaces this background.
            if (!l.IsReal)
            {
                layout.SetBackgroundResource(Resource.Drawable.layouttransparent);
                ((LinearLayout.LayoutParams)buttonContainer.LayoutParameters).SetMargins(20, 20, 20, 20);
            }
            // buttonLine is always passed to ButtonFactory further down, but it is only attached
            // to the card for an unlisted pick.
            RelativeLayout buttonLine = new RelativeLayout(view.Context);
            bool hasRelative = false;
            buttonLine.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            // Add cards get neither detail lines nor trade handlers, and ButtonFactory is not
            // called for them.
            if (!l.IsAddCard)
            {
                // Outside roster edition the card shows BottomLeft and BottomRight as two centred
                // lines under the title.
                if (!rosterEdition)
                {
                    TextView textView2 = new TextView(view.Context);
                    textView2.TextAlignment = TextAlignment.Center;
                    textView2.Text = l.BottomLeft;
                    ((TextView)textView2).SetTextColor(Android.Graphics.Color.Black);
                    textView2.SetPadding(16, 0, 16, 0);
                    buttonContainer.AddView(textView2);

                    TextView textView3 = new TextView(view.Context);
                    textView3.TextAlignment = TextAlignment.Center;
                    textView3.Text = l.BottomRight;
                    ((TextView)textView3).SetTextColor(Android.Graphics.Color.Black);
                    textView3.SetPadding(16, 0, 16, 0);
                    buttonContainer.AddView(textView3);
                }
                else
                {
                    // A top card belongs to the CPU side of the trade: its handlers use
                    // CpuPlayerLC, CpuPick, CpuPlayer and Team.ID. The else branch mirrors it for
                    // the user side with UserPlayerLC, UserPick, UserPlayer and TopTeam.ID.
                    if (l.IsTop)
                    {
                        // A click opens the secondary list page. It records which card was tapped
                        // and which team owns it, and GetTradeList then reads those shared
                        // statics, so both must be set before the call.
                        l.AddButtonClick += (sender, e) =>
                        {
                            MainActivity.SecondaryPageOpen = true;
                            MainActivity.SetSearchBarVisibility(true);
                            // FindIndex returns -1 when no entry in CpuPlayerLC has this card's
                            // ID, the same value used for add cards.
                            ClickedIndex = l.IsAddCard ? -1 : CpuPlayerLC.FindIndex(x => x.ID == l.ID);
                            teamClickedID = Team.ID;
                            GetTradeList(view, rosterEdition);
                        };
                        // A long click takes the card out of the pending trade. Picks and players
                        // are kept in separate lists, so IsPick chooses the list. GetTrade then
                        // rebuilds the trade view, and the team info and progress value are
                        // refreshed from the new lists.
                        l.AddButtonLongClick += (sender, e) =>
                        {
                            if (l.IsPick)
                            {
                                TradeRemovePlayer(CpuPick, l);
                            }
                            else
                            {
                                TradeRemovePlayer(CpuPlayer, l);
                            }
                            GetTrade(view, rosterEdition);
                            TradeUpdateTeamInfo();
                            TradeUpdateProgressValue(rosterEdition);
                        };
                    }
                    else
                    {
                        // Same as the top branch, but the index is looked up in UserPlayerLC and
                        // the owning team is TopTeam.
                        l.AddButtonClick += (sender, e) =>
                        {
                            MainActivity.SecondaryPageOpen = true;
                            MainActivity.SetSearchBarVisibility(true);
                            ClickedIndex = l.IsAddCard ? -1 : UserPlayerLC.FindIndex(x => x.ID == l.ID);
                            teamClickedID = TopTeam.ID;
                            GetTradeList(view, rosterEdition);
                        };
                        // A long click removes the card from UserPick or UserPlayer and then
                        // refreshes the trade view, the team info and the progress value in the
                        // same order as on the CPU side.
                        l.AddButtonLongClick += (sender, e) =>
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
                }
                // A pick shows its button row only when Alert.PickContract holds no entry with the
                // same pick ID. The row is added before buttonContainer, so it sits between the
                // image and the text.
                if (l.IsPick)
                {
                    if (Alert.PickContract.Count(x => x.ID == l.Pick.ID) == 0)
                    {
                        hasRelative = true;
                        layout.AddView(buttonLine);
                    }
                }

            }
            // For a card that is neither a player nor a pick, the title gets zero height and the
            // whole weight of 3 out of 3. The cast works because adding the title to the
            // LinearLayout gave it LinearLayout params.
            if (l.IsPlayer == false && l.IsPick == false)
            {
                buttonContainer.WeightSum = 3;
                ((LinearLayout.LayoutParams)textView.LayoutParameters).Height = 0;
                ((LinearLayout.LayoutParams)textView.LayoutParameters).Weight = 3;
            }
            // On the user's side the card is painted in the first jersey colour, replacing any
            // transparent background set above.
            if (isUser)
                layout.SetBackgroundColor(Link.FirstJersey);
            // ButtonFactory is given the current activity's Button and buttonLine for every
            // non-add card, whether or not buttonLine was attached.
            if (!l.IsAddCard)
            {
                Link.ButtonFactory(new Button(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity), buttonLine, null, l);
            }
            // When the button row is shown, the text block gets a 100-pixel bottom margin so there
            // is room below it.
            if (hasRelative)
                ((LinearLayout.LayoutParams)buttonContainer.LayoutParameters).BottomMargin = 100;

            // The text block is added last, so it sits below the image and below any button row.
            layout.AddView(buttonContainer);
            return layout;
        }
        /// <summary>
        /// Adds a card for each entry in cardList in list order, then resets the trade if this is
        /// the non-user list and Team is the user's team.
        /// </summary>
        public static void BuildTeamTradeCard(LinearLayout parent, List<ListedCard> cardList, bool rosterEdition, View view, bool isUser = false, bool isTop = false)
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                parent.AddView(CreateTeamHolder(cardList[i], rosterEdition, view, isUser, isTop));
            }
            // When the team on the non-user list is the user's own team, any half-built trade is
            // dropped. Clearing happens after the cards are built, so the click handlers attached
            // above remain.
            if (!isUser && Team.ID == Link.UserTeamID)
            {
                // All four pending trade lists are emptied, so GetTrade below draws an empty
                // offer.
                CpuPick.Clear();
                CpuPlayer.Clear();
                UserPick.Clear();
                UserPlayer.Clear();
                UserTradeMessage.Text = "";
                CpuTradeMessage.Text = "";
                UserButton.Text = "TRADE BLOCK";
                UserButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_tradeoffer, 0, 0, 0);
                // GetTrade runs last so it reads the cleared lists and the reset button.
                GetTrade(view, rosterEdition);
            }
        }
        /// <summary>
        /// Holds the flag image of the most recent team card. Each call to the Team overload of
        /// CreateTeamHolder replaces it; the ListedCard overload uses its own local variable of the
        /// same name.
        /// </summary>
        private static ImageView toAdd;
        /// <summary>
        /// Builds a selectable card for one team in the trade team pickers. When team is toRemove
        /// it returns an empty 0 by 0 layout, so the caller can still add it without showing
        /// anything. The top flag chooses which side's selection a click updates.
        /// </summary>
        public static LinearLayout CreateTeamHolder(View view, Team team, bool top, bool rosterEdition, List<Team> teamList, LinearLayout scroll, Team toRemove, bool pop = true, bool isUser = false)
        {
            LinearLayout layout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
            };
            layout.SetGravity(GravityFlags.Center);
            layout.Orientation = Orientation.Vertical;
            // The flag view is stored in the static field before RefreshFlag fills it, so the
            // field always points at the last card built.
            toAdd = new ImageView(view.Context);
            toAdd.LayoutParameters = new LinearLayout.LayoutParams(-1, 470);
            toAdd.SetPadding(10, 0, 10, 0);
            ((LinearLayout.LayoutParams)toAdd.LayoutParameters).SetMargins(0, 0, 0, 8);
            layout.AddView(toAdd);
            toAdd.SetScaleType(ImageView.ScaleType.CenterCrop);
            LayoutFactory.RefreshFlag(toAdd, team);
            LinearLayout buttonContainer = new LinearLayout(view.Context);
            buttonContainer.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            buttonContainer.Orientation = Orientation.Vertical;
            buttonContainer.SetPadding(46, 0, 46, 50);
            TextView textView = new TextView(view.Context);
            textView.TextAlignment = TextAlignment.Center;
            textView.Text = team.ToString();
            ((TextView)textView).SetTextColor(Android.Graphics.Color.Black);
            ((TextView)textView).SetTextSize(Android.Util.ComplexUnitType.Sp, 35);
            textView.SetPadding(14, 0, 14, 0);
            textView.SetTypeface(null, TypefaceStyle.Bold);
            RelativeLayout buttonLine = new RelativeLayout(view.Context);
            // A null toRemove switches off the removal check, which keeps toRemove.ID from being
            // read on a null reference.
            bool toRemoveAside = true;
            if (toRemove == null)
                toRemoveAside = false;
            // The image and title built above are dropped in this case; only the empty 0 by 0
            // layout is returned.
            if (toRemoveAside && team.ID == toRemove.ID)
            {
                LinearLayout ll = new LinearLayout(view.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, 0)
                };
                return ll;
            }
            else
            {
                ((LinearLayout.LayoutParams)buttonContainer.LayoutParameters).BottomMargin = -50;
                // A negative bottom margin of -50 on the text block pulls it upward. Dimensions
                // are in pixels.
                TextView textView2 = new TextView(view.Context);
                textView2.TextAlignment = TextAlignment.Center;
                // DivisionID 0 gives " WEST - 0" with a leading space; any other value gives "EAST
                // - " followed by the ID, so 1 gives "EAST - 1".
                textView2.Text = team.DivisionID == 0 ? " WEST - " + team.DivisionID : "EAST - " + team.DivisionID;
                ((TextView)textView2).SetTextColor(Android.Graphics.Color.Black);
                textView2.SetPadding(16, 0, 16, 0);
                // The title is added here rather than when it was created, so it is only attached
                // on the branch that returns a visible card.
                buttonContainer.AddView(textView);
                buttonContainer.AddView(textView2);
                // The user's card gets 60 pixels of padding on every side; other cards are padded
                // only at the top and bottom.
                if (isUser)
                {
                    layout.SetPadding(60, 60, 60, 60);
                }
                else
                {
                    layout.SetPadding(0, 60, 0, 60);
                }
                // With pop false the card has no handlers and is display only.
                if (pop)
                {
                    // A long click opens the team card screen and passes the team ID as a string
                    // under the extra key "0".
                    layout.LongClick += (sender, e) =>
                    {
                        Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                        intent.PutExtra("0", (team.ID).ToString());
                        view.Context.StartActivity(intent);
                    };
                    // A click stores the chosen team and its position for its side, then clears
                    // that side's player list. Top cards pass false and bottom cards pass true to
                    // TradeClearPlayerList, and GetTrade then rebuilds the trade with the new
                    // team.
                    layout.Click += (sender, e) =>
                    {
                        // IndexOf returns -1 if team is not in teamList, and that -1 is stored as
                        // the selected index.
                        if (top)
                        {
                            LastTopTeam = team;
                            TopSelectedTeamIndex = teamList.IndexOf(team);
                            TradeClearPlayerList(view, scroll, false, rosterEdition);
                        }
                        else
                        {
                            LastBottomTeam = team;
                            selectedTeamIndex = teamList.IndexOf(team);
                            TradeClearPlayerList(view, scroll, true, rosterEdition);
                        }
                        GetTrade(view, rosterEdition);
                    };
                }
                layout.AddView(buttonContainer);
                return layout;
            }
        }
        /// <summary>
        /// Writes one horizontal row per first-dimension index of arrayData, each cell a centred
        /// TextView. arrayData must have at least six columns, because column 5 is compared with
        /// team.ShortCity.
        /// </summary>
        public static void BuildViewForNotGamePlayers(ViewGroup layout, string[,] arrayData,Team team)
        {
            // GetUpperBound is inclusive, so the loop uses <= and covers every row. An array with
            // no rows adds nothing.
            for (int i = 0; i <= arrayData.GetUpperBound(0); i++)
            {
                LinearLayout linearLayout = new LinearLayout(layout.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                };
                linearLayout.Orientation = Orientation.Horizontal;
                linearLayout.SetPadding(0, 3, 0, 3);

                // A "0" in column 0 marks a placeholder row: it is drawn light grey at 0.9 alpha.
                // Otherwise a row whose column 5 equals the team's ShortCity is highlighted.
                if (arrayData[i, 0] == "0")
                {
                    linearLayout.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    linearLayout.Alpha = 0.9f;
                }
                else if (arrayData[i, 5] == team.ShortCity)
                {
                    // Highlighted rows get 8 pixels of vertical padding instead of 3 and the first
                    // jersey colour as background.
                    linearLayout.SetPadding(0, 8, 0, 8);

                    linearLayout.SetBackgroundColor(Link.FirstJersey);
                }
                // Cells holding "0" or null get no TextView, so later cells move left and share
                // the row's width among fewer weights.
                for (int j = 0; j <= arrayData.GetUpperBound(1); j++)
                {
                    if (arrayData[i, j] == "0" || (arrayData[i,j] == null))
                        continue;
                    bool isLast = false;
                    if (j == arrayData.GetUpperBound(1))
                    {
                        isLast = true;
                    }
                    TextView textView2 = new TextView(linearLayout.Context);
                    // Width 0 with a weight divides the row among the cells: the last column gets
                    // 3 and every other cell 2.5. With six cells and none skipped the weights add
                    // up to 15.5, so the last column gets 3/15.5, about 19 percent.
                    textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (isLast ? 3f : (float)(2.5)));
                    textView2.Text = arrayData[i, j];
                    ((TextView)textView2).SetTextColor(Android.Graphics.Color.Black);
                    textView2.TextAlignment = TextAlignment.Center;
                    textView2.SetPadding(0, 3, 0, 3);
                    linearLayout.AddView(textView2);
                }
                layout.AddView(linearLayout);
            }
        }
        /// <summary>
        /// Builds per-player statistics rows with wider name columns. In roster edition,
        /// placeholder rows are left out. With seeTeams set, every row, and child c of a for the
        /// first row, opens that player's card using PlayerStatsDataTable.Holder.Id at the same row
        /// index, so those IDs must be in the same order as the rows of arrayData.
        /// </summary>
        public static void BuildViewForGamePlayer(ViewGroup layout, string[,] arrayData, ViewGroup a,bool isGoalie, bool isTop, bool rosterEdition, bool userTeam,Team team, bool seeTeams = false)
        {
            for (int i = 0; i <= arrayData.GetUpperBound(0); i++)
            {
                LinearLayout linearLayout = new LinearLayout(layout.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                };
                linearLayout.Orientation = Orientation.Horizontal;
                linearLayout.SetPadding(0, 3, 0, 3);
               
                // In roster edition a placeholder row is skipped before it is added. The loop
                // counter still advances, so later rows keep index i for their Holder.Id lookup.
                if (arrayData[i, 0] == "0")
                {
                    if (rosterEdition == false)
                    {
                        linearLayout.SetBackgroundColor(Android.Graphics.Color.LightGray);
                        linearLayout.Alpha = 0.9f;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (arrayData[i, 2] == team.ShortCity && !arrayData[i, 3].All(char.IsDigit))
                {
                    // A row is highlighted only when column 2 equals the team's ShortCity and
                    // column 3 is not made only of digits. All returns true for an empty string,
                    // so an empty column 3 does not highlight.
                    linearLayout.SetPadding(0, 8, 0, 8);
                    linearLayout.SetBackgroundColor(Link.FirstJersey);
                }
                for (int j = 0; j <= arrayData.GetUpperBound(1); j++)
                {
                    if (arrayData[i, j] == "0" || (arrayData[i, j] == null))
                        continue;
                    bool isLast = false;
                    // Outside see-teams mode, some columns counted back from the last one get
                    // weight 3: the last three columns plus the one 7 back on the top table or 8
                    // back on the other.
                    if(seeTeams == false)
                    { 
                        // With 12 columns (upper bound 11), the top table flags columns 11, 10, 9
                        // and 4; the other flags 11, 10, 9 and 3.
                        if (isTop)
                        {
                            if (j == arrayData.GetUpperBound(1) || j == arrayData.GetUpperBound(1) - 1 ||
                                j == arrayData.GetUpperBound(1) - 2 || j == arrayData.GetUpperBound(1) - 7)
                            {
                                isLast = true;
                            }
                        }
                        else
                        {
                            if (j == arrayData.GetUpperBound(1) || j == arrayData.GetUpperBound(1) - 1 ||
                                j == arrayData.GetUpperBound(1) - 2 || j == arrayData.GetUpperBound(1) - 8)
                            {
                                isLast = true;
                            }
                        }
                    }
                    else
                    {
                        isLast = false;
                    }
                    TextView textView2 = new TextView(linearLayout.Context);
                    // The fixed-column rules below replace the isLast weight. Column 1 gets 6.5,
                    // columns 4 to 7 get 2.3 and column 8 gets 2. So column 4, flagged on the top
                    // table in the 12-column example, ends up at 2.3, while column 3 on the other
                    // table keeps 3.
                    textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (isLast ? 3f : (float)(2.5)));
                    if (j == 1)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (float)(6.5));
                    }
                    else if (j == 4 || j == 5 || j == 6 || j == 7)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (float)(2.3));
                    }
                    else if (j == 8)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 2f);
                    }
                    textView2.Text = arrayData[i, j];
                    ((TextView)textView2).SetTextColor(Android.Graphics.Color.Black);
                    textView2.TextAlignment = TextAlignment.Center;
                    textView2.SetPadding(0,3,0,3);
                    linearLayout.AddView(textView2);
                }
                // See-teams mode makes each row open the player card for its row.
                if (seeTeams)
                {
                    // The counter is copied because a C# for loop shares one variable across
                    // iterations; without the copy, every handler would read the final value of i.
                    int index = i;
                    // a must have the skater target at child 0 and the goalie target at child 1.
                    // These casts throw if the child is missing or is not a ViewGroup.
                    ViewGroup c = isGoalie ? (ViewGroup)a.GetChildAt(1) : (ViewGroup)a.GetChildAt(0);
                    // Only this single statement depends on the if, so c gets exactly one handler,
                    // the one for row 0. The row click below is attached for every row.
                    if (index == 0)
                    c.Click += (sender, e) =>
                    {
                        Intent intent = new Intent(layout.Context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", PlayerStatsDataTable.Holder.Id[index].ToString());
                        layout.Context.StartActivity(intent);
                    };
                    linearLayout.Click += (sender, e) =>
                    {
                        Intent intent = new Intent(layout.Context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", PlayerStatsDataTable.Holder.Id[index].ToString());
                        layout.Context.StartActivity(intent);
                    };
                    // For a highlighted row, the row's own padding is removed and 8 pixels of
                    // vertical padding are put on c.
                    if (arrayData[i, 2] == team.ShortCity && !arrayData[i, 3].All(char.IsDigit))
                    {
                        linearLayout.SetPadding(0, 0, 0, 0);
                        c.SetPadding(0, 8, 0, 8);
                    }
                }
                layout.AddView(linearLayout);
            }
        }
        /// <summary>
        /// Playoff variant of BuildViewForGamePlayer. It always uses the column weights of the
        /// non-see-teams mode and always attaches the click handlers. Only as many rows are shown
        /// as there are goalies or skaters with playoff stats for thisSeason.
        /// </summary>
        public static void BuildViewForGamePlayerPO(ViewGroup layout, string[,] arrayData, ViewGroup a, bool isGoalie, bool isTop, bool rosterEdition, bool userTeam, Team team, string thisSeason)
        {
            for (int i = 0; i <= arrayData.GetUpperBound(0); i++)
            {
                LinearLayout linearLayout = new LinearLayout(layout.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                };
                linearLayout.Orientation = Orientation.Horizontal;
                linearLayout.SetPadding(0, 3, 0, 3);
                // A row is skipped when the number of players whose YearPOStats is set, has more
                // than zero games played and belongs to thisSeason is at most i. With 5 such
                // skaters, rows 0 to 4 are shown and row 5 onward is skipped. The count is
                // recomputed for every row.
                if (isGoalie)
                {
                    if (Link.GoalieList.Where(x => x.YearPOStats != null && x.YearPOStats.GamePlayed > 0 && x.YearPOStats.Season == thisSeason).Count() <= i)
                        continue;
                }
                else
                {
                    if (Link.SkaterList.Where(x => x.YearPOStats != null && x.YearPOStats.GamePlayed > 0 && x.YearPOStats.Season == thisSeason).Count() <= i)
                        continue;
                }
                // Placeholder rows follow the same rules as in BuildViewForGamePlayer: grey
                // outside roster edition, left out in roster edition.
                if (arrayData[i, 0] == "0")
                {
                    if (rosterEdition == false)
                    {
                        linearLayout.SetBackgroundColor(Android.Graphics.Color.LightGray);
                        linearLayout.Alpha = 0.9f;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (arrayData[i, 2] == team.ShortCity && !arrayData[i, 3].All(char.IsDigit))
                {
                    linearLayout.SetPadding(0, 8, 0, 8);
                    linearLayout.SetBackgroundColor(Link.FirstJersey);
                }
                for (int j = 0; j <= arrayData.GetUpperBound(1); j++)
                {
                    if (arrayData[i, j] == "0" || (arrayData[i, j] == null))
                        continue;
                    // Same weight selection as the non-see-teams branch of BuildViewForGamePlayer,
                    // and the fixed-column overrides below win in the same way.
                    bool isLast;
                    if (isTop)
                    {
                        if (j == arrayData.GetUpperBound(1) || j == arrayData.GetUpperBound(1) - 1 ||
                            j == arrayData.GetUpperBound(1) - 2 || j == arrayData.GetUpperBound(1) - 7)
                        {
                            isLast = true;
                        }
                        else
                        {
                            isLast = false;
                        }
                    }
                    else
                    {
                        if (j == arrayData.GetUpperBound(1) || j == arrayData.GetUpperBound(1) - 1 ||
                            j == arrayData.GetUpperBound(1) - 2 || j == arrayData.GetUpperBound(1) - 8)
                        {
                            isLast = true;
                        }
                        else
                        {
                            isLast = false;
                        }
                    }
                    TextView textView2 = new TextView(linearLayout.Context);
                    textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (isLast ? 3f : (float)(2.5)));
                    if (j == 1)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (float)(6.5));
                    }
                    else if (j == 4 || j == 5 || j == 6 || j == 7)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, (float)(2.3));
                    }
                    else if (j == 8)
                    {
                        textView2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 2f);
                    }
                    textView2.Text = arrayData[i, j];
                    ((TextView)textView2).SetTextColor(Android.Graphics.Color.Black);
                    textView2.TextAlignment = TextAlignment.Center;
                    textView2.SetPadding(0, 3, 0, 3);
                    linearLayout.AddView(textView2);
                }
                // Copy of the row index for the closures, as in BuildViewForGamePlayer. Rows left
                // out above still use their own i, so Holder.Id must follow arrayData's rows,
                // including skipped ones.
                int index = i;
                ViewGroup c = isGoalie ? (ViewGroup)a.GetChildAt(1) : (ViewGroup)a.GetChildAt(0);
                // Braceless if: only c's handler depends on index being 0. The row handler is
                // attached for every row that is not skipped.
                if (index == 0)
                c.Click += (sender, e) =>
                {
                    Intent intent = new Intent(layout.Context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", PlayerStatsDataTable.Holder.Id[index].ToString());
                    layout.Context.StartActivity(intent);
                };
                linearLayout.Click += (sender, e) =>
                {
                    Intent intent = new Intent(layout.Context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", PlayerStatsDataTable.Holder.Id[index].ToString());
                    layout.Context.StartActivity(intent);
                };
                // Highlighted rows move their vertical padding onto c, as in the see-teams mode of
                // BuildViewForGamePlayer.
                if (arrayData[i, 2] == team.ShortCity && !arrayData[i, 3].All(char.IsDigit))
                {
                    linearLayout.SetPadding(0, 0, 0, 0);
                    c.SetPadding(0, 8, 0, 8);
                }
                layout.AddView(linearLayout);
            }
        }

        /// <summary>
        /// Builds a contract card with the same image and title layout as the ListedCard overload
        /// of CreateTeamHolder. A click reads the shared ClickedIndex at click time, so the caller
        /// must set it before the user taps; it does not use a per-card index.
        /// </summary>
        public static LinearLayout BuildLayoutForContractsCells(ListedCard l, bool userTeam, View view, bool leftSide = false, bool rosterEdition = false)
        {
            LinearLayout layout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
            };
            layout.SetGravity(GravityFlags.Center);
            layout.Orientation = Orientation.Vertical;
            layout.SetPadding(0, 0, 0, 16);
            // Same fixed 470-pixel image that must be an ImageView as in CreateTeamHolder. Here
            // the scale type is set after the text container is created, with the same result.
            ImageView toAdd = (ImageView)TryAddingImage(l);
            toAdd.LayoutParameters = new LinearLayout.LayoutParams(-1, 470);
            toAdd.SetPadding(10, 0, 10, 0);
            ((LinearLayout.LayoutParams)toAdd.LayoutParameters).SetMargins(0, 0, 0, 8);
            layout.AddView(toAdd);
            LinearLayout buttonContainer = new LinearLayout(view.Context);
            buttonContainer.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            buttonContainer.Orientation = Orientation.Vertical;
            buttonContainer.SetPadding(0, 0, 0, 50);
            toAdd.SetScaleType(ImageView.ScaleType.CenterCrop);
            TextView textView = new TextView(view.Context);
            textView.TextAlignment = TextAlignment.Center;
            textView.Text = l.TopLeft;
            ((TextView)textView).SetTextColor(Android.Graphics.Color.Black);
            ((TextView)textView).SetTextSize(Android.Util.ComplexUnitType.Sp, 30);
            textView.SetPadding(16, 0, 16, 0);
            buttonContainer.AddView(textView);
            if (!l.IsReal)
            {
                layout.SetBackgroundResource(Resource.Drawable.layouttransparent);
                ((LinearLayout.LayoutParams)buttonContainer.LayoutParameters).SetMargins(20, 20, 20, 20);
            }

            // The handlers do nothing unless the ID at ClickedIndex is positive. Otherwise the
            // checks run in order and each returns at the first match: a dialog for players whose
            // contract columns pass the test below, then the offer, cap, RFA, offer-sheet and
            // buyout guards, then an RFA dialog, and finally the contract screen.
            layout.Click += (sender, e) =>
            {
                // The index is read once, so every nested dialog handler uses the same row even if
                // ClickedIndex changes while a dialog is open.
                int index = ClickedIndex;
                if (ContractResponsiveDataTable.Holder.Id[index] > 0)
                {
                    // An offer counts as pending when League.PreviousStatusInfo has an entry whose
                    // first field is this player's ID and whose second is today's ID, both
                    // compared as strings.
                    bool offerMade = League.PreviousStatusInfo != null && !(from x in League.PreviousStatusInfo where x[0] == ContractResponsiveDataTable.Holder.Id[index].ToString() && x[1] == Link.Today.ID.ToString() select x).Count().Equals(0);
                    // The ID is looked up among skaters first and among goalies only if no skater
                    // has it.
                    Player p = Link.SkaterList.Where(x => x.ID == Convert.ToInt32(ContractResponsiveDataTable.Holder.Id[index])).FirstOrDefault() ?? (Player)Link.GoalieList.Where(x => x.ID == Convert.ToInt32(ContractResponsiveDataTable.Holder.Id[index])).FirstOrDefault();
                    // This branch opens when column 1 starts with a digit, column 4 does not start
                    // with '0' and the card is for the user's team. First throws on an empty
                    // string, so both columns must be non-empty. Players handled here return
                    // before the guards below.
                    if (Char.IsNumber(ContractResponsiveDataTable.Holder.Items[index][1].First()) && !ContractResponsiveDataTable.Holder.Items[index][4].First().Equals('0') && userTeam)
                    {
                        List<Button> buttons = new List<Button>();
                        Button cancelButton = new Button(view.Context);
                        cancelButton.Text = "CANCEL";
                        ((TextView)cancelButton).SetTextColor(Link.PrimaryColor);
                        ((View)cancelButton).SetBackgroundColor(Android.Graphics.Color.White);
                        GradientDrawable gradientDrawable = new GradientDrawable();
                        gradientDrawable.SetShape(ShapeType.Rectangle);
                        gradientDrawable.SetColor(Link.PrimaryColor);
                        gradientDrawable.SetCornerRadius(45f);
                        Button buyOut = new Button(view.Context);
                        buyOut.Text = "BUYOUT";
                        ((TextView)buyOut).SetTextColor(Android.Graphics.Color.White);
                        buyOut.Background = gradientDrawable;

                        // A new GradientDrawable is made for the profile button instead of reusing
                        // the one already set on BUYOUT, so each button has its own background
                        // instance.
                        gradientDrawable = new GradientDrawable();
                        gradientDrawable.SetShape(ShapeType.Rectangle);
                        gradientDrawable.SetColor(Link.PrimaryColor);
                        gradientDrawable.SetCornerRadius(45f);
                        Button restart = new Button(view.Context);
                        restart.Text = "VIEW PROFILE";
                        ((TextView)restart).SetTextColor(Android.Graphics.Color.White);
                        restart.Background = gradientDrawable;

                        buttons.Add(restart);
                        // BUYOUT is only offered when Link.Today is in month 6 on day 21 or later
                        // and the player has a contract. Otherwise the dialog shows only VIEW
                        // PROFILE and CANCEL.
                        if ((Link.Today.Date.Month == 6) && (Link.Today.Date.Day >= 21) && (p.Contract != null))
                            buttons.Add(buyOut);
                        buttons.Add(cancelButton);

                        FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, view, buttons, p.ShortFirstName + p.LastName, "What would you like to do?");
                        alert.Show();
                        ((View)buyOut).Click += delegate
                        {
                            // The first dialog is closed before the confirmation opens. The
                            // confirmation's buttons and dialog use Fragments.Fragment1.LaView as
                            // their context and parent, while its text layout uses view's context.
                            alert.Dismiss();
                            // The years shown are twice the contract's Lenght, so a Lenght of 3
                            // reads "for 6 years". The amount comes from GetBuyoutSalary for the
                            // player's current age.
                            int lenght = p.Contract.Lenght * 2;
                            int salaryValue = p.Contract.GetBuyoutSalary(p.Age);
                            List<Button> buyoutButtons = new List<Button>();
                            Button buyoutCancelButton = new Button(Fragments.Fragment1.LaView.Context);
                            buyoutCancelButton.Text = "CANCEL";
                            ((TextView)buyoutCancelButton).SetTextColor(Link.PrimaryColor);
                            ((View)buyoutCancelButton).SetBackgroundColor(Android.Graphics.Color.White);
                            GradientDrawable confirmDrawable = new GradientDrawable();
                            confirmDrawable.SetShape(ShapeType.Rectangle);
                            confirmDrawable.SetColor(Link.PrimaryColor);
                            confirmDrawable.SetCornerRadius(45f);
                            Button confirm = new Button(Fragments.Fragment1.LaView.Context);
                            confirm.Text = "CONFIRM";
                            ((TextView)confirm).SetTextColor(Android.Graphics.Color.White);
                            ((View)confirm).Background = confirmDrawable;
                            buyoutButtons.Add(confirm);
                            buyoutButtons.Add(buyoutCancelButton);
                            LinearLayout linearLayout = new LinearLayout(view.Context)
                            {
                                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                            };
                            linearLayout.Orientation = Orientation.Vertical;
                            linearLayout.SetGravity(GravityFlags.Center);
                            linearLayout.SetPadding(0, 0, 0, 30);
                            TextView termsText = new TextView(view.Context);
                            termsText.Text = Hockey_Legacy_2.Model.Conv.ToString(salaryValue) + " for " + lenght + " years";
                            termsText.SetTextColor(new Android.Graphics.Color(120, 136, 147));
                            termsText.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
                            termsText.Gravity = GravityFlags.Center;
                            linearLayout.AddView(termsText);
                            FlatDialog buyoutAlert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragments.Fragment1.LaView, buyoutButtons, "Are you sure?", "Here is the cap penalty for the next few years.", linearLayout);
                            buyoutAlert.Show();

                            ((View)buyoutCancelButton).Click += delegate
                            {
                                buyoutAlert.Dismiss();
                            };
                            ((View)confirm).Click += delegate
                            {
                                // Confirming creates the buyout contract, adds it to the user
                                // team's DeadCapSpace, refreshes Frag1 with Push, and then closes
                                // the dialog.
                                Contract c = p.Contract.Buyout(p);
                                Link.UserTeam.DeadCapSpace.Add(c);
                                MainActivity.Frag1.Push();
                                buyoutAlert.Dismiss();
                            };
                        };
                        ((View)restart).Click += delegate
                        {
                            alert.Dismiss();
                            Intent intent = new Intent(view.Context, typeof(PlayerCardActivity));
                            intent.PutExtra("0", ContractResponsiveDataTable.Holder.Id[index].ToString());
                            view.Context.StartActivity(intent);
                        };
                        ((View)cancelButton).Click += delegate
                        {
                            alert.Dismiss();
                        };
                        return;
                    }
                    // A pending offer blocks any new one. This runs after the branch above, so it
                    // only applies to players who did not enter that branch.
                    if (offerMade)
                    {
                        Toast.MakeText(view.Context, "You already made an offer, please wait for an answer!", ToastLength.Short).Show();
                        return;
                    }
                    // The cap check is skipped for rows marked "RFA"; for those, the RFA dialog
                    // below greys out its offer button instead.
                    if (userTeam && Link.UserTeam.CapSpace < League.MinSalary && ContractResponsiveDataTable.Holder.Items[index][1] != "RFA")
                    {
                        Toast.MakeText(view.Context, "You dont have enough cap space!", ToastLength.Short).Show();
                        return;
                    }
                    // Once the date sets CantSignRfaQo, players for whom IsQA is true cannot be
                    // offered a contract.
                    if (Link.Today.CantSignRfaQo && p.IsQA())
                    {
                        Toast.MakeText(view.Context, "You can't offer a contract to an RFA player after December first!", ToastLength.Short).Show();
                        return;
                    }
                    // A contract notification for this player means an offer sheet is pending,
                    // which blocks a new offer.
                    if (Link.Notifications.Count(x => x.IsContract && x.Player.ID == p.ID) > 0)
                    {
                        Toast.MakeText(view.Context, p.LastName + " can't sign a contract because he has an offer sheet", ToastLength.Short).Show();
                        return;
                    }
                    // A TeamBuyout entry whose first value is the user's team ID means this team
                    // bought the player out, and signing him is blocked.
                    if (p.TeamBuyout.Count(x => x[0] == Link.UserTeamID) > 0)
                    {
                        Toast.MakeText(view.Context, "You need to wait a year to offer a contract to a player that you bought out", ToastLength.Short).Show();
                        return;
                    }
                    // For the user's RFA rows a dialog offers OFFER CONTRACT, QUALIFY RFA and
                    // CANCEL. When cap space is below League.MinSalary, the offer button is
                    // disabled and its background is grey.
                    if (userTeam && ContractResponsiveDataTable.Holder.Items[index][1] == "RFA")
                    {
                        List<Button> buttons = new List<Button>();

                        Button cancelButton = new Button(view.Context);
                        cancelButton.Text = "CANCEL";
                        ((TextView)cancelButton).SetTextColor(Link.PrimaryColor);
                        ((View)cancelButton).SetBackgroundColor(Android.Graphics.Color.White);
                        GradientDrawable gradientDrawable = new GradientDrawable();
                        gradientDrawable.SetShape(ShapeType.Rectangle);
                        gradientDrawable.SetColor(Link.PrimaryColor);
                        gradientDrawable.SetCornerRadius(45f);

                        Button offerContract = new Button(view.Context);
                        offerContract.Text = "OFFER CONTRACT";
                        ((TextView)offerContract).SetTextColor(Android.Graphics.Color.White);
                        if (Link.UserTeam.CapSpace < League.MinSalary)
                        {
                            offerContract.Enabled = false;
                            gradientDrawable.SetColor(Android.Graphics.Color.Gray);
                        }
                        offerContract.Background = gradientDrawable;

                        gradientDrawable = new GradientDrawable();
                        gradientDrawable.SetShape(ShapeType.Rectangle);
                        gradientDrawable.SetColor(Link.PrimaryColor);
                        gradientDrawable.SetCornerRadius(45f);
                        Button qualifyRFA = new Button(view.Context);
                        qualifyRFA.Text = "QUALIFY RFA";
                        ((TextView)qualifyRFA).SetTextColor(Android.Graphics.Color.White);
                        qualifyRFA.Background = gradientDrawable;

                        buttons.Add(offerContract);
                        buttons.Add(qualifyRFA);
                        buttons.Add(cancelButton);

                        FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, view, buttons, "What would you like to do?");
                        alert.Show();
                        ((View)offerContract).Click += delegate
                        {
                            alert.Dismiss();
                            Intent intent = new Intent(view.Context, typeof(ContractCardActivity));
                            intent.PutExtra("0", ContractResponsiveDataTable.Holder.Id[index].ToString());
                            view.Context.StartActivity(intent);
                        };
                        ((View)qualifyRFA).Click += delegate
                        {
                            // QUALIFY RFA only closes the dialog.
                            alert.Dismiss();
                        };
                        ((View)cancelButton).Click += delegate
                        {
                            alert.Dismiss();
                        };
                        return;
                    }
                    // Every other case opens the contract screen, with the player ID as a string
                    // under extra key "0".
                    Intent contractIntent = new Intent(view.Context, typeof(ContractCardActivity));
                    contractIntent.PutExtra("0", ContractResponsiveDataTable.Holder.Id[index].ToString());
                    view.Context.StartActivity(contractIntent);
                }
            };
            // A long click goes straight to the player card for the shared ClickedIndex when its
            // ID is positive, and skips all the contract checks.
            layout.LongClick += (sender, e) =>
            {
                if (ContractResponsiveDataTable.Holder.Id[ClickedIndex] > 0)
                {
                    Intent intent = new Intent(view.Context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", ContractResponsiveDataTable.Holder.Id[ClickedIndex].ToString());
                    view.Context.StartActivity(intent);
                }
            };
            return layout;
        }
    }
}
