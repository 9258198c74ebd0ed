/*
 * Edits a ToolCopyParallelOptions object in place through three numeric editors, so the parallel
 * copy tool sees each change at once. Every edit writes the new value into the options and asks
 * the parent tool to rebuild its cursor preview. The updating flag keeps UpdateGUI's own writes to
 * the editors from flowing back into the options. The OK button finishes the parent tool without
 * aborting, and the defaults button stores the current values in the plugin configuration category
 * from which ToolCopyParallel loads its initial options.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;

#endregion

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  /// <summary>
  /// A user control that is provided by the ToolCopyParallel to enable
  /// tool specific settings
  /// </summary>
  public class ToolCopyParallelOptionsControl: ToolOptionsControl
  {

    #region Fiels
    private Button btnOk;
    private GroupBox grpCopies;
    private Label lblIncreaseDistance;
    private Label lblDistance;
    private Label lblQuantity;
    private NumericEditor numIncreaseDistance;
    private NumericEditor numDistance;
    private NumericEditor numQuantity;
    /// <summary>
    /// True only while UpdateGUI loads option values into the editors; every change handler returns
    /// early while it is set, so loading neither writes values back nor refreshes the cursor.
    /// </summary>
    private bool updating;
    private Button btnDefault;
    /// <summary>
    /// ToolCopyParallel passes its own options object, so writes here change what its copy step
    /// uses with no copy in between; with the parameterless constructor it is null and every value
    /// handler does nothing.
    /// </summary>
    private readonly ToolCopyParallelOptions options;
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolCopyParallelOptionsControl"/> 
    /// control.
    /// </summary>
    public ToolCopyParallelOptionsControl(): this(null, null) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolCopyParallelOptionsControl"/> 
    /// class.
    /// </summary>
    /// <param name="parentTool">The parent tool that provides this options for editing.</param>
    /// <param name="options">The editor options of the tool.</param>
    public ToolCopyParallelOptionsControl(ToolCopyParallel parentTool,
      ToolCopyParallelOptions options) : base(parentTool)
    {
      // The editors must exist before UpdateGUI writes into them.
      InitializeComponent();
      this.options = options;
      UpdateGUI();
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the tool as specified type.
    /// </summary>
    private ToolCopyParallel ParentToolAsType 
    {
      // Null when there is no parent or the parent is not a ToolCopyParallel.
      get { return base.ParentTool as ToolCopyParallel; }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Updates the GUI controls to the actual editor settings
    /// </summary>
    private void UpdateGUI()
    {
      if (options == null) { return; }
      updating = true;
      // The integer count is widened to double because the editor holds a double value.
      numQuantity.Value = (double)options.NumberOfCopies;
      numDistance.Value = options.Distance;
      numIncreaseDistance.Value = options.IncreaseDistance;
      updating = false;
    }
    
    /// <summary>
    /// Updates the cursor of the parent tool to match current options.
    /// </summary>
    private void UpdateCursor()
    {      
      // ToolCopyParallel.UpdateCursor redraws all views, updates its CursorCopyParallel from the
      // current options, then redraws again.
      this.ParentToolAsType.UpdateCursor();      
    }
    #endregion

    #region Control Event Handler

    private void btnOk_Click(object sender, EventArgs e)
    {
      if (ParentTool != null)
      {
        // ToolCopyParallel.Finish makes the copies and pops itself only when a source object is
        // set and NumberOfCopies is not zero; otherwise the tool stays active.
        ParentTool.Finish(false);
      }
    }

    /// <summary>
    /// ValueChanging and ValueChanged run the same code, so the preview follows the value while it
    /// is edited as well as when it is committed.
    /// </summary>
    private void numQuantity_ValueChanging(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      // The cast truncates toward zero, so 2.9 becomes 2 copies.
      options.NumberOfCopies = (int)numQuantity.Value;
      UpdateCursor();
    }
    private void numQuantity_ValueChanged(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      options.NumberOfCopies = (int)numQuantity.Value;
      UpdateCursor();
    }

    /// <summary>
    /// Handles the Value's Changed Event of the distance control.
    /// </summary>
    private void numDistance_ValueChanged(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      // The editor allows values down to -100, so a negative distance can reach the options.
      options.Distance = numDistance.Value;
      UpdateCursor();
    }

    private void numDistance_ValueChanging(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      options.Distance = numDistance.Value;
      UpdateCursor();
    }

    private void numIncreaseDistance_ValueChanging(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      options.IncreaseDistance = numIncreaseDistance.Value;
      UpdateCursor();
    }

    private void numIncreaseDistance_ValueChanged(object sender, EventArgs e)
    {
      if (updating) { return; }
      if (options == null) { return; }
      options.IncreaseDistance = numIncreaseDistance.Value;
      UpdateCursor();
    }

    /// <summary>
    /// Handles the Click event of the defaults button.
    /// </summary>
    private void btnDefaults_Click(object sender, EventArgs e)
    {
      ToolCopyParallel tool = ParentToolAsType;
      if (tool != null)
      {
        // The category name is derived from the tool instance, matching the name used when
        // ToolCopyParallel reads these three keys.
        string categoryName = GlobalConfig.GetCategoryName(
          CyConfigCategoryType.Plugin, tool);
        CyConfigCategory category =
          GlobalConfig.Categories[categoryName, true];

        if (category != null)
        { 
          category.SetValue("NumberOfCopies", options.NumberOfCopies);
          category.SetValue("Distance", options.Distance);
          category.SetValue("IncreaseDistance", options.IncreaseDistance);
          // All three values are set first and then persisted in a single call.
          category.Configuration.PersistChanges();
        }  
      }
    }
    #endregion

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(
          typeof(ToolCopyParallelOptionsControl));
      this.btnOk = new System.Windows.Forms.Button();
      this.grpCopies = new System.Windows.Forms.GroupBox();
      this.lblIncreaseDistance = new System.Windows.Forms.Label();
      this.lblDistance = new System.Windows.Forms.Label();
      this.lblQuantity = new System.Windows.Forms.Label();
      this.numIncreaseDistance = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numQuantity = new Brivelin.CyGUI.Controls.NumericEditor();
      this.btnDefault = new System.Windows.Forms.Button();
      this.grpCopies.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // grpCopies
      // 
      this.grpCopies.Controls.Add(this.lblIncreaseDistance);
      this.grpCopies.Controls.Add(this.lblDistance);
      this.grpCopies.Controls.Add(this.lblQuantity);
      this.grpCopies.Controls.Add(this.numIncreaseDistance);
      this.grpCopies.Controls.Add(this.numDistance);
      this.grpCopies.Controls.Add(this.numQuantity);
      resources.ApplyResources(this.grpCopies, "grpCopies");
      this.grpCopies.Name = "grpCopies";
      this.grpCopies.TabStop = false;
      // 
      // lblIncreaseDistance
      // 
      resources.ApplyResources(this.lblIncreaseDistance, "lblIncreaseDistance");
      this.lblIncreaseDistance.Name = "lblIncreaseDistance";
      // 
      // lblDistance
      // 
      resources.ApplyResources(this.lblDistance, "lblDistance");
      this.lblDistance.Name = "lblDistance";
      // 
      // lblQuantity
      // 
      resources.ApplyResources(this.lblQuantity, "lblQuantity");
      this.lblQuantity.Name = "lblQuantity";
      // 
      // numIncreaseDistance
      // 
      this.numIncreaseDistance.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numIncreaseDistance, "numIncreaseDistance");
      this.numIncreaseDistance.MinValue = -100;
      this.numIncreaseDistance.Name = "numIncreaseDistance";
      this.numIncreaseDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
      this.numIncreaseDistance.ValueChanging += new System.EventHandler(this.numIncreaseDistance_ValueChanging);
      this.numIncreaseDistance.ValueChanged += new System.EventHandler(this.numIncreaseDistance_ValueChanged);
      // 
      // numDistance
      // 
      this.numDistance.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numDistance, "numDistance");
      this.numDistance.MinValue = -100;
      this.numDistance.Name = "numDistance";
      this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
      this.numDistance.ValueChanging += new System.EventHandler(this.numDistance_ValueChanging);
      this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
      // 
      // numQuantity
      // 
      this.numQuantity.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numQuantity, "numQuantity");
      this.numQuantity.MinValue = 1;
      this.numQuantity.Name = "numQuantity";
      this.numQuantity.ValueChanging += new System.EventHandler(this.numQuantity_ValueChanging);
      this.numQuantity.ValueChanged += new System.EventHandler(this.numQuantity_ValueChanged);
      // 
      // btnDefault
      // 
      resources.ApplyResources(this.btnDefault, "btnDefault");
      this.btnDefault.Name = "btnDefault";
      this.btnDefault.Click += new System.EventHandler(this.btnDefaults_Click);
      // 
      // ToolCopyParallelOptionsControl
      // 
      this.Controls.Add(this.btnDefault);
      this.Controls.Add(this.grpCopies);
      this.Controls.Add(this.btnOk);
      this.Name = "ToolCopyParallelOptionsControl";
      resources.ApplyResources(this, "$this");
      this.grpCopies.ResumeLayout(false);
      this.grpCopies.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
