// Stand-in for the tooltip library (Com.Tooltip): a shown tooltip keeps its anchor, text and look; the device reads Tooltip.Showing and may click one.
using System.Collections.Generic;
using Android.Views;

namespace Com.Tooltip
{
    public class Tooltip : Java.Lang.Object
    {
        // Tooltips on screen, oldest first.
        public static List<Tooltip> Showing { get; } = new List<Tooltip>();

        Tooltip(Builder builder)
        {
            Anchor = builder.Anchor;
            Text = builder.Text;
            DismissOnClick = builder.DismissOnClick;
            CornerRadius = builder.CornerRadius;
            TextColor = builder.TextColor;
            BackgroundColor = builder.BackgroundColor;
            Gravity = builder.Gravity;
        }

        public View Anchor { get; }
        public string Text { get; }
        public bool DismissOnClick { get; }
        public float CornerRadius { get; }
        public int TextColor { get; }
        public int BackgroundColor { get; }
        public int Gravity { get; }
        public bool IsShowing => Showing.Contains(this);

        public void Dismiss() => Showing.Remove(this);

        // Device: the user taps the tooltip.
        public void PerformClick()
        {
            if (DismissOnClick)
            {
                Dismiss();
            }
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(View anchor)
            {
                Anchor = anchor;
            }

            internal View Anchor { get; }
            internal string Text { get; private set; }
            internal bool DismissOnClick { get; private set; }
            internal float CornerRadius { get; private set; }
            internal int TextColor { get; private set; } = unchecked((int)0xFFFFFFFF);
            internal int BackgroundColor { get; private set; } = unchecked((int)0xFF000000);
            internal int Gravity { get; private set; } = (int)GravityFlags.Bottom;

            public Builder SetText(string text)
            {
                Text = text;
                return this;
            }

            public Builder SetDismissOnClick(bool dismissOnClick)
            {
                DismissOnClick = dismissOnClick;
                return this;
            }

            public Builder SetCornerRadius(float radius)
            {
                CornerRadius = radius;
                return this;
            }

            public Builder SetTextColor(int color)
            {
                TextColor = color;
                return this;
            }

            public Builder SetBackgroundColor(int color)
            {
                BackgroundColor = color;
                return this;
            }

            public Builder SetGravity(int gravity)
            {
                Gravity = gravity;
                return this;
            }

            /// <summary>
            /// Show only creates the tooltip and adds it to Showing, and nothing is drawn, whereas
            /// the library displays the tooltip beside its anchor view.
            /// </summary>
            public Tooltip Show()
            {
                var tooltip = new Tooltip(this);
                Showing.Add(tooltip);
                return tooltip;
            }
        }
    }
}
