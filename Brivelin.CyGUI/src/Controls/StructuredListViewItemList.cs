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
        // CreateListViewItem carries the data, children and preview file over; only the parent
        // is set here.
        StructuredListViewItem itemDest = itemSrc.CreateListViewItem();
        itemDest.ParentItem = newParentItem;
        this.Add(itemDest);
      }
    }
  }
}
