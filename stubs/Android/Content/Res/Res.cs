// Stand-in for Mono.Android's Android.Content.Res: Resources (display metrics, drawables and dimensions by id), AssetManager reading the app's Assets/ folder, ColorStateList and TypedArray.
using System;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources(AssetManager assets, DisplayMetrics metrics)
        {
            Assets = assets;
            DisplayMetrics = metrics;
        }

        public AssetManager Assets { get; }
        public DisplayMetrics DisplayMetrics { get; }

        public Drawable GetDrawable(int id) => new ResourceDrawable(id);
        /// <summary>
        /// The theme is ignored and any id gives a drawable, unlike Android, which throws
        /// Resources.NotFoundException for an id it does not have.
        /// </summary>
        public Drawable GetDrawable(int id, Theme theme) => new ResourceDrawable(id);

        // Finds the app's resource constant Resource.<DefType>.<name>; 0 when there is none (framework ones are unknown here).
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage == "android")
            {
                return 0;
            }
            var kind = Android.Views.AppResources.ResourceClass?.GetNestedType(char.ToUpperInvariant(defType[0]) + defType.Substring(1));
            var field = kind?.GetField(name);
            return field != null && field.GetValue(null) is int value ? value : 0;
        }

        public int GetDimensionPixelSize(int id)
        {
            var value = Value("dimen", id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            var number = System.Text.RegularExpressions.Regex.Match(value, @"^-?[0-9.]+").Value;
            var amount = float.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
            var unit = value.Substring(number.Length);
            var scale = unit == "px" ? 1f : unit == "sp" ? DisplayMetrics.ScaledDensity : DisplayMetrics.Density;
            // Units other than px and sp are scaled as dp, and a tiny size can round to 0, unlike
            // Android, which converts pt, in and mm by their own factors and gives at least one
            // pixel for a non-zero size: 0.3dp at density 1 gives 0 here and 1 there.
            return (int)Math.Round(amount * scale);
        }

        // A value from the app's Resources/values/*.xml (copied next to its dll).
        static string Value(string kind, int id)
        {
            var name = Android.Views.AppResources.NameOf(kind, id);
            return name == null ? null : Android.Views.AppResources.Value("@" + kind + "/" + name);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            readonly Resources resources;

            internal Theme(Resources resources) { this.resources = resources; }

            // Only dimension attributes are known: the action bar is 56dp high.
            public TypedArray ObtainStyledAttributes(int[] attrs)
            {
                var values = new float[attrs.Length];
                for (int i = 0; i < attrs.Length; i++)
                {
                    values[i] = attrs[i] == Android.Resource.Attribute.ActionBarSize ? 56 * resources.DisplayMetrics.Density : 0;
                }
                return new TypedArray(values);
            }
        }

        public Theme NewTheme() => new Theme(this);
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly float[] values;

        internal TypedArray(float[] values) { this.values = values; }

        public float GetDimension(int index, float defValue) => index >= 0 && index < values.Length && values[index] != 0 ? values[index] : defValue;
    }

    // Opens files from the app's Assets/ folder (copied next to the app's dll).
    public class AssetManager : Java.Lang.Object
    {
        internal AssetManager(string root) { Root = root; }

        internal string Root { get; }

        public Stream Open(string fileName)
        {
            var path = System.IO.Path.Combine(Root, fileName.Replace('/', System.IO.Path.DirectorySeparatorChar));
            if (!File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }
            return File.OpenRead(path);
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor
        {
            get
            {
                int i = Array.FindIndex(States, s => s == null || s.Length == 0);
                return Colors.Length == 0 ? 0 : Colors[i >= 0 ? i : 0];
            }
        }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }
}
