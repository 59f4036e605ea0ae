/*
 * Renders a table of string[] rows as an Android list: each row becomes a horizontal LinearLayout
 * of weighted cells, and the table type passed to the constructor decides the cell kinds, colours
 * and fonts. GetView builds a row's child views only when Android hands it no recycled view, using
 * the per-type layout builder, and then fills the cells for the current position with the matching
 * per-type filler. The builder and filler of a pair must agree on child order and kind, because
 * the filler casts children by index (TextView, or a LinearLayout wrapping a chip, image or bar).
 * Types without such a pair go through Other, which builds and fills in one pass. SetHighlighted
 * stores shared highlight state that several fillers read.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Java.Lang;
using System.Collections.Generic;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using System.Linq;
using Newtonsoft.Json;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial.ListViews
{
    /// <summary>
    /// Adapter over mItems: the indexer, Count and item ids all work on that list, so positions
    /// include any header rows the constructor inserted.
    /// </summary>
    class MaterialListView : BaseAdapter<string[]>
    {
        /// <summary>
        /// The caller's own list object, not a copy, so the header rows inserted by the constructor
        /// also appear in the list the caller passed in. Every filler reads cell values from here
        /// by column index, so each data row must have at least as many entries as the highest
        /// index its filler reads.
        /// </summary>
        public List<string[]> mItems; //declare the list of string[] 
        /// <summary>
        /// Row height in density-independent units; each use multiplies it by DP to get pixels,
        /// e.g. 40 × 2.0 density gives 80 px. It is static, so a change applies to every instance
        /// of the adapter.
        /// </summary>
        public static int ItemHeight = 40;
        protected Context mContext;

        /// <summary>
        /// Snapshot taken with ToList before any header insertion, so it holds only the rows the
        /// caller supplied, while mItems gains the inserted headers.
        /// </summary>
        public List<string[]> Data { get; set; }

        /// <summary>
        /// Column labels; their count sets how many cells every builder and most fillers create or
        /// visit per row.
        /// </summary>
        private string[] Columns;
        /// <summary>
        /// One layout weight per column, read in parallel with Columns, so it must be at least as
        /// long. Rows use a WeightSum of 100, so the weights act as percentages of the row width:
        /// 30 means 30%.
        /// </summary>
        private int[] Percents;
        /// <summary>
        /// Screen density from DisplayMetrics, used to turn ItemHeight into pixels.
        /// </summary>
        private float DP;
        private float PXwidth;
        private static bool FixedHeader { get; set; }
        /// <summary>
        /// Table kind chosen at construction; it selects the layout builder and the filler in
        /// GetView, and some branches in Other.
        /// </summary>
        private Enum.DataTableType type;

        /// <summary>
        /// Read only by the Player filler: when false, the first cell shows the 1-based position
        /// instead of the row's own first value.
        /// </summary>
        public bool StickFirstPosition { get; set; }
        /// <summary>
        /// Keys that mark rows for highlighting. A row is highlighted when its value at index
        /// HighlightPosition is in this list. Null, the state until SetHighlighted is called,
        /// disables every highlight branch.
        /// </summary>
        List<string> Highlighted { get; set; }
        Color HighlightedBackground { get; set; }
        Color HighlightedTextColor { get; set; }
        /// <summary>
        /// Index into each row array whose value is looked up in Highlighted; it must be valid for
        /// every row the highlighting fillers see.
        /// </summary>
        int HighlightPosition { get; set; }

        /// <summary>
        /// Returns the array itself, so callers see header rows as well as data rows.
        /// </summary>
        public override string[] this[int position]
        {
            get { return mItems[position]; }
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// The position doubles as the id, so ids shift whenever rows are inserted.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }



        /// <summary>
        /// Stores the row list, column labels and weights, and reads display metrics from the
        /// context. For two table types it then inserts header rows into mItems, which Count, the
        /// indexer and GetView all see.
        /// </summary>
        public MaterialListView(Context context, List<string[]> items, string[] column, int[] percents, Enum.DataTableType dt)
        {
            // ToList builds a new list, so Data keeps the pre-insertion rows; mItems on the next
            // line is the same object as items.
            Data = items.ToList();
            mItems = items;
            mContext = context;
            Columns = column;
            Percents = percents;
            DP = context.Resources.DisplayMetrics.Density;
            PXwidth = context.Resources.DisplayMetrics.WidthPixels;
            type = dt;

            // For WildCard, six group header rows go in at fixed indexes. Each Insert shifts the
            // later rows, so each index applies to the list as it stands after the earlier
            // inserts. List.Insert throws when the index exceeds Count; the last insert, at 29,
            // runs on a list of n + 5 rows, so the caller must supply at least 24.
            if (type == Enum.DataTableType.WildCard)
            {

                // Each header starts with an empty string and has seven entries, so Other draws it
                // as a grey bold header from its own values. The inserts at 1, 5 and 9 leave rows
                // 2–4 and 6–8 under the first two headers, and rows 10–20 under the third.
                mItems.Insert(1, new string[] { "", "North East", "GP", "W", "L", "OTL", "PTS" });
                mItems.Insert(5, new string[] { "", "South East", "GP", "W", "L", "OTL", "PTS" });
                mItems.Insert(9, new string[] { "", "Wild Card", "GP", "W", "L", "OTL", "PTS" });

                // The second group mirrors the first: headers at 21, 25 and 29 leave rows 22–24
                // and 26–28 between them, with the remaining rows after 29.
                mItems.Insert(21, new string[] { "", "North West", "GP", "W", "L", "OTL", "PTS" });
                mItems.Insert(25, new string[] { "", "South West", "GP", "W", "L", "OTL", "PTS" });
                mItems.Insert(29, new string[] { "", "Wild Card", "GP", "W", "L", "OTL", "PTS" });
            } else if (type == Enum.DataTableType.PlayerHistory)
            {
                // The column labels become row 0, and the PlayerHistory filler colours position 0
                // grey as a header.
                mItems.Insert(0, column);
            }
        }

        /// <summary>
        /// Returns one row view per position. It first makes sure a LinearLayout with the right
        /// child structure exists, building one only when nothing is recycled, and then binds the
        /// position's values into it.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {

            // Android may pass a row built earlier for another position. For paired types that row
            // already has the right children and only needs refilling.
            Android.Views.View row = convertView;

            if (row == null)
            {
                // A new row fills the parent's width and wraps its height. Its WeightSum of 100
                // makes each cell's Percents weight a share of the width.
                row = new LinearLayout(mContext);
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                ((LinearLayout)row).WeightSum = 100;
                row.LayoutParameters = param;
                // Only one builder runs, based on type, and it appends all child views for the
                // columns. Any type without its own builder falls to Other.
                if (type == Enum.DataTableType.FreeAgent)
                {
                    row = FreeAgentLayout(row);
                }
                else if (type == Enum.DataTableType.PlayerHistory)
                {
                    row = PlayerHistoryLayout(row);
                }
                else if (type == Enum.DataTableType.Player)
                {
                    row = PlayerLayout(row);
                }
                else if (type == Enum.DataTableType.Retirement)
                {
                    row = RetirementLayout(row);
                }
                else if (type == Enum.DataTableType.ContractResult)
                {
                    row = ContractResultLayout(row);
                } 
                else if (type == Enum.DataTableType.Scouting)
                {
                    row = ScoutingLayout(row);
                }
                else if (type == Enum.DataTableType.Draft)
                {
                    row = DraftLayout(row);
                }
                else if (type == Enum.DataTableType.RosterMove)
                {
                    row = RosterMoveLayout(row);
                }
                else if (type == Enum.DataTableType.DraftBoard)
                {
                    row = DraftBoardLayout(row);
                }
                else if (type == Enum.DataTableType.Trade)
                {
                    row = TradeLayout(row);
                }
                else
                {
                    // Other both builds and fills, so a fresh row for these types is complete
                    // here, and the second chain below skips it because convertView is null.
                    row = Other(row, position);
                }

            }

            // Second dispatch: the filler for each paired type casts children by index and
            // overwrites text, colours and images. This is what makes recycled rows show the
            // current position.
            if (type == Enum.DataTableType.Scouting)
            {
                Scouting(row, position);
            }
            else if (type == Enum.DataTableType.FreeAgent)
            {
                FreeAgent(row, position);
            }
            else if (type == Enum.DataTableType.PlayerHistory)
            {
                PlayerHistory(row, position);
            }
            else if (type == Enum.DataTableType.Player)
            {
                Player(row, position);
            }
            else if (type == Enum.DataTableType.Retirement)
            {
                Retirement(row, position);
            }
            else if (type == Enum.DataTableType.ContractResult)
            {
                ContractResult(row, position);
            }
            else if (type == Enum.DataTableType.Draft)
            {
                Draft(row, position);
            }
            else if (type == Enum.DataTableType.DraftBoard)
            {
                DraftBoard(row, position);
            }
            else if (type == Enum.DataTableType.RosterMove)
            {
                RosterMove(row, position);
            } else if (type == Enum.DataTableType.Trade)
            {
                Trade(row, position);
            }
            else if (convertView != null)
            {
                ((LinearLayout)row).RemoveAllViews();
                // Other appends cells rather than updating them, so the recycled row's old
                // children were cleared just above; without that, each reuse would add a second
                // set of cells.
                row = Other(row, position);
            }
            
            return row;
        }


        /// <summary>
        /// Builds and fills cells in one pass for types without a builder/filler pair, choosing
        /// among three row forms by the row's first value and length. It reads mItems[position][0],
        /// so every row needs at least one entry.
        /// </summary>
        private View Other(View row, int position)
        {
            LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            // An empty first value marks a header row.
            if (mItems[position][0] == "")
            {
                // Headers with more than one entry label themselves. Any column past the row's
                // length gets blank text, e.g. a 3-entry header under 7 columns shows its last 4
                // cells empty.
                if (mItems[position].Length > 1)
                {
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        TextView stats1 = new TextView(mContext);
                        // Header cells take a fixed 40 dp height, scaled by DP.
                        p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(40 * DP), Percents[i]);
                        stats1.LayoutParameters = p;
                        stats1.Text = (i < mItems[position].Length ? mItems[position][i] : "");
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                        stats1.Gravity = GravityFlags.Center;
                        stats1.SetTextColor(new Color(33, 33, 33));
                        stats1.SetBackgroundColor(new Color(224, 224, 224));
                        stats1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        // For these table types the second header cell is left-aligned to line up
                        // with the name column of the data rows below.
                        if (type == Enum.DataTableType.WildCard || type == Enum.DataTableType.Division || type == Enum.DataTableType.Team)
                        {
                            if (i == 1)
                            {
                                stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                            }
                        }
                        ((LinearLayout)row).AddView(stats1);

                    }
                }
                else
                {
                    // A header row of length 1 shows the Columns labels instead of its own values.
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        TextView stats1 = new TextView(mContext);
                        p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                        stats1.LayoutParameters = p;
                        stats1.Text = Columns[i];
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                        stats1.Gravity = GravityFlags.Center;
                        stats1.SetTextColor(new Color(33, 33, 33));
                        stats1.SetBackgroundColor(new Color(224, 224, 224));
                        stats1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        ((LinearLayout)row).AddView(stats1);

                    }
                }


            }
            else if (mItems[position].Length == 2)
            {
                // A row of exactly two entries with a non-empty first value becomes one full-width
                // banner. Entry 1 is the text, entry 0 the background colour.
                TextView stats1 = new TextView(mContext);
                p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32(ItemHeight * DP));
                stats1.LayoutParameters = p;
                stats1.Text = mItems[position][1];
                stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                stats1.SetTextColor(Color.White);
                // Color.ParseColor accepts colour strings such as "#RRGGBB" and throws on anything
                // it cannot parse, so entry 0 of a banner row must be such a string.
                stats1.SetBackgroundColor(Color.ParseColor(mItems[position][0]));
                stats1.SetPadding(5, 0, 0, 0);
                stats1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                ((LinearLayout)row).AddView(stats1);
            }
            else
            {
                // Ordinary data row: one weighted cell per column, so the row needs at least
                // Columns.Length entries.
                for (int i = 0; i < Columns.Length; i++)
                {
                    TextView stats1 = new TextView(mContext);
                    p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    // For Player tables the first cell shows a 1-based rank, e.g. position 4 shows
                    // "5", whatever the row holds at index 0.
                    if (type == Enum.DataTableType.Player && i == 0)
                    {
                        stats1.Text = (position + 1).ToString();
                    }
                    else
                    {
                        stats1.Text = mItems[position][i];
                    }
                    
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    // For team-style tables the name column is left-aligned, and if the row's name
                    // at index 1 contains the city of Link.UserTeam, every cell of that row is
                    // bold.
                    if (type == Enum.DataTableType.WildCard || type == Enum.DataTableType.Division || type == Enum.DataTableType.Team || type == Enum.DataTableType.Player)
                    {
                        if (i == 1)
                        {
                            stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                        }

                        if (mItems[position][1].Contains(Link.UserTeam.City))
                        {
                            stats1.SetTypeface(stats1.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        }
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }

            return row;
        }

        /// <summary>
        /// Fills the plain text cells built by PlayerHistoryLayout. Each call sets the background,
        /// so recycled rows do not keep a previous row's colour.
        /// </summary>
        private void PlayerHistory(View row, int position)
        {
            // Position 0 holds the label row the constructor inserted, so it gets the grey header
            // colour and all other rows white.
            var color = (position == 0) ? new Color(224, 224, 224) : Color.White;
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                stats1.SetBackgroundColor(color);
                stats1.Text = mItems[position][i];
                stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                
            }
        }

        /// <summary>
        /// Builds one weighted text cell per column for PlayerHistory rows; the filler supplies
        /// text and background later.
        /// </summary>
        private View PlayerHistoryLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1 = new TextView(mContext);
                LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                stats1.LayoutParameters = p;
                stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                stats1.SetTextColor(new Color(33, 33, 33));
                stats1.Gravity = GravityFlags.Center;
                // The second column is left-aligned with 10 px padding, the layout used here for
                // name columns.
                if (i == 1)
                {
                    stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    stats1.SetPadding(10, 0, 0, 0);
                }
                stats1.SetTextColor(new Color(33, 33, 33));
                ((LinearLayout)row).AddView(stats1);
            }
            return row;
        }

        /// <summary>
        /// Fills a Trade row built by TradeLayout. Column 0 gets a label plus a signed bar, column
        /// 3 a chip, and the rest text; every cell gets the alternating or highlight colours. Rows
        /// are read up to index 8, so they need at least nine entries.
        /// </summary>
        private void Trade(View row, int position)
        {
            // The local type is the row's entry 1 and hides the field of the same name inside this
            // method; the value "P" switches columns 1 and 3 to a different form.
            var type = mItems[position][1];
            // Even positions get (239,239,231) and odd ones (246,247,239); the same striping
            // recurs in the other fillers.
            var color = position % 2 == 0 ? new Color(239, 239, 231) : new Color(246, 247, 239);
            var textColor = Color.Black;
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 3 is a wrapper LinearLayout holding a single chip TextView.
                if (i == 3)
                {
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    TextView stats2 = (TextView)layout.GetChildAt(0);
                    // For rows whose entry 1 is not "P", the chip shows entry 3 in the colour
                    // Link.GetMotivationColor gives for the Motivation named in entry 6.
                    // Enum.Parse throws if entry 6 is not a member name.
                    if (type != "P")
                    {
                        stats2.Text = mItems[position][i];
                        DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats2, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][6])), Color.White);
                    }
                    else
                    {

                        // Rows marked "P" get an empty chip drawn in the highlight colour when the
                        // row is highlighted, otherwise in the row's stripe colour.
                        stats2.Text = "";
                        if (Highlighted != null)
                        {
                            if (Highlighted.Contains(mItems[position][HighlightPosition]))
                            {
                                DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats2, HighlightedBackground, textColor, 13);
                            } else
                            {
                                DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats2, color, textColor, 13);
                            }
                        } else
                        {
                            DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats2, color, textColor, 13);
                        }

                    }

                    // A highlighted row also recolours the chip's wrapper, overriding the stripe
                    // colour set at the top of this branch.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            layout.SetBackgroundColor(HighlightedBackground);
                        }
                    }
                    
                } else if (i == 0)
                {
                    // Column 0's bar: entry 8 is parsed as an integer and mapped by GetValueIndex
                    // onto a signed scale. The bar fills a tenth of the width per scale step, e.g.
                    // "300" maps to 3, giving 0.3, which fills 30%. Convert.ToInt32 throws on a
                    // non-numeric string.
                    int value = GetValueIndex(System.Convert.ToInt32(mItems[position][8]));
                    float total = 0.1f * System.Math.Abs(value);
                    // The sign picks the palette: zero or positive uses blues, negative uses reds.
                    // The darker shade fills the measured part and the lighter one the rest.
                    var lessColor = value >= 0 ? Color.ParseColor("#2979ff") : Color.ParseColor("#e53935");
                    var moreColor = value >= 0 ? Color.ParseColor("#75a7ff") : Color.ParseColor("#ff6f60");
                    // Walks the structure TradeLayout built: the outer vertical layout, its second
                    // child (the bar holder), the holder's inner layout with WeightSum 1, then the
                    // fill layout whose weight is set below.
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    LinearLayout layout2 = (LinearLayout)layout.GetChildAt(1);
                    LinearLayout layout3 = (LinearLayout)layout2.GetChildAt(0);

                    layout3.SetBackgroundColor(moreColor);
                    var layout4 = (LinearLayout)layout3.GetChildAt(0);
                    // The inner layout has WeightSum 1, so this weight is the filled fraction
                    // directly: 0.3 fills 30%. GetValueIndex returns at most 10, which fills the
                    // whole bar, and at least -4, which fills 40%.
                    layout4.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, total);
                    layout4.SetBackgroundColor(lessColor);
                    TextView stats1 = (TextView)layout.GetChildAt(0);
                    // Labels of 15 characters or more drop to 11 sp to fit on their single line;
                    // shorter ones use 13 sp.
                    if (mItems[position][i].Length >= 15)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    }
                    else
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    }

                    stats1.Text = mItems[position][i];

                    // Highlight colours, or the stripe colour and black text otherwise, are set
                    // explicitly on every call, so a recycled row never keeps the previous row's
                    // highlight.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            layout.SetBackgroundColor(HighlightedBackground);
                            stats1.SetBackgroundColor(HighlightedBackground);
                            stats1.SetTextColor(HighlightedTextColor);
                            layout2.SetBackgroundColor(HighlightedBackground);
                        } else
                        {
                            layout.SetBackgroundColor(color);
                            stats1.SetBackgroundColor(color);
                            stats1.SetTextColor(Color.Black);
                            layout2.SetBackgroundColor(color);
                        }
                    } else
                    {
                        layout.SetBackgroundColor(color);
                        stats1.SetBackgroundColor(color);
                        stats1.SetTextColor(Color.Black);
                        layout2.SetBackgroundColor(color);
                    }
                } else
                {
                    // All other columns are plain TextViews from TradeLayout.
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    // On "P" rows the second cell shows entry 3 instead of entry 1.
                    if (type == "P" && i == 1)
                    {
                        stats1.Text = mItems[position][3];
                    } else
                    {
                        if (i == 0 && mItems[position][i].Length >= 15)
                        {
                            stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                        }
                        else if (i == 5)
                        {
                            // Column 5 uses 12 sp; the other plain columns use 13 sp.
                            stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                        }
                        else
                        {
                            stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                        }

                        stats1.Text = mItems[position][i];
                    }
                    
                    stats1.SetBackgroundColor(color);

                    // Same highlight rule as column 0: highlight colours when the key matches,
                    // stripe colour and black text otherwise.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            stats1.SetBackgroundColor(HighlightedBackground);
                            stats1.SetTextColor(HighlightedTextColor);
                        }
                        else
                        {
                            stats1.SetBackgroundColor(color);
                            stats1.SetTextColor(Color.Black);
                        }
                    }
                    else
                    {
                        stats1.SetBackgroundColor(color);
                        stats1.SetTextColor(Color.Black);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the child structure the Trade filler expects: column 0 is a label above a bar,
        /// column 3 a wrapper with a chip, and the rest weighted text cells. The filler reaches
        /// these views by child index, so the two must change together.
        /// </summary>
        private View TradeLayout(View row)
        {
            var height = System.Convert.ToInt32(45 * DP);
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // The chip wrapper fills the row height, so it takes whatever height the column 0
                // cell gives the row.
                if (i == 3)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    // Weighted share of the row width, the same for every column.
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView layout3 = new TextView(mContext);
                    layout.AddView(layout3);
                    ((LinearLayout)row).AddView(layout);
                } 
                else if (i == 0)
                {
                    // Column 0 wraps its content, and its stacked label and bar set the height of
                    // the whole row.
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetPadding(0, 10, 0, 20);
                    // Vertical, so child 0 is the label and child 1 the bar holder, the order the
                    // filler reads them in.
                    layout.Orientation = Orientation.Vertical;
                    LinearLayout layout2 = new LinearLayout(mContext);
                    layout2.SetPadding(0, 10, 0, 0);
                    // The bar holder is 20 px tall in raw pixels, not scaled by DP.
                    layout2.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 20);
                    LinearLayout layout3 = new LinearLayout(mContext);
                    p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    layout3.LayoutParameters = p;
                    // WeightSum 1 on the bar row makes the filler's weight on the fill layout a
                    // fraction of the full bar width.
                    layout3.WeightSum = 1;
                    layout3.Orientation = Orientation.Horizontal;
                    LinearLayout layout4 = new LinearLayout(mContext);
                    // Starts at zero width with no weight; the bar shows nothing until the filler
                    // sets the weight.
                    p = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
                    layout4.LayoutParameters = p;
                    layout3.AddView(layout4);
                    layout2.AddView(layout3);
                    p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    // The single-line label is left-aligned with padding; the filler shrinks its
                    // font for long values.
                    stats1 = new TextView(mContext);
                    stats1.LayoutParameters = p;
                    stats1.SetSingleLine();
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    stats1.SetPadding(10, 5, 0, 5);
                    layout.AddView(stats1);
                    layout.AddView(layout2);
                    ((LinearLayout)row).AddView(layout);
                } else
                {
                    // Remaining columns are plain weighted TextViews filling the row height.
                    stats1 = new TextView(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    if (i == 0)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                        stats1.SetPadding(10, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a Scouting row by fixed child index 0–5: columns 0–2 and 4–5 are text, column 3 a
        /// flag. Columns must therefore have at least six entries and each row at least six values.
        /// </summary>
        private void Scouting(View row, int position)
        {
            // Striped background, even and odd positions as in the other fillers.
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(0);
            stats1.SetBackgroundColor(color);
            stats1.Text = mItems[position][0];
            stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);

            TextView stats2 = (TextView)((LinearLayout)row).GetChildAt(1);
            stats2.SetBackgroundColor(color);
            stats2.Text = mItems[position][1];
            stats2.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);

            // Name size steps down with length, overriding the 13 sp set just above: 20 or more
            // characters gives 11 sp, 17–19 gives 12 sp. E.g. an 18-character name gets 12 sp.
            if (mItems[position][1].Length >= 20)
            {
                stats2.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
            } else if (mItems[position][1].Length >= 17)
            {
                stats2.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            } else
            {
                stats2.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
            }

            TextView stats3 = (TextView)((LinearLayout)row).GetChildAt(2);
            stats3.SetBackgroundColor(color);
            stats3.Text = mItems[position][2];
            stats3.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);

            // Column 3's inner LinearLayout takes the drawable that Link.GetFlagFromCountry
            // returns for entry 3 as its background.
            LinearLayout layout1 = (LinearLayout)((LinearLayout)row).GetChildAt(3);
            layout1.SetBackgroundColor(color);
            ((LinearLayout)layout1.GetChildAt(0)).SetBackgroundDrawable(Link.GetFlagFromCountry(mItems[position][3]));

            TextView stats4 = (TextView)((LinearLayout)row).GetChildAt(4);
            stats4.SetBackgroundColor(color);
            stats4.Text = mItems[position][4];
            stats4.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);

            TextView stats5 = (TextView)((LinearLayout)row).GetChildAt(5);
            stats5.SetBackgroundColor(color);
            stats5.Text = mItems[position][5];
            stats5.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);


        }

        /// <summary>
        /// Builds Scouting cells: column 3 is a wrapper holding a LinearLayout used as a flag, and
        /// every other column is a text cell of ItemHeight scaled by DP.
        /// </summary>
        private View ScoutingLayout(View row)
        {

            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // Column 3's inner view starts with the drawable for "CAN", which the filler
                // replaces for each row.
                if (i == 3)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    LinearLayout pb = new LinearLayout(mContext);
                    pb.SetBackgroundDrawable(Link.GetFlagFromCountry("CAN"));
                    layout.AddView(pb);
                    ((LinearLayout)row).AddView(layout);
                }
                else
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextColor(new Color(33, 33, 33));
                    // The second column is left-aligned, and the first gets 5 px left padding.
                    if (i == 1)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    } else
                    {
                        stats1.Gravity = GravityFlags.Center;
                    }
                    
                    if (i == 0)
                    {
                        stats1.SetPadding(5, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a Draft row: column 1 shows a flag chosen from the row's entry 1; every other
        /// column is text at 12 sp on the striped background.
        /// </summary>
        private void Draft(View row, int position)
        {
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 1 is the wrapper from DraftLayout; its inner LinearLayout receives the
                // flag as its background.
                if (i == 1)
                {
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    ((LinearLayout)layout.GetChildAt(0)).SetBackgroundDrawable(Link.GetFlagFromCountry((mItems[position][i])));
                }
                else
                {
                    // Text columns; since column 1 is handled above, the size checks here always
                    // land on 12 sp.
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.SetBackgroundColor(color);
                    stats1.Text = mItems[position][i];
                    if (i == 1 && mItems[position][i].Length >= 20)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                    } else if (i == 1 && mItems[position][i].Length >= 16)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    } else
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                    }

                }

            }
        }

        /// <summary>
        /// Builds Draft cells: column 1 is a centred wrapper holding an empty LinearLayout for the
        /// flag, and the others are text cells.
        /// </summary>
        private View DraftLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // The flag wrapper's inner layout is added with no size; the flag drawable set by
                // the filler decides its size.
                if (i == 1)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    LinearLayout pb = new LinearLayout(mContext);
                    layout.AddView(pb);
                    ((LinearLayout)row).AddView(layout);
                }
                else
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextColor(new Color(33, 33, 33));
                    if (i == 0)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    } else
                    {
                        stats1.Gravity = GravityFlags.Center;
                    }
                    

                    if (i == 0)
                    {
                        stats1.SetPadding(10, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a DraftBoard row: column 1 shows a team logo plus the team text, column 5 an
        /// optional chip, and every other column text at 12 sp on the striped background.
        /// </summary>
        private void DraftBoard(View row, int position)
        {
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 1 holds an ImageView and a TextView, in that order.
                if (i == 1)
                {
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    var picture = (ImageView)layout.GetChildAt(0);
                    // Finds the first team in League.TeamList whose ShortCity equals entry 1 and
                    // loads the image Link.GetUriFromShortCity gives for that team's ID. First
                    // throws when no team matches, so entry 1 must be a known ShortCity.
                    picture.SetImageURI(Link.GetUriFromShortCity(League.TeamList.First(x => x.ShortCity == mItems[position][i]).ID));
                    ((TextView)layout.GetChildAt(1)).Text = mItems[position][i];
                }
                else if (i == 5)
                {
                    // Column 5 is the chip wrapper from DraftBoardLayout.
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    TextView chip = (TextView)layout.GetChildAt(0);
                    // A non-empty entry 5 shows a chip coloured by the Motivation named in entry
                    // 6. Enum.Parse throws if that name is not a member.
                    if (mItems[position][5] != "")
                    {
                        chip.Visibility = ViewStates.Visible;
                        chip.Text = mItems[position][i];
                        DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][6])), Color.White);
                    }
                    else
                    {
                        // Invisible, not Gone, so the empty cell keeps its space and the columns
                        // stay aligned.
                        chip.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    // Text cells; column 1 is taken by the branch above, so the size checks here
                    // always give 12 sp.
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.SetBackgroundColor(color);
                    stats1.Text = mItems[position][i];
                    if (i == 1 && mItems[position][i].Length >= 20)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                    }
                    else if (i == 1 && mItems[position][i].Length >= 16)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    }
                    else
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                    }
                }

            }
        }

        /// <summary>
        /// Builds DraftBoard cells: column 1 is a logo next to a label, column 5 a chip wrapper,
        /// and the rest text cells. The filler reads them back by the same indexes.
        /// </summary>
        private View DraftBoardLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // Horizontal and vertically centred, so the image sits left of the team label.
                if (i == 1)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.Orientation = Orientation.Horizontal;
                    layout.SetGravity(GravityFlags.CenterVertical);
                    ImageView pb = new ImageView(mContext);
                    // Fixed 50 × 50 px image, not scaled by DP.
                    pb.LayoutParameters = new LinearLayout.LayoutParams(50, 50);
                    TextView tv = new TextView(mContext);
                    tv.SetPadding(5, 0, 0, 0);
                    layout.AddView(pb);
                    layout.AddView(tv);
                    ((LinearLayout)row).AddView(layout);
                }
                else if (i == 5)
                {
                    // Column 5's wrapper centres a single chip TextView.
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);

                    layout.AddView(chip);
                    ((LinearLayout)row).AddView(layout);
                } else
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextColor(new Color(33, 33, 33));
                    // Column 2 is left-aligned; the other text columns are centred, and column 0
                    // has 5 px left padding.
                    if (i == 2)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    }
                    else
                    {
                        stats1.Gravity = GravityFlags.Center;
                    }
                    
                    if (i == 0)
                    {
                        stats1.SetPadding(5, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a ContractResult row: column 2 is a status chip, and the rest take the row's
        /// values as text. No background colour is set here.
        /// </summary>
        private void ContractResult(View row, int position)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 2 is a wrapper; its first child is the chip TextView.
                if (i == 2)
                {
                    TextView stats1 = (TextView)((LinearLayout)((LinearLayout)row).GetChildAt(i)).GetChildAt(0);
                    
                    stats1.Text = mItems[position][i];
                    // Only the exact string "Accepted" gives a forest-green chip; any other value,
                    // including a different case or an empty string, gives red.
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats1, mItems[position][i] != "Accepted" ? Color.Red : Color.ForestGreen, Color.White);
                }
                else
                {
                    // Plain text columns built by ContractResultLayout.
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.Text = mItems[position][i];
                    
                }

            }
        }

        /// <summary>
        /// Builds ContractResult cells: column 2 is a centred wrapper with a chip TextView, and the
        /// rest are left-aligned 13 sp text cells.
        /// </summary>
        private View ContractResultLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                if (i == 2)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);
                    layout.AddView(chip);
                    ((LinearLayout)row).AddView(layout);
                }
                else
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    // Every text column is left-aligned, and the first gets 5 px padding from the
                    // row edge.
                    stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    if (i == 0)
                    {
                        stats1.SetPadding(5, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a FreeAgent row by fixed child index: columns 0–2 are text, column 3 a motivation
        /// chip, column 4 a contract or status chip. Rows are read up to entry 7, so they need at
        /// least eight values.
        /// </summary>
        private void FreeAgent(View row, int position)
        {
            // Striped background, even and odd positions as in the other fillers.
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            TextView stats = (TextView)((LinearLayout)row).GetChildAt(0);
            stats.SetBackgroundColor(color);
            stats.Text = mItems[position][0];
            // Entry 0 of 15 characters or more uses 11 sp to fit on one line; shorter values use
            // 13 sp.
            if (mItems[position][0].Length >= 15)
            {
                stats.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
            } else
            {
                stats.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
            }


            TextView stats2 = (TextView)((LinearLayout)row).GetChildAt(1);
            stats2.SetBackgroundColor(color);
            stats2.Text = mItems[position][1];

            TextView stats3 = (TextView)((LinearLayout)row).GetChildAt(2);
            stats3.SetBackgroundColor(color);
            stats3.Text = mItems[position][2];

            // Column 3's chip shows entry 3, coloured by the Motivation named in entry 5;
            // Enum.Parse throws on an unknown name.
            LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(3);
            layout.SetBackgroundColor(color);
            TextView chip = (TextView)layout.GetChildAt(0);
            chip.Text = mItems[position][3];
            DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][5])), Color.White);

            LinearLayout layout2 = (LinearLayout)((LinearLayout)row).GetChildAt(4);
            layout2.SetBackgroundColor(color);
            TextView chip2 = (TextView)layout2.GetChildAt(0);
            // Entry 4 must be non-empty, since its first character is read. A leading digit means
            // a value to show as is; otherwise it is a status word.
            if (char.IsDigit(mItems[position][4][0]))
            {
                chip2.Text = mItems[position][4];
                // Value chips use the row's stripe colour and take their text colour from column
                // 2's current text colour, so they blend with the plain cells.
                DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip2, color, new Color(stats3.CurrentTextColor), 13);
            } else
            {
                // Entry 7 equal to "false" means inactive; any other value, including an empty
                // string, counts as active.
                var active = mItems[position][7] != "false" ? true : false;
                if (mItems[position][4] == "Unsigned")
                {
                    chip2.Text = "Unsigned";
                    // An active row shows orange #FFA726 in place of the status's own colour, e.g.
                    // an active "UFA" is orange, not red; "RFA | QO" below is always orange.
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip2, active ? Color.ParseColor("#FFA726") : new Color(48, 170, 9), Color.White);
                } else  if (mItems[position][4] == "RFA")
                {
                    chip2.Text = "RFA";
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip2, active ? Color.ParseColor("#FFA726") : new Color(28, 117, 185),Color.White);
                }
                else if (mItems[position][4] == "RFA | QO")
                {
                    chip2.Text = "RFA | QO";
                    // Status strings are matched exactly; a status that matches none of these four
                    // leaves the chip as it was.
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip2, Color.ParseColor("#FFA726"), Color.White);
                }
                else if (mItems[position][4] == "UFA")
                {
                    chip2.Text = "UFA";
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip2, active ? Color.ParseColor("#FFA726") : new Color(244, 67, 54), Color.White);
                }
            }

            

        }

        /// <summary>
        /// Builds FreeAgent cells: columns 3 and 4 are centred wrappers each holding one chip
        /// TextView, and the rest are single-line text cells. The filler reads them back by index.
        /// </summary>
        private View FreeAgentLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // Columns 3 and 4 use the same wrapper shape; the filler gives each its own chip
                // content.
                if (i == 3)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);
                    layout.AddView(chip);
                    ((LinearLayout)row).AddView(layout);
                } else if (i == 4)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);
                    layout.AddView(chip);
                    ((LinearLayout)row).AddView(layout);
                }
                else 
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    if (i == 0)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                        stats1.SetPadding(10, 0, 0, 0);
                    }
                    // Single-line text keeps each cell to ItemHeight instead of wrapping long
                    // values.
                    stats1.SetSingleLine();
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a Retirement row: column 0 shows a team logo or nothing, and every other column is
        /// text on the striped background.
        /// </summary>
        private void Retirement(View row, int position)
        {
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            for (int i = 0; i < Columns.Length; i++)
            {
                // Every column after the first is a TextView from RetirementLayout.
                if (i > 0)
                {
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.SetBackgroundColor(color);
                    stats1.Text = mItems[position][i];
                }
                else
                {
                    // Column 0 is a wrapper; its first child is read as an ImageView for the logo.
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    ImageView picture = (ImageView)layout.GetChildAt(0);
                    // An empty entry 0 hides the logo with Gone; otherwise the logo becomes
                    // visible again, which resets a recycled row that had hidden it.
                    if (mItems[position][i] != "")
                    {
                        picture.Visibility = ViewStates.Visible;
                        // Finds the first team in League.TeamList whose OriginalShortCity equals
                        // entry 0; First throws when none matches. Its ID gives the small logo
                        // image.
                        picture.SetImageURI(Link.GetSmallUriFromShortCity(League.TeamList.First(x => x.OriginalShortCity == mItems[position][i]).ID));
                    } else
                    {
                        // Gone lets the empty logo take no space inside its centred wrapper.
                        picture.Visibility = ViewStates.Gone;
                    }

                }
            }
        }

        /// <summary>
        /// Builds Retirement cells: column 0 is a centred wrapper holding a SquareLayout for the
        /// logo, and the rest are 13 sp text cells.
        /// </summary>
        private View RetirementLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // Text columns start at index 1, so column 1 is the first text cell and is
                // left-aligned for names.
                if (i > 0)
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    if (i == 0)
                    {
                        stats1.Gravity = GravityFlags.Center;
                        stats1.SetPadding(10, 0, 0, 0);
                    }
                    if (i == 1)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
                else
                {
                    // Column 0's wrapper is horizontal and centred so the logo sits in the middle
                    // of the cell.
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.Orientation = Orientation.Horizontal;
                    layout.SetGravity(GravityFlags.Center);
                    SquareLayout picture = new SquareLayout(mContext);
                    picture.SetGravity(GravityFlags.Center);
                    // The logo view is 50 px wide in raw pixels, not scaled by DP, and wraps its
                    // height.
                    picture.LayoutParameters = new LinearLayout.LayoutParams(50, ViewGroup.LayoutParams.WrapContent);
                    layout.AddView(picture);
                    ((LinearLayout)row).AddView(layout);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a Player row: column 1 shows a team logo beside the row's entry 1, and the other
        /// columns are text with optional rank numbering and highlighting.
        /// </summary>
        private void Player(View row, int position)
        {
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 1 is the horizontal layout from PlayerLayout, with the logo view first
                // and the text second.
                if (i == 1)
                {
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    ImageView picture = (ImageView)layout.GetChildAt(0);
                    // The logo appears only when entry 1 is non-empty and entry 8 parses to an ID
                    // found in League.TeamList; otherwise the logo is Gone.
                    if (mItems[position][i] != "")
                    {
                        picture.Visibility = ViewStates.Visible;
                        // FirstOrDefault yields null when no team has that ID, which the check
                        // below handles. Convert.ToInt32 still throws if entry 8 is not numeric.
                        var team = League.TeamList.FirstOrDefault(x => x.ID == System.Convert.ToInt32(mItems[position][8]));
                        if (team != null)
                        {
                            picture.SetImageURI(Link.GetSmallUriFromShortCity(team.ID));
                        } else
                        {
                            picture.Visibility = ViewStates.Gone;
                        }
                        
                    } else
                    {
                        picture.Visibility = ViewStates.Gone;
                    }
                        
                    
                    ((TextView)layout.GetChildAt(1)).Text = mItems[position][i];

                }
                else
                {
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.SetBackgroundColor(color);
                    // Unless StickFirstPosition is set, the first column shows the 1-based
                    // position: position 0 shows "1".
                    if (i == 0 && !this.StickFirstPosition)
                    {
                        stats1.Text = (position + 1).ToString();
                    } else
                    {
                        stats1.Text = mItems[position][i];
                    }
                    // When the row's key at HighlightPosition is in Highlighted, this cell takes
                    // the highlight colours instead of the stripe colour set above.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            stats1.SetBackgroundColor(HighlightedBackground);
                            stats1.SetTextColor(HighlightedTextColor);
                        }
                    }
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                }
            }
        }

        /// <summary>
        /// Builds Player cells: column 1 is a horizontal layout with a small square logo view and a
        /// left-aligned label, and every other column is a centred 13 sp text cell.
        /// </summary>
        private View PlayerLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // The name column nests a logo and a label so the filler can set both at child
                // indexes 0 and 1.
                if (i == 1)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    var param = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = param;
                    layout.Orientation = Orientation.Horizontal;
                    layout.SetGravity(GravityFlags.CenterVertical);
                    SquareLayout picture = new SquareLayout(mContext);
                    picture.SetGravity(GravityFlags.Center);
                    // Logo view 45 px wide in raw pixels, not scaled by DP.
                    picture.LayoutParameters = new LinearLayout.LayoutParams(45, ViewGroup.LayoutParams.WrapContent);
                    layout.AddView(picture);
                    // The label inside the name cell also carries weight Percents[1], which the
                    // inner horizontal layout uses to give it the space left beside the logo.
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.SetPadding(15, 0, 0, 0);
                    stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                    layout.AddView(stats1);
                    ((LinearLayout)row).AddView(layout);
                }
                else
                {
                    // Remaining columns are centred text cells with 10 px left padding.
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    stats1.SetPadding(10, 0, 0, 0);
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        private View DraftSummary(View row, int position)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                if (i == 2)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);
                    chip.Text = mItems[position][i];
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, chip, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][6])), Color.White);
                    layout.AddView(chip);
                    if (position % 2 == 0)
                    {
                        layout.SetBackgroundColor(new Color(239, 239, 231));
                    }
                    else
                    {

                        layout.SetBackgroundColor(new Color(246, 247, 239));
                    }
                    ((LinearLayout)row).AddView(layout);


                }
                else
                {
                    stats1 = new TextView(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    if (i == 0 && mItems[position][i].Length >= 15)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    } else
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    }
                    stats1.SetSingleLine();
                    stats1.Text = mItems[position][i];

                    stats1.SetTextColor(new Color(33, 33, 33));

                    stats1.Gravity = GravityFlags.Center;


                    if (i == 1)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                        stats1.SetPadding(10, 0, 0, 0);
                    }

                    if (position % 2 == 0)
                    {
                        stats1.SetBackgroundColor(new Color(239, 239, 231));
                    }
                    else
                    {

                        stats1.SetBackgroundColor(new Color(246, 247, 239));
                    }
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            stats1.SetBackgroundColor(HighlightedBackground);
                            stats1.SetTextColor(HighlightedTextColor);
                        }
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Fills a RosterMove row: column 3 is a motivation chip, and the rest are text on striped
        /// or highlight colours. Rows need at least six values, since entry 5 is read.
        /// </summary>
        private void RosterMove(View row, int position)
        {
            var color = (position % 2 == 0) ? new Color(239, 239, 231) : new Color(246, 247, 239);
            for (int i = 0; i < Columns.Length; i++)
            {
                // Column 3's wrapper holds the chip; its text is entry 3.
                if (i == 3)
                {
                    LinearLayout layout = (LinearLayout)((LinearLayout)row).GetChildAt(i);
                    layout.SetBackgroundColor(color);
                    TextView stats2 = (TextView)layout.GetChildAt(0);
                    stats2.Text = mItems[position][i];

                    // The chip colour comes from the Motivation named in entry 5; Enum.Parse
                    // throws if it is not a member name.
                    DesignLibrary_Tutorial.Material.Chip.Apply(row.Context, stats2, Link.GetMotivationColor((Motivation)System.Enum.Parse(typeof(Motivation), mItems[position][5])), Color.White);
                    // A highlighted row recolours only the chip's wrapper here; the chip keeps its
                    // motivation colour.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            layout.SetBackgroundColor(HighlightedBackground);
                        }
                    }
                    
                }
                else
                {
                    TextView stats1 = (TextView)((LinearLayout)row).GetChildAt(i);
                    stats1.SetBackgroundColor(color);
                    stats1.Text = mItems[position][i];
                    // Entry 0 of 15 characters or more uses 11 sp to fit on its single line.
                    if (i == 0 && mItems[position][i].Length >= 15)
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    }
                    else
                    {
                        stats1.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    }
                    stats1.Text = mItems[position][i];
                    // Colours are reset both ways, highlighted or not, so recycled rows do not
                    // carry over a previous row's highlight.
                    if (Highlighted != null)
                    {
                        if (Highlighted.Contains(mItems[position][HighlightPosition]))
                        {
                            stats1.SetBackgroundColor(HighlightedBackground);
                            stats1.SetTextColor(HighlightedTextColor);
                        }
                        else
                        {
                            stats1.SetBackgroundColor(color);
                            stats1.SetTextColor(Color.Black);
                        }
                    }
                    else
                    {
                        stats1.SetBackgroundColor(color);
                        stats1.SetTextColor(Color.Black);
                    }
                }

            }
        }

        /// <summary>
        /// Builds RosterMove cells: column 3 is a centred wrapper with a chip TextView, and the
        /// rest are single-line text cells, with column 0 left-aligned and padded.
        /// </summary>
        private View RosterMoveLayout(View row)
        {
            for (int i = 0; i < Columns.Length; i++)
            {
                TextView stats1;
                // The chip wrapper must stay at index 3, where the RosterMove filler reads it.
                if (i == 3)
                {
                    LinearLayout layout = new LinearLayout(mContext);
                    LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    layout.LayoutParameters = p;
                    layout.SetGravity(GravityFlags.Center);
                    TextView chip = new TextView(mContext);
                    layout.AddView(chip);
                    ((LinearLayout)row).AddView(layout);
                }
                else
                {
                    stats1 = new TextView(mContext);
                    var p = new LinearLayout.LayoutParams(0, System.Convert.ToInt32(ItemHeight * DP), Percents[i]);
                    stats1.LayoutParameters = p;
                    stats1.SetSingleLine();
                    stats1.SetTextColor(new Color(33, 33, 33));
                    stats1.Gravity = GravityFlags.Center;
                    if (i == 0)
                    {
                        stats1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                        stats1.SetPadding(10, 0, 0, 0);
                    }
                    ((LinearLayout)row).AddView(stats1);
                }
            }
            return row;
        }

        /// <summary>
        /// Stores the highlight keys, the index of the row value to match, and the background and
        /// text colours. Nothing is redrawn here; the settings apply as GetView next binds rows.
        /// Passing null for h turns highlighting off.
        /// </summary>
        public void SetHighlighted(List<string> h, int horiPos, Color c, Color t)
        {
            this.HighlightedBackground = c;
            this.Highlighted = h;
            this.HighlightPosition = horiPos;
            this.HighlightedTextColor = t;
        }

        /// <summary>
        /// Maps a value onto a signed step for the Trade bar. Each threshold in Range pairs with
        /// the step at the same index in Scale, and the first threshold greater than the value
        /// wins.
        /// </summary>
        private int GetValueIndex(int value)
        {
            // Worked cases: -700 gives -4; -100 is first below 0, giving -1; 0 and 149 give 1; 300
            // is first below 500, giving 3; 3499 gives 9. Zero is never returned.
            int[] Range = { -600, -400, -200, 0, 150, 250, 500, 750, 1200, 2000, 2700, 3000, 3500 };
            int[] Scale = { -4, -3, -2, -1, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            // Default for values at or above the last threshold, 3500, where no entry matches: 10,
            // which fills the whole bar.
            int index = 10;
            for (int i = 0; i < Range.Length; i++)
            {
                // Strict comparison, so a value equal to a threshold moves on to the next step:
                // 150 gives 2, not 1.
                if (value < Range[i])
                {
                    index = Scale[i];
                    break;
                }
            }

            return index;
        }
    }
}
