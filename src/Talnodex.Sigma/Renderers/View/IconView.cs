using Xamarin.Forms;

namespace Talnodex.Sigma.Renderers.View
{
    public class IconView : Xamarin.Forms.View
    {
        public string Source { get; set; }

        public Color Foreground { get; set; }

        public string Tag { get; set; }
    }
}
