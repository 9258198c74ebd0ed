using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Summary description for ImageComboBox.
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		/// <summary>
		/// Pixel padding between the item edge, the image and the text.
		/// </summary>
		private const int marginX = 2;
		private const int marginY = 2;

		public ImageComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawVariable;
		} // ImageComboBox

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);

			// Set the height of the drop-down items.
			// The height is based on the height of the item's image.
			IImageComboBoxItem iItem = null;

			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				iItem = this.Items[e.Index] as IImageComboBoxItem;
			}

			if(iItem != null && iItem.Image != null)
			{
				// For example, a 16-pixel image gives a 20-pixel row. Items without an image keep
				// the default height.
				e.ItemHeight = 2 * marginY +  iItem.Image.Height;
			} // if
		} // OnMeasureItem

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Draw the background of the item.
			e.DrawBackground();

			// Get the Item object to determine what to draw.
			IImageComboBoxItem iItem = null;

			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				iItem = this.Items[e.Index] as IImageComboBoxItem;
			}

			// Perform the painting.
			if(iItem != null)
			{
				// Without an image, the text fills the whole item bounds.
				Rectangle textBounds = new Rectangle(e.Bounds.Location, e.Bounds.Size);
				if(iItem.Image != null)
				{
					textBounds.Offset(marginX, marginY);
					textBounds.Width -= marginX;
					textBounds.Height -= marginY;
					e.Graphics.DrawImage(iItem.Image, textBounds.Left, textBounds.Top, iItem.Image.Width, iItem.Image.Height);

					SizeF textSize = e.Graphics.MeasureString(iItem.Text, e.Font);
					// Estimates how many lines the text wraps to in the width beside the image.
					// For example, text 150 wide with bounds 100 and image 16 gives 150/82 = 1.8,
					// which becomes 1, plus 1 = 2 lines.
					int numPerRow = (int)(textSize.Width / (e.Bounds.Size.Width - iItem.Image.Width - marginX)) + 1;

					// Centres those lines against the image. The result is clamped to -marginY so
					// the text never starts above the item top. For example, image 16 and two
					// 13-pixel lines give 8 - 13 = -5, clamped to -2.
					int dy = Math.Max((int)(0.5f * iItem.Image.Height - numPerRow * (0.5f * textSize.Height)), -marginY);
					textBounds.Offset(iItem.Image.Width + marginX, dy);
					textBounds.Width -= iItem.Image.Width + marginX;
					textBounds.Height -= dy;

					using(Brush textBrush = new SolidBrush(e.ForeColor))
					{
						e.Graphics.DrawString(iItem.Text, e.Font, textBrush, textBounds);
					}
				}
				else
				{
					using(Brush textBrush = new SolidBrush(e.ForeColor))
					{
						e.Graphics.DrawString(iItem.Text, e.Font, textBrush, textBounds);
					}
				}
			} // if

			base.OnDrawItem (e);
		} // OnDrawItem
	} // class ImageComboBox


	/// <summary>
	/// Summary description for ImageComboBoxItem.
	/// </summary>
	public class ImageComboBoxItem : IImageComboBoxItem
	{
		private string txt;
		private object img;
		private object tag;


		/// <summary>
		/// A default item has empty text and no image, so it draws as a blank row of default
		/// height.
		/// </summary>
		public ImageComboBoxItem() : this(String.Empty, (Image)null, (object)null)
		{
		} // ImageComboBoxItem


		public ImageComboBoxItem(string text, Image image) : this(text, image, (object)null)
		{
		} // ImageComboBoxItem


		public ImageComboBoxItem(string text, Image image, object tag)
		{
			txt = text;
			img = image;
			this.tag = tag;
		} // ImageComboBoxItem


		// IImageComboBoxItem interface members
		public string Text
		{
			get { return txt; }
			set { txt = value; }
		} // Text


		public Image Image
		{
			get { return (Image)img; }
			set { img = value; }
		} // Image


		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		} // Tag
	} // class ImageComboBoxItem
} // namespace Brivelin.CyGUI.Controls
