/*
 * Two one-way XAML value converters turn a bound value into an FFImageLoading transformation list
 * for an image. DegreeToTransformation rotates by a numeric angle, and TintColorToTransformation
 * tints with a Color or a hex string. ConvertBack throws in both, so they only work in
 * source-to-view bindings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace Talnodex.Sigma.Converters
{
    public class DegreeToTransformation : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields an empty list, so the image is shown without rotation rather
            // than failing.
            var transformation = new List<ITransformation>();

            if (value != null)
            {
                var degree = System.Convert.ToDouble(value);
                transformation.Add(new RotateTransformation(degree, true, true));
            }

            return transformation;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("ConvertBack");
        }
    }

    public class TintColorToTransformation : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var transformation = new List<ITransformation>();

            // Color.Default is kept for any value that is neither a Color nor a string, including
            // null.
            var color = Xamarin.Forms.Color.Default;

            if (value is Color)
                color = (Color)value;
            else if (value is string)
                color = Xamarin.Forms.Color.FromHex((string)value);

            // Color components are doubles from 0 to 1 and are scaled to 0..255; e.g. R 0.5 gives
            // 127.5, which Convert.ToInt32 rounds to the even 128.
            var r = System.Convert.ToInt32(color.R * 255);
            var g = System.Convert.ToInt32(color.G * 255);
            var b = System.Convert.ToInt32(color.B * 255);
            var a = System.Convert.ToInt32(color.A * 255);

            // EnableSolidColor is set so the tint is applied as a solid color.
            transformation.Add(new TintTransformation(r, g, b, a) { EnableSolidColor = true });

            return transformation;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("ConvertBack");
        }
    }
}
