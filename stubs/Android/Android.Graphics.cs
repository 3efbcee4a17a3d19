// Stands in for Mono.Android's Android.Graphics and Android.Graphics.Pdf: nothing is drawn.
using System;
using System.IO;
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

    // A renderer is not rebuilt: it opens the file and has no pages to draw.
    public class PdfRenderer : Java.Lang.Object
    {
        public PdfRenderer(ParcelFileDescriptor input)
        {
        }

        public int PageCount => 0;

        public Page OpenPage(int index) => new Page();

        public void Close()
        {
        }

        public class Page : Java.Lang.Object
        {
            public int Width => 0;

            public int Height => 0;

            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
            }

            public void Close()
            {
            }
        }
    }
}
