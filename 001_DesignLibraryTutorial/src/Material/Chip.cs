/*
 * Builds pill-shaped text chips that toggle colors, and restyles existing TextViews as compact
 * chips. A Chip instance owns one TextView and one GradientDrawable, and clicks or SetActive
 * switch both between the normal and accent color pairs, tracked by Active. Build adds the view to
 * a layout. The static Apply overloads give any TextView a smaller rounded look with no toggle
 * behavior. Context is static, so each new Chip replaces the context that every Chip uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System;

namespace DesignLibrary_Tutorial.Material
{
    class Chip
    {
        public TextView TextView { get; set; }
        public static Context Context { get; set; }
        public Color BackgroundColor { get; set; }
        public GradientDrawable Background { get; set; }
        public Color TextColor { get; set; }
        public Color AccentBackgroundColor { get; set; }
        public Color AccentTextColor { get; set; }
        public bool Active { get; set; }
        public Chip(Context context)
        {
            // Accent colors start equal to the normal ones, so toggling shows no visible change
            // until the accent properties are assigned.
            BackgroundColor = Color.Rgb(227, 227, 227);
            AccentBackgroundColor = BackgroundColor;
            TextColor = Color.Rgb(29, 29, 29);
            AccentTextColor = TextColor;
            Context = context;
            float DP = Context.Resources.DisplayMetrics.Density;
            Background = new GradientDrawable();
            Background.SetShape(ShapeType.Rectangle);
            Background.SetColor(BackgroundColor);
            // A 16-DP radius on a view 32 DP high is half its height, which gives fully rounded
            // ends.
            Background.SetCornerRadius(Convert.ToInt32(16 * DP));
            Background.SetStroke(2, BackgroundColor);
            TextView = new TextView(Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, Convert.ToInt32(32 * DP));
            TextView.LayoutParameters = layoutParams;
            TextView.Text = "Chip";
            TextView.SetPadding(Convert.ToInt32(12 * DP), 0, Convert.ToInt32(12 * DP), 0);
            TextView.Gravity = GravityFlags.CenterVertical;
            TextView.Background = Background;
            TextView.SetTextColor(TextColor);
            // Dip units scale with screen density only, not with the user's font-size preference.
            TextView.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            // Active is read before it is flipped. When inactive, the chip switches to the accent
            // pair and Active becomes true. When active, it returns to the normal pair and Active
            // becomes false.
            TextView.Click += delegate {
                Color color = Active ? BackgroundColor : AccentBackgroundColor;
                Color textColor = Active ? TextColor : AccentTextColor;
                Background.SetColor(color);
                Background.SetStroke(2, color);
                TextView.SetTextColor(textColor);
                Active = !Active;
            };
        }

        /// <summary>
        /// Gives a shorter chip: 24 DP high, 6 DP padding and a 7-DP radius. It overwrites the
        /// view's layout params and background. It differs from the next overload only in its fixed
        /// text size of 14.
        /// </summary>
        public static void Apply(Context ctx, TextView tv, Color backgroundColor, Color textColor)
        {
            float DP = ctx.Resources.DisplayMetrics.Density;
            GradientDrawable Bg = new GradientDrawable();
            Bg.SetShape(ShapeType.Rectangle);
            Bg.SetColor(backgroundColor);
            Bg.SetCornerRadius(Convert.ToInt32(7 * DP));
            Bg.SetStroke(2, backgroundColor);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, Convert.ToInt32(24 * DP));
            tv.LayoutParameters = layoutParams;
            tv.SetPadding(Convert.ToInt32(6 * DP), 0, Convert.ToInt32(6 * DP), 0);
            tv.Gravity = GravityFlags.CenterVertical;
            tv.Background = Bg;
            tv.SetTextColor(textColor);
            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
        }

        public static void Apply(Context ctx, TextView tv, Color backgroundColor, Color textColor, float fontSize)
        {
            float DP = ctx.Resources.DisplayMetrics.Density;
            GradientDrawable Bg = new GradientDrawable();
            Bg.SetShape(ShapeType.Rectangle);
            Bg.SetColor(backgroundColor);
            Bg.SetCornerRadius(Convert.ToInt32(7 * DP));
            Bg.SetStroke(2, backgroundColor);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, Convert.ToInt32(24 * DP));
            tv.LayoutParameters = layoutParams;
            tv.SetPadding(Convert.ToInt32(6 * DP), 0, Convert.ToInt32(6 * DP), 0);
            tv.Gravity = GravityFlags.CenterVertical;
            tv.Background = Bg;
            tv.SetTextColor(textColor);
            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, fontSize);
        }

        /// <summary>
        /// Unlike the click handler, this assigns Active first and then picks colors from the new
        /// value, with true giving the accent pair. Calling it twice with the same value changes
        /// nothing.
        /// </summary>
        public void SetActive(bool active)
        {
            Active = active;
            Color color = !Active ? BackgroundColor : AccentBackgroundColor;
            Color textColor = !Active ? TextColor : AccentTextColor;
            Background.SetColor(color);
            Background.SetStroke(2, color);
            TextView.SetTextColor(textColor);
        }

        public void Build(LinearLayout layout)
        {
            layout.AddView(TextView);
        }

        public void SetText(string text)
        {
            TextView.Text = text;
        }

        /// <summary>
        /// Only the drawable changes and BackgroundColor keeps its old value, so the next click or
        /// SetActive brings the stored colors back.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
            Background.SetColor(color);
            Background.SetStroke(2, color);
        }

        public void SetTextColor(Color color)
        {
            TextView.SetTextColor(color);
        }
    }
}
