/*
 * Carries one integer, SelectedItem, with an event: the constructor sets it and the setter may
 * replace it afterwards.
 */
using System;
using System.Windows.Forms.Design;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

using Infragistics.Win.UltraWinTabControl;

namespace Brivelin.CyGUI.Base.Design
{
	/// <summary>
    /// Event aruments for CyImageListPanelDesigner.
	/// </summary>
	public class CyImageListPanelEventArgs : EventArgs
	{
		int mSelectedItem;

		/// <summary>
		/// SelectedItem returns the value passed here until the setter assigns a different one.
		/// </summary>
		public CyImageListPanelEventArgs(int selectedItem)
		{
			this.mSelectedItem = selectedItem;
		}

		public int SelectedItem
		{
			get
			{
				return this.mSelectedItem;
			}
			set
			{
				if (this.mSelectedItem == value)
				{
					return;
				}
				this.mSelectedItem = value;
			}
		}
	}
}
