namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Sortiert die Einträge eines ControlListView.
    /// </summary>
    internal interface IControlListViewSorter
    {
        /// <summary>
        /// Gibt an, ob numerisch verglichen wird.
        /// </summary>
        bool NumericCompare { get; set; }

        /// <summary>
        /// Gibt an, ob das Sortieren abgebrochen werden soll.
        /// </summary>
        bool StopRequested { get; set; }

        /// <summary>
        /// Die Spalte, nach der sortiert wird.
        /// </summary>
        int SortColumn { get; set; }

        /// <summary>
        /// Die Sortierrichtung.
        /// </summary>
        ControlListView.SortDirection SortDirection { get; set; }

        /// <summary>
        /// Sortiert die übergebenen Einträge.
        /// </summary>
        /// <param name="items">Die zu sortierenden Einträge.</param>
        void Sort(ControlListView.CLVItemCollection items);
    }
}
