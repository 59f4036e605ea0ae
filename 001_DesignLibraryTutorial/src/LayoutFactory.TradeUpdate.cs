/*
 * Builds and refreshes the trade screen from static state shared across the partial LayoutFactory
 * class: a position filter sheet, the two team header labels, the per-side trade card lists and
 * the value balance bar. UserPlayer/UserPick and CpuPlayer/CpuPick hold what each side offers,
 * TopTeam and Team are the two sides resolved from their selected indices, and TradeActivePosition
 * holds seven filter flags. Card handlers wired in TradeClearPlayerList remove an item, then call
 * GetTrade, TradeUpdateTeamInfo and TradeUpdateProgressValue in that order. The headers show
 * contracts out of 50 and cap space as they would stand after the pending trade.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Firebase.Storage;
using Android.Support.V4.View;
using Android.Gms.Ads;
using static Android.Views.View;
using Android.Graphics.Drawables;
using Xamarin.Essentials;
using static HLMCore.Link;
using Plugin.InAppBilling;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Builds the filter sheet into layout: a row with CLEAR and APPLY FILTERS buttons, a
        /// divider, then a "Position" label over two chip rows. Chip i is stored in TradeChips[i]
        /// and takes its initial state from TradeActivePosition[i], so indices 0 to 6 mean ALL, LW,
        /// C, RW, D, G, PICKS in both arrays. Both arrays need at least seven slots before this
        /// runs.
        /// </summary>
        private static void GetTradeListFilter(View view, LinearLayout layout)
        {
            var dip = view.Context.Resources.DisplayMetrics.Density;
            // Horizontal button row; WeightSum 1 with two children of width 0 and weight 0.5
            // splits it into equal halves.
            LinearLayout filter = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            };
            filter.SetPadding(20, 20, 20, 20);
            filter.Orientation = Orientation.Horizontal;
            filter.WeightSum = 1;
            filter.SetPadding(0, 0, 0, 20);

            LinearLayout clearLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f)
            };
            MaterialButton Clear = new MaterialButton("tradeSheetClear", view.Context);
            Clear.SetText("CLEAR");
            Clear.SetBackgroundColor(Link.ComplementaryColor);
            Clear.Build(clearLayout);

            LinearLayout goLayout = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f)
            };
            // Right gravity pushes APPLY FILTERS to the far edge of its half, while CLEAR sits at
            // the start of the left half.
            goLayout.SetGravity(GravityFlags.Right);
            MaterialButton Go = new MaterialButton("tradeSheetApply", view.Context);
            Go.SetText("APPLY FILTERS");
            Go.SetBackgroundColor(Link.ComplementaryColor);
            Go.Build(goLayout);
            filter.AddView(clearLayout);
            filter.AddView(goLayout);

            LinearLayout main = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            };
            main.Orientation = Orientation.Vertical;

            TextView TVposition = new TextView(view.Context)
            {
                Text = "Position"
            };
            TVposition.SetPadding(0, 20, 0, 0);
            TVposition.SetTextColor(Color.White);
            TVposition.Gravity = GravityFlags.Center;

            // First chip row holds ALL and the four skater positions; each chip is followed by a
            // vertical divider in the primary color.
            LinearLayout position = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            };
            (position.LayoutParameters as LinearLayout.LayoutParams).SetMargins(0, 0, 5, 0);
            position.SetGravity(GravityFlags.Center);
            position.Orientation = Orientation.Horizontal;
            Chip all = new Chip(view.Context);
            all.SetText("ALL");
            all.AccentBackgroundColor = Link.ComplementaryColor;
            all.AccentTextColor = Color.White;
            all.SetActive(TradeActivePosition[0]);
            all.Build(position);
            position.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[0] = all;

            Chip lw = new Chip(view.Context);
            lw.SetText("LW");
            lw.AccentBackgroundColor = Link.ComplementaryColor;
            lw.AccentTextColor = Color.White;
            lw.SetActive(TradeActivePosition[1]);
            lw.Build(position);
            position.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[1] = lw;

            Chip c = new Chip(view.Context);
            c.SetText("C");
            c.AccentBackgroundColor = Link.ComplementaryColor;
            c.AccentTextColor = Color.White;
            c.SetActive(TradeActivePosition[2]);
            c.Build(position);
            position.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[2] = c;

            Chip rw = new Chip(view.Context);
            rw.SetText("RW");
            rw.AccentBackgroundColor = Link.ComplementaryColor;
            rw.AccentTextColor = Color.White;
            rw.SetActive(TradeActivePosition[3]);
            rw.Build(position);
            position.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[3] = rw;

            Chip d = new Chip(view.Context);
            d.SetText("D");
            d.AccentBackgroundColor = Link.ComplementaryColor;
            d.AccentTextColor = Color.White;
            d.SetActive(TradeActivePosition[4]);
            d.Build(position);
            position.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[4] = d;

            // Second row holds G and PICKS, which the click handlers below treat as exclusive
            // choices rather than combinable skater positions.
            LinearLayout position2 = new LinearLayout(view.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            };
            (position2.LayoutParameters as LinearLayout.LayoutParams).SetMargins(0, 0, 5, 0);
            position2.SetGravity(GravityFlags.Center);
            position2.Orientation = Orientation.Horizontal;

            Chip g = new Chip(view.Context);
            g.SetText("G");
            g.AccentBackgroundColor = Link.ComplementaryColor;
            g.AccentTextColor = Color.White;
            g.Build(position2);
            g.SetActive(TradeActivePosition[5]);
            position2.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[5] = g;

            Chip p = new Chip(view.Context);
            p.SetText("PICKS");
            p.AccentBackgroundColor = Link.ComplementaryColor;
            p.AccentTextColor = Color.White;
            p.Build(position2);
            p.SetActive(TradeActivePosition[6]);
            position2.AddView(GetDivider(view, true, Link.PrimaryColor));
            TradeChips[6] = p;

            (all.TextView as View).Click += delegate (object sender, EventArgs e) 
            {
                // ALL is exclusive: it clears every other flag and unhighlights the other six
                // chips, then toggles its own flag. Example: with LW and C on, tapping ALL leaves
                // only index 0 true.
                TradeActivePosition[1] = false;
                TradeActivePosition[2] = false;
                TradeActivePosition[3] = false;
                TradeActivePosition[4] = false;
                TradeActivePosition[5] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[0] = !TradeActivePosition[0];
                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                p.SetActive(false);
            };
            (g.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // G follows the same rule as ALL: every other flag, including ALL and PICKS, is
                // cleared before index 5 is toggled.
                TradeActivePosition[1] = false;
                TradeActivePosition[2] = false;
                TradeActivePosition[3] = false;
                TradeActivePosition[4] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[5] = !TradeActivePosition[5];
                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                p.SetActive(false);
                all.SetActive(false);
            };
            (p.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // PICKS is also exclusive, toggling index 6 after clearing the other six flags.
                TradeActivePosition[1] = false;
                TradeActivePosition[2] = false;
                TradeActivePosition[3] = false;
                TradeActivePosition[4] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[5] = false;
                TradeActivePosition[6] = !TradeActivePosition[6];
                lw.SetActive(false);
                rw.SetActive(false);
                c.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                all.SetActive(false);
            };
            (lw.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // Skater chips LW, C, RW and D can be combined: each clears only ALL, G and PICKS
                // and toggles its own flag, leaving the other skater flags untouched. Example:
                // tapping LW then D sets flags 1 and 4; tapping LW again leaves only D.
                TradeActivePosition[5] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[1] = !TradeActivePosition[1];
                all.SetActive(false);
                g.SetActive(false);
                p.SetActive(false);
            };
            (rw.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // RW toggles index 3 under the same combinable rule.
                TradeActivePosition[5] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[3] = !TradeActivePosition[3];
                all.SetActive(false);
                g.SetActive(false);
                p.SetActive(false);
            };
            (c.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // C toggles index 2 under the same combinable rule.
                TradeActivePosition[5] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[2] = !TradeActivePosition[2];
                all.SetActive(false);
                p.SetActive(false);
                g.SetActive(false);
            };
            (d.TextView as View).Click += delegate (object sender, EventArgs e)
            {
                // D toggles index 4 under the same combinable rule.
                TradeActivePosition[5] = false;
                TradeActivePosition[0] = false;
                TradeActivePosition[6] = false;
                TradeActivePosition[4] = !TradeActivePosition[4];
                all.SetActive(false);
                p.SetActive(false);
                g.SetActive(false);
            };

            // The label and both chip rows go into main, which is added below the button row and a
            // complementary-colored divider.
            main.AddView(TVposition);
            main.AddView(position);
            main.AddView(position2);
            position.SetPadding(0, 20, 0, 20);
            position2.SetPadding(0, 20, 0, 20);

            layout.AddView(filter);
            layout.AddView(GetDivider(view, false, Link.ComplementaryColor));
            layout.AddView(main);

            (Clear.Button as View).Click += delegate (object sender, EventArgs e)
            {
                // CLEAR restores the default: only ALL highlighted, and TradeActivePosition
                // replaced by a new seven-element array with only index 0 true. The handlers above
                // read the static field on every tap, so they act on the new array.
                all.SetActive(true);
                lw.SetActive(false);
                c.SetActive(false);
                rw.SetActive(false);
                d.SetActive(false);
                g.SetActive(false);
                p.SetActive(false);
                TradeActivePosition = new bool[] { true, false, false, false, false, false, false };
            };

            (Go.Button as View).Click += delegate (object sender, EventArgs e)
            {
                // APPLY does nothing while IsNoItemSelected reports no flag set; otherwise
                // TradeFilter runs and TradeBackdrop.Scroll is called.
                if (!IsNoItemSelected(TradeActivePosition))
                {
                    TradeFilter();
                    TradeBackdrop.Scroll();
                }
            };
        }

        /// <summary>
        /// Writes the home header. Contracts are TopTeam.NumberContract minus every player the user
        /// offers plus every player the CPU side offers, counting players with no contract too;
        /// Space adds back only the salaries of the user's offered players. Example: 45 contracts,
        /// 2 offered and 1 received gives 44/50. Status is appended only outside the roster edit
        /// page.
        /// </summary>
        private static void TradeUpdateHomeTeamInfo()
        {
            int TeamPlayerCount = UserPlayer.Count();
            int CpuPlayerCount = CpuPlayer.Count();

            int CurrentSalary = 0;
            foreach (Player Player in UserPlayer)
                CurrentSalary += (Player.Contract != null ? Player.Contract.Salary : 0);

            HomeTeamInfo.Text = "Contracts: " + (TopTeam.NumberContract - TeamPlayerCount + CpuPlayerCount) +
                "/50   Space: " + Conv.ToString(TopTeam.CapSpace + CurrentSalary) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + TopTeam.Status : "");
        }

        /// <summary>
        /// Mirror of the home version for Team: its outgoing players are CpuPlayer, its incoming
        /// ones UserPlayer, and Space adds back only the CPU side's salaries.
        /// </summary>
        private static void TradeUpdateAwayTeamInfo()
        {
            int TeamPlayerCount = CpuPlayer.Count();
            int CpuPlayerCount = UserPlayer.Count();

            int CurrentSalary = 0;
            foreach (Player Player in CpuPlayer)
                CurrentSalary += (Player.Contract != null ? Player.Contract.Salary : 0);

            AwayTeamInfo.Text = "Contracts: " + (Team.NumberContract - TeamPlayerCount + CpuPlayerCount) +
                "/50   Space: " + Conv.ToString(Team.CapSpace + CurrentSalary) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + Team.Status : "");
        }

        /// <summary>
        /// Recomputes both headers from the whole trade. Unlike the single-side versions, only
        /// players with a contract are counted, and each Space moves salaries both ways. Example:
        /// TopTeam CapSpace 2,000,000, user salaries 3,000,000 and CPU salaries 1,000,000 give a
        /// home Space of 4,000,000, and the same net 2,000,000 is subtracted from the other team's
        /// CapSpace.
        /// </summary>
        private static void TradeUpdateTeamInfo()
        {
			int UserActiveContractCount = UserPlayer.Where(x => x.Contract != null).Count();
			int CPUActiveContractCount = CpuPlayer.Where(x => x.Contract != null).Count();
			int CurrentSalary = 0;
            foreach (Player Player in UserPlayer)
                CurrentSalary += (Player.Contract != null ? Player.Contract.Salary : 0);

            int CurrentSalaryOther = 0;
            foreach (Player Player in CpuPlayer)
                CurrentSalaryOther += (Player.Contract != null ? Player.Contract.Salary : 0);

            // The other team is looked up again here rather than read from Team: the league list,
            // plus FreeAgentTeam when TradeFromRosterEdition is set, sorted by City and indexed by
            // selectedTeamIndex. Because the list is sorted after the append, FreeAgentTeam lands
            // by its City, so the index must come from the same ordering. An index past the end
            // throws ArgumentOutOfRangeException.
            var Teams = Link.TeamList.ToList();
            if (TradeFromRosterEdition)
				Teams.Add(Link.FreeAgentTeam);
			var OtherTeam = Teams.OrderBy(x => x.City).ToList()[selectedTeamIndex];

            HomeTeamInfo.Text = "Contracts: " + (TopTeam.NumberContract - UserActiveContractCount + CPUActiveContractCount) +
                "/50   Space: " + Conv.ToString(TopTeam.CapSpace + CurrentSalary - CurrentSalaryOther) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + TopTeam.Status : "");

            AwayTeamInfo.Text = "Contracts: " + (OtherTeam.NumberContract - CPUActiveContractCount + UserActiveContractCount) +
                "/50   Space: " + Conv.ToString(OtherTeam.CapSpace - CurrentSalary + CurrentSalaryOther) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + OtherTeam.Status : "");

		}

		/// <summary>
		/// Empties one side of the trade, chosen by cpu: its card list, player list, pick list and
		/// views. It then adds one new ListedCard to that side's layout and wires click handlers on
		/// that side's cards.
		/// </summary>
		public static void TradeClearPlayerList(View view, LinearLayout layout, bool cpu, bool rosterEdition)
        {
            if (cpu)
            {
                CpuPlayerLC.Clear();
                CpuPlayer.Clear();
                CpuPick.Clear();
                layout.RemoveAllViews();
                CpuPlayerLC.Add(new DesignLibrary_Tutorial.Material.ListedCard(view.Context, layout));
            }
            else
            {
                UserPlayerLC.Clear();
                UserPlayer.Clear();
                UserPick.Clear();
                layout.RemoveAllViews();
                UserPlayerLC.Add(new DesignLibrary_Tutorial.Material.ListedCard(view.Context, layout));
            }

            // Where(x => cpu) ignores the card and yields either every CPU card or none, so only
            // the side just cleared gets handlers. After the clear, that is the single new card.
            foreach (var PlayerCard in CpuPlayerLC.Where(x => cpu))
            {
                PlayerCard.Card.Click += delegate
                {
                    // A tap opens the secondary page with the search bar. ClickedIndex is -1 for
                    // the add card and otherwise the card's position found by ID; teamClickedID
                    // records the CPU team before GetTradeList builds the list.
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.SetSearchBarVisibility(true);
                    ClickedIndex = PlayerCard.IsAddCard ? -1 : CpuPlayerLC.FindIndex(x => x.ID == PlayerCard.ID);
                    teamClickedID = Team.ID;
                    GetTradeList(view, rosterEdition);
                };

                PlayerCard.Card.LongClick += delegate
                {
					// A long press removes the item from the pick or player list according to
					// IsPick. It then rebuilds the cards, headers and value bar in that order, so
					// all three reflect the list after removal.
					if (PlayerCard.IsPick)
						TradeRemovePlayer(CpuPick, PlayerCard);
					else
						TradeRemovePlayer(CpuPlayer, PlayerCard);
					GetTrade(view, rosterEdition);
                    TradeUpdateTeamInfo();
                    TradeUpdateProgressValue(rosterEdition);
                };
            }

            foreach (var PlayerCard in UserPlayerLC.Where(x => !cpu))
            {
                PlayerCard.Card.Click += delegate
                {
                    // Same tap handling for the user side, recording TopTeam's ID.
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.SetSearchBarVisibility(true);
                    ClickedIndex = PlayerCard.IsAddCard ? -1 : UserPlayerLC.FindIndex(x => x.ID == PlayerCard.ID);
                    teamClickedID = TopTeam.ID;
                    GetTradeList(view, rosterEdition);
                };

                PlayerCard.Card.LongClick += delegate
                {
					// Same long-press removal for the user side, using UserPick and UserPlayer.
					if (PlayerCard.IsPick)
						TradeRemovePlayer(UserPick, PlayerCard);
					else
						TradeRemovePlayer(UserPlayer, PlayerCard);
					GetTrade(view, rosterEdition);
                    TradeUpdateTeamInfo();
                    TradeUpdateProgressValue(rosterEdition);
                };
            }
        }

        /// <summary>
        /// Resolves Team from selectedTeamIndex and paints the away header. On the roster edit page
        /// FreeAgentTeam is inserted, but the list is re-sorted by City, so it lands by its City;
        /// on other pages only league teams count, so the same index can name a different team on
        /// the two pages. Team color index 1 fills the background and index 0 the arrows.
        /// </summary>
        private static void TradeUpdateOtherTeamTextViews(LinearLayout background, TextView city, TextView teaminfo, TextView leftArrow, TextView rightArrow,
            LinearProgressBar progress, bool rosterEdition)
        {
            if(MainActivity.ActivePage == Enum.Page.RosterEdit)
            {
                List<Team> TeamList = Link.TeamList.OrderBy(x => x.City).ToList();
                TeamList.Insert(0, Link.FreeAgentTeam);
                Team = TeamList.OrderBy(x => x.City).ToList()[selectedTeamIndex];
            } else
            {
				Team = Link.TeamList.OrderBy(x => x.City).ToList()[selectedTeamIndex];
			}
            background.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            leftArrow.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            rightArrow.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            city.Text = Team.City + " " + Team.Name;
            // Contracts add every user-offered player to Team's count, and Space subtracts the
            // salaries of user-offered players that have a contract; the CPU side's outgoing
            // players are not used here.
            teaminfo.Text = "Contracts: " + (Team.NumberContract + UserPlayer.Count) +
                "/50   Space: " + Conv.ToString(Team.CapSpace - (UserPlayer.Where(x => x.Contract != null).Sum(x => x.Contract.Salary))) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + Team.Status : "");
            // The progress header shows the user team's and this team's short city names, only
            // outside roster edition.
            if (!rosterEdition)
            {
                progress.Update(Link.UserTeam.ShortCity, Team.ShortCity);
            }
        }

        /// <summary>
        /// Same resolution and painting for TopTeam using TopSelectedTeamIndex. Its header adds the
        /// CPU side's players and subtracts their salaries, and no progress bar is updated for this
        /// side.
        /// </summary>
        private static void TradeUpdateHomeTextViews(LinearLayout background, TextView city, TextView teaminfo, TextView leftArrow, TextView rightArrow)
        {
			if (MainActivity.ActivePage == Enum.Page.RosterEdit)
			{
				List<Team> TeamList = Link.TeamList.OrderBy(x => x.City).ToList();
				TeamList.Insert(0, Link.FreeAgentTeam);
				TopTeam = TeamList.OrderBy(x => x.City).ToList()[TopSelectedTeamIndex];
			} else
				TopTeam = Link.TeamList.OrderBy(x => x.City).ToList()[TopSelectedTeamIndex];
			background.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[1]);
            leftArrow.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[0]);
            rightArrow.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[0]);
            city.Text = TopTeam.City + " " + TopTeam.Name;
            teaminfo.Text = "Contracts: " + (TopTeam.NumberContract + CpuPlayer.Count) +
                "/50   Space: " + Conv.ToString(TopTeam.CapSpace - (CpuPlayer.Where(x => x.Contract != null).Sum(x => x.Contract.Salary))) +
                (MainActivity.ActivePage != Enum.Page.RosterEdit ? "   Status: " + TopTeam.Status : "");
        }

        /// <summary>
        /// Sets valueBar to the user side's share, as a percent, of the combined value of offered
        /// players and picks. Example: user 300 and CPU 100 give 300/400 = 75. A total of 0 shows
        /// 50 instead of dividing by zero, and Convert.ToInt32 rounds to the nearest integer with
        /// ties to even. During roster edition nothing changes.
        /// </summary>
        private static void TradeUpdateProgressValue(bool rosterEdition)
        {
            if (!rosterEdition)
            {
                var TeamAV = UserPlayer.Sum(x => x.Value) + UserPick.Sum(x => x.Value);
                var OtherAV = CpuPlayer.Sum(x => x.Value) + CpuPick.Sum(x => x.Value);
                var TotalAV = TeamAV + OtherAV;
                valueBar.Update(TotalAV == 0 ? 50 : Convert.ToInt32(((float)TeamAV / (float)TotalAV) * 100));
                // Above 55 uses the WIN color, below 45 the LOSE color, and 45 through 55
                // inclusive the DROP color.
                if (valueBar.Percent > 55)
                    valueBar.SetColor(Link.GetMotivationColor(Motivation.WIN));
                else if (valueBar.Percent < 45)
                    valueBar.SetColor(Link.GetMotivationColor(Motivation.LOSE));
                else
                    valueBar.SetColor(Link.GetMotivationColor(Motivation.DROP));
            }
        }

    }
}
