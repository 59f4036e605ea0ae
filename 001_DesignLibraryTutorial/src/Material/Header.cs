/*
 * Builds a fixed-height horizontal bar and appends it to the given layout. The bar holds a title
 * on the left, a weighted empty space, and an icon-font glyph on the right that opens a popup menu
 * of the given strings. The two constructors lay out the views the same way. The first uses a 64
 * dp height, creates the icon only for a non-empty icon string and builds the popup once. The
 * second takes the height in dp, always creates the icon and rebuilds the popup on each tap.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace DesignLibrary_Tutorial.Material
{
	class Header : Component
	{
        public TextView TextView { get; set; }
        public PopupMenu PopupMenu { get; set; }
        public TextView Menu { get; set; }

        /// <summary>
        /// The row height is fixed at 64 dp. The icon and popup exist only when icon is not the
        /// empty string, and the popup also needs a non-null menuItem list.
        /// </summary>
        public Header(Context context, LinearLayout layout, string text, string icon, Color background, Color textColor, List<string> menuItem) 
            : base(context, layout)
		{
            TextView = new TextView(Context);
			// WrapContent width with MatchParent height lets CenterVertical center the title
			// within the full bar height.
			LinearLayout.LayoutParams ha = new LinearLayout.LayoutParams(
				LinearLayout.LayoutParams.WrapContent,
				LinearLayout.LayoutParams.MatchParent);
            TextView.LayoutParameters = ha;
            TextView.Text = text;
            TextView.Gravity = GravityFlags.CenterVertical;
            TextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            // DP from Component converts dp to pixels, so with DP 2.0 the left inset is 10 px.
            TextView.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);
            TextView.SetTextColor(textColor);

            // Zero width with weight 1 makes this spacer take all the width the title and icon
            // leave, which pushes the icon to the right edge.
            Space s = new Space(Context);
            LinearLayout.LayoutParams s1 = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            s1.Weight = 1;
            s.LayoutParameters = s1;
            if (icon != "")
            {
                Menu = new TextView(Context);
                LinearLayout.LayoutParams menuLayout = new LinearLayout.LayoutParams(
                 LinearLayout.LayoutParams.WrapContent,
                 LinearLayout.LayoutParams.MatchParent);
                Menu.LayoutParameters = menuLayout;
                Menu.Text = icon;
                Menu.Gravity = GravityFlags.CenterVertical;
                Menu.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
                Menu.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
                // The icon string is drawn with the shared icon typeface from MainActivity, so it
                // shows as a glyph.
                Menu.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
                Menu.SetTextColor(textColor);
            }

            // The popup is built once here and anchored to the icon. Menu is null when icon was
            // empty, so no popup or click handler is attached in that case.
            if (menuItem != null && Menu != null)
            {
                PopupMenu = new PopupMenu(Context, Menu);
                foreach (string s2 in menuItem)
                {
                    PopupMenu.Menu.Add(s2);
                }
                Menu.Click += delegate
                {
                    PopupMenu.Show();
                };
            }
            

            LinearLayout l = new LinearLayout(Context);
            LinearLayout.LayoutParams l1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(64 * DP));
            l.Orientation = Android.Widget.Orientation.Horizontal;
            l.LayoutParameters = l1;
            l.SetBackgroundColor(background);
            l.AddView(TextView);
            l.AddView(s);

            if (Menu != null)
                l.AddView(Menu);

            layout.AddView(l);
        }

        /// <summary>
        /// Height is given in dp and multiplied by DP, so 56 on a DP 3.0 screen gives a 168 px bar.
        /// The icon view is kept in a local, so this constructor leaves the Menu and PopupMenu
        /// properties unset.
        /// </summary>
        public Header(Context context, LinearLayout layout, string text, string icon,
            Color background, Color textColor, List<string> menuItem, float height) : base(context, layout)
        {
            TextView = new TextView(Context);
            LinearLayout.LayoutParams ha = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent,
                LinearLayout.LayoutParams.MatchParent);
            TextView.LayoutParameters = ha;
            TextView.Text = text;
            TextView.Gravity = GravityFlags.CenterVertical;
            TextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            TextView.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);
            TextView.SetTextColor(textColor);

            Space s = new Space(Context);
            LinearLayout.LayoutParams s1 = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            s1.Weight = 1;
            s.LayoutParameters = s1;

            TextView menu = new TextView(Context);
            LinearLayout.LayoutParams menuLayout = new LinearLayout.LayoutParams(
             LinearLayout.LayoutParams.WrapContent,
             LinearLayout.LayoutParams.MatchParent);
            menu.LayoutParameters = menuLayout;
            menu.Text = icon;
            menu.Gravity = GravityFlags.CenterVertical;
            menu.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
            menu.SetPadding(0, 0, Convert.ToInt32(5 * DP), 0);
            menu.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            menu.SetTextColor(textColor);

            // A new PopupMenu is created and filled from menuItem on every tap, so entries added
            // to that list later appear the next time it opens.
            menu.Click += delegate
            {
                PopupMenu popupMenu = new PopupMenu(Context, menu);
                foreach (string s2 in menuItem)
                {
                    popupMenu.Menu.Add(s2);
                }
                popupMenu.Show();
            };

            LinearLayout l = new LinearLayout(Context);
            LinearLayout.LayoutParams l1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                Convert.ToInt32(height * DP));
            l.Orientation = Android.Widget.Orientation.Horizontal;
            l.LayoutParameters = l1;
            l.SetBackgroundColor(background);
            l.AddView(TextView);
            l.AddView(s);
            l.AddView(menu);
            layout.AddView(l);
        }

        public override void Update()
        {
        }
    }
}
