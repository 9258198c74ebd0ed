/*
 * A WinForms property page that edits a solid cylinder node in a CSG tree: its name, radius,
 * height, segment count, three material indices and transformation matrix. The page can be built
 * in two steps: a cheap constructor that reads only size and caption from resources, then
 * PostInitialize, which creates the controls. OnInitDialogPage requires SolidProperties data and
 * fills the material combos. UpdateDialogData then moves values between node and controls in
 * either direction. A shared updatingDialogData flag stops a transfer from starting again while
 * controls are being set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
  //===========================================================================
  // SolidCylinderPropertiesPage
  //===========================================================================

  /// <summary>
  /// A user control for editing the properties of a solid cylinder node.
  /// </summary>
  public class SolidCylinderPropertiesPage : CsgNodeDialogPage
  {
    private System.Windows.Forms.TextBox     txtName;
    private System.Windows.Forms.Label       lblName;
    private Brivelin.CyGUI.Controls.NumericEditor numRadius;
    private System.Windows.Forms.Label       lblRadius;
    private Brivelin.CyGUI.Controls.NumericEditor    numHeight;
    private System.Windows.Forms.Label       lblHeight;
    private System.Windows.Forms.GroupBox    grpParameters;
    private Brivelin.CyGUI.Controls.TransformSelector transformSelector;
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterial;
    private System.Windows.Forms.Label       lblMaterial;
    private System.Windows.Forms.Label       lblTransformation;
    private System.Windows.Forms.Label       lblSegments;
    private Brivelin.CyGUI.Controls.NumericEditor    numSegments;
    private System.Windows.Forms.Label       lblBounds;
    private Brivelin.CyGUI.Controls.BoundsSelector boundsSelector;
    private System.Windows.Forms.Label       lblMaterialBottom;
    private System.Windows.Forms.Label       lblMaterialTop;
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterialBottom;
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterialTop;
    private System.Windows.Forms.GroupBox    grpCommon;

    // Constructors and Destructors ........................................

    #region Constructors and Destructors

    public SolidCylinderPropertiesPage()
    : this (false)
    {}

    /// <summary>
    /// With preInitialize true, no controls are created and only preInitSize and preInitText are
    /// loaded from the resources. Every control field stays null until PostInitialize runs, so that
    /// call must come before any data transfer.
    /// </summary>
    public SolidCylinderPropertiesPage(bool preInitialize)
    {
      if (preInitialize)
      {
        this.preInitialized = true;
        ResourceManager resources = new ResourceManager(typeof(SolidCylinderPropertiesPage));
        this.preInitSize = (Size) resources.GetObject("$this.Size");
        this.preInitText = resources.GetString("$this.Text");
      }
      else
        InitializeComponent();
    }

    #endregion

    // Methods .............................................................

    #region Methods

    public override void PostInitialize()
    {
      // The base handling runs before the controls exist, and InitializeComponent then builds them
      // exactly once for a pre-initialized page.
      base.PostInitialize ();
      InitializeComponent();
    }

    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      // The page's data must be a SolidProperties instance; any other type throws instead of
      // leaving solidProps null.
      this.solidProps = base.Data as SolidProperties;
      if (this.solidProps == null)
        throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");

      // The combos are filled before the base handling runs, so they already hold the material
      // list when a node index is applied to them.
      UpdateMaterialCombos ();

      base.OnInitDialogPage(sender, e);
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // A call made while a transfer is in progress returns at once with the result type's zero
      // value. Setting a control below raises its change event, which could otherwise start a
      // second transfer.
      if (this.updatingDialogData)
        return 0;

      // Transfers work only on a CsgNodeCylinder; any other or missing node gives Failed.
      CsgNodeCylinder node = this.treeNode as CsgNodeCylinder;
      if ((this.solidProps == null) || (node == null))
        return UpdateDialogDataResult.Failed;

      this.updatingDialogData = true;
      try
      {
        // False loads the node into the controls and reports Updated. True writes the controls
        // back into the node and reports Modified.
        if (updateDialogData == false)
        {
          this.txtName.Text                      = node.Name;
          // Each stored index is used as a position in the list that PopulateMaterialComboBox
          // filled for that combo.
          this.cboMaterial.SelectedIndex         = node.MaterialIndex;
          this.cboMaterialTop.SelectedIndex      = node.TopMatIndex;
          this.cboMaterialBottom.SelectedIndex   = node.BottomMatIndex;
          this.transformSelector.TransformationMatrix = node.Transformation;
          this.numRadius.Value                   = node.Radius;
          this.numHeight.Value                   = node.Height;
          this.numSegments.Value                 = node.Segments;
          return UpdateDialogDataResult.Updated;
        }
        else
        {
          node.Name                  = this.txtName.Text;
          // The page's own node label follows the typed name as well, not just the cylinder node.
          this.PageNode.Text         = this.txtName.Text;
          node.MaterialIndex         = this.cboMaterial.SelectedIndex;
          node.TopMatIndex           = this.cboMaterialTop.SelectedIndex;
          node.BottomMatIndex        = this.cboMaterialBottom.SelectedIndex;
          // The node keeps its existing matrix object; only its values are overwritten from the
          // selector.
          node.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
          node.Radius                = this.numRadius.Value;
          node.Height                = this.numHeight.Value;
          // The cast to int drops any fraction; the editor shows no decimals, so whole numbers are
          // expected. Its minimum is 0.001, so the count is kept at the three a round side needs.
          node.Segments              = Math.Max(3, (int) this.numSegments.Value);
          return UpdateDialogDataResult.Modified;
        }
      }
      finally
      {
        // Clearing in finally means a throwing setter cannot leave later transfers blocked.
        this.updatingDialogData = false;
      }
    }

    #endregion

    // Properties ..........................................................

    #region Properties

    public override CsgTreeNode TreeNode
    {
      get { return base.treeNode; }
      set
      {
        // The type check runs after the base setter has already accepted the value.
        base.TreeNode = value;
        CsgNodeCylinder cylinderNode = this.treeNode as CsgNodeCylinder;
        if (cylinderNode == null)
          throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeCylinder'!");
      }
    }

    /// <summary>
    /// Gives the base class this page's own bounds and transform controls to work with.
    /// </summary>
    protected override BoundsSelector BoundsSelector
    {
      get { return this.boundsSelector; }
    }

    protected override TransformSelector TransformSelector
    {
      get { return this.transformSelector; }
    }

    #endregion

    // Methods .............................................................

    #region Methods

    public override void UpdateMaterialCombos()
    {
      // Before OnInitDialogPage has stored solidProps, there is no material source, so nothing is
      // filled.
      if (this.solidProps == null)
        return;

      // While the combos are refilled and reselected, their change events meet the same guard that
      // UpdateDialogData checks.
      this.updatingDialogData = true;
      try
      {
        CsgNodeCylinder node = this.treeNode as CsgNodeCylinder;

        this.solidProps.PopulateMaterialComboBox(cboMaterial);
        // With no cylinder node yet, each combo falls back to its first entry, index 0.
        if (node != null)
          this.cboMaterial.SelectedIndex  = node.MaterialIndex;
        else
          this.cboMaterial.SelectedIndex  = 0;
        
        this.solidProps.PopulateMaterialComboBox(cboMaterialTop);
        if (node != null)
          this.cboMaterialTop.SelectedIndex  = node.TopMatIndex;
        else
          this.cboMaterialTop.SelectedIndex  = 0;
        
        this.solidProps.PopulateMaterialComboBox(cboMaterialBottom);
        if (node != null)
          this.cboMaterialBottom.SelectedIndex  = node.BottomMatIndex;
        else
          this.cboMaterialBottom.SelectedIndex  = 0;
      }
      finally
      {
        // Cleared in finally so a failure while filling the combos does not leave the guard set.
        this.updatingDialogData = false;
      }
    }

    #endregion

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SolidCylinderPropertiesPage));
      this.txtName = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.numRadius = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblRadius = new System.Windows.Forms.Label();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHeight = new System.Windows.Forms.Label();
      this.grpParameters = new System.Windows.Forms.GroupBox();
      this.lblSegments = new System.Windows.Forms.Label();
      this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
      this.grpCommon = new System.Windows.Forms.GroupBox();
      this.lblBounds = new System.Windows.Forms.Label();
      this.boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
      this.lblMaterialBottom = new System.Windows.Forms.Label();
      this.lblMaterialTop = new System.Windows.Forms.Label();
      this.cboMaterialBottom = new Brivelin.CyGUI.Controls.MaterialComboBox();
      this.cboMaterialTop = new Brivelin.CyGUI.Controls.MaterialComboBox();
      this.transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
      this.cboMaterial = new Brivelin.CyGUI.Controls.MaterialComboBox();
      this.lblMaterial = new System.Windows.Forms.Label();
      this.lblTransformation = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      this.grpParameters.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
      this.grpCommon.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // txtName
      // 
      resources.ApplyResources(this.txtName, "txtName");
      this.txtName.Name = "txtName";
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // numRadius
      // 
      this.numRadius.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numRadius, "numRadius");
      this.numRadius.MinValue = 0.001;
      this.numRadius.Name = "numRadius";
      this.numRadius.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblRadius
      // 
      resources.ApplyResources(this.lblRadius, "lblRadius");
      this.lblRadius.Name = "lblRadius";
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.MinValue = 0.001;
      this.numHeight.Name = "numHeight";
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // grpParameters
      // 
      this.grpParameters.Controls.Add(this.lblSegments);
      this.grpParameters.Controls.Add(this.numSegments);
      this.grpParameters.Controls.Add(this.lblHeight);
      this.grpParameters.Controls.Add(this.numHeight);
      this.grpParameters.Controls.Add(this.lblRadius);
      this.grpParameters.Controls.Add(this.numRadius);
      resources.ApplyResources(this.grpParameters, "grpParameters");
      this.grpParameters.Name = "grpParameters";
      this.grpParameters.TabStop = false;
      // 
      // lblSegments
      // 
      resources.ApplyResources(this.lblSegments, "lblSegments");
      this.lblSegments.Name = "lblSegments";
      // 
      // numSegments
      // 
      this.numSegments.BackColor = System.Drawing.Color.Transparent;
      this.numSegments.DecimalPlaces = 0;
      resources.ApplyResources(this.numSegments, "numSegments");
      this.numSegments.MinValue = 0.001;
      this.numSegments.Name = "numSegments";
      // 
      // grpCommon
      // 
      this.grpCommon.Controls.Add(this.lblBounds);
      this.grpCommon.Controls.Add(this.boundsSelector);
      this.grpCommon.Controls.Add(this.lblMaterialBottom);
      this.grpCommon.Controls.Add(this.lblMaterialTop);
      this.grpCommon.Controls.Add(this.cboMaterialBottom);
      this.grpCommon.Controls.Add(this.cboMaterialTop);
      this.grpCommon.Controls.Add(this.transformSelector);
      this.grpCommon.Controls.Add(this.cboMaterial);
      this.grpCommon.Controls.Add(this.lblMaterial);
      this.grpCommon.Controls.Add(this.lblTransformation);
      this.grpCommon.Controls.Add(this.txtName);
      this.grpCommon.Controls.Add(this.lblName);
      resources.ApplyResources(this.grpCommon, "grpCommon");
      this.grpCommon.Name = "grpCommon";
      this.grpCommon.TabStop = false;
      // 
      // lblBounds
      // 
      resources.ApplyResources(this.lblBounds, "lblBounds");
      this.lblBounds.Name = "lblBounds";
      // 
      // boundsSelector
      // 
      resources.ApplyResources(this.boundsSelector, "boundsSelector");
      this.boundsSelector.Name = "boundsSelector";
      this.boundsSelector.SplitButton = false;
      this.boundsSelector.UseVisualStyleBackColor = true;
      // 
      // lblMaterialBottom
      // 
      resources.ApplyResources(this.lblMaterialBottom, "lblMaterialBottom");
      this.lblMaterialBottom.Name = "lblMaterialBottom";
      // 
      // lblMaterialTop
      // 
      resources.ApplyResources(this.lblMaterialTop, "lblMaterialTop");
      this.lblMaterialTop.Name = "lblMaterialTop";
      // 
      // cboMaterialBottom
      // 
      this.cboMaterialBottom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.cboMaterialBottom.DropDownHeight = 274;
      this.cboMaterialBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboMaterialBottom.DropDownWidth = 180;
      resources.ApplyResources(this.cboMaterialBottom, "cboMaterialBottom");
      this.cboMaterialBottom.Name = "cboMaterialBottom";
      // 
      // cboMaterialTop
      // 
      this.cboMaterialTop.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.cboMaterialTop.DropDownHeight = 274;
      this.cboMaterialTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboMaterialTop.DropDownWidth = 180;
      resources.ApplyResources(this.cboMaterialTop, "cboMaterialTop");
      this.cboMaterialTop.Name = "cboMaterialTop";
      // 
      // transformSelector
      // 
      resources.ApplyResources(this.transformSelector, "transformSelector");
      this.transformSelector.Name = "transformSelector";
      this.transformSelector.SplitButton = false;
      this.transformSelector.UseVisualStyleBackColor = true;
      // 
      // cboMaterial
      // 
      this.cboMaterial.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.cboMaterial.DropDownHeight = 274;
      this.cboMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboMaterial.DropDownWidth = 180;
      resources.ApplyResources(this.cboMaterial, "cboMaterial");
      this.cboMaterial.Name = "cboMaterial";
      // 
      // lblMaterial
      // 
      resources.ApplyResources(this.lblMaterial, "lblMaterial");
      this.lblMaterial.Name = "lblMaterial";
      // 
      // lblTransformation
      // 
      resources.ApplyResources(this.lblTransformation, "lblTransformation");
      this.lblTransformation.Name = "lblTransformation";
      // 
      // SolidCylinderPropertiesPage
      // 
      this.Controls.Add(this.grpParameters);
      this.Controls.Add(this.grpCommon);
      this.Name = "SolidCylinderPropertiesPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      this.grpParameters.ResumeLayout(false);
      this.grpParameters.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
      this.grpCommon.ResumeLayout(false);
      this.grpCommon.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      // A changed control hands its value to the node at once (as the box page of the solid
      // construction does); the dialog's OK takes the data as the page left it.
      this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numRadius.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numHeight.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numSegments.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterialTop.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterialBottom.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(this.OnVisualParamChanged);
      this.boundsSelector.BoundsChanged += new System.EventHandler(this.OnBoundsChanged);

    }
    #endregion
  }
}
