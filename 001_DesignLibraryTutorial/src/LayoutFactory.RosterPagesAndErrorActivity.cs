/*
 * Builds the pages and pop-up notices shown in the main screen's content area, and decides when to
 * switch to the error screen. Most page methods first reset shared MainActivity state (the
 * secondary-page flag, the search bar and the FAB scale) and clear the fragment with
 * ClearFragment1. They then pass a content LinearLayout to a view object's Build method. Static
 * fields hold selection flags, chips and player and pick lists that persist for the life of the
 * process. The new-game notice opens the trial notice when the user is not Pro. The error helpers
 * combine Link.StateChecker with the Link.BypassStateCheck flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;

using Android.Support.Design;
using Android.Text;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Views;
using Firebase.Storage;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Firebase;
using FirebaseStorage = Firebase.Storage.FirebaseStorage;
using Android.Gms.Ads;
using Plugin.InAppBilling;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {

        /// <summary>
        /// Adds a centred "Nothing Yet!" placeholder to layout. The wrapper's height is 90% of
        /// MainActivity.ScreenHeight, so a 2000 px screen gives 1800 px. Convert.ToInt32 rounds the
        /// float to the nearest integer rather than truncating it.
        /// </summary>
        public static void GetNothingYet(LinearLayout layout, Context context)
        {
            LinearLayout linearLayout = new LinearLayout(context);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32(MainActivity.ScreenHeight * 0.9f));
            param.Weight = 1;
            linearLayout.LayoutParameters = param;
            linearLayout.SetGravity(GravityFlags.Center);
            linearLayout.Visibility = ViewStates.Visible;
            TextView text = new TextView(context);
            text.Text = "Nothing Yet!";
            text.SetTypeface(text.Typeface, TypefaceStyle.BoldItalic);
            text.SetTextSize(ComplexUnitType.Sp, 15);
            text.SetPadding(0, 30, 0, 30);
            linearLayout.AddView(text);
            layout.AddView(linearLayout);
        }

        /// <summary>
        /// Same placeholder as above, but with caller-supplied text and 75 px side padding. The
        /// TextView's own Gravity is centred so that wrapped lines of a long message stay centred.
        /// The context comes from view instead of being passed in.
        /// </summary>
        public static void GetNothingYet(LinearLayout layout, Android.Views.View view, string text)
        {
            LinearLayout linearLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32(MainActivity.ScreenHeight * 0.9f));
            param.Weight = 1;
            linearLayout.LayoutParameters = param;
            linearLayout.SetPadding(75, 0, 75, 0);
            linearLayout.SetGravity(GravityFlags.Center);
            linearLayout.Visibility = ViewStates.Visible;
            TextView showtext = new TextView(view.Context);
            showtext.Text = text;
            showtext.SetTypeface(showtext.Typeface, TypefaceStyle.BoldItalic);
            showtext.SetTextSize(ComplexUnitType.Sp, 15);
            showtext.Gravity = GravityFlags.Center;
            showtext.SetPadding(0, 30, 0, 30);
            linearLayout.AddView(showtext);
            layout.AddView(linearLayout);
        }


        /// <summary>
        /// Clears SecondaryPageOpen before building, so the PlayerNumber page always counts as a
        /// primary page.
        /// </summary>
        public static void GetPlayerNumber(Android.Views.View view)
        {

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            // A zero duration snaps the FAB straight back to full size, undoing any earlier shrink
            // without a visible animation.
            MainActivity.FAB.Animate()
                    .ScaleX(1.0f)
                    .ScaleY(1.0f)
                    .SetDuration(0)
                    .Start();
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinearHorizontal1);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            // PlayerNumber gets the whole fragment view, but it is built into
            // contentLinearHorizontal1 only after ClearFragment1 has emptied the fragment.
            global::DesignLibrary_Tutorial.Views.PlayerNumber playerN = new global::DesignLibrary_Tutorial.Views.PlayerNumber(view);

            playerN.Build(layout);
        }

        /// <summary>
        /// Unlike the sibling page methods, this one does not reset SecondaryPageOpen. It reads the
        /// flag to choose between Build and Build2, so callers must set the flag before calling.
        /// </summary>
        public static void GetRosterManagement(Android.Views.View view)
        {

            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate()
                    .ScaleX(1.0f)
                    .ScaleY(1.0f)
                    .SetDuration(0)
                    .Start();
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinearHorizontal1);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            global::DesignLibrary_Tutorial.Views.RosterManagement roster = new global::DesignLibrary_Tutorial.Views.RosterManagement(view);
            // Example: a caller that set SecondaryPageOpen to true gets Build2, while the default
            // false state gets Build.
            if (!MainActivity.SecondaryPageOpen)
            {
                roster.Build(layout);
            }
            else
            {
                roster.Build2(layout);
            }
        }
        /// <summary>
        /// This static property keeps its value across page builds until something reassigns it.
        /// </summary>
        public static Team LastEditPlayerTeam { get; set; }
        /// <summary>
        /// inGame is passed unchanged to EditPlayerView. The FAB and search-bar reset matches the
        /// other page methods.
        /// </summary>
        public static void GetRosterEdition(Android.Views.View view, bool inGame)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FAB.Animate()
                    .ScaleX(1.0f)
                    .ScaleY(1.0f)
                    .SetDuration(0)
                    .Start();
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinearHorizontal1);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            global::DesignLibrary_Tutorial.Views.EditPlayerView editer = new global::DesignLibrary_Tutorial.Views.EditPlayerView(view, inGame);

            editer.Build(layout);
        }
        /// <summary>
        /// This method only resets the page flag and search bar, then hands off to GetTrade with
        /// true. Any FAB or layout handling is left to GetTrade.
        /// </summary>
        public static void GetRosterTrade(Android.Views.View view)
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            GetTrade(view, true);
        }
        /// <summary>
        /// Each flag array starts with index 0 selected and every other entry off. Because the
        /// arrays are static, a selection changed elsewhere survives later page rebuilds.
        /// </summary>
        public static bool[] PlayerStatsActivePosition = { true, false, false, false, false, false };
        public static bool[] PlayerStatsStatus = { true, false };
        public static string PlayerStatsActiveTeam = "League";
        public static bool[] ContractActiveCT = { true, false, false, false, false, false };
        public static bool[] ContractActivePosition = { true, false, false, false, false, false };
        /// <summary>
        /// Six flags go with the six-slot RosterMoveChips array, so the two are meant to be indexed
        /// together.
        /// </summary>
        public static bool[] RosterMoveActivePosition = { true, false, false, false, false, false};
        static Chip[] RosterMoveChips = new Chip[6];
        /// <summary>
        /// Seven flags go with the seven-slot TradeChips array, one more than the other position
        /// arrays.
        /// </summary>
        public static bool[] TradeActivePosition = { true, false, false, false, false, false, false };
        static Chip[] TradeChips = new Chip[7];
        public static bool[] RetireStatsActivePosition = { true, false, false, false, false, false };
        public static string RetireStatsActiveTeam = "League";
        public static string ScoutingActiveRound = "ALL";
        public static string ScoutingActiveCountry = "ALL";

        public static string DraftActiveRound = "ALL";
        public static string DraftActivePosition = "ALL";
        public static string NewActive = "All";
        static int RosterMoveId = 0;
        /// <summary>
        /// A static initializer runs once per process, so this copies Link.UserTeamID only when the
        /// class is first used. It does not follow later changes to UserTeamID unless it is
        /// reassigned.
        /// </summary>
        static int teamClickedID = Link.UserTeamID;
        static Player[] PlayerArray = null;

        /// <summary>
        /// These lists are static and shared by every caller. Their contents stay until something
        /// clears them, so a rebuilt page sees leftovers from the previous one.
        /// </summary>
        static List<TextView> AddPlayerList = new List<TextView>();
        public static List<Player> UserPlayer = new List<Player>();
        public static List<Player> CpuPlayer = new List<Player>();
        public static List<Pick> UserPick = new List<Pick>();
        public static List<Pick> CpuPick = new List<Pick>();
        static int roundActive = 1;
        static int MaxRound = 0;
        /// <summary>
        /// Builds into contentLinear3 instead of contentLinearHorizontal1, and leaves the FAB as it
        /// is.
        /// </summary>
        public static void GetCreatePlayer(Android.Views.View view)
        {

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinear3);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            CreatePlayerView createPlayer = new CreatePlayerView(view);

            createPlayer.Build(layout);
        }

        /// <summary>
        /// Prefills the creation page from an existing Player and an optional Rookie. With both
        /// optional arguments omitted, r is null and inGame is false.
        /// </summary>
        public static void GetCreatePlayer(Android.Views.View view, Player p, Rookie r = null, bool inGame = false)
        {

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinear3);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            CreatePlayerView createPlayer = new CreatePlayerView(view, p, r, inGame);

            createPlayer.Build(layout);
        }
        /// <summary>
        /// Opens EditPlayerView with inGame false in the contentLinear3 area, the same area the
        /// create-player pages use.
        /// </summary>
        public static void GetCreatedPlayer(Android.Views.View view)
        {

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.contentLinear3);
            //hide unshown view
            LayoutFactory.ClearFragment1(view);
            EditPlayerView editer = new EditPlayerView(view, false);

            editer.Build(layout);
        }


        /// <summary>
        /// Returns true only when the state check on view fails and no bypass is set. Setting
        /// Link.BypassStateCheck suppresses the error screen even for a failed check.
        /// </summary>
        public static bool ShouldShowErrorActivity(View view)
        {
            return !Link.StateChecker(view) && !Link.BypassStateCheck;
        }
        /// <summary>
        /// Same rule as the overload above, but using the parameterless state check.
        /// </summary>
        public static bool ShouldShowErrorActivity()
        {
            return !Link.StateChecker() && !Link.BypassStateCheck;
        }
        /// <summary>
        /// Marks the state unstable before starting ErrorActivity, so the flag is already set when
        /// the new activity runs. MainActivity.Instance must be non-null for the intent and the
        /// launch to work.
        /// </summary>
        public static void InitialiseErrorActivity()
        {
            Link.UnstableState = true;
            Intent intent = new Intent(MainActivity.Instance, typeof(ErrorActivity));
            MainActivity.Instance.StartActivity(intent);
        }
        /// <summary>
        /// Turns any bypass back off so that the next ShouldShowErrorActivity call checks the state
        /// again. The guard only skips a write; the end result is always false.
        /// </summary>
        public static void ResetErrorActivity()
        {
            if (Link.BypassStateCheck)
            {
                Link.BypassStateCheck = false;
            }
        }
        /// <summary>
        /// Stacks three sections into one vertical layout and shows it in a FlatDialog: a coloured
        /// header, a white message area and a full-width button.
        /// </summary>
        public static void GetNewGameNotification(View view)
        {
            Context context = view.Context;
            LinearLayout all = new LinearLayout(context);

            LinearLayout header = new LinearLayout(context);
            header.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            header.SetBackgroundColor(Link.PrimaryColor);
            header.SetPadding(20, 20, 20, 20);
            TextView headerText = new TextView(context);
            headerText.Text = "WARNING!";
            headerText.SetTextSize(ComplexUnitType.Sp, 25);
            headerText.SetTypeface(Android.Graphics.Typeface.Default, TypefaceStyle.BoldItalic);
            headerText.SetTextColor(Android.Graphics.Color.White);
            header.AddView(headerText);

            all.AddView(header);

            LinearLayout second = new LinearLayout(context);
            second.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            second.SetBackgroundColor(Android.Graphics.Color.White);
            second.SetPadding(20, 20, 20, 20);
            TextView secondText = new TextView(context);
            secondText.SetTextColor(Android.Graphics.Color.Black);
            secondText.Text = "This game uses backup files to keep your progress. To make sure nothing is lost, save your game every time you exit the app!";
            second.AddView(secondText);

            all.AddView(second);

            LinearLayout third = new LinearLayout(context);
            third.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            third.SetBackgroundColor(Android.Graphics.Color.White);
            third.SetPadding(20, 20, 20, 20);
            // The button is attached through its own Build into third. Its Button property is used
            // below for the click handler.
            MaterialButton ok = new MaterialButton("warning", context);

            ok.SetText("Got it!");
            ok.SetBackgroundColor(Link.PrimaryColor);
            ok.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            ok.Build(third);

            all.AddView(third);


            // Orientation is set after the children are added but before the dialog is shown, so
            // all three sections are laid out top to bottom.
            all.Orientation = Orientation.Vertical;

            // The dialog is tied to the activity reported by CrossCurrentActivity, which may
            // differ from the context used to create the views.
            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, view, all);
            alert.Show();

            // The handler is subscribed after Show, which is fine because a click can only arrive
            // later. For non-Pro users, dismissing chains straight into the trial notice, so they
            // see two dialogs in a row.
            ok.Button.Click += (sender, e) =>
            {
                alert.Dismiss();
                if (!MainActivity.Pro)
                {
                    GetTrialNotification(view);
                }
            };
        }

        /// <summary>
        /// Same three-section dialog layout as GetNewGameNotification, with trial text. Its button
        /// only dismisses, which ends the chain.
        /// </summary>
        public static void GetTrialNotification(View view)
        {
            Context context = view.Context;
            LinearLayout all = new LinearLayout(context);

            LinearLayout header = new LinearLayout(context);
            header.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            header.SetBackgroundColor(Link.PrimaryColor);
            header.SetPadding(20, 20, 20, 20);
            TextView headerText = new TextView(context);
            headerText.Text = "TRIAL VERSION!";
            headerText.SetTextSize(ComplexUnitType.Sp, 25);
            headerText.SetTypeface(Android.Graphics.Typeface.Default, TypefaceStyle.BoldItalic);
            headerText.SetTextColor(Android.Graphics.Color.White);
            header.AddView(headerText);

            all.AddView(header);

            LinearLayout second = new LinearLayout(context);
            second.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            second.SetBackgroundColor(Android.Graphics.Color.White);
            second.SetPadding(20, 20, 20, 20);
            TextView secondText = new TextView(context);
            secondText.SetTextColor(Android.Graphics.Color.Black);
            // The char is concatenated on both sides of PRO so the menu name appears in double
            // quotes in the message.
            char c = '"';
            secondText.Text = "Hello! Just a reminder that you are playing the trial version of the game! All features are available, but you can only play 7 seasons per career! You can buy the pro version from the " + c + "PRO" + c + " menu! Thank you for your understanding.";
            second.AddView(secondText);

            all.AddView(second);

            LinearLayout third = new LinearLayout(context);
            third.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            third.SetBackgroundColor(Android.Graphics.Color.White);
            third.SetPadding(20, 20, 20, 20);
            MaterialButton ok = new MaterialButton("trial", context);

            ok.SetText("Got it!");
            ok.SetBackgroundColor(Link.PrimaryColor);
            ok.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            ok.Build(third);

            all.AddView(third);


            all.Orientation = Orientation.Vertical;

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, view, all);
            alert.Show();

            // Closing the dialog is the only action; nothing else is opened afterwards.
            ok.Button.Click += (sender, e) =>
            {
                alert.Dismiss();
            };
        }


        /// <summary>
        /// Returns a full-width logo for a team id. small chooses between the small and regular URI
        /// from Link, and the id is passed through without any range check.
        /// </summary>
        public static ImageView ImageViewBuilder(Context context, int id, bool small)
        {

            ImageView logo = new ImageView(context);
            logo.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            if (small)
            {
                logo.SetImageURI(Link.GetSmallUriFromShortCity(id));
            }
            else
            {
                logo.SetImageURI(Link.GetUriFromShortCity(id));
            }
            return logo;
        }

        /// <summary>
        /// Uses caller layout params and loads an image only when id is -1 or greater. For example,
        /// id -2 returns an empty ImageView with the given params, while -1 is still passed on to
        /// Link.
        /// </summary>
        public static ImageView ImageViewBuilder(Context context, int id, ViewGroup.LayoutParams param, bool small = false)
        {

            ImageView logo = new ImageView(context);
            logo.LayoutParameters = param;
            if (id >= -1)
            {
                if (small)
                {
                    logo.SetImageURI(Link.GetSmallUriFromShortCity(id));
                }
                else
                {
                    logo.SetImageURI(Link.GetUriFromShortCity(id));
                }

            }
            return logo;
        }
    }
}
