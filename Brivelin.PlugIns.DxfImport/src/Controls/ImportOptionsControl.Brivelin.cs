/*
 * Builds the import options control: a scaling group holding a numeric scale editor with six
 * decimal places and its label, and a colors group holding the "ignore colors" and "swap
 * black/white" check boxes. Positions and texts come from the resource file.
 */
namespace Brivelin.PlugIns.DxfImport.Controls
{
  partial class ImportOptionsControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The components container is disposed only on an explicit Dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportOptionsControl));
        this.grpScaling = new System.Windows.Forms.GroupBox();
        this.numScale = new Brivelin.CyGUI.Controls.NumericEditor();
        this.lblScale = new System.Windows.Forms.Label();
        this.chkScaled = new System.Windows.Forms.CheckBox();
        this.cboHeight = new System.Windows.Forms.ComboBox();
        this.grpColors = new System.Windows.Forms.GroupBox();
        this.chkIgnoreColors = new System.Windows.Forms.CheckBox();
        this.chkSwapBlackWhite = new System.Windows.Forms.CheckBox();
        this.grpScaling.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();
        this.grpColors.SuspendLayout();
        this.SuspendLayout();
        // 
        // grpScaling
        // 
        this.grpScaling.Controls.Add(this.numScale);
        this.grpScaling.Controls.Add(this.lblScale);
        resources.ApplyResources(this.grpScaling, "grpScaling");
        this.grpScaling.Name = "grpScaling";
        this.grpScaling.TabStop = false;
        // 
        // numScale
        // 
        this.numScale.BackColor = System.Drawing.Color.Transparent;
        this.numScale.DecimalPlaces = 6;
        resources.ApplyResources(this.numScale, "numScale");
        this.numScale.Name = "numScale";
        this.numScale.Value = 1D;
        this.numScale.ValueChanged += new System.EventHandler(this.numScale_ValueChanged);
        // 
        // lblScale
        // 
        resources.ApplyResources(this.lblScale, "lblScale");
        this.lblScale.Name = "lblScale";
        // 
        // chkScaled
        // 
        resources.ApplyResources(this.chkScaled, "chkScaled");
        this.chkScaled.Name = "chkScaled";
        this.chkScaled.UseVisualStyleBackColor = true;
        // 
        // cboHeight
        // 
        this.cboHeight.FormattingEnabled = true;
        resources.ApplyResources(this.cboHeight, "cboHeight");
        this.cboHeight.Name = "cboHeight";
        // 
        // grpColors
        // 
        this.grpColors.Controls.Add(this.chkSwapBlackWhite);
        this.grpColors.Controls.Add(this.chkIgnoreColors);
        resources.ApplyResources(this.grpColors, "grpColors");
        this.grpColors.Name = "grpColors";
        this.grpColors.TabStop = false;
        // 
        // chkIgnoreColors
        // 
        resources.ApplyResources(this.chkIgnoreColors, "chkIgnoreColors");
        this.chkIgnoreColors.Name = "chkIgnoreColors";
        this.chkIgnoreColors.UseVisualStyleBackColor = true;
        this.chkIgnoreColors.CheckedChanged += new System.EventHandler(this.chkIgnoreColors_CheckedChanged);
        // 
        // chkSwapBlackWhite
        // 
        resources.ApplyResources(this.chkSwapBlackWhite, "chkSwapBlackWhite");
        this.chkSwapBlackWhite.Name = "chkSwapBlackWhite";
        this.chkSwapBlackWhite.UseVisualStyleBackColor = true;
        this.chkSwapBlackWhite.CheckedChanged += new System.EventHandler(this.chkSwapBlackWhite_CheckedChanged);
        // 
        // ImportOptionsControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.grpColors);
        this.Controls.Add(this.grpScaling);
        this.Name = "ImportOptionsControl";
        this.grpScaling.ResumeLayout(false);
        this.grpScaling.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();
        this.grpColors.ResumeLayout(false);
        this.grpColors.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Fields for the widgets that InitializeComponent creates.
    /// </summary>
    private System.Windows.Forms.GroupBox grpScaling;
    private System.Windows.Forms.CheckBox chkScaled;
    private System.Windows.Forms.ComboBox cboHeight;
    private CyGUI.Controls.NumericEditor numScale;
    private System.Windows.Forms.Label lblScale;
    private System.Windows.Forms.GroupBox grpColors;
    private System.Windows.Forms.CheckBox chkIgnoreColors;
    private System.Windows.Forms.CheckBox chkSwapBlackWhite;
  }
}
