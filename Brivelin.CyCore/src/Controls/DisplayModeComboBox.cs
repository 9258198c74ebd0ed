using System.ComponentModel;
using Brivelin.CyGUI.Controls;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Controls
{
	/// <summary>
	/// Combo box of the 3D display modes; each item carries its <see cref="DisplayMode"/> in its
	/// Tag. A mode set while the items are not there yet (during initialization) is selected when
	/// initialization ends.
	/// </summary>
	public class DisplayModeComboBox : ImageComboBox, ISupportInitialize
	{
		private DisplayMode selectedMode;
		private bool initializing;

		/// <summary>The display mode of the selected item.</summary>
		public DisplayMode SelectedMode
		{
			get
			{
				ImageComboBoxItem item = SelectedItem as ImageComboBoxItem;
				return item != null && item.Tag is DisplayMode ? (DisplayMode)item.Tag : selectedMode;
			}
			set
			{
				selectedMode = value;
				if (!initializing) SelectMode();
			}
		}

		public void BeginInit() { initializing = true; }

		public void EndInit()
		{
			initializing = false;
			SelectMode();
		}

		private void SelectMode()
		{
			for (int i = 0; i < Items.Count; i++)
			{
				ImageComboBoxItem item = Items[i] as ImageComboBoxItem;
				if (item != null && item.Tag is DisplayMode && (DisplayMode)item.Tag == selectedMode)
				{
					SelectedIndex = i;
					return;
				}
			}
		}
	}
}
