using Android.Views;

namespace DesignLibrary_Tutorial.Material
{
    partial class LinearProgressBar
    {
        /// <summary>
        /// Setting applies to all three views; reading reports only the bar's state.
        /// </summary>
        public ViewStates Visibility
        {
            get { return Bar.Visibility; }
            set
            {
                Left.Visibility = value;
                Right.Visibility = value;
                Bar.Visibility = value;
            }
        }

        // Its views in reading order: the left text, the bar, the right text.
        public View GetChildAt(int index)
        {
            if (index == 0)
                return Left;
            if (index == 1)
                return Bar;
            // Any index other than 0 or 1, negatives included, returns Right.
            return Right;
        }
    }
}
