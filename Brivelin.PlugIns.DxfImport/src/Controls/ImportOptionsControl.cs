/*
 * Lets the user edit an ImportOptions object: assigning Data copies its values into the widgets,
 * and each widget change writes back into that same object and raises DataChanged with it. Data
 * must be assigned before the user can touch the widgets, because the handlers use it without a
 * null check.
 */
using System;
using System.ComponentModel;

namespace Brivelin.PlugIns.DxfImport.Controls
{
  public partial class ImportOptionsControl : System.Windows.Forms.UserControl
  {
    ImportOptions importOptions;
    /// <summary>
    /// Backing delegate for DataChanged, raised only through FireImportOptionsChanged.
    /// </summary>
    event ImportOptionsChangedEventHandler dataChanged;

    [Description("Occurs when the user changed the text settings.")]
    public event ImportOptionsChangedEventHandler DataChanged
    {
      add { this.dataChanged += value; }
      remove { this.dataChanged -= value; }
    }

    public ImportOptionsControl()
    {
      InitializeComponent();
    }

    public ImportOptions Data
    {
      get {
        return this.importOptions;
      }
      // Setting control values here can raise the change handlers, which write the same values
      // back and may raise DataChanged during assignment. Assigning null keeps the widgets as they
      // are.
      set {
        this.importOptions = value;
        if (this.importOptions!=null)
        {
          this.chkIgnoreColors.Checked = this.importOptions.IgnoreColors;
          this.numScale.Value = this.importOptions.Scaling;
          this.chkSwapBlackWhite.Checked = this.importOptions.SwapBlackWhite;
        }
      }
    }

    protected virtual void FireImportOptionsChanged(ImportOptionsChangedEventArgs e)
    {
      // With no subscribers nothing happens.
      if (this.dataChanged != null)
        this.dataChanged(this, e);
    }

    private void chkIgnoreColors_CheckedChanged(object sender, EventArgs e)
    {
      this.importOptions.IgnoreColors = this.chkIgnoreColors.Checked;
      // Swapping black and white is disabled while colors are ignored.
      this.chkSwapBlackWhite.Enabled = !this.chkIgnoreColors.Checked;
      this.FireImportOptionsChanged(new ImportOptionsChangedEventArgs(this.importOptions));
    }

    private void numScale_ValueChanged(object sender, EventArgs e)
    {
      // Every change to the editor value is passed straight into the options.
      this.importOptions.Scaling = this.numScale.Value;
      this.FireImportOptionsChanged(new ImportOptionsChangedEventArgs(this.importOptions));
    }

    private void chkSwapBlackWhite_CheckedChanged(object sender, EventArgs e)
    {
      this.importOptions.SwapBlackWhite = this.chkSwapBlackWhite.Checked;
      this.FireImportOptionsChanged(new ImportOptionsChangedEventArgs(this.importOptions));
    }
  }
}
