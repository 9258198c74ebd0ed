/*
 * Edits a wedge node of a solid-construction tree on a properties-dialog page: its name, three
 * material indices (main, top and bottom), transformation, width, depth and height.
 * UpdateDialogData copies these between the node and the controls in either direction, and the
 * shared updatingDialogData flag blocks re-entry from control change events. The pre-initialising
 * constructor reads only the size and title from resources and leaves building the controls to
 * PostInitialize. OnInitDialogPage binds solidProps and fills the three material lists; until then
 * UpdateDialogData returns Failed and UpdateMaterialCombos does nothing.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CySolid.Csg;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{

   /// <summary>
   /// This page handles the atributes of a 'CsgNodeWedge'
   /// </summary>
   public class SolidWedgePropertiesPage : CsgNodeDialogPage
   {
      /// <summary>
      /// default constructor
      /// </summary>
      public SolidWedgePropertiesPage()
         : this(false) { }

      public SolidWedgePropertiesPage(bool preInitialize)
      {
         // With preInitialize true no control is created, so every control field stays null until
         // PostInitialize runs; only preInitSize and preInitText are filled, from the same
         // resources that InitializeComponent applies.
         if (preInitialize) { // Call to initialize the strings and size required by the PropertiesDialog
            preInitialized = true;
            System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(SolidWedgePropertiesPage));
            preInitSize = (System.Drawing.Size)res.GetObject("$this.Size");
            preInitText = res.GetString("$this.Text");
         }
         else {   // Normal intialisation
            InitializeComponent();
         }
      }

      /// <summary>
      /// Calls the 'InitializeComponent' function to complete the initialization after 'PreInitialzation'
      /// </summary>
      public override void PostInitialize()
      {
         base.PostInitialize();
         // Meant for pages built with preInitialize true; the default constructor has already run
         // InitializeComponent.
         InitializeComponent();
      }

      // <summary>
      /// Page-specific dialog initialization routine
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
      {
         // Data must be a SolidProperties, because all three material lists are filled from it;
         // null or any other type throws.
         solidProps = Data as SolidProperties;
         if (solidProps == null) {
            throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
         }
         // The lists are filled before the base handler runs, so the three SelectedIndex
         // assignments taken from the node find their items in place.
         UpdateMaterialCombos();
         base.OnInitDialogPage(sender, e);
      }

      /// <summary>
      /// Copies the node data from and to the dialog page
      /// </summary>
      /// <param name="updateDialogData"></param>
      /// <returns></returns>
      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // Setting a control below raises its changed event, which is wired to
         // OnVisualParamChanged; while the flag is set, any nested call returns Nothing instead of
         // copying half-set values.
         if (updatingDialogData) {  // Prevent reentrancy which could happen if a value-changed event field update some other fields
            return UpdateDialogDataResult.Nothing;
         }

         CsgNodeWedge myNode = treeNode as CsgNodeWedge;
         if (solidProps == null || myNode == null) {     // If everything isn't initialized, do nothing
            return UpdateDialogDataResult.Failed;
         }

         updatingDialogData = true;
         try {
            if (!updateDialogData) {                              // Update the dialog data from the node data
               txtName.Text = myNode.Name;
               // MaterialIndex, TopMatIndex and BottomMatIndex are used directly as combo
               // positions, so each must be below its combo's item count, or the ComboBox throws
               // ArgumentOutOfRangeException.
               cboMaterial.SelectedIndex = (int)myNode.MaterialIndex;
               cboMaterialTop.SelectedIndex = (int)myNode.TopMatIndex;
               cboMaterialBottom.SelectedIndex = (int)myNode.BottomMatIndex;
               transformSelector.TransformationMatrix = myNode.Transformation;
               numWidth.Value = myNode.Width;
               numDepth.Value = myNode.Depth;
               numHeight.Value = myNode.Height;
               return UpdateDialogDataResult.FromNode;
            }
            else {                                                 // Update the node data from the dialog data
               myNode.Name = txtName.Text;
               // PageNode's text is kept equal to the node name on every write-back.
               PageNode.Text = txtName.Text;
               myNode.MaterialIndex = cboMaterial.SelectedIndex;
               myNode.TopMatIndex = cboMaterialTop.SelectedIndex;
               myNode.BottomMatIndex = cboMaterialBottom.SelectedIndex;
               // The values are copied into the node's existing matrix, so the node keeps its own
               // Transformation object.
               myNode.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);
               // The three length editors have a minimum of 0.001 and no maximum set here, so each
               // dimension written back is at least 0.001.
               myNode.Width = numWidth.Value;
               myNode.Depth = numDepth.Value;
               myNode.Height = numHeight.Value;
               return UpdateDialogDataResult.ToNode;
            }
         }
         finally {
            // Cleared in finally, so an exception from a node or control setter cannot leave every
            // later call returning Nothing.
            updatingDialogData = false;
         }
      }

      /// <summary>
      /// Initialise the properties dialoge named field
      /// </summary>
      public override CsgTreeNode TreeNode
      {
         get { return treeNode; }
         set
         {
            // The base setter stores the value first and the check then reads treeNode, so null or
            // a node of another type throws.
            base.TreeNode = value;
            CsgNodeWedge myNode = treeNode as CsgNodeWedge;
            if (myNode == null) {
               throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeWedge'!");
            }
         }
      }

      /// <summary>
      /// Used to access the BoundsSelector of this page
      /// </summary>
      protected override BoundsSelector BoundsSelector
      {
         // Hands the page's own selector to the base class; it is null on a pre-initialised page
         // until PostInitialize.
         get { return boundsSelector; }
      }

      protected override TransformSelector TransformSelector
      {
         get { return transformSelector; }
      }

      /// <summary>
      /// Updates the material combo boxes (e.g. to reflect material changes)
      /// </summary>
      public override void UpdateMaterialCombos()
      {
         // Called before OnInitDialogPage has bound solidProps, this returns without touching the
         // combos.
         if (solidProps == null) {
            return;
         }
         // Refilling and reselecting raise SelectedIndexChanged on each combo; with the flag set,
         // any UpdateDialogData call this triggers returns Nothing, so no interim index reaches
         // the node.
         updatingDialogData = true;
         try {
            CsgNodeWedge myNode = treeNode as CsgNodeWedge;
            solidProps.PopulateMaterialComboBox(cboMaterial);
            if (myNode != null) {
               cboMaterial.SelectedIndex = (int)myNode.MaterialIndex;
            }
            else {
               cboMaterial.SelectedIndex = 0;
            }
            // The top and bottom combos repeat the main combo's pattern: they are filled from the
            // same material list, then take the node's index, or 0 when there is no wedge node.
            solidProps.PopulateMaterialComboBox(cboMaterialTop);
            if (myNode != null) {
               cboMaterialTop.SelectedIndex = (int)myNode.TopMatIndex;
            }
            else {
               cboMaterialTop.SelectedIndex = 0;
            }
            solidProps.PopulateMaterialComboBox(cboMaterialBottom);
            if (myNode != null) {
               cboMaterialBottom.SelectedIndex = (int)myNode.BottomMatIndex;
            }
            else {
               cboMaterialBottom.SelectedIndex = 0;
            }
         }
         finally {
            updatingDialogData = false;
         }
      }

      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidWedgePropertiesPage));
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
         // SolidWedgePropertiesPage
         // 
         this.Controls.Add(this.grpParameters);
         this.Controls.Add(this.grpCommon);
         this.Name = "SolidWedgePropertiesPage";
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

      /// <summary>
      /// Each control field is assigned only in InitializeComponent and stays null on a
      /// pre-initialised page until PostInitialize.
      /// </summary>
      private TextBox       txtName;
      private Label         lblName;
      private NumericEditor numWidth;
      private Label         lblWidth;
      private NumericEditor numDepth;
      private Label         lblDepth;
      private NumericEditor numHeight;
      private Label         lblHeight;
      private GroupBox      grpParameters;
      private TransformSelector transformSelector;
      private MaterialComboBox cboMaterial;
      private Label         lblMaterial;
      private Label  lblTransformation;
      private MaterialComboBox cboMaterialTop;
      private MaterialComboBox cboMaterialBottom;
      private Label lblMaterialTop;
      private Label lblMaterialBottom;
      private Label lblBounds;
      private BoundsSelector boundsSelector;
      private GroupBox grpCommon;
   }
}
