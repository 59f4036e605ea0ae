/*
 * Draws two secondary pages into fragment1 after ClearFragment1. The first lists players similar
 * to one player. The second compares a skater's season stats with the best of his position group.
 * Both pages read Link's skater lists, set the toolbar text and open PlayerCardActivity through
 * OpenPlayerCard. The finder hands its rows to a ResponsiveDataTable through a StringList whose
 * IDs are kept in the same order as the rows, so a clicked row index maps back to its player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        //The players that look like this one: same position, about the same overall
        public static void GetPlayerFinder(View view, Player player)
        {
            // The finder always counts as a secondary page, while the radar takes this from its
            // caller.
            MainActivity.SecondaryPageOpen = true;
            ClearFragment1(view);
            MainActivity.SetToolbarText("Like " + player.LastName);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);

            // A player is similar when he has the same position and an overall within 2 either
            // way, and is not the player himself; for overall 80 that keeps 78 to 82. Results are
            // sorted by overall gap, then age gap, and capped at 50.
            List<Player> similar = Link.SkaterList.Cast<Player>().Concat(Link.GoalieList)
                .Where(x => x.ID != player.ID && x.Position == player.Position && Math.Abs(x.Overall - player.Overall) <= 2)
                .OrderBy(x => Math.Abs(x.Overall - player.Overall)).ThenBy(x => Math.Abs(x.Age - player.Age))
                .Take(50).ToList();

            // When no player matches, the placeholder from GetNothingYet is shown and no table is
            // built.
            if (similar.Count == 0)
            {
                GetNothingYet(layout, view);
                return;
            }

            var rows = new List<string[]>();
            var ids = new List<int>();
            var chips = new List<Color>();
            foreach (Player p in similar)
            {
                Team team = Link.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                // Fields follow the header order. A TeamID found in no team of TeamList is shown
                // as "FA".
                rows.Add(new string[] { p.ShortFirstName + p.LastName, team == null ? "FA" : team.ShortCity, p.Age.ToString(), p.Position.ToString(), p.Overall.ToString(), p.GetPotentialString() });
                ids.Add(p.ID);
                chips.Add(Link.GetMotivationColor(p.Motivation));
            }

            StringList holder = new StringList(rows);
            // The IDs are added in the same order as the rows, so holder.Id[e] in the click
            // handlers is the player of row e.
            holder.SetId(ids);

            ResponsiveDataTable table = new ResponsiveDataTable(view.Context) { TextSize = 12 };
            table.Holder = holder;
            // The motivation colours are attached as chips to column index 5, which is POT in the
            // header.
            table.AddChip(5, chips);
            table.Header = new string[] { "NAME", "TEAM", "AGE", "POS", "OVR", "POT" };
            table.Width = new int[] { 120, 50, 40, 40, 40, 100 };
            table.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.ContentGravity = table.HeaderGravity;
            // A click and a long click both open the player card.
            table.ItemClick += (sender, e) => OpenPlayerCard(view.Context, holder.Id[e]);
            table.ItemLongClick += (sender, e) => OpenPlayerCard(view.Context, holder.Id[e]);
            table.Build(layout);
        }

        //The season of a skater against the best of his position in the league, stat by stat
        public static void GetPlayerRadar(View view, Skater skater, bool playoff, bool secondaryPage)
        {
            MainActivity.SecondaryPageOpen = secondaryPage;
            ClearFragment1(view);
            MainActivity.SetToolbarText(skater.FirstName + " " + skater.LastName);
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            Context context = view.Context;
            float dp = context.Resources.DisplayMetrics.Density;

            LinearLayout ratings = new LinearLayout(context);
            ratings.Orientation = Orientation.Horizontal;
            ratings.WeightSum = 3;
            ratings.SetPadding(0, Convert.ToInt32(10 * dp), 0, Convert.ToInt32(10 * dp));
            // Three rings (OVR, OFF, DEF) each sit in a weight-1 column of a row with WeightSum 3,
            // and the rating itself is passed as the ring's percent.
            foreach (var rating in new[] { Tuple.Create("OVR", skater.Overall), Tuple.Create("OFF", skater.Offense), Tuple.Create("DEF", skater.Defense) })
            {
                LinearLayout column = new LinearLayout(context);
                column.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 1);
                column.SetGravity(GravityFlags.Center);
                new CircularProgressBar(view, column, rating.Item2, rating.Item1, new Color(82, 178, 2), Color.Gray, 55, true);
                ratings.AddView(column);
            }
            layout.AddView(ratings);

            // The same selector, playoff or regular season, is applied to the skater and to every
            // compared skater, so both sides use the same kind of stats.
            Func<Skater, SkaterStats> season = x => playoff ? x.YearPOStats : x.GetThisYearStats();
            SkaterStats stats = season(skater);
            // With no stats or zero games played, a message replaces the bars.
            if (stats == null || stats.GamePlayed == 0)
            {
                TextView none = new TextView(context);
                none.Text = skater.LastName + " has not played yet" + (playoff ? " in the playoffs" : " this season");
                none.Gravity = GravityFlags.Center;
                layout.AddView(none);
            }
            else
            {
                // Defensemen are compared with defensemen, and any other skater with every skater
                // whose position is not D; skaters without games are dropped.
                bool defense = skater.Position == Position.D;
                List<SkaterStats> others = Link.SkaterList.Where(x => (x.Position == Position.D) == defense)
                    .Select(season).Where(x => x != null && x.GamePlayed > 0).ToList();
                var lines = new List<Tuple<string, Func<SkaterStats, int>>>
                {
                    Tuple.Create<string, Func<SkaterStats, int>>("Goals", x => x.Goal),
                    Tuple.Create<string, Func<SkaterStats, int>>("Assists", x => x.Assist),
                    Tuple.Create<string, Func<SkaterStats, int>>("Points", x => x.Point),
                    Tuple.Create<string, Func<SkaterStats, int>>("Shots", x => x.Shot),
                    Tuple.Create<string, Func<SkaterStats, int>>("+/-", x => x.PlusMinus),
                    Tuple.Create<string, Func<SkaterStats, int>>("PIM", x => x.PIM)
                };
                foreach (var line in lines)
                {
                    int best = others.Max(line.Item2);
                    // The lower bound is capped at 0, so it only goes below zero for a negative
                    // stat such as +/-. For example, best 40 goals and value 10 give 25. For +/-
                    // with best 20, worst -10 and value 5, the bar is 15*100/30 = 50. If best
                    // equals worst, the bar is 100.
                    int worst = Math.Min(0, others.Min(line.Item2));
                    int value = line.Item2(stats);
                    int percent = best == worst ? 100 : (value - worst) * 100 / (best - worst);
                    // The bar's label shows the skater's value against the best value of the
                    // group.
                    new LinearProgressBar(context, layout, percent, Link.PrimaryColor, line.Item1, value + " / " + best);
                }
            }

            LinearLayout buttonLayout = new LinearLayout(context);
            buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            buttonLayout.SetGravity(GravityFlags.Right);
            // The PLAYER CARD button is right-aligned, with 10 dp of space above and to its right.
            buttonLayout.SetPadding(0, Convert.ToInt32(10 * dp), Convert.ToInt32(10 * dp), 0);
            MaterialButton card = new MaterialButton("playerRadarCard", context);
            card.SetBackgroundColor(Link.PrimaryColor);
            card.SetText("PLAYER CARD");
            card.Build(buttonLayout);
            card.Button.Click += delegate { OpenPlayerCard(context, skater.ID); };
            layout.AddView(buttonLayout);
        }

        /// <summary>
        /// The player ID is passed as a string under PlayerCardActivity.ID.
        /// </summary>
        private static void OpenPlayerCard(Context context, int playerId)
        {
            Intent intent = new Intent(context, typeof(PlayerCardActivity));
            intent.PutExtra(PlayerCardActivity.ID, playerId.ToString());
            context.StartActivity(intent);
        }
    }
}
