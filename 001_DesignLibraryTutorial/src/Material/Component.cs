/*
 * Base class for the view builders. It stores the context and the target layout. Every
 * construction overwrites the static DP with the current screen density, which all subclasses
 * share when they convert dp to pixels.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Material
{
    public abstract class Component
    {
        #region Properties
        public LinearLayout Layout { get; set; }

        protected Context Context { get; set; }

        public static float DP { get; set;}
        #endregion

        #region Abstract Members
        public abstract void Update();
        #endregion

        #region Constructors
        public Component(Context context,LinearLayout layout)
        {
            Context = context;
            Layout = layout;
            DP = Context.Resources.DisplayMetrics.Density;
        }
        #endregion
    }
}
