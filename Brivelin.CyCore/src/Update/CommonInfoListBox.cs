using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Update;

namespace Brivelin.CyCore.Update
{
  /// <summary>
  /// Specialized ListBox class for displaying additional information.
  /// </summary>
  public class CommonInfoListBox : ListBox
  {
    #region Constants

    /// <summary>
    /// The height of one item.
    /// </summary>
    private const int itemHeight = 48;

    /// <summary>
    /// The left position of the text on the image.
    /// </summary>
    private const int textLeftPosition = 8;

    /// <summary>
    /// The vertical padding.
    /// </summary>
    private const int textPadding = 5;

    /// <summary>
    /// The top value of the  item description's bounding rectangle.
    /// </summary>
    private const int itemDescriptionTopPosition = 28;

    /// <summary>
    /// The distance of the checkbox from the right hand side of the bounding rectangle.
    /// </summary>
    private const int checkBoxHorizontalPadding = 20;

    #endregion  // Constants


    #region Private Members

    /// <summary>
    /// Font used.
    /// </summary>
    private Font titleFont = null;

    /// <summary>
    /// Font used for the description.
    /// </summary>
    private Font descriptionFont = null;

    /// <summary>
    /// Font used for status information.
    /// </summary>
    private Font statusFont = null;

    /// <summary>
    /// Indicating whether to show checkboxes instead of the license information.
    /// </summary>
    private bool showCheckBoxes;

    /// <summary>
    /// Object was disposed.
    /// </summary>
    private bool disposed;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public CommonInfoListBox()
    {
      // Fixed owner drawing makes every row ItemHeight tall, and OnDrawItem paints all of it.
      DrawMode = DrawMode.OwnerDrawFixed;

      // The fonts are owned by this control and are released in Dispose.
      titleFont = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Point);
      descriptionFont = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point);
      statusFont = new Font("Tahoma", 8f, FontStyle.Bold, GraphicsUnit.Point);
    }

    #endregion  // Constructor


    #region Dispose

    /// <summary>
    /// Dispose of the object.
    /// </summary>
    /// <param name="disposing">should all resources be cleaned up</param>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (!disposed)
        {
          // The items are disposed along with the list, which deletes their tooltip images and
          // temporary files.
          if (disposing)
          {
            // Dispose all managed objects
            if (titleFont != null)
            {
              titleFont.Dispose();
              titleFont = null;
            }
            if (descriptionFont != null)
            {
              descriptionFont.Dispose();
              descriptionFont = null;
            }
            if (statusFont != null)
            {
              statusFont.Dispose();
              statusFont = null;
            }

            // Dispose all items
            foreach(object o in Items)
            {
              CommonInfoListBoxItem item = o as CommonInfoListBoxItem;
              if (item != null)
              {
                item.Dispose();
              }
            }
          }

          // The flag keeps the fonts and items from being disposed a second time.
          disposed = true;
        }
      }
      finally
      {
        // Call base class implementation
        base.Dispose(disposing);
      }
    }

    #endregion  // Dispose

    #region ListBox Members

    /// <summary>
    /// Indicating whether to show checkboxes instead of licensing information.
    /// </summary>
    [Description("Indicating whether to show checkboxes instead of licensing information.")]
    [DefaultValue(false)]
    [Browsable(true)]
    public bool ShowCheckBoxes
    {
      get { return showCheckBoxes; }
      set { showCheckBoxes = value; }
    }

    /// <summary>
    /// Item height.
    /// </summary>
    public override int ItemHeight
    {
      get
      {
        // The getter always returns 48, whatever value was assigned through the setter.
        return itemHeight;
      }
      set
      {
        base.ItemHeight = value;
      }
    }

    /// <summary>
    /// Mouse has clicked.
    /// </summary>
    /// <param name="e">the event arguments</param>
    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      // Each click toggles the selected item and repaints it, whether or not check boxes are
      // shown.
      CommonInfoListBoxItem item = SelectedItem as CommonInfoListBoxItem;
      if (item != null)
      {
        item.ItemChecked = !item.ItemChecked;
        Refresh();
      }
    }

    /// <summary>
    /// An item shoudl be drawn.
    /// </summary>
    /// <param name="e">the event arguments</param>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      Graphics g = e.Graphics;

      // Windows Forms can ask to draw index -1, for example for an empty list, so out-of-range
      // indices are skipped.
      if (e.Index >= 0 &&
          e.Index < Items.Count)
      {
        CommonInfoListBoxItem item = Items[e.Index] as CommonInfoListBoxItem;
        // Entries that are not CommonInfoListBoxItem are left unpainted.
        if (item == null)
          return;

        bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

        // Create background brush
        Brush brush;
        if (selected)
        {
          brush = new LinearGradientBrush(e.Bounds,
          Color.FromArgb(217, 226, 234),
          Color.FromArgb(184, 200, 216),
          LinearGradientMode.Vertical);
        }
        else
        {
          brush = new SolidBrush(Color.White);
        }

        // Draw background
        g.FillRectangle(brush, e.Bounds);

        // Draw icon
        g.DrawImage(item.ItemImage, textLeftPosition, e.Bounds.Top + textLeftPosition);

        // Draw main text
        SizeF titleSize = g.MeasureString(item.ItemName, titleFont);
        SizeF versionSize = g.MeasureString(item.ItemVersion, descriptionFont);

        // Text starts at x = itemHeight (48), leaving a square of that width for the icon.
        g.DrawString(item.ItemName, titleFont, Brushes.Black, itemHeight, e.Bounds.Top + textPadding);
        // The version follows the title after a 5 px gap and is moved down by the height
        // difference between the fonts, so both sit on a shared bottom line.
        g.DrawString(item.ItemVersion, descriptionFont, Brushes.Black, itemHeight + titleSize.Width + textPadding, e.Bounds.Top + textPadding + (titleSize.Height - versionSize.Height));
        g.DrawString(item.ItemDescription, descriptionFont, Brushes.Black, itemHeight, e.Bounds.Top + itemDescriptionTopPosition);

        if (showCheckBoxes)
        {
          // Compute checkbox position
          Rectangle bounds = e.Bounds;
          // The check box sits 20 px in from the right edge and 20 px below the top of the row.
          Point point = new Point(bounds.Right - checkBoxHorizontalPadding, e.Bounds.Top + checkBoxHorizontalPadding); 
          CheckBoxState checkBoxState;
          if (item.ItemChecked)
          {
            checkBoxState = selected ? CheckBoxState.CheckedHot : CheckBoxState.CheckedNormal;
          }
          else
          {
            checkBoxState = selected ? CheckBoxState.UncheckedHot : CheckBoxState.UncheckedNormal;
          }
          CheckBoxRenderer.DrawCheckBox(g, point, checkBoxState);

        }
        else
        {
          UpdateInfo ui = item.CommonInfo as UpdateInfo;
          if (ui != null)
          {
            // Draw status information
            string download = string.Format("{0:F1} %", ui.Status.DownloadProgress * 100.0);

            Brush statusBrush;
            // Green means finished, red means suspended and orange means still downloading;
            // finished is tested first.
            if (CyMath.Util.NearEqual(ui.Status.DownloadProgress, 1.0))
            {
              statusBrush = Brushes.Green;
            }
            else if (item.SuspendedDownload)
            {
              statusBrush = Brushes.Red;
            }
            else
            {
              statusBrush = Brushes.Orange;
            }

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Near;
            Rectangle bounds = e.Bounds;
            Rectangle padding = new Rectangle(bounds.Left, e.Bounds.Top + 5, e.Bounds.Width, e.Bounds.Height - 5);
            g.DrawString(download, statusFont, statusBrush, padding, sf);
            sf.Dispose();
          }

        }
        // Only the row background brush is disposed here; the stock brushes are shared.
        brush.Dispose();
      }
    }

    #endregion  // ListBox Members
  }
}
