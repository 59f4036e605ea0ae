/*
 * Shows hockey career record leaderboards in two stages: a selection page of cards and a full
 * ranked table for one record. Build is the entry point, and an empty record name leads to the
 * selection page. The three filter flags (Season, Skater, AllTime) are shared by both pages. Chip
 * clicks flip a flag and rebuild the selection page, and GetRecordFromParameters turns the flags
 * into record names. GetSkaterRecord turns a record name into rows of player data. Clicking a card
 * calls Build with that record, which opens BuildList, and Back returns to the selection page.
 */
namespace DesignLibrary_Tutorial.Views
{
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using DesignLibrary_Tutorial.Helpers;
    using DesignLibrary_Tutorial.Material;
    using HLMCore.Model;
    using Hockey_Legacy_2.Enumerable;
    using Hockey_Legacy_2.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds the filter state and rebuilds its Android layout from scratch on every navigation step
    /// instead of updating views in place.
    /// </summary>
    public class RecordView
    {
        /// <summary>
        /// Screen density from DisplayMetrics, multiplied by dp values to get pixels; on a density
        /// of 2.0, 4 dp becomes 8 px.
        /// </summary>
        private float DP
        { get; set; }
        /// <summary>
        /// Root layout of the page being built; each Build call replaces it with a new LinearLayout
        /// before adding it to a fragment container.
        /// </summary>
        private LinearLayout Layout
        { get; set; }
        private Context Context
        { get; set; }
        /// <summary>
        /// Host view that FindViewById and LayoutFactory.ClearFragment1 work on, and the source of
        /// Context.
        /// </summary>
        private View View
        { get; set; }

        /// <summary>
        /// Takes its context and density from the host view, so the view must already be attached
        /// to a context. The filters start as regular season, skaters and all time.
        /// </summary>
        public RecordView(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
            Season = true;
            Skater = true;
            AllTime = true;
        }

        /// <summary>
        /// Has an empty body, so calling it changes no state.
        /// </summary>
        public static void Reset()
        {
        }

        /// <summary>
        /// Sends an empty record name to the selection page and any other name to the full table
        /// for that record.
        /// </summary>
        public void Build(string record)
        {
            // Only the exact empty string picks the selection page; a null record would go to
            // BuildList.
            if (record != "")
                BuildList(record);
            else
                BuildSelection();
        }

        /// <summary>
        /// True selects regular season records and false selects playoff records; it picks between
        /// the two halves of the record name table.
        /// </summary>
        private bool Season
        { get; set; }
        /// <summary>
        /// True selects skater records (games, goals, assists, points) and false selects goalie
        /// records (wins, shutouts).
        /// </summary>
        private bool Skater
        { get; set; }
        /// <summary>
        /// True merges retired players into the rankings; false clears them, so only active players
        /// with a total above zero are listed.
        /// </summary>
        private bool AllTime
        { get; set; }

        /// <summary>
        /// Builds the selection page: a row of three filter chips, a banner, then one card for each
        /// record that the current flags allow. Each card shows the top five entries.
        /// </summary>
        public void BuildSelection()
        {
            // The selection page goes into fragmentContainer2, while BuildList uses
            // fragmentContainer3.
            LinearLayout fragment = View.FindViewById<LinearLayout>(Resource.Id.fragmentContainer2);
            // Clears the previous page first so that repeated rebuilds triggered by chip clicks do
            // not stack copies of the page.
            LayoutFactory.ClearFragment1(View);
            MainActivity.SetToolbarText("Records");
            MainActivity.SetSearchBarVisibility(false);

            // New root for this pass; the old Layout is dropped when ClearFragment1 empties the
            // container.
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            // -1 is MATCH_PARENT for both width and height.
            Layout.LayoutParameters = (new LinearLayout.LayoutParams(-1, -1));
            // Padding is in raw pixels, not scaled by DP.
            Layout.SetPadding(50, 20, 50, 20);

            LinearLayout navigationLayout = new LinearLayout(Context);
            navigationLayout.Orientation = Orientation.Horizontal;
            navigationLayout.SetPadding(0, 0, 0, 20);

            // The chip label comes from the current flag, so after a rebuild the chip shows the
            // filter that is in force.
            Material.Chip seasonSelection = new Material.Chip(Context);
            // Black at alpha 12 of 255 gives a faint grey tint behind the chip.
            seasonSelection.SetBackgroundColor(new Color(0, 0, 0, 12));
            seasonSelection.SetText(Season ? "Season" : "Playoffs");
            seasonSelection.Build(navigationLayout);
            // Decides from the label text, not the flag, then updates both to the other value and
            // rebuilds the whole page with the new filter.
            seasonSelection.TextView.Click += (send, e) =>
            {
                // The label and Season are kept in step here, so testing the text gives the same
                // result as testing the flag.
                if (seasonSelection.TextView.Text == "Season")
                {
                    Season = false;
                    seasonSelection.SetText("Playoffs");
                }
                else
                {
                    Season = true;
                    seasonSelection.SetText("Season");
                }
                // The rebuild recreates every chip and card, so this chip object is thrown away
                // right after its text is set.
                BuildSelection();
            };

            // An empty 20 px wide layout used as a gap between chips.
            LinearLayout seperator = new LinearLayout(Context);
            seperator.LayoutParameters = new LinearLayout.LayoutParams(20, -1);
            navigationLayout.AddView(seperator);

            Material.Chip skaterSelection = new Material.Chip(Context);
            skaterSelection.SetBackgroundColor(new Color(0, 0, 0, 12));
            skaterSelection.SetText(Skater ? "Skater" : "Goalie");
            skaterSelection.Build(navigationLayout);
            skaterSelection.TextView.Click += (send, e) =>
            {
                if (skaterSelection.TextView.Text == "Skater")
                {
                    Skater = false;
                    skaterSelection.SetText("Goalie");
                }
                else
                {
                    Skater = true;
                    skaterSelection.SetText("Skater");
                }
                BuildSelection();
            };

            // The variable is reused for the second gap; a fresh view is needed because a view can
            // have only one parent.
            seperator = new LinearLayout(Context);
            seperator.LayoutParameters = new LinearLayout.LayoutParams(20, -1);
            navigationLayout.AddView(seperator);

            // Toggles between merging retired players ("All Time") and showing only active players
            // ("Active").
            Material.Chip chipActive = new Material.Chip(Context);
            chipActive.SetBackgroundColor(new Color(0, 0, 0, 12));
            chipActive.SetText(AllTime ? "All Time" : "Active");
            chipActive.Build(navigationLayout);
            chipActive.TextView.Click += (send, e) =>
            {
                if (chipActive.TextView.Text == "All Time")
                {
                    AllTime = false;
                    chipActive.SetText("Active");
                }
                else
                {
                    AllTime = true;
                    chipActive.SetText("All Time");
                }
                BuildSelection();
            };

            // The chip row is added before the banner, so the banner appears between the filters
            // and the cards.
            Layout.AddView(navigationLayout);
            LayoutFactory.GetBanner(View.Context, Layout, 0);

            // Gives 4 record names for skaters or 2 for goalies, in the fixed order they are shown
            // as cards.
            string[] records = GetRecordFromParameters();

            foreach (string record in records)
            {
                // Rounded white rectangle with a thin faint border, used as the card background.
                GradientDrawable gradientElement = new GradientDrawable();
                gradientElement.SetShape(ShapeType.Rectangle);
                gradientElement.SetColor(global::Android.Graphics.Color.White);
                // The corner radius scales with density, for example 4 dp × 3.0 = 12 px on a
                // density of 3.0.
                gradientElement.SetCornerRadius(4 * DP);
                // The border width is 1 dp rounded to whole pixels, in the same faint black as the
                // chips.
                gradientElement.SetStroke(Convert.ToInt32(1 * DP), global::Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));

                LinearLayout cardLayout = new LinearLayout(Context);
                cardLayout.Orientation = Orientation.Vertical;
                // -1 and -2 are MATCH_PARENT width and WRAP_CONTENT height, so the card grows with
                // its rows.
                cardLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                cardLayout.SetBackgroundColor(Color.White);
                cardLayout.SetPadding(0, 0, 0, 20);
                // Replaces the plain white background set just above with the rounded drawable.
                cardLayout.SetBackgroundDrawable(gradientElement);

                // The title is the record name itself, which the click handler passes back into
                // Build.
                TextView title = new TextView(Context);
                title.Text = record;
                title.Gravity = GravityFlags.Center;
                title.SetPadding(0, 10, 0, 10);
                title.SetTypeface(title.Typeface, TypefaceStyle.Bold);
                title.SetTextSize(ComplexUnitType.Sp, 22);
                cardLayout.AddView(title);

                // Each entry holds the team short city, the player name and the one stat this
                // record is about.
                List<string[]> playerData = new List<string[]>();

                // Only the first five entries of the ranked list are shown on a card; the full
                // list of up to 50 is in BuildList.
                foreach (string[] info in GetSkaterRecord(record).Take(5))
                {
                    // Looks in the active skater list first, then the goalie list; retired or
                    // unknown ids end with a null player.
                    Player player = Link.SkaterList.FirstOrDefault(x => x.ID == Convert.ToInt32(info[0]));
                    if (player == null)
                        player = Link.GoalieList.FirstOrDefault(x => x.ID == Convert.ToInt32(info[0]));
                    Team team = null;
                    if (player != null)
                        team = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);

                    // Empty when the player or the player's team is not found, and that empty
                    // value later selects the -2 icon argument.
                    string teamString = player == null ? "" : team == null ? "" : team.OriginalShortCity;
                    string stat = "";

                    // Picks the stat column by record name. Skater rows hold GP, G, A and P at
                    // indexes 3 to 6, and goalie rows hold GP, wins and shutouts at 2 to 4. For
                    // example, "Career Assists" reads index 5 and "Career Wins" reads index 3.
                    if (record == "Career Game Played")
                        stat = info[3];
                    else if (record == "Career Goals")
                        stat = info[4];
                    else if (record == "Career Assists")
                        stat = info[5];
                    else if (record == "Career Points")
                        stat = info[6];
                    else if (record == "Career Playoffs Game Played")
                        stat = info[3];
                    else if (record == "Career Playoffs Goals")
                        stat = info[4];
                    else if (record == "Career Playoffs Assists")
                        stat = info[5];
                    else if (record == "Career Playoffs Points")
                        stat = info[6];
                    else if (record == "Career Wins")
                        stat = info[3];
                    else if (record == "Career Shutouts")
                        stat = info[4];
                    else if (record == "Career Playoffs Wins")
                        stat = info[3];
                    else if (record == "Career Playoffs Shutouts")
                        stat = info[4];

                    // The row keeps only what the card shows, so the player id is not carried
                    // forward.
                    playerData.Add(new string[] { teamString, info[1], stat });
                }

                // Adds one horizontal strip per entry, with a rank, a team icon and the name plus
                // stat; there are five or fewer strips.
                for (int i = 0; i < playerData.Count; i++)
                {
                    LinearLayout strisciaLayout = new LinearLayout(Context);
                    strisciaLayout.Orientation = Orientation.Horizontal;
                    strisciaLayout.SetGravity(GravityFlags.Left);
                    strisciaLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                    cardLayout.AddView(strisciaLayout);

                    TextView number = new TextView(Context);
                    // The rank is the position in the already sorted list, starting at 1.
                    number.Text = (i + 1).ToString();
                    number.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);
                    number.Gravity = GravityFlags.Center;
                    // Uses the title's typeface as the base so that the rank matches the title
                    // font in bold.
                    number.SetTypeface(title.Typeface, TypefaceStyle.Bold);
                    number.SetTextSize(ComplexUnitType.Sp, 15);
                    number.SetPadding(15, 0, 15, 0);
                    strisciaLayout.AddView(number);

                    LinearLayout iconLayout = new LinearLayout(Context);
                    iconLayout.SetGravity(GravityFlags.Center);
                    iconLayout.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);
                    strisciaLayout.AddView(iconLayout);

                    // Maps the short city back to a team ID through League.TeamList for the icon.
                    // When no team was found, -2 is passed instead. The icon is 40×40 px.
                    ImageView icon = LayoutFactory.ImageViewBuilder(View.Context, playerData[i][0] != "" ? Hockey_Legacy_2.Model.League.TeamList.First(x => x.OriginalShortCity == playerData[i][0]).ID : -2, new LinearLayout.LayoutParams(40, 40), true);
                    iconLayout.AddView(icon);

                    TextView name = new TextView(Context);
                    // Shows the name with the stat in brackets, for example "Jane Doe (512)".
                    name.Text = playerData[i][1] + " (" + playerData[i][2] + ")";
                    name.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);
                    name.Gravity = GravityFlags.Left;
                    name.SetPadding(15, 0, 15, 0);
                    name.SetTextSize(ComplexUnitType.Sp, 14);
                    strisciaLayout.AddView(name);
                }

                // The label is only text; the click handler on the whole card is what opens the
                // full list.
                TextView viewMore = new TextView(Context);
                viewMore.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                viewMore.Text = "VIEW MORE";
                viewMore.SetTextColor(Link.PrimaryColor);
                viewMore.SetTypeface(viewMore.Typeface, TypefaceStyle.Bold);
                viewMore.Gravity = GravityFlags.Right;
                viewMore.SetPadding(0, 15, 15, 0);

                // Marks a secondary page as open and rebuilds this view as the full table for the
                // card's record.
                cardLayout.Click += (send, e) =>
                {
                    MainActivity.SecondaryPageOpen = true;
                    Build(record);
                };

                cardLayout.AddView(viewMore);

                Layout.AddView(cardLayout);
                // A Block is created against Layout after each card; the object is not kept.
                new Block(Context, Layout, "");
            }

            // Everything is assembled off screen and attached to the container in one step at the
            // end.
            fragment.AddView(Layout);
        }

        /// <summary>
        /// Turns the Season and Skater flags into the list of record names to show; AllTime does
        /// not change which records appear.
        /// </summary>
        private string[] GetRecordFromParameters()
        {
            string[] records = null;

            // The four branches cover all flag combinations, so one of them always assigns
            // records.
            if (Season && Skater)
                records = new string[] { "Career Game Played", "Career Goals", "Career Assists", "Career Points" };
            else if (Season && !Skater)
                records = new string[] { "Career Wins", "Career Shutouts" };
            else if (!Season && Skater)
                records = new string[] { "Career Playoffs Game Played", "Career Playoffs Goals", "Career Playoffs Assists", "Career Playoffs Points" };
            else if (!Season && !Skater)
                records = new string[] { "Career Playoffs Wins", "Career Playoffs Shutouts" };

            return records;
        }

        /// <summary>
        /// Builds a white card with a square in the primary colour holding the user team's logo,
        /// next to a bold "&lt;year&gt; Draft" title, and returns it without attaching it.
        /// </summary>
        private LinearLayout GetCard(int year)
        {
            LinearLayout cardLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(-1, -1)
            };
            cardLayout.SetBackgroundColor(Color.White);
            cardLayout.SetPadding(5, 5, 5, 5);

            LinearLayout layoutV = new LinearLayout(Context);
            layoutV.Orientation = Orientation.Horizontal;
            layoutV.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            // SquareLayout is 150 px wide and matches the parent height.
            SquareLayout squareLayout = new SquareLayout(View.Context);
            LinearLayout.LayoutParams squareLayoutParameters = new LinearLayout.LayoutParams(150, -1);
            squareLayout.LayoutParameters = squareLayoutParameters;
            squareLayout.SetBackgroundColor(Link.PrimaryColor);
            squareLayout.SetGravity(GravityFlags.Center);
            // Inner padding of 10 dp on every side, converted to whole pixels.
            squareLayout.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));

            // The logo is always the user's team, whatever year is passed in.
            ImageView image = LayoutFactory.ImageViewBuilder(View.Context, Link.UserTeam.ID, new LinearLayout.LayoutParams(50, 50), false);
            squareLayout.AddView(image);

            TextView titolo = new TextView(Context);
            // For example, year 2030 gives "2030 Draft".
            titolo.Text = year + " Draft";
            titolo.SetTypeface(titolo.Typeface, TypefaceStyle.Bold);
            titolo.SetTextSize(ComplexUnitType.Sp, 20);
            titolo.SetPadding(20, 0, 0, 0);

            layoutV.AddView(squareLayout);
            layoutV.AddView(titolo);
            cardLayout.AddView(layoutV);

            return cardLayout;
        }

        /// <summary>
        /// Builds the full ranked table for one record. It takes player ids from GetSkaterRecord
        /// and works out each row's numbers again from the league model. It then sets up a
        /// ResponsiveDataTable with icons, a bold stat column, click handling and sortable headers.
        /// </summary>
        public void BuildList(string record)
        {
            // Uses fragmentContainer3, unlike the selection page, and clears fragment 1 first as
            // BuildSelection does.
            LinearLayout fragment = View.FindViewById<LinearLayout>(Resource.Id.fragmentContainer3);
            LayoutFactory.ClearFragment1(View);

            MainActivity.SetToolbarText(record);
            // Marks a secondary page as open and shows the search bar; Back undoes both.
            MainActivity.SecondaryPageOpen = true;
            MainActivity.SetSearchBarVisibility(true);
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = (new LinearLayout.LayoutParams(-1, -1));

            // Running rank, written with a leading space (" 1", " 2", …) to line up under the " #"
            // header.
            int counter = 0;
            // list, idList and uriList are filled in the same loop and stay index-aligned: row i,
            // its player id and its team icon URI.
            List<string[]> list = new List<string[]>();
            List<int> idList = new List<int>();
            List<global::Android.Net.Uri> uriList = new List<global::Android.Net.Uri>();

            // This table is replaced in both branches below before it is used.
            ResponsiveDataTable rdt = new ResponsiveDataTable(Context);
            rdt.TextSize = 12;

            // Kept outside the branches so that the click handlers can map a clicked row index to
            // a player id through holder.Id.
            StringList holder = null;
            bool skater = false;

            // Any record other than the four goalie records is treated as a skater record and uses
            // the 8-column layout.
            if (record != "Career Wins" && record != "Career Playoffs Wins" && record != "Career Shutouts" && record != "Career Playoffs Shutouts")
            {
                skater = true;

                // Only info[0], the id, is used here; the stats shown are read again from the
                // player model or the retired entry.
                foreach (string[] info in GetSkaterRecord(record))
                {
                    int id = Convert.ToInt32(info[0]);
                    // The lookup is limited to skaters, so a goalie id here would be treated like
                    // a player who is not active.
                    Player player = Hockey_Legacy_2.Model.League.SkaterList.FirstOrDefault(x => x.ID == id);
                    Team team = null;
                    if (player != null)
                        team = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);

                    // The id is not an active skater, so the retired list is checked; an id found
                    // in neither list becomes an "Unavailable" row of zeros.
                    if (player == null)
                    {
                        var retired = Hockey_Legacy_2.Model.League.RetiredList.FirstOrDefault(x => x.Id == id);
                        // The placeholder row still has 8 cells to match the 8 headers and widths.
                        if (retired == null)
                            list.Add(new string[] { " " + (++counter).ToString(), "Unavailable", "", "0", "0", "0", "0", "0" });
                        else
                        {
                            // The record name decides between regular season and playoff totals
                            // for the retired player. "R" goes in the OVR column in place of a
                            // rating.
                            if (!record.Contains("Playoffs"))
                            {
                                list.Add(new string[] { " " + (++counter).ToString(),
                                retired.ShortName, retired.Position.ToString(), "R", retired.GamePlayed.ToString(), retired.Goal.ToString(),
                                retired.Assist.ToString(), (retired.Goal + retired.Assist).ToString() });
                            }
                            else
                            {
                                list.Add(new string[] { " " + (++counter).ToString(),
                                retired.ShortName, retired.Position.ToString(), "R", retired.PoGamePlayed.ToString(), retired.PoGoal.ToString(),
                                retired.PoAssist.ToString(), (retired.PoGoal + retired.PoAssist).ToString() });
                            }
                        }
                    }
                    else
                    {
                        // GP, goals and assists stay 0 when the matching stats list is null or the
                        // player is a goalie.
                        int n = 0;
                        int n1 = 0;
                        int n2 = 0;

                        // The Position check comes before the cast to Skater, and the null check
                        // guards against a missing stats list.
                        if (player.Position != Position.Goalie && !record.Contains("Playoffs") && ((Skater)player).CareerStats != null)
                        {
                            n = ((Skater)player).CareerStats.Sum(x => x.GamePlayed);
                            n1 = ((Skater)player).CareerStats.Sum(x => x.Goal);
                            n2 = ((Skater)player).CareerStats.Sum(x => x.Assist);
                        }
                        else if (player.Position != Position.Goalie && record.Contains("Playoffs") && ((Skater)player).CareerPOStats != null)
                        {
                            n = ((Skater)player).CareerPOStats.Sum(x => x.GamePlayed);
                            n1 = ((Skater)player).CareerPOStats.Sum(x => x.Goal);
                            n2 = ((Skater)player).CareerPOStats.Sum(x => x.Assist);
                        }

                        // The name is shortened to the first initial plus last name, for example
                        // "J. Smith".
                        list.Add(
                            new string[] { " " + (++counter).ToString(),
                                player.FirstName[0].ToString() + ". " + player.LastName,
                                player.Position.ToString(),
                                player.Overall.ToString(),
                                n.ToString(),
                                n1.ToString(),
                                n2.ToString(),
                                (n1 + n2).ToString() });
                    }

                    // null when no team was found, so retired and unavailable rows get no icon URI
                    // while their index still lines up with the row.
                    uriList.Add(team == null ? null : Link.GetUriFromShortCity(team.ID));
                    idList.Add(id);
                }

                // Column index of the record's stat in the 8-column row: GP 4, G 5, A 6, P 7. It
                // stays 0 if the name does not match.
                int position = 0;

                if (record == "Career Game Played")
                    position = 4;
                else if (record == "Career Goals")
                    position = 5;
                else if (record == "Career Assists")
                    position = 6;
                else if (record == "Career Points")
                    position = 7;
                else if (record == "Career Playoffs Game Played")
                    position = 4;
                else if (record == "Career Playoffs Goals")
                    position = 5;
                else if (record == "Career Playoffs Assists")
                    position = 6;
                else if (record == "Career Playoffs Points")
                    position = 7;

                // The StringList holder carries both the row text and the parallel ids used by the
                // click handlers.
                holder = new StringList(list);
                holder.SetId(idList);

                rdt = new ResponsiveDataTable(Context);
                rdt.TextSize = 12;
                rdt.Holder = holder;
                // Icons go in column 1 (NAME), drawn at 45×45 from uriList in row order.
                rdt.AddIcon(1, uriList, 45, 45);
                // Highlights the record's own column, for example column 7 for "Career Points".
                rdt.AddBoldRow(position);
                // The rank and name are left-aligned and the numeric columns are centred; each
                // array has one entry per column, so 8 here.
                rdt.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                rdt.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                rdt.Header = new string[] { " #", "NAME", "POS", "OVR", "GP", "G", "A", "P" };
                // Column widths for the 8 columns, adding up to 375.
                rdt.Width = new int[] { 25, 120, 35, 35, 40, 40, 40, 40 };
            }
            else
            {
                // Goalie branch: the same flow with a 6-column layout of #, NAME, OVR, GP, W and
                // SH.
                foreach (string[] info in GetSkaterRecord(record))
                {
                    int id = Convert.ToInt32(info[0]);
                    // Looks only in the goalie list, then falls back to the retired list just like
                    // the skater branch.
                    Player player = Hockey_Legacy_2.Model.League.GoalieList.FirstOrDefault(x => x.ID == id);
                    Team team = null;
                    if (player != null)
                        team = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);

                    if (player == null)
                    {
                        var retired = Hockey_Legacy_2.Model.League.RetiredList.FirstOrDefault(x => x.Id == id);
                        // The placeholder has 6 cells to match the goalie header.
                        if (retired == null)
                            list.Add(new string[] { " " + (++counter).ToString(), "Unavailable", "", "0", "0", "0" });
                        else
                        {
                            // Retired goalie rows put "R" in the OVR column and fill GP, W and SH
                            // from GamePlayed, Goal and Assist, or from their Po counterparts for
                            // playoffs.
                            if (!record.Contains("Playoffs"))
                                list.Add(new string[] { " " + (++counter).ToString(),
                                retired.ShortName, "R", retired.GamePlayed.ToString(), retired.Goal.ToString(), retired.Assist.ToString() });
                            else
                                list.Add(new string[] { " " + (++counter).ToString(),
                                retired.ShortName, "R", retired.PoGamePlayed.ToString(), retired.PoGoal.ToString(), retired.PoAssist.ToString() });
                        }
                    }
                    else
                    {
                        // GP, wins and shutouts stay 0 when the matching stats list is null.
                        int n = 0;
                        int n1 = 0;
                        int n2 = 0;

                        // The record name picks the regular season or the playoff stats list; the
                        // cast is to Goalie because the player came from GoalieList.
                        if (!record.Contains("Playoffs") && ((Goalie)player).CareerStats != null)
                        {
                            n = ((Goalie)player).CareerStats.Sum(x => x.GamePlayed);
                            n1 = ((Goalie)player).CareerStats.Sum(x => x.Win);
                            n2 = ((Goalie)player).CareerStats.Sum(x => x.Shutout);
                        }
                        else if (record.Contains("Playoffs") && ((Goalie)player).CareerPOStats != null)
                        {
                            n = ((Goalie)player).CareerPOStats.Sum(x => x.GamePlayed);
                            n1 = ((Goalie)player).CareerPOStats.Sum(x => x.Win);
                            n2 = ((Goalie)player).CareerPOStats.Sum(x => x.Shutout);
                        }

                        // Unlike skater rows, there is no position cell, so OVR is at index 2.
                        list.Add(
                            new string[] { " " + (++counter).ToString(),
                                player.FirstName[0].ToString() + ". " + player.LastName,
                                player.Overall.ToString(),
                                n.ToString(),
                                n1.ToString(),
                                n2.ToString() });
                    }

                    // Same rule as the skater branch: a missing team gives a null URI so that the
                    // lists stay aligned.
                    uriList.Add(team == null ? null : Link.GetUriFromShortCity(team.ID));
                    idList.Add(id);
                }

                // Wins are in column 4 and shutouts in column 5 of the goalie row.
                int position = 0;
                if (record == "Career Wins")
                    position = 4;
                else if (record == "Career Shutouts")
                    position = 5;
                else if (record == "Career Playoffs Wins")
                    position = 4;
                else if (record == "Career Playoffs Shutouts")
                    position = 5;

                // Wraps the rows and their ids in the holder shared with the click handlers.
                holder = new StringList(list);
                holder.SetId(idList);

                rdt = new ResponsiveDataTable(Context);
                rdt.TextSize = 12;
                rdt.Holder = holder;
                // Same setup as the skater table, but with the bold column set before the icons
                // are added.
                rdt.AddBoldRow(position);
                rdt.AddIcon(1, uriList, 45, 45);
                rdt.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                rdt.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                // Six headers, matching the six cells of every goalie row.
                rdt.Header = new string[] { " #", "NAME", "OVR", "GP", "W", "SH" };
                // Column widths for the 6 columns, adding up to 290.
                rdt.Width = new int[] { 25, 110, 35, 40, 40, 40 };
            }

            // Published on LayoutFactory so that code outside this instance can reach the current
            // record table.
            LayoutFactory.RecordDataTable = rdt;

            // e is a row index, turned into a player id through holder.Id. Active players open
            // PlayerCardActivity; anyone else, including retired and unavailable rows, gets a
            // toast.
            rdt.ItemClick += (send, e) =>
            {
                // Checks both active lists from Link, so a row opens a card whether the id belongs
                // to a skater or a goalie.
                if (Link.SkaterList.FirstOrDefault(x => x.ID == holder.Id[e]) != null ||
                    Link.GoalieList.FirstOrDefault(x => x.ID == holder.Id[e]) != null)
                {
                    Intent activity = new Intent(Context, typeof(PlayerCardActivity));
                    // The player id is passed as a string under the extra key "0".
                    activity.PutExtra("0", holder.Id[e].ToString());
                    Context.StartActivity(activity);
                }
                else
                {
                    // Shown for any id not in the active lists, which covers both retired and
                    // unavailable rows.
                    Toast.MakeText(Context, "Retired players aren't available", ToastLength.Long).Show();
                }
            };

            // A long press does the same as a tap.
            rdt.ItemLongClick += (send, e) =>
            {
                if (Link.SkaterList.FirstOrDefault(x => x.ID == holder.Id[e]) != null ||
                    Link.GoalieList.FirstOrDefault(x => x.ID == holder.Id[e]) != null)
                {
                    Intent activity = new Intent(Context, typeof(PlayerCardActivity));
                    activity.PutExtra("0", holder.Id[e].ToString());
                    Context.StartActivity(activity);
                }
                else
                {
                    Toast.MakeText(Context, "Retired players aren't available", ToastLength.Long).Show();
                }
            };

            // The banner is added to Layout before the table so that it sits above it.
            LayoutFactory.GetBanner(View.Context, Layout, 0);

            // Builds the table first, because SetOrder then reaches into its header cells by
            // index.
            rdt.Build(Layout);
            // The skater flag tells SetOrder whether there are 8 header cells or 6.
            SetOrder(rdt, skater);

            // Attaches the finished page to the container in one step.
            fragment.AddView(Layout);
        }

        /// <summary>
        /// Makes the header cells clickable for sorting. Each cell sorts its own column as a number
        /// or a name, and the column 2 cell sorts by position or by overall depending on the table.
        /// </summary>
        private void SetOrder(ResponsiveDataTable rdt, bool skater)
        {
            // Eight flags, one per skater column; the goalie table uses only the first six
            // entries.
            rdt.OrderArray = new bool[] { false, false, true, true, true, true, true, true };

            // Rank is sorted as a number even though its text has a leading space.
            rdt.HeaderLayout.GetChildAt(0).Click += (send, e) =>
            {
                rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 0);
            };

            rdt.HeaderLayout.GetChildAt(1).Click += (send, e) =>
            {
                rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Name, 1);
            };

            // Column 2 holds POS in the skater table but OVR in the goalie table, so the sort type
            // follows the layout.
            rdt.HeaderLayout.GetChildAt(2).Click += (send, e) =>
            {
                rdt.OrderBy(skater ? DesignLibrary_Tutorial.Enum.Order.Position : DesignLibrary_Tutorial.Enum.Order.Overall, 2);
            };

            // For skaters, column 3 is OVR; for goalies it is GP. Both sort as numbers.
            rdt.HeaderLayout.GetChildAt(3).Click += (send, e) =>
            {
                rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 3);
            };

            rdt.HeaderLayout.GetChildAt(4).Click += (send, e) =>
            {
                rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 4);
            };

            rdt.HeaderLayout.GetChildAt(5).Click += (send, e) =>
            {
                rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 5);
            };

            // Header cells 6 and 7 (A and P) exist only in the 8-column skater table; for goalies,
            // GetChildAt(6) would find no cell.
            if (skater)
            {
                rdt.HeaderLayout.GetChildAt(6).Click += (send, e) =>
                {
                    rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 6);
                };

                rdt.HeaderLayout.GetChildAt(7).Click += (send, e) =>
                {
                    rdt.OrderBy(DesignLibrary_Tutorial.Enum.Order.Number, 7);
                };
            }
        }

        /// <summary>
        /// Returns up to 50 rows ranked by the named record. When AllTime is set, the top 50
        /// retired players are merged with the active players who beat the 50th of them. Skater
        /// rows are [id, name, position, GP, G, A, P] and goalie rows are [id, name, GP, W, SH]. A
        /// name that matches no branch returns an empty list.
        /// </summary>
        public List<string[]> GetSkaterRecord(string record)
        {
            // Each branch fills and then re-sorts this list; all values are strings, so sorting
            // converts them back with Convert.ToInt32.
            List<string[]> list = new List<string[]>();
            // Every skater branch below follows the same steps with a different stat; this one
            // ranks by career regular season goals.
            if (record == "Career Goals")
            {
                // Top 50 active skaters by goals summed over CareerStats.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerStats.Sum(y => y.Goal)).Take(50).ToList();
                // Top 50 retired non-goalies by goals, sorted high to low, so the last one has the
                // lowest value in the group.
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.Goal).Take(50).ToList();

                // Retired rows are added only for all-time rankings; otherwise the list is emptied
                // so that the cut-off below falls to 0.
                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(),
                        retiredPlayer.Assist.ToString(), retiredPlayer.Points.ToString() });
                }
                else
                    retired.Clear();

                // Cut-off: the goals of the 50th retired player, or 0 when none were kept. For
                // example, if that player has 300, an active skater needs 301 or more.
                int top = retired.Count == 0 ? 0 : retired.Last().Goal;

                // Active players are added only when their total beats the cut-off; below it they
                // could not reach the merged top 50.
                foreach (Skater activePlayer in player)
                {
                    // The test is strictly greater, so an active player tied with the cut-off is
                    // left out, and with a cut-off of 0 so is a player with 0 goals.
                    if (activePlayer.CareerStats.Sum(x => x.Goal) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Assist).ToString(), activePlayer.CareerStats.Sum(x => x.Point).ToString() });
                    }
                }

                // Merges both groups by goals (index 4) and keeps the top 50.
                list = list.OrderByDescending(x => Convert.ToInt32(x[4])).Take(50).ToList();
            }
            else if (record == "Career Points")
            {
                // Same steps, ranked by career regular season points.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerStats.Sum(y => y.Point)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.Points).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(),
                        retiredPlayer.Assist.ToString(), retiredPlayer.Points.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the points of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().Points;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerStats.Sum(x => x.Point) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Assist).ToString(), activePlayer.CareerStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses points at index 6.
                list = list.OrderByDescending(x => Convert.ToInt32(x[6])).Take(50).ToList();
            }
            else if (record == "Career Assists")
            {
                // Same steps, ranked by career regular season assists.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerStats.Sum(y => y.Assist)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.Assist).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(),
                        retiredPlayer.Assist.ToString(), retiredPlayer.Points.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the assists of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().Assist;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerStats.Sum(x => x.Assist) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Assist).ToString(), activePlayer.CareerStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses assists at index 5.
                list = list.OrderByDescending(x => Convert.ToInt32(x[5])).Take(50).ToList();
            }
            else if (record == "Career Game Played")
            {
                // Same steps, ranked by career regular season games played.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerStats.Sum(y => y.GamePlayed)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.GamePlayed).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(),
                        retiredPlayer.Assist.ToString(), retiredPlayer.Points.ToString() });
                }
                else
                    retired.Clear();

                // Same cut-off rule written the other way round: games played of the 50th retired
                // player, or 0 when none are kept.
                int top = retired.Count > 0 ? retired.Last().GamePlayed : 0;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerStats.Sum(x => x.GamePlayed) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Assist).ToString(), activePlayer.CareerStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses games played at index 3.
                list = list.OrderByDescending(x => Convert.ToInt32(x[3])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Goals")
            {
                // Playoff branches use CareerPOStats for active players and the Po fields for
                // retired ones; this one ranks by playoff goals.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.Goal)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.PoGoal).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(),
                        retiredPlayer.PoAssist.ToString(), retiredPlayer.PoPoints.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the playoff goals of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoGoal;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.Goal) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Assist).ToString(), activePlayer.CareerPOStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses playoff goals at index 4.
                list = list.OrderByDescending(x => Convert.ToInt32(x[4])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Points")
            {
                // Same steps, ranked by playoff points.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.Point)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.PoPoints).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(),
                        retiredPlayer.PoAssist.ToString(), retiredPlayer.PoPoints.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the playoff points of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoPoints;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.Point) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Assist).ToString(), activePlayer.CareerPOStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses playoff points at index 6.
                list = list.OrderByDescending(x => Convert.ToInt32(x[6])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Assists")
            {
                // Same steps, ranked by playoff assists.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.Assist)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.PoAssist).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(),
                        retiredPlayer.PoAssist.ToString(), retiredPlayer.PoPoints.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the playoff assists of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoAssist;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.Assist) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Assist).ToString(), activePlayer.CareerPOStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses playoff assists at index 5.
                list = list.OrderByDescending(x => Convert.ToInt32(x[5])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Game Played")
            {
                // Same steps, ranked by playoff games played.
                List<Skater> player = Hockey_Legacy_2.Model.League.SkaterList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.GamePlayed)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position != Position.Goalie).OrderByDescending(x => x.PoGamePlayed).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname, retiredPlayer.Position.ToString(),
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(),
                        retiredPlayer.PoAssist.ToString(), retiredPlayer.PoPoints.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the playoff games played of the 50th retired player, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoGamePlayed;

                foreach (Skater activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.GamePlayed) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName, activePlayer.Position.ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Goal).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Assist).ToString(), activePlayer.CareerPOStats.Sum(x => x.Point).ToString() });
                    }
                }

                // The final sort uses playoff games played at index 3.
                list = list.OrderByDescending(x => Convert.ToInt32(x[3])).Take(50).ToList();
            }
            else if (record == "Career Wins")
            {
                // Goalie branches use GoalieList and retired goalies only, with 5-cell rows; this
                // one ranks active goalies by summed Win. Retired goalies are ranked by their Goal
                // field.
                List<Goalie> player = Hockey_Legacy_2.Model.League.GoalieList.OrderByDescending(x => x.CareerStats.Sum(y => y.Win)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position == Position.Goalie).OrderByDescending(x => x.Goal).Take(50).ToList();

                if (AllTime)
                {
                    // Retired goalie rows put GamePlayed, Goal and Assist in the cells where
                    // active goalie rows put GP, wins and shutouts.
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname,
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(), retiredPlayer.Assist.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the Goal value of the 50th retired goalie, or 0, and it is
                // compared with active career wins.
                int top = retired.Count == 0 ? 0 : retired.Last().Goal;

                foreach (Goalie activePlayer in player)
                {
                    if (activePlayer.CareerStats.Sum(x => x.Win) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName,
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Win).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Shutout).ToString() });
                    }
                }

                // Merges both groups by index 3, which holds wins for active goalies and Goal for
                // retired ones, and keeps the top 50.
                list = list.OrderByDescending(x => Convert.ToInt32(x[3])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Wins")
            {
                // Playoff wins: active goalies use CareerPOStats.Win, and retired goalies are
                // ranked by PoGoal.
                List<Goalie> player = Hockey_Legacy_2.Model.League.GoalieList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.Win)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position == Position.Goalie).OrderByDescending(x => x.PoGoal).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname,
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(), retiredPlayer.PoAssist.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the PoGoal of the 50th retired goalie, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoGoal;

                foreach (Goalie activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.Win) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName,
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Win).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Shutout).ToString() });
                    }
                }

                // The final sort uses index 3, the wins column.
                list = list.OrderByDescending(x => Convert.ToInt32(x[3])).Take(50).ToList();
            }
            else if (record == "Career Playoffs Shutouts")
            {
                // Playoff shutouts: active goalies use CareerPOStats.Shutout, and retired goalies
                // are ranked by PoAssist.
                List<Goalie> player = Hockey_Legacy_2.Model.League.GoalieList.OrderByDescending(x => x.CareerPOStats.Sum(y => y.Shutout)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position == Position.Goalie).OrderByDescending(x => x.PoAssist).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname,
                        retiredPlayer.PoGamePlayed.ToString(), retiredPlayer.PoGoal.ToString(), retiredPlayer.PoAssist.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the PoAssist of the 50th retired goalie, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().PoAssist;

                foreach (Goalie activePlayer in player)
                {
                    if (activePlayer.CareerPOStats.Sum(x => x.Shutout) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName,
                        activePlayer.CareerPOStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerPOStats.Sum(x => x.Win).ToString(),
                        activePlayer.CareerPOStats.Sum(x => x.Shutout).ToString() });
                    }
                }

                // The final sort uses index 4, the shutouts column.
                list = list.OrderByDescending(x => Convert.ToInt32(x[4])).Take(50).ToList();
            }
            else if (record == "Career Shutouts")
            {
                // Regular season shutouts: active goalies use CareerStats.Shutout, and retired
                // goalies are ranked by Assist.
                List<Goalie> player = Hockey_Legacy_2.Model.League.GoalieList.OrderByDescending(x => x.CareerStats.Sum(y => y.Shutout)).Take(50).ToList();
                List<Retired> retired = Hockey_Legacy_2.Model.League.RetiredList.Where(x => x.Position == Position.Goalie).OrderByDescending(x => x.Assist).Take(50).ToList();

                if (AllTime)
                {
                    foreach (Retired retiredPlayer in retired)
                        list.Add(new string[] { retiredPlayer.Id.ToString(), retiredPlayer.Firstname + " " + retiredPlayer.Lastname,
                        retiredPlayer.GamePlayed.ToString(), retiredPlayer.Goal.ToString(), retiredPlayer.Assist.ToString() });
                }
                else
                    retired.Clear();

                // The cut-off is the Assist value of the 50th retired goalie, or 0.
                int top = retired.Count == 0 ? 0 : retired.Last().Assist;

                foreach (Goalie activePlayer in player)
                {
                    if (activePlayer.CareerStats.Sum(x => x.Shutout) > top)
                    {
                        list.Add(new string[] { activePlayer.ID.ToString(), activePlayer.FirstName + " " + activePlayer.LastName,
                        activePlayer.CareerStats.Sum(x => x.GamePlayed).ToString(), activePlayer.CareerStats.Sum(x => x.Win).ToString(),
                        activePlayer.CareerStats.Sum(x => x.Shutout).ToString() });
                    }
                }

                // The final sort uses index 4, the shutouts column.
                list = list.OrderByDescending(x => Convert.ToInt32(x[4])).Take(50).ToList();
            }
            // Holds at most 50 rows; it is empty for an unknown record name, or when AllTime is
            // off and no active player has a total above zero.
            return list;
        }

        /// <summary>
        /// Leaves the full table: clears the secondary-page flag, hides the search bar, resets the
        /// floating action button and rebuilds the selection page with the current filters.
        /// </summary>
        public void Back()
        {
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            // Sets the button's scale back to 1 on both axes straight away, since the duration is
            // 0.
            MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(0).Start();
            // An empty record name sends Build to the selection page, and the Season, Skater and
            // AllTime flags keep their values.
            Build("");
        }
    }
}
