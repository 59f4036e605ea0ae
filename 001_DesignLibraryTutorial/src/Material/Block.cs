/*
 * Builds a row of text for a Material-style screen and adds it to the caller's LinearLayout as
 * soon as it is constructed. The single-text constructors create one padded TextView. The array
 * constructor instead builds a horizontal Line that holds one equally weighted cell per string,
 * and records each cell and its TextView by index in LinearLayouts and TextViews. SetTooltip fills
 * TooltipList, which the cell click handlers read by that same index, so its arrays must follow
 * cell order. Which constructor ran decides whether TextView or Line is set, and SetBackgroudColor
 * and SetVisibility branch on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Tooltip;

namespace DesignLibrary_Tutorial.Material
{
    class Block : Component
    {

        #region Properties
        /// <summary>
        /// Fixed height of 38 dp converted to pixels with the shared Component.DP, so a density of
        /// 2.0 gives 76. The setter discards any value it is given.
        /// </summary>
        public static int Height
        {
            get { return Convert.ToInt32(38 * DP); }
            set { }
        }

        public TextView TextView { get; set; }

        /// <summary>
        /// Reassigned on each pass of the cell loop, so after construction it holds only the last
        /// cell. The click handler therefore identifies a cell through sender instead.
        /// </summary>
        LinearLayout FullCase { get; set; }

        public LinearLayout Line { get; set; }

        string[] Text { get; set; }

        List<TooltipContainer> TooltipList { get; set; }

        public TextView[] TextViews { get; set; }

        public LinearLayout[] LinearLayouts { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The default text colour is black with alpha 80 of 255, so the text is drawn faint. The
        /// vertical padding of 12 dp matches the other two constructors.
        /// </summary>
        public Block (Context context,LinearLayout layout,string text = "") :base(context,layout)
        {
            TextView = new TextView(Context);
            TextView.Text = text;
            TextView.SetTextColor(new Color(0,0,0,80));
            TextView.SetTextSize(ComplexUnitType.Sp, 14);
            TextView.SetPadding(Convert.ToInt32(5*DP),Convert.ToInt32(12*DP),0,Convert.ToInt32(12*DP));
            layout.AddView(TextView);
        }
        public Block(Context context, LinearLayout layout, string text,Color background,Color textColor) : base(context, layout)
        {
            TextView = new TextView(Context);
            TextView.Text = text;
            TextView.SetTextColor(textColor);
            TextView.SetBackgroundColor(background);
            TextView.SetTextSize(ComplexUnitType.Sp, 14);
            TextView.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(12 * DP), 0, Convert.ToInt32(12 * DP));
            layout.AddView(TextView);
        }
        public Block(Context context, LinearLayout layout, string[] text, Color background, Color textColor,float weight) : base(context, layout)
        {
            // Each cell takes an equal share of Line's weight sum of 1, so 4 strings give each
            // cell a weight of 0.25. With an empty array the float division gives infinity, and
            // the loop adds no cells.
            float weightFactor = 1/ (float)text.Count();
            this.Text = text;
            Line = new LinearLayout(Context);
            Line.Orientation = Orientation.Horizontal;

            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            Line.WeightSum = 1f;
            Line.LayoutParameters = lp;
            Line.SetBackgroundColor(background);

            TextViews = new TextView[text.Count()];

            LinearLayouts = new LinearLayout[text.Count()];

            for (int i = 0; i < text.Count(); i++)
            {
                FullCase = new LinearLayout(Context);
                lp = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
                lp.Weight = weightFactor;
                FullCase.LayoutParameters = lp;
                FullCase.WeightSum = 1f;

                LinearLayouts[i] = FullCase;
                

                // The inner layout takes the caller's weight out of its cell's weight sum of 1, so
                // a weight of 0.5 gives the text area half the cell width, with the text centred.
                LinearLayout ll = new LinearLayout(context);
                lp = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
                lp.Weight = weight;
                ll.LayoutParameters = lp;
                ll.SetGravity(GravityFlags.Center);

                TextView tv = new TextView(context);
                tv.Text = text[i];

                tv.SetTextColor(textColor);

                tv.SetTextSize(ComplexUnitType.Sp, 14);
                tv.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(12 * DP), 0, Convert.ToInt32(12 * DP));
                TextViews[i] = tv;
                ll.AddView(tv);
                FullCase.AddView(ll);
                Line.AddView(FullCase);

                // The cell is found by reference in LinearLayouts, and that index also selects the
                // TooltipList entry. A tooltip is built only while its container reports that it
                // is not visible. A Handler on the clicking thread then dismisses it after 1000 ms
                // and clears IsVisible.
                FullCase.Click += delegate (object sender, EventArgs e)
                {
                    if (TooltipList != null && TooltipList.Count > 0)
                    {
                        int index = Array.IndexOf(LinearLayouts, sender as LinearLayout);
                        if (!TooltipList[index].IsVisible)
                        {
                            Tooltip tp = TooltipList[index].Build();
                            var handler = new Handler();
                            Action action = delegate { tp.Dismiss(); TooltipList[index].IsVisible = false; };
                            handler.PostDelayed(action, 1000);
                        }

                    }
                };
            }
            
            layout.AddView(Line);
        }

        /// <summary>
        /// Replaces any earlier list. Entry i pairs tv[i] with text[i] and position[i], so text and
        /// position need at least tv.Length items. A null tv leaves an empty list, which the click
        /// handlers treat as having no tooltips.
        /// </summary>
        public void SetTooltip(TextView[] tv,string[] text,int[] position)
        {
            TooltipList = new List<TooltipContainer>();
            if (tv != null)
            {
                for (int i = 0; i < tv.Length; i++)
                {
                    TooltipList.Add(new TooltipContainer(tv[i], text[i],position[i]));
                }
            }
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Each constructor sets exactly one of TextView or Line, so the colour goes to the single
        /// text view or to the whole Line of cells.
        /// </summary>
        public void SetBackgroudColor(Color c)
        {
            if (TextView == null)
            {
                Line.SetBackgroundColor(c);
            }
            else
            {
                TextView.SetBackgroundColor(c);
            }
        }

        public void SetTextColor(Color c)
        {

        }

        /// <summary>
        /// Checks Line first, the reverse order of SetBackgroudColor. The result is the same
        /// because only one of the two fields is ever set.
        /// </summary>
        public void SetVisibility(ViewStates vs)
        {
            if (Line != null)
            {
                Line.Visibility = vs;
            }
            else
            {
                TextView.Visibility = vs;
            }
            
        }
        #endregion


    }
}
