namespace Talnodex.Sigma.Renderers.ListView
{
    public class ListViewEx : Xamarin.Forms.ListView
    {
        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool HorizontalScrollBarEnabled { get; set; } = true;
    }
}
