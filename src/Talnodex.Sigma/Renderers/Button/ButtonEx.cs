namespace Talnodex.Sigma.Renderers.Button
{
    public class ButtonEx : Xamarin.Forms.Button
    {
    }
}
