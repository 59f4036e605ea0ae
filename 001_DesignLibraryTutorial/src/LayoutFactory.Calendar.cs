/*
 * Builds two parts of a static layout helper: the filter panel for the retired-players table, and
 * the per-day string rows behind the calendar grid. GetRetiredFilter adds a Clear/Apply button
 * row, a row of position chips and a team menu to the given layout. The chips and menu read and
 * write the shared static RetireStatsActivePosition array and RetireStatsActiveTeam string. Apply
 * turns that state into row predicates and passes them to RetiredDataTable.FilterBy. The calendar
 * part maps each Day in Link.DayList to a string array and stores a new CalendarAdapter built from
 * those rows in AdapterCalendar.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        #region Retire Table
        /// <summary>
        /// Appends three things to layout in order: the button row, a divider, then the filter
        /// section. Chip states come from RetireStatsActivePosition when the panel is built, so the
        /// panel reopens with the last chosen filters. The array indices match the chips: 0 ALL, 1
        /// LW, 2 C, 3 RW, 4 D, 5 G.
        /// </summary>
        private static void GetRetiredFilter(View view, LinearLayout layout)
        {
            LinearLayout filter_layout1 = new LinearLayout(view.Context);
            filter_layout1.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            filter_layout1.SetPadding(20, 20, 20, 20);

            filter_layout1.Orientation = Orientation.Horizontal;
            // Both child containers below have weight 0.5, so with a sum of 1 the two buttons each
            // get half the row width.
            filter_layout1.WeightSum = 1;
            filter_layout1.SetPadding(0, 0, 0, 20);

            LinearLayout filter_layout2 = new LinearLayout(view.Context);
            filter_layout2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            MaterialButton button_clear = new MaterialButton("retireSheetClear", view.Context);
            button_clear.SetText("CLEAR");

            button_clear.SetBackgroundColor(Link.ComplementaryColor);
            button_clear.Build(filter_layout2);

            LinearLayout filter_layout3 = new LinearLayout(view.Context);
            filter_layout3.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

            // Right gravity pushes the Apply button to the right edge of its half, and Clear sits
            // on the left.
            filter_layout3.SetGravity(GravityFlags.Right);

            MaterialButton button_apply = new MaterialButton("retireSheetApply", view.Context);
            button_apply.SetText("APPLY FILTERS");

            button_apply.SetBackgroundColor(Link.ComplementaryColor);

            button_apply.Build(filter_layout3);

            filter_layout1.AddView(filter_layout2);
            filter_layout1.AddView(filter_layout3);


            LinearLayout filterPosition = new LinearLayout(view.Context);
            filterPosition.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            filterPosition.Orientation = Orientation.Vertical;

            TextView textview_title = new TextView(view.Context);
            textview_title.Text = "Position";
            textview_title.SetTextColor(Color.White);
            textview_title.SetPadding(0, 20, 0, 0);
            textview_title.Gravity = GravityFlags.Center;

            LinearLayout positionStatsRow = new LinearLayout(view.Context);
            LinearLayout.LayoutParams positionRowParms = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            positionRowParms.SetMargins(0, 0, 5, 0);
            positionStatsRow.LayoutParameters = positionRowParms;
            positionStatsRow.SetGravity(GravityFlags.Center);
            positionStatsRow.Orientation = Orientation.Horizontal;

            // Each chip is built into positionStatsRow and followed by a divider, including the
            // last (G) chip, so dividers alternate with chips across the row.
            Chip chipAll = new Chip(view.Context);
            chipAll.SetText("ALL");
            chipAll.AccentBackgroundColor = Link.ComplementaryColor;
            chipAll.AccentTextColor = Color.White;
            chipAll.SetActive(RetireStatsActivePosition[0]);
            chipAll.Build(positionStatsRow);

            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            Chip chipLW = new Chip(view.Context);
            chipLW.SetText("LW");
            chipLW.AccentBackgroundColor = Link.ComplementaryColor;
            chipLW.AccentTextColor = Color.White;
            chipLW.SetActive(RetireStatsActivePosition[1]);
            chipLW.Build(positionStatsRow);

            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            Chip chipC = new Chip(view.Context);
            chipC.SetText("C");
            chipC.AccentBackgroundColor = Link.ComplementaryColor;
            chipC.AccentTextColor = Color.White;
            chipC.SetActive(RetireStatsActivePosition[2]);
            chipC.Build(positionStatsRow);

            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            Chip chipRW = new Chip(view.Context);
            chipRW.SetText("RW");
            chipRW.AccentBackgroundColor = Link.ComplementaryColor;
            chipRW.AccentTextColor = Color.White;
            chipRW.SetActive(RetireStatsActivePosition[3]);
            chipRW.Build(positionStatsRow);

            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            Chip chipD = new Chip(view.Context);
            chipD.SetText("D");
            chipD.AccentBackgroundColor = Link.ComplementaryColor;
            chipD.AccentTextColor = Color.White;
            chipD.SetActive(RetireStatsActivePosition[4]);
            chipD.Build(positionStatsRow);

            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            Chip chipG = new Chip(view.Context);
            chipG.SetText("G");
            chipG.AccentBackgroundColor = Link.ComplementaryColor;
            chipG.AccentTextColor = Color.White;
            chipG.Build(positionStatsRow);
            chipG.SetActive(RetireStatsActivePosition[5]);
            positionStatsRow.AddView(GetDivider(view, true, Link.PrimaryColor));

            // ALL clears indices 1 to 5 and toggles index 0, and sets every other chip inactive.
            // The array and chips are updated together so that Apply, which reads chip Active
            // flags, matches the stored state.
            chipAll.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[1] = false;
                RetireStatsActivePosition[2] = false;
                RetireStatsActivePosition[3] = false;
                RetireStatsActivePosition[4] = false;
                RetireStatsActivePosition[5] = false;
                RetireStatsActivePosition[0] = !RetireStatsActivePosition[0];
                chipLW.SetActive(false);
                chipRW.SetActive(false);
                chipC.SetActive(false);
                chipD.SetActive(false);
                chipG.SetActive(false);
            };
            // G works like ALL: it clears every other index, including ALL, toggles index 5 and
            // deactivates the other five chips. So a goalie filter is never combined with a skater
            // position.
            chipG.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[1] = false;
                RetireStatsActivePosition[2] = false;
                RetireStatsActivePosition[3] = false;
                RetireStatsActivePosition[4] = false;
                RetireStatsActivePosition[0] = false;
                RetireStatsActivePosition[5] = !RetireStatsActivePosition[5];
                chipLW.SetActive(false);
                chipRW.SetActive(false);
                chipC.SetActive(false);
                chipD.SetActive(false);
                chipAll.SetActive(false);
            };
            // The skater chips (LW, C, RW, D) only clear ALL and G and toggle their own index,
            // leaving the other skater chips as they are. For example, clicking LW and then D
            // yields [false, true, false, false, true, false], and Apply matches both positions.
            chipLW.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[5] = false;
                RetireStatsActivePosition[0] = false;
                RetireStatsActivePosition[1] = !RetireStatsActivePosition[1];
                chipAll.SetActive(false);
                chipG.SetActive(false);
            };
            chipRW.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[5] = false;
                RetireStatsActivePosition[0] = false;
                RetireStatsActivePosition[3] = !RetireStatsActivePosition[3];
                chipAll.SetActive(false);
                chipG.SetActive(false);
            };
            chipC.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[5] = false;
                RetireStatsActivePosition[0] = false;
                RetireStatsActivePosition[2] = !RetireStatsActivePosition[2];
                chipAll.SetActive(false);
                chipG.SetActive(false);
            };
            chipD.TextView.Click += (sender, e) =>
            {
                RetireStatsActivePosition[5] = false;
                RetireStatsActivePosition[0] = false;
                RetireStatsActivePosition[4] = !RetireStatsActivePosition[4];
                chipAll.SetActive(false);
                chipG.SetActive(false);
            };

            positionStatsRow.SetPadding(0, 20, 0, 20);
            TextView team_title = new TextView(view.Context);
            team_title.Text = "Team";
            team_title.SetTextColor(Color.White);
            team_title.SetPadding(0, 20, 0, 20);
            team_title.Gravity = GravityFlags.Center;


            filterPosition.AddView(textview_title);
            filterPosition.AddView(positionStatsRow);
            filterPosition.AddView(GetDivider(view, false, Link.ComplementaryColor));
            filterPosition.AddView(team_title);

            #region Teams
            // "League" is always at index 0, which the Clear handler relies on when it resets the
            // menu text. The team labels after it are "City Name" strings sorted by city, the same
            // format the handlers below compare against.
            List<string> teams = new List<string>();
            teams.Add("League");
            foreach (var t in Link.TeamList.OrderBy(x => x.City))
            {
                teams.Add(t.City + " " + t.Name);
            }

            Menu teamMenu = new Menu(view.Context);
            teamMenu.SetText(RetireStatsActiveTeam);
            teamMenu.SetItemList(teams);

            // The menu title text is compared with "City Name" labels built the same way as the
            // list. First needs a matching team and throws when none is found, so labels must stay
            // in step with the list built above.
            teamMenu.Items.MenuItemClick += (sender, e) =>
            {
                if (e.Item.TitleFormatted.ToString() == "League")
                {
                    RetireStatsActiveTeam = "League";
                    teamMenu.SetText("League");
                    return;
                }

                var team = Link.TeamList.First(x => x.City + " " + x.Name == e.Item.TitleFormatted.ToString());

                RetireStatsActiveTeam = e.Item.TitleFormatted.ToString();
                teamMenu.SetText(team.City + " " + team.Name);
            };

            teamMenu.Build(filterPosition);
            #endregion

            layout.AddView(filter_layout1);
            layout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            layout.AddView(filterPosition);

            // Clear only resets the chips, the shared state and the menu text. The table is not
            // refiltered until Apply is pressed. Assigning a new array works because every click
            // handler reads RetireStatsActivePosition through the property each time, not a
            // captured copy.
            button_clear.Button.Click += (sender, e) =>
            {

                chipAll.SetActive(true);
                chipLW.SetActive(false);
                chipC.SetActive(false);
                chipRW.SetActive(false);
                chipD.SetActive(false);
                chipG.SetActive(false);

                RetireStatsActivePosition = new bool[] { true, false, false, false, false, false };
                RetireStatsActiveTeam = "League";
                teamMenu.SetText(teams[0]);
            };

            // Rows are string arrays where index 2 holds the position and index 0 the team short
            // city, as the predicates below read them. Criteria collected in orCriteria are
            // combined with OR: a row passes if any of them matches.
            button_apply.Button.Click += (sender, e) =>
            {
                var orCriteria = new List<Predicate<string[]>>();

                var selectedTeam = Link.TeamList.FirstOrDefault(x => x.City + " " + x.Name == RetireStatsActiveTeam);
                // When the active team matches no "City Name" label (the "League" case), the title
                // falls back to "League". The header color then uses the free-agent team's color
                // entry at index 1.
                RetiredBackdrop.Title = selectedTeam == null ? "League" : selectedTeam.City + " " + selectedTeam.Name;

                RetiredBackdrop.SetHeaderColor(Link.GetTeamColor(selectedTeam == null ? Link.FreeAgentTeam.ID : selectedTeam.ID)[1]);

                // Title and header color have already changed at this point. The table is only
                // reconfigured, filtered and scrolled when IsNoItemSelected returns false for the
                // position array.
                if (!IsNoItemSelected(RetireStatsActivePosition))
                {
                    // The branch is chosen from the chip Active flags, not the array. Goalies get
                    // their own column set (wins, GAA, saves, shutouts), and SetRetiredOrder is
                    // called with false; skaters take the other branch with true.
                    if (chipG.Active)
                    {
                        orCriteria.Add(x => x[2] == "G");

                        RetiredDataTable.Header = new string[] { "", " NAME", "OVR", "GP", "W", "GAA", "SVS", "SO" };
                        RetiredDataTable.Width = new int[] { 0, 135, 65, 35, 35, 50, 50, 35, 0 };
                        RetiredDataTable.UpdateWidth();
                        RetiredDataTable.SetHeaderLayout();
                        RetiredDataTable.Update();
                        SetRetiredOrder(RetiredDataTable, false);
                    }
                    else
                    {
                        // The skater column set replaces the goalie one each time. The header,
                        // width, header layout and data update run in the same order as in the
                        // goalie branch.
                        RetiredDataTable.Header = new string[] { "", " NAME", "POS", "OVR", "GP", "G", "A", "P", "+/-" };
                        RetiredDataTable.Width = new int[] { 0, 135, 65, 35, 35, 35, 35, 35, 35 };
                        RetiredDataTable.UpdateWidth();
                        RetiredDataTable.SetHeaderLayout();
                        RetiredDataTable.Update();

                        // ALL matches every row whose position is not "G", so it covers all
                        // skaters with one predicate.
                        if (chipAll.Active)
                        {
                            orCriteria.Add(x => x[2] != "G");
                        }
                        else
                        {
                            // Each active skater chip adds its own equality check. With LW and D
                            // active, a row passes when its position is "LW" or "D".
                            if (chipLW.Active)
                            {
                                orCriteria.Add(x => x[2] == "LW");
                            }
                            if (chipC.Active)
                            {
                                orCriteria.Add(x => x[2] == "C");
                            }
                            if (chipRW.Active)
                            {
                                orCriteria.Add(x => x[2] == "RW");
                            }
                            if (chipD.Active)
                            {
                                orCriteria.Add(x => x[2] == "D");
                            }
                        }
                        SetRetiredOrder(RetiredDataTable, true);
                    }

                    // A specific team adds an AND on index 0 against that team's ShortCity. For
                    // example, C with a chosen team keeps only centers whose row carries that
                    // team's short city.
                    if (RetireStatsActiveTeam != "League")
                    {
                        string shortcity = Link.TeamList.First(x => x.City + " " + x.Name == RetireStatsActiveTeam).ShortCity;
                        RetiredDataTable.FilterBy(x => orCriteria.Any(y => y(x)) && x[0] == shortcity);
                    }
                    else
                    {
                        RetiredDataTable.FilterBy(x => orCriteria.Any(y => y(x)));
                    }

                    RetiredBackdrop.Scroll();
                }
            };
        }
        #endregion
        #region Calendar
        /// <summary>
        /// Holds the adapter from the most recent SetAdapterCalendar or SetAdapterCalendarSmall
        /// call. Each call replaces it with a new adapter rather than updating the old one.
        /// </summary>
        private static CalendarAdapter AdapterCalendar { get; set; }
        public static int CalendarClickId { get; set; }

        private static Handler CalendarHandler { get; set; }

        public static bool PauseSim { get; set; }

        public static GridView CalendarGrid { get; set; }
        private static int CalendarRowHeight { get; set; }
        #region Calendar data
        /// <summary>
        /// The first matching flag in this order wins, so a day marked both Draft and Lottery
        /// yields "DRAFT". A day with none of these flags yields an empty string.
        /// </summary>
        private static string GetEventDesc(Day d)
        {
            string s = "";
            if (d.TradeDeadLineDay)
            {
                s = "TRADEDEADLINE";
            }
            else if (d.Draft)
            {
                s = "DRAFT";
            }
            else if (d.ContractExtensionPeriod)
            {
                s = "CONTRACT";
            }
            else if (d.FreeAgencyDay)
            {
                s = "FREEAGENCY";
            }
            else if (d.Lottery)
            {
                s = "LOTTERY";
            }
            else if (d.RetirementDay)
            {
                s = "RETIREMENT";
            }
            else if (d.ScoutingAssignement)
            {
                s = "SCOUTING";
            }
            return s;
        }

        /// <summary>
        /// Looks up the user team's game on this day by day of year, using the playoff lookup on
        /// playoff days and the regular-season one otherwise. A null result, meaning no game, is
        /// handled by the helpers below, which then return empty strings.
        /// </summary>
        private static Game GetGameFromDay(Day d)
        {
            Game g = null;
            if (d.Playoff)
            {
                g = Link.IsPlayoffGameToday(Link.UserTeam.ID, d.Date.DayOfYear);
            }
            else
            {
                g = Link.IsGameToday(Link.UserTeam.ID, d.Date.DayOfYear);
            }
            return g;
        }

        /// <summary>
        /// Returns the opponent's short city: the away team when the user team is home, otherwise
        /// the home team.
        /// </summary>
        private static string GetGameShortCity(Game g)
        {
            string s = "";
            if (g != null)
            {
                if (g.Home.ID == Link.UserTeamID)
                {
                    s = g.Away.ShortCity;
                }
                else
                {
                    s = g.Home.ShortCity;
                }
            }
            return s;
        }

        /// <summary>
        /// An unplayed game reads "vs X" at home or "@ X" away. A played game gets W, OTW, OTL or
        /// L, followed by the higher score first whatever the side. For example, a 2-4 overtime
        /// loss by the user gives "OTL 4-2".
        /// </summary>
        private static string GetGameDescription(Game g)
        {
            string s = "";
            if (g != null)
            {
                if (!g.Simmed)
                {
                    s = Link.UserTeam.ID == g.Home.ID ? "vs " + g.Away.ShortCity : "@ " + g.Home.ShortCity;
                }
                else
                {
                    if (g.OT == false && g.Winner.ID == Link.UserTeamID)
                    {
                        s = "W";
                    }
                    else if (g.OT == true && g.Winner.ID == Link.UserTeamID)
                    {
                        s = "OTW";
                    }
                    else if (g.OT == true)
                    {
                        s = "OTL";
                    }
                    else
                    {
                        s = "L";
                    }
                    s = s + " " + Math.Max(g.ScoreHome, g.ScoreAway) + "-" + Math.Min(g.ScoreHome, g.ScoreAway);
                }
            }
            return s;
        }

        /// <summary>
        /// Builds one five-element row per Day: day of month, game description, day ID, opponent
        /// short city (in the gameScore slot), and event label. Rows keep the order of
        /// Link.DayList.
        /// </summary>
        private static void SetAdapterCalendar(Android.Views.View view)
        {
            // With a null view the failure is logged and AdapterCalendar keeps its previous value,
            // because the adapter needs view.Context.
            if (view == null)
            {
                Link.FirebaseHelper.LogException("SetAdapterCalendar view is null");
                return;
            }

            List<string[]> calendarDataArray = new List<string[]>();
            foreach (Day d in Link.DayList)
            {
                Game g = GetGameFromDay(d);
                string eventDesc = GetEventDesc(d);
                string gameScore = GetGameShortCity(g);
                string gameDesc = GetGameDescription(g);

                calendarDataArray.Add(
                    new string[] {
                        d.Date.Day.ToString(),
                        gameDesc,
                        d.ID.ToString(),
                        gameScore,
                        eventDesc
                    }
                );
            }
            AdapterCalendar = new CalendarAdapter(view.Context, calendarDataArray, 0);
        }

        /// <summary>
        /// Builds the same rows as SetAdapterCalendar, with the date's month added as a sixth
        /// element. The current month from Link.Today is passed to the adapter constructor as an
        /// extra argument.
        /// </summary>
        private static void SetAdapterCalendarSmall(Android.Views.View view)
        {
            if (view == null)
            {
                Link.FirebaseHelper.LogException("SetAdapterCalendarSmall view is null");
                return;
            }

            List<string[]> calendarDataArray = new List<string[]>();
            foreach (Day d in Link.DayList)
            {
                var g = GetGameFromDay(d);
                var eventDesc = GetEventDesc(d);
                var gameScore = GetGameShortCity(g);
                var gameDesc = GetGameDescription(g);

                calendarDataArray.Add(
                    new string[] {
                        d.Date.Day.ToString(),
                        gameDesc,
                        d.ID.ToString(),
                        gameScore,
                        eventDesc,
                        d.Date.Month.ToString()
                    }
                );
            }
            AdapterCalendar = new CalendarAdapter(view.Context, calendarDataArray, 0, Link.Today.Date.Month);
        }

        private static TextView CalendarSmallMonth { get; set; }
        private static TextView CalendarSmallIcon { get; set; }
        #endregion
        #endregion
    }
}
