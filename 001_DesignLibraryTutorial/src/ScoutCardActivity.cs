/*
 * Shows the details of one scout, picked by the id passed in the launching intent, and lets the
 * user offer that scout a contract. OnCreate runs first. It sets the shared fields DP, Scout and
 * Team, and every builder method reads them. It then colours the header from the team's colours
 * and fills the scrolling lower layout with cards in a fixed order: information, regions, then
 * either the contract offer or the current assignment. The contract card keeps the offered amount
 * in Salary. Its plus and minus buttons change that amount within limits, and the send button
 * passes it to Scout.Hire.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using HLMCore.Model;
using Plugin.InAppBilling;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// Fixed to portrait, so the layout built below is only ever measured in that orientation.
    /// </summary>
    [Activity(Label = "", Theme = "@style/Theme.DesignDemo", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScoutCardActivity : AppCompatActivity
    {
        /// <summary>
        /// Key of the intent extra that carries the scout's id as a string; OnCreate reads it back
        /// with GetStringExtra and Convert.ToInt32.
        /// </summary>
        public const string ID = "0";
        /// <summary>
        /// Screen density, set in OnCreate before any card is built; dp sizes are multiplied by it
        /// to get pixels, e.g. 15 dp at density 2.0 gives 30 px.
        /// </summary>
        private float DP;
        /// <summary>
        /// Offer amount in the contract card: it starts as the asking salary limited to the team's
        /// remaining cap room, the plus and minus buttons change it, and the send button passes it
        /// to Scout.Hire.
        /// </summary>
        private int Salary { get; set; }

        /// <summary>
        /// The displayed scout, looked up once in OnCreate and read by every card builder.
        /// </summary>
        private Scout Scout { get; set; }
        /// <summary>
        /// Team whose colours and logo decorate the header: the user's team for an employed scout,
        /// otherwise the free-agent team.
        /// </summary>
        private Team Team { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When LayoutFactory asks for its error screen, none of this activity's layout is
            // built and the method returns early; otherwise the error state is reset and normal
            // setup continues.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                // base.OnCreate must still run on the early-return path, because Android throws if
                // an activity's OnCreate never calls its base.
                base.OnCreate(savedInstanceState);
                LayoutFactory.InitialiseErrorActivity(); return;
            }
            else LayoutFactory.ResetErrorActivity();

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GameActivityView);

            // Keeps the display awake while this activity is in front.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // Fix Appbar when you scroll up
            ((CoordinatorLayout.LayoutParams)(FindViewById<AppBarLayout>(Resource.Id.Here).LayoutParameters)).Behavior = new FixAppBar();

            // Must be read before the card builders below run, since they all scale padding and
            // sizes by DP.
            DP = Resources.DisplayMetrics.Density;

            LayoutInflater.Inflate(Resource.Layout.GameActivityView, null);
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            // The toolbar becomes the action bar, and the Up arrow enabled next is handled in
            // OnOptionsItemSelected.
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text.
            int id = Convert.ToInt32(Intent.GetStringExtra(ID));

            // First throws InvalidOperationException if no scout in League.ScoutList has this id.
            Scout = League.ScoutList.First(x => x.Id == id);

            if(Scout.Employed)
            {
                Team = Link.UserTeam;
            }
            else
            {
                Team = Link.FreeAgentTeam;
            }

            // Colour index 1 of the team is used both for the collapsed toolbar scrim and, below,
            // for the status bar.
            FindViewById<CollapsingToolbarLayout>(Resource.Id.toolbar_layout).ContentScrim = new ColorDrawable(Link.GetTeamColor(Team.ID)[1]);

            //StatusBar color
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Clearing TranslucentStatus and adding DrawsSystemBarBackgrounds is needed for
                // SetStatusBarColor to take effect; both calls exist only from Lollipop on, hence
                // the version check.
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Link.GetTeamColor(Team.ID)[1]);
            }

            Android.Support.Design.Widget.FloatingActionButton floatingActionButton = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fab);
            floatingActionButton.SetBackgroundColor(Link.ComplementaryColor);
            // The floating action button from the shared layout is hidden on this screen.
            floatingActionButton.Visibility = ViewStates.Gone;

            LinearLayout upper = FindViewById<LinearLayout>(Resource.Id.upperContainer);

            // Header band laid out horizontally with WeightSum 1: three stripes of 0.1 each plus a
            // 0.70 logo area add up to the full width.
            LinearLayout container = new LinearLayout(this);
            container.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // The second stripe always uses colour 2. When colours 1 and 2 are equal, the
            // container and first stripe switch to colour 0 so the first two stripes stay
            // distinguishable.
            if (Link.GetTeamColor(Team.ID)[1] == Link.GetTeamColor(Team.ID)[2])
            {
                container.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            }
            else
            {
                container.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            }
            container.WeightSum = 1F;
            container.Orientation = Orientation.Horizontal;

            LinearLayout side10 = new LinearLayout(this);
            side10.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1F);
            if (Link.GetTeamColor(Team.ID)[1] == Link.GetTeamColor(Team.ID)[2])
            {
                side10.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            }
            else
            {
                side10.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            }

            LinearLayout side11 = new LinearLayout(this);
            side11.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1F);
            side11.SetBackgroundColor(Link.GetTeamColor(Team.ID)[2]);

            LinearLayout middle = new LinearLayout(this);
            middle.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.1F);
            middle.SetBackgroundColor(Color.White);

            LinearLayout rightContainer = new LinearLayout(this);
            rightContainer.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.70F);
            // Only the top padding is scaled by density; the other sides are raw pixels. At
            // density 3, for example, the top is 90 px and the sides stay 30 px.
            rightContainer.SetPadding(30, Convert.ToInt32(DP * 30), 30, 30);
            rightContainer.SetGravity(GravityFlags.Right);

            // The logo is added only for teams whose ShortCity is not "FA", so the free-agent team
            // shows an empty right area.
            if (Team != null && Team.ShortCity != "FA")
            {
                // Logo size is 125 by 125 raw pixels, not scaled by DP.
                ImageView imgv = LayoutFactory.ImageViewBuilder(this, Team.ID, new LinearLayout.LayoutParams(125, 125), false);
                rightContainer.AddView(imgv);
            }

            container.AddView(side10);
            container.AddView(side11);
            container.AddView(middle);
            container.AddView(rightContainer);

            upper.AddView(container);

            // Lower

            LinearLayout lower = FindViewById<LinearLayout>(Resource.Id.myNestedScrollView);
            // Only the horizontal padding, 15 dp, is set; the cards start flush at the top.
            lower.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);
            lower.FocusableInTouchMode = true;

            // Cards are appended to the lower layout in call order, so the information card always
            // comes first and the region card second.
            GetInformation(lower);
            GetRegion(lower);
            // A salary of 0 is treated as unemployed, the same test GetInformation uses to print
            // "Unemployed". Such a scout gets the contract offer card; any other scout gets the
            // assignment card.
            if (Scout.Salary == 0)
            {
                // This Block on the lower layout comes before the contract card. The assignment
                // branch needs none here, because GetCurrentAssignement adds its own Blocks before
                // and after its card.
                new Block(this, lower, "");
                GetContract(lower);
            }
            else
            {
                GetCurrentAssignement(lower);
            }
            // The backdrop image goes into the collapsing header only after all cards are built.
            LoadBackDrop();
        }

        /// <summary>
        /// Builds the top card: the full name beside a country flag, then one line with age and
        /// salary. Like the other builders, it adds a Block to the parent before appending its
        /// card.
        /// </summary>
        private void GetInformation(LinearLayout linearLayout)
        {
            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.CardView);
            LinearLayout container = new LinearLayout(this, null, Resource.Style.Fullscreen);
            container.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            container.Orientation = Orientation.Vertical;

            LinearLayout upper = new LinearLayout(this);
            upper.Orientation = Orientation.Horizontal;
            upper.SetGravity(GravityFlags.CenterVertical);

            TextView playerName = new TextView(this);
            playerName.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            playerName.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            playerName.Text = Scout.Firstname + " " + Scout.Lastname;
            playerName.SetPadding(0, 0, 25, 0);

            LinearLayout flag = new LinearLayout(this);
            // The flag is looked up by the scout's Country rendered as a string and set as the
            // background of an empty LinearLayout.
            flag.SetBackgroundDrawable(Link.GetFlagFromCountry(Scout.Country.ToString()));

            upper.AddView(playerName);
            upper.AddView(flag);

            LinearLayout lower = new LinearLayout(this);
            lower.Orientation = Orientation.Horizontal;

            TextView text = new TextView(this);
            // For an employed scout the text reads length x amount; with Lenght 3, for example, it
            // shows "3 x " followed by the salary as formatted by Conv.ToString.
            text.Text = "Age: " + Scout.Age + " | Salary: " + ((Scout.Salary == 0) ? "Unemployed" : Scout.Lenght + " x " + Conv.ToString(Scout.Salary));

            lower.AddView(text);

            container.AddView(upper);
            container.AddView(lower);

            new Block(this, linearLayout, "");
            cardView.AddView(container);
            linearLayout.AddView(cardView);
        }

        /// <summary>
        /// Builds the region card: caption and italic description, then three rows of two columns.
        /// Each column pairs a country name with a badge for the scout's familiarity value at the
        /// same index.
        /// </summary>
        private void GetRegion(LinearLayout linearLayout)
        {
            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.CardView);
            LinearLayout container = new LinearLayout(this, null, Resource.Style.Fullscreen);
            container.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            container.Orientation = Orientation.Vertical;

            LinearLayout upper = new LinearLayout(this);
            upper.Orientation = Orientation.Vertical;
            upper.SetGravity(GravityFlags.CenterVertical);

            TextView caption = new TextView(this);
            caption.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            caption.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            caption.Text = "Region Stats";
            caption.SetPadding(0, 0, 25, 0);

            TextView description = new TextView(this);
            description.SetPadding(0, 10, 0, 10);
            description.Text = "The region familiarity of a scout increase when scouting in a region";
            description.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            description.SetTypeface(description.Typeface, TypefaceStyle.Italic);


            upper.AddView(caption);
            upper.AddView(description);
            container.AddView(upper);

            // i takes the values 0, 2 and 4, and each row handles indices i and i+1. That covers
            // indices 0 to 5, so Scout.Region needs at least six entries and GetCountryFromIndex
            // must accept 0 to 5.
            for (int i = 0; i < 6; i += 2)
            {
                LinearLayout table = new LinearLayout(this);
                table.Orientation = Orientation.Horizontal;
                table.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                table.SetPadding(20, 10, 20, 10);
                table.WeightSum = 1;

                LinearLayout col1 = new LinearLayout(this);
                col1.Orientation = Orientation.Horizontal;
                // Each column has weight 0.5 in a row with WeightSum 1, so the two columns split
                // the width evenly.
                col1.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5F);
                col1.WeightSum = 1;

                TextView text1 = new TextView(this);
                text1.Text = Scout.GetCountryFromIndex(i).ToString();
                text1.SetPadding(0, 0, 20, 0);

                col1.AddView(text1);

                LinearLayout col2 = new LinearLayout(this);
                col2.Orientation = Orientation.Horizontal;
                col2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5F);
                col2.WeightSum = 1;

                TextView text2 = new TextView(this);
                text2.Text = Scout.GetCountryFromIndex(i + 1).ToString();
                text2.SetPadding(0, 0, 20, 0);

                col2.AddView(text2);

                // The raw region value is turned into a Motivation by Scout.GetRegionEnum; the
                // badge shows its name on its Link colour with white text.
                Motivation m1 = Scout.GetRegionEnum(Scout.Region[i]);
                new Badge(this, col1, m1.ToString(), Link.GetMotivationColor(m1), Color.White);

                Motivation m2 = Scout.GetRegionEnum(Scout.Region[i + 1]);
                new Badge(this, col2, m2.ToString(), Link.GetMotivationColor(m2), Color.White);

                table.AddView(col1);
                table.AddView(col2);
                container.AddView(table);
            }

            new Block(this, linearLayout, "");

            cardView.AddView(container);
            linearLayout.AddView(cardView);
        }

        /// <summary>
        /// Builds the assignment card for an employed scout. It shows either a no-assignment line
        /// or the region and prospect count, followed by one clickable row per prospect. A Block is
        /// placed both before and after the card.
        /// </summary>
        private void GetCurrentAssignement(LinearLayout linearLayout)
        {
            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.CardView);
            LinearLayout container = new LinearLayout(this, null, Resource.Style.Fullscreen);
            container.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            container.Orientation = Orientation.Vertical;

            LinearLayout upper = new LinearLayout(this);
            upper.Orientation = Orientation.Horizontal;
            upper.SetGravity(GravityFlags.CenterVertical);

            TextView caption = new TextView(this);
            caption.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            caption.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            caption.Text = "Assignment";
            caption.SetPadding(0, 0, 25, 0);

            upper.AddView(caption);
            container.AddView(upper);

            LinearLayout table = new LinearLayout(this);
            table.Orientation = Orientation.Horizontal;
            table.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            // This Vertical setting replaces the Horizontal one above, so the introduction and the
            // prospect rows stack top to bottom.
            table.Orientation = Orientation.Vertical;

            TextView introduction = new TextView(this);
            introduction.SetPadding(0, 0, 0, 10);
            table.AddView(introduction);

            // An AssignementLenght of 0 means no assignment, and the prospect list is then not
            // read at all.
            if (Scout.AssignementLenght == 0)
            {
                introduction.Text = "Currently without an assignment";
            }
            else
            {
                // Reads like "Currently in" a country name, "scouting 2/" and
                // League.MAX_SCOUT_PROSPECT; the country name comes from Conv.GetCountryFromCode
                // applied to AssignementRegion.
                introduction.Text = "Currently in "+Conv.GetCountryFromCode(Scout.AssignementRegion.ToString())+" scouting "+ Scout.Prospect.Count+"/"+League.MAX_SCOUT_PROSPECT+" prospects";

                for (int i = 0; i < Scout.Prospect.Count; i++)
                {
                    // Each stored prospect id is resolved against Link.RookieList; First throws if
                    // an id has no matching rookie.
                    Rookie r = Link.RookieList.First(x => x.ID == Scout.Prospect[i]);

                    LinearLayout row = new LinearLayout(this);
                    row.Orientation = Orientation.Horizontal;
                    row.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    row.SetPadding(5, 10, 5, 10);
                    row.WeightSum = 1;
                    // Even-indexed rows get the first shade and odd rows the second, giving
                    // alternating stripes from row 0.
                    if (i % 2 == 0)
                    {
                        row.SetBackgroundColor(new Color(239, 239, 231));
                    }
                    else
                    {
                        row.SetBackgroundColor(new Color(246, 247, 239));
                    }

                    TextView prospectPosition = new TextView(this);
                    prospectPosition.Text = r.Position.ToString();
                    prospectPosition.Gravity = GravityFlags.Center;
                    // Column weights 0.2, 0.5 and 0.3 add up to the row's WeightSum of 1.
                    prospectPosition.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.2F);

                    row.AddView(prospectPosition);

                    TextView prospectName = new TextView(this);
                    prospectName.Text = r.FirstName + " " + r.LastName;
                    prospectName.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    prospectName.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5F);

                    row.AddView(prospectName);

                    TextView prospectClass = new TextView(this);
                    prospectClass.Text = r.DraftClass.ToString();
                    prospectClass.Gravity = GravityFlags.Center;
                    prospectClass.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.3F);

                    row.AddView(prospectClass);

                    table.AddView(row);
                    
                    // r is declared inside the loop body, so each row's handler captures its own
                    // rookie rather than the last one.
                    row.Click += (sender, e) =>
                    {
                        Intent intent = new Intent(this, typeof(RookieCardActivity));
                        intent.PutExtra(RookieCardActivity.ID, r.ID.ToString());
                        StartActivity(intent);
                    };

                    // A long click opens the same RookieCardActivity as a normal click, keyed by
                    // the rookie id string.
                    row.LongClick += (sender, e) =>
                    {
                        Intent intent = new Intent(this, typeof(RookieCardActivity));
                        intent.PutExtra(RookieCardActivity.ID, r.ID.ToString());
                        StartActivity(intent);
                    };
                }
            }

            container.AddView(table);

            new Block(this, linearLayout, "");

            cardView.AddView(container);
            linearLayout.AddView(cardView);

            new Block(this, linearLayout, "");
        }

        /// <summary>
        /// Builds the contract offer. It works out whether an offer is allowed and the starting
        /// amount, then wires the plus and minus buttons that change Salary in steps and the send
        /// button that calls Scout.Hire with it.
        /// </summary>
        private void GetContract(LinearLayout linearLayout)
        {
            Salary = Scout.GetAskingSalary();
            // An offer is possible while the user team employs fewer than League.MAX_SCOUT_TOTAL
            // scouts.
            bool canOffer = Link.UserTeam.ScoutList.Count(x => x.Employed) < League.MAX_SCOUT_TOTAL;

            // A scout already in the user team's list may always be offered, even when the
            // employed count is at the limit.
            if (Link.UserTeam.ScoutList.Count(x => x.Id == Scout.Id) == 1)
                canOffer = true;

            // Caps the start amount at the room left under League.MAX_SCOUT_CAP. With a cap of
            // 1,000,000, a payroll of 900,000 and an asking salary of 150,000, Salary starts at
            // 100,000.
            Salary = Math.Min(League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary(), Salary);

            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.CardView);
            LinearLayout container = new LinearLayout(this, null, Resource.Style.Fullscreen);
            container.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            container.Orientation = Orientation.Vertical;

            TextView caption = new TextView(this);
            caption.SetTextAppearance(this, Resource.Style.TextAppearance_AppCompat_Title);
            caption.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            caption.Text = "Contract Offer";

            TextView playerAverage = new TextView(this);
            // The headline uses the Scout.AskingSalary property, while the editable amount came
            // from GetAskingSalary and may have been lowered by the cap.
            playerAverage.Text = Scout.Firstname + " " + Scout.Lastname + " is asking for " + Conv.ToString(Scout.AskingSalary);
            playerAverage.SetTypeface(null, TypefaceStyle.Bold);

            LinearLayout salaryContainer = new LinearLayout(this);
            salaryContainer.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams containerParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            salaryContainer.LayoutParameters = containerParams;
            salaryContainer.SetGravity(GravityFlags.Center);

            TextView Money = new TextView(this);
            TextView moneyMinus = new TextView(this);
            TextView moneyPlus = new TextView(this);

            LinearLayout.LayoutParams paramsMoney = new LinearLayout.LayoutParams(Convert.ToInt32(150 * DP), LinearLayout.LayoutParams.WrapContent);

            Money.Text = Conv.ToString(Salary);
            Money.Gravity = GravityFlags.Center;
            Money.LayoutParameters = paramsMoney;

            LinearLayout.LayoutParams paramsMoneyMinus = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));

            moneyMinus.SetBackgroundColor(Link.PrimaryColor);
            moneyMinus.Text = "remove";
            moneyMinus.SetTextColor(Color.White);
            // The button text is drawn with MainActivity.IconFont rather than the default
            // typeface.
            moneyMinus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            moneyMinus.LayoutParameters = paramsMoneyMinus;
            moneyMinus.Gravity = GravityFlags.Center;
            // Each tap lowers the offer by 10,000 and clamps it at League.MIN_SCOUT_SALARY. With a
            // minimum of 50,000, for example, 55,000 becomes 45,000, is raised back to 50,000, and
            // the minus button is greyed. The taps do nothing when canOffer is false.
            moneyMinus.Click += (object sender, EventArgs e) =>
            {
                if (canOffer)
                {
                    Salary = Salary - 10000;
                    if (Salary < League.MIN_SCOUT_SALARY)
                    {
                        SetButtonColor(moneyMinus, false);
                        Salary = League.MIN_SCOUT_SALARY;
                    }
                    // After any decrease the amount is at or under the upper bound, the smaller of
                    // MAX_SCOUT_SALARY and the remaining cap room, so the plus button is shown
                    // active again.
                    if (Salary <= Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary()))
                    {
                        SetButtonColor(moneyPlus, true);
                    }

                    Money.Text = Conv.ToString(Salary);
                }
            };

            // Long press works like a tap but steps by 50,000, with the same clamping and button
            // recolouring.
            moneyMinus.LongClick += (object sender, View.LongClickEventArgs e) =>
            {
                if (canOffer)
                {
                    Salary = Salary - 50000;
                    if (Salary < League.MIN_SCOUT_SALARY)
                    {
                        SetButtonColor(moneyMinus, false);
                        Salary = League.MIN_SCOUT_SALARY;
                    }
                    if (Salary <= Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary()))
                    {
                        SetButtonColor(moneyPlus, true);
                    }

                    Money.Text = Conv.ToString(Salary);
                }
            };

            LinearLayout.LayoutParams paramsMoneyPlus = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));

            moneyPlus.SetBackgroundColor(Link.PrimaryColor);
            moneyPlus.Text = "add";
            moneyPlus.SetTextColor(Color.White);
            moneyPlus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            moneyPlus.LayoutParameters = paramsMoneyPlus;
            moneyPlus.Gravity = GravityFlags.Center;
            // Each tap raises the offer by 10,000. Anything above the smaller of MAX_SCOUT_SALARY
            // and the remaining cap room is cut back to that bound, and the plus button is greyed.
            moneyPlus.Click += (object sender, EventArgs e) =>
            {
                if (canOffer)
                {
                    Salary = Salary + 10000;
                    if (Salary > Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary()))
                    {
                        SetButtonColor(moneyPlus, false);
                        Salary = Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary());
                    }
                    if (Salary >= League.MIN_SCOUT_SALARY)
                    {
                        SetButtonColor(moneyMinus, true);
                    }

                    Money.Text = Conv.ToString(Salary);
                }
            };

            // Long press steps up by 50,000 with the same upper clamp and recolouring as a tap.
            moneyPlus.LongClick += (object sender, View.LongClickEventArgs e) =>
            {
                if (canOffer)
                {
                    Salary = Salary + 50000;

                    if (Salary > Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary()))
                    {
                        SetButtonColor(moneyPlus, false);
                        Salary = Math.Min(League.MAX_SCOUT_SALARY, League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary());
                    }
                    // After an increase the amount is at or above the minimum, so the minus button
                    // is shown active again.
                    if (Salary >= League.MIN_SCOUT_SALARY)
                    {
                        SetButtonColor(moneyMinus, true);
                    }

                    Money.Text = Conv.ToString(Salary);
                }
            };

            salaryContainer.AddView(moneyMinus);
            salaryContainer.AddView(Money);
            salaryContainer.AddView(moneyPlus);

            // If the starting amount already equals the full remaining cap room, the plus button
            // starts greyed.
            if (Salary == League.MAX_SCOUT_CAP - Link.UserTeam.ScoutSalary())
            {
                SetButtonColor(moneyPlus, false);
            }

            LinearLayout lenghtContainer = new LinearLayout(this);
            lenghtContainer.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams lenghtcontainerParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lenghtContainer.LayoutParameters = lenghtcontainerParams;
            lenghtContainer.SetGravity(GravityFlags.Center);

            TextView years = new TextView(this);
            TextView yearsMinus = new TextView(this);
            TextView yearsPlus = new TextView(this);

            LinearLayout.LayoutParams paramsYears = new LinearLayout.LayoutParams(Convert.ToInt32(150 * DP), LinearLayout.LayoutParams.WrapContent);

            // The length shown is the scout's asking length from GetAskingLenght, displayed with a
            // " years" suffix.
            years.Text = Scout.GetAskingLenght() + " years";
            years.Gravity = GravityFlags.Center;
            years.LayoutParameters = paramsYears;

            LinearLayout.LayoutParams paramsYearsMinus = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));

            yearsMinus.Text = "remove";
            yearsMinus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            yearsMinus.LayoutParameters = paramsYearsMinus;
            yearsMinus.Gravity = GravityFlags.Center;
            // Both length buttons use the same grey pair that SetButtonColor applies for inactive.
            yearsMinus.SetBackgroundColor(new Color(204, 204, 204));
            yearsMinus.SetTextColor(new Color(136, 136, 136));

            LinearLayout.LayoutParams paramsYearsPlus = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));
            yearsPlus.Text = "add";
            yearsPlus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            yearsPlus.LayoutParameters = paramsYearsPlus;
            yearsPlus.Gravity = GravityFlags.Center;
            yearsPlus.SetBackgroundColor(new Color(204, 204, 204));
            yearsPlus.SetTextColor(new Color(136, 136, 136));

            lenghtContainer.AddView(yearsMinus);
            lenghtContainer.AddView(years);
            lenghtContainer.AddView(yearsPlus);


            // Order inside the card: caption, asking line, then the salary row and length row,
            // each preceded by a Block, with one more Block after the length row.
            container.AddView(caption);
            container.AddView(playerAverage);
            new Block(this, container, "");
            container.AddView(salaryContainer);
            new Block(this, container, "");
            container.AddView(lenghtContainer);
            new Block(this, container, "");

            cardView.AddView(container);
            linearLayout.AddView(cardView);

            new Block(this, linearLayout, "");

            MaterialButton buttonConfirm = new MaterialButton("contractCardConfirm", this);
            buttonConfirm.SetText("SEND OFFER");
            buttonConfirm.SetBackgroundColor(Link.PrimaryColor);
            buttonConfirm.TextColor = Color.White;
            buttonConfirm.SetLayoutParams(new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent));
            // The button is built into the outer lower layout, below the card, after its text,
            // colours and layout parameters are set.
            buttonConfirm.Build(linearLayout);
            if (!canOffer)
            {
                buttonConfirm.Disable();
            }
            buttonConfirm.Button.Click += (object sender, EventArgs e) =>
            {
                // Scout.Hire decides acceptance for the current Salary. On success this activity
                // finishes and the list that launched it is refreshed. On refusal the user stays
                // here and may change the amount and send again.
                if (Scout.Hire(Salary))
                {
                    Finish();
                    // The toast uses MainActivity.Instance as its context, since this activity has
                    // just been asked to finish.
                    Toast.MakeText(MainActivity.Instance, "Offer accepted!", ToastLength.Long).Show();
                    // Which view is refreshed depends on MainActivity.SecondaryPageOpen:
                    // Frag1.Push when it is set, otherwise LayoutFactory.MyScout.Update.
                    if (MainActivity.SecondaryPageOpen)
                    {
                        MainActivity.Frag1.Push();
                    }
                    else
                    {
                        LayoutFactory.MyScout.Update();
                    }
                    
                }
                else
                {
                    Toast.MakeText(this, "Offer declined!", ToastLength.Long).Show();
                }

            };

            new Block(this, linearLayout, "");
        }

        /// <summary>
        /// Only recolours the button, primary colour with white text when active and greys when
        /// not. The click handlers still run on a grey button, and the clamping in them keeps
        /// Salary within bounds.
        /// </summary>
        public void SetButtonColor(TextView t, bool active)
        {
            if (active)
            {
                t.SetBackgroundColor(Link.PrimaryColor);
                t.SetTextColor(Color.White);
            }
            else
            {
                t.SetBackgroundColor(new Color(204, 204, 204));
                t.SetTextColor(new Color(136, 136, 136));
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // The Up arrow enabled in OnCreate arrives as Android.Resource.Id.Home and simply
            // closes this screen.
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true without inflating anything gives the toolbar an empty options menu.
            return true;
        }

        /// <summary>
        /// Fills the collapsing header's backdrop with the gradient1 drawable, centre-cropped to
        /// fill the full area and anchored to the bottom centre.
        /// </summary>
        private void LoadBackDrop()
        {
            LinearLayout backdrop = FindViewById<LinearLayout>(Resource.Id.backdrop);
            backdrop.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);

            ImageView imgBackDrop = new ImageView(this);
            imgBackDrop.LayoutParameters = new CollapsingToolbarLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            imgBackDrop.SetImageResource(Resource.Drawable.gradient1);
            imgBackDrop.SetScaleType(ImageView.ScaleType.CenterCrop);
            imgBackDrop.SetFitsSystemWindows(true);

            backdrop.AddView(imgBackDrop);
        }
    }
}
