// Stand-in for Mono.Android's Android.Util: DisplayMetrics (the Application's is a 1080x1920 phone at density 3), ComplexUnitType and IAttributeSet.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }

        internal static DisplayMetrics Phone() => new DisplayMetrics
        {
            Density = 3f, ScaledDensity = 3f, WidthPixels = 1080, HeightPixels = 1920, Xdpi = 480f, Ydpi = 480f,
        };

        /// <summary>
        /// Copies only the six values this stub keeps, while Android's setTo also copies densityDpi
        /// and the other metrics.
        /// </summary>
        public void SetTo(DisplayMetrics o)
        {
            Density = o.Density;
            ScaledDensity = o.ScaledDensity;
            WidthPixels = o.WidthPixels;
            HeightPixels = o.HeightPixels;
            Xdpi = o.Xdpi;
            Ydpi = o.Ydpi;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }
}
