/*
 * Builds several screens for the main fragment container: the settings back action, a list of
 * saved games, an upgrade promotion panel and a team picker. Most screen builders follow the same
 * order: hide the search bar and floating button, clear the fragment, then add freshly built views
 * to the layout with id fragment1. The code shares static flags on MainActivity, such as
 * SecondaryPageOpen and FabVisible, with the rest of the app, and later screens read them. Click
 * handlers capture the passed view and call back into other builders to move between screens.
 */
using System.Collections.Generic;
using System;
using Android.Widget;
using Android.Views;
using System.Linq;
using Android.Graphics;
using Android.App;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Content;
using Android.Util;
using Plugin.InAppBilling;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Returns from any settings sub-page to the settings menu by showing the menu container
        /// and hiding all seven sub-panes, whichever one was open.
        /// </summary>
        public static void SettingOnBackPressed()
        {
            MenuContainer.Visibility = ViewStates.Visible;
            GeneralSettings.Visibility = ViewStates.Gone;
            PerformanceSettings.Visibility = ViewStates.Gone;
            InjuriesSettings.Visibility = ViewStates.Gone;
            NotificationSettings.Visibility = ViewStates.Gone;
            FreeAgentSettings.Visibility = ViewStates.Gone;
            TradeSettings.Visibility = ViewStates.Gone;
            RosterSettings.Visibility = ViewStates.Gone;
        }

        public static ProgressDialog AlertLoading { get; set; }


        /// <summary>
        /// Lists the save files under /Save, newest first, as SaveItem rows, but only those whose
        /// name resolves to a known team city.
        /// </summary>
        public static void GetLoadSave(View view)
        {
            // If the team list is missing, it tries one emergency reload. If that also fails, it
            // only logs the failure and the method keeps running.
            if (League.TeamList == null)
            {
                Link.FirebaseHelper.LogException("GetLoadSave TeamList is null");
                Link.EmergencyLoad();
                if (League.TeamList == null)
                {
                    Link.FirebaseHelper.LogException("GetLoadSave EmergencyLoad failed");
                }
            }
            // Clears the fragment before anything is added, so rows never pile up on earlier
            // content. The floating button is hidden and scaled to 0 over 200 ms.
            ClearFragment1(view); MainActivity.SecondaryPageOpen = false; MainActivity.SetSearchBarVisibility(false); MainActivity.FabVisible = false; MainActivity.SetFABVisibility(ViewStates.Gone); MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();

            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            // Density turns dp into pixels. For example, at density 2.0 the 15 dp padding becomes
            // 30 px on each side.
            float scale = view.Context.Resources.DisplayMetrics.Density;
            LinearLayout mainLayout = new LinearLayout(view.Context);
            mainLayout.SetPadding(Convert.ToInt32(15 * scale), Convert.ToInt32(15 * scale), Convert.ToInt32(15 * scale), Convert.ToInt32(15 * scale));
            mainLayout.Orientation = Orientation.Vertical;
            LinearLayout paddingBar = new LinearLayout(view.Context);
            paddingBar.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);

            // Backup and other excluded files are removed by substring match. The modification
            // times come from a separate call and are later paired with the remaining names by
            // index.
            List<string> saveFiles = Link.FileSystem.GetFiles("/Save").ToList();
            saveFiles.RemoveAll(x => x.Contains("chlm"));
            saveFiles.RemoveAll(x => x.Contains(".hlmbk"));
            DateTime[] lastEditTimes = Link.FileSystem.GetFilesLastModify("/Save");

            string[] messageContent;
            List<object[]> save = new List<object[]>();
            // Pairs each file name with the time at the same index so that both can be sorted
            // together.
            for (int i = 0; i < saveFiles.Count; i++)
            {
                save.Add(new object[] { saveFiles[i], lastEditTimes[i] });
            }
            // Sorts newest first, then writes the sorted order back into saveFiles and
            // lastEditTimes so that index i still refers to one file and its time.
            save = save.OrderByDescending(x => ((DateTime)x[1])).ToList();
            for (int i = 0; i < save.Count; i++)
            {
                saveFiles[i] = (string)save[i][0];
                lastEditTimes[i] = (DateTime)save[i][1];
            }

            // Parses the team city from the file name by cutting at the first '(' and keeping the
            // last '/' segment. For example, a path "/Save/X(1)" yields "X".
            for (int i = 0; i < saveFiles.Count; i++)
            {
                messageContent = saveFiles[i].Split('(');
                string cityPlayerControl = messageContent[0].Split('/').Last();
                // Saves whose city matches no team's OriginalCity are skipped without a row or a
                // log entry.
                if (Link.TeamList.FirstOrDefault(x => x.OriginalCity == cityPlayerControl) != null)
                {
                    // A save is marked as an autosave when its name contains "AutoSave". The edit
                    // time is shown using the current culture's default DateTime format.
                    SaveItem saveItem = new SaveItem(view.Context, Link.TeamList.First(x => x.OriginalCity == cityPlayerControl), lastEditTimes[i].ToString(), saveFiles[i].Contains("AutoSave"));
                    saveItem.Build(mainLayout);
                    saveItem.SetLink(saveFiles[i]);
                    saveItem.SetAlert(CrossCurrentActivity.Current.Activity, view);
                    // A new 20 px spacer, in raw pixels rather than dp, goes after each row. A
                    // view can have only one parent, so the spacer is created anew each time.
                    paddingBar = new LinearLayout(view.Context);
                    paddingBar.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                    mainLayout.AddView(paddingBar);
                }
            }
            layout.AddView(mainLayout);
        }

        /// <summary>
        /// Builds and returns a full-height promotion panel made of three bands: 30% logo, 40% text
        /// and 30% buttons. Each call also shows a separate download dialog. The caller must attach
        /// the returned layout. The alert argument only decides whether the LATER button is shown.
        /// </summary>
        public static LinearLayout GetPro(View v, FlatDialog alert)
        {
            var alertDialog2 = new AlertDialog.Builder(v.Context);
            alertDialog2.SetTitle("HLM21 now available!");
            alertDialog2.SetMessage("Get the pro version in HLM21! Now available in the Google Play Store!");
            // Opens the store listing through an ACTION_VIEW intent. If no activity can handle the
            // market URI, the exception is caught and a toast is shown instead.
            alertDialog2.SetPositiveButton("DOWNLOAD NOW!", delegate
            {
                try
                {
                    MainActivity.Instance.StartActivity(new Intent(Intent.ActionView,
              Android.Net.Uri.Parse("market://details?id=com.hockeylegacymanager.a21")));
                }
                catch (Exception)
                {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show();
                }
            });
            alertDialog2.SetNegativeButton("DISMISS", delegate { });

            // All band heights come from this value. For example, a FullHeight of 2000 gives bands
            // of 600, 800 and 600 px.
            int height = Convert.ToInt32(MainActivity.FullHeight);

            LinearLayout l = new LinearLayout(v.Context);
            l.SetBackgroundColor(Android.Graphics.Color.ParseColor("#143b6a"));
            l.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, height);
            l.WeightSum = 1f;
            l.Orientation = Orientation.Vertical;

            RelativeLayout topLayout = new RelativeLayout(v.Context);
            topLayout.LayoutParameters = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, Convert.ToInt32(height * 0.3f));
            topLayout.SetGravity(GravityFlags.Center);

            LinearLayout centerLayout = new LinearLayout(v.Context);
            centerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(height * 0.4f));
            centerLayout.Orientation = Orientation.Vertical;
            centerLayout.SetGravity(GravityFlags.CenterHorizontal);

            LinearLayout bottomLayout = new LinearLayout(v.Context);
            bottomLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(height * 0.3f));
            bottomLayout.SetGravity(GravityFlags.CenterHorizontal);
            bottomLayout.Orientation = Orientation.Vertical;

            LinearLayout logoLayout = new LinearLayout(v.Context);
            // The logo sizes are raw pixels, 400 for the frame and 200 for the icon, so they look
            // smaller on high-density screens.
            logoLayout.LayoutParameters = new LinearLayout.LayoutParams(400, 400);
            logoLayout.SetGravity(GravityFlags.Center);
            logoLayout.SetPadding(0, 0, 0, 20);

            LinearLayout logoBg = new LinearLayout(v.Context);
            logoBg.LayoutParameters = new LinearLayout.LayoutParams(200, 200);
            logoBg.SetBackgroundDrawable(v.Resources.GetDrawable(Resource.Drawable.icon));
            logoLayout.AddView(logoBg);

            RelativeLayout logoRel = new RelativeLayout(v.Context);
            logoRel.SetGravity(GravityFlags.CenterHorizontal);
            logoRel.AddView(logoLayout);
            
            LinearLayout titleLayout = new LinearLayout(v.Context);
            titleLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(height * 0.2f));
            titleLayout.Orientation = Orientation.Horizontal;
            titleLayout.SetGravity(GravityFlags.CenterHorizontal);

            TextView title = new TextView(v.Context);
            title.Text = "Hockey Legacy Manager";
            title.SetTextColor(Android.Graphics.Color.White);
            title.SetTextSize(ComplexUnitType.Sp, 20);
            title.SetTypeface(title.Typeface, TypefaceStyle.Bold);

            TextView titlePro = new TextView(v.Context);
            titlePro.Text = " Pro";
            titlePro.SetTextColor(Android.Graphics.Color.ParseColor("#FF9900"));
            titlePro.SetTextSize(ComplexUnitType.Sp, 20);
            // Takes the typeface from the title view so both words of the heading share one font,
            // with the suffix in orange.
            titlePro.SetTypeface(title.Typeface, TypefaceStyle.Bold);

            titleLayout.AddView(title);
            titleLayout.AddView(titlePro);

            TextView text = new TextView(v.Context);
            text.Text = "GET HLM21";
            text.SetTextColor(Android.Graphics.Color.White);
            text.SetTextSize(ComplexUnitType.Sp, 30);
            text.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            text.SetPadding(0, 0, 0, 20);
            text.Gravity = GravityFlags.Center;
            text.SetTypeface(title.Typeface, TypefaceStyle.Bold);

            TextView feature = new TextView(v.Context);
            feature.Text = "Custom players and rosters" + System.Environment.NewLine + 
                "Access to more settings" + System.Environment.NewLine +
                "Unlimited season" + System.Environment.NewLine +
                "No ads";
            feature.SetTextColor(Android.Graphics.Color.White);
            feature.SetTextSize(ComplexUnitType.Sp, 18);
            feature.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            feature.SetPadding(0, 0, 0, 20);
            feature.Gravity = GravityFlags.Center;
            feature.SetTypeface(title.Typeface, TypefaceStyle.Bold);

            LinearLayout buttonLayout = new LinearLayout(v.Context);
            buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            buttonLayout.WeightSum = 1f;
            buttonLayout.SetGravity(GravityFlags.Center);

            var buyOrRestore = new MaterialButton("proBuyOrRestore", v.Context);
            // Weight 0.6 against the row's WeightSum of 1 makes the button span 60% of the width,
            // centred by the row's gravity.
            buyOrRestore.SetLayoutParams(new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.6f));
            // The first label is either RESTORE or a price made from 3.99 times the currency
            // multiplier. For example, a multiplier of 2 gives "7.98". This label is replaced with
            // the download text further down, before the panel is returned.
            buyOrRestore.SetText(MainActivity.Pro ? "RESTORE" : MainActivity.CurrencySymbol + (3.99f * MainActivity.CurrencyMultiplier).ToString("0.00") + " " + MainActivity.CurrencyName);
            buyOrRestore.SetBackgroundColor(Color.ParseColor("#d32632"));
            buyOrRestore.Button.SetTextSize(ComplexUnitType.Sp, 20);
            buyOrRestore.Build(buttonLayout);

            LinearLayout laterLayout = new LinearLayout(v.Context);
            laterLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            laterLayout.SetPadding(0, 30, 0, 0);
            
            var later = new MaterialButton("proLater", v.Context);
            later.SetText("LATER");
            later.SetTextColor(Color.ParseColor("#d32632"));
            later.SetBackgroundColor(Color.ParseColor("#143b6a"));
            later.Build(laterLayout);
            // Invisible rather than Gone, so the button's space is kept in the bottom band even
            // when there is no alert.
            laterLayout.Visibility = ViewStates.Invisible;
            if (alert != null)
            {
                laterLayout.Visibility = ViewStates.Visible;
            }
            // LATER clears the pro-access flags and then picks one of three routes: show an ad, go
            // to the buy page, or return home.
            later.Button.Click += delegate
            {
                AccessToPro = false;
                ProFromMainMenu = false;
                MainActivity.ProFromMainMenu = false;
                // When an ad is due at startup, it marks a secondary page open and hides the
                // floating button before the ad loads. No other navigation happens on this route.
                if (MainActivity.ShowAdOnStartup)
                {
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.FabVisible = false;
                    MainActivity.LoadAd();
                }
                else
                {
                    // A player who spent gold or platinum and controls the generated team is sent
                    // to the buy page, with the floating button shown again.
                    if ((League.GoldSpent || League.PlatinumSpent) && League.TeamControlled.ID == League.GenerateTeam().ID)
                    {
                        MainActivity.SetFABVisibility(ViewStates.Visible);
                        MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(200).Start();
                        LayoutFactory.ClearFragment1(v); MainActivity.SecondaryPageOpen = true; MainActivity.SetSearchBarVisibility(false); MainActivity.FabVisible = true; 
                        LayoutFactory.GetBuyPage(v);
                    }
                    else
                    {
                        // Otherwise it resets to the home tab: clears the fragment, empties the
                        // roster list and moves the pager to item 0.
                        ClearFragment1(v);
                        MainActivity.SecondaryPageOpen = false;
                        MainActivity.FabVisible = false;
                        MainActivity.roster.List = new List<Player>();
                        MainActivity.Pager.CurrentItem = 0;
                        
                        // A GetPro call here is made only for the dialog it shows. The panel it
                        // returns is not attached to any layout.
                        if (!MainActivity.Pro)
                        {
                            if (League.GoldSpent || League.PlatinumSpent)
                            {
                                string message = "";
                                // The message depends on whether the controlled team is the
                                // generated team. The negative button label below uses the same
                                // check so the two texts agree.
                                if (League.TeamControlled.ID == League.GenerateTeam().ID)
                                {
                                    message = "This will stop your progress. Purchase Pro to keep progressing or continue the season with watching Ads.";
                                }
                                else
                                {
                                    message = "Purchase Pro to stay in the league, or go to your team.";
                                }
                                var alertDialog = new AlertDialog.Builder(v.Context);
                                alertDialog.SetTitle("Go to toolbox!");
                                alertDialog.SetMessage(message);
                                alertDialog.SetPositiveButton("View Page", delegate
                                {
                                    ClearFragment1(v);
                                    // Rebuilds the promotion after clearing the fragment. With a
                                    // null alert, the LATER button stays invisible on that panel.
                                    GetPro(v, null);
                                });
                                alertDialog.SetNegativeButton(League.TeamControlled.ID == League.GenerateTeam().ID ? "Continue to season and watch Ads..." : "Stay in league", delegate {
                                    if (MainActivity.ShowAdOnStartup)
                                    {
                                        MainActivity.SecondaryPageOpen = true; MainActivity.FabVisible = false;
                                        MainActivity.LoadAd(v);
                                    }
                                    // The toolbox alert is set whether or not an ad was loaded.
                                    SetToolboxAlert(v);
                                });
                                alertDialog.Show();
                            }
                            else
                                GetPro(v, null);
                        }
                        else
                            GetPro(v, null);
                        // Restores the action bar to its top-level "Home" state with no up arrow,
                        // matching the reset to pager item 0.
                        MainActivity.RefreshMenuVisibility();
                        MainActivity.Instance.SupportActionBar.SetHomeButtonEnabled(false);
                        MainActivity.Instance.SupportActionBar.SetDisplayHomeAsUpEnabled(false);
                        MainActivity.Instance.SupportActionBar.SetDisplayShowHomeEnabled(false);
                        MainActivity.Instance.SupportActionBar.Title = "Home";
                    }
                }
            };
            // Uses the same store intent and toast fallback as the dialog's positive button.
            buyOrRestore.Button.Click += async delegate {
                try
                {
                    MainActivity.Instance.StartActivity(new Intent(Intent.ActionView,
              Android.Net.Uri.Parse("market://details?id=com.hockeylegacymanager.a21")));
                }
                catch (Exception)
                {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show();
                }
            };
           
            topLayout.AddView(logoRel);

            centerLayout.AddView(titleLayout);

            // Overrides the price or restore label set earlier, so the button always reads as a
            // download link when shown.
            buyOrRestore.SetText("DOWNLOAD HLM21");
            centerLayout.AddView(text);
            // Replaces the feature list set earlier with a one-line summary before the view is
            // added.
            feature.Text = "Coaches, Expansion Draft, World Cup, Jerseys and much more!";
            // The dialog is shown when the panel is built, before the caller attaches the panel.
            // Every GetPro call therefore opens one dialog.
            alertDialog2.Show();
            centerLayout.AddView(feature);
            
            bottomLayout.AddView(buttonLayout);
            bottomLayout.AddView(laterLayout);
            l.AddView(topLayout);
            l.AddView(centerLayout);
            l.AddView(bottomLayout);
            return l;
        }

        /// <summary>
        /// Set to false by the LATER handler together with the MainActivity flag of the same name.
        /// </summary>
        public static bool ProFromMainMenu { get; set; }

        /// <summary>
        /// Shows the promotion panel as a full page. It passes a null alert, so the LATER button is
        /// hidden here.
        /// </summary>
        public static void GetProPage(View view)
        {
            // Hides the app's floating controls before clearing, the same way the other full-page
            // builders do.
            MainActivity.SecondaryPageOpen = false; MainActivity.SetSearchBarVisibility(false); MainActivity.FabVisible = false; MainActivity.SetFABVisibility(ViewStates.Gone); MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
            ClearFragment1(view);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            layout.AddView(GetPro(view, null));
        }

        public static void GetTeamSelection(View view)
        {
            // Tries one emergency reload when the team list is missing. Unlike GetLoadSave, it
            // does not log a failed reload.
            if (League.TeamList == null)
            {
                Link.FirebaseHelper.LogException("GetTeamSelection TeamList is null");
                Link.EmergencyLoad();
            }
            Link.FirebaseHelper.Log(Enum.Page.TeamSelection, "SWITCH", "");
            float scale = view.Context.Resources.DisplayMetrics.Density;
            MainActivity.SecondaryPageOpen = false; MainActivity.SetSearchBarVisibility(false); MainActivity.FabVisible = false; MainActivity.SetFABVisibility(ViewStates.Gone); MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
            ClearFragment1(view);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            LinearLayout cityLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams parentParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            cityLayout.LayoutParameters = parentParams;
            cityLayout.WeightSum = 1f;
            cityLayout.Orientation = Orientation.Vertical;
           
            // Teams are listed by city, using the default culture-sensitive string order. Sorting
            // a copy leaves Link.TeamList in its own order.
            List<Team> teams = Link.TeamList.OrderBy(x => x.City).ToList();
            foreach (Team team in teams)
            {
                LinearLayout cityInt = new LinearLayout(view.Context);
                cityInt.Orientation = Orientation.Horizontal;
                cityInt.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                // Each row gets a white rounded card, 4 dp corners, with a 1 dp border of black at
                // alpha 12 out of 255. This gives a faint outline.
                GradientDrawable greenBorder = new GradientDrawable();
                greenBorder.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                greenBorder.SetColor(Color.White);
                greenBorder.SetCornerRadius(4 * scale);
                greenBorder.SetStroke(Convert.ToInt32(1 * scale), Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
                cityInt.SetBackgroundDrawable(greenBorder);


                ImageView flag = new ImageView(view.Context);
                // The flag image is a 50 dp square, for example 150 px at density 3.
                flag.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(scale * 50), Convert.ToInt32(scale*50));
                flag.SetImageURI(Link.GetUriFromShortCity(team.ID));
                cityInt.AddView(flag);


                LinearLayout colorBg = new LinearLayout(view.Context);
                colorBg.Orientation = Orientation.Horizontal;
                colorBg.SetPadding(20, 0, 0, 0);
                colorBg.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                colorBg.SetGravity(GravityFlags.CenterVertical);
                // The text strip is filled with the team's second color, index 1, which is also
                // the color applied on click. The team's city and name in capitals are drawn on
                // top of it in white.
                colorBg.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                cityInt.AddView(colorBg);


                TextView textView = new TextView(view.Context);
                textView.Text = team.City.ToUpper() + " " + team.Name.ToUpper();
                textView.SetTextColor(Color.White);
                textView.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
                textView.SetTextSize(ComplexUnitType.Sp, 18f);
                colorBg.AddView(textView);

                LinearLayout separatorLine = new LinearLayout(view.Context);
                // The 20 px gap between rows is in raw pixels, the same as the spacers in the save
                // list.
                separatorLine.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20); ;

                cityLayout.AddView(cityInt);
                cityLayout.AddView(separatorLine);
                // Each iteration captures its own foreach variable, so every row's handler gets
                // its own team. The handler sets the app's primary color from that team, repaints,
                // and then opens settings for the team's ID.
                cityInt.Click += delegate
                {
                    Link.PrimaryColor = Link.GetTeamColor(team.ID)[1];
                    MainActivity.SetColor();
                    GetSettings(view, team.ID);
                };
            }
            layout.AddView(cityLayout);
        }

        /// <summary>
        /// Checks the purchase only once per ProChecked reset. The flag is set after the call, so
        /// if CheckPurchase throws, the flag stays false and the next call tries again.
        /// </summary>
        private static void CheckPro()
        {
            if(!MainActivity.ProChecked)
            {
                MainActivity.CheckPurchase(false);
                MainActivity.ProChecked = true;
            }
        }


    }
}
