/*
 * Lists the favourite paths of one IO register as owner-drawn rows, each with a shared icon and
 * the path trimmed in the middle, and removes a favourite when Delete is pressed. Initialize picks
 * the register and calls UpdateFavs, which rebuilds the items from the register's FavPaths.
 * OnDrawItem paints each row, and the mouse handlers keep one tooltip showing the path under the
 * cursor. Deleting a row removes it from the register first and from the list only if that
 * succeeds, so the two stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls
{
	public class FavListBox : ListBox
	{
		/// <summary>
		/// Fixed row height in pixels, matching the 16 pixel icon so it fills the row.
		/// </summary>
		private const int	ITEM_HEIGHT		= 16;
		private const int	IMAGE_WIDTH		= 16;
		/// <summary>
		/// Gap in pixels between the icon and the text.
		/// </summary>
		private const int	SPACER			= 4;

		#region Constructor/Destructor

		public FavListBox()
		{
			InitializeCompon();

			// Prepare some drawing helpers
			_font			= new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point);
			_stringFormat	= new StringFormat();
			_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			// EllipsisPath keeps both ends of a long path and replaces the middle with an
			// ellipsis.
			_stringFormat.Trimming		= StringTrimming.EllipsisPath;
			_stringFormat.Alignment		= StringAlignment.Near;
			_stringFormat.LineAlignment	= StringAlignment.Center;
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// Guards against disposing the font, format and tooltip a second time if Dispose
				// is called again.
				if( ! _disposed)
				{
					if(disposing)
					{
						// Dispose Resources
						if(_font != null)
						{
							_font.Dispose();
							_font = null;
						}
						_stringFormat.Dispose();
						_toolTip.Dispose();
					}
					_disposed = true;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion Constructor/Destructor

		#region Public Methods

		public void Initialize(CyFileType fileType, int fileTypeID)
		{
			// A non-negative ID is only used together with CyFileType.Custom; any other
			// combination looks the register up by the file type itself.
			if(fileType == CyFileType.Custom && fileTypeID >= 0)
			{
				_ioRegister = IOManager.IORegistry[fileTypeID];
			}
			else
			{
				_ioRegister = IOManager.IORegistry[fileType];
			}

			// If the lookup gave no register, UpdateFavs returns without touching the current
			// items.
			UpdateFavs();
		}

		public void UpdateFavs()
		{
			if(_ioRegister == null)
				return;

			// The list is cleared and refilled in register order; an empty or null path in
			// FavPaths makes the FavListBoxItem constructor throw partway through the refill.
			Items.Clear();
			foreach(PathListItem pli in _ioRegister.FavPaths)
			{
				Items.Add(new FavListBoxItem(pli.Path));
			}
		}

		#endregion Public Methods

		#region Properties

		/// <summary>
		/// The getter always reports 16 whatever value the setter passed to the base class, so
		/// OwnerDrawFixed rows stay 16 pixels high.
		/// </summary>
		public override int ItemHeight
		{
			get { return ITEM_HEIGHT; }
			set { base.ItemHeight = value; }
		}

		#endregion Properties

		#region Eventhandler

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
            Graphics g = e.Graphics;
			// e.Index is -1 when the list is empty, so the range check skips painting in that
			// case.
			if(e.Index >= 0 && e.Index < Items.Count)
			{
				FavListBoxItem	favItem = Items[e.Index] as FavListBoxItem;
				if(favItem == null)
					return;

				bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

				// Draw the background
				Brush aBrush;

				if(selected)
				{
					aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, Color.FromArgb(217, 226, 234), Color.FromArgb(184, 200, 216), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				}
				else
				{
					aBrush = new SolidBrush(Color.White);
				}

				g.FillRectangle(aBrush, e.Bounds);

				// Draw the item image
				g.DrawImage(favItem.ItemImage, 0, e.Bounds.Top);

				// Draw the text
				const int offset = IMAGE_WIDTH + SPACER;
				// The text starts 20 pixels (16 + 4) right of the row's left edge; a row 200 wide
				// gives a text area 180 wide.
				Rectangle textRect = new Rectangle(e.Bounds.X + offset, e.Bounds.Y, e.Bounds.Width - offset, e.Bounds.Height);
				g.DrawString(favItem.ItemPath, _font, Brushes.Black, textRect, _stringFormat);
				aBrush.Dispose();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point pt = this.PointToClient(Cursor.Position);

			// IndexFromPoint returns -1 when no item lies under the point, which is then treated
			// like leaving the items.
			int cur = IndexFromPoint(pt);
			// The tooltip is only reset when the hovered index changes, not on every pixel of
			// movement.
			if(cur == _curItem)
			{
				return; // get out before we flicker too much
			}
			else
			{
				_curItem = cur;
				if(cur >= 0 && cur < Items.Count)
				{
					FavListBoxItem	favItem = Items[cur] as FavListBoxItem;
					if(favItem == null)
						return;
					_toolTip.SetToolTip(this, favItem.ItemPath);
				}
				else
				{
					_toolTip.SetToolTip(this, null);
				}
			}
		} // OnMouseMove

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			// Resetting to -1 makes the tooltip appear again when the cursor re-enters over the
			// same item.
			_curItem = -1;
			_toolTip.SetToolTip(this, null);
		} // OnMouseLeave

		#endregion Eventhandler

		#region Private Methods

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				// Delete FavPath
				if(SelectedItem != null)
				{
					FavListBoxItem	favItem = SelectedItem as FavListBoxItem;
					if(favItem == null)
						return;

					if(_ioRegister == null)
						return;

					// The row is removed only when the register reports it removed the path.
					if(_ioRegister.FavPaths.RemovePath(favItem.ItemPath))
					{
						Items.RemoveAt(this.SelectedIndex);
					}

				}
			}
		}

		private void InitializeCompon()
		{
			// 
			// FavListBox
			//
			this.SuspendLayout();
			// OwnerDrawFixed makes the list call OnDrawItem for every row and use ItemHeight for
			// all of them.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.ResumeLayout(false);
		}

		#endregion Private Methods

		#region Private Variables
		/// <summary>
		/// One tooltip serves the whole control; its text is swapped to the hovered item's path.
		/// </summary>
		private readonly ToolTip _toolTip = new ToolTip();

		// Drawing Objects
		private Font			_font;
		private readonly StringFormat	_stringFormat;

		// Favs
		private IORegister		_ioRegister;

		// MouseMove
		private int _curItem = -1;

		// Flag whether this class has already disposed, and so dispose not anymore
		private bool	_disposed = false;
		#endregion Private Variables
	}

	#region class FavListBoxItem
	public class FavListBoxItem
	{
		#region Constructor/Destructor
		/// <summary>
		/// Static, so one bitmap is loaded once and shared by every item.
		/// </summary>
		static readonly Image		_favinkImage	= ResourceHelper.LoadBitmap("imgFavPath16");
		private readonly string	_favPath;

		public FavListBoxItem(string favPath)
		{
			if(string.IsNullOrEmpty(favPath))
				throw new BaseArgumentNullException("favPath");

			_favPath		= favPath;
		}
		#endregion Constructor/Destructor

		#region Properties
		public Image ItemImage
		{
			get { return _favinkImage; }
		}

		public string ItemPath
		{
			get { return _favPath; }
		}
		#endregion Properties
	}

	#endregion class FavListBoxItem
}
