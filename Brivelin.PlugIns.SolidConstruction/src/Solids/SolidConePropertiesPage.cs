/*
 * Edits a cone node of the solid construction tree: its name, three material indices,
 * transformation matrix, both radii, height and segment count. The page is built either at once or
 * in two steps. In the two-step case, construction reads only size and caption from resources and
 * PostInitialize later builds the controls. Initialization takes SolidProperties from Data, fills
 * the material lists and then calls the base. UpdateDialogData copies node values to the controls
 * or control values to the node. It shares the updatingDialogData flag with UpdateMaterialCombos,
 * so control events raised while either method runs are turned away.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
namespace Brivelin.PlugIns.SolidConstruction.Solids
{
	/// <summary>
	/// Property page for a cone node in the solid construction tree. Only accepts a CsgNodeCone and
	/// needs SolidProperties as its dialog data.
	/// </summary>
	public class SolidConePropertiesPage : CsgNodeDialogPage
	{
		/// <summary>
		/// Control fields stay null until InitializeComponent runs, so on a pre-initialized page
		/// nothing that touches them may be called before PostInitialize.
		/// </summary>
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private NumericEditor numBottomRadius;
		private System.Windows.Forms.Label lblBottomRadius;
		private NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.GroupBox grpParameters;
		private TransformSelector transformSelector;
		private MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private System.Windows.Forms.Label lblSegments;
		private NumericEditor numSegments;
		private System.Windows.Forms.Label lblTopRadius;
		private NumericEditor numTopRadius;
		private System.Windows.Forms.Label lblBounds;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.Label lblMaterialBottom;
		private System.Windows.Forms.Label lblMaterialTop;
		private MaterialComboBox cboMaterialBottom;
		private MaterialComboBox cboMaterialTop;
		private System.Windows.Forms.GroupBox grpCommon;

		#region Construction

		/// <summary>
		/// Builds the controls at once by passing false to the other constructor.
		/// </summary>
		public SolidConePropertiesPage()
		    : this(false)
		{
		}

		/// <summary>
		/// With preInitialize set, only the page size and caption are read from resources and the
		/// controls are not built. PostInitialize must run later to create them.
		/// </summary>
		public SolidConePropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources =
					new System.Resources.ResourceManager(typeof(SolidConePropertiesPage));

				// Unboxing the resource to Size throws if the resource is absent, because
				// GetObject then returns null.
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeComponent();
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			// Builds the controls that a pre-initialized construction skipped.
			InitializeComponent();
		}
		#endregion

		#region IDialogPage Members

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The as cast gives null both for missing data and for data of another type, and
			// either case stops initialization before the material lists are touched.
			solidProps = Data as SolidProperties;
			if (solidProps == null)
			{
				throw new BaseInvalidOperationException(
					"This page is intended for 'SolidConstructionProperties' only!");
			}

			// Material combos are filled before the base call so the selected indices have items
			// to refer to.
			UpdateMaterialCombos();

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against re-entry. Setting control values below can raise change events that
			// call back into this method.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.NotUpdated;
			}

			// The TreeNode setter rejects non-cone nodes, but treeNode may still be unset here,
			// which yields Failed rather than an exception.
			CsgNodeCone coneNode = treeNode as CsgNodeCone;
			if ((solidProps == null) || (coneNode == null))
			{
				return UpdateDialogDataResult.Failed;
			}

			// ComboBox.SelectedIndex throws ArgumentOutOfRangeException for an index beyond the
			// filled list; the finally block still clears the flag, so later calls are not locked
			// out as NotUpdated.
			updatingDialogData = true;
			try
			{
				// False copies node values into the controls. True writes the controls back into
				// the node and asks for a rebuild.
				if (updateDialogData == false)
				{
					this.txtName.Text = coneNode.Name;
					this.cboMaterial.SelectedIndex = coneNode.MaterialIndex;
					this.cboMaterialTop.SelectedIndex = coneNode.TopMatIndex;
					this.cboMaterialBottom.SelectedIndex = coneNode.BottomMatIndex;

					// Assigns the node's matrix to the selector. The write-back copies values into
					// the node's existing matrix rather than replacing it.
					this.transformSelector.TransformationMatrix = coneNode.Transformation;

					// Only the bottom radius and height editors get a minimum of 0.001 in
					// InitializeComponent; the top radius editor is given no minimum there.
					this.numBottomRadius.Value = coneNode.BottomRadius;
					this.numTopRadius.Value = coneNode.TopRadius;
					this.numHeight.Value = coneNode.Height;
					this.numSegments.Value = coneNode.Segments;

					return UpdateDialogDataResult.Updated;
				}
				else
				{
					coneNode.Name = this.txtName.Text;
					// Keeps the tree entry's caption in step with the renamed node.
					this.PageNode.Text = this.txtName.Text;
					coneNode.MaterialIndex = this.cboMaterial.SelectedIndex;
					coneNode.TopMatIndex = this.cboMaterialTop.SelectedIndex;
					coneNode.BottomMatIndex = this.cboMaterialBottom.SelectedIndex;
					coneNode.Transformation.CopyValuesFrom(
						this.transformSelector.TransformationMatrix);

					coneNode.TopRadius = numTopRadius.Value;
					coneNode.BottomRadius = numBottomRadius.Value;
					coneNode.Height = numHeight.Value;
					// Segments is entered as a double with no decimals and a minimum of 3, so the
					// cast truncates a whole number of at least 3.
					coneNode.Segments = (int)numSegments.Value;

					// Only this direction returns UpdatedAndRebuild, since only it alters the
					// node; reading into the controls returns Updated.
					return UpdateDialogDataResult.UpdatedAndRebuild;
				}
			}
			finally
			{
				updatingDialogData = false;
			}
		}
		#endregion

		public override CsgTreeNode TreeNode
		{
			get
			{
				return treeNode;
			}
			set
			{
				// The type check reads treeNode after the base setter has run, so it sees whatever
				// the base stored from value.
				base.TreeNode = value;
				CsgNodeCone coneNode = treeNode as CsgNodeCone;
				if (coneNode == null)
				{
					throw new BaseInvalidOperationException(
						"This page needs a node of type 'CsgNodeCone'!");
				}
			}
		}

		/// <summary>
		/// These two overrides hand the page's own bounds and transform selectors to the base
		/// class; both return null before InitializeComponent has run.
		/// </summary>
		protected override BoundsSelector BoundsSelector
		{
			get
			{
				return this.boundsSelector;
			}
		}

		protected override TransformSelector TransformSelector
		{
			get
			{
				return this.transformSelector;
			}
		}

		#region ICsgNodeMaterialComboPopulator Members

		/// <summary>
		/// Refills all three material lists and reselects the node's indices. With no cone node the
		/// first entry is selected. The updating flag stays set so selection changes are not
		/// written back.
		/// </summary>
		public override void UpdateMaterialCombos()
		{
			if (solidProps == null)
			{
				return;
			}

			updatingDialogData = true;
			try
			{
				// Each list is refilled and reselected in turn. With no cone node, all three
				// select index 0, the first material.
				CsgNodeCone coneNode = treeNode as CsgNodeCone;
				solidProps.PopulateMaterialComboBox(cboMaterial);
				if (coneNode != null)
				{
					this.cboMaterial.SelectedIndex = coneNode.MaterialIndex;
				}
				else
				{
					this.cboMaterial.SelectedIndex = 0;
				}

				solidProps.PopulateMaterialComboBox(cboMaterialTop);
				if (coneNode != null)
				{
					this.cboMaterialTop.SelectedIndex = coneNode.TopMatIndex;
				}
				else
				{
					this.cboMaterialTop.SelectedIndex = 0;
				}

				solidProps.PopulateMaterialComboBox(cboMaterialBottom);
				if (coneNode != null)
				{
					this.cboMaterialBottom.SelectedIndex = coneNode.BottomMatIndex;
				}
				else
				{
					this.cboMaterialBottom.SelectedIndex = 0;
				}
			}
			finally
			{
				updatingDialogData = false;
			}
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Called from the constructor or from PostInitialize. Handlers are attached only after
		/// layout resumes, so values set during the build, such as numSegments starting at 3, raise
		/// no OnVisualParamChanged call.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(SolidConePropertiesPage));
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.numBottomRadius = new NumericEditor();
			this.lblBottomRadius = new System.Windows.Forms.Label();
			this.numHeight = new NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.grpParameters = new System.Windows.Forms.GroupBox();
			this.lblTopRadius = new System.Windows.Forms.Label();
			this.numTopRadius = new NumericEditor();
			this.lblSegments = new System.Windows.Forms.Label();
			this.numSegments = new NumericEditor();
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
			((System.ComponentModel.ISupportInitialize)(this.numBottomRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.grpParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTopRadius)).BeginInit();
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
			// numBottomRadius
			// 
			this.numBottomRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numBottomRadius, "numBottomRadius");
			this.numBottomRadius.MinValue = 0.001;
			this.numBottomRadius.Name = "numBottomRadius";
			this.numBottomRadius.ValueType = NumericValueType.Length;
			// 
			// lblBottomRadius
			// 
			resources.ApplyResources(this.lblBottomRadius, "lblButtomRadius");
			this.lblBottomRadius.Name = "lblButtomRadius";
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
			this.grpParameters.Controls.Add(this.lblTopRadius);
			this.grpParameters.Controls.Add(this.numTopRadius);
			this.grpParameters.Controls.Add(this.lblSegments);
			this.grpParameters.Controls.Add(this.numSegments);
			this.grpParameters.Controls.Add(this.lblHeight);
			this.grpParameters.Controls.Add(this.numHeight);
			this.grpParameters.Controls.Add(this.lblBottomRadius);
			this.grpParameters.Controls.Add(this.numBottomRadius);
			resources.ApplyResources(this.grpParameters, "grpParameters");
			this.grpParameters.Name = "grpParameters";
			this.grpParameters.TabStop = false;
			// 
			// lblTopRadius
			// 
			resources.ApplyResources(this.lblTopRadius, "lblTopRadius");
			this.lblTopRadius.Name = "lblTopRadius";
			// 
			// numTopRadius
			// 
			this.numTopRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numTopRadius, "numTopRadius");
			this.numTopRadius.Name = "numTopRadius";
			this.numTopRadius.ValueType = NumericValueType.Length;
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
			this.numSegments.MinValue = 3d;
			this.numSegments.Name = "numSegments";
			this.numSegments.Value = 3d;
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
			// SolidConePropertiesPage
			// 
			this.Controls.Add(this.grpParameters);
			this.Controls.Add(this.grpCommon);
			this.Name = "SolidConePropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numBottomRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.grpParameters.ResumeLayout(false);
			this.grpParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTopRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			// A changed control hands its value to the node at once (as the cylinder page does);
			// the dialog's OK takes the data as the page left it.
			this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numBottomRadius.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numTopRadius.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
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
