using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// Class derived from <see cref="ComboBox"/> to display pen styles.
  /// </summary>
  [ToolboxItem(true)]
  public class PenStyleComboBox : ComboBox, ISupportInitialize
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public PenStyleComboBox()
    {
      // The list only allows picking one of the filled-in pen styles; free text could not be cast
      // back to a PenStyle.
      DropDownStyle = ComboBoxStyle.DropDownList;
      // Owner drawing is required so each entry shows a sample line instead of the enum name.
      DrawMode = DrawMode.OwnerDrawVariable;
    }


    /// <summary>
    /// Called by designer if component property initialization is startig.
    /// Derived from interface <see cref="ISupportInitialize"/>.
    /// </summary>
    public void BeginInit()
    {
    }


    /// <summary>
    /// Called by designer if component property initialization is completed.
    /// Derived from interface <see cref="ISupportInitialize"/>.
    /// </summary>
    public void EndInit()
    {
      // Items are filled only once designer initialization ends, so a designer-created control
      // stays empty until EndInit runs.
      Initialize();
    }


    private void Initialize()
    {
      // Clearing first keeps a repeated EndInit from adding every style twice.
      Items.Clear();
      Array items = Enum.GetValues(typeof(PenStyle));

      foreach(object item in items)
      {
        Items.Add(item);
      }
    }


    /// <summary>
    /// Retrieves the selected <see cref="PenStyle"/>.
    /// </summary>
    [Description("Retrieves the currently selected PenStyle.")]
    [Browsable(false)]
    [DefaultValue(typeof(PenStyle), "Solid")]
    public PenStyle SelectedPenStyle
    {
      get
      {
        // With nothing selected the getter reports Solid, matching the DefaultValue attribute.
        if (SelectedItem == null)
        {
          return PenStyle.Solid;
        }

        return (PenStyle)(this.SelectedItem);
      }

      set
      {
        // Assigning only on change avoids raising selection events when the same style is set
        // again.
        if (SelectedItem == null || (PenStyle)SelectedItem != value)
        {
          SelectedItem = value;
        }
      }
    }


    /// <summary>
    /// New "overwriting" property shadows base property.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ObjectCollection Items
    {
      get
      {
        return base.Items;
      }
    }


    /// <summary>
    /// Overriden for drawing.
    /// </summary>
    /// <param name="e">The <see cref="DrawItemEventArgs"/> arguments.</param>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // An index of -1 is drawn for the empty edit area, which has no item to preview.
      if (e.Index > -1)
      {
        Brush backgroundBrush;

        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          backgroundBrush = Brushes.LightSteelBlue;
        }
        else
        {
          backgroundBrush = Brushes.White;
        }

        e.Graphics.FillRectangle(backgroundBrush, e.Bounds);

        LineProperties lineProperties = new LineProperties();
        lineProperties.LineColor = Color.Black;
        lineProperties.LineStyle = LineStyle.Solid;
        lineProperties.Width = 0.5f;
        // Only the pen style comes from the item; colour, line style and width are fixed so the
        // entries differ only in dash pattern.
        lineProperties.PenStyle = (PenStyle)(Items[e.Index]);

        using (Pen pen = lineProperties.CreatePen(e.Graphics))
        {
          if (pen != null)
          {
            // The line runs at half the item height, e.g. Top 40 and Height 17 give y = 48.
            e.Graphics.DrawLine(pen, e.Bounds.Left, e.Bounds.Top + (int)(0.5 * e.Bounds.Height), e.Bounds.Right, e.Bounds.Top + (int)(0.5 * e.Bounds.Height));
          }
        }
      }

      base.OnDrawItem(e);
    }
  }
}
