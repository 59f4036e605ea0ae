/*
 * Shows one team's players in a sortable table and lets the user switch teams through a dialog.
 * The selected team lives in the static LayoutFactory.LastEditPlayerTeam, so it carries over
 * between instances. The constructor sets a starting team. Build then clears the fragment and
 * fills three parallel lists (rows, player IDs and motivation colours) for that team. It wraps the
 * table in a backdrop and wires two handlers: a row tap opens the create-player screen, and the
 * dialog's positive button changes the team and calls Build again on the same parent layout.
 */
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Android.Graphics.Color;

namespace DesignLibrary_Tutorial.Views
{
    public class EditPlayerView
    {
        private float DP { get; set; }
        private LinearLayout Layout { get; set; }
        private Android.Content.Context Context { get; set; }
        private View View { get; set; }
        private DesignLibrary_Tutorial.Material.FlatDialog Dialog { get; set; }
        private List<Team>TeamList { get; set; }
        /// <summary>
        /// When true, the team dialog stays closed, the screen always starts on the user's team,
        /// and tapped rows are looked up in the full league skater and goalie lists rather than the
        /// custom ones.
        /// </summary>
        private bool InGame { get; set; }

        public EditPlayerView(View view, bool inGame)
        {
            InGame = inGame;
            // In game, any team chosen earlier is overwritten by the user's team.
            if (InGame)
                LayoutFactory.LastEditPlayerTeam = Link.UserTeam;
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;

            // EmergencyLoad runs first so that League.TeamList can be read on the next line.
            if(League.TeamList == null)
                Link.EmergencyLoad();
            // Teams are sorted by city, and this order also fixes the team positions in the
            // dialog, offset by two.
            TeamList = League.TeamList.OrderBy(x => x.City).ToList();

            // With no earlier selection, the screen falls back to the first team by city.
            if (LayoutFactory.LastEditPlayerTeam == null)
                LayoutFactory.LastEditPlayerTeam = TeamList.First(); 
        }
        public static void Reset()
        {
        }
        
        public void Build(LinearLayout layout)
        {
            // Dialog entries: index 0 is Free Agent, 1 is Prospect, and TeamList[i] sits at i + 2.
            var items = new List<string>();
            items.Add("Free Agent");
            items.Add("Prospect");
            foreach (var t in TeamList)
            {
                items.Add(t.City + " " + t.Name);
            }

            LayoutFactory.ClearFragment1(View);

            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            var l = new LinearLayout(Context);

            // Kept in step: row i of list belongs to the player whose ID is playerid[i] and whose
            // colour is color[i].
            var list = new List<String[]>();
            var playerid = new List<int>();
            var color = new List<Color>();

            DesignLibrary_Tutorial.Material.ResponsiveDataTable rdt = new DesignLibrary_Tutorial.Material.ResponsiveDataTable(Context);
            rdt.TextSize = 12;
            // For any team ID except 150, the team's skaters are listed first, then its goalies,
            // each group sorted by last name. For ID 150, the generated rookies are listed
            // instead.
            if (LayoutFactory.LastEditPlayerTeam.ID != 150)
            {
                foreach (Skater p in League.GetCustomSkaterList().Where(x => x.TeamID == LayoutFactory.LastEditPlayerTeam.ID).OrderBy(x => x.LastName))
                {
                    // Cells follow the header order. The name is the first initial plus the last
                    // name, e.g. "J. Smith". A player with no contract shows "0" years and "$0M".
                    list.Add(new String[] { p.FirstName[0].ToString() + ". " + p.LastName, p.Age.ToString(), p.Position.ToString(), p.Overall.ToString(), p.PlayerType.ToString(), p.GetPotentialString(), p.Contract != null ? p.Contract.Lenght.ToString() : "0", p.Contract != null ? Conv.ToString(p.Contract.Salary) : "$0M" });
                    playerid.Add(p.ID);
                    color.Add(Link.GetMotivationColor(p.Motivation));
                }
                foreach (Goalie g in League.GetCustomGoalieList().Where(x => x.TeamID == LayoutFactory.LastEditPlayerTeam.ID).OrderBy(x => x.LastName))
                {
                    list.Add(new String[] { g.FirstName[0].ToString() + ". " + g.LastName, g.Age.ToString(), g.Position.ToString(), g.Overall.ToString(), g.PlayerType.ToString(), g.GetPotentialString(), g.Contract != null ? g.Contract.Lenght.ToString() : "0", g.Contract != null ? Conv.ToString(g.Contract.Salary) : "$0M" });
                    playerid.Add(g.ID);
                    color.Add(Link.GetMotivationColor(g.Motivation));
                }
            }
            else
            {
                foreach (Rookie r in League.GetCustomGeneratedRookieList().OrderBy(x => x.LastName))
                {
                    list.Add(new String[] { r.FirstName[0].ToString() + ". " + r.LastName, r.Age.ToString(), r.Position.ToString(), r.Overall.ToString(), r.PlayerType.ToString(), r.GetPotentialString(), r.Contract != null ? r.Contract.Lenght.ToString() : "0", r.Contract != null ? Conv.ToString(r.Contract.Salary) : "$0M" });
                    playerid.Add(r.ID);
                    color.Add(Link.GetMotivationColor(r.Motivation));
                }
            }

            // The player IDs are stored with the rows so that the tapped row index e can be turned
            // back into a player ID.
            var sl = new StringList(list);
            sl.SetId(playerid);

            rdt.Holder = sl;
            // Passes column index 5 (POTENTIAL) together with one motivation colour per row.
            rdt.AddChip(5, color);
            rdt.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center};
            rdt.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.Header = new string[] { "NAME", "AGE", "POS", "OVR", "TYPE", "POTENTIAL", "YL", "SALARY" };
            // One width per column, eight in all, matching Header.
            rdt.Width = new int[] { 110, 35, 35, 35, 40, 100, 35, 75 };

            // e is the tapped row index. Outside the game, the search runs through custom skaters,
            // then custom goalies, then generated rookies, and the final First throws if no rookie
            // has that ID.
            rdt.ItemClick += (sender, e) =>
            {
                if(InGame)
                {
                    Player s = League.SkaterList.FirstOrDefault(x => x.ID == rdt.Holder.Id[e]);
                    if (s == null)
                        s = League.GoalieList.FirstOrDefault(x => x.ID == rdt.Holder.Id[e]);
                    MainActivity.ActivePage = Enum.Page.InGameCreatePlayer;
                    LayoutFactory.GetCreatePlayer(View, s, null, InGame);
                }
                else
                {
                    Player p = League.GetCustomSkaterList().FirstOrDefault(x => x.ID == rdt.Holder.Id[e]);
                    if (p == null)
                        p = League.GetCustomGoalieList().FirstOrDefault(x => x.ID == rdt.Holder.Id[e]);
                    Rookie r = null;
                    if (p == null)
                        r = League.GetCustomGeneratedRookieList().First(x => x.ID == rdt.Holder.Id[e]);

                    MainActivity.ActivePage = Enum.Page.CreatePlayer;
                    LayoutFactory.GetCreatePlayer(View, p, r, InGame);
                }
            };
            rdt.Build(l);
            // SetOrder attaches to the header cells by position 0 to 7, so it relies on the Header
            // layout set above.
            SetOrder(rdt);

            var backdrop = new DesignLibrary_Tutorial.Material.Backdrop(Context, l, null, null);
            backdrop.Title = LayoutFactory.LastEditPlayerTeam.City;
            backdrop.IsCustomIcon = true;
            backdrop.CustomFrontIcon = InGame ? "" : "filter_list";
            backdrop.Build(Layout);
            // The header takes element 1 of the team's colour array.
            backdrop.SetHeaderColor(Link.GetTeamColor(LayoutFactory.LastEditPlayerTeam.ID)[1]);
            backdrop.FrontTitle.SetTextColor(Color.White);
            backdrop.FrontTitle.SetTypeface(backdrop.FrontTitle.Typeface, Android.Graphics.TypefaceStyle.Bold);

            var index = 0;
            // Preselects the current team in the dialog. For example, the third team by city has
            // TeamList index 2, so it becomes item 4.
            if (LayoutFactory.LastEditPlayerTeam.ShortCity == "FA")
                index = 0;
            else if (LayoutFactory.LastEditPlayerTeam.ShortCity == "PO")
                index = 1;
            else
                index = TeamList.IndexOf(LayoutFactory.LastEditPlayerTeam) + 2;
            // A fresh dialog is created on every Build and seeded with the current team's index.
            Dialog = new DesignLibrary_Tutorial.Material.FlatDialog(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, View, items, index, "Select A Team");
            // Outside the game, tapping the header opens the team dialog. In game, the tap does
            // nothing and the front icon is left empty.
            backdrop.HeaderContainer.Click += delegate
            {
                if (!InGame)
                    Dialog.Show();
            };
            Dialog.Positive.Click += delegate
            {
                // Reverses the item mapping; for example, SelectedIndex 4 selects TeamList[2].
                if (Dialog.SelectedIndex == 0)
                    LayoutFactory.LastEditPlayerTeam = Link.FreeAgentTeam;
                else if (Dialog.SelectedIndex == 1)
                    LayoutFactory.LastEditPlayerTeam = Link.ProspectTeam;
                else
                    LayoutFactory.LastEditPlayerTeam = TeamList[Dialog.SelectedIndex - 2];
                // Rebuilding redraws the whole screen for the new team, starting with
                // ClearFragment1.
                Build(layout);
            };
            // The finished view is attached to the caller's layout only after all handlers are
            // wired.
            layout.AddView(Layout);
        }

        /// <summary>
        /// Makes each header cell sort its own column and tells OrderBy how to compare it: names,
        /// plain numbers, strings, potential text, or salary.
        /// </summary>
        private static void SetOrder(DesignLibrary_Tutorial.Material.ResponsiveDataTable rdt)
        {
            // One flag per column, in header order: false for NAME and true for the other seven.
            rdt.OrderArray = new bool[] { false, true, true, true, true, true, true, true };

            rdt.HeaderLayout.GetChildAt(0).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Name, 0);
            };
            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 1);
            };
            rdt.HeaderLayout.GetChildAt(2).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 2);
            };
            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 3);
            };
            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.String, 4);
            };
            rdt.HeaderLayout.GetChildAt(5).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Potential, 5);
            };
            rdt.HeaderLayout.GetChildAt(6).Click += (sender, e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 6);
            };
            rdt.HeaderLayout.GetChildAt(7).Click += (sender, e) =>
            {
                // SALARY gets its own ordering because its cells are formatted strings such as
                // "$0M" rather than plain numbers.
                rdt.OrderBy(Enum.Order.Salary, 7);
            };
        }
    }
}
