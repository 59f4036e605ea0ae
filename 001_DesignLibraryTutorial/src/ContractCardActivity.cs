/*
 * Builds a screen where the user's team composes a contract offer for one player and sends it.
 * OnCreate reads the player id from the launching intent, derives the allowed term and salary
 * range from the player and the user's team, and then builds the header, the info and rating
 * cards, and the offer card with term and salary steppers. The fields Year and Salary hold the
 * offer being edited; every stepper, the Adjust button and the salary slider dialog write to them.
 * The Can* flags are recomputed from them to grey out buttons. Sending either opens an offer-sheet
 * dialog for a qualifying player on another team, or submits the offer directly, records it in
 * League.PreviousStatusInfo and closes the screen.
 */
using System;
using System.Linq;
using Android.App;
using Com.Tooltip;
using Android.OS;
using Hockey_Legacy_2.Model;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Widget;
using Android.Graphics.Drawables;
using Xamarin.Essentials;
using Android.Graphics;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;

namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// Portrait-only activity; it shares TabCardLayout with other card screens and fills its
    /// scrolling area with cards built in code.
    /// </summary>
    [Activity(Label = "", Theme = "@style/Theme.DesignDemo", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContractCardActivity : AppCompatActivity
    {
        /// <summary>
        /// Key of the intent extra that carries the player id as a string; SetPlayerData reads it
        /// back with GetStringExtra and Convert.ToInt32.
        /// </summary>
        public const string ID = "0";
        TextView termPlus { get; set; }
        TextView termMinus { get; set; }
        TextView moneyMinus { get; set; }
        TextView moneyPlus { get; set; }
        Team Team { get; set; }
        View View { get; set; }
        LinearLayout LinearLayout { get; set; }
        Android.Content.Context Context { get; set; }
        /// <summary>
        /// Display density, used to turn dp sizes into pixels, e.g. 15 * DP for card padding.
        /// </summary>
        float DP;
        /// <summary>
        /// Term of the offer being edited, in years; kept between MinYear and MaxYear by
        /// UpdateYear.
        /// </summary>
        int Year;
        /// <summary>
        /// Salary of the offer being edited; written by the steppers, the Adjust button and the
        /// slider dialog, and read when the offer is sent.
        /// </summary>
        int Salary;

        TextView Money;
        TextView Years;
        TextView AskingContract;

        /// <summary>
        /// Upper bound of the term: 7, or 8 when the player already belongs to the user's team,
        /// never above Player.GetMaxLenght().
        /// </summary>
        int MaxYear;
        /// <summary>
        /// Lower bound of the term: 1, or 3 when GetMaxLenght() is 3, which makes the term fixed at
        /// 3.
        /// </summary>
        int MinYear;

        Player Player;
        /// <summary>
        /// Salary ceiling for this offer: League.ELC_MAX in the three-year case, otherwise the user
        /// team's cap space. UpdateSalary treats 0 as no ceiling.
        /// </summary>
        int MaxSalary;

        /// <summary>
        /// Set by CheckButtonMoney and CheckButtonYear and then passed to SetButtonColor to show
        /// each stepper as active or greyed out.
        /// </summary>
        bool CanPlusMoney;
        bool CanMinusMoney;
        bool CanPlusYear;
        bool CanMinusYear;

        /// <summary>
        /// The call order matters. SetPlayerData must run before any Set*Card call because they all
        /// read Player, Team and the ranges. SetHistoryCard creates the stepper views that
        /// SetConfirm attaches handlers to.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // When a previous error is pending, the error screen is shown instead and nothing of
            // this activity is built.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            LayoutFactory.ResetErrorActivity();

            Context = this;

            InitLayout();
            SetPlayerData();
            // SetPlayerData calls Finish when there is no user team, but Finish does not end
            // OnCreate, so this check returns before any card reads Link.UserTeam.
            if (Link.UserTeam == null)
            {
                return;
            }
            SetHeader();
            SetPlayerInfoCard();

            SetPlayerOverallCard();
            SetHistoryCard();

            SetConfirm();


            LoadBackDrop();
        }

        /// <summary>
        /// Sets the content view and toolbar, then checks that league data exists before the cards
        /// are built.
        /// </summary>
        private void InitLayout()
        {
            
            SetContentView(Resource.Layout.TabCardLayout);

            DP = Resources.DisplayMetrics.Density;

            // A second, detached inflation of the same layout. Dialogs and progress bars receive
            // it as their parent view, and dialog buttons take their Context from it.
            View = LayoutInflater.Inflate(Resource.Layout.TabCardLayout, null);

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);



            var layoutParams = (CoordinatorLayout.LayoutParams)FindViewById<AppBarLayout>(Resource.Id.app_bar).LayoutParameters;
            // Replaces the app bar's CoordinatorLayout behavior with FixAppBar.
            layoutParams.Behavior = new FixAppBar();


            if (string.IsNullOrEmpty(ID))
            {
                Link.FirebaseHelper.LogException("Player is null: " + ContractCardActivity.ID + " ActivePage: " + MainActivity.ActivePage + " LastLoadSave: " + Link.LastLoadSave);
            }

            // League.DayList being null is treated as a sign that no league is loaded; the user is
            // told, the error is uploaded, and the activity finishes.
            if (League.DayList == null)
            {
                Toast.MakeText(this, "An error prevented the player to be shown...", ToastLength.Long).Show();
                Link.FirebaseHelper.UploadError(Link.LastLoadSave, ContractCardActivity.ID + " could not get loaded (contract)", "PlayerCardActivity.NoPlayer");
                Finish();
            }




        }

        /// <summary>
        /// Resolves the player and his team, then derives the term and salary limits and the
        /// starting offer. It assumes the id from the intent is found in either the skater or the
        /// goalie list.
        /// </summary>
        private void SetPlayerData()
        {
            int id = Convert.ToInt32(Intent.GetStringExtra(ID));
            Player = Link.SkaterList.FirstOrDefault(x => x.ID == id);
            if (Player == null)
            {
                // Goalies are looked up only when no skater has the id.
                Player = Link.GoalieList.FirstOrDefault(x => x.ID == id);
            }
            // Called before AskingContract.Lenght is read below.
            Player.GetAskContract();

            Team = Link.TeamList.FirstOrDefault(x => x.ID == Player.TeamID);

            if (Team == null)
            {
                // A player with no matching team is shown under the free-agent team, which also
                // drives the header colors.
                Team = Link.FreeAgentTeam;
            }
            if (Link.UserTeam == null)
            {
                Link.FirebaseHelper.Log(MainActivity.ActivePage, "UserTeam null", Link.UserTeamID.ToString());
                Finish();
                return;
            }
            Year = Player.AskingContract.Lenght;
            MaxYear = 7;
            MinYear = 1;

            // Only the player's current team may offer the longer maximum term.
            if (Link.UserTeam.ID == Player.TeamID)
            {
                MaxYear = 8;
            }
            MaxYear = Math.Min(MaxYear, Player.GetMaxLenght());

            // Example: if GetMaxLenght() is 3, MaxYear becomes min(7, 3) = 3 and MinYear becomes
            // 3, so the steppers cannot move the term, and the salary is capped at League.ELC_MAX.
            if (Player.GetMaxLenght() == 3)
            {
                MinYear = 3;
                MaxSalary = League.ELC_MAX;
            }
            else
            {
                MaxSalary = Link.UserTeam.CapSpace;
            }

            // Example: an asking length of 8 against a MaxYear of 7 starts the offer at 7 years.
            // Its salary is the player's price for 7 years, reduced to the cap space if that is
            // smaller.
            Year = Math.Min(Year, MaxYear);
            Salary = Math.Min(Player.GetMoneyFromYear(Math.Min(Year, MaxYear)), Link.UserTeam.CapSpace);
        }
        /// <summary>
        /// Adds a card with the name and flag, a line with position, hand, age and type (or only
        /// age for goalies), and a potential badge.
        /// </summary>
        private void SetPlayerInfoCard()
        {

            LinearLayout = FindViewById<LinearLayout>(Resource.Id.mainLayout);
            LinearLayout.SetPadding(Convert.ToInt32(15 * DP), 0, Convert.ToInt32(15 * DP), 0);



            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.InternalCard);


            LinearLayout topLayout = new LinearLayout(this, null, Resource.Layout.moreInfo_header);
            topLayout.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));

            topLayout.Orientation = Android.Widget.Orientation.Vertical;

            LinearLayout nameLayout = new LinearLayout(this);
            nameLayout.Orientation = Android.Widget.Orientation.Horizontal;
            nameLayout.SetGravity(GravityFlags.CenterVertical);


            TextView textView = new TextView(this);
            textView.SetTextAppearance(this, Resource.Style.Title);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            textView.Text = Player.FirstName + " " + Player.LastName;
            textView.SetPadding(0, 0, 25, 0);

            LinearLayout flagLayout = new LinearLayout(this);

            GradientDrawable drawable = Link.GetFlagFromCountry(Player.Country);
            flagLayout.SetBackgroundDrawable(drawable);

            nameLayout.AddView(textView);
            nameLayout.AddView(flagLayout);




            LinearLayout verticalLayout = new LinearLayout(this);
            verticalLayout.Orientation = Android.Widget.Orientation.Horizontal;
            TextView textViewJob = new TextView(this);
            if (Player.Position != Position.G)
            {
                // The trailing newline leaves a blank line under the details inside the card.
                textViewJob.Text = Player.Position + " | " + (Player.Handed == Handed.L ? "Left" : "Right") + " | " + Player.Age + " | " + Conv.ToString(Player.PlayerType) + System.Environment.NewLine;
            }
            else
            {
                textViewJob.Text = Player.Position + " | Age: " + Player.Age + System.Environment.NewLine;
            }

            verticalLayout.AddView(textViewJob);


            Badge Potential = new Badge(this, verticalLayout, Player.GetPotentialString(), Link.GetMotivationColor(Player.Motivation), Color.White);
            TooltipContainer tpc = new TooltipContainer(Potential.TextView, Player.Motivation.ToString() + " " + Player.GetPotentialString(), (int)GravityFlags.End);
            // Tapping the badge builds the tooltip only when it is not already shown. A handler
            // hides it after 1000 ms and clears IsVisible, so a later tap can show it again.
            Potential.LinearLayout.Click += (sender, e) =>
            {
                if (!tpc.IsVisible)
                {
                    var tp = tpc.Build();
                    new Handler().PostDelayed(() =>
                    {
                        tp.Dismiss();
                        tpc.IsVisible = false;
                    }, 1000);
                }
            };

            TextView teamTV = new TextView(this);

            topLayout.AddView(nameLayout);
            topLayout.AddView(verticalLayout);


            // Empty Block views act as spacers above and below the card.
            new Block(this, LinearLayout, "");
            cardView.AddView(topLayout);
            LinearLayout.AddView(cardView);
            new Block(this, LinearLayout, "");
        }
        /// <summary>
        /// Adds a card with circular rating gauges and a bar comparing offense to defense.
        /// </summary>
        private void SetPlayerOverallCard()
        {

            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.InternalCard);


            LinearLayout topLayout = new LinearLayout(this, null, Resource.Layout.moreInfo_header);
            topLayout.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            topLayout.Orientation = Android.Widget.Orientation.Vertical;

            TextView textView = new TextView(this);
            textView.SetTextAppearance(this, Resource.Style.Title);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            textView.Text = "Overall";

            LinearLayout overallLayout = new LinearLayout(this);
            LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(-1, -2);
            overallLayout.Orientation = Android.Widget.Orientation.Horizontal;
            LinearLayout ovrCol = new LinearLayout(this);
            LinearLayout offCol = new LinearLayout(this);
            LinearLayout defCol = new LinearLayout(this);

            // Each of the three columns gets weight 0.3, so they share the row evenly. All three
            // use the same LayoutParams instance.
            par = new LinearLayout.LayoutParams(-1, -2);
            par.Weight = 0.3f;
            ovrCol.LayoutParameters = par;
            ovrCol.SetGravity(GravityFlags.Center);

            offCol.LayoutParameters = par;
            offCol.SetGravity(GravityFlags.Center);

            defCol.LayoutParameters = par;
            defCol.SetGravity(GravityFlags.Center);

            // Goalies have no offense and defense ratings. Their single OVR gauge is placed in the
            // middle column, and the other two columns stay empty.
            new CircularProgressBar(View, Player.Position == Position.G ? offCol : ovrCol, Player.Overall, "OVR", new Color(82, 178, 2), Color.Gray, 75);
            if (Player.Position != Position.G)
            {
                new CircularProgressBar(View, offCol, Player.Offense, "OFF", new Color(82, 178, 2), Color.Gray, 75);
                new CircularProgressBar(View, defCol, Player.Defense, "DEF", new Color(82, 178, 2), Color.Gray, 75);
            }

            overallLayout.AddView(ovrCol);
            overallLayout.AddView(offCol);
            overallLayout.AddView(defCol);

            topLayout.AddView(textView);
            topLayout.AddView(overallLayout);

            if (Player.Position != Position.G)
            {
                // Maps the offense–defense gap to a position around 50. Example: Offense 80 and
                // Defense 74 give 50 - 6 * 5 = 20; an even player sits at 50, and higher offense
                // moves the value lower.
                new LinearProgressBar(this, topLayout, 50 - ((Player.Offense - Player.Defense) * 5), Link.PrimaryColor, "Offense", "Defense");
            }

            else
            {
                new LinearProgressBar(this, topLayout, Player.Overall, Link.PrimaryColor, "", "Overall");
            }

            cardView.AddView(topLayout);
            LinearLayout.AddView(cardView);

            new Block(this, LinearLayout, "");
        }
        /// <summary>
        /// Colors the collapsing toolbar and status bar from the team colors, draws a striped
        /// header with the team logo, and hides the floating action button. Each part logs the
        /// player's last name and a tag before rethrowing if it fails.
        /// </summary>
        private void SetHeader()
        {
            Android.Graphics.Color c1, c2, c3;
            // Team is normally set by SetPlayerData. This branch uses black, black and white and
            // switches to the free-agent team.
            if (Team == null)
            {
                Link.FirebaseHelper.Log("Contract Team was null");
                c1 = new Android.Graphics.Color(0, 0, 0);
                c2 = new Android.Graphics.Color(0, 0, 0);
                c3 = new Android.Graphics.Color(255, 255, 255);
                Team = Link.FreeAgentTeam;
            }
            else
            {
                c2 = Link.GetTeamColor(Team.ID)[1];
                c1 = Link.GetTeamColor(Team.ID)[0];
                c3 = Link.GetTeamColor(Team.ID)[2];
            }

            try
            {
                CollapsingToolbarLayout toolbarLayout = FindViewById<CollapsingToolbarLayout>(Resource.Id.toolbar_layout);
                toolbarLayout.ContentScrim = new ColorDrawable(Link.PrimaryColor);
                // The status bar color can only be set from API 21. Translucent status is cleared
                // so the color becomes visible.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                {
                    Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                    Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                    Window.SetStatusBarColor(c2);
                }
            }
            catch (Exception ex)
            {
                if (Player != null)
                {
                    Link.FirebaseHelper.Log(Player.LastName);
                }
                Link.FirebaseHelper.Log("CT - CollapsingTooolBar");
                throw ex;
            }

            try
            {
                LinearLayout headerLayout = FindViewById<LinearLayout>(Resource.Id.toolbarHeader);
                LinearLayout part1 = new LinearLayout(this);
                part1.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
                // When the second and third team colors are equal, the first color is used for the
                // outer stripe so the stripes next to each other stay distinct.
                if (c2 == c3)
                {
                    part1.SetBackgroundColor(c1);
                }
                else
                {
                    part1.SetBackgroundColor(c2);
                }
                // The three 0.1 stripes (team color, third color, white) and the 0.7 logo area add
                // up to this weight sum of 1.
                part1.WeightSum = 1;
                part1.Orientation = Android.Widget.Orientation.Horizontal;


                LinearLayout weight1 = new LinearLayout(this);
                weight1.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.1f);
                if (c2 == c3)
                {
                    weight1.SetBackgroundColor(c1);
                }
                else
                {
                    weight1.SetBackgroundColor(c2);
                }
                LinearLayout weight0 = new LinearLayout(this);
                weight0.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.1f);
                weight0.SetBackgroundColor(c3);

                LinearLayout weight2 = new LinearLayout(this);
                weight2.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.1f);
                weight2.SetBackgroundColor(Color.White);

                LinearLayout weightTeam = new LinearLayout(this);
                weightTeam.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.7f);
                weightTeam.SetPadding(30, Convert.ToInt32(DP * 30), 30, 30);
                weightTeam.SetGravity(GravityFlags.Right);

                if (Team != null)
                {
                    // No logo is added for the team whose ShortCity is "FA".
                    if (Team.ShortCity != "FA")
                    {
                        ImageView image = LayoutFactory.ImageViewBuilder(this, Team.ID, new LinearLayout.LayoutParams(125, 125));

                        weightTeam.AddView(image);
                    }
                }

                part1.AddView(weight1);
                part1.AddView(weight0);
                part1.AddView(weight2);
                part1.AddView(weightTeam);





                headerLayout.AddView(part1);
            }
            catch (Exception ex)
            {
                if (Player != null)
                {
                    Link.FirebaseHelper.Log(Player.LastName);
                }
                Link.FirebaseHelper.Log("CT - headerLayout");
                throw ex;
            }

            try
            {
                Android.Support.Design.Widget.FloatingActionButton floatingActionButton = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fab);
                floatingActionButton.SetBackgroundColor(Link.ComplementaryColor);
                // The floating action button is colored but then hidden, so this screen shows
                // none.
                floatingActionButton.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                if (Player != null)
                {
                    Link.FirebaseHelper.Log(Player.LastName);
                }
                Link.FirebaseHelper.Log("CT - fab");
                throw ex;
            }
        }
        /// <summary>
        /// Builds the offer card: a sentence stating the player's ask, an Adjust button, the term
        /// stepper and the salary stepper. The views it keeps in fields are later used by
        /// SetConfirm, UpdateYear and UpdateSalary.
        /// </summary>
        private void SetHistoryCard()
        {
            Android.Support.V7.Widget.CardView cardView = new Android.Support.V7.Widget.CardView(this, null, Resource.Style.InternalCard);

            LinearLayout topLayout = new LinearLayout(this, null, Resource.Layout.moreInfo_header);
            topLayout.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));
            topLayout.Orientation = Android.Widget.Orientation.Vertical;

            TextView textView = new TextView(this);
            textView.SetTextAppearance(this, Resource.Style.Title);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            textView.Text = "Contract Offer";

            LinearLayout yearLayout = new LinearLayout(this);
            yearLayout.Orientation = Android.Widget.Orientation.Horizontal;
            LinearLayout.LayoutParams parValue = new LinearLayout.LayoutParams(-1, -2);
            yearLayout.LayoutParameters = parValue;
            yearLayout.SetGravity(GravityFlags.Center);

            AskingContract = new TextView(this);
            // The year count in this sentence is limited to MaxYear, and the price is
            // GetMoneyFromYear(Year) for the starting term. UpdateYear rewrites the sentence for
            // the chosen term.
            AskingContract.Text = (Player.FirstName + " " + Player.LastName) + " wants a " + Math.Min(MaxYear, Player.AskingContract.Lenght) + " year" + (Player.AskingContract.Lenght > 1 ? "s" : "") + " contract worth " + Conv.ToString(Player.GetMoneyFromYear(Year));
            AskingContract.SetTypeface(null, TypefaceStyle.Bold);

            termMinus = new TextView(this);
            parValue = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));
            termMinus.SetBackgroundColor(Link.PrimaryColor);
            // The label is shown with MainActivity.IconFont, like the other three stepper labels.
            termMinus.Text = "remove";
            termMinus.SetTextColor(Color.White);
            termMinus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            termMinus.LayoutParameters = parValue;
            termMinus.Gravity = GravityFlags.Center;

            Years = new TextView(this);
            parValue = new LinearLayout.LayoutParams(Convert.ToInt32(150 * DP), -2);
            Years.Text = Math.Min(MaxYear, Player.AskingContract.Lenght) + " year" + (Math.Min(MaxYear, Player.AskingContract.Lenght) > 1 ? "s" : "");
            Years.Gravity = GravityFlags.Center;
            Years.LayoutParameters = parValue;

            termPlus = new TextView(this);
            parValue = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));
            termPlus.SetBackgroundColor(Link.PrimaryColor);
            termPlus.Text = "add";
            termPlus.SetTextColor(Color.White);
            termPlus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            termPlus.LayoutParameters = parValue;
            termPlus.Gravity = GravityFlags.Center;

            yearLayout.AddView(termMinus);
            yearLayout.AddView(Years);
            yearLayout.AddView(termPlus);


            /************************/
            /*      MONEY ZONE      */
            /************************/

            LinearLayout moneyLayout = new LinearLayout(this);
            moneyLayout.Orientation = Android.Widget.Orientation.Horizontal;

            LinearLayout.LayoutParams moneyParValue = new LinearLayout.LayoutParams(-1, -2);
            moneyLayout.LayoutParameters = moneyParValue;
            moneyLayout.SetGravity(GravityFlags.Center);

            moneyMinus = new TextView(this);
            moneyParValue = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));
            moneyMinus.SetBackgroundColor(Link.PrimaryColor);
            moneyMinus.Text = "remove";
            moneyMinus.SetTextColor(Color.White);
            moneyMinus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            moneyMinus.LayoutParameters = moneyParValue;
            moneyMinus.Gravity = GravityFlags.Center;


            LinearLayout vertical = new LinearLayout(this);
            vertical.Orientation = Android.Widget.Orientation.Vertical;
            vertical.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(150 * DP), -2);
            vertical.SetGravity(GravityFlags.Center);

            
            LinearLayout moneyTextView = new LinearLayout(this);
            moneyTextView.Orientation = Android.Widget.Orientation.Vertical;
            moneyTextView.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(75 * DP), -2);
            moneyTextView.SetGravity(GravityFlags.Center);


            Money = new TextView(this);
            // Shows the same value SetPlayerData stored in Salary: the asking price for the
            // starting term, limited to cap space.
            Money.Text = Conv.ToString(Math.Min( Player.GetMoneyFromYear(Math.Min(MaxYear, Player.AskingContract.Lenght)), Link.UserTeam.CapSpace)); ;
            Money.Gravity = GravityFlags.Center;
            Money.SetPadding(0, 0, 0, Convert.ToInt32(20));

            

            LinearLayout moneyLine = new LinearLayout(this);
            moneyLine.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);
            moneyLine.SetBackgroundColor(Color.LightGray);

            moneyTextView.AddView(Money);
            moneyTextView.AddView(moneyLine);

            vertical.AddView(moneyTextView);

            // The underline marks the amount as tappable. It is hidden under the same condition
            // that makes the click handler below do nothing, so both checks must change together.
            if(MaxYear == 3 || MaxSalary <= 1000000)
            {
                moneyLine.Visibility = ViewStates.Gone;
            }

            moneyPlus = new TextView(this);
            moneyParValue = new LinearLayout.LayoutParams(Convert.ToInt32(45 * DP), Convert.ToInt32(45 * DP));
            moneyPlus.SetBackgroundColor(Link.PrimaryColor);
            moneyPlus.Text = "add";
            moneyPlus.SetTextColor(Color.White);
            moneyPlus.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            moneyPlus.LayoutParameters = moneyParValue;
            moneyPlus.Gravity = GravityFlags.Center;


            moneyLayout.AddView(moneyMinus);
            moneyLayout.AddView(vertical);
            moneyLayout.AddView(moneyPlus);


            LinearLayout adjustLayout = new LinearLayout(this);
            adjustLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            adjustLayout.SetGravity(GravityFlags.Center);
            adjustLayout.SetPadding(0, 0, 0, Convert.ToInt32(20)); 

            MaterialButton MB = new MaterialButton("contractAdjust", this);
            MB.SetBackgroundColor(Link.PrimaryColor);
            MB.SetText("Adjust");
            MB.Build(adjustLayout);


            // Adjust resets Salary to the player's price for the currently chosen term, limited to
            // cap space, and then refreshes the salary stepper colors.
            MB.Button.Click += (sender, e) =>
            {
                Salary = Math.Min(Player.GetMoneyFromYear(Math.Min(MaxYear, Year)), Link.UserTeam.CapSpace);
                Money.Text = Conv.ToString(Salary); ;

                CheckButtonMoney(Salary);

                SetButtonColor(moneyMinus, CanMinusMoney);
                SetButtonColor(moneyPlus, CanPlusMoney);
            };

            topLayout.AddView(textView);
            topLayout.AddView(AskingContract);

            new Block(this, topLayout, "");
            topLayout.AddView(adjustLayout);
            topLayout.AddView(yearLayout);
            new Block(this, topLayout, "");
            topLayout.AddView(moneyLayout);
            new Block(this, topLayout, "");

            cardView.AddView(topLayout);
            LinearLayout.AddView(cardView);

            new Block(this, LinearLayout, "");



            // Opens a slider dialog that selects the salary in steps of one million, from
            // 1,000,000 up to the lower of League.MaxSalary and MaxSalary.
            moneyTextView.Click += (sender, e) =>
            {
                if(MaxYear != 3 && MaxSalary > 1000000)
                { 
                    LinearLayout salaryPopupLayout = new LinearLayout(this);
                    salaryPopupLayout.Orientation = Android.Widget.Orientation.Vertical;
                    salaryPopupLayout.SetPadding(10, 10, 10, 10);

                    FlatDialog alertDistribution = new FlatDialog(this, View, salaryPopupLayout);

                    TextView tv2 = new TextView(this);
                    tv2.Text = "Select Salary";

                    tv2.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    tv2.SetTextColor(Color.Black);
                    tv2.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
                    tv2.SetPadding(0, 0, 0, 20);


                    salaryPopupLayout.AddView(tv2);

                    TextView salaryText = new TextView(this);
                    salaryText.Gravity = GravityFlags.Center;

                    salaryText.Text = Conv.ToString(Salary);
                    salaryPopupLayout.AddView(salaryText);

                    // Example: a limit of 5,500,000 gives ceiling(5.5) - 1 = 5, so the slider has
                    // positions 0 to 5.
                    int sliderMax = (Convert.ToInt32(Math.Ceiling((float)Math.Min(League.MaxSalary, MaxSalary) / 1000000)) - 1);

                    SeekBar sb = LayoutFactory.SeekBarFactory(View, salaryPopupLayout, "",
                        Conv.ToString(1000000),
                        Conv.ToString(Math.Min(League.MaxSalary, MaxSalary)),
                        sliderMax);

                    // Example: a salary of 2,300,000 gives floor(2.3) - 1 = 1, which displays as
                    // 2,000,000. A salary equal to the limit jumps to the last position instead,
                    // so the limit itself is reachable.
                    int currentSliderSetting = (Convert.ToInt32(Math.Floor((float)Salary / 1000000)) - 1);
                    if (Salary == Math.Min(League.MaxSalary, MaxSalary))
                    {
                        currentSliderSetting = sliderMax;
                    }

                    sb.Progress = currentSliderSetting;


                    // Captured by both handlers below. The slider only changes this copy; Salary
                    // is written only when DONE is pressed.
                    var newSalary = Salary;

                    sb.ProgressChanged += (sender2, e2) =>
                    {
                        // Position p maps to p * 1,000,000 + 1,000,000, clamped to the limit.
                        // Example: with a limit of 5,500,000, position 5 gives 6,000,000, which is
                        // clamped to 5,500,000.
                        newSalary = Math.Min(Math.Min(League.MaxSalary, MaxSalary), (sb.Progress * 1000000) + 1000000);
                        salaryText.Text = Conv.ToString(newSalary);
                    };

                    LinearLayout buttonLayout = new LinearLayout(this);
                    buttonLayout.SetPadding(10, 10, 0, 10);
                    buttonLayout.SetGravity(GravityFlags.Right);

                    buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);


                    MaterialButton DoneButton = new MaterialButton("saveGoalieRotation", this);
                    DoneButton.SetBackgroundColor(Link.PrimaryColor);
                    DoneButton.SetText("DONE");
                    // Closing the dialog without DONE keeps the previous Salary. DONE updates the
                    // displayed amount, but not the stepper colors.
                    DoneButton.Button.Click += (sender2, e2) =>
                    {
                        Salary = newSalary;
                        Money.Text = Conv.ToString(newSalary);
                        alertDistribution.Dismiss();
                    };
                    DoneButton.Build(buttonLayout);

                    salaryPopupLayout.AddView(buttonLayout);

                    alertDistribution.SetBody(salaryPopupLayout);
                    alertDistribution.Show();
                }
            };
        }
        /// <summary>
        /// Parses text as a salary and sets an error on til for each bound it breaks; a later check
        /// replaces an earlier message. Returns false if any check fails or the text cannot be
        /// converted to an int.
        /// </summary>
        private bool NewSalaryLegit(TextInputLayout til, string text)
        {
            bool legit = true;
            try
            {
                int s = Convert.ToInt32(text);
                if (s > League.MaxSalary)
                {
                    til.Error = "Salary can't be higher than " + Conv.ToString(League.MaxSalary);
                    legit = false;
                }

                if (s < League.MinSalary)
                {
                    til.Error = "Salary can't be lower than " + Conv.ToString(League.MinSalary);
                    legit = false;
                }
                // The check compares with League.SalaryCap, while the message shows the team's cap
                // space.
                if (s > League.SalaryCap)
                {
                    til.Error = "Salary can't be higher than " + Conv.ToString(Link.UserTeam.CapSpace);
                    legit = false;
                }

            }
            catch (Exception)
            {
                til.Error = "Salary is not in a good format.";
                legit = false;
            }

            return legit;

        }
        /// <summary>
        /// Adds the send button and wires the term and salary steppers. It must run after
        /// SetHistoryCard has created those views. It ends by setting the initial enabled colors
        /// from the starting Year and Salary.
        /// </summary>
        private void SetConfirm()
        {
            MaterialButton confirm = new MaterialButton("contractCardConfirm", this);
            confirm.SetText("SEND OFFER");
            confirm.SetBackgroundColor(Link.PrimaryColor);
            confirm.TextColor = Color.White;
            confirm.SetLayoutParams(new LinearLayout.LayoutParams(-1, -2));
            confirm.Build(LinearLayout);
            // Whenever the button's focus changes, it asks for focus again.
            confirm.Button.FocusChange += (sender, e) =>
            {
                confirm.Button.RequestFocus();
            };

            new Block(this, LinearLayout, "");
            //CONTRACT LOGIC
            termMinus.Click += (sender, e) =>
            {
                UpdateYear(false);
            };

            termPlus.Click += (sender, e) =>
            {
                UpdateYear(true);
            };

            // A tap moves the salary by 25,000; a long press moves it by 250,000.
            moneyMinus.Click += (sender, e) =>
            {
                UpdateSalary(false, 25000);
            };

            moneyPlus.Click += (sender, e) =>
            {
                UpdateSalary(true, 25000);
            };

            moneyMinus.LongClick += (sender, e) =>
            {
                UpdateSalary(false, 250000);
            };

            moneyPlus.LongClick += (sender, e) =>
            {
                UpdateSalary(true, 250000);
            };


            confirm.Button.Click += (sender, e) =>
            {
                // A qualifying player on another team needs an offer sheet. The user first sees
                // what draft-pick compensation it costs and then confirms in a dialog.
                if (Player.IsQA() && Player.TeamID != Link.UserTeamID)
                {
                    List<Pick> pl = League.RFACompensation(Salary, Year, Link.UserTeam);
                    // A non-null list means the offer can go ahead with those picks, so only then
                    // is PROCEED added. When the list is null, the dialog shows only CANCEL and
                    // lists the estimated picks needed.
                    bool pickRequired = pl != null;

                    List<Button> buttonList = new List<Button>();

                    Button cancelButtonOS = new Button(View.Context);
                    cancelButtonOS.Text = "CANCEL";
                    cancelButtonOS.SetTextColor(Link.PrimaryColor);
                    cancelButtonOS.SetBackgroundColor(Color.White);

                    GradientDrawable gdOS = new GradientDrawable();
                    gdOS.SetShape(ShapeType.Rectangle);
                    gdOS.SetColor(Link.PrimaryColor);
                    gdOS.SetCornerRadius(45f);

                    Button proceedButtonOS = new Button(View.Context);
                    proceedButtonOS.Text = "PROCEED";
                    proceedButtonOS.SetTextColor(Color.White);
                    proceedButtonOS.Background = gdOS;

                    gdOS = new GradientDrawable();
                    gdOS.SetShape(ShapeType.Rectangle);
                    gdOS.SetColor(Link.PrimaryColor);
                    gdOS.SetCornerRadius(45f);

                    if (pickRequired)
                    {
                        buttonList.Add(proceedButtonOS);
                    }
                    buttonList.Add(cancelButtonOS);

                    LinearLayout pickLayout = new LinearLayout(View.Context);
                    pickLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                    pickLayout.Orientation = Android.Widget.Orientation.Vertical;
                    pickLayout.SetGravity(GravityFlags.Center);
                    pickLayout.SetPadding(0, 0, 0, 30);


                    string desc = "";

                    if (pickRequired)
                    {
                        desc = "You're about to make an offer to an RFA. Please note that these picks will need to be transfered to " + Player.LastName +"'s team";


                        // An empty but non-null list still allows the offer; it just shows that no
                        // pick is owed.
                        if (pl.Count > 0)
                        {
                            foreach (Pick p in pl)
                            {
                                TextView tv = new TextView(View.Context);
                                tv.Text = p.ToString();
                                tv.SetTextColor(new Color(120, 136, 147));
                                tv.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
                                tv.Gravity = GravityFlags.Center;
                                pickLayout.AddView(tv);
                            }
                        }
                        else
                        {
                            TextView tv = new TextView(View.Context);
                            tv.Text = "No pick required!";
                            tv.SetTextColor(new Color(120, 136, 147));
                            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
                            tv.Gravity = GravityFlags.Center;
                            pickLayout.AddView(tv);
                        }

                    }
                    else
                    {
                        desc = "You need to have these picks in order to make an offer to "+Player.LastName+". They also needs to be your own" ;

                        foreach (string s in League.RFACompensationEstimate(Salary, Year))
                        {
                            TextView tv = new TextView(View.Context);
                            tv.Text = s;
                            tv.SetTextColor(new Color(120, 136, 147));
                            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
                            tv.Gravity = GravityFlags.Center;
                            pickLayout.AddView(tv);
                        }
                    }




                    FlatDialog alert = new FlatDialog(this, View, buttonList, "Offer Sheet", desc, pickLayout);
                    alert.Show();


                    cancelButtonOS.Click += (sender2, e2) =>
                    {
                        alert.Dismiss();
                    };

                    proceedButtonOS.Click += (sender2, e2) =>
                    {
                        // The offer-sheet contract is built with extra flags that the direct offer
                        // below does not set. Its result message is not checked, and the player
                        // and today's day are appended to PreviousStatusInfo.
                        Contract c = new Contract(Link.UserTeamID, Salary, Year, true, false, true);

                        Player.ContractOffer(c, Link.UserTeam);
                        if (League.PreviousStatusInfo == null)
                        {
                            League.PreviousStatusInfo = new List<string[]>();
                        }
                        League.PreviousStatusInfo.Add(new string[] { Player.ID.ToString(), Link.Today.ID.ToString() });

                        alert.Dismiss();
                        Toast.MakeText(View.Context, "Offer sent!", ToastLength.Short).Show();
                        Finish();
                    };

                }
                else
                {

                    Contract c = new Contract(Link.UserTeamID, Salary, Year, true);
                    string Message = Player.ContractOffer(c, Link.UserTeam);
                    // An empty message from ContractOffer means the offer went through. Any other
                    // text is shown to the user as the reason.
                    if (Message == "")
                    {
                        Toast.MakeText(View.Context, "Offer sent!", ToastLength.Short).Show();
                        if (League.PreviousStatusInfo == null)
                        {
                            League.PreviousStatusInfo = new List<string[]>();
                        }

                        // Earlier entries for this player are removed first, so PreviousStatusInfo
                        // keeps one entry per player from this path.
                        League.PreviousStatusInfo.RemoveAll(x => x[0] == Player.ID.ToString());
                        League.PreviousStatusInfo.Add(new string[] { Player.ID.ToString(), Link.Today.ID.ToString() });

                        //Change color in Contract Overview
                        if (LayoutFactory.IsContractUserTeam)
                        {
                            // The player's row color is changed in the filtered list (indexed
                            // through Id) and in the unfiltered list (indexed through IdOriginal),
                            // so the mark survives when filters change.
                            int i = LayoutFactory.ContractResponsiveDataTable.Holder.Id.IndexOf(Player.ID);
                            ((List<Color>)LayoutFactory.ContractResponsiveDataTable.Holder.ChipFilter[1][1])[i] = Color.ParseColor("#FFA726");

                            i = LayoutFactory.ContractResponsiveDataTable.Holder.IdOriginal.IndexOf(Player.ID);
                            ((List<Color>)LayoutFactory.ContractResponsiveDataTable.Holder.Chip[1][1])[i] = Color.ParseColor("#FFA726");
                        }

                        LayoutFactory.ContractResponsiveDataTable.Update();
                    }
                    else { Toast.MakeText(View.Context, Message, ToastLength.Short).Show(); }
                    // The screen closes whether or not the offer was accepted.
                    Finish();
                }
            };




            CheckButtonMoney(Salary);
            SetButtonColor(moneyMinus, CanMinusMoney);
            SetButtonColor(moneyPlus, CanPlusMoney);

            CheckButtonYear(Year);
            SetButtonColor(termMinus, CanMinusYear);
            SetButtonColor(termPlus, CanPlusYear);



        }
        /// <summary>
        /// Changes Salary by amount. Raising it applies the league maximum, then MaxSalary when it
        /// is not 0, then the team's cap space. Lowering it stops at League.MinSalary. Example:
        /// 990,000 plus 25,000 with a MaxSalary of 1,000,000 ends at 1,000,000.
        /// </summary>
        private void UpdateSalary(bool plus, int amount)
        {
            if (plus)
            {
                Salary += amount;
                if (Salary > League.MaxSalary)
                {
                    Salary = League.MaxSalary;
                }

                if (MaxSalary != 0 && Salary > MaxSalary)
                {
                    Salary = MaxSalary;
                }

                if (Salary > Link.UserTeam.CapSpace)
                {
                    Salary = Link.UserTeam.CapSpace;
                }

            }
            else
            {
                Salary -= amount;
                if (Salary < League.MinSalary)
                {
                    Salary = League.MinSalary;
                }
            }

            


            // The label and button states are refreshed after every change, including one that was
            // clamped.
            Money.Text = Conv.ToString(Salary);

            CheckButtonMoney(Salary);

            SetButtonColor(moneyMinus, CanMinusMoney);
            SetButtonColor(moneyPlus, CanPlusMoney);
        }
        /// <summary>
        /// Plus is disabled when money equals MaxSalary exactly or reaches the cap space. Minus is
        /// disabled only when money equals League.MinSalary exactly.
        /// </summary>
        private void CheckButtonMoney(int money)
        {
            if (money == MaxSalary || money >= Link.UserTeam.CapSpace)
            {
                CanPlusMoney = false;
            }
            else
            {
                CanPlusMoney = true;
            }

            if (money == League.MinSalary)
            {
                CanMinusMoney = false;
            }
            else
            {
                CanMinusMoney = true;
            }
        }
        /// <summary>
        /// Plus is disabled at or above MaxYear. Minus is disabled at 1 or at MinYear, so a fixed
        /// three-year term disables both buttons.
        /// </summary>
        private void CheckButtonYear(int year)
        {
            if (year >= MaxYear)
            {
                CanPlusYear = false;
            }
            else
            {
                CanPlusYear = true;
            }

            if (year == 1 || year == MinYear)
            {
                CanMinusYear = false;
            }
            else
            {
                CanMinusYear = true;
            }
        }
        /// <summary>
        /// Moves the term by one within MinYear and MaxYear. It then refreshes the stepper colors
        /// and rewrites both the term label and the ask sentence with the price for the new term.
        /// Salary is left unchanged; the Adjust button applies the new price.
        /// </summary>
        private void UpdateYear(bool plus)
        {
            if (plus)
            {
                if (Year < MaxYear)
                {
                    Year++;
                }
            }
            else
            {
                if (Year > MinYear)
                {
                    Year--;
                }
            }

            CheckButtonYear(Year);

            SetButtonColor(termMinus, CanMinusYear);
            SetButtonColor(termPlus, CanPlusYear);

            Years.Text = Year + " year" + (Year > 1 ? "s" : "");
            AskingContract.Text = (Player.FirstName + " " + Player.LastName) + " wants a " + Year + " year" + (Year > 1 ? "s" : "") + " contract worth " + Conv.ToString(Player.GetMoneyFromYear(Year));

        }
        /// <summary>
        /// Active buttons use the primary color with white text; inactive ones use a light grey
        /// background with darker grey text. Only appearance changes here; the click handlers stay
        /// attached and rely on their own bounds.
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
            // The toolbar's up arrow closes this screen.
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Returns true without inflating a menu, so the toolbar shows no menu items.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Fills the collapsing header backdrop. It shows the player's custom face at 336 by 336
        /// pixels (4 * 84) when one exists, otherwise a silhouette cropped to fill the area.
        /// </summary>
        private void LoadBackDrop()
        {
            LinearLayout backDropLayout = FindViewById<LinearLayout>(Resource.Id.backdrop);
            backDropLayout.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);

            if (Link.CustomFace.Contains(Player.ID))
            {
                ImageView imageViewPortrait;
                imageViewPortrait = new ImageView(this);

                imageViewPortrait.LayoutParameters = new CollapsingToolbarLayout.LayoutParams(Convert.ToInt32(4 * 84), Convert.ToInt32(4 * 84));
                imageViewPortrait.SetImageURI(Link.GetPlayerFace(Player.ID));
                backDropLayout.AddView(imageViewPortrait);
            }
            else
            {

                ImageView image = new ImageView(this);
                image.LayoutParameters = new CollapsingToolbarLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
                image.SetImageResource(Resource.Drawable.silhouette);
                image.SetScaleType(ImageView.ScaleType.CenterCrop);
                image.SetFitsSystemWindows(true);
                backDropLayout.AddView(image);
            }
        }
    }
}
