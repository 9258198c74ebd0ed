/*
 * Declares the selection-changed delegate, which carries StructuredItemEventArgs, and two internal
 * enums for default icons and shell item kinds; the enums are usable only inside this assembly.
 */
namespace Brivelin.CyGUI.Controls
{
    #region CyCheckBoxListTreeData.cs

    #region Control list data types

    #region Event handler

    public delegate void SelectionChangedEventHandler(object sender, StructuredItemEventArgs e);

    #endregion

    #endregion

    #endregion

    #region CyCheckBoxListData.cs
    #region Enumerations

    /// <summary>
    /// Distinguishes between icon types
    /// </summary>
    internal enum DefaultIconType { Folder, DirUp, AnyDocument, OwnDocument }
    internal enum ShellItemType { File, Folder, SpecialFolder }
    #endregion
    #endregion
}
