// Stand-in for FFImageLoading (Forms, Transformations, Work): images keep their source; nothing is loaded or drawn.
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class RotateTransformation : FFImageLoading.Work.ITransformation
    {
        public RotateTransformation(double degrees, bool ccw, bool resize)
        {
        }
    }

    public class TintTransformation : FFImageLoading.Work.ITransformation
    {
        public TintTransformation(int r, int g, int b, int a)
        {
        }

        public bool EnableSolidColor { get; set; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public string Source { get; set; }

        public bool DownsampleToViewSize { get; set; }

        public bool FadeAnimationEnabled { get; set; }
    }
}
