/*
 * Renders a StringList as rows in a RecyclerView, each row a horizontal LinearLayout with one
 * child per column. OnCreateViewHolder picks a cell shape for each column by checking ChipFilter,
 * then ValueBar, then IconFilter, falling back to plain text; OnBindViewHolder runs the same
 * checks in the same order and casts the children back with GetChildAt(i), so the two methods must
 * stay in step. Per-row overrides come from the data's Custom* lists, whose entries pair a row
 * position at index 0 with a value at index 1. Taps reported by StringHolder are passed on through
 * ItemClick and ItemLongClick.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using DesignLibrary_Tutorial.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using Link = HLMCore.Link;

namespace DesignLibrary_Tutorial.Material
{
    public class RecyclerViewAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;

        public bool DisableAutoResize { get; set; }
        public Color BackgroundColorAlternate { get; set; }
        public Color BackgroundColorPair { get; set; }
        public Color? HighlightColor { get; set; }
        public Color TextColor { get; set; }
        /// <summary>
        /// Display density factor, read once in the constructor; every cell height is 40 * DP
        /// pixels, so at a density of 2.0 a row is 80 px tall.
        /// </summary>
        private float DP { get; set; }
        public StringList Data { get; set; }
        private Context Context { get; set; }
        public int TextSize { get; set; }
        /// <summary>
        /// Data must be set before the RecyclerView asks for a count, or this throws.
        /// </summary>
        public override int ItemCount => Data.Count;

        public RecyclerViewAdapter(View view, StringList data)
        {
            Data = data;
            Context = view.Context;
            DP = view.Context.Resources.DisplayMetrics.Density;
        }

        public RecyclerViewAdapter(Context context, StringList data)
        {
            Data = data;
            Context = context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders always come from OnCreateViewHolder, so this cast yields a StringHolder.
            var stringHolder = holder as StringHolder;
            var fw = TypefaceStyle.Normal;
            Color background;
            Color? color = null;
            int[] customWidth = null;

            // Background precedence: selection beats the even/odd stripes, and a matching
            // CustomBackgroundColor entry below overrides both. For example, if row 4 is selected
            // and HighlightColor is null, it takes Link.PrimaryColor.
            if (Data.Selected.Contains(position))
                background = HighlightColor ?? Link.PrimaryColor;
            else if (position % 2 == 0)
                background = BackgroundColorPair;
            else
                background = BackgroundColorAlternate;

            // Only the first entry whose index 0 equals this row is used; later duplicates are
            // ignored.
            if (Data.CustomBackgroundColor != null && Data.CustomBackgroundColor.Count(x => (int)x[0] == position) > 0)
                background = (Color)Data.CustomBackgroundColor.First(x => (int)x[0] == position)[1];

            if (Data.CustomFontWeight != null && Data.CustomFontWeight.Count(x => (int)x[0] == position) > 0)
                fw = (TypefaceStyle)Data.CustomFontWeight.First(x => (int)x[0] == position)[1];
            else
                fw = TypefaceStyle.Normal;

            if (Data.CustomTextColor != null && Data.CustomTextColor.Count(x => (int)x[0] == position) > 0)
                color = (Color)Data.CustomTextColor.First(x => (int)x[0] == position)[1];
            else
                color = null;

            // Widths are indexed by column, so the chosen array needs at least Data.Columns
            // entries.
            if (Data.CustomWidth != null && Data.CustomWidth.Count(x => (int)x[0] == position) > 0)
                customWidth = (int[])Data.CustomWidth.First(x => (int)x[0] == position)[1];
            else
                customWidth = Data.Width;

            // Holds the row-level weight so fw can be reset after each column; without the reset
            // at the end of the loop, a bold column would make every later column bold.
            var v10 = fw;

            int i = 0;
            while (i < Data.Columns)
            {
                // BoldRow holds column indices compared with i. It only upgrades Normal to Bold,
                // so a row-level custom weight is kept.
                if (fw == TypefaceStyle.Normal)
                    fw = (Data.BoldRow.Count(x => x == i) > 0) ? TypefaceStyle.Bold : TypefaceStyle.Normal;

                // For a chip column, entry index 1 is a List<Color> indexed by row position, so it
                // needs one color per row.
                if (Data.ChipFilter.Count(x => (int)x[0] == i) > 0)
                {
                    var layout = (LinearLayout)((ViewGroup)stringHolder.Layout).GetChildAt(i);
                    layout.LayoutParameters = new LinearLayout.LayoutParams(customWidth[i], Convert.ToInt32(40 * DP));
                    layout.SetGravity((Data.ContentGravity == null) ? GravityFlags.Center : Data.ContentGravity[i] | GravityFlags.CenterVertical);
                    var bg = ((List<Color>)Data.ChipFilter.First(x => (int)x[0] == i)[1])[position];
                    var text = (TextView)((ViewGroup)layout).GetChildAt(0);
                    text.Text = Data[position][i];
                    text.SetTypeface(Typeface.Default, fw);
                    // A HotPink entry makes the chip take the row background with black text; any
                    // other color fills the chip with white text.
                    Chip.Apply(Context, text, bg == Color.HotPink ? background : bg,
                        bg == Color.HotPink ? Color.Black : Color.White, TextSize);
                }
                else if (Data.ValueBar != null && Data.ValueBar.Count(x => x == i) > 0)
                {
                    LinearLayout layout = (LinearLayout)((ViewGroup)stringHolder.Layout).GetChildAt(i);
                    LinearLayout barLayout = (LinearLayout)((ViewGroup)layout).GetChildAt(0);
                    LinearLayout bar = (LinearLayout)((ViewGroup)barLayout).GetChildAt(0);
                    // The cell text is parsed as an integer, so text that is not numeric throws
                    // here. The resulting index scales the bar: the track has WeightSum 1 and the
                    // bar gets weight 0.1 * |index|. Value 600 gives index 4, so the bar fills
                    // 40%; value -500 gives -3, 30%. The sign picks which color pair is used.
                    var index = GetValueIndex(Convert.ToInt32(Data[position][i]));
                    var width = 0.1f * Math.Abs(index);
                    var color2 = (index >= 0) ? Color.ParseColor("#2979ff") : Color.ParseColor("#e53935");
                    var backgroundColor = (index >= 0) ? Color.ParseColor("#75a7ff") : Color.ParseColor("#ff6f60");
                    layout.LayoutParameters = new LinearLayout.LayoutParams(customWidth[i], Convert.ToInt32(40 * DP));
                    barLayout.SetBackgroundColor(backgroundColor);
                    bar.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, width);
                    bar.SetBackgroundColor(color2);
                }
                else if (Data.IconFilter.Count(x => (int)x[0] == i) > 0)
                {
                    var iw = customWidth[i];

                    // A CustomIconWidth entry for this column replaces the column width for the
                    // cell only; the label width below still uses customWidth.
                    if (Data.CustomIconWidth != null && Data.CustomIconWidth.Count(x => (int)x[0] == i) > 0)
                        iw = (int)Data.CustomIconWidth.First(x => (int)x[0] == i)[1];

                    var layout = (LinearLayout)((ViewGroup)stringHolder.Layout).GetChildAt(i);
                    layout.LayoutParameters = new LinearLayout.LayoutParams(iw, Convert.ToInt32(40 * DP));
                    var Icon = (ImageView)((ViewGroup)layout).GetChildAt(0);
                    var uri = ((List<Android.Net.Uri>)Data.IconFilter.First(x => (int)x[0] == i)[1])[position];
                    Icon.SetImageURI(uri);

                    // Row 0's text decides whether icon cells have a label, matching the check in
                    // OnCreateViewHolder. A layout built without a TextView is then never bound as
                    // if it had one.
                    if (Data[0][i] != "")
                    {
                        layout.SetGravity(GravityFlags.Center);
                        // IconFilter entries also carry the icon width at index 2 and its height
                        // at index 3.
                        var iconWidth = (int)Data.IconFilter.First(x => (int)x[0] == i)[2];
                        ((View)Icon).LayoutParameters = new LinearLayout.LayoutParams(iconWidth, (int)Data.IconFilter.First(x => (int)x[0] == i)[3]);
                        var text = (TextView)((ViewGroup)layout).GetChildAt(1);
                        text.Text = Data[position][i];

                        // Labels of 14 or more characters shrink to at most 11 sp. Math.Min never
                        // enlarges text when TextSize is already smaller.
                        if (!DisableAutoResize && Data[position][i].Length >= 14)
                            text.SetTextSize(Android.Util.ComplexUnitType.Sp, Math.Min(11, TextSize));
                        else
                            text.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                        // The label gets what is left of the column after the icon and the label's
                        // right padding.
                        text.SetTypeface(Typeface.Default, fw);
                        ((View)text).LayoutParameters = new LinearLayout.LayoutParams(customWidth[i] - iconWidth - ((View)text).PaddingRight, Convert.ToInt32(40 * DP));
                        text.Gravity = (Data.ContentGravity == null) ? GravityFlags.Center : Data.ContentGravity[i] | GravityFlags.CenterVertical;

                        // Selected rows always use white text, ignoring any custom text color.
                        if (Data.Selected.Contains(position))
                            text.SetTextColor(Color.White);
                        else
                            text.SetTextColor(color == null ? TextColor : (Color)color);
                    }
                    else
                        layout.SetGravity((Data.ContentGravity == null) ? GravityFlags.Center : Data.ContentGravity[i] | GravityFlags.CenterVertical);

                }
                else
                {
                    var text = (TextView)((ViewGroup)stringHolder.Layout).GetChildAt(i);
                    text.Text = Data[position][i];
                    text.SetTypeface(Typeface.Default, fw);

                    // Plain cells shrink from 16 characters, a looser limit than icon labels.
                    if (!DisableAutoResize && Data[position][i].Length >= 16)
                        text.SetTextSize(Android.Util.ComplexUnitType.Sp, Math.Min(11, TextSize));
                    else
                        text.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                    ((View)text).LayoutParameters = new LinearLayout.LayoutParams(customWidth[i], Convert.ToInt32(40 * DP));
                    // Unlike the other cell kinds, plain text does not add CenterVertical to a
                    // custom gravity.
                    text.Gravity = Data.ContentGravity == null ? GravityFlags.Center : Data.ContentGravity[i];

                    if (Data.Selected.Contains(position))
                        text.SetTextColor(Color.White);
                    else
                        text.SetTextColor(color == null ? TextColor : (Color)color);

                }
                fw = v10;
                i++;
            }

            // Applied once after all columns, to the whole row.
            stringHolder.Layout.SetBackgroundColor(background);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A new LinearLayout is horizontal by default, so columns sit side by side.
            LinearLayout layout = new LinearLayout(Context);
            layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

            // Exactly one child is added per column, so child index equals column index.
            // OnBindViewHolder relies on this for GetChildAt(i).
            for (int i = 0; i < Data.Columns; i++)
            {
                if (Data.ChipFilter.Count(x => (int)x[0] == i) > 0)
                {
                    LinearLayout layout2 = new LinearLayout(Context);
                    TextView view2 = new TextView(Context);
                    view2.TextSize = TextSize;
                    view2.SetTypeface(view2.Typeface, TypefaceStyle.Normal);
                    view2.SetTextColor(TextColor);
                    layout2.AddView(view2);
                    ((ViewGroup)layout).AddView(layout2);

                }
                else if (Data.ValueBar != null && Data.ValueBar.Count(x => x == i) > 0)
                {
                    LinearLayout layout2 = new LinearLayout(Context);
                    // Nesting: the cell (layout2) holds a 15 px track (layout3) with WeightSum 1,
                    // which holds the bar (layout4). The bar's weight and colors are set at bind
                    // time.
                    layout2.SetPadding(0, 10, 0, 0);
                    layout2.SetGravity(GravityFlags.Center);
                    LinearLayout layout3, layout4;
                    layout3 = new LinearLayout(Context);
                    var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 15);
                    layout3.LayoutParameters = layoutParams;
                    layout3.WeightSum = 1;
                    layout3.Orientation = Orientation.Horizontal;
                    layout4 = new LinearLayout(Context);
                    layout3.AddView(layout4);
                    layout2.AddView(layout3);
                    layout.AddView(layout2);
                }
                else if (Data.IconFilter.Count(x => (int)x[0] == i) > 0)
                {
                    // Uses row 0, as binding does, so every row of a column gets the same
                    // structure.
                    if (Data[0][i] == "")
                    {
                        LinearLayout layout2 = new LinearLayout(Context);
                        var image = new ImageView(Context);
                        layout2.AddView(image);
                        layout.AddView(layout2);
                    }
                    else
                    {
                        LinearLayout layout2 = new LinearLayout(Context);
                        var image = new ImageView(Context);
                        layout2.AddView(image);
                        layout.AddView(layout2);
                        TextView view2 = new TextView(Context);
                        view2.SetPadding(15, 0, 0, 0);
                        view2.SetTextColor(TextColor);
                        view2.TextSize = TextSize;
                        view2.SetTypeface(view2.Typeface, TypefaceStyle.Normal);
                        layout2.AddView(view2);
                    }
                }
                else
                {
                    TextView view2 = new TextView(Context);

                    // Only the first plain-text column gets a small left inset.
                    if (i == 0)
                        view2.SetPadding(5, 0, 0, 0);

                    view2.SetTextColor(TextColor);
                    view2.TextSize = TextSize;
                    view2.SetTypeface(view2.Typeface, TypefaceStyle.Normal);

                    layout.AddView(view2);
                }
            }

            // Hands the click callbacks to the holder so taps reach the adapter's events.
            return new StringHolder(layout, OnClick, OnLongClick);
        }

        void OnClick(int obj)
        {
            // The null check skips the call when nothing is subscribed.
            if (ItemClick != null)
                ItemClick(this, obj);
        }

        void OnLongClick(int obj)
        {
            if (ItemLongClick != null)
                ItemLongClick(this, obj);
        }

        /// <summary>
        /// Returns the entry in values paired with the first threshold in v that is strictly
        /// greater than value, or 10 when none is (3500 and above). Traces: 0 gives 1 (first
        /// greater is 150), -1 gives -1, -600 gives -3, -601 gives -4, 3499 gives 9.
        /// </summary>
        private int GetValueIndex(int value)
        {
            int[] v = new int[] { -600, -400, -200, 0, 150, 250, 500, 750, 1200, 2000, 2700, 3000, 3500 };
            int[] values = new int[] { -4, -3, -2, -1, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int index = 10;

            for (int i = 0; i < v.Length; i++)
            {
                if (value < v[i])
                {
                    index = values[i];
                    break;
                }
            }

            return index;
        }
    }
}
