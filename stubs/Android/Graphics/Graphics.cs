// Stand-in for Mono.Android's Android.Graphics value types: Typeface, Bitmap/BitmapFactory (plain holders), Point, RectF, Matrix; nothing is rendered.
using System;
using System.IO;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string family, TypefaceStyle style) { Family = family; Style = style; }

        public string Family { get; }
        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
        /// <summary>
        /// The asset is never opened, so any path, even a missing one, gives a typeface, unlike
        /// Android, which throws when the font asset is not found.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
    }

    public class Point : Java.Lang.Object
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
    }

    // Keeps the scale a rect-to-rect mapping asks for; nothing is transformed.
    public class Matrix : Java.Lang.Object
    {
        public enum ScaleToFit
        {
            Fill = 0,
            Center = 2,
        }

        public float ScaleX { get; private set; } = 1;
        public float ScaleY { get; private set; } = 1;

        public bool SetRectToRect(RectF src, RectF dst, ScaleToFit stf)
        {
            if (src.Width() == 0 || src.Height() == 0)
            {
                return false;
            }
            ScaleX = dst.Width() / src.Width();
            ScaleY = dst.Height() / src.Height();
            if (stf != ScaleToFit.Fill)
            {
                ScaleX = ScaleY = Math.Min(ScaleX, ScaleY);
            }
            return true;
        }
    }

    // A bitmap is a holder: its size and the encoded bytes it was decoded from.
    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat
        {
            Png = 1,
        }

        internal Bitmap(int width, int height, byte[] data) { Width = width; Height = height; Data = data; }

        public int Width { get; }
        public int Height { get; }
        internal byte[] Data { get; }
        public bool IsRecycled { get; private set; }

        public void Recycle() => IsRecycled = true;

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) =>
            new Bitmap(Math.Max(1, (int)Math.Round(width * (m?.ScaleX ?? 1))), Math.Max(1, (int)Math.Round(height * (m?.ScaleY ?? 1))), source.Data);

        /// <summary>
        /// Format and quality are ignored, and the bytes the bitmap was decoded from are written
        /// back unchanged, where Android re-encodes the pixels.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (Data != null)
            {
                stream.Write(Data, 0, Data.Length);
            }
            return true;
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(Stream stream)
        {
            if (stream == null)
            {
                return null;
            }
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                var data = ms.ToArray();
                // Data that is not an image still yields a 1x1 bitmap here, where Android's
                // DecodeStream returns null.
                var (w, h) = PngSize(data);
                return new Bitmap(w, h, data);
            }
        }

        // Reads width/height from a PNG header; other formats report 1x1.
        static (int, int) PngSize(byte[] d)
        {
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
            {
                return ((d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19], (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23]);
            }
            return (1, 1);
        }
    }
}
