using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Profile;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CySolid.Csg;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
	/// <summary>
	/// Represents the properties page of a <see cref="CsgNodeSweep"/> object.
	/// </summary>
	public partial class SweepPropertiesPage : CsgNodeDialogPage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SweepPropertiesPage"/> class.
		/// </summary>
		public SweepPropertiesPage()
			: this(false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SweepPropertiesPage"/> class. This method also allows
		/// you to pre-initialize the page, which means that the designer code is instantiated only. Note that
		/// a pre-initialized page has to be post-initialized by <see cref="PostInitialize"/>.
		/// </summary>
		/// <param name="preInitialize">Set to <b>true</b> to initialize the page only,
		/// and <b>false</b> to fully initialized it.</param> 
		public SweepPropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				// A pre-initialized page builds no controls. It only reads its size and caption
				// from the resources so the container can lay it out before PostInitialize.
				preInitialized = true;

				ResourceManager	resourceMngr = new ResourceManager(typeof(SweepPropertiesPage));
				preInitSize = ((Size)(resourceMngr.GetObject("$this.Size")));
				preInitText = ((String)(resourceMngr.GetObject("$this.Text")));
			}
			else
			{
				// A fully initialized page sets up its controls right away. A pre-initialized one
				// waits for PostInitialize instead.
				InitializeComponent();
			}
		}

		/// <summary>
		/// Post-initializes the page if it has been created as pre-initialized (refer to 
		/// <see cref="CyDialogPage(bool)"/>). Post-initialization is done as a separate step
		/// because it requires access to the <b>PageNode</b> property, which is set by the container. <b>PageNode</b>
		/// is accessed to provide page navigation.
		/// </summary>
		/// <remarks>You only need to call this method when your derived page has been 
		/// pre-initialized. In this case, add it to the container and call <b>PostInitialize</b>
		/// afterwards.</remarks>
		public override void PostInitialize()
		{
			base.PostInitialize();

			// Called after the base step, because control setup needs the PageNode that the
			// container supplies.
			InitializeComponent();
		}

		/// <summary>
		/// Called when the dialog page is about to initialize controls.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The event information.</param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Fails fast, because the material combos and the data transfer both rely on
			// solidProps.
			solidProps = Data as SolidProperties;
			if (solidProps == null)
			{
				throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
			}

			// Fills the combos while the guard flag is set, before the base call can fire
			// selection handlers.
			UpdateMaterialCombos();
			
			// This has to be called after UpdateMaterialCombos, because it triggers handler,
			// which shouldn't get active before UpdateMaterialCombos is done, which also initializes
			// updatingDialogData...
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Transfers the data from the mechanism to the controls - and back.
		/// </summary>
		/// <param name="updateDialogData">If set to <b>true</b>, then this method transfers the data
		/// from the dialog to the mechanism. If set to <b>false</b>, then the datamechanism gets copied over
		/// to the controls.</param>
		/// <returns>The transfer result.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Programmatic writes to the editors below fire their ValueChanged handlers. This
			// guard, and the same flag checked in every handler, keeps those writes from being
			// treated as user edits or from re-entering this transfer.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.None;
			}

			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if ((solidProps == null) || (treeNode == null))
			{
				return UpdateDialogDataResult.Failure;
			}

			// Set before any control is touched so that the handlers fired by the assignments
			// return at once. The finally block clears it even if an assignment throws, or the
			// page would stop reacting to input.
			updatingDialogData = true;
			UpdateDialogDataResult result;
			try
			{
				if (updateDialogData == false)
				{
					txtName.Text = treeNode.Name;

					cboMaterial.SelectedIndex = treeNode.MaterialIndex;
					cboMaterialTop.SelectedIndex = treeNode.TopMatIndex;
					cboMaterialBottom.SelectedIndex = treeNode.BottomMatIndex;

					transformSelector.TransformationMatrix = treeNode.Transformation;

					numOriginX.Value =	treeNode.Profile.origin.x;
					numOriginY.Value = treeNode.Profile.origin.y;

					BBox2 bbox = treeNode.Profile.GetBBox();
					numWidth.Value = bbox.Width;
					numHeight.Value = bbox.Height;

					result = UpdateDialogDataResult.ProceedTraverse;
				}
				else
				{
					treeNode.Name = txtName.Text;
					this.PageNode.Text = txtName.Text;

					treeNode.MaterialIndex = cboMaterial.SelectedIndex;
					treeNode.TopMatIndex = cboMaterialTop.SelectedIndex;
					treeNode.BottomMatIndex = cboMaterialBottom.SelectedIndex;

					// Copies into the node's existing transformation instead of assigning the
					// selector's matrix, so the node does not share an object with the control.
					treeNode.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);

					treeNode.Profile.origin.x = (Double)numOriginX.Value;
					treeNode.Profile.origin.y = (Double)numOriginY.Value;

					// Writing to the node also asks the container to reset, unlike the read
					// direction, which only continues the traversal.
					result = UpdateDialogDataResult.ProceedTraverseAndReset;
				}

				// Runs in both directions so the sketch always shows the node's current profile.
				sketchProfile.Profile = treeNode.Profile;
			}
			finally
			{
				updatingDialogData = false;
			}

			return result;
		}

		/// <summary>
		/// Gets/sets the tree node of the dialog page.
		/// </summary>
		public override CsgTreeNode TreeNode
		{
			get
			{
				return treeNode;
			}

			set
			{
				// The base setter stores the node first. The type check below reads it back from
				// that field and rejects anything but a sweep node.
				base.TreeNode = value;

				CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
				if (treeNode == null)
				{
					throw new BaseInvalidOperationException("This page needs a node of type 'CsgNodeSweep'!");
				}
			}
		}

		/// <summary>
		/// Gets the bound selector.
		/// </summary>
		protected override BoundsSelector BoundsSelector
		{
			get
			{
				return boundsSelector;
			}
		}

		/// <summary>
		/// Gets the transform selector.
		/// </summary>
		protected override TransformSelector TransformSelector
		{
			get
			{
				return transformSelector;
			}
		}

		/// <summary>
		/// Updates the material combos.
		/// </summary>
		public override void UpdateMaterialCombos()
		{
			if (solidProps == null)
			{
				return;
			}

			// The combo fill and index assignments raise selection events. The flag keeps those
			// events from counting as edits.
			updatingDialogData = true;
			try
			{
				CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;

				solidProps.PopulateMaterialComboBox(cboMaterial);
				if (treeNode != null)
				{
					cboMaterial.SelectedIndex = treeNode.MaterialIndex;
				}
				else
				{
					// Without a node there is no stored index, so the first material is selected.
					cboMaterial.SelectedIndex = 0;
				}

				solidProps.PopulateMaterialComboBox(cboMaterialTop);
				if (treeNode != null)
				{
					cboMaterialTop.SelectedIndex = treeNode.TopMatIndex;
				}
				else
				{
					cboMaterialTop.SelectedIndex = 0;
				}

				solidProps.PopulateMaterialComboBox(cboMaterialBottom);
				if (treeNode != null)
				{
					cboMaterialBottom.SelectedIndex = treeNode.BottomMatIndex;
				}
				else
				{
					cboMaterialBottom.SelectedIndex = 0;
				}
			}
			finally
			{
				updatingDialogData = false;
			}
		}

		/// <summary>
		/// Occurs when the file has been changed.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void catalogFileSelector_FileChanged(object sender, FileChangedEventArgs e)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			// Ignores file changes raised while the page is loading data into its controls, or
			// when no sweep node is set.
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			// The profile category may be missing, in which case a file change is ignored.
			IFileTypeCategory cat = IOManager.IOCategories[AECCategoryType.KindOfProfile];
			if (cat != null)
			{
				ProfileLoader profileLoader = cat.IORegister.FindLoaderByExtension(e.FileName) as ProfileLoader;
				if (profileLoader != null)
				{
					// The loaded geometry is copied into the existing profile, so the node keeps
					// the same profile object. Nothing changes if the category or a matching
					// loader is absent.
					treeNode.Profile.CopyValuesFrom(profileLoader.Load(e.FileName) as IGeo2D);

					numOriginX.Value = treeNode.Profile.origin.x;
					numOriginY.Value = treeNode.Profile.origin.y;

					BBox2 bbox = treeNode.Profile.GetBBox();
					numWidth.Value = bbox.Width;
					numHeight.Value = bbox.Height;
					
					OnDialogPageChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// Occurs when the hotspot of the <see cref="sketchProfile"/> has been clicked.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void sketchProfile_HotSpotClicked(object sender, EventArgs e)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			// Only the editors are moved here. The profile origin takes these values when the page
			// data is next written to the node.
			numOriginX.Value = sketchProfile.HotSpot.x;
			numOriginY.Value = sketchProfile.HotSpot.y;

			OnDialogPageChanged(sender, e);
		}
	
		/// <summary>
		/// Occurs when it should rotate by 90° to the right.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotRight90_Click(object sender, EventArgs e)
		{
			// Negative angles turn to the right (clockwise) and positive ones to the left. The
			// step is in radians, so π/2 is 90°.
			RotateProfile(-Math.PI/2.0);
		}

		/// <summary>
		/// Occurs when it should rotate by 90° to the left.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotLeft90_Click(object sender, EventArgs e)
		{
			RotateProfile(Math.PI/2.0);
		}

		/// <summary>
		/// Occurs when it should rotate by 45° to the right.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotRight45_Click(object sender, EventArgs e) 
		{
			RotateProfile(-Math.PI/4.0);
		}

		/// <summary>
		/// Occurs when it should rotate by 45° to the left.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotLeft45_Click(object sender, EventArgs e)
		{
			RotateProfile(Math.PI/4.0);
		}

		/// <summary>
		/// Occurs when it should rotate by 30° to the right.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotRight30_Click(object sender, EventArgs e)
		{
			RotateProfile(-Math.PI/6.0);
		}

		/// <summary>
		/// Occurs when it should rotate by 30° to the left.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRotLeft30_Click(object sender, EventArgs e)
		{
			RotateProfile(Math.PI/6.0);
		}
		
		/// <summary>
		/// Rotates the sweeps profile by the specified angle.
		/// </summary>
		/// <param name="deg">The angle in radians. Negative values rotate to the right.</param>
		private void RotateProfile(Double deg)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			BBox2 bbox = treeNode.Profile.GetBBox();
			// Rotates about the centre of the bounding box, not the profile origin, so the origin
			// itself moves. The origin editors are refreshed from the profile for that reason.
			treeNode.Profile.Rotate(bbox.GetCenter(), deg);
		
			numOriginX.Value = treeNode.Profile.origin.x;
			numOriginY.Value = treeNode.Profile.origin.y;
			
			// There is no originating event here, so the page itself is passed as the source with
			// no arguments.
			OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Occurs when the user wants to invert a sweep path.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void btnInvertDirection_Click(object sender, EventArgs e)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			Poly3 poly = treeNode.Path as Poly3;
			if (poly != null)
			{
				// Only a Poly3 path is reversed. Any other path type is left as it is, yet the
				// change is still reported.
				poly.Revert();
			}

			// Reports the edit to the container, as every successful handler on this page does.
			OnDialogPageChanged(sender, e);
		}
	
		/// <summary>
		/// Occurs when the width <see cref="NumericEditor.ValueChanged"/> changed.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void numWidth_ValueChanged(object sender, EventArgs e)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			// Skips a zero width so the ratio is never computed with a zero target. This would
			// flatten the profile to a line that later edits could not scale back.
			if (Util.NearZero(numWidth.Value))
			{
				return;
			}

			BBox2 bbox = treeNode.Profile.GetBBox();
			// The ratio is taken from the box measured before scaling, so typing a width of 3 for
			// a profile 2 wide gives 1.5. Only X is scaled and the height stays as it is.
			Double scalar = numWidth.Value / bbox.Width;
			treeNode.Profile.Scale(scalar, 1);
			// Scaling can move the origin, so the editors are reloaded. Otherwise the next
			// transfer to the node would write the old origin back.
			numOriginX.Value = treeNode.Profile.origin.x;
			numOriginY.Value = treeNode.Profile.origin.y;

			OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Occurs when the height <see cref="NumericEditor.ValueChanged"/> changed.
		/// </summary>
		/// <param name="sender">Event caller.</param>
		/// <param name="e">Event arguments.</param>
		private void numHeight_ValueChanged(object sender, EventArgs e)
		{
			CsgNodeSweep treeNode = this.treeNode as CsgNodeSweep;
			if (updatingDialogData || (treeNode == null))
			{
				return;
			}

			if (Util.NearZero(numHeight.Value))
			{
				return;
			}

			BBox2 bbox = treeNode.Profile.GetBBox();
			// Same rule as the width handler, on Y only. A height of 4 typed over a measured 8
			// gives 0.5.
			Double scalar = numHeight.Value / bbox.Height;
			treeNode.Profile.Scale(1, scalar);
			numOriginX.Value = treeNode.Profile.origin.x;
			numOriginY.Value = treeNode.Profile.origin.y;

			OnDialogPageChanged(sender, e);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required by the Windows Forms designer. Do not use the code
		/// editor. The contents of this method can be modified using the form editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SweepPropertiesPage));
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.grpProfile = new System.Windows.Forms.GroupBox();
			this.lblInvertDirection = new System.Windows.Forms.Label();
			this.btnInvertDirection = new System.Windows.Forms.Button();
			this.lblWidthHeight = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblOrigin = new System.Windows.Forms.Label();
			this.lblRotate = new System.Windows.Forms.Label();
			this.numOriginY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numOriginX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.btnRotRight45 = new System.Windows.Forms.Button();
			this.btnRotRight30 = new System.Windows.Forms.Button();
			this.btnRotLeft45 = new System.Windows.Forms.Button();
			this.btnRotRight90 = new System.Windows.Forms.Button();
			this.btnRotLeft30 = new System.Windows.Forms.Button();
			this.btnRotLeft90 = new System.Windows.Forms.Button();
			this.sketchProfile = new Brivelin.CyGUI.Sketches.SketchProfile();
			this.lblFileSelector = new System.Windows.Forms.Label();
			this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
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
			this.grpProfile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numOriginY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numOriginX)).BeginInit();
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
			// grpProfile
			// 
			this.grpProfile.Controls.Add(this.lblInvertDirection);
			this.grpProfile.Controls.Add(this.btnInvertDirection);
			this.grpProfile.Controls.Add(this.lblWidthHeight);
			this.grpProfile.Controls.Add(this.numHeight);
			this.grpProfile.Controls.Add(this.numWidth);
			this.grpProfile.Controls.Add(this.lblOrigin);
			this.grpProfile.Controls.Add(this.lblRotate);
			this.grpProfile.Controls.Add(this.numOriginY);
			this.grpProfile.Controls.Add(this.numOriginX);
			this.grpProfile.Controls.Add(this.btnRotRight45);
			this.grpProfile.Controls.Add(this.btnRotRight30);
			this.grpProfile.Controls.Add(this.btnRotLeft45);
			this.grpProfile.Controls.Add(this.btnRotRight90);
			this.grpProfile.Controls.Add(this.btnRotLeft30);
			this.grpProfile.Controls.Add(this.btnRotLeft90);
			this.grpProfile.Controls.Add(this.sketchProfile);
			this.grpProfile.Controls.Add(this.lblFileSelector);
			this.grpProfile.Controls.Add(this.catalogFileSelector);
			resources.ApplyResources(this.grpProfile, "grpProfile");
			this.grpProfile.Name = "grpProfile";
			this.grpProfile.TabStop = false;
			// 
			// lblInvertDirection
			// 
			resources.ApplyResources(this.lblInvertDirection, "lblInvertDirection");
			this.lblInvertDirection.Name = "lblInvertDirection";
			// 
			// btnInvertDirection
			// 
			resources.ApplyResources(this.btnInvertDirection, "btnInvertDirection");
			this.btnInvertDirection.Name = "btnInvertDirection";
			this.btnInvertDirection.UseVisualStyleBackColor = true;
			this.btnInvertDirection.Click += new System.EventHandler(this.btnInvertDirection_Click);
			// 
			// lblWidthHeight
			// 
			resources.ApplyResources(this.lblWidthHeight, "lblWidthHeight");
			this.lblWidthHeight.Name = "lblWidthHeight";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MinValue = 0.001;
			this.numHeight.Name = "numHeight";
			this.numHeight.ShowNumericDropDown = false;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitValue;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MinValue = 0.001;
			this.numWidth.Name = "numWidth";
			this.numWidth.ShowNumericDropDown = false;
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitValue;
			// 
			// lblOrigin
			// 
			resources.ApplyResources(this.lblOrigin, "lblOrigin");
			this.lblOrigin.Name = "lblOrigin";
			// 
			// lblRotate
			// 
			resources.ApplyResources(this.lblRotate, "lblRotate");
			this.lblRotate.Name = "lblRotate";
			// 
			// numOriginY
			// 
			this.numOriginY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numOriginY, "numOriginY");
			this.numOriginY.MinValue = -100;
			this.numOriginY.Name = "numOriginY";
			this.numOriginY.ShowNumericDropDown = false;
			this.numOriginY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitValue;
			// 
			// numOriginX
			// 
			this.numOriginX.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numOriginX, "numOriginX");
			this.numOriginX.MinValue = -100;
			this.numOriginX.Name = "numOriginX";
			this.numOriginX.ShowNumericDropDown = false;
			this.numOriginX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitValue;
			// 
			// btnRotRight45
			// 
			resources.ApplyResources(this.btnRotRight45, "btnRotRight45");
			this.btnRotRight45.Name = "btnRotRight45";
			this.btnRotRight45.UseVisualStyleBackColor = true;
			this.btnRotRight45.Click += new System.EventHandler(this.btnRotRight45_Click);
			// 
			// btnRotRight30
			// 
			resources.ApplyResources(this.btnRotRight30, "btnRotRight30");
			this.btnRotRight30.Name = "btnRotRight30";
			this.btnRotRight30.UseVisualStyleBackColor = true;
			this.btnRotRight30.Click += new System.EventHandler(this.btnRotRight30_Click);
			// 
			// btnRotLeft45
			// 
			resources.ApplyResources(this.btnRotLeft45, "btnRotLeft45");
			this.btnRotLeft45.Name = "btnRotLeft45";
			this.btnRotLeft45.UseVisualStyleBackColor = true;
			this.btnRotLeft45.Click += new System.EventHandler(this.btnRotLeft45_Click);
			// 
			// btnRotRight90
			// 
			resources.ApplyResources(this.btnRotRight90, "btnRotRight90");
			this.btnRotRight90.Name = "btnRotRight90";
			this.btnRotRight90.UseVisualStyleBackColor = true;
			this.btnRotRight90.Click += new System.EventHandler(this.btnRotRight90_Click);
			// 
			// btnRotLeft30
			// 
			resources.ApplyResources(this.btnRotLeft30, "btnRotLeft30");
			this.btnRotLeft30.Name = "btnRotLeft30";
			this.btnRotLeft30.UseVisualStyleBackColor = true;
			this.btnRotLeft30.Click += new System.EventHandler(this.btnRotLeft30_Click);
			// 
			// btnRotLeft90
			// 
			resources.ApplyResources(this.btnRotLeft90, "btnRotLeft90");
			this.btnRotLeft90.Name = "btnRotLeft90";
			this.btnRotLeft90.UseVisualStyleBackColor = true;
			this.btnRotLeft90.Click += new System.EventHandler(this.btnRotLeft90_Click);
			// 
			// sketchProfile
			// 
			resources.ApplyResources(this.sketchProfile, "sketchProfile");
			this.sketchProfile.BackColor = System.Drawing.Color.White;
			this.sketchProfile.DecimalPlaces = 0;
			this.sketchProfile.Name = "sketchProfile";
			this.sketchProfile.VirtualSize = new System.Drawing.Size(188, 188);
			this.sketchProfile.HotSpotClicked += new System.EventHandler(this.sketchProfile_HotSpotClicked);
			// 
			// lblFileSelector
			// 
			resources.ApplyResources(this.lblFileSelector, "lblFileSelector");
			this.lblFileSelector.Name = "lblFileSelector";
			// 
			// catalogFileSelector
			// 
			resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
			this.catalogFileSelector.Name = "catalogFileSelector";
			this.catalogFileSelector.SplitButton = false;
			this.catalogFileSelector.UseVisualStyleBackColor = true;
			this.catalogFileSelector.FileChanged += new Brivelin.CyGUI.Controls.FileChangedEventHandler(this.catalogFileSelector_FileChanged);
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
			// SweepPropertiesPage
			// 
			this.Controls.Add(this.grpProfile);
			this.Controls.Add(this.grpCommon);
			this.Name = "SweepPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpProfile.ResumeLayout(false);
			this.grpProfile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numOriginY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numOriginX)).EndInit();
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox grpProfile;
		private CatalogFileSelector catalogFileSelector;
		private System.Windows.Forms.Label lblFileSelector;
		private Brivelin.CyGUI.Sketches.SketchProfile sketchProfile;
		private System.Windows.Forms.Button btnRotRight45;
		private System.Windows.Forms.Button btnRotRight30;
		private System.Windows.Forms.Button btnRotLeft45;
		private System.Windows.Forms.Button btnRotRight90;
		private System.Windows.Forms.Button btnRotLeft30;
		private System.Windows.Forms.Button btnRotLeft90;
		private NumericEditor numOriginX;
		private NumericEditor numHeight;
		private NumericEditor numWidth;
		private System.Windows.Forms.Label lblOrigin;
		private System.Windows.Forms.Label lblRotate;
		private NumericEditor numOriginY;
		private System.Windows.Forms.Button btnInvertDirection;
		private System.Windows.Forms.Label lblWidthHeight;
		private System.Windows.Forms.Label lblInvertDirection;
		private System.Windows.Forms.GroupBox grpCommon;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.Label lblBounds;
		private MaterialComboBox cboMaterialBottom;
		private MaterialComboBox cboMaterialTop;
		private System.Windows.Forms.Label lblMaterialBottom;
		private System.Windows.Forms.Label lblMaterialTop;
		private TransformSelector transformSelector;
		private MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		#endregion
	}
}
