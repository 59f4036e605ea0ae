/*
 * Builds a help screen that shows the game's help topics as a vertical accordion inside one card,
 * with one topic expanded at a time. OnCreate sets up the toolbar and a striped header in the user
 * team's colors. It then creates a title and an empty container for each PageList entry and
 * expands the entry named by the intent's "page" extra. Update picks a Get...Help method from
 * ActivePage, and that method builds a fresh layout into the shared Body field; the caller then
 * places Body under the active title. Title taps and the "More information" chips both use the
 * same swap, and chips reach it through UpdateTitles, which fakes a tap on the matching title.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Graphics;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Android.Util;
using Android.Support.V7.App;

namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// Opens with an empty label, the demo theme and a portrait lock. The activity creates and owns
    /// every help view it shows, and keeps the state of the expanded topic in the fields below.
    /// </summary>
    [Activity(Label = "", Theme = "@style/Theme.DesignDemo", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HelpCardActivity : AppCompatActivity
    {
        public const string ID = "0";

        /// <summary>
        /// Screen density factor from DisplayMetrics, used to turn dp sizes into pixels. For
        /// example, 15 dp at density 2.0 gives 30 px. It is read in OnCreate before any padding is
        /// computed.
        /// </summary>
        private float DP;
        private string Title { get; set; }
        /// <summary>
        /// Layout built by the latest Get...Help call. Each call replaces it with a new view
        /// instead of reusing the old one, because an Android view can only have one parent and the
        /// old Body may still sit in another topic's container.
        /// </summary>
        private LinearLayout Body { get; set; }
        private TextView TitleTextView { get; set; }

        private LinearLayout TextInfoLayout { get; set; }
        /// <summary>
        /// Name of the expanded topic. It is compared with PageList entries, with the case labels
        /// in Update and with each title's Text, so all three must spell a topic identically,
        /// including the ampersand in "Contract &amp; Extension".
        /// </summary>
        private string ActivePage { get; set; }
        /// <summary>
        /// Ordered topic names. The list order is the on-screen order of the titles, and each name
        /// needs a matching case in Update, or its section opens with no new content.
        /// </summary>
        private List<string> PageList { get; set; }
        /// <summary>
        /// Title currently drawn in bold; its typeface is set back to normal when another title
        /// becomes active.
        /// </summary>
        private TextView ActiveTextView { get; set; }
        /// <summary>
        /// Container under the active title that holds Body. It is emptied before the next topic's
        /// Body is attached under a different title.
        /// </summary>
        private LinearLayout ActiveLayout { get; set; }

        /// <summary>
        /// Every title view in PageList order, kept so UpdateTitles can find a title by its text
        /// and fire its click handler.
        /// </summary>
        private List<TextView> TextViews { get; set; }
        /// <summary>
        /// Builds the whole screen in one pass: toolbar and status bar, team color band, hidden
        /// filter button, then the card with one title and container per topic. It finishes with
        /// the start topic expanded.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When LayoutFactory reports that its error screen should be shown, all help setup is
            // skipped. base.OnCreate is still called before returning, because Android requires
            // every OnCreate override to call through to the base class.
            if (LayoutFactory.ShouldShowErrorActivity())
            {
                LayoutFactory.InitialiseErrorActivity();
                base.OnCreate(savedInstanceState);
                return;
            }

            // Reached only on the normal path, before any help content is built.
            LayoutFactory.ResetErrorActivity();

            // The topic list is filled before the start page is read, so that the loop below can
            // compare each entry with ActivePage.
            PageList = new List<string>();
            PageList.Add("Office");
            PageList.Add("News");
            PageList.Add("Calendar");
            PageList.Add("Lineup");
            PageList.Add("Roster");
            PageList.Add("Trade");
            PageList.Add("Contract & Extension");
            PageList.Add("Scouting");
            PageList.Add("Draft");
            PageList.Add("Player");
            PageList.Add("Player Stats");
            PageList.Add("Standing");
            // The start topic comes from the "page" string extra of the launching intent. It must
            // equal one of the entries above exactly; only then does the loop mark a title active
            // and assign ActiveTextView and ActiveLayout.
            ActivePage = Intent.GetStringExtra("page").ToString(); // start page

            // Called after the topic list is ready and before SetContentView, which needs the
            // activity already initialised by the base class.
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.help_card);

            // Team whose colors fill the status bar and the header stripes below.
            Team h = Link.UserTeam;
            if (h == null)
            {
                // A missing user team falls back to the free-agent team, so h.ID can still be used
                // for every color lookup. The case is logged with the stored user team id so it
                // can be traced.
                h = Link.FreeAgentTeam;
                Link.FirebaseHelper.LogException($"HelpCardActivity : team is null - {Link.UserTeamID}");
            }

            // Must be set before the first padding that multiplies by DP further down.
            DP = Resources.DisplayMetrics.Density;

            LayoutInflater inflater = LayoutInflater;
            View container = inflater.Inflate(Resource.Layout.help_card, null);
            // The toolbar comes from the help_card layout that SetContentView installed above.
            Android.Support.V7.Widget.Toolbar toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.tool_bar);

            // SupportActionBar only refers to this toolbar after SetSupportActionBar, so the
            // up-arrow call must follow it. The up arrow reports Android.Resource.Id.Home, which
            // OnOptionsItemSelected handles.
            SetSupportActionBar(toolBar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            CollapsingToolbarLayout toolBarLayout = FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsing);

            // The scrim is the drawable shown over the collapsing toolbar once it is collapsed;
            // here it uses the app's primary color.
            toolBarLayout.ContentScrim = new ColorDrawable(Link.PrimaryColor);

            // A status bar color can only be set from Lollipop (API 21) on. Translucent status is
            // cleared and system bar backgrounds are enabled so that SetStatusBarColor takes
            // effect. The bar uses team color index 1.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                // Add FLAG_DRAWS_SYSTEM_BAR_BACKGROUNDS flag to the window
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Link.GetTeamColor(h.ID)[1]);
            }
            // Host view for the header stripe band. The band is built in code and added as its
            // only new child at the end of this block.
            LinearLayout topTeam = FindViewById<LinearLayout>(Resource.Id.topteam_layout);

            // The band fills the host. It has three children of weight 0.1 under a WeightSum of 1,
            // so each takes 10% of the width and the band's own background shows across the
            // remaining 70% on the right.
            LinearLayout topTeamLayout = new LinearLayout(this);
            topTeamLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // Color index 1 is used unless it equals index 2, in which case index 0 is used
            // instead, so the band does not repeat the second stripe's color. Example: if indexes
            // 1 and 2 hold the same blue, the band and first stripe take index 0, then come the
            // blue stripe and a white one.
            if (Link.GetTeamColor(h.ID)[1] == Link.GetTeamColor(h.ID)[2])
            {
                topTeamLayout.SetBackgroundColor(Link.GetTeamColor(h.ID)[0]);
            }
            else
            {
                topTeamLayout.SetBackgroundColor(Link.GetTeamColor(h.ID)[1]);
            }

            // WeightSum of 1 makes the 0.1 weights below mean 10% of the band's width each,
            // instead of sharing all of it.
            topTeamLayout.WeightSum = 1;
            topTeamLayout.Orientation = Orientation.Horizontal;

            // First stripe, 10% wide, chosen by the same rule as the band. It therefore matches
            // the 70% remainder, which the white stripe separates from it.
            LinearLayout topPrimary = new LinearLayout(this);
            topPrimary.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            if (Link.GetTeamColor(h.ID)[1] == Link.GetTeamColor(h.ID)[2])
            {
                topPrimary.SetBackgroundColor(Link.GetTeamColor(h.ID)[0]);
            }
            else
            {
                topPrimary.SetBackgroundColor(Link.GetTeamColor(h.ID)[1]);
            }


            // Second stripe always uses color index 2.
            LinearLayout topSecond = new LinearLayout(this);
            topSecond.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            topSecond.SetBackgroundColor(Link.GetTeamColor(h.ID)[2]);

            // Third stripe is plain white, separating the team colors from the rest of the band.
            LinearLayout topComplementary = new LinearLayout(this);
            topComplementary.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            topComplementary.SetBackgroundColor(Color.White);


            // The AddView order sets the left-to-right order: first stripe, index-2 stripe, white.
            topTeamLayout.AddView(topPrimary);
            topTeamLayout.AddView(topSecond);
            topTeamLayout.AddView(topComplementary);
            topTeam.AddView(topTeamLayout);

            // The filter button from the shared layout is set to Gone, so it is not drawn and
            // takes no layout space on this screen.
            FloatingActionButton filter = FindViewById<FloatingActionButton>(Resource.Id.filter);
            filter.SetBackgroundColor(Link.ComplementaryColor);
            filter.Visibility = ViewStates.Gone;

            LinearLayout cardContent = FindViewById<LinearLayout>(Resource.Id.card_content);
            // 15 dp of padding on the left and right. Convert.ToInt32 rounds to the nearest
            // integer with ties to even, so at density 1.5 the value 22.5 becomes 22 px.
            cardContent.SetPadding(Convert.ToInt32(15f * DP), 0, Convert.ToInt32(15f * DP), 0);
            cardContent.FocusableInTouchMode = true;

            // Gives Body an initial value. The start topic's Update call in the loop replaces it
            // before anything is attached.
            Body = new LinearLayout(this);
            // Single card that holds the heading and every topic.
            CardView news = new CardView(this, null, Resource.Style.ItemForecast);

            LinearLayout cardLayout = new LinearLayout(this, null, Resource.Style.ForecastCard);
            // 15 dp of padding on all four sides inside the card, using the same rounding as
            // above.
            cardLayout.SetPadding(Convert.ToInt32(15f * DP), Convert.ToInt32(15f * DP), Convert.ToInt32(15f * DP), Convert.ToInt32(15f * DP));
            cardLayout.Orientation = Orientation.Vertical;

            // Horizontal row for the card heading, vertically centered.
            LinearLayout headerLayout = new LinearLayout(this); ;
            headerLayout.Orientation = Orientation.Horizontal;
            headerLayout.SetGravity(GravityFlags.CenterVertical);

            // Card heading. Its padding is given in raw pixels, not scaled by DP.
            TextView titleH = new TextView(this);
            titleH.SetTextAppearance(this, Resource.Style.Title);
            titleH.SetTextSize(ComplexUnitType.Sp, 25);
            titleH.Text = "Navigation";
            titleH.SetPadding(0, 0, 25, 0);

            headerLayout.AddView(titleH);

            // Wraps helpContentLayout; it becomes the second child of the card, under the heading.
            LinearLayout ContentLayout = new LinearLayout(this);
            ContentLayout.Orientation = Orientation.Vertical;

            // Receives four views per topic in the loop, in PageList order.
            LinearLayout helpContentLayout = new LinearLayout(this);
            helpContentLayout.Orientation = Orientation.Vertical;

            

            // Filled in the same order as PageList, so UpdateTitles searches the titles in screen
            // order.
            TextViews = new List<TextView>();
            // Each topic adds four views in order: its title, its content container, a 9 px high
            // gap and a 3 px gray spacer. With the 12 entries above, helpContentLayout ends up
            // with 48 children.
            for (int i = 0; i < PageList.Count; i++)
            {
                TextView title = new TextView(this);
                title.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                title.Text = PageList[i];
                title.SetTextSize(Android.Util.ComplexUnitType.Sp, 20f);
                // 20 px of vertical padding in raw pixels around each title, giving every title a
                // larger touch area.
                title.SetPadding(0, 20, 0, 20);
                title.Gravity = GravityFlags.Left;

                // Holds this topic's Body only while the topic is expanded and is empty otherwise,
                // so collapsed topics show only their title.
                LinearLayout helpContent = new LinearLayout(this);
                helpContent.Orientation = Orientation.Vertical;

                helpContentLayout.AddView(title);
                helpContentLayout.AddView(helpContent);

                LinearLayout div = new LinearLayout(this);
                // 9 px high row with no background, leaving blank space between a topic's content
                // and the gray spacer.
                div.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 9);
                helpContentLayout.AddView(div);
                helpContentLayout.AddView(GetSpacer());

                TextViews.Add(title);

                // Start topic: its title turns bold, Update builds its content and Body is
                // attached under it. Update must run before AddView, because Body only holds this
                // topic's layout after that call.
                if (ActivePage == PageList[i])
                {
                    ActiveTextView = title;
                    ActiveLayout = helpContent;
                    title.SetTypeface(title.Typeface, TypefaceStyle.Bold);
                    Update();
                    ActiveLayout.AddView(Body);
                }

                // Each handler captures its own title and helpContent, so a tap knows which
                // container to fill. Tapping the title that is already active goes through the
                // same steps and rebuilds its content in place.
                title.Click += delegate
                {
                    // Sets the previously active title back to normal weight; it is found through
                    // ActiveTextView, not through the captured title.
                    ActiveTextView.SetTypeface(title.Typeface, TypefaceStyle.Normal);
                    // Emptying the old container detaches the old Body from its parent. Without
                    // this, the old topic would stay expanded next to the new one.
                    ActiveLayout.RemoveAllViews();

                    title.SetTypeface(title.Typeface, TypefaceStyle.Bold);
                    ActiveTextView = title;
                    // Copies the title text into ActivePage so Update picks the matching case;
                    // when the tap comes from a chip, this writes back the same value the chip
                    // set.
                    ActivePage = title.Text;
                    ActiveLayout = helpContent;
                    // Rebuilds Body for the new topic before it is attached. A new Body is
                    // required because the old one was just removed from another container.
                    Update();
                    ActiveLayout.AddView(Body);
                };
            }

            // The tree is assembled from the inside out: topic list, then content wrapper, then
            // the card's vertical layout, then the card, then the page's card_content.
            ContentLayout.AddView(helpContentLayout);

            // Heading first and topics second, because a vertical LinearLayout stacks children in
            // the order they are added.
            cardLayout.AddView(headerLayout);
            cardLayout.AddView(ContentLayout);

            Block blocks = new Block(this, cardContent, "");

            news.AddView(cardLayout);

            cardContent.AddView(news);

            Update();

            LoadBackDrop();

        }

        /// <summary>
        /// Returns a new full-width, 3 px high light gray line used as a separator between topics.
        /// Each call makes a new view, because one view cannot be added to two parents.
        /// </summary>
        private LinearLayout GetSpacer()
        {
            LinearLayout v = new LinearLayout(this);
            v.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 3);
            v.SetBackgroundColor(Color.LightGray);
            return v;
        }

        /// <summary>
        /// Opens the topic named by ActivePage by calling CallOnClick on the title with the same
        /// text, so chips reuse the title handler instead of repeating the swap. Example: the Draft
        /// chip sets ActivePage to "Draft", and the loop fires the ninth title, which collapses the
        /// current topic and expands Draft. A name that matches no title leaves the screen
        /// unchanged.
        /// </summary>
        private void UpdateTitles()
        {
            foreach(TextView t in TextViews)
            {
                if(t.Text == ActivePage)
                {
                    t.CallOnClick();
                }
            }
        }

        /// <summary>
        /// Maps ActivePage to the method that fills Body. The case order differs from PageList,
        /// which does not affect matching. A page name with no case leaves Body unchanged.
        /// </summary>
        private void Update()
        {
            switch (ActivePage)
            {
                case "Office":
                    GetOfficeHelp();
                    break;
                case "News":
                    GetNewsHelp();
                    break;
                case "Calendar":
                    GetCalendarHelp();
                    break;
                case "Lineup":
                    GetLineupHelp();
                    break;
                case "Roster":
                    GetRosterHelp();
                    break;
                case "Trade":
                    GetTradeHelp();
                    break;
                case "Contract & Extension":
                    GetContractHelp();
                    break;
                case "Scouting":
                    GetScoutingHelp();
                    break;
                case "Player":
                    GetPlayerHelp();
                    break;
                case "Player Stats":
                    GetPlayerStatsHelp();
                    break;
                case "Draft":
                    GetDraftHelp();
                    break;
                case "Standing":
                    GetStandingHelp();
                    break;
            }   
        }

        /// <summary>
        /// Builds the Lineup topic: a formatted paragraph and one row of link chips, all in a
        /// vertical layout that fills the width and wraps its height.
        /// </summary>
        private void GetLineupHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            // Html.FromHtml turns the em, strong and br tags in the text below into styled spans,
            // which are assigned through TextFormatted instead of Text so that the styling is
            // kept.
            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<em>By pressing on a player for a long time, his information card appears.<br/>" + "By pressing on two players you can change their position.</em>" +
                "<br/> <br/>" +
                "<strong>Offense</strong>" + " <br/> " + 
                "The offense page allows you to manage the players in your lineup who are playing on offense. A regular lineup consists of four lines each containing a left winger (LW), a center (C), a right winger (RW). <br/><br/>" +
                "Players on the first line should be over 87 overall. Players in the second line should be between 84-87. Third line players should be between 82 and 85 and fourth line players below 81.<br/><br/>As there is a limit of 12 forwards, players can end up in the scratch section. These players are part of the lineup but they dont participate in games against opposing teams. " +
                "<br/><br/><strong>Defense and Goaltending</strong>" +
                " <br/>" +
                " As in the offense section, this one displays the defenders and goaltenders of your team.<br/><br/>"+
                "For the defenders, there are three pairs. Thus first-pair defensemen should have a rating of over 87. Defensemen of second pairs are between 83 and 87 and those of the third pair should be above 79.<br/><br/>"+
                "As there is a limit of 12 forwards, players can end up in the scratch section. These players are part of the lineup but they dont participate in games against opposing teams." +
                " <br/><br/><strong>View Line</strong><br/> " +
                "This section allows you to see the lineup of the other teams. You can touch the team logo to select another one." +
                "<br/><br/><em>More information:</em>"

            );
            layout.AddView(paragraph);

            // Horizontal row that holds the "More information" chips under the paragraph.
            LinearLayout c = new LinearLayout(this);
            c.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c.Orientation = Orientation.Horizontal;

            // Chip's Build receives the row, and the chip's TextView is the view whose tap is
            // handled.
            Chip chip1 = new Chip(this);
            chip1.SetText("Player");
            chip1.Build(c);
            // A chip tap sets ActivePage and calls UpdateTitles. The Player title's handler then
            // collapses Lineup and expands Player.
            chip1.TextView.Click += delegate
            {
                ActivePage = "Player";
                UpdateTitles();
            };

            // A 20 px wide white block after the chip keeps the next item apart from it.
            c.AddView(GetDivider());

            layout.AddView(c);

            // Body is assigned last; the caller, either OnCreate or a title handler, attaches it
            // after this method returns.
            Body = layout;

        }
        /// <summary>
        /// Builds the Office topic: a paragraph describing the header and the My Team section, then
        /// two rows of chips.
        /// </summary>
        private void GetOfficeHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            // The stacked br tags give blank lines between sections, because the text has no p
            // blocks.
            paragraph.TextFormatted = Android.Text.Html.FromHtml("In the header, you can see the events of the current week, the progression of the season as well as statistics about your team (attack, defense, goalkeeping). " + 
                "<br/> " +
                "<br/> " +
                "<br/>" +
                "The My Team section displays information about your team: <br/><br/>" +
                "<strong>Record</strong>: Your team record in the form of victory, defeat and loss in overtime. <br/>" +
                "<strong>Cap Space</strong>: Your salary space under the league salary cap. <br/>" +
                "<strong>Roster</strong>: Your number of players under contracts.<br/>" +
                "<strong>Lineup</strong>: Your number of players in your lineup.<br/>" +
                "<strong>Status</strong>: Your team status. " + 
                "<br/>" +
                "<br/>" + 
                "<br/>" + 
                "<em>More information:</em>"

            );
            layout.AddView(paragraph);

            LinearLayout c = new LinearLayout(this);
            c.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c.Orientation = Orientation.Horizontal;

            Chip chip1 = new Chip(this);
            chip1.SetText("Calendar");
            // The handler is attached before Build here. The chip's TextView exists before Build,
            // because it is used first.
            chip1.TextView.Click += delegate
            {
                ActivePage = "Calendar";
                UpdateTitles();
            };
            chip1.Build(c);

            c.AddView(GetDivider());

            // The Lineup chip is created third but added second, because the AddView order into
            // the row, not the variable name, sets the position.
            Chip chip3 = new Chip(this);
            chip3.SetText("Lineup");
            chip3.TextView.Click += delegate
            {
                ActivePage = "Lineup";
                UpdateTitles();
            };
            chip3.Build(c);

            c.AddView(GetDivider());

            Chip chip2 = new Chip(this);
            chip2.SetText("Roster");
            chip2.TextView.Click += delegate
            {
                ActivePage = "Roster";
                UpdateTitles();
            };
            chip2.Build(c);

            c.AddView(GetDivider());


            // Second chip row with 25 px of raw top padding. It holds the Player chip so that chip
            // sits on its own line below the first three.
            LinearLayout c1 = new LinearLayout(this);
            c1.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c1.Orientation = Orientation.Horizontal;
            c1.SetPadding(0,25,0,0);

            Chip chip4 = new Chip(this);
            chip4.SetText("Player");
            chip4.Build(c1);
            chip4.TextView.Click += delegate
            {
                ActivePage = "Player";
                UpdateTitles();
            };

            c1.AddView(GetDivider());

            // Both rows follow the paragraph in the vertical layout, first row above second.
            layout.AddView(c);
            layout.AddView(c1);
            Body = layout;
        }

        /// <summary>
        /// Builds the Roster topic: paragraph only, with no link chips. Spacing comes from the p
        /// blocks instead of br tags.
        /// </summary>
        private void GetRosterHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>A team cannot have a salary cap above the limit imposed by the league. The limit increases each year. The salary cap of your team is calculated based on the sum of the salary of each players in your lineup. Thus you have to stay below the ceiling with your 23 players allowed in your lineup.</p>"
                + "<p> You can manage which players are part of the lineup thanks to the Roster Move page. The top section allows you to remove players from your lineup while the bottom section allows you to add players to your lineup. However, you must respect at all times the limit of 23 players in total, minimum of 12 forwards, minimum of 6 defenders, minimum of 2 goalies and stay below the salary cap limit. It is important to note that a team cannot have more than 50 players under contract.</p>"
                + "<p> When you tap a box, the list of available players is displayed. Tap a player to add it, or tap and hold to display their info card.</p>");
            layout.AddView(paragraph);

            Body = layout;

        }
        /// <summary>
        /// Builds the Trade topic, with chips for Contract &amp; Extension and Player under the
        /// paragraph.
        /// </summary>
        private void GetTradeHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            // The ampersand in the text is written as &amp; because FromHtml parses HTML entities.
            // The chip label below is plain text and matches the PageList entry directly.
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>You can trade with other teams. However, each team must respect the limits of players, contracts and payroll after the trade.</p>"
                + "<p>You can navigate through the teams thanks to the left and right arrows. When you press ADD ITEM, you will get the list of players on that team. It is possible to filter the players according to their position or by draft picks available thanks to the button at the bottom right. By pressing on a player, it adds him to the transaction. By long-pressing on a player you will be able to see his info card.</p>"
                + "<p>Note: It is impossible to trade the draft picks or players included in a qualifying offer. For more information, see the section Contract &amp; Extension.</p>");
            layout.AddView(paragraph);

            LinearLayout c = new LinearLayout(this);
            c.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c.Orientation = Orientation.Horizontal;

            Chip chip1 = new Chip(this);
            // The label and the ActivePage value must equal the PageList entry exactly, including
            // spaces and the ampersand, because UpdateTitles matches titles by text.
            chip1.SetText("Contract & Extension");
            chip1.Build(c);
            chip1.TextView.Click += delegate
            {
                ActivePage = "Contract & Extension";
                UpdateTitles();
            };

            c.AddView(GetDivider());

            Chip chip2 = new Chip(this);
            chip2.SetText("Player");
            chip2.TextView.Click += delegate
            {
                ActivePage = "Player";
                UpdateTitles();
            };
            chip2.Build(c);

            c.AddView(GetDivider());

            layout.AddView(c);

            Body = layout;
        }
        /// <summary>
        /// Builds the Contract &amp; Extension topic: paragraph only. Inline span color styles mark
        /// each contract status in the text.
        /// </summary>
        private void GetContractHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>To be eligible to play in a game, a player must be under contract. A team cannot have more than 50 players under contract and the players who are part of the lineup must not exceed the salary cap imposed by the league.</p>"
                + "<p>Starting June 26, you can offer a contract to your players. The Contracts page and the Free Agency page allow you to extend your players or offer contracts to players without teams. A player becomes without a team, also called a unrestricted free agent, when he and his team have failed to agree on a contract before July first. It is thus available for all other teams.</p>" +
                "<p>To make an offer to a player, simply press his name on the Contracts or Free Agent page. A special card of the player with a trading board is displayed. By pressing the +/- your offer increases by $25,000, long-pressing, it increases by $250,000.</p>" +
                "<p>You can access goalies by filtering positions with the button at the bottom right of the page."
                + "</p>"
                + "<p>When a player's contract expires. He gets a contract status. The status are as follows:</p>"
                + "<p><span style='color: #ff0000;'><strong>UFA (Unrestricted Free Agent)</strong></span>. If the player does not get a contract by the limit (July 1st), he will be available for all other teams for free. UFAs are players who are 26 years old or more.</p>"
                + "<p><span style='color: #0000ff;'><strong>RFA (Restricted Free Agent)</strong></span>. If the player does not obtain a contract by the limit (July 1st), it will be available for the other teams. In this case the team will have to pay with the help of draft picks according to the salary of the contract. The higher the salary, the more picks are numerous and expensive. To become an RFA, the player must have obtained a qualifying offer&nbsp;before July 1st. This offer does not count in the salary cap and the player is not eligible to play games. However, he can accept an offer from the team that owns his rights at any time. If a player eligible for RFA status does not receive a qualifying offer before July 1, he will become a UFA. UFAs are players who are 25 years old or less.</p>"
                + "<p><span style='color: #339966;'><strong>Unsigned</strong></span>. Are players under the age of 21 who have no contracts. These players cannot become UFA until the age of 21. So even if the unsigned player does not have a contract on July 1, he remains the property of his team and cannot receive any offers from other teams. If the player reaches the age of 22 and still has no contract, he will become a UFA. It is strategic to wait to the limit of age to offer a contract to these players.&nbsp;Often it is a young player with limited potential, so it is advantageous to wait to see how it develops before offering them a contract to stay under the limit of 50 contracts. An unsigned player must sign an entry level deal. This means that it must be for a period of 3 years of a maximum value of $950000.</p>");
            layout.AddView(paragraph);

            Body = layout;

        }

        /// <summary>
        /// Builds the Scouting topic: a long paragraph of projection tiers and scouting rules, then
        /// a single chip that links to Draft.
        /// </summary>
        private void GetScoutingHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>The players visible on the scouting page are young players aged 17 to 19. They will be available during the next draft. Each player has an assigned projection that is among the following.</p>"
                + "<p><strong>TOP 1</strong>: Perceived as the player who will come out first.</p>"
                + "<p><strong>TOP 3</strong>: Should be chosen during the 2nd and 3rd selection.</p>"
                + "<p><strong>TOP 5</strong>: Players selected in ranks 4 to 5.</p>"
                + "<p><strong>TOP 10</strong>: Players selected in ranks 6 to 10.</p>"
                + "<p><strong>TOP 20</strong>: Players selected in ranks 11 to 20.</p>"
                + "<p><strong>R1</strong>: Players selected in the rest of the first round (21-31).</p>"
                + "<p><strong>R2</strong>: Players selected in the second round.</p>"
                + "<p><strong>R3</strong>: Players selected in the third round.</p>"
                + "<p><strong>R4</strong>: Players selected in the fourth round.</p>"
                + "<p><strong>R5</strong>: Players selected in the fifth round.</p>"
                + "<p><strong>R6</strong>: Players selected in the sixth round.</p>"
                + "<p><strong>R7</strong>: Players selected in the seventh round.</p>"
                + "<p>It is possible to filter the players according to their projection as well as their country thanks to the button at the bottom right corner.</p>"
                + "<p>It is important to note that the draft is not an exact science. Thus it is possible that a 7th round pick becomes better than a 1st round pick.</p>"
                + "<p></p>"
                + "<p>The scouting system allows you to get more information about the prospects of the next draft. Your owner allows you to have a maximum of 12 scouts while being under the $2M salary limit. You can send a maximum of 3 scouts in each of the 6 countries. A scout can spot a maximum of 15 prospects at a time.</p>"
                + "<p>When a scout observes prospects, information about them is unlocked. The higher a scout’s skill in a region, the more information you will get. The more a scout spends time in a region, the better his skills in the region. There are 5 tiers of information for prospects. For each tier reached you to get more information about the prospect.</p>" +
                "<p>You can choose in which country is a scout and which prospects he observes, or you can do it automatically with the Auto Assign button.</p>"
                );
            layout.AddView(paragraph);

            LinearLayout c = new LinearLayout(this);
            c.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c.Orientation = Orientation.Horizontal;

            Chip chip1 = new Chip(this);
            chip1.SetText("Draft");
            chip1.Build(c);
            // Tapping the chip expands Draft through the Draft title's handler, which also
            // collapses Scouting.
            chip1.TextView.Click += delegate
            {
                ActivePage = "Draft";
                UpdateTitles();
            };

            c.AddView(GetDivider());

            layout.AddView(c);

            Body = layout;
        }

        /// <summary>
        /// Builds the Draft topic: paragraph only, with no chips, so it has no outgoing links.
        /// </summary>
        private void GetDraftHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>The draft allows teams to get new prospects. The draft is divided into 7 rounds. A team has one choice per round. It is however possible to trade these draft picks. The order of selection is based on the reverse standing, except for the first round.</p>"
                + "<p>There is a draft lottery including the 15 teams excluded from the playoffs. This lottery consists of three draws for choices 1, 2 and 3 of the first round. Thus, each team participating in the lottery has the opportunity to choose in the top 3. The lower in the standing a team is, the higher his odds are.</p>"
                + "<p>During the draft, the action menu makes it possible to simulate the selections, to scout or to trade.</p>");
            layout.AddView(paragraph);

            Body = layout;
        }

        /// <summary>
        /// Builds the Standing topic: paragraph only, describing the three ranking views and the
        /// points rule.
        /// </summary>
        private void GetStandingHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>The league contains two conferences and each conference contains two divisions.&nbsp;The ranking of the teams can be seen in three ways:</p>"
                + "<p>"
                + "<strong>League</strong>: Shows all teams in the league in descending order of points.</p>"
                + "<p><strong>Division</strong>: Ranks the teams by division in descending order of points.</p>"
                + "<p><strong>Wild Card</strong>: This ranking makes it possible to see which teams will be part of the playoffs. The ranking is divided between the two conferences. For each, the top three teams in each division are ranked for the playoffs. This leaves two places available for each conference. Then the top two teams of a conference that are not in the top 3 of the division are taken. Thus the two best teams ranked between 4 and 7 in their respective division.</p>"
                + "<p>When a team gets an x next to its name, that means it's officially ranked for the playoffs. The columns are GP (Game played), W (Win), L (Loss), OTL (Overtime loss). A win is worth 2 points, an overtime loss is worth 1 point and a loss is worth 0 point.</p>");
            layout.AddView(paragraph);

            Body = layout;
        }

        /// <summary>
        /// Builds the Player topic: paragraph only. Other topics link here through chips, but it
        /// has no chips of its own.
        /// </summary>
        private void GetPlayerHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            // Colored span styles mark the motivation levels; the nbsp entities keep a space after
            // each colon.
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>A player's card displays information about the player's type, potential, and stats.</p>" +
                "<p><br />For forward the following player types are available:</p>" +
                "<p><strong>SNP</strong> (Sniper): Foward with a focus on goals.</p>" +
                "<p><strong>PLM</strong> (Playmaker): Foward with a focus on play making.</p>" +
                "<p><strong>TWF</strong> (Two Way Foward): Foward with a focus on defense</p>" +
                "<p><strong>PWF</strong> (Power Foward): Foward with great physical strength.</p>" +
                "<p><strong>ENF</strong> (Enforcer): Fighter, pests.</p>" +
                "<p>For defensemen the following types are available:</p>" +
                "<p><strong>OFD</strong> (Offensive Defensemen): Defensemen having a focus on the attack.</p>" +
                "<p><strong>TWD</strong> (Two Way Defensemen): Defensemen with a focus on both the attack and the defense.</p>" +
                "<p><strong>DFD</strong> (Defensive Defensemen): Defensemen with a focus on defense.</p>" +
                "<p>&nbsp;</p>" +
                "<p>Potential determines the future rating of the player.</p>" +
                "<p><strong>Franchise</strong>: League's best players. Develop to 92-99 overall.</p>" +
                "<p><strong>Elite</strong>: First line player. Develop to 88-91 overall.</p>" +
                "<p><strong>Top 6 (F), Top 4 (D), Starter (G)</strong>: Second line player, top 4 defensemen, starting goalie. Develop to 85-87 overall.</p>" +
                "<p><strong>Top 9 (F), Top 6 (D), Low Starter (G)</strong>: Third line player, bottom pairing defensemen, Journeyman Goaltender. Develop to 82-84 overall.</p>" +
                "<p><strong>Bottom 9(F),&nbsp;7th D (D), Backup (G)</strong>: Fourth line player, 7th defensemen, backup goalie. Develop to 78-81 overall.</p>" +
                "<p><strong>Dept,&nbsp;Minor</strong>: Minor league player. Develop to 77 overall.</p>" +
                "<p>Motivation determines the likehood of a player to reach its potential. Represented by a color code</p>" +
                "<p><span style='color: #00ccff;'><strong>Elite</strong></span>: 100% percent chances of reaching his potential.</p>" +
                "<p><span style='color: #339966;'><strong>High</strong></span>:&nbsp;80% percent chances of reaching his potential.</p>" +
                "<p><span style='color: #ffcc00;'><strong>Medium</strong></span>:&nbsp;60% percent chances of reaching his potential.</p>" +
                "<p><span style='color: #ff0000;'><strong>Low</strong></span>:&nbsp;40% percent chances of reaching his potential.</p>" +
                "<p><span style='color: #800000;'><strong>Poor</strong></span>:&nbsp;20% percent chances of reaching his potential.</p>");

            layout.AddView(paragraph);

            Body = layout;

        }

        /// <summary>
        /// Builds the Player Stats topic: paragraph only, listing the column abbreviations.
        /// </summary>
        private void GetPlayerStatsHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<p>This page displays the ranking of players according to their point. It is possible to sort by goal, assists and goalie stats by clicking on a column of the header. To filter the players by team or position, simply press the button at the bottom right corner.</p>"
                +"<p>The player columns are: POS (Position) GP (Game Played), G (Goal), A (Assist), P (Points).</p>"
                +"<p>The goalie columns are: GP (Game Played), GAA (Goal Against Average), SVS (Save Percentage), S (Shutout), W (Win).</p>"
                + "<p>By pressing a player you can load his information.</p>");
            layout.AddView(paragraph);

            Body = layout;

        }

        /// <summary>
        /// Builds the Calendar topic, with a list of season dates followed by chips for Draft and
        /// Contract &amp; Extension.
        /// </summary>
        private void GetCalendarHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("<em>By pressing a date, you can see what's going on.</em>" +
                "<br/>" +
                "<br/>" +
                "The calendar allows you to see the events of the league and your team. In addition, it allows you to progress by simulating games. The calendar displays important information so be sure to read the notifications!" +
                "<br/>"+
                "<br/>"+
                "<br/>"+
                "<strong>October 1st</strong>: Start of the season" +
                "<br/>" +
                "<br/>" +
                "<strong>March 1</strong>: Trade deadline. Last day before the draft where transactions are allowed." +
                "<br/>"+
                "<br/>"+
                "<strong>June 19th</strong>: Player Retirement. See which players have retired and look at their career stats." +
                "<br/>" +
                "<br/>" +
                "<strong>June 21th</strong>: Lottery. The draft lottery allows teams to improve their selection for the draft." +
                "<br/>" +
                "<br/>" +
                "<strong>June 24th</strong>: Draft. Select prospects with your draft picks to improve your team." +
                "<br/>" +
                "<br/>" +
                "<strong>June 26-30</strong>: Contract Extension. This is the period in which you must offer contracts to your expired players. Players left without contracts will become a free agent." +
                "<br/>" +
                "<br/>" +
                "<strong>July 1</strong>: Free agent period. It's time to get a new player based on your needs to improve your team. The available players come from teams that do not have enough space under the salary cap to agree to an offer extensions. " +
                "<br/>" +
                "<br/>"+
                "<br/>" +
                "<em>More information:</em>"

            );
            layout.AddView(paragraph);

            LinearLayout c = new LinearLayout(this);
            c.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            c.Orientation = Orientation.Horizontal;

            Chip chip1 = new Chip(this);
            chip1.SetText("Draft");
            // Here the handler is attached before Build, while the second chip below attaches it
            // after Build; both reach the same chip TextView.
            chip1.TextView.Click += delegate
            {
                ActivePage = "Draft";
                UpdateTitles();
            };
            chip1.Build(c);

            c.AddView(GetDivider());

            Chip chip2 = new Chip(this);
            chip2.SetText("Contract & Extension");
            chip2.Build(c);
            chip2.TextView.Click += delegate
            {
                ActivePage = "Contract & Extension";
                UpdateTitles();
            };

            c.AddView(GetDivider());

            // The chip row is added after the paragraph, under its closing "More information"
            // line.
            layout.AddView(c);


            Body = layout;

        }

        /// <summary>
        /// Builds the News topic: two short paragraphs separated by br tags, with no chips.
        /// </summary>
        private void GetNewsHelp()
        {
            LinearLayout layout = new LinearLayout(this);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            layout.Orientation = Orientation.Vertical;

            TextView paragraph = GetParagraph();
            paragraph.TextFormatted = Android.Text.Html.FromHtml("The news section allows you to keep an eye on the activities of the league. The trade, the contract signing, and information on the events are posted there." +
                "<br/><br/>"+
                "You can filter news by type with the icon at the bottom right.");
            layout.AddView(paragraph);

            Body = layout;

        }

        private void GetNewLine(LinearLayout layout)
        {
            Block blocks = new Block(this, layout, "");
        }
        /// <summary>
        /// Returns a new full-width, wrap-height TextView for a topic's text.
        /// LinearLayout.LayoutParams are used because each paragraph goes into a vertical
        /// LinearLayout.
        /// </summary>
        private TextView GetParagraph()
        {
            return new TextView(this)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
        }
        /// <summary>
        /// Returns a new 20 px wide, parent-height white block, placed after each chip as
        /// horizontal spacing. Each call makes a new instance, because a view can have only one
        /// parent.
        /// </summary>
        private LinearLayout GetDivider()
        {
            LinearLayout layout = new LinearLayout(this)
            {
                LayoutParameters = new LinearLayout.LayoutParams(20, ViewGroup.LayoutParams.MatchParent)
            };
            layout.SetBackgroundColor(Color.White);
            return layout;
        }
        /// <summary>
        /// The toolbar's up arrow reports Android.Resource.Id.Home. It closes this activity with
        /// Finish and returns true to mark the item as handled. Any other item goes to the base
        /// implementation.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();

                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Returning true allows the options menu to be shown, but nothing is inflated into it, so
        /// the menu has no items.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        private void LoadBackDrop()
        {

        }


    }
}
