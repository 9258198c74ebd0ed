/*
 * Orders list rows for StructuredListView: rows that have children come first, and rows in the
 * same group are ordered by their text.
 */
using System;
using System.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Sorts the listview items. 
  /// </summary>
  public class StructuredListViewSorter : IComparer
	{
    /// <summary>
    /// Compares two objects.
    /// </summary>
    public int Compare(object x, object y)
    {
      StructuredListViewItem item1 = (StructuredListViewItem) x;
      StructuredListViewItem item2 = (StructuredListViewItem) y;
      if (item1 == null || item2 == null)
      {
        throw new BaseArgumentException("CompareTo: 'object' is not a 'StructuredListViewItem'.");
      }

      // For example, a row "Zeta" with children sorts before a leaf row "Alpha".
      if (item1.HasChildren != item2.HasChildren)
      {
        if (item1.HasChildren)
          return -1;
        else
          return 1;
      }

      // string.CompareTo is culture-sensitive, so text order follows the current culture.
      return item1.Text.CompareTo(item2.Text);
    }
  }
}
