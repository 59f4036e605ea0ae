/*
 * Renders rows of string arrays as table-style list rows for an Android list, picking the row
 * layout from a DataTableType given at construction. The constructor inserts marker rows ("-500"
 * for a header row, "-600" for a thin divider) straight into the caller's list, depending on the
 * standing type. GetView either inflates an XML row with thirteen column TextViews or builds a
 * LinearLayout in code through one of the private builder methods. It then styles marker rows and
 * sizes columns from the screen's pixel width and density. SetHighlighted stores the highlight
 * rules that RosterMove reads while building each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using Hockey_Legacy_2.Model;
using Hockey_Legacy_2.Enumerable;

using Enum = DesignLibrary_Tutorial.Enum;
using Android.Views;
using Android.Graphics;
using DesignLibrary_Tutorial.Material;
using Android.Support.V7.Widget;
using DesignLibrary_Tutorial.Fragments;
using Newtonsoft.Json;
using Android.Views.Animations;
using Android.Graphics.Drawables;

using Math = System.Math;

namespace DesignLibrary_Tutorial.ListViews
{
    /// <summary>
    /// Adapter whose items are string arrays, one array per row, with each element holding the text
    /// of one column.
    /// </summary>
    public class ResponsibleListView: BaseAdapter<string[]>
    {
        /// <summary>
        /// The same list object the caller passed in, including any inserted marker rows. Count,
        /// the indexer and every builder read from it.
        /// </summary>
        public List<string[]> mItems;
        /// <summary>
        /// Copy of the caller's rows taken before any marker rows are inserted, so it never
        /// contains "-500" or "-600" entries.
        /// </summary>
        public List<string[]> Data { get; set; }
        /// <summary>
        /// Holds the same context as Context below; this one is used only to inflate the XML row
        /// layout.
        /// </summary>
        protected Context mContext;

        /// <summary>
        /// Column titles. The header row copies them, and their count sets the column widths and
        /// decides which column views are hidden.
        /// </summary>
        protected string[] mColumn;
        /// <summary>
        /// Rebuilt on every GetView call, so after a call it holds only the column views of the row
        /// just produced.
        /// </summary>
        public List<TextView> textViewList;

        /// <summary>
        /// Set to true when there are nine or more column titles.
        /// </summary>
        private bool Scrollable;

        /// <summary>
        /// Display density scale, used to turn dp values such as padding into pixels.
        /// </summary>
        private float DP;
        /// <summary>
        /// Screen width in pixels; column widths are fractions of it.
        /// </summary>
        private float PXwidth;
        /// <summary>
        /// False after construction and set to true by the first GetView call.
        /// </summary>
        public bool Initialised { get; set; }

        /// <summary>
        /// Selects how GetView builds, fills and sizes each row.
        /// </summary>
        Enum.DataTableType Type;

        Context Context;
        View View;

        /// <summary>
        /// Cell texts that mark a RosterMove row for highlighting. Compared by exact string match
        /// against the cell at HighlightPosition.
        /// </summary>
        private List<String> Highlighted { get; set; }
        private Color HighlightedBackground { get; set; }
        private Color HighlightedTextColor { get; set; }
        /// <summary>
        /// Index of the child inside a RosterMove row whose text is checked against Highlighted.
        /// </summary>
        private int HighlightPosition { get; set; }

        /// <summary>
        /// Returns the row at the given position. Marker rows count as positions, so indexes follow
        /// the list after markers were inserted.
        /// </summary>
        public override string[] this[int position]
        {
            get
            {
                return mItems[position];
            }
        }

        /// <summary>
        /// Includes the inserted header and divider marker rows.
        /// </summary>
        public override int Count
        {
            get
            {
                return mItems.Count;
            }
        }

        /// <summary>
        /// Uses the position itself as the id, so ids change whenever rows are inserted before a
        /// given item.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Stores the rows, inserts marker rows for standings tables, caches display metrics and
        /// records the table type. Layout work waits until GetView.
        /// </summary>
        public ResponsibleListView(Context context, List<string[]> items, string[] column, Material.TeamStandingType t, Enum.DataTableType type, View view) : base()
        {
            // Copied before the inserts below so Data keeps only the real rows.
            Data = items.ToList<string[]>();
            // No copy is made here, so the Insert calls below change the list the caller passed
            // in.
            mItems = items;
            Context = context;
            View = view;

            // The inserts run in sequence, and each index refers to the list as changed by the
            // previous insert. With real rows A, B, C, Conference gives [-500, A, B, -500, -600,
            // C]. Division then adds two more headers, giving [-500, -500, A, B, -500, -600, -500,
            // C]. With fewer than two real rows, Insert(3) is past the end and throws
            // ArgumentOutOfRangeException.
            if (t != Material.TeamStandingType.Null)
            {
                if (t == Material.TeamStandingType.Division || t == Material.TeamStandingType.Conference)
                {
                    mItems.Insert(0, new string[] { "-500" });
                    mItems.Insert(3, new string[] { "-500" });
                    mItems.Insert(4, new string[] { "-600" });
                }

                if (t == Material.TeamStandingType.Division)
                {
                    mItems.Insert(0, new string[] { "-500" });
                    mItems.Insert(6, new string[] { "-500" });
                }

                // League standings only get one header row at the top.
                if(t == Material.TeamStandingType.League)
                {
                    mItems.Insert(0, new string[] { "-500" });
                }
            }

            mContext = context;
            mColumn = column;

            // Density is read once here, so rows built later use the metrics from construction
            // time.
            DP = context.Resources.DisplayMetrics.Density;
            PXwidth = context.Resources.DisplayMetrics.WidthPixels;

            // Example: twelve column titles set Scrollable to true; eight set it to false.
            if (mColumn.Length >= 9)
            {
                Scrollable = true;
            }
            else
            {
                Scrollable = false;
            }

            

            Type = type;

            Initialised = false;
        }

        /// <summary>
        /// Returns the view for one row. Player, PlayerHistory, TeamHistory and Goalie reuse or
        /// inflate the XML row. Team, Scouting, FreeAgent, Trade and RosterMove build a new
        /// LinearLayout through their builder method. Shared steps then style marker rows, and a
        /// per-type block sets widths and texts.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Kept as the starting row so the reset step below can tell whether the returned row
            // is a recycled view.
            View row = convertView;

            if (row == null)
            {
                row = LayoutInflater.From(mContext).Inflate(Resource.Layout.ResponsibleListItem, null, false);                
            }

            // Each builder appends its column views here. TradeList and RosterMove append none, so
            // the shared loops below do nothing for those types.
            textViewList = new List<TextView>();

            // The inflated layout has thirteen column views. Later loops index textViewList by
            // column and by item cell, so neither count may exceed thirteen.
            if (Type == Enum.DataTableType.Player ||
                Type == Enum.DataTableType.PlayerHistory ||
                Type == Enum.DataTableType.TeamHistory ||
                Type == Enum.DataTableType.Goalie)
            {
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem1));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem2));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem3));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem4));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem5));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem6));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem7));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem8));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem9));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem10));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem11));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem12));
                textViewList.Add(row.FindViewById<TextView>(Resource.Id.ColItem13));
            }
            else if (Type == Enum.DataTableType.Team)
            {
                // A new LinearLayout replaces convertView on every call for this type, so recycled
                // views are not reused. Its weight sum of 100 goes with the percentage widths used
                // by the builders.
                row = new LinearLayout(Context);
                LinearLayout.LayoutParams layoutparms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = layoutparms;
                // Passes the width of each badge or projection column as a percentage of the
                // screen. Example: with 8 titles, 50 / (8 - 3) = 10, so each such column is 10
                // percent wide.
                TeamStanding1(Context, ((LinearLayout)row), textViewList, 50.0f / (mColumn.Length - 3));
            }
            else if (Type == Enum.DataTableType.Scouting)
            {
                row = new LinearLayout(Context);
                LinearLayout.LayoutParams layoutparms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = layoutparms;
                Scouting(Context, ((LinearLayout)row), textViewList, 50.0f / (mColumn.Length - 3));
            }
            else if (Type == Enum.DataTableType.FreeAgent)
            {
                row = new LinearLayout(Context);
                LinearLayout.LayoutParams layoutparms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = layoutparms;
                // Unlike the Team and Scouting builders, FreeAgent takes plain fractions of the
                // screen width: 0.2 is 20 percent and 0.15 is 15 percent.
                FreeAgent(Context, ((LinearLayout)row), textViewList, 0.2f, 0.15f);
            }
            else if (Type == Enum.DataTableType.Trade)
            {
                row = new LinearLayout(Context);
                LinearLayout.LayoutParams layoutparms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = layoutparms;
                // The Trade row is built only from mItems[position], so it needs at least nine
                // cells per item (indexes 0 to 8).
                TradeList(Context, ((LinearLayout)row), textViewList, 0.2f, convertView, position);
            }
            else if (Type == Enum.DataTableType.RosterMove)
            {
                row = new LinearLayout(Context);
                LinearLayout.LayoutParams layoutparms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = layoutparms;
                // RosterMove reads cells 0 to 5 of the item, and it also reads the highlight
                // settings stored by SetHighlighted.
                RosterMove(Context, ((LinearLayout)row), textViewList, position);
            }


            // Click handlers are attached only to a freshly created row at position 0. Recycled
            // rows are skipped so the same view does not collect more handlers. Each handler
            // writes the cell text and position to the console.
            foreach (TextView t in textViewList)
            {
                if (convertView == null)
                {
                    if (position == 0)
                    {
                        t.Click += delegate
                        {
                            Console.WriteLine(t.Text + " - " + position);
                        };
                    }
                }
            }

            {
                // Only true when the inflated row is being reused. A recycled view may still carry
                // the gray header or black divider look of an earlier marker row, so the look is
                // reset before restyling.
                if (row == convertView)
                {
                    foreach (TextView t in textViewList)
                    {
                        t.SetBackgroundColor(Color.Transparent);
                        t.SetTypeface(null, TypefaceStyle.Normal);
                        t.SetMinHeight(0);
                        t.SetMaxHeight(int.MaxValue);
                    }
                }

                // A "-500" row is a header: it gets a gray bold background and shows the column
                // titles in place of item data. The loop needs at least as many column views as
                // titles.
                if (mItems[position][0] == "-500")
                {
                    foreach (TextView t in textViewList)
                    {
                        t.SetBackgroundColor(new Color(224, 224, 224));
                        t.SetTypeface(null, TypefaceStyle.Bold);
                    }

                    for (int i = 0; i < mColumn.Length; i++)
                    {
                        textViewList[i].Text = mColumn[i];
                    }
                }

                // A "-600" row is a divider: black with blank text. The height is DP * 0.25
                // pixels, rounded; for example density 4 gives 1 pixel.
                if (mItems[position][0] == "-600")
                {
                    foreach (TextView t in textViewList)
                    {
                        t.SetBackgroundColor(Color.Black);
                        t.SetHeight(Convert.ToInt32(DP * 0.25f));
                    }

                    for (int i = 0; i < mColumn.Length; i++)
                    {
                        textViewList[i].Text = "";
                    }
                }
                // Set after the first row is produced, whatever its type.
                Initialised = true;
            }

            // Team, Player and Goalie rows share one sizing scheme. Column 0 gets 5 percent of the
            // screen, column 1 gets 25 percent, and the other visible columns split 70 percent
            // evenly. Example: 1080 px wide and 9 titles give 54 px, 270 px, then each remaining
            // column at least 1080 * 0.10 = 108 px.
            if (Type == Enum.DataTableType.Team || Type == Enum.DataTableType.Player || Type == Enum.DataTableType.Goalie)
            {
                float width = (70f / (mColumn.Length - 2));

                textViewList[0].SetWidth(Convert.ToInt16(PXwidth * 0.05));
                textViewList[1].SetWidth(Convert.ToInt16(PXwidth * 0.25));

                // Team rows keep the texts set by TeamStanding1, and marker rows keep the texts
                // set above, so only ordinary Player and Goalie rows copy item cells.
                if (Type != Enum.DataTableType.Team && mItems[position][0] != "-500" && mItems[position][0] != "-600")
                {
                    // Copies cells one to one into the column views. The item's length, not the
                    // title count, decides how many cells are written.
                    for (int i = 0; i < mItems[position].Length; i++)
                    {
                        textViewList[i].Text = mItems[position][i];
                    }
                }

                // Column views past the last title are hidden, so the inflated row with thirteen
                // views shows only as many columns as there are titles.
                for (int i = 2; i < textViewList.Count; i++)
                {
                    if (i < mColumn.Length)
                    {
                        textViewList[i].SetMinWidth(Convert.ToInt32(PXwidth * (width / 100)));
                        textViewList[i].SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
                    }
                    else
                    {
                        textViewList[i].Visibility = ViewStates.Gone;
                    }
                }
            }
            else if (Type == Enum.DataTableType.PlayerHistory)
            {
                // Same scheme as above with wider first columns: 12 percent and 18 percent of the
                // screen, and 70 percent split over the remaining titles.
                float width = (70f / (mColumn.Length - 2));

                textViewList[0].SetWidth(Convert.ToInt16(PXwidth * 0.12));
                textViewList[1].SetWidth(Convert.ToInt16(PXwidth * 0.18));

                // Position 0 gets fixed texts in its first two columns; every other position
                // copies its item cells.
                if (position == 0)
                {
                    textViewList[0].Text = "# ";
                    textViewList[1].Text = "Team";
                }
                else
                {
                    for (int i = 0; i < mItems[position].Length; i++)
                    {
                        textViewList[i].Text = mItems[position][i];
                    }
                }

                for (int i = 2; i < textViewList.Count; i++)
                {
                    if (i < mColumn.Length)
                    {
                        textViewList[i].SetMinWidth(Convert.ToInt32(PXwidth * (width / 100)));
                        textViewList[i].SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
                    }
                    else
                    {
                        textViewList[i].Visibility = ViewStates.Gone;
                    }
                }
            }
            else if (Type == Enum.DataTableType.Scouting)
            {
                // Scouting rows use widths of 10, 30 and 10 percent for the first three columns.
                // The fifth column gets a minimum width of 50 percent split over the titles beyond
                // three.
                float width = (50.0f / (mColumn.Length - 3));

                textViewList[0].SetWidth(Convert.ToInt16(PXwidth * 0.1));
                textViewList[1].SetWidth(Convert.ToInt16(PXwidth * 0.3));
                textViewList[2].SetWidth(Convert.ToInt16(PXwidth * 0.1));
                // Index 4 is the Projection view appended last by the Scouting builder.
                textViewList[4].SetMinWidth(Convert.ToInt32(PXwidth * (width / 100)));

                textViewList[0].Text = mItems[position][0];
                textViewList[1].Text = mItems[position][1];
                textViewList[2].Text = mItems[position][2];
                textViewList[3].Text = mItems[position][3];
                textViewList[4].Text = mItems[position][4];

                // Cell 5 must be the exact name of a Motivation value, or Enum.Parse throws
                // ArgumentException. The badge around cell 3's text takes the color mapped from
                // that value.
                Badge.ApplyDesign(textViewList[3], Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][5])), Color.White);
            }
            else if (Type == Enum.DataTableType.FreeAgent)
            {
                // The six indexes used here match the six views the FreeAgent builder appends.
                float width = (50.0f / (mColumn.Length - 3));

                textViewList[0].SetWidth(Convert.ToInt16(PXwidth * 0.2));
                textViewList[1].SetWidth(Convert.ToInt16(PXwidth * 0.1));
                textViewList[2].SetWidth(Convert.ToInt16(PXwidth * 0.1));

                // These rows show fixed literal texts rather than values from mItems.
                textViewList[0].Text = "Galchenyuk";
                textViewList[1].Text = "92";
                textViewList[2].Text = "RW";
                textViewList[3].Text = "Franchise";
                textViewList[4].Text = "UFA";
                textViewList[5].Text = "6 x $10.500M";

                Badge.ApplyDesign(textViewList[3], Color.Red, Color.White);
                Badge.ApplyDesign(textViewList[4], Color.Red, Color.White);
            }


            return row;
        }

        /// <summary>
        /// Builds the five Team cells: "#", "Name", "LW", a red "Franchise" label wrapped in a
        /// fixed-width layout, and "Projection". Each TextView is appended to l in that order, so l
        /// index 3 is the inner label, not its wrapper.
        /// </summary>
        private void TeamStanding1(Context c, LinearLayout layout, List<TextView> l, float width)
        {
            TextView col1 = new TextView(c);
            LinearLayout.LayoutParams colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

            // The first three cells share one LayoutParams object: wrap-content width and parent
            // height.
            col1.LayoutParameters = colparms1;
            col1.Text = "#";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "Name";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "LW";
            col1.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            // FRANCHISE BADGE
            col1 = new TextView(c);
            // The badge gets its own wrap-content params so it keeps its natural size inside the
            // fixed-width wrapper.
            colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            col1.LayoutParameters = colparms1;
            col1.Text = "Franchise";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetBackgroundColor(Color.Red);
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);

            LinearLayout ly = new LinearLayout(c);
            // Wrapper width is width percent of the screen. Example: 10 percent on 1080 px gives
            // 108 px.
            colparms1 = new LinearLayout.LayoutParams(Convert.ToInt32(PXwidth * (width / 100)), ViewGroup.LayoutParams.WrapContent);
            ly.LayoutParameters = colparms1;
            ly.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            ly.Orientation = Orientation.Horizontal;
            ly.SetGravity(GravityFlags.Center);
            ly.AddView(col1);
            layout.AddView(ly);

            col1 = new TextView(c);
            // colparms1 still refers to the wrapper's params at this point, so Projection gets the
            // same fixed pixel width as the Franchise wrapper.
            col1.LayoutParameters = colparms1;
            col1.Text = "Projection";
            col1.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);
        }

        /// <summary>
        /// Builds the same five cells as TeamStanding1 with the same widths. GetView then
        /// overwrites their texts with the item's cells 0 to 4.
        /// </summary>
        private void Scouting(Context c, LinearLayout layout, List<TextView> l, float width)
        {
            TextView col1 = new TextView(c);
            LinearLayout.LayoutParams colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

            col1.LayoutParameters = colparms1;
            col1.Text = "#";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "Name";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "LW";
            col1.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            col1.LayoutParameters = colparms1;
            col1.Text = "Franchise";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetBackgroundColor(Color.Red);
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);

            LinearLayout ly = new LinearLayout(c);
            // Width is width percent of the screen, the same value GetView later uses as the
            // minimum width of index 4.
            colparms1 = new LinearLayout.LayoutParams(Convert.ToInt32(PXwidth * (width / 100)), ViewGroup.LayoutParams.WrapContent);
            ly.LayoutParameters = colparms1;
            ly.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            ly.Orientation = Orientation.Horizontal;
            ly.SetGravity(GravityFlags.Center);
            ly.AddView(col1);
            layout.AddView(ly);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "Projection";
            col1.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);
        }

        /// <summary>
        /// Builds one roster row from item cells 0 to 4 and colors cell 3 as a badge using the
        /// Motivation named in cell 5. Colors are then applied if the row matches the stored
        /// highlight rule. None of its views go into l.
        /// </summary>
        private void RosterMove(Context c, LinearLayout layout, List<TextView> l, int pos)
        {
            LinearLayout row1 = new LinearLayout(c);
            LinearLayout.LayoutParams ls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            row1.Orientation = Orientation.Horizontal;
            row1.SetPadding(0, Convert.ToInt32(5 * DP), 0, Convert.ToInt32(5 * DP));
            row1.LayoutParameters = ls;
            // The cell weights below add up to this sum: 0.3 + 0.1 + 0.1 + 0.25 + 0.25 = 1.0.
            row1.WeightSum = 1.0f;

            TextView n1 = new TextView(c);
            ls = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            ls.Weight = 0.3f;
            n1.LayoutParameters = ls;
            n1.Text = mItems[pos][0];
            n1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            n1.SetPadding(Convert.ToInt16(5 * DP), n1.PaddingTop, n1.PaddingRight, n1.PaddingBottom);

            TextView n2 = new TextView(c);
            ls = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            ls.Weight = 0.1f;
            n2.LayoutParameters = ls;
            n2.Text = mItems[pos][1];
            n2.Gravity = GravityFlags.Center;

            TextView n3 = new TextView(c);
            ls = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            ls.Weight = 0.1f;
            n3.LayoutParameters = ls;
            n3.Text = mItems[pos][2];
            n3.Gravity = GravityFlags.Center;

            // Wrapped in its own layout below so the badge keeps its natural size and stays
            // centered inside its 0.25 share.
            TextView n4 = new TextView(c);
            n4.Text = mItems[pos][3];
            n4.Gravity = GravityFlags.Center;

            LinearLayout ll = new LinearLayout(c);
            ls = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
            ls.Gravity = GravityFlags.Center;
            ls.Weight = 0.25f;
            ll.LayoutParameters = ls;
            ll.Orientation = Orientation.Horizontal;
            ll.SetGravity(GravityFlags.Center);
            ll.AddView(n4);
            // Cell 5 must be a Motivation value name, or Enum.Parse throws ArgumentException.
            Badge.ApplyDesign(n4, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[pos][5])), Color.White);

            TextView n5 = new TextView(c);
            ls = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            ls.Weight = 0.25f;
            n5.LayoutParameters = ls;
            n5.Text = mItems[pos][4];
            n5.Gravity = GravityFlags.Center;


            // Child order here sets what HighlightPosition points at: 0 name, 1 and 2 the small
            // cells, 3 the badge wrapper, 4 the last cell.
            row1.AddView(n1);
            row1.AddView(n2);
            row1.AddView(n3);
            row1.AddView(ll);
            row1.AddView(n5);

            layout.AddView(row1);

            // The child at HighlightPosition is cast to TextView, so the position must be 0, 1, 2
            // or 4. Index 3 is a LinearLayout, and the cast would throw InvalidCastException. The
            // highlight text color skips the badge, which keeps its white text.
            if (Highlighted != null && Highlighted.Contains(((TextView)(((ViewGroup)row1).GetChildAt(HighlightPosition))).Text))
            {
                row1.SetBackgroundColor(HighlightedBackground);

                n1.SetTextColor(HighlightedTextColor);
                n3.SetTextColor(HighlightedTextColor);
                n2.SetTextColor(HighlightedTextColor);
                n5.SetTextColor(HighlightedTextColor);
            }
        }

        /// <summary>
        /// Builds a trade entry as a card. Inside it, a bordered horizontal strip holds a padded
        /// column and a vertical block. That block has a 40 dp name line and a 40 dp detail line
        /// with six weighted cells. Cells come from item indexes 0 to 8, and nothing goes into l.
        /// </summary>
        private void TradeList(Context c, LinearLayout layout, List<TextView> l, float width, View view, int pos)
        {

            // Light gray fill with a 3 px lighter border, used as the background of the strip
            // inside the card.
            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            gd.SetColor((int)new Android.Graphics.Color(238, 238, 238));
            gd.SetStroke(3, new Color(224, 224, 224));

            CardView cv = new CardView(c);
            LinearLayout.LayoutParams lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            cv.LayoutParameters = lls;

            LinearLayout l2 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            l2.Orientation = Orientation.Vertical;
            l2.LayoutParameters = lls;

            LinearLayout l3 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            l3.Orientation = Orientation.Horizontal;
            (lls as ViewGroup.MarginLayoutParams).SetMargins(0, 5, 0, 5);
            l3.LayoutParameters = lls;
            l3.Background = gd;

            LinearLayout l6 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            lls.Gravity = GravityFlags.Center;
            l6.Orientation = Orientation.Vertical;
            l6.LayoutParameters = lls;
            l6.SetPadding(5, 5, 5, 5);
            l6.SetGravity(GravityFlags.Center);

            // First line: the team name in bold, taking the line's whole weight.
            LinearLayout l4 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(40 * DP));
            l4.Orientation = Orientation.Horizontal;
            l4.LayoutParameters = lls;
            l4.WeightSum = 1.0f;

            // TEAM NAME
            TextView name = new TextView(c);
            LinearLayout.LayoutParams colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 1.0f;
            name.LayoutParameters = colparms3;
            name.Text = mItems[pos][0];
            name.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            name.SetPadding(Convert.ToInt16(5 * DP), name.PaddingTop, name.PaddingRight, name.PaddingBottom);
            name.SetTypeface(name.Typeface, TypefaceStyle.Bold);
            View dy = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            dy.SetBackgroundColor(new Color(238, 238, 238));
            dy.LayoutParameters = lls;

            l4.AddView(name);


            // Second line: the weights of its six cells add up to 1.0 (0.1 + 0.1 + 0.1 + 0.3 + 0.1
            // + 0.3).
            LinearLayout l5 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(40 * DP));
            l5.Orientation = Orientation.Horizontal;
            l5.LayoutParameters = lls;
            l5.WeightSum = 1.0f;
            l5.SetPadding(0, 0, 0, 5);


            // Scales cell 1 to a percentage of 6000, capped at 100 only from above. Examples:
            // "3000" gives 50, "9000" gives 100, "-1200" gives -20. A non-numeric cell throws
            // FormatException.
            int test = Convert.ToInt32(((Math.Min(Convert.ToInt32(mItems[pos][1]), 6000) / 6000.0) * 100));

            // Passes 50 plus half of the percentage, so 0 to 100 maps to 50 to 100; -20 gives 40.
            // A negative percentage selects the red color instead of the green one.
            CircularProgressBar CPB = new CircularProgressBar(Fragment1.LaView, l5, 50 + Convert.ToInt32(test * 0.5)
                , "", test >= 0 ? new Color(82, 178, 2) : new Color(252, 86, 82), Color.Gray, 35, false);

            TextView pick1 = new TextView(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 0.1f;
            pick1.LayoutParameters = colparms3;
            // The text "Draft Pick" in cell 2 is shown as an empty cell.
            pick1.Text = mItems[pos][2] == "Draft Pick" ? "" : mItems[pos][2];
            pick1.Gravity = GravityFlags.Center;

            TextView pick2 = new TextView(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 0.1f;
            pick2.LayoutParameters = colparms3;
            pick2.Text = mItems[pos][3];
            pick2.Gravity = GravityFlags.Center;

            TextView pick3 = new TextView(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 0.1f;
            pick3.LayoutParameters = colparms3;
            pick3.Text = mItems[pos][4];
            pick3.Gravity = GravityFlags.Center;

            TextView motivation = new TextView(c);
            motivation.Text = mItems[pos][5];
            motivation.Gravity = GravityFlags.Center;

            LinearLayout motivationLayout = new LinearLayout(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
            colparms3.Gravity = GravityFlags.Center;
            colparms3.Weight = 0.3f;
            motivationLayout.LayoutParameters = colparms3;
            motivationLayout.Orientation = Orientation.Horizontal;
            motivationLayout.SetGravity(GravityFlags.Center);
            motivationLayout.AddView(motivation);

            // Cell 6 of "None" leaves the motivation text without a badge. Any other value must be
            // a Motivation name, or Enum.Parse throws.
            if(mItems[pos][6] != "None")
            {
                Badge.ApplyDesign(motivation, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[pos][6])), Color.White);
            }

            TextView weight = new TextView(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 0.1f;
            weight.LayoutParameters = colparms3;
            weight.Text = mItems[pos][7];
            weight.Gravity = GravityFlags.Center;

            TextView salary = new TextView(c);
            colparms3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            colparms3.Weight = 0.3f;
            salary.LayoutParameters = colparms3;
            // An empty cell 8 stays empty. Otherwise it must parse as an int before Conv.ToString
            // formats it.
            salary.Text = mItems[pos][8] == "" ? "" : Hockey_Legacy_2.Model.Conv.ToString(Convert.ToInt32(mItems[pos][8]));
            salary.Gravity = GravityFlags.Center;     

            l5.AddView(pick1);
            l5.AddView(pick2);
            l5.AddView(pick3);
            l5.AddView(motivationLayout);
            l5.AddView(weight);
            l5.AddView(salary);

            View dy2 = new LinearLayout(c);
            lls = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 30);
            dy2.LayoutParameters = lls;
            dy2.SetBackgroundColor(Color.Red);

            // Views are attached only after they are filled, nesting strip content into the strip,
            // the strip into the card, and the card into the row.
            l2.AddView(l4);
            l2.AddView(l5);
            l3.AddView(l6);
            l3.AddView(l2);
            cv.AddView(l3);
            layout.AddView(cv);
        }

        /// <summary>
        /// Builds six header-style cells: "Player", "Ovr", "LW", a "Franchise" badge and a "CT"
        /// badge each in its own fixed-width wrapper, and "$". All six TextViews are appended to l
        /// in that order, which is the order GetView's FreeAgent branch indexes.
        /// </summary>
        private void FreeAgent(Context c, LinearLayout layout, List<TextView> l, float width, float width2)
        {
            TextView col1 = new TextView(c);
            LinearLayout.LayoutParams colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

            col1.LayoutParameters = colparms1;
            col1.Text = "Player";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.CenterVertical;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "Ovr";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetPadding(Convert.ToInt16(5.0 * DP), Convert.ToInt16(10.0 * DP), Convert.ToInt16(5.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            col1.LayoutParameters = colparms1;
            col1.Text = "LW";
            col1.SetPadding(Convert.ToInt16(5.0 * DP), Convert.ToInt16(10.0 * DP), Convert.ToInt16(5.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            // The later call wins, so the LW cell ends at 10 sp.
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);

            col1 = new TextView(c);
            colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            col1.LayoutParameters = colparms1;
            col1.Text = "Franchise";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
            col1.Gravity = GravityFlags.Center;
            col1.SetBackgroundColor(Color.Red);
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);

            LinearLayout layout1 = new LinearLayout(c);
            // width is a fraction here, so 0.2 on 1080 px gives a 216 px wrapper.
            colparms1 = new LinearLayout.LayoutParams(Convert.ToInt32(PXwidth * (width)), ViewGroup.LayoutParams.WrapContent);
            colparms1.Gravity = GravityFlags.Center;
            layout1.LayoutParameters = colparms1;
            layout1.Orientation = Orientation.Horizontal;
            layout1.SetGravity(GravityFlags.Center);
            layout1.AddView(col1);
            layout.AddView(layout1);

            col1 = new TextView(c);
            colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            col1.LayoutParameters = colparms1;
            col1.Text = "CT";
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            col1.SetBackgroundColor(Color.Red);
            l.Add(col1);

            LinearLayout layout2 = new LinearLayout(c);
            // width2 is also a fraction: 0.15 on 1080 px gives 162 px.
            colparms1 = new LinearLayout.LayoutParams(Convert.ToInt32(PXwidth * (width2)), ViewGroup.LayoutParams.WrapContent);
            colparms1.Gravity = GravityFlags.Center;
            layout2.LayoutParameters = colparms1;
            layout2.Orientation = Orientation.Horizontal;
            layout2.SetGravity(GravityFlags.Center);
            layout2.AddView(col1);
            layout.AddView(layout2);

            col1 = new TextView(c);
            colparms1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            col1.LayoutParameters = colparms1;
            col1.Text = "$";
            col1.SetPadding(0, Convert.ToInt16(10.0 * DP), Convert.ToInt16(18.0 * DP), Convert.ToInt16(10.0 * DP));
            col1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13f);
            col1.Gravity = GravityFlags.Center;
            col1.SetTextColor(new Color(33, 33, 33));
            l.Add(col1);
            layout.AddView(col1);
        }

        /// <summary>
        /// Stores the highlight rule used by RosterMove. It does not refresh the list, so rows
        /// already built keep their look until GetView builds them again. Passing null for h turns
        /// highlighting off.
        /// </summary>
        public void SetHighlighted(List<String> h, int horiPos, Color c, Color t)
        {
            HighlightedBackground = c;
            Highlighted = h;
            HighlightPosition = horiPos;
            HighlightedTextColor = t;
        }
    }
}
