/*
 * Builds and swaps the pages shown inside the main fragment: the About page, the search, game,
 * draft, records, watchlist, scout and injury pages, plus the ad banner, the interstitial and a
 * loading dialog. Most page builders follow the same order: reset MainActivity's secondary page,
 * search bar and action button state, empty the fragment with ClearFragment1, then hand the view
 * to a page object's Build method or add views directly. Results the pages need later (the current
 * game view, data tables, record view, scout) are kept in static properties of this partial class,
 * so each call replaces the previous one. Ad flow is gated by MainActivity.Pro,
 * MainActivity.ForceAds, AdSuccess and network availability.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using System.Collections.Generic;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Views;
using static HLMCore.Link;
using Enum = DesignLibrary_Tutorial.Enum;
using static DesignLibrary_Tutorial.Fragments.Fragment1;
using Android.Net;
using Newtonsoft.Json;
using Plugin.CurrentActivity;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Rebuilds the About page from scratch: four cards (disclaimer, contact, problems, privacy
        /// policy), a version row and a restore button, stacked in one vertical layout that is
        /// added to fragmentLayout at the very end.
        /// </summary>
        public static void GetAbout(View v)
        {
            UserTeam.GenerateNumber();
            // Density converts dp to pixels; for example 15 dp at density 3.0 becomes
            // Convert.ToInt32(45.0) = 45 px. The outer padding of 30 below is raw pixels and does
            // not scale.
            var dpi = v.Context.Resources.DisplayMetrics.Density;

            // The fragment is emptied before fragmentLayout is looked up and filled, so repeated
            // calls do not stack copies of the page.
            ClearFragment1(v);
            var fragmentLayout = v.FindViewById<LinearLayout>(Resource.Id.fragmentLayout);

            var linearMain = new LinearLayout(v.Context);
            linearMain.SetPadding(30, 30, 30, 30);
            linearMain.Orientation = Orientation.Vertical;

            //DISCLAIMER
            var cardDisclaimer = new CardView(v.Context, null, Resource.Style.DoneNotDoneCard);
            var paramsCardInfo = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            cardDisclaimer.LayoutParameters = paramsCardInfo;
            // The card and its inner layout each get 15 dp padding, so the text sits 30 dp in from
            // the card edge.
            cardDisclaimer.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var linearInfo = new LinearLayout(v.Context);
            linearInfo.Orientation = Orientation.Vertical;
            linearInfo.SetGravity(GravityFlags.CenterVertical);
            linearInfo.WeightSum = 1;
            linearInfo.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var textViewInfo = new TextView(v.Context);
            textViewInfo.Text = "DISCLAIMER";
            textViewInfo.SetTextAppearance(v.Context, Resource.Style.DialogHeading);
            var textViewInfo1 = new TextView(v.Context);
            textViewInfo1.Text = "Any resemblances of the players are based on facts. All rights belong to their respective owners. HLM has no affiliation with any party. No copyright infringement intended. Made for fun and entertainement.";
            textViewInfo1.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            linearInfo.AddView(textViewInfo);
            linearInfo.AddView(textViewInfo1);

            cardDisclaimer.AddView(linearInfo);

            //CONTACT ME
            var cardContactMe = new CardView(v.Context, null, Resource.Style.DoneNotDoneCard);
            paramsCardInfo = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            cardContactMe.LayoutParameters = paramsCardInfo;
            cardContactMe.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var linearContactMe = new LinearLayout(v.Context);
            linearContactMe.Orientation = Orientation.Vertical;
            linearContactMe.SetGravity(GravityFlags.CenterVertical);
            linearContactMe.WeightSum = 1;
            linearContactMe.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var textViewContactMe = new TextView(v.Context);
            textViewContactMe.Text = "CONTACT";
            textViewContactMe.SetTextAppearance(v.Context, Resource.Style.DialogHeading);
            var textViewContactMe1 = new TextView(v.Context);
            textViewContactMe1.Text = "Hello! Please note that HLM is in continuous development. This game is made by one student, that just like you, is passionate by the game of hockey. If you have any suggestions, comments, roster modifications, questions or bug reports, feel free to contact me. If you like the game and want me to continue developing features and roster, you can buy the pro version! :)"; textViewContactMe1.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            linearContactMe.AddView(textViewContactMe);
            linearContactMe.AddView(textViewContactMe1);

            // The Block is constructed with the layout and not stored, so whatever it contributes
            // comes from its constructor; it is created before the button so it lands between the
            // text and the button.
            new Block(v.Context, linearContactMe);
            var betaContactMe = new MaterialButton("betaContactMe", v.Context);
            betaContactMe.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            betaContactMe.SetText("CONTACT ME");
            betaContactMe.SetTextColor(Color.White);
            betaContactMe.SetBackgroundColor(PrimaryColor);
            // Build attaches the button to linearContactMe, which is why Button can only be wired
            // after this call.
            betaContactMe.Build(linearContactMe);
            betaContactMe.Button.Click += (sender, e) =>
            {
                // A send intent with the message/rfc822 type asks Android for an email-capable
                // app, with the recipient prefilled through ExtraEmail.
                var email = new Intent(Android.Content.Intent.ActionSend);
                email.PutExtra(Android.Content.Intent.ExtraEmail, new[] { "contact@developer.example" });
                email.SetType("message/rfc822");
                v.Context.StartActivity(email);
            };

            cardContactMe.AddView(linearContactMe);

            //Problems?
            var cardProblems = new CardView(v.Context, null, Resource.Style.DoneNotDoneCard);
            paramsCardInfo = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            cardProblems.LayoutParameters = paramsCardInfo;
            cardProblems.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var linearProblems = new LinearLayout(v.Context);
            linearProblems.Orientation = Orientation.Vertical;
            linearProblems.SetGravity(GravityFlags.CenterVertical);
            linearProblems.WeightSum = 1;
            linearProblems.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            var textViewProblems = new TextView(v.Context);
            textViewProblems.Text = "PROBLEMS?";
            textViewProblems.SetTextAppearance(v.Context, Resource.Style.DialogHeading);
            var textViewProblems1 = new TextView(v.Context);
            textViewProblems1.Text = "If you are experiencing issues with your career, send your savefile and I'll try to fix it as soon as possible! For better result, I recommend you to save your career before sending it! Please note that you need an internet connection!";
            textViewProblems1.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            linearProblems.AddView(textViewProblems);
            linearProblems.AddView(textViewProblems1);

            new Block(v.Context, linearProblems);
            var betaSendSave = new MaterialButton("betaSendSave", v.Context);
            betaSendSave.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            betaSendSave.SetText("SEND CAREER");
            betaSendSave.SetTextColor(Color.White);
            betaSendSave.SetBackgroundColor(PrimaryColor);
            betaSendSave.Build(linearProblems);
            // Opens a dialog with a free-text box for describing the problem; the note is sent
            // together with the last loaded save.
            betaSendSave.Button.Click += (sender, e) =>
            {
                // The EditText is captured by the SEND handler below, so its text is read at the
                // moment SEND is pressed, not when the dialog opens.
                var updateNoteInput = new EditText(v.Context) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
                var updateLinearLayout = new LinearLayout(v.Context);
                updateLinearLayout.SetPadding(40, 40, 40, 40);
                updateLinearLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                updateLinearLayout.AddView(updateNoteInput);

                new AlertDialog.Builder(v.Context)
                    .SetTitle("What's the issue?")
                    .SetMessage("Give some context to your issue")
                    .SetView(updateLinearLayout)
                    .SetCancelable(false)
                    .SetPositiveButton("SEND", (sender2, args2) =>
                    {
                        // Link.LastLoadSave is whatever save was last loaded, so the upload
                        // reflects the career as of that load; saving first makes it current.
                        Link.FirebaseHelper.Upload(Link.LastLoadSave, updateNoteInput.Text);
                    })
                    .SetNegativeButton("CLOSE", (sender2, args2) =>
                    {
                    }).Show();
            };

            new Block(v.Context, linearProblems);
            var sendRoster = new MaterialButton("sendRoster", v.Context);
            sendRoster.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            sendRoster.SetText("SEND ROSTER");
            sendRoster.SetTextColor(Color.White);
            sendRoster.SetBackgroundColor(PrimaryColor);
            sendRoster.Build(linearProblems);
            // Only Pro users get an upload; for others the click is silently ignored.
            sendRoster.Button.Click += (sender, e) =>
            {
                if (MainActivity.Pro)
                {
                    Link.FirebaseHelper.UploadRoster();
                }
            };

            cardProblems.AddView(linearProblems);


            //Privacy Policy
            var cardPrivacyPolicy = new CardView(v.Context, null, Resource.Style.DoneNotDoneCard);
            paramsCardInfo = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            cardPrivacyPolicy.LayoutParameters = paramsCardInfo;
            cardPrivacyPolicy.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));

            // The whole card is the tap target; it opens the privacy page in whatever app handles
            // a view intent for the URI.
            cardPrivacyPolicy.Click += (sender, e) =>
            {
                var uri = Android.Net.Uri.Parse("https://app-site.example/privacy.html");
                var intent = new Intent(Intent.ActionView, uri);
                v.Context.StartActivity(intent);
            };

            // Horizontal row with WeightSum 1; the label takes 0.75 and the arrow 0.25 of the
            // width because both use a width of 0 and let weight decide.
            var linearCard = new LinearLayout(v.Context);
            linearCard.Orientation = Orientation.Horizontal;
            linearCard.WeightSum = 1;
            linearCard.SetGravity(GravityFlags.CenterVertical);
            linearCard.WeightSum = 1;
            linearCard.SetPadding(Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi), Convert.ToInt32(15 * dpi));


            var textViewCardName = new TextView(v.Context);
            textViewCardName.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, .75f);
            textViewCardName.Text = "Privacy Policy";
            textViewCardName.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            var textViewCardArrow = new TextView(v.Context);
            textViewCardArrow.Text = ">";
            // Right gravity pushes the arrow to the far edge of its quarter of the row.
            textViewCardArrow.Gravity = GravityFlags.Right;
            textViewCardArrow.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, .25f);
            textViewCardArrow.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);



            linearCard.AddView(textViewCardName);
            linearCard.AddView(textViewCardArrow);
            cardPrivacyPolicy.AddView(linearCard);


            // Cards are added in display order, each followed by a Block created on linearMain.
            linearMain.AddView(cardDisclaimer);
            new Block(v.Context, linearMain);

            linearMain.AddView(cardContactMe);
            new Block(v.Context, linearMain);

            linearMain.AddView(cardProblems);
            new Block(v.Context, linearMain);

            linearMain.AddView(cardPrivacyPolicy);
            new Block(v.Context, linearMain);

            



            //version info
            var sett = new SettingItem(v, "Version", Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName, false);
            sett.Build(linearMain, false);

            var restore = new MaterialButton("restore", v.Context);
            restore.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            restore.SetText("RESTORE");
            restore.SetTextColor(Color.White);
            restore.SetBackgroundColor(PrimaryColor);
            restore.Build(linearMain);

            restore.Button.Click += (sender , e) =>
            {
                // Passes true to MainActivity.CheckPurchase so the user can restore a previous
                // purchase from this page.
                MainActivity.CheckPurchase(true);
            };

            new Block(v.Context, linearMain);

            // Nothing is visible until linearMain is attached here, after every card and button is
            // in place.
            fragmentLayout.AddView(linearMain);
        }

        /// <summary>
        /// The notification stack is created only the first time, so calling Init again keeps any
        /// FlatDialogs already queued; the trade view is reset on every call.
        /// </summary>
        public static void Init()
        {
            if (NotificationStack == null)
            {
                NotificationStack = new Stack<FlatDialog>();
            }
            ResetTradeView();
        }

        /// <summary>
        /// Gates real ads: when false, GetBanner and GetInterstitial fall back to the in-app Pro
        /// promotion instead of using the ad objects.
        /// </summary>
        public static bool AdSuccess { get; set; }

        /// <summary>
        /// Adds a banner row to layout and returns its height in pixels so callers can account for
        /// it; returns 0 and adds nothing for Pro users unless ForceAds is on.
        /// </summary>
        public static int GetBanner(Context ctx, LinearLayout layout, int adIndex = 0)
        {
            if (MainActivity.Pro && !MainActivity.ForceAds)
            {
                return 0;
            }

            // 50 dp in pixels; at density 2.0 this is 100, which is both the row height and the
            // return value.
            var height = Convert.ToInt32(50 * ctx.Resources.DisplayMetrics.Density);

            var adLayout = new LinearLayout(ctx);
            adLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, height);
            adLayout.SetGravity(GravityFlags.Center);

            if (AdSuccess && MainActivity.HasInternet())
            {
                // adIndex selects one of MainActivity's preloaded banners; the index must exist in
                // BannerAd.
                var adView = MainActivity.BannerAd[adIndex];
                adView.AdListener = new CustomAdListener();
                // An Android view can have only one parent, so the banner is detached from
                // whatever page last showed it before being added here; the null-conditional
                // covers a banner not yet attached.
                var parent = (LinearLayout)adView.Parent;
                parent?.RemoveView(adView);
                adLayout.AddView(adView);
            }
            else
            {
                // Fallback when ads are unavailable or offline: a 320 px wide block drawable of
                // the same height that opens the Pro page when tapped.
                var black = new LinearLayout(ctx);
                black.LayoutParameters = new LinearLayout.LayoutParams(320, height);
                black.SetBackgroundDrawable(Fragment1.LaView.Resources.GetDrawable(Resource.Drawable.block));
                adLayout.AddView(black);

                black.Click += (sender, e) =>
                {
                    MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro");
                };
            }

            layout.AddView(adLayout);
            return height;
        }


        /// <summary>
        /// Set to true by GetInterstitial in both branches, whether a real ad or the Pro dialog was
        /// shown.
        /// </summary>
        public static bool AdShown { get; set; }

        /// <summary>
        /// Shows a full-screen ad, or for users without working ads a Pro dialog; Pro users without
        /// ForceAds skip both.
        /// </summary>
        public static void GetInterstitial()
        {
            if (MainActivity.Pro && !MainActivity.ForceAds) return;

            if (AdSuccess && MainActivity.HasInternet())
            {
                MainActivity.InterstitialAd.Show();
                // The interstitial is shown and a new one is loaded right away, so the next call
                // has one ready.
                MainActivity.LoadInterstitialAd();
            }
            else
            {
                LinearLayout content = null;
                // The dialog is created with no body first because GetPro needs the FlatDialog
                // instance; the body is then set from its result before Show.
                var flat = new FlatDialog(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, Fragment1.LaView, content);
                // Cleared before GetPro builds the body, marking that this Pro screen was opened
                // from the ad path.
                ProFromMainMenu = false;
                content = GetPro(Fragment1.LaView, flat);
                flat.SetBody(content);
                flat.Show();
            }

            AdShown = true;
        }

        /// <summary>
        /// Shows a blocking, non-cancelable spinner with the given text on the active fragment's
        /// context and keeps it in AlertLoading for ProgressDialogHide.
        /// </summary>
        public static void ProgressDialogShow(string text)
        {
            try
            {
                MainActivity.GetActiveFragment();
                AlertLoading = new ProgressDialog(MainActivity.GetActiveFragment().View.Context);
                AlertLoading.Indeterminate = true;
                AlertLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                AlertLoading.SetMessage(text);
                AlertLoading.SetCancelable(false);
                AlertLoading.Show();
            }
            catch (Exception e)
            {
                try
                {
                    Toast.MakeText(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, text, ToastLength.Short).Show();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Dismisses the spinner stored by ProgressDialogShow; any exception, such as AlertLoading
        /// still being null, is swallowed so callers can hide unconditionally.
        /// </summary>
        public static void ProgressDialogHide()
        {
            try
            {
                AlertLoading.Dismiss();
            }
            catch (Exception e)
            {

            }
        }

        public static void Crash()
        {
        }

        public static ResponsiveDataTable PlayerSearchDataTable { get; set; }
        public static Backdrop PlayerSearchBackdrop { get; set; }

        /// <summary>
        /// ActivePage is set to Search before the fragment is cleared and the search view is built
        /// into it.
        /// </summary>
        public static void GetSearch(View view)
        {
            MainActivity.ActivePage = Enum.Page.Search;

            ClearFragment1(view);
            
            var searchView = new Views.SearchView(view);
            searchView.Build();
        }

        public static Game PlayByPlayGame { get; set; }

        public static GameView LastGameView { get; set; }

        public static bool FromOffice { get; set; }

        public static bool FromPlayoffs { get; set; }

        /// <summary>
        /// Builds the play-by-play page from the static PlayByPlayGame, FromOffice and
        /// FromPlayoffs, so callers set those before calling; the new GameView is kept in
        /// LastGameView.
        /// </summary>
        public static void GetGameView(View view)
        {
            // Clearing is wrapped so a failure there does not stop the game view from being built.
            try {
                ClearFragment1(view);
            }
            catch (Exception e)
            {

            }
            LastGameView = new GameView(view, PlayByPlayGame, FromOffice, FromPlayoffs);
            LastGameView.Build();

        }

        public static int DraftHistorySelectedDecade { get; set; }

        public static ResponsiveDataTable DraftHistoryDataTable { get; set; }

        /// <summary>
        /// Resets the secondary page flag, hides the search bar and snaps the floating button to
        /// full size with a zero-length animation before showing the draft class.
        /// </summary>
        public static void GetDraftClassList(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            var fragmentLayout = view.FindViewById<LinearLayout>(Resource.Id.fragmentLayout);
            ClearFragment1(view);


            var draftCLass = new DraftClassView(view);
            // The draft class view is built straight into fragmentLayout, starting from 0.
            draftCLass.Build(fragmentLayout,0);
        }

        public static RecordView RecordView { get; set; }
        public static ResponsiveDataTable RecordDataTable { get; set; }

        public static void GetRecords(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            ClearFragment1(view);

            // The record view is stored in RecordView so other code can reach the current
            // instance; it is built with an empty string.
            RecordView = new RecordView(view);
            RecordView.Build("");
        }


        /// <summary>
        /// Lists every watched player in a sortable table with team logo and motivation chip; an
        /// empty watchlist shows a hint instead and returns early.
        /// </summary>
        public static void GetWatchlist(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            var fragmentLayout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            ClearFragment1(view);

            if (League.WatchList.Count == 0)
            {
                GetNothingYet(fragmentLayout, view, "Add a player to your watchlist by pressing the star icon on his card!");
                return;
            }

            // These lists run in parallel: index i of rows, ids, icons and colors all describe the
            // same player, so every branch below must add exactly one entry to each.
            var relativeRows = new List<string[]>();
            var id = new List<int>();
            var iconReference = new List<Android.Net.Uri>();
            var chipReferenceColors = new List<Android.Graphics.Color>();


            var rdt = new ResponsiveDataTable(view.Context) { TextSize = 12 };
            StringList holder = null;
            foreach (var player in League.WatchList)
            {
                // Team lookup by TeamID; stays null if no team in TeamList has that ID.
                var team = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);
                var city = "R";
                var num = 0;

                // Checks whether the player still exists in the goalie or skater list by ID,
                // counting matches.
                if (player.Position == Hockey_Legacy_2.Enumerable.Position.Goalie)
                    num = Link.GoalieList.Count(x => x.ID == player.ID);
                else num = Link.SkaterList.Count(x => x.ID == player.ID);

                // A player found in neither list has his team cleared and his TeamID set to
                // Link.FreeAgentID, and keeps the "R" label.
                if (num == 0)
                {
                    team = null;
                    player.TeamID = Link.FreeAgentID;
                }
                else
                {
                    // A player still found is labeled "FA" unless a matching team replaces that
                    // with its short city below.
                    city = "FA";
                }

                if (team != null)
                {
                    city = team.ShortCity;
                    // Only rows with a team get a logo; others add null to keep the icon list
                    // aligned with the rows.
                    iconReference.Add(GetUriFromShortCity(team.ID));
                }
                else
                {
                    iconReference.Add(null);
                }

                chipReferenceColors.Add(Link.GetMotivationColor(player.Motivation));


                // Six columns in the order of Header below: name, team label, age, position,
                // overall, potential text.
                relativeRows.Add(new[] { player.FirstName + " " + player.LastName, city, player.Age.ToString(), player.Position.ToString(), player.Overall.ToString(), player.GetPotentialString() });
                id.Add(player.ID);
            }
            holder = new StringList(relativeRows);
            holder.SetId(id);

            // The holder carries the id list, so a row index from a click maps back to a player
            // through holder.Id.
            rdt.Holder = holder;
            // Logos go in column 1 (TEAM) at 45 by 45; motivation chips color column 5 (POT).
            rdt.AddIcon(1, iconReference, 45, 45);
            rdt.AddChip(5, chipReferenceColors);

            rdt.HeaderGravity = new[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.ContentGravity = new[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };




            rdt.Header = new string[] { "NAME", "TEAM", "AGE", "POS", "OVR", "POT" };
            // One width per column; Header, HeaderGravity, ContentGravity and Width all hold six
            // entries to match the six row cells.
            rdt.Width = new int[] { 110, 75, 40, 40, 40, 100 };
            // Both tap and long tap open the player card, passing the player id as a string under
            // extra key "0".
            rdt.ItemClick += (object sender, int e) =>
            {
                var intent = new Intent(view.Context, typeof(PlayerCardActivity));
                intent.PutExtra("0", holder.Id[e].ToString());
                view.Context.StartActivity(intent);
            };
            rdt.ItemLongClick += (object sender, int e) =>
            {
                var intent = new Intent(view.Context, typeof(PlayerCardActivity));
                intent.PutExtra("0", holder.Id[e].ToString());
                view.Context.StartActivity(intent);
            };
            // The banner is added to the layout before the table is built, so it sits above the
            // list.
            GetBanner(view.Context, fragmentLayout, 0);
            rdt.Build(fragmentLayout);
            // Runs after Build and reaches into HeaderLayout's children, so the header must
            // already hold its six cells.
            SetWatchListOrder(rdt);
        }

        /// <summary>
        /// Makes each of the six watchlist headers sortable by tapping; the Order kind decides how
        /// a column's text is compared.
        /// </summary>
        private static void SetWatchListOrder(ResponsiveDataTable rdt)
        {
            rdt.OrderArray = new bool[] { false, true, true, true, true, true };
            rdt.HeaderLayout.GetChildAt(0).Click += (sender, e) =>
                {
                    // Name, team and position compare as strings.
                    rdt.OrderBy(Enum.Order.String, 0);
                };
            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) =>
                {
                    rdt.OrderBy(Enum.Order.String, 1);
                };
            rdt.HeaderLayout.GetChildAt(2).Click += (sender, e) =>
                {
                    // Age and overall compare as numbers.
                    rdt.OrderBy(Enum.Order.Number, 2);
                };
            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) =>
                {
                    rdt.OrderBy(Enum.Order.String, 3);
                };
            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) =>
                {
                    rdt.OrderBy(Enum.Order.Number, 4);
                };
            rdt.HeaderLayout.GetChildAt(5).Click += (sender, e) =>
                {
                    // POT shows text from GetPotentialString, so it uses the dedicated Potential
                    // ordering rather than a number.
                    rdt.OrderBy(Enum.Order.Potential, 5);
                };
        }

        public static MyScout MyScout { get; set; }

        /// <summary>
        /// The new MyScout replaces the stored one and builds the scout page after the fragment is
        /// cleared.
        /// </summary>
        public static void GetMyScout(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            var fragmentLayout = view.FindViewById<LinearLayout>(Resource.Id.fragmentLayout);
            ClearFragment1(view);

            MyScout = new MyScout(view);
            MyScout.BuildMyScout();
        }

        /// <summary>
        /// Resets the same MainActivity state as the other pages, then builds the injury reserve
        /// page from the view.
        /// </summary>
        public static void GetInjuryReserve(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            var injuryReserve = new InjuryReserve(view);
            injuryReserve.Build();
        }

        /// <summary>
        /// Adds a centered "Nothing Yet!" placeholder that fills 90% of the screen height, for
        /// example 1728 px when ScreenHeight is 1920.
        /// </summary>
        public static void GetNothingYet(LinearLayout layout, View view)
        {
            var tasLayout = new LinearLayout(view.Context);
            var paramsT = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.ScreenHeight * .9f));
            paramsT.Weight = 1;

            tasLayout.LayoutParameters = paramsT;
            tasLayout.SetGravity(GravityFlags.Center);
            tasLayout.Visibility = ViewStates.Visible;

            var tas1 = new TextView(view.Context);
            tas1.Text = "Nothing Yet!";
            tas1.SetTypeface(tas1.Typeface, TypefaceStyle.BoldItalic);
            tas1.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
            tas1.SetPadding(0, 30, 0, 30);

            tasLayout.AddView(tas1);
            layout.AddView(tasLayout);
        }
    }
}
