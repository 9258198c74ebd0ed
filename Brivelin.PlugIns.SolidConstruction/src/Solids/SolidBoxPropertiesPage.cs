/*
 * Edits a box-shaped CSG node on a dialog page: its name, three material indices, a
 * transformation, and width, depth and height. The page either builds its controls at construction
 * or, when pre-initialized, only reads its size and caption from resources and builds them in
 * PostInitialize. OnInitDialogPage takes the SolidProperties from the base data, fills the
 * material combos from it, then calls the base handler. UpdateDialogData moves values between the
 * controls and the node in either direction. The shared updatingDialogData flag keeps change
 * events raised during a transfer or a combo refill from starting another transfer.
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
  // SolidBoxPropertiesPage
  //===========================================================================

  /// <summary>
  /// A user control for editing the properties of a solid box node.
  /// </summary>
  public class SolidBoxPropertiesPage : CsgNodeDialogPage
  {
    /// <summary>
    /// Its text goes both to the node name and to the page tree entry caption when values are
    /// written back.
    /// </summary>
    private System.Windows.Forms.TextBox        txtName;
    private System.Windows.Forms.Label          lblName;
    /// <summary>
    /// The three size editors are set in InitializeComponent as length values with a minimum of
    /// 0.001.
    /// </summary>
    private Brivelin.CyGUI.Controls.NumericEditor numWidth;
    private System.Windows.Forms.Label          lblWidth;
    private Brivelin.CyGUI.Controls.NumericEditor numDepth;
    private System.Windows.Forms.Label          lblDepth;
    private Brivelin.CyGUI.Controls.NumericEditor numHeight;
    private System.Windows.Forms.Label          lblHeight;
    private System.Windows.Forms.GroupBox       grpParameters;
    private Brivelin.CyGUI.Controls.TransformSelector transformSelector;
    /// <summary>
    /// The three material combos are filled from solidProps, and each SelectedIndex is stored
    /// directly as the matching node index.
    /// </summary>
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterial;
    private System.Windows.Forms.Label       lblMaterial;
    private System.Windows.Forms.Label       lblTransformation;
    private System.Windows.Forms.Label       lblBounds;
    /// <summary>
    /// The base class reaches this selector through the BoundsSelector override, and its
    /// BoundsChanged event goes to the base OnBoundsChanged handler.
    /// </summary>
    private Brivelin.CyGUI.Controls.BoundsSelector boundsSelector;
    private System.Windows.Forms.Label       lblMaterialBottom;
    private System.Windows.Forms.Label       lblMaterialTop;
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterialBottom;
    private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterialTop;
    private System.Windows.Forms.GroupBox grpCommon;

    // Constructors and Destructors ........................................

    #region Constructors and Destructors

    public SolidBoxPropertiesPage()
    : this (false)
    {}

    /// <summary>
    /// With preInitialize true, only size and caption come from resources; PostInitialize must be
    /// called later to build the controls.
    /// </summary>
    public SolidBoxPropertiesPage(bool preInitialize)
    {
      if (preInitialize)
      {
        // No child controls exist on this path, so every control field stays null until
        // PostInitialize runs.
        this.preInitialized = true;
        ResourceManager resources = new ResourceManager(typeof(SolidBoxPropertiesPage));
        // GetObject returns object, so a missing "$this.Size" resource gives null and the unboxing
        // cast throws.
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
      // Base pre-initialization work runs before the controls are created.
      base.PostInitialize ();
      InitializeComponent();
    }

    /// <summary>
    /// Data must be a SolidProperties or this throws; the material combos are filled before the
    /// base handler runs, so indices set from the node land in populated lists.
    /// </summary>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      // The as cast gives null both for a null Data and for any other type, and both cases end in
      // the exception.
      this.solidProps = base.Data as SolidProperties;
      if (this.solidProps == null)
        throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");

      UpdateMaterialCombos ();

      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// Results are 0 when a transfer is already running, Failed without SolidProperties or a box
    /// node, Updated after loading the controls, and Modified after writing to the node.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Returning 0 while a transfer is running stops change events raised by the control
      // assignments from starting a nested transfer.
      if (this.updatingDialogData)
        return 0;

      // The TreeNode setter only accepts box nodes, so a null here normally means no node has been
      // assigned yet.
      CsgNodeBox node = this.treeNode as CsgNodeBox;
      if ((this.solidProps == null) || (node == null))
        return UpdateDialogDataResult.Failed;

      // The flag covers the whole transfer and is cleared in finally even if a setter throws.
      this.updatingDialogData = true;
      try
      {
        // False loads the controls from the node; true writes the controls back to the node.
        if (updateDialogData == false)
        {
          this.txtName.Text                       = node.Name;
          // WinForms rejects a SelectedIndex below -1 or past the list end, so a node index
          // outside the filled list throws here, and the finally block still clears the flag.
          this.cboMaterial.SelectedIndex          = node.MaterialIndex;
          this.cboMaterialTop.SelectedIndex       = node.TopMatIndex;
          this.cboMaterialBottom.SelectedIndex    = node.BottomMatIndex;
          // The node's matrix object is passed to the selector as is, while the write path copies
          // values back into it.
          this.transformSelector.TransformationMatrix  = node.Transformation;
          this.numWidth.Value                     = node.Width;
          this.numDepth.Value                     = node.Depth;
          this.numHeight.Value                    = node.Height;
          return UpdateDialogDataResult.Updated;
        }
        else
        {
          node.Name                  = this.txtName.Text;
          // The tree entry caption is kept equal to the node name.
          this.PageNode.Text         = this.txtName.Text;
          // A combo with no selection reports -1, and that value is stored in the node unchanged.
          node.MaterialIndex         = this.cboMaterial.SelectedIndex;
          node.TopMatIndex           = this.cboMaterialTop.SelectedIndex;
          node.BottomMatIndex        = this.cboMaterialBottom.SelectedIndex;
          // Values are copied into the node's existing matrix instead of replacing its reference.
          node.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
          node.Width                 = this.numWidth.Value;
          node.Depth                 = this.numDepth.Value;
          node.Height                = this.numHeight.Value;
          return UpdateDialogDataResult.Modified;
        }
      }
      finally
      {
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
        // The base setter stores the value before the type check, so a non-box node is already
        // stored when the exception is thrown.
        base.TreeNode = value;
        CsgNodeBox boxNode = this.treeNode as CsgNodeBox;
        if (boxNode == null)
          throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeBox'!");
      }
    }

    /// <summary>
    /// These two overrides return null while the page is pre-initialized and PostInitialize has not
    /// built the controls.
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
      // Before OnInitDialogPage has stored SolidProperties, nothing is filled, and the combos keep
      // whatever they held.
      if (this.solidProps == null)
        return;

      // Combo filling and selection raise change events; this flag makes UpdateDialogData skip
      // them.
      this.updatingDialogData = true;
      try
      {
        // The node is null until TreeNode has been set, which selects the index-0 fallback below.
        CsgNodeBox node = this.treeNode as CsgNodeBox;

        // Each combo is filled by its own call, and its selection is then set from the matching
        // node index.
        this.solidProps.PopulateMaterialComboBox(cboMaterial);
        // With no node yet, index 0 is selected so each combo always ends up with a selection.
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
        // Cleared even if filling or selecting throws, so later change events are not ignored for
        // good.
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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SolidBoxPropertiesPage));
      this.txtName = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblWidth = new System.Windows.Forms.Label();
      this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblDepth = new System.Windows.Forms.Label();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHeight = new System.Windows.Forms.Label();
      this.grpParameters = new System.Windows.Forms.GroupBox();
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
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      this.grpParameters.SuspendLayout();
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
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.MinValue = 0.001;
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // numDepth
      // 
      this.numDepth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numDepth, "numDepth");
      this.numDepth.MinValue = 0.001;
      this.numDepth.Name = "numDepth";
      this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblDepth
      // 
      resources.ApplyResources(this.lblDepth, "lblDepth");
      this.lblDepth.Name = "lblDepth";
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
      this.grpParameters.Controls.Add(this.lblHeight);
      this.grpParameters.Controls.Add(this.numHeight);
      this.grpParameters.Controls.Add(this.lblDepth);
      this.grpParameters.Controls.Add(this.numDepth);
      this.grpParameters.Controls.Add(this.lblWidth);
      this.grpParameters.Controls.Add(this.numWidth);
      resources.ApplyResources(this.grpParameters, "grpParameters");
      this.grpParameters.Name = "grpParameters";
      this.grpParameters.TabStop = false;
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
      // SolidBoxPropertiesPage
      // 
      this.Controls.Add(this.grpParameters);
      this.Controls.Add(this.grpCommon);
      this.Name = "SolidBoxPropertiesPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      this.grpParameters.ResumeLayout(false);
      this.grpParameters.PerformLayout();
      this.grpCommon.ResumeLayout(false);
      this.grpCommon.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      // A changed control hands its value to the node at once (as the cylinder page does);
      // the dialog's OK takes the data as the page left it.
      this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numWidth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numDepth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.numHeight.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterialTop.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.cboMaterialBottom.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
      this.transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(this.OnVisualParamChanged);
      this.boundsSelector.BoundsChanged += new System.EventHandler(this.OnBoundsChanged);

    }
    #endregion
  }
}
