/*
 * Declares a filter that answers, for each file item, whether it is visible.
 */
namespace Brivelin.CyGUI.Controls
{
    public interface ICatalogFilter
    {
        bool IsVisibility(object fileItem);
    }
}
