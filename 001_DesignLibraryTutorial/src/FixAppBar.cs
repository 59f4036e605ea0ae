using Android.Support.Design.Widget;

namespace DesignLibrary_Tutorial
{
    // The app bar behaviour of the card activities (team, player, rookie, scout, contract cards).
    public class FixAppBar : AppBarLayout.Behavior
    {
    }
}
