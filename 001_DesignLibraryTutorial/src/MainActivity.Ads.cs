using System.Collections.Generic;
using Android.Support.V4.View;
using Android.Views;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    public partial class MainActivity
    {
        // Players picked on the page being left, forgotten when the user leaves the pro page.
        public class PlayerSelection
        {
            public List<Player> List { get; set; } = new List<Player>();
        }

        /// <summary>
        /// One static selection shared by every MainActivity instance for the life of the process.
        /// </summary>
        public static PlayerSelection roster { get; } = new PlayerSelection();

        public static ViewPager Pager { get { return ViewPager; } }

        public static bool ProFromMainMenu
        {
            // The flag lives on LayoutFactory, so reads and writes here share one value with it.
            get { return LayoutFactory.ProFromMainMenu; }
            set { LayoutFactory.ProFromMainMenu = value; }
        }

        public static void RefreshMenuVisibility()
        {
            ResetNavVisibility();
        }

        // The free version shows an interstitial when the user declines the pro version.
        public static bool ShowAdOnStartup { get { return !Pro || ForceAds; } }

        // Shows the interstitial that is loaded, if any, and loads the next one.
        public static void LoadAd()
        {
            // The ad is shown only when the last load succeeded and a connection is up. The reload
            // below runs either way, so the next call has a fresh ad.
            if (LayoutFactory.AdSuccess && HasInternet())
            {
                InterstitialAd.Show();
            }
            LoadInterstitialAd();
        }

        public static void LoadAd(View view)
        {
            LoadAd();
        }
    }
}
