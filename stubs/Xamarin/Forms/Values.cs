// Stand-in for Xamarin.Forms (values, enums and text spans): plain data, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms
{
    public struct Color
    {
        public Color(double r, double g, double b, double a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 6)
                hex = "FF" + hex;
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            return new Color(((argb >> 16) & 0xFF) / 255.0, ((argb >> 8) & 0xFF) / 255.0, (argb & 0xFF) / 255.0, (argb >> 24) / 255.0);
        }

        public static readonly Color Default = new Color(-1, -1, -1, -1);
        public static readonly Color Accent = FromHex("#3F51B5");
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color DarkGray = FromHex("#A9A9A9");
        public static readonly Color LightSlateGray = FromHex("#778899");
        public static readonly Color BlueViolet = FromHex("#8A2BE2");
        public static readonly Color LawnGreen = FromHex("#7CFC00");
        public static readonly Color DeepSkyBlue = FromHex("#00BFFF");
        public static readonly Color PaleVioletRed = FromHex("#DB7093");
    }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform)
        {
        }

        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }

        public static implicit operator Thickness(double uniform) => new Thickness(uniform);
    }

    public struct LayoutOptions
    {
        public static readonly LayoutOptions Start = new LayoutOptions();
        public static readonly LayoutOptions Center = new LayoutOptions();
        public static readonly LayoutOptions End = new LayoutOptions();
        public static readonly LayoutOptions Fill = new LayoutOptions();
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions();
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions();
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions();
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions();
    }

    public struct GridLength
    {
        public GridLength(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
    }

    public class Easing
    {
        public static readonly Easing SinIn = new Easing();
        public static readonly Easing SinOut = new Easing();
        public static readonly Easing BounceIn = new Easing();
    }

    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    public enum FontAttributes { None, Bold, Italic }

    public enum NamedSize { Default, Micro, Small, Medium, Large }

    public enum TextAlignment { Start, Center, End }

    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }

    public enum StackOrientation { Vertical, Horizontal }

    public enum SeparatorVisibility { Default, None }

    public enum ToolbarItemOrder { Default, Primary, Secondary }

    public class Span
    {
        public string Text { get; set; }

        public FontAttributes FontAttributes { get; set; }
    }

    public class FormattedString
    {
        public IList<Span> Spans { get; } = new List<Span>();

        public override string ToString() => string.Concat(Spans.Select(s => s.Text));
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip, Compile }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Module)]
    public class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions compilationOptions)
        {
        }
    }
}
