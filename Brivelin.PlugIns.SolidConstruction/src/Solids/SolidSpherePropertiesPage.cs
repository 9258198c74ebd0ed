/*
 * Edits a sphere node's name, single material index, transformation matrix, radius and two segment
 * counts. As on the cone page, the controls are built either in the constructor or, after a
 * pre-initializing construction, in PostInitialize. OnInitDialogPage requires SolidProperties as
 * Data and fills the material list before the base runs. UpdateDialogData reads the node into the
 * controls or writes them back, clamping segment counts on the way back. The updatingDialogData
 * flag, also set by UpdateMaterialCombos, keeps control events from re-entering it.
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
	/// Property page for a sphere node. Only accepts a CsgNodeSphere and needs SolidProperties as
	/// its dialog data.
	/// </summary>
	public class SolidSpherePropertiesPage : CsgNodeDialogPage
	{
		/// <summary>
		/// Created only in InitializeComponent and null before it runs.
		/// </summary>
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private NumericEditor numRadius;
		private System.Windows.Forms.Label lblRadius;
		private NumericEditor numVerticalSegments;
		private System.Windows.Forms.Label lblHorizontalSegments;
		private System.Windows.Forms.GroupBox grpParameters;
		private TransformSelector transformSelector;
		private MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private System.Windows.Forms.Label lblVerticalSegments;
		private NumericEditor numHorizontalSegments;
		private System.Windows.Forms.Label lblBounds;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.GroupBox grpCommon;

		#region Construction

		public SolidSpherePropertiesPage()
		    : this(false)
		{
		}

		/// <summary>
		/// With preInitialize set, only the size and caption are read from resources. Controls are
		/// built later in PostInitialize.
		/// </summary>
		public SolidSpherePropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources =
					new System.Resources.ResourceManager(typeof(SolidSpherePropertiesPage));

				// Size and caption are the only values read on this path; no control is created
				// here.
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
			InitializeComponent();
		}
		#endregion

		#region IDialogPage Members

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Null results both from missing Data and from Data of another type; either throws
			// before any list is filled.
			solidProps = Data as SolidProperties;
			if (solidProps == null)
			{
				throw new BaseInvalidOperationException(
					"This page is intended for 'SolidConstructionProperties' only!");
			}

			// Material list is filled before the base call, because the base call may load the
			// dialog data that selects an index in it.
			UpdateMaterialCombos();

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entry guard. Control updates below may fire events that call back into this
			// method.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.NotUpdated;
			}

			// Fails quietly when no sphere node is set yet, since only the TreeNode setter rejects
			// wrong types.
			CsgNodeSphere sphereNode = treeNode as CsgNodeSphere;
			if ((solidProps == null) || (sphereNode == null))
			{
				return UpdateDialogDataResult.Failed;
			}

			// The finally block clears the flag even if a control setter throws, for example
			// SelectedIndex given a material index beyond the filled list.
			updatingDialogData = true;
			try
			{
				if (updateDialogData == false)
				{
					this.txtName.Text = sphereNode.Name;

					this.cboMaterial.SelectedIndex = sphereNode.MaterialIndex;
					// Shares the node's matrix with the selector. The write-back copies values
					// into the node's existing matrix instead of replacing it.
					this.transformSelector.TransformationMatrix =
						sphereNode.Transformation;

					this.numRadius.Value = sphereNode.Radius;
					this.numVerticalSegments.Value = sphereNode.VerticalSegments;
					this.numHorizontalSegments.Value = sphereNode.HorizontalSegments;

					// Reading leaves the node untouched, so Updated is returned without asking for
					// a rebuild.
					return UpdateDialogDataResult.Updated;
				}
				else
				{
					// Every field is written back whether or not its control changed.
					sphereNode.Name = this.txtName.Text;
					// Keeps the tree entry's caption in step with the new name.
					this.PageNode.Text = this.txtName.Text;
					sphereNode.MaterialIndex = this.cboMaterial.SelectedIndex;
					sphereNode.Transformation.CopyValuesFrom(
						this.transformSelector.TransformationMatrix);
					sphereNode.Radius = numRadius.Value;
					// Both segment editors have a minimum of 0.001, so the counts are kept at the
					// fewest that enclose a volume: two from pole to pole, three around. Only the
					// horizontal editor is limited to whole numbers.
					sphereNode.VerticalSegments = Math.Max(2, (int)numVerticalSegments.Value);
					// The cast truncates toward zero before clamping. Vertical 2.7 gives 2 and
					// stays 2, and vertical 1.5 gives 1 and becomes 2. Horizontal 1 becomes Max(3,
					// 1) = 3, and horizontal 12 stays 12.
					sphereNode.HorizontalSegments = Math.Max(3, (int)numHorizontalSegments.Value);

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
				// The base setter runs first; the exception follows only after it has taken the
				// value.
				base.TreeNode = value;
				CsgNodeSphere sphereNode = treeNode as CsgNodeSphere;
				if (sphereNode == null)
				{
					throw new BaseInvalidOperationException(
						"This page needs a node of type 'CsgNodeSphere'!");
				}
			}
		}

		/// <summary>
		/// Both overrides give the base class this page's selector controls, which are null until
		/// InitializeComponent has run.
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
		/// Refills the material list and selects the node's index, or the first entry if there is
		/// no sphere node. The updating flag blocks write-back during the refill.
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
				solidProps.PopulateMaterialComboBox(cboMaterial);
				// Without a sphere node, index 0, the first material in the list, is chosen.
				CsgNodeSphere sphereNode = treeNode as CsgNodeSphere;
				if (sphereNode != null)
				{
					this.cboMaterial.SelectedIndex = sphereNode.MaterialIndex;
				}
				else
				{
					this.cboMaterial.SelectedIndex = 0;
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
		/// Called from the constructor or from PostInitialize. Event handlers are attached last,
		/// after EndInit and ResumeLayout, so setting up the editors raises no OnVisualParamChanged
		/// or OnBoundsChanged calls.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(SolidSpherePropertiesPage));
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.numRadius = new NumericEditor();
			this.lblRadius = new System.Windows.Forms.Label();
			this.numVerticalSegments = new NumericEditor();
			this.lblHorizontalSegments = new System.Windows.Forms.Label();
			this.grpParameters = new System.Windows.Forms.GroupBox();
			this.lblVerticalSegments = new System.Windows.Forms.Label();
			this.numHorizontalSegments = new NumericEditor();
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.lblBounds = new System.Windows.Forms.Label();
			this.boundsSelector = new BoundsSelector();
			this.transformSelector = new TransformSelector();
			this.cboMaterial = new MaterialComboBox();
			this.lblMaterial = new System.Windows.Forms.Label();
			this.lblTransformation = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numVerticalSegments)).BeginInit();
			this.grpParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHorizontalSegments)).BeginInit();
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
			this.numRadius.ValueType = NumericValueType.Length;
			// 
			// lblRadius
			// 
			resources.ApplyResources(this.lblRadius, "lblRadius");
			this.lblRadius.Name = "lblRadius";
			// 
			// numVerticalSegments
			// 
			this.numVerticalSegments.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numVerticalSegments, "numVerticalSegments");
			this.numVerticalSegments.MinValue = 0.001;
			this.numVerticalSegments.Name = "numVerticalSegments";
			// 
			// lblHorizontalSegments
			// 
			resources.ApplyResources(this.lblHorizontalSegments, "lblHorizontalSegments");
			this.lblHorizontalSegments.Name = "lblHorizontalSegments";
			// 
			// grpParameters
			// 
			this.grpParameters.Controls.Add(this.lblVerticalSegments);
			this.grpParameters.Controls.Add(this.numHorizontalSegments);
			this.grpParameters.Controls.Add(this.lblHorizontalSegments);
			this.grpParameters.Controls.Add(this.numVerticalSegments);
			this.grpParameters.Controls.Add(this.lblRadius);
			this.grpParameters.Controls.Add(this.numRadius);
			resources.ApplyResources(this.grpParameters, "grpParameters");
			this.grpParameters.Name = "grpParameters";
			this.grpParameters.TabStop = false;
			// 
			// lblVerticalSegments
			// 
			resources.ApplyResources(this.lblVerticalSegments, "lblVerticalSegments");
			this.lblVerticalSegments.Name = "lblVerticalSegments";
			// 
			// numHorizontalSegments
			// 
			this.numHorizontalSegments.BackColor = System.Drawing.Color.Transparent;
			this.numHorizontalSegments.DecimalPlaces = 0;
			resources.ApplyResources(this.numHorizontalSegments, "numHorizontalSegments");
			this.numHorizontalSegments.MinValue = 0.001;
			this.numHorizontalSegments.Name = "numHorizontalSegments";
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
			// SolidSpherePropertiesPage
			// 
			this.Controls.Add(this.grpParameters);
			this.Controls.Add(this.grpCommon);
			this.Name = "SolidSpherePropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numVerticalSegments)).EndInit();
			this.grpParameters.ResumeLayout(false);
			this.grpParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHorizontalSegments)).EndInit();
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			// A changed control hands its value to the node at once (as the cylinder page does);
			// the dialog's OK takes the data as the page left it.
			this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numRadius.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numHorizontalSegments.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numVerticalSegments.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(this.OnVisualParamChanged);
			this.boundsSelector.BoundsChanged += new System.EventHandler(this.OnBoundsChanged);
		}
		#endregion
	}
}
