// Stand-in for Mono.Android's Android.App.ActionBar: only its LayoutParams, which the app imports for the MatchParent/WrapContent constants.
using Android.Views;

namespace Android.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
