/*
 * Builds three Android screens: a standings table split by conference and division, a single
 * league-wide standings table, and a filterable player stats table shown inside a backdrop. Each
 * public builder first checks the error condition and returns early if needed, then clears its
 * fragment container. It collects rows as string arrays, kept in step with parallel lists of IDs
 * and logo URIs, and wraps them in a StringList. It then configures a ResponsiveDataTable, wires
 * click handlers that open a card activity for rows with a positive ID, and builds the table into
 * a layout. GetPlayerStats also resets the shared static filter state and keeps its table and
 * backdrop in static properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Enumerable = System.Linq.Enumerable;

namespace DesignLibrary_Tutorial
{
	public static partial class LayoutFactory
	{
		/// <summary>
		/// Builds the two-conference, four-division standings into ll1. Conference titles and
		/// division headers are ordinary data rows, not the table header. The fixed row indices
		/// used for colours, bold text and widths below only line up with these rows when every
		/// division has exactly eight teams: row 0 East, 1 North East, 10 South East, 19 West, 20
		/// North West, 29 South West.
		/// </summary>
		public static void GetTeamStanding2(View view)
		{
			// When the error screen is needed, nothing else runs and the fragment is left
			// untouched.
			if (ShouldShowErrorActivity(view))
			{
				InitialiseErrorActivity();
				return;
			}
			else
				ResetErrorActivity();
			
			MainActivity.SecondaryPageOpen = false;

			ClearFragment2(view);

			LinearLayout linear = view.FindViewById<LinearLayout>(Resource.Id.ll1);
			GetBanner(view.Context, linear, 1);

			// Density turns the dp sizes below into pixels; at density 2.0, 200 dp becomes 400.
			float density = view.Context.Resources.DisplayMetrics.Density;

			// These three lists must grow together, one entry per row, so a row index from a click
			// also indexes Id and logo. Non-team rows get Id -1 and a null logo.
			List<string[]> list = new List<string[]>();
			List<int> Id = new List<int>();
			List<Android.Net.Uri> logo = new List<Android.Net.Uri>();

			ResponsiveDataTable board = new ResponsiveDataTable(view.Context);
			board.TextSize = 12;

			StringList holder = null;

			// Rank counter, set back to 0 before each division so ranks restart at 1.
			int a = 0;

			// The title is padded with single spaces so the row has the same ten columns as team
			// rows.
			list.Add(new string[] { "EASTERN CONFERENCE", " ", " ", " ", " ", " ", " ", " ", " ", " " });
			Id.Add(-1);
			logo.Add(null);

			list.Add(new string[] { "", "North East", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
			Id.Add(-1);
			logo.Add(null);
			// Standings are re-queried for each division and filtered by Division 0 to 3.
			// Filtering keeps the PointsWLOT order, so the rank follows the league ordering within
			// the division.
			foreach (Team team in Enumerable.Where(League.Standings(Hockey_Legacy_2.Enumerable.StandingType.PointsWLOT), x => x.Division == 0))
			{
				// Team row: rank, name with an "x - " prefix when clinched, then stats. A
				// non-negative plus/minus gets a leading "+", so 5 shows "+5", 0 shows "+0" and -3
				// stays "-3".
				list.Add(new string[] { (++a).ToString(), (team.Clinch ? "x - " : "") + team.ShortCity, team.Stats.GamePlayed.ToString(), team.Stats.Win.ToString(), team.Stats.Loss.ToString(), team.Stats.OTL.ToString(), team.Stats.Points.ToString(), (team.Stats.PlusMinus >= 0 ? "+" : "") + team.Stats.PlusMinus.ToString(), team.Stats.GF.ToString(), team.Stats.GA.ToString() });
				Id.Add(team.ID);
				logo.Add(Link.GetUriFromShortCity(team.ID));
			}
			list.Add(new string[] { "", "South East", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
			Id.Add(-1);
			logo.Add(null);

			a = 0;
			foreach (Team team in Enumerable.Where(League.Standings(Hockey_Legacy_2.Enumerable.StandingType.PointsWLOT), x => x.Division == 1))
			{
				list.Add(new string[] { (++a).ToString(), (team.Clinch ? "x - " : "") + team.ShortCity, team.Stats.GamePlayed.ToString(), team.Stats.Win.ToString(), team.Stats.Loss.ToString(), team.Stats.OTL.ToString(), team.Stats.Points.ToString(), (team.Stats.PlusMinus >= 0 ? "+" : "") + team.Stats.PlusMinus.ToString(), team.Stats.GF.ToString(), team.Stats.GA.ToString() });
				Id.Add(team.ID);
				logo.Add(Link.GetUriFromShortCity(team.ID));
			}

			list.Add(new string[] { "WESTERN CONFERENCE", " ", " ", " ", " ", " ", " ", " ", " ", " " });
			Id.Add(-1);
			logo.Add(null);

			list.Add(new string[] { "", "North West", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
			Id.Add(-1);
			logo.Add(null);
			a = 0;
			foreach (Team team in Enumerable.Where(League.Standings(Hockey_Legacy_2.Enumerable.StandingType.PointsWLOT), x => x.Division == 2))
			{
				list.Add(new string[] { (++a).ToString(), (team.Clinch ? "x - " : "") + team.ShortCity, team.Stats.GamePlayed.ToString(), team.Stats.Win.ToString(), team.Stats.Loss.ToString(), team.Stats.OTL.ToString(), team.Stats.Points.ToString(), (team.Stats.PlusMinus >= 0 ? "+" : "") + team.Stats.PlusMinus.ToString(), team.Stats.GF.ToString(), team.Stats.GA.ToString() });
				Id.Add(team.ID);
				logo.Add(Link.GetUriFromShortCity(team.ID));
			}

			list.Add(new string[] { "", "South West", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" });
			Id.Add(-1);
			logo.Add(null);

			a = 0;
			foreach (Team team in Enumerable.Where(League.Standings(Hockey_Legacy_2.Enumerable.StandingType.PointsWLOT), x => x.Division == 3))
			{
				list.Add(new string[] { (++a).ToString(), (team.Clinch ? "x - " : "") + team.ShortCity, team.Stats.GamePlayed.ToString(), team.Stats.Win.ToString(), team.Stats.Loss.ToString(), team.Stats.OTL.ToString(), team.Stats.Points.ToString(), (team.Stats.PlusMinus >= 0 ? "+" : "") + team.Stats.PlusMinus.ToString(), team.Stats.GF.ToString(), team.Stats.GA.ToString() });
				Id.Add(team.ID);
				logo.Add(Link.GetUriFromShortCity(team.ID));
			}

			// Each entry pairs a row index with a background colour. Rows 0 and 19 are the
			// conference titles, and 1, 10, 20 and 29 are the division headers.
			List<object[]> bgcustom = new List<object[]>();
			bgcustom.Add(new object[] { 0, Color.ParseColor("#C51230") });
			bgcustom.Add(new object[] { 1, new Color(224, 224, 224) });
			bgcustom.Add(new object[] { 10, new Color(224, 224, 224) });
			bgcustom.Add(new object[] { 19, Color.ParseColor("#013E7D") });
			bgcustom.Add(new object[] { 20, new Color(224, 224, 224) });
			bgcustom.Add(new object[] { 29, new Color(224, 224, 224) });

			List<object[]> fcustom = new List<object[]>();
			fcustom.Add(new object[] { 0, TypefaceStyle.Bold });
			fcustom.Add(new object[] { 1, TypefaceStyle.Bold });
			fcustom.Add(new object[] { 10, TypefaceStyle.Bold });
			fcustom.Add(new object[] { 19, TypefaceStyle.Bold });
			fcustom.Add(new object[] { 20, TypefaceStyle.Bold });
			fcustom.Add(new object[] { 29, TypefaceStyle.Bold });
			// Bolds the user's team row, matching the name column with or without the clinch
			// prefix. Enumerable.First throws InvalidOperationException if no row matches.
			fcustom.Add(new object[] { list.IndexOf(Enumerable.First(list, x => x[1] == Link.UserTeam.ShortCity || x[1] == "x - " + Link.UserTeam.ShortCity)), TypefaceStyle.Bold });

			List<object[]> dataSizeResponsive = new List<object[]>();
			// Custom pixel widths only for the two conference title rows: 200 dp for the first
			// column so the title fits, 22 dp for the third and 21 dp for the rest.
			dataSizeResponsive.Add(new object[] { 0, new int[] { Convert.ToInt32(density * 200), Convert.ToInt32(density * 21), Convert.ToInt32(density * 22), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21) } });
			dataSizeResponsive.Add(new object[] { 19, new int[] { Convert.ToInt32(density * 200), Convert.ToInt32(density * 21), Convert.ToInt32(density * 22), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21), Convert.ToInt32(density * 21) } });

			List<object[]> customTextColor = new List<object[]>();
			// White text on the two coloured conference title rows.
			customTextColor.Add(new object[] { 0, Color.White });
			customTextColor.Add(new object[] { 19, Color.White });

			// Row IDs are attached to the holder so the click handlers can read holder.Id by row
			// index.
			holder = new StringList(list);
			holder.SetId(Id);

			board.Holder = holder;
			// Auto-resize is turned off so the fixed widths below and the per-row widths above are
			// used.
			board.DisableAutoResize = true;
			board.AddIcon(1, logo, 45, 45);
			board.BackgroundColorAlternate = Color.White;
			board.BackgroundColorPair = Color.White;

			board.CustomBackgroundColor = bgcustom;
			board.CustomWidth = dataSizeResponsive;
			board.CustomFontWeight = fcustom;
			board.CustomTextColor = customTextColor;

			board.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			board.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			board.Width = new int[] { 30, 120, 30, 30, 30, 30, 30, 30, 30, 30 };

			// e is the clicked row index. Rows with an Id of -1 are skipped, so headers do
			// nothing, and so would a team ID of 0. The team ID goes to TeamCardActivity as string
			// extra "0".
			board.ItemClick += delegate (object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(TeamCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					view.Context.StartActivity(intent1);
				}
			};

			board.ItemLongClick += delegate (object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(TeamCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					view.Context.StartActivity(intent1);
				}
			};

			// Build is called last, after the holder, styles and handlers are set.
			board.Build(linear);
		}

		/// <summary>
		/// Builds one league-wide standings table, ordered by Points, into ll3. Unlike
		/// GetTeamStanding2, it uses a real Header and has no header rows in the data.
		/// </summary>
		public static void GetTeamStanding3(View view)
		{
			if (ShouldShowErrorActivity(view))
			{
				InitialiseErrorActivity();
				return;
			}
			else
				ResetErrorActivity();

			MainActivity.SecondaryPageOpen = false;

			ClearFragment3(view);

			LinearLayout linear = view.FindViewById<LinearLayout>(Resource.Id.ll3);
			GetBanner(view.Context, linear, 2);

			float density = view.Context.Resources.DisplayMetrics.Density;
			// A single rank counter runs across all teams. Since the list has no header rows, row
			// index equals rank minus one.
			int c = 0;

			List<string[]> list = new List<string[]>();
			List<int> Id = new List<int>();
			List<Android.Net.Uri> logo = new List<Android.Net.Uri>();

			ResponsiveDataTable board = new ResponsiveDataTable(view.Context);
			board.TextSize = 12;

			StringList holder = null;

			foreach (Team team in League.Standings(Hockey_Legacy_2.Enumerable.StandingType.Points))
			{
				list.Add(new string[] { (++c).ToString(), (team.Clinch ? "x - " : "") + team.ShortCity, team.Stats.GamePlayed.ToString(), team.Stats.Win.ToString(), team.Stats.Loss.ToString(), team.Stats.OTL.ToString(), team.Stats.Points.ToString(), (team.Stats.PlusMinus >= 0 ? "+" : "") + team.Stats.PlusMinus.ToString(), team.Stats.GF.ToString(), team.Stats.GA.ToString() });
				Id.Add(team.ID);
				logo.Add(Link.GetUriFromShortCity(team.ID));
			}

			List<object[]> fcustom = new List<object[]>();
			// The only custom styling is bold text for the user's team row. As above, First throws
			// if that team's name is not found.
			fcustom.Add(new object[] { list.IndexOf(Enumerable.First(list, x => x[1] == Link.UserTeam.ShortCity || x[1] == "x - " + Link.UserTeam.ShortCity)), TypefaceStyle.Bold });

			holder = new StringList(list);
			holder.SetId(Id);

			board.Holder = holder;
			board.DisableAutoResize = true;
			board.AddIcon(1, logo, 45, 45);
			board.BackgroundColorAlternate = Color.White;
			board.BackgroundColorPair = Color.White;
			board.CustomFontWeight = fcustom;
			board.Header = new string[] { "", "TEAM", "GP", "W", "L", "OTL", "P", "+/-", "GF", "GA" }; ;
			board.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			board.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			board.Width = new int[] { 30, 120, 30, 30, 30, 30, 30, 30, 30, 30 };

			// Every row has a real team ID, so a click on any team row opens its card. The
			// long-click handler below does the same.
			board.ItemClick += delegate (object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(TeamCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					view.Context.StartActivity(intent1);
				}
			};

			board.ItemLongClick += delegate (object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(TeamCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					view.Context.StartActivity(intent1);
				}
			};

			board.Build(linear);
		}

		#region PlayerStats
		/// <summary>
		/// Makes each of the ten header cells sort the table by its own column index. Column 1
		/// sorts by name, column 7 by the signed "+/-" text, and the others as numbers.
		/// HeaderLayout must be a ViewGroup with at least ten children, so the header has to exist
		/// before this is called. OrderArray holds one flag per column, with only column 1 set to
		/// false.
		/// </summary>
		private static void SetTeamStandingOrder(ResponsiveDataTable rdt)
		{
			rdt.OrderArray = new bool[] { true, false, true, true, true, true, true, true, true, true };
			(rdt.HeaderLayout as ViewGroup).GetChildAt(0).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,0);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(1).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Name,1);
			};

			(rdt.HeaderLayout as ViewGroup).GetChildAt(2).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,2);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(3).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,3);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(4).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,4);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(5).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,5);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(6).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,6);
			};

			(rdt.HeaderLayout as ViewGroup).GetChildAt(7).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.PlusMinus,7);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(8).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,8);
			};
			
			(rdt.HeaderLayout as ViewGroup).GetChildAt(9).Click += delegate (object sender, EventArgs e)
			{
				rdt.OrderBy(Enum.Order.Number,9);
			};
		}
		
		/// <summary>
		/// Set by GetPlayerStats each time it runs; holds the front table, banner and filter panel.
		/// </summary>
		private static Backdrop PlayerStatsBackdrop { get; set; }

		/// <summary>
		/// Replaced with a new table on every GetPlayerStats call; the click handlers read
		/// PlayerStatsStatus when clicked, not when built.
		/// </summary>
		public static ResponsiveDataTable PlayerStatsDataTable { get; set; }

		/// <summary>
		/// Builds the player stats screen. Both skaters and goalies go into one twelve-column
		/// table, which is then filtered to skater rows. The table is the front layer of a
		/// backdrop, and the filter panel built by GetPlayerStatsFilter is the back layer.
		/// </summary>
		public static void GetPlayerStats(View view)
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

			LinearLayout linear1 = view.FindViewById<LinearLayout>(Resource.Id.ll1);
			
			// Resets the shared filter state to its starting values each time the screen is built.
			// The active team starts as the user's team, written as "City Name".
			PlayerStatsActivePosition = new bool[] { true, false, false, false, false, false };
			PlayerStatsStatus = new bool[] { true, false };
			PlayerStatsActiveTeam = Link.UserTeam.City + " " + Link.UserTeam.Name;
			
			// The team is found by comparing the same "City Name" string. If nothing matches, team
			// is null, and the title falls back to "League" and the colour to FreeAgentTeam.
			var team = Enumerable.FirstOrDefault(Link.TeamList, x => x.City + " " + x.Name == PlayerStatsActiveTeam);
			
			ClearFragment1(view);
			
			float density = view.Context.Resources.DisplayMetrics.Density;
			
			
			LinearLayout l1 = new LinearLayout(view.Context);
			
			List<string[]> list = new List<string[]>();
			List<int> Id = new List<int>();
			List<Android.Net.Uri> logo = new List<Android.Net.Uri>();
			
			PlayerStatsDataTable = new ResponsiveDataTable(view.Context);
			PlayerStatsDataTable.TextSize = 12;

			int a = 0;
			
			// Only skaters with stats this year and at least one game played, ordered by points
			// from most to fewest.
			IEnumerable<Skater> list1 =
				Enumerable.OrderByDescending(
					Enumerable.Where(Link.SkaterList, x => x.GetThisYearStats() != null && x.GetThisYearStats().GamePlayed > 0),
					x => x.GetThisYearStats().Point);
			foreach (Skater s in list1)
			{
				SkaterStats stat = s.GetThisYearStats();
				// A player without a matching team shows "FA" and has no logo.
				Team t = Enumerable.FirstOrDefault(Link.TeamList, x => x.ID == s.TeamID);
				
				// Skater row: rank, name (short first name joined directly to last name), team
				// short city, position, GP, G, A, P, shots, signed plus/minus, average TOI, rookie
				// flag. Column 8 (shots) is never empty for skaters.
				list.Add(new string[]{" " + (++a).ToString(),s.ShortFirstName + s.LastName,t == null? "FA" : t.ShortCity,s.Position.ToString(),stat.GamePlayed.ToString(),stat.Goal.ToString(),stat.Assist.ToString(),stat.Point.ToString(),stat.Shot.ToString(),(stat.PlusMinus >= 0 ? "+" : "") + stat.PlusMinus.ToString(),s.GetAverageTOI(stat.TimeOnIce, stat.GamePlayed), s.Rookie.ToString() });
				Id.Add(s.ID);
				logo.Add(t == null? null :Link.GetUriFromShortCity(t.ID));
			}
			
			// Goalie ranks restart at 1 after the skaters.
			a = 0;

			// Goalies with games this year, ordered by wins from most to fewest.
			IEnumerable<Goalie> list2 =
				Enumerable.OrderByDescending(
					Enumerable.Where(Link.GoalieList, x => x.GetThisYearStats() != null && x.GetThisYearStats().GamePlayed > 0),
					x => x.GetThisYearStats().Win);
			foreach (Goalie g in list2)
			{
				GoalieStats stat = g.GetThisYearStats();
				Team t = Enumerable.FirstOrDefault(Link.TeamList, x => x.ID == g.TeamID);
				// Goalie row: GP, W, GAA to two decimals, save value to three decimals and
				// shutouts fill columns 3 to 7. Columns 8 to 10 are empty strings, and the empty
				// column 8 is how goalie rows are told apart from skater rows.
				list.Add(new string[] { " " + (++a).ToString(), g.ShortFirstName + g.LastName, t == null? "FA" : t.ShortCity, stat.GamePlayed.ToString(), stat.Win.ToString(), stat.GAA.ToString("0.00"), stat.SVS.ToString("0.000"), stat.Shutout.ToString(), "", "", "", g.Rookie.ToString() });
				Id.Add(g.ID);
				logo.Add(t == null? null : Link.GetUriFromShortCity(t.ID));
			}
			
			StringList holder = new StringList(list);
			holder.SetId(Id);
			
			PlayerStatsDataTable.Holder = holder;
			PlayerStatsDataTable.AddIcon(1, logo, 35, 35);
			PlayerStatsDataTable.AddBoldRow(7);
			PlayerStatsDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			PlayerStatsDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
			PlayerStatsDataTable.Header = new string[] { " #", "NAME", "", "POS", "GP", "G", "A", "P", "S", "+/-", "ATOI", "" };
			// Width 0 hides column 2 (team short city) and column 11 (rookie flag). Their values
			// stay in the row data for filtering.
			PlayerStatsDataTable.Width = new int[] { 40, 135, 0, 40, 40, 40, 40, 40, 40, 40, 65, 0 };
			
			// Extra "1" is chosen from the row type and PlayerStatsStatus[0]. If status[0] is
			// true, it is "1" either way. Otherwise a goalie row (column 8 empty) sends "6" and a
			// skater row sends "5".
			PlayerStatsDataTable.ItemLongClick += delegate(object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(PlayerCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					intent1.PutExtra("1", holder.GetItem(e)[8] == ""
					                       ? LayoutFactory.PlayerStatsStatus[0] ? "1" : "6"
					                       : LayoutFactory.PlayerStatsStatus[0] ? "1" : "5");
					view.Context.StartActivity(intent1);
				}
			};
			
			PlayerStatsDataTable.ItemClick += delegate(object sender, int e)
			{
				if (holder.Id[e] > 0)
				{
					Intent intent1 = new Intent(view.Context, typeof(PlayerCardActivity));
					intent1.PutExtra("0", holder.Id[e].ToString());
					intent1.PutExtra("1", holder.GetItem(e)[8] == ""
					                       ? LayoutFactory.PlayerStatsStatus[0] ? "1" : "6"
					                       : LayoutFactory.PlayerStatsStatus[0] ? "1" : "5");
					
					view.Context.StartActivity(intent1);
				}
			};
			
			// The table is built into the detached l1, which the backdrop below uses as its front
			// layer.
			PlayerStatsDataTable.Build(l1);

			// Shows only rows with a non-empty column 8, so the screen opens with skaters and the
			// goalie rows stay hidden.
			PlayerStatsDataTable.FilterBy(delegate (string[] data) { return data[8] != ""; });

			SetPlayerStatsOrder(true);
			
			// Vertical container that GetPlayerStatsFilter fills with the filter controls for the
			// back layer.
			LinearLayout l2 = new LinearLayout(view.Context);
			l2.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			l2.Orientation = Orientation.Vertical;
			
			GetPlayerStatsFilter(view, l2);
			
			LinearLayout l4 = new LinearLayout(view.Context);
			GetBanner(view.Context, l4, 0);
			
			PlayerStatsBackdrop = new Backdrop(view.Context, l1, l4, l2, !MainActivity.Pro);
			PlayerStatsBackdrop.Title = team == null ? "League" : team.City + " " + team.Name;
			PlayerStatsBackdrop.IsCustomIcon = true;
			PlayerStatsBackdrop.IsBackInfoShown = !MainActivity.Pro;
			PlayerStatsBackdrop.CustomFrontIcon = "filter_list";
			// The header takes element 1 of the colour array for the active team, or for
			// FreeAgentTeam when team is null.
			PlayerStatsBackdrop.SetHeaderColor(Link.GetTeamColor((team == null ? Link.FreeAgentTeam : team).ID)[1]);
			PlayerStatsBackdrop.FrontTitle.SetTextColor(Color.White);
			PlayerStatsBackdrop.FrontTitle.SetTypeface(PlayerStatsBackdrop.FrontTitle.Typeface, TypefaceStyle.Bold);

			// The list is empty when no skater or goalie has played a game yet. In that case a
			// placeholder goes into ll1 instead of the backdrop, even though the table was already
			// built into l1.
			if (list.Count == 0)
				GetNothingYet(linear1, view);
			else
				PlayerStatsBackdrop.Build(linear1);
		}
		#endregion
	}
}
