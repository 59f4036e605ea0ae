/*
 * Shows a determinate progress bar with two small captions above it, one left-aligned and one
 * right-aligned, and appends both rows to the given layout. The Update overloads change either the
 * captions or the progress, and SetColor retints the bar.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;

namespace DesignLibrary_Tutorial.Material
{
    partial class LinearProgressBar
    {
        TextView Left { get; set; }
        TextView Right { get; set; }
        ProgressBar Bar { get; set; }
        public int Percent { get; set; }

        public LinearProgressBar(Context context, LinearLayout layout, int percent, Color progress, string textLeft, string textRight)
        {
            // Density converts the 5 dp paddings to pixels, for example 5 × 2.0 = 10 px.
            var density = context.Resources.DisplayMetrics.Density;
            Percent = percent;
            LinearLayout p = new LinearLayout(context);
            LinearLayout.LayoutParams pr = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            p.LayoutParameters = pr;
            p.Orientation = Android.Widget.Orientation.Vertical;
            p.SetPadding(Convert.ToInt32(5 * density), p.PaddingTop, Convert.ToInt32(5 * density), p.PaddingBottom);

            LinearLayout texts = new LinearLayout(context);
            LinearLayout.LayoutParams te = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            texts.LayoutParameters = te;
            texts.Orientation = Android.Widget.Orientation.Horizontal;
            texts.SetPadding(Convert.ToInt32(5 * density), p.PaddingTop, Convert.ToInt32(5 * density), p.PaddingBottom);


            Left = new TextView(context);
            // Zero width with weight 0.5 on each label splits the caption row into two equal
            // halves, whatever the text length.
            LinearLayout.LayoutParams le = new LinearLayout.LayoutParams(0,
                LinearLayout.LayoutParams.WrapContent);
            le.Weight = 0.5f;
            Left.Gravity = GravityFlags.Left;
            Left.LayoutParameters = le;
            Left.Text = textLeft;
            Left.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);

            Right = new TextView(context);
            LinearLayout.LayoutParams ri = new LinearLayout.LayoutParams(0,
                LinearLayout.LayoutParams.WrapContent);
            Right.Gravity = GravityFlags.Right;
            ri.Weight = 0.5f;
            Right.LayoutParameters = ri;
            Right.Text = textRight;
            Right.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);

            // The bar is inflated with a null root, so the root layout attributes in its XML are
            // not applied, and p gives it default LinearLayout parameters when it is added.
            Bar = (ProgressBar)LayoutInflater.From(context).Inflate(Resource.Layout.custom_progressbar, null);
            Bar.Indeterminate = false;
            // A Max of 100 makes the percent value the fill directly: 40 fills 40% of the bar.
            Bar.Max = 100;
            Bar.Progress = percent;
           
            Bar.ProgressTintList = ColorStateList.ValueOf(progress);
            // Fill and track get the same color here, and SetColor does the same.
            Bar.ProgressBackgroundTintList = ColorStateList.ValueOf(progress);


            p.AddView(Bar);
            
            texts.AddView(Left);
            texts.AddView(Right);
            // The captions are added before the bar's container, so they appear above it.
            layout.AddView(texts);
            layout.AddView(p);
        }

        public void Update(string left, string right)
        {
            Left.Text = left;
            Right.Text = right;
        }

        /// <summary>
        /// Keeps Percent in step with the bar. Percent changes only here and in the constructor.
        /// </summary>
        public void Update(int percent)
        {
            Bar.Progress = percent;
            Percent = percent;
        }

        public void SetColor(Color color)
        {
            Bar.ProgressTintList = ColorStateList.ValueOf(color);
            Bar.ProgressBackgroundTintList = ColorStateList.ValueOf(color);
        }
    }
}
