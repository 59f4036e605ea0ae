/*
 * Builds the filter panel for the player stats screen and wires it to the shared player stats
 * table and backdrop. GetPlayerStatsFilter lays out CLEAR and APPLY FILTERS buttons, position
 * chips, status chips and a team menu. Their click handlers keep the static selections
 * PlayerStatsActivePosition, PlayerStatsStatus and PlayerStatsActiveTeam in step with the chips.
 * On apply, the code switches PlayerStatsDataTable between goalie and skater columns, filters rows
 * with predicates over their string cells, and calls SetPlayerStatsOrder to bind sorting to the
 * freshly built header cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using Hockey_Legacy_2.Model;
using DesignLibrary_Tutorial.Material;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using GravityFlags = Android.Views.GravityFlags;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Attaches sort handlers to the header cells of PlayerStatsDataTable, choosing numeric or
        /// string ordering per column for the skater or goalie layout. HeaderLayout children are
        /// read here, so this must run after SetHeaderLayout has built them. The second argument to
        /// OrderBy is the column index being sorted.
        /// </summary>
        static void SetPlayerStatsOrder(bool skater)
        {

            // One flag per column for all 12 table columns. Column 1 (NAME) starts false and every
            // other column starts true.
            PlayerStatsDataTable.OrderArray = new[] { true, false, true, true, true, true, true, true, true, true, true, true };

            // Column 2 gets no handler because it is the hidden zero-width team column in both
            // layouts.
            PlayerStatsDataTable.HeaderLayout.GetChildAt(0).Click += delegate 
            {
                PlayerStatsDataTable.OrderBy(Enum.Order.Number, 0);
            };

            PlayerStatsDataTable.HeaderLayout.GetChildAt(1).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(Enum.Order.Name, 1);
            };

            // Column 3 is POS for skaters, which is text, and GP for goalies, which is a number.
            PlayerStatsDataTable.HeaderLayout.GetChildAt(3).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(skater ? Enum.Order.String : Enum.Order.Number, 3);
            };

            PlayerStatsDataTable.HeaderLayout.GetChildAt(4).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(Enum.Order.Number, 4);
            };

            // Columns 5 and 6 are G and A for skaters, which are numbers, and GAA and SVS for
            // goalies, which use string ordering.
            PlayerStatsDataTable.HeaderLayout.GetChildAt(5).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(skater ? Enum.Order.Number : Enum.Order.String, 5);
            };

            PlayerStatsDataTable.HeaderLayout.GetChildAt(6).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(skater ? Enum.Order.Number : Enum.Order.String, 6);
            };

            PlayerStatsDataTable.HeaderLayout.GetChildAt(7).Click += delegate
            {
                PlayerStatsDataTable.OrderBy(Enum.Order.Number, skater ? 0 : 7);
            };

            // Columns 8 to 10 (S, +/-, ATOI) exist only in the skater header. +/- uses its own
            // PlusMinus ordering so that signed values sort properly.
            if (skater)
            {
                PlayerStatsDataTable.HeaderLayout.GetChildAt(8).Click += delegate
                {
                    PlayerStatsDataTable.OrderBy(Enum.Order.Number, 8);
                };

                PlayerStatsDataTable.HeaderLayout.GetChildAt(9).Click += delegate
                {
                    PlayerStatsDataTable.OrderBy(Enum.Order.PlusMinus, 9);
                };

                PlayerStatsDataTable.HeaderLayout.GetChildAt(10).Click += delegate
                {
                    PlayerStatsDataTable.OrderBy(Enum.Order.String, 10);
                };
            }
        }

        /// <summary>
        /// Appends the whole filter UI to the given layout. view supplies the Context for every
        /// child widget. Chip and button state starts from the static selections, so reopening the
        /// panel shows the last choices.
        /// </summary>
        static void GetPlayerStatsFilter(AView view, LinearLayout layout)
        {
            var density = view.Context.Resources.DisplayMetrics.Density;

            // -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT, so this row fills the width
            // and wraps its height.
            var positionRootLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                {
                }
            };
            positionRootLayout.SetPadding(20, 20, 20, 20);
            positionRootLayout.Orientation = Orientation.Horizontal;
            positionRootLayout.WeightSum = 1;
            // This call replaces the earlier SetPadding, so the row ends up with only 20 px of
            // padding at the bottom.
            positionRootLayout.SetPadding(0, 0, 0, 20);


            // A width of 0 with weight 0.5 against WeightSum 1 gives each button holder exactly
            // half the row.
            var leftFilter = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f)
                {
                }
            };

            var clear = new MaterialButton("playerSheetStatsClear", view.Context);
            clear.SetText("CLEAR");
            clear.SetBackgroundColor(Link.ComplementaryColor);
            clear.Build(leftFilter);

            var rightFilter = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.5f)
                {
                },
            };
            rightFilter.SetGravity(GravityFlags.Right);

            var done = new MaterialButton("playerSheetStatsApply", view.Context);
            done.SetText("APPLY FILTERS");
            done.SetBackgroundColor(Link.ComplementaryColor);
            done.Build(rightFilter);

            positionRootLayout.AddView(leftFilter);
            positionRootLayout.AddView(rightFilter);

            var positionLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                {

                }
            };

            positionLayout.Orientation = Orientation.Vertical;

            var position = new TextView(view.Context);
            position.Text = "Position";
            position.SetTextColor(AColor.White);
            position.SetPadding(0, 20, 0, 0);
            position.Gravity = GravityFlags.Center;

            // Holds the six position chips in one centred horizontal row, with a primary-coloured
            // divider after each chip.
            var chipsLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                {
                }
            };
            ((LinearLayout.LayoutParams)chipsLayout.LayoutParameters).SetMargins(0,0,5,0);

            chipsLayout.SetGravity(GravityFlags.Center);
            chipsLayout.Orientation = Orientation.Horizontal;

            var all = new Chip(view.Context);
            all.SetText("ALL");
            all.AccentBackgroundColor = Link.ComplementaryColor;
            all.AccentTextColor = AColor.White;
            all.SetActive(PlayerStatsActivePosition[0]);
            all.Build(chipsLayout);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var lw = new Chip(view.Context);
            lw.SetText("LW");
            lw.AccentBackgroundColor = Link.ComplementaryColor;
            lw.AccentTextColor = AColor.White;
            lw.SetActive(PlayerStatsActivePosition[1]);
            lw.Build(chipsLayout);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var c = new Chip(view.Context);
            c.SetText("C");
            c.AccentBackgroundColor = Link.ComplementaryColor;
            c.AccentTextColor = AColor.White;
            c.SetActive(PlayerStatsActivePosition[2]);
            c.Build(chipsLayout);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var rw = new Chip(view.Context);
            rw.SetText("RW");
            rw.AccentBackgroundColor = Link.ComplementaryColor;
            rw.AccentTextColor = AColor.White;
            rw.SetActive(PlayerStatsActivePosition[3]);
            rw.Build(chipsLayout);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var d = new Chip(view.Context);
            d.SetText("D");
            d.AccentBackgroundColor = Link.ComplementaryColor;
            d.AccentTextColor = AColor.White;
            d.SetActive(PlayerStatsActivePosition[4]);
            d.Build(chipsLayout);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var g = new Chip(view.Context);
            g.SetText("G");
            g.AccentBackgroundColor = Link.ComplementaryColor;
            g.AccentTextColor = AColor.White;
            g.Build(chipsLayout);
            g.SetActive(PlayerStatsActivePosition[5]);
            chipsLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            // ALL and G are exclusive. Each one clears every other position flag and chip, then
            // toggles itself, so a second tap leaves no position selected.
            all.TextView.Click += delegate
            {
                PlayerStatsActivePosition[1] = false;
                PlayerStatsActivePosition[2] = false;
                PlayerStatsActivePosition[3] = false;
                PlayerStatsActivePosition[4] = false;
                PlayerStatsActivePosition[5] = false;
                PlayerStatsActivePosition[0] = !PlayerStatsActivePosition[0];

                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
            };
            g.TextView.Click += delegate
            {
                PlayerStatsActivePosition[1] = false;
                PlayerStatsActivePosition[2] = false;
                PlayerStatsActivePosition[3] = false;
                PlayerStatsActivePosition[4] = false;
                PlayerStatsActivePosition[0] = false;
                PlayerStatsActivePosition[5] = !PlayerStatsActivePosition[5];

                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                all.SetActive(false);
            };
            // Each skater position chip clears only ALL and G, so LW, C, RW and D can be combined.
            // For example, tapping LW and then D leaves flags 1 and 4 true.
            lw.TextView.Click += delegate
            {
                PlayerStatsActivePosition[5] = false;
                PlayerStatsActivePosition[0] = false;
                PlayerStatsActivePosition[1] = !PlayerStatsActivePosition[1];
                all.SetActive(false);
                g.SetActive(false);
            };
            rw.TextView.Click += delegate
            {
                PlayerStatsActivePosition[5] = false;
                PlayerStatsActivePosition[0] = false;
                PlayerStatsActivePosition[3] = !PlayerStatsActivePosition[3];
                all.SetActive(false);
                g.SetActive(false);
            };
            c.TextView.Click += delegate
            {
                PlayerStatsActivePosition[5] = false;
                PlayerStatsActivePosition[0] = false;
                PlayerStatsActivePosition[2] = !PlayerStatsActivePosition[2];
                all.SetActive(false);

                g.SetActive(false);
            };
            d.TextView.Click += delegate
            {
                PlayerStatsActivePosition[5] = false;
                PlayerStatsActivePosition[0] = false;
                PlayerStatsActivePosition[4] = !PlayerStatsActivePosition[4];

                all.SetActive(false);
                g.SetActive(false);
            };
            chipsLayout.SetPadding(0, 20, 0, 20);

            var status = new TextView(view.Context);
            status.Text = "Status";
            status.SetPadding(0, 20, 0, 0);
            status.Gravity = GravityFlags.Center;
            status.SetTextColor(AColor.White);

            var chipsStatusLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(-1, -2)
                {
                }
            };
            ((LinearLayout.LayoutParams)chipsStatusLayout.LayoutParameters).SetMargins(0, 0, 5, 0);


            chipsStatusLayout.SetGravity(GravityFlags.Center);
            chipsStatusLayout.Orientation = Orientation.Horizontal;

            var statusAll = new Chip(view.Context);
            statusAll.SetText("ALL");
            statusAll.AccentBackgroundColor = Link.ComplementaryColor;
            statusAll.AccentTextColor = AColor.White;
            statusAll.SetActive(PlayerStatsStatus[0]);
            statusAll.Build(chipsStatusLayout);
            chipsStatusLayout.AddView(GetDivider(view, true, Link.PrimaryColor));

            var statusRookie = new Chip(view.Context);
            statusRookie.SetText("ROOKIE");
            statusRookie.AccentBackgroundColor = Link.ComplementaryColor;
            statusRookie.AccentTextColor = AColor.White;
            statusRookie.SetActive(PlayerStatsStatus[1]);
            statusRookie.Build(chipsStatusLayout);
            chipsStatusLayout.AddView(GetDivider(view, true, Link.PrimaryColor));
            chipsStatusLayout.SetPadding(0, 20, 0, 20);

            // The status chips behave like radio buttons: each sets both flags and both chips
            // explicitly, so exactly one of them stays active.
            statusAll.TextView.Click += delegate
            {
                PlayerStatsStatus[0] = true;
                PlayerStatsStatus[1] = false;
                statusAll.SetActive(true);
                statusRookie.SetActive(false);
            };
            statusRookie.TextView.Click += delegate
            {
                PlayerStatsStatus[0] = false;
                PlayerStatsStatus[1] = true;
                statusAll.SetActive(false);
                statusRookie.SetActive(true);
            };

            var team = new TextView(view.Context);
            team.Text = "Team";
            team.SetTextColor(AColor.White);
            team.SetPadding(0,20,0,20);
            team.Gravity = GravityFlags.Center;

            positionLayout.AddView(position);
            positionLayout.AddView(chipsLayout);
            positionLayout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            positionLayout.AddView(status);
            positionLayout.AddView(chipsStatusLayout);
            positionLayout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            positionLayout.AddView(team);

            #region Select Team

            // "League" sits at index 0, followed by every team sorted by city as "City Name". That
            // label is the key the menu handler, apply and clear all match against.
            List<string> teams = new List<string>();

            teams.Add("League");

            foreach (var item in Link.TeamList.OrderBy(x => x.City))
            {
                teams.Add(item.City + " " + item.Name);
            }

            var teamMenu = new Menu(view.Context);
            teamMenu.SetText(PlayerStatsActiveTeam);
            teamMenu.SetItemList(teams);
            // The chosen label is stored in full in PlayerStatsActiveTeam, because apply looks the
            // team up by "City Name".
            teamMenu.Items.MenuItemClick += delegate (object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e)
            {
                if (e.Item.TitleFormatted.ToString() == "League")
                {
                    PlayerStatsActiveTeam = "League";
                    teamMenu.SetText("League");
                    return;
                }

                var t = Link.TeamList.First(x => x.City + " " + x.Name == e.Item.TitleFormatted.ToString());
                PlayerStatsActiveTeam = e.Item.TitleFormatted.ToString();
                // The menu shows only the city, while the stored selection keeps the full "City
                // Name".
                teamMenu.SetText(t.City);
            };

            teamMenu.Build(positionLayout);

            #endregion

            layout.AddView(positionRootLayout);
            layout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            layout.AddView(positionLayout);

            // Resets the chips on screen and the shared selections to ALL positions, ALL status
            // and League.
            clear.Button.Click += delegate
            {
                all.SetActive(true);
                lw.SetActive(false);
                c.SetActive(false);
                rw.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                statusAll.SetActive(true);
                statusRookie.SetActive(false);
                // New arrays replace the old ones. The handlers read the static fields each time
                // they are clicked, so they see the replacements.
                PlayerStatsActivePosition = new[] { true, false, false, false, false, false };
                PlayerStatsStatus = new[] { true, false };
                PlayerStatsActiveTeam = "League";
                teamMenu.SetText(teams[0]);
            };

            // Turns the current selections into a row filter. Rows are string arrays: index 2 is
            // the team short city, 3 the position, 8 a cell that is empty for goalie rows, and 11
            // the rookie flag.
            done.Button.Click += delegate
            {
                // A row passes if any of these predicates matches, so the position choices are
                // ORed together.
                var orCriteria = new List<Predicate<string[]>>();

                // If no position is selected, nothing is applied: the title, colour, table and
                // scroll all stay as they are.
                if (!IsNoItemSelected(PlayerStatsActivePosition))
                {
                    var t = Link.TeamList.FirstOrDefault(x => x.City + " " + x.Name == PlayerStatsActiveTeam);

                    PlayerStatsBackdrop.Title = t == null ? "League" : t.City + " " + t.Name;
                    // Without a matched team, the League title is shown and the free-agent team's
                    // colours are used; index 1 of the returned colours becomes the header colour.
                    PlayerStatsBackdrop.SetHeaderColor(Link.GetTeamColor((t == null ? Link.FreeAgentTeam : t).ID)[1]);

                    if (PlayerStatsDataTable != null)
                    {
                        // G is exclusive of the other positions, so the goalie branch needs only
                        // one criterion: column 8 must be empty.
                        if(g.Active)
                        {
                            orCriteria.Add(x => x[8] == "");
                            PlayerStatsDataTable.Header = new[] { " #", "NAME", "", "GP", "W", "GAA", "SVS", "SO", "" };
                            // There are always 12 widths, one per data column. Zero widths hide
                            // the team column, the unused skater columns and the rookie column,
                            // even though the goalie header has only 9 labels.
                            PlayerStatsDataTable.Width = new[] { 40, 135, 0, 40, 40, 50, 50, 40, 0, 0, 0, 0 };
                            PlayerStatsDataTable.BoldRow.Clear();
                            PlayerStatsDataTable.AddBoldRow(4);
                            PlayerStatsDataTable.UpdateWidth();
                            PlayerStatsDataTable.SetHeaderLayout();
                            PlayerStatsDataTable.Update();
                            // This runs after SetHeaderLayout so the sort handlers attach to the
                            // header cells just built, here with goalie orderings.
                            SetPlayerStatsOrder(false);
                        }
                        else
                        {
                            PlayerStatsDataTable.Header = new[] { " #", "NAME", "", "POS", "GP", "G", "A", "P", "S", "+/-", "ATOI", "" };
                            PlayerStatsDataTable.Width = new[] { 40, 135, 0, 40, 40, 40, 40, 40, 40, 40, 65, 0 };
                            PlayerStatsDataTable.BoldRow.Clear();
                            // Column 7 (P) is drawn in bold for skaters, while column 4 (W) is
                            // bold in the goalie layout.
                            PlayerStatsDataTable.AddBoldRow(7);
                            PlayerStatsDataTable.UpdateWidth();
                            PlayerStatsDataTable.SetHeaderLayout();
                            PlayerStatsDataTable.Update();
                            SetPlayerStatsOrder(true);

                            if (all.Active)
                            {
                                // ALL keeps every row whose column 8 is non-empty, which is every
                                // skater row and no goalie rows.
                                orCriteria.Add(x => x[8] != "");
                            }
                            else
                            {
                                // Each active chip adds its own equality test on column 3. For
                                // example, LW and D active gives two predicates, so a row with
                                // x[3] == "D" passes.
                                if (lw.Active)
                                {
                                    orCriteria.Add(x => x[3] == "LW");
                                }
                                if (c.Active)
                                {
                                    orCriteria.Add(x => x[3] == "C");
                                }
                                if (rw.Active)
                                {
                                    orCriteria.Add(x => x[3] == "RW");
                                }
                                if (d.Active)
                                {
                                    orCriteria.Add(x => x[3] == "D");
                                }
                            }
                        }

                        // For a specific team, the full label is mapped back to the team's
                        // ShortCity, which is what column 2 holds.
                        if (PlayerStatsActiveTeam != "League")
                        {
                            var shortcity = Link.TeamList.First(x => x.City + " " + x.Name == PlayerStatsActiveTeam).ShortCity;

                            // With ROOKIE off, the status test is always true. With it on, column
                            // 11 must equal bool.ToString() of true, which is "True".
                            PlayerStatsDataTable.FilterBy(x => orCriteria.Any(y => y(x)) && x[2] == shortcity && (!statusRookie.Active || x[11] == statusRookie.Active.ToString()));
                        }
                        else
                        {
                            // With League selected there is no team test, only the position
                            // predicates and the rookie status test.
                            PlayerStatsDataTable.FilterBy(x => orCriteria.Any(y => y(x)) && (!statusRookie.Active || x[11] == statusRookie.Active.ToString()));
                        }
                    }

                    // Runs whenever at least one position was selected, even if there is no data
                    // table to filter.
                    PlayerStatsBackdrop.Scroll();
                }
            };
        }
    }
}
