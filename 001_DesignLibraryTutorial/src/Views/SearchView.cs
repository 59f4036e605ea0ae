/*
 * Builds a player search screen that has a filter form on the back layer of a backdrop and a
 * sortable results table on its front layer. Build and Build1 create the backdrop around the form
 * returned by GetSearchForm. Confirming a value in any dialog menu writes the filter into the
 * instance properties: the nullable enums and the Min/Max integers, where 0 means no bound.
 * Tapping the backdrop header or SEARCH calls Search, which builds a new table in Build2 from
 * League.Search using those properties. Each min/max pair is kept ordered by resetting the
 * opposite side and rebuilding its option list. Because the filter state lives on the instance, a
 * later Build1 on the same SearchView shows the earlier choices through Load.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Menu = DesignLibrary_Tutorial.Material.Menu;

namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// Holds one search session: the filter values, the backdrop and the root view whose
    /// filteredContent layout receives the form. The form and the table are rebuilt from this state
    /// each time, so this object, not the widgets, is where the filter values live.
    /// </summary>
    public class SearchView
    {
        /// <summary>
        /// Placeholder text for a menu with no value chosen. Every path that sets a filter back to
        /// null or 0 also sets the menu text back to this string, and Load maps null or 0 to it.
        /// That keeps what the menu shows in line with the stored filter.
        /// </summary>
        private const string DEFAULT = "Select";
        /// <summary>
        /// Screen density factor, read once in the constructor. Values written in dp are multiplied
        /// by it to get pixels; at a density of 2.0, 52 dp becomes 104 pixels, as in ToDP.
        /// </summary>
        private float DP { get; set; }
        private LinearLayout Layout { get; set; }
        /// <summary>
        /// The context of the root view. It is used to create every widget in the form and the
        /// table.
        /// </summary>
        private Context Context { get; set; }
        /// <summary>
        /// The root view. Build1 looks up filteredContent inside it, the menus use it for their
        /// dialog selectors, and the row handlers use its context to start PlayerCardActivity.
        /// </summary>
        private View View { get; set; }

        //Active Search Filters
        private Position? ActivePosition { get; set; } = null;
        /// <summary>
        /// The nullable enum filters use null to mean no filter. They are set only from menu text,
        /// through SetActivePosition, SetActivePlayerType, SetActiveMotivation and
        /// SetActivePotential.
        /// </summary>
        private PlayerType? ActivePlayerType { get; set; } = null;
        private Motivation? ActiveMotivation { get; set; } = null;
        private Potential? ActivePotential { get; set; } = null;
        /// <summary>
        /// In every Min/Max pair, 0 means no bound. The dialog handlers, the Update* list builders
        /// and Load all treat 0 as that sentinel, so 0 can never be a real chosen bound; the lowest
        /// age offered is 18.
        /// </summary>
        private int MinAge { get; set; } = 0;
        private int MaxAge { get; set; } = 0;
        /// <summary>
        /// Overall, offense and defense bounds take values from 75 to 99 as offered by the menus,
        /// or 0 when unset.
        /// </summary>
        private int MinOverall { get; set; } = 0;
        private int MaxOverall { get; set; } = 0;
        private int MinOffense { get; set; } = 0;
        private int MaxOffense { get; set; } = 0;
        private int MinDefense { get; set; } = 0;
        private int MaxDefense { get; set; } = 0;
        /// <summary>
        /// Salary bounds are stored as raw amounts that are whole multiples of 500,000, for example
        /// 1500000, or 0 when unset.
        /// </summary>
        private int SalaryMin { get; set; } = 0;
        private int SalaryMax { get; set; } = 0;
        /// <summary>
        /// Contract length bounds in whole units from 1 to 8, the range offered by the menus, or 0
        /// when unset.
        /// </summary>
        private int LenghtMin { get; set; } = 0;
        private int LenghtMax { get; set; } = 0;

        //The backdrop
        private Backdrop Backdrop { get; set; }
        
        //Constructor
        public SearchView(View view)
        {
            // The view must already have a Context, because the density is read from its resources
            // on the next two lines.
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        public static void Reset()
        {
        }

        /// <summary>
        /// Public entry point that shows the filter form. The results table is not built here; it
        /// is built later, when Search calls Build2.
        /// </summary>
        public void Build()
        {
            Build1();
        }
        
        /// <summary>
        /// Runs League.Search with the current filters and returns a new layout that holds a
        /// ResponsiveDataTable of the results, one row per player, with click, long-click and
        /// header-sort handlers attached. Search places this layout on the backdrop's front layer,
        /// and every call makes a fresh table.
        /// </summary>
        public LinearLayout Build2()
        {
            Android.Widget.LinearLayout linearLayout = new Android.Widget.LinearLayout(Context);
            // The search bar is shown while results are displayed; Build1 hides it again when the
            // form is rebuilt.
            MainActivity.SetSearchBarVisibility(true);

            // These three lists run in parallel: entry i of each one describes the same player.
            // The row text, the player ID used by the click handlers and the motivation chip
            // colour depend on being appended in the same order.
            List<string[]> list = new List<string[]>();

            List<int> idList = new List<int>();
            List<Color> colorList = new List<Color>();

            // Text size 12 is set before any rows are assigned. The table is also published
            // through LayoutFactory.PlayerSearchDataTable so that other code can reach the current
            // results table.
            ResponsiveDataTable items = new ResponsiveDataTable(Context);
            items.TextSize = 12;
            LayoutFactory.PlayerSearchDataTable = items;

            // Marks a secondary page as open while results are built. Build1 sets this flag back
            // to false.
            MainActivity.SecondaryPageOpen = true;

            // Any filter other than Goalie, including null for the Skater choice, uses the skater
            // overload with the nullable position passed through. Only a Goalie filter switches to
            // the goalie overload.
            if (ActivePosition != Position.Goalie)
            {
                // The skater search is the only one that receives player type and the offense and
                // defense bounds. Results are sorted by Overall, highest first, before rows are
                // made; the header handlers in SetOrder can re-sort them later.
                List<Skater> skaterResults = League.Search(ActivePosition, ActivePlayerType, ActivePotential, ActiveMotivation, MinAge, MaxAge, MinOverall, MaxOverall, SalaryMin, SalaryMax, LenghtMin, LenghtMax, MinDefense, MaxDefense, MinOffense, MaxOffense).OrderByDescending(x => x.Overall).ToList();

                foreach (Skater a in skaterResults)
                {
                    // The eight cells follow the header order: name, age, position, overall, type,
                    // potential, years left and salary. A player without a contract shows "0"
                    // years. The salary is formatted through Conv only when a contract exists and
                    // its length is above 0; otherwise it shows "$0M". The name is ShortFirstName
                    // joined directly to LastName after a leading space, which matches the " NAME"
                    // header.
                    list.Add(new string[] { " " + a.ShortFirstName + a.LastName, a.Age.ToString(), a.Position.ToString(), a.Overall.ToString(), a.PlayerType.ToString(), a.GetPotentialString(), a.Contract != null ? a.Contract.Lenght.ToString() : "0", (a.Contract != null && a.Contract.Lenght > 0 ? Conv.ToString(a.Contract.Salary) : "$0M") });
                    idList.Add(a.ID);
                    // Each row's motivation colour is collected here and later drawn as a chip by
                    // AddChip.
                    colorList.Add(Link.GetMotivationColor(a.Motivation));
                }
            }
            else
            {
                // The goalie overload takes no position, player type, offense or defense bounds.
                // Those rows are also hidden in the form when Goaltender is chosen.
                List<Goalie> goalieResults = League.Search(ActivePotential, ActiveMotivation, MinAge, MaxAge, MinOverall, MaxOverall, SalaryMin, SalaryMax, LenghtMin, LenghtMax).OrderByDescending(x => x.Overall).ToList();
                foreach (Goalie a in goalieResults)
                {
                    // The row layout is the same as for skaters, so the shared header, width and
                    // gravity arrays fit both branches.
                    list.Add(new string[] { " " + a.ShortFirstName + a.LastName, a.Age.ToString(), a.Position.ToString(), a.Overall.ToString(), a.PlayerType.ToString(), a.GetPotentialString(), a.Contract != null ? a.Contract.Lenght.ToString() : "0", (a.Contract != null && a.Contract.Lenght > 0 ? Conv.ToString(a.Contract.Salary) : "$0M") });
                    idList.Add(a.ID);
                    colorList.Add(Link.GetMotivationColor(a.Motivation));
                }
            }

            // The holder pairs the rows with the player IDs. Both click handlers turn a row index
            // e into an ID through holder.Id[e], so that lookup relies on the parallel order built
            // above.
            StringList holder = new StringList(list);
            holder.SetId(idList);
            items.Holder = holder;
            // Puts the motivation colours as chips on column index 5, which is POTENTIAL in the
            // header array below, one colour per row in row order.
            items.AddChip(5, colorList);
            // The table height is the full screen height minus 52 dp, and minus another 64 dp when
            // Pro is false. For example, at a density of 2 with FullHeight 1600 and Pro false:
            // 1600 − 128 − 104 = 1368 pixels. With Pro true the result is 1496.
            items.Height = Convert.ToInt32(MainActivity.FullHeight - (MainActivity.Pro ? 0 : Convert.ToInt32(DP * 64)) - Convert.ToInt32(DP * 52));

            // The header gravity, content gravity, header and width arrays all have eight entries,
            // one per cell in each row. The name column is left-aligned and the rest are centred.
            // Adding a column means extending every one of these arrays and the row arrays
            // together.
            items.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            items.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            items.Header = new string[] { " NAME", "AGE", "POS", "OVR", "TYPE", "POTENTIAL", "YL", "SALARY" };
            // Column widths in the table's own units. They add up to 475, and the name and
            // potential columns take the most room.
            items.Width = new int[] { 120, 35, 35, 35, 40, 100, 35, 75 };

            // Row tap handler; e is the tapped row index. It looks up the player by ID. It then
            // either offers a choice dialog with trade, view profile and cancel, or goes straight
            // to the player card.
            items.ItemClick += (object sender, int e) =>
            {
                // The skater list is searched first and the goalie list second, because the rows
                // can come from either search. p stays null if the ID is in neither list, and that
                // case falls through to the else branch, which opens the card.
                Player p = Link.SkaterList.FirstOrDefault(x => x.ID == holder.Id[e]);
                if (p == null)
                    p = Link.GoalieList.FirstOrDefault(x => x.ID == holder.Id[e]);

                // The dialog is offered only when Link.Today.Trade is set, the player was found,
                // their TeamID is below 100 and it is not the user's team. In every other case the
                // tap opens the player card directly.
                if (Link.Today.Trade && p != null && p.TeamID < 100 && p.TeamID != Link.UserTeamID)
                {
                    // The order of this list is the order the buttons are given to FlatDialog:
                    // VIEW PROFILE, TRADE, CANCEL.
                    List<Button> buttonList = new List<Button>();

                    Button button1 = new Button(View.Context);
                    button1.Text = "CANCEL";
                    button1.SetTextColor(Link.PrimaryColor);
                    button1.SetBackgroundColor(Color.White);

                    // A rounded rectangle filled with the primary colour, radius 45, used as the
                    // TRADE button's background.
                    GradientDrawable shape2 = new GradientDrawable();
                    shape2.SetShape(ShapeType.Rectangle);
                    shape2.SetColor(Link.PrimaryColor);
                    shape2.SetCornerRadius(45);

                    Button button2 = new Button(View.Context);
                    button2.Text = "TRADE";
                    button2.SetTextColor(Color.White);
                    button2.Background = shape2;

                    // A second GradientDrawable is built for VIEW PROFILE, so the two buttons do
                    // not share one drawable instance as their background.
                    shape2 = new GradientDrawable();
                    shape2.SetShape(ShapeType.Rectangle);
                    shape2.SetColor(Link.PrimaryColor);
                    shape2.SetCornerRadius(45);

                    Button button3 = new Button(View.Context);
                    button3.Text = "VIEW PROFILE";
                    button3.SetTextColor(Color.White);
                    button3.Background = shape2;

                    buttonList.Add(button3);
                    buttonList.Add(button2);
                    buttonList.Add(button1);

                    // The dialog is shown before the click handlers are attached. The handlers
                    // still take effect, because they only run later, when a button is pressed.
                    FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, View, buttonList, "What would you like to do?");
                    alert.Show();

                    button1.Click += (sender2, e2) =>
                    {
                        //To dismiss the dialog
                        alert.Dismiss();
                    };

                    // Opens the player card for the tapped row, passing the player ID as a string
                    // extra under key "0". This handler does not dismiss the dialog.
                    button3.Click += (sender2, e2) =>
                    {
                        //Open player card
                        Context context = View.Context;
                        Intent intent = new Intent(context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", holder.Id[e].ToString());
                        context.StartActivity(intent);
                    };

                    // Seeds the shared trade state in LayoutFactory and switches to the Trade
                    // page. The user's side starts with no players and no picks; the other team's
                    // side holds only this player.
                    button2.Click += (sender2, e2) =>
                    {
                        System.Collections.Generic.List<Team> teamList = League.TeamList;
                        // The player's team is found by TeamID in League.TeamList. If no team
                        // matches, no trade state is set and nothing opens, but the dialog is
                        // still dismissed below.
                        Team t = teamList.FirstOrDefault(x => x.ID == p.TeamID);
                        if (t != null)
                        {
                            LayoutFactory.Team = t;
                            LayoutFactory.LastBottomTeam = t;

                            LayoutFactory.UserPlayer = new List<Player>();
                            LayoutFactory.UserPick = new List<Pick>();

                            LayoutFactory.CpuPlayer = new List<Player> { p };
                            LayoutFactory.CpuPick = new List<Pick>();

                            // selectedTeamIndex is the team's position in Link.TeamList sorted by
                            // City, for example 0 for the first city alphabetically. IndexOf
                            // returns -1 if t is not found in that sorted list.
                            List<Team> filteredTeams = Link.TeamList.OrderBy(x => x.City).ToList();
                            LayoutFactory.LastBottomTeam = t;
                            LayoutFactory.selectedTeamIndex = filteredTeams.IndexOf(t);

                            // EditTrade is true only for the duration of the PageSwitch call and
                            // is set back to false right after it returns.
                            LayoutFactory.EditTrade = true;
                            MainActivity.PageSwitch(Enum.Page.Trade, "Trade", ViewStates.Gone);
                            LayoutFactory.EditTrade = false;
                        }

                        // Dismisses the dialog after the trade page switch, or after nothing
                        // happened when no team was found.
                        alert.Dismiss();
                    };
                }
                else
                {
                    //Open player card
                    Context context = View.Context;
                    Intent intent = new Intent(context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", holder.Id[e].ToString());
                    context.StartActivity(intent);
                }
            };

            // A long press always opens the player card, even in cases where a normal tap would
            // offer the trade dialog.
            items.ItemLongClick += (object sender, int e) =>
            {
                //Open player card
                Context context = View.Context;
                Intent intent = new Intent(context, typeof(PlayerCardActivity));
                intent.PutExtra("0", holder.Id[e].ToString());
                context.StartActivity(intent);
            };

            // Build is called only after the holder, chips, height, gravities, headers and widths
            // are all set. SetOrder comes after it and reads the header's child views from
            // HeaderLayout.
            items.Build(linearLayout);

            SetOrder(items);

            return linearLayout;
        }

        /// <summary>
        /// Sets one sort flag per column, with only the name column set to false. It then wires
        /// header cells 0 to 7 so that tapping cell i calls OrderBy with column index i. The Order
        /// kind passed for each column matches how that column's text must be compared.
        /// </summary>
        private void SetOrder(ResponsiveDataTable rdt)
        {
            //Set Order
            rdt.OrderArray = new bool[8] { false, true, true, true, true, true, true, true };
            
            //Set Header click methods.
            (rdt.HeaderLayout.GetChildAt(0) as View).Click += (sender, e) =>
            {
                // The name column sorts with the Name kind.
                rdt.OrderBy(Enum.Order.Name, 0);
            };
            (rdt.HeaderLayout.GetChildAt(1) as View).Click += (sender, e) =>
            {
                // Age, overall and years left (columns 1, 3 and 6) are compared as numbers.
                // Position and type (columns 2 and 4) are compared as strings.
                rdt.OrderBy(Enum.Order.Number, 1);
            };
            (rdt.HeaderLayout.GetChildAt(2) as View).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 2);
            };
            (rdt.HeaderLayout.GetChildAt(3) as View).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 3);
            };
            (rdt.HeaderLayout.GetChildAt(4) as View).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 4);
            };
            (rdt.HeaderLayout.GetChildAt(5) as View).Click += (sender, e) =>
            {
                // Potential uses its own Potential kind because its cells hold the labels returned
                // by GetPotentialString.
                rdt.OrderBy(Enum.Order.Potential, 5);
            };
            (rdt.HeaderLayout.GetChildAt(6) as View).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 6);
            };
            (rdt.HeaderLayout.GetChildAt(7) as View).Click += (sender, e) =>
            {
                // Salary uses the Salary kind because its cells hold formatted text such as "$0M"
                // rather than plain numbers.
                rdt.OrderBy(Enum.Order.Salary, 7);
            };
        }

        //Form that allows user to filter their search
        public void Build1()
        {
            // Shows the filter form. It clears the fragment, hides the search bar, empties
            // filteredContent and then builds a new backdrop there. The banner sits on the back
            // layer above the scrollable form, and an empty layout sits on the front layer until
            // Search fills it.
            LayoutFactory.ClearFragment1(View);
            MainActivity.SetSearchBarVisibility(false);

            LinearLayout filteredContent = View.FindViewById<LinearLayout>(Resource.Id.filteredContent);
            // Removing the existing children first means a repeated Build1 replaces the previous
            // form and table instead of stacking a second backdrop.
            filteredContent.RemoveAllViews();

            // Cleared here and set back to true in Build2, so the flag is false while only the
            // form is showing.
            MainActivity.SecondaryPageOpen = false;

            //Banner Container
            Android.Widget.LinearLayout banner = new Android.Widget.LinearLayout(Context);
            LayoutFactory.GetBanner(View.Context, banner);

            //The form container
            Android.Widget.ScrollView bodyContainer = new Android.Widget.ScrollView(Context);
            // The form's scroll area gets the full screen height minus 106 dp in Pro mode and
            // minus 156 dp otherwise. For example, at a density of 3 with FullHeight 2000: Pro
            // gives 2000 − 318 = 1682 pixels, and non-Pro gives 2000 − 468 = 1532 pixels.
            bodyContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.FullHeight - (MainActivity.Pro ? Convert.ToInt32(DP * 106) : Convert.ToInt32(DP * 156))));
            bodyContainer.AddView(GetSearchForm());
            // ToDP(0) is 0, so the form has no horizontal padding.
            bodyContainer.SetPadding(ToDP(0), 0, ToDP(0), 0);

            //Create the backdrop
            Backdrop = new Backdrop(Context, new Android.Widget.LinearLayout(Context), banner, bodyContainer);
            // Published through LayoutFactory.PlayerSearchBackdrop so that code outside this class
            // can reach the current backdrop.
            LayoutFactory.PlayerSearchBackdrop = Backdrop;
            Backdrop.Title = "Filter";
            Backdrop.SetHeaderColor(new Android.Graphics.Color(38, 38, 38));
            Backdrop.SetHeaderTextColor(Android.Graphics.Color.White);
            // The back info is shown only when Pro is false.
            Backdrop.IsBackInfoShown = MainActivity.Pro ? false : true;
            Backdrop.BackTitle = "Search";
            Backdrop.Build(filteredContent);

            // Sets the backdrop's starting position, with the form as the starting view.
            Backdrop.ScrollDown();
            // The header toggles between form and results. When the front layer is not on top,
            // Search runs first so the front holds fresh results, and then the search bar is
            // shown. When the front is on top, the search bar is hidden. In both cases Scroll runs
            // last to move the layers.
            Backdrop.HeaderContainer.Click += (sender, e) =>
            {
                if (!Backdrop.IsFrontTop)
                {
                    Search();
                    MainActivity.SetSearchBarVisibility(true);
                }
                else
                {
                    MainActivity.SetSearchBarVisibility(false);
                }
                Backdrop.Scroll();
            };

            Backdrop.SetFrontTitleText("Search");
        }

        /// <summary>
        /// Builds the filter form and attaches all its handlers. The sections are, in order: a
        /// CLEAR row, position, player type, potential, motivation, age, overall, offense, defense,
        /// salary, contract length and a SEARCH button. Each selection handler updates the instance
        /// filter state and the menu text. The min/max handlers also keep their pair ordered, and
        /// the position handler shows or hides dependent rows.
        /// </summary>
        public LinearLayout GetSearchForm()
        {
            //Content Container
            Android.Widget.LinearLayout contentContainer = new Android.Widget.LinearLayout(Context);
            contentContainer.Orientation = Android.Widget.Orientation.Vertical;
            contentContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);

            // A full-width horizontal row with right gravity, so the CLEAR button sits at the
            // right edge above the sections.
            Android.Widget.LinearLayout clearContainer = new Android.Widget.LinearLayout(Context);
            clearContainer.Orientation = Android.Widget.Orientation.Horizontal;
            clearContainer.WeightSum = 1;
            clearContainer.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(7 * DP), Convert.ToInt32(12 * DP));
            clearContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            clearContainer.SetGravity(GravityFlags.Right);
            
            MaterialButton clearButton = new MaterialButton("clearSearchButton", Context);
            clearButton.SetBackgroundColor(Link.SecondaryColor);
            clearButton.SetTextColor(Color.White);
            clearButton.SetText("CLEAR");
            clearButton.Build(clearContainer);

            contentContainer.AddView(clearContainer);

            //Position Container
            Android.Widget.LinearLayout positionContainer = new Android.Widget.LinearLayout(Context);
            positionContainer.Orientation = Android.Widget.Orientation.Vertical;
            positionContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            positionContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.TextView positionText = new Android.Widget.TextView(Context);
            positionText.Text = "Position";
            positionText.SetPadding(0, 0, 0, 10);
            positionText.SetTextColor(Color.White);
            positionContainer.AddView(positionText);

            // The position labels must match the strings tested in SetActivePosition and returned
            // by GetPositionString. "Skater" matches none of the tested values, so it maps to a
            // null position, meaning any skater.
            List<string> p = new List<string>();
            p.Add("Skater");
            p.Add("Center");
            p.Add("Left Wing");
            p.Add("Right Wing");
            p.Add("Defensemen");
            p.Add("Goaltender");
            Menu positionMenu = new Menu(Context);
            // Starts with the text "Skater" rather than DEFAULT, because a null position is shown
            // as "Skater". Load then replaces this with GetPositionString.
            positionMenu.SetText("Skater");
            positionMenu.SetItemList(p);
            positionMenu.SetBackgroundColor(Link.LightGray);
            positionMenu.SetTextColor(Color.Black);
            positionMenu.SetDialogSelector("Position", View, p, positionMenu.TextView.Text);
            positionMenu.Build(positionContainer);

            //PlayerType Container
            Android.Widget.LinearLayout playerTypeContainer = new Android.Widget.LinearLayout(Context);
            playerTypeContainer.Orientation = Android.Widget.Orientation.Vertical;
            playerTypeContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            playerTypeContainer.SetPadding(0, 0, 0, 20);

            TextView playerTypeText = new Android.Widget.TextView(Context);
            playerTypeText.Text = "Player type";
            playerTypeText.SetTextColor(Color.White);
            playerTypeText.SetPadding(0, 0, 0, 10);
            playerTypeContainer.AddView(playerTypeText);

            // The player type menu starts with no options. Its list is filled only when a position
            // is confirmed, from GetPlayerTypeListFromPosition, and that list is empty unless a
            // forward or defense position is active.
            List<string> emptyList = new List<string>();

            Menu playerTypeMenu = new Menu(Context);
            playerTypeMenu.SetText(DEFAULT);
            playerTypeMenu.SetItemList(emptyList);
            playerTypeMenu.SetBackgroundColor(Link.LightGray);
            playerTypeMenu.SetTextColor(Color.Black);
            playerTypeMenu.SetDialogSelector("Player Type", View, emptyList, playerTypeMenu.TextView.Text);
            playerTypeMenu.Dialog.SelectedIndex = 0;
            playerTypeMenu.Build(playerTypeContainer);

            //Potential Container
            Android.Widget.LinearLayout potentialContainer = new Android.Widget.LinearLayout(Context);
            potentialContainer.Orientation = Android.Widget.Orientation.Vertical;
            potentialContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            potentialContainer.SetPadding(0, 0, 0, 20);

            TextView potentialText = new Android.Widget.TextView(Context);
            potentialText.SetTextColor(Color.White);
            potentialText.Text = "Potential";
            potentialText.SetPadding(0, 0, 0, 10);
            potentialContainer.AddView(potentialText);

            // These labels must match SetActivePotential and GetPotentialString exactly. "None"
            // matches nothing, so choosing it clears the potential filter to null.
            List<string> pot = new List<string>();
            pot.Add("None");
            pot.Add("Franchise");
            pot.Add("Elite");
            pot.Add("Top 6 / Top 4 / Starter");
            pot.Add("Top 9 / Top 6 / Low Starter");
            pot.Add("4th line / 7th D / Backup");
            pot.Add("Depth");
            pot.Add("Minor");
            Menu potentialMenu = new Menu(Context);
            potentialMenu.SetText(DEFAULT);
            potentialMenu.SetItemList(pot);
            potentialMenu.SetBackgroundColor(Link.LightGray);
            potentialMenu.SetTextColor(Color.Black);
            potentialMenu.SetDialogSelector("Potential", View, pot, potentialMenu.TextView.Text);
            potentialMenu.Dialog.SelectedIndex = 0;
            potentialMenu.Build(potentialContainer);

            //Motivation Container
            Android.Widget.LinearLayout motivationContainer = new Android.Widget.LinearLayout(Context);
            motivationContainer.Orientation = Android.Widget.Orientation.Vertical;
            motivationContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            motivationContainer.SetPadding(0, 0, 0, 20);

            TextView motivationtext = new Android.Widget.TextView(Context);
            motivationtext.SetTextColor(Color.White);
            motivationtext.Text = "Motivation";
            motivationtext.SetPadding(0, 0, 0, 10);
            motivationContainer.AddView(motivationtext);

            // These labels must match SetActiveMotivation. "None" clears the filter, and "Exact"
            // maps to its own Motivation value.
            List<string> mot = new List<string>();
            mot.Add("None");
            mot.Add("Exact");
            mot.Add("Elite");
            mot.Add("High");
            mot.Add("Medium");
            mot.Add("Low");
            mot.Add("Poor");
            Menu motivationMenu = new Menu(Context);
            motivationMenu.SetText(DEFAULT);
            motivationMenu.SetItemList(mot);
            motivationMenu.SetBackgroundColor(Link.LightGray);
            motivationMenu.SetTextColor(Color.Black);
            motivationMenu.Build(motivationContainer);
            motivationMenu.SetDialogSelector("Motivation", View, mot, motivationMenu.TextView.Text);
            motivationMenu.Dialog.SelectedIndex = 0;

            //Age Container
            Android.Widget.LinearLayout ageContainer = new Android.Widget.LinearLayout(Context);
            ageContainer.Orientation = Android.Widget.Orientation.Vertical;
            ageContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            ageContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.LinearLayout ageContainerHorizontal = new Android.Widget.LinearLayout(Context);
            ageContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            ageContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            ageContainerHorizontal.WeightSum = 1;

            // Each range row is split by weights 0.45, 0.1 and 0.45 inside a WeightSum of 1. The
            // width of 0 lets the weights set the widths, and the narrow middle container acts as
            // a gap between the min and max menus. The same layout repeats for every range below.
            Android.Widget.LinearLayout minAgeContainer = new Android.Widget.LinearLayout(Context);
            minAgeContainer.Orientation = Android.Widget.Orientation.Vertical;
            minAgeContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginAgeContainer = new Android.Widget.LinearLayout(Context);
            marginAgeContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginAgeContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxAgeContainer = new Android.Widget.LinearLayout(Context);
            maxAgeContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxAgeContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            ageContainerHorizontal.AddView(minAgeContainer);
            ageContainerHorizontal.AddView(marginAgeContainer);
            ageContainerHorizontal.AddView(maxAgeContainer);

            Android.Widget.TextView minAgeText = new Android.Widget.TextView(Context);
            minAgeText.SetTextColor(Color.White);
            minAgeText.Text = "Age Min";
            minAgeText.SetPadding(0, 0, 0, 10);
            minAgeContainer.AddView(minAgeText);

            List<string> minAgeList = new List<string>();
            minAgeList.Add("None");
            // Offers ages 18 to 50, because the loop stops before 51, which with "None" gives 34
            // entries. UpdateMinAge and UpdateMaxAge rebuild these lists within the same limits.
            for (int i = 18; i < 51; i++)
            {
                minAgeList.Add(i.ToString());
            }

            Menu minAgeMenu = new Menu(Context);
            minAgeMenu.SetText(DEFAULT);
            minAgeMenu.SetItemList(minAgeList);
            minAgeMenu.SetBackgroundColor(Link.LightGray);
            minAgeMenu.SetTextColor(Color.Black);
            minAgeMenu.SetDialogSelector("Min Age", View, minAgeList, minAgeMenu.TextView.Text);
            // Index 0 is "None" in each numeric list, so every dialog starts with no bound
            // selected.
            minAgeMenu.Dialog.SelectedIndex = 0;
            minAgeMenu.Build(minAgeContainer);

            Android.Widget.TextView maxAgeText = new Android.Widget.TextView(Context);
            maxAgeText.SetTextColor(Color.White);
            maxAgeText.Text = "Age Max";
            maxAgeText.SetPadding(0, 0, 0, 10);
            maxAgeContainer.AddView(maxAgeText);

            List<string> maxAgeList = new List<string>();
            maxAgeList.Add("None");
            for (int i = 18; i < 51; i++)
            {
                maxAgeList.Add(i.ToString());
            }

            Menu maxAgeMenu = new Menu(Context);
            maxAgeMenu.SetText(DEFAULT);
            maxAgeMenu.SetItemList(maxAgeList);
            maxAgeMenu.SetBackgroundColor(Link.LightGray);
            maxAgeMenu.SetTextColor(Color.Black);
            maxAgeMenu.SetDialogSelector("Max Age", View, maxAgeList, maxAgeMenu.TextView.Text);
            maxAgeMenu.Dialog.SelectedIndex = 0;
            maxAgeMenu.Build(maxAgeContainer);

            ageContainer.AddView(ageContainerHorizontal);

            //Overall Container
            Android.Widget.LinearLayout overallContainer = new Android.Widget.LinearLayout(Context);
            overallContainer.Orientation = Android.Widget.Orientation.Vertical;
            overallContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            overallContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.LinearLayout overallContainerHorizontal = new Android.Widget.LinearLayout(Context);
            overallContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            overallContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            overallContainerHorizontal.WeightSum = 1;

            Android.Widget.LinearLayout minOverallContainer = new Android.Widget.LinearLayout(Context);
            minOverallContainer.Orientation = Android.Widget.Orientation.Vertical;
            minOverallContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginOverallContainer = new Android.Widget.LinearLayout(Context);
            marginOverallContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginOverallContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxOverallContainer = new Android.Widget.LinearLayout(Context);
            maxOverallContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxOverallContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            overallContainerHorizontal.AddView(minOverallContainer);
            overallContainerHorizontal.AddView(marginOverallContainer);
            overallContainerHorizontal.AddView(maxOverallContainer);

            Android.Widget.TextView minOvrText = new Android.Widget.TextView(Context);
            minOvrText.SetTextColor(Color.White);
            minOvrText.Text = "Min Overall";
            minOvrText.SetPadding(0, 0, 0, 10);
            minOverallContainer.AddView(minOvrText);

            List<string> minOvrList = new List<string>();
            minOvrList.Add("None");
            // Offers 75 to 99, which with "None" gives 26 entries. The offense and defense menus
            // below use the same range, and their Update* builders keep to it.
            for (int i = 75; i < 100; i++)
            {
                minOvrList.Add(i.ToString());
            }

            Menu minOverallMenu = new Menu(Context);
            minOverallMenu.SetText(DEFAULT);
            minOverallMenu.SetItemList(minOvrList);
            minOverallMenu.SetBackgroundColor(Link.LightGray);
            minOverallMenu.SetTextColor(Color.Black);
            minOverallMenu.SetDialogSelector("Min Overall", View, minOvrList, minOverallMenu.TextView.Text);
            minOverallMenu.Dialog.SelectedIndex = 0;
            minOverallMenu.Build(minOverallContainer);

            Android.Widget.TextView maxOvrText = new Android.Widget.TextView(Context);
            maxOvrText.SetTextColor(Color.White);
            maxOvrText.Text = "Max Overall";
            maxOvrText.SetPadding(0, 0, 0, 10);
            maxOverallContainer.AddView(maxOvrText);

            List<string> maxOvrList = new List<string>();
            maxOvrList.Add("None");
            for (int i = 75; i < 100; i++)
            {
                maxOvrList.Add(i.ToString());
            }

            Menu maxOverallMenu = new Menu(Context);
            maxOverallMenu.SetText(DEFAULT);
            maxOverallMenu.SetItemList(maxOvrList);
            maxOverallMenu.SetBackgroundColor(Link.LightGray);
            maxOverallMenu.SetTextColor(Color.Black);
            maxOverallMenu.SetDialogSelector("Max Overall", View, maxOvrList, maxOverallMenu.TextView.Text);
            maxOverallMenu.Dialog.SelectedIndex = 0;
            maxOverallMenu.Build(maxOverallContainer);

            overallContainer.AddView(overallContainerHorizontal);

            //Offense Container
            Android.Widget.LinearLayout offenseContainer = new Android.Widget.LinearLayout(Context);
            offenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            offenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            offenseContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.LinearLayout offContainerHorizontal = new Android.Widget.LinearLayout(Context);
            offContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            offContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            offContainerHorizontal.WeightSum = 1;

            Android.Widget.LinearLayout minOffenseContainer = new Android.Widget.LinearLayout(Context);
            minOffenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            minOffenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginOffensContainer = new Android.Widget.LinearLayout(Context);
            marginOffensContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginOffensContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxOffenseContainer = new Android.Widget.LinearLayout(Context);
            maxOffenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxOffenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            offContainerHorizontal.AddView(minOffenseContainer);
            offContainerHorizontal.AddView(marginOffensContainer);
            offContainerHorizontal.AddView(maxOffenseContainer);

            Android.Widget.TextView minOffText = new Android.Widget.TextView(Context);
            minOffText.SetTextColor(Color.White);
            minOffText.Text = "Min Offense";
            minOffText.SetPadding(0, 0, 0, 10);
            minOffenseContainer.AddView(minOffText);

            List<string> minOffList = new List<string>();
            minOffList.Add("None");
            for (int i = 75; i < 100; i++)
            {
                minOffList.Add(i.ToString());
            }

            Menu minOffenseMenu = new Menu(Context);
            minOffenseMenu.SetText(DEFAULT);
            minOffenseMenu.SetItemList(minOffList);
            minOffenseMenu.SetBackgroundColor(Link.LightGray);
            minOffenseMenu.SetTextColor(Color.Black);
            minOffenseMenu.SetDialogSelector("Min Offense", View, minOffList, minOffenseMenu.TextView.Text);
            minOffenseMenu.Dialog.SelectedIndex = 0;
            minOffenseMenu.Build(minOffenseContainer);

            Android.Widget.TextView maxOffText = new Android.Widget.TextView(Context);
            maxOffText.SetTextColor(Color.White);
            maxOffText.Text = "Max Offense";
            maxOffText.SetPadding(0, 0, 0, 10);
            maxOffenseContainer.AddView(maxOffText);

            List<string> maxOffList = new List<string>();
            maxOffList.Add("None");
            for (int i = 75; i < 100; i++)
            {
                maxOffList.Add(i.ToString());
            }

            Menu maxOffenseMenu = new Menu(Context);
            maxOffenseMenu.SetText(DEFAULT);
            maxOffenseMenu.SetItemList(maxOffList);
            maxOffenseMenu.SetBackgroundColor(Link.LightGray);
            maxOffenseMenu.SetTextColor(Color.Black);
            maxOffenseMenu.SetDialogSelector("Max Offense", View, maxOffList, maxOffenseMenu.TextView.Text);
            maxOffenseMenu.Dialog.SelectedIndex = 0;
            maxOffenseMenu.Build(maxOffenseContainer);

            offenseContainer.AddView(offContainerHorizontal);

            //Defense Container
            Android.Widget.LinearLayout defenseContainer = new Android.Widget.LinearLayout(Context);
            defenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            defenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            defenseContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.LinearLayout defContainerHorizontal = new Android.Widget.LinearLayout(Context);
            defContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            defContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            defContainerHorizontal.WeightSum = 1;

            Android.Widget.LinearLayout minDefenseContainer = new Android.Widget.LinearLayout(Context);
            minDefenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            minDefenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginDefenseContainer = new Android.Widget.LinearLayout(Context);
            marginDefenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginDefenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxDefenseContainer = new Android.Widget.LinearLayout(Context);
            maxDefenseContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxDefenseContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            defContainerHorizontal.AddView(minDefenseContainer);
            defContainerHorizontal.AddView(marginDefenseContainer);
            defContainerHorizontal.AddView(maxDefenseContainer);

            Android.Widget.TextView minDefText = new Android.Widget.TextView(Context);
            minDefText.SetTextColor(Color.White);
            minDefText.Text = "Min Defense";
            minDefText.SetPadding(0, 0, 0, 10);
            minDefenseContainer.AddView(minDefText);

            List<string> minDefList = new List<string>();
            minDefList.Add("None");
            for (int i = 75; i < 100; i++)
            {
                minDefList.Add(i.ToString());
            }

            Menu minDefenseMenu = new Menu(Context);
            minDefenseMenu.SetText(DEFAULT);
            minDefenseMenu.SetItemList(minDefList);
            minDefenseMenu.SetBackgroundColor(Link.LightGray);
            minDefenseMenu.SetTextColor(Color.Black);
            minDefenseMenu.SetDialogSelector("Min Defense", View, minDefList, minDefenseMenu.TextView.Text);
            minDefenseMenu.Dialog.SelectedIndex = 0;
            minDefenseMenu.Build(minDefenseContainer);

            Android.Widget.TextView maxDefText = new Android.Widget.TextView(Context);
            maxDefText.SetTextColor(Color.White);
            maxDefText.Text = "Max Defense";
            maxDefText.SetPadding(0, 0, 0, 10);
            maxDefenseContainer.AddView(maxDefText);

            List<string> maxDefList = new List<string>();
            maxDefList.Add("None");
            for (int i = 75; i < 100; i++)
            {
                maxDefList.Add(i.ToString());
            }

            Menu maxDefenseMenu = new Menu(Context);
            maxDefenseMenu.SetText(DEFAULT);
            maxDefenseMenu.SetItemList(maxDefList);
            maxDefenseMenu.SetBackgroundColor(Link.LightGray);
            maxDefenseMenu.SetTextColor(Color.Black);
            maxDefenseMenu.SetDialogSelector("Max Defense", View, maxDefList, maxDefenseMenu.TextView.Text);
            maxDefenseMenu.Dialog.SelectedIndex = 0;
            maxDefenseMenu.Build(maxDefenseContainer);

            defenseContainer.AddView(defContainerHorizontal);

            //Salary Container
            int maximum = Convert.ToInt32(Math.Floor(League.MaxSalary / (500 * 1000f)));

            Android.Widget.LinearLayout salaryContainer = new Android.Widget.LinearLayout(Context);
            salaryContainer.Orientation = Android.Widget.Orientation.Vertical;
            salaryContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            salaryContainer.SetPadding(0, 0, 0, 20);

            Android.Widget.LinearLayout salContainerHorizontal = new Android.Widget.LinearLayout(Context);
            salContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            salContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            salContainerHorizontal.WeightSum = 1;

            Android.Widget.LinearLayout minSalaryContainer = new Android.Widget.LinearLayout(Context);
            minSalaryContainer.Orientation = Android.Widget.Orientation.Vertical;
            minSalaryContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginSalaryContainer = new Android.Widget.LinearLayout(Context);
            marginSalaryContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginSalaryContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxSalaryContainer = new Android.Widget.LinearLayout(Context);
            maxSalaryContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxSalaryContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            salContainerHorizontal.AddView(minSalaryContainer);
            salContainerHorizontal.AddView(marginSalaryContainer);
            salContainerHorizontal.AddView(maxSalaryContainer);

            Android.Widget.TextView minSalText = new Android.Widget.TextView(Context);
            minSalText.SetTextColor(Color.White);
            minSalText.Text = "Salary Min";
            minSalText.SetPadding(0, 0, 0, 10);
            minSalaryContainer.AddView(minSalText);

            List<string> minSalList = new List<string>();
            minSalList.Add("None");
            // Options are i × 500,000 for i from 1 to maximum, written without separators. The
            // handlers parse them back with Convert.ToInt32.
            for (int i = 1; i < maximum + 1; i++)
            {
                minSalList.Add((i * 500000).ToString());
            }

            Menu minSalaryMenu = new Menu(Context);
            minSalaryMenu.SetText(DEFAULT);
            minSalaryMenu.SetItemList(minSalList);
            minSalaryMenu.SetBackgroundColor(Link.LightGray);
            minSalaryMenu.SetTextColor(Color.Black);
            minSalaryMenu.SetDialogSelector("Min Salary", View, minSalList, minSalaryMenu.TextView.Text);
            minSalaryMenu.Dialog.SelectedIndex = 0;
            minSalaryMenu.Build(minSalaryContainer);

            Android.Widget.TextView maxSalText = new Android.Widget.TextView(Context);
            maxSalText.SetTextColor(Color.White);
            maxSalText.Text = "Salary Max";
            maxSalText.SetPadding(0, 0, 0, 10);
            maxSalaryContainer.AddView(maxSalText);

            List<string> maxSalList = new List<string>();
            maxSalList.Add("None");
            for (int i = 1; i < maximum + 1; i++)
            {
                maxSalList.Add((i * 500000).ToString());
            }

            Menu maxSalaryMenu = new Menu(Context);
            maxSalaryMenu.SetText(DEFAULT);
            maxSalaryMenu.SetItemList(maxSalList);
            maxSalaryMenu.SetBackgroundColor(Link.LightGray);
            maxSalaryMenu.SetTextColor(Color.Black);
            maxSalaryMenu.SetDialogSelector("Max Salary", View, maxSalList, maxSalaryMenu.TextView.Text);
            maxSalaryMenu.Dialog.SelectedIndex = 0;
            maxSalaryMenu.Build(maxSalaryContainer);

            salaryContainer.AddView(salContainerHorizontal);

            //Years Container
            Android.Widget.LinearLayout yearsContainer = new Android.Widget.LinearLayout(Context);
            yearsContainer.Orientation = Android.Widget.Orientation.Vertical;
            yearsContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            // This section has 40 bottom padding instead of 20, which leaves more room before the
            // SEARCH button that follows.
            yearsContainer.SetPadding(0, 0, 0, 40);

            Android.Widget.LinearLayout lenContainerHorizontal = new Android.Widget.LinearLayout(Context);
            lenContainerHorizontal.Orientation = Android.Widget.Orientation.Horizontal;
            lenContainerHorizontal.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            lenContainerHorizontal.WeightSum = 1;

            Android.Widget.LinearLayout minLenghtContainer = new Android.Widget.LinearLayout(Context);
            minLenghtContainer.Orientation = Android.Widget.Orientation.Vertical;
            minLenghtContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            Android.Widget.LinearLayout marginLenghtContainer = new Android.Widget.LinearLayout(Context);
            marginLenghtContainer.Orientation = Android.Widget.Orientation.Vertical;
            marginLenghtContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.1f);

            Android.Widget.LinearLayout maxLenghtContainer = new Android.Widget.LinearLayout(Context);
            maxLenghtContainer.Orientation = Android.Widget.Orientation.Vertical;
            maxLenghtContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.45f);

            lenContainerHorizontal.AddView(minLenghtContainer);
            lenContainerHorizontal.AddView(marginLenghtContainer);
            lenContainerHorizontal.AddView(maxLenghtContainer);

            Android.Widget.TextView minLgtText = new Android.Widget.TextView(Context);
            minLgtText.SetTextColor(Color.White);
            minLgtText.Text = "Lenght Min";
            minLgtText.SetPadding(0, 0, 0, 10);
            minLenghtContainer.AddView(minLgtText);

            List<string> minLgtList = new List<string>();
            minLgtList.Add("None");
            // Contract length options run from 1 to 8.
            for (int i = 1; i < 9; i++)
            {
                minLgtList.Add(i.ToString());
            }

            Menu minLenghtMenu = new Menu(Context);
            minLenghtMenu.SetText(DEFAULT);
            minLenghtMenu.SetItemList(minLgtList);
            minLenghtMenu.SetBackgroundColor(Link.LightGray);
            minLenghtMenu.SetTextColor(Color.Black);
            minLenghtMenu.SetDialogSelector("Min Length", View, minLgtList, minLenghtMenu.TextView.Text);
            minLenghtMenu.Dialog.SelectedIndex = 0;
            minLenghtMenu.Build(minLenghtContainer);

            Android.Widget.TextView maxLgtText = new Android.Widget.TextView(Context);
            maxLgtText.SetTextColor(Color.White);
            maxLgtText.Text = "Lenght Max";
            maxLgtText.SetPadding(0, 0, 0, 10);
            maxLenghtContainer.AddView(maxLgtText);

            List<string> maxLgtList = new List<string>();
            maxLgtList.Add("None");
            for (int i = 1; i < 9; i++)
            {
                maxLgtList.Add(i.ToString());
            }

            Menu maxLenghtMenu = new Menu(Context);
            maxLenghtMenu.SetText(DEFAULT);
            maxLenghtMenu.SetItemList(maxLgtList);
            maxLenghtMenu.SetBackgroundColor(Link.LightGray);
            maxLenghtMenu.SetTextColor(Color.Black);
            maxLenghtMenu.SetDialogSelector("Max Length", View, maxLgtList, maxLenghtMenu.TextView.Text);
            maxLenghtMenu.Dialog.SelectedIndex = 0;
            maxLenghtMenu.Build(maxLenghtContainer);

            yearsContainer.AddView(lenContainerHorizontal);

            //Add containers to parent
            contentContainer.AddView(positionContainer);
            contentContainer.AddView(playerTypeContainer);
            contentContainer.AddView(potentialContainer);
            contentContainer.AddView(motivationContainer);
            contentContainer.AddView(ageContainer);
            contentContainer.AddView(overallContainer);
            contentContainer.AddView(offenseContainer);
            contentContainer.AddView(defenseContainer);
            contentContainer.AddView(salaryContainer);
            contentContainer.AddView(yearsContainer);

            MaterialButton searchButton = new MaterialButton("searchButton", Context);
            searchButton.SetLayoutParams(new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent));
            searchButton.SetText("SEARCH");
            searchButton.SetTextColor(Color.White);
            searchButton.SetBackgroundColor(Link.SecondaryColor);
            searchButton.Build(contentContainer);

            //Wire up buttons
            searchButton.Button.Click += (sender, e) =>
            {
                SearchButton_Click(sender, e);
            };

            // The first six menus open their dialog from a click on their Content view.
            positionMenu.Content.Click += (sender, e) =>
            {
                PositionItems_MenuItemClick(sender, e, positionMenu);
            };
            playerTypeMenu.Content.Click += (sender, e) =>
            {
                PlayerTypeMenu_MenuItemClick(sender, e, playerTypeMenu);
            };
            minAgeMenu.Content.Click += (sender, e) =>
            {
                MinAgeItems_MenuItemClick(sender, e, minAgeMenu);
            };
            maxAgeMenu.Content.Click += (sender, e) =>
            {
                MaxAgeItems_MenuItemClick(sender, e, maxAgeMenu);
            };
            potentialMenu.Content.Click += (sender, e) =>
            {
                PotentialItems_MenuItemClick(sender, e, potentialMenu);
            };
            motivationMenu.Content.Click += (sender, e) =>
            {
                MotivationItems_MenuItemClick(sender, e, motivationMenu);
            };

            // The range menus open their dialog from the Items MenuItemClick event instead of a
            // Content click. Each handler only shows that menu's Dialog.
            minOverallMenu.Items.MenuItemClick += (sender, e) =>
            {
                MinOvrItems_MenuItemClick(sender, e, minOverallMenu);
            };
            maxOverallMenu.Items.MenuItemClick += (sender, e) =>
            {
                MaxOvrItems_MenuItemClick(sender, e, maxOverallMenu);
            };
            minOffenseMenu.Items.MenuItemClick += (sender, e) =>
            {
                MinOffItems_MenuItemClick(sender, e, minOffenseMenu);
            };
            maxOffenseMenu.Items.MenuItemClick += (sender, e) =>
            {
                MaxOffItems_MenuItemClick(sender, e, maxOffenseMenu);
            };
            minDefenseMenu.Items.MenuItemClick += (sender, e) =>
            {
                MinDefItems_MenuItemClick(sender, e, minDefenseMenu);
            };
            maxDefenseMenu.Items.MenuItemClick += (sender, e) =>
            {
                MaxDefItems_MenuItemClick(sender, e, maxDefenseMenu);
            };
            minSalaryMenu.Items.MenuItemClick += (sender, e) =>
            {
                MinSalItems_MenuItemClick(sender, e, minSalaryMenu);
            };
            maxSalaryMenu.Items.MenuItemClick += (sender, e) =>
            {
                MaxSalItems_MenuItemClick(sender, e, maxSalaryMenu);
            };
            minLenghtMenu.Items.MenuItemClick += (sender, e) =>
            {
                MinLgtItems_MenuItemClick(sender, e, minLenghtMenu);
            };
            maxLenghtMenu.Items.MenuItemClick += (sender, e) =>
            {
                MaxLgtItems_MenuItemClick(sender, e, maxLenghtMenu);
            };

            // Resets every filter and menu text through ClearButton_Click. Because the position
            // goes back to null (Skater), it then hides the player type row and shows the offense
            // and defense rows, the same result as confirming Skater in the position dialog.
            clearButton.Button.Click += (sender, e) =>
            {
                ClearButton_Click(sender, e, positionMenu, playerTypeMenu, motivationMenu, potentialMenu, minAgeMenu, maxAgeMenu, minLenghtMenu, maxLenghtMenu, minSalaryMenu, maxSalaryMenu, minOverallMenu, maxOverallMenu, minOffenseMenu, maxOffenseMenu, minDefenseMenu, maxDefenseMenu);

                playerTypeMenu.Content.Visibility = ViewStates.Gone;
                playerTypeText.Visibility = ViewStates.Gone;
                offContainerHorizontal.Visibility = ViewStates.Visible;
                defContainerHorizontal.Visibility = ViewStates.Visible;
            };

            // Fills the menu texts from the current instance state, so a form rebuilt by a later
            // Build1 shows the filters already chosen. It also hides the player type row when no
            // position or Goaltender is active.
            Load(positionMenu, playerTypeMenu, motivationMenu, potentialMenu, minAgeMenu, maxAgeMenu, minLenghtMenu, maxLenghtMenu, minSalaryMenu, maxSalaryMenu, minOverallMenu, maxOverallMenu, playerTypeText);

            //Button 1: Position
            positionMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                positionMenu.SetText(positionMenu.ItemsList[positionMenu.Dialog.SelectedIndex]);
                SetActivePosition(positionMenu.ItemsList[positionMenu.Dialog.SelectedIndex]);
                // An empty string matches no type label, so this sets ActivePlayerType to null.
                SetActivePlayerType("");

                // The old items are cleared before SetItemList so the new position's options
                // replace the previous ones. The text goes back to DEFAULT because the type filter
                // was just cleared.
                playerTypeMenu.Items.Menu.Clear();
                List<string> n = GetPlayerTypeListFromPosition();
                playerTypeMenu.SetItemList(n);
                playerTypeMenu.SetText(DEFAULT);

                if (ActivePosition != Position.Goalie && ActivePosition != null)
                {
                    playerTypeMenu.Content.Visibility = ViewStates.Visible;
                    playerTypeText.Visibility = ViewStates.Visible;

                    offContainerHorizontal.Visibility = ViewStates.Visible;
                    defContainerHorizontal.Visibility = ViewStates.Visible;
                }
                else
                {
                    playerTypeMenu.Content.Visibility = ViewStates.Gone;
                    playerTypeText.Visibility = ViewStates.Gone;

                    if (ActivePosition == Position.Goalie)
                    {
                        offContainerHorizontal.Visibility = ViewStates.Gone;
                        defContainerHorizontal.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        offContainerHorizontal.Visibility = ViewStates.Visible;
                        defContainerHorizontal.Visibility = ViewStates.Visible;
                    }
                }
            };

            //Button 2: Player Type
            playerTypeMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                // "None" passes through SetActivePlayerType as null. The menu then shows DEFAULT
                // rather than the word "None".
                string t = playerTypeMenu.ItemsList[playerTypeMenu.Dialog.SelectedIndex];
                SetActivePlayerType(t);

                if (t == "None")
                    playerTypeMenu.SetText(DEFAULT);
                else
                    playerTypeMenu.SetText(t);
            };

            //Button 3: Min Age
            minAgeMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                // "None" stores 0, meaning no bound. Any other entry is one of the numeric strings
                // built for this menu, so the parse succeeds.
                string t = minAgeMenu.ItemsList[minAgeMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MinAge = 0;
                    minAgeMenu.SetText(DEFAULT);
                }
                else
                {
                    MinAge = Convert.ToInt32(t);
                    minAgeMenu.SetText(t);
                }

                // Clears the maximum when the new minimum is above it. For example, with Max 25
                // and Min set to 30, Max goes back to 0. With no maximum (0), any minimum passes
                // this test and Max is set to 0 and DEFAULT again, which changes nothing.
                if (MinAge > MaxAge)
                {
                    MaxAge = 0;
                    maxAgeMenu.SetText(DEFAULT);
                }

                // Rebuilds the maximum options from the new minimum. For example, Min 30 leaves
                // "None" and 30 to 50.
                maxAgeMenu.Items.Menu.Clear();
                List<string> l = UpdateMaxAge();
                maxAgeMenu.SetItemList(l);
            };

            //Button 4: Max Age
            maxAgeMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                // Mirrors the minimum handler. A nonzero maximum below the minimum clears the
                // minimum; for example, Min 30 followed by Max 25 resets Min to 0. The MaxAge > 0
                // check stops a "None" maximum from clearing a valid minimum.
                string t = maxAgeMenu.ItemsList[maxAgeMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MaxAge = 0;
                    maxAgeMenu.SetText(DEFAULT);
                }
                else
                {
                    MaxAge = Convert.ToInt32(t);
                    maxAgeMenu.SetText(t);
                }

                if (MaxAge > 0 && MaxAge < MinAge)
                {
                    MinAge = 0;
                    minAgeMenu.SetText(DEFAULT);
                }

                // Rebuilds the minimum options up to the new maximum. For example, Max 25 leaves
                // "None" and 18 to 25, and a "None" maximum restores 18 to 50.
                minAgeMenu.Items.Menu.Clear();
                List<string> l = UpdateMinAge();
                minAgeMenu.SetItemList(l);
            };

            //Button 5: Potential
            potentialMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                // Only the labels tested in SetActivePotential set a filter; "None" clears it and
                // the menu shows DEFAULT.
                string t = potentialMenu.ItemsList[potentialMenu.Dialog.SelectedIndex];
                SetActivePotential(t);

                if (t == "None")
                    potentialMenu.SetText(DEFAULT);
                else
                    potentialMenu.SetText(t);
            };

            //Button 6: Motivation
            motivationMenu.Dialog.Positive.Click += (sender2, e2) =>
            {
                string t = motivationMenu.ItemsList[motivationMenu.Dialog.SelectedIndex];
                SetActiveMotivation(t);

                if (t == "None")
                    motivationMenu.SetText(DEFAULT);
                else
                    motivationMenu.SetText(t);
            };

            //Button 7: Min Overall
            minOverallMenu.Dialog.Positive.Click += (sender, e) =>
            {
                // Same pattern as Min Age within 75 to 99. For example, a Min of 80 against a Max
                // of 78 resets the Max. The Max options then become 80 to 99.
                string t = minOverallMenu.ItemsList[minOverallMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MinOverall = 0;
                    minOverallMenu.SetText(DEFAULT);
                }
                else
                {
                    MinOverall = Convert.ToInt32(t);
                    minOverallMenu.SetText(t);
                }

                if (MinOverall > MaxOverall)
                {
                    MaxOverall = 0;
                    maxOverallMenu.SetText(DEFAULT);
                }

                maxOverallMenu.Items.Menu.Clear();
                List<string> l = UpdateMaxOvr();
                maxOverallMenu.SetItemList(l);
            };

            //Button 8: Max Overall
            maxOverallMenu.Dialog.Positive.Click += (sender, e) =>
            {
                // Resets the minimum only when a real maximum is below it. The minimum options are
                // then rebuilt to run from 75 up to this maximum.
                string t = maxOverallMenu.ItemsList[maxOverallMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MaxOverall = 0;
                    maxOverallMenu.SetText(DEFAULT);
                }
                else
                {
                    MaxOverall = Convert.ToInt32(t);
                    maxOverallMenu.SetText(t);
                }

                if (MaxOverall > 0 && MaxOverall < MinOverall)
                {
                    MinOverall = 0;
                    minOverallMenu.SetText(DEFAULT);
                }

                minOverallMenu.Items.Menu.Clear();
                minOverallMenu.SetItemList(UpdateMinOvr());
            };

            //Button 9: Min Offense
            minOffenseMenu.Dialog.Positive.Click += (sender, e) =>
            {
                // Offense bounds follow the same ordered-pair rule as overall. They only reach
                // League.Search in the skater branch of Build2.
                string t = minOffenseMenu.ItemsList[minOffenseMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MinOffense = 0;
                    minOffenseMenu.SetText(DEFAULT);
                }
                else
                {
                    MinOffense = Convert.ToInt32(t);
                    minOffenseMenu.SetText(t);
                }

                if (MinOffense > MaxOffense)
                {
                    MaxOffense = 0;
                    maxOffenseMenu.SetText(DEFAULT);
                }

                maxOffenseMenu.Items.Menu.Clear();
                List<string> l = UpdateMaxOff();
                maxOffenseMenu.SetItemList(l);
            };

            //Button 10: Max Offense
            maxOffenseMenu.Dialog.Positive.Click += (sender, e) =>
            {
                string t = maxOffenseMenu.ItemsList[maxOffenseMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MaxOffense = 0;
                    maxOffenseMenu.SetText(DEFAULT);
                }
                else
                {
                    MaxOffense = Convert.ToInt32(t);
                    maxOffenseMenu.SetText(t);
                }

                if (MaxOffense > 0 && MaxOffense < MinOffense)
                {
                    MinOffense = 0;
                    minOffenseMenu.SetText(DEFAULT);
                }

                minOffenseMenu.Items.Menu.Clear();
                minOffenseMenu.SetItemList(UpdateMinOff());
            };

            //Button 11: Min Defense
            minDefenseMenu.Dialog.Positive.Click += (sender, e) =>
            {
                // Defense bounds follow the same ordered-pair rule as overall. They too are only
                // passed in the skater search.
                string t = minDefenseMenu.ItemsList[minDefenseMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MinDefense = 0;
                    minDefenseMenu.SetText(DEFAULT);
                }
                else
                {
                    MinDefense = Convert.ToInt32(t);
                    minDefenseMenu.SetText(t);
                }

                if (MinDefense > MaxDefense)
                {
                    MaxDefense = 0;
                    maxDefenseMenu.SetText(DEFAULT);
                }

                maxDefenseMenu.Items.Menu.Clear();
                List<string> l = UpdateMaxDef();
                maxDefenseMenu.SetItemList(l);
            };

            //Button 12: Max Defense
            maxDefenseMenu.Dialog.Positive.Click += (sender, e) =>
            {
                string t = maxDefenseMenu.ItemsList[maxDefenseMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    MaxDefense = 0;
                    maxDefenseMenu.SetText(DEFAULT);
                }
                else
                {
                    MaxDefense = Convert.ToInt32(t);
                    maxDefenseMenu.SetText(t);
                }

                if (MaxDefense > 0 && MaxDefense < MinDefense)
                {
                    MinDefense = 0;
                    minDefenseMenu.SetText(DEFAULT);
                }

                minDefenseMenu.Items.Menu.Clear();
                minDefenseMenu.SetItemList(UpdateMinDef());
            };

            //Button 13: Min Salary
            minSalaryMenu.Dialog.Positive.Click += (s, e) =>
            {
                // The text is a raw amount such as "1500000", stored as-is. For example, choosing
                // 2000000 with a Max of 1500000 resets the Max, and the Max options then start at
                // 2000000.
                string t = minSalaryMenu.ItemsList[minSalaryMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    SalaryMin = 0;
                    minSalaryMenu.SetText(DEFAULT);
                }
                else
                {
                    SalaryMin = Convert.ToInt32(t);
                    minSalaryMenu.SetText(t);
                }

                if (SalaryMin > SalaryMax)
                {
                    SalaryMax = 0;
                    maxSalaryMenu.SetText(DEFAULT);
                }

                maxSalaryMenu.Items.Menu.Clear();
                maxSalaryMenu.SetItemList(UpdateMaxSal());
            };

            //Button 14: Max Salary
            maxSalaryMenu.Dialog.Positive.Click += (s, e) =>
            {
                // The maximum resets the minimum only when it is set and below it. The minimum
                // options are then rebuilt to stop at this amount.
                string t = maxSalaryMenu.ItemsList[maxSalaryMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    SalaryMax = 0;
                    maxSalaryMenu.SetText(DEFAULT);
                }
                else
                {
                    SalaryMax = Convert.ToInt32(t);
                    maxSalaryMenu.SetText(t);
                }

                if (SalaryMax > 0 && SalaryMax < SalaryMin)
                {
                    SalaryMin = 0;
                    minSalaryMenu.SetText(DEFAULT);
                }

                minSalaryMenu.Items.Menu.Clear();
                minSalaryMenu.SetItemList(UpdateMinSal());
            };

            //Button 15: Min Length
            minLenghtMenu.Dialog.Positive.Click += (s, e) =>
            {
                // Contract length, with the same ordered-pair handling within 1 to 8. For example,
                // a Min of 5 against a Max of 3 resets the Max, and the Max options become 5 to 8.
                string t = minLenghtMenu.ItemsList[minLenghtMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    LenghtMin = 0;
                    minLenghtMenu.SetText(DEFAULT);
                }
                else
                {
                    LenghtMin = Convert.ToInt32(t);
                    minLenghtMenu.SetText(t);
                }

                if (LenghtMin > LenghtMax)
                {
                    LenghtMax = 0;
                    maxLenghtMenu.SetText(DEFAULT);
                }

                maxLenghtMenu.Items.Menu.Clear();
                maxLenghtMenu.SetItemList(UpdateMaxLgt());
            };

            //Button 16: Max Length
            maxLenghtMenu.Dialog.Positive.Click += (s, e) =>
            {
                // Mirrors the Min Length handler. A set maximum below the minimum clears the
                // minimum, and the minimum options are rebuilt from 1 up to this maximum.
                string t = maxLenghtMenu.ItemsList[maxLenghtMenu.Dialog.SelectedIndex];

                if (t == "None")
                {
                    LenghtMax = 0;
                    maxLenghtMenu.SetText(DEFAULT);
                }
                else
                {
                    LenghtMax = Convert.ToInt32(t);
                    maxLenghtMenu.SetText(t);
                }

                if (LenghtMax > 0 && LenghtMax < LenghtMin)
                {
                    LenghtMin = 0;
                    minLenghtMenu.SetText(DEFAULT);
                }

                minLenghtMenu.Items.Menu.Clear();
                minLenghtMenu.SetItemList(UpdateMinLgt());
            };

            return contentContainer;
        }

        /// <summary>
        /// Puts every filter back to null or 0, then rebuilds each menu's option list from that
        /// empty state, so every range offers its full span again. The player type list comes back
        /// empty because the position is now null. Menu texts are not changed here;
        /// ClearButton_Click sets them afterwards.
        /// </summary>
        private void Clear(Menu pt, Menu minAge, Menu maxAge, Menu minLgt, Menu maxLgt, Menu minSal, Menu maxSal, Menu minOvr, Menu maxOvr, Menu minDef, Menu maxDef, Menu minOff, Menu maxOff)
        {
            ActiveMotivation = null;
            ActivePosition = null;
            ActivePlayerType = null;
            ActivePotential = null;
            MinAge = 0;
            MaxAge = 0;
            SalaryMax = 0;
            SalaryMin = 0;
            LenghtMax = 0;
            LenghtMin = 0;
            MaxOverall = 0;
            MinOverall = 0;
            MinOffense = 0;
            MaxOffense = 0;
            MinDefense = 0;
            MaxDefense = 0;

            pt.Items.Menu.Clear();
            pt.SetItemList(GetPlayerTypeListFromPosition());

            maxAge.Items.Menu.Clear();
            maxAge.SetItemList(UpdateMaxAge());
            minAge.Items.Menu.Clear();
            minAge.SetItemList(UpdateMinAge());

            maxOvr.Items.Menu.Clear();
            maxOvr.SetItemList(UpdateMaxOvr());
            minOvr.Items.Menu.Clear();
            minOvr.SetItemList(UpdateMinOvr());

            maxSal.Items.Menu.Clear();
            maxSal.SetItemList(UpdateMaxSal());
            minSal.Items.Menu.Clear();
            minSal.SetItemList(UpdateMinSal());

            maxLgt.Items.Menu.Clear();
            maxLgt.SetItemList(UpdateMaxLgt());
            minLgt.Items.Menu.Clear();
            minLgt.SetItemList(UpdateMinLgt());

            minDef.Items.Menu.Clear();
            minDef.SetItemList(UpdateMinDef());
            maxDef.Items.Menu.Clear();
            maxDef.SetItemList(UpdateMaxDef());

            minOff.Items.Menu.Clear();
            minOff.SetItemList(UpdateMinOff());
            maxOff.Items.Menu.Clear();
            maxOff.SetItemList(UpdateMaxOff());
        }

        /// <summary>
        /// Copies the stored filters into the menu texts, with null or 0 shown as DEFAULT and the
        /// enum labels coming from the Get*String methods. The offense and defense menus are not
        /// passed in, so they keep the DEFAULT text they were built with.
        /// </summary>
        private void Load(Menu pos, Menu pt, Menu mot, Menu pot, Menu minAge, Menu maxAge, Menu minLgt, Menu maxLgt, Menu minSal, Menu maxSal, Menu minOvr, Menu maxOvr, TextView ptTextView)
        {
            pos.SetText(GetPositionString());
            pt.SetText(GetPlayerTypeString());

            pot.SetText(GetPotentialString());

            // Motivation is shown with the enum's ToString, not through a label method like
            // potential.
            mot.SetText(ActiveMotivation != null ? ActiveMotivation.ToString() : DEFAULT);

            minAge.SetText(MinAge != 0 ? MinAge.ToString() : DEFAULT);
            maxAge.SetText(MaxAge != 0 ? MaxAge.ToString() : DEFAULT);

            minSal.SetText(SalaryMin != 0 ? SalaryMin.ToString() : DEFAULT);
            maxSal.SetText(SalaryMax != 0 ? SalaryMax.ToString() : DEFAULT);

            minOvr.SetText(MinOverall != 0 ? MinOverall.ToString() : DEFAULT);
            maxOvr.SetText(MaxOverall != 0 ? MaxOverall.ToString() : DEFAULT);

            minLgt.SetText(LenghtMin != 0 ? LenghtMin.ToString() : DEFAULT);
            maxLgt.SetText(LenghtMax != 0 ? LenghtMax.ToString() : DEFAULT);

            // The type row is hidden for Goaltender and for no position, the same rule the
            // position handler applies after a choice.
            if (ActivePosition == Position.Goalie || ActivePosition == null)
            {
                ptTextView.Visibility = ViewStates.Gone;
                pt.Content.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Resets the stored filters through Clear and then sets each menu's text to match.
        /// Position shows "Skater", because a null position means any skater; every other menu
        /// shows DEFAULT.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e, Menu pos, Menu pt, Menu mot, Menu pot, Menu minAge, Menu maxAge, Menu minLgt, Menu maxLgt, Menu minSal, Menu maxSal, Menu minOvr, Menu maxOvr, Menu minOff, Menu maxOff, Menu minDef, Menu maxDef)
        {
            Clear(pt, minAge, maxAge, minLgt, maxLgt, minSal, maxSal, minOvr, maxOvr, minDef, maxDef, minOff, maxOff);

            pos.SetText("Skater");
            pt.SetText(DEFAULT);
            pot.SetText(DEFAULT);
            mot.SetText(DEFAULT);

            minAge.SetText(DEFAULT);
            maxAge.SetText(DEFAULT);

            minSal.SetText(DEFAULT);
            maxSal.SetText(DEFAULT);

            minOvr.SetText(DEFAULT);
            maxOvr.SetText(DEFAULT);

            minLgt.SetText(DEFAULT);
            maxLgt.SetText(DEFAULT);

            minOff.SetText(DEFAULT);
            minDef.SetText(DEFAULT);

            maxOff.SetText(DEFAULT);
            maxDef.SetText(DEFAULT);
        }

        /// <summary>
        /// Builds new results and then scrolls the backdrop, so SEARCH both refreshes the table and
        /// brings it into view.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            Search();
            Backdrop.Scroll();
        }

        /// <summary>
        /// Each call builds a new table from the current filters with Build2 and swaps it into the
        /// backdrop's front layer.
        /// </summary>
        private void Search()
        {
            Backdrop.UpdateFront(Build2());
        }

        private void MotivationItems_MenuItemClick(object sender, EventArgs e, Menu menu)
        {
            menu.Dialog.Show();
        }
        private void PotentialItems_MenuItemClick(object sender, EventArgs e, Menu menu)
        {
            menu.Dialog.Show();
        }
        private void MaxAgeItems_MenuItemClick(object sender, EventArgs e, Menu maxAge)
        {
            maxAge.Dialog.Show();
        }
        private void MinAgeItems_MenuItemClick(object sender, EventArgs e, Menu minAge)
        {
            minAge.Dialog.Show();
        }

        /// <summary>
        /// Lists the minimum-age options up to the current maximum, or up to 50 when there is none.
        /// For example, MaxAge 25 sets max to 26, giving "None" and 18 to 25. MaxAge 0 uses 51,
        /// giving 18 to 50.
        /// </summary>
        private List<string> UpdateMinAge()
        {
            List<string> list = new List<string>();

            int max = MaxAge + 1;
            if (MaxAge == 0)
                max = 51;

            list.Add("None");
            for (int i = 18; i < max; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Lists the maximum-age options from the current minimum up to 50, starting at 18 when
        /// there is none. For example, MinAge 30 gives "None" and 30 to 50.
        /// </summary>
        private List<string> UpdateMaxAge()
        {
            List<string> list = new List<string>();

            int min = MinAge;
            if (MinAge == 0)
                min = 18;

            list.Add("None");
            for (int i = min; i < 51; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }

        private void MaxOvrItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu max)
        {
            max.Dialog.Show();
        }
        private void MinOvrItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu minOvr)
        {
            minOvr.Dialog.Show();
        }

        private void MaxOffItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu max)
        {
            max.Dialog.Show();
        }
        private void MinOffItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu minOvr)
        {
            minOvr.Dialog.Show();
        }

        private void MaxDefItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu max)
        {
            max.Dialog.Show();
        }
        private void MinDefItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu minOvr)
        {
            minOvr.Dialog.Show();
        }
        /// <summary>
        /// Minimum-overall options run from 75 up to the current maximum inclusive, or up to 99
        /// when there is none. For example, MaxOverall 80 gives "None" and 75 to 80.
        /// </summary>
        private List<string> UpdateMinOvr()
        {
            List<string> list = new List<string>();

            int max = MaxOverall + 1;
            if (MaxOverall == 0)
                max = 100;

            list.Add("None");
            for (int i = 75; i < max; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Same rule as UpdateMinOvr, applied to the offense maximum.
        /// </summary>
        private List<string> UpdateMinOff()
        {
            List<string> list = new List<string>();

            int max = MaxOffense + 1;
            if (MaxOffense == 0)
                max = 100;

            list.Add("None");
            for (int i = 75; i < max; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Same rule as UpdateMinOvr, applied to the defense maximum.
        /// </summary>
        private List<string> UpdateMinDef()
        {
            List<string> list = new List<string>();

            int max = MaxDefense + 1;
            if (MaxDefense == 0)
                max = 100;

            list.Add("None");
            for (int i = 75; i < max; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }

        /// <summary>
        /// Maximum-overall options run from the current minimum, or from 75 when there is none, up
        /// to 99. For example, MinOverall 90 gives "None" and 90 to 99.
        /// </summary>
        private List<string> UpdateMaxOvr()
        {
            List<string> list = new List<string>();

            int min = MinOverall;
            if (MinOverall == 0)
                min = 75;

            list.Add("None");
            for (int i = min; i < 100; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Same rule as UpdateMaxOvr, applied to the offense minimum.
        /// </summary>
        private List<string> UpdateMaxOff()
        {
            List<string> list = new List<string>();

            int min = MinOffense;
            if (MinOffense == 0)
                min = 75;

            list.Add("None");
            for (int i = min; i < 100; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Same rule as UpdateMaxOvr, applied to the defense minimum.
        /// </summary>
        private List<string> UpdateMaxDef()
        {
            List<string> list = new List<string>();

            int min = MinDefense;
            if (MinDefense == 0)
                min = 75;

            list.Add("None");
            for (int i = min; i < 100; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }

        private void MaxSalItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu max)
        {
            max.Dialog.Show();
        }
        private void MinSalItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu min)
        {
            min.Dialog.Show();
        }
        /// <summary>
        /// Minimum-salary options are steps of 500,000 that stop at the current maximum. For
        /// example, SalaryMax 3,000,000 gives 6 + 1 = 7, so i runs from 1 to 6, giving 500000 to
        /// 3000000. With no maximum the loop bound is maximum itself; for a MaxSalary of 12,000,000
        /// that gives 24 and options 500000 to 11500000.
        /// </summary>
        private List<string> UpdateMinSal()
        {
            int maximum = Convert.ToInt32(Math.Floor(League.MaxSalary / (500 * 1000f)));

            List<string> list = new List<string>();

            int max = Convert.ToInt32(SalaryMax / (500 * 1000f)) + 1;
            if (SalaryMax == 0)
                max = maximum;

            list.Add("None");
            for (int i = 1; i < max; i++)
            {
                list.Add((i * 500000).ToString());
            }

            return list;
        }
        /// <summary>
        /// Maximum-salary options start at the current minimum's step and run to the league
        /// maximum. For example, SalaryMin 2,000,000 gives step 4, so the options run from 2000000
        /// up to maximum × 500,000. With no minimum they start at 500000.
        /// </summary>
        private List<string> UpdateMaxSal()
        {
            int maximum = Convert.ToInt32(Math.Floor(League.MaxSalary / (500 * 1000f)));

            List<string> list = new List<string>();

            int min = Convert.ToInt32(SalaryMin / (500 * 1000f));
            if (SalaryMin == 0)
                min = 1;

            list.Add("None");
            for (int i = min; i < maximum + 1; i++)
            {
                list.Add((i * 500000).ToString());
            }

            return list;
        }

        private void MaxLgtItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu max)
        {
            max.Dialog.Show();
        }
        private void MinLgtItems_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e, Menu min)
        {
            min.Dialog.Show();
        }
        /// <summary>
        /// Minimum-length options run from 1 up to the current maximum inclusive, or up to 8 when
        /// there is none. For example, LenghtMax 3 gives "None", 1, 2 and 3.
        /// </summary>
        private List<string> UpdateMinLgt()
        {
            List<string> list = new List<string>();

            int max = LenghtMax + 1;
            if (LenghtMax == 0)
                max = 9;

            list.Add("None");
            for (int i = 1; i < max; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }
        /// <summary>
        /// Maximum-length options run from the current minimum, or from 1 when there is none, up to
        /// 8. For example, LenghtMin 5 gives "None" and 5 to 8.
        /// </summary>
        private List<string> UpdateMaxLgt()
        {
            List<string> list = new List<string>();

            int min = LenghtMin;
            if (LenghtMin == 0)
                min = 1;

            list.Add("None");
            for (int i = min; i < 9; i++)
            {
                list.Add(i.ToString());
            }

            return list;
        }

        /// <summary>
        /// Converts dp to pixels with the density from the constructor; Convert.ToInt32 rounds to
        /// the nearest whole pixel. For example, at a density of 1.5, ToDP(5) is 7.5, which rounds
        /// to 8.
        /// </summary>
        public int ToDP(int dp)
        {
            return Convert.ToInt32(dp * DP);
        }

        private void PositionItems_MenuItemClick(object sender, EventArgs e, Menu menu)
        {
            menu.Dialog.Show();
        }
        private void PlayerTypeMenu_MenuItemClick(object sender, EventArgs e, Menu menu)
        {
            menu.Dialog.Show();
        }

        /// <summary>
        /// Maps a position label to the enum. Any label not listed, including "Skater", gives null,
        /// which Build2 sends to the skater search with no position filter.
        /// </summary>
        private void SetActivePosition(string position)
        {
            if (position == "Center") ActivePosition = Position.Center;
            else if (position == "Left Wing") ActivePosition = Position.LeftWing;
            else if (position == "Right Wing") ActivePosition = Position.RightWing;
            else if (position == "Defensemen") ActivePosition = Position.Defense;
            else if (position == "Goaltender") ActivePosition = Position.Goalie;
            else ActivePosition = null;
        }

        /// <summary>
        /// The reverse of SetActivePosition. A null position returns "Skater", the same text
        /// ClearButton_Click writes.
        /// </summary>
        private string GetPositionString()
        {
            string t = "Skater";

            if (ActivePosition == Position.Center)
                t = "Center";
            else if (ActivePosition == Position.LeftWing)
                t = "Left Wing";
            else if (ActivePosition == Position.RightWing)
                t = "Right Wing";
            else if (ActivePosition == Position.Defense)
                t = "Defensemen";
            else if (ActivePosition == Position.Goalie)
                t = "Goaltender";

            return t;
        }

        /// <summary>
        /// Maps a type label to its enum value. Any label not listed, such as "None" or an empty
        /// string, clears the filter to null. The labels must match those in
        /// GetPlayerTypeListFromPosition.
        /// </summary>
        private void SetActivePlayerType(string playerType)
        {
            if (playerType == "Defensive Defensemen")
            {
                ActivePlayerType = PlayerType.DFD;
            }
            else if (playerType == "Offensive Defensemen")
            {
                ActivePlayerType = PlayerType.OFD;
            }
            else if (playerType == "Two Way Defensemen")
            {
                ActivePlayerType = PlayerType.TWD;
            }
            else if (playerType == "Sniper")
            {
                ActivePlayerType = PlayerType.SNP;
            }
            else if (playerType == "Playmaker")
            {
                ActivePlayerType = PlayerType.PLM;
            }
            else if (playerType == "Power Forward")
            {
                ActivePlayerType = PlayerType.PWF;
            }
            else if (playerType == "Two Way Forward")
            {
                ActivePlayerType = PlayerType.TWF;
            }
            else if (playerType == "Enforcer")
            {
                ActivePlayerType = PlayerType.ENF;
            }
            else
            {
                ActivePlayerType = null;
            }
        }

        /// <summary>
        /// The reverse of SetActivePlayerType, returning DEFAULT when no type is set, so Load shows
        /// the placeholder.
        /// </summary>
        private string GetPlayerTypeString()
        {
            string s = DEFAULT;

            if (ActivePlayerType == PlayerType.DFD)
                s = "Defensive Defensemen";
            else if (ActivePlayerType == PlayerType.OFD)
                s = "Offensive Defensemen";
            else if (ActivePlayerType == PlayerType.TWD)
                s = "Two Way Defensemen";

            else if (ActivePlayerType == PlayerType.SNP)
                s = "Sniper";
            else if (ActivePlayerType == PlayerType.PLM)
                s = "Playmaker";
            else if (ActivePlayerType == PlayerType.PWF)
                s = "Power Forward";
            else if (ActivePlayerType == PlayerType.TWF)
                s = "Two Way Forward";
            else if (ActivePlayerType == PlayerType.ENF)
                s = "Enforcer";

            return s;
        }

        /// <summary>
        /// Maps a motivation label to its enum value, with "None" and any unknown text giving null.
        /// </summary>
        private void SetActiveMotivation(string mot)
        {
            if (mot == "Elite")
            {
                ActiveMotivation = Motivation.Elite;
            }
            else if (mot == "High")
            {
                ActiveMotivation = Motivation.High;
            }
            else if (mot == "Medium")
            {
                ActiveMotivation = Motivation.Medium;
            }
            else if (mot == "Low")
            {
                ActiveMotivation = Motivation.Low;
            }
            else if (mot == "Poor")
            {
                ActiveMotivation = Motivation.Poor;
            }
            else if (mot == "Exact")
            {
                ActiveMotivation = Motivation.Exact;
            }
            else
            {
                ActiveMotivation = null;
            }
        }

        /// <summary>
        /// Maps the potential labels from the form to enum values. For example, "Top 6 / Top 4 /
        /// Starter" becomes Starter, and "None" clears the filter.
        /// </summary>
        private void SetActivePotential(string value)
        {
            if (value == "Franchise")
            {
                ActivePotential = Potential.Franchise;
            }
            else if (value == "Elite")
            {
                ActivePotential = Potential.Elite;
            }
            else if (value == "Top 6 / Top 4 / Starter")
            {
                ActivePotential = Potential.Starter;
            }
            else if (value == "Top 9 / Top 6 / Low Starter")
            {
                ActivePotential = Potential.LowStarter;
            }
            else if (value == "4th line / 7th D / Backup")
            {
                ActivePotential = Potential.Backup;
            }
            else if (value == "Depth")
            {
                ActivePotential = Potential.Depth;
            }
            else if (value == "Minor")
            {
                ActivePotential = Potential.Minor;
            }
            else
            {
                ActivePotential = null;
            }
        }

        /// <summary>
        /// The reverse of SetActivePotential, returning the same long labels so Load shows the text
        /// the menu offered, or DEFAULT when no potential is set.
        /// </summary>
        private string GetPotentialString()
        {
            string s = DEFAULT;

            if (ActivePotential == Potential.Franchise)
                s = "Franchise";
            else if (ActivePotential == Potential.Elite)
                s = "Elite";
            else if (ActivePotential == Potential.Starter)
                s = "Top 6 / Top 4 / Starter";
            else if (ActivePotential == Potential.LowStarter)
                s = "Top 9 / Top 6 / Low Starter";
            else if (ActivePotential == Potential.Backup)
                s = "4th line / 7th D / Backup";
            else if (ActivePotential == Potential.Depth)
                s = "Depth";
            else if (ActivePotential == Potential.Minor)
                s = "Minor";

            return s;
        }

        /// <summary>
        /// Chooses the type options for the active position. Forward positions get "None" plus five
        /// forward types, Defense gets "None" plus three defense types, and Goalie or null gets an
        /// empty list, matching the type row being hidden in those cases.
        /// </summary>
        private List<string> GetPlayerTypeListFromPosition()
        {
            List<string> list = new List<string>();

            if (ActivePosition == Position.Center || ActivePosition == Position.LeftWing || ActivePosition == Position.RightWing)
            {
                list.Add("None");
                list.Add("Sniper");
                list.Add("Power Forward");
                list.Add("Two Way Forward");
                list.Add("Playmaker");
                list.Add("Enforcer");
            }
            else if (ActivePosition == Position.Defense)
            {
                list.Add("None");
                list.Add("Defensive Defensemen");
                list.Add("Offensive Defensemen");

                list.Add("Two Way Defensemen");
            }

            return list;
        }
    }
}
