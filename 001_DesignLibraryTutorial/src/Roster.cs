/*
 * Starts PlayerCardActivity from the view's context, passing only the player's ID as a string
 * extra, so the card opens with ratings before statistics.
 */
using Android.Content;
using Android.Views;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    // Opens the pages of the players of a roster.
    public static class Roster
    {
        public static void InitialisePlayerCard(View view, Player player)
        {
            Intent intent = new Intent(view.Context, typeof(PlayerCardActivity));
            intent.PutExtra(PlayerCardActivity.ID, player.ID.ToString());
            view.Context.StartActivity(intent);
        }
    }
}
