/*
 * Declares the control list view's style, grid, region and state enums and its change-notification
 * delegate. ChangedType tells handlers what changed, from a general invalidate to a column state
 * change. The handler names its first parameter source rather than sender.
 */
namespace Brivelin.CyGUI.Controls.ControlListView
{
    #region Enumerations

    public enum CLVControlStyle { Normal, SuperFlat, XP }

    public enum CLVGridLine { Both, Vertical, Horizontal }

    public enum CLVGridLineStyle { None, Dashed, Solid }

    public enum CLVGridType { Normal, OnExists }

    public enum CLVListRegion { header, client, nonclient }

    /// <summary>
    /// Values are implicit, 0 through 9 in declared order.
    /// </summary>
    public enum ChangedType
    {
        GeneralInvalidate,
        SubItemChanged,
        SubItemCollectionChanged,
        ItemChanged,
        ItemCollectionChanged,
        ColumnChanged,
        ColumnCollectionChanged,
        FocusedChanged,
        SelectionChanged,
        ColumnStateChanged
    }

    public enum ColumnState { None, Pressed, Hot }

    public enum HoverType { HoverStart, HoverEnd }

    public enum ListState { None, Selecting, ColumnSelect, ColumnResizing }

    #endregion

    #region Event Handler

    public delegate void ChangedEventHandler(object source, ChangedEventArgs e);

    #endregion
}
