/*
 * Size choice for a floating action button, normal or mini.
 */
namespace Talnodex.Sigma.Renderers.View
{
    public enum FloatingActionButtonSize
    {
        Normal,
        Mini
    }
}
