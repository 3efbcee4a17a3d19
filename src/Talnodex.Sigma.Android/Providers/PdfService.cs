using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Talnodex.Sigma.Interfaces;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;


namespace Talnodex.Sigma.Droid.Providers
{
    public class PdfService : IPdfService
    {
        public PdfInfo GetPdfInfo(string pdfFilePath)
        {
            var renderer = new PdfRenderer(ParcelFileDescriptor.Open(new Java.IO.File(pdfFilePath), ParcelFileMode.ReadOnly));
            // берем ориентацию по первой странице.
            var page = renderer.OpenPage(0);
            var pdfInfo = new PdfInfo()
            {
                PageCount = renderer.PageCount,
                PdfMode = page.Width < page.Height ? PdfMode.Portrait : PdfMode.Landscape
            };
            page.Close();
            renderer.Close();
            return pdfInfo;
        }

        public async Task<string> CreateThumbnail(string pdfFilePath, int pageNumber, int viewWidth, int viewHeight)
        {

            var sw = Stopwatch.StartNew();

            var fileService = Xamarin.Forms.DependencyService.Get<IFileService>();
            var folder = fileService.RootFolder;

            var fileName = $"__Page__{Guid.NewGuid()}.jpeg";
            var thumbFile = await folder.CreateFileAsync(fileName, PCLStorage.CreationCollisionOption.GenerateUniqueName);


            var renderer = new PdfRenderer(ParcelFileDescriptor.Open(new Java.IO.File(pdfFilePath), ParcelFileMode.ReadOnly));
            var page = renderer.OpenPage(pageNumber);

            // Bitmap width equal to image view width. Calculating height of the Bitmap:
            var density = Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.Density;
            viewWidth = Convert.ToInt32(viewWidth * density);
            viewHeight = Convert.ToInt32(viewHeight * density);
            var sizes = CalcBitmapSize(viewWidth, viewHeight, page.Width, page.Height);

            using (var bitmap = Bitmap.CreateBitmap(sizes[0], sizes[1], Bitmap.Config.Argb8888))
            {
                Canvas canvas = new Canvas(bitmap);
                canvas.DrawColor(Color.White);
                page.Render(bitmap, new Rect(0, 0, sizes[0], sizes[1]), null, PdfRenderMode.ForDisplay);
                canvas.DrawBitmap(bitmap, 0, 0, null);

                // Записываем Bitmap в файл.
                using (FileStream outputStream = new FileStream(thumbFile.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, outputStream);
                }
                page.Close();
            }

            renderer.Close();

            System.Console.WriteLine($"CreateThumbnail. Page: {pageNumber}. Elapsed: {sw.ElapsedMilliseconds}");

            return thumbFile.Path;
        }

        private int[] CalcBitmapSize(int viewWidth, int viewHeight, int pdfWidth, int pdfHeight)
        {
            var list = new List<int>();
            double viewAspect = (double)viewWidth / viewHeight;
            double bitmapAspect = (double)pdfWidth / pdfHeight;

            int width = 0;
            int height = 0;
            if (viewAspect > bitmapAspect)
            {
                height = viewHeight;
                width = (int)(height * bitmapAspect);
            }
            else
            {
                width = viewWidth;
                height = (int)(width / bitmapAspect);
            }
            list.Add(width);
            list.Add(height);
            return list.ToArray();
        }
    }
}
