/*
 * Builds feed cards out of nested LinearLayouts, entirely inside the constructors, and appends
 * each finished card to the layout passed in. One constructor makes a text post with a round team
 * logo, author, relative date, message, like count and a coloured type tag. The other makes a game
 * result with avatar, author, date, two team drawables, both scores and a like count. Team lookup,
 * team colours and the current date come from Link, and the icon typeface comes from MainActivity.
 * No view is kept in a field, so Update has nothing to refresh.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial.Material
{
    class News : Component
    {
        /// <summary>
        /// Text post card. shortcity picks the team whose colour and logo are shown; when no team
        /// matches, the circle is red and -1 is passed on as the team id for the logo.
        /// </summary>
        public News(Context context, LinearLayout layout, string shortcity, string username, string date, string msg, string nt, float lk) : base(context, layout)
        {
            Team team = Link.TeamList.FirstOrDefault(x => x.ShortCity == shortcity);
            // -1 marks a team that was not found and selects the fallback colour below.
            int shortid = (team != null ? team.ID : -1);

            // date is split on dashes and read as day-month-year: part 2 is the year, part 1 the
            // month and part 0 the day. Fewer than three parts or a non-numeric part throws before
            // any view is created.
            string[] dates = date.Split('-');
            DateTime postdate = new DateTime(Convert.ToInt32(dates[2]), Convert.ToInt32(dates[1]), Convert.ToInt32(dates[0]));

            LinearLayout container = new LinearLayout(context);

            // -1 and -2 are the MatchParent and WrapContent size constants, so the card spans the
            // full width and wraps its height.
            LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(-1, -2);
            container.LayoutParameters = parameters;
            container.Orientation = Orientation.Vertical;
            // Paddings are multiplied by DP from the base component and rounded by
            // Convert.ToInt32, whereas the fixed 100 and 80 sizes used for the logo below are raw
            // pixels.
            container.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));

            LinearLayout firstrow = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            firstrow.LayoutParameters = parameters;
            firstrow.Orientation = Orientation.Horizontal;
            firstrow.WeightSum = 1;

            LinearLayout logo_container = new LinearLayout(Context);
            logo_container.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
            logo_container.SetGravity(GravityFlags.Center);

            // This shape is the circle behind the logo. A corner radius of 100 on a 100 by 100 box
            // is at least half a side, so the rectangle draws as a circle.
            GradientDrawable squareShape = new GradientDrawable();
            squareShape.SetShape(ShapeType.Rectangle);
            if (shortid == -1)
            {
                squareShape.SetColor(Color.ParseColor("#d62828"));
            }
            else
            {
                // Index 1 of the team's colour array is the fill used for the circle.
                squareShape.SetColor(Link.GetTeamColor(shortid)[1]);
            }
            squareShape.SetCornerRadius(100);
            // Color takes red, green, blue and alpha here, so an alpha of 12 gives a faint black
            // outline one DP wide.
            squareShape.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            logo_container.SetBackgroundDrawable(squareShape);

            ImageView logo = new ImageView(Context);
            logo.LayoutParameters = new LinearLayout.LayoutParams(80, -1);
            // The image source comes from the team id, which is -1 when shortcity matched no team.
            logo.SetImageURI(Link.GetUriFromShortCity(shortid));
            logo_container.AddView(logo);

            LinearLayout inner_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            inner_container.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);
            inner_container.LayoutParameters = parameters;
            inner_container.Orientation = Orientation.Vertical;
            inner_container.WeightSum = 1;

            LinearLayout row1 = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            row1.LayoutParameters = parameters;
            row1.Orientation = Orientation.Horizontal;
            row1.SetPadding(0, 0, 0, Convert.ToInt32(5 * DP));

            TextView name_t = new TextView(context);
            name_t.Text = username;
            name_t.SetTypeface(name_t.Typeface, TypefaceStyle.Bold);

            TextView date_t = new TextView(context);
            // The date fills the rest of the row with right gravity, so it sits at the right edge
            // after the bold name.
            parameters = new LinearLayout.LayoutParams(-1, -2);
            date_t.LayoutParameters = parameters;
            date_t.Gravity = GravityFlags.Right;

            // postdate has no time part and Today.Date is midnight, so the difference is a whole
            // number of days. A difference of 0 shows Today and 1 shows Yesterday. Anything else,
            // including a future date that gives a negative span, shows the raw date string.
            TimeSpan dif = Link.Today.Date - postdate;

            if (dif == TimeSpan.FromDays(0))
                date_t.Text = "Today";
            else if (dif == TimeSpan.FromDays(1))
                date_t.Text = "Yesterday";
            else
                date_t.Text = date;

            date_t.SetTextColor(new Color(189, 189, 189));

            TextView msg_t = new TextView(context);
            msg_t.Text = msg;
            msg_t.SetPadding(0, 0, 0, Convert.ToInt32(7 * DP));

            LinearLayout row3 = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            row3.LayoutParameters = parameters;
            row3.Orientation = Orientation.Horizontal;
            row3.SetPadding(0, 0, 0, Convert.ToInt32(5 * DP));

            TextView like_t = new TextView(context);
            // The word is drawn in MainActivity.IconFont at 20 dip, in the same grey as the date,
            // with 15 DP of left padding separating it from the tag.
            like_t.Text = "favorite_border";
            parameters = new LinearLayout.LayoutParams(-2, -1);
            like_t.LayoutParameters = parameters;
            like_t.Gravity = GravityFlags.Center;
            like_t.SetTextColor(new Color(189, 189, 189));
            like_t.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            like_t.SetPadding(Convert.ToInt32(15 * DP), 0, 0, 0);
            like_t.SetTextSize(ComplexUnitType.Dip, 20);

            TextView like_count_t = new TextView(context);
            // The like figure is shown as thousands, so an lk of 1.5 prints 1.5k. Float ToString
            // uses the current culture, so the decimal mark can be a comma.
            like_count_t.Text = lk.ToString() + "k";
            like_count_t.SetTextColor(new Color(189, 189, 189));
            like_count_t.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);


            LinearLayout like_container = new LinearLayout(context);
            like_container.SetGravity(GravityFlags.Center);

            TextView news_t = new TextView(context);
            news_t.Text = nt;
            // The tag colour is chosen by an exact, case-sensitive match on nt: NEWS is blue,
            // SIGNING green, TRADE red and INJURY deep orange. Any other value, including null,
            // keeps orange.
            Color bg = Color.Orange;
            if (nt == "NEWS")
            {
                bg = Color.ParseColor("#33b5e5");
            }
            else if(nt == "SIGNING")
            {
                bg = Color.ParseColor("#00c851");
            }
            else if (nt == "TRADE")
            {
                bg = Color.ParseColor("#ff3547");
            }
            else if (nt == "INJURY")
            {
                bg = Color.ParseColor("#FF5722");
            }
            // Chip.Apply styles the tag TextView with the chosen background and white text. The
            // tag sits in its own centred container so it can be placed first in row3.
            Chip.Apply(context, news_t, bg, Color.White);
            like_container.AddView(news_t);

            LinearLayout separator_h = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, Convert.ToInt32(2 * DP));
            separator_h.LayoutParameters = parameters;
            separator_h.SetBackgroundColor(new Color(224, 224, 224));

            // The assembly order sets the card layout. row1 holds the name then the date, and row3
            // holds the tag, like icon and like count. The inner column stacks row1, the message
            // and row3 beside the logo, and a 2 DP grey separator closes the card.
            row1.AddView(name_t);
            row1.AddView(date_t);
            row3.AddView(like_container);
            row3.AddView(like_t);
            row3.AddView(like_count_t);

            inner_container.AddView(row1);
            inner_container.AddView(msg_t);
            inner_container.AddView(row3);

            firstrow.AddView(logo_container);
            firstrow.AddView(inner_container);

            container.AddView(firstrow);
            container.AddView(separator_h);
            // Adding to the caller's layout is the last step, so the card appears only once it is
            // fully built.
            layout.AddView(container);
        }

        /// <summary>
        /// Game result card: an avatar on the left, then a column with the author and date, a score
        /// line, and a like row. The score line runs home logo, home score, VS, away score, away
        /// logo. date is shown as given, with no Today or Yesterday wording.
        /// </summary>
        public News(Context context, LinearLayout layout, Drawable avatar, string username, string date, Drawable home, Drawable away, int homeScore, int awayScore, float lk, Enum.NewsType nt) : base (context, layout)
        {
            LinearLayout container = new LinearLayout(context);

            LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(-1, -2);
            container.LayoutParameters = parameters;
            container.Orientation = Orientation.Vertical;
            container.SetPadding(Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(10 * DP));

            LinearLayout firstrow = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            firstrow.LayoutParameters = parameters;
            firstrow.Orientation = Orientation.Horizontal;
            firstrow.WeightSum = 1;

            SquareLayout view = new SquareLayout(context);
            // The avatar is 200 pixels high with weight .15. Together with secondrow's .85 it
            // fills firstrow's WeightSum of 1, giving the avatar 15 percent of the width and the
            // text column 85 percent. SquareLayout then squares it to the smaller side.
            parameters = new LinearLayout.LayoutParams(0, 200);
            parameters.Weight = .15f;
            view.LayoutParameters = parameters;
            view.SetBackgroundColor(new Color(224, 224, 224));
            view.SetBackgroundDrawable(avatar);

            LinearLayout secondrow = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -2);
            parameters.Weight = .85f;
            secondrow.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);
            secondrow.LayoutParameters = parameters;
            secondrow.Orientation = Orientation.Vertical;
            secondrow.WeightSum = 1;

            LinearLayout row1 = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            row1.LayoutParameters = parameters;
            row1.Orientation = Orientation.Horizontal;
            row1.SetPadding(0, 0, 0, Convert.ToInt32(5 * DP));

            TextView name_t = new TextView(context);
            name_t.Text = username;
            name_t.SetTypeface(name_t.Typeface, TypefaceStyle.Bold);

            TextView date_t = new TextView(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            date_t.LayoutParameters = parameters;
            date_t.Gravity = GravityFlags.Right;
            date_t.Text = date;
            date_t.SetTextColor(new Color(189, 189, 189));

            LinearLayout row3 = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -2);
            row3.LayoutParameters = parameters;
            row3.Orientation = Orientation.Horizontal;
            row3.SetPadding(0, 0, 0, Convert.ToInt32(5 * DP));

            TextView like_t = new TextView(context);
            like_t.Text = "favorite_border";
            parameters = new LinearLayout.LayoutParams(-2, -1);
            like_t.LayoutParameters = parameters;
            like_t.Gravity = GravityFlags.Center;
            like_t.SetTextColor(new Color(189, 189, 189));
            like_t.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            like_t.SetPadding(Convert.ToInt32(15 * DP), 0, 0, 0);
            like_t.SetTextSize(ComplexUnitType.Dip, 20);

            TextView like_count_t = new TextView(context);
            like_count_t.Text = lk.ToString() + "k";
            like_count_t.SetTextColor(new Color(189, 189, 189));
            like_count_t.SetPadding(Convert.ToInt32(5 * DP), 0, 0, 0);

            // The type tag is a Badge given row3, the enum member's name from ToString, a grey
            // background and white text, instead of the per-type colours of the other constructor.
            Badge news_t = new Badge(context, row3, nt.ToString(), new Color(189, 189, 189), Android.Graphics.Color.White);

            LinearLayout separator_h = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, Convert.ToInt32(2 * DP));
            separator_h.LayoutParameters = parameters;
            separator_h.SetBackgroundColor(new Color(224, 224, 224));

            LinearLayout card_layout = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(-1, -1);
            parameters.Gravity = GravityFlags.Center;
            card_layout.LayoutParameters = parameters;
            card_layout.WeightSum = 1;
            // The score line has 10 DP above and below and lays out zero-width children
            // horizontally by weight.
            card_layout.SetPadding(0, Convert.ToInt32(10 * DP), 0, Convert.ToInt32(10 * DP));
            card_layout.Orientation = Orientation.Horizontal;

            // The middle column has weight .15 and holds the centred VS label.
            LinearLayout away_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -1);
            parameters.Weight = .15f;
            away_container.LayoutParameters = parameters;
            away_container.SetGravity(GravityFlags.Center);

            TextView vs_t = new TextView(context);
            vs_t.Text = "VS";
            parameters = new LinearLayout.LayoutParams(-2, -1);
            parameters.Gravity = GravityFlags.Center;
            vs_t.SetTypeface(vs_t.Typeface, TypefaceStyle.Bold);
            vs_t.SetTextSize(ComplexUnitType.Dip, 20);
            vs_t.LayoutParameters = parameters;
            vs_t.Gravity = GravityFlags.Center;

            LinearLayout scorehome_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -1);
            // Each score column takes weight .175 and centres its number at 30 dip bold, using the
            // VS label's typeface.
            parameters.Weight = .175f;
            scorehome_container.LayoutParameters = parameters;

            TextView scorehome_t = new TextView(context);
            parameters = new LinearLayout.LayoutParams(-1, -1);
            scorehome_t.Text = homeScore.ToString();
            scorehome_t.SetTypeface(vs_t.Typeface, TypefaceStyle.Bold);
            scorehome_t.SetTextSize(ComplexUnitType.Dip, 30);
            scorehome_t.LayoutParameters = parameters;
            scorehome_t.Gravity = GravityFlags.Center;

            LinearLayout scoreaway_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -1);
            parameters.Weight = .175f;
            scoreaway_container.LayoutParameters = parameters;

            TextView scoreaway_t = new TextView(context);
            parameters = new LinearLayout.LayoutParams(-1, -1);
            scoreaway_t.Text = awayScore.ToString();
            scoreaway_t.SetTypeface(vs_t.Typeface, TypefaceStyle.Bold);
            scoreaway_t.SetTextSize(ComplexUnitType.Dip, 30);
            scoreaway_t.LayoutParameters = parameters;
            scoreaway_t.Gravity = GravityFlags.Center;

            // The home logo column has weight .275, and its right gravity pushes the logo toward
            // the home score.
            LinearLayout homeicon_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -1);
            parameters.Weight = .275f;
            homeicon_container.LayoutParameters = parameters;
            homeicon_container.WeightSum = 1;
            homeicon_container.SetGravity(GravityFlags.Right);


            // The team logo takes half the column width through a weight of .5 in a WeightSum of
            // 1, and SquareLayout makes its height match that width.
            SquareLayout line1 = new SquareLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -2);
            parameters.Weight = .5f;
            line1.LayoutParameters = parameters;
            line1.SetBackgroundDrawable(home);

            // The away logo column has weight .275, and line2 is placed at its left so it sits
            // next to the away score.
            LinearLayout awayicon_container = new LinearLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -1);
            parameters.Weight = .275f;
            awayicon_container.LayoutParameters = parameters;
            awayicon_container.WeightSum = 1;

            SquareLayout line2 = new SquareLayout(context);
            parameters = new LinearLayout.LayoutParams(0, -2);
            parameters.Weight = .5f;
            parameters.Gravity = GravityFlags.Left;
            line2.LayoutParameters = parameters;
            line2.SetBackgroundDrawable(away);

            // card_layout receives its children in left-to-right order: home logo, home score, VS,
            // away score, away logo. The other AddView calls here only fill each column before it
            // is added.
            homeicon_container.AddView(line1);
            card_layout.AddView(homeicon_container);
            scoreaway_container.AddView(scoreaway_t);
            awayicon_container.AddView(line2);
            scorehome_container.AddView(scorehome_t);
            card_layout.AddView(scorehome_container);
            away_container.AddView(vs_t);
            card_layout.AddView(away_container);
            card_layout.AddView(scoreaway_container);
            card_layout.AddView(awayicon_container);

            row1.AddView(name_t);
            row1.AddView(date_t);
            // Only the like icon and count are added to row3 directly here; the tag was handed
            // row3 when the Badge was created.
            row3.AddView(like_t);
            row3.AddView(like_count_t);


            secondrow.AddView(row1);
            secondrow.AddView(card_layout);
            secondrow.AddView(row3);

            firstrow.AddView(view);
            firstrow.AddView(secondrow);

            container.AddView(firstrow);
            container.AddView(separator_h);
            layout.AddView(container);
        }

        /// <summary>
        /// This is empty because the constructors keep no references to the views they build.
        /// </summary>
        public override void Update()
        {
        }
    }
}
