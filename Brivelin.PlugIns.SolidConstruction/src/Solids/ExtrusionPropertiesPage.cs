/*
 * Edits one extrusion node of the solid tree: its name, height, main, top and bottom materials,
 * transformation and bounds. A page built with preInitialize holds only caption and size until
 * PostInitialize creates the controls. OnInitDialogPage takes the SolidProperties from Data,
 * refills the material combos, then runs the base initialisation. UpdateDialogData copies node
 * values into the controls when its argument is false and back into the node when true, with
 * updatingDialogData set meanwhile. Bounds edits go to the base OnBoundsChanged, which finds this
 * page's selectors through the BoundsSelector and TransformSelector overrides and rebuilds the
 * transformation.
 */
using System;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CySolid.Csg;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
	/// <summary>
	/// Properties-page of an extrusion node
	/// </summary>
	public class ExtrusionPropertiesPage : CsgNodeDialogPage
	{
		#region - - - - - - Controls - - - - - -

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.GroupBox grpParameters;
		private TransformSelector transformSelector;
		private MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private System.Windows.Forms.Label lblMaterialBottom;
		private System.Windows.Forms.Label lblMaterialTop;
		/// <summary>
		/// All three material combos are filled from the same material list of the solid, by
		/// UpdateMaterialCombos.
		/// </summary>
		private MaterialComboBox cboMaterialBottom;
		private MaterialComboBox cboMaterialTop;
		private System.Windows.Forms.Label lblBounds;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.GroupBox grpCommon;

		#endregion

		#region - - - - - - Constructor/Destructor - - - - - -

		public ExtrusionPropertiesPage()
			: this(false)
		{
		}

		public ExtrusionPropertiesPage(bool preInitialize)
		{
			// In this branch every control field stays null until PostInitialize runs, so the page
			// cannot be initialised or updated before then.
			if (preInitialize)
			{
				this.preInitialized = true;
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtrusionPropertiesPage));
				this.preInitText = resources.GetString("$this.Text");
				this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			}
			else
			{
				InitializeComponent();
			}
		}

		#endregion

		#region - - - - - - Event-Handlers - - - - - -

		/// <summary>
		/// Does all that's needed after <see cref="InitializeComponent()"/> has been called in the constructor.<para/>
		/// Have to does addl.controls-initializations and layout adjustments for the alternate controls here, 
		/// cause InitializeComponent() resets the layout of these controls if you call it in the constructor.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			// Creates the controls that the pre-initialising constructor skipped, after the base
			// class has done its own part.
			InitializeComponent();
		}

		/// <summary>
		/// Will be called in the OnPageActivated()-method of the page to inform the page about the platform,
		/// the bounding-box of the whole project, the element's node and other parameters, all passed by
		/// the property 'Data' of the CyDpDialogPageEventArgs.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			this.solidProps = this.Data as SolidProperties;
			if (this.solidProps == null)
				throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
			// Must follow the assignment of solidProps above, since UpdateMaterialCombos returns
			// at once while it is null.
			this.UpdateMaterialCombos();
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A call made by a control event while the controls are being written returns Nothing
			// and leaves the node untouched.
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;
			// Any other node type yields Error without touching the controls.
			CsgNodeExtrusion node = this.treeNode as CsgNodeExtrusion;
			if (solidProps == null || node == null)
				return UpdateDialogDataResult.Error;
			updatingDialogData = true;
			try
			{
				// Bounds events raised by these writes reach OnBoundsChanged while the flag is
				// set, so it returns without rebuilding the transformation.
				if (!updateDialogData)
				{
					// Set/Update dialog all controls/configs
					txtName.Text = node.Name;
					// The three indexes refer to the list filled by UpdateMaterialCombos, so that
					// must run before this, as OnInitDialogPage does.
					cboMaterial.SelectedIndex = node.MaterialIndex;
					cboMaterialTop.SelectedIndex = node.TopMatIndex;
					cboMaterialBottom.SelectedIndex = node.BottomMatIndex;
					this.transformSelector.TransformationMatrix = node.Transformation;
					// The editor's minimum is 0.001, so height stays positive.
					numHeight.Value = node.Height;

					return UpdateDialogDataResult.DataViewChanged;
				}
				else
				{
					// Get/Preserve dialog all controls/configs
					node.Name = txtName.Text;
					// The page's entry in the page tree shows the name as typed.
					base.PageNode.Text = txtName.Text;

					// A combo with nothing selected reports index -1, which is stored in the node
					// as is.
					node.MaterialIndex = cboMaterial.SelectedIndex;
					node.TopMatIndex = cboMaterialTop.SelectedIndex;
					node.BottomMatIndex = cboMaterialBottom.SelectedIndex;
					node.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
					node.Height = numHeight.Value;

					return UpdateDialogDataResult.DataHasChanged;
				}
			}
			finally
			{
				updatingDialogData = false;
			}
		}

		//----------------------------------------------------------------------

		public override CsgTreeNode TreeNode
		{
			get { return this.treeNode; }
			set
			{
				// base.TreeNode has already stored the value, so a wrong node type throws only
				// after the field has changed.
				base.TreeNode = value;
				CsgNodeExtrusion prismNode = treeNode as CsgNodeExtrusion;
				if (prismNode == null)
					throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeExtrusion'!");
			}
		}

		/// <summary>
		/// Returning the real selectors enables the base bounds handling: a changed box rescales
		/// and moves this page's transformation about the new box centre.
		/// </summary>
		protected override BoundsSelector BoundsSelector
		{
			get { return this.boundsSelector; }
		}

		protected override TransformSelector TransformSelector
		{
			get { return this.transformSelector; }
		}

		//----------------------------------------------------------------------

		public override void UpdateMaterialCombos()
		{
			// UpdateMaterialCombos is also public, so it can refill the lists later; it does
			// nothing until OnInitDialogPage has set solidProps.
			if (solidProps == null)
				return;
			// Setting SelectedIndex raises the material events; this flag makes
			// OnMaterialIndexChanged ignore them while the lists are refilled.
			updatingDialogData = true;
			try
			{
				// Before a node is assigned, each combo falls back to index 0.
				CsgNodeExtrusion prismNode = treeNode as CsgNodeExtrusion;
				// Each combo is refilled before its index is set, so the index addresses the
				// current material list.
				solidProps.PopulateMaterialComboBox(this.cboMaterial);
				if (prismNode != null)
					this.cboMaterial.SelectedIndex = prismNode.MaterialIndex;
				else
					this.cboMaterial.SelectedIndex = 0;
				solidProps.PopulateMaterialComboBox(this.cboMaterialTop);
				if (prismNode != null)
					cboMaterialTop.SelectedIndex = prismNode.TopMatIndex;
				else
					cboMaterialTop.SelectedIndex = 0;
				solidProps.PopulateMaterialComboBox(this.cboMaterialBottom);
				if (prismNode != null)
					cboMaterialBottom.SelectedIndex = prismNode.BottomMatIndex;
				else
					cboMaterialBottom.SelectedIndex = 0;
			}
			finally
			{
				// The finally block clears the flag even when populating a combo throws, so later
				// edits are not ignored.
				updatingDialogData = false;
			}
		}
		#endregion

		#region - - - - - - Designer - - - - - -

		/// <summary>
		/// Handlers are attached only after resources and layout are applied, so values set by
		/// ApplyResources do not reach them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtrusionPropertiesPage));
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.numHeight = new NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.grpParameters = new System.Windows.Forms.GroupBox();
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.lblBounds = new System.Windows.Forms.Label();
			this.boundsSelector = new BoundsSelector();
			this.lblMaterialBottom = new System.Windows.Forms.Label();
			this.lblMaterialTop = new System.Windows.Forms.Label();
			this.cboMaterialBottom = new MaterialComboBox();
			this.cboMaterialTop = new MaterialComboBox();
			this.transformSelector = new TransformSelector();
			this.cboMaterial = new MaterialComboBox();
			this.lblMaterial = new System.Windows.Forms.Label();
			this.lblTransformation = new System.Windows.Forms.Label();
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
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MinValue = 0.001;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueType = NumericValueType.Length;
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
			// ExtrusionPropertiesPage
			// 
			this.Controls.Add(this.grpParameters);
			this.Controls.Add(this.grpCommon);
			this.Name = "ExtrusionPropertiesPage";
			resources.ApplyResources(this, "$this");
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
