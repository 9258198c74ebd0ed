/*
 * Declares the folder list box change kinds and its combinable toolbar flags.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    public enum FolderListBoxAction
    {
        Unspecified,
        ItemChanged,
        ItemAdded,
        ItemRemoved,
        ItemMoved,
    }

    /// <summary>
    /// Flags combine by OR: AddFolder | MoveDown is 0x11, and None is the empty set.
    /// </summary>
    [Flags]
    public enum FolderListBoxToolbarFlags
    {
        None        = 0x00000000, // must be 0
        AddFolder   = 0x00000001,
        RemoveFolder= 0x00000002,
        MoveUp      = 0x00000004,
        MoveDown    = 0x00000010,
        CheckFolders= 0x00000020        
    }
}
