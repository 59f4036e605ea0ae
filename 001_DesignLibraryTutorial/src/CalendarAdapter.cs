/*
 * Feeds a calendar grid whose cells are built from scratch out of string[] days. Data keeps every
 * day, while mItems holds what is shown. The full constructor shows Data as it is. The small
 * constructor sets SmallVersion and filters right away through ChangeMonth, which replaces mItems
 * with the days of one month and notifies the grid. Each cell's background and text colours depend
 * on whether it is Link.Today and whether it has a game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial
{
    // Cells of the calendar grid. A day is { day of month, game (vs/@ or result), day ID, opponent, event, month }.
    // The full calendar shows every day of the season, the small one the days of ActiveMonth.
    public class CalendarAdapter : BaseAdapter<string[]>
    {
        private Context Context { get; set; }
        private int Padding { get; set; }

        public List<string[]> Data { get; set; }
        public List<string[]> mItems { get; set; }
        public bool SmallVersion { get; private set; }
        public int ActiveMonth { get; private set; }
        public View Row { get; private set; }

        public override string[] this[int position] { get { return mItems[position]; } }
        public override int Count { get { return mItems.Count; } }

        public CalendarAdapter(Context context, List<string[]> data, int padding)
        {
            Context = context;
            Padding = padding;
            Data = data;
            // In the full version mItems is the very same list object as Data, so nothing is
            // filtered.
            mItems = data;
        }

        public CalendarAdapter(Context context, List<string[]> data, int padding, int month) : this(context, data, padding)
        {
            SmallVersion = true;
            ChangeMonth(month);
        }

        public void ChangeMonth(int month)
        {
            ActiveMonth = month;
            // The month is compared as a string against field 5, so month 3 matches "3" but not
            // "03". A month with no days gives Count 0.
            mItems = Data.Where(x => x[5] == month.ToString()).ToList();
            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// convertView is ignored, so every call builds a new cell. Row ends up holding the last
        /// cell built.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            float dp = Context.Resources.DisplayMetrics.Density;
            string[] day = mItems[position];

            LinearLayout cell = new LinearLayout(Context);
            cell.Orientation = Orientation.Vertical;
            // The cell height is 60 dp small and 80 dp full; at density 2 that is 120 or 160 px.
            // The padding is the given value plus 2 dp.
            cell.LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32((SmallVersion ? 60 : 80) * dp));
            int padding = Convert.ToInt32((Padding + 2) * dp);
            cell.SetPadding(padding, padding, padding, padding);

            // Today is found by comparing the day ID field with Today.ID as strings. With no Today
            // set, no cell is highlighted.
            bool today = Link.Today != null && day[2] == Link.Today.ID.ToString();
            bool game = day[1] != "";
            // Today wins over game: today gets the secondary colour, another game day white, and a
            // day without a game light gray.
            cell.SetBackgroundColor(today ? Link.SecondaryColor : game ? Color.White : Link.LightGray);
            Color textColor = today ? Color.White : Color.Black;

            cell.AddView(CellText(day[0], 12, TypefaceStyle.Normal, textColor));
            cell.AddView(CellText(day[1], 13, TypefaceStyle.Bold, today ? Color.White : ResultColor(day[1])));
            // The opponent line is only shown in the full calendar.
            if (!SmallVersion)
            {
                cell.AddView(CellText(day[3], 11, TypefaceStyle.Normal, textColor));
            }
            cell.AddView(CellText(day[4], 9, TypefaceStyle.Italic, today ? Color.White : Link.PrimaryColor));

            Row = cell;
            return cell;
        }

        private TextView CellText(string text, float size, TypefaceStyle style, Color color)
        {
            TextView textView = new TextView(Context);
            textView.Text = text;
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            textView.SetTypeface(Typeface.Default, style);
            textView.SetTextColor(color);
            textView.Gravity = GravityFlags.Center;
            textView.SetSingleLine(true);
            return textView;
        }

        private static Color ResultColor(string game)
        {
            // These are prefix checks: "W…" and "OTW…" turn green, and "L…" and "OTL…" turn red.
            // The OT forms need their own checks because they start with "O". Anything else, such
            // as a vs/@ game, stays black.
            if (game.StartsWith("W") || game.StartsWith("OTW"))
                return new Color(67, 160, 71);
            if (game.StartsWith("L") || game.StartsWith("OTL"))
                return new Color(198, 40, 40);
            return Color.Black;
        }
    }
}
