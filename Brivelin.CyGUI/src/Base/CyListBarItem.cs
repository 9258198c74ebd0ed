/*
 * A self-drawn list bar entry lays out and paints an image with a caption. It takes colors, border
 * styles and image-list images from the CyListBar it belongs to, and falls back to system colors
 * when there is none. ListBarItemImages holds a direct image and an image-list index per state,
 * and every change to it calls back into the item, which recomputes its height and repaints. Mouse
 * enter, leave, click and double-click become item events, and state changes arrive from outside
 * through State. ThemeManager wraps uxtheme calls so that a missing DLL yields defaults instead of
 * exceptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// An item of a <see cref="CyListBar"/>: an image above its text, drawn in the colors and border styles the
    /// list bar gives for the item's state (normal, focus, selected).
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class CyListBarItem : Control
    {
        /// <summary>
        /// Pixels between image and text, used both in the height DoLayout computes and in the
        /// rectangles OnPaint lays out.
        /// </summary>
        private const int ImageTextGap = 2;
        /// <summary>
        /// Inset on every side of the client area; twice this value is the height of a divider.
        /// </summary>
        private const int Margin = 4;

        private readonly ListBarItemImages images;
        private ListBarItemState state = ListBarItemState.Normal;
        private ListBarItemStyle itemStyle = ListBarItemStyle.TextAndPicture;
        private ListBarItemTextAlign textAlign = ListBarItemTextAlign.Bottom;
        /// <summary>
        /// Null until a list bar sets it; until then the item paints with system defaults and
        /// ignores image-list indices.
        /// </summary>
        private CyListBar listBar;

        public event CyListBarItemEventHandler ItemGotFocus;
        public event CyListBarItemEventHandler ItemLostFocus;
        public event CyListBarItemClickEventHandler ItemClick;
        public event CyListBarItemClickEventHandler ItemDoubleClick;

        public CyListBarItem()
        {
            // UserPaint with double buffering lets OnPaint draw everything without flicker, and
            // ResizeRedraw repaints on each size change. SupportsTransparentBackColor is required
            // for the transparent BackColor set next, which Windows Forms would otherwise reject.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer |
                          ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.images = new ListBarItemImages(this);
            // Starting size: the width stays, but the height is replaced as soon as DoLayout runs,
            // and any image assignment triggers it.
            this.Size = new Size(80, 64);
        }

        public CyListBarItem(string text, Image image)
            : this(text, image, null)
        {
        }

        public CyListBarItem(string text, Image image, Image selectedImage)
            : this()
        {
            // Text is set first, then each image assignment runs DoLayout, so the height ends up
            // sized for the font and the normal image: a 32-pixel image with a 13-pixel font gives
            // 8 + 32 + 13 + 2 = 55.
            this.Text = text;
            this.images.NormalImage = image;
            this.images.SelectedImage = selectedImage;
        }

        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBarItemImages Images
        {
            get { return images; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListBarItemState State
        {
            get { return state; }
            set
            {
                // Repaints only on an actual change; the height is not recomputed, so a state
                // image is drawn within the height laid out earlier.
                if (state != value)
                {
                    state = value;
                    Invalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(typeof(ListBarItemStyle), "TextAndPicture")]
        public ListBarItemStyle ItemStyle
        {
            get { return itemStyle; }
            set
            {
                // The style decides whether image and text take up room, so the height is
                // recomputed.
                itemStyle = value;
                DoLayout();
            }
        }

        [Category("Appearance"), DefaultValue(typeof(ListBarItemTextAlign), "Bottom")]
        public ListBarItemTextAlign TextAlign
        {
            get { return textAlign; }
            set
            {
                // Alignment only moves image and text inside the existing bounds; the height is
                // unchanged.
                textAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The list bar holding this item; set by the list bar when the item is added.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CyListBar ListBar
        {
            get { return listBar; }
            set { listBar = value; }
        }

        public bool IsSelected()
        {
            return state == ListBarItemState.Selected;
        }

        /// <summary>
        /// Selects this item in its list bar.
        /// </summary>
        public void SelectItem()
        {
            // Without a list bar the call does nothing.
            if (listBar != null)
                listBar.SelectItem(this);
        }

        /// <summary>
        /// Sizes the item to its image and text (a divider is a thin line) and repaints it.
        /// </summary>
        public void DoLayout()
        {
            if (itemStyle == ListBarItemStyle.Divider)
            {
                // 2 * 4 = 8 pixels, room for the line OnPaint draws across the middle.
                Height = 2 * Margin;
            }
            else
            {
                Image image = itemStyle == ListBarItemStyle.Text ? null : CurrentImage();
                int textHeight = itemStyle == ListBarItemStyle.Picture ? 0 : Font.Height;
                int imageHeight = image != null ? image.Height : 0;
                // Text style drops the image and Picture style drops the text; the gap is added
                // only when both are shown.
                Height = 2 * Margin + imageHeight + textHeight + (image != null && textHeight > 0 ? ImageTextGap : 0);
            }
            Invalidate();
        }

        /// <summary>
        /// The image for the current state: the state's own image, else its image list index, else the normal image.
        /// </summary>
        private Image CurrentImage()
        {
            Image image = null;
            // -1 stands for no image-list index.
            int index = -1;
            switch (state)
            {
                case ListBarItemState.Selected: image = images.SelectedImage; index = images.Selected; break;
                case ListBarItemState.Focus: image = images.FocusImage; index = images.Focus; break;
            }
            // Falls back to the normal pair only when the state gives neither a direct image nor
            // an index.
            if (image == null && index < 0)
            {
                image = images.NormalImage;
                index = images.Normal;
            }
            // An index outside the image list, or a missing image list, gives null: with Selected
            // = 5 and three images the item is drawn without an image, and the normal image is not
            // tried because the state supplied an index.
            if (image == null && index >= 0 && listBar != null && listBar.ImageList != null && index < listBar.ImageList.Images.Count)
            {
                image = listBar.ImageList.Images[index];
            }
            return image;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            Color back = Color.Transparent, border = SystemColors.ControlDark, text = ForeColor;
            // Border style used when no list bar supplies one: none for the normal state, solid
            // otherwise.
            ButtonBorderStyle borderStyle = state == ListBarItemState.Normal ? ButtonBorderStyle.None : ButtonBorderStyle.Solid;
            if (listBar != null)
            {
                CyListBar.ColorCollection colors = listBar.ItemColors;
                switch (state)
                {
                    case ListBarItemState.Selected:
                        back = colors.SelectedBackground; border = colors.SelectedBorder; text = colors.SelectedText;
                        borderStyle = listBar.ItemBorderStyles.Selected;
                        break;
                    case ListBarItemState.Focus:
                        back = colors.FocusBackground; border = colors.FocusBorder; text = colors.FocusText;
                        borderStyle = listBar.ItemBorderStyles.Focus;
                        break;
                    default:
                        back = colors.Background; border = colors.BorderColor; text = colors.Text;
                        borderStyle = listBar.ItemBorderStyles.Normal;
                        break;
                }
            }

            if (itemStyle == ListBarItemStyle.Divider)
            {
                // A divider draws only its line, at half the client height and inset by Margin at
                // each end; no background, border or text.
                using (Pen pen = new Pen(listBar != null ? listBar.ItemColors.Divider : SystemColors.ControlDark))
                {
                    e.Graphics.DrawLine(pen, bounds.Left + Margin, bounds.Height / 2, bounds.Right - Margin, bounds.Height / 2);
                }
                return;
            }

            // Fully transparent colors are skipped so the parent shows through.
            if (back.A > 0)
            {
                using (Brush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, bounds);
            }
            ControlPaint.DrawBorder(e.Graphics, bounds, border, borderStyle);

            Image image = itemStyle == ListBarItemStyle.Text ? null : CurrentImage();
            // Image and text share the client area inset by Margin.
            Rectangle textRect = Rectangle.Inflate(bounds, -Margin, -Margin);
            if (image != null)
            {
                Point at;
                switch (textAlign)
                {
                    // Right means text to the right: the image sits at the left edge, centered
                    // vertically, and the text takes the remaining width.
                    case ListBarItemTextAlign.Right:
                        at = new Point(textRect.Left, textRect.Top + (textRect.Height - image.Height) / 2);
                        textRect = Rectangle.FromLTRB(at.X + image.Width + ImageTextGap, textRect.Top, textRect.Right, textRect.Bottom);
                        break;
                    case ListBarItemTextAlign.Left:
                        at = new Point(textRect.Right - image.Width, textRect.Top + (textRect.Height - image.Height) / 2);
                        textRect = Rectangle.FromLTRB(textRect.Left, textRect.Top, at.X - ImageTextGap, textRect.Bottom);
                        break;
                    // Top means text above: the image sits at the bottom, centered horizontally.
                    case ListBarItemTextAlign.Top:
                        at = new Point(textRect.Left + (textRect.Width - image.Width) / 2, textRect.Bottom - image.Height);
                        textRect = Rectangle.FromLTRB(textRect.Left, textRect.Top, textRect.Right, at.Y - ImageTextGap);
                        break;
                    // Bottom and any other value put the image at the top and the text below; for
                    // an 80 by 55 item and a 32-pixel image the image lands at (24, 4) and the
                    // text rectangle runs from y 38 to 51.
                    default:
                        at = new Point(textRect.Left + (textRect.Width - image.Width) / 2, textRect.Top);
                        textRect = Rectangle.FromLTRB(textRect.Left, at.Y + image.Height + ImageTextGap, textRect.Right, textRect.Bottom);
                        break;
                }
                e.Graphics.DrawImage(image, at.X, at.Y, image.Width, image.Height);
            }
            if (itemStyle != ListBarItemStyle.Picture && !string.IsNullOrEmpty(Text))
            {
                // The text is centered, wrapped, and cut with an ellipsis when it does not fit the
                // remaining rectangle.
                TextRenderer.DrawText(e.Graphics, Text, Font, textRect, text,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hovering, not keyboard focus, raises ItemGotFocus; the item does not change its own
            // State and leaves that to handlers.
            if (ItemGotFocus != null)
                ItemGotFocus(this, new CyListBarItemEventArgs(this));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (ItemLostFocus != null)
                ItemLostFocus(this, new CyListBarItemEventArgs(this));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Carries the mouse button so handlers can tell left clicks from right clicks.
            if (ItemClick != null)
                ItemClick(this, new CyListBarItemClickEventArgs(this, e.Button));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (ItemDoubleClick != null)
                ItemDoubleClick(this, new CyListBarItemClickEventArgs(this, e.Button));
        }

        /// <summary>
        /// Called by ListBarItemImages after each image setting changes.
        /// </summary>
        internal void OnImageChanged()
        {
            DoLayout();
        }
    }

    /// <summary>
    /// The images of a <see cref="CyListBarItem"/> per state: own images, or indices into the list bar's image
    /// list (-1 for none).
    /// </summary>
    [TypeConverter(typeof(ItemCollectionTypeConverter))]
    public class ListBarItemImages
    {
        /// <summary>
        /// The item whose images these are; every change is forwarded to it.
        /// </summary>
        private readonly CyListBarItem item;
        private Image normalImage, focusImage, selectedImage;
        /// <summary>
        /// -1 marks a state with no image-list index.
        /// </summary>
        private int normal = -1, focus = -1, selected = -1;

        public event ImageChangedEventHandler ImageChanged;

        public ListBarItemImages(CyListBarItem item)
        {
            this.item = item;
        }

        [DefaultValue(null)]
        public Image NormalImage { get { return normalImage; } set { normalImage = value; Changed(ListBarItemState.Normal); } }

        [DefaultValue(null)]
        public Image FocusImage { get { return focusImage; } set { focusImage = value; Changed(ListBarItemState.Focus); } }

        [DefaultValue(null)]
        public Image SelectedImage { get { return selectedImage; } set { selectedImage = value; Changed(ListBarItemState.Selected); } }

        [DefaultValue(-1)]
        public int Normal { get { return normal; } set { normal = value; Changed(ListBarItemState.Normal); } }

        [DefaultValue(-1)]
        public int Focus { get { return focus; } set { focus = value; Changed(ListBarItemState.Focus); } }

        [DefaultValue(-1)]
        public int Selected { get { return selected; } set { selected = value; Changed(ListBarItemState.Selected); } }

        /// <summary>
        /// Runs on every assignment, even of an unchanged value: the item is laid out first, then
        /// ImageChanged is raised with the item as sender and the state whose image changed.
        /// </summary>
        private void Changed(ListBarItemState state)
        {
            item.OnImageChanged();
            if (ImageChanged != null)
                ImageChanged(item, new ImageChangedEventArgs(state));
        }
    }

    /// <summary>
    /// Shows the settings groups of the list bar (colors, border styles, images) as expandable properties.
    /// </summary>
    public class ItemCollectionTypeConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // An empty string leaves the collapsed row blank in the property grid while the
            // subproperties stay expandable.
            if (destinationType == typeof(string))
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Reads colors of the visual style (uxtheme) of the host, for list bars drawn like the explorer bar.
    /// Without visual styles (or uxtheme) the list bar keeps its own colors.
    /// </summary>
    internal class ThemeManager
    {
        [DllImport("uxtheme.dll", EntryPoint = "IsAppThemed")]
        private static extern bool IsAppThemedNative();

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);

        [DllImport("uxtheme.dll")]
        private static extern int CloseThemeData(IntPtr theme);

        [DllImport("uxtheme.dll")]
        private static extern int GetThemeColor(IntPtr theme, int partId, int stateId, int propId, out int color);

        public bool IsAppThemed()
        {
            // A system without uxtheme.dll, or whose copy lacks the entry point, counts as
            // unthemed.
            try
            {
                return IsAppThemedNative();
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        public IntPtr ManagedOpenThemeData(IntPtr hwnd, string classList)
        {
            try
            {
                return OpenThemeData(hwnd, classList);
            }
            catch (DllNotFoundException)
            {
                // Zero is also what a failed OpenThemeData returns, so callers check one value; a
                // non-zero handle should be closed through ManagedCloseThemeData.
                return IntPtr.Zero;
            }
        }

        public void ManagedCloseThemeData(IntPtr theme)
        {
            try
            {
                CloseThemeData(theme);
            }
            catch (DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// A theme color (COLORREF, 0x00BBGGRR); black when the theme has none.
        /// </summary>
        public Color ManagedGetThemeColor(IntPtr theme, int partId, int stateId, int propId)
        {
            int colorRef;
            try
            {
                // A non-zero HRESULT means the theme defines no such color.
                if (GetThemeColor(theme, partId, stateId, propId, out colorRef) != 0)
                    return Color.Black;
            }
            catch (DllNotFoundException)
            {
                return Color.Black;
            }
            // A COLORREF keeps red in the low byte, the reverse of ARGB order, so FromWin32 does
            // the conversion.
            return ColorTranslator.FromWin32(colorRef);
        }
    }
}
