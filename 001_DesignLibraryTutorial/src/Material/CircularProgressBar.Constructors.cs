/*
 * Builds a ring indicator into the given layout. A RelativeLayout of size dp holds a determinate
 * ProgressBar with a TextView stacked on top of it, and a vertical container puts the description
 * under the ring. DP, Layout, ProgressBar, Value and Description are kept on the instance.
 * Update(percent) runs after all views exist but before they are added to the layout.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Material
{
    public partial class CircularProgressBar
    {
        #region Constructors
        // A ring of size dp filled to percent, the value in its middle and the description under it.
        public CircularProgressBar(View view, LinearLayout layout, int percent, string description, Color progress, Color background, int size, bool small = false)
        {
            Context context = view.Context;
            DP = context.Resources.DisplayMetrics.Density;
            // The size is in dp and converted to pixels; 55 at density 2 gives 110 px for both
            // width and height.
            int ring = Convert.ToInt32(size * DP);

            LinearLayout container = new LinearLayout(context);
            container.Orientation = Orientation.Vertical;
            container.SetGravity(GravityFlags.Center);

            Layout = new RelativeLayout(context);
            Layout.LayoutParameters = new LinearLayout.LayoutParams(ring, ring);

            ProgressBar = new ProgressBar(context);
            ProgressBar.LayoutParameters = new RelativeLayout.LayoutParams(ring, ring);
            ProgressBar.Indeterminate = false;
            // Max is 100, so the percent is used directly as the progress.
            ProgressBar.Max = 100;
            ProgressBar.ProgressTintList = ColorStateList.ValueOf(progress);
            ProgressBar.ProgressBackgroundTintList = ColorStateList.ValueOf(background);

            Value = new TextView(context);
            // The value text has the ring's size and is added after the bar in the RelativeLayout,
            // so it sits centred on top of the ring.
            Value.LayoutParameters = new RelativeLayout.LayoutParams(ring, ring);
            Value.Gravity = GravityFlags.Center;
            // The small ring uses 14 sp for its value and 10 sp for its description, against 20
            // and 12 otherwise.
            Value.SetTextSize(Android.Util.ComplexUnitType.Sp, small ? 14 : 20);
            Value.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            Value.SetTextColor(Color.Black);

            Description = new TextView(context);
            Description.Text = description;
            Description.Gravity = GravityFlags.Center;
            Description.SetTextSize(Android.Util.ComplexUnitType.Sp, small ? 10 : 12);

            Update(percent);

            Layout.AddView(ProgressBar);
            Layout.AddView(Value);
            container.AddView(Layout);
            container.AddView(Description);
            layout.AddView(container);
        }
        #endregion
    }
}
