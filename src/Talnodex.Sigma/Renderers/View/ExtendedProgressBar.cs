using Xamarin.Forms;

namespace Talnodex.Sigma.Renderers.View
{
    public class ExtendedProgressBar : ProgressBar
    {
        public string Title { get; set; }

        public Color ThemeColor { get; set; }

        public long MaxValue { get; set; }

        public long CurrentValue { get; set; }

        public bool Indeterminate { get; set; }
    }
}
