/*
 * Shows a detail screen for one rookie prospect: it reads the player ID from the launching intent,
 * finds the rookie in the game's rookie list (falling back to the custom rookies), and builds two
 * cards of views in code. OnCreate sets up the window, toolbar, team colours and a country
 * backdrop, then calls GetInformation and GetScoutingReport, in that order, on the same content
 * layout, and finally LoadBackDrop. Both card builders read the Rookie property and the DP density
 * field, so OnCreate must assign them first. What each card reveals depends on the rookie's
 * scouting tier and its Visible* values, where -1 means still hidden.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using HLMCore;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// Locked to portrait; the empty label leaves the title to the collapsing toolbar content.
    /// </summary>
    [Activity(Label = "", Theme = "@style/Theme.DesignDemo", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RookieCardActivity : AppCompatActivity
    {
        /// <summary>
        /// Key of the intent string extra that carries the rookie ID; callers must put the ID under
        /// this same key.
        /// </summary>
        public const string ID = "0";
        /// <summary>
        /// Screen density taken from DisplayMetrics, used to turn dp sizes into pixels; for example
        /// 15 * DP at density 3.0 gives 45 px.
        /// </summary>
        float DP;

        /// <summary>
        /// Rookie being shown; set once in OnCreate and then only read by the card builders.
        /// </summary>
        private Rookie Rookie { get; set; }

        /// <summary>
        /// Builds the whole screen in one pass; no state is restored from savedInstanceState beyond
        /// what the base class does.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When an error screen must be shown, base.OnCreate still has to run before returning,
            // because Android requires it in every OnCreate path; the rest of the setup is
            // skipped.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                base.OnCreate(savedInstanceState);
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            // Clears the error state so a later launch builds the normal screen.
            LayoutFactory.ResetErrorActivity();

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.rookiecardactivity);
            // Keeps the screen on while this activity is visible.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            DP = this.Resources.DisplayMetrics.Density;

            //Setup layout
            AppBarLayout appBarLayout = LayoutInflater.Inflate(Resource.Layout.rookiecardactivity, null) as AppBarLayout;
            (FindViewById<AppBarLayout>(Resource.Id.appbarlayout).LayoutParameters as CoordinatorLayout.LayoutParams).Behavior =
                  new FixAppBar();
            // The support toolbar becomes the action bar so the up arrow from
            // SetDisplayHomeAsUpEnabled appears; OnOptionsItemSelected handles its press.
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Convert.ToInt32 turns a missing extra (null) into 0, and throws FormatException on
            // non-numeric text.
            var player_ID = Convert.ToInt32(Intent.GetStringExtra(ID));

            // Looks in the regular rookie list first; FirstOrDefault gives null when no rookie has
            // this ID.
            Rookie = Link.RookieList.FirstOrDefault(x => x.ID == player_ID);

            // Falls back to the custom rookies only when the first lookup gave null; First throws
            // InvalidOperationException if neither list holds the ID, so the activity must only be
            // opened with an existing ID.
            Rookie = Rookie ?? League.CustomRookie.First(x => x.ID == player_ID);

            //BackDrop
            FindViewById<CollapsingToolbarLayout>(Resource.Id.toolbar_layout).ContentScrim =
                new ColorDrawable(Link.GetTeamColor(Link.UserTeam.ID)[1]);
            // Status bar colouring needs API 21 or later; older devices keep the default bar and
            // only get the collapsing toolbar scrim colour.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                // Translucent status has to be cleared and system bar drawing enabled, or
                // SetStatusBarColor has no visible effect.
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Link.GetTeamColor(Link.UserTeam.ID)[1]);
            }
            // The floating action button is coloured and then hidden, so this screen offers no
            // action through it.
            var fab = FindViewById<FloatingActionButton>(Resource.Id.fabie);

            fab.SetBackgroundColor(Link.ComplementaryColor);

            fab.Visibility = ViewStates.Gone;

            // Backdrop container in the collapsing header; the country block below is added into
            // it.
            var mainroot = FindViewById<LinearLayout>(Resource.Id.backdrop);

            //Playerimage
            var playerimage = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.MatchParent)
            };

            // Picks the backdrop drawable from the playing country; any country not listed here,
            // for example a value outside these six, falls through to the blocksweden drawable.
            if (Rookie.PlayingCountry == Country.Canada)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockcanada);
            }
            else if (Rookie.PlayingCountry == Country.Sweden)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockswede);
            }
            else if (Rookie.PlayingCountry == Country.Russia)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockrussia);
            }
            else if (Rookie.PlayingCountry == Country.USA)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockusa);
            }
            else if (Rookie.PlayingCountry == Country.Finland)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockfinland);
            }
            else if (Rookie.PlayingCountry == Country.Czech)
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blockczech);
            }
            else
            {
                playerimage.SetBackgroundResource(Resource.Drawable.blocksweden);
            }
            // A weight sum of 1 lets child views share the width by fractional weights.
            playerimage.WeightSum = 1.0f;
            playerimage.Orientation = Orientation.Horizontal;
            mainroot.AddView(playerimage);

            //content
            var linearLayout2 = FindViewById<LinearLayout>(Resource.Id.linearLayout2);
            // Horizontal padding of 15 dp on the content column; at density 2.0 this is 30 px each
            // side.
            linearLayout2.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            linearLayout2.FocusableInTouchMode = true;
            // Cards are appended in call order, so the information card sits above the scouting
            // report.
            GetInformation(linearLayout2);
            GetScoutingReport(linearLayout2);

            //Fixings
            this.LoadBackDrop();

        }

        /// <summary>
        /// Builds the first card: name and flag header, position and age, which scout covers this
        /// rookie, an optional familiarity note, a five-part tier bar and a short explanation, then
        /// appends the card to linearLayout.
        /// </summary>
        void GetInformation(LinearLayout linearLayout)
        {
            //container
            Android.Support.V7.Widget.CardView crd = new Android.Support.V7.Widget.CardView(this, null, Resource.Attribute.cardViewStyle);

            // Inner vertical box of the card; every section below is added to it in order, and it
            // is added to the card at the end.
            LinearLayout ll = new LinearLayout(this, null, Resource.Attribute.itemBox);
            ll.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            ll.Orientation = Orientation.Vertical;
            LinearLayout header = new LinearLayout(this);
            header.Orientation = Orientation.Horizontal;
            header.SetGravity(GravityFlags.CenterVertical);

            //name
            TextView PlayerName = new TextView(this);
            PlayerName.SetTextAppearance(this, Resource.Style.Base_TextAppearance_AppCompat_Widget_ActionBar_Title);
            PlayerName.SetTextSize(ComplexUnitType.Sp, 25f);

            PlayerName.Text = Rookie.FirstName + " " + Rookie.LastName;

            // Right padding of 25 raw pixels separates the name from the flag view next to it.
            PlayerName.SetPadding(0, 0, 25, 0);

            var image = new LinearLayout(this);

            // The flag uses Rookie.Country, while the backdrop in OnCreate uses
            // Rookie.PlayingCountry.
            image.SetBackgroundDrawable(Link.GetFlagFromCountry(Rookie.Country));
            //image

            header.AddView(PlayerName);
            header.AddView(image);

            LinearLayout detailroot = new LinearLayout(this);
            detailroot.Orientation = Orientation.Vertical;

            //Position - Age
            TextView positionAge = new TextView(this);
            // Example text: "<position> | 19 yo" followed by a newline, which adds a blank line
            // under it.
            positionAge.Text = Conv.ToPositionString(Rookie.Position) + " | " + Rookie.Age + " yo" + System.Environment.NewLine;
            detailroot.AddView(positionAge);

            //Scouted
            var scout = new TextView(this);

            // Stays empty until a scout is found; both the label text and the early break test
            // against the empty string.
            var scoutname = "";
            HLMCore.Model.Scout s = null;

            // Scans the user team's scouts in list order; the first scout whose Prospect IDs
            // contain this rookie wins, and the outer break stops the scan once the inner loop has
            // set a name.
            foreach (var scouter in Link.UserTeam.ScoutList)
            {
                foreach (var prospect in scouter.Prospect)
                {
                    if (prospect == Rookie.ID)
                    {
                        scoutname = scouter.Firstname + " " + scouter.Lastname;
                        s = scouter;
                        break;
                    }
                }
                if (scoutname != "")
                    break;
            }
            scout.SetPadding(0, 10, 0, 10);
            // Without any matching scout the label reads "Not scouted" and s stays null, so the
            // familiarity note is skipped.
            scout.Text = scoutname != "" ? "Scouted by " + scoutname : "Not scouted";
            detailroot.AddView(scout);

            //Scout familiarity (region)
            if (s != null)
            {
                // Finds the slot of the rookie's playing country in the scout's Region array, maps
                // that value to its enum and compares by name.
                var residency = s.GetRegionEnum(s.Region[s.GetRegionIndex(Rookie.PlayingCountry)]).ToString();

                // Elite and High familiarity add no note. Poor caps the shown tier at 3, and any
                // other value that is not Elite, High or Poor caps it at 4.
                if (residency != "Elite" && residency != "High")
                {

                    var maxtier = "3";

                    if (residency != "Poor")
                    {
                        maxtier = "4";
                    }

                    TextView familiar = new TextView(this);
                    familiar.SetPadding(0, 10, 0, 10);
                    familiar.SetTextSize(ComplexUnitType.Sp, 12f);
                    familiar.Text = "Since this scout familiarity for this region is " + residency + ", the max tier for this prospect is " + maxtier;
                    familiar.SetTypeface(Typeface.Default, TypefaceStyle.Italic);

                    detailroot.AddView(familiar);
                }
            }

            
            // Header goes in before details so the name stays on top.
            ll.AddView(header);
            ll.AddView(detailroot);

            //TierHolder

            LinearLayout root = new LinearLayout(this);
            root.Orientation = Orientation.Horizontal;
            // Five equal parts: each stage below has weight 1 out of 5, so each takes a fifth of
            // the width.
            root.WeightSum = 5.0f;
            root.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // Tier decides how many segments are filled; for example tier 2 colours segments 1 and
            // 2 and leaves 3 to 5 grey, tier 0 or less leaves all grey, tier 5 or more fills all.
            int tier = Rookie.Tier;

            for (int i = 0; i < 5; i++)
            {
                LinearLayout stage = new LinearLayout(this);
                stage.Orientation = Orientation.Vertical;
                stage.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 1.0f);
                stage.SetPadding(5, 5, 5, 5);
                stage.SetGravity(GravityFlags.Left);

                TextView stagename = new TextView(this);
                stagename.Text = "Tier " + (i + 1);
                stagename.SetTextSize(ComplexUnitType.Sp, 13f);

                LinearLayout indicator = new LinearLayout(this);
                indicator.Orientation = Orientation.Vertical;
                // Indicator bar is 10 raw pixels high, not dp, so it looks thinner on dense
                // screens.
                indicator.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 10);
                indicator.SetPadding(5, 5, 5, 5);
                indicator.SetGravity(GravityFlags.Left);

                // i runs from 0, so segment i + 1 is filled when i is less than tier.
                indicator.SetBackgroundColor(i < tier ? Link.PrimaryColor : Color.LightGray);

                stage.AddView(stagename);
                stage.AddView(indicator);

                root.AddView(stage);
            }

            ll.AddView(root);

            TextView explenation = new TextView(this);
            explenation.SetPadding(0, 10, 0, 0);
            explenation.Text = "The more you scout a prospect, the higher the tier is unlocked";
            explenation.SetTextSize(ComplexUnitType.Sp, 12f);
            explenation.SetTypeface(explenation.Typeface, TypefaceStyle.Italic);

            ll.AddView(explenation);

            //Block
            Block info = new DesignLibrary_Tutorial.Material.Block(this, linearLayout, "");

            // The card is only attached at the end, after all its children are built.
            crd.AddView(ll);
            linearLayout.AddView(crd);
        }

        /// <summary>
        /// Builds the second card, the scouting report, in five rows: handedness and player type,
        /// offense and defense, motivation, injury resistance and projected overall. Each value
        /// shows "???" while its Visible* value is -1, and a small unlock hint is added while the
        /// rookie's tier is below the tier named in the hint.
        /// </summary>
        void GetScoutingReport(LinearLayout linearLayout)
        {
            //container
            Android.Support.V7.Widget.CardView crd = new Android.Support.V7.Widget.CardView(this, null, Resource.Attribute.cardViewStyle);

            LinearLayout ll = new LinearLayout(this, null, Resource.Attribute.itemBox);
            ll.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            ll.Orientation = Orientation.Vertical;
            LinearLayout header = new LinearLayout(this);
            header.Orientation = Orientation.Horizontal;
            header.SetGravity(GravityFlags.CenterVertical);

            //name
            TextView PlayerName = new TextView(this);
            PlayerName.SetTextAppearance(this, Resource.Style.Base_TextAppearance_AppCompat_Widget_ActionBar_Title);
            PlayerName.SetTextSize(ComplexUnitType.Sp, 25f);

            PlayerName.Text = "Scouting Report";

            PlayerName.SetPadding(0, 0, 25, 0);

            header.AddView(PlayerName);

            //Content
            LinearLayout content = new LinearLayout(this);
            content.Orientation = Orientation.Vertical;

            // row1 is reused for every row: after a row is added to content, the variable is
            // pointed at a new layout for the next row.
            LinearLayout row1 = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            row1.WeightSum = 1.0f;
            row1.SetPadding(5, 10, 5, 10);
            row1.Orientation = Orientation.Horizontal;
            row1.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //handeness
            LinearLayout div2 = new LinearLayout(this);
            div2.Orientation = Orientation.Vertical;
            // Each half-row column has width 0 and weight 0.5, so two columns split the row
            // evenly.
            div2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

            TextView handed = new TextView(this);
            // A VisibleHandeness of -1 hides the value; otherwise Handed.Left shows "Left" and
            // every other value shows "Right".
            handed.Text = "Handed: " + (Rookie.VisibleHandeness == -1 ? "???" : Rookie.Handed == Handed.Left ? "Left" : "Right");

            div2.AddView(handed);

            TextView handedunlock = new TextView(this);
            handedunlock.Text = "Unlock at tier 1";
            handedunlock.SetTextSize(ComplexUnitType.Sp, 11f);
            handedunlock.SetTypeface(handedunlock.Typeface, TypefaceStyle.Italic);

            // Hint only while tier is 0 or less; from tier 1 on only the value remains.
            if (Rookie.Tier < 1)
            {
                div2.AddView(handedunlock);
            }

            row1.AddView(div2);

            //type
            LinearLayout type = new LinearLayout(this);
            type.Orientation = Orientation.Vertical;
            type.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

            TextView playertype = new TextView(this);
            // Shows the enum name of PlayerType once visible.
            playertype.Text = "Playertype: " + (Rookie.VisiblePlayerType == -1 ? "???" : Rookie.PlayerType.ToString());

            type.AddView(playertype);

            TextView typeunlock = new TextView(this);
            typeunlock.Text = "Unlock at tier 1";
            typeunlock.SetTextSize(ComplexUnitType.Sp, 11f);
            typeunlock.SetTypeface(handedunlock.Typeface, TypefaceStyle.Italic);

            if (Rookie.Tier < 1)
            {
                type.AddView(typeunlock);
            }

            row1.AddView(type);
            content.AddView(row1);

            //row2
            row1 = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            row1.WeightSum = 1.0f;
            row1.SetPadding(5, 15, 5, 15);
            row1.Orientation = Orientation.Horizontal;
            row1.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //offense
            LinearLayout div3 = new LinearLayout(this);
            div3.Orientation = Orientation.Vertical;
            div3.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

            TextView offense = new TextView(this);
            // Defensemen get the label "Overall" instead of "Offense". Below tier 4 a range of 10
            // is shown, for example OffenseRange 60 gives "60-70"; at tier 4 or more the exact
            // OOffense value is shown.
            offense.Text = (Rookie.Position == Position.Defenseman ? "Overall: " : "Offense: ") + (Rookie.VisibleOffense == -1 ? "???" : Rookie.Tier < 4 ? Rookie.OffenseRange.ToString() + "-" + (Rookie.OffenseRange + 10).ToString() : Rookie.OOffense.ToString());

            div3.AddView(offense);

            TextView offunlock = new TextView(this);
            // At tier 2 or 3 the hint points to precise stats at tier 4; at tier 0 or 1 it says
            // tier 2. Since it is only added below tier 4, higher tiers never show either text.
            offunlock.Text = Rookie.Tier < 4 && Rookie.Tier >= 2 ? "Unlock precise stats at tier 4" : "Unlock at tier 2";
            offunlock.SetTextSize(ComplexUnitType.Sp, 11f);
            offunlock.SetTypeface(offunlock.Typeface, TypefaceStyle.Italic);

            if (Rookie.Tier < 4)
            {
                div3.AddView(offunlock);
            }

            row1.AddView(div3);

            //defense
            if (Rookie.Position != Position.Defenseman)
            {
                LinearLayout div4 = new LinearLayout(this);
                div4.Orientation = Orientation.Vertical;
                div4.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

                TextView defense = new TextView(this);
                // Same range rule as offense: below tier 4 it shows DefenseRange to DefenseRange +
                // 10, otherwise ODefense.
                defense.Text = "Defense: " + (Rookie.VisibleDefense == -1 ? "???" : Rookie.Tier < 4 ? Rookie.DefenseRange.ToString() + "-" + (Rookie.DefenseRange + 10).ToString() : Rookie.ODefense.ToString());

                div4.AddView(defense);

                TextView defunlock = new TextView(this);
                defunlock.Text = Rookie.Tier < 4 && Rookie.Tier >= 2 ? "Unlock precise stats at tier 4" : "Unlock at tier 2";
                defunlock.SetTextSize(ComplexUnitType.Sp, 11f);
                defunlock.SetTypeface(handedunlock.Typeface, TypefaceStyle.Italic);

                if (Rookie.Tier < 4)
                {
                    div4.AddView(defunlock);
                }

                row1.AddView(div4);
            }

            content.AddView(row1);

            //row3
            row1 = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            row1.WeightSum = 1.0f;
            row1.SetPadding(5, 15, 5, 15);
            row1.Orientation = Orientation.Vertical;
            row1.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //div
            LinearLayout MotDiv = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            // Motivation row: the label takes 0.25 of the width and the badge 0.75.
            MotDiv.WeightSum = 1.0f;
            MotDiv.Orientation = Orientation.Horizontal;
            MotDiv.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //motivation
            LinearLayout motdiv1 = new LinearLayout(this);
            motdiv1.Orientation = Orientation.Horizontal;
            motdiv1.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.25f);

            var motivation = new TextView(this)
            {
                Text = "Motivation: "
            };
            motdiv1.AddView(motivation);

            LinearLayout motdiv2 = new LinearLayout(this);
            motdiv2.Orientation = Orientation.Vertical;
            motdiv2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.75f);

            // While motivation is hidden the badge gets only the "???" text; once visible, the
            // call also passes the colour for Rookie.Motivation from GetMotivationColor and
            // Color.White.
            if (Rookie.VisibleMotivation == -1)
            {
                new DesignLibrary_Tutorial.Material.Badge(this, motdiv2, "???");
            }
            else
            {
                new DesignLibrary_Tutorial.Material.Badge(this, motdiv2, "???", Link.GetMotivationColor(Rookie.Motivation), Color.White);
            }

            MotDiv.AddView(motdiv1);
            MotDiv.AddView(motdiv2);

            row1.AddView(MotDiv);

            TextView motunlock = new TextView(this);
            motunlock.Text = "Unlock motivation at tier 3";
            motunlock.SetTextSize(ComplexUnitType.Sp, 11f);
            motunlock.SetTypeface(offunlock.Typeface, TypefaceStyle.Italic);

            // Hint shown below tier 3.
            if (Rookie.Tier < 3)
            {
                row1.AddView(motunlock);
            }

            content.AddView(row1);

            //row4
            row1 = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            row1.WeightSum = 1.0f;
            row1.SetPadding(5, 15, 5, 15);
            row1.Orientation = Orientation.Vertical;
            row1.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //div
            var InjDiv = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            InjDiv.WeightSum = 1.0f;
            InjDiv.Orientation = Orientation.Horizontal;
            InjDiv.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            //injuryresistance
            LinearLayout injdiv1 = new LinearLayout(this);
            injdiv1.Orientation = Orientation.Horizontal;
            // Injury row splits 0.4 for the label and 0.6 for the badge, which is wider than the
            // motivation label because the text is longer.
            injdiv1.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.4f);

            var injuryres = new TextView(this)
            {
                Text = "Injury Resistance: "
            };
            injdiv1.AddView(injuryres);

            LinearLayout injdiv2 = new LinearLayout(this);
            injdiv2.Orientation = Orientation.Vertical;
            injdiv2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.6f);

            if (Rookie.VisibleInjury == -1)
            {
                // In this branch VisibleInjury is -1, so the inner conditional always yields
                // "???".
                new DesignLibrary_Tutorial.Material.Badge(this, injdiv2, Rookie.VisibleInjury == -1 ? "???" : ((Motivation)(Math.Floor(Rookie.InjuryResistance) + 1)).ToString());
            }
            else
            {
                // Resistance is floored, raised by one and cast to Motivation to get both the
                // badge name and its colour; for example 2.7 becomes 2 + 1 = 3, the Motivation
                // value 3.
                new DesignLibrary_Tutorial.Material.Badge(this, injdiv2, Rookie.VisibleInjury == -1 ? "???" : ((Motivation)(Math.Floor(Rookie.InjuryResistance) + 1)).ToString(), Link.GetMotivationColor((Motivation)(Math.Floor(Rookie.InjuryResistance) + 1)), Color.White);
            }
            InjDiv.AddView(injdiv1);
            InjDiv.AddView(injdiv2);

            row1.AddView(InjDiv);

            TextView injuryunlock = new TextView(this);
            injuryunlock.Text = "Unlock injury resistance at tier 4";
            injuryunlock.SetTextSize(ComplexUnitType.Sp, 11f);
            injuryunlock.SetTypeface(offunlock.Typeface, TypefaceStyle.Italic);

            // Hint shown below tier 4.
            if (Rookie.Tier < 4)
            {
                row1.AddView(injuryunlock);
            }

            content.AddView(row1);

            //row5
            row1 = new LinearLayout(this)
            {
                LayoutParameters =
                    new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent)
            };
            row1.WeightSum = 1.0f;
            row1.SetPadding(5, 15, 5, 15);
            row1.Orientation = Orientation.Horizontal;
            row1.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);

            LinearLayout divproj = new LinearLayout(this);
            divproj.Orientation = Orientation.Vertical;
            // Single column with the full weight 1.0, so the projection fills the row.
            divproj.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 1.0f);

            TextView projOverall = new TextView(this);
            // Shows VisibleProjectionOverall itself once it is not -1.
            projOverall.Text = "Projected Overall: " + (Rookie.VisibleProjectionOverall == -1 ? "???" : Rookie.VisibleProjectionOverall.ToString());

            divproj.AddView(projOverall);

            TextView projection = new TextView(this);
            projection.Text = "Unlock projected overall at tier 5";
            projection.SetTextSize(ComplexUnitType.Sp, 11f);
            projection.SetTypeface(offunlock.Typeface, TypefaceStyle.Italic);

            // Hint shown below tier 5, the highest step of the tier bar.
            if (Rookie.Tier < 5)
            {
                divproj.AddView(projection);
            }

            row1.AddView(divproj);

            content.AddView(row1);

            // Header and content are added only after all rows exist, keeping the title above
            // them.
            ll.AddView(header);
            ll.AddView(content);

            //Block
            Block info = new DesignLibrary_Tutorial.Material.Block(this, linearLayout, "");

            crd.AddView(ll);
            linearLayout.AddView(crd);

            // A second Block is made after the card, so it comes after everything else in
            // linearLayout.
            Block empty = new DesignLibrary_Tutorial.Material.Block(this, linearLayout, "");
        }
        /// <summary>
        /// The up arrow in the toolbar arrives as Android.Resource.Id.Home; it closes this activity
        /// and goes back to the one below it, and every other item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Returns true without inflating any menu resource, so the toolbar shows no menu items.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Adds the cover image into the header layout after the content is built; CenterCrop fills
        /// the area, cutting the image's edges instead of leaving gaps.
        /// </summary>
        private void LoadBackDrop()
        {
            LinearLayout header;
            ImageView imageau;

            header = FindViewById<LinearLayout>(Resource.Id.header);
            // Aligns the header's children to the bottom centre of the header.
            header.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);

            imageau = new ImageView(this);
            imageau.LayoutParameters = new CollapsingToolbarLayout.LayoutParams(CollapsingToolbarLayout.LayoutParams.MatchParent, CollapsingToolbarLayout.LayoutParams.MatchParent);
            imageau.SetImageResource(Resource.Drawable.cover);
            imageau.SetScaleType(ImageView.ScaleType.CenterCrop);
            // Lets the image lay out behind the system bars, which works with the coloured or
            // transparent status bar set up in OnCreate.
            imageau.SetFitsSystemWindows(true);

            header.AddView(imageau);
        }

    }
}
