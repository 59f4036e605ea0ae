/*
 * Builds the "what's new" dialog content and the player-stats filter bottom sheet in code, and
 * turns chip selections into row predicates for the stats and roster-move tables. WhatsNew returns
 * a scrolling panel; tapping it or its button records the update as seen, tries to save the config
 * and dismisses the dialog. PlayerStatsBottomSheet fills a caller's layout with position chips,
 * status chips and a team menu. Their choices are kept in static fields, so reopening the sheet
 * restores them, and its Apply handler passes one combined predicate to
 * PlayerStatsDataTable.FilterBy. RosterMoveApplyFilter applies the same position rules to
 * RosterMoveDataTable, driven by RosterMoveChips.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using Newtonsoft.Json;
using static Android.Support.V7.Widget.SearchView;
using System.Collections.Generic;
using Android.Support.V7.App;
using System.Linq;
using DesignLibrary_Tutorial.Material;

using Android.Content;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        public static Team Team;
        private static Team TopTeam;
        private static TextView HomeTeamInfo;
        private static TextView AwayTeamInfo;
        private static int ClickedIndex;
        public static ResponsiveDataTable TradeDataTable;

        /// <summary>
        /// Returns an empty LinearLayout used as a separator. A vertical one is 20 px wide, fills
        /// the parent's height and is white, which reads as a gap between chips. A horizontal one
        /// fills the parent's width, is 2 px tall and light gray. LayoutParams sizes are raw
        /// pixels, not dp.
        /// </summary>
        private static LinearLayout GetDivider(View view, bool vertical)
        {
            LinearLayout divider = new LinearLayout(view.Context);
            if (vertical)
            {
                divider.LayoutParameters = new LinearLayout.LayoutParams(20, ViewGroup.LayoutParams.MatchParent);
                divider.SetBackgroundColor(Color.White);
            }
            else
            {
                divider.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 2);
                divider.SetBackgroundColor(Color.ParseColor("#dedede"));
            }
            return divider;
        }

        /// <summary>
        /// Same geometry as the two-argument overload, but the caller picks the color for both
        /// orientations.
        /// </summary>
        private static LinearLayout GetDivider(View view, bool vertical, Color color)
        {
            LinearLayout divider = new LinearLayout(view.Context);
            if (vertical)
            {
                divider.LayoutParameters = new LinearLayout.LayoutParams(20, ViewGroup.LayoutParams.MatchParent);
                divider.SetBackgroundColor(color);
            }
            else
            {
                divider.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 2);
                divider.SetBackgroundColor(color);
            }
            return divider;
        }

        /// <summary>
        /// Returns true only when no element is true, and stops at the first true it finds. An
        /// empty array also returns true. For example, {false, true, false} returns false on the
        /// second element.
        /// </summary>
        public static bool IsNoItemSelected(bool[] array)
        {
            bool allfalse = true;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == true)
                {
                    allfalse = false;
                    break;
                }
            }
            return allfalse;
        }

        /// <summary>
        /// Builds the body of a FlatDialog. The ScrollView wrapper lets the feature list scroll on
        /// short screens. The dialog passed in is dismissed from both click handlers below.
        /// </summary>
        public static ScrollView WhatsNew(View view, FlatDialog alert)
        {
            ScrollView scrollview = new ScrollView(view.Context);
            LinearLayout layout = new LinearLayout(view.Context);
            layout.Orientation = Orientation.Vertical;
            layout.SetPadding(20, 20, 20, 20);
            float density = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout ButtonLayout = new LinearLayout(view.Context);
            ButtonLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            ButtonLayout.SetPadding(20,20,20,20);
            ButtonLayout.Orientation = Orientation.Horizontal;
            ButtonLayout.WeightSum = 1;
            // This call replaces the padding set three lines above, so the row ends up with only a
            // 20 px bottom gap.
            ButtonLayout.SetPadding(0, 0, 0, 20);

            LinearLayout ButtonLayoutRight = new LinearLayout(view.Context);
            ButtonLayoutRight.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            ButtonLayoutRight.SetGravity(GravityFlags.Center);

            // The string is the button's identifier. Build receives the container the button is
            // placed in, so the text and layout params must be set before it.
            MaterialButton yesButton = new MaterialButton("whatsNewContinue", view.Context);
            yesButton.SetLayoutParams(new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent));
            yesButton.SetText("CONTINUE");
            yesButton.Build(ButtonLayoutRight);

            ButtonLayout.AddView(ButtonLayoutRight);

            LinearLayout layout1 = new LinearLayout(view.Context);
            layout1.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layout1.Orientation = Orientation.Vertical;
            layout1.SetGravity(GravityFlags.CenterHorizontal);

            TextView title = new TextView(view.Context);
            title.Text = "What's new in version 20.2.0";
            title.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            title.SetTextSize(ComplexUnitType.Sp, 25);
            title.SetPadding(15,0,15,25);
            title.Gravity = GravityFlags.CenterHorizontal;
            title.SetTextColor(Color.Black);

            layout1.AddView(title);

            // Titles and descriptions are paired by index. The loop runs over titleList and reads
            // contentList at the same index, so contentList needs at least as many entries or the
            // loop throws IndexOutOfRangeException.
            string[] titleList = new string[] { "Custom Teams", "Change Team", "Order by rookies", "Captains", "Watch playoffs", "And More!" };
            string[] contentList = new string[] { "Edit name, city, shortcity and color scheme!", "Change team mid-career in the settings", "In Player Stats and Playoffs Stats", "Set captains and alternates in the Jersey page", "Watch any playoffs game", "Three stars, staff salary cap on/off, Top 5 team leaders" };
            for (int i = 0; i < titleList.Length; i++)
            {
                TextView Title = new TextView(view.Context);
                Title.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                Title.SetTextColor(Color.Black);
                Title.Text = titleList[i];
                Title.SetTextSize(ComplexUnitType.Sp, 13);

                TextView Content = new TextView(view.Context);
                Content.SetPadding(0, 0, 0, 25);
                Content.Text = contentList[i];
                Content.SetTextSize(ComplexUnitType.Sp, 13);

                layout1.AddView(Title);
                layout1.AddView(Content);
            }

            layout.AddView(layout1);
            layout.AddView(ButtonLayout);

            // A tap anywhere on the panel acts like CONTINUE. It marks the update as seen, tries
            // to save the config, and dismisses the dialog. A save failure is caught and does not
            // stop the dismissal.
            layout.Click += delegate
            {
                Link.GeneralGameConfig.SeenUpdate = "20.2.0";
                try
                {
                    SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
                }
                catch (Exception ex)
                {

                }

                alert.Dismiss();
            };

            // Same steps as the panel click. Both handlers must write the same SeenUpdate value,
            // so that either way of closing has the same effect.
            yesButton.Button.Click += delegate
            {
                Link.GeneralGameConfig.SeenUpdate = "20.2.0";
                try
                {
                    SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
                }
                catch (Exception ex)
                {

                }

                alert.Dismiss();
            };

            scrollview.AddView(layout);
            return scrollview;
        }

        /// <summary>
        /// Fills the given layout: the CLEAR / APPLY FILTERS row on top, then a divider, then the
        /// filters. PlayerStatsActivePosition is indexed 0 ALL, 1 LW, 2 C, 3 RW, 4 D, 5 G.
        /// PlayerStatsStatus is indexed 0 ALL, 1 ROOKIE. Every chip starts from these static
        /// values, so the sheet reopens with the last choices.
        /// </summary>
        public static void PlayerStatsBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
            float density = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout ButtonLayout = new LinearLayout(view.Context);
            ButtonLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            ButtonLayout.SetPadding(20, 20, 20, 20);
            ButtonLayout.Orientation = Orientation.Horizontal;
            ButtonLayout.WeightSum = 1;
            ButtonLayout.SetPadding(0, 0, 0, 20);
            LinearLayout ButtonLayoutLeft = new LinearLayout(view.Context);
            // A width of 0 with weight 0.5 on each half, against WeightSum 1, splits the button
            // row into two equal columns.
            ButtonLayoutLeft.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, .5f);

            MaterialButton NoButton = new MaterialButton("playerSheetStatsClear", view.Context);
            NoButton.SetText("CLEAR");
            NoButton.Build(ButtonLayoutLeft);

            LinearLayout ButtonLayoutRight = new LinearLayout(view.Context);
            ButtonLayoutRight.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, .5f);
            ButtonLayoutRight.SetGravity(GravityFlags.Right);

            MaterialButton YesButton = new MaterialButton("playerSheetStatsApply", view.Context);
            YesButton.SetText("APPLY FILTERS");
            YesButton.Build(ButtonLayoutRight);

            ButtonLayout.AddView(ButtonLayoutLeft);
            ButtonLayout.AddView(ButtonLayoutRight);

            LinearLayout layout1 = new LinearLayout(view.Context);
            layout1.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layout1.Orientation = Orientation.Vertical;



            TextView position = new TextView(view.Context);
            position.Text = "Position";
            position.SetPadding(0, 20, 0, 0);
            position.Gravity = GravityFlags.Center;

            LinearLayout positionLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layoutParams.SetMargins(0, 0, 5, 0);
            positionLayout.LayoutParameters = layoutParams;
            positionLayout.SetGravity(GravityFlags.Center);
            positionLayout.Orientation = Orientation.Horizontal;
            // Chips are built in the same order as the PlayerStatsActivePosition indexes they
            // read, so a new chip must keep that index mapping in the handlers and in Clear.
            Chip all = new Chip(view.Context);
            all.SetText("ALL");
            all.AccentBackgroundColor = Link.PrimaryColor;
            all.AccentTextColor = Color.White;
            all.SetActive(PlayerStatsActivePosition[0]);
            all.Build(positionLayout);
            positionLayout.AddView(GetDivider(view, true));
            //LW
            Chip lw = new Chip(view.Context);
            lw.SetText("LW");
            lw.AccentBackgroundColor = Link.PrimaryColor;
            lw.AccentTextColor = Color.White;
            lw.SetActive(PlayerStatsActivePosition[1]);
            lw.Build(positionLayout);
            positionLayout.AddView(GetDivider(view, true));
            //C
            Chip c = new Chip(view.Context);
            c.SetText("C");
            c.AccentBackgroundColor = Link.PrimaryColor;
            c.AccentTextColor = Color.White;
            c.SetActive(PlayerStatsActivePosition[2]);
            c.Build(positionLayout);
            positionLayout.AddView(GetDivider(view, true));
            //RW
            Chip rw = new Chip(view.Context);
            rw.SetText("RW");
            rw.AccentBackgroundColor = Link.PrimaryColor;
            rw.AccentTextColor = Color.White;
            rw.SetActive(PlayerStatsActivePosition[3]);
            rw.Build(positionLayout);
            positionLayout.AddView(GetDivider(view, true));
            //D
            Chip d = new Chip(view.Context);
            d.SetText("D");
            d.AccentBackgroundColor = Link.PrimaryColor;
            d.AccentTextColor = Color.White;
            d.SetActive(PlayerStatsActivePosition[4]);
            d.Build(positionLayout);
            positionLayout.AddView(GetDivider(view, true));
            //G
            Chip g = new Chip(view.Context);
            g.SetText("G");
            g.AccentBackgroundColor = Link.PrimaryColor;
            g.AccentTextColor = Color.White;
            g.Build(positionLayout);
            g.SetActive(PlayerStatsActivePosition[5]);
            positionLayout.AddView(GetDivider(view, true));

            // ALL excludes every other position. The click clears flags 1 to 5 and deactivates
            // those chips, then toggles flag 0. Index 0 is only flipped, so a second click turns
            // ALL off and can leave no position selected.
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

            // G is exclusive the same way ALL is. It clears flags 0 to 4 and their chips, then
            // toggles flag 5.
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

            // LW, C, RW and D can be combined. Each click clears only ALL and G and toggles its
            // own flag. For example, clicking LW then D from the default state leaves {false,
            // true, false, false, true, false}.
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


            positionLayout.SetPadding(0, 20, 0, 20);

            TextView status = new TextView(view.Context);
            status.Text = "Status";
            status.SetPadding(0, 20, 0, 0);
            status.Gravity = GravityFlags.Center;

            LinearLayout statusLayoutLeft = new LinearLayout(view.Context);
            layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layoutParams.SetMargins(0, 0, 5, 0);
            statusLayoutLeft.LayoutParameters = layoutParams;
            statusLayoutLeft.SetGravity(GravityFlags.Center);
            statusLayoutLeft.Orientation = Orientation.Horizontal;
            Chip statusAll = new Chip(view.Context);
            statusAll.SetText("ALL");
            statusAll.AccentBackgroundColor = Link.PrimaryColor;
            statusAll.AccentTextColor = Color.White;
            statusAll.SetActive(PlayerStatsStatus[0]);
            statusAll.Build(statusLayoutLeft);
            statusLayoutLeft.AddView(GetDivider(view, true));
            Chip statusRookie = new Chip(view.Context);
            statusRookie.SetText("ROOKIE");
            statusRookie.AccentBackgroundColor = Link.PrimaryColor;
            statusRookie.AccentTextColor = Color.White;
            statusRookie.SetActive(PlayerStatsStatus[1]);
            statusRookie.Build(statusLayoutLeft);
            statusLayoutLeft.AddView(GetDivider(view, true));
            statusLayoutLeft.SetPadding(0, 20, 0, 20);

            // The two status chips act as a radio pair. After either click exactly one flag is
            // true, so unlike the position chips the status can never end up empty.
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

            TextView team = new TextView(view.Context);
            team.Text = "Team";
            team.SetPadding(0, 20, 0, 20);
            team.Gravity = GravityFlags.Center;

            layout1.AddView(position);
            layout1.AddView(positionLayout);
            layout1.AddView(GetDivider(view, false));
            layout1.AddView(status);
            layout1.AddView(statusLayoutLeft);
            layout1.AddView(GetDivider(view, false));
            layout1.AddView(team);

            // "League" is always the first entry, followed by teams sorted by City and labelled
            // "City Name". Clear relies on teams[0] being "League", and the handlers below match
            // the selected label back to a team by the same concatenation.
            List<string> teams = new List<string>();
            teams.Add("League");
            foreach (Team _team in Link.TeamList.OrderBy(x => x.City))
            {
                teams.Add(_team.City + " " + _team.Name);
            }

            Menu teamMenu = new Menu(view.Context);
            teamMenu.SetText(PlayerStatsActiveTeam);
            teamMenu.SetItemList(teams);
            teamMenu.Items.MenuItemClick += (s1, arg1) =>
            {
                if (arg1.Item.TitleFormatted.ToString() == "League")
                {
                    PlayerStatsActiveTeam = "League";
                    teamMenu.SetText("League");
                }
                else
                {
                    // First throws if no team's "City Name" equals the label. The labels were
                    // built from Link.TeamList above, so a match exists as long as that list has
                    // not changed since. If two teams share a label, the first one found is used.
                    Team Team = Link.TeamList.First(x => x.City + " " + x.Name == arg1.Item.TitleFormatted.ToString());
                    PlayerStatsActiveTeam = arg1.Item.TitleFormatted.ToString();
                    teamMenu.SetText(Team.City + " " + Team.Name);
                }
            };
            teamMenu.Build(layout1);

            layout.AddView(ButtonLayout);
            layout.AddView(GetDivider(view, false));
            layout.AddView(layout1);

            // Resets the chips and the static filter state to ALL positions, ALL status and
            // League. New arrays are assigned to the static fields, and the chip handlers read
            // those fields on each click, so they see the new arrays. The table is not refiltered
            // here; only APPLY FILTERS calls FilterBy.
            NoButton.Button.Click += delegate
            {
                all.SetActive(true);
                lw.SetActive(false);
                c.SetActive(false);
                rw.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                statusAll.SetActive(true);
                statusRookie.SetActive(false);
                PlayerStatsActivePosition = new bool[] { true, false, false, false, false, false };
                PlayerStatsStatus = new bool[] { true, false };
                PlayerStatsActiveTeam = "League";
                teamMenu.SetText(teams[0]);
            };

            YesButton.Button.Click += delegate
            {
                // Predicates in this list are OR'ed: a row passes the position test when any one
                // of them returns true for it.
                List<Predicate<string[]>> orCriteria = new List<Predicate<string[]>>();
                // When no position flag is set, the handler does nothing at all. No filter is
                // applied and the sheet stays open.
                if (!IsNoItemSelected(PlayerStatsActivePosition))
                {
                    if (PlayerStatsDataTable != null)
                    {
                        // Reads the chips' Active state rather than the flag array. G wins over
                        // ALL, and ALL means skaters only. With only ALL active, a row whose
                        // column 2 is "G" fails the position test.
                        if (g.Active)
                        {
                            orCriteria.Add(x => x[2] == "G");
                        }
                        else if (all.Active)
                        {
                            orCriteria.Add(x => x[2] == "LW" || x[2] == "RW" || x[2] == "C" || x[2] == "D");
                        }
                        else
                        {
                            if (lw.Active)
                                orCriteria.Add(x => x[2] == "LW");
                            if (c.Active)
                                orCriteria.Add(x => x[2] == "C");
                            if (rw.Active)
                                orCriteria.Add(x => x[2] == "RW");
                            if (d.Active)
                                orCriteria.Add(x => x[2] == "D");
                        }

                        // Rookie mode replaces the list with one predicate. It requires both a
                        // position match from the copied list and column 11 equal to "True", which
                        // is bool.ToString() for true. The copy is needed because the original
                        // list is cleared and then holds the wrapping predicate.
                        if (statusRookie.Active)
                        {
                            List<Predicate<string[]>> positionCriteria = new List<Predicate<string[]>>(orCriteria);
                            orCriteria.Clear();
                            orCriteria.Add(x => positionCriteria.Any(y => y(x)) && x[11] == true.ToString());
                        }
                        // For a single team, column 8 must equal that team's ID as a string. For
                        // League, column 8 is parsed with Convert.ToInt32, which throws on text
                        // that is not a number, and rows are kept only when the result is below
                        // 100.
                        if (PlayerStatsActiveTeam != "League")
                        {
                            string TeamID = Link.TeamList.First(x => x.City + " " + x.Name == PlayerStatsActiveTeam).ID.ToString();
                            PlayerStatsDataTable.FilterBy(delegate (string[] x)
                            {
                                return orCriteria.Any(y => y(x)) && x[8] == TeamID;
                            });
                        }
                        else
                        {
                            PlayerStatsDataTable.FilterBy(delegate (string[] x)
                            {
                                return orCriteria.Any(y => y(x)) && Convert.ToInt32(x[8]) < 100;
                            });
                        }
                    }
                    // Runs whenever some position is selected, even if PlayerStatsDataTable is
                    // null and nothing was filtered.
                    MainActivity.DismissBottomSheet();
                }

            };
        }

        /// <summary>
        /// Only pads the caller's layout. The roster-move filter itself is applied by
        /// RosterMoveApplyFilter from RosterMoveChips.
        /// </summary>
        public static void RosterMoveBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
        }

        /// <summary>
        /// Mirrors the player-stats position rules, but position is read from column 1 and chips
        /// are read by index: 0 ALL, 1 LW, 2 C, 3 RW, 4 D, 5 G. G takes priority over ALL, and ALL
        /// keeps skaters only. There is no IsNoItemSelected check, so with no chip active the list
        /// stays empty and Any returns false for every row.
        /// </summary>
        private static void RosterMoveApplyFilter()
        {
            List<Predicate<string[]>> orCriteria = new List<Predicate<string[]>>();
            if (RosterMoveChips[5].Active)
            {
                orCriteria.Add(x => x[1] == "G");
            }
            else if (RosterMoveChips[0].Active)
            {
                orCriteria.Add(x => x[1] == "LW" || x[1] == "RW" || x[1] == "C" || x[1] == "D");
            }
            else
            {
                if (RosterMoveChips[1].Active)
                    // LW
                    orCriteria.Add(x => x[1] == "LW");
                // C
                if (RosterMoveChips[2].Active)
                    orCriteria.Add(x => x[1] == "C");
                // RW
                if (RosterMoveChips[3].Active)
                    orCriteria.Add(x => x[1] == "RW");
                // D
                if (RosterMoveChips[4].Active)
                    orCriteria.Add(x => x[1] == "D");
            }

            RosterMoveDataTable.FilterBy(delegate (string[] x)
            {
                return orCriteria.Any(y => y(x));
            });
        }
    }
}
