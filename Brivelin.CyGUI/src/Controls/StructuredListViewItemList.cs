using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Summary description for StructuredListViewItemList.
  /// </summary>
  public class StructuredListViewItemList : List<StructuredListViewItem>
  {
    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItemList"/> instance.
    /// </summary>
    public StructuredListViewItemList() : base()
    {
    }

    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItemList"/> instance.
    /// </summary>
    public StructuredListViewItemList(int capacity) : base(capacity)
    {
    }

    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItemList"/> instance.
    /// </summary>
    public StructuredListViewItemList(StructuredListViewItem newParentItem, StructuredListViewItemList source) : base(source.Count)
    {
      // clone/copy each list view item
      foreach (StructuredListViewItem itemSrc in source)
      {
        // ListViewItem.Clone makes a new item whose children, data and preview fields are not set
        // from the source; only the parent is set here.
        StructuredListViewItem itemDest = (StructuredListViewItem)itemSrc.Clone();
        itemDest.ParentItem = newParentItem;
        this.Add(itemDest);
      }
    }
  }
}
