/*
 * Builds the roster-move filter panel inside a caller-supplied LinearLayout and keeps its position
 * selection in the shared RosterMoveActivePosition flags, indexed ALL, LW, C, RW, D, G from 0 to
 * 5. GetRosterMoveFilter lays out a row with CLEAR and APPLY FILTERS buttons, a divider, then a
 * "Position" label over a row of six chips. Each chip starts from its flag and is stored in
 * RosterMoveChips at the same index. Click handlers keep the flags and chip states in step, and
 * APPLY hands off to RosterMoveApplyFilter and RosterMoveBackDrop.Scroll.
 */
using Android;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using static Android.Widget.CompoundButton;
using Color = Android.Graphics.Color;

namespace DesignLibrary_Tutorial
{
	public static partial class LayoutFactory
	{
        #region rosterMove filter
        /// <summary>
        /// Appends the button row, a divider and the position section to layout in that order; view
        /// supplies the Context for every widget it creates.
        /// </summary>
        private static void GetRosterMoveFilter(LinearLayout layout, View view)
        {
            var Density = view.Context.Resources.DisplayMetrics.Density;
            LinearLayout layoutLinearLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent)
            };
            layoutLinearLayout.SetPadding(20, 20, 20, 20);
            layoutLinearLayout.Orientation = Orientation.Horizontal;
            // WeightSum of 1 pairs with the 0.5f weights on the two child containers below, so
            // each button container gets half the row width.
            layoutLinearLayout.WeightSum = 1;
            layoutLinearLayout.SetPadding(0, 0, 0, 20);
            // Zero width plus weight 0.5f lets the weight alone size this container.
            LinearLayout layoutLinearLayout1 = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f)
            };
            Material.MaterialButton clearButton = new Material.MaterialButton("rosterMoveSheetClear", view.Context);
            clearButton.SetText("CLEAR");
            clearButton.SetBackgroundColor(Link.ComplementaryColor);
            clearButton.Build(layoutLinearLayout1);
            LinearLayout layoutLinearLayout2 = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f)
            };
            // Right gravity pushes APPLY FILTERS to the far edge of its half, opposite CLEAR.
            layoutLinearLayout2.SetGravity(GravityFlags.Right);
            Material.MaterialButton applyButton = new Material.MaterialButton("rosterMoveSheetApply", view.Context);
            applyButton.SetText("APPLY FILTERS");
            applyButton.SetBackgroundColor(Link.ComplementaryColor);
            applyButton.Build(layoutLinearLayout2);
            layoutLinearLayout.AddView(layoutLinearLayout1);
            layoutLinearLayout.AddView(layoutLinearLayout2);
            LinearLayout layoutPositionContent = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            };
            layoutPositionContent.Orientation = Orientation.Vertical;
            TextView layoutPositionText = new TextView(view.Context);
            layoutPositionText.Text = "Position";
            layoutPositionText.SetTextColor(Color.White);
            layoutPositionText.SetPadding(0, 20, 0, 0);
            layoutPositionText.Gravity = GravityFlags.Center;
            LinearLayout positionContent = new LinearLayout(view.Context);
            LinearLayout.LayoutParams positionLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            positionLayoutParams.SetMargins(0, 0, 5, 0);
            positionContent.LayoutParameters = positionLayoutParams;
            positionContent.SetGravity(GravityFlags.Center);
            positionContent.Orientation = Orientation.Horizontal;
            // Each chip's initial active state comes from RosterMoveActivePosition, so reopening
            // the panel shows the last selection. A divider follows every chip, including the
            // last.
            Material.Chip all = new Material.Chip(view.Context);
            all.SetText("ALL");
            all.AccentBackgroundColor = Link.ComplementaryColor;
            all.AccentTextColor = Color.White;
            all.SetActive(RosterMoveActivePosition[0]);
            all.Build(positionContent);
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            // RosterMoveChips uses the same indexes as RosterMoveActivePosition, so slot 0 is ALL
            // and slot 5 is G.
            RosterMoveChips[0] = all;

            Material.Chip lw = new Material.Chip(view.Context);
            lw.SetText("LW");
            lw.AccentBackgroundColor = Link.ComplementaryColor;
            lw.AccentTextColor = Color.White;
            lw.SetActive(RosterMoveActivePosition[1]);
            lw.Build(positionContent);
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            RosterMoveChips[1] = lw;

            Material.Chip c = new Material.Chip(view.Context);
            c.SetText("C");
            c.AccentBackgroundColor = Link.ComplementaryColor;
            c.AccentTextColor = Color.White;
            c.SetActive(RosterMoveActivePosition[2]);
            c.Build(positionContent);
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            RosterMoveChips[2] = c;

            Material.Chip rw = new Material.Chip(view.Context);
            rw.SetText("RW");
            rw.AccentBackgroundColor = Link.ComplementaryColor;
            rw.AccentTextColor = Color.White;
            rw.SetActive(RosterMoveActivePosition[3]);
            rw.Build(positionContent);
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            RosterMoveChips[3] = rw;

            Material.Chip d = new Material.Chip(view.Context);
            d.SetText("D");
            d.AccentBackgroundColor = Link.ComplementaryColor;
            d.AccentTextColor = Color.White;
            d.SetActive(RosterMoveActivePosition[4]);
            d.Build(positionContent);
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            RosterMoveChips[4] = d;

            Material.Chip g = new Material.Chip(view.Context);
            g.SetText("G");
            g.AccentBackgroundColor = Link.ComplementaryColor;
            g.AccentTextColor = Color.White;
            g.Build(positionContent);
            g.SetActive(RosterMoveActivePosition[5]);
            
            positionContent.AddView(GetDivider(view, true, Link.PrimaryColor));
            RosterMoveChips[5] = g;

            // ALL excludes every other position. It clears flags 1 to 5, flips flag 0 and turns
            // off the other five chips. Starting from the initial {true, false, false, false,
            // false, false}, one tap on ALL leaves all six flags false.
            all.TextView.Click += delegate
            {
                RosterMoveActivePosition[1] = false;
                RosterMoveActivePosition[2] = false;
                RosterMoveActivePosition[3] = false;
                RosterMoveActivePosition[4] = false;
                RosterMoveActivePosition[5] = false;

                RosterMoveActivePosition[0] = !RosterMoveActivePosition[0];
                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
            };

            // G works like ALL. It clears flags 0 to 4, flips flag 5 and turns off every other
            // chip, so goalies are never mixed with skater positions.
            g.TextView.Click += delegate
            {
                RosterMoveActivePosition[1] = false;
                RosterMoveActivePosition[2] = false;
                RosterMoveActivePosition[3] = false;
                RosterMoveActivePosition[4] = false;
                RosterMoveActivePosition[0] = false;

                RosterMoveActivePosition[5] = !RosterMoveActivePosition[5];
                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                all.SetActive(false);
            };

            // Skater chips (LW, C, RW, D) toggle only their own flag and clear ALL and G. This
            // lets several skater positions be combined. Starting from the initial state, a tap on
            // LW and then RW gives {false, true, false, true, false, false}.
            lw.TextView.Click += delegate
            {
                RosterMoveActivePosition[5] = false;
                RosterMoveActivePosition[0] = false;
                RosterMoveActivePosition[1] = !RosterMoveActivePosition[1];
                all.SetActive(false);
                g.SetActive(false);
            };
            // RW toggles flag 3 and clears ALL and G.
            rw.TextView.Click += delegate
            {
                RosterMoveActivePosition[5] = false;
                RosterMoveActivePosition[0] = false;
                RosterMoveActivePosition[3] = !RosterMoveActivePosition[3];
                all.SetActive(false);
                g.SetActive(false);
            };
            // C toggles flag 2 and clears ALL and G.
            c.TextView.Click += delegate
            {
                RosterMoveActivePosition[5] = false;
                RosterMoveActivePosition[0] = false;
                RosterMoveActivePosition[2] = !RosterMoveActivePosition[2];
                all.SetActive(false);
                g.SetActive(false);
            };
            // D toggles flag 4 and clears ALL and G.
            d.TextView.Click += delegate
            {
                RosterMoveActivePosition[5] = false;
                RosterMoveActivePosition[0] = false;
                RosterMoveActivePosition[4] = !RosterMoveActivePosition[4];
                all.SetActive(false);
                g.SetActive(false);
            };
            layoutPositionContent.AddView(layoutPositionText);
            layoutPositionContent.AddView(positionContent);

            positionContent.SetPadding(0, 20, 0, 20);

            // The button row goes on top, then a full-width divider in the complementary colour,
            // then the position section.
            layout.AddView(layoutLinearLayout);
            layout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            layout.AddView(layoutPositionContent);
            // CLEAR restores the default selection, with only ALL active. It assigns a new array
            // rather than editing the old one. The handlers read RosterMoveActivePosition each
            // time they run, so they still see the new array.
            clearButton.Button.Click += delegate
            {
                all.SetActive(true);
                lw.SetActive(false);
                c.SetActive(false);
                rw.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                RosterMoveActivePosition = new bool[] { true, false, false, false, false, false };
            };

            // APPLY runs the filter and scrolls the backdrop only when IsNoItemSelected reports
            // false for the current flags. Otherwise the tap does nothing and the panel stays as
            // it is.
            applyButton.Button.Click += delegate
            {
                if (!IsNoItemSelected(RosterMoveActivePosition))
                {
                    RosterMoveApplyFilter();
                    RosterMoveBackDrop.Scroll();
                }
            };
        }
        #endregion
        /// <summary>
        /// These are static properties on the class, so their values are shared by every caller for
        /// the life of the process rather than kept per layout.
        /// </summary>
        public static int selectedTeamIndex { get; set; }
        public static int TopSelectedTeamIndex { get; set; }
        static Material.LinearProgressBar valueBar { get; set; }
        public static System.Collections.Generic.List<Material.ListedCard> UserPlayerLC { get; set; }
        public static System.Collections.Generic.List<Material.ListedCard> CpuPlayerLC { get; set; }
        public static LinearLayout TradeLayout { get; set; }
        static bool TradeFromRosterEdition { get; set; }
    }
}
