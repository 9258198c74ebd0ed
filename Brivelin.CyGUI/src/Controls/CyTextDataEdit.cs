/*
 * Declares delegates for text data changes and for text variable insertion.
 */
using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
    #region Event Handler

    public delegate void TextDataChangedEventHandler(object sender, TextDataChangedEventArgs e);
    public delegate void TextVariableInsertEventHandler(object sender, TextVariableInsertEventArgs e);
    #endregion
}
