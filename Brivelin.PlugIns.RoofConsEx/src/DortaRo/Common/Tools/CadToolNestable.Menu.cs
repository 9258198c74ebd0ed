using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Brivelin.CyCore.Tools;

namespace DortaRo.Common.Tools
{
  /// <summary>
  /// The context menu of the nestable tools: the select tools keep the menu they are handed on a
  /// right click, so their FillMenu can add entries to it.
  /// </summary>
  public partial class CadToolNestable
  {
    /// <summary>
    /// A nestable tool started by another tool, taking elements of any type.
    /// </summary>
    public CadToolNestable(Document doc, BFoil foil, string undoText, Tool calledTool, Cursor cursor)
      : this(doc, foil, undoText, calledTool, cursor, null)
    {
    }

    /// <summary>
    /// The context menu handed to the tool by the last right click (null before one).
    /// </summary>
    protected ContextMenu menu;

    /// <summary>
    /// The exit entry of the context menu. The tools that offer it call this first and then pop
    /// themselves from the tool stack; the base tool has nothing of its own to end.
    /// </summary>
    public virtual void Menu_ExitClick(object sender, EventArgs e)
    {
    }
  }
}
