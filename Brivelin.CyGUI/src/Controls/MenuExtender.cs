/*
 * Owner-draws menu items that are not top-level items of a main menu: each gets an image from the
 * ImageList on the left, its text, and its shortcut aligned to the right. Two hashtables keyed by
 * MenuItem hold the image indexes and the set of switched-on items. Switching an item on sets
 * OwnerDraw and attaches the measure and draw handlers. Setting an image index of 0 or more
 * switches the item on automatically. The measure and draw handlers use the same column layout
 * (image, margins, text), so the drawn text fits the measured width. Separators ("-") get half the
 * menu height and a line that starts right of the image column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Gives menu items an image from <see cref="ImageList"/>: an item with an image index, or one switched on
    /// with <see cref="SetExtenderEnabled"/>, is drawn by this component with its image left of the text.
    /// </summary>
    [ProvideProperty("ImageIndex", typeof(MenuItem))]
    [ProvideProperty("ExtenderEnabled", typeof(MenuItem))]
    public class MenuExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Pixel gap used once left of the image, once between image and text, and once at the
        /// right edge; the width therefore adds 3 * ImageMargin.
        /// </summary>
        private const int ImageMargin = 2;

        /// <summary>
        /// Maps an item to its image index. An item with no entry reads as -1.
        /// </summary>
        private readonly Hashtable imageIndexes = new Hashtable();
        /// <summary>
        /// Only the presence of a key matters: an item is switched on while it has an entry, and
        /// removing the entry switches it off.
        /// </summary>
        private readonly Hashtable enabled = new Hashtable();
        private ImageList imageList;

        public MenuExtender()
        {
        }

        public MenuExtender(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        [Category("Appearance"), DefaultValue(null)]
        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        public bool CanExtend(object extendee)
        {
            // Top-level items of a main menu are drawn by the system.
            MenuItem item = extendee as MenuItem;
            // Returns false for anything that is not a MenuItem, including null.
            return item != null && !(item.Parent is MainMenu);
        }

        [DefaultValue(-1)]
        public int GetImageIndex(MenuItem item)
        {
            object index = imageIndexes[item];
            // A missing entry comes back from the Hashtable as null and maps to -1.
            return index != null ? (int)index : -1;
        }

        public void SetImageIndex(MenuItem item, int imageIndex)
        {
            // A negative index is stored but does not switch the item off. An item switched on
            // earlier stays owner-drawn and is shown without an image.
            imageIndexes[item] = imageIndex;
            if (imageIndex >= 0)
                SetExtenderEnabled(item, true);
        }

        [DefaultValue(false)]
        public bool GetExtenderEnabled(MenuItem item)
        {
            return enabled[item] != null;
        }

        public void SetExtenderEnabled(MenuItem item, bool value)
        {
            // Without this early return a second enable would attach the handlers again, and every
            // item would then be measured and drawn twice.
            if (value == GetExtenderEnabled(item))
                return;
            if (value)
            {
                enabled[item] = true;
                // MeasureItem and DrawItem are raised only for owner-drawn items.
                item.OwnerDraw = true;
                item.MeasureItem += OnMeasureItem;
                item.DrawItem += OnDrawItem;
            }
            else
            {
                enabled.Remove(item);
                item.OwnerDraw = false;
                item.MeasureItem -= OnMeasureItem;
                item.DrawItem -= OnDrawItem;
            }
        }

        private Size ImageSize
        {
            // Without an image list a 16 by 16 image column is still reserved, so text of items
            // with and without images lines up.
            get { return imageList != null ? imageList.ImageSize : new Size(16, 16); }
        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            // Ampersands are removed because the drawn text treats them as mnemonic prefixes
            // rather than visible characters. Four spaces keep a gap before the shortcut text.
            Size text = TextRenderer.MeasureText(item.Text.Replace("&", string.Empty) + "    " + ShortcutText(item), SystemInformation.MenuFont);
            // Example: 16-pixel images and text 80 pixels wide give 16 + 6 + 80 = 102.
            e.ItemWidth = ImageSize.Width + 3 * ImageMargin + text.Width;
            // Example: 16-pixel images and 13-pixel text give Math.Max(20, 17) = 20.
            e.ItemHeight = item.Text == "-" ? SystemInformation.MenuHeight / 2
                                            : Math.Max(ImageSize.Height + 2 * ImageMargin, text.Height + 2 * ImageMargin);
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
            if (item.Text == "-")
            {
                int y = e.Bounds.Top + e.Bounds.Height / 2;
                e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Left + ImageSize.Width + 2 * ImageMargin, y, e.Bounds.Right, y);
                return;
            }
            int index = GetImageIndex(item);
            // An index beyond the list's image count, or no list at all, draws the text only.
            if (imageList != null && index >= 0 && index < imageList.Images.Count)
            {
                Point at = new Point(e.Bounds.Left + ImageMargin, e.Bounds.Top + (e.Bounds.Height - ImageSize.Height) / 2);
                if (item.Enabled)
                    imageList.Draw(e.Graphics, at, index);
                else
                    ControlPaint.DrawImageDisabled(e.Graphics, imageList.Images[index], at.X, at.Y, SystemColors.Menu);
            }
            Color textColor = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
            // Starts at the same offset the measured width assumed. The shortcut is drawn
            // right-aligned in this same rectangle.
            Rectangle textRect = Rectangle.FromLTRB(e.Bounds.Left + ImageSize.Width + 3 * ImageMargin, e.Bounds.Top, e.Bounds.Right - ImageMargin, e.Bounds.Bottom);
            TextRenderer.DrawText(e.Graphics, item.Text, SystemInformation.MenuFont, textRect, textColor,
                                  TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            string shortcut = ShortcutText(item);
            if (shortcut.Length > 0)
                TextRenderer.DrawText(e.Graphics, shortcut, SystemInformation.MenuFont, textRect, textColor,
                                      TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private static string ShortcutText(MenuItem item)
        {
            // Shortcut values are Keys combinations, so the Keys converter turns them into text
            // such as "Ctrl+S".
            return item.ShowShortcut && item.Shortcut != Shortcut.None
                ? TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut)
                : string.Empty;
        }
    }
}
