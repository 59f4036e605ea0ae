/*
 * Builds one row of a draft list from nested Android views and appends it to the given layout. The
 * constructor does all the work. It makes an outer vertical wrapper that holds a horizontal row
 * and a grey divider. The row splits its width into a pick number, a details column (name, rating,
 * position, styled pot text) and a square holding the team drawable. The details column is visible
 * only when selected is true, and the texts under the name are hidden when name is empty; nothing
 * is stored in fields.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Util;

namespace DesignLibrary_Tutorial.Material
{
    class DraftCard : Component
    {
        /// <summary>
        /// Context and layout go to the base constructor first; the finished row is added to layout
        /// only at the very end, after every child is attached.
        /// </summary>
        public DraftCard(Context context, LinearLayout layout, int pick, string name, string pos, string ovr, string pot, Drawable team, bool selected, string mot) : base (context, layout)
        {
            LinearLayout container_container = new LinearLayout(context);
            container_container.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            container_container.Orientation = Orientation.Vertical;
            // Convert.ToInt32 rounds the multiplied padding to the nearest integer rather than
            // truncating it.
            container_container.SetPadding(Convert.ToInt32(DP * 5), Convert.ToInt32(DP * 5), Convert.ToInt32(DP * 5), Convert.ToInt32(DP * 5));

            LinearLayout container = new LinearLayout(context);
            container.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // The three children use weights 0.2, 0.65 and 0.15, which add up to this 1. With zero
            // widths they get 20%, 65% and 15% of the row.
            container.WeightSum = 1;
            container.Orientation = Orientation.Horizontal;

            TextView pickt = new TextView(context);
            pickt.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.2f);
            pickt.Text = pick.ToString();
            pickt.SetTextSize(ComplexUnitType.Sp, 30);
            pickt.SetTypeface(pickt.Typeface, TypefaceStyle.Bold);

            LinearLayout container_right = new LinearLayout(context);
            container_right.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.65f);
            // Invisible, not Gone, so an unselected card still keeps its 65% slot and the pick and
            // team columns stay aligned across rows.
            container_right.Visibility = ViewStates.Invisible;
            if(selected)
            {
                container_right.Visibility = ViewStates.Visible;
            }
            container_right.Orientation = Orientation.Vertical;

            TextView nameT = new TextView(context);
            nameT.Text = name;
            nameT.SetTextSize(ComplexUnitType.Sp, 20);
            // Uses pickt's typeface as the base and adds bold on top.
            nameT.SetTypeface(pickt.Typeface, TypefaceStyle.Bold);

            LinearLayout posovr = new LinearLayout(context);
            posovr.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            posovr.Orientation = Orientation.Horizontal;
            posovr.SetPadding(0,0,0,Convert.ToInt32(3 * DP));

            TextView ovrt = new TextView(context);
            // With ovr "78" and pos "QB", the row reads "78 | QB | " followed by the pot text,
            // because ovrt is added before post.
            ovrt.Text = ovr + " | ";
            // Only an exact empty string hides this; a null name is not equal to "" and leaves it
            // visible. Invisible keeps the space, so rows keep the same height.
            if(name == "") { ovrt.Visibility = ViewStates.Invisible; } else { ovrt.Visibility = ViewStates.Visible; }

            TextView post = new TextView(context);
            post.Text = pos + " | ";
            if (name == "") { post.Visibility = ViewStates.Invisible; } else { post.Visibility = ViewStates.Visible; }

            SquareLayout pot_container = new SquareLayout(context);
            pot_container.LayoutParameters = new LinearLayout.LayoutParams(0, Convert.ToInt32(50 * DP), 0.15f);
            pot_container.SetBackgroundDrawable(team);

            LinearLayout divider = new LinearLayout(context);
            divider.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(2 * DP));
            divider.SetBackgroundColor(new Color(224, 224, 224));

            posovr.AddView(ovrt);
            posovr.AddView(post);

            LinearLayout posovr_b = new LinearLayout(context);
            posovr_b.SetGravity(GravityFlags.Center);

            TextView pott = new TextView(context);
            pott.Text = pot;
            // Passes the color that Link.GetMotivationColor returns for mot, plus white, to
            // Chip.Apply for pott.
            Chip.Apply(context, pott, Link.GetMotivationColor(mot), Color.White);

            posovr_b.AddView(pott);
            if (name == "") { pott.Visibility = ViewStates.Invisible; } else { pott.Visibility = ViewStates.Visible; }
            posovr.AddView(posovr_b);

            container_right.AddView(nameT);
            container_right.AddView(posovr);

            container.AddView(pickt);
            container.AddView(container_right);
            container.AddView(pot_container);

            // The divider is full width, 2 times DP tall and light grey (224, 224, 224), so it
            // separates consecutive cards.
            container_container.AddView(container);
            container_container.AddView(divider);

            layout.AddView(container_container);
        }

        public override void Update()
        {
        }
    }
}
