using System;
using Xamarin.Forms;

namespace Talnodex.Sigma.Renderers.View
{
    public class FloatingActionButtonView : Xamarin.Forms.View
    {
        public string ImageName { get; set; }

        public Color ColorNormal { get; set; }

        public Color ColorPressed { get; set; }

        public Color ColorRipple { get; set; }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
