using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using HLMCore;


namespace DesignLibrary_Tutorial.ListViews
{
	/// <summary>
	/// Adapter class to show a list of lottery draws
	/// </summary>
	class LottertListView : BaseAdapter<string[]>
	{
		/// <summary>
		/// List of lottery draws
		/// </summary>
		public List<string[]> mItems;
		/// <summary>
		/// Context of the view
		/// </summary>
		protected Context mContext;
		private Resources Resources;

		/// <summary>
		/// Static, so the most recently constructed adapter sets it for all instances.
		/// </summary>
		private static float DP; // DP - density ratio

		/// <summary>
		/// Textblocks if the app wants to change the color or some other attribute programmatically
		/// </summary>
		private List<List<TextView>> AllData { get; set; }

		/// <summary>
		/// Logo blocks if the app wants to change the color or some other attribute programmatically
		/// </summary>
		private List<SquareLayout> Logos { get; set; }

		/// <summary>
		/// Array of lottery draws
		/// </summary>
		public override string[] this[int position] { get { return mItems[position]; } }

		/// <summary>
		/// Returns the amount of lottery draws
		/// </summary>
		public override int Count
		{
			get { return mItems.Count; }
		}

		/// <summary>
		/// Gets the id of a lottery draw at a position
		/// </summary>
		public override long GetItemId(int position)
		{
			// The ID is just the position, so it is not stable when items are inserted or removed.
			return position;
		}

		/// <summary>
		/// Creates the adapter and prepares blank entries for the textblocks and logos of each item
		/// </summary>
		/// <param name="context">The context of the view</param>
		/// <param name="items">List of lottery draws</param>
		/// <param name="r">Resources</param>
		public LottertListView(Context context, List<string[]> items, Resources r)
		{
			mItems = items;
			mContext = context;
			Resources = r;

			DP = context.Resources.DisplayMetrics.Density;

			AllData = new List<List<TextView>>();
			Logos = new List<SquareLayout>();

			// One entry per item at construction, with 7 null text slots each. Later changes to
			// mItems do not resize these lists.
			for (int i = 0; i < items.Count; i++)
			{
				AllData.Add(new List<TextView>());

				// Blank entry in 7 columns for textblocks
				for (int j = 0; j < 7; j++)
				{
					AllData[i].Add(null);
				}

				Logos.Add(null);
			}
		}

		/// <summary>
		/// Returns the view for a lottery draw
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row already has the full hierarchy, so only SetItem runs. It must
			// overwrite every field, visibility and colour included.
			View row = convertView;
			// Draw new item if there is none
			if (row == null)
			{
				row = new LinearLayout(mContext);
				((LinearLayout)row).AddView(addItem(mContext));
			}
			SetItem(row, position);
			return row;
		}

		/// <summary>
		/// Sets the content of a drawn view
		/// </summary>
		/// <param name="row">The view</param>
		/// <param name="pos">The position in the list</param>
		private void SetItem(View row, int pos)
		{
			// Depends on the nesting built in GetView and addItem: row holds completeLayout at
			// child 0, which holds general at child 0. Changing that nesting breaks these casts.
			LinearLayout second = (LinearLayout)((LinearLayout)((LinearLayout)row).GetChildAt(0)).GetChildAt(0);

			((TextView)((LinearLayout)second).GetChildAt(0)).Text = (pos + 1).ToString();
			// Child indexes follow the AddView order in addItem: 0 game, 1 result, 2 OppLayout, 3
			// Opp, 4 Con, 5 Frac, 6 line, 7 inv. Each item array needs at least 7 entries, because
			// index 6 is read below.
			TextView Status = ((TextView)((LinearLayout)second).GetChildAt(1));
			Status.Text = mItems[pos][0];
			// Status text is rendered with the icon font. Only "arrow_downward" turns red and
			// every other value is green. Both branches set a colour so a recycled row never keeps
			// the old one.
			if (mItems[pos][0] == "arrow_downward")
				Status.SetTextColor(Color.Red);
			else
				Status.SetTextColor(Color.Green);
			ImageView img = ((ImageView)((LinearLayout)((LinearLayout)second).GetChildAt(2)).GetChildAt(0));
			var team = Link.TeamList.FirstOrDefault(x => x.ShortCity == mItems[pos][1]);
			// When no team matches the short city, -2 is passed instead of an ID.
			img.SetImageURI(Link.GetSmallUriFromShortCity(team == null ? -2 : team.ID));
			if (mItems[pos][1] == "")
			{
				// Invisible rather than Gone keeps the 25dp slot, so the text columns stay aligned
				// across rows.
				img.Visibility = ViewStates.Invisible;
			}
			else
				img.Visibility = ViewStates.Visible;

			TextView name = ((TextView)((LinearLayout)second).GetChildAt(3));
			name.Text = mItems[pos][1];
			// When entry 6 differs from entry 1, the name becomes "A (B)" with entry 6 as A and
			// entry 1 as B, and the logo is replaced by entry 6's team.
			if (mItems[pos][6] != mItems[pos][1])
			{
				name.Text = mItems[pos][6] + " (" + mItems[pos][1] + ")";
				team = Link.TeamList.FirstOrDefault(x => x.ShortCity == mItems[pos][6]);
				img.SetImageURI(Link.GetSmallUriFromShortCity(team == null ? -2 : team.ID));
			}
			((TextView)((LinearLayout)second).GetChildAt(4)).Text = mItems[pos][2];
			((TextView)((LinearLayout)second).GetChildAt(5)).Text = mItems[pos][3];
			((TextView)((LinearLayout)second).GetChildAt(6)).Text = mItems[pos][4];
			((TextView)((LinearLayout)second).GetChildAt(7)).Text = mItems[pos][5];
		}

		/// <summary>
		/// Draws a new view
		/// </summary>
		/// <param name="ctx">The context of the view</param>
		private LinearLayout addItem(Context ctx)
		{
			int Fontsize = 12;

			LinearLayout completeLayout = new LinearLayout(ctx);
			completeLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			completeLayout.SetPadding(System.Convert.ToInt32(2 * DP), System.Convert.ToInt32(2 * DP), System.Convert.ToInt32(2 * DP), System.Convert.ToInt32(2 * DP));
			completeLayout.Orientation = Orientation.Horizontal;
			// The column weights 0.05+0.05+0.1+0.2+0.2+0.1+0.15+0.15 add up to 1. Widths are 0 so
			// the weights alone split the space.
			completeLayout.WeightSum = 1f;

			LinearLayout general = new LinearLayout(ctx);
			general.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
			general.SetGravity(GravityFlags.Left);
			general.WeightSum = 1;
			general.Orientation = Orientation.Horizontal;

			TextView game = new TextView(ctx);
			game.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.05f);
			game.SetTypeface(game.Typeface, TypefaceStyle.Bold);
			game.Gravity = GravityFlags.Center;

			TextView result = new TextView(ctx);
			result.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.05f);
			result.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
			result.Gravity = GravityFlags.Center;

			LinearLayout OppLayout = new LinearLayout(ctx);
			OppLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.1f);
			OppLayout.SetGravity(GravityFlags.Right);

			ImageView img = new ImageView(ctx);
			// 25dp square; at density 2 this is 50 px.
			img.LayoutParameters = new LinearLayout.LayoutParams(System.Convert.ToInt32(25 * DP), System.Convert.ToInt32(25 * DP));
			OppLayout.AddView(img);

			TextView Opp = new TextView(ctx);
			Opp.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.2f);
			Opp.SetPadding(System.Convert.ToInt32(4 * DP), 0, 0, 0);
			Opp.SetTextSize(Android.Util.ComplexUnitType.Sp, Fontsize);
			Opp.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

			TextView Con = new TextView(ctx);
			Con.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.2f);
			Con.SetTextSize(Android.Util.ComplexUnitType.Sp, Fontsize);
			Con.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

			TextView Frac = new TextView(ctx);
			Frac.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.1f);
			Frac.SetTextSize(Android.Util.ComplexUnitType.Sp, Fontsize);
			Frac.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

			TextView line = new TextView(ctx);
			line.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.15f);
			line.SetTextSize(Android.Util.ComplexUnitType.Sp, Fontsize);
			line.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

			TextView inv = new TextView(ctx);
			inv.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.FillParent, 0.15f);
			inv.SetTextSize(Android.Util.ComplexUnitType.Sp, Fontsize);
			inv.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

			general.AddView(game);
			general.AddView(result);
			general.AddView(OppLayout);
			general.AddView(Opp);
			general.AddView(Con);
			general.AddView(Frac);
			general.AddView(line);
			general.AddView(inv);

			completeLayout.AddView(general);

			return completeLayout;
		}
	}

}
