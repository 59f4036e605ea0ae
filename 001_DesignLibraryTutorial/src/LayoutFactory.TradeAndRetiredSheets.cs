/*
 * Builds the position-filter bottom sheets for the trade list and the retired-stats list, and
 * applies the chosen filters to their data tables. Each sheet method lays out a CLEAR / APPLY
 * FILTERS button row, a divider and rows of Material chips. Chip clicks keep a static flag array
 * (TradeActivePosition or RetireStatsActivePosition) in step with the chips, and each build reads
 * those flags back, so a sheet built again starts from the last selection. ALL, G and, for trades,
 * PICKS are exclusive and clear every other flag, while LW, C, RW and D clear only those and can
 * be combined. APPLY turns the active chips into row predicates that are OR-ed together and passed
 * to the table's FilterBy, then dismisses the sheet. The trade sheet does this through
 * TradeFilter, which also rebuilds the table header; the retired sheet adds a team menu whose
 * choice further restricts rows by team ID.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using Hockey_Legacy_2.Model;

using Android.Support.V4.Content;
using System.Collections.Generic;
using System.Linq;
using Plugin.CurrentActivity;
using Java.Lang;
using Android.Content.Res;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Fills layout with the trade filter sheet: the button row, a divider, then the "Position"
        /// label and two chip rows. Each chip starts from its TradeActivePosition flag and is
        /// stored in TradeChips at the same index (0 ALL, 1 LW, 2 C, 3 RW, 4 D, 5 G, 6 PICKS).
        /// TradeFilter later reads these chips' Active state rather than the flags, so the indexes
        /// must stay aligned.
        /// </summary>
        public static void TradeBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
            var metrics = view.Context.Resources.DisplayMetrics;
            var density = metrics.Density;

            var btnHolder = new LinearLayout(view.Context);
            var btnLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            btnHolder.LayoutParameters = btnLayout;
            btnHolder.SetPadding(20, 20, 20, 20);
            btnHolder.Orientation = Orientation.Horizontal;
            btnHolder.WeightSum = 1f;
            // This call replaces the padding set two lines above, so the row keeps 20 pixels below
            // it and none on the other sides.
            btnHolder.SetPadding(0, 0, 0, 20);

            var btnLeftRoot = new LinearLayout(view.Context);
            // With WeightSum 1 on the holder and a zero width plus weight 0.5 here and on the
            // right root, each button container takes exactly half of the row width.
            var btnRootLayout = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            btnLeftRoot.LayoutParameters = btnRootLayout;
            var btnLeft = new Material.MaterialButton("tradeSheetClear", view.Context);

            btnLeft.SetText("CLEAR");
            btnLeft.Build(btnLeftRoot);

            var btnRightRoot = new LinearLayout(view.Context);
            var btnRightLayout = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            btnRightRoot.LayoutParameters = btnRightLayout;
            // Right gravity pushes APPLY FILTERS to the outer edge of its half, while CLEAR stays
            // at the left of the other half.
            btnRightRoot.SetGravity(GravityFlags.Right);
            var btnRight = new Material.MaterialButton("tradeSheetApply", view.Context);
            btnRight.SetText("APPLY FILTERS");
            btnRight.Build(btnRightRoot);

            btnHolder.AddView(btnLeftRoot);
            btnHolder.AddView(btnRightRoot);
            

            #region DATA HOLDER
            var dataHolder = new LinearLayout(view.Context);
            dataHolder.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            dataHolder.Orientation = Orientation.Vertical;

            var firstRowLabel = new TextView(view.Context);
            firstRowLabel.Text = "Position";
            firstRowLabel.SetPadding(0, 20, 0, 0);
            firstRowLabel.Gravity = GravityFlags.Center;

            LinearLayout first_data = new LinearLayout(view.Context);
            LinearLayout.LayoutParams firstRowLayout_data = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // A 5 pixel right margin, with centered gravity, keeps the chips grouped in the middle
            // of the row.
            firstRowLayout_data.SetMargins(0, 0, 5, 0);

            first_data.LayoutParameters = firstRowLayout_data;
            first_data.SetGravity(GravityFlags.Center);
            first_data.Orientation = Orientation.Horizontal;

            // First row holds ALL and the four skater positions; each chip is styled with the
            // primary accent color and white text before Build attaches it to the row.
            var all_trade = new Material.Chip(view.Context);
            all_trade.SetText("ALL");
            all_trade.AccentBackgroundColor = Link.PrimaryColor;
            all_trade.AccentTextColor = Android.Graphics.Color.White;
            all_trade.SetActive(TradeActivePosition[0]);
            all_trade.Build(first_data);
            // A GetDivider(view, true) view follows every chip as spacing, while the separators
            // between sheet sections use GetDivider(view, false).
            first_data.AddView(GetDivider(view, true));

            // Index 0 in TradeChips is the ALL chip; TradeFilter checks it as the fallback after
            // PICKS and G.
            TradeChips[0] = all_trade;

            var lw_trade = new Material.Chip(view.Context);
            lw_trade.SetText("LW");
            lw_trade.AccentBackgroundColor = Link.PrimaryColor;
            lw_trade.AccentTextColor = Android.Graphics.Color.White;
            lw_trade.SetActive(TradeActivePosition[1]);
            lw_trade.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            TradeChips[1] = lw_trade;

            var c_trade = new Material.Chip(view.Context);
            c_trade.SetText("C");
            c_trade.AccentBackgroundColor = Link.PrimaryColor;
            c_trade.AccentTextColor = Android.Graphics.Color.White;
            c_trade.SetActive(TradeActivePosition[2]);
            c_trade.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            TradeChips[2] = c_trade;

            var rw_trade = new Material.Chip(view.Context);
            rw_trade.SetText("RW");
            rw_trade.AccentBackgroundColor = Link.PrimaryColor;
            rw_trade.AccentTextColor = Android.Graphics.Color.White;
            rw_trade.SetActive(TradeActivePosition[3]);
            rw_trade.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            TradeChips[3] = rw_trade;

            var d_trade = new Material.Chip(view.Context);
            d_trade.SetText("D");
            d_trade.AccentBackgroundColor = Link.PrimaryColor;
            d_trade.AccentTextColor = Android.Graphics.Color.White;
            d_trade.SetActive(TradeActivePosition[4]);
            d_trade.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            TradeChips[4] = d_trade;

            // The second row holds G and PICKS. It gets a new LayoutParams object assigned to the
            // same variable, so the two rows never share one params instance.
            LinearLayout second_data = new LinearLayout(view.Context);
            firstRowLayout_data = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            firstRowLayout_data.SetMargins(0, 0, 5, 0);

            second_data.LayoutParameters = firstRowLayout_data;
            second_data.SetGravity(GravityFlags.Center);
            second_data.Orientation = Orientation.Horizontal;

            var g_trade = new Material.Chip(view.Context);
            g_trade.SetText("G");
            g_trade.AccentBackgroundColor = Link.PrimaryColor;
            g_trade.AccentTextColor = Android.Graphics.Color.White;
            g_trade.Build(second_data);
            g_trade.SetActive(TradeActivePosition[5]);
            second_data.AddView(GetDivider(view, true));

            // Index 5 is G; TradeFilter gives it priority over ALL and the skater positions.
            TradeChips[5] = g_trade;

            var all_picks = new Material.Chip(view.Context);
            all_picks.SetText("PICKS");
            all_picks.AccentBackgroundColor = Link.PrimaryColor;
            all_picks.AccentTextColor = Android.Graphics.Color.White;
            all_picks.Build(second_data);
            all_picks.SetActive(TradeActivePosition[6]);
            second_data.AddView(GetDivider(view, true));

            // Index 6 is PICKS; TradeFilter checks it before every other chip.
            TradeChips[6] = all_picks;


            // ALL is exclusive: flags 1 to 6 are cleared and those six chips are drawn inactive,
            // then only ALL's own flag flips. A second tap therefore turns ALL off and can leave
            // no flag set, which APPLY then refuses.
            all_trade.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[1] = false;
                    TradeActivePosition[2] = false;
                    TradeActivePosition[3] = false;
                    TradeActivePosition[4] = false;
                    TradeActivePosition[5] = false;
                    TradeActivePosition[6] = false;

                    TradeActivePosition[0] = !TradeActivePosition[0];

                    lw_trade.SetActive(false);
                    rw_trade.SetActive(false);
                    c_trade.SetActive(false);
                    d_trade.SetActive(false);
                    g_trade.SetActive(false);
                    all_picks.SetActive(false);
                };

            // G is exclusive in the same way, clearing ALL, PICKS and the four skater positions
            // before toggling flag 5.
            g_trade.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[1] = false;
                    TradeActivePosition[2] = false;
                    TradeActivePosition[3] = false;
                    TradeActivePosition[4] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[6] = false;

                    TradeActivePosition[5] = !TradeActivePosition[5];

                    lw_trade.SetActive(false);
                    rw_trade.SetActive(false);
                    c_trade.SetActive(false);
                    d_trade.SetActive(false);
                    all_picks.SetActive(false);
                    all_trade.SetActive(false);
                };

            // PICKS is exclusive as well: it clears flags 0 to 5 and their chips and toggles flag
            // 6, so picks are never mixed with player rows.
            all_picks.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[1] = false;
                    TradeActivePosition[2] = false;
                    TradeActivePosition[3] = false;
                    TradeActivePosition[4] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[5] = false;

                    TradeActivePosition[6] = !TradeActivePosition[6];

                    lw_trade.SetActive(false);
                    rw_trade.SetActive(false);
                    c_trade.SetActive(false);
                    d_trade.SetActive(false);
                    g_trade.SetActive(false);
                    all_trade.SetActive(false);
                };

            // A skater position clears only the exclusive flags (0 ALL, 5 G, 6 PICKS) and toggles
            // its own. Positions can therefore be combined: tapping LW and then D leaves the flags
            // as false, true, false, false, true, false, false.
            lw_trade.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[5] = false;
                    TradeActivePosition[6] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[1] = !TradeActivePosition[1];

                    all_trade.SetActive(false);
                    g_trade.SetActive(false);
                    all_picks.SetActive(false);
                };

            // RW toggles flag 3 and clears the exclusive flags, leaving LW, C and D as they were.
            rw_trade.TextView.Click +=
                (sender, e) =>
                {                    
                    TradeActivePosition[5] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[6] = false;

                    TradeActivePosition[3] = !TradeActivePosition[3];

                    all_trade.SetActive(false);
                    g_trade.SetActive(false);
                    all_picks.SetActive(false);
                };

            // C toggles flag 2 and clears the exclusive flags, leaving the other skater positions
            // as they were.
            c_trade.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[5] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[6] = false;

                    TradeActivePosition[2] = !TradeActivePosition[2];

                    all_trade.SetActive(false);
                    all_picks.SetActive(false);
                    g_trade.SetActive(false);
                };

            // D toggles flag 4 and clears the exclusive flags, leaving the other skater positions
            // as they were.
            d_trade.TextView.Click +=
                (sender, e) =>
                {
                    TradeActivePosition[5] = false;
                    TradeActivePosition[0] = false;
                    TradeActivePosition[6] = false;

                    TradeActivePosition[4] = !TradeActivePosition[4];

                    all_trade.SetActive(false);
                    all_picks.SetActive(false);
                    g_trade.SetActive(false);
                };

            dataHolder.AddView(firstRowLabel);
            dataHolder.AddView(first_data);
            dataHolder.AddView(second_data);
            // Row padding is applied after the rows are added; it gives 20 pixels above and below
            // each chip row.
            first_data.SetPadding(0, 20, 0, 20);
            second_data.SetPadding(0, 20, 0, 20);

            #endregion

            // Final sheet order: buttons on top, a full-width divider, then the label and both
            // chip rows.
            layout.AddView(btnHolder);
            layout.AddView(GetDivider(view, false));
            layout.AddView(dataHolder);

            // CLEAR restores the default selection (ALL only) on screen and in a new seven-element
            // flag array. The click handlers read the static field each time, so they act on the
            // new array. The table is not filtered and the sheet stays open until APPLY.
            btnLeft.Button.Click +=
                (o, e) =>
                {
                    all_trade.SetActive(true);
                    lw_trade.SetActive(false);
                    c_trade.SetActive(false);
                    rw_trade.SetActive(false);
                    d_trade.SetActive(false);
                    g_trade.SetActive(false);
                    all_picks.SetActive(false);

                    TradeActivePosition = new bool[7] { true, false, false, false, false, false, false };
                };


            // APPLY filters and closes the sheet only when IsNoItemSelected reports a selection in
            // the flags. Otherwise nothing happens and the sheet stays open.
            btnRight.Button.Click +=
                (o, e) =>
                {
                    if(!IsNoItemSelected(TradeActivePosition))
                    {
                        TradeFilter();
                        MainActivity.DismissBottomSheet();
                    }
                    

                };
        }

        /// <summary>
        /// Filters TradeDataTable from the Active state of the TradeChips and does nothing when the
        /// table is null. PICKS is checked first and wins over every other chip. Each branch sets a
        /// nine-column header and width set, refreshes the table and reapplies the trade order. The
        /// collected predicates are then OR-ed into one FilterBy call.
        /// </summary>
        static void TradeFilter()
        {
            List<Predicate<string[]>> orCriteria = new List<Predicate<string[]>>();

            if (TradeDataTable != null)
            {
                if (TradeChips[6].Active)
                {
                    // Pick rows are the ones whose column 4 is empty; the ALL branch below uses
                    // the opposite test.
                    orCriteria.Add(x => x[4] == "");

                    // The VALUE column is hidden by an empty header and zero width when the active
                    // page is not RosterEdit and the game config hides trade value. On RosterEdit
                    // it is always shown.
                    if (MainActivity.ActivePage != Enum.Page.RosterEdit && League.GameConfig.HideTradeValue)
                    {
                        // Header and Width are matched by index, nine entries each. The pick view
                        // uses only the first four columns and gives the rest zero width.
                        TradeDataTable.Header = new string[9] { " TEAM", "", "YR", "ROUND", "", "", "", "", "" };
                        TradeDataTable.Width = new int[9] { 100, 0, 50, 65, 0, 0, 0, 0, 0 };
                    }
                    else
                    {
                        TradeDataTable.Header = new string[9] { " TEAM", "VALUE", "YR", "ROUND", "", "", "", "", "" };
                        TradeDataTable.Width = new int[9] { 100, 100, 50, 65, 0, 0, 0, 0, 0 };
                    }

                    // The new widths and header are pushed to the table, and the order is reset
                    // before FilterBy runs at the end of the method.
                    TradeDataTable.UpdateWidth();
                    TradeDataTable.SetHeaderLayout();
                    TradeDataTable.Update();
                    SetTradeOrder(TradeDataTable);
                }
                else
                {
                    if (TradeChips[5].Active)
                    {
                        // Column 2 holds the position text, so G keeps only rows whose position is
                        // exactly "G".
                        orCriteria.Add(x => x[2] == "G");
                    }
                    else if (TradeChips[0].Active)
                    {
                        // ALL keeps every row with a non-empty column 4, which is every non-pick
                        // row including goalies.
                        orCriteria.Add(x => x[4] != "");
                    }
                    else
                    {
                        // Each active skater chip adds its own predicate. With LW and D active,
                        // the list holds two tests: a row with "D" in column 2 passes and a row
                        // with "C" fails both.
                        if (TradeChips[1].Active)
                            orCriteria.Add(x => x[2] == "LW");

                        if (TradeChips[2].Active)
                            orCriteria.Add(x => x[2] == "C");

                        if (TradeChips[3].Active)
                            orCriteria.Add(x => x[2] == "RW");

                        if (TradeChips[4].Active)
                            orCriteria.Add(x => x[2] == "D");
                    }

                    if (MainActivity.ActivePage != Enum.Page.RosterEdit && League.GameConfig.HideTradeValue)
                    {
                        // The player view shows all nine columns, with VALUE again given an empty
                        // header and zero width when trade value is hidden.
                        TradeDataTable.Header = new string[9] { " NAME", "", "POS", "TYPE", "AGE", "OVR", "POTENTIAL", "YR", "SALARY" };
                        TradeDataTable.Width = new int[9] { 115, 0, 35, 45, 35, 35, 100, 35, 100 };
                    }
                    else
                    {
                        TradeDataTable.Header = new string[9] { " NAME", "VALUE", "POS", "TYPE", "AGE", "OVR", "POTENTIAL", "YR", "SALARY" };
                        TradeDataTable.Width = new int[9] { 115, 100, 35, 45, 35, 35, 100, 35, 100 };
                    }

                    TradeDataTable.UpdateWidth();
                    TradeDataTable.SetHeaderLayout();
                    TradeDataTable.Update();
                    SetTradeOrder(TradeDataTable);
                }

                // Any makes the predicates OR-ed: a row passes if at least one matches. If the
                // list is empty, Any is false for every row, so nothing would be shown.
                TradeDataTable.FilterBy(x => (orCriteria.Any(y => y(x))));
            }

        }

        /// <summary>
        /// Fills layout with the retired-stats filter sheet: buttons, a position chip row (ALL, LW,
        /// C, RW, D, G mapped to RetireStatsActivePosition indexes 0 to 5) and a team menu. Unlike
        /// the trade sheet, the chips are not kept in a shared array. The APPLY handler reads the
        /// local chip variables captured by its closure and filters RetiredDataTable itself.
        /// </summary>
        public static void RetireStatsBottomSheet(View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
            var metrics = view.Context.Resources.DisplayMetrics;
            var density = metrics.Density;

            var btnHolder = new LinearLayout(view.Context);
            var btnLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            btnHolder.LayoutParameters = btnLayout;
            btnHolder.SetPadding(20, 20, 20, 20);
            btnHolder.Orientation = Orientation.Horizontal;
            btnHolder.WeightSum = 1f;
            // Replaces the padding set above, leaving 20 pixels below the button row and none on
            // the sides.
            btnHolder.SetPadding(0, 0, 0, 20);

            var btnLeftRoot = new LinearLayout(view.Context);
            // Each button container is half of the row width, because the holder's WeightSum is 1
            // and both containers use a zero width with weight 0.5.
            var btnRootLayout = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            btnLeftRoot.LayoutParameters = btnRootLayout;
            var btnLeft = new Material.MaterialButton("retireSheetClear", view.Context);

            btnLeft.SetText("CLEAR");
            btnLeft.Build(btnLeftRoot);

            var btnRightRoot = new LinearLayout(view.Context);
            var btnRightLayout = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            btnRightRoot.LayoutParameters = btnRightLayout;
            btnRightRoot.SetGravity(GravityFlags.Right);
            var btnRight = new Material.MaterialButton("retireSheetApply", view.Context);
            btnRight.SetText("APPLY FILTERS");
            btnRight.Build(btnRightRoot);

            btnHolder.AddView(btnLeftRoot);
            btnHolder.AddView(btnRightRoot);


            #region DATA HOLDER 1
            var dataHolder = new LinearLayout(view.Context);
            dataHolder.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            dataHolder.Orientation = Orientation.Vertical;

            var firstRowLabel = new TextView(view.Context);
            firstRowLabel.Text = "Position";
            firstRowLabel.SetPadding(0, 20, 0, 0);
            firstRowLabel.Gravity = GravityFlags.Center;

            LinearLayout first_data = new LinearLayout(view.Context);
            LinearLayout.LayoutParams firstRowLayout_data = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            firstRowLayout_data.SetMargins(0, 0, 5, 0);

            first_data.LayoutParameters = firstRowLayout_data;
            first_data.SetGravity(GravityFlags.Center);
            first_data.Orientation = Orientation.Horizontal;

            // All six chips share one row here, in index order ALL, LW, C, RW, D, G, each starting
            // from its stored flag.
            var all_retire = new Material.Chip(view.Context);
            all_retire.SetText("ALL");
            all_retire.AccentBackgroundColor = Link.PrimaryColor;
            all_retire.AccentTextColor = Android.Graphics.Color.White;
            all_retire.SetActive(RetireStatsActivePosition[0]);
            all_retire.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            var lw_retire = new Material.Chip(view.Context);
            lw_retire.SetText("LW");
            lw_retire.AccentBackgroundColor = Link.PrimaryColor;
            lw_retire.AccentTextColor = Android.Graphics.Color.White;
            lw_retire.SetActive(RetireStatsActivePosition[1]);
            lw_retire.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            var c_retire = new Material.Chip(view.Context);
            c_retire.SetText("C");
            c_retire.AccentBackgroundColor = Link.PrimaryColor;
            c_retire.AccentTextColor = Android.Graphics.Color.White;
            c_retire.SetActive(RetireStatsActivePosition[2]);
            c_retire.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            var rw_retire = new Material.Chip(view.Context);
            rw_retire.SetText("RW");
            rw_retire.AccentBackgroundColor = Link.PrimaryColor;
            rw_retire.AccentTextColor = Android.Graphics.Color.White;
            rw_retire.SetActive(RetireStatsActivePosition[3]);
            rw_retire.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            var d_retire = new Material.Chip(view.Context);
            d_retire.SetText("D");
            d_retire.AccentBackgroundColor = Link.PrimaryColor;
            d_retire.AccentTextColor = Android.Graphics.Color.White;
            d_retire.SetActive(RetireStatsActivePosition[4]);
            d_retire.Build(first_data);
            first_data.AddView(GetDivider(view, true));

            var g_retire = new Material.Chip(view.Context);
            g_retire.SetText("G");
            g_retire.AccentBackgroundColor = Link.PrimaryColor;
            g_retire.AccentTextColor = Android.Graphics.Color.White;
            g_retire.Build(first_data);
            g_retire.SetActive(RetireStatsActivePosition[5]);
            first_data.AddView(GetDivider(view, true));


            // ALL is exclusive: flags 1 to 5 are cleared and those chips are drawn inactive, then
            // ALL's flag flips, so a second tap can leave nothing selected.
            all_retire.TextView.Click +=
                (sender, e) =>
                {
                    RetireStatsActivePosition[1] = false;
                    RetireStatsActivePosition[2] = false;
                    RetireStatsActivePosition[3] = false;
                    RetireStatsActivePosition[4] = false;
                    RetireStatsActivePosition[5] = false;
                    RetireStatsActivePosition[0] = !RetireStatsActivePosition[0];

                    lw_retire.SetActive(false);
                    rw_retire.SetActive(false);
                    c_retire.SetActive(false);
                    d_retire.SetActive(false);
                    g_retire.SetActive(false);
                };

            // G is exclusive as well, clearing ALL and the four skater positions before toggling
            // flag 5.
            g_retire.TextView.Click +=
                (sender, e) =>
                {
                    RetireStatsActivePosition[1] = false;
                    RetireStatsActivePosition[2] = false;
                    RetireStatsActivePosition[3] = false;
                    RetireStatsActivePosition[4] = false;
                    RetireStatsActivePosition[0] = false;
                    RetireStatsActivePosition[5] = !RetireStatsActivePosition[5];

                    lw_retire.SetActive(false);
                    rw_retire.SetActive(false);
                    c_retire.SetActive(false);
                    d_retire.SetActive(false);
                    all_retire.SetActive(false);
                };


            // LW clears only ALL and G and toggles flag 1, so it can be combined with C, RW and D.
            lw_retire.TextView.Click +=
                (sender, e) =>
                {
                    RetireStatsActivePosition[5] = false;
                    RetireStatsActivePosition[0] = false;

                    RetireStatsActivePosition[1] = !RetireStatsActivePosition[1];

                    all_retire.SetActive(false);
                    g_retire.SetActive(false);
                };

            // RW clears only ALL and G and toggles flag 3.
            rw_retire.TextView.Click +=
                (sender, e) =>
                {

                    RetireStatsActivePosition[5] = false;
                    RetireStatsActivePosition[0] = false;

                    RetireStatsActivePosition[3] = !RetireStatsActivePosition[3];

                    all_retire.SetActive(false);
                    g_retire.SetActive(false);

                };

            // C clears only ALL and G and toggles flag 2.
            c_retire.TextView.Click +=
                (sender, e) =>
                {
                    RetireStatsActivePosition[5] = false;
                    RetireStatsActivePosition[0] = false;

                    RetireStatsActivePosition[2] = !RetireStatsActivePosition[2];

                    all_retire.SetActive(false);
                    g_retire.SetActive(false);

                };

            // D clears only ALL and G and toggles flag 4.
            d_retire.TextView.Click +=
                (sender, e) =>
                {
                    RetireStatsActivePosition[5] = false;
                    RetireStatsActivePosition[0] = false;

                    RetireStatsActivePosition[4] = !RetireStatsActivePosition[4];

                    all_retire.SetActive(false);
                    g_retire.SetActive(false);
                };

            #endregion

            first_data.SetPadding(0, 20, 0, 20);

            // Second section: a "Team" label followed by a drop-down menu, separated from the chip
            // row by a divider.
            var teamLabel = new TextView(view.Context);
            teamLabel.Text = "Team";
            teamLabel.SetPadding(0, 20, 0, 20);
            teamLabel.Gravity = GravityFlags.Center;

            var dataHolderMenu = new LinearLayout(view.Context);
            dataHolderMenu.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            dataHolderMenu.Orientation = Orientation.Vertical;

            dataHolderMenu.AddView(firstRowLabel);
            dataHolderMenu.AddView(first_data);            
            dataHolderMenu.AddView(GetDivider(view, false));
            dataHolderMenu.AddView(teamLabel);

            // "League" is always the first entry, followed by team cities sorted alphabetically.
            // CLEAR relies on teams[0] being "League".
            List<string> teams = new List<string>();
            teams.Add("League");

            foreach (var t in Link.TeamList.OrderBy(x => x.City))
            {
                teams.Add(t.City);
            }

            Material.Menu teamMenu = new Material.Menu(view.Context);
            // The menu opens showing the stored team name, so a rebuilt sheet keeps the last
            // choice.
            teamMenu.SetText(RetireStatsActiveTeam);
            teamMenu.SetItemList(teams);
            // Stores the picked title in RetireStatsActiveTeam and shows it on the menu. "League"
            // is handled apart because it is not a team city.
            teamMenu.Items.MenuItemClick +=
                (sender, e) =>
                {
                    if (e.Item.TitleFormatted.ToString() == "League")
                    {
                        RetireStatsActiveTeam = "League";
                        teamMenu.SetText("League");
                    }
                    else
                    {
                        // First throws InvalidOperationException when no team has that city. The
                        // titles are built from TeamList cities, so a match exists while the list
                        // is unchanged. If two teams share a city, the first in list order is
                        // taken.
                        var team = Link.TeamList.First(x => x.City == e.Item.TitleFormatted.ToString());
                        RetireStatsActiveTeam = e.Item.TitleFormatted.ToString();
                        teamMenu.SetText(team.City);
                    }
                };
            // The menu is built into the section after its click handler is attached and after the
            // label, so it appears below "Team".
            teamMenu.Build(dataHolderMenu);


            // Final sheet order: buttons, a divider, then the position and team sections.
            layout.AddView(btnHolder);
            layout.AddView(GetDivider(view, false));
            layout.AddView(dataHolderMenu);

            // CLEAR resets the chips to ALL only, assigns a new six-element flag array, and
            // returns the team to "League" in both the stored value and the menu text. It does not
            // touch RetiredDataTable.
            btnLeft.Button.Click +=
                (o, e) =>
                {
                    all_retire.SetActive(true);
                    lw_retire.SetActive(false);
                    c_retire.SetActive(false);
                    rw_retire.SetActive(false);
                    d_retire.SetActive(false);
                    g_retire.SetActive(false);

                    RetireStatsActivePosition = new bool[6] { true, false, false, false, false, false };
                    RetireStatsActiveTeam = "League";
                    teamMenu.SetText(teams[0]);
                };


            // APPLY builds OR-ed position predicates from the chips' current Active state, adds an
            // AND team test when a team is chosen, filters RetiredDataTable and closes the sheet.
            btnRight.Button.Click +=
                (o, e) =>
                {
                    List<Predicate<string[]>> orCriteria = new List<Predicate<string[]>>();

                    // Nothing is filtered or dismissed when IsNoItemSelected reports no selection
                    // in the flags.
                    if(!IsNoItemSelected(RetireStatsActivePosition))
                    {
                        if (g_retire.Active)
                        {
                            // Goalie rows are matched on column 9 rather than the column 2
                            // position used for skaters.
                            orCriteria.Add(x => x[9] == "G");
                        }
                        else if (all_retire.Active)
                        {
                            // ALL keeps only rows whose column 9 is "S", so rows marked "G" there
                            // are left out under ALL.
                            orCriteria.Add(x => x[9] == "S");
                        }
                        else
                        {
                            // Skater chips each add a column 2 test. With C and RW active, a row
                            // passes if its position is "C" or "RW".
                            if (lw_retire.Active)
                                orCriteria.Add(x => x[2] == "LW");

                            if (c_retire.Active)
                                orCriteria.Add(x => x[2] == "C");

                            if (rw_retire.Active)
                                orCriteria.Add(x => x[2] == "RW");

                            if (d_retire.Active)
                                orCriteria.Add(x => x[2] == "D");
                        }

                        // For a chosen team, the row must pass at least one position test and also
                        // have that team's ID in column 8. The ID is converted to a string because
                        // rows hold strings.
                        if (RetireStatsActiveTeam != "League")
                        {
                            // First throws InvalidOperationException if the stored team name
                            // matches no city in TeamList.
                            string id = Link.TeamList.First(x => x.City == RetireStatsActiveTeam).ID.ToString();

                            RetiredDataTable.FilterBy(x => (orCriteria.Any(y => y(x))) && x[8] == id);
                        }
                        else
                        {
                            // With "League" there is no team restriction, only the OR-ed position
                            // tests.
                            RetiredDataTable.FilterBy(x => orCriteria.Any(y => y(x)));
                            
                        }

                        // The sheet closes only after a filter has been applied in one of the two
                        // branches above.
                        MainActivity.DismissBottomSheet();
                    }
                    
                };
        }

    }


}
