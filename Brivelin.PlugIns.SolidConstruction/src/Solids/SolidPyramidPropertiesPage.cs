/*
 * Edits a pyramid CSG node in a dialog page: its name, a side material and a bottom material, its
 * transformation, and its width, depth and height. With preInitialize true the constructor reads
 * only the size and caption from resources, and the controls are built later in PostInitialize.
 * OnInitDialogPage takes SolidProperties from Data and fills both material combos before the base
 * handler runs. UpdateDialogData moves values from the node into the controls or back again, and
 * the updatingDialogData flag blocks re-entry while either direction or a combo refill is in
 * progress.
 */
using System.Text;
using System.Windows.Forms;

namespace Brivelin.PlugIns.SolidConstruction.Solids {
	using CyAEC = Brivelin.CyAEC;
	using Brivelin.CyAEC.Elements.SolidConstruction;
	using Brivelin.CyCore;
	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyMath;
	using Brivelin.CySolid.Csg;
	using Brivelin.PrilaZo;
	using Brivelin.CyVisu;

	public partial class SolidPyramidPropertiesPage : CsgNodeDialogPage {
		public SolidPyramidPropertiesPage() : this(false) { }
		/// <summary>
		/// A pre-initialized page has no controls until PostInitialize runs.
		/// </summary>
		public SolidPyramidPropertiesPage(bool preInitialize) {
			if (preInitialize) {
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SolidPyramidPropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else {
				InitializeComponent();
			}
		}

		public override void PostInitialize() {
			base.PostInitialize();

			InitializeComponent();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
			solidProps = Data as SolidProperties;

			// Any Data that is not a SolidProperties is rejected here, so later methods can rely
			// on solidProps being set.
			if (solidProps == null)
				throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");

			UpdateMaterialCombos();

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// A call made while the flag is already set does nothing, so control changes made
			// below cannot start a nested update.
			if (updatingDialogData)
				return UpdateDialogDataResult.NONE;

			CsgNodePyramid node = treeNode as CsgNodePyramid;
			if(solidProps == null || node == null)
				return UpdateDialogDataResult.UPDATE_ERROR;

			updatingDialogData = true;
			try {
				// False loads the node into the controls; true writes the controls back to the
				// node.
				if (!updateDialogData) {
					txtName.Text = node.Name;
					cboMaterial.SelectedIndex = node.MaterialIndex;
					cboMaterialBottom.SelectedIndex = node.BottomMatIndex;
					transformSelector.TransformationMatrix = node.Transformation;
					numWidth.Value = node.Width;
					numDepth.Value = node.Depth;
					numHeight.Value = node.Height;

					return UpdateDialogDataResult.VALUES_SET;
				}
				else {
					node.Name = txtName.Text;
					// The page entry's caption follows the edited name.
					PageNode.Text = txtName.Text;
					node.MaterialIndex = cboMaterial.SelectedIndex;
					node.BottomMatIndex = cboMaterialBottom.SelectedIndex;
					// Values are copied into the node's existing matrix rather than replacing its
					// Transformation reference.
					node.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);
					node.Width = numWidth.Value;
					node.Depth = numDepth.Value;
					node.Height = numHeight.Value;

					return UpdateDialogDataResult.DATA_UPDATED;
				}
			}
			finally {
				updatingDialogData = false;
			}
		}

		public override CsgTreeNode TreeNode {
			get { return treeNode; }
			set {
				// The type check runs after the base setter has already run, so a non-pyramid node
				// throws only after the value has been passed on.
				base.TreeNode = value;
				CsgNodePyramid node = treeNode as CsgNodePyramid;
				if (node == null)
					throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodePyramid'!");
			}
		}

		protected override BoundsSelector BoundsSelector {
			get { return boundsSelector; }
		}

		protected override TransformSelector TransformSelector {
			get { return transformSelector; }
		}

		public override void UpdateMaterialCombos() {
			if (solidProps == null)
				return;

			updatingDialogData = true;
			try {
				CsgNodePyramid node = treeNode as CsgNodePyramid;

				solidProps.PopulateMaterialComboBox(cboMaterial);
				// Refilling a combo needs its selection restored: index 1 on the node selects the
				// second material, and with no node the first entry is chosen.
				if (node != null)
					cboMaterial.SelectedIndex = node.MaterialIndex;
				else
					cboMaterial.SelectedIndex = 0;

				solidProps.PopulateMaterialComboBox(cboMaterialBottom);
				if (node != null)
					cboMaterialBottom.SelectedIndex = node.BottomMatIndex;
				else
					cboMaterialBottom.SelectedIndex = 0;
			}
			finally {
				updatingDialogData = false;
			}
		}
	}
}
