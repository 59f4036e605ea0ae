/*
 * Builds and refreshes the user team's scout screens inside the fragment1 container: a main page,
 * a free-agent table, a prospect-assignment page and a simpler list-based selection page. The main
 * page shows a salary and headcount strip, per-region scout counts and one card per scout.
 * BuildMyScout is the entry point and calls SetMyScoutLayout, which creates the action dialog and
 * then the cards through GetScoutCard. Each card registers its status TextView in
 * ScoutTextViewList so Update can refresh labels without rebuilding the page. The dialog finds the
 * scout it acts on through LastScout. BuildAssignement and BuildSelection seed
 * SelectedProspectList from the scout, pass it to Scout.SetProspectList on confirm, and then call
 * BuildMyScout to redraw from model state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Helpers;
using Hockey_Legacy_2.Model;
using static HLMCore.Link;
using Hockey_Legacy_2.Enumerable;
using DesignLibrary_Tutorial.Helpers;
using Hockey_Legacy_2;
using Plugin.InAppBilling;
using HLMCore;
using HLMCore.Model;
using static Hockey_Legacy_2.Model.League;

namespace DesignLibrary_Tutorial.Views
{
    public class MyScout
    {
        /// <summary>
        /// Screen density captured once in the constructor and used to turn dp sizes into pixels;
        /// with a density of 2.0, 64 * DP gives a 128 px tall header strip.
        /// </summary>
        private float DP { get; set; }
        private LinearLayout Layout { get; set; }
        private Context Context { get; set; }
        private View View { get; set; }
        /// <summary>
        /// Created by SetMyScoutLayout before any card exists, so a tap on an employed scout's card
        /// always has a dialog to show; its buttons act on LastScout rather than on a captured
        /// scout.
        /// </summary>
        private FlatDialog ScoutDialog { get; set; }
        private LinearLayout MyScoutLayout { get; set; }
        /// <summary>
        /// Header strip labels created in BuildMyScout; Update writes into them, so Update needs
        /// BuildMyScout to have run at least once on this instance.
        /// </summary>
        private TextView MoneyRoster { get; set; }
        private TextView RosterRoster { get; set; }
        /// <summary>
        /// Each entry is a two-element array of [Scout, TextView] added by GetScoutCard;
        /// SetMyScoutLayout clears it before recreating cards so that refreshes only touch views of
        /// the current page.
        /// </summary>
        private List<object[]> ScoutTextViewList { get; set; }
        /// <summary>
        /// The scout whose card was last tapped or long-pressed while employed; VIEW PROFILE,
        /// ASSIGN PROSPECTS and FIRE in ScoutDialog all read it at click time.
        /// </summary>
        private Scout LastScout { get; set; }

        /// <summary>
        /// Only caches the view, its context and density and allocates the lists; no layout is
        /// built until BuildMyScout is called.
        /// </summary>
        public MyScout(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
            // SelectedProspectList is declared further down, but it is allocated here so
            // BuildSelection can call Clear on it straight away.
            SelectedProspectList = new List<int>();
            ScoutTextViewList = new List<object[]>();
        }

        public static void Reset()
        {
        }

        /// <summary>
        /// Refreshes the header strip and every registered card label in place from the current
        /// model, without touching the layout tree.
        /// </summary>
        public void Update()
        {

            // Counts only employed scouts; with 3 employed and a total cap of 5 this reads "3/5
            // scouts".
            RosterRoster.Text = Link.UserTeam.ScoutList.Where(x => x.Employed).Count() + "/" + League.MAX_SCOUT_TOTAL + " scouts";
            // When the staff cap is disabled only the total salary is shown, otherwise it is
            // followed by "/" and the cap, using Conv.ToString for both amounts.
            MoneyRoster.Text = Conv.ToString(Link.UserTeam.ScoutSalary()) + (League.GameConfig.StaffCapDisabled ? "" : "/" + Conv.ToString(League.MAX_SCOUT_CAP));

            // Each entry was stored as [Scout, TextView] by GetScoutCard, so the casts below rely
            // on that element order.
            foreach (object[] o in ScoutTextViewList)
            {
                Scout s = (Scout)o[0];
                TextView t = (TextView)o[1];
                SetScoutTextView(s, t);
            }
        }

        /// <summary>
        /// Rebuilds the whole main scout page from scratch: the header strip and region counts go
        /// straight into fragment1, then Layout holds the banner or spacer plus the scout cards.
        /// The freeagent flag is passed through to SetMyScoutLayout to choose which scouts get
        /// cards.
        /// </summary>
        public void BuildMyScout(bool freeagent = false)
        {
            // Clearing first matters because this method is called again after firing,
            // auto-assigning and confirming assignments; without it each rebuild would stack a new
            // page under the old one.
            LayoutFactory.ClearFragment1(View);

            LinearLayout fragment1 = (View.FindViewById<LinearLayout>(Resource.Id.fragment1));
            // The floating action button is hidden and scaled to zero over 200 ms so it does not
            // sit on top of this page.
            MainActivity.FAB.Visibility = ViewStates.Gone;
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();

            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            // In LayoutParams, -1 is MATCH_PARENT and -2 is WRAP_CONTENT; the same convention is
            // used throughout this class.
            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            Layout.SetPadding(10, 0, 10, 20);

            LinearLayout myScout = new LinearLayout(Context);
            LinearLayout.LayoutParams scout1 = new LinearLayout.LayoutParams(-1, Convert.ToInt32(64 * DP));
            myScout.LayoutParameters = scout1;
            myScout.SetBackgroundColor(new Color(38, 38, 38));
            myScout.SetGravity(GravityFlags.CenterVertical);
            myScout.SetPadding(15, 0, 0, 0);

            TextView icon1 = new TextView(Context);
            // The text is a glyph name rendered through MainActivity.IconFont, so it draws as an
            // icon rather than as the literal word.
            icon1.Text = "attach_money";
            icon1.SetTextColor(Color.Green);
            icon1.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            icon1.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            MoneyRoster = new TextView(Context);
            MoneyRoster.SetTextColor(Color.White);
            MoneyRoster.SetPadding(0, 0, Convert.ToInt32(15 * DP), 0);
            MoneyRoster.SetTextSize(ComplexUnitType.Sp, 10);

            TextView icon2 = new TextView(Context);
            icon2.Text = "group";
            icon2.SetTextColor(Color.Green);
            icon2.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            icon2.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            RosterRoster = new TextView(Context);
            RosterRoster.SetTextColor(Color.White);
            RosterRoster.SetTextSize(ComplexUnitType.Sp, 10);
            RosterRoster.SetPadding(0, 0, 0, 0);

            // Same text formulas as Update, so the first build and later refreshes show identical
            // formats.
            RosterRoster.Text = Link.UserTeam.ScoutList.Where(x => x.Employed).Count() + "/" + League.MAX_SCOUT_TOTAL + " scouts";
            MoneyRoster.Text = Conv.ToString(Link.UserTeam.ScoutSalary()) + (League.GameConfig.StaffCapDisabled ? "" : "/" + Conv.ToString(League.MAX_SCOUT_CAP));

            myScout.AddView(icon1);
            myScout.AddView(MoneyRoster);
            myScout.AddView(icon2);
            myScout.AddView(RosterRoster);
            // The strip is added directly to fragment1 ahead of Layout, so it appears above the
            // region counts and the cards.
            fragment1.AddView(myScout);

            HorizontalScrollView hs = new HorizontalScrollView(Context);
            hs.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            hs.SetBackgroundColor(Color.ParseColor("#E0E0E0"));
            LinearLayout countryScroll = new LinearLayout(Context);
            countryScroll.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            countryScroll.SetBackgroundColor(Color.ParseColor("#E0E0E0"));
            countryScroll.SetGravity(GravityFlags.CenterVertical);
            countryScroll.SetPadding(15, 15, 15, 15);
            countryScroll.Orientation = Orientation.Horizontal;
            // Fixed region order CAN, USA, SWE, FIN, RUS, CZE; the same order is used for the six
            // Region slots of a scout and for the region columns and badges elsewhere in this
            // class.
            Country[] regions = new Country[] { Country.CAN, Country.USA, Country.SWE, Country.FIN, Country.RUS, Country.CZE };

            for (int i = 0; i < regions.Length; i++)
            {
                LinearLayout _region = new LinearLayout(Context);
                _region.Orientation = Orientation.Horizontal;

                LinearLayout _flag = new LinearLayout(Context);
                _flag.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                _flag.SetGravity(GravityFlags.CenterVertical);
                _flag.SetBackgroundDrawable(Link.GetFlagFromCountry(regions[i].ToString()));

                TextView amount = new TextView(Context);
                // Shows how many of the team's scouts NbScout counts for this region against the
                // per-region cap, e.g. "2/3" when the cap is 3.
                amount.Text = Link.UserTeam.NbScout(regions[i]) + "/" + League.MAX_SCOUT_REGION;
                amount.SetTextColor(Color.Black);
                amount.SetPadding(5, 0, 25, 10);

                _region.AddView(_flag);
                _region.AddView(amount);

                countryScroll.AddView(_region);
            }
            hs.AddView(countryScroll);
            fragment1.AddView(hs);

            LinearLayout space1 = new LinearLayout(Context);
            space1.LayoutParameters = new LinearLayout.LayoutParams(-1, 1);
            // A one-pixel line in black at alpha 12 acts as a faint divider under the region
            // strip.
            space1.SetBackgroundColor(new Color(0, 0, 0, 12));
            space1.SetPadding(0, 10, 0, 10);
            fragment1.AddView(space1);

            // Pro users get a plain Block spacer at the top of Layout; others get a banner from
            // LayoutFactory in the same spot.
            if (MainActivity.Pro)
                new Block(Context, Layout, "");
            else
                LayoutFactory.GetBanner(Context, Layout, 0);

            // SetMyScoutLayout assigns MyScoutLayout, so it must run before the AddView that
            // follows.
            SetMyScoutLayout(freeagent);
            Layout.AddView(MyScoutLayout);
            fragment1.AddView(Layout);
        }

        /// <summary>
        /// Shows unsigned scouts (Salary of 0) in a sortable table inside a Backdrop whose header
        /// repeats the salary and headcount figures. Tapping or long-pressing a row opens that
        /// scout's card activity, but only while the team is below the total scout cap.
        /// </summary>
        public void SetFreeAgentLayout()
        {
            // Marks that a secondary page is open; BuildAssignement sets it too, and the
            // assignment confirm button resets it.
            MainActivity.SecondaryPageOpen = true;

            LinearLayout fragment1 = (View.FindViewById<LinearLayout>(Resource.Id.fragment1));

            // This local Layout hides the Layout property, so this page does not replace the
            // layout that BuildMyScout stored.
            LinearLayout Layout = new LinearLayout(View.Context);
            Layout.Orientation = Orientation.Vertical;

            // Parallel lists filled in one pass, one entry per scout: row text, scout id, flag
            // URI, and temp5 to temp10 hold chip colours for region slots 0 to 5.
            List<string[]> tempList = new List<string[]>();
            List<int> tempId = new List<int>();
            List<Android.Net.Uri> temp4 = new List<Android.Net.Uri>();
            List<Android.Graphics.Color> temp5 = new List<Android.Graphics.Color>();
            List<Android.Graphics.Color> temp6 = new List<Android.Graphics.Color>();
            List<Android.Graphics.Color> temp7 = new List<Android.Graphics.Color>();
            List<Android.Graphics.Color> temp8 = new List<Android.Graphics.Color>();
            List<Android.Graphics.Color> temp9 = new List<Android.Graphics.Color>();
            List<Android.Graphics.Color> temp10 = new List<Android.Graphics.Color>();

            ResponsiveDataTable rdt = new ResponsiveDataTable(View.Context);
            rdt.TextSize = 12;

            StringList holder = null;
            // Free agents are the scouts with Salary 0, listed by asking salary from highest to
            // lowest before the table's own ordering is applied.
            foreach (Scout p in League.ScoutList.Where(x => x.Salary == 0).OrderByDescending(x => x.AskingSalary).ToList())
            {
                // Ten cells match the ten headers; the COUNTRY cell is left empty because AddIcon
                // draws the flag in column 2, and the contract cell reads like "3 x " plus the
                // formatted asking salary.
                tempList.Add(new string[] { " " + p.Firstname[0] + ". " + p.Lastname, p.Age.ToString(),
                    "", p.GetAskingLenght() + " x " + Conv.ToString(p.GetAskingSalary()), p.GetRegionEnum(p.Region[0]).ToString(),
                    p.GetRegionEnum(p.Region[1]).ToString(), p.GetRegionEnum(p.Region[2]).ToString(), p.GetRegionEnum(p.Region[3]).ToString(),
                    p.GetRegionEnum(p.Region[4]).ToString(), p.GetRegionEnum(p.Region[5]).ToString()});
                tempId.Add(p.Id);
                temp4.Add(Link.GetFlagURI(p.Country.ToString()));
                temp5.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[0])));
                temp6.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[1])));
                temp7.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[2])));
                temp8.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[3])));
                temp9.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[4])));
                temp10.Add(Link.GetMotivationColor(p.GetRegionEnum(p.Region[5])));
            }
            // With no free agents the table is never built and a placeholder is shown instead, so
            // the sort handlers below are only attached when rows exist.
            if (tempList.Count == 0)
                LayoutFactory.GetNothingYet(Layout, View);
            else
            {
                holder = new StringList(tempList);
                // Ids are kept in row order, so holder.Id[e] in the click handlers maps a row
                // index back to a scout id.
                holder.SetId(tempId);
                rdt.Holder = holder;

                // Flag images from temp4 go into column 2 at 45 by 45.
                rdt.AddIcon(2, temp4, 45, 45);
                // Columns 4 to 9 receive chips for region slots 0 to 5, matching the CAN to CZE
                // headers.
                rdt.AddChip(4, temp5);
                rdt.AddChip(5, temp6);
                rdt.AddChip(6, temp7);
                rdt.AddChip(7, temp8);
                rdt.AddChip(8, temp9);
                rdt.AddChip(9, temp10);
                rdt.Header = new string[] { "NAME", "AGE", "COUNTRY", "CONTRACT", "CAN", "USA", "SWE", "FIN", "RUS", "CZE" };
                rdt.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,
                    GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                rdt.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,
                    GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                // Per-column widths in the same order as Header, adding up to 735 across the ten
                // columns.
                rdt.Width = new int[] { 110, 40, 60, 75, 75, 75, 75, 75, 75, 75 };

                // e is the tapped row index; rows whose id is negative are ignored.
                rdt.ItemClick += (sender, e) =>
                {
                    if (holder.Id[e] >= 0)
                    {
                        // Opening the card is refused once employed scouts reach MAX_SCOUT_TOTAL
                        // exactly; with a cap of 5 and 5 employed a toast is shown instead.
                        if (Link.UserTeam.ScoutList.Count(x => x.Employed) < League.MAX_SCOUT_TOTAL)
                        {
                            Intent i;
                            i = new Intent(View.Context, typeof(ScoutCardActivity));
                            i.PutExtra("0", holder.Id[e].ToString());
                            View.Context.StartActivity(i);
                        }
                        else
                            Toast.MakeText(Context, "You already have " + League.MAX_SCOUT_TOTAL + " scouts", ToastLength.Long).Show();
                    }
                };
                // Long press behaves exactly like a tap on this table.
                rdt.ItemLongClick += (sender, e) =>
                {
                    if (holder.Id[e] >= 0)
                    {
                        if (Link.UserTeam.ScoutList.Count(x => x.Employed) < League.MAX_SCOUT_TOTAL)
                        {
                            Intent i;
                            i = new Intent(View.Context, typeof(ScoutCardActivity));
                            i.PutExtra("0", holder.Id[e].ToString());
                            View.Context.StartActivity(i);
                        }
                        else
                            Toast.MakeText(Context, "You already have " + League.MAX_SCOUT_TOTAL + " scouts", ToastLength.Long).Show();
                    }
                };
                // SetScoutOrder reads rdt.HeaderLayout's child views, so the table is built before
                // the sort handlers are attached.
                rdt.Build(Layout);
                SetScoutOrder(rdt);
                // Initial order is by contract, column 3, matching the free agents' sort by asking
                // salary.
                rdt.OrderBy(Enum.Order.SalaryYear, 3);
            }
            // Header content for the Backdrop, built from fresh views rather than the MoneyRoster
            // and RosterRoster fields, so Update does not refresh these labels.
            LinearLayout tempLayout = new LinearLayout(View.Context);
            LinearLayout.LayoutParams il = new LinearLayout.LayoutParams(-2, -1);
            tempLayout.LayoutParameters = il;
            tempLayout.SetGravity(GravityFlags.Center);

            TextView icon1 = new TextView(View.Context);
            icon1.Text = "attach_money";
            icon1.SetTextColor(Color.Green);
            icon1.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            icon1.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            TextView money = new TextView(View.Context);
            money.SetTextColor(Color.White);
            money.SetPadding(0, 0, Convert.ToInt32(15 * DP), 0);
            money.SetTextSize(ComplexUnitType.Sp, 10);

            TextView icon2 = new TextView(View.Context);
            icon2.Text = "group";
            icon2.SetTextColor(Color.Green);
            icon2.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            icon2.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            TextView roster = new TextView(View.Context);
            roster.SetTextColor(Color.White);
            roster.SetTextSize(ComplexUnitType.Sp, 10);
            roster.SetPadding(0, 0, 0, 0);
            roster.Text = Link.UserTeam.ScoutList.Where(x => x.Employed).Count() + "/" + League.MAX_SCOUT_TOTAL + " scouts";
            money.Text = Conv.ToString(Link.UserTeam.ScoutSalary()) + (League.GameConfig.StaffCapDisabled ? "" : "/" + Conv.ToString(League.MAX_SCOUT_CAP));

            tempLayout.AddView(icon1);
            tempLayout.AddView(money);
            tempLayout.AddView(icon2);
            tempLayout.AddView(roster);

            LinearLayout holderBanner = new LinearLayout(Context);
            LayoutFactory.GetBanner(Context, holderBanner, 0);

            // The last argument is true only for non-Pro users, and IsBackInfoShown below follows
            // the same rule.
            Backdrop backdrop = new Backdrop(View.Context, Layout, holderBanner, null, MainActivity.Pro ? false : true);
            backdrop.CustomHeaderLayout = tempLayout;
            backdrop.IsCustomIcon = true;
            backdrop.IsBackInfoShown = MainActivity.Pro ? false : true;
            backdrop.CustomFrontIcon = "";
            // The Backdrop is built into fragment1; its FrontTitle is styled only after Build.
            backdrop.Build(fragment1);
            backdrop.SetHeaderColor(new Color(38, 38, 38));
            backdrop.FrontTitle.SetTextColor(Color.White);
            backdrop.FrontTitle.SetTypeface(backdrop.FrontTitle.Typeface, TypefaceStyle.Bold);
        }

        /// <summary>
        /// Wires each sortable header cell to a table ordering; header child index n must be column
        /// n, since the column number passed to OrderBy equals the child index.
        /// </summary>
        private void SetScoutOrder(ResponsiveDataTable rdt)
        {
            // One flag per column for all ten columns; column 0 differs from the rest.
            rdt.OrderArray = new bool[] { false, true, true, true, true, true, true, true, true, true };
            rdt.HeaderLayout.GetChildAt(0).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Name, 0); };
            // AGE, column 1, sorts with the Number ordering.
            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Number, 1); };
            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) => { rdt.OrderBy(Enum.Order.SalaryYear, 3); };
            // Columns 4 to 9 all sort by Motivation; the column index decides which region's chip
            // is compared.
            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 4); };
            rdt.HeaderLayout.GetChildAt(5).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 5); };
            rdt.HeaderLayout.GetChildAt(6).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 6); };
            rdt.HeaderLayout.GetChildAt(7).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 7); };
            rdt.HeaderLayout.GetChildAt(8).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 8); };
            rdt.HeaderLayout.GetChildAt(9).Click += (sender, e) => { rdt.OrderBy(Enum.Order.Motivation, 9); };
        }

        /// <summary>
        /// Writes a one-line status for a scout into the given TextView; used by GetScoutCard on
        /// creation and by Update on refresh.
        /// </summary>
        public void SetScoutTextView(Scout scout, TextView textview)
        {
            // Non-employed scouts get a red bold contract notice.
            if (!scout.Employed)
            {
                // On the 7th of September the notice says "today", on every other date it names
                // the date.
                if (Link.Today.Date.Month == 9 && Link.Today.Date.Day == 7)
                    textview.Text = "Contract expire on today. Touch to extend.";
                else
                    textview.Text = "Contract expire on Sept. 7th. Touch to extend.";
                textview.SetTextColor(Color.Red);
                textview.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            }
            else
            {
                // Employed scouts with AssignementLenght 0 read "Unassigned"; with a positive
                // length and two prospects in SWE the text is "Scouting 2 prospects in SWE", and
                // with one prospect the trailing "s" is dropped.
                textview.Text = scout.AssignementLenght == 0 ? "Unassigned" : "Scouting " + scout.Prospect.Count() + " prospect" + (scout.Prospect.Count() > 1 ? "s" : "") + " in " + scout.AssignementRegion;
                // Dark grey text for employed scouts, in bold only while an assignment is running.
                textview.SetTextColor(new Color(0, 0, 0, 99));
                if (scout.AssignementLenght > 0)
                    textview.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                else
                    textview.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
            }
        }

        /// <summary>
        /// Appends a white rounded card for one scout to the given layout: flag, name, status line,
        /// an optional menu icon, and six region motivation badges in two rows of three. It also
        /// registers the status line for Update and hooks the tap and long-press actions.
        /// </summary>
        public void GetScoutCard(LinearLayout layout, Scout scout)
        {
            LinearLayout cardLayout = new LinearLayout(Context);
            cardLayout.SetPadding(Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8));
            cardLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            cardLayout.Orientation = Orientation.Vertical;
            GradientDrawable backResult = new GradientDrawable();
            backResult.SetShape(ShapeType.Rectangle);
            backResult.SetColor(Color.White);
            backResult.SetCornerRadius(4 * DP);
            backResult.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            cardLayout.SetBackgroundDrawable(backResult);

            LinearLayout scoutLayout = new LinearLayout(Context);
            scoutLayout.Orientation = Orientation.Horizontal;
            scoutLayout.SetPadding(0, 0, 0, 15);

            LinearLayout scoutFlagLayout = new LinearLayout(Context);
            scoutFlagLayout.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
            scoutFlagLayout.SetGravity(GravityFlags.Center);
            GradientDrawable scoutFlagLayoutBack = new GradientDrawable();
            scoutFlagLayoutBack.SetShape(ShapeType.Rectangle);
            // The round flag backdrop uses the country colour; a corner radius of 100 on a 100 by
            // 100 box is large enough to draw a circle.
            scoutFlagLayoutBack.SetColor(Link.GetCountryColor(scout.Country));
            scoutFlagLayoutBack.SetCornerRadius(Convert.ToInt32(100f));
            scoutFlagLayoutBack.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            scoutFlagLayout.SetBackgroundDrawable(scoutFlagLayoutBack);
            LinearLayout scoutFlag = new LinearLayout(View.Context);
            scoutFlag.LayoutParameters = new LinearLayout.LayoutParams(36, 24);
            scoutFlag.SetBackgroundDrawable(Link.GetFlagFromCountry(scout.Country.ToString()));
            scoutFlagLayout.AddView(scoutFlag);
            scoutLayout.AddView(scoutFlagLayout);

            LinearLayout scoutInfoLayout = new LinearLayout(Context);
            scoutInfoLayout.Orientation = Orientation.Vertical;
            scoutInfoLayout.LayoutParameters = new LinearLayout.LayoutParams(-2, -2);
            scoutInfoLayout.SetPadding(Convert.ToInt32(DP * 8), 0, 0, 0);

            TextView scoutName = new TextView(Context);
            scoutName.Text = scout.Firstname + " " + scout.Lastname;
            scoutName.SetTextColor(Color.Black);
            scoutName.SetTypeface(scoutName.Typeface, TypefaceStyle.Bold);
            scoutName.SetTextSize(ComplexUnitType.Dip, 24);
            scoutName.SetPadding(0, 0, 0, 10);

            TextView scoutStats = new TextView(Context);
            SetScoutTextView(scout, scoutStats);
            // Registering the label lets Update refresh this card's status without rebuilding it.
            ScoutTextViewList.Add(new object[] { scout, scoutStats });

            scoutStats.SetTextSize(ComplexUnitType.Sp, 18);
            // The later SetTextSize call wins, so the status line ends up at 12 dip.
            scoutStats.SetTextSize(ComplexUnitType.Dip, 12);

            scoutInfoLayout.AddView(scoutName);
            scoutInfoLayout.AddView(scoutStats);
            scoutLayout.AddView(scoutInfoLayout);

            TextView scoutEdit = new TextView(Context);
            scoutEdit.Text = "more_vert";
            scoutEdit.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            scoutEdit.SetTextColor(Color.LightGray);
            scoutEdit.SetTypeface(MainActivity.IconFont, TypefaceStyle.Bold);
            scoutEdit.SetTextSize(ComplexUnitType.Dip, 18);
            scoutEdit.Gravity = GravityFlags.Right;
            scoutEdit.SetPadding(0, 5, 0, 0);
            // The more_vert icon appears only while Link.Today.Scouting is true, the same
            // condition that offers ASSIGN PROSPECTS.
            if (Link.Today.Scouting)
                scoutLayout.AddView(scoutEdit);

            cardLayout.AddView(scoutLayout);

            LinearLayout line = new LinearLayout(View.Context);
            line.LayoutParameters = new LinearLayout.LayoutParams(-1, 1);
            line.SetBackgroundColor(new Color(0, 0, 0, 12));
            line.SetPadding(0, 5, 0, 5);
            cardLayout.AddView(line);

            LinearLayout layoutChoice1 = new LinearLayout(View.Context);
            layoutChoice1.Orientation = Orientation.Horizontal;
            layoutChoice1.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            // WeightSum 0.3 with three badge columns weighted 0.1 each gives each column a third
            // of the row.
            layoutChoice1.WeightSum = 0.3f;
            // The index passed with each code picks the matching slot of scout.Region, so the
            // label and the badge stay aligned.
            layoutChoice1.AddView(GetCountryBadgeLayout("CAN", scout, 0));
            layoutChoice1.AddView(GetCountryBadgeLayout("USA", scout, 1));
            layoutChoice1.AddView(GetCountryBadgeLayout("SWE", scout, 2));

            cardLayout.AddView(layoutChoice1);

            layoutChoice1 = new LinearLayout(View.Context);
            layoutChoice1.Orientation = Orientation.Horizontal;
            layoutChoice1.SetPadding(0, 15, 0, 15);
            layoutChoice1.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            layoutChoice1.WeightSum = 0.3f;

            layoutChoice1.AddView(GetCountryBadgeLayout("FIN", scout, 3));
            layoutChoice1.AddView(GetCountryBadgeLayout("RUS", scout, 4));
            layoutChoice1.AddView(GetCountryBadgeLayout("CZE", scout, 5));

            cardLayout.AddView(layoutChoice1);

            layout.AddView(cardLayout);

            // Employed scouts open the action dialog with LastScout set; other scouts open their
            // card activity to be re-signed, if the team is below the total cap.
            cardLayout.Click += (sender, e) =>
            {
                if (scout.Employed)
                {
                    LastScout = scout;
                    ScoutDialog.Show();

                }
                else
                    if (Link.UserTeam.ScoutList.Count(x => x.Employed) < League.MAX_SCOUT_TOTAL)
                {
                    Intent i;
                    i = new Intent(View.Context, typeof(ScoutCardActivity));
                    i.PutExtra("0", scout.Id.ToString());
                    View.Context.StartActivity(i);
                }
                else
                    Toast.MakeText(View.Context, "You already have " + League.MAX_SCOUT_TOTAL + " scouts", ToastLength.Long).Show();
            };
            // Long press skips the dialog and opens the card activity directly for employed
            // scouts; for others it applies the same cap check as a tap.
            cardLayout.LongClick += (sender, e) =>
            {
                if (scout.Employed)
                {
                    LastScout = scout;
                    Intent i;
                    i = new Intent(View.Context, typeof(ScoutCardActivity));
                    i.PutExtra("0", scout.Id.ToString());
                    View.Context.StartActivity(i);
                }
                else
                    if (Link.UserTeam.ScoutList.Count(x => x.Employed) < League.MAX_SCOUT_TOTAL)
                {
                    Intent i;
                    i = new Intent(View.Context, typeof(ScoutCardActivity));
                    i.PutExtra("0", scout.Id.ToString());
                    View.Context.StartActivity(i);
                }
                else
                    Toast.MakeText(View.Context, "You already have " + League.MAX_SCOUT_TOTAL + " scouts", ToastLength.Long).Show();
            };
        }

        /// <summary>
        /// Returns one column with a country label over a motivation badge for region slot index of
        /// the scout; the column has zero width and weight 0.1, so the parent's WeightSum sets its
        /// share.
        /// </summary>
        private LinearLayout GetCountryBadgeLayout(string country, Scout scout, int index)
        {
            LinearLayout scoutChoiceLayout = new LinearLayout(View.Context);
            scoutChoiceLayout.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.1f);
            scoutChoiceLayout.Orientation = Orientation.Vertical;
            scoutChoiceLayout.SetGravity(GravityFlags.Center);

            TextView scoutChoiceCountry = new TextView(View.Context);
            scoutChoiceCountry.Text = country;
            scoutChoiceCountry.Gravity = GravityFlags.Center;
            scoutChoiceCountry.SetPadding(0, 0, 0, 10);
            scoutChoiceLayout.AddView(scoutChoiceCountry);

            // The Badge is constructed with scoutChoiceLayout as its container, so nothing is kept
            // from it here; the text and colour both come from the same motivation value.
            new Badge(View.Context, scoutChoiceLayout, scout.GetRegionEnum(scout.Region[index]).ToString(), Link.GetMotivationColor(scout.GetRegionEnum(scout.Region[index])), Color.White);

            return scoutChoiceLayout;
        }

        /// <summary>
        /// Builds MyScoutLayout: the action dialog and its buttons, a title row with AUTO ASSIGN, a
        /// HIRE A SCOUT card, then one card per scout sorted by country. With freeagent set the
        /// cards show unsigned scouts instead of the user team's.
        /// </summary>
        public void SetMyScoutLayout(bool freeagent)
        {
            MyScoutLayout = new LinearLayout(Context);
            MyScoutLayout.Orientation = Orientation.Vertical;
            MyScoutLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            MyScoutLayout.SetPadding(10, 0, 10, 20);

            List<Button> buttonList = new List<Button>();

            // The dialog buttons are created with the context of Fragment1.LaView rather than this
            // view's context.
            Button button1 = new Button(Fragment1.LaView.Context);
            button1.Text = "CANCEL";
            button1.SetTextColor(Link.PrimaryColor);
            button1.SetBackgroundColor(Color.White);
            button1.Click += (sender, e) => { ScoutDialog.Dismiss(); };

            // One rounded drawable with radius 45 is shared as background by the three coloured
            // buttons.
            GradientDrawable back = new GradientDrawable();
            back.SetShape(ShapeType.Rectangle);
            back.SetColor(Link.PrimaryColor);
            back.SetCornerRadius(45f);

            Button button2 = new Button(Fragment1.LaView.Context);
            button2.Text = "VIEW PROFILE";
            button2.SetTextColor(Color.White);
            button2.Background = back;
            // Reads LastScout when clicked, which the card's tap handler sets just before showing
            // the dialog.
            button2.Click += (sender, e) =>
            {
                Intent i;
                i = new Intent(View.Context, typeof(ScoutCardActivity));
                i.PutExtra("0", LastScout.Id.ToString());
                View.Context.StartActivity(i);
                ScoutDialog.Dismiss();
            };

            Button button3 = new Button(Fragment1.LaView.Context);
            button3.Text = "ASSIGN PROSPECTS";
            button3.SetTextColor(Color.White);
            button3.Background = back;
            button3.Click += (sender, e) =>
            {
                // Acts only while Scouting is true; the button is also added to the dialog only in
                // that case.
                if (Link.Today.Scouting)
                {
                    ScoutDialog.Dismiss();
                    BuildAssignement(LastScout);
                }
            };

            Button button4 = new Button(Fragment1.LaView.Context);
            button4.Text = "FIRE";
            button4.SetTextColor(Color.White);
            button4.Background = back;
            // The dialog is dismissed before asking for confirmation, so cancelling the alert
            // returns to the main page, not to the dialog.
            button4.Click += (sender, e) =>
            {
                ScoutDialog.Dismiss();
                new AlertDialog.Builder(Context)
                .SetTitle("Are you sure?")
                .SetMessage("When firing a scout, his salary keeps counting against the cap until his contract expire.")
                .SetPositiveButton("FIRE", (sender2, args2) =>
                {
                    // Fires the scout, then redraws the page so the counts and cards reflect the
                    // change.
                    LastScout.Fire();
                    BuildMyScout(false);
                })
                .SetNegativeButton("CANCEL", (sender2, args2) =>
                {
                }).Show();

            };

            // Dialog button order is VIEW PROFILE, ASSIGN PROSPECTS when scouting, FIRE, then
            // CANCEL.
            buttonList.Add(button2);
            if (Link.Today.Scouting)
                buttonList.Add(button3);
            buttonList.Add(button4);
            buttonList.Add(button1);

            ScoutDialog = new FlatDialog((Activity)MainActivity.Instance, View, buttonList, "What would you like to do?");
            List<Scout> scoutList;
            // Without freeagent the cards show every scout in the team's list, employed or not,
            // which is why cards handle non-employed scouts; with freeagent they show League
            // scouts with Salary 0.
            if (!freeagent)
                scoutList = Link.UserTeam.ScoutList;
            else
                scoutList = League.ScoutList.Where(x => x.Salary == 0).ToList();

            LinearLayout scoutLayout = new LinearLayout(Context);
            scoutLayout.Orientation = Orientation.Horizontal;
            scoutLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            // WeightSum 0.2 with two children at 0.1 splits the row in half; when AUTO ASSIGN is
            // left out, the title takes only the left half.
            scoutLayout.WeightSum = 0.2f;

            TextView text = new TextView(Context);
            text.Text = "My Scouts";
            text.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.1f);
            text.SetTextColor(new Color(0, 0, 0, 80));
            text.SetTextSize(ComplexUnitType.Sp, 14);
            text.Gravity = GravityFlags.Left;
            text.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(12 * DP), 0, Convert.ToInt32(12 * DP));
            scoutLayout.AddView(text);

            TextView textAuto = new TextView(Context);
            textAuto.Text = "AUTO ASSIGN";
            textAuto.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            textAuto.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.1f);
            textAuto.SetTextColor(Link.PrimaryColor);
            textAuto.SetTextSize(ComplexUnitType.Sp, 14);
            textAuto.Gravity = GravityFlags.Right;
            textAuto.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(12 * DP), 0, Convert.ToInt32(12 * DP));
            textAuto.Click += (sender, e) =>
            {
                // Lets the league assign all scouts, then rebuilds the page to show the new
                // statuses.
                League.ScoutAutoAssign();
                BuildMyScout(false);
            };
            if (Link.Today.Scouting)
                scoutLayout.AddView(textAuto);

            MyScoutLayout.AddView(scoutLayout);

            LinearLayout scoutHireLayout = new LinearLayout(Context);
            scoutHireLayout.SetPadding(Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 8));
            scoutHireLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            scoutHireLayout.Orientation = Orientation.Vertical;
            scoutHireLayout.SetGravity(GravityFlags.Center);
            GradientDrawable backFree = new GradientDrawable();
            backFree.SetShape(ShapeType.Rectangle);
            backFree.SetColor(Link.PrimaryColor);
            backFree.SetCornerRadius(4 * DP);
            backFree.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            scoutHireLayout.SetBackgroundDrawable(backFree);

            TextView freeAgency = new TextView(Context);
            freeAgency.SetTypeface(freeAgency.Typeface, TypefaceStyle.BoldItalic);
            freeAgency.Text = "HIRE A SCOUT";
            freeAgency.Gravity = GravityFlags.Center;
            freeAgency.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            freeAgency.SetTextSize(ComplexUnitType.Sp, 20);
            freeAgency.SetTextColor(Color.White);
            freeAgency.SetPadding(0, 15, 0, 15);

            scoutHireLayout.AddView(freeAgency);
            // Tapping the hire card switches to the free agent table.
            scoutHireLayout.Click += (sender, e) => { SetFreeAgentLayout(); };
            MyScoutLayout.AddView(scoutHireLayout);

            // Block is used as a spacer between the hire card and the scout cards and again after
            // each card.
            new Block(Context, MyScoutLayout, "");

            // Cleared here, before the cards are recreated, so ScoutTextViewList holds only the
            // current cards' labels.
            ScoutTextViewList.Clear();
            // Sorted by the Country enum's order, so scouts of the same country are grouped.
            foreach (Scout scout in scoutList.OrderBy(x => x.Country))
            {
                LinearLayout line = new LinearLayout(Context);
                line.Orientation = Orientation.Vertical;
                GetScoutCard(line, scout);
                MyScoutLayout.AddView(line);
                new Block(Context, MyScoutLayout, "");
            }
        }

        /// <summary>
        /// State of the assignment page, shared between BuildAssignement's handlers: the chosen
        /// region, the header flag and badge views, the table with its rows, and the selected count
        /// with its label.
        /// </summary>
        private Country Region { get; set; }
        private LinearLayout Flag { get; set; }
        private LinearLayout BadgeContainer { get; set; }
        private StringList AssignementHolder { get; set; }
        private ResponsiveDataTable AssignementDataTable { get; set; }
        private int AssignementCount { get; set; }
        private TextView AssignementText { get; set; }

        /// <summary>
        /// Opens the assignment page for scout s: picks a starting region, shows a header with the
        /// selected count, region flag and motivation badge, a region picker on the Backdrop's back
        /// layer, and a table of that region's rookies ranked by PointScout. SET ASSIGNMENT stores
        /// the region and the selected prospects on the scout and returns to the main page.
        /// </summary>
        public void BuildAssignement(Scout s)
        {
            // A copy of the scout's current prospects seeds the selection, so edits stay local
            // until confirm.
            SelectedProspectList = s.Prospect.ToList();

            // Scouts already on assignment keep their region; otherwise the home country is used
            // if it is below the per-region cap, else the first region from
            // GetOrderedRegionFamiliarity that is below the cap. If none qualifies, Region keeps
            // whatever value it held before.
            if (s.AssignementRegion == null)
            {
                if (Link.UserTeam.NbScout(s.Country) < League.MAX_SCOUT_REGION)
                    Region = s.Country;
                else
                {
                    foreach (Country c in s.GetOrderedRegionFamiliarity())
                    {
                        if (Link.UserTeam.NbScout(c) < League.MAX_SCOUT_REGION)
                        {
                            Region = c;
                            break;
                        }
                    }
                }
            }
            else
                Region = (Country)s.AssignementRegion;

            MainActivity.SecondaryPageOpen = true;
            LayoutFactory.ClearFragment1(View);
            LinearLayout fragment1 = (View.FindViewById<LinearLayout>(Resource.Id.fragment1));
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            // The count starts at the number of prospects carried over from the scout, e.g. 4
            // already assigned reads "4/" plus the prospect cap.
            AssignementCount = SelectedProspectList.Count();

            LinearLayout assignLayout = new LinearLayout(View.Context);
            LinearLayout.LayoutParams il = new LinearLayout.LayoutParams(-2, -1);
            assignLayout.LayoutParameters = il;
            assignLayout.SetGravity(GravityFlags.Center);

            TextView icon1 = new TextView(View.Context);
            icon1.Text = "group";
            icon1.SetTextColor(Color.Green);
            icon1.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            icon1.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            AssignementText = new TextView(View.Context);
            AssignementText.SetTextColor(Color.White);
            AssignementText.SetPadding(0, 0, Convert.ToInt32(15 * DP), 0);
            AssignementText.SetTextSize(ComplexUnitType.Sp, 10);

            Flag = new LinearLayout(Context);
            Flag.SetBackgroundDrawable(Link.GetFlagFromCountry(Region.ToString()));

            LinearLayout space = new LinearLayout(Context);
            space.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(15 * DP), -1);

            AssignementText.Text = AssignementCount + "/" + League.MAX_SCOUT_PROSPECT;

            assignLayout.AddView(icon1);
            assignLayout.AddView(AssignementText);
            assignLayout.AddView(Flag);
            assignLayout.AddView(space);

            BadgeContainer = new LinearLayout(Context);
            // GetRegionIndex turns the region into a slot index, so the badge shows the scout's
            // motivation for that region.
            Motivation motivation = s.GetRegionEnum(s.Region[s.GetRegionIndex(Region)]);
            new Badge(Context, BadgeContainer, motivation.ToString(), Link.GetMotivationColor(motivation), Color.White);

            assignLayout.AddView(BadgeContainer);

            space = new LinearLayout(Context);
            space.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(15 * DP), -1);

            assignLayout.AddView(space);

            LinearLayout searchLayout = new LinearLayout(Context);
            searchLayout.Orientation = Orientation.Vertical;
            searchLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            searchLayout.SetPadding(0, Convert.ToInt32(8 * DP), 0, Convert.ToInt32(8 * DP));

            LinearLayout searchBackLayout = new LinearLayout(Context);
            searchBackLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            searchBackLayout.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));
            searchBackLayout.Orientation = Orientation.Horizontal;
            GradientDrawable back1 = new GradientDrawable();
            back1.SetShape(ShapeType.Rectangle);
            back1.SetColor(Link.ComplementaryColor);
            back1.SetCornerRadius(6 * DP);
            searchBackLayout.SetBackgroundDrawable(back1);

            var text = new TextView(Context);
            text.Text = "Region  ";
            text.SetTextColor(Color.LightGray);
            searchBackLayout.AddView(text);

            TextView captainText = new TextView(Context);
            captainText.Text = Conv.GetCountryFromCode(Region.ToString());
            captainText.SetTextColor(Color.White);
            searchBackLayout.AddView(captainText);

            // The region picker offers only regions below the per-region cap, with the current
            // region preselected; if the current region was filtered out, IndexOf gives -1.
            searchBackLayout.Click += (sender, e) =>
            {
                List<string> country = GetCountryList();
                FlatDialog dialog = new FlatDialog((Activity)MainActivity.Instance, View, country, country.IndexOf(Conv.GetCountryFromCode(Region.ToString())), "Select the region");
                dialog.Show();
                dialog.Positive.Click += (sender2, e2) =>
                {
                    // The chosen entry is a full country name, converted to a code and then to a
                    // Country value.
                    Region = Conv.GetCountryFromShort(Conv.GetCodeFromCountry(country[dialog.SelectedIndex]));
                    captainText.Text = Conv.GetCountryFromCode(Region.ToString());
                    Flag.SetBackgroundDrawable(Link.GetFlagFromCountry(Region.ToString()));
                    // The old badge is removed before a new one is added, so the header shows a
                    // single badge.
                    BadgeContainer.RemoveAllViews();

                    Motivation regionMotivation = s.GetRegionEnum(s.Region[s.GetRegionIndex(Region)]);
                    new Badge(Context, BadgeContainer, regionMotivation.ToString(), Link.GetMotivationColor(regionMotivation), Color.White);


                    List<string[]> temp = new List<string[]>();
                    List<int> tempId = new List<int>();
                    int p = 1;
                    List<object[]> customText = new List<object[]>();

                    // Rows are rebuilt for the new region in PointScout order; rookies already
                    // held by another of the team's scouts are listed in light grey.
                    foreach (Rookie rk in Link.RookieList.Where(x => x.PlayingCountry == Region).OrderByDescending(x => x.PointScout))
                    {
                        if (IsRookieScouted(rk, s))
                            customText.Add(new object[] { p - 1, Color.LightGray });
                        temp.Add(new string[] { p++.ToString(), rk.FirstName + " " + rk.LastName, rk.Position.ToString(), rk.DraftClass.ToString() });
                        tempId.Add(rk.ID);
                    }
                    // Changing region discards the whole selection, and the count below is reset
                    // to 0 to match.
                    if (SelectedProspectList != null)
                        SelectedProspectList.Clear();
                    AssignementHolder = new StringList(temp);
                    AssignementHolder.SetId(tempId);
                    AssignementDataTable.CustomTextColor = customText;
                    AssignementDataTable.UpdateHolder(AssignementHolder);
                    AssignementDataTable.Update();
                    AssignementCount = 0;
                    AssignementText.Text = AssignementCount + "/" + League.MAX_SCOUT_PROSPECT;
                };
            };

            searchLayout.AddView(searchBackLayout);

            new Block(Context, searchLayout, "");

            LinearLayout rangeLayout = new LinearLayout(Context);
            rangeLayout.Orientation = Orientation.Vertical;
            LinearLayout dataLayout = new LinearLayout(Context);
            // The table area is the screen height minus 110 dp; at density 2.0 on a 1920 px screen
            // that is 1700 px.
            LinearLayout.LayoutParams dataParam = new LinearLayout.LayoutParams(-1, Convert.ToInt32(MainActivity.ScreenHeight - (110 * DP)));
            dataLayout.LayoutParameters = dataParam;
            dataLayout.SetPadding(0, 0, 0, 15);

            List<string[]> temp2 = new List<string[]>();
            List<int> tempId2 = new List<int>();
            AssignementDataTable = new ResponsiveDataTable(Context);
            AssignementDataTable.TextSize = 12;
            List<object[]> customText2 = new List<object[]>();
            int i = 1;
            // Initial rows use the same filter and order as the region-change handler, and
            // prospects carried over from the scout are preselected by row index.
            foreach (Rookie rk in Link.RookieList.Where(x => x.PlayingCountry == Region).OrderByDescending(x => x.PointScout))
            {
                if (SelectedProspectList.Contains(rk.ID))
                    AssignementDataTable.AddSelected(i - 1);
                if (IsRookieScouted(rk, s))
                    customText2.Add(new object[] { i - 1, Color.LightGray });
                // The row index used for selection and grey text is i - 1 because i is bumped as
                // the row is added.
                temp2.Add(new string[] { i++.ToString(), rk.FirstName + " " + rk.LastName, rk.Position.ToString(), rk.DraftClass.ToString() });
                tempId2.Add(rk.ID);
            }

            AssignementHolder = new StringList(temp2);
            AssignementHolder.SetId(tempId2);
            AssignementDataTable.CustomTextColor = customText2;
            AssignementDataTable.Holder = AssignementHolder;
            AssignementDataTable.Header = new string[] { "#", "NAME", "POS", "PROJ" };
            AssignementDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center };
            AssignementDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center };
            AssignementDataTable.Width = new int[] { 40, 110, 40, 60 };

            // Tapping toggles a row: prospects held by another scout are refused with a toast, a
            // selected row is unselected, and an unselected row is added only while the count is
            // below MAX_SCOUT_PROSPECT.
            AssignementDataTable.ItemClick += (sender, e) =>
            {
                Rookie target = League.RookieList.First(x => x.ID == AssignementHolder.Id[e]);
                if (IsRookieScouted(target, s))
                    Toast.MakeText(Context, "This prospect is already assigned to another scout", ToastLength.Long).Show();
                else
                {
                    if (AssignementDataTable.Selected.Contains(e))
                    {
                        AssignementDataTable.RemoveSelected(e);
                        // The count, the table selection and SelectedProspectList change together,
                        // so the label always matches what will be saved.
                        AssignementText.Text = (--AssignementCount) + "/" + League.MAX_SCOUT_PROSPECT;
                        SelectedProspectList.Remove(AssignementHolder.Id[e]);
                    }
                    else
                    {
                        // At the cap, a tap on an unselected row changes nothing except the table
                        // refresh below.
                        if (AssignementCount < League.MAX_SCOUT_PROSPECT)
                        {
                            AssignementText.Text = (++AssignementCount) + "/" + League.MAX_SCOUT_PROSPECT;
                            AssignementDataTable.AddSelected(e);
                            SelectedProspectList.Add(AssignementHolder.Id[e]);
                        }
                    }
                    AssignementDataTable.Update();
                }
            };
            // Long press opens the rookie card activity for rows with a non-negative id.
            AssignementDataTable.ItemLongClick += (sender, e) =>
            {
                if (AssignementHolder.Id[e] >= 0)
                {
                    Intent i2;
                    i2 = new Intent(View.Context, typeof(RookieCardActivity));
                    i2.PutExtra("0", AssignementHolder.Id[e].ToString());
                    View.Context.StartActivity(i2);
                }
            };
            AssignementDataTable.Build(dataLayout);

            MaterialButton buttonAuto = new MaterialButton("scoutAssignementAuto", Context);
            buttonAuto.SetBackgroundColor(Color.LightGray);
            buttonAuto.SetText("AUTO");
            buttonAuto.SetLayoutParams(new LinearLayout.LayoutParams(-1, -2));
            buttonAuto.Build(assignLayout);
            // AUTO replaces the selection with the highest-PointScout rookies of the region that
            // no other scout holds, up to MAX_SCOUT_PROSPECT. It then marks those rows in the
            // table and recounts.
            buttonAuto.Button.Click += (sender, e) =>
            {
                SelectedProspectList.Clear();
                AssignementDataTable.Selected.Clear();
                foreach (Rookie rk in Link.RookieList.OrderByDescending(x => x.PointScout).Where(x => x.PlayingCountry == Region).ToList())
                {
                    if (!IsRookieScouted(rk, s) && SelectedProspectList.Count() < League.MAX_SCOUT_PROSPECT)
                        SelectedProspectList.Add(rk.ID);
                }

                AssignementCount = 0;
                List<Rookie> regionRookies = Link.RookieList.Where(x => x.PlayingCountry == Region).OrderByDescending(x => x.PointScout).ToList();
                foreach (Rookie rk in regionRookies)
                {
                    if (SelectedProspectList.Contains(rk.ID))
                    {
                        // regionRookies uses the same filter and order as the table rows, so its
                        // index is the row index; with 3 rookies free in ranks 1, 2 and 5, rows 0,
                        // 1 and 4 are selected.
                        AssignementDataTable.AddSelected(regionRookies.IndexOf(rk));
                        AssignementDataTable.Update();
                        AssignementCount++;
                    }
                }
                AssignementText.Text = AssignementCount + "/" + League.MAX_SCOUT_PROSPECT;
            };

            rangeLayout.AddView(dataLayout);

            LinearLayout confirmLayout = new LinearLayout(Context);
            var buttonConfirm = new MaterialButton("scoutAssignementConfirm", Context);
            buttonConfirm.SetBackgroundColor(Link.PrimaryColor);
            buttonConfirm.SetText("SET ASSIGNMENT");
            buttonConfirm.Button.SetPadding(0, 10, 0, 0);
            buttonConfirm.SetLayoutParams(new LinearLayout.LayoutParams(-1, -2));
            buttonConfirm.Build(confirmLayout);
            // Confirm writes the region and the selected prospects to the scout, clears the
            // secondary-page flag and rebuilds the main page.
            buttonConfirm.Button.Click += (sender, e) =>
            {
                MainActivity.SecondaryPageOpen = false;
                s.SetAssignement(Region, 24, true);
                s.SetProspectList(SelectedProspectList);
                BuildMyScout(false);
            };
            rangeLayout.AddView(confirmLayout);

            // The table and confirm button form the front layer and the region picker the back
            // layer; the Backdrop is built into Layout, which is then added to fragment1.
            Backdrop backdrop = new Backdrop(Context, rangeLayout, null, searchLayout);
            backdrop.CustomHeaderLayout = assignLayout;
            backdrop.IsCustomIcon = true;
            backdrop.CustomFrontIcon = "filter_list";
            backdrop.Build(Layout);
            backdrop.SetHeaderColor(new Color(38, 38, 38));
            backdrop.FrontTitle.SetTextColor(Color.White);
            backdrop.FrontTitle.SetTypeface(backdrop.FrontTitle.Typeface, TypefaceStyle.Bold);

            fragment1.AddView(Layout);
        }

        /// <summary>
        /// Returns true when any other scout of the user team already has rookie r among its
        /// prospects; scout s itself is skipped, so its own prospects never count. If another scout
        /// holds ids 10 and 12, r with ID 12 gives true.
        /// </summary>
        private bool IsRookieScouted(Rookie r, Scout s)
        {
            bool scoutedOther = false;
            foreach (Scout tempScout in Link.UserTeam.ScoutList.Where(x => x.Id != s.Id))
            {
                if (tempScout.Id != s.Id)
                {
                    if (tempScout.Prospect.Contains(r.ID))
                    {
                        scoutedOther = true;
                        break;
                    }
                }
            }
            return scoutedOther;
        }

        /// <summary>
        /// Returns full country names for the six regions, in their fixed order, keeping only those
        /// where the team has fewer scouts than the per-region cap.
        /// </summary>
        private List<string> GetCountryList()
        {
            Country[] countries = new Country[] { Country.CAN, Country.USA, Country.SWE, Country.FIN, Country.RUS, Country.CZE };
            List<string> temp = new List<string>();
            for (int i = 0; i < countries.Length; i++)
            {
                if (Link.UserTeam.NbScout(countries[i]) < League.MAX_SCOUT_REGION)
                    temp.Add(Conv.GetCountryFromCode(countries[i].ToString()));
            }
            return temp;
        }

        /// <summary>
        /// Rookie ids chosen on the assignment or selection page; each page refills it from the
        /// scout when it opens, and the confirm buttons pass it to Scout.SetProspectList.
        /// </summary>
        private List<int> SelectedProspectList { get; set; }

        /// <summary>
        /// Shows a simpler selection page for a scout's current region: a "Select TOP 15 available"
        /// switch, a tappable rookie list and a Confirm button that saves SelectedProspectList and
        /// returns to the main page. Unlike the other pages, it adds Layout to the caller's layout
        /// rather than to fragment1.
        /// </summary>
        public void BuildSelection(LinearLayout layout, Scout s)
        {
            // The selection is reseeded from the scout's prospects each time the page opens.
            SelectedProspectList.Clear();
            SelectedProspectList.AddRange(s.Prospect.ToList());

            LayoutFactory.ClearFragment1(View);
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            Layout.SetPadding(10, 0, 10, 20);

            LinearLayout roookieLayout = GetRookieListLayout(s);

            Switch selectTop15 = new Switch(Context);
            selectTop15.Text = "Select TOP 15 available";
            selectTop15.CheckedChange += (sender, e) =>
            {
                // Only switching on acts; switching off leaves the current selection as it is.
                if (selectTop15.Checked)
                {
                    SelectedProspectList.Clear();
                    // Fills the selection with the top-ranked rookies of the scout's assigned
                    // region that no other scout holds, stopping at MAX_SCOUT_PROSPECT.
                    foreach (Rookie rk in Link.RookieList.OrderByDescending(x => x.PointScout).Where(x => x.PlayingCountry == s.AssignementRegion).ToList())
                    {
                        bool scoutedOther = false;
                        foreach (Scout tempScout in Link.UserTeam.ScoutList.Where(x => x.Id != s.Id))
                        {
                            if (tempScout.Id != s.Id)
                            {
                                if (tempScout.Prospect.Contains(rk.ID))
                                {
                                    scoutedOther = true;
                                    break;
                                }
                            }
                        }
                        if (!scoutedOther)
                        {
                            if (SelectedProspectList.Count() < League.MAX_SCOUT_PROSPECT)
                                SelectedProspectList.Add(rk.ID);
                        }
                    }
                    // Removing index 1 twice drops the two views that follow the switch, and a
                    // fresh list and Confirm button are then appended, so the list shows the new
                    // selection.
                    Layout.RemoveViewAt(1);
                    Layout.RemoveViewAt(1);
                    Layout.AddView(GetRookieListLayout(s));
                    MaterialButton button1 = new MaterialButton("scoutAssignementConfirm", Context);
                    button1.SetBackgroundColor(Link.PrimaryColor);
                    button1.SetText("Confirm");
                    button1.Build(Layout);
                    button1.Button.Click += (sender2, e2) =>
                    {
                        s.SetProspectList(SelectedProspectList);
                        BuildMyScout(false);
                    };
                }
            };
            Layout.AddView(selectTop15);
            Layout.AddView(roookieLayout);
            MaterialButton button = new MaterialButton("scoutAssignementConfirm", Context);
            button.SetBackgroundColor(Link.PrimaryColor);
            button.SetText("Confirm");
            button.Build(Layout);
            button.Button.Click += (sender, e) =>
            {
                s.SetProspectList(SelectedProspectList);
                BuildMyScout(false);
            };
            layout.AddView(Layout);
        }

        /// <summary>
        /// Returns one tappable row per rookie in the scout's assigned region, ordered by
        /// PointScout. Rows held by another scout are light grey, selected rows use the primary
        /// colour and the rest are white. A tap toggles selection up to the prospect cap, and a
        /// long press opens the rookie card.
        /// </summary>
        private LinearLayout GetRookieListLayout(Scout s)
        {
            LinearLayout rookieLayout = new LinearLayout(Context);
            rookieLayout.Orientation = Orientation.Vertical;
            rookieLayout.SetPadding(20, 20, 20, 20);
            // A ranking of all rookies across every region by PointScout; the label below uses a
            // rookie's position in it.
            List<Rookie> rookieList = Link.RookieList.OrderByDescending(x => x.PointScout).ToList();
            foreach (Rookie rookie in Link.RookieList.OrderByDescending(x => x.PointScout).Where(x => x.PlayingCountry == s.AssignementRegion).ToList())
            {
                bool scoutedOther = false;
                foreach (Scout tempScout in Link.UserTeam.ScoutList.Where(x => x.Id != s.Id))
                {
                    if (tempScout.Id != s.Id)
                    {
                        if (tempScout.Prospect.Contains(rookie.ID))
                        {
                            scoutedOther = true;
                            break;
                        }
                    }
                }
                LinearLayout layoutBack = new LinearLayout(Context);
                layoutBack.Orientation = Orientation.Vertical;
                // Grey takes priority over selected, so a prospect held by another scout never
                // shows as selected.
                layoutBack.SetBackgroundColor(scoutedOther ? Color.LightGray : SelectedProspectList.Contains(rookie.ID) ? Link.PrimaryColor : Color.White);
                layoutBack.SetPadding(20, 20, 20, 20);
                layoutBack.Click += (sender, e) =>
                {
                    // The check is repeated at tap time over all scouts except s, so a change made
                    // after the row was drawn is taken into account.
                    scoutedOther = false;
                    foreach (Scout tempScout in Link.UserTeam.ScoutList)
                    {
                        if (tempScout.Id != s.Id)
                        {
                            if (tempScout.Prospect.Contains(rookie.ID))
                            {
                                scoutedOther = true;
                                break;
                            }
                        }
                    }
                    if (!scoutedOther)
                    {
                        if (SelectedProspectList.Contains(rookie.ID))
                        {
                            layoutBack.SetBackgroundColor(Color.White);
                            SelectedProspectList.Remove(rookie.ID);
                        }
                        else
                        {
                            // At the cap, a tap on an unselected row leaves both the list and the
                            // colour unchanged.
                            if (SelectedProspectList.Count() < League.MAX_SCOUT_PROSPECT)
                            {
                                SelectedProspectList.Add(rookie.ID);
                                layoutBack.SetBackgroundColor(Link.PrimaryColor);
                            }
                        }

                    }
                };
                layoutBack.LongClick += (sender, e) =>
                {
                    // The rookie card opens only when the view's context is MainActivity.
                    if (View.Context is MainActivity)
                    {
                        Intent i;
                        i = new Intent(View.Context, typeof(RookieCardActivity));
                        i.PutExtra("0", rookie.ID.ToString());
                        View.Context.StartActivity(i);
                    }
                };
                TextView textName = new TextView(Context);
                // Reads like "Name (C) | 12", where 12 is the rookie's overall rank among all
                // rookies, not its place within the region.
                textName.Text = rookie.FirstName + " " + rookie.LastName + " (" + rookie.Position + ") | " + (rookieList.IndexOf(rookie) + 1);


                layoutBack.AddView(textName);
                rookieLayout.AddView(layoutBack);
            }
            return rookieLayout;
        }

        /// <summary>
        /// Forwards to BuildAssignement with the given scout.
        /// </summary>
        private void ScoutAssignement_Click(object sender, EventArgs e, Scout s, LinearLayout layout)
        {
            BuildAssignement(s);
        }

        private void Info_Click(object sender, EventArgs e, Scout s)
        {

        }
    }
}
