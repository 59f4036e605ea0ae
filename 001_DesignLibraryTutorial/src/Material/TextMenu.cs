/*
 * Builds a dropdown-style field: a small grey caption, the current value in capitals beside an
 * arrow glyph, a one-pixel underline and a red error line, all stacked in Content. Tapping Content
 * opens Dialog, a FlatDialog built from the item list, but only while Enabled is true, so
 * SetItemList must run before the first tap. UpdateText records a choice by looking it up in
 * ItemsList and copying the index to the dialog, while SetError and ClearError recolour the
 * underline and set the message text.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Material
{
    class TextMenu
    {
        /// <summary>
        /// Text that SetText treats as the empty choice and shows in the faded colour instead of
        /// black.
        /// </summary>
        public string DEFAULT = "SELECT";
        public LinearLayout Content { get; set; }
        public TextView TextView { get; set; }
        public TextView Placeholder { get; set; }
        private TextView ErrorText { get; set; }
        public Context Context { get; set; }
        private LinearLayout TextContent { get; set; }
        public String SelectedText { get; private set; }
        /// <summary>
        /// -1 means no list entry is selected; UpdateText sets it from ItemsList.IndexOf.
        /// </summary>
        public int SelectedIndex { get; private set; }
        private LinearLayout BottomLine { get; set; }
        public List<string> ItemsList { get; set; }
        public bool Enabled { get; private set; }
        public FlatDialog Dialog { get; set; }
        private View View { get; set; }
        private string Title { get; set; }

        // This constructor requires both a hint and a value
        // It creates a style similar to the MD Spinner Box but custom made
        // They call a FlatDialog, which looks so much better than a standard Alert
        // The back bone behind this is the on click listener for its content
        // Which is a LinearLayout that holds a TextView and text for items
        // Errors can be triggered and cleared with the built in methods.
        public TextMenu(View view, string placeholder, string value, string title)
        {
            Enabled = true;
            Context = view.Context;
            Title = title;

            Content = new LinearLayout(Context);
            Content.Orientation = Orientation.Vertical;

            Placeholder = new TextView(Context);
            Placeholder.Text = placeholder;
            Placeholder.SetTextColor(Color.LightGray);
            Placeholder.SetTextSize(ComplexUnitType.Sp, 12);
            Placeholder.Gravity = GravityFlags.CenterVertical;

            TextContent = new LinearLayout(Context);
            TextContent.Orientation = Orientation.Horizontal;
            TextContent.WeightSum = 1;
            TextContent.SetPadding(10, 15, 5, 15);
            
            TextView = new TextView(Context);
            // value is upper-cased for both the shown text and SelectedText, so it must not be
            // null.
            TextView.Text = value.ToUpper();
            // Black with alpha 99 of 255 (about 39% opacity): the faded colour also used for
            // DEFAULT text and by SetTextColor().
            TextView.SetTextColor(new Color(0, 0, 0, 99));
            TextView.SetTextSize(ComplexUnitType.Sp, 16);
            // Zero width with weights 0.8 and 0.2 splits the row between the text and the arrow,
            // e.g. 400 px of space gives 320 and 80 px.
            TextView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.8f);
            TextView.Gravity = GravityFlags.CenterVertical;

            var Icon = new TextView(Context);
            Icon.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
            Icon.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            Icon.Text = "arrow_drop_down";
            Icon.SetTextSize(ComplexUnitType.Dip, 30);
            Icon.Gravity = GravityFlags.Center;

            TextContent.AddView(TextView);
            TextContent.AddView(Icon);

            BottomLine = new LinearLayout(Context);
            BottomLine.SetBackgroundColor(Color.Black);
            BottomLine.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 1);

            Content.AddView(Placeholder);
            Content.AddView(TextContent);
            Content.AddView(BottomLine);

            ErrorText = new TextView(Context);
            ErrorText.SetTextColor(Color.Red);
            ErrorText.SetTextSize(ComplexUnitType.Sp, 14);
            ErrorText.SetPadding(10, 5, 0, 5);
            Content.AddView(ErrorText);
            
            SelectedIndex = -1;
            SelectedText = value.ToUpper();
            // Taps are ignored while disabled; Dialog is null until SetItemList runs.
            Content.Click += delegate
            {
                if (Enabled)
                {
                    Dialog.Show();
                }
            };
        }

        // Updates text and shows new text if its part of the list
        public void UpdateText(string text)
        {
            this.SelectedText = text;
            // IndexOf uses exact, case-sensitive string equality, so text not in ItemsList gives
            // -1; ItemsList must be set before this is called.
            this.SelectedIndex = ItemsList.IndexOf(this.SelectedText);
            // Keeps the dialog's highlighted entry in step with the field, once the dialog exists.
            if (Dialog != null) { Dialog.SelectedIndex = this.SelectedIndex; }
            SetText(text);
        }

        public void UpdateText(int text)
        {
            // Numbers go through the string overload, so 5 matches the list item "5".
            this.UpdateText(text.ToString());
        }

        // Adds to layout
        public void Build(LinearLayout layout)
        {
            layout.AddView(Content);
        }

        // Sets the item list
        public void SetItemList(List<string> list)
        {
            this.ItemsList = list;
            // Each call replaces Dialog with a new one starting at index -1, so the list must be
            // set before UpdateText for the dialog to receive the chosen index.
            Dialog = new FlatDialog(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, View, list, -1, Title);
            
        }


        // Private text setter
        private void SetText(string text)
        {

            // Only an exact match with DEFAULT keeps the faded colour; any other text turns black.
            if (text == DEFAULT)
            {
                TextView.SetTextColor(new Color(0, 0, 0, 99));
            }
            else
            {
                TextView.SetTextColor(Color.Black);
            }
            TextView.Text = text;
        }


        // Sets text color
        public void SetTextColor(Color color)
        {
            TextView.SetTextColor(color);
        }

        // Sets text color default
        public void SetTextColor()
        {
            TextView.SetTextColor(new Color(0, 0, 0, 99));
        }

        // Enables
        public void Enable()
        {
            Enabled = true;
            TextContent.SetBackgroundColor(Color.Transparent);
        }

        // Disables
        public void Disable()
        {
            Enabled = false;
            // A light grey background marks the field as disabled while taps on it are ignored.
            TextContent.SetBackgroundColor(Color.ParseColor("#F5F5F5"));
        }

        // Sets placeholder
        public void SetPlaceholder(string placeholder)
        {
            Placeholder.Text = placeholder;
        }

        // Sets visibility
        public void SetVisibility(ViewStates visibility)
        {
            Content.Visibility = visibility;
        }


        // Used to set input errors
        public void SetError(string error)
        {
            ErrorText.Text = error;
            // The underline turns red alongside the message; ClearError blanks the text and
            // restores the black line.
            BottomLine.SetBackgroundColor(Color.Red);
        }

        // Clears an error
        public void ClearError()
        {
            ErrorText.Text = "";
            BottomLine.SetBackgroundColor(Color.Black);
        }

        // Wrapper function for visibility
        public bool IsVisible()
        {
            return Content.Visibility == ViewStates.Visible;
        }
    }
}
