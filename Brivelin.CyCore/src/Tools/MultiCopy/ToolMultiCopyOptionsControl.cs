/*
 * Shows a ToolMultiCopyOptions object in editors and writes each edit back into it. The
 * constructor builds the controls, stores the options and then runs InitControl. InitControl
 * removes the directions and planes the permission flags forbid, calls ApplyPermissions, and loads
 * every value while _initializing is set. After that, each change handler copies one control's
 * value into the options and calls UpdateForm, which asks the parent ToolMultiCopy to update its
 * cursor. The OK button finishes the parent tool, and the default button stores the options as
 * defaults in the tool's configuration category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using static Brivelin.CyMath.Util;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Tools.MultiCopy
{
  /// <summary>
  /// MultiCopy-Optionsfenster.
  /// </summary>
  public class ToolMultiCopyOptionsControl : ToolOptionsControl
  {
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnDefault;
    private System.Windows.Forms.GroupBox grpCopies;
    private System.Windows.Forms.Label lblIncreaseDistance;
    private System.Windows.Forms.Label lblDistance;
    private System.Windows.Forms.Label lblIncreaseRotateZ;
    private Brivelin.CyGUI.Controls.NumericEditor numIncreaseRotateZ;
    private System.Windows.Forms.Label lblQuantity;
    private Brivelin.CyGUI.Controls.NumericEditor numIncreaseDistance;
    private Brivelin.CyGUI.Controls.NumericEditor numDistance;
    private Brivelin.CyGUI.Controls.NumericEditor numQuantity;
    private System.Windows.Forms.CheckBox chkUseClearance;
    private System.Windows.Forms.GroupBox grpDirection;
    private Brivelin.CyGUI.Controls.NumericEditor numDirectionAngle;
    private Infragistics.Win.UltraWinEditors.UltraOptionSet optPlane;
    private Infragistics.Win.UltraWinEditors.UltraOptionSet optDirection;
    private System.Windows.Forms.Label lblIncreaseAngle;
    private Brivelin.CyGUI.Controls.NumericEditor numIncreaseAngle;
    /// <summary>
    /// True only inside InitControl, between removing the forbidden items and loading the last
    /// value; every change handler checks it first.
    /// </summary>
    private bool _initializing;
    private System.Windows.Forms.Label lblIncreaseLevel;
    private Brivelin.CyGUI.Controls.NumericEditor numIncreaseLevel;
    /// <summary>
    /// Shared with the parent tool: the handlers write into this same object instead of into a
    /// copy.
    /// </summary>
    private readonly ToolMultiCopyOptions _options;

    /// <summary>
    /// Erzeugt eine neue Instanz.
    /// </summary>
    public ToolMultiCopyOptionsControl()
      : this(null, null)
    {
    }

    /// <summary>
    /// Erzeugt eine neue Instanz.
    /// </summary>
    /// <param name="parentTool">Das Tool, zu dem dieses Dialogfenster ge&#246;rt.</param>
    /// <param name="options">Die zu editierenden Eigenschaften.</param>
    public ToolMultiCopyOptionsControl(ToolMultiCopy parentTool, ToolMultiCopyOptions options)
      : base(parentTool)
    {
      // The option items must exist before InitControl can remove the forbidden ones.
      this.InitializeComponent();

      // Assigned before InitControl, which reads it.
      this._options = options;

      // InitControl runs last because it needs both the built option items and the stored options.
      this.InitControl();
    }

    /// <summary>
    /// Null when the parent tool is not a ToolMultiCopy.
    /// </summary>
    private ToolMultiCopy ParentMultiCopyTool
    {
      get
      {
        return this.ParentTool as ToolMultiCopy;
      }
    }

    private void InitControl()
    {
      // Without options, such as through the parameterless constructor, the controls keep their
      // designer values and every handler returns early.
      if (this._options == null)
      {
        return;
      }

      // Set while the controls are filled from the options, so the change handlers return early
      // instead of writing every loaded value back and refreshing the cursor once per field.
      this._initializing = true;

      // Auswahlm&#246;glichkeiten anpassen
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.Direction0))
      {
        // Items are found by DataValue, not by position, so removing one item does not change
        // which enum value the later indices 1 to 4 refer to.
        this.RemoveOption(this.optDirection, 0);
      }
      // Each direction flag is paired with the DataValue of one item in optDirection: 0, 1, 2 and
      // 3 for the fixed directions and 4 for the free angle.
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.Direction90))
      {
        this.RemoveOption(this.optDirection, 1);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.Direction180))
      {
        this.RemoveOption(this.optDirection, 2);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.Direction270))
      {
        this.RemoveOption(this.optDirection, 3);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.DirectionAngle))
      {
        this.RemoveOption(this.optDirection, 4);
      }
      // Plane items are removed by the DataValue 0 to 3 paired here with XY, XZ, YZ and Self.
      // optPlane.Value is later set to the same kind of int, cast from the options' PlaneType.
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.PlaneXY))
      {
        this.RemoveOption(this.optPlane, 0);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.PlaneXZ))
      {
        this.RemoveOption(this.optPlane, 1);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.PlaneYZ))
      {
        this.RemoveOption(this.optPlane, 2);
      }
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.PlaneSelf))
      {
        this.RemoveOption(this.optPlane, 3);
      }
      // This is enabled by the permission flag alone, whatever direction is selected.
      if (!FlagSet.AllFlagsSet(this._options.Permissions, MultiCopyPermissionFlags.DirectionIncreaseAngle))
      {
        this.numIncreaseAngle.Enabled = false;
      }
      else
      {
        this.numIncreaseAngle.Enabled = true;
      }

      // Runs after the forbidden items are removed and before any value is read from the options.
      // The controls then show the options as they stand after the permissions are applied.
      this._options.ApplyPermissions();

      // Werte auf Dialogfenster &#252;bertragen
      this.numQuantity.Value = this._options.NumberOfCopies;
      this.numDistance.Value = this._options.Distance;
      this.chkUseClearance.Checked = this._options.UseClearance;
      this.numIncreaseDistance.Value = this._options.IncreaseDistance;
      this.numIncreaseLevel.Value = this._options.IncreaseLevel;
      this.numIncreaseRotateZ.Value = this._options.IncreaseRotateZ;
      // The option sets hold enum values cast to int as DataValue, and that matches the int items
      // 0 to 3 built in InitializeComponent.
      this.optPlane.Value = (int)this._options.Plane;
      this.optDirection.Value = (int)this._options.Direction;
      // The editor is loaded from Angle, while its change handlers write to UserAngle.
      this.numDirectionAngle.Value = this._options.Angle;
      this.numIncreaseAngle.Value = this._options.IncreaseAngle;
      // Called here because the handler that normally calls it is suppressed while initializing.
      this.UpdateOptions();

      // Cleared only after all values are loaded, so later edits by the user reach the options
      // again.
      this._initializing = false;
    }

    /// <summary>
    /// Returns null when the direction's item was removed for lack of permission.
    /// </summary>
    private ValueListItem GetDirectionOption(MultiCopyDirectionType direction)
    {
      // Equals on a boxed DataValue matches only when that value is an int of the same number.
      // InitializeComponent stores ints, so a match is found whenever the item is still present.
      foreach (ValueListItem item in this.optDirection.Items)
      {
        if (item.DataValue.Equals((int)direction))
        {
          return item;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns null when the plane's item was removed for lack of permission.
    /// </summary>
    private ValueListItem GetPlaneOption(PlaneType plane)
    {
      foreach (ValueListItem item in this.optPlane.Items)
      {
        if (item.DataValue.Equals((int)plane))
        {
          return item;
        }
      }

      return null;
    }

    /// <summary>
    /// A null set or a value with no item does nothing, and only the first matching item is
    /// removed.
    /// </summary>
    private void RemoveOption(UltraOptionSet optionSet, int value)
    {
      if (optionSet == null)
      {
        return;
      }

      // The item is removed only after the loop ends, so the Items collection is not changed while
      // it is being enumerated.
      ValueListItem option = null;

      foreach (ValueListItem item in optionSet.Items)
      {
        if (item.DataValue.Equals(value))
        {
          option = item;
          break;
        }
      }

      if (option != null)
      {
        optionSet.Items.Remove(option);
      }
    }

    private void UpdateOptions()
    {
      // The angle editor is editable only while the direction is DirectionAngle. This is
      // independent of the increase angle editor, which follows its permission flag.
      this.numDirectionAngle.Enabled = (this._options.Direction == MultiCopyDirectionType.DirectionAngle);
    }

    /// <summary>
    /// Each handler calls this after it writes the options, so the cursor shows the new value at
    /// once. The typed constructor parameter supplies the ToolMultiCopy that the cast expects.
    /// </summary>
    private void UpdateForm()
    {
      this.ParentMultiCopyTool.UpdateCursor();
    }

    /// <summary>
    /// Does nothing when the control has no parent tool.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      if (this.ParentTool != null)
      {
        this.ParentTool.Finish(false);
      }
    }

    /// <summary>
    /// Only the options object takes part here. The category name comes from the parent tool, so
    /// each tool keeps its own stored defaults.
    /// </summary>
    private void btnDefault_Click(object sender, EventArgs e)
    {
      // If no category is returned, no defaults are written.
      CyConfigCategory cat = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Application, this.ParentTool), true];

      if (cat != null)
      {
        // Only the options object writes the defaults. The controls are not read here, so unsaved
        // editor text is not included.
        this._options.WriteDefaults(new CyDialogDefaultsEventArgs(cat));
      }
    }

    /// <summary>
    /// ValueChanging and ValueChanged both write the value, so the preview follows the editor while
    /// the value changes and again when it is committed.
    /// </summary>
    private void numQuantity_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      // The cast to int drops any fractional part, for example 3.7 becomes 3. The editor limits
      // the value to 1 to 1000.
      this._options.NumberOfCopies = (int)this.numQuantity.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// Same work as numQuantity_ValueChanging. Writing the same number again when the edit is
    /// committed leaves the options unchanged.
    /// </summary>
    private void numQuantity_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.NumberOfCopies = (int)this.numQuantity.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// Distance takes the editor value without a cast, and the editor's MaxValue limits it to 1000.
    /// </summary>
    private void numDistance_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.Distance = this.numDistance.Value;

      this.UpdateForm();
    }

    private void numDistance_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.Distance = this.numDistance.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// A checkbox raises only CheckedChanged, so each toggle gives one write and one cursor update.
    /// </summary>
    private void chkUseClearance_CheckedChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.UseClearance = this.chkUseClearance.Checked;

      this.UpdateForm();
    }

    /// <summary>
    /// The editor's MinValue is -100, so a negative increase can arrive here as well as a positive
    /// one.
    /// </summary>
    private void numIncreaseDistance_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseDistance = this.numIncreaseDistance.Value;

      this.UpdateForm();
    }

    private void numIncreaseDistance_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseDistance = this.numIncreaseDistance.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// Like the distance increase, this is a length value that may be as low as -100.
    /// </summary>
    private void numIncreaseLevel_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseLevel = this.numIncreaseLevel.Value;

      this.UpdateForm();
    }

    private void numIncreaseLevel_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseLevel = this.numIncreaseLevel.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// The editor limits this angle to ±6.283185307179586, that is ±2π, or one full turn either
    /// way.
    /// </summary>
    private void numIncreaseRotateZ_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseRotateZ = this.numIncreaseRotateZ.Value;

      this.UpdateForm();
    }

    private void numIncreaseRotateZ_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseRotateZ = this.numIncreaseRotateZ.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// The selected item's int DataValue is unboxed straight to PlaneType. For example, the item
    /// with DataValue 2 sets the PlaneType whose value is 2.
    /// </summary>
    private void optPlane_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.Plane = (PlaneType)this.optPlane.Value;

      this.UpdateForm();
    }

    private void optDirection_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.Direction = (MultiCopyDirectionType)this.optDirection.Value;
      // Must follow the assignment above, because UpdateOptions reads the new direction from the
      // options rather than from the control.
      this.UpdateOptions();

      this.UpdateForm();
    }

    /// <summary>
    /// numDirectionAngle is enabled only while the direction is DirectionAngle, so the user can
    /// change UserAngle only in that mode.
    /// </summary>
    private void numDirectionAngle_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.UserAngle = this.numDirectionAngle.Value;

      this.UpdateForm();
    }

    private void numDirectionAngle_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.UserAngle = this.numDirectionAngle.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// Also limited to ±2π. Whether the user can edit it at all depends on DirectionIncreaseAngle,
    /// set in InitControl.
    /// </summary>
    private void numIncreaseAngle_ValueChanging(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseAngle = this.numIncreaseAngle.Value;

      this.UpdateForm();
    }

    private void numIncreaseAngle_ValueChanged(object sender, EventArgs e)
    {
      if (this._initializing || this._options == null)
      {
        return;
      }

      this._options.IncreaseAngle = this.numIncreaseAngle.Value;

      this.UpdateForm();
    }

    /// <summary>
    /// The handlers are wired up here, while _options is still null. Any change event raised while
    /// resources are applied therefore returns early, before InitControl loads the real values. The
    /// direction items get the ints 0 to 4 and the plane items 0 to 3 as DataValue, which the
    /// lookups and casts above depend on.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolMultiCopyOptionsControl));
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
      this.btnOk = new System.Windows.Forms.Button();
      this.grpCopies = new System.Windows.Forms.GroupBox();
      this.lblIncreaseLevel = new System.Windows.Forms.Label();
      this.numIncreaseLevel = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblIncreaseRotateZ = new System.Windows.Forms.Label();
      this.numIncreaseRotateZ = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkUseClearance = new System.Windows.Forms.CheckBox();
      this.lblIncreaseDistance = new System.Windows.Forms.Label();
      this.lblDistance = new System.Windows.Forms.Label();
      this.lblQuantity = new System.Windows.Forms.Label();
      this.numIncreaseDistance = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numQuantity = new Brivelin.CyGUI.Controls.NumericEditor();
      this.grpDirection = new System.Windows.Forms.GroupBox();
      this.lblIncreaseAngle = new System.Windows.Forms.Label();
      this.numIncreaseAngle = new Brivelin.CyGUI.Controls.NumericEditor();
      this.optDirection = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      this.optPlane = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      this.numDirectionAngle = new Brivelin.CyGUI.Controls.NumericEditor();
      this.btnDefault = new System.Windows.Forms.Button();
      this.grpCopies.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseLevel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseRotateZ)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).BeginInit();
      this.grpDirection.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseAngle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.optDirection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.optPlane)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDirectionAngle)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // grpCopies
      // 
      this.grpCopies.Controls.Add(this.lblIncreaseLevel);
      this.grpCopies.Controls.Add(this.numIncreaseLevel);
      this.grpCopies.Controls.Add(this.lblIncreaseRotateZ);
      this.grpCopies.Controls.Add(this.numIncreaseRotateZ);
      this.grpCopies.Controls.Add(this.chkUseClearance);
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
      // lblIncreaseLevel
      // 
      resources.ApplyResources(this.lblIncreaseLevel, "lblIncreaseLevel");
      this.lblIncreaseLevel.Name = "lblIncreaseLevel";
      // 
      // numIncreaseLevel
      // 
      this.numIncreaseLevel.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numIncreaseLevel, "numIncreaseLevel");
      this.numIncreaseLevel.MinValue = -100D;
      this.numIncreaseLevel.Name = "numIncreaseLevel";
      this.numIncreaseLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      this.numIncreaseLevel.ValueChanging += new System.EventHandler(this.numIncreaseLevel_ValueChanging);
      this.numIncreaseLevel.ValueChanged += new System.EventHandler(this.numIncreaseLevel_ValueChanged);
      // 
      // lblIncreaseRotateZ
      // 
      resources.ApplyResources(this.lblIncreaseRotateZ, "lblIncreaseRotateZ");
      this.lblIncreaseRotateZ.Name = "lblIncreaseRotateZ";
      // 
      // numIncreaseRotateZ
      // 
      this.numIncreaseRotateZ.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numIncreaseRotateZ, "numIncreaseRotateZ");
      this.numIncreaseRotateZ.MaxValue = 6.283185307179586D;
      this.numIncreaseRotateZ.MinValue = -6.283185307179586D;
      this.numIncreaseRotateZ.Name = "numIncreaseRotateZ";
      this.numIncreaseRotateZ.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
      this.numIncreaseRotateZ.ValueChanging += new System.EventHandler(this.numIncreaseRotateZ_ValueChanging);
      this.numIncreaseRotateZ.ValueChanged += new System.EventHandler(this.numIncreaseRotateZ_ValueChanged);
      // 
      // chkUseClearance
      // 
      resources.ApplyResources(this.chkUseClearance, "chkUseClearance");
      this.chkUseClearance.Name = "chkUseClearance";
      this.chkUseClearance.UseVisualStyleBackColor = true;
      this.chkUseClearance.CheckedChanged += new System.EventHandler(this.chkUseClearance_CheckedChanged);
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
      this.numIncreaseDistance.MinValue = -100D;
      this.numIncreaseDistance.Name = "numIncreaseDistance";
      this.numIncreaseDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      this.numIncreaseDistance.ValueChanging += new System.EventHandler(this.numIncreaseDistance_ValueChanging);
      this.numIncreaseDistance.ValueChanged += new System.EventHandler(this.numIncreaseDistance_ValueChanged);
      // 
      // numDistance
      // 
      this.numDistance.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numDistance, "numDistance");
      this.numDistance.MaxValue = 1000D;
      this.numDistance.Name = "numDistance";
      this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      this.numDistance.ValueChanging += new System.EventHandler(this.numDistance_ValueChanging);
      this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
      // 
      // numQuantity
      // 
      this.numQuantity.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numQuantity, "numQuantity");
      this.numQuantity.MaxValue = 1000D;
      this.numQuantity.MinValue = 1D;
      this.numQuantity.Name = "numQuantity";
      this.numQuantity.ValueChanging += new System.EventHandler(this.numQuantity_ValueChanging);
      this.numQuantity.ValueChanged += new System.EventHandler(this.numQuantity_ValueChanged);
      // 
      // grpDirection
      // 
      this.grpDirection.Controls.Add(this.lblIncreaseAngle);
      this.grpDirection.Controls.Add(this.numIncreaseAngle);
      this.grpDirection.Controls.Add(this.optDirection);
      this.grpDirection.Controls.Add(this.optPlane);
      this.grpDirection.Controls.Add(this.numDirectionAngle);
      resources.ApplyResources(this.grpDirection, "grpDirection");
      this.grpDirection.Name = "grpDirection";
      this.grpDirection.TabStop = false;
      // 
      // lblIncreaseAngle
      // 
      resources.ApplyResources(this.lblIncreaseAngle, "lblIncreaseAngle");
      this.lblIncreaseAngle.Name = "lblIncreaseAngle";
      // 
      // numIncreaseAngle
      // 
      this.numIncreaseAngle.BackColor = System.Drawing.Color.Transparent;
      this.numIncreaseAngle.LabelWidth = 24;
      resources.ApplyResources(this.numIncreaseAngle, "numIncreaseAngle");
      this.numIncreaseAngle.MaxValue = 6.283185307179586D;
      this.numIncreaseAngle.MinValue = -6.283185307179586D;
      this.numIncreaseAngle.Name = "numIncreaseAngle";
      this.numIncreaseAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
      this.numIncreaseAngle.ValueChanging += new System.EventHandler(this.numIncreaseAngle_ValueChanging);
      this.numIncreaseAngle.ValueChanged += new System.EventHandler(this.numIncreaseAngle_ValueChanged);
      // 
      // optDirection
      // 
      this.optDirection.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      valueListItem1.DataValue = 0;
      resources.ApplyResources(valueListItem1, "valueListItem1");
      valueListItem2.DataValue = 1;
      resources.ApplyResources(valueListItem2, "valueListItem2");
      valueListItem3.DataValue = 2;
      resources.ApplyResources(valueListItem3, "valueListItem3");
      valueListItem4.DataValue = 3;
      resources.ApplyResources(valueListItem4, "valueListItem4");
      valueListItem5.DataValue = 4;
      resources.ApplyResources(valueListItem5, "valueListItem5");
      this.optDirection.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
      this.optDirection.ItemSpacingVertical = 4;
      resources.ApplyResources(this.optDirection, "optDirection");
      this.optDirection.Name = "optDirection";
      this.optDirection.ValueChanged += new System.EventHandler(this.optDirection_ValueChanged);
      // 
      // optPlane
      // 
      this.optPlane.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      valueListItem6.DataValue = 0;
      resources.ApplyResources(valueListItem6, "valueListItem6");
      valueListItem7.DataValue = 1;
      resources.ApplyResources(valueListItem7, "valueListItem7");
      valueListItem8.DataValue = 2;
      resources.ApplyResources(valueListItem8, "valueListItem8");
      valueListItem9.DataValue = 3;
      resources.ApplyResources(valueListItem9, "valueListItem9");
      this.optPlane.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9});
      this.optPlane.ItemSpacingVertical = 2;
      resources.ApplyResources(this.optPlane, "optPlane");
      this.optPlane.Name = "optPlane";
      this.optPlane.ValueChanged += new System.EventHandler(this.optPlane_ValueChanged);
      // 
      // numDirectionAngle
      // 
      this.numDirectionAngle.BackColor = System.Drawing.Color.Transparent;
      this.numDirectionAngle.LabelWidth = 24;
      resources.ApplyResources(this.numDirectionAngle, "numDirectionAngle");
      this.numDirectionAngle.MaxValue = 6.283185307179586D;
      this.numDirectionAngle.MinValue = -6.283185307179586D;
      this.numDirectionAngle.Name = "numDirectionAngle";
      this.numDirectionAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
      this.numDirectionAngle.ValueChanging += new System.EventHandler(this.numDirectionAngle_ValueChanging);
      this.numDirectionAngle.ValueChanged += new System.EventHandler(this.numDirectionAngle_ValueChanged);
      // 
      // btnDefault
      // 
      resources.ApplyResources(this.btnDefault, "btnDefault");
      this.btnDefault.Name = "btnDefault";
      this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
      // 
      // ToolMultiCopyOptionsControl
      // 
      this.Controls.Add(this.btnDefault);
      this.Controls.Add(this.grpDirection);
      this.Controls.Add(this.grpCopies);
      this.Controls.Add(this.btnOk);
      this.Name = "ToolMultiCopyOptionsControl";
      resources.ApplyResources(this, "$this");
      this.grpCopies.ResumeLayout(false);
      this.grpCopies.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseLevel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseRotateZ)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).EndInit();
      this.grpDirection.ResumeLayout(false);
      this.grpDirection.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numIncreaseAngle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.optDirection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.optPlane)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDirectionAngle)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
