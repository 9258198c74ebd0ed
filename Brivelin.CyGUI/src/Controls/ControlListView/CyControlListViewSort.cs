namespace Brivelin.CyGUI.Controls.ControlListView
{
    #region SortType

    /// <summary>
    /// An enumeration to set ListView sort type.
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// Algorithm used to sort the list view; None leaves items in their current order.
        /// </summary>
        None,
        InsertionSort,
        MergeSort,
        QuickSort
    }


    #endregion

    #region SortDirection

    /// <summary>
    /// An enumeration to set sort direction.
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// Sort ascending, i.e. A=>Z, 1=>9
        /// </summary>
        Ascending,

        /// <summary>
        /// Sort descending, i.e. Z=>A, 9=>1
        /// </summary>
        Descending
    }


    #endregion

    #region CompareDirection

    /// <summary>
    /// An enumeration to tell sorting algorithms how to compare items.
    /// Should be in sync with SortDirection values. These should never
    /// be exposed to users of the control.
    /// </summary>
    internal enum CompareDirection
    {
        /// <summary>
        /// Each value pairs with a SortDirection value; if one enum changes, the other must change
        /// with it.
        /// </summary>
        GreaterThan,
        LessThan
    }


    #endregion
}
