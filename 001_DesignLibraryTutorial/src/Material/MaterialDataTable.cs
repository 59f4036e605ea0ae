/*
 * Builds an Android data table: an optional fixed header row of weighted TextViews with long-press
 * tooltips, above a ListView that uses a MaterialListView adapter inside a horizontal scroll
 * container. Build has to run before the sorting, filtering, header and item methods, because they
 * read the adapter from ListView and the header list it creates. Sorting and filtering replace the
 * adapter's mItems with a new list drawn from mItems or Data, then reassign the adapter so the
 * list redraws. Count holds the number of rows shown, which the scroll handler uses to grow or
 * shrink the shared floating action button, and Conditions keeps the last filter so later filters
 * and searches can reapply it.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using System.Linq;
using System.Globalization;
using Android.Graphics;
using Android.Content;
using DesignLibrary_Tutorial.ListViews;
using static DesignLibrary_Tutorial.Enum;
using Com.Tooltip;

namespace DesignLibrary_Tutorial.Material
{
	public class MaterialDataTable
	{
		public ListView ListView { get; set; }
		/// <summary>
		/// One flag per column. When a flag is true, the next OrderBy on that column sorts
		/// descending; OrderBy flips the flag after each sort.
		/// </summary>
		bool[] orderedArray { get; set; }
		List<TooltipContainer> TooltipList { get; set; }
		View View { get; set; }
		LinearLayout Layout { get; set; }
		List<string[]> Items { get; set; }
		string[] Columns { get; set; }
		public int[] Weight { get; set; }
		DataTableType Type { get; set; }
		/// <summary>
		/// Display density used to turn dp into pixels. For example, an item height of 48 at
		/// density 2.0 gives 96 px.
		/// </summary>
		float DP { get; set; }
		/// <summary>
		/// -1 means unset. A value of 0 or more is in dp and replaces the row-based height, but
		/// only when FixedHeader is false.
		/// </summary>
		public int FixedHeight { get; set; }
		public bool FixedHeader { get; set; }
		public List<TextView> Header { get; set; }
		public Context Context { get; set; }
		/// <summary>
		/// The last filter passed to FilterBy. FilterByCondition applies it first, and
		/// FilterByData(false) clears it.
		/// </summary>
		Func<string[], bool> Conditions { get; set; }
		public int ListViewHeight { get; set; }
		public bool HasAdBanner { get; set; }
		public int BannerIndex { get; set; }
		/// <summary>
		/// Rows currently shown, starting at items.Count. The filter methods update it; OrderBy and
		/// SetItems leave it unchanged.
		/// </summary>
		public int Count { get; set; }
		public bool StickFirstPosition { get; set; }

		Handler FabHandler = new Handler();

		public MaterialDataTable(View view, LinearLayout layout, List<string[]> items, string[] columns, int[] weight, DataTableType dt)
		{
			Conditions = null;
			View = view;
			Context = view.Context;
			Layout = layout;
			Items = items;
			Columns = columns;
			Weight = weight;
			Type = dt;
			DP = Context.Resources.DisplayMetrics.Density;
			FixedHeight = -1;
			orderedArray = new bool[columns.Length];
			Count = items.Count;
		}

		/// <summary>
		/// Same as the view-based constructor, except View stays null.
		/// </summary>
		public MaterialDataTable(Context ctx, LinearLayout layout, List<string[]> items, string[] columns, int[] weight, DataTableType dt)
		{
			Conditions = null;
			Context = ctx;
			Layout = layout;
			Items = items;
			Columns = columns;
			Weight = weight;
			Type = dt;
			DP = Context.Resources.DisplayMetrics.Density;
			FixedHeight = -1;
			orderedArray = new bool[columns.Length];
			Count = items.Count;
		}

		/// <summary>
		/// Reapplies Weight to the header cells after Weight changes. Header exists only after
		/// Build with FixedHeader, and Weight needs at least as many entries as Header.
		/// </summary>
		public void UpdateHeader()
		{
			for (int i = 0; i < Header.Count; i++)
			{
				Header[i].LayoutParameters = new LinearLayout.LayoutParams(0, Convert.ToInt32(MaterialListView.ItemHeight * DP), Weight[i]);
			}
		}

		public void Build()
		{
			LinearLayout.LayoutParams par;
			HorizontalScrollView ListContainer = new HorizontalScrollView(Context);
			par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			ListContainer.LayoutParameters = par;
			ListContainer.FillViewport = true;

			// Pixels taken off the fixed-header list height: the banner height returned by
			// LayoutFactory, plus 48 dp when the tabs are visible.
			int BottomSubtraction = 0;
			if (HasAdBanner)
				BottomSubtraction = LayoutFactory.GetBanner(Context, Layout, BannerIndex);
			if (MainActivity.Tabs.Visibility == ViewStates.Visible)
				BottomSubtraction += Convert.ToInt32(48 * DP);

			int totalItems;
			if (FixedHeader)
			{
				Header = new List<TextView>();
				LinearLayout HeaderLayout = new LinearLayout(Context);
				par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MaterialListView.ItemHeight * DP));
				HeaderLayout.WeightSum = 100;
				HeaderLayout.LayoutParameters = par;
				HeaderLayout.Orientation = Orientation.Horizontal;

				for (int i = 0; i < Columns.Length; i++)
				{
					TextView tv = new TextView(Context);
					par = new LinearLayout.LayoutParams(0, Convert.ToInt32(MaterialListView.ItemHeight * DP), Weight[i]);
					tv.LayoutParameters = par;
					tv.Text = Columns[i];
					tv.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
					tv.Gravity = GravityFlags.Center;

					// These rules run in order, so later ones override earlier ones. For a Trade
					// table, column 1 is first set left by this rule, then reset to center below.
					if (Type != DataTableType.FreeAgent && i == 1)
					{
						tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
					}
					else if (Type == DataTableType.FreeAgent && i == 0)
					{
						tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
						tv.SetPadding(10, 0, 0, 0);
					}

					if (Type == DataTableType.Trade && i == 1)
					{
						tv.Gravity = GravityFlags.Center;
					}
					if (Type == DataTableType.RosterMove || Type == DataTableType.Trade)
					{
						if (i == 0)
						{
							tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
							tv.SetPadding(10, 0, 0, 0);
						}
					}
					if (Type == DataTableType.DraftBoard)
					{
						if (i == 2)
						{
							tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
						}
					}

					tv.SetTextColor(new Color(33, 33, 33));
					tv.SetBackgroundColor(new Color(224, 224, 224));
					tv.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
					Header.Add(tv);
					HeaderLayout.AddView(tv);
					// The column is found by matching the header's current text against Columns.
					// After SetHeaderText renames a header, IndexOf can return -1 and no tooltip
					// shows. Column 0 never shows one because of the index > 0 test. A shown
					// tooltip is dismissed after 2000 ms.
					tv.LongClick += delegate (object sender, View.LongClickEventArgs e)
					{
						if (TooltipList != null)
						{
							int index = Array.IndexOf(Columns, ((TextView)sender).Text);
							if (index > 0)
							{
								if (!TooltipList[index].IsVisible)
								{
									Tooltip tp = TooltipList[index].Build();
									Handler handler = new Handler();
									Action hideAction = delegate
									{
										tp.Dismiss();
										TooltipList[index].IsVisible = false;
									};
									handler.PostDelayed(hideAction, 2000);
								}
							}
						}
					};
				}
				Layout.AddView(HeaderLayout);
			}
			ListView = new ListView(Context);
			MainActivity.FabShow = true;
			// Near the top (first visible row 0) the button is always shown at full scale. When
			// scrolled, it shrinks to 0 only if it is at full scale and the last row is visible.
			// For example, with Count 30 and LastVisiblePosition 29 at scale 1, it hides. At any
			// other scale or position it grows back to 1.
			ListView.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
			{
				if (MainActivity.FabVisible == true)
				{
					if (ListView.FirstVisiblePosition > 0)
					{
						if (MainActivity.FAB.ScaleX < 1 && ListView.LastVisiblePosition != Count - 1)
						{
							MainActivity.FAB.Visibility = ViewStates.Visible;
							MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(200).Start();
						}
						else if (MainActivity.FAB.ScaleX == 1 && ListView.LastVisiblePosition == Count - 1)
						{
							MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
						}
						else
						{
							MainActivity.FAB.Visibility = ViewStates.Visible;
							MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).SetDuration(200).Start();
						}
					}
					else
					{
						MainActivity.FAB.Visibility = ViewStates.Visible;
						MainActivity.FAB.Animate().ScaleX(1).ScaleY(1).Start();
					}
				}
			};
			// Extra rows added to the computed height: 1 normally, 7 for WildCard. For example, 20
			// items with a 96 px row give 21 * 96 = 2016 px. The row height is rounded before it
			// is multiplied.
			totalItems = 1;
			if (Type == DataTableType.WildCard)
				totalItems = 7;

			par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			int ListSize = 0;
			if (FixedHeight >= 0)
				ListSize = Convert.ToInt32(FixedHeight * DP);
			else
				ListSize = (Items.Count + totalItems) * Convert.ToInt32(MaterialListView.ItemHeight * DP);

			// With a fixed header, ListSize is ignored. The height is ListViewHeight, or the
			// screen height minus one header row when it is 0, minus BottomSubtraction.
			if (FixedHeader)
			{
				par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ((ListViewHeight == 0 ? Convert.ToInt32(MainActivity.ScreenHeight) - Convert.ToInt32(MaterialListView.ItemHeight * DP) : ListViewHeight) - BottomSubtraction));
				par.Weight = 1;
			}
			else
			{
				par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ListSize);
				par.Weight = 1;
			}

			ListView.LayoutParameters = par;
			ListView.DividerHeight = 0;
			ListView.DescendantFocusability = DescendantFocusability.BlockDescendants;
			ListView.Visibility = ViewStates.Visible;

			// The adapter gets the same Items, Columns and Weight, so the rows line up with the
			// header cells.
			MaterialListView mlv = new MaterialListView(Context, Items, Columns, Weight, Type);
			mlv.StickFirstPosition = StickFirstPosition;
			ListView.Adapter = mlv;
			ListContainer.AddView(ListView);
			Layout.AddView(ListContainer);

			ListView.ComputeScroll();
		}

		/// <summary>
		/// Sorts the rows currently shown (mItems, not Data) by the given column, with a key chosen
		/// by order. The first call on a column sorts ascending and the next descending. LINQ's
		/// ordering is stable, so rows with equal keys keep their earlier order.
		/// </summary>
		public void OrderBy(int index, Order order)
        {
			MainActivity.CrashHelper.LastClickedButton = "MDT " + MainActivity.ActivePage + " " + index;
            MaterialListView sla = (MaterialListView)ListView.Adapter;
            List<string[]> newDataX = null;
            if (order == Order.Name)
            {
                // Compares from the fourth character on. A value shorter than three characters
                // makes Remove throw.
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => x[index].Remove(0, 3)).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => x[index].Remove(0, 3)).ToList();
            }
            else if (order == Order.Salary)
            {
                // Drops the first and last characters and parses the rest, so "$4.5M" becomes 4.5.
                // "$M" sorts as 0.
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => x[index] == "$M" ? 0 : float.Parse(x[index].Substring(1, x[index].Length - 2), CultureInfo.InvariantCulture)).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => x[index] == "$M" ? 0 : float.Parse(x[index].Substring(1, x[index].Length - 2), CultureInfo.InvariantCulture)).ToList();
            }
            else if (order == Order.SalaryYear)
            {
                // The listed status strings sort as 0. Other values drop the last character and
                // parse the text after the first '$', so "$1.5M" becomes "$1.5", splits into ""
                // and "1.5", and gives 1.5.
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => (x[index] == "$M" || x[index] == "Unsigned" || x[index] == "UFA" || x[index] == "RFA" || x[index] == "RFA | QO") ? 0 : float.Parse(x[index].Remove(x[index].Length - 1).Split('$')[1], CultureInfo.InvariantCulture)).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => (x[index] == "$M" || x[index] == "Unsigned" || x[index] == "UFA" || x[index] == "RFA" || x[index] == "RFA | QO") ? 0 : float.Parse(x[index].Remove(x[index].Length - 1).Split('$')[1], CultureInfo.InvariantCulture)).ToList();
            }
            else if (order == Order.Potential)
            {
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => Link.GetPotentialOrder(x[index])).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => Link.GetPotentialOrder(x[index])).ToList();
            }
            else if (order == Order.Round)
            {
                // Ascending puts values that do not start with 'T' first (false before true), then
                // orders by plain string comparison within each group.
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => x[index][0] == 'T').ThenByDescending(x => x[index]).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => x[index][0] == 'T').ThenBy(x => x[index]).ToList();
            }
            else if (order == Order.Number)
            {
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => float.Parse(x[index], CultureInfo.InvariantCulture)).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => float.Parse(x[index], CultureInfo.InvariantCulture)).ToList();
            }
            else
            {
                if (orderedArray[index] == true)
                    newDataX = sla.mItems.OrderByDescending(x => x[index]).ToList();
                else
                    newDataX = sla.mItems.OrderBy(x => x[index]).ToList();
            }
            orderedArray[index] = !orderedArray[index];
            sla.mItems = newDataX;
            // Reassigning the adapter makes the ListView reload from the new mItems.
            ListView.Adapter = sla;
        }

        /// <summary>
        /// Filters from Data rather than mItems, so each call replaces the previous filter and any
        /// sort instead of adding to them. A null condition shows every row. For PlayerHistory,
        /// Columns is added as the first row, and Count includes that row.
        /// </summary>
        public void FilterBy(Func<string[], bool> condition)
		{
            Conditions = condition;

			MaterialListView sla = (MaterialListView)ListView.Adapter;
			List<string[]> newDataX = null;
			if (condition != null)
				newDataX = sla.Data.Where(condition).ToList();
			else
				newDataX = sla.Data.ToList();

			if(Type == DataTableType.PlayerHistory)
				newDataX.Insert(0, Columns);

			Count = newDataX.Count;

			sla.mItems = newDataX;
			ListView.Adapter = sla;
        }

		/// <summary>
		/// The unfiltered total in Data, as opposed to Count, which holds the rows shown.
		/// </summary>
		public int RealCount()
		{
			MaterialListView sla = (MaterialListView)ListView.Adapter;
			return sla.Data.Count;
		}

		/// <summary>
		/// Applies condition on top of the stored Conditions without saving it, so the next
		/// FilterBy or search drops it. Unlike FilterBy, it adds no Columns row for PlayerHistory.
		/// </summary>
		public void FilterByCondition(Func<string[], bool> condition)
        {
            MaterialListView sla = (MaterialListView)ListView.Adapter;
            List<string[]> newDataX = null;
            if (Conditions != null)
                newDataX = sla.Data.Where(Conditions).ToList().Where(condition).ToList();
            else
                newDataX = sla.Data.Where(condition).ToList();

            Count = newDataX.Count;

            sla.mItems = newDataX;
            ListView.Adapter = sla;
        }

        /// <summary>
        /// false clears the stored filter and shows all of Data. true reapplies the stored
        /// Conditions through FilterBy.
        /// </summary>
        public void FilterByData(bool fromSearch)
        {
            if (!fromSearch)
            {
                MaterialListView sla = (MaterialListView)ListView.Adapter;
                List<string[]> newDataX = sla.Data.ToList();
                Conditions = null;
                sla.mItems = newDataX;
                Count = newDataX.Count;
                ListView.Adapter = sla;
            }
            else
            {
                FilterBy(Conditions);
            }
        }

		/// <summary>
		/// s may be shorter than Header; a longer array goes past the end of Header. Renamed
		/// headers also change which tooltip a long press finds.
		/// </summary>
		public void SetHeaderText(string[] s)
		{
			for (int i = 0; i < s.Length; i++)
			{
				Header[i].Text = s[i];
			}
		}

		public string[] GetHeaderText()
		{
			string[] s = new string[Header.Count];
			for (int i = 0; i < Header.Count; i++)
			{
				s[i] = Header[i].Text;
			}
			return s;
		}

		/// <summary>
		/// Inserts Columns at index 0 of the caller's own list, so the caller's list changes too.
		/// The adapter is notified in place instead of reassigned.
		/// </summary>
		public void SetItems(List<string[]> items)
        {
            MaterialListView sla = (MaterialListView)ListView.Adapter;
			items.Insert(0, Columns);

            sla.mItems = items;
            sla.NotifyDataSetChanged();
        }

		public void Highlights(List<string> ls, int horiPos, Color c, Color t)
		{
			MaterialListView sla = (MaterialListView)ListView.Adapter;
			sla.SetHighlighted(ls, horiPos, c, t);
		}

		/// <summary>
		/// text and position are read in step with tv, one entry per index. The long-press handler
		/// picks a tooltip by column index, so entry i must belong to column i.
		/// </summary>
		public void SetTooltip(List<TextView> tv, string[] text, int[] position)
		{
			TooltipList = new List<TooltipContainer>();
			for (int i = 0; i < tv.Count; i++)
			{
				TooltipList.Add(new TooltipContainer(tv[i], text[i], position[i]));
			}
		}
	}
}
