/*
 * Builds one white, rounded card row for a player, for a draft pick, or for an "ADD PLAYER"
 * placeholder, and appends it to a caller-supplied vertical LinearLayout. The main constructor
 * looks up the entity by ID. In roster edit it searches the custom league lists, otherwise the
 * Link lists, and it tries skaters before goalies. It builds views only when a match is found. A
 * row has a large rating or round label, a 0.8-weight column with name and position/age, and a
 * 0.2-weight column with contract or original team. Both constructors add a 5dp spacer before the
 * card, so stacked cards are separated by gaps.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.Design;
using Android.Text;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using static Android.Widget.GridLayout;

namespace DesignLibrary_Tutorial.Material
{
    public partial class ListedCard : Component
    {

        #region Local Variables

        /// <summary>
        /// Outer card container; stays null when the main constructor finds no matching player or
        /// pick.
        /// </summary>
        public LinearLayout Card { get; set; }

        public Player Player { get; set; }

        public Pick Pick { get; set; }

        /// <summary>
        /// True only for cards built by the two-argument placeholder constructor.
        /// </summary>
        public bool IsAddCard { get; set; }

        public bool IsPick { get; set; }

        /// <summary>
        /// Holds the requested ID even when the lookup finds nothing.
        /// </summary>
        public int ID { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// skater is an ID used for players and picks alike; isSkater picks which lists are
        /// searched, and IsPick is its inverse.
        /// </summary>
        public ListedCard(Context context, LinearLayout layout, int skater, bool isSkater) : base(context, layout)
        {


            IsAddCard = false;
            IsPick = !isSkater;
            ID = skater;


            if (isSkater)
            {
                if (MainActivity.ActivePage == Enum.Page.RosterEdit)
                {
                    // Skaters are searched first, so a goalie is found only when no skater in the
                    // list has the same ID.
                    Player = League.GetCustomSkaterList().FirstOrDefault(x => x.ID == skater);

                    if (Player == null)
                        Player = League.GetCustomGoalieList().FirstOrDefault(x => x.ID == skater);
                }
                else
                {
                    Player = Link.SkaterList.FirstOrDefault(x => x.ID == skater);

                    if (Player == null )
                        Player = Link.GoalieList.FirstOrDefault(x => x.ID == skater);
                }
            }
            else
            {
                // Picks are always looked up in Link.PickList, whatever page is active.
                Pick = Link.PickList.FirstOrDefault(x => x.ID == skater);
            }


            // With no match nothing is added to layout, so the caller's list is left unchanged.
            if (Player != null || Pick != null)
            {


                Card = new LinearLayout(context);
                // -1 and -2 are MATCH_PARENT and WRAP_CONTENT: the card fills the width and wraps
                // its height. This same instance is reused for clubCard before lp is reassigned.
                LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(-1, -2)
                {
                };
                Card.LayoutParameters = lp;
                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Android.Graphics.Color.White);
                shape.SetCornerRadius(4 * DP);
                // Border is 1dp wide and black with alpha 12 of 255, a faint outline; DP converts
                // dp units to pixels.
                shape.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
                Card.SetBackgroundDrawable(shape);


                LinearLayout clubCard = new LinearLayout(context)
                {
                    Orientation = Orientation.Horizontal,
                };
                clubCard.SetGravity(GravityFlags.CenterVertical);
                clubCard.LayoutParameters = lp;
                // The two columns below have width 0 and weights 0.8 and 0.2. After the rating
                // label takes its wrap-content width, the remaining space is split 80/20.
                clubCard.WeightSum = 1;

                // RATING

                LinearLayout teamCombo = new LinearLayout(context)
                {
                };
                lp = new LinearLayout.LayoutParams(0, -2)
                {
                    Weight = 0.8f
                };
                teamCombo.LayoutParameters = lp;

                teamCombo.Orientation = Orientation.Vertical;

                TextView textView = new TextView(context)
                {

                    Text = isSkater ? Player.Overall.ToString() : (Pick.Round + Lang.GetNumberSuffix(Pick.Round)),
                };
                textView.SetTypeface(textView.Typeface, TypefaceStyle.Bold);
                textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
                textView.Gravity = GravityFlags.Center;
                // Padding is in raw pixels, not scaled by DP like the corner radius and border.
                textView.SetPadding(15, 10, 15, 10);




                // CENTER


                TextView textNameTeam = new TextView(context)
                {

                    Text = isSkater ? Player.FirstName + " " + Player.LastName : (Pick.Year + " " + Pick.Round + Lang.GetNumberSuffix(Pick.Round) +
                    " Round Pick"),
                };
                lp = new LinearLayout.LayoutParams(-2, -1)
                {
                };
                textNameTeam.LayoutParameters = lp;
                textNameTeam.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                textNameTeam.Gravity = GravityFlags.CenterVertical;

                TextView textPosAge = new TextView(context)
                {

                    Text = isSkater ? Player.Position + "\t " + Player.Age + " years old" : "",
                };
                lp = new LinearLayout.LayoutParams(-2, -1)
                {
                };
                textPosAge.LayoutParameters = lp;
                textPosAge.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                textPosAge.Gravity = GravityFlags.CenterVertical;

                teamCombo.AddView(textNameTeam);
                teamCombo.AddView(textPosAge);


                // TOP RIGHT







                LinearLayout winLose = new LinearLayout(context)
                {
                };
                lp = new LinearLayout.LayoutParams(0, -2)
                {
                    Weight = 0.2f
                };
                winLose.LayoutParameters = lp;
                winLose.Orientation = Orientation.Vertical;

                TextView textWL = new TextView(context)
                {
                };
                lp = new LinearLayout.LayoutParams(-2, -1)
                {
                };
                textWL.LayoutParameters = lp;
                if (isSkater)
                {
       

                    // Shows contract length, "x", then salary formatted by Conv.ToString; a player
                    // with no contract shows Conv.ToString(0) instead.
                    if (Player.Contract != null)
                        textWL.Text = Player.Contract.Lenght + "x" + Conv.ToString(Player.Contract.Salary);
                    else
                        textWL.Text = Conv.ToString(0);


                }
                else
                {
                    // Shows the ShortCity of the team whose ID equals Pick.Original; First throws
                    // InvalidOperationException if no team in Link.TeamList matches.
                    textWL.Text = Link.TeamList.First(x => x.ID == Pick.Original).ShortCity;
                }
                textWL.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                textWL.Gravity = GravityFlags.CenterVertical;


                TextView textScoredAgainst = new TextView(context)
                {
                };
                lp = new LinearLayout.LayoutParams(-2, -1)
                {
                };
                textScoredAgainst.LayoutParameters = lp;
                // This second line of the right column is always empty.
                textScoredAgainst.Text = "";
                textScoredAgainst.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                textScoredAgainst.Gravity = GravityFlags.CenterVertical;

                TextView spacer = new TextView(context)
                {
                };
                // Full-width spacer 5dp high that separates this card from the view above it.
                lp = new LinearLayout.LayoutParams(-1, Convert.ToInt32(5 * DP))
                {
                };
                spacer.LayoutParameters = lp;

                winLose.AddView(textWL);
                winLose.AddView(textScoredAgainst);

                // ADD TO VIEWS

                clubCard.AddView(textView);
                clubCard.AddView(teamCombo);
                clubCard.AddView(winLose);

                Card.AddView(clubCard);

                // The spacer goes in before the card, so even the first card in the layout is
                // preceded by a gap.
                layout.AddView(spacer);
                layout.AddView(Card);
            }
        }

        /// <summary>
        /// Placeholder card: no lookup is done, so Player and Pick stay null, ID keeps its default
        /// 0 and IsPick stays false.
        /// </summary>
        public ListedCard(Context context, LinearLayout layout) : base(context, layout)
        {
            IsAddCard = true;


            Card = new LinearLayout(context);
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(-1, -2)
            {
            };
            Card.LayoutParameters = lp;
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Android.Graphics.Color.White);
            shape.SetCornerRadius(4 * DP);
            shape.SetStroke(Convert.ToInt32(1 * DP), Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
            Card.SetBackgroundDrawable(shape);


            LinearLayout clubCard = new LinearLayout(context)
            {
                Orientation = Orientation.Horizontal,
            };
            clubCard.SetGravity(GravityFlags.CenterVertical);
            // Fixed 40dp height rather than wrap-content, since the row holds only one centered
            // label.
            clubCard.LayoutParameters = new LinearLayout.LayoutParams(-1, Convert.ToInt32(DP * 40));
            clubCard.WeightSum = 1;

            // RATING

            TextView textView = new TextView(context)
            {

                Text = "ADD PLAYER",
            };
            // Label fills the whole row, so Gravity.Center centers the text both ways.
            lp = new LinearLayout.LayoutParams(-1, -1)
            {
            };
            textView.LayoutParameters = lp;
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
            textView.Gravity = GravityFlags.Center;


            TextView spacer = new TextView(context)
            {
            };
            lp = new LinearLayout.LayoutParams(-1, Convert.ToInt32(5 * DP))
            {
            };
            spacer.LayoutParameters = lp;

            // ADD TO VIEWS

            clubCard.AddView(textView);

            Card.AddView(clubCard);

            layout.AddView(spacer);
            layout.AddView(Card);

        }

        /// <summary>
        /// Cards build all their views in the constructors; Update leaves them as they are.
        /// </summary>
        public override void Update()
        {
        }
        #endregion
    }
}
