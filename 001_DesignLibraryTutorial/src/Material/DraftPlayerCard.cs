/*
 * Builds one draft-board row as a LinearLayout: the constructor stores the context, pick label and
 * player, and Build creates the view tree from them. The top line shows the user team's logo, the
 * pick number and the player's name. The line below shows position, type and overall plus a
 * potential badge, and a thin primary-colored bar sits on the right. A null player still gives a
 * row of the same shape: the name is hidden but keeps its space, and the info text and badge are
 * left out.
 */
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Hockey_Legacy_2.Model;
using Android.Views;

namespace DesignLibrary_Tutorial.Material
{
    public class DraftPlayerCard
    {
        float DP { get; set; }
        LinearLayout Layout { get; set; }
        Context Context { get; set; }
        Player Player { get; set; }
        string Pick { get; set; }
        TextView PlayerText { get; set; }
        TextView PlayerInfo { get; set; }
        
        /// <summary>
        /// Stores the inputs only; no views exist until Build is called.
        /// </summary>
        public DraftPlayerCard(Context context, string pick, Player player)
        {
            Context = context;
            // Screen density is read here, so the context must be non-null at construction; the
            // sizes used in Build are given as raw pixel values.
            DP = Context.Resources.DisplayMetrics.Density;
            Pick = pick;
            Player = player;
        }

        /// <summary>
        /// Creates fresh views on each call and overwrites Layout, PlayerText and PlayerInfo, so
        /// only the most recent tree is reachable from the card.
        /// </summary>
        public LinearLayout Build()
        {
            Layout = new LinearLayout(Context);
            Layout.Orientation = global::Android.Widget.Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            LinearLayout mainLayout = new LinearLayout(Context);
            mainLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
            mainLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            LinearLayout line = new LinearLayout(Context);
            // A 5-pixel-wide strip stretched to the row's height; it is added after playerLayout,
            // so it sits at the right edge of the horizontal mainLayout.
            line.LayoutParameters = new LinearLayout.LayoutParams(5, ViewGroup.LayoutParams.MatchParent);
            line.SetBackgroundColor(Link.PrimaryColor);

            //Player information
            LinearLayout playerLayout = new LinearLayout(Context);
            playerLayout.Orientation = global::Android.Widget.Orientation.Vertical;
            playerLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

            LinearLayout topLayout = new LinearLayout(Context);
            topLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
            topLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            topLayout.SetPadding(10, 10, 10, 10);

            //TEAM LOGO
            ImageView TeamLogo = LayoutFactory.ImageViewBuilder(Context, Link.UserTeam.ID, new LinearLayout.LayoutParams(50, 50), false);
            //PICK NUMBER
            TextView PickText = new TextView(Context);
            // The pick string is shown with a leading hash, e.g. "12" becomes "#12".
            PickText.Text = "#"+Pick;
            PickText.SetTypeface(PickText.Typeface, TypefaceStyle.Bold);
            PickText.SetPadding(20, PickText.PaddingTop, 20, PickText.PaddingBottom);
            //PLAYER NAME
            PlayerText = new TextView(Context);
            // With no player the name view still gets text but is made Invisible rather than Gone,
            // so it keeps its measured width in the top line.
            if (Player == null)
            {
                PlayerText.Text = "O. Ekman-Larsson";
                PlayerText.Visibility = ViewStates.Invisible;
            }
            else
            {
                PlayerText.Text = Player.ShortFirstName+Player.LastName;
            }
            PlayerText.SetPadding(0, PlayerText.PaddingTop, 10, PlayerText.PaddingBottom);

            topLayout.AddView(TeamLogo);
            topLayout.AddView(PickText);
            topLayout.AddView(PlayerText);

            LinearLayout botLayout = new LinearLayout(Context);
            botLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
            botLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            botLayout.SetPadding(10, 10, 10, 10);

            //POSITION, TYPE, OVERALL
            PlayerInfo = new TextView(Context);
            // Builds a pipe-separated text in the order position, player type, overall; with no
            // player the view stays empty but still holds its padding.
            if (Player != null)
            {
                PlayerInfo.Text = Player.Position+" | "+ Player.PlayerType + " | " + Player.Overall;
            }

            PlayerInfo.SetPadding(20, PlayerInfo.PaddingTop, 30, PlayerInfo.PaddingBottom);

            botLayout.AddView(PlayerInfo);

            // The badge gets botLayout as its container along with the potential text and a
            // motivation-based color; the instance itself isn't kept.
            if (Player != null)
            {
                Badge badge = new Badge(Context, botLayout, Player.GetPotentialString(), Link.GetMotivationColor(Player.Motivation), Color.White);
            }

            playerLayout.AddView(topLayout);
            playerLayout.AddView(botLayout);

            // The player column is added first and the accent bar second, so the bar follows the
            // player details.
            mainLayout.AddView(playerLayout);
            mainLayout.AddView(line);

            Layout.AddView(mainLayout);

            return Layout;
        }
    }
}
