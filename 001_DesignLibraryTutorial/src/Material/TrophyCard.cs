/*
 * Shows a trophy as a white rounded card with its name, an italic description and rows built from
 * trophy.History. The constructor nests an outer padding layout, the bordered card and a content
 * layout, then appends them to the given layout. SetTrophyRow turns history strings into rows,
 * newest first, capped at ten unless all are requested. When the history has more than ten
 * entries, a "VIEW MORE" link rebuilds the content to switch between the short and full lists.
 * Update is empty, so the card does not change after it is constructed.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Hockey_Legacy_2.Trophies;
using System;
using System.Linq;
using static System.Math;

namespace DesignLibrary_Tutorial.Material
{
    class TrophyCard : Component
    {
        public TrophyCard(Context context, LinearLayout layout, Trophy trophy) : base(context, layout)
        {
            LinearLayout linearLayout = new LinearLayout(context);
            linearLayout.Orientation = Orientation.Vertical;
            // The outer layout leaves 15 DP of space around the card, and cardContent adds another
            // 15 DP inside the border.
            linearLayout.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));

            LinearLayout linearLayoutCard = new LinearLayout(context);

            GradientDrawable gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            gradientDrawable.SetColor(Color.White);
            gradientDrawable.SetCornerRadius(4 * DP);
            // The border is 1 DP wide in black with alpha 12 out of 255, which gives a faint
            // outline.
            gradientDrawable.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            linearLayoutCard.SetBackgroundDrawable(gradientDrawable);

            LinearLayout cardContent = new LinearLayout(context, null);
            cardContent.Orientation = Orientation.Vertical;
            cardContent.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            cardContent.SetPadding(Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP), Convert.ToInt32(15 * DP));

            TextView title = new TextView(context);
            title.SetTextAppearance(context, Resource.Style.TextAppearance_AppCompat_Medium);
            title.Text = trophy.Name;

            TextView description = new TextView(context);
            description.Text = trophy.Description;
            description.SetTypeface(description.Typeface, TypefaceStyle.Italic);
            // A 25-DP bottom padding separates the description from the first history row.
            description.SetPadding(0, 0, 0, Convert.ToInt32(DP * 25));


            cardContent.AddView(title);
            cardContent.AddView(description);

            SetTrophyRow(cardContent, trophy, false);

            TextView more = new TextView(Context);
            more.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            more.Text = "VIEW MORE";
            more.SetTextColor(Link.PrimaryColor);
            more.SetTypeface(more.Typeface, TypefaceStyle.Bold);
            more.Gravity = GravityFlags.Right;
            // This padding is in raw pixels and does not scale with DP.
            more.SetPadding(0, 15, 15, 0);

            // The content is rebuilt from scratch each time. Re-adding the title and description
            // first keeps the order title, description, rows, then link. The link's own text holds
            // the expanded or collapsed state.
            more.Click += delegate 
            {
                cardContent.RemoveAllViews();
                cardContent.AddView(title);
                cardContent.AddView(description);

                if (more.Text == "VIEW MORE")
                {
                    SetTrophyRow(cardContent, trophy, true);
                    more.Text = "VIEW LESS";
                }
                else
                {
                    more.Text = "VIEW MORE";
                    SetTrophyRow(cardContent, trophy, false);
                }
                cardContent.AddView(more);
            };

            // With ten or fewer entries every row already shows, so the link is never added and
            // the card cannot toggle.
            if (trophy.History.Count > 10)
            {
                cardContent.AddView(more);
            }

            linearLayoutCard.AddView(cardContent);
            linearLayout.AddView(linearLayoutCard);
            layout.AddView(linearLayout);
        }

        void SetTrophyRow(LinearLayout container, Trophy trophy, bool all)
        {
            // Uses every entry when expanding and at most ten otherwise, so 15 entries give 10
            // rows and 4 entries give 4.
            int min = all ? trophy.History.Count : System.Math.Min(trophy.History.Count, 10);

            for (int i = 0; i < min; i++)
            {
                // Reads from the end of the list: with 15 entries the collapsed view uses indices
                // 14 down to 5.
                string[] dataSplit = trophy.History[trophy.History.Count - 1 - i].Split(",");

                // Entries with fewer than four comma-separated fields are skipped, but each still
                // uses one of the ten slots.
                if (dataSplit.Length >= 4)
                {
                    LinearLayout linearLayoutRow = new LinearLayout(Context);
                    linearLayoutRow.Orientation = Orientation.Horizontal;
                    linearLayoutRow.SetGravity(GravityFlags.Left);
                    linearLayoutRow.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                    TextView tvYear = new TextView(Context);
                    tvYear.Text = (dataSplit[0]).ToString();
                    tvYear.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                    tvYear.Gravity = GravityFlags.Center;
                    tvYear.SetTypeface(tvYear.Typeface, TypefaceStyle.Bold);
                    tvYear.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                    tvYear.SetPadding(0, 0, 15, 0);

                    LinearLayout teamLayout = new LinearLayout(Context);
                    teamLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                    teamLayout.SetGravity(GravityFlags.Center);

                    // Field 1 is matched against OriginalShortCity. With no match, -1 is passed as
                    // the team id to the 50-by-50-pixel image builder.
                    Team team = League.TeamList.FirstOrDefault(x => x.OriginalShortCity == dataSplit[1]);
                    ImageView imageView = LayoutFactory.ImageViewBuilder(Context, team == null ? -1 : team.ID, new LinearLayout.LayoutParams(50, 50), true);
                    imageView.SetPadding(5, 0, 5, 0);
                    teamLayout.AddView(imageView);

                    TextView tvCity = new TextView(Context);
                    // Field 2 is shown, followed by field 3 in parentheses unless field 3 is "0":
                    // "a,b,Name,2" gives "Name (2)" and "a,b,Name,0" gives "Name".
                    tvCity.Text = dataSplit[2] + (dataSplit[3] != "0" ? " (" + dataSplit[3] + ")" : "");
                    tvCity.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                    tvCity.Gravity = GravityFlags.Left;
                    tvCity.SetPadding(5, 0, 15, 0);
                    tvCity.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                    linearLayoutRow.AddView(tvYear);
                    linearLayoutRow.AddView(teamLayout);
                    linearLayoutRow.AddView(tvCity);

                    container.AddView(linearLayoutRow);
                }
            }
        }

        public override void Update()
        {
        }
    }
}
