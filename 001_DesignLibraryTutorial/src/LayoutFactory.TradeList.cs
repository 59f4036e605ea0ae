namespace DesignLibrary_Tutorial
{
    using Android.App;
    using Android.Content;
    using Android.Gms.Ads;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.Design.Widget;
    using Android.Support.V4.Widget;
    using Android.Support.V7.App;
    using Android.Util;
    using Android.Views;
    using Android.Views.Animations;
    using Android.Widget;
    using DesignLibrary_Tutorial.Helpers;
    using DesignLibrary_Tutorial.Material;
    using Hockey_Legacy_2.Model;
    using Java.IO;
    using Java.Lang;
    using Newtonsoft.Json;
    using Plugin.CurrentActivity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ActionBar = Android.Support.V7.App.ActionBar;

    public static partial class LayoutFactory
    {
        /// <summary>
        /// Initialize the components on the TradePage.
        /// </summary>
        /// <param name="view">The View in use.</param>
        /// <param name="rosterEdition">If we are doing a trade or a roster edition.</param>
        public static void GetTradeList(View view, bool rosterEdition)
        {
            // The current table is kept before the fragment is cleared and put back afterwards, so
            // whatever the clear does to TradeDataTable is undone until the new table is assigned
            // below.
            ResponsiveDataTable dt = TradeDataTable;

            // Hide the FAP, because we can change teams.
            MainActivity.FabVisible = false;
            MainActivity.SecondaryPageOpen = true;
            MainActivity.SetFABVisibility(ViewStates.Gone);
            // A zero duration hides the button at once instead of animating, and scale 0 keeps it
            // invisible even if its visibility changes.
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(0).Start();

            List<Skater> skaterList = new List<Skater>();
            List<Goalie> goalieList = new List<Goalie>();
            List<Pick> pickList = new List<Pick>();

            // Get the value of the density, used to create precise layouts.
            float dp = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout BackLayout = null;
            
            // Clear the View.
            if(MainActivity.ActivePage == Enum.Page.Trade || MainActivity.ActivePage == Enum.Page.RosterEdit)
            {
                // The Trade and RosterEdit pages draw into tab1. Every other page, such as the
                // Draft page, draws into tab3.
                ClearFragment1(view);

                // Reserve from the core of the page.
                BackLayout = view.FindViewById<LinearLayout>(Resource.Id.tab1LL);
            }
            else
            {
                ClearFragment3(view);

                // Reserve from the core of the page.
                BackLayout = view.FindViewById<LinearLayout>(Resource.Id.tab3LL);
            }

            TradeDataTable = dt;

            // Fill the skaterList with Skaters from the chosen team.
            Team team = null;
            // If the clicked team ID is not in TeamList, the first team is used instead. This
            // throws if TeamList is empty.
            if (teamClickedID != Link.FreeAgentID)
            {
                team = Link.TeamList.FirstOrDefault(x => x.ID == teamClickedID);
                if(team is null)
                {
                    team = Link.TeamList[0];
                }
            }
            else
            {
                team = Link.FreeAgentTeam;
            }

            if (!rosterEdition)
            {
                skaterList = Link.SkaterList.Where(x => x.TeamID == team.ID).OrderByDescending(x => x.Value).ToList();
                goalieList = Link.GoalieList.Where(x => x.TeamID == team.ID).OrderByDescending(x => x.Value).ToList();

                // Picks are listed by year, then by highest value.
                pickList = team.PickList.OrderBy(x => x.Year).ThenByDescending(x => x.Value).ToList();
            }
            else
            {
                skaterList = League.GetCustomSkaterList().Where(x => x.TeamID == team.ID).OrderByDescending(x => x.Value).ToList();
                goalieList = League.GetCustomGoalieList().Where(x => x.TeamID == team.ID).OrderByDescending(x => x.Value).ToList();

                // In roster edit, the free agent team gets no picks, so pickList stays empty.
                if(teamClickedID != Link.FreeAgentID)
                {
                    // Roster edit picks are matched by Owner and also sorted by round within each
                    // year.
                    pickList = League.GetCustomPickList().Where(x => x.Owner == team.ID).OrderBy(x => x.Year).ThenBy(x => x.Round).ThenByDescending(x => x.Value).ToList();
                }
            }
            LinearLayout LL = new LinearLayout(view.Context);
            LL.Orientation = Orientation.Vertical;

            // Define the String[].
            List<string[]> text = new List<string[]>();
            List<int> idText = new List<int>();
            List<global::Android.Graphics.Color> colorText = new List<global::Android.Graphics.Color>();

            // Create all the components.
            TradeDataTable = new ResponsiveDataTable(view.Context);
            TradeDataTable.TextSize = 12;

            StringList sl = null;
            
            // Fill the player values.
            foreach (Skater skater in skaterList)
            {
                // Every row has exactly nine cells, matching Header, Width and the gravity arrays.
                // Cell 2 holds the position, which the click handler reads to tell goalies apart.
                text.Add(new string[] { " " + skater.ShortFirstName + skater.LastName, skater.Value.ToString(), skater.Position.ToString(), skater.PlayerType.ToString(),
                skater.Age.ToString(), skater.Overall.ToString(), skater.GetPotentialString(), skater.Contract != null ? skater.Contract.Lenght.ToString() : "0", skater.Contract != null ? Conv.ToString(skater.Contract.Salary) : "$0M"});

                colorText.Add(Link.GetMotivationColor(skater.Motivation));

                // idText, colorText and text are filled together, one entry per row in the same
                // order. The click handler maps row e to an ID through Holder.Id[e].
                idText.Add(skater.ID);
            }

            foreach (Goalie goalie in goalieList)
            {
                text.Add(new string[] { " " + goalie.ShortFirstName + goalie.LastName, goalie.Value.ToString(), goalie.Position.ToString(), goalie.PlayerType.ToString(),
                goalie.Age.ToString(), goalie.Overall.ToString(), goalie.GetPotentialString(), goalie.Contract != null ? goalie.Contract.Lenght.ToString() : "0", goalie.Contract != null ? Conv.ToString(goalie.Contract.Salary) : "$0M"});

                colorText.Add(Link.GetMotivationColor(goalie.Motivation));

                idText.Add(goalie.ID);
            }

            // Fill the pick values.
            foreach (Pick pick in pickList)
            {
                if (League.Today.Draft && pick.Year == League.Year + 1)
                {
                    // During the draft, next year's picks show the overall slot after the round,
                    // for example round 1 and total 12 give "1 (12)".
                    text.Add(new string[] { " " + Link.TeamList.First(x => x.ID == pick.Original).City, pick.Value.ToString(), pick.Year.ToString(), pick.Round + " (" + pick.Total + ")", "", "", "", "", "" });
                }
                else
                {
                    // Pick rows reuse cell 2 for the year and cell 3 for the round. The last five
                    // cells stay empty so every row keeps nine cells.
                    text.Add(new string[] { " " + Link.TeamList.First(x => x.ID == pick.Original).City, pick.Value.ToString(), pick.Year.ToString(), pick.Round.ToString(), "", "", "", "", "" });
                }
                // Picks get a fixed chip colour, while players get a colour from their motivation.
                colorText.Add(global::Android.Graphics.Color.HotPink);
                
                idText.Add(pick.ID);
            }

            TradeDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,
                GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            TradeDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,
                GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };

            // If the card value is not visible, remove it from the Trade Page.
            if(MainActivity.ActivePage != Enum.Page.RosterEdit && League.GameConfig.HideTradeValue)
            {
                // The value column keeps its slot with a blank header and zero width, so the nine
                // columns stay aligned with the nine cells in each row.
                TradeDataTable.Header = new string[] { " NAME", "", "POS", "TYPE", "AGE", "OVR", "POTENTIAL", "YR", "SALARY" };
                TradeDataTable.Width = new int[] { 115, 0, 35, 45, 35, 35, 100, 35, 100 };
            }
            else
            {
                TradeDataTable.Header = new string[] { " NAME", "VALUE", "POS", "TYPE", "AGE", "OVR", "POTENTIAL", "YR", "SALARY" };
                TradeDataTable.Width = new int[] { 115, 100, 35, 45, 35, 35, 100, 35, 100 };

            }

            if(MainActivity.ActivePage == Enum.Page.Draft)
            {
                // On the Draft page the table height leaves room for the banner, 52dp and the
                // toolbar. With dp = 2, a non-Pro user, FullHeight 2000 and ToolbarHeight 112, the
                // height is 2000 - 128 - 104 - 112 = 1656.
                TradeDataTable.Height = Convert.ToInt32(MainActivity.FullHeight - (MainActivity.Pro ? 0 : Convert.ToInt32(dp * 64)) - Convert.ToInt32(dp * 52) - MainActivity.ToolbarHeight);
            }

            // The chip goes on column 6 (POTENTIAL) using colorText. The value bar goes on column
            // 1 (VALUE).
            TradeDataTable.AddChip(6, colorText);

            TradeDataTable.AddValueBar(1);

            sl = new StringList(text);
            // The IDs are attached in the same order as the rows of text.
            sl.SetId(idText);
            
            TradeDataTable.Holder = sl;

            // Change the color of the HiglihtColor to be the same one of the Player team.
            TradeDataTable.HighlightColor = Link.GetTeamColor(team.ID)[1];


            // Add events when clicking the player. Add him / her to the trade or keep it for a long press.
            TradeDataTable.ItemClick += (sender, e) =>
            {
                if (MainActivity.ActivePage == Enum.Page.Trade || MainActivity.ActivePage == Enum.Page.RosterEdit)
                {
                    // The fragment is cleared on every click because GetTrade below rebuilds it.
                    ClearFragment1(view);
                }
                else
                {
                    ClearFragment3(view);
                }

                Player newPlayer = null;
                Pick newPick = null;
                
                if (TradeDataTable.Holder[e][2] == "G")
                {
                    // First throws if the ID is not in the list, so the rows must come from the
                    // lists built above.
                    newPlayer = goalieList.First(x => x.ID == TradeDataTable.Holder.Id[e]);
                    newPick = null;
                }
                else if (TradeDataTable.Header[2] == "YR")
                {
                    newPick = pickList.First(x => x.ID == TradeDataTable.Holder.Id[e]);
                }
                else
                {
                    newPlayer = skaterList.First(x => x.ID == TradeDataTable.Holder.Id[e]);
                    newPick = null;
                }

                // Add or remove the player who has been clicked.
                bool add = true;

                // The side that gets edited depends on whether the team shown is TopTeam: that
                // team edits the user lists, any other team edits the CPU lists.
                if (teamClickedID == TopTeam.ID)
                {
                    if (newPick is null)
                    {
                        // If this is a player who is already in the Trade, remove it.
                        if (UserPlayer.Count(x => x.ID == newPlayer.ID) > 0)
                        {
                            // FindIndex returns -1 when no matching card exists, and indexing the
                            // card list with -1 throws. The card list must stay in step with
                            // UserPlayer and UserPick.
                            TradeRemovePlayer(UserPlayer, UserPlayerLC[UserPlayerLC.FindIndex(x => !x.IsPick && x.ID == newPlayer.ID)]);

                            add = false;
                            // Setting -1 skips the replace branch below, and add being false skips
                            // the append, so a removal never re-adds the same item.
                            ClickedIndex = -1;
                        }
                    }
                    else if(UserPick.Count(x => x.ID == newPick.ID) > 0)
                    {
                        // Remove the pick from the list.
                        TradeRemovePlayer(UserPick, UserPlayerLC[UserPlayerLC.FindIndex(x => x.IsPick && x.ID == newPick.ID)]);

                        add = false;
                        ClickedIndex = -1;
                    }
                }
                // Top Team is the CPU.
                else
                {
                    if (newPick is null)
                    {
                        // If this is a player who is already in the CPU Trade, remove it.
                        if (CpuPlayer.Count(x => x.ID == newPlayer.ID) > 0)
                        {
                            TradeRemovePlayer(CpuPlayer, CpuPlayerLC[CpuPlayerLC.FindIndex(x => !x.IsPick && x.ID == newPlayer.ID)]);

                            add = false;
                            ClickedIndex = -1;
                        }
                    }
                    else if(CpuPick.Count(x => x.ID == newPick.ID) > 0)
                    {
                        // Remove the pick from the list.
                        TradeRemovePlayer(CpuPick, CpuPlayerLC[CpuPlayerLC.FindIndex(x => x.IsPick && x.ID == newPick.ID)]);

                        add = false;
                        ClickedIndex = -1;
                    }
                }

                if (!add)
                {
                    if (teamClickedID == TopTeam.ID ? ClickedIndex >= UserPlayerLC.Count : ClickedIndex >= CpuPlayerLC.Count)
                    {
                        ClickedIndex--;
                    }
                }

                // If we clicked on a player who is already in the Trade List, we replace it.
                if(ClickedIndex >= 0)
                {
                    // We use the clicked index to identify the card who has been clicked.
                    if (teamClickedID == TopTeam.ID)
                    {
                        // We are clicking on a Player.
                        if (newPick is null)
                        {
                            // Get the clickedIndex.
                            if (ClickedIndex < UserPlayer.Count)
                            {

                                // If the player we choose is the same as the one already in the Trade List; remove it.
                                if (newPlayer.ID == UserPlayer[ClickedIndex].ID)
                                {
                                    TradeRemovePlayer(UserPlayer, UserPlayerLC[ClickedIndex]);
                                }
                                else
                                {
                                    // Add the new player we chose.
                                    UserPlayer[ClickedIndex] = newPlayer;
                                }
                            }
                            else
                            {
                                // The clicked card is a pick but a player was chosen, so the pick
                                // is taken out and the player is appended to the player list.
                                UserPick.RemoveAt(ClickedIndex - UserPlayer.Count);
                                UserPlayer.Add(newPlayer);
                            }
                        } 
                        // We are clicking on a pick
                        else
                        {
                            // Get the clickedIndex.
                            if (((ClickedIndex - UserPlayer.Count) < UserPick.Count) && (ClickedIndex - UserPlayer.Count) >= 0)
                            {
                                // If the player we choose is the same as the one already in the Trade List; remove it.
                                if (newPick.ID == UserPick[ClickedIndex - UserPlayer.Count].ID)
                                {
                                    TradeRemovePlayer(UserPick, UserPlayerLC[ClickedIndex - UserPlayer.Count]);
                                }
                                else
                                {
                                    // Add the new player we chose.
                                    UserPick[ClickedIndex - UserPlayer.Count] = newPick;
                                }
                            }
                            else
                            {
                                // The clicked card is a player but a pick was chosen, so the
                                // player is removed and the pick is appended to the pick list.
                                UserPlayer.RemoveAt(ClickedIndex);
                                UserPick.Add(newPick);
                            }
                        }
                    }
                    // Top team is the CPU
                    else
                    {
                        // We are clicking on a Player.
                        if (newPick is null)
                        {
                            // Get the clickedIndex.
                            if (ClickedIndex < CpuPlayer.Count)
                            {
                                // If the player we choose is the same as the one already in the Trade List; remove it.
                                if (newPlayer.ID == CpuPlayer[ClickedIndex].ID)
                                {
                                    TradeRemovePlayer(CpuPlayer, CpuPlayerLC[ClickedIndex]);
                                }
                                else
                                {
                                    // Add the new player we chose.
                                    CpuPlayer[ClickedIndex] = newPlayer;
                                }
                            }
                            else
                            {
                                // The clicked card is a CPU pick but a player was chosen, so the
                                // pick is removed and the player is appended.
                                CpuPick.RemoveAt(ClickedIndex - CpuPlayer.Count);
                                CpuPlayer.Add(newPlayer);
                            }
                        }
                        // We are clicking on a pick
                        else
                        {
                            // Get the clickedIndex.
                            if (((ClickedIndex - CpuPlayer.Count) < CpuPick.Count) && (ClickedIndex - CpuPlayer.Count) >= 0)
                            {
                                // If the player we choose is the same as the one already in the Trade List; remove it.
                                if (newPick.ID == CpuPick[ClickedIndex - CpuPlayer.Count].ID)
                                {
                                    TradeRemovePlayer(CpuPick, CpuPlayerLC[ClickedIndex - CpuPlayer.Count]);
                                }
                                else
                                {
                                    // Add the new player we chose.
                                    CpuPick[ClickedIndex - CpuPlayer.Count] = newPick;
                                }
                            }
                            else
                            {
                                // The clicked card is a CPU player but a pick was chosen, so the
                                // player is removed and the pick is appended.
                                CpuPlayer.RemoveAt(ClickedIndex);
                                CpuPick.Add(newPick);
                            }
                        }
                    }
                }
                else if(add)
                {
                    if (teamClickedID == TopTeam.ID)
                    {
                        // We are clicking on a Player.
                        if (newPick is null)
                        {
                            UserPlayer.Add(newPlayer);
                        }
                        // We are clicking on a Pick;
                        else
                        {
                            UserPick.Add(newPick);
                        }
                    }
                    else
                    {
                        // We are clicking on a Player.
                        if (newPick is null)
                        {
                            CpuPlayer.Add(newPlayer);
                        }
                        // We are clicking on a Pick;
                        else
                        {
                            CpuPick.Add(newPick);
                        }
                    }
                }

                // Update the table with the right data.
                TradeUpdateProgressValue(rosterEdition);
                GetTrade(view, rosterEdition);

                // Update the team Values.
                TradeUpdateTeamInfo();
            };

            // Open the player card on a long press.
            TradeDataTable.ItemLongClick += (sender, e) =>
            {
                // The long press opens a player card only when the third header is not "YR".
                if (TradeDataTable.Header[2] != "YR")
                {
                    Context context = view.Context;
                    Intent intent = new Intent(context, typeof(PlayerCardActivity));
                    // The player ID is passed as a string under the key "0".
                    intent.PutExtra("0", TradeDataTable.Holder.Id[e].ToString());
                    context.StartActivity(intent);
                }
            };

            // The table is built after its handlers are attached and before selections and the
            // filter are applied, both of which work on the built rows.
            TradeDataTable.Build(LL);

            // A linear layout to show the Capspace and the number of contracts.
            LinearLayout LLa = new LinearLayout(view.Context);
            // -1 and -2 are the Android MATCH_PARENT and WRAP_CONTENT sizes.
            LinearLayout.LayoutParams LLPa = new LinearLayout.LayoutParams(-1, -2);
            LLa.LayoutParameters = LLPa;
            LLa.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
            LLa.Orientation = Orientation.Horizontal;
            LLa.WeightSum = 1;
            LLa.SetPadding(0, 0, 0, 10);

            // A linear layout to show the Capspace and the number of contracts.
            LinearLayout LLb = new LinearLayout(view.Context);
            // A width of 0 with weight 1 lets this layout fill the whole WeightSum of 1 of its
            // parent.
            LinearLayout.LayoutParams LLPb = new LinearLayout.LayoutParams(0, -2);
            LLPb.Weight = 1;
            LLb.LayoutParameters = LLPb;
            LLb.Orientation = Orientation.Horizontal;

            // The text that contains informations about the number of contract and their space.
            TextView tvb = new TextView(view.Context);
            LinearLayout.LayoutParams LLPc = new LinearLayout.LayoutParams(-2, -2);
            tvb.LayoutParameters = LLPc;
            // The contract count is shown against a fixed limit of 50.
            tvb.Text = "Contracts: " + team.NumberContract + "/50   Space: " + Conv.ToString(team.CapSpace);
            tvb.SetPadding(Convert.ToInt32(5 * dp), Convert.ToInt32(1 * dp), 0, 0);
            tvb.SetTextColor(Color.White);
            tvb.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            tvb.SetTextSize(ComplexUnitType.Sp, 12);
            LLb.AddView(tvb);

            LLa.AddView(LLb);

            LinearLayout LLh = new LinearLayout(view.Context);
            LLh.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            LLh.Orientation = Orientation.Vertical;

            GetTradeListFilter(view, LLh);

            LinearLayout BannerAdLayout = new LinearLayout(view.Context);
            GetBanner(view.Context, BannerAdLayout, MainActivity.ActivePage == Enum.Page.Draft ? 2 : 0);

            TradeBackdrop = new Backdrop(view.Context, LL, BannerAdLayout, LLh, !MainActivity.Pro);

            // Define a custom header.
            TradeBackdrop.CustomHeaderLayout = LLa;
            TradeBackdrop.IsCustomIcon = true;
            TradeBackdrop.IsBackInfoShown = !MainActivity.Pro;
            TradeBackdrop.CustomFrontIcon = "filter_list";
            TradeBackdrop.Build(BackLayout);

            // Change the color of the Backropp header and text.
            TradeBackdrop.SetHeaderColor(Link.GetTeamColor(team.ID)[1]);
            TradeBackdrop.FrontTitle.SetTextColor(Color.White);
            TradeBackdrop.FrontTitle.SetTypeface(TradeBackdrop.FrontTitle.Typeface, TypefaceStyle.Bold);

            // Add a click on the topbar to scroll the list.
            LLa.Click += (sender, e) =>
            {
                TradeBackdrop.Scroll();
            };

            // Show the Team Card.
            LLa.LongClick += (sender, e) =>
            {
                // The team card is opened only outside roster edit.
                if (!rosterEdition)
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    // The team ID is passed as a string under the key "0".
                    intent.PutExtra("0", team.ID.ToString());
                    view.Context.StartActivity(intent);
                }
            };

            if (!(UserPlayerLC is null) && !(CpuPlayerLC is null))
            {
                foreach (ListedCard lc in UserPlayerLC)
                {
                    // Cards already in the trade are marked as selected again. IdOriginal is used,
                    // so the positions refer to the rows as built, before FilterBy runs below.
                    if (!(lc.Player is null))
                    {
                        TradeDataTable.AddSelected(TradeDataTable.Holder.IdOriginal.IndexOf(lc.Player.ID));
                    }
                    else if (!(lc.Pick is null))
                    {
                        TradeDataTable.AddSelected(TradeDataTable.Holder.IdOriginal.IndexOf(lc.Pick.ID));
                    }
                }

                foreach (ListedCard lc in CpuPlayerLC)
                {
                    if (!(lc.Player is null))
                    {
                        TradeDataTable.AddSelected(TradeDataTable.Holder.IdOriginal.IndexOf(lc.Player.ID));
                    }
                    else if (!(lc.Pick is null))
                    {
                        TradeDataTable.AddSelected(TradeDataTable.Holder.IdOriginal.IndexOf(lc.Pick.ID));
                    }
                }
            }

            // If we don't want to show Picks.
            TradeDataTable.FilterBy(x => (x.Length >= 3 ? x[2] != "YR" : true));

            // If the trade chip as a value, then call this function to filter the datatable.
            if (!(TradeChips[0] is null))
            {
                TradeFilter();
            }
        }
        
        /// <summary>
        /// Create the order for the Trade.
        /// </summary>
        /// <param name="rdt">The table to order.</param>
        private static void SetTradeOrder(ResponsiveDataTable rdt)
        {
            // There is one flag per column, nine in all, matching the nine header cells.
            rdt.OrderArray = new bool[] { false, true, true, true, true, true, true, true, true };

            rdt.HeaderLayout.GetChildAt(0).Click += (sender, e) =>
            {
                // This checks the header of TradeDataTable, not rdt. A " TEAM" first column is
                // sorted as plain text, and anything else is sorted by name.
                if (TradeDataTable.Header[0] == " TEAM")
                {
                    rdt.OrderBy(Enum.Order.String, 0);
                }
                else
                {
                    rdt.OrderBy(Enum.Order.Name, 0);
                }

            };

            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 1);
            };

            rdt.HeaderLayout.GetChildAt(2).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 2);
            };

            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 3);
            };

            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 4);
            };

            rdt.HeaderLayout.GetChildAt(5).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 5);
            };

            rdt.HeaderLayout.GetChildAt(6).Click += (sender, e) =>
            {
                // The potential column has its own sort mode because its cells come from
                // GetPotentialString.
                rdt.OrderBy(Enum.Order.Potential, 6);
            };

            rdt.HeaderLayout.GetChildAt(7).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 7);
            };

            rdt.HeaderLayout.GetChildAt(8).Click += (sender, e) =>
            {
                // The salary column has its own sort mode because its cells are formatted by
                // Conv.ToString.
                rdt.OrderBy(Enum.Order.Salary, 8);
            };
        }

    }

}
