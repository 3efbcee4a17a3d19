// Stands in for Mono.Android's Android.Graphics and Android.Graphics.Pdf: nothing is drawn.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Android.OS;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public static Color White => new Color(255, 255, 255, 255);
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom)
        {
        }
    }

    public class Matrix : Java.Lang.Object
    {
    }

    public class Paint : Java.Lang.Object
    {
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum Config
        {
            Argb8888,
        }

        public enum CompressFormat
        {
            Jpeg,
        }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap();

        // No pixels to write.
        public bool Compress(CompressFormat format, int quality, Stream stream) => true;
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawColor(Color color)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode
    {
        ForDisplay = 1,
    }

    // Reads only the page count and the first MediaBox from the file's uncompressed text.
    public class PdfRenderer : Java.Lang.Object
    {
        private readonly string _text;

        public PdfRenderer(ParcelFileDescriptor input)
        {
            _text = System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(input.Path));
            PageCount = Regex.Matches(_text, @"/Type\s*/Page(?![a-zA-Z])").Count;
        }

        public int PageCount { get; }

        public Page OpenPage(int index)
        {
            var box = Regex.Match(_text, @"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");
            if (!box.Success)
            {
                return new Page(612, 792);
            }
            double Number(int i) => double.Parse(box.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture);
            return new Page((int)(Number(3) - Number(1)), (int)(Number(4) - Number(2)));
        }

        public void Close()
        {
        }

        public class Page : Java.Lang.Object
        {
            internal Page(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }

            public int Height { get; }

            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
            }

            public void Close()
            {
            }
        }
    }
}
