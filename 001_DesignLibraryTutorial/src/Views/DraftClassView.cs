/*
 * Shows a league's draft history on two screens: a list of draft cards for one decade, and a table
 * of every pick in one year. The constructor works out the decades that can be picked from
 * League.DraftItemList. It wires a dialog that writes the choice to
 * LayoutFactory.DraftHistorySelectedDecade, which BuildSelection then reads. Build chooses the
 * screen: year 0 gives the card list, and any other year gives that year's table. Tapping a card
 * calls Build with the card's year. Each pick is matched to a player by ID through the active,
 * watch-list and retired lists, with fallback text for picks that match none.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using HLMCore.Model;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.LinearLayout;
using Color = Android.Graphics.Color;

namespace DesignLibrary_Tutorial.Views
{
    public class DraftClassView
    {
        /// <summary>
        /// Screen density scale, used to turn dp sizes into pixels for the card corner radius and
        /// stroke width.
        /// </summary>
        private float DP { get; set; }
        /// <summary>
        /// Root container built anew by BuildSelection or BuildList and then added to that screen's
        /// fragment layout.
        /// </summary>
        private LinearLayout Layout { get; set; }
        private Context Context { get; set; }
        private View View { get; set; }
        /// <summary>
        /// Decade picker; it is created only when League.DraftItemList had entries at construction,
        /// and it stays null otherwise.
        /// </summary>
        private FlatDialog Dialog { get; set; }

        public DraftClassView(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;

            if (League.DraftItemList.Count > 0)
            {
                // The newest draft year is rounded down to its decade with integer division, so
                // 2037 / 10 * 10 = 2030.
                int max = League.DraftItemList.OrderByDescending(x => x.Year).First().Year / 10 * 10;

                // Zero means no decade has been chosen yet, so the newest decade becomes the
                // default; a choice made earlier is kept.
                if (LayoutFactory.DraftHistorySelectedDecade == 0)
                {
                    LayoutFactory.DraftHistorySelectedDecade = max;
                }

                List<string> decades = new List<string>();

                // Decades run from 2020 up to the newest one. For example, max 2040 gives 2020,
                // 2030, 2040, and Reverse then puts the newest first. If max is below 2020 the
                // list stays empty.
                for (int i = 2020; i <= max; i += 10)
                {
                    decades.Add(i.ToString());
                }
                decades.Reverse();

                // The dialog's starting selection is the position of the current decade's text in
                // the list. IndexOf gives -1 when that decade is not listed.
                Dialog = new FlatDialog(CrossCurrentActivity.Current.Activity, View, decades, decades.IndexOf(LayoutFactory.DraftHistorySelectedDecade.ToString()), "Select a decade");
                Dialog.Positive.Click += delegate
                {
                    // Dialog.SelectedIndex is an index into the same decades list, so the chosen
                    // text is turned back into the year the decade starts.
                    LayoutFactory.DraftHistorySelectedDecade = System.Convert.ToInt32(decades[Dialog.SelectedIndex]);
                    BuildSelection();
                };
            }
        }

        public static void Reset()
        {

        }

        /// <summary>
        /// A year of 0 means the decade overview. Any other value opens that year's pick table.
        /// BuildList looks up its own target layout, so the layout passed here only matters as the
        /// value handed on.
        /// </summary>
        public void Build(LinearLayout layout, int year)
        {
            if (year == 0)
            {
                BuildSelection();
            }
            else
            {
                BuildList(layout, year);
            }
        }

        /// <summary>
        /// Builds the card list for the selected decade into FragmentLinear1: a decade chip that
        /// opens the picker, then one card per draft year with its first five picks.
        /// </summary>
        public void BuildSelection()
        {
            var layout = View.FindViewById<LinearLayout>(Resource.Id.FragmentLinear1);
            LayoutFactory.ClearFragment1(View);
            MainActivity.SetToolbarText("Draft History");
            MainActivity.SetSearchBarVisibility(false);
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Layout.SetPadding(50, 20, 50, 20);

            // Outside this check, GetNothingYet fills the screen, so the chip and Dialog are only
            // touched when drafts exist.
            if (League.DraftItemList.Count() > 0)
            {
                var chip = new Chip(Context);
                chip.SetBackgroundColor(new Color(0, 0, 0, 12));
                // The chip label spans ten years, for example 2030-2040. The filter below includes
                // the start year but stops before the end year.
                chip.SetText(LayoutFactory.DraftHistorySelectedDecade + "-" + (LayoutFactory.DraftHistorySelectedDecade + 10));
                chip.Build(Layout);
                chip.TextView.Click += delegate
                {
                    Dialog.Show();
                };

                if (MainActivity.Pro == false)
                {
                    LayoutFactory.GetBanner(View.Context, Layout, 0);
                }
                else
                {
                    // Pro users get a Block in place of the banner at the top of the list.
                    new Block(Context, Layout, "");
                }

                // Only drafts whose year falls in the decade are shown, newest first. With decade
                // 2030, years 2030 to 2039 qualify.
                foreach (var draft in League.DraftItemList.Where(x => x.Year >= LayoutFactory.DraftHistorySelectedDecade && x.Year < (LayoutFactory.DraftHistorySelectedDecade + 10)).OrderByDescending(x => x.Year))
                {
                    // Rounded white card background: the corner radius is 4 dp and the border is 1
                    // dp, both scaled by DP.
                    var drwbl = new Android.Graphics.Drawables.GradientDrawable();
                    drwbl.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                    drwbl.SetColor(Color.White);
                    drwbl.SetCornerRadius(4 * DP);
                    drwbl.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));

                    LinearLayout todayGamesLayout = new LinearLayout(Context);
                    todayGamesLayout.Orientation = Orientation.Vertical;
                    todayGamesLayout.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                    todayGamesLayout.SetBackgroundColor(Color.White);
                    todayGamesLayout.SetPadding(0, 0, 0, 20);
                    todayGamesLayout.SetBackgroundDrawable(drwbl);

                    TextView textView33 = new TextView(Context);
                    textView33.Text = draft.Year + " Draft";
                    textView33.Gravity = GravityFlags.Center;
                    textView33.SetPadding(0, 10, 0, 10);
                    textView33.SetTypeface(textView33.Typeface, Android.Graphics.TypefaceStyle.Bold);
                    textView33.SetTextSize(Android.Util.ComplexUnitType.Sp, 22);
                    todayGamesLayout.AddView(textView33);

                    // Each entry holds team ID, display name and overall. Info rows carry the
                    // player ID at index 0 and the team ID at index 1.
                    List<string[]> l = new List<string[]>();
                    foreach (var info in draft.Info.Take(5))
                    {
                        Retired retired = null;
                        // Active players are looked up among skaters first, then goalies. A pick
                        // that matches neither shows "R" in place of an overall rating.
                        Player player = Link.SkaterList.FirstOrDefault(x => x.ID == info[0]);
                        if (player == null)
                        {
                            player = Link.GoalieList.FirstOrDefault(x => x.ID == info[0]);
                        }

                        var ovr = player == null ? "R" : player.Overall.ToString();

                        // Retired records are searched only when no active player matched, so an
                        // active match always wins.
                        if (player == null)
                        {
                            retired = League.RetiredList.FirstOrDefault(x => x.Id == info[0]);
                        }

                        // A pick that matches neither an active nor a retired player is left out.
                        // The card can then show fewer than five rows.
                        if (retired != null || player != null)
                        {
                            var name = player == null ? retired.Firstname + " " + retired.Lastname : player.FirstName + " " + player.LastName;

                            // First throws if Link.TeamList has no team with the pick's team ID.
                            l.Add(new string[] { Link.TeamList.First(x => x.ID == info[1]).ID.ToString(), name, ovr });
                        }
                    }

                    // The number shown is the row's position in l, starting at 1. If an earlier
                    // pick was left out, this number is no longer the original pick number.
                    for (int i = 0; i < l.Count; i++)
                    {
                        LinearLayout pickWrapper = new LinearLayout(Context);
                        pickWrapper.Orientation = Orientation.Horizontal;
                        pickWrapper.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                        todayGamesLayout.AddView(pickWrapper);

                        TextView textView34 = new TextView(Context);
                        textView34.Text = (i + 1).ToString();
                        textView34.LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                        textView34.Gravity = GravityFlags.Center;
                        textView34.SetTypeface(textView33.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        textView34.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                        textView34.SetPadding(15, 0, 15, 0);
                        pickWrapper.AddView(textView34);

                        LinearLayout iWrapper = new LinearLayout(Context);
                        iWrapper.LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent);
                        iWrapper.SetGravity(GravityFlags.Center);
                        pickWrapper.AddView(iWrapper);

                        // The team ID stored as text in l[i][0] is parsed back to an int to load
                        // the team's logo at 50x50.
                        ImageView imageView16 = LayoutFactory.ImageViewBuilder(View.Context, Convert.ToInt32(l[i][0]), new Android.Widget.LinearLayout.LayoutParams(50, 50), false);
                        iWrapper.AddView(imageView16);

                        TextView textView35 = new TextView(Context);
                        textView35.Text = l[i][1] + " (" + l[i][2] + ")";
                        textView35.LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                        textView35.Gravity = GravityFlags.Left;
                        textView35.SetPadding(15, 0, 15, 0);
                        textView35.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                        pickWrapper.AddView(textView35);
                    }

                    var viewMore = new TextView(Context);
                    viewMore.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                    viewMore.Text = "VIEW MORE";
                    viewMore.SetTextColor(Link.PrimaryColor);
                    viewMore.SetTypeface(viewMore.Typeface, TypefaceStyle.Bold);
                    viewMore.Gravity = GravityFlags.Right;
                    viewMore.SetPadding(0, 15, 15, 0);

                    // A tap anywhere on the card marks a secondary page as open and rebuilds the
                    // screen as that year's table through Build.
                    todayGamesLayout.Click += delegate
                    {
                        MainActivity.SecondaryPageOpen = true;
                        Build(layout, draft.Year);
                    };
                    todayGamesLayout.AddView(viewMore);

                    Layout.AddView(todayGamesLayout);
                    // A Block is added after each card, so every card is followed by one.
                    new Block(Context, Layout, "");
                }
            }
            else
            {
                LayoutFactory.GetNothingYet(Layout, View);
            }

            layout.AddView(Layout);
        }

        /// <summary>
        /// Builds a header card: the user team's logo on a 150-wide square in the primary colour,
        /// followed by the "&lt;year&gt; Draft" title.
        /// </summary>
        LinearLayout GetCard(int year)
        {
            LinearLayout wrapper = new LinearLayout(Context) { Orientation = Orientation.Vertical, LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent) };
            wrapper.SetBackgroundColor(Color.White);
            wrapper.SetPadding(5, 5, 5, 5);

            LinearLayout divisionWrapper = new LinearLayout(Context) { Orientation = Orientation.Horizontal, LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent) };

            SquareLayout squareLayout = new SquareLayout(View.Context);
            var a = new LinearLayout.LayoutParams(150, LayoutParams.MatchParent);
            squareLayout.SetBackgroundColor(Link.PrimaryColor);
            squareLayout.LayoutParameters = a;
            squareLayout.SetGravity(GravityFlags.Center);

            var imageView17 = LayoutFactory.ImageViewBuilder(View.Context, Link.UserTeam.ID, new Android.Widget.LinearLayout.LayoutParams(40, 40), false);
            squareLayout.AddView(imageView17);

            TextView cityTextView = new TextView(Context);
            cityTextView.Text = year + " Draft";
            cityTextView.SetTypeface(cityTextView.Typeface, TypefaceStyle.Bold);
            cityTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            cityTextView.SetPadding(20, 0, 0, 0);

            divisionWrapper.AddView(squareLayout);
            divisionWrapper.AddView(cityTextView);
            wrapper.AddView(divisionWrapper);

            return wrapper;
        }

        /// <summary>
        /// Fills FragmentLinear2 with a sortable table of every pick in the given year, and shows
        /// the search bar.
        /// </summary>
        public void BuildList(LinearLayout layout, int year)
        {
            // The layout parameter is replaced here, so the table always goes into
            // FragmentLinear2.
            layout = View.FindViewById<LinearLayout>(Resource.Id.FragmentLinear2);
            LayoutFactory.ClearFragment1(View);
            MainActivity.SetToolbarText(year + " Draft");
            MainActivity.SetSearchBarVisibility(true);

            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            // Every branch below adds exactly one row and pre-increments ranking exactly once, so
            // # runs 1, 2, 3… in pick order.
            int ranking = 0;

            // items, ids and teamUris each get one entry per pick in the same order. Row index e
            // therefore refers to the same pick in all three.
            List<string[]> items = new List<string[]>();
            var ids = new List<int>();
            var teamUris = new List<Android.Net.Uri>();
            var rdt = new ResponsiveDataTable(Context);
            rdt.TextSize = 12;

            // First throws if no draft exists for this year. Team lookups below also use First and
            // throw when a team ID is missing from League.TeamList.
            foreach (var t in League.DraftItemList.First(x => x.Year == year).Info)
            {
                var team = League.TeamList.First(x => x.ID == t[1]);
                // Lookup order here is skaters, then goalies, then the watch list, all taken from
                // League.
                Player player = League.SkaterList.FirstOrDefault(x => x.ID == t[0]);
                if (player == null)
                {
                    player = League.GoalieList.FirstOrDefault(x => x.ID == t[0]);
                }

                if (player == null)
                {
                    player = League.WatchList.FirstOrDefault(x => x.ID == t[0]);
                }

                teamUris.Add(Link.GetUriFromShortCity(team.ID));

                if (player != null)
                {
                    int gp = 0, g = 0, a = 0;

                    // Non-goalies are cast to Skater to sum career games, goals and assists. P/W
                    // is goals plus assists, so 10 goals and 15 assists give 25.
                    if (player.Position != Hockey_Legacy_2.Enumerable.Position.Goalie && ((Skater)player).CareerStats != null)
                    {
                        gp = ((Skater)player).CareerStats.Sum(x => x.GamePlayed);
                        g = ((Skater)player).CareerStats.Sum(x => x.Goal);
                        a = ((Skater)player).CareerStats.Sum(x => x.Assist);

                        items.Add(new string[] { (++ranking).ToString(), player.ShortFirstName + player.LastName, player.Position.ToString(), player.Overall.ToString(), gp.ToString(), g.ToString(), a.ToString(), (g + a).ToString() });
                    }
                    else if (player.Position == Hockey_Legacy_2.Enumerable.Position.Goalie && ((Goalie)player).CareerStats != null)
                    {
                        gp = ((Goalie)player).CareerStats.Sum(x => x.GamePlayed);
                        a = ((Goalie)player).CareerStats.Sum(x => x.Win);
                        var go = ((Goalie)player).CareerStats.Sum(x => x.GoalAgainst);

                        items.Add(new string[] { (++ranking).ToString(), player.ShortFirstName + player.LastName, player.Position.ToString(), player.Overall.ToString(), gp.ToString(), "0", "0", a.ToString() });
                    }
                    else
                    {
                        // A player whose career stats are null still gets a row, with every stat
                        // column set to "0".
                        items.Add(new string[] { (++ranking).ToString(), player.ShortFirstName + player.LastName, player.Position.ToString(), player.Overall.ToString(), "0", "0", "0", "0" });
                    }
                }
                else
                {
                    var retiredPlayer = League.RetiredList.FirstOrDefault(x => x.Id == t[0]);

                    // Retired players show "R" as overall. For retired goalies the P/W column
                    // takes the stored Goal value.
                    if (retiredPlayer != null && retiredPlayer.Position == Hockey_Legacy_2.Enumerable.Position.Goalie)
                    {
                        items.Add(new string[] { (++ranking).ToString(), retiredPlayer.ShortName, retiredPlayer.Position.ToString(), "R", (retiredPlayer.GamePlayed).ToString(), "0", "0", (retiredPlayer.Goal).ToString() });
                    }
                    else if (retiredPlayer != null)
                    {
                        items.Add(new string[] { (++ranking).ToString(), retiredPlayer.ShortName, retiredPlayer.Position.ToString(), "R", (retiredPlayer.GamePlayed).ToString(), (retiredPlayer.Goal).ToString(), (retiredPlayer.Assist).ToString(), (retiredPlayer.Goal + retiredPlayer.Assist).ToString() });
                    }
                    else
                    {
                        // A pick found in no list keeps its place in the ranking as an
                        // "Unavailable" row with zeros.
                        items.Add(new string[] { (++ranking).ToString(), "Unavailable", "", "0", "0", "0", "0", "0" });
                    }
                }

                ids.Add(t[0]);
            }

            // The row ID list is attached to the data so click handlers can map a row index back
            // to a player ID.
            var holder = new StringList(items);
            holder.SetId(ids);

            rdt.Holder = holder;
            // One team logo per row, added at column 1 from teamUris, which lines up with the
            // rows.
            rdt.AddIcon(1, teamUris, 35, 35);
            // The gravity, header and width arrays each have eight entries, one for each of the
            // eight values in every row.
            rdt.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.Header = new string[] { "#", "NAME", "POS", "OVR", "GP", "G", "A", "P/W" };
            rdt.Width = new int[] { 25, 110, 35, 35, 40, 40, 40, 40 };
            // Only IDs found in Link.SkaterList or Link.GoalieList open PlayerCardActivity, with
            // the ID passed as text under extra key "0". Any other row, including "Unavailable",
            // shows the toast.
            rdt.ItemClick += delegate (object sender, int e)
            {
                if (Link.SkaterList.FirstOrDefault(x => x.ID == holder.Id[e]) != null || Link.GoalieList.FirstOrDefault(x => x.ID == holder.Id[e]) != null)
                {
                    Intent intent = new Intent(Context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", holder.Id[e].ToString());
                    Context.StartActivity(intent);
                }
                else
                {
                    Android.Widget.Toast.MakeText(Context, "Retired players aren't available", Android.Widget.ToastLength.Long).Show();
                }
            };
            // A long press does the same as a tap.
            rdt.ItemLongClick += delegate (object sender, int e)
            {
                if (Link.SkaterList.FirstOrDefault(x => x.ID == holder.Id[e]) != null || Link.GoalieList.FirstOrDefault(x => x.ID == holder.Id[e]) != null)
                {
                    Intent intent = new Intent(Context, typeof(PlayerCardActivity));
                    intent.PutExtra("0", holder.Id[e].ToString());
                    Context.StartActivity(intent);
                }
                else
                {
                    Android.Widget.Toast.MakeText(Context, "Retired players aren't available", Android.Widget.ToastLength.Long).Show();
                }
            };

            // Unlike the card list, this screen adds the banner without checking MainActivity.Pro.
            LayoutFactory.GetBanner(View.Context, Layout, 0);
            rdt.Build(Layout);

            // SetOrder runs after Build and reaches header cells 0 to 7 by index, one for each
            // column.
            SetOrder(rdt);

            LayoutFactory.DraftHistoryDataTable = rdt;

            layout.AddView(Layout);
        }

        /// <summary>
        /// Makes each column header sortable when tapped. The Order kind matches the column's
        /// content: numbers for #, OVR and the stats, a name compare for NAME, and plain text for
        /// POS.
        /// </summary>
        private void SetOrder(ResponsiveDataTable rdt)
        {
            // One flag per column. The first two columns are false and the other six are true.
            rdt.OrderArray = new bool[] { false, false, true, true, true, true, true, true };

            rdt.HeaderLayout.GetChildAt(0).Click += delegate { rdt.OrderBy(Enum.Order.Number, 0); };
            rdt.HeaderLayout.GetChildAt(1).Click += delegate { rdt.OrderBy(Enum.Order.Name, 1); };
            rdt.HeaderLayout.GetChildAt(2).Click += delegate { rdt.OrderBy(Enum.Order.String, 2); };
            rdt.HeaderLayout.GetChildAt(3).Click += delegate { rdt.OrderBy(Enum.Order.Number, 3); };
            rdt.HeaderLayout.GetChildAt(4).Click += delegate { rdt.OrderBy(Enum.Order.Number, 4); };
            rdt.HeaderLayout.GetChildAt(5).Click += delegate { rdt.OrderBy(Enum.Order.Number, 5); };
            rdt.HeaderLayout.GetChildAt(6).Click += delegate { rdt.OrderBy(Enum.Order.Number, 6); };
            rdt.HeaderLayout.GetChildAt(7).Click += delegate { rdt.OrderBy(Enum.Order.Number, 7); };
        }
    }
}
