/*
 * Builds one settings row: a name with an optional description on the left, a single control on
 * the right, and a thin divider below. The constructor used decides which control appears. It can
 * be a switch, a bold text button or a dropdown with a popup menu, or nothing when the description
 * constructor gets false. Build creates the views and adds them to the caller's layout. The public
 * Switch, Button, DropDown and PopupMenu properties stay null until Build has run, so handlers can
 * only be attached afterward.
 */
using Android.Widget;
using Android.Views;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Content;
using Android.Net;
using Android.Views.Animations;
using Android.Text;
using Android.Animation;

namespace DesignLibrary_Tutorial.Material
{
    class SettingItem
    {
        View View { get; set; }
        string Name { get; set; }
        string Desc { get; set; }
        public Switch Switch { get; set; }
        bool HasDesc { get; set; }
        bool SwitchEnable { get; set; }
        bool HasButton { get; set; }
        bool HasDropdown { get; set; }
        string ButtonText { get; set; }
        public TextView Button { get; set; }
        public TextView DropDown { get; set; }
        public Android.Support.V7.Widget.PopupMenu PopupMenu { get; set; }
        string[] PopupMenuItems { get; set; }
        public LinearLayout Layout { get; set; }

        /// <summary>
        /// Name-only row with a switch and no description.
        /// </summary>
        public SettingItem(View view, string name)
        {
            View = view;
            Name = name;
            HasDesc = false;
            SwitchEnable = true;
        }

        /// <summary>
        /// Row with a text button labeled btnText; the switch is explicitly turned off.
        /// </summary>
        public SettingItem(View view, string name, string btnText)
        {
            View = view;
            Name = name;
            ButtonText = btnText;
            HasDesc = false;
            SwitchEnable = false;
            HasButton = true;
        }

        /// <summary>
        /// Row with a description; sw decides whether a switch is shown, and with false the right
        /// column stays empty.
        /// </summary>
        public SettingItem(View view, string name, string desc, bool sw)
        {
            View = view;
            Name = name;
            Desc = desc;
            HasDesc = true;
            SwitchEnable = sw;
        }

        /// <summary>
        /// Dropdown row with a description; items become the popup entries in array order. This is
        /// the only constructor that sets the items, and the only one that sets HasDropdown.
        /// </summary>
        public SettingItem(View view, string name, string desc, string[] items)
        {
            View = view;
            Name = name;
            Desc = desc;
            HasDesc = true;
            HasDropdown = true;
            PopupMenuItems = items;
        }

        /// <summary>
        /// value sets the switch's initial state and is ignored for the other kinds. Each call adds
        /// a new row and divider to layout and replaces the stored view references.
        /// </summary>
        public void Build(LinearLayout layout, bool value)
        {
            Layout = new LinearLayout(View.Context);
            Layout.Orientation = Orientation.Horizontal;
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Layout.LayoutParameters = param;
            // The text column takes 0.75 and the control column 0.25 of the weight sum of 1.
            Layout.WeightSum = 1;
            Layout.SetPadding(40, 30, 40, 30);

            LinearLayout textLayout = new LinearLayout(View.Context);
            textLayout.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.75f);
            textLayout.LayoutParameters = param;
            textLayout.SetGravity(GravityFlags.CenterVertical);

            TextView nameText = new TextView(View.Context);
            nameText.SetTypeface(nameText.Typeface, TypefaceStyle.Bold);
            nameText.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
            nameText.Text = Name;
            nameText.SetTextColor(Color.Black);
            textLayout.AddView(nameText);

            if (HasDesc)
            {
                TextView descText = new TextView(View.Context);
                descText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                descText.Text = Desc;
                textLayout.AddView(descText);
            }

            LinearLayout buttonLayout = new LinearLayout(View.Context);
            buttonLayout.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.25f);
            buttonLayout.LayoutParameters = param;
            buttonLayout.SetGravity(GravityFlags.Center);

            // The checks run in the order switch, button, dropdown, so each row gets at most one
            // control.
            if (SwitchEnable)
            {
                Switch = new Switch(View.Context);
                Switch.Checked = value;
                buttonLayout.AddView(Switch);
            }
            else if(HasButton)
            {
                Button = new TextView(View.Context);
                Button.Text = ButtonText;
                Button.SetTypeface(Button.Typeface, TypefaceStyle.Bold);
                Button.SetTextColor(Link.PrimaryColor);
                buttonLayout.AddView(Button);
            }
            else if(HasDropdown)
            {
                DropDown = new TextView(View.Context);
                DropDown.Text = ButtonText;
                DropDown.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                DropDown.SetTypeface(DropDown.Typeface, TypefaceStyle.Bold);
                DropDown.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                DropDown.Gravity = GravityFlags.Right;
                DropDown.SetTextColor(Color.Black);
                buttonLayout.AddView(DropDown);
                buttonLayout.Orientation = Orientation.Vertical;
                // For dropdown rows the columns are re-weighted to 0.65 for the text and 0.4 for
                // the control.
                param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.4f);
                buttonLayout.LayoutParameters = param;

                textLayout.Orientation = Orientation.Vertical;
                param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.65f);
                textLayout.LayoutParameters = param;

                // The popup is anchored to the DropDown text view, so it opens next to it.
                PopupMenu = new Android.Support.V7.Widget.PopupMenu(View.Context, DropDown);
                foreach (string m in PopupMenuItems)
                {
                    PopupMenu.Menu.Add(m);
                }

                // The handler is attached to the whole row, not only to the dropdown text, so a
                // tap anywhere on the row opens the menu.
                Layout.Click += DropDown_Click;
            }

            LinearLayout divider = new LinearLayout(View.Context);
            divider.Orientation = Orientation.Horizontal;
            // A 2-pixel-high, full-width divider, added to layout right after the row.
            param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 2);
            divider.LayoutParameters = param;
            divider.SetBackgroundColor(Color.ParseColor("#eeeeee"));
            divider.SetPadding(40, 0, 40, 30);

            Layout.AddView(textLayout);
            Layout.AddView(buttonLayout);
            layout.AddView(Layout);
            layout.AddView(divider);
        }

        /// <summary>
        /// Shows the popup built in Build; it is attached only for dropdown rows, so PopupMenu is
        /// set whenever this runs.
        /// </summary>
        private void DropDown_Click(object sender, System.EventArgs e)
        {
            PopupMenu.Show();
        }
    }
}
