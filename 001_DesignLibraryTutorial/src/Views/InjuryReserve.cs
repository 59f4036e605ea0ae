/*
 * Build clears fragment1 and gathers the user's skaters and goalies that are injured or on the
 * reserve, sorted by last name. It fills three lists in step, by index: table rows, player IDs and
 * injury colours. A touch on a row toggles the player's reserve flag and calls Build again, so the
 * whole table is rebuilt from current data. A long touch opens the player's card through the ID
 * stored for that row.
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
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial.Views
{
    // The user's injured players: what they suffer from, when they come back, and whether they are on the injury reserve
    // (off the roster, their cap hit set aside). Touching a player puts him on the reserve or brings him back.
    public class InjuryReserve
    {
        private View View { get; set; }
        private Context Context { get; set; }
        private float DP { get; set; }

        public InjuryReserve(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        public void Build()
        {
            LayoutFactory.ClearFragment1(View);
            LinearLayout fragment1 = View.FindViewById<LinearLayout>(Resource.Id.fragment1);

            // Skaters are cast to Player so they can be concatenated with goalies. Players on the
            // reserve are kept even after they heal.
            List<Player> injured = Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && (x.IsInjured() || x.OnInjuryReserve)).Cast<Player>()
                .Concat(Link.GoalieList.Where(x => x.TeamID == Link.UserTeamID && (x.IsInjured() || x.OnInjuryReserve)))
                .OrderBy(x => x.LastName).ToList();

            // With no such player, only the "nothing yet" view is shown and no table is built.
            if (injured.Count == 0)
            {
                LayoutFactory.GetNothingYet(fragment1, View);
                return;
            }

            var rows = new List<string[]>();
            var ids = new List<int>();
            var gravityColors = new List<Color>();
            foreach (Player player in injured)
            {
                // The last injury in the list is treated as the current one. A healed player on
                // the reserve gets null, shown as "Healthy" with 0 days.
                var injury = player.IsInjured() ? player.Injuries.Last() : null;
                rows.Add(new string[]
                {
                    player.ShortFirstName + player.LastName,
                    player.Position.ToString(),
                    player.Overall.ToString(),
                    injury == null ? "Healthy" : injury.Type.ToString(),
                    injury == null ? "0" : (injury.Recovery - injury.GetTimeLeft(Link.Today.Date)).ToString(),
                    player.OnInjuryReserve ? "IR" : "ROSTER"
                });
                ids.Add(player.ID);
                gravityColors.Add(Link.GetMotivationColor(injury == null ? Hockey_Legacy_2.Enumerable.Motivation.None : injury.Gravity));
            }

            StringList holder = new StringList(rows);
            // Row index e maps to holder.Id[e], which lets the click handlers find the player
            // behind a row.
            holder.SetId(ids);

            ResponsiveDataTable table = new ResponsiveDataTable(Context) { TextSize = 12 };
            table.Holder = holder;
            // Column 3 is INJURY; its chips take the colour for each injury's Gravity.
            table.AddChip(3, gravityColors);
            table.Header = new string[] { "NAME", "POS", "OVR", "INJURY", "DAYS", "STATUS" };
            table.Width = new int[] { 120, 40, 40, 90, 45, 70 };
            table.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            table.ContentGravity = table.HeaderGravity;
            table.ItemClick += (sender, e) =>
            {
                Player player = injured.First(x => x.ID == holder.Id[e]);
                // A player who is neither injured nor on the reserve cannot be moved.
                if (!player.OnInjuryReserve && !player.IsInjured())
                    return;
                player.OnInjuryReserve = !player.OnInjuryReserve;
                // The rebuild re-queries the lists. A healed player taken off the reserve no
                // longer matches the filter and drops out of the table.
                Build();
            };
            table.ItemLongClick += (sender, e) =>
            {
                var intent = new Intent(Context, typeof(PlayerCardActivity));
                // The ID goes as a string because PlayerCardActivity reads it with GetStringExtra.
                intent.PutExtra(PlayerCardActivity.ID, holder.Id[e].ToString());
                Context.StartActivity(intent);
            };

            TextView explanation = new TextView(Context);
            explanation.Text = "Touch a player to move him to or from the injury reserve, hold him to see his card.";
            explanation.SetTypeface(Typeface.Default, TypefaceStyle.Italic);
            explanation.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));
            fragment1.AddView(explanation);

            table.Build(fragment1);
        }
    }
}
