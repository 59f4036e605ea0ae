/*
 * Main launcher activity that builds the app's shell: a navigation drawer, a toolbar, a tab-linked
 * ViewPager holding three fragments, a floating button that opens a bottom sheet, and a search bar
 * that starts hidden. Most of these views and many flags are published as static members so other
 * classes can reach them. OnCreate runs a fixed sequence: static state, layout, screen metrics,
 * fragments, restored or fresh bundle state, ads, search bar, pro check and version check, then
 * registers custom logos, face files and names. The active page, toolbar title and a JSON
 * GameState are saved in OnSaveInstanceState and read back during OnCreate. Pro status rests on a
 * secure-storage marker that CheckPurchase rewrites from in-app billing results.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.OS;
using Android.Widget;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Net;
using Android.Runtime;
using Plugin.CurrentActivity;
using Android.Support.V7.Widget;
using HLMCore;
using System.Linq;
using Xamarin.Essentials;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Android.Gms.Ads;
using System.Net.Mail;
using System.Net;
using static Android.Views.View;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Color = Android.Graphics.Color;
using Fragment = Android.Support.V4.App.Fragment;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using ActionBar = Android.Support.V7.App.ActionBar;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V4.App;
using Android.Content.Res;
using Android.Text;
using DesignLibrary_Tutorial.Fragments;
using Android.Graphics.Drawables;
using Environment = System.Environment;
using Net.ArcanaStudio.ColorPicker;
using Plugin.LatestVersion;
using System.Text.RegularExpressions;
using Android.Content.PM;
using Enum = DesignLibrary_Tutorial.Enum;

namespace DesignLibrary_Tutorial {
    [Activity(MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, Name = "calribex.hockeylegacymanager.x20.MainActivity", Theme = "@style/Theme.DesignDemo")]
    public partial class MainActivity : AppCompatActivity, ViewTreeObserver.IOnScrollChangedListener, IOnColorChangedListener {

        //Variables
        private static DrawerLayout mDrawerLayout;                      //Navigation Drawer
        private int BackPressed = 0;                                    //Spinlock for back button
        private string ErrorMessage;
        public static Toolbar ToolBar;                                  //Top Toolbar


        //Static variables
        public static TextView LastDateTextView { get; set; }           //Status bar date
        /// <summary>
        /// Set by LoadFacePack to the total byte size of the face folder divided by 1,000,000 with
        /// integer division, so whole megabytes rounded down; 0 when the folder does not exist.
        /// </summary>
        public static int FacePackSize { get; set; }
        public static bool NamePackLoaded { get; set; }
        public static CrashHelper CrashHelper { get; set; }

        //static variables
        public static MainActivity Instance { get; set; }               //Current instance of MainActivity
        private bool BottomSheetExpanded { get; set; }                  //Used to change FAB icon
        /// <summary>
        /// SetHeight first sets this to the display height minus the toolbar height, then the
        /// ViewPager's first layout change overwrites it once with the pager's real height.
        /// </summary>
        public static float FullHeight { get; set; }                    //Full height of screen
        public static float ScreenHeight { get; set; }                  //Height of screen w/o toolbar
        public static float ScreenWidth { get; set; }                   //Width of screen
        public static bool FabShow { get; set; }                        //Used in Fragment1 to make FAB visible or not
        /// <summary>
        /// Reset to false in Initialise and changed only after the secure-storage check in
        /// CheckPro, or CheckPurchase, completes.
        /// </summary>
        public static bool Pro { get; set; }                            //If app is pro version or not
        public static bool ForceAds { get; set; }						//Show ads even if pro
        public static string CurrencySymbol { get; set; }				//Currency symbol
        public static float CurrencyMultiplier { get; set; }			//Currency multiplier
        public static string CurrencyName { get; set; }					//Name of currency
        public static FloatingActionButton FAB { get; set; }            //Floating Action Button
        public static TabLayout Tabs { get; set; }                      //Header Tabs
        private static TabAdapter AdapterTab { get; set; }              //Used to add/remove Pages to ViewPager
        private static ViewPager ViewPager { get; set; }                //ViewPager

        private static ContextWrapper CWrapper { get; set; }

        /// <summary>
        /// Saved as an int under "ActivePage" and cast back in SetBundle; it selects the table the
        /// search bar filters and decides whether the Up indicator is shown after a restore.
        /// </summary>
        public static Enum.Page ActivePage { get; set; }                //Current active Page
        /// <summary>
        /// Read by the search handler: RosterMove, Trade, Draft and RosterEdit pages only filter
        /// while this is true.
        /// </summary>
        public static bool SecondaryPageOpen { get; set; }              //Used when touching back button
        public static Typeface IconFont { get; set; }                   //Material Icon font

        /// <summary>
        /// All three fragments are created anew in SetFragment on each OnCreate.
        /// </summary>
        public static Fragment1 Frag1 { get; set; }
        public static Fragment2 Frag2 { get; set; }
        public static Fragment3 Frag3 { get; set; }

        public static bool ProChecked { get; set; }
        public static BottomSheetFragment BottomSheetFragment { get; set; }
        public static Android.Support.V4.App.FragmentManager SupportFrag { get; set; }
        private static NavigationView NavigationView { get; set; }      //Navigation Menu
        private static bool NavEdited { get; set; }                     //Used with Icon font
        private static bool DrawerEnabled { get; set; }
        public static EditText SearchBar { get; set; }                  //Top Search bar
        public static bool FabVisible { get; set; }
        public static Window ActivityWindow { get; set; }               //Used to set status bar color

        public static LinearLayout LogoLayout { get; set; }

        private static ActionBar SAB { get; set; }                      //Used to get/set action bar items

        /// <summary>
        /// Three banner views built by InitializeAds, all with banner size and the same unit id,
        /// each loading its own request.
        /// </summary>
        public static AdView[] BannerAd { get; set; }                   //Banner with ads

        public static InterstitialAd InterstitialAd { get; set; }       //Interstitial Ad

        public static Context Context { get; set; }                     //Current Context

        private static ConnectivityManager ConnectivityManager { get; set; }

        /// <summary>
        /// One-shot guard so only the ViewPager's first layout change replaces FullHeight.
        /// </summary>
        private bool FullHeightSetted { get; set; }

        public static View ViewFragment2 { get; set; }

        /// <summary>
        /// Pixel size read from the theme's actionBarSize attribute, truncated to int; 0 if the
        /// attribute cannot be resolved.
        /// </summary>
        public static int ToolbarHeight { get; set; }

        public static EditText LastTouchedEditText { get; set; }

        /// <summary>
        /// The step order matters: later steps read the statics set by Initialise, look up views
        /// inflated by InitialiseItems, and log or title pages using the ActivePage chosen by
        /// SetBundle.
        /// </summary>
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            // Must come first: Instance, Context, ConnectivityManager and CrashHelper are read by
            // the steps that follow, e.g. the FAB click handler and LoadInterstitialAd.
            Initialise();

            //Global Exception handler
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;



            // Inflates the layout and sets ToolBar; SetFragment later changes the toolbar's layout
            // params and InitialiseSearchBar looks up the search view, so both depend on this.
            InitialiseItems();

            InitNavVisibility();

            SetDrawerState(true);     //Be default, Navigation drawer must be enabled (main other pages require its use)

            SetHeight();

            SetFragment();

            GetHeight();

            GetCurrencyValue();

            // Restored start: reads ActivePage and keeps the drawer enabled. Fresh start:
            // ActivePage becomes Menu, Link is initialised and the drawer is disabled, overriding
            // the enable above.
            SetBundle(bundle);

            SetColor();

            InitializeAds();

            InitialiseSearchBar();

            // CheckPro is async void, so it returns at its first await and Pro is set later.
            CheckPro();
            

            try {
                // The returned task is not awaited, so OnCreate goes on while the store lookup
                // runs.
                CheckNewVersion();
            } catch (Exception) {

            }
            

            // Only on a restore: the JSON saved under "state" is deserialized and Out is called on
            // it; a missing or unparsable entry is caught, and OnCreate continues without restored
            // game state.
            if(bundle != null) { //Load continue
                
                try {
                    GameState s = Newtonsoft.Json.JsonConvert.DeserializeObject<GameState>(bundle.GetString("state"));
                    s.Out();
                } catch (Exception) {
                }
            }

            // Placed after SetBundle because a fresh start initialises Firebase there; a restored
            // start goes through the null check inside.
            FirebaseInitialLog();
            InitialiseBundleTitle(bundle);
           
            try {
                // Lists every file under "/img" through Link.FileSystem; each one is registered as
                // a logo keyed by its upper-cased name.
                string[] files = Link.FileSystem.GetFiles("/img").ToList().ToArray();
                foreach (var item in files) {
                    string [] items = item.Split("/");
                    string val = items[items.Length - 1];
                    val = val.Replace(".png","");
                    // Any name containing "50" counts as a small logo. Example: "/img/abc50.png"
                    // becomes "abc50", then "abc", registered as small logo "ABC"; "/img/xyz.png"
                    // becomes normal logo "XYZ". Replace strips every "50", so "a50b50" gives
                    // "AB".
                    if (val.Contains("50")) {
                        val = val.Replace("50", "");
                        Link.AddCustomSmallLogo(val.ToUpper(), item);
                    } else {
                        Link.AddCustomLogo(val.ToUpper(), item);
                    }
                }
            } catch (Exception) {

            }

            LoadFacePack();
            LoadNamePack();
        }

        /// <summary>
        /// Registers each file in the Documents "face" folder with Link under its name without
        /// ".png" and adds up the file sizes. If reading fails partway, faces added before the
        /// failure stay registered and FacePackSize keeps its previous value.
        /// </summary>
        public static void LoadFacePack() {
            if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/face")) {
                try {
                    var directory = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/face");
                    long total = 0;
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        Link.AddFace(file.Name.Replace(".png", ""));
                        total += file.Length;
                    }
                    // Example: files of 1,500,000 and 900,000 bytes total 2,400,000, and 2,400,000
                    // / 1,000,000 gives 2.
                    FacePackSize = Convert.ToInt32(total / 1000000);
                } catch (Exception e) {

                }
            } else {
                FacePackSize = 0;
            }
        }

        /// <summary>
        /// Writes the three keys OnCreate reads back: "ActivePage" for SetBundle, "ToolBarTitle"
        /// for InitialiseBundleTitle and "state" for the GameState restore.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);

            outState.PutInt("ActivePage", (int)ActivePage);
            outState.PutString("ToolBarTitle", ToolBar.Title);

            // A newly constructed GameState is serialized to JSON; on restore OnCreate
            // deserializes it and calls Out.
            GameState state = new GameState();
            outState.PutString("state", Newtonsoft.Json.JsonConvert.SerializeObject(state));

        }

        //Bundle state
        private void SetBundle(Bundle bundle) {
            // A non-null bundle means Android is recreating the activity, so the saved page is
            // kept; otherwise the app starts at the main menu.
            if (bundle != null) { //Load continue
                ActivePage = (Enum.Page)bundle.GetInt("ActivePage");
                SetDrawerState(true);
            } else {
                ActivePage = Enum.Page.Menu;
                Link.InitFirebase(this);
                Link.Init(Assets);

                SetToolbarText("HLM 20");
                // The drawer stays off on a fresh start at the main menu.
                SetDrawerState(false);
            }
        }

        //Sets the height/width of the screen
        private void SetHeight() {
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            ScreenWidth = displaymetrics.WidthPixels;
            // FullHeight takes the pixel height when IsVertical is true and the width otherwise,
            // then subtracts the toolbar. Example: 1080x2340 pixels with a 147 px toolbar gives
            // 2193; ScreenWidth stays 1080.
            if (IsVertical()) {
                FullHeight = displaymetrics.HeightPixels;
            } else {
                FullHeight = displaymetrics.WidthPixels;
            }

            ToolbarHeight = (int)Theme.ObtainStyledAttributes(new[] { Android.Resource.Attribute.ActionBarSize }).GetDimension(0, 0);
            FullHeight -= ToolbarHeight;
        }

        //Initialises fragments/viewpager/FAB
        private void SetFragment() {
            Frag1 = new Fragment1();
            Frag2 = new Fragment2();
            Frag3 = new Fragment3();

            Tabs = FindViewById<TabLayout>(Resource.Id.tabs);
            ViewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            // The pager must have its adapter before the tabs are bound to it, because
            // SetupWithViewPager builds the tabs from the adapter's pages.
            SetUpViewPager(ViewPager);        //Links the viewPager to the tabAdapter
            Tabs.SetupWithViewPager(ViewPager);

            // Makes this activity's OnScrollChanged run on scroll changes in the pager's view
            // tree.
            ViewPager.ViewTreeObserver.AddOnScrollChangedListener(this);

            // Runs on every layout pass, but FullHeightSetted limits the change to the first one.
            ViewPager.LayoutChange += (sender, e) => {
                if (FullHeightSetted == false) {
                    FullHeight = ViewPager.Height;
                    FullHeightSetted = true;
                }
            };

            SupportFrag = SupportFragmentManager;

            //Floating Action Bar
            FAB = FindViewById<FloatingActionButton>(Resource.Id.fab);
            FAB.BackgroundTintList = ColorStateList.ValueOf(Link.SecondaryColor);
            FAB.Click += delegate {
                // Taps are ignored unless the button's horizontal scale is exactly 1; when it is,
                // the click is recorded in CrashHelper and the bottom sheet opens.
                if (FAB.ScaleX == 1) {
                    CrashHelper.LastClickedButton = "Fab";
                    ShowBottomSheet();
                }
            };

            // Tabs start hidden.
            Tabs.Visibility = ViewStates.Gone;

            // Keeps the display on while this window is visible.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            ((AppBarLayout.LayoutParams)ToolBar.LayoutParameters).ScrollFlags = 0;
        }

        //Initialise items needed for Google ads
        private void InitializeAds() {
            // Every banner gets the same size and unit id and loads its own request; the
            // interstitial is prepared last.
            BannerAd = new AdView[] { new AdView(this), new AdView(this), new AdView(this) };
            for (int i = 0; i < BannerAd.Length; i++) {
                BannerAd[i].AdSize = AdSize.Banner;
                BannerAd[i].AdUnitId = "ca-app-pub-0000000000000000/0000000000";
                AdRequest adRequest = new AdRequest.Builder().Build();
                BannerAd[i].LoadAd(adRequest);
            }
            LoadInterstitialAd();
        }

        //Initialise top search bar
        private void InitialiseSearchBar() {
            // Hidden at first and tinted with Link.PrimaryColor; typing fires
            // SearchBar_TextChanged.
            SearchBar = FindViewById<EditText>(Resource.Id.search);
            SearchBar.Visibility = ViewStates.Gone;

            SearchBar.SetBackgroundColor(Link.PrimaryColor);
            SearchBar.SetPadding(30, 30, 0, 30);
            SearchBar.SetSingleLine();
            SearchBar.Hint = "Search";

            SearchBar.TextChanged += SearchBar_TextChanged;
        }

        /// <summary>
        /// Picks the table to filter from ActivePage. Example: on PlayerStats or PlayoffStats
        /// typing filters PlayerStatsDataTable; on Trade it filters TradeDataTable only while a
        /// secondary page is open; pages not listed ignore typing.
        /// </summary>
        private void SearchBar_TextChanged(object sender, Android.Text.TextChangedEventArgs e) {
            if (ActivePage == Enum.Page.PlayerStats) {
                Search(LayoutFactory.PlayerStatsDataTable, 1);
            } else if (ActivePage == Enum.Page.RosterMove && SecondaryPageOpen) {
                Search(LayoutFactory.RosterMoveDataTable, 0);
            } else if (ActivePage == Enum.Page.Trade || ActivePage == Enum.Page.Draft || ActivePage == Enum.Page.RosterEdit) {
                if (SecondaryPageOpen) {
                    Search(LayoutFactory.TradeDataTable, 0);
                }
            } else if (ActivePage == Enum.Page.PlayoffStats) {
                Search(LayoutFactory.PlayerStatsDataTable, 1);
            } else if (ActivePage == Enum.Page.Scouting) {
                Search(LayoutFactory.ScoutingDataTable, 1);
            } else if (ActivePage == Enum.Page.Retirement) {
                Search(LayoutFactory.RetiredDataTable, 1);
            } else if(ActivePage == Enum.Page.Contract || ActivePage == Enum.Page.FreeAgent) { 
                Search(LayoutFactory.ContractResponsiveDataTable, 0);
            } else if (ActivePage == Enum.Page.Search) { 
                Search(LayoutFactory.PlayerSearchDataTable, 0);
            } else if (ActivePage == Enum.Page.Records) { 
                Search(LayoutFactory.RecordDataTable, 1);
            } else if (ActivePage == Enum.Page.DraftHistory) { 
                Search(LayoutFactory.DraftHistoryDataTable, 1);
            }
        }
        
        //Initialise Items
        private void InitialiseItems() {
            // Must run before any FindViewById in this method or later steps, since those views
            // come from this layout.
            SetContentView(Resource.Layout.activity_main);

            IconFont = Typeface.CreateFromAsset(Assets, "MaterialIcons-Regular.ttf");

            //Top toolbar
            ToolBar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(ToolBar);
            SAB = SupportActionBar;
            // The menu icon is set as the Up indicator but hidden; InitialiseBundleTitle shows it
            // again on restored game pages.
            SAB.SetHomeAsUpIndicator(Resource.Drawable.ic_menu); //Top left button
            SAB.SetDisplayHomeAsUpEnabled(false);

            //Navigation Drawer
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerlayout);
            NavigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            // The null check lets a layout without a navigation view skip drawer setup.
            if (NavigationView != null) {
                SetUpDrawerContent(NavigationView);
                // A null tint list makes menu icons show their own colors.
                NavigationView.ItemIconTintList = null;
            }
            LogoLayout = FindViewById<LinearLayout>(Resource.Id.LogoLayout);
            LogoLayout.Visibility = ViewStates.Gone;

            ActivityWindow = Window;
        }

        //Initialise static items
        private void Initialise() {
            // IsLatest is assumed true until CheckNewVersion compares versions.
            IsLatest = true;
            Instance = this;
            Context = this;
            Pro = false;
            ConnectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            // Registers this activity with the CurrentActivity plugin; RateUs reads it from there
            // to show its toast.
            CrossCurrentActivity.Current.Activity = this;
            CrashHelper = new CrashHelper();
            // Initialises the ads SDK with the app id before InitializeAds builds any ad views.
            MobileAds.Initialize(ApplicationContext, "ca-app-pub-0000000000000000~0000000000");
        }

        /// <summary>
        /// Only on restore: puts back the saved toolbar title and shows the Up indicator unless the
        /// page is Menu, MenuOptions, LoadSave or TeamSelection, or the Pro page opened from the
        /// main menu.
        /// </summary>
        private void InitialiseBundleTitle(Bundle bundle) {
            if (bundle != null) {
                SetToolbarText(bundle.GetString("ToolBarTitle"));

                if (ActivePage != Enum.Page.Menu && ActivePage != Enum.Page.MenuOptions
                    && ActivePage != Enum.Page.LoadSave && ActivePage != Enum.Page.TeamSelection) {
                    if (!(ActivePage == Enum.Page.Pro && LayoutFactory.ProFromMainMenu)) {
                        SAB.SetDefaultDisplayHomeAsUpEnabled(true);
                    }
                }
            }
        }

        /// <summary>
        /// A restored start skips InitFirebase in SetBundle, so the helper may be null here; it is
        /// then created and the case is logged before recording pro status and page.
        /// </summary>
        private void FirebaseInitialLog() {
            if (Link.FirebaseHelper == null) {
                Link.InitFirebase(this);
                Link.FirebaseHelper.Log(ActivePage, "FirebaseInitialLog", "FirebaseHelper was null");
            }
            Link.FirebaseHelper.SetPro(Pro);
            Link.FirebaseHelper.Log("MainActivity OnCreate");
            Link.FirebaseHelper.SetActivePage("OnCreate: " + ActivePage.ToString());
        }

        #region Version
        public static bool IsLatest { get; set; }
        /// <summary>
        /// Turns each version string into an integer: letters and spaces are removed, then each dot
        /// becomes "0". Example: "1.2.3 beta" gives "1.2.3", then 10203; a store value of "1.2.4"
        /// gives 10204, which is larger, so the update dialog appears.
        /// </summary>
        public async Task CheckNewVersion() {
            var cvr = CrossLatestVersion.Current.InstalledVersionNumber;

            cvr = Regex.Replace(cvr, "[A-Za-z ]", "");

            var last = Convert.ToInt32(
                cvr.Replace(".", "0"));

            var actual = Convert.ToInt32(
                Regex.Replace(
                await CrossLatestVersion.Current.GetLatestVersionNumber(),
                "[A-Za-z ]", "")
                .Replace(".", "0"));

            // Only a strictly larger store number counts as newer; equal numbers keep IsLatest
            // true. A string that isn't numeric after stripping makes Convert throw and the task
            // faults.
            if (last < actual) {
                IsLatest = false;
                AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                alertDialog.SetTitle("New Version Available");
                alertDialog.SetMessage("There is a new version of this app available. Would you like to update now?");
                alertDialog.SetPositiveButton("YES", async (senderAlert, args) => {
                    await CrossLatestVersion.Current.OpenAppInStore();
                });

                alertDialog.SetNegativeButton("NO", (senderAlert, args) => {
                });

                //Showing the alert dialog  
                alertDialog.Show();
                // When an update exists, the LayoutFactory banner container is also shown; any
                // error doing so is ignored.
                try { LayoutFactory.Banner.Container.Visibility = ViewStates.Visible; } catch (Exception e) { }
            } else {
                IsLatest = true;
            }
        }

        #endregion

        /// <summary>
        /// Opens the app's store page through a market: URI; if starting the activity fails, a
        /// short toast is shown instead.
        /// </summary>
        public static void RateUs() {
            try { new ContextWrapper(Context).StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=calribex.hockeylegacymanager.x20"))); } catch (Exception) { Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show(); }
        }

        #region InAppBilling

        public async void CheckPro() {
            Pro = await HasKey();
        }

        /// <summary>
        /// Writes the pro marker under "install" only when HasKey finds it missing or different.
        /// </summary>
        public static async void WriteKey() {
            try {
                if (!await HasKey())
                    await SecureStorage.SetAsync("install", "4790292041"); //Write key if character is difference
            } catch (Exception e) {}
        }

        public static async void WriteEmail(string email) {
            try {
                await SecureStorage.SetAsync("email", email);
            } catch (Exception e) { }
        }

        /// <summary>
        /// Returns "" when no email is stored, because a missing value makes ToString throw and the
        /// catch handles it, and also when storage fails.
        /// </summary>
        public static async Task<string> ReadEmail() {
            try {
                return (await SecureStorage.GetAsync("email")).ToString();
            } catch (Exception e) {
                return "";
            }
        }

        /// <summary>
        /// True only when the "install" value equals the marker; a missing entry returns null, so
        /// ToString throws and the result is false.
        /// </summary>
        private static async Task<bool> HasKey() {
            try {
                string key = (await SecureStorage.GetAsync("install")).ToString();
                return (key == "4790292041");
            } catch (Exception e) {
                return false;
            }
        }

        /// <summary>
        /// Overwrites the marker with "0" so HasKey returns false from then on.
        /// </summary>
        private static async void ResetKey() {
            try {
                await SecureStorage.SetAsync("install", "0");
            }
            catch (Exception e) {}
        }

        /// <summary>
        /// Connects to billing; an offline connection with showAlert shows a dialog and returns,
        /// while an offline silent check falls back to the stored key and still goes on to query
        /// purchases. A matching purchase sets Pro and writes the key, no match clears both, and
        /// errors show a dialog or fall back to the key.
        /// </summary>
        public static async Task CheckPurchase(bool showAlert) {
            try {
                var connected = await CrossInAppBilling.Current.ConnectAsync();
                if (!connected) {
                    if (showAlert) {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(Instance);
                        alertDialog.SetTitle("No Internet");
                        alertDialog.SetMessage("An error prevented the item to be purchased. Check your internet connection!");
                        alertDialog.SetPositiveButton("DISMISS", (senderAlert, args) => {
                            alertDialog.Dispose();
                        });
                        alertDialog.Show();
                        return;
                    } else {
                        if (await HasKey()) {
                            Pro = true;
                        } else {
                            Pro = false;
                            ResetKey();
                        }
                    }
                }

                var purchase = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                //Check if first time to prevent nullreference exception on purchase var
                string productId = "hlm20.pro";

                // "== true" turns a null purchase list into false, so a null list takes the same
                // branch as no matching product and clears Pro and the key.
                if (purchase?.Any(p => p.ProductId == productId) == true) {
                    if (showAlert) {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(Instance);
                        alertDialog.SetTitle("Thank you!");
                        alertDialog.SetMessage("Thank you for buying HLM 20 Pro version!");
                        alertDialog.SetPositiveButton("DISMISS", (senderAlert, args) => { alertDialog.Dispose(); });
                        alertDialog.Show();
                    }
                    // WriteKey is async void and is not awaited, so Pro becomes true before the
                    // key may be stored.
                    WriteKey();
                    Pro = true;
                } else {
                    Pro = false;
                    ResetKey();
                }

            } catch (InAppBillingPurchaseException purchaseEx) {
                if (showAlert) {
                    AlertDialog.Builder alertDialog = new AlertDialog.Builder(Instance);
                    alertDialog.SetTitle("Error");
                    alertDialog.SetMessage("An error prevented the item to be restored");
                    alertDialog.SetPositiveButton("DISMISS", (senderAlert, args) => { alertDialog.Dispose(); });
                    alertDialog.Show();
                } else {
                    if (await HasKey()) {
                        Pro = true;
                    } else {
                        Pro = false;
                        ResetKey();
                    }
                }

            } catch (Exception ex) {
                if (showAlert) {
                    AlertDialog.Builder alertDialog = new AlertDialog.Builder(Instance);
                    alertDialog.SetTitle("Error");
                    alertDialog.SetMessage("An error prevented the item to be restored");
                    alertDialog.SetPositiveButton("DISMISS", (senderAlert, args) => { alertDialog.Dispose(); });
                    alertDialog.Show();
                } else {
                    if (await HasKey()) {
                        Pro = true;
                    } else {
                        Pro = false;
                        ResetKey();
                    }
                }
            } finally {
                // Runs on every path, including the early return after the offline dialog.
                await CrossInAppBilling.Current.DisconnectAsync();
            }

            // The pro card text changes only on silent checks that end with Pro true; the early
            // return above skips this.
            if (!showAlert) {
                if (Pro) {
                    LayoutFactory.GetProCard.SetTitle("THANK YOU");
                    LayoutFactory.GetProCard.SetDescription("For buying the pro version!");
                }
            }
        }

        #endregion

        /// <summary>
        /// This and the two methods below start a system chooser through Instance, so OnCreate must
        /// have run; the selection comes back to the activity under the request code passed here.
        /// </summary>
        public static void LoadImagePicker() {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            Instance.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), PickImageId);
        }

        public static void LoadImageArchive() {
            Intent intent = new Intent();
            intent.SetType("application/zip");
            intent.SetAction(Intent.ActionGetContent);
            Instance.StartActivityForResult(Intent.CreateChooser(intent, "Select .zip Archive"), PickZipId);
        }

        public static void LoadRosterArchive() {
            Intent intent = new Intent();
            intent.SetType("text/plain");
            intent.SetAction(Intent.ActionGetContent);
            Instance.StartActivityForResult(Intent.CreateChooser(intent, "Select .txt file"), PickRosterId);
        }

        /// <summary>
        /// Builds an HTML mail and sends it over SMTP with SSL on port 587, using a password from
        /// Link.Decrypt. Send is synchronous, so the caller waits for the exchange; any failure is
        /// caught and the caller gets no signal.
        /// </summary>
        public static void SendMail(string to, string from, string obj, string message) {
            try {
                using (MailMessage mailMessage = new MailMessage()) {
                    mailMessage.From = new MailAddress(from);
                    mailMessage.To.Add(to);
                    mailMessage.Subject = obj;
                    mailMessage.Body = message;
                    mailMessage.IsBodyHtml = true;
                    using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587)) {
                        smtp.Credentials = new NetworkCredential("app.mailer@mail.example", Link.Decrypt("as8f4y6ybg2J255JfoT/YYSW/dGYF1w4Fc+dJgMs+cQ="));
                        smtp.EnableSsl = true;
                        smtp.Send(mailMessage);
                    }
                }
            } catch (Exception ex) {}
        }

        /// <summary>
        /// Compares the real display height with the usable height; a nav bar counts only when
        /// their difference equals the system navigation_bar_height. Example: real 2340, usable
        /// 2214 gives 126, which matches a 126 px dimen and returns true; a difference of 0 or any
        /// other size returns false.
        /// </summary>
        public bool HasNavBar(Context context, IWindowManager w) {
            Point realSize = new Point();
            Point size = new Point();
            bool hasNavBar = false;

            DisplayMetrics metrics1 = new DisplayMetrics();
            w.DefaultDisplay.GetRealMetrics(metrics1);
            realSize.X = metrics1.WidthPixels;
            realSize.Y = metrics1.HeightPixels;

            w.DefaultDisplay.GetSize(size);

            if (realSize.Y != size.Y) {
                int difference = realSize.Y - size.Y;

                int navBarHeight = 0;

                Resources resources = context.Resources;
                int resourceId = resources.GetIdentifier("navigation_bar_height", "dimen", "android");

                if (resourceId > 0) {
                    navBarHeight = resources.GetDimensionPixelSize(resourceId);
                }

                if (navBarHeight != 0 && difference == navBarHeight) {
                    hasNavBar = true;
                }
            }
            return hasNavBar;
        }

        /// <summary>
        /// True only when the connectivity manager and an active network both exist and that
        /// network reports connected; every other case returns false.
        /// </summary>
        public static bool HasInternet() {
            if (ConnectivityManager != null) {
                if (ConnectivityManager.ActiveNetworkInfo != null) {
                    if (!ConnectivityManager.ActiveNetworkInfo.IsConnected) {
                        return false;
                    } else {
                        return ConnectivityManager.ActiveNetworkInfo.IsConnected;
                    }
                }
            }

            return false;
        }

        //Ad Loading
        public static void LoadInterstitialAd() {
            // Each call replaces InterstitialAd with a new instance that has CustomAdListener
            // attached; it uses the static Context, so Initialise must have run.
            InterstitialAd = new InterstitialAd(Context);
            InterstitialAd.AdListener = new CustomAdListener();
            InterstitialAd.AdUnitId = "ca-app-pub-0000000000000000/1111111111";
            InterstitialAd.LoadAd(new AdRequest.Builder().Build());
        }

        protected override void OnResume() {
            base.OnResume();
            // Relies on Link.FirebaseHelper being set, which FirebaseInitialLog ensures during
            // OnCreate.
            Link.FirebaseHelper.Log(ActivePage, "OnResume", "Returned from idle state");
        }

        /// <summary>
        /// Both toolbar helpers need the help and share items to be in the toolbar menu already;
        /// this one hides them both, SetGameToolBar sets them to the given visibility.
        /// </summary>
        public static void SetMenuToolBar() {
            Toolbar tb = ToolBar;
            tb.Menu.FindItem(Resource.Id.action_hlmogul_help).SetVisible(false);
            tb.Menu.FindItem(Resource.Id.action_hlmogul_share).SetVisible(false);
        }

        public static void SetGameToolBar(bool show) {
            Toolbar tb = ToolBar;
            tb.Menu.FindItem(Resource.Id.action_hlmogul_help).SetVisible(show);
            tb.Menu.FindItem(Resource.Id.action_hlmogul_share).SetVisible(show);
        }

        #region Global Exception Handlers

        /// <summary>
        /// Wraps the raised object as the inner exception of a new one; an object that isn't an
        /// Exception becomes a null inner exception.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs) {
            LogUnhandledException(new System.Exception("CurrentDomainOnUnhandledException", unhandledExceptionEventArgs.ExceptionObject as Exception));
        }

        internal static void LogUnhandledException(Exception exception) {
        }
        #endregion
        
    }
}
