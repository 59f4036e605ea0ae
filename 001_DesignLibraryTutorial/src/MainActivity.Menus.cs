/*
 * Wires the activity's toolbar menu, navigation drawer and tab pager, and changes pages when a
 * menu or drawer item is picked. Toolbar taps go through OnOptionsItemSelected to the drawer, the
 * search bar or the help screen, and drawer taps go through DrawerItemSelected, which maps the
 * item title to a PageSwitch call. Static helpers act on the shared static ToolBar, Tabs,
 * SearchBar and FAB views, so those views must be set before the helpers are called. The remaining
 * methods set the theme colours, request storage permissions, build the tab adapter and load
 * currency data.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using Hockey_Legacy_2.Model;
using Net.ArcanaStudio.ColorPicker;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using System.Threading.Tasks;
using Android.Gms.Ads;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public partial class MainActivity : AppCompatActivity, ViewTreeObserver.IOnScrollChangedListener, IOnColorChangedListener
    {
        #region Override Methods

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // Each step has its own try/catch, so a failed inflate is logged and the two hide
                // steps still run.
                MenuInflater.Inflate(Resource.Menu.action_search, menu);
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.LogException("OnCreateOptionsMenu-MenuInflater - " + e.Message);
            }
            try
            {
                // The search box and help items are inflated but hidden here. They are reached
                // through other item ids in OnOptionsItemSelected.
                ToolBar.Menu.FindItem(Resource.Id.action_searchbox).SetVisible(false);
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.LogException("OnCreateOptionsMenu-Toolbar1 - " + e.Message);
            }
            try
            {
                ToolBar.Menu.FindItem(Resource.Id.action_help).SetVisible(false);
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.LogException("OnCreateOptionsMenu-Toolbar2 - " + e.Message);
            }
            // Returns the base result, which decides whether the menu is shown.
            return base.OnCreateOptionsMenu(menu);
        }

        #endregion



        #region Static Methods

        /// <summary>
        /// Acts on the static Tabs view, so it works without an activity instance but fails if Tabs
        /// has not been assigned yet.
        /// </summary>
        public static void SetTabVisibility(ViewStates vs)
        {
            Tabs.Visibility = vs;
        }

        /// <summary>
        /// Sets the title on the shared static toolbar.
        /// </summary>
        public static void SetToolbarText(string text)
        {
            ToolBar.Title = text;
        }

        #endregion

        #region Events

        #endregion

        #region Methods
        public void CheckPermissions()
        {
            // Because of the &&, the request is made only when both permissions are not granted.
            // If only one is granted, nothing is requested.
            if (PackageManager.CheckPermission(Android.Manifest.Permission.ReadExternalStorage, "calribex.hockeylegacymanager.x20") != Permission.Granted
                && PackageManager.CheckPermission(Android.Manifest.Permission.WriteExternalStorage, "calribex.hockeylegacymanager.x20") != Permission.Granted)
            {
                //Here we request permissions, only if both restricted permission are denied. 
                string[] persmissionRequested = new String[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
                // Request code 1 identifies this request in the permission result callback.
                ActivityCompat.RequestPermissions(this, persmissionRequested, 1);
            }
        }

        /// <summary>
        /// Applies the current Link.PrimaryColor and Link.SecondaryColor to the toolbar, tabs,
        /// status bar, search bar and floating button. Call it again after the colours change.
        /// </summary>
        public static void SetColor()
        {
            ToolBar.SetBackgroundColor(Link.PrimaryColor);
            Tabs.SetBackgroundColor(Link.PrimaryColor);
            // When the two colours are equal, the indicator would blend into the tab background,
            // so white is used instead.
            Tabs.SetSelectedTabIndicatorColor(Link.SecondaryColor == Link.PrimaryColor ? Color.White : Link.SecondaryColor);
            // Status bar colouring exists only from API 21 (Lollipop) onward. Older devices keep
            // the default status bar.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                // Fix but with the menu when we search a color.
                ActivityWindow.ClearFlags(WindowManagerFlags.TranslucentStatus);

                // The window must draw system bar backgrounds, and must not be translucent, for
                // SetStatusBarColor to have any effect.
                ActivityWindow.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                ActivityWindow.SetStatusBarColor(Link.PrimaryColor);
            }
            // SearchBar and FAB are only coloured when they exist, so SetColor can run before
            // those views are created.
            if (SearchBar != null)
            {
                SearchBar.SetBackgroundColor(Link.PrimaryColor);
            }
            if (FAB != null)
            {
                FAB.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Link.SecondaryColor);
            }
        }

        /// <summary>
        /// Builds a new TabAdapter for up to three fragments and attaches it to the pager.
        /// </summary>
        private void SetUpViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            AdapterTab = new TabAdapter(SupportFragmentManager);

            // A fragment that is already added is skipped. After re-creation the adapter can hold
            // fewer than three pages.
            if (!Frag1.IsAdded)
            {
                AdapterTab.AddFragment(Frag1, "Fragment 1");
            }
            if (!Frag2.IsAdded)
            {
                AdapterTab.AddFragment(Frag2, "Fragment 2");
            }
            if (!Frag3.IsAdded)
            {
                AdapterTab.AddFragment(Frag3, "Fragment 3");
            }
            viewPager.Adapter = AdapterTab;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home opens the drawer only when DrawerEnabled is true. The tap is consumed
                // either way, so the base handler never sees it.
                case Android.Resource.Id.Home: { if (DrawerEnabled) { mDrawerLayout.OpenDrawer((int)GravityFlags.Left); } return true; }
                // Two item ids share each action, so the hidden items and the visible ones behave
                // the same.
                case Resource.Id.action_searchbox: case Resource.Id.search: { SearchBarClick(); return true; }
                case Resource.Id.action_help: case Resource.Id.dice: { Help(); return true; }
                // Any other id falls through to the framework's default handling.
                default: return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Opens the help screen with a "page" extra chosen from ActivePage. Some pages share a
        /// help topic: FreeAgent uses Contract's topic, Lottery uses Draft's, and PlayoffStats uses
        /// PlayerStats'.
        /// </summary>
        private void Help()
        {
            var intent = new Intent(this, typeof(HelpCardActivity));
            if (ActivePage == Enum.Page.Calendar)
            {
                intent.PutExtra("page", "Calendar");
            }
            else if (ActivePage == Enum.Page.Contract)
            {
                intent.PutExtra("page", "Contract & Extension");
            }
            else if (ActivePage == Enum.Page.Draft)
            {
                intent.PutExtra("page", "Draft");
            }
            else if (ActivePage == Enum.Page.FreeAgent)
            {
                intent.PutExtra("page", "Contract & Extension");
            }
            else if (ActivePage == Enum.Page.Lineup)
            {
                intent.PutExtra("page", "Lineup");
            }
            else if (ActivePage == Enum.Page.Lottery)
            {
                intent.PutExtra("page", "Draft");
            }
            else if (ActivePage == Enum.Page.News)
            {
                intent.PutExtra("page", "News");
            }
            else if (ActivePage == Enum.Page.PlayerStats)
            {
                intent.PutExtra("page", "Player Stats");
            }
            else if (ActivePage == Enum.Page.PlayoffStats)
            {
                intent.PutExtra("page", "Player Stats");
            }
            else if (ActivePage == Enum.Page.RosterMove)
            {
                intent.PutExtra("page", "Roster");
            }
            else if (ActivePage == Enum.Page.Scouting)
            {
                intent.PutExtra("page", "Scouting");
            }
            else if (ActivePage == Enum.Page.TeamStanding)
            {
                intent.PutExtra("page", "Standing");
            }
            else if (ActivePage == Enum.Page.Trade)
            {
                intent.PutExtra("page", "Trade");
            }
            else
            {
                // Any page not listed above, including Office, gets the "Office" topic.
                intent.PutExtra("page", "Office");
            }
            StartActivity(intent);
        }

        /// <summary>
        /// Toggles the search bar. Showing it also focuses it and raises the keyboard. Hiding it
        /// goes through HideSearchText.
        /// </summary>
        private void SearchBarClick()
        {
            if (SearchBar.Visibility != ViewStates.Visible)
            {
                SearchBar.Visibility = ViewStates.Visible;
                SearchBar.RequestFocus();
                ShowSoftKeyboard(SearchBar);
            }
            else
            {
                HideSearchText();
            }
        }

        void HideSearchText()
        {
            SearchBar.Visibility = ViewStates.Gone;
            // The text is cleared when the bar is hidden, so the bar is empty the next time it
            // opens.
            SearchBar.Text = "";
            HideKeyBoard(SearchBar);
        }

        /// <summary>
        /// Hides the soft keyboard using the given view's window token. The flag 0 means no extra
        /// hide options.
        /// </summary>
        void HideKeyBoard(View v)
        {
            ((InputMethodManager)GetSystemService(InputMethodService)).HideSoftInputFromWindow(v.WindowToken, 0);
        }

        /// <summary>
        /// Receives the drawer item's title and switches to the matching page. It returns true, and
        /// the caller then marks the item as checked.
        /// </summary>
        private bool DrawerItemSelected(string page)
        {
            // The keyboard is hidden first, so a search keyboard does not stay open over the new
            // page.
            HideKeyBoard(SearchBar);

            bool result = true;
            Link.FirebaseHelper.Log(ActivePage, "THEN", page + " (from drawer)");

            // When IsIllegalPage says the switch is not allowed, the nav visibility is reset and
            // the page is recorded. The method then returns before any page change and before the
            // drawer is closed.
            if (IsIllegalPage())
            {
                SetNavVisibility();
                Link.FirebaseHelper.Log("Tried illegal page switch");

                CrashHelper.LastLoadedPage = page;
                return result;
            }

            // The cases match the visible drawer titles exactly. A title with no case changes no
            // page, but the drawer is still closed and the title is still recorded.
            switch (page)
            {
                case "Office":
                    {
                        PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Calendar":
                    {
                        PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Lineup":
                    {
                        // Lineup, Team Standing and Draft pass Visible together with three labels,
                        // where the other pages pass Gone and null.
                        PageSwitch(Enum.Page.Lineup, page, ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone, false);
                        break;
                    }
                case "Roster Move":
                    {
                        PageSwitch(Enum.Page.RosterMove, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Trade":
                    {
                        // The trade screen's team selection is reset to index 0 with no remembered
                        // teams, so each drawer visit starts fresh.
                        LayoutFactory.selectedTeamIndex = 0;
                        LayoutFactory.LastBottomTeam = null;
                        LayoutFactory.LastTopTeam = null;
                        PageSwitch(Enum.Page.Trade, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Prospects":
                    {
                        // Prospects maps to Enum.Page.Scouting, and the help screen uses the same
                        // value.
                        PageSwitch(Enum.Page.Scouting, page, ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Scouting Staff":
                    {
                        PageSwitch(Enum.Page.MyScout, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Team Standing":
                    {
                        PageSwitch(Enum.Page.TeamStanding, page, ViewStates.Visible, new string[] { "Wild Card", "Division", "League" }, ViewStates.Gone, false);
                        break;
                    }
                case "Player Stats":
                    {
                        PageSwitch(Enum.Page.PlayerStats, page, ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Playoffs Stats":
                    {
                        PageSwitch(Enum.Page.PlayoffStats, page, ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Awards":
                    {
                        PageSwitch(Enum.Page.Trophy, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Player Search":
                    {
                        PageSwitch(Enum.Page.Search, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Draft History":
                    {
                        PageSwitch(Enum.Page.DraftHistory, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Records":
                    {
                        PageSwitch(Enum.Page.Records, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Jerseys and Captains":
                    {
                        PageSwitch(Enum.Page.PlayerNumber, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Watchlist":
                    {
                        PageSwitch(Enum.Page.Watchlist, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Injury Reserve":
                    {
                        PageSwitch(Enum.Page.InjuryReserve, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Contract":
                    {
                        PageSwitch(Enum.Page.Contract, page, ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Free Agency":
                    {
                        PageSwitch(Enum.Page.FreeAgent, page, ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Lottery":
                    {
                        // The drawer state is set before the switch, and the nav visibility is
                        // refreshed afterwards, so the lottery page opens with the updated drawer
                        // state.
                        SetDrawerState(true);
                        PageSwitch(Enum.Page.Lottery, page, ViewStates.Gone, null, ViewStates.Gone, false);
                        SetNavVisibility();
                        break;
                    }
                case "Draft":
                    {
                        SetDrawerState(false);
                        // The title is the next season. For example, League.Year 2020 gives "2021
                        // Draft". The drawer state is set to false before entering.
                        PageSwitch(Enum.Page.Draft, (League.Year + 1) + " Draft", ViewStates.Visible, new string[] { "SELECTION", "DRAFT BOARD", "TRADE" }, ViewStates.Gone, false);
                        break;
                    }
                case "Playoffs":
                    {
                        PageSwitch(Enum.Page.Playoffs, "Playoffs", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "News":
                    {
                        PageSwitch(Enum.Page.News, "News", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Partners":
                    {
                        PageSwitch(Enum.Page.Partners, "Partners", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Options":
                    {
                        PageSwitch(Enum.Page.Options, "Options", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "Retirement":
                    {
                        PageSwitch(Enum.Page.Retirement, "Retirement", ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "Player Edit":
                    {
                        PageSwitch(Enum.Page.InGameRosterEdition, "Player Edit", ViewStates.Gone, null, ViewStates.Gone, true);
                        break;
                    }
                case "HLM20 On Reddit!":
                    {
                        // Opens the external community page in whatever app handles ACTION_VIEW
                        // for this URI.
                        Android.Net.Uri uri = Android.Net.Uri.Parse("https://www.reddit.com/r/HockeyLegacyManager/");
                        Intent send = new Intent(Intent.ActionView, uri);
                        StartActivity(send);
                        break;
                    }
                case "Exit":
                    {
                        // Exit picks one of three dialogs. The lottery and an unfinished
                        // play-by-play game each get their own dialog, and every other page gets
                        // the general exit dialog.
                        if (ActivePage == Enum.Page.Lottery)
                        {
                            LayoutFactory.GetExitLotteryDialog(CrossCurrentActivity.Current.Activity, Window.DecorView).Show();
                        }
                        else if (ActivePage == Enum.Page.PlayByPlay && !LayoutFactory.LastGameView.Simmed)
                        {
                            LayoutFactory.GetPlayByPlayExitDialog(CrossCurrentActivity.Current.Activity, Window.DecorView).Show();
                        }
                        else
                        {
                            // The dialog is anchored to the active fragment's view when there is
                            // one, and to the window's root view otherwise.
                            var view = Window.DecorView;
                            var fragment = GetActiveFragment();
                            if (fragment != null && fragment.View != null)
                            {
                                view = fragment.View;
                            }
                            LayoutFactory.GetExitDialog(CrossCurrentActivity.Current.Activity, view).Show();
                        }
                        break;
                    }
                case "How To Play":
                    {
                        Intent send = new Intent(this, typeof(HelpCardActivity));
                        // "How To Play" always opens the help screen at the "Office" topic,
                        // whatever the current page.
                        send.PutExtra("page", "Office");
                        StartActivity(send);
                        break;
                    }
                case "Save":
                    {
                        SaveFileFromMenu();
                        break;
                    }
                case "Pro":
                    {
                        // ProFromMainMenu is set to false before the Pro page opens, which marks
                        // the drawer as the way in.
                        LayoutFactory.ProFromMainMenu = false;
                        PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
                case "About":
                    {
                        PageSwitch(Enum.Page.About, "About", ViewStates.Gone, null, ViewStates.Gone, false);
                        break;
                    }
            }

            if (result)
            {
                // Closes the drawer after a handled selection. The illegal-page path returned
                // earlier and leaves the drawer open.
                mDrawerLayout.CloseDrawers();
            }

            // The last page picked is kept in CrashHelper, including titles that matched no case.
            CrashHelper.LastLoadedPage = page;
            return result;
        }

        private void SetUpDrawerContent(NavigationView navigationView)
        {
            // The handler passes the item's title from ToString() to DrawerItemSelected. It checks
            // the item only when that call returns true.
            navigationView.NavigationItemSelected += (object sender, NavigationView.NavigationItemSelectedEventArgs e) =>
            {
                if (DrawerItemSelected(e.MenuItem.ToString()))
                {
                    e.MenuItem.SetChecked(true);
                }
            };
        }

        /// <summary>
        /// Sets fallback values synchronously, so the currency fields are filled even while
        /// SetCurrencyData is still running on a background thread.
        /// </summary>
        async Task GetCurrencyValue()
        {
            // First set the fallback values

            CurrencyName = "CAD";
            CurrencyMultiplier = 1;
            CurrencySymbol = "$";

            // Task.Run moves SetCurrencyData off the UI thread. Awaiting it lets callers continue
            // once it has finished.
            await Task.Run(() =>
            {
                SetCurrencyData();
            });
        }
        #endregion
    }
}
