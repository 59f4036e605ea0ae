/*
 * Keeps a view, text and gravity for a tooltip. On Build it shows a dismiss-on-click tooltip with
 * white text on dark grey and sets IsVisible to true.
 */
using Android.Graphics;
using Android.Views;
using Com.Tooltip;

namespace DesignLibrary_Tutorial.Material
{
    class TooltipContainer
    {
        View View { get; set; }
        string Text { get; set; }
        int Position { get; set; }

        public bool IsVisible { get; set; }

        public TooltipContainer(View v, string text, int position)
        {
            this.View = v;
            this.Text = text;
            this.Position = position;
            IsVisible = false;
        }

        public Tooltip Build()
        {
            // IsVisible is set before the tooltip is shown, and nothing in this class sets it back
            // to false.
            IsVisible = true;
            return new Tooltip.Builder(View).SetText(Text).SetDismissOnClick(true).SetCornerRadius(8).SetTextColor((int)Android.Graphics.Color.White).SetBackgroundColor((int)new Color(71, 71, 71)).SetGravity(Position).Show();
        }
    }
}
