// Stand-in for Mono.Android's Android.Graphics.Color: an ARGB struct with the named colours, ParseColor and the int conversions Xamarin has.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        int color;

        public Color(int argb) { color = argb; }
        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
        public Color(byte r, byte g, byte b, byte a) { color = (a << 24) | (r << 16) | (g << 8) | b; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { color = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff); }

        public byte A { get => (byte)(color >> 24); set => color = (color & 0x00ffffff) | (value << 24); }
        public byte R { get => (byte)(color >> 16); set => color = (int)((uint)color & 0xff00ffff) | (value << 16); }
        public byte G { get => (byte)(color >> 8); set => color = (int)((uint)color & 0xffff00ff) | (value << 8); }
        public byte B { get => (byte)color; set => color = (int)((uint)color & 0xffffff00) | value; }

        public int ToArgb() => color;

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        static readonly Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "black", unchecked((int)0xFF000000) }, { "darkgray", unchecked((int)0xFF444444) }, { "darkgrey", unchecked((int)0xFF444444) },
            { "gray", unchecked((int)0xFF888888) }, { "grey", unchecked((int)0xFF888888) }, { "lightgray", unchecked((int)0xFFCCCCCC) },
            { "lightgrey", unchecked((int)0xFFCCCCCC) }, { "white", unchecked((int)0xFFFFFFFF) }, { "red", unchecked((int)0xFFFF0000) },
            { "green", unchecked((int)0xFF00FF00) }, { "blue", unchecked((int)0xFF0000FF) }, { "yellow", unchecked((int)0xFFFFFF00) },
            { "cyan", unchecked((int)0xFF00FFFF) }, { "magenta", unchecked((int)0xFFFF00FF) }, { "aqua", unchecked((int)0xFF00FFFF) },
            { "fuchsia", unchecked((int)0xFFFF00FF) }, { "lime", unchecked((int)0xFF00FF00) }, { "maroon", unchecked((int)0xFF800000) },
            { "navy", unchecked((int)0xFF000080) }, { "olive", unchecked((int)0xFF808000) }, { "purple", unchecked((int)0xFF800080) },
            { "silver", unchecked((int)0xFFC0C0C0) }, { "teal", unchecked((int)0xFF008080) },
        };

        // Like android.graphics.Color.parseColor: "#RRGGBB", "#AARRGGBB" or a colour name; anything else throws.
        public static Color ParseColor(string colorString)
        {
            // Bad input throws System.ArgumentException here, where Android's parseColor throws
            // IllegalArgumentException, so a catch for the Java exception type misses it.
            if (string.IsNullOrEmpty(colorString))
            {
                throw new ArgumentException("Unknown color");
            }
            if (colorString[0] == '#')
            {
                var hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                {
                    return new Color(unchecked((int)(hex.Length == 6 ? value | 0xFF000000 : value)));
                }
                throw new ArgumentException("Unknown color");
            }
            if (names.TryGetValue(colorString, out var named))
            {
                return new Color(named);
            }
            throw new ArgumentException("Unknown color");
        }

        public static implicit operator int(Color color) => color.color;

        public static bool operator ==(Color left, Color right) => left.color == right.color;
        public static bool operator !=(Color left, Color right) => left.color != right.color;
        public override bool Equals(object obj) => obj is Color c && c.color == color;
        public override int GetHashCode() => color;
        public override string ToString() => string.Format("Color [A={0}, R={1}, G={2}, B={3}]", A, R, G, B);

        static Color Named(uint argb) => new Color(unchecked((int)argb));
        public static Color Transparent => Named(0x00FFFFFF);
        public static Color Black => Named(0xFF000000);
        public static Color White => Named(0xFFFFFFFF);
        public static Color Gray => Named(0xFF808080);
        public static Color DarkGray => Named(0xFFA9A9A9);
        public static Color LightGray => Named(0xFFD3D3D3);
        public static Color Red => Named(0xFFFF0000);
        public static Color DarkRed => Named(0xFF8B0000);
        public static Color Green => Named(0xFF008000);
        public static Color ForestGreen => Named(0xFF228B22);
        public static Color Blue => Named(0xFF0000FF);
        public static Color Orange => Named(0xFFFFA500);
        public static Color HotPink => Named(0xFFFF69B4);
    }
}
