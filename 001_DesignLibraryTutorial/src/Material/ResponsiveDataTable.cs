/*
 * Builds a scrollable data table from a Helpers.StringList: an optional row of bold header
 * TextViews above a RecyclerView whose RecyclerViewAdapter draws the rows, all wrapped in a
 * HorizontalScrollView. Callers set the public properties and call the Add methods first, then
 * call Build, which converts column widths to pixels and hands the per-column lists to Holder by
 * reference. Filter, Search and OrderBy replace Adapter.Data.Items and then rebuild the per-row
 * lists IconFilter, ChipFilter, Id and Selected so their positions keep matching the visible rows.
 * Each of these ends by calling Update to redraw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Uri = Android.Net.Uri;

namespace DesignLibrary_Tutorial.Material
{
    /// <summary>
    /// Holder and Width must be set before Build, because Build and UpdateWidth dereference both of
    /// them directly.
    /// </summary>
    public class ResponsiveDataTable
    {
        private Context Context { get; set; }

        public string[] Header { get; set; }
        public GravityFlags[] HeaderGravity { get; set; }
        public GravityFlags[] ContentGravity { get; set; }
        /// <summary>
        /// Column widths in dp. UpdateWidth converts the non-negative entries to pixels in place,
        /// and negative entries are left unchanged. SetHeaderLayout reads one entry per header
        /// cell.
        /// </summary>
        public int[] Width { get; set; }
        public bool DisableAutoResize { get; set; }


        public Color? HighlightColor { get; set; }

        public Color BackgroundColorPair { get; set; }
        public Color BackgroundColorAlternate { get; set; }
        public Color TextColor { get; set; }

        private Color? HeaderBackgroundColor { get; set; }
        private Color? HeaderTextColor { get; set; }

        /// <summary>
        /// Each entry is {column index, List&lt;Color&gt; with one colour per row of Data}.
        /// ChipFilter holds separate copies of these lists, which are rewritten to follow the
        /// visible rows while Chip keeps the full-data order.
        /// </summary>
        public List<object[]> Chip { get; set; }
        public List<object[]> ChipFilter { get; set; }

        public List<int> ValueBar { get; set; }

        /// <summary>
        /// Each entry is {column index, List&lt;Uri&gt; with one icon per row, width, height}.
        /// IconFilter is the visible-row copy, kept the same way as ChipFilter.
        /// </summary>
        public List<object[]> Icon { get; set; }
        public List<object[]> IconFilter { get; set; }

        /// <summary>
        /// Selected holds positions in the visible Items. SelectedOriginal holds positions in the
        /// full Data, and Filter and OrderBy translate it back into Selected.
        /// </summary>
        public List<int> Selected { get; set; }
        public List<int> SelectedOriginal { get; set; }

        public List<int> BoldRow { get; set; }

        public List<object[]> CustomBackgroundColor { get; set; }
        public List<object[]> CustomFontWeight { get; set; }
        public List<object[]> CustomTextColor { get; set; }
        /// <summary>
        /// Each entry's second element is an int[] of widths. UpdateWidth rescales it with the same
        /// factor as Width, but only when the table fits the screen.
        /// </summary>
        public List<object[]> CustomWidth { get; set; }

        public List<object[]> CustomIconWidth { get; set; }

        public LinearLayout HeaderLayout { get; set; }
        public RecyclerViewAdapter Adapter { get; set; }
        private RecyclerView RecyclerView { get; set; }
        /// <summary>
        /// Display density, in pixels per dp, taken from the context's DisplayMetrics.
        /// </summary>
        private float DP { get; set; }

        public Helpers.StringList Holder { get; set; }

        /// <summary>
        /// Target width in the same pixel units as the converted Width. Both constructors copy it
        /// from MainActivity.ScreenWidth.
        /// </summary>
        public float ScreenWidth { get; set; }

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;
        
        public int TextSize { get; set; }

        public int Height { get; set; }

        public bool DisableScroll { get; set; }

        /// <summary>
        /// One flag per column. OrderBy(order, index) reads the flag as "descending" and then flips
        /// it, so the array needs an entry for every index that can be sorted.
        /// </summary>
        public bool[] OrderArray { get; set; }

        /// <summary>
        /// Last row predicate stored by Filter when not searching. Search applies its own predicate
        /// only within the rows this one keeps.
        /// </summary>
        private Func<string[], bool> Condition { get; set; }

        /// <summary>
        /// Every list is created here, so the Add methods can be called before Build. A table built
        /// from a View wraps its content height.
        /// </summary>
        public ResponsiveDataTable(View view)
        {
            Context = view.Context;
            DP = view.Context.Resources.DisplayMetrics.Density;
            Icon = new List<object[]>();
            Chip = new List<object[]>();
            ChipFilter = new List<object[]>();
            CustomBackgroundColor = new List<object[]>();
            CustomFontWeight = new List<object[]>();
            Selected = new List<int>();
            SelectedOriginal = new List<int>();
            CustomTextColor = new List<object[]>();
            CustomWidth = new List<object[]>();
            CustomIconWidth = new List<object[]>();
            ValueBar = new List<int>();
            IconFilter = new List<object[]>();
            Height = ViewGroup.LayoutParams.WrapContent;
            TextSize = 13;
            TextColor = Color.Black;
            BackgroundColorPair = new Color(239, 239, 231);
            BackgroundColorAlternate = new Color(246, 247, 239);
            HighlightColor = null;
            BoldRow = new List<int>();
            ScreenWidth = MainActivity.ScreenWidth;
        }

        /// <summary>
        /// Same defaults as the View constructor, except the table height fills the parent.
        /// </summary>
        public ResponsiveDataTable(Context context)
        {
            Context = context;
            DP = Context.Resources.DisplayMetrics.Density;
            Icon = new List<object[]>();
            Chip = new List<object[]>();
            ChipFilter = new List<object[]>();
            CustomBackgroundColor = new List<object[]>();
            CustomFontWeight = new List<object[]>();
            Selected = new List<int>();
            CustomTextColor = new List<object[]>();
            CustomWidth = new List<object[]>();
            CustomIconWidth = new List<object[]>();
            ValueBar = new List<int>();
            IconFilter = new List<object[]>();
            SelectedOriginal = new List<int>();
            BoldRow = new List<int>();
            Height = ViewGroup.LayoutParams.MatchParent;
            TextSize = 13;
            TextColor = Color.Black;
            BackgroundColorPair = new Color(239, 239, 231);
            BackgroundColorAlternate = new Color(246, 247, 239);
            HighlightColor = null;
            ScreenWidth = MainActivity.ScreenWidth;
        }

        /// <summary>
        /// UpdateWidth must run first, because SetHeaderLayout and Holder need pixel widths. The
        /// lists are shared with Holder by reference, so calling an Add method later also changes
        /// what the adapter sees.
        /// </summary>
        public void Build(LinearLayout container)
        {
            UpdateWidth();
            Holder.ContentGravity = ContentGravity;
            Holder.Chip = Chip;
            Holder.ValueBar = ValueBar;
            Holder.ChipFilter = ChipFilter;
            Holder.Icon = Icon;
            Holder.IconFilter = IconFilter;
            Holder.Selected = Selected;
            Holder.SelectedOriginal = SelectedOriginal;
            Holder.BoldRow = BoldRow;

            RecyclerView = (RecyclerView) LayoutInflater.From(Context).Inflate(Resource.Layout.RecyclerView, null);

            var LinearLayout = new LinearLayout(Context)
            {
                Orientation = Android.Widget.Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Height)
            };
            HeaderLayout = new LinearLayout(Context)
            {
                Orientation = Android.Widget.Orientation.Horizontal
            };
            SetHeaderLayout();

            var layoutManger = new LinearLayoutManager(Context);
            RecyclerView.SetLayoutManager(layoutManger);
            // Turning nested scrolling off lets an enclosing scroll container take over vertical
            // scrolling.
            RecyclerView.NestedScrollingEnabled = !DisableScroll;
            Adapter = new RecyclerViewAdapter(Context, Holder)
            {
                BackgroundColorAlternate = BackgroundColorAlternate,
                BackgroundColorPair = BackgroundColorPair,
                HighlightColor = HighlightColor,
                DisableAutoResize = DisableAutoResize,
                TextSize = TextSize,
                TextColor = TextColor
            };
            // This subscribes the handlers attached to ItemClick at this moment. Handlers added to
            // this table's events after Build never reach the adapter.
            Adapter.ItemClick += ItemClick;
            Adapter.ItemLongClick += ItemLongClick;
            RecyclerView.SetAdapter(Adapter);

            // The horizontal scroll view lets the table scroll sideways when the column widths add
            // up to more than the screen.
            var scrollView = new HorizontalScrollView(Context)
            {
                LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent)
            };

            // HeaderLayout is always created, but it is only shown when Header is set.
            if (Header != null)
                LinearLayout.AddView(HeaderLayout);
            LinearLayout.AddView(RecyclerView);

            scrollView.AddView(LinearLayout);

            Holder.CustomBackgroundColor = CustomBackgroundColor;
            Holder.CustomFontWeight = CustomFontWeight;
            Holder.CustomTextColor = CustomTextColor;
            Holder.CustomWidth = CustomWidth;
            Holder.CustomIconWidth = CustomIconWidth;

            container.AddView(scrollView);
        }

        /// <summary>
        /// Example: density 2 and Width {50,100} give {100,200}, so sum = 300. With ScreenWidth
        /// 1080, 300 &lt;= 1130, so multiple = 3.6. The first column becomes 360, and the last
        /// becomes 1080 - 360 = 720. The last column absorbs rounding, so the columns add up
        /// exactly to the screen width. When the sum is more than 50 pixels wider than the screen,
        /// the widths stay as they are and the table scrolls.
        /// </summary>
        public void UpdateWidth()
        {
            for (var i = 0; i < Width.Count(); i++)
                if (Width[i] >= 0)
                    Width[i] = Convert.ToInt32(DP * Width[i]);
            
            var sum = Width.Sum(x => x);
            if (sum <= (ScreenWidth + 50))
            {
                float add = 0;
                var multiple = (float) ScreenWidth / sum;
                for (var i = 0; i < Width.Length; i++)
                {
                    if (i == Width.Length - 1)
                        Width[i] = Convert.ToInt32(ScreenWidth - add);
                    else
                    {
                        Width[i] = Convert.ToInt32(Width[i] * multiple);
                        add += Width[i];
                    }
                }

                // CustomWidth arrays are not density-converted here. They are only multiplied by
                // the main table's factor, and their last entry is set to fill the screen.
                foreach (var width in CustomWidth)
                {
                    var list = (int[]) width[1];
                    add = 0;
                    for (var i = 0; i < list.Length; i++)
                    {
                        if (i == list.Length - 1)
                            list[i] = Convert.ToInt32(ScreenWidth - add);
                        else
                        {
                            list[i] = Convert.ToInt32(list[i] * multiple);
                            add += list[i];
                        }
                    }

                    width[1] = list;
                }
            }

            Holder.Width = Width;
        }

        /// <summary>
        /// All existing header views are removed first, so calling this again, for example after
        /// SetHeaderColor, rebuilds the header instead of adding to it. Header must not be longer
        /// than Width, or than HeaderGravity when that is set.
        /// </summary>
        public void SetHeaderLayout()
        {
            HeaderLayout.RemoveAllViews();
            if (Header != null)
            {
                HeaderLayout.SetBackgroundColor(HeaderBackgroundColor == null
                    ? new Color(224, 224, 224)
                    : HeaderBackgroundColor.Value);
                for (var i = 0; i < Header.Count(); i++)
                {
                    var textView = new TextView(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(Width[i],
                            Convert.ToInt32(40f * DP))
                    };
                    textView.Text = Header[i].ToUpper();
                    textView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);
                    // Without HeaderGravity every header cell is centred. The first cell gets a 5
                    // px left inset.
                    textView.Gravity = (HeaderGravity == null) ? GravityFlags.Center : HeaderGravity[i];
                    textView.SetTextColor(HeaderTextColor == null
                        ? new Color(33, 33, 33)
                        : HeaderTextColor.Value);
                    textView.SetTypeface(null, TypefaceStyle.Bold);
                    if (i == 0)
                        textView.SetPadding(5, 0, 0, 0);
                    HeaderLayout.AddView(textView);
                }
            }
        }

        /// <summary>
        /// This only stores the colours. They take effect the next time SetHeaderLayout runs,
        /// either directly or through Build.
        /// </summary>
        public void SetHeaderColor(Color? background, Color? text)
        {
            HeaderBackgroundColor = background;
            HeaderTextColor = text;
        }

        /// <summary>
        /// Two separate copies are stored so that filtering and sorting can rewrite the ChipFilter
        /// copy while Chip keeps the colours in full-data order.
        /// </summary>
        public void AddChip(int index, List<Color> backgroundColor)
        {
            Chip.Add(new object[] {index, backgroundColor.ToList()});
            ChipFilter.Add(new object[] {index, backgroundColor.ToList()});
        }

        public void AddValueBar(int index)
        {
            ValueBar.Add(index);
        }

        /// <summary>
        /// As in AddChip, the icon list is copied twice: one copy stays in full-data order and the
        /// other is reshuffled for the visible rows.
        /// </summary>
        public void AddIcon(int index, List<Uri> icon, int width, int height)
        {
            Icon.Add(new object[] { index, icon.ToList(), width, height });
            IconFilter.Add(new object[] { index, icon.ToList(), width, height });
        }

        public void AddBoldRow(int row)
        {
            BoldRow.Add(row);
        }

        /// <summary>
        /// The index refers to a row in the full data and is recorded in both lists.
        /// </summary>
        public void AddSelected(int index)
        {
            Selected.Add(index);
            SelectedOriginal.Add(index);
        }

        /// <summary>
        /// List.Remove deletes only the first matching value from each list.
        /// </summary>
        public void RemoveSelected(int index)
        {
            Selected.Remove(index);
            SelectedOriginal.Remove(index);
        }

        /// <summary>
        /// This redraws every row, because the adapter gets no information about which rows
        /// changed.
        /// </summary>
        public void Update()
        {
            Adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Only the collections assigned below are shared with the new holder, and its other
        /// properties are left as they are. Selected is emptied while SelectedOriginal is kept.
        /// This does not redraw the table, so call Update or a filter afterwards.
        /// </summary>
        public void UpdateHolder(Helpers.StringList s)
        {
            Holder = s;
            Adapter.Data = s;
            Selected.Clear();
            s.Selected = Selected;
            s.SelectedOriginal = SelectedOriginal;
            s.Chip = Chip;
            s.Icon = Icon;
            s.IconFilter = IconFilter;
            s.ChipFilter = ChipFilter;
            s.Width = Width;
            s.ContentGravity = ContentGravity;
            s.CustomTextColor = CustomTextColor;
        }

        /// <summary>
        /// Re-applies the stored Condition to the current data. When no condition is stored, this
        /// resets the table to all rows.
        /// </summary>
        public void FilterBy()
        {
            FilterBy(Condition);
        }

        public void FilterBy(Func<string[], bool> condition)
        {
            Filter(condition, false);
        }

        public void Search(Func<string[], bool> condition)
        {
            Filter(condition, true);
        }

        /// <summary>
        /// Rows are matched to Data by reference, since arrays compare by reference. That works
        /// because Where returns the same array objects. The rebuilt lists follow Data order, so
        /// any earlier OrderBy sorting is lost.
        /// </summary>
        private void Filter(Func<string[], bool> condition, bool fromSearch)
        {
            if (condition != null)
            {
                if (!fromSearch)
                {
                    Condition = condition;
                    Adapter.Data.Items = Adapter.Data.Data.Where(condition).ToList();
                }
                else
                {
                    if (Condition != null)
                        Adapter.Data.Items = Adapter.Data.Data.Where(Condition).ToList().Where(condition).ToList();
                    else
                        Adapter.Data.Items = Adapter.Data.Data.Where(condition).ToList();
                }

                // Collects the positions in Data of the rows that were kept. Example: if Data has
                // 5 rows and rows 1 and 3 pass, indexes = {1,3}.
                var indexes = new List<int>();
                var i = 0;
                foreach (var array in Adapter.Data.Data)
                {
                    if (Adapter.Data.Items.Contains(array))
                        indexes.Add(i);
                    i++;
                }

                if (Adapter.Data.Icon.Count > 0)
                {
                    // The row count comes from the first icon list, so every icon list is expected
                    // to have one entry per Data row.
                    var count = ((List<Uri>)Adapter.Data.Icon[0][1]).Count;
                    foreach (var o in Adapter.Data.IconFilter)
                        ((List<Uri>)o[1]).Clear();
                    for (var x = 0; x < count; x++)
                    {
                        if (indexes.Contains(x))
                        {
                            for (var m = 0; m < Adapter.Data.IconFilter.Count; m++)
                                ((List<Uri>) Adapter.Data.IconFilter[m][1]).Add(((List<Uri>) Adapter.Data.Icon[m][1])[x]);
                        }
                    }
                }

                if (Adapter.Data.Chip.Count > 0)
                {
                    var count = ((List<Color>)Adapter.Data.Chip[0][1]).Count;
                    foreach (var o in Adapter.Data.ChipFilter)
                        ((List<Color>)o[1]).Clear();
                    for (var x = 0; x < count; x++)
                    {
                        if (indexes.Contains(x))
                        {
                            for (var m = 0; m < Adapter.Data.ChipFilter.Count; m++)
                                ((List<Color>) Adapter.Data.ChipFilter[m][1]).Add(((List<Color>) Adapter.Data.Chip[m][1])[x]);
                        }
                    }
                }

                if (Holder.IdOriginal != null)
                {
                    Holder.Id.Clear();
                    for (var j = 0; j < Holder.IdOriginal.Count; j++)
                    {
                        if (indexes.Contains(j))
                            Holder.Id.Add(Holder.IdOriginal[j]);
                    }
                }

                // Original selections are turned into visible positions. With indexes {1,3}, a
                // selected original row 3 becomes position 1, and a selected row 2 is dropped
                // because it was filtered out.
                if (Holder.SelectedOriginal != null)
                {
                    Holder.Selected.Clear();
                    for (var j = 0; j < Holder.SelectedOriginal.Count; j++)
                    {
                        if (indexes.Contains(Holder.SelectedOriginal[j]))
                            Holder.Selected.Add(indexes.IndexOf(Holder.SelectedOriginal[j]));
                    }
                }
            }
            else
            {
                // With no condition, everything returns to the full data. The filter copies are
                // rebuilt as fresh copies of Chip and Icon, and Selected comes from
                // SelectedOriginal. The stored Condition is not cleared here.
                Adapter.Data.Items = Adapter.Data.Data.ToList();
                Adapter.Data.ChipFilter.Clear();
                foreach (var array in Adapter.Data.Chip)
                {
                    var v = (int) array[0];
                    var list = ((List<Color>)array[1]).ToList();
                    Adapter.Data.ChipFilter.Add(new object[] { v, list });
                }
                if (Adapter.Data.IdOriginal != null)
                    Adapter.Data.Id = Adapter.Data.IdOriginal.ToList();
                Adapter.Data.Selected = Adapter.Data.SelectedOriginal.ToList();
                Adapter.Data.IconFilter.Clear();
                foreach (var array in Adapter.Data.Icon)
                {
                    var v = (int) array[0];
                    var list = ((List<Uri>)array[1]).ToList();
                    var width = (int)array[2];
                    var height = (int)array[3];
                    Adapter.Data.IconFilter.Add(new object[] { v, list, width ,height});
                }
            }

            Update();
        }

        /// <summary>
        /// Returns the sort key for one column of a row. Any Order value not listed here returns
        /// null.
        /// </summary>
        Func<string[], object> GetCondition(Enum.Order order, int index)
        {
            Func<string[], object> condition = null;
                     
            if (order == Enum.Order.Name)
                condition = x => x[index].Contains(".") ? x[index].Split(".")[1] : x[index];
            else if (order == Enum.Order.SalaryYear)
                condition = (x => x[index] == "$M" || x[index] == "Unsigned" || x[index] == "UFA" || x[index] == "RFA" || x[index] == "RFA | QO" || x[index] == "1 x $M"
                   ? 0.0f
                   : (object)float.Parse(x[index].Remove(x[index].Length - 1).Split('$')[1], CultureInfo.InvariantCulture));
            else if (order == Enum.Order.String)
                condition = x => x[index];
            else if (order == Enum.Order.Number)
                condition = (x => x[index] == "" || x[index] == "R" ? (object)0 : (object)Convert.ToInt32(x[index]));
            else if (order == Enum.Order.Potential)
                condition = (x => Link.GetPotentialOrder(x[index]).ToString());
            else if (order == Enum.Order.Salary)
                condition = (x =>
                    (x[index] == "$M" ? (object)0.0f : (object)float.Parse(x[index].Substring(1, x[index].Length - 2),
                        CultureInfo.InvariantCulture)));
            else if (order == Enum.Order.PlusMinus)
                condition = (x => Link.GetPlusMinus(x[index]));
            else if (order == Enum.Order.Projection)
                condition = (x => Link.GetTierOrder(x[index]));
            else if (order == Enum.Order.Motivation)
                condition = (x => Link.GetMotivationOrder(x[index]).ToString()); 
            else if (order == Enum.Order.Overall)
                condition = (x => float.TryParse(x[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? (object)Tuple.Create(1, value, "") : Tuple.Create(0, 0f, x[index]));
            else if (order == Enum.Order.Position)
                condition = x => x[index];
            return condition;
        }

        /// <summary>
        /// The column's flag is used and then inverted, so repeated taps alternate. A false flag
        /// sorts ascending and then becomes true, so the next tap sorts descending.
        /// </summary>
        public void OrderBy(Enum.Order order,int index)
        {
            OrderBy(GetCondition(order, index), OrderArray[index]);
            OrderArray[index] = !OrderArray[index];
        }

        /// <summary>
        /// Sorts only the visible Items. LINQ ordering is stable, so rows with equal keys keep
        /// their relative order. The per-row lists are then permuted to match the new order.
        /// </summary>
        public void OrderBy(Func<string[], Object> condition, bool descending)
        {
            var list = Adapter.Data.Items.ToList();
            if (descending)
                Adapter.Data.Items = Adapter.Data.Items.OrderByDescending(condition).ToList();
            else
                Adapter.Data.Items = Adapter.Data.Items.OrderBy(condition).ToList();

            // mapping[k] is the new position of the row that was at position k. Example: old
            // [A,B,C] sorted to [C,A,B] gives mapping {1,2,0}. New position 0 takes the old entry
            // at mapping.IndexOf(0) = 2, which is C's icon.
            var mapping = new List<int>();

            foreach (var array in list)
            {
                mapping.Add(Adapter.Data.Items.IndexOf(array));
            }

            if (Adapter.Data.Icon.Count > 0)
            {
                // The count comes from IconFilter rather than Icon, because only the currently
                // visible rows are being reordered.
                var count = ((List<Uri>)Adapter.Data.IconFilter[0][1]).Count;
                var newIconFilter = new List<List<Uri>>();
                foreach (var o in Adapter.Data.IconFilter)
                {
                    newIconFilter.Add(((List<Uri>)o[1]).ToList());
                    ((List<Uri>)o[1]).Clear();
                }

                for (var i = 0; i < count; i++)
                {
                    for (var f = 0; f < Adapter.Data.IconFilter.Count; f++)
                        ((List <Uri>) Adapter.Data.IconFilter[f][1]).Add(newIconFilter[f][mapping.IndexOf(i)]);
                }

            }

            if (Adapter.Data.Chip.Count > 0)
            {
                var count = ((List<Color>)Adapter.Data.ChipFilter[0][1]).Count;
                var newChip = new List<List<Color>>();
                foreach (var o in Adapter.Data.ChipFilter)
                {
                    newChip.Add(((List<Color>)o[1]).ToList());
                    ((List<Color>)o[1]).Clear();
                }

                for (var i = 0; i < count; i++)
                {
                    for (var f = 0; f < Adapter.Data.ChipFilter.Count; f++)
                        ((List<Color>)Adapter.Data.ChipFilter[f][1]).Add(newChip[f][mapping.IndexOf(i)]);
                }
            }
            
            // Reorders the current Id list with the same mapping, so each id stays next to its
            // row.
            if (Holder.IdOriginal != null)
            {
                var ids = Holder.Id.ToList();
                Holder.Id.Clear();
                for (var i = 0; i < mapping.Count; i++)
                {
                    Holder.Id.Add(ids[mapping.IndexOf(i)]);
                }
            }

            // Each selected old position is moved to its new one: mapping[oldPos]. In the example
            // above, a selection at position 2 (C) moves to 0.
            if (Holder.SelectedOriginal != null)
            {
                var sel = Holder.Selected.ToList();
                Holder.Selected.Clear();
                for (var i = 0; i < sel.Count; i++)
                {
                    if (mapping.Contains(sel[i]))
                        Holder.Selected.Add(mapping[sel[i]]);
                }
            }

            Update();
        }

        /// <summary>
        /// Misc runs parallel to Data, one entry per row. Rows whose Misc entry matches are
        /// collected, and the matching Data rows are then filtered by reference. Filter then
        /// overwrites Condition with that Data-level predicate, so a later Search narrows within
        /// these rows.
        /// </summary>
        public void FilterByMisc(Func<string[], bool> condition)
        {
            if (condition != null)
            {
                Condition = condition;
                var mapping = new List<int>();
                var newData = new List<string[]>();
                foreach (var array in Adapter.Data.Misc.Where(condition))
                {
                    // IndexOf returns the first equal entry in Misc for each match.
                    mapping.Add(Adapter.Data.Misc.IndexOf(array));
                }

                for (var i = 0; i < Adapter.Data.Data.Count(); i++)
                {
                    if (mapping.Contains(i))
                        newData.Add(Adapter.Data.Data[i]);
                }

                Filter(x => newData.Contains(x), false);
            }
            else
                Adapter.Data.Items = Adapter.Data.Data.ToList();
            Update();
        }


    }
}
