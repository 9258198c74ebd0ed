namespace Brivelin.CyGUI.Controls.ControlListView
{
    /// <summary>
    /// This interface must be implemented by any control object that wishes 
    /// to be embedded into a CLV subitem.
    /// </summary>
    public interface IEmbeddedControl
    {
        /// <summary>
        /// The containing Item object
        /// </summary>
        CLVItem Item
        {
            // Set while the control is loaded into a subitem; CLVUnload releases it.
            get;
            set;
        }


        /// <summary>
        /// The containing SubItem object
        /// </summary>
        CLVSubItem SubItem
        {
            get;
            set;
        }


        /// <summary>
        /// The list view that hosts the control; it is passed to CLVLoad together with the item and
        /// subitem.
        /// </summary>
        ControlListView ListControl
        {
            get;
            set;
        }


        /// <summary>
        /// Return the text to be displayed when the host ListView
        /// needs the contents of the embedded control. This will typically
        /// be when a sort on the item that hosts the control occurs, or 
        /// when the ReturnText property is called on the ListView
        /// (again, typically when the value of the item is sorted).
        /// </summary>
        /// <returns>The text to be displayed as a string.</returns>
        string CLVReturnText();


        /// <summary>
        /// Load the item and subitem objects into the control so that
        /// the methods CLVReturnText() and CLVUnLoad() will be able
        /// to manipulate the properties of the item and subitem.
        /// </summary>
        /// <param name="item">The item object that contains the control</param>
        /// <param name="subItem">The subitem object that contains the control</param>
        /// <returns>True if the load succeeds</returns>
        bool CLVLoad(CLVItem item, CLVSubItem subItem, ControlListView listControl);


        /// <summary>
        /// Unload the references to the item and subitem objects that are contained
	    /// in the control.
        /// </summary>
        void CLVUnload();
    }
}
