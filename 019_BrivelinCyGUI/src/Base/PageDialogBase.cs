using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ControlListView;

using Brivelin.CyGUI.Controls.Design;


namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Chooses whether a page dialog shows its pages as a list or as a tree.
    /// </summary>
    public enum PageDialogType { ListDialog, TreeDialog }
    /// <summary>
    /// Chooses which pages or data objects receive a page event; EachDataObjectOnce gives each data
    /// object the event only once.
    /// </summary>
    public enum PageEventHandlingType { FirstPageDataObject, FirstPageDataParent, SelectedPageDataObject, SelectedPageDataParent, AllPages , EachDataObjectOnce }
    /// <summary>
    /// Grammatical form in which a type name is shown.
    /// </summary>
    public enum TypeNameCase { Singular, Plural, Genitive }

    #region Event Handler

    public delegate void OptionsEventHandler(object sender, OptionsEventArgs e);
    #endregion

}
