/*
 * Renders one playoff series as a row inside a given layout. The whole row is built in the
 * constructor, with a faint one-pixel divider above and below it. The row is split by weight into
 * the Higher team, a center column with the series score, and the Lower team. Each team side shows
 * its logo and its place in the league standing, and opens that team's card when tapped. Tapping
 * the center starts play-by-play of the series' next unplayed game. This happens only when that
 * game falls on today's day and month, and, for a series involving the user's team, only with
 * non-negative cap space and a valid lineup.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DesignLibrary_Tutorial.Material
{
    class PlayoffsCard : Component
    {
        public LinearLayout Card { get; set; }
        public Player Player { get; set; }
        public Pick Pick { get; set; }
        public bool IsAddCard { get; set; }
        public bool IsPick { get; set; }
        Serie Serie { get; set; }
        public int ID { get; set; }
        List<Team> Standing { get; set; }

        public PlayoffsCard(Context ctx, LinearLayout layout, Serie s) : base(ctx, layout)
        {
            Serie = s;
            // The standing is fetched once here, before GetLine runs, because GetLine takes each
            // team's displayed place from this list.
            Standing = League.GetLeagueStanding();

            Card = new LinearLayout(ctx);
            Card.SetPadding(10, 10, 10, 10);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Card.LayoutParameters = param;
            Card.SetBackgroundColor(Color.White);
            Card.SetGravity(GravityFlags.Center);

            LinearLayout linLayout = new LinearLayout(ctx);
            linLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Child weights add up to this sum of 1: 0.4 for each team side and 0.2 for the center
            // column.
            linLayout.WeightSum = 1;
            linLayout.Orientation = Orientation.Horizontal;
            // The Higher team is added first, on the left; the Lower team is added after the
            // center column.
            linLayout.AddView(GetLine(ctx, true));

            //Play button
            LinearLayout lin2 = new LinearLayout(ctx);
            lin2.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
            lin2.Orientation = Orientation.Vertical;
            lin2.Click += delegate
            {
                // The handler re-reads the series when tapped, so it acts on the first game not
                // yet simmed at that moment, not the one seen at construction.
                Game next = s.Games.Where(x => !x.Simmed).FirstOrDefault();
                if(next != null)
                {
                    // The game must match Link.Today's day and month; otherwise the tap does
                    // nothing.
                    if (next.Date.Day == Link.Today.Date.Day)
                    {
                        if (next.Date.Month == Link.Today.Date.Month)
                        {
                            // u is true when the user's team is either side of the series; the cap
                            // and lineup checks apply only then, and a failed check shows its
                            // notice and returns before any navigation.
                            bool u = s.Higher.ID == Link.UserTeam.ID || s.Lower.ID == Link.UserTeam.ID;

                            if (u && Link.UserTeam.CapSpace < 0)
                            {
                                LayoutFactory.OfficeSimNoCap();
                                return;
                            }

                            if (u && !Link.UserTeam.LineUp.IsValid())
                            {
                                LayoutFactory.OfficeSimNoLineup();
                                return;
                            }

                            // The game and a playoffs flag are set on LayoutFactory's static
                            // fields before the page switch, with a title of the form "HomeCity vs
                            // AwayCity".
                            LayoutFactory.PlayByPlayGame = next;
                            LayoutFactory.FromPlayoffs = true;

                            MainActivity.PageSwitch(Enum.Page.PlayByPlay, next.Home.City + " vs " + next.Away.City, Android.Views.ViewStates.Gone, null, ViewStates.Gone, false);
                        }
                    }
                }
            };

            TextView score = new TextView(Context);
            score.SetTextSize(Android.Util.ComplexUnitType.Sp, 17);
            score.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            score.Gravity = GravityFlags.Center;
            // Joins the two entries of Win with a dash, e.g. {3, 1} gives "3-1".
            score.Text = (s.Win[0] + "-" + s.Win[1]);

            TextView textWatch = new TextView(Context);
            textWatch.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
            textWatch.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            textWatch.Gravity = GravityFlags.Center;
            textWatch.SetTextColor(Link.PrimaryColor);
            textWatch.Text = "WATCH";

            lin2.AddView(score);

            // The WATCH label uses the same today check as the tap handler but is evaluated once,
            // at construction; when every game is simmed, no label is added.
            if (s.Games.Where(x => !x.Simmed).ToList().Count > 0)
            {
                Game next = s.Games.Where(x => !x.Simmed).FirstOrDefault();
                if (next.Date.Day == Link.Today.Date.Day)
                {
                    if (next.Date.Month == Link.Today.Date.Month)
                    {
                        lin2.AddView(textWatch);
                    }
                }
            }

            linLayout.AddView(lin2);
            linLayout.AddView(GetLine(ctx, false));

            LinearLayout textLayout = new LinearLayout(Context);
            // A full-width 1-pixel strip in black at alpha 12 of 255, added to the parent before
            // the card; a second one follows the card.
            textLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
            textLayout.SetBackgroundColor(new Color(0, 0 ,0, 12));
            layout.AddView(textLayout);

            Card.AddView(linLayout);
            layout.AddView(Card);

            textLayout = new LinearLayout(Context);
            textLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
            textLayout.SetBackgroundColor(new Color(0, 0, 0, 12));
            layout.AddView(textLayout);
        }

        LinearLayout GetLine(Context ctx, bool isHigher)
        {
            // isHigher picks the side: true renders Serie.Higher as logo then text, false renders
            // Serie.Lower mirrored as text then logo.
            Team team = isHigher ? Serie.Higher : Serie.Lower;

            LinearLayout linLayout = new LinearLayout(ctx);
            LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.4f);
            linLayout.LayoutParameters = param;
            linLayout.WeightSum = 1;
            linLayout.SetGravity((isHigher) ? GravityFlags.Center | GravityFlags.Left : GravityFlags.Center | GravityFlags.Right);
            linLayout.Orientation = Orientation.Horizontal;

            // The logo side is 30 times Component.DP in pixels, e.g. 90 when that value is 3.
            ImageView imageView = LayoutFactory.ImageViewBuilder(ctx, team.ID, new LinearLayout.LayoutParams(Convert.ToInt32(30 * Component.DP), Convert.ToInt32(30 * Component.DP)), false);

            TextView textView = new TextView(ctx);
            param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            textView.LayoutParameters = param;
            if (isHigher)
            {
                // IndexOf is zero-based, so adding 1 gives the standing place: index 0 shows as
                // "(1)". The Higher side puts the place after the city, the Lower side before it.
                textView.Text = team.ShortCity + " (" + (Standing.IndexOf(team) + 1) + ")";
            }
            else
            {
                textView.Text = "(" + (Standing.IndexOf(team) + 1) + ") " + team.ShortCity;
            }
            textView.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
            textView.SetPadding(15, 0, 15, 0);

            if (isHigher)
            {
                linLayout.AddView(imageView);
                linLayout.AddView(textView);
            }
            else
            {
                linLayout.AddView(textView);
                linLayout.AddView(imageView);
            }

            // Tap and long press do the same thing: open TeamCardActivity with the captured team's
            // id as text under the extra key "0".
            linLayout.Click += delegate
            {
                Intent intent = new Intent(Context, typeof(TeamCardActivity));
                intent.PutExtra("0", team.ID.ToString());
                Context.StartActivity(intent);
            };

            linLayout.LongClick += delegate
            {
                Intent intent = new Intent(Context, typeof(TeamCardActivity));
                intent.PutExtra("0", team.ID.ToString());
                Context.StartActivity(intent);
            };

            return linLayout;
        }

        /// <summary>
        /// Does no work, so the card shows the series only as it was when the constructor ran.
        /// </summary>
        public override void Update()
        {
        }
    }
}
