/*
 * Shows one lineup slot as a rounded card with a player's name, overall, position and type, plus
 * an injury marker, inside a weighted cell of the given row layout. The constructor runs SetView,
 * which builds the nested views. Update(Player) later refills those same views for another player
 * or an empty slot. OnClick toggles Clicked and repaints the card gray or white through
 * SetBackgroundColor, while Disable and Enable repaint it without touching the flag.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Enumerable;
using System;

namespace DesignLibrary_Tutorial.Material
{
     public class LineupCard : Component {
        public LinearLayout Card { get; set; }
        public bool Clicked { get; set; }
        public Hockey_Legacy_2.Model.Player Player { get; set; }
        GravityFlags Gf { get; set; }
        float Weight { get; set; }
        TextView PlayerInfo { get; set; }
        TextView PlayerName { get; set; }
        public LinearLayout CardLayout { get; set; }

        SquareLayout Injured { get; set; }
        public int[] Position { get; set; }

        /// <summary>
        /// The properties are stored before SetView runs because SetView reads the Context property
        /// for CardLayout.
        /// </summary>
        public LineupCard(Context context, LinearLayout layout, Hockey_Legacy_2.Model.Player player,
            GravityFlags gf, float weight, int[] position): base(context, layout)
        {
            Context = context;
            Layout = layout;
            Player = player;
            Gf = gf;
            Weight = weight;
            Position = position;
            SetView(context, layout, player, gf, weight);
        }

        public void SetView(Context context, LinearLayout layout, Hockey_Legacy_2.Model.Player player,
            GravityFlags gf, float weight)
        {
            // Each SetView call starts the card unselected, matching the white drawable set below.
            Clicked = false;
            
            CardLayout = new LinearLayout(Context);
            // Zero width with the given weight gives this cell its share of the parent row. For
            // example, two cards with weight 0.5 split the row evenly.
            LinearLayout.LayoutParams ca = new LinearLayout.LayoutParams(0,
        LinearLayout.LayoutParams.WrapContent);
            ca.Weight = weight;
            CardLayout.LayoutParameters = ca;
            // WeightSum 1 with the 0.93 weight on wait makes the card fill 93% of its cell and
            // leaves the rest as a gap.
            CardLayout.WeightSum = 1;
            CardLayout.SetGravity(gf);

            LinearLayout wait = new LinearLayout(context);
            LinearLayout.LayoutParams wa = new LinearLayout.LayoutParams(0,
        LinearLayout.LayoutParams.WrapContent);
            wa.Weight = .93f;
            wait.LayoutParameters = wa;

            Card = new LinearLayout(context);
            LinearLayout.LayoutParams c = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            c.Gravity = GravityFlags.Left;
            Card.LayoutParameters = c;
            Card.Orientation = Android.Widget.Orientation.Vertical;
            Card.SetPadding(0, 3, 3, 0);
            // This is the base card look: white fill, 4 dp corners and a 1 dp border of black at
            // alpha 12 of 255. SetBackgroundColor, Disable and Enable rebuild the same shape and
            // change only the fill.
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * DP);
            shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            Card.SetBackgroundDrawable(shape);
            LinearLayout c1 = new LinearLayout(context, null, Resource.Style.Widget_MaterialComponents_CardView);
            c1.SetPadding(Convert.ToInt32(5 * DP), 0, Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP));
            c1.Orientation = Android.Widget.Orientation.Vertical;


            // This 10 dp strip across the top of the card holds the injury marker at its right
            // end.
            LinearLayout l = new LinearLayout(context);
            l.SetGravity(GravityFlags.Right | GravityFlags.CenterVertical);
            l.SetPadding(0, Convert.ToInt32(3 * DP), 0, 0);
            l.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(10 * DP));
            Injured = new SquareLayout(context);
            l.AddView(Injured);
            // Invisible rather than Gone keeps the marker's space, so cards with and without
            // injuries have the same height.
            Injured.Visibility = ViewStates.Invisible;
            


            PlayerName = new TextView(context);
            // A null player shows as an empty slot, with the text Empty and a blank info line.
            if (player == null)
            {
                PlayerName.Text = "Empty";
                PlayerInfo = new TextView(context);
                PlayerInfo.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                PlayerInfo.Text = "";
                
            }
            else
            {
                // ShortFirstName and LastName are joined with no separator added here. Names of 15
                // or more characters get 12 sp and shorter ones 14 sp.
                PlayerName.Text = player.ShortFirstName + player.LastName;
                if (PlayerName.Text.Length >= 15)
                {
                    PlayerName.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                }
                else
                {
                    
                    PlayerName.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                }
                PlayerName.SetTypeface(PlayerName.Typeface, TypefaceStyle.Bold);

              
                PlayerInfo = new TextView(context);
                PlayerInfo.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                PlayerInfo.Text = player.POverall + " - " + player.Position + " - " + player.PlayerType;
            }


            // The size is 16 by 16 raw pixels, not dp.
            Injured.LayoutParameters = new LinearLayout.LayoutParams(16, 16);
            Injured.SetBackgroundDrawable(MainActivity.Instance.Resources.GetDrawable(Resource.Drawable.custom_injured));

            // The marker is shown only when the player has at least one injury, and a null list
            // counts as none.
            if(player != null && player.Injuries != null && player.Injuries.Count > 0)
            {
                Injured.Visibility = ViewStates.Visible;
            }

            
            Card.AddView(l);
            c1.AddView(PlayerName);
            c1.AddView(PlayerInfo);
            // The card stacks the marker strip above the name and info block. wait and CardLayout
            // wrap it for the width split.
            Card.AddView(c1);
            wait.AddView(Card);
            CardLayout.AddView(wait);
          
            layout.AddView(CardLayout);
        }

        /// <summary>
        /// Has an event-handler signature. Each call flips Clicked and repaints, so two calls
        /// return the card to white.
        /// </summary>
        public void OnClick(object sender, EventArgs e)
        {
            if (!Clicked)
            {
                Clicked = true;
                SetBackgroundColor();
            }
            else
            {
                Clicked = false;
                SetBackgroundColor();
            }
        }


        /// <summary>
        /// Gray 224,224,224 marks a selected card and white an unselected one.
        /// </summary>
        public void SetBackgroundColor()
        {
            if (Clicked)
            {
                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(new Color(224, 224, 224));
                shape.SetCornerRadius(4 * DP);
                shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
                Card.SetBackgroundDrawable(shape);
            }
            else
            {
                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Color.White);
                shape.SetCornerRadius(4 * DP);
                shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
                Card.SetBackgroundDrawable(shape);
            }
        }

        /// <summary>
        /// Clicked keeps its value, so the next SetBackgroundColor call repaints according to the
        /// flag, not this gray.
        /// </summary>
        public void Disable()
        {
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(new Color(224, 224, 224));
            shape.SetCornerRadius(4 * DP);
            shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            Card.SetBackgroundDrawable(shape);
        }

        public void Enable()
        {
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * DP);
            shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            Card.SetBackgroundDrawable(shape);
        }

        public override void Update()
        {
           
        }

        /// <summary>
        /// Reuses the views built by SetView, so SetView must have run first. The 11 sp size
        /// applies only to names of 15 or more characters whose position is neither D nor G. Every
        /// other case, including an empty slot, uses 14 sp. Background and Clicked are left
        /// unchanged.
        /// </summary>
        public void Update(Hockey_Legacy_2.Model.Player p)
        {
            Player = p;
            PlayerName.Text = p == null ? "Empty" : p.ShortFirstName + p.LastName;
            if (PlayerName.Text.Length >= 15 && p != null && p.Position != Hockey_Legacy_2.Enumerable.Position.D && p.Position != Hockey_Legacy_2.Enumerable.Position.G)
            {
                PlayerName.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
            }
            else
            {
                PlayerName.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            }
            PlayerName.SetTypeface(PlayerName.Typeface, TypefaceStyle.Bold);
            PlayerInfo.Text = p== null ? "" : p.POverall + " - " + p.Position + " - " + p.PlayerType;
            if(Player != null && Player.Injuries != null)
            {
                Injured.Visibility = Player.Injuries.Count > 0 ? ViewStates.Visible : ViewStates.Invisible;
            }
            else
            {
                Injured.Visibility = ViewStates.Invisible;
            }

        }
    }
}
