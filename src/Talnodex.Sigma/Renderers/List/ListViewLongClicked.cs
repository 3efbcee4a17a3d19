/*
 * Handler shape for a long press on a list item; it receives the pressed item.
 */
namespace Talnodex.Sigma.Renderers.ListView
{
    public delegate void ListViewLongClicked(object sender, object item);
}
