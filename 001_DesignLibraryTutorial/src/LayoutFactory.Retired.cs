/*
 * Builds the retired-players screen and filters the draft list by round, both as static helpers on
 * the shared LayoutFactory. GetRetired turns Link.RetiredList into rows for a ResponsiveDataTable,
 * with skaters first and then goalies. It keeps player IDs and team icons in lists that run
 * parallel to those rows, and places the table inside a Backdrop in the frag1 layout.
 * SetRetiredOrder runs last and wires header taps to column sorting. ChangeRound cuts the draft
 * adapter's rows down to one round and updates the round labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Column 0 of each draft row holds the overall pick number, and dividing it by the team
        /// count gives its round. With 32 teams, round 2 keeps picks 33 (1.03) through 64 (2.0).
        /// </summary>
        static void ChangeRound(int round)
        {
            var pick = TheDraft.Pick;
            // Round 8 is shown as round 7, with the pick label set to the league's team count.
            if (round == 8)
            {
                round = 7;
                pick = League.TeamList.Count;
            }

            var ldt = (DraftListView) ListViewDraft.Adapter;
            List<string[]> d;
            // Round 1 has no lower bound, so any pick number up to the team count, zero included,
            // falls into it.
            if (round == 1)
                d = ldt.Data.Where(x => (float) Convert.ToInt32(x[0]) / (float) Link.TeamList.Count <= round).ToList();
            else
                d = ldt.Data.Where(x =>
                    (float) Convert.ToInt32(x[0]) / (float) Link.TeamList.Count <= round &&
                    (float) Convert.ToInt32(x[0]) / (float) Link.TeamList.Count > round - 1).ToList();
            // The filtered list replaces mItems, and the adapter is then assigned back to
            // ListViewDraft.
            ldt.mItems = d;
            ListViewDraft.Adapter = ldt;
            RoundPick.Text = "Round " + round + " | Pick " + pick;
            RoundSelection.SetText(round + Lang.GetNumberSuffix(round) + " ROUND");
        }

        /// <summary>
        /// Holds the table made by the last GetRetired call; both click handlers read row IDs from
        /// its Holder.
        /// </summary>
        public static ResponsiveDataTable RetiredDataTable { get; set; }
        public static Backdrop RetiredBackdrop { get; set; }
        public static TextView CalendarTeamStats { get; set; }

        public static void GetRetired(View view)
        {
            // When the error screen applies, it is shown and none of the layout is built.
            if(ShouldShowErrorActivity(view)) {
                InitialiseErrorActivity();
                return;
            }
            ResetErrorActivity();
            
            MainActivity.SecondaryPageOpen = false;
            ClearFragment1(view);
            var l1 = view.FindViewById<LinearLayout>(Resource.Id.frag1);
            var dp = view.Context.Resources.DisplayMetrics.Density;
            var l = new LinearLayout(view.Context);
            l.SetBackgroundColor(Android.Graphics.Color.Blue);
            var data = new List<string[]>();
            var id = new List<int>();
            var icons = new List<Android.Net.Uri>();
            RetiredDataTable = new ResponsiveDataTable(view.Context);
            RetiredDataTable.TextSize = 12;
            // tm is never assigned in this method, so the backdrop title is always "League" and
            // its header colour comes from FreeAgentTeam.
            Team tm = null;

            // Skaters are sorted by career points, highest first, with ties broken by overall
            // rating.
            foreach (Skater s in from x in Link.RetiredList where x.Position != Position.G orderby ((Skater) x).CareerStats.Sum(y => y.Point) descending, x.Overall descending select x)
            {
                var city = "";
                // A player whose TeamID matches no team gets an empty city and a null icon, which
                // keeps the icon list aligned with the data rows.
                var t = Link.TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                if (t != null)
                    city = t.OriginalShortCity;
                var plusminus = s.CareerStats.Sum(y => y.PlusMinus);
                var rtt = plusminus.ToString();
                // Zero and positive totals get a "+" prefix, so zero shows as "+0".
                if (plusminus >= 0) rtt = "+" + plusminus;
                data.Add(new[] { city, " " + s.ShortFirstName + s.LastName, s.Position.ToString(), s.Overall.ToString(),
                    s.CareerStats.Sum(y => y.GamePlayed).ToString(),
                    s.CareerStats.Sum(y => y.Goal).ToString(),
                    s.CareerStats.Sum(y => y.Assist).ToString(),
                    s.CareerStats.Sum(y => y.Point).ToString(),
                    rtt
                });
                id.Add(s.ID);
                icons.Add(t == null ? null : Link.GetSmallUriFromShortCity(t.ID));
            }

            // Goalies follow the skaters, sorted by career wins and then overall rating, and share
            // the same data, id and icons lists.
            foreach (Goalie s in from x in Link.RetiredList
                where x.Position == Position.G orderby ((Goalie) x).CareerStats.Sum(y => y.Win) descending, x.Overall descending select x)
            {
                float goalAgainst = s.CareerStats.Sum(x => x.GoalAgainst);
                float TOI = s.CareerStats.Sum(x => x.TOI);
                float shot = s.CareerStats.Sum(x => x.Shot);
                float save = s.CareerStats.Sum(x => x.Save);
                // TOI is divided by 60 to give game-length units: 120 goals against over 6000 TOI
                // gives 120 / 100 = 1.20. Zero TOI shows 0.00.
                var gaa = TOI > 0 ? (goalAgainst / (TOI / 60.0f)) : 0;
                // 900 saves on 1000 shots gives 0.900. With no saves the value is 0.
                var svp = save > 0 ? (save / shot) : 0;
                var city = "";
                var t = Link.TeamList.FirstOrDefault(x => x.ID == s.TeamID);
                if (t != null)
                    city = t.OriginalShortCity;
                // Goalie rows also have nine cells, but without a position column. The cells are
                // OVR, GP, W, GAA, SV%, SO and an empty last cell, all under the skater header.
                data.Add(new[]{city, " " + s.ShortFirstName + s.LastName, s.Overall.ToString(),
                    s.CareerStats.Sum(y => y.GamePlayed).ToString(),
                    s.CareerStats.Sum(y => y.Win).ToString(),
                    gaa.ToString("0.00"),
                    svp.ToString("0.000"),
                    s.CareerStats.Sum(y => y.Shutout).ToString(),
                    ""
                });
                id.Add(s.ID);
                icons.Add(t == null ? null : Link.GetSmallUriFromShortCity(t.ID));
            }

            // data and id are index-aligned, so row e's player ID is Holder.Id[e].
            var sl = new StringList(data);
            sl.SetId(id);
            RetiredDataTable.Holder = sl;
            RetiredDataTable.AddIcon(1, icons, 50, 50);
            RetiredDataTable.HeaderGravity = new[]{GravityFlags.Left, GravityFlags.Left, GravityFlags.Center,
                GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,GravityFlags.Center};
            RetiredDataTable.ContentGravity = new[]{GravityFlags.Left, GravityFlags.Left, GravityFlags.Center,
                GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center,GravityFlags.Center};
            RetiredDataTable.Header = new[] { "", " NAME", "POS", "OVR", "GP", "G", "A", "P", "+/-" };
            RetiredDataTable.Width = new[] { 0, 135, 60, 35, 35, 35, 35, 35, 35 };
            // A long press and a normal tap do the same thing: they open PlayerCardActivity with
            // the row's player ID as extra "0".
            RetiredDataTable.ItemLongClick += (sender, e) =>
            {
                var k = new Intent(view.Context, typeof(PlayerCardActivity));
                k.PutExtra("0", RetiredDataTable.Holder.Id[e]
                    .ToString());
                view.Context.StartActivity(k);
            };
            RetiredDataTable.ItemClick += (sender, e) =>
            {
                var k = new Intent(view.Context, typeof(PlayerCardActivity));
                k.PutExtra("0", RetiredDataTable.Holder.Id[e]
                    .ToString());
                view.Context.StartActivity(k);
            };
            RetiredDataTable.Build(l);
            // Drops any row whose name cell contains "First Name".
            RetiredDataTable.FilterBy(x => !x[(int) Enum.Order.Name].Contains("First Name"));
            var calTeam = new LinearLayout(view.Context);
            calTeam.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            calTeam.Orientation = Orientation.Vertical;
            GetRetiredFilter(view, calTeam);
            RetiredBackdrop = new Backdrop(view.Context, l, null, calTeam);
            RetiredBackdrop.Title = tm == null ? "League" : tm.City;
            RetiredBackdrop.IsCustomIcon = true;
            RetiredBackdrop.CustomFrontIcon = "filter_list";
            RetiredBackdrop.SetHeaderColor(Link.GetTeamColor((tm ?? Link.FreeAgentTeam).ID)[1]);
            RetiredBackdrop.FrontTitle.SetTextColor(Android.Graphics.Color.White);
            RetiredBackdrop.FrontTitle.SetTypeface(RetiredBackdrop.FrontTitle.Typeface, Android.Graphics.TypefaceStyle.Bold);
            RetiredBackdrop.Build(l1);
            SetRetiredOrder(RetiredDataTable, true);
        }

        /// <summary>
        /// Header child n sorts column n. The skater flag changes the sort mode for columns 2, 4
        /// and 5, and only skaters get the handler on child 7. The header children at indexes 1 to
        /// 7 must exist before this runs.
        /// </summary>
        static void SetRetiredOrder(ResponsiveDataTable rdt, bool skater)
        {
            rdt.OrderArray = new[]{false, false, true, true, true, true, true, true};
            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) => rdt.OrderBy(Enum.Order.Name, 1);
            rdt.HeaderLayout.GetChildAt(2).Click += (sender, e) => rdt.OrderBy(skater ? Enum.Order.Overall : Enum.Order.Number, 2);
            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) => rdt.OrderBy(Enum.Order.Number, 3);
            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) => rdt.OrderBy(skater ? Enum.Order.Number : Enum.Order.Overall, 4);
            rdt.HeaderLayout.GetChildAt(5).Click += (sender, e) => rdt.OrderBy(skater ? Enum.Order.Number : Enum.Order.Overall, 5);
            rdt.HeaderLayout.GetChildAt(6).Click += (sender, e) => rdt.OrderBy(Enum.Order.Number, 6);
            if (skater) rdt.HeaderLayout.GetChildAt(7).Click += (sender, e) => rdt.OrderBy(Enum.Order.PlusMinus, 7);
        }
    }
}
