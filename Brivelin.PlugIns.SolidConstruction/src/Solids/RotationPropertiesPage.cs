/*
 * Edits a rotation node of a solid-construction tree on a properties-dialog page. UpdateDialogData
 * moves name, material, transformation, segment count and angle between the node and the controls,
 * and the shared updatingDialogData flag stops it from re-entering. The pre-initialising
 * constructor only reads the page size and title, and PostInitialize builds the controls later.
 * OnInitDialogPage must bind solidProps first, because UpdateDialogData and UpdateMaterialCombos
 * do nothing useful without it.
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
   /// This page handles the atributes of a 'CsgNodeRotation'
   /// </summary>
   public class RotationPropertiesPage : CsgNodeDialogPage
   {
      /// <summary>
      /// default constructor
      /// </summary>
      public RotationPropertiesPage()
         : this(false) { }

      public RotationPropertiesPage(bool preInitialize)
      {
         // With preInitialize true no control is created, so every control field stays null until
         // PostInitialize runs; only preInitSize and preInitText are filled, from the same
         // resources that InitializeComponent applies.
         if (preInitialize) { // Call to initialize the strings and size required by the PropertiesDialog
            preInitialized = true;
            System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(RotationPropertiesPage));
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
         // Meant for pages built with preInitialize true, because the default constructor has
         // already run InitializeComponent.
         InitializeComponent();
      }

      // <summary>
      /// Page-specific dialog initialization routine
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
      {
         // Data must be a SolidProperties, because the material list is filled from it; null or
         // any other type throws.
         solidProps = Data as SolidProperties;
         if (solidProps == null) {
            throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
         }
         // The combo is filled before the base handler runs, so a later SelectedIndex taken from
         // the node finds the material items already in place.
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

         CsgNodeRotation myNode = treeNode as CsgNodeRotation;
         if (solidProps == null || myNode == null) {     // If everything isn't initialized, do nothing
            return UpdateDialogDataResult.Failed;
         }

         updatingDialogData = true;
         try {
            if (!updateDialogData) {                              // Update the dialog data from the node data
               txtName.Text = myNode.Name;
               // MaterialIndex is used directly as the combo position, so it must be below the
               // item count, or the ComboBox throws ArgumentOutOfRangeException.
               cboMaterial.SelectedIndex = (int)myNode.MaterialIndex;
               transformSelector.TransformationMatrix = myNode.Transformation;
               numSegments.Value = myNode.Segments;
               numAngle.Value = myNode.Angle;
               return UpdateDialogDataResult.FromNode;
            }
            else {                                                 // Update the node data from the dialog data
               myNode.Name = txtName.Text;
               PageNode.Text = txtName.Text;
               myNode.MaterialIndex = cboMaterial.SelectedIndex;
               // The values are copied into the node's existing matrix, so the node keeps its own
               // Transformation object.
               myNode.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);
               // The cast drops any fraction; the editor allows 4 to 256 with no decimals, so a
               // shown 12 is stored as 12.
               myNode.Segments = (int)numSegments.Value;
               myNode.Angle = numAngle.Value;
               return UpdateDialogDataResult.ToNode;
            }
         }
         finally {
            // Cleared in finally, so an exception from a setter cannot leave every later call
            // returning Nothing.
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
            CsgNodeRotation myNode = treeNode as CsgNodeRotation;
            if (myNode == null) {
               throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeRotation'!");
            }
         }
      }

      /// <summary>
      /// Used to access the BoundsSelector of this page
      /// </summary>
      protected override BoundsSelector BoundsSelector
      {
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
         // combo.
         if (solidProps == null) {
            return;
         }
         // Refilling and reselecting raise SelectedIndexChanged; with the flag set, any
         // UpdateDialogData call this triggers returns Nothing, so no interim index is written to
         // the node.
         updatingDialogData = true;
         try {
            solidProps.PopulateMaterialComboBox(cboMaterial);
            CsgNodeRotation myNode = treeNode as CsgNodeRotation;
            if (myNode != null) {
               cboMaterial.SelectedIndex = (int)myNode.MaterialIndex;
            }
            else {
               // With no rotation node yet, the first material is selected.
               cboMaterial.SelectedIndex = 0;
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RotationPropertiesPage));
         this.txtName = new System.Windows.Forms.TextBox();
         this.lblName = new System.Windows.Forms.Label();
         this.grpParameters = new System.Windows.Forms.GroupBox();
         this.lblAngle = new System.Windows.Forms.Label();
         this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblSegments = new System.Windows.Forms.Label();
         this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
         this.grpCommon = new System.Windows.Forms.GroupBox();
         this.lblBounds = new System.Windows.Forms.Label();
         this.boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
         this.transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
         this.cboMaterial = new Brivelin.CyGUI.Controls.MaterialComboBox();
         this.lblMaterial = new System.Windows.Forms.Label();
         this.lblTransformation = new System.Windows.Forms.Label();
         this.grpParameters.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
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
         // grpParameters
         // 
         this.grpParameters.Controls.Add(this.lblAngle);
         this.grpParameters.Controls.Add(this.numAngle);
         this.grpParameters.Controls.Add(this.lblSegments);
         this.grpParameters.Controls.Add(this.numSegments);
         resources.ApplyResources(this.grpParameters, "grpParameters");
         this.grpParameters.Name = "grpParameters";
         this.grpParameters.TabStop = false;
         // 
         // lblAngle
         // 
         resources.ApplyResources(this.lblAngle, "lblAngle");
         this.lblAngle.Name = "lblAngle";
         // 
         // numAngle
         // 
         this.numAngle.BackColor = System.Drawing.Color.Transparent;
         this.numAngle.DecimalPlaces = 0;
         resources.ApplyResources(this.numAngle, "numAngle");
         this.numAngle.MaxValue = 6.2831853071795862;
         this.numAngle.MinValue = 0.017453292519943295;
         this.numAngle.Name = "numAngle";
         this.numAngle.Value = 6.2831853071795862;
         this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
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
         this.numSegments.MaxValue = 256;
         this.numSegments.MinValue = 4;
         this.numSegments.Name = "numSegments";
         this.numSegments.Value = 4;
         // 
         // grpCommon
         // 
         this.grpCommon.Controls.Add(this.lblBounds);
         this.grpCommon.Controls.Add(this.boundsSelector);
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
         // RotationPropertiesPage
         // 
         this.Controls.Add(this.grpParameters);
         this.Controls.Add(this.grpCommon);
         this.Name = "RotationPropertiesPage";
         resources.ApplyResources(this, "$this");
         this.grpParameters.ResumeLayout(false);
         this.grpParameters.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
         this.grpCommon.ResumeLayout(false);
         this.grpCommon.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
         // A changed control hands its value to the node at once (as the cylinder page does);
         // the dialog's OK takes the data as the page left it.
         this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
         this.numAngle.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
         this.numSegments.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
         this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
         this.transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(this.OnVisualParamChanged);
         this.boundsSelector.BoundsChanged += new System.EventHandler(this.OnBoundsChanged);
      }
      #endregion

      private TextBox       txtName;
      private Label         lblName;
      private GroupBox      grpParameters;
      private TransformSelector transformSelector;
      private MaterialComboBox cboMaterial;
      private Label         lblMaterial;
      private Label  lblTransformation;
      private Label         lblSegments;
      private NumericEditor numSegments;
      private Label         lblAngle;
      private NumericEditor numAngle;
      private Label lblBounds;
      private BoundsSelector boundsSelector;
      private GroupBox grpCommon;
   }
}
