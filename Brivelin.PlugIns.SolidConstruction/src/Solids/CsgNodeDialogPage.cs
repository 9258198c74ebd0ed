/*
 * Dialog pages edit one node of a CSG solid tree held by a SolidProperties object. The base page
 * stores the properties and the node. On activation it selects its node and raises a page-changed
 * event, whose handler copies the node's solid bounds into the page's bounds selector, building a
 * preview first if needed. Edits in the bounds selector are turned into a new matrix on the
 * transform selector. The boolean-operation page supplies those selectors, checks its inputs when
 * the page is initialized, and copies values between node and controls; the updatingDialogData
 * flag stops its own control writes from feeding back.
 */
using System;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CySolid.Csg;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
	public class CsgNodeDialogPage : CyUserDialogPage
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Set by a derived page's OnInitDialogPage from the page Data; every handler returns early
		/// while it is null.
		/// </summary>
		protected SolidProperties solidProps = null;
		/// <summary>
		/// Assigned through the TreeNode setter, which derived pages may use to check the node's
		/// type.
		/// </summary>
		protected CsgTreeNode treeNode = null;

		#endregion

		/// <summary>
		/// Is called by the dialog-container when this page is activated, when a sub-page is activated (which also is a child of tis page)
		/// or when the page receives the focus from another page.
		/// </summary>
		public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			base.OnPageActivated(sender, psea);
			if (solidProps != null)
			{
				// The change event below carries this node in Data, and the overridden
				// OnDialogPageChanged uses it to refresh the bounds selector.
				solidProps.SelectedNode = treeNode;

				// Fire CyDialogPageOnChanged
				CyDialogChangeEventArgs dcea = new CyDialogChangeEventArgs(DialogChangeReason.NemTreeNodeSelected, psea);
				dcea.Data = treeNode;
				OnDialogPageChanged(this, dcea);
			}
		}

		protected override void OnDialogPageChanged(object sender, EventArgs e)
		{
			base.OnDialogPageChanged(sender, e);
			// Skipped while UpdateDialogData writes the controls, and when the page has not been
			// given its properties or node yet.
			if (updatingDialogData || solidProps == null || treeNode == null)
				return;
			// The base page returns null here, so bounds are only shown on derived pages that
			// override BoundsSelector.
			BoundsSelector bs = BoundsSelector;
			if (bs == null)
				return;
			// Without solid info there are no bounds to show, so the preview object is built
			// first.
			if (treeNode.SolidInfo == null)
			{
				solidProps.CreatePreviewObject();
			}
			bs.Boundaries = treeNode.SolidInfo.Bounds;
		}

		//----------------------------------------------------------------------

		public virtual CsgTreeNode TreeNode
		{
			get { return this.treeNode; }
			set
			{
				this.treeNode = value;
				// The node name becomes the page's text before the controls exist.
				if (this.treeNode != null)
					this.preInitText = this.treeNode.Name;
			}
		}

		/// <summary>
		/// Null by default; with null both bounds handlers leave the page unchanged.
		/// </summary>
		protected virtual BoundsSelector BoundsSelector
		{
			get { return null; }
		}

		protected virtual TransformSelector TransformSelector
		{
			get { return null; }
		}

		//----------------------------------------------------------------------

		public virtual void UpdateMaterialCombos()
		{
		}

		//----------------------------------------------------------------------

		/// <summary>
		/// Change in a boundary value -> modify the transformation-matrix
		/// </summary>
		protected void OnBoundsChanged(object sender, EventArgs e)
		{
			if (solidProps == null || updatingDialogData)
				return;
			BoundsSelector bndsSel = sender as BoundsSelector;
			TransformSelector transSel = this.TransformSelector;
			if (bndsSel == null || transSel == null)
				return;
			if (treeNode == null || treeNode.SolidInfo == null || treeNode.SolidInfo.Bounds == null)
				return;
			Vector3 refBndMin = treeNode.SolidInfo.Bounds.BoxMin;	// Referenzpunkt MIN (untere linke vordere Ecke)
			Vector3 refBndMax = treeNode.SolidInfo.Bounds.BoxMax;	// Referenzpunkt MAX (obere rechte hintere Ecke)
			Vector3 newBndMin = bndsSel.Boundaries.BoxMin;			// Referenzpunkt MIN (untere linke vordere Ecke)
			Vector3 newBndMax = bndsSel.Boundaries.BoxMax;			// Referenzpunkt MAX (obere rechte hintere Ecke)
			// Stops here when the selector only shows the node's own bounds, as after
			// OnDialogPageChanged sets them, so the matrix is not rebuilt.
			if (refBndMin.NearEqual(newBndMin) && refBndMax.NearEqual(newBndMax))
				return;

			Vector3 curScale = new Vector3();
			Vector3 curTrans = new Vector3();
			Vector3 curRot = new Vector3();
			Vector3 curShear = new Vector3();
			// Only the decomposed scale and rotation are reused below; the old translation is
			// replaced by the new box centre, and shear is not reapplied.
			Matrix4.Decompose(transSel.Transformation.Matrix, curScale, curTrans, curRot, curShear);

			// New translation is the centre of the new box, e.g. x from 1 to 5 gives nx = 3.
			double nx = 0.5 * (newBndMin.x + newBndMax.x);
			double ny = 0.5 * (newBndMin.y + newBndMax.y);
			double nz = 0.5 * (newBndMin.z + newBndMax.z);
			// Width maps to x, depth to y, height to z; a box 2 wide resized to 4 gives sx = 2,
			// which multiplies the current x scale. A zero source extent gives an infinite or NaN
			// ratio.
			double sx = (bndsSel.Boundaries.BoxWidth / treeNode.SolidInfo.Bounds.BoxWidth);
			double sy = (bndsSel.Boundaries.BoxDepth / treeNode.SolidInfo.Bounds.BoxDepth);
			double sz = (bndsSel.Boundaries.BoxHeight / treeNode.SolidInfo.Bounds.BoxHeight);

			// Rebuilt in the order scale, rotate, move, so scaling happens about the origin before
			// the object is placed at the new centre.
			transSel.Transformation.Reset();
			transSel.Transformation.Scale(curScale.x * sx, curScale.y * sy, curScale.z * sz);
			transSel.Transformation.Rotate(curRot);
			transSel.Transformation.Move(nx, ny, nz);
			// Raises TransformationChanged, which the derived page routes to OnVisualParamChanged.
			transSel.InvokeTransformationChange();

			return;	// OnBoundsChanged
		}

		/// <summary>
		/// Material selection changed -> OnVisualParamChanged()
		/// </summary>
		protected void OnMaterialIndexChanged(object sender, EventArgs e)
		{
			if (solidProps == null || updatingDialogData)
				return;
			// A single material goes to OnMaterialChanged; with several, the change is treated as
			// a visual parameter change.
			if (solidProps.Materials.Count == 1)	// bei nur 1 Material ist es 'single', daher Fragen nach Unterdrückung überflüssig)
			{
				base.OnMaterialChanged(sender, e);
			}
			else
			{
				base.OnVisualParamChanged(sender, e);
			}
		}
	}

	//==========================================================================

	/// <summary>
	/// Properties-page of a boolean operation node
	/// </summary>
	public class BooleanOperationPropertiesPage : CsgNodeDialogPage
	{
		#region - - - - - - Controls - - - - - -

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox grpCommon;
		private TransformSelector transformSelector;
		private System.Windows.Forms.Label lblBounds;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.Label lblOperation;
		private System.Windows.Forms.ComboBox cboOperation;
		private System.Windows.Forms.Label lblTransformation;

		#endregion

		#region - - - - - - Constructor/Destructor - - - - - -

		public BooleanOperationPropertiesPage()
			: this(false)
		{
		}

		/// <summary>
		/// With preInitialize only the page text and size are read from resources; the controls are
		/// built later in PostInitialize.
		/// </summary>
		public BooleanOperationPropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				this.preInitialized = true;
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanOperationPropertiesPage));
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
		/// Does all that's needed after InitializeComponent() has been called in the constructor.<para/>
		/// Have to does addl.controls-initializations and layout adjustments for the alternate controls here, 
		/// cause InitializeComponent() resets the layout of these controls if you call it in the constructor.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeComponent();
		}

		/// <summary>
		/// Will be called in the OnPageActivated()-method of the page to inform the page about the platform,
		/// the bounding-box of the whole project, the element's node and other parameters, all passed by
		/// the property 'Data' of the CyDpDialogPageEventArgs.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The page needs SolidProperties in Data and a node set through TreeNode beforehand;
			// otherwise it throws before base initialization.
			this.solidProps = this.Data as SolidProperties;
			if (this.solidProps == null)
				throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
			if (treeNode == null)
				throw new BaseInvalidOperationException("This page needs a tree-node-reference!");
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// With false the node's values are written into the controls; with true the controls are
		/// read back into the node.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;
			CsgNodeOperation node = this.treeNode as CsgNodeOperation;
			if (solidProps == null || node == null)
				return UpdateDialogDataResult.Error;
			updatingDialogData = true;
			try
			{
				if (!updateDialogData)
				{
					// Set/Update dialog all controls/configs
					txtName.Text = node.Name;
					// The combo index is cast directly to the enum, so the four resource items
					// must stay in BooleanOperation order.
					cboOperation.SelectedIndex = (int)node.Operation;
					this.transformSelector.TransformationMatrix = node.Transformation;

					return UpdateDialogDataResult.DataViewChanged;
				}
				else
				{
					// Get/Preserve dialog all controls/configs
					node.Name = txtName.Text;
					base.PageNode.Text = txtName.Text;

					node.Operation = (BooleanOperation)cboOperation.SelectedIndex;
					// If the node's Name setter stored a different value, the text box and tree
					// entry take the node's value.
					if (!string.Equals(node.Name, txtName.Text))
					{
						txtName.Text = node.Name;
						base.PageNode.Text = node.Name;
					}

					// Values are copied into the node's existing matrix instead of replacing the
					// object.
					node.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
					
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
				// The base setter stores the node and the page text before the type check, so a
				// wrong node type is stored and then throws.
				base.TreeNode = value;
				CsgNodeOperation boolNode = treeNode as CsgNodeOperation;
				if (boolNode == null)
					throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeOperation'!");
				// Picks the tree icon by operation; any other value keeps the current icon.
				switch (boolNode.Operation)
				{
					case BooleanOperation.Merge:
						this.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsMerge");
						break;

					case BooleanOperation.Union:
						this.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsUnion");
						break;

					case BooleanOperation.Intersection:
						this.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsIntersection");
						break;

					case BooleanOperation.Difference:
						this.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsDifference");
						break;
				}
				this.ListImage = null;
			}
		}

		protected override BoundsSelector BoundsSelector
		{
			get { return this.boundsSelector; }
		}

		protected override TransformSelector TransformSelector
		{
			get { return this.transformSelector; }
		}

		//----------------------------------------------------------------------

		private void OnBoundsChanged2(object sender, EventArgs e)
		{
			if (treeNode == null || treeNode.SolidInfo == null || treeNode.SolidInfo.Bounds == null)
				return;

			// Calculate scale-factors
			double sx = (boundsSelector.Boundaries.BoxWidth / treeNode.SolidInfo.Bounds.BoxWidth);
			double sy = (boundsSelector.Boundaries.BoxDepth / treeNode.SolidInfo.Bounds.BoxDepth);
			double sz = (boundsSelector.Boundaries.BoxHeight / treeNode.SolidInfo.Bounds.BoxHeight);

			// Check some 'Hen-and-Egg'-situations
			Vector3 solidBndCenter = treeNode.SolidInfo.Bounds.SphereCenter; 
			Vector3 newBndsCenter = boundsSelector.Boundaries.SphereCenter; 
			// No change when the centres match and every scale factor is about 1.
			if (solidBndCenter.NearEqual(newBndsCenter) 
				&& Util.NearEqual(sx, 1.0) && Util.NearEqual(sy, 1.0) && Util.NearEqual(sz, 1.0))
				return;

			transformSelector.Transformation.Move(-treeNode.SolidInfo.Bounds.SphereCenter);
			transformSelector.Transformation.Scale(sx, sy, sz);
			transformSelector.Transformation.Move(treeNode.SolidInfo.Bounds.SphereCenter);
			transformSelector.Transformation.Move(boundsSelector.Boundaries.SphereCenter - treeNode.SolidInfo.Bounds.SphereCenter);
			transformSelector.InvokeTransformationChange();
		}

		#endregion

		#region - - - - - - Designer - - - - - -

		/// <summary>
		/// Handlers are attached after resources are applied and layout resumes, so setting up the
		/// controls raises no change events.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanOperationPropertiesPage));
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.lblOperation = new System.Windows.Forms.Label();
			this.cboOperation = new System.Windows.Forms.ComboBox();
			this.lblBounds = new System.Windows.Forms.Label();
			this.boundsSelector = new BoundsSelector();
			this.transformSelector = new TransformSelector();
			this.lblTransformation = new System.Windows.Forms.Label();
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
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.lblOperation);
			this.grpCommon.Controls.Add(this.cboOperation);
			this.grpCommon.Controls.Add(this.lblBounds);
			this.grpCommon.Controls.Add(this.boundsSelector);
			this.grpCommon.Controls.Add(this.transformSelector);
			this.grpCommon.Controls.Add(this.lblTransformation);
			this.grpCommon.Controls.Add(this.txtName);
			this.grpCommon.Controls.Add(this.lblName);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			this.grpCommon.TabStop = false;
			// 
			// lblOperation
			// 
			resources.ApplyResources(this.lblOperation, "lblOperation");
			this.lblOperation.Name = "lblOperation";
			// 
			// cboOperation
			// 
			this.cboOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOperation.Items.AddRange(new object[] {
				resources.GetString("cboOperation.Items"),
				resources.GetString("cboOperation.Items1"),
				resources.GetString("cboOperation.Items2"),
				resources.GetString("cboOperation.Items3")});
			resources.ApplyResources(this.cboOperation, "cboOperation");
			this.cboOperation.Name = "cboOperation";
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
			// lblTransformation
			// 
			resources.ApplyResources(this.lblTransformation, "lblTransformation");
			this.lblTransformation.Name = "lblTransformation";
			// 
			// BooleanOperationPropertiesPage
			// 
			this.Controls.Add(this.grpCommon);
			this.Name = "BooleanOperationPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			// A changed control hands its value to the node at once (as the cylinder page does);
			// the dialog's OK takes the data as the page left it.
			this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.cboOperation.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(this.OnVisualParamChanged);
			this.boundsSelector.BoundsChanged += new System.EventHandler(this.OnBoundsChanged);
		}

		#endregion
	}
}
