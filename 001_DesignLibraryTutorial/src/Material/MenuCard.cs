/*
 * Builds a menu tile into a caller-supplied LinearLayout, in one of two shapes chosen by the
 * drawable id. A non-negative id gives an image-backed card with a title, a short red rule, a
 * description and an optional ribbon. A negative id gives a half-height banner with white text and
 * a button that opens a fixed web address through a view intent. SetRibbon must come before Build
 * to have any effect, while SetTitle and SetDescription work only after Build, which creates the
 * text views they change. The tile's size is derived from MainActivity's screen metrics.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Net;
using Xamarin.Essentials;
using System;

namespace DesignLibrary_Tutorial.Material
{
    public class MenuCard
    {
        View  View            { get; set; }
        string Title          { get; set; }
        string Description    { get; set; }
        public LinearLayout Layout         { get; set; }
        int Drawable          { get; set; }
        TextView TitleTextView { get; set; }
        TextView DescTextView  { get; set; }
        string RibbonText { get; set; }

        public MenuCard(View view, string title, string desc, int drawable)
        {
            View = view;
            Title = title;
            Description = desc;
            Drawable = drawable;
        }

        /// <summary>
        /// Only stores the text; Build reads it, and only in the drawable branch, so a ribbon set
        /// after Build or on a banner tile is never shown. Null or empty text means no ribbon.
        /// </summary>
        public void SetRibbon(string text)
        {
            RibbonText = text;
        }

        /// <summary>
        /// Also styles the parent layout: it is centered and given a light background, which the
        /// banner branch later repaints.
        /// </summary>
        public void Build(LinearLayout layout)
        {
            layout.SetGravity(GravityFlags.Center);
            layout.SetBackgroundColor(Color.ParseColor("#e1effa"));

            // Width is half of FullHeight with a 700-pixel floor, and height is a quarter with a
            // 350-pixel floor. For FullHeight 2000 this gives 1000x500; for FullHeight 1200 it
            // gives 700x350.
            int width = Math.Max(Convert.ToInt32(MainActivity.FullHeight * .5f), 700);
            int height = Math.Max(Convert.ToInt32(MainActivity.FullHeight * .25f), 350);

            // The cap comes after the floor, so on a narrow screen the width can end up below 700,
            // e.g. 600 when ScreenWidth is 600.
            width = Math.Min(Convert.ToInt32(MainActivity.ScreenWidth), width);

            // Negative ids select the banner layout; zero and above are loaded as a drawable
            // resource.
            if (Drawable >= 0)
            {
                Layout = new LinearLayout(View.Context);
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(width, height);
                Layout.LayoutParameters = param;
                // Bottom gravity pushes the text block to the lower edge of the tile; the blue
                // background is replaced by the drawable set a few lines later.
                Layout.SetGravity(GravityFlags.Bottom);
                Layout.SetBackgroundColor(Color.Blue);

                LinearLayout mainLayout = new LinearLayout(View.Context);
                mainLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                mainLayout.SetPadding(30, 50, 30, 50);
                mainLayout.Orientation = Orientation.Vertical;
                Layout.SetBackgroundDrawable(View.Resources.GetDrawable(Drawable));

                TitleTextView = new TextView(View.Context);
                TitleTextView.Text = Title;
                TitleTextView.SetTextColor(Color.Black);
                TitleTextView.SetPadding(0, 0, 0, 30);
                TitleTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 30);
                TitleTextView.SetTypeface(TitleTextView.Typeface, TypefaceStyle.BoldItalic);

                LinearLayout line = new LinearLayout(View.Context);
                line.LayoutParameters = new LinearLayout.LayoutParams(100, 10);
                line.SetBackgroundColor(Color.Red);

                DescTextView = new TextView(View.Context);
                DescTextView.Text = Description;
                DescTextView.SetTextColor(Color.Black);
                DescTextView.SetPadding(0, 30, 0, 0);

                // The ribbon is added to mainLayout before the title, so it appears above it,
                // right-aligned by its container's gravity.
                if(!string.IsNullOrEmpty(RibbonText))
                {
                    //Ribbon container
                    LinearLayout ribbonLayout = new LinearLayout(View.Context);
                    ribbonLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    ribbonLayout.Orientation = Orientation.Vertical;
                    ribbonLayout.SetGravity(GravityFlags.Right);

                    //Ribbon text
                    TextView ribbonText = new TextView(View.Context);
                    ribbonText.Text = RibbonText;
                    ribbonText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    ribbonText.SetPadding(15, 10, 15, 10);
                    ribbonText.SetBackgroundColor(Link.PrimaryColor);
                    ribbonText.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
                    ribbonText.SetTextColor(Color.White);
                    ribbonText.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

                    ribbonLayout.AddView(ribbonText);
                    mainLayout.AddView(ribbonLayout);
                }

                mainLayout.AddView(TitleTextView);
                mainLayout.AddView(line);
                mainLayout.AddView(DescTextView);

                Layout.AddView(mainLayout);

                layout.AddView(Layout);
            }
            else
            {
                // Overwrites the parent's background that was set at the top of Build with the
                // banner color.
                layout.SetBackgroundColor(Color.ParseColor("#ff4500"));

                Layout = new LinearLayout(View.Context);
                // The banner is half the computed height, e.g. 250 pixels when height is 500; the
                // text column takes 75% of the width and the button column 25%.
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(width, Convert.ToInt32(height * .5f));
                Layout.LayoutParameters = param;
                Layout.SetGravity(GravityFlags.Center);
                Layout.SetBackgroundColor(Color.ParseColor("#ff4500"));
                Layout.Orientation = Orientation.Horizontal;

                LinearLayout textLayout = new LinearLayout(View.Context);
                textLayout.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(width * .75f), ViewGroup.LayoutParams.MatchParent);
                textLayout.SetPadding(10, 10, 10, 10);
                textLayout.SetGravity(GravityFlags.Center);
                textLayout.Orientation = Orientation.Vertical;

                TitleTextView = new TextView(View.Context);
                TitleTextView.Text = Title;
                TitleTextView.SetTextColor(Color.White);
                TitleTextView.SetPadding(0, 0, 0, 15);
                TitleTextView.SetTypeface(TitleTextView.Typeface, TypefaceStyle.Bold);

                DescTextView = new TextView(View.Context);
                DescTextView.Text = Description;
                DescTextView.SetTextColor(Color.White);

                LinearLayout buttonLayout = new LinearLayout(View.Context);
                buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(width * .25f), ViewGroup.LayoutParams.MatchParent);
                buttonLayout.SetGravity(GravityFlags.Center);
                buttonLayout.SetPadding(0, 0, 15, 0);

                // The button is styled before its Build call, and its Click handler is attached
                // only afterward, through the Button property.
                MaterialButton button = new MaterialButton("redditbutton", View.Context);
                button.SetBackgroundColor(Color.ParseColor("#bf360c"));
                button.SetText("JOIN NOW!");
                button.SetTextColor(Color.White);
                button.Build(buttonLayout);
                // Opens the fixed address with a generic view intent started from
                // MainActivity.Instance rather than from View.Context.
                button.Button.Click += delegate
                {
                    var uri = Android.Net.Uri.Parse("https://community.example/");
                    var intent = new Intent(Intent.ActionView, uri);
                    MainActivity.Instance.StartActivity(intent);
                };

                textLayout.AddView(TitleTextView);
                textLayout.AddView(DescTextView);

                Layout.AddView(textLayout);
                Layout.AddView(buttonLayout);

                layout.AddView(Layout);
            }
        }

        /// <summary>
        /// Requires an earlier Build, since TitleTextView is null until then; each Build replaces
        /// the view, so only the latest tile is updated.
        /// </summary>
        public void SetTitle(string title)
        {
            TitleTextView.Text = title;
        }

        /// <summary>
        /// Same precondition as SetTitle: DescTextView is assigned only in Build.
        /// </summary>
        public void SetDescription(string desc)
        {
            DescTextView.Text = desc;
        }
    }
}
