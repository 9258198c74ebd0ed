using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemColorChanged"/> event.
	/// </summary>
	public class ItemColorChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Set only by a constructor and exposed read-only, so the value a handler sees is fixed
		/// when the event is raised.
		/// </summary>
		private ListItemColorType itemColor;
		
		/// <summary>
		/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemColorChanged"/> event.
		/// </summary>
		public ItemColorChangedEventArgs()
		{
			// With no argument the event reports the background color, so a caller raising it for
			// any other color must use the other constructor.
			itemColor = ListItemColorType.Background;
		}
		
		/// <summary>
		/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemColorChanged"/> event.
		/// </summary>
		/// <param name="color"><see cref="ListItemColorType"/> Determines which color of the item has changed.</param>
		public ItemColorChangedEventArgs(ListItemColorType color)
		{
			// The value is stored as given; no check limits it to the named members of the
			// enumeration.
			itemColor = color;
		}
		
		/// <summary>
		/// Gets a value determining which color of the item has changed.
		/// </summary>
		public ListItemColorType Color
		{
			get
			{
				return itemColor;
			}
		}
	}
	
	/// <summary>
	/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemBorderStyleChanged"/> event.
	/// </summary>
	public class ItemBorderStyleChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Never changes after construction, because the State property has no setter.
		/// </summary>
		private ListBarItemState itemState;
		/// <summary>
		/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemBorderStyleChanged"/> event.
		/// </summary>
		public ItemBorderStyleChangedEventArgs()
		{
			// With no argument the event reports the normal state, so a border change for any
			// other state needs the state passed in.
			itemState = ListBarItemState.Normal;
		}
		/// <summary>
		/// Specialized event handler argument used in <see cref="ListBarControl"/> <see cref="ListBar.ItemBorderStyleChanged"/> event.
		/// </summary>
		/// <param name="state"><see cref="ListBarItemState"/> Determines which state of the item has changed.</param>
		public ItemBorderStyleChangedEventArgs(ListBarItemState state)
		{
			itemState = state;
		}
		/// <summary>
		/// Gets a value determining which state of the item has changed.
		/// </summary>
		public ListBarItemState State
		{
			get
			{
				return itemState;
			}
		}
	}
}
