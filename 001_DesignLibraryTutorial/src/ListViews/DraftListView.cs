/*
 * Builds draft board rows fresh from string[] items, with fixed column weights. Data is a copy of
 * the list given to the constructor, while mItems is that list itself, so later changes to the
 * caller's list show through mItems but not through Data. Rows alternate white and light gray. The
 * team logo is looked up by matching field 6 against each team's short city.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.ListViews
{
    // Rows of the draft board: { pick, player, overall, position, potential, motivation, team }.
    // Data holds every pick of the draft, mItems the picks of the round shown.
    internal class DraftListView : BaseAdapter<string[]>
    {
        public List<string[]> mItems;
        protected Context mContext;
        private Resources Resources;
        public List<string[]> Data { get; set; }
        public override string[] this[int position] { get { return mItems[position]; } }
        public override int Count { get { return mItems.Count; } }
        public override long GetItemId(int position) { return position; }

        public DraftListView(Context context, List<string[]> items, Resources r)
        {
            // ToList makes Data a separate list, whereas mItems keeps the caller's reference.
            Data = items.ToList();
            mItems = items;
            mContext = context;
            Resources = r;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            float dp = Resources.DisplayMetrics.Density;
            string[] item = mItems[position];
            // A pick counts as made when the player field is not empty; otherwise "-" is shown in
            // its place.
            bool picked = item[1] != "";

            LinearLayout row = new LinearLayout(mContext);
            row.Orientation = Orientation.Horizontal;
            row.WeightSum = 1f;
            row.SetGravity(GravityFlags.CenterVertical);
            row.SetPadding(Convert.ToInt32(4 * dp), Convert.ToInt32(6 * dp), Convert.ToInt32(4 * dp), Convert.ToInt32(6 * dp));
            row.SetBackgroundColor(position % 2 == 0 ? Color.White : Link.LightGray);

            // When no team has that short city, -2 is passed instead of a team ID.
            var team = Link.TeamList.FirstOrDefault(x => x.ShortCity == item[6]);
            ImageView logo = new ImageView(mContext);
            logo.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(25 * dp), Convert.ToInt32(25 * dp));
            logo.SetImageURI(Link.GetSmallUriFromShortCity(team == null ? -2 : team.ID));

            // The text weights are 0.08+0.1+0.37+0.08+0.07+0.15+0.15, which equals the WeightSum
            // of 1. The logo keeps a fixed 25 dp outside the weights.
            row.AddView(Cell(item[0], 0.08f, TypefaceStyle.Bold));
            row.AddView(logo);
            row.AddView(Cell(item[6], 0.1f, TypefaceStyle.Normal));
            // A made pick is bold only when it belongs to the user's team.
            row.AddView(Cell(picked ? item[1] : "-", 0.37f, picked && team != null && team.ID == Link.UserTeamID ? TypefaceStyle.Bold : TypefaceStyle.Normal));
            row.AddView(Cell(item[2], 0.08f, TypefaceStyle.Bold));
            row.AddView(Cell(item[3], 0.07f, TypefaceStyle.Normal));
            row.AddView(Cell(item[4], 0.15f, TypefaceStyle.Normal));
            row.AddView(Cell(item[5], 0.15f, TypefaceStyle.Normal));
            return row;
        }

        /// <summary>
        /// The width is 0, so the weight alone decides how wide each cell is.
        /// </summary>
        private TextView Cell(string text, float weight, TypefaceStyle style)
        {
            TextView cell = new TextView(mContext);
            cell.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, weight);
            cell.Text = text;
            cell.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            cell.SetTypeface(Typeface.Default, style);
            cell.SetTextColor(Color.Black);
            cell.SetSingleLine(true);
            cell.Gravity = GravityFlags.CenterVertical;
            return cell;
        }
    }
}
