/*
 * Builds a white, vertically stacked banner holding one message line and a single material button,
 * and appends it to a layout the caller passes in. The constructor only captures the context and
 * screen density; every view is created in Build, so Message and ButtonText must be set beforehand
 * and Button stays null until Build runs.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;

namespace DesignLibrary_Tutorial.Material
{
    public class Banner
    {
        public Color ButtonColor { get; set; }
        public string Message { get; set; }
        public string ButtonText { get; set; }
        public Context Context { get; set; }
        public LinearLayout Container { get; set; }
        /// <summary>
        /// Pixels per dp, read once from the display metrics; multiplying dp values by it gives
        /// pixel sizes, e.g. density 2.0 turns the 16/24/16/8 dp padding below into 32/48/32/16 px.
        /// </summary>
        private float DP { get; set; }

        public MaterialButton Button { get; set; }
        public Banner(Context context)
        {
            Context = context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        public void Build(LinearLayout layout)
        {
            Container = new LinearLayout(Context);
            Container.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            Container.Orientation = Orientation.Vertical;
            Container.SetPadding(Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 24), Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 8));
            Container.SetBackgroundColor(Color.White);
            
            var metaLayout = new LinearLayout(Context);
            // Width is half of MainActivity.FullHeight but never under 700 px: a height of 1920
            // gives 960, while 1200 would give 600 and is raised to 700.
            metaLayout.LayoutParameters = new LinearLayout.LayoutParams(Math.Max(Convert.ToInt32(MainActivity.FullHeight * 0.5f), 700), ViewGroup.LayoutParams.WrapContent);
            metaLayout.Orientation = Orientation.Vertical;

            var textView = new TextView(Context);
            textView.Text = Message;
            textView.SetTextSize(ComplexUnitType.Dip, 14);
            textView.SetPadding(0, 0, 0, 20);
            
            var bottomLayout = new LinearLayout(Context);
            bottomLayout.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            bottomLayout.Orientation = Orientation.Horizontal;

            bottomLayout.SetPadding(0, Convert.ToInt32(DP * 12), 20, 0);
            bottomLayout.SetGravity(GravityFlags.Left);


            Button = new MaterialButton("mainMenuBannerButton", Context);
            Button.SetBackgroundColor(Link.PrimaryColor);
            Button.SetText(ButtonText);
            
            metaLayout.AddView(textView);
            // Button.Build receives bottomLayout, which is then added below the message inside
            // metaLayout, so the button ends up under the text.
            Button.Build(bottomLayout);
            metaLayout.AddView(bottomLayout);
            Container.AddView(metaLayout);
            layout.AddView(Container);

        }

    }
}
