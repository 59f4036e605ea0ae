/*
 * Builds small rounded, padded text labels inside a LinearLayout. Each constructor creates a
 * wrap-content TextView, sets its text color and a GradientDrawable background, then appends it to
 * the given layout, so the badge shows as soon as it is constructed. Update writes the stored text
 * and colors back onto that same view. The static ApplyDesign gives an existing TextView a similar
 * but larger look, without adding it to any layout or changing its text.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace DesignLibrary_Tutorial.Material
{
    class Badge : Component
    {
        public TextView TextView { get; set; }
        Color BackgroundColor { get; set; }
        Color TextColor { get; set; }
        string Text { get; set; }
        public LinearLayout LinearLayout { get; set; }
        /// <summary>
        /// Uses the caller's colors, and the border is drawn in the background color so it blends
        /// into the fill.
        /// </summary>
        public Badge(Context context, LinearLayout layout, string text, Color backgroundColor, Color textColor) : base(context, layout)
        {
            LinearLayout = layout;
            BackgroundColor = backgroundColor;
            TextColor = textColor;
            Text = text;
            TextView = new TextView(Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            TextView.LayoutParameters = layoutParams;
            TextView.Text = text;
            TextView.SetTextColor(TextColor);
            // Padding is 5 DP on the left and right and 3 DP on the top and bottom, rounded to
            // whole pixels; with DP 2 that is 10 and 6 pixels.
            TextView.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(3 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(3 * DP));

            GradientDrawable backgroundLL = new GradientDrawable();
            backgroundLL.SetShape(ShapeType.Rectangle);
            backgroundLL.SetColor(BackgroundColor);
            // The corner radius and the 2-pixel stroke are raw pixel values and do not scale with
            // DP.
            backgroundLL.SetCornerRadius(15);
            backgroundLL.SetStroke(2, backgroundColor);
            TextView.Background = backgroundLL;

            layout.AddView(TextView);
        }
        /// <summary>
        /// Default style is a white fill with light gray text and a light gray border, so the
        /// outline stays visible against the white.
        /// </summary>
        public Badge(Context context, LinearLayout layout, string text) : base(context, layout)
        {
            LinearLayout = layout;
            BackgroundColor = Color.White;
            TextColor = Color.LightGray;
            Text = text;
            TextView = new TextView(Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            TextView.LayoutParameters = layoutParams;
            TextView.Text = text;
            TextView.SetTextColor(TextColor);
            TextView.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(3 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(3 * DP));

            GradientDrawable backgroundLL = new GradientDrawable();
            backgroundLL.SetShape(ShapeType.Rectangle);
            backgroundLL.SetColor(BackgroundColor);
            backgroundLL.SetCornerRadius(15);
            backgroundLL.SetStroke(2, Color.LightGray);
            TextView.Background = backgroundLL;

            layout.AddView(TextView);
        }

        /// <summary>
        /// Text and the two colors are set only in the constructors, so this reapplies those
        /// values. The cast skips the color change if the background has been replaced by a
        /// drawable that is not a GradientDrawable.
        /// </summary>
        public override void Update()
        {
            TextView.Text = Text;
            (TextView.Background as GradientDrawable)?.SetColor(BackgroundColor);
            TextView.SetTextColor(TextColor);
        }

        /// <summary>
        /// Replaces the view's existing layout params. The 7/5 DP padding and radius 20 make it
        /// larger than a constructed badge.
        /// </summary>
        public static void ApplyDesign(TextView t, Color background, Color text)
        {
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            t.LayoutParameters = layoutParams;
            t.SetTextColor(text);
            t.SetPadding(Convert.ToInt32(7 * DP), Convert.ToInt32(5 * DP), Convert.ToInt32(7 * DP), Convert.ToInt32(5 * DP));

            GradientDrawable backgroundLL = new GradientDrawable();
            backgroundLL.SetShape(ShapeType.Rectangle);
            backgroundLL.SetColor(background);
            backgroundLL.SetCornerRadius(20);
            backgroundLL.SetStroke(2, background);
            t.Background = backgroundLL;
        }
    }
}
