/*
 * Builds two pages of the app: a playoff statistics table and a trophy list. GetPlayoffStats turns
 * every player with playoff games into a row of strings, puts the rows and their ids into a
 * ResponsiveDataTable, and places that table on the front of a Backdrop whose back holds the
 * filter controls. It writes the table, backdrop and active position and team into static
 * properties of the partial class, which its click handlers read later. GetTrophy stacks section
 * headers, trophy cards and a banner in a fixed order. Both start with the same error check and
 * clear the page before drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Model;
using Hockey_Legacy_2.Trophies;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Helpers;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using Hockey_Legacy_2;
using Android.Graphics;
using Android.Gms.Ads;
using TabLayout = Android.Support.Design.Widget.TabLayout;
using Android.Graphics.Drawables;
using Firebase.Analytics;
using Firebase.Storage;
using Android.Net;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        public static void GetPlayoffStats(View view)
        {
            // When the error check passes, the method stops here and draws nothing; otherwise any
            // error state left from an earlier call is reset.
            if (ShouldShowErrorActivity(view))
            {
                InitialiseErrorActivity();
                return;
            }
            else
                ResetErrorActivity();

            // Marks the shown page as a top-level one; the row click handler sets this flag back
            // to true before it opens the radar.
            MainActivity.SecondaryPageOpen = false;

            ClearFragment1(view);
            LinearLayout pageContent = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            float dp = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout fragment = new LinearLayout(view.Context);

            // Six position flags with the first one set, so the table starts on skaters; both
            // click handlers read the first flag to tell whether a row id is a skater or a goalie
            // id.
            PlayerStatsActivePosition = new bool[] { true, false, false, false, false, false };
            PlayerStatsActiveTeam = Link.UserTeam.City + " " + Link.UserTeam.Name;
            // If no team matches the joined city and name, team stays null: the title becomes
            // "League" and the header uses the free agent team's colour.
            Team team = Link.TeamList.FirstOrDefault(x => x.City + " " + x.Name == PlayerStatsActiveTeam);

            // The rows, Ids and Uris lists grow in step, one entry per player, so index i in each
            // refers to the same player.
            List<string[]> playoffStatsRows = new List<string[]>();
            List<int> Ids = new List<int>();
            List<Android.Net.Uri> Uris = new List<Android.Net.Uri>();
            PlayerStatsDataTable = new ResponsiveDataTable(view.Context);
            PlayerStatsDataTable.TextSize = 12;

            string thisSeason = League.Year + "/" + (League.Year + 1);

            int rank = 0;
            // Skaters are ranked by playoff points, highest first, and only players with at least
            // one playoff game are listed; LINQ ordering is stable, so with points 10, 8, 8 the
            // tied players keep their list order and get ranks 2 and 3.
            foreach (Skater player in Link.SkaterList.Where(x => { return x.YearPOStats.GamePlayed > 0; }).OrderByDescending(x => { return x.YearPOStats.Point; }))
            {
                var stats = player.YearPOStats;
                var team1 = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);

                playoffStatsRows.Add(new string[]
                {
                    " " + ++rank,
                    player.ShortFirstName + player.LastName,
                    (team1 == null ? "FA" : team1.ShortCity),
                    (player.Position.ToString()),
                    (stats.GamePlayed.ToString()),
                    (stats.Goal.ToString()),
                    (stats.Assist.ToString()),
                    (stats.Point.ToString()),
                    (stats.Shot.ToString()),
                    ((stats.PlusMinus >= 0 ? "+" : "") + stats.PlusMinus.ToString()),
                    (player.GetAverageTOI(stats.TimeOnIce, stats.GamePlayed)),
                    (player.Rookie.ToString())
                });

                Ids.Add(player.ID);
                // A player without a team gets a null icon entry, so Uris stays the same length as
                // the rows.
                Uris.Add((team1 == null) ? null : Link.GetSmallUriFromShortCity(team1.ID));
            }

            // Ranks start again at 1 so goalies are numbered among themselves, ordered by playoff
            // wins.
            rank = 0;
            foreach (Goalie player in Link.GoalieList.Where(x => { return x.YearPOStats.GamePlayed > 0; }).OrderByDescending(x => { return x.YearPOStats.Win; }))
            {
                var stats = player.YearPOStats;
                var team1 = Link.TeamList.FirstOrDefault(x => x.ID == player.TeamID);

                // Goalie rows pad columns 8 to 10 with empty strings so every row has twelve
                // cells; the filter below relies on column 8 being empty for goalies.
                playoffStatsRows.Add(new string[]
                {
                    " " + ++rank,
                    player.ShortFirstName + player.LastName,
                    (team1 == null ? "FA" : team1.ShortCity),
                    (stats.GamePlayed.ToString()),
                    (stats.Win.ToString()),
                    (stats.GAA.ToString("0.00")),
                    (stats.SVS.ToString("0.000")),
                    (stats.Shutout.ToString()),
                    "",
                    "",
                    "",
                    (player.Rookie.ToString())
                });

                Ids.Add(player.ID);
                Uris.Add((team1 == null) ? null : Link.GetSmallUriFromShortCity(team1.ID));
            }

            StringList PlayerStatsList = new Helpers.StringList(playoffStatsRows);
            PlayerStatsList.SetId(Ids);
            PlayerStatsDataTable.Holder = PlayerStatsList;

            // Adds the team icons from Uris to column 1, at a size of 35 by 35.
            PlayerStatsDataTable.AddIcon(1, Uris, 35, 35);
            PlayerStatsDataTable.AddBoldRow(7);

            PlayerStatsDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            PlayerStatsDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };

            // The header matches the skater layout; the team and rookie columns get a blank header
            // and zero width, but their values stay in each row.
            PlayerStatsDataTable.Header = new string[] { " #", "NAME", "", "POS", "GP", "G", "A", "P", "S", "+/-", "ATOI", "" };
            PlayerStatsDataTable.Width = new int[] { 40, 135, 0, 40, 40, 40, 40, 40, 40, 40, 65, 0 };

            // Long pressing a row opens the player finder, looking the id up in the skater or
            // goalie list according to the first position flag.
            PlayerStatsDataTable.ItemLongClick += (r, x) =>
            {
                if (PlayerStatsActivePosition[0])
                    GetPlayerFinder(view, Link.GetSkater(PlayerStatsDataTable.Holder.Id[x]));
                else
                    GetPlayerFinder(view, Link.GetGoalie(PlayerStatsDataTable.Holder.Id[x]));
            };

            // A short tap opens the radar only while skaters are shown; for goalies it does
            // nothing.
            PlayerStatsDataTable.ItemClick += (r, x) =>
            {
                if (PlayerStatsActivePosition[0])
                {
                    MainActivity.SecondaryPageOpen = true;
                    GetPlayerRadar(view, Link.GetSkater(PlayerStatsDataTable.Holder.Id[x]), false, true);
                }
            };

            PlayerStatsDataTable.Build(fragment);

            // Keeps only rows whose column 8 holds a value other than "GP", so goalie rows, whose
            // column 8 is blank, are hidden at first.
            PlayerStatsDataTable.FilterBy(x => x[8] != "" && x[8] != "GP");

            SetPlayerStatsOrder(true);

            LinearLayout fragment2 = new LinearLayout(view.Context);
            fragment2.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            fragment2.Orientation = Android.Widget.Orientation.Vertical;

            GetPlayerStatsFilter(view, fragment2);

            LinearLayout ad = new LinearLayout(view.Context);
            GetBanner(view.Context, ad);

            // The table goes on the front and the filter panel on the back; the flag passed last,
            // like IsBackInfoShown, is true only when MainActivity.Pro is false.
            PlayerStatsBackdrop = new Backdrop(view.Context, fragment, ad, fragment2, MainActivity.Pro ? false : true);
            PlayerStatsBackdrop.Title = (team == null) ? "League" : team.City;
            PlayerStatsBackdrop.IsCustomIcon = true;
            PlayerStatsBackdrop.IsBackInfoShown = MainActivity.Pro ? false : true;
            PlayerStatsBackdrop.CustomFrontIcon = "filter_list";
            PlayerStatsBackdrop.SetHeaderColor(Link.GetTeamColor((team == null) ? Link.FreeAgentTeam.ID : team.ID)[1]);
            PlayerStatsBackdrop.FrontTitle.SetTextColor(Color.White);
            PlayerStatsBackdrop.FrontTitle.SetTypeface(PlayerStatsBackdrop.FrontTitle.Typeface, TypefaceStyle.Bold);

            // The table is built in either case, but with no rows the page shows the "nothing yet"
            // view instead of the backdrop.
            if (playoffStatsRows.Count() == 0)
                GetNothingYet(pageContent, view);
            else
                PlayerStatsBackdrop.Build(pageContent);
        }

        /// <summary>
        /// Fills the page's linearLayout container, not fragment1, with trophy cards; each card is
        /// appended to awardsContainer as it is created, so the order of these lines is the order
        /// on screen.
        /// </summary>
        public static void GetTrophy(View view)
        {
            if (ShouldShowErrorActivity(view))
            {
                InitialiseErrorActivity();
                return;
            }
            else
                ResetErrorActivity();

            MainActivity.SecondaryPageOpen = false;

            ClearFragment1(view);
            LinearLayout awardsContainer = view.FindViewById<LinearLayout>(Resource.Id.linearLayout);
            float dp = view.Context.Resources.DisplayMetrics.Density;

            LinearLayout TeamAward = new LinearLayout(view.Context);
            // Converts 15 dp to pixels through the screen density; at a density of 2.0 this is 30
            // px of left padding.
            TeamAward.SetPadding(Convert.ToInt32(15 * dp), 0, 0, 0);
            Block Block4 = new Block(view.Context, TeamAward, "Team Awards");
            awardsContainer.AddView(TeamAward);

            TrophyCard Lord = new TrophyCard(view.Context, awardsContainer, TrophyManagement.LC);
            // The banner is added right after the first card, so it sits between it and the next
            // card.
            GetBanner(view.Context, awardsContainer);
            TrophyCard President = new TrophyCard(view.Context, awardsContainer, TrophyManagement.P);
            TrophyCard AC = new TrophyCard(view.Context, awardsContainer, TrophyManagement.ESC);
            TrophyCard BC = new TrophyCard(view.Context, awardsContainer, TrophyManagement.WSC);

            // A new layout is needed for the second header, because the first one is already
            // inside awardsContainer.
            TeamAward = new LinearLayout(view.Context);
            TeamAward.SetPadding(Convert.ToInt32(15 * dp), 0, 0, 0);
            Block Block5 = new Block(view.Context, TeamAward, "Player Awards");
            awardsContainer.AddView(TeamAward);

            TrophyCard DF = new TrophyCard(view.Context, awardsContainer, TrophyManagement.DFA);
            TrophyCard GS = new TrophyCard(view.Context, awardsContainer, TrophyManagement.GSA);
            TrophyCard Mvp = new TrophyCard(view.Context, awardsContainer, TrophyManagement.MVP);
            TrophyCard RMvp = new TrophyCard(view.Context, awardsContainer, TrophyManagement.PMVP);
            TrophyCard Os = new TrophyCard(view.Context, awardsContainer, TrophyManagement.ODA);
            TrophyCard Ds = new TrophyCard(view.Context, awardsContainer, TrophyManagement.DDA);
            TrophyCard Op = new TrophyCard(view.Context, awardsContainer, TrophyManagement.OPA);
            TrophyCard Pa = new TrophyCard(view.Context, awardsContainer, TrophyManagement.PA);
            TrophyCard Ry = new TrophyCard(view.Context, awardsContainer, TrophyManagement.RYA);
            TrophyCard Gy = new TrophyCard(view.Context, awardsContainer, TrophyManagement.GYA);
        }

        /// <summary>
        /// These static properties keep their values between calls and are shared across the whole
        /// partial LayoutFactory class.
        /// </summary>
        public static Material.ResponsiveDataTable ContractResponsiveDataTable { get; set; }
        public static Backdrop ContractBackDrop { get; set; }

        public static string LastDayID { get; set; }
        public static bool IsContractUserTeam { get; set; }
    }
}
