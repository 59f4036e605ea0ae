/*
 * Builds Android views in code for a hockey management app: a championship card placed inside a
 * notification dialog, the main menu page, and a toggle for a "latest team" slot. GetChampion
 * fills a given layout with a card in the winning team's colours. A MORE/LESS button swaps its
 * summary panel for the team's playoff path, and DISMISS pops the notification dialog, resumes the
 * simulation and reopens the bottom sheet. GetMainMenu clears the trade and draft lists, resets
 * theme colours, hides the search bar and FAB, then rebuilds the fragment content with a store
 * banner, an update banner and five menu cards whose order depends on Pro. UpdateLatestLayout
 * switches between a logo image and an add placeholder, and needs both static views assigned
 * first.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Util;
using System.Timers;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using static DesignLibrary_Tutorial.MainActivity;
using Android.Net;
using Color = Android.Graphics.Color;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views.InputMethods;
using Android.Animation;
using System.ComponentModel;
using static DesignLibrary_Tutorial.Fragments.Fragment1;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Graphics.Drawables;

using Firebase.Storage;
using Firebase;
using Plugin.CurrentActivity;
using Java.Lang;
using Exception = System.Exception;
using Newtonsoft.Json;
using System.Net.Http;
using Android.Gms.Ads;
using Net.ArcanaStudio.ColorPicker;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Plugin.InAppBilling;
using Android.Support.V7.Widget;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// First throws InvalidOperationException when no team has this ShortCity. The dialog that
        /// is finally dismissed is the one popped from NotificationStack inside the DISMISS
        /// handler.
        /// </summary>
        private static void GetChampion(LinearLayout layout, Context context, string shortcity, FlatDialog alert) {
            Hockey_Legacy_2.Model.Team team = Link.TeamList.First(x => x.ShortCity == shortcity);
            // Indexes 0, 1 and 2 are read below, so the returned array must hold at least three
            // colours.
            Color[] teamColors = Link.GetTeamColor(team.ID);

            LinearLayout card = new LinearLayout(context);
            card.Orientation = Android.Widget.Orientation.Vertical;
            // The card is 75% of the screen height, so a 1920 px screen gives 1440 px. With
            // WeightSum 1, the visible children weigh 0.2 + 0.6 + 0.2 = 1.0, because infoContent
            // starts Gone and is skipped in measuring.
            card.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.ScreenHeight * 0.75f));
            card.WeightSum = 1f;
            layout.AddView(card);
            card.SetBackgroundColor(teamColors[1]);
            // When the background colour equals the third colour, the stripe and the MORE button
            // would vanish into it, so the card falls back to the first colour.
            if (teamColors[1] == teamColors[2]) {
                card.SetBackgroundColor(teamColors[0]);
            }

            LinearLayout imageContent = new LinearLayout(context);
            imageContent.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.2f);
            imageContent.Orientation = Android.Widget.Orientation.Vertical;
            // The children weigh 0.5 + 1 + 1 + 0.5 = 3: a coloured stripe and a white stripe, each
            // a third of this band, framed by half-size spacers.
            imageContent.WeightSum = 3;

            LinearLayout imageInner = new LinearLayout(context);
            imageInner.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.5f);
            LinearLayout imageNumber = new LinearLayout(context);
            imageNumber.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1f);
            imageNumber.SetBackgroundColor(teamColors[2]);
            LinearLayout imageWhite = new LinearLayout(context);
            imageWhite.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1f);
            imageWhite.SetBackgroundColor(Color.White);

            imageContent.AddView(imageInner);
            imageContent.AddView(imageNumber);
            imageContent.AddView(imageWhite);

            // A fresh instance is needed for the bottom spacer, because the first one already has
            // a parent and a view can't be added twice.
            imageInner = new LinearLayout(context);
            imageInner.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.5f);
            imageContent.AddView(imageInner);


            card.AddView(imageContent);

            LinearLayout middleContent = new LinearLayout(context);
            middleContent.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.6f);
            middleContent.Orientation = Android.Widget.Orientation.Vertical;
            middleContent.WeightSum = 1f;
            middleContent.SetGravity(GravityFlags.Center);

            TextView cityText = new TextView(context);
            cityText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.25f);
            cityText.SetTextColor(Color.White);
            cityText.Gravity = GravityFlags.CenterHorizontal;
            cityText.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            // The heading shows one more than League.Year.
            cityText.Text = $"{League.Year + 1} Legacy Champions!";
            cityText.SetTextSize(ComplexUnitType.Sp, 25f);

            ImageView logo = new ImageView(context);
            // The logo is 50 dp converted to pixels through the display density, so density 3
            // gives 150 × 150 px.
            logo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(context.Resources.DisplayMetrics.Density * 50), Convert.ToInt32(context.Resources.DisplayMetrics.Density * 50));
            logo.SetImageURI(Link.GetUriFromShortCity(team.ID));
            // Tapping the logo opens TeamCardActivity with the team ID, as a string, under the
            // extra key "0".
            logo.Click += delegate {
                Intent intent = new Intent(context, typeof(TeamCardActivity));
                intent.PutExtra("0", team.ID.ToString());

                context.StartActivity(intent);
            };

            TextView teamText = new TextView(context);
            teamText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.25f);
            teamText.SetTextColor(Color.White);
            teamText.Gravity = GravityFlags.CenterHorizontal;
            teamText.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            teamText.Text = team.City;
            teamText.SetTextSize(ComplexUnitType.Sp, 25f);

            middleContent.AddView(cityText);
            middleContent.AddView(logo);
            middleContent.AddView(teamText);
            card.AddView(middleContent);

            LinearLayout infoContent = new LinearLayout(context);
            infoContent.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.6f);
            infoContent.Orientation = Android.Widget.Orientation.Vertical;
            infoContent.WeightSum = 1f;
            infoContent.SetGravity(GravityFlags.Center);
            // Starts hidden. The MORE button shows it in place of middleContent, which has the
            // same 0.6 weight, so the card's proportions don't change.
            infoContent.Visibility = ViewStates.Gone;
            card.AddView(infoContent);

            // IndexOf is zero-based, so the first place in the standings gives 1. A team missing
            // from the standings would give 0.
            int standing = (League.GetLeagueStanding().IndexOf(team) + 1);
            string standingTh = "th";

            // Only 1, 2 and 3 get their own suffix. Every other value keeps "th".
            if (standing == 1) {
                standingTh = "st";
            } else if (standing == 2) {
                standingTh = "nd";
            } else if (standing == 3) {
                standingTh = "rd";
            }

            // FirstOrDefault gives null when the team has no series in a round, and the lines that
            // follow dereference all four series. The card therefore expects the team to have
            // played rounds 1 to 4.
            Serie round1 = League.PlayoffList.FirstOrDefault(x => x.Round == 1 && (x.Higher.ID == team.ID || x.Lower.ID == team.ID));
            Serie round2 = League.PlayoffList.FirstOrDefault(x => x.Round == 2 && (x.Higher.ID == team.ID || x.Lower.ID == team.ID));
            Serie round3 = League.PlayoffList.FirstOrDefault(x => x.Round == 3 && (x.Higher.ID == team.ID || x.Lower.ID == team.ID));
            Serie round4 = League.PlayoffList.FirstOrDefault(x => x.Round == 4 && (x.Higher.ID == team.ID || x.Lower.ID == team.ID));

            // The opponent is whichever side of the series doesn't hold this team's ID.
            string pair1 = round1.Higher.ID != team.ID ? round1.Higher.City : round1.Lower.City;
            string pair2 = round2.Higher.ID != team.ID ? round2.Higher.City : round2.Lower.City;
            string pair3 = round3.Higher.ID != team.ID ? round3.Higher.City : round3.Lower.City;
            string pair4 = round4.Higher.ID != team.ID ? round4.Higher.City : round4.Lower.City;

            // These arrays and the games counts feed the "information" text lines, in round order
            // from the first round to the final.
            string[] pairs = { pair1, pair2, pair3, pair4 };

            int gp1 = round1.GameSum();
            int gp2 = round2.GameSum();
            int gp3 = round3.GameSum();
            int gp4 = round4.GameSum();

            int[] games = { gp1, gp2, gp3, gp4 };

            TextView information = new TextView(context);
            information.SetTextColor(Color.White);
            information.SetPadding(0, 10, 0, 0);
            information.Gravity = GravityFlags.Center;
            information.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            // The first line combines team.Stats.Fiche with the league position, for example "(2nd
            // in the league)". A blank line follows, then one line per round with the opponent
            // city and the series game count.
            information.Text = $"{team.Stats.Fiche} ({standing}{standingTh} in the league)" + System.Environment.NewLine + System.Environment.NewLine +
                               $"1st round vs {pairs[0]} ({games[0]} games)" + System.Environment.NewLine +
                               $"2nd round vs {pairs[1]} ({games[1]} games)" + System.Environment.NewLine +
                               $"3rd round vs {pairs[2]} ({games[2]} games)" + System.Environment.NewLine +
                               $"Final vs {pairs[3]} ({games[3]} games)";
            information.SetTextSize(ComplexUnitType.Sp, 12f);

            infoContent.AddView(information);

            LinearLayout dismiss = new LinearLayout(context);
            dismiss.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.2f);
            dismiss.Orientation = Android.Widget.Orientation.Vertical;
            dismiss.SetGravity(GravityFlags.Center);

            MaterialButton more = new MaterialButton("cupMore", context);
            more.SetText("MORE");
            more.SetTextColor(Color.White);
            more.SetBackgroundColor(teamColors[2]);
            // Build is called before dismissText is added, so the MORE button sits above the
            // DISMISS label.
            more.Build(dismiss);

            TextView dismissText = new TextView(context);
            dismissText.SetTextColor(Color.White);
            dismissText.SetPadding(0, 20, 0, 0);
            dismissText.Gravity = GravityFlags.CenterHorizontal;
            dismissText.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            dismissText.Text = "DISMISS";
            dismissText.SetTextSize(ComplexUnitType.Sp, 13f);

            dismiss.AddView(dismissText);

            // Steps run in this order: pop the dialog, clear PauseSim, drop the first of today's
            // notifications when any remain, set ForceSimText, close the dialog, then show the
            // bottom sheet.
            dismissText.Click += delegate {
                alert = NotificationStack.Pop();

                PauseSim = false;

                if (Link.Today.Notifications.Count > 0) {
                    Link.Today.Notifications.RemoveAt(0);
                }

                ForceSimText = true;
                alert.Dismiss();

                ShowBottomSheet();
            };

            more.Button.Click += delegate {
                // The button's current text holds the toggle state. "MORE" switches to the playoff
                // details, and anything else switches back to the summary.
                if (more.GetText() == "MORE") {
                    more.SetText("LESS");
                    middleContent.Visibility = ViewStates.Gone;
                    infoContent.Visibility = ViewStates.Visible;
                } else {
                    more.SetText("MORE");
                    middleContent.Visibility = ViewStates.Visible;
                    infoContent.Visibility = ViewStates.Gone;
                }
            };

            // Added last so the button row sits below both panels, since infoContent was added
            // before it.
            card.AddView(dismiss);
        }

        /// <summary>
        /// Static so the Pro card can be reached after the menu is built. Each GetMainMenu call
        /// replaces it.
        /// </summary>
        public static MenuCard GetProCard { get; set; }
        public static Banner Banner { get; set; }
        /// <summary>
        /// Rebuilds the main menu inside frag1_content. Shared state (lists, colours, FAB, search
        /// bar) is reset before the content is cleared and refilled.
        /// </summary>
        public static void GetMainMenu(View view) {
            Link.FirebaseHelper.Log(Enum.Page.Menu, "SWITCH", "");

            CheckPro();

            // The what's-new dialog appears only when the config is loaded and SeenUpdate is a
            // value other than "20.2.0". A null config skips it.
            if (Link.GeneralGameConfig != null && Link.GeneralGameConfig.SeenUpdate != "20.2.0") {
                FlatDialog alert = new FlatDialog(MainActivity.Instance, view, new LinearLayout(view.Context));
                LinearLayout layout = new LinearLayout(view.Context);
                layout.AddView(WhatsNew(view, alert));
                alert.SetBody(layout);
                alert.Show();
            }

            // Each of the six player and pick lists is cleared only when it exists, so a null list
            // is left as it is.
            if (UserPlayer != null) {
                UserPlayer.Clear();
            }

            if (CpuPlayer != null) {
                CpuPlayer.Clear();
            }

            if (UserPick != null) {
                UserPick.Clear();
            }

            if (CpuPick != null) {
                CpuPick.Clear();
            }

            if (UserPlayerLC != null) {
                UserPlayerLC.Clear();
            }

            if (CpuPlayerLC != null) {
                CpuPlayerLC.Clear();
            }

            // Resets the shared theme colours to the menu palette, whatever page set them before.
            Link.PrimaryColor = new Color(197, 58, 50);
            Link.SecondaryColor = new Color(166, 25, 46);
            Link.ComplementaryColor = new Color(0, 30, 98);

            SecondaryPageOpen = false;

            SetSearchBarVisibility(false);

            FabVisible = false;
            SetFABVisibility(ViewStates.Gone);

            // After being set Gone, the FAB is also scaled to zero over 200 ms.
            FAB.Animate().ScaleX(0.0f).ScaleY(0.0f).SetDuration(200).Start();

            // The old content is cleared before frag1_content is looked up, and the new tree is
            // attached only at the end.
            ClearFragment1(view);
            LinearLayout content = view.FindViewById<LinearLayout>(Resource.Id.frag1_content);

            LinearLayout linearLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            linearLayout.LayoutParameters = layoutParams;
            linearLayout.WeightSum = 1;
            linearLayout.Orientation = Android.Widget.Orientation.Vertical;

            // Width is capped at 1280 px and the height keeps a 6.4:1 ratio. A 1080 px screen
            // gives 1080 × 169 (168.75 rounded), and a 1440 px screen gives 1280 × 200.
            int width = System.Math.Min(1280, Convert.ToInt32(ScreenWidth));
            int height = Convert.ToInt32(width / 6.4f);

            ImageView banner = new ImageView(view.Context);
            banner.LayoutParameters = new LinearLayout.LayoutParams(width, height);
            banner.SetBackgroundDrawable(Fragment1.LaView.Resources.GetDrawable(Resource.Drawable.bannernewport8));
            banner.SetScaleType(ImageView.ScaleType.FitXy);
            linearLayout.AddView(banner);

            // If no app can handle the market URI, StartActivity throws and the user sees a toast
            // instead.
            banner.Click += delegate {
                try {
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.hockeylegacymanager.a21"));
                    MainActivity.Context.StartActivity(intent);
                } catch (System.Exception) {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show();
                }
            };

            Banner = new Banner(view.Context);
            Banner.Message = "A new version of the app is available in the Google Play Store. Get it now!";
            Banner.ButtonText = "UPDATE";

            Banner.Build(linearLayout);

            // The update banner is hidden when IsLatest is true.
            if (IsLatest) {
                Banner.Container.Visibility = ViewStates.Gone;
            } else {
                Banner.Container.Visibility = ViewStates.Visible;
            }

            // This button opens the store through Plugin.LatestVersion rather than through the
            // market intent used by the image banner.
            Banner.Button.Button.Click += async delegate {
                await Plugin.LatestVersion.CrossLatestVersion.Current.OpenAppInStore();
            };

            // Icons are chosen so the sequence by position stays the same in both modes: new game,
            // roster, load, rate us, pro. In Pro mode the cards are new career, roster, load,
            // rate, Pro. Otherwise the Pro card moves to the top and each icon shifts one card
            // down.
            MenuCard newCareer = new MenuCard(view, "NEW CAREER", "Start a new career with your favorite team!", Pro ? Resource.Drawable.newgameicon : Resource.Drawable.rosterButtonIcon);
            string title = Pro ? "THANK YOU" : "GET HLM PRO";
            string desc = Pro ? "For buying the pro version!" : "Support us by buying the full version!";
            GetProCard = new MenuCard(view, title, desc, Pro ? Resource.Drawable.proicon : Resource.Drawable.newgameicon);

            if (!Pro) {
                // The ribbon price is 3.99 times CurrencyMultiplier with two decimals, so a
                // multiplier of 1.35 shows 5.39, wrapped in CurrencySymbol and CurrencyName.
                GetProCard.SetRibbon(CurrencySymbol + $"{3.99f * CurrencyMultiplier:0.00} {CurrencyName}");
            }

            MenuCard loadCareer = new MenuCard(view, "LOAD CAREER", "Extend your legacy with your current career!", Pro ? Resource.Drawable.loadgameicon : Resource.Drawable.rateusicon);
            MenuCard rateUs = new MenuCard(view, "RATE US", "Tell us what you think!", Pro ? Resource.Drawable.rateusicon : Resource.Drawable.proicon);
            MenuCard manageRoster = new MenuCard(view, "ROSTER", "Create, edit and trade players!", Pro ? Resource.Drawable.rosterButtonIcon : Resource.Drawable.loadgameicon);
            // The roster card gets a "NEW ROSTER" ribbon only when Link.NewUpdate is set.
            if (Link.NewUpdate) {
                manageRoster.SetRibbon("NEW ROSTER");
            }

            // Pro users see the thank-you card last, and other users see the purchase card first.
            // Every pair of cards is separated by a white 20 px spacer.
            if (Pro) {
                newCareer.Build(linearLayout);

                LinearLayout space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                manageRoster.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                loadCareer.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                rateUs.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                GetProCard.Build(linearLayout);
            } else {
                GetProCard.Build(linearLayout);

                LinearLayout space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                newCareer.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                manageRoster.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                loadCareer.Build(linearLayout);

                space = new LinearLayout(view.Context);
                space.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                space.SetBackgroundColor(Color.White);
                linearLayout.AddView(space);

                rateUs.Build(linearLayout);
            }

            // Each card's Layout navigates with PageSwitch to its page and title, passing the same
            // visibility arguments for every card.
            manageRoster.Layout.Click += delegate {
                MainActivity.PageSwitch(Enum.Page.RosterManagement, "Roster", ViewStates.Gone, null, ViewStates.Gone);
            };

            newCareer.Layout.Click += delegate {
                MainActivity.PageSwitch(Enum.Page.TeamSelection, "Select Your Team", ViewStates.Gone, null, ViewStates.Gone);
            };

            rateUs.Layout.Click += delegate {
                MainActivity.RateUs();
            };

            loadCareer.Layout.Click += delegate {
                MainActivity.PageSwitch(Enum.Page.LoadSave, "LOAD", ViewStates.Gone, null, ViewStates.Gone);
            };

            // ProFromMainMenu is set before switching, so the Pro page can tell it was opened from
            // this menu.
            GetProCard.Layout.Click += delegate {
                ProFromMainMenu = true;
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone, null, ViewStates.Gone);
            };


            // The whole menu is attached in one step, after every card and spacer has been added.
            content.AddView(linearLayout);
        }

        /// <summary>
        /// This value is matched against OriginalShortCity, not ShortCity, when the logo is looked
        /// up.
        /// </summary>
        public static string LastCustomTeam { get; set; }
        private static ImageView LatestImageView { get; set; }
        private static LinearLayout LatestAddLayout { get; set; }
        /// <summary>
        /// When add is true, it shows the logo of the team whose OriginalShortCity equals
        /// LastCustomTeam and hides the add placeholder. When add is false, it does the reverse.
        /// Both static views must be assigned before the call.
        /// </summary>
        public static void UpdateLatestLayout(bool add) {
            if (add) {
                // ImageView ignores a repeat of the URI it already shows, so clearing it first
                // makes it reload even when the URI is unchanged.
                LatestImageView.SetImageURI(null);
                // First throws InvalidOperationException when no team's OriginalShortCity equals
                // LastCustomTeam.
                LatestImageView.SetImageURI(Link.GetUriFromShortCity(Hockey_Legacy_2.Model.League.TeamList.First(x => x.OriginalShortCity == LastCustomTeam).ID));
                LatestAddLayout.Visibility = ViewStates.Gone;
                LatestImageView.Visibility = ViewStates.Visible;
            } else {
                LatestImageView.Visibility = ViewStates.Gone;
                LatestAddLayout.Visibility = ViewStates.Visible;
                // The image is cleared after being hidden, so a later call with add set to true
                // starts from an empty image.
                LatestImageView.SetImageURI(null);
            }
        }
    }
}
