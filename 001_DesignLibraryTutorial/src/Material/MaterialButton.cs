/*
 * Wraps an Android Button with a rounded GradientDrawable background and an Id that is recorded on
 * each tap. The constructor styles the button from Link.PrimaryColor with white text, and Build
 * adds it to a layout. Disable and Enable restyle the same drawable between a gray look and the
 * stored BackgroundColor. The Set* methods change the drawable or view directly and leave the
 * stored color properties as they were.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial;
using System;

namespace DesignLibrary_Tutorial.Material
{
    public class MaterialButton
    {
        public string Id { get; set; }

        public Button Button { get; set; }
        public Context Context { get; set; }
        public Color BackgroundColor { get; set; }
        public GradientDrawable Background { get; set; }
        public Color TextColor { get; set; }
        public Color AccentBackgroundColor { get; set; }
        public Color AccentTextColor { get; set; }
        public bool Active { get; set; }
        float DP { get; set; }

        public MaterialButton(string id, Context context)
        {
            Id = id;
            BackgroundColor = Link.PrimaryColor;
            AccentBackgroundColor = BackgroundColor;
            TextColor = Color.White;
            AccentTextColor = TextColor;
            Context = context;
            DP = Context.Resources.DisplayMetrics.Density;

            Background = new GradientDrawable();
            Background.SetShape(ShapeType.Rectangle);
            Background.SetColor(BackgroundColor);
            Background.SetCornerRadius(Convert.ToInt32(4 * DP));
            // A white background gets a zero-width stroke, while any other color gets a 2-pixel
            // border in the same color.
            Background.SetStroke(BackgroundColor == Color.White ? 0 : 2, BackgroundColor);

            Button = new Button(Context);
            // The button is 36 DP high and wraps its text width.
            Button.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, Convert.ToInt32(DP * 36));
            Button.SetPadding(Convert.ToInt32(16 * DP), 0, Convert.ToInt32(16 * DP), 0);

            Button.SetPadding(Convert.ToInt32(16 * DP), 0, Convert.ToInt32(16 * DP), 0);
            Button.Text = "BUTTON";

            Button.SetTextColor(Color.White);

            Button.Background = Background;
            // Each tap stores the Id in MainActivity.CrashHelper and passes it to two
            // Link.FirebaseHelper calls. The button then drops to 0.8 opacity and animates back to
            // 1 as tap feedback.
            Button.Click += delegate
            {
                MainActivity.CrashHelper.LastClickedButton = Id;
                Link.FirebaseHelper.SetLastTouchedButton(Id);
                Link.FirebaseHelper.Log("Touched: " + Id);
                Button.Alpha = 0.8f;
                Button.Animate().Alpha(1).Start();
            };
        }

        /// <summary>
        /// Compact variant: 28 DP high, 12 sp text and 10 DP padding. It overwrites any layout
        /// params set earlier.
        /// </summary>
        public void SetSize()
        {
            Button.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, Convert.ToInt32(DP * 28));
            Button.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            Button.SetPadding(Convert.ToInt32(10 * DP), 0, Convert.ToInt32(10 * DP), 0);
        }

        /// <summary>
        /// A white button keeps its white fill with no stroke, while other colors turn gray (204)
        /// with a gray border. The text turns a darker gray in both cases.
        /// </summary>
        public void Disable()
        {
            Button.Enabled = false;
            Background.SetColor(BackgroundColor == Color.White ? Color.White : Color.Rgb(204, 204, 204));
            Background.SetStroke(BackgroundColor == Color.White ? 0 : 2, Color.Rgb(204, 204, 204));
            Button.SetTextColor(Color.Rgb(136, 136, 136));
            Button.Background = Background;
        }

        /// <summary>
        /// Colors come from BackgroundColor, so a color applied through SetBackgroundColor is
        /// replaced. The text is reset to white, not to TextColor.
        /// </summary>
        public void Enable()
        {
            Button.Enabled = true;
            Background.SetColor(BackgroundColor);
            Background.SetStroke(BackgroundColor == Color.White ? 0 : 2, BackgroundColor);
            Button.SetTextColor(Color.White);
            Button.Background = Background;
        }

        public void Build(LinearLayout layout)
        {
            layout.AddView(Button);
        }

        public void SetLayoutParams(LinearLayout.LayoutParams ll)
        {
            Button.LayoutParameters = ll;
        }

        public void SetText(string text)
        {
            Button.Text = text;
        }

        public string GetText()
        {
            return Button.Text;
        }

        /// <summary>
        /// Always draws a 2-pixel stroke, even for white, unlike the constructor. BackgroundColor
        /// is left unchanged.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
            Background.SetColor(color);
            Background.SetStroke(2, color);
        }

        public void SetBorderColor(Color color)
        {
            Background.SetStroke(2, color);
        }

        public void SetTextColor(Color color)
        {
            Button.SetTextColor(color);
        }

    }
}
