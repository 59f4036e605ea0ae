using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;

namespace DesignLibrary_Tutorial.ListViews {
  /// <summary>
  /// Adapter over string arrays, where item [0] selects whether a row is filled and item [3] is
  /// matched against team cities.
  /// </summary>
  internal class NewsListView : BaseAdapter<string[]> {
    public List<string[]> mItems;
    protected Context mContext;
    private Material.News N;
    private Resources Resources;
    public List<string[]> Data { get; set; }
    public override string[] this[int position] { get { return mItems[position]; } }
    public override int Count { get { return mItems.Count; } }
    public override long GetItemId(int position) { return position; }

    public NewsListView(Context context, List<string[]> items, Resources r) {
      Data   = items.ToList();
      // Indexer and Count read this list itself, not the copy in Data.
      mItems = items;
      mContext = context;
      Resources = r;
    }

    public override View GetView(int position, View convertView, ViewGroup parent) {
      // Each call builds a new row, and convertView is not reused.
      View row = new LinearLayout(mContext);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

      string team;
      // If no team has a City equal to item [3], the label is "League"; otherwise it is the
      // ShortCity of the first match.
      if (Link.TeamList.Count(x=>x.City==mItems[position][3])==0)
        team = "League";
      else
        team = Link.TeamList.First(x => x.City==mItems[position][3]).ShortCity;

      // For "Game" items an empty layout is returned; otherwise News gets the row, and the last
      // argument is a random value from 100 to 299.
      if (mItems[position][0] != "Game") 
        N = new Material.News(mContext, (LinearLayout)row, team, mItems[position][3], mItems[position][0], mItems[position][2], mItems[position][1], League.Generator.Next(100, 300));

      return row;
    }
  }
}
