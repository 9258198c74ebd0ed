using System.Windows.Forms;

namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// Helpers for Windows Forms controls. Callers name it Util; a class of that name here would clash with
	/// Brivelin.CyMath.Util in the many files that import both namespaces.
	/// </summary>
	public static class FormsUtil
	{
		/// <summary>
		/// Swaps the items at the two positions of the list box; false (nothing changed) when a position
		/// lies outside the list or both are the same.
		/// </summary>
		public static bool SwapListBoxItems(ListBox listBox, int index1, int index2)
		{
			int count = listBox.Items.Count;
			if (index1 < 0 || index2 < 0 || index1 >= count || index2 >= count || index1 == index2)
				return false;
			object item = listBox.Items[index1];
			listBox.Items[index1] = listBox.Items[index2];
			listBox.Items[index2] = item;
			return true;
		}

		/// <summary>
		/// The first file name of a file drop, else a file path dragged as text (the catalog drags its item's
		/// path so); null when the data holds neither.
		/// </summary>
		public static string GetDragDropFileName(IDataObject data)
		{
			string[] files = data != null ? data.GetData(DataFormats.FileDrop) as string[] : null;
			if (files != null && files.Length > 0)
				return files[0];
			return data != null ? data.GetData(DataFormats.StringFormat) as string : null;
		}
	}
}
