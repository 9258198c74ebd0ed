/*
 * Edits a torus CSG node in a dialog page: its name, a single material, its transformation, its
 * two radii and its two segment counts. Constructing with preInitialize true reads only the size
 * and caption from resources, so PostInitialize must build the controls before the page is used.
 * OnInitDialogPage requires SolidProperties as Data and fills the material combo first.
 * UpdateDialogData either loads the node into the controls or stores the controls into the node,
 * with the updatingDialogData flag preventing re-entry.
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

	public partial class SolidTorusPropertiesPage : CsgNodeDialogPage {
		public SolidTorusPropertiesPage() : this(false) { }
		public SolidTorusPropertiesPage(bool preInitialize) {
			if (preInitialize) {
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SolidTorusPropertiesPage));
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

			// A page given any other Data type fails at once instead of running with solidProps
			// null.
			if (solidProps == null)
				throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");

			UpdateMaterialCombos();

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Returning NONE here stops updates triggered while the flag is set from recursing.
			if (updatingDialogData)
				return UpdateDialogDataResult.NONE;

			CsgNodeTorus node = treeNode as CsgNodeTorus;
			// Either a missing SolidProperties or a node of the wrong type yields UPDATE_ERROR
			// before any control or node is touched.
			if(solidProps == null || node == null)
				return UpdateDialogDataResult.UPDATE_ERROR;

			// The flag is reset in finally, so a throwing setter cannot leave the page stuck
			// ignoring updates.
			updatingDialogData = true;
			try {
				if (!updateDialogData) {
					txtName.Text = node.Name;
					cboMaterial.SelectedIndex = node.MaterialIndex;
					transformSelector.TransformationMatrix = node.Transformation;
					numTorusRadius.Value = node.TorusRadius;
					numTubeRadius.Value = node.TubeRadius;
					numTorusSegments.Value = node.TorusSegments;
					numSegments.Value = node.TubeSegments;
					return UpdateDialogDataResult.VALUES_SET;
				}
				else {
					node.Name = txtName.Text;
					PageNode.Text = txtName.Text;
					node.MaterialIndex = cboMaterial.SelectedIndex;
					// The node keeps its own matrix object and only takes the selector's values.
					node.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);
					node.TubeRadius = numTubeRadius.Value;
					node.TorusRadius = numTorusRadius.Value;
					// The segment counts are truncated by the cast, so a control value of 12.7
					// stores 12.
					node.TorusSegments = (int)numTorusSegments.Value;
					node.TubeSegments = (int)numSegments.Value;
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
				base.TreeNode = value;
				// Any node type other than CsgNodeTorus is refused after the base setter has run.
				CsgNodeTorus node = treeNode as CsgNodeTorus;
				if (node == null)
					throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeTorus'!");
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

			// Setting the flag keeps the repopulation and selection below from triggering
			// UpdateDialogData.
			updatingDialogData = true;
			try {
				solidProps.PopulateMaterialComboBox(cboMaterial);

				CsgNodeTorus node = treeNode as CsgNodeTorus;
				// Without a node the first material entry is selected; otherwise the node's stored
				// index is restored.
				if (node != null)
					cboMaterial.SelectedIndex = node.MaterialIndex;
				else
					cboMaterial.SelectedIndex = 0;
			}
			finally {
				updatingDialogData = false;
			}
		}
	}
}
