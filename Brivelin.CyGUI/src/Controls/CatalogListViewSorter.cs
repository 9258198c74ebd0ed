using System.Collections;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// The CatalogListViewSorter sorts the entries of a ListView.
	/// </summary>
	public class CatalogListViewSorter : IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Compares two CatalogListViewItems by their names.
		/// </summary>
		public int Compare(object x, object y)
		{
			CatalogListViewItem one = (CatalogListViewItem) x;
			CatalogListViewItem two = (CatalogListViewItem) y;
			
			// A failed cast throws InvalidCastException before this check, so this branch only
			// catches null arguments.
			if (one == null || two == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentException("CompareTo: 'object' is not a 'CatalogListViewItem'.");
			}			

			//Folders goes first!
			if (one.IsDir != two.IsDir)
			{
				if (one.IsDir)
					return -1;
				return 1;
			}

			return string.Compare(one.Text, two.Text);			
		}
		#endregion
	}
}
