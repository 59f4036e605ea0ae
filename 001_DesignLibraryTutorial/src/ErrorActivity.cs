/*
 * Shows a full-screen message built in code, with two ways out. Every exit (TRY AGAIN, MAIN MENU
 * and back) clears Link.UnstableState first. TRY AGAIN also sets BypassStateCheck and finishes,
 * going back to the previous screen. MAIN MENU calls Link.EmergencyLoad, restores a fixed colour
 * triple, switches MainActivity to the menu page and then finishes.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial
{
    // Shown instead of a page when the career it needs is not in memory any more (LayoutFactory.ShouldShowErrorActivity).
    [Activity(Label = "", Theme = "@style/Theme.DesignDemo", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ErrorActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            float dp = Resources.DisplayMetrics.Density;
            // This 20 dp value is used for the layout's padding and for the space above and below
            // the message.
            int padding = Convert.ToInt32(20 * dp);

            LinearLayout layout = new LinearLayout(this);
            layout.Orientation = Orientation.Vertical;
            layout.SetGravity(GravityFlags.Center);
            layout.SetPadding(padding, padding, padding, padding);
            layout.SetBackgroundColor(Link.PrimaryColor);

            TextView title = new TextView(this);
            title.Text = "Something went wrong";
            title.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            title.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            title.SetTextColor(Color.White);
            title.Gravity = GravityFlags.Center;
            layout.AddView(title);

            TextView message = new TextView(this);
            message.Text = "Your career is not loaded any more. Try again, or go back to the menu and load your last save.";
            message.SetTextColor(Color.White);
            message.Gravity = GravityFlags.Center;
            message.SetPadding(0, padding, 0, padding);
            layout.AddView(message);

            Button retry = new Button(this);
            retry.Text = "TRY AGAIN";
            retry.Click += delegate
            {
                Link.UnstableState = false;
                // Both flags are set before Finish, so they are already in place when the previous
                // screen resumes.
                Link.BypassStateCheck = true;
                Finish();
            };
            layout.AddView(retry);

            Button menu = new Button(this);
            menu.Text = "MAIN MENU";
            menu.Click += delegate
            {
                Link.UnstableState = false;
                Link.EmergencyLoad();
                // The colours are reset before PageSwitch, so the menu page is switched to with
                // these values in place.
                Link.PrimaryColor = new Color(197, 58, 50);
                Link.SecondaryColor = new Color(166, 25, 46);
                Link.ComplementaryColor = new Color(0, 30, 98);
                MainActivity.PageSwitch(Enum.Page.Menu, "HLM 20");
                Finish();
            };
            layout.AddView(menu);

            SetContentView(layout);
        }

        public override void OnBackPressed()
        {
            // Leaving with back also clears the flag, just as the buttons do.
            Link.UnstableState = false;
            base.OnBackPressed();
        }
    }
}
