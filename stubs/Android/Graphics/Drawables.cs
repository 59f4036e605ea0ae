// Stand-in for Mono.Android's Android.Graphics.Drawables: drawables keep their colour, shape, corners and stroke; nothing is drawn.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    // A drawable resource named by its id (Resources.GetDrawable).
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    /// <summary>
    /// This stub defines only Rectangle, while the Android enum also has Oval, Line and Ring.
    /// </summary>
    public enum ShapeType
    {
        Rectangle = 0,
    }

    public class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }
        public ColorStateList Color { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public ColorStateList StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetColor(int argb) => Color = ColorStateList.ValueOf(new Color(argb));
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetStroke(int width, int color) { StrokeWidth = width; StrokeColor = ColorStateList.ValueOf(new Color(color)); }
        public void SetStroke(int width, ColorStateList colorStateList) { StrokeWidth = width; StrokeColor = colorStateList; }
    }
}
