/*
 * Builds a dropdown-style field: a rounded horizontal row with a label and an arrow glyph that,
 * when tapped, opens either an Android PopupMenu or a FlatDialog. NativeMenu chooses between them.
 * It starts true, and SetDialogSelector turns it off while creating the dialog. SetItemList fills
 * whichever one is active, so for the dialog path SetDialogSelector must run first, because Dialog
 * is unset until then. Build adds the row to a layout and attaches the tap handler.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using static Android.Support.V7.Widget.PopupMenu;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using System;
using System.Linq;

namespace DesignLibrary_Tutorial.Material
{
    class Menu
    {
        public LinearLayout Content { get; set; }
        public TextView TextView { get; set; }
        public Context Context { get; set; }
        public Color BackgroundColor { get; set; }
        public GradientDrawable Background { get; set; }
        public Color TextColor { get; set; }
        public Color AccentBackgroundColor { get; set; }
        public Color AccentTextColor { get; set; }
        public bool Active { get; set; }
        public PopupMenu Items { get; set; }
        public List<string> ItemsList { get; set; }
        public bool NativeMenu { get; set; }
        public FlatDialog Dialog { get; set; }
        public Menu(Context context)
        {
            NativeMenu = true;
            BackgroundColor = Color.Rgb(224, 224, 224);
            AccentBackgroundColor = BackgroundColor;
            TextColor = Color.Rgb(29, 29, 29);
            AccentTextColor = TextColor;
            ItemsList = new List<string>();
            Context = context;
            float DP = Context.Resources.DisplayMetrics.Density;
            Background = new GradientDrawable();
            Background.SetShape(ShapeType.Rectangle);
            Background.SetColor(BackgroundColor);
            Background.SetCornerRadius(Convert.ToInt32(4 * DP));
            Background.SetStroke(2, BackgroundColor);
            Content = new LinearLayout(context);
            // The row fills the parent's width at a fixed 48 DP high, with 16 DP padding on the
            // left, 8 on the right and 12 on the top and bottom.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(48 * DP));
            Content.LayoutParameters = layoutParams;
            Content.SetPadding(Convert.ToInt32(16 * DP), Convert.ToInt32(12 * DP), Convert.ToInt32(8 * DP), Convert.ToInt32(12 * DP));
            Content.Background = Background;
            Content.Orientation = Orientation.Horizontal;
            // With WeightSum 1 and zero widths on both children, the label takes 0.9 of the row
            // width and the arrow takes 0.1.
            Content.WeightSum = 1;
            TextView = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.9f);
            TextView.LayoutParameters = layoutParams;
            TextView.Text = "Item 1";
            TextView.SetTextSize(ComplexUnitType.Dip, 14);
            TextView.Gravity = GravityFlags.CenterVertical;
            Content.AddView(TextView);
            TextView t = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f);
            t.LayoutParameters = layoutParams;
            // The arrow's text is drawn with MainActivity.IconFont at 30 units, centered.
            t.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            t.Text = "arrow_drop_down";
            t.SetTextSize(ComplexUnitType.Dip, 30);
            t.Gravity = GravityFlags.Center;
            Content.AddView(t);
            // The popup is anchored to the arrow view, so it opens at the arrow rather than at the
            // label.
            Items = new PopupMenu(context, t);
        }

        public void Build(LinearLayout layout)
        {
            layout.AddView(Content);
            // The handler is attached here, so taps do nothing before Build runs. The branch is
            // checked at tap time, so switching to the dialog after Build still takes effect.
            Content.Click += delegate
            {
                if (NativeMenu) Items.Show();
                else Dialog.Show();
            };
        }

        public void SetDialogSelector(string title, View view, List<string> items, string selectedText)
        {
            ItemsList = items;
            NativeMenu = false;
            // IndexOf returns -1 when selectedText is not in the list. The dialog gets the current
            // activity from CrossCurrentActivity rather than the stored Context.
            Dialog = new FlatDialog(CrossCurrentActivity.Current.Activity, view, ItemsList, ItemsList.IndexOf(selectedText), title);
        }

        public void SetItemList(List<string> list)
        {
            ItemsList = list;
            // On the native path, items are appended to the popup's existing entries, so a second
            // call lists them again.
            if (NativeMenu) foreach (string item in ItemsList) Items.Menu.Add(item);
            else
            {
                // The dialog receives a copy of the list, and the selection resets to the first
                // item before the view is refreshed.
                Dialog.Values = ItemsList.ToList();
                Dialog.SelectedIndex = 0;
                Dialog.UpdateSelectView();
            }
        }

        public void SetText(string text)
        {
            TextView.Text = text;
        }

        public void SetBackgroundColor(Color color)
        {
            Background.SetColor(color);
            Background.SetStroke(2, color);
        }

        public void SetTextColor(Color color)
        {
            TextView.SetTextColor(color);
        }
    }
}
