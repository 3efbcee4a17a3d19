/*
 * Identifies the main menu entry and each PDF operation the menu offers.
 */
namespace Talnodex.Sigma.Models
{
    public enum MenuItemEnum
    {
        MainMenu,
        ToPdf,
        Merge,
        Compress,
        Flatten,
        Fetch,
        Delete,
        Rotate,
        Reorder,
        ExtractText,
        ExtractImage,
        Lock,
        Unlock
    }
}
