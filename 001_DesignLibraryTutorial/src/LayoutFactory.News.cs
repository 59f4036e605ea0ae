/*
 * Builds two pages of the main fragment in code. GetNews shows news entries in reverse order
 * inside a Backdrop whose back layer, built by GetNewsFilter, holds a type menu with Clear and
 * Apply buttons; Apply calls NewsFilterBy, which swaps the items the list adapter shows. The news
 * code shares the static fields NewsList, NewsBackDrop and NewActive, so NewsList must be assigned
 * before a filter is applied and NewsBackDrop before Apply is tapped. GetTeamStanding1 builds
 * conference standings as three index-aligned lists (rows, team ids, icon uris) and hands them to
 * a ResponsiveDataTable whose team rows open a team card when tapped.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Helpers;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Net;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Replaces the fragment content with the news page. When there are no entries, only a
        /// centred placeholder is added. Otherwise the list goes into a Backdrop, with the filter
        /// sheet behind it and a banner for non-Pro users.
        /// </summary>
        public static void GetNews(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            ClearFragment1(view);
            float density = view.Context.Resources.DisplayMetrics.Density;
            var newsLayout = view.FindViewById<LinearLayout>(Resource.Id.messageLayout1);
            // A zero scale applied with a zero duration hides the floating action button at once,
            // with no visible animation.
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(0).Start();
            // The entries are copied into a list and reversed, so the last entry returned by
            // News.GetNews is shown first. Each entry is a string array, and NewsFilterBy treats
            // index 1 as its type.
            List<string[]> news = Hockey_Legacy_2.Model.News.GetNews().ToList();
            news.Reverse();

            LinearLayout noNews = new LinearLayout(view.Context);
            LinearLayout.LayoutParams noNewsLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            noNewsLayoutParams.Weight = 1f;
            noNews.LayoutParameters = noNewsLayoutParams;
            noNews.SetGravity(GravityFlags.Center);
            // Visible only for an empty list; the placeholder is also only added in that case
            // below.
            noNews.Visibility = news.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            TextView noNewsText = new TextView(view.Context);
            noNewsText.Text = "Nothing Yet!";
            noNewsText.SetTypeface(noNewsText.Typeface, TypefaceStyle.BoldItalic);
            noNewsText.SetTextSize(ComplexUnitType.Sp, 15);
            noNewsText.SetPadding(0, 30, 0, 30);
            noNews.AddView(noNewsText);

            LinearLayout newsLayout1 = new LinearLayout(view.Context);
            // A height of 0 with weight 0.9 lets a vertical parent hand out height by weight
            // instead of by this container's content.
            noNewsLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0);
            noNewsLayoutParams.Weight = 0.9f;
            newsLayout1.LayoutParameters = noNewsLayoutParams;
            newsLayout1.Orientation = Orientation.Vertical;

            // NewsList is a shared static field that NewsFilterBy later reads its adapter from, so
            // it is assigned here before the filter sheet is built.
            NewsList = new ListView(view.Context);
            noNewsLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            NewsList.LayoutParameters = noNewsLayoutParams;
            NewsList.DividerHeight = 0;
            NewsList.Adapter = new NewsListView(view.Context, news, view.Resources);
            // The minimum height is the list's current Height in pixels plus 500.
            NewsList.SetMinimumHeight(NewsList.Height + 500);

            // Count() and Count agree here; an empty list gets only the placeholder and no
            // backdrop, header or filter.
            if (news.Count() == 0)
            {
                newsLayout1.AddView(noNews);
            }
            else
            {
                LinearLayout headerLayout = new LinearLayout(view.Context);
                noNewsLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
                headerLayout.LayoutParameters = noNewsLayoutParams;
                headerLayout.SetGravity(GravityFlags.CenterVertical);

                TextView headerText = new TextView(view.Context);
                headerText.SetTextColor(Color.White);
                headerText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
                // A right padding of 15 dp is converted to pixels; at a density of 2.0 this is
                // Convert.ToInt32(30f) = 30 px.
                headerText.SetPadding(0, 0, System.Convert.ToInt32(15f * density), 0);
                headerText.SetTextSize(ComplexUnitType.Sp, 10);
                // Shows Link.Today's date in the current culture's long date format.
                headerText.Text = Link.Today.Date.ToLongDateString();
                headerLayout.AddView(headerText);

                LinearLayout filterLayout = new LinearLayout(view.Context);
                filterLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                filterLayout.Orientation = Orientation.Vertical;
                filterLayout.SetGravity(GravityFlags.Left);
                // Fills filterLayout with the buttons and type menu. The Apply handler reads
                // NewsBackDrop, which is assigned just below, so it relies on this method having
                // finished before the button is tapped.
                GetNewsFilter(filterLayout, view);

                LinearLayout adsLayout = new LinearLayout(view.Context);
                GetBanner(view.Context, adsLayout, 0);

                // The list is the front layer and filterLayout is the back layer. The banner
                // layout is passed only for non-Pro users (null for Pro), and the last argument
                // carries the same non-Pro flag.
                NewsBackDrop = new Backdrop(view.Context, NewsList, MainActivity.Pro ? null : adsLayout, filterLayout, !MainActivity.Pro);
                NewsBackDrop.CustomHeaderLayout = headerLayout;
                NewsBackDrop.IsCustomIcon = true;
                NewsBackDrop.IsBackInfoShown = !MainActivity.Pro;
                NewsBackDrop.CustomFrontIcon = "keyboard_arrow_down";
                // The custom header and icon settings are assigned before Build places the
                // backdrop inside newsLayout1.
                NewsBackDrop.Build(newsLayout1);
                NewsBackDrop.SetHeaderColor(new Color(38, 38, 38));
                NewsBackDrop.FrontTitle.SetTextColor(Color.White);
                NewsBackDrop.FrontTitle.SetTypeface(NewsBackDrop.FrontTitle.Typeface, TypefaceStyle.Bold);
            }

            // Runs in both branches, so the page holds either the placeholder or the backdrop.
            newsLayout.AddView(newsLayout1);
        }

        /// <summary>
        /// Builds the back layer of the news backdrop into layout: a row with Clear and Apply
        /// buttons, a divider, and a "Type" label with a menu. The chosen type lives in the static
        /// NewActive, which the menu and both buttons share and which persists between calls.
        /// </summary>
        public static void GetNewsFilter(LinearLayout layout, View view)
        {
            float density = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout buttonsLayout = new LinearLayout(view.Context);
            buttonsLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            buttonsLayout.SetPadding(20, 20, 20, 20);
            buttonsLayout.Orientation = Orientation.Horizontal;
            // With WeightSum 1, each child's 0.5 weight and zero width gives each button container
            // half the row.
            buttonsLayout.WeightSum = 1;
            buttonsLayout.SetPadding(0, 0, 0, 20);
            
            LinearLayout leftButtonLayout = new LinearLayout(view.Context);
            leftButtonLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            MaterialButton leftButton = new MaterialButton("newsSheetClear", view.Context);
            leftButton.SetText("CLEAR");
            leftButton.SetBackgroundColor(Link.ComplementaryColor);
            leftButton.Build(leftButtonLayout);
            
            LinearLayout rightButtonLayout = new LinearLayout(view.Context);
            rightButtonLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);
            rightButtonLayout.SetGravity(GravityFlags.Right);
            MaterialButton rightButton = new MaterialButton("newsSheetApply", view.Context);
            rightButton.SetText("APPLY FILTERS");
            rightButton.SetBackgroundColor(Link.ComplementaryColor);
            rightButton.Build(rightButtonLayout);

            buttonsLayout.AddView(leftButtonLayout);
            buttonsLayout.AddView(rightButtonLayout);

            LinearLayout filtersLayout = new LinearLayout(view.Context);
            filtersLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            filtersLayout.Orientation = Orientation.Vertical;


            TextView typeView = new TextView(view.Context);
            typeView.Text = "Type";
            typeView.SetTextColor(Color.White);
            typeView.SetPadding(0, 20, 0, 20);
            typeView.Gravity = GravityFlags.Center;


            LinearLayout typeLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams typeLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            typeLayoutParams.SetMargins(0, 0, 5, 0);
            typeLayout.LayoutParameters = typeLayoutParams;
            typeLayout.SetGravity(GravityFlags.Center);
            typeLayout.Orientation = Orientation.Horizontal;
            typeLayout.SetPadding(0, 20, 0, 20);

            filtersLayout.AddView(typeView);

            // These six titles become the menu items. On Apply, "Contract" is first turned into
            // "Signing", and every value except "All" is upper-cased and compared with entry index
            // 1.
            List<string> typesList = new List<string>();
            typesList.Add("All");
            typesList.Add("News");
            typesList.Add("Trade");
            typesList.Add("Contract");
            typesList.Add("Buyout");
            typesList.Add("Injury");

            Material.Menu newsMenu = new Material.Menu(view.Context);
            // The menu starts with the current NewActive, so a selection made earlier still shows
            // when the page is rebuilt.
            newsMenu.SetText(NewActive);
            newsMenu.SetItemList(typesList);
            newsMenu.Items.MenuItemClick += (object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e) =>
            {
                // Only the selection is stored here; the list is not filtered until Apply is
                // tapped.
                NewActive = e.Item.TitleFormatted.ToString();
                newsMenu.SetText(NewActive);
            };
            newsMenu.Build(filtersLayout);

            layout.AddView(buttonsLayout);


            layout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            layout.AddView(filtersLayout);

            // Apply translates the menu title into the stored type; for example, "Contract" keeps
            // entries whose index 1 is "SIGNING". It then calls Scroll on the backdrop.
            rightButton.Button.Click += (object sender, EventArgs e) =>
            {
                string filter = NewActive;
                if (NewActive == "Contract")
                {
                    filter = "Signing";
                }
                NewsFilterBy(filter);
                NewsBackDrop.Scroll();
            };

            // Clear only resets the selection to "All"; the list keeps its current filter until
            // Apply is tapped again.
            leftButton.Button.Click += (object sender, EventArgs e) =>
            {
                NewActive = "All";
                newsMenu.SetText(NewActive);
            };

        }

        /// <summary>
        /// Always filters from Data, which this method never changes, and writes the result to
        /// mItems. Filters therefore replace each other instead of narrowing: applying "Trade" and
        /// then "Injury" shows the injury entries, not an empty list.
        /// </summary>
        static void NewsFilterBy(string filter)
        {
            var currentItems = (NewsListView)NewsList.Adapter;
            List<string[]> news;
            // ToUpper lets "All" match "ALL". The type comparison is case-sensitive against the
            // upper-cased filter, so types in Data match only when stored in upper case.
            if (filter.ToUpper() == "ALL")
                news = currentItems.Data.ToList();
            else
                news = currentItems.Data.Where(x => x[1] == filter.ToUpper()).ToList();

            currentItems.mItems = news;
            // Reassigning the same adapter makes the ListView rebuild its rows from the new
            // mItems.
            NewsList.Adapter = currentItems;
        }

        /// <summary>
        /// Builds the standings table for both conferences. Each conference has a title row,
        /// division headers and a wild card header, and tapping a team row opens its team card.
        /// </summary>
        public static void GetTeamStanding1(View view)
        {
            // When the error screen is needed, the method returns before the fragment is cleared
            // or any view is added.
            if(ShouldShowErrorActivity(view))
            {
                InitialiseErrorActivity();
                return;
            }
            ResetErrorActivity();
            
            MainActivity.SecondaryPageOpen = false;
            ClearFragment1(view);

            LinearLayout parentLayout = view.FindViewById<LinearLayout>(Resource.Id.messageLayout1);

            float density = view.Context.Resources.DisplayMetrics.Density;

            // The banner is added to parentLayout first, so it sits above the table built at the
            // end.
            GetBanner(view.Context, parentLayout, 0);

            // The three lists are parallel. Every row added to or inserted into standings gets
            // exactly one teamIDs and one uris entry at the same index, and header rows use id -1
            // and a null uri.
            List<string[]> standings = new List<string[]>();
            List<int> teamIDs = new List<int>();
            List<Android.Net.Uri> uris = new List<Android.Net.Uri>();

            ResponsiveDataTable table = new ResponsiveDataTable(view.Context);
            table.TextSize = 12;

            StringList holder = null;
            // The first six teams get division ranks 1–3 twice; later teams get wild card ranks
            // from 1.
            string[] wildCardValues = new string[6] { "1", "2", "3", "1", "2", "3" };
            int count = -1;
            string value = "";
            standings.Add(new string[10] { "EASTERN CONFERENCE", " ", " ", " ", " ", " ", " ", " ", " ", " " });
            teamIDs.Add(-1);
            uris.Add(null);
            standings.Add(new string[10] { "", "North East", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Add(-1);
            uris.Add(null);
            foreach (Team item in League.Standings().Where(x => x.Conference == 0))
            {
                count++;
                
                // For example, count 2 gives "3" from the array, and count 6 gives (6 - 6 + 1) =
                // "1", the first wild card position.
                value = count < wildCardValues.Length ? wildCardValues[count] : (count - wildCardValues.Length + 1).ToString();

                standings.Add(new string[10] {
                    value,
                    (item.Clinch ? "x - " : "") + item.ShortCity,
                    item.Stats.GamePlayed.ToString(),
                    item.Stats.Win.ToString(),
                    item.Stats.Loss.ToString(),
                    item.Stats.OTL.ToString(),
                    item.Stats.Points.ToString(),
                    (item.Stats.PlusMinus >= 0 ? "+" : "") + item.Stats.PlusMinus.ToString(),
                    item.Stats.GF.ToString(),
                    item.Stats.GA.ToString()
                });
                teamIDs.Add(item.ID);
                uris.Add(Link.GetUriFromShortCity(item.ID));
            }
            // Rows 0 and 1 are the title and the North East header, so index 5 falls after the
            // first three teams. After that insert, index 9 falls before the seventh team. Insert
            // throws ArgumentOutOfRangeException if the list is shorter than the index, which
            // happens with fewer than six Eastern teams.
            standings.Insert(5, new string[10] { "", "South East", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Insert(5, -1);
            uris.Insert(5, null);
            standings.Insert(9, new string[10] { "", "Wild Card", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Insert(9, -1);
            uris.Insert(9, null);

            // The Western title lands at index 20 only when the Eastern loop added 16 teams (2
            // rows + 16 teams + 2 inserted headers). The fixed 25 and 29 below and all the style
            // indices depend on that.
            standings.Add(new string[10] { "WESTERN CONFERENCE", " ", " ", " ", " ", " ", " ", " ", " ", " " });
            teamIDs.Add(-1);
            uris.Add(null);
            // Resets the counter so Western ranks start again at "1".
            count = -1;
            standings.Add(new string[10] { "", "North West", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Add(-1);
            uris.Add(null);
            foreach (Team item in League.Standings().Where(x => x.Conference == 1))
            {
                count++;
                value = count < wildCardValues.Length ? wildCardValues[count] : (count - wildCardValues.Length + 1).ToString();
                
                standings.Add(new string[10] {
                    value,
                    (item.Clinch ? "x - " : "") + item.ShortCity,
                    item.Stats.GamePlayed.ToString(),
                    item.Stats.Win.ToString(),
                    item.Stats.Loss.ToString(),
                    item.Stats.OTL.ToString(),
                    item.Stats.Points.ToString(),
                    (item.Stats.PlusMinus >= 0 ? "+" : "") + item.Stats.PlusMinus.ToString(),
                    item.Stats.GF.ToString(),
                    item.Stats.GA.ToString()
                });
                teamIDs.Add(item.ID);
                uris.Add(Link.GetUriFromShortCity(item.ID));
            }
            // Index 25 follows the Western title (20), the North West header (21) and three teams
            // (22–24); after it, index 29 again falls before the seventh team.
            standings.Insert(25, new string[10] { "", "South West", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Insert(25, -1);
            uris.Insert(25, null);
            standings.Insert(29, new string[10] { "", "Wild Card", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
            teamIDs.Insert(29, -1);
            uris.Insert(29, null);

            // Each entry pairs a row index with a colour. Rows 0 and 20 are the conference titles,
            // and 1, 5, 9, 21, 25 and 29 are the division and wild card headers.
            List<object[]> tableBackgroundColor = new List<object[]>();
            tableBackgroundColor.Add(new object[2] { 0, Color.ParseColor("#C51230") });
            tableBackgroundColor.Add(new object[2] { 1, new Color(224, 224, 224) });
            tableBackgroundColor.Add(new object[2] { 5, new Color(224, 224, 224) });
            tableBackgroundColor.Add(new object[2] { 9, new Color(224, 224, 224) });
            tableBackgroundColor.Add(new object[2] { 20, Color.ParseColor("#013E7D") });
            tableBackgroundColor.Add(new object[2] { 21, new Color(224, 224, 224) });
            tableBackgroundColor.Add(new object[2] { 25, new Color(224, 224, 224) });
            tableBackgroundColor.Add(new object[2] { 29, new Color(224, 224, 224) });

            List<object[]> tableTextStyle = new List<object[]>();
            tableTextStyle.Add(new object[2] { 0, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 1, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 5, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 9, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 20, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 21, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 25, TypefaceStyle.Bold });
            tableTextStyle.Add(new object[2] { 29, TypefaceStyle.Bold });
            // Also bolds the user's team row, matching column 1 with or without the clinch prefix.
            // First throws InvalidOperationException if no row matches.
            tableTextStyle.Add(new object[2] { standings.IndexOf(standings.First(x => x[1] == Link.UserTeam.ShortCity || x[1] == "x - " + Link.UserTeam.ShortCity)), TypefaceStyle.Bold });

            List<object[]> tableWidth = new List<object[]>();
            // Custom column widths apply only to the two title rows, giving the wide first cell
            // room for the conference name. density * 200 is 400 px at a density of 2.0.
            tableWidth.Add(new object[2] {0, new int[] { System.Convert.ToInt32(density * 200), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 22), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21) } });
            tableWidth.Add(new object[2] { 20, new int[] { System.Convert.ToInt32(density * 200), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 22), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21), System.Convert.ToInt32(density * 21) } });

            List<object[]> tableTextColor = new List<object[]>();
            tableTextColor.Add(new object[2] { 0, Color.White });
            tableTextColor.Add(new object[2] { 20, Color.White });

            // The holder's row order and ids must stay aligned with standings, since the click
            // handlers look ids up by row index.
            holder = new StringList(standings);
            holder.SetId(teamIDs);
            table.Holder = holder;
            table.DisableAutoResize = true;

            // Column 1 gets a 45 by 45 icon per row from uris; header rows pass null.
            table.AddIcon(1, uris, 45, 45);
            table.BackgroundColorAlternate = Color.White;
            table.BackgroundColorPair = Color.White;
            table.CustomBackgroundColor = tableBackgroundColor;
            table.CustomWidth = tableWidth;
            table.CustomFontWeight = tableTextStyle;
            table.CustomTextColor = tableTextColor;
            
            table.HeaderGravity = new GravityFlags[10] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.ContentGravity = new GravityFlags[10] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.Width = new int[10] { 30, 120, 30, 30, 30, 30, 30, 30, 30 , 30 };
            // Header rows carry id -1, so only team rows open TeamCardActivity, with the id passed
            // as a string under the extra key "0".
            table.ItemClick += (object sender, int e) =>
            {
                if (holder.Id[e] > 0)
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    intent.PutExtra("0", holder.Id[e].ToString());
                    view.Context.StartActivity(intent);
                }
            };

            // Long click behaves exactly like a normal click.
            table.ItemLongClick += (object sender, int e) =>
            {
                if (holder.Id[e] > 0)
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    intent.PutExtra("0", holder.Id[e].ToString());
                    view.Context.StartActivity(intent);
                }
            };
            // Builds the table into parentLayout below the banner.
            table.Build(parentLayout);
        }
    }
}
