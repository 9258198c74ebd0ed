/*
 * Provides a drop-down-only combo box whose items are the values of the FractionalPrecision enum,
 * each painted as "1 / n" from the item's integer value. The list is filled only when EndInit
 * runs, so it stays empty until the ISupportInitialize sequence is completed. SelectedPrecision
 * wraps the selection and reports SixtyFourth whenever nothing is selected.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
  [ToolboxItem(true)]
  public class FractionalPrecisionComboBox : ComboBox, ISupportInitialize
  {
    public FractionalPrecisionComboBox()
      : base()
    {
      // DropDownList blocks typed text, so SelectedItem is either one of the enum items or null;
      // OwnerDrawFixed routes all item painting to OnDrawItem.
      this.DropDownStyle = ComboBoxStyle.DropDownList;
      this.DrawMode = DrawMode.OwnerDrawFixed;
    }

    // ISupportInitialize Implementation
    #region ISupportInitialize Implementation
    public void BeginInit()
    {
    }

    public void EndInit()
    {
      initialize();
    }
    #endregion

    #region private functions

    private void initialize()
    {
      this.Items.Clear();
      // Clearing first means a repeated EndInit rebuilds the list instead of adding duplicates.
      Array values = Enum.GetValues(typeof(FractionalPrecision));
      foreach (object value in values)
      {
        this.Items.Add(value);
      }
    }

    #endregion

    // Properties
    #region Properties

    [DefaultValue(typeof(FractionalPrecision), "SixtyFourth"), Browsable(true), Description("Retrieves the currently selected precision.")]
    public FractionalPrecision SelectedPrecision
    {
      get
      {
        if (this.SelectedItem == null)
          return FractionalPrecision.SixtyFourth;

        return (FractionalPrecision)this.SelectedItem;
      }
      set
      {
        // Reassignment is skipped when the requested precision is already selected.
        if (this.SelectedItem == null || (((FractionalPrecision)this.SelectedItem) != value))
        {
          this.SelectedItem = value;
        }
      }
    }

    /// <summary>
    /// Hidden from designer serialization so the enum items added by initialize are not also
    /// written into designer code.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ComboBox.ObjectCollection Items
    {
      get
      {
        return base.Items;
      }
    }

    #endregion

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      if (e.Index > -1)
      {
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          e.Graphics.FillRectangle(System.Drawing.Brushes.LightSteelBlue, e.Bounds);
        }
        else
        {
          e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
        }
        // An item whose integer value is 64 is drawn as "1 / 64"; selected rows get a
        // LightSteelBlue background, others white.
        e.Graphics.DrawString(string.Format("1 / {0}", (int)this.Items[e.Index]), Font, System.Drawing.Brushes.Black, e.Bounds);
      }
      base.OnDrawItem(e);
    }
  }
}
