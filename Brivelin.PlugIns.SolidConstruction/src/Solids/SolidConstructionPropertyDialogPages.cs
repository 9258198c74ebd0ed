/*
 * Two property pages for a solid construction dialog. The first edits a SolidSubtractionProperties
 * object: whether elements and objects are subtracted, the foils they come from, and which types
 * are left out, plus a line-properties preview. The second edits a CsgNodePlane held in the page's
 * tree node: its name, material, transformation and size, and it can flip the plane's direction.
 * Both pages are built in one of two ways: the bool constructor either builds all controls at
 * once, or only reads size and caption from resources and leaves the controls to PostInitialize.
 * In both pages, UpdateDialogData copies values one way or the other depending on its flag, and
 * the updatingDialogData flag makes any nested call return None while a copy is running.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyPlugIn;
using Brivelin.CySolid.Csg;
using CyUtil = Brivelin.PrilaZo;
using CyDocument = Brivelin.CyCore.Document;
using Foil = Brivelin.CyCore.BFoil;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
	/// <summary>
	/// Summary description for SolidSubtractionPropertiesPage.
	/// </summary>
	public class SolidSubtractionPropertiesPage : CyUserDialogPage
	{
		#region Controls

		/// <summary>
		/// Bound to the object's LineProps in OnInitDialogPage; its PropertiesChanged event is
		/// routed to OnNonVisualParamChanged.
		/// </summary>
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
		private System.Windows.Forms.GroupBox grpView2D;
		private Label lblLineProperties;
		private GroupBox grpSubtraction;
		private ObjectScopeSelector objectScopeSelector;
		private CheckBox chkObjects;
		private CheckBox chkElements;
		private Label lblElementScope;
		private ObjectTypeSelector elementTypeSelector;
		private Label lblElementTypes;
		private Label lblObjectTypes;
		private Label lblObjectScope;
		private ObjectTypeSelector objectTypeSelector;
		private ObjectScopeSelector elementScopeSelector;

		#endregion

		/// <summary>
		/// Set from Data in OnInitDialogPage and null before that, which is why OnPageActivated
		/// tests it.
		/// </summary>
		private SolidSubtractionProperties solidSubtractionProps;

		public SolidSubtractionPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// With preInitialize true, only the page size and caption are read from resources and
		/// preInitialized is set; the controls are first created in PostInitialize. With false, the
		/// controls are created here.
		/// </summary>
		public SolidSubtractionPropertiesPage(bool preInitialize)
		{
			// needed for Windows.Forms class composition
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SolidSubtractionPropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeDialogPage();
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeDialogPage();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Data must be a SolidSubtractionProperties; any other type throws, so the rest of the
			// page can rely on the cast.
			solidSubtractionProps = Data as SolidSubtractionProperties;

			if (solidSubtractionProps == null)
			{
				throw new CyUtil.BaseInvalidOperationException("This page is intended for 'SolidSubtractionProperties' only!");
			}

			prvLineProperties.LineProperties = solidSubtractionProps.LineProps;

			// When Data's parent is not a BaseObject, the application's active document and foil
			// are used instead, so the scope selectors always get a document and foil to list
			// from.
			BaseObject parent = this.Data.Parent as BaseObject;

			CyDocument doc = (parent == null) ? Brivelin.CyCore.Application.ActiveDocument : parent.Document;
			Foil foil = (parent == null) ? Brivelin.CyCore.Application.ActiveFoil : parent.Foil;

			elementScopeSelector.Initialize(doc, foil);
			objectScopeSelector.Initialize(doc, foil);

			// The type selectors only offer the categories AECManager lists for subtraction.
			elementTypeSelector.SupportedCategories = AECManager.SubtractionElements;
			objectTypeSelector.SupportedCategories = AECManager.SubtractionObjects;

			// The base call comes last, after the preview and selectors have their document, foil
			// and categories.
			base.OnInitDialogPage(sender, e);
		}

		public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			base.OnPageActivated(sender, psea);
			if (this.solidSubtractionProps != null)
			{
				// Clears SelectedNode whenever this page is shown, then reports an ObjectChanged
				// change to the dialog.
				this.solidSubtractionProps.SelectedNode = null;
				OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.ObjectChanged, psea));
			}
		}

		/// <summary>
		/// A true flag copies the controls into the properties and returns PropertiesChanged; a
		/// false flag copies the properties into the controls and returns ValuesCopiedToControls.
		/// It returns None when re-entered and ControlsEnableStateChangedOnly when Data has the
		/// wrong type.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.None;
			}
			SolidSubtractionProperties sp = Data as SolidSubtractionProperties;
			if (sp == null)
			{
				return UpdateDialogDataResult.ControlsEnableStateChangedOnly;
			}

			// The assignments below raise CheckedChanged and SelectionChanged events. Until the
			// finally block clears the flag, any nested UpdateDialogData call returns None, even
			// if an assignment throws.
			this.updatingDialogData = true;

			UpdateDialogDataResult result;

			try
			{
				if (updateDialogData)
				{
					// UI -> data
					sp.ElementSubtraction = chkElements.Checked;
					sp.ElementFoils = elementScopeSelector.Selection;
					// The selector is given the collection held by sp instead of assigning a new
					// one to sp.
					elementTypeSelector.GetExcludedTypes(sp.ExcludedElementTypes);
					sp.ObjectSubtraction = chkObjects.Checked;
					sp.ObjectFoils = objectScopeSelector.Selection;
					objectTypeSelector.GetExcludedTypes(sp.ExcludedObjectTypes);

					result = UpdateDialogDataResult.PropertiesChanged;
				}
				else
				{
					// data -> UI
					chkElements.Checked = sp.ElementSubtraction;
					elementScopeSelector.Selection = sp.ElementFoils;
					elementTypeSelector.ExcludedTypes = sp.ExcludedElementTypes;
					chkObjects.Checked = sp.ObjectSubtraction;
					objectScopeSelector.Selection = sp.ObjectFoils;
					objectTypeSelector.ExcludedTypes = sp.ExcludedObjectTypes;

					result = UpdateDialogDataResult.ValuesCopiedToControls;
				}

				// The enable state always follows sp. In the UI-to-data direction, sp was just set
				// from the checkboxes, so clearing chkElements disables the element scope and type
				// controls and their labels.
				lblElementScope.Enabled = sp.ElementSubtraction;
				elementScopeSelector.Enabled = sp.ElementSubtraction;
				lblElementTypes.Enabled = sp.ElementSubtraction;
				elementTypeSelector.Enabled = sp.ElementSubtraction;
				lblObjectScope.Enabled = sp.ObjectSubtraction;
				objectScopeSelector.Enabled = sp.ObjectSubtraction;
				lblObjectTypes.Enabled = sp.ObjectSubtraction;
				objectTypeSelector.Enabled = sp.ObjectSubtraction;
			}
			finally
			{
				this.updatingDialogData = false;
			}

			return result;
		}

		/// <summary>
		/// Handlers are attached only after InitializeComponent, so the designer's own property
		/// settings never reach OnNonVisualParamChanged.
		/// </summary>
		private void InitializeDialogPage()
		{
            updatingDialogData = true;

            InitializeComponent();

			initiallyFocusedControl = chkElements;

			this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnNonVisualParamChanged);
			this.chkElements.CheckedChanged += new EventHandler(this.OnNonVisualParamChanged);
			this.elementScopeSelector.SelectionChanged += new EventHandler(this.OnNonVisualParamChanged);
			this.elementTypeSelector.SelectionChanged += new EventHandler(this.OnNonVisualParamChanged);
			this.chkObjects.CheckedChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.objectScopeSelector.SelectionChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.objectTypeSelector.SelectionChanged += new System.EventHandler(this.OnNonVisualParamChanged);

            updatingDialogData = false;

		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidSubtractionPropertiesPage));
            this.grpView2D = new System.Windows.Forms.GroupBox();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.grpSubtraction = new System.Windows.Forms.GroupBox();
            this.lblObjectTypes = new System.Windows.Forms.Label();
            this.lblObjectScope = new System.Windows.Forms.Label();
            this.objectTypeSelector = new Brivelin.CyCore.Controls.ObjectTypeSelector();
            this.lblElementTypes = new System.Windows.Forms.Label();
            this.lblElementScope = new System.Windows.Forms.Label();
            this.elementTypeSelector = new Brivelin.CyCore.Controls.ObjectTypeSelector();
            this.chkObjects = new System.Windows.Forms.CheckBox();
            this.chkElements = new System.Windows.Forms.CheckBox();
            this.objectScopeSelector = new Brivelin.CyCore.Controls.ObjectScopeSelector();
            this.elementScopeSelector = new Brivelin.CyCore.Controls.ObjectScopeSelector();
            this.grpView2D.SuspendLayout();
            this.grpSubtraction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpView2D
            // 
            this.grpView2D.Controls.Add(this.prvLineProperties);
            this.grpView2D.Controls.Add(this.lblLineProperties);
            resources.ApplyResources(this.grpView2D, "grpView2D");
            this.grpView2D.Name = "grpView2D";
            this.grpView2D.TabStop = false;
            // 
            // prvLineProperties
            // 
            this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
            this.prvLineProperties.Name = "prvLineProperties";
            // 
            // lblLineProperties
            // 
            resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // grpSubtraction
            // 
            this.grpSubtraction.Controls.Add(this.lblObjectTypes);
            this.grpSubtraction.Controls.Add(this.lblObjectScope);
            this.grpSubtraction.Controls.Add(this.objectTypeSelector);
            this.grpSubtraction.Controls.Add(this.lblElementTypes);
            this.grpSubtraction.Controls.Add(this.lblElementScope);
            this.grpSubtraction.Controls.Add(this.elementTypeSelector);
            this.grpSubtraction.Controls.Add(this.chkObjects);
            this.grpSubtraction.Controls.Add(this.chkElements);
            this.grpSubtraction.Controls.Add(this.objectScopeSelector);
            this.grpSubtraction.Controls.Add(this.elementScopeSelector);
            resources.ApplyResources(this.grpSubtraction, "grpSubtraction");
            this.grpSubtraction.Name = "grpSubtraction";
            this.grpSubtraction.TabStop = false;
            // 
            // lblObjectTypes
            // 
            resources.ApplyResources(this.lblObjectTypes, "lblObjectTypes");
            this.lblObjectTypes.Name = "lblObjectTypes";
            // 
            // lblObjectScope
            // 
            resources.ApplyResources(this.lblObjectScope, "lblObjectScope");
            this.lblObjectScope.Name = "lblObjectScope";
            // 
            // objectTypeSelector
            // 
            resources.ApplyResources(this.objectTypeSelector, "objectTypeSelector");
            this.objectTypeSelector.Name = "objectTypeSelector";
            this.objectTypeSelector.SplitButton = false;
            this.objectTypeSelector.UseVisualStyleBackColor = true;
            // 
            // lblElementTypes
            // 
            resources.ApplyResources(this.lblElementTypes, "lblElementTypes");
            this.lblElementTypes.Name = "lblElementTypes";
            // 
            // lblElementScope
            // 
            resources.ApplyResources(this.lblElementScope, "lblElementScope");
            this.lblElementScope.Name = "lblElementScope";
            // 
            // elementTypeSelector
            // 
            resources.ApplyResources(this.elementTypeSelector, "elementTypeSelector");
            this.elementTypeSelector.Name = "elementTypeSelector";
            this.elementTypeSelector.SplitButton = false;
            this.elementTypeSelector.UseVisualStyleBackColor = true;
            // 
            // chkObjects
            // 
            resources.ApplyResources(this.chkObjects, "chkObjects");
            this.chkObjects.Name = "chkObjects";
            this.chkObjects.UseVisualStyleBackColor = true;
            // 
            // chkElements
            // 
            resources.ApplyResources(this.chkElements, "chkElements");
            this.chkElements.Name = "chkElements";
            this.chkElements.UseVisualStyleBackColor = true;
            // 
            // objectScopeSelector
            // 
            resources.ApplyResources(this.objectScopeSelector, "objectScopeSelector");
            this.objectScopeSelector.Name = "objectScopeSelector";
            this.objectScopeSelector.SplitButton = false;
            this.objectScopeSelector.UseVisualStyleBackColor = true;
            // 
            // elementScopeSelector
            // 
            resources.ApplyResources(this.elementScopeSelector, "elementScopeSelector");
            this.elementScopeSelector.Name = "elementScopeSelector";
            this.elementScopeSelector.SplitButton = false;
            this.elementScopeSelector.UseVisualStyleBackColor = true;
            // 
            // SolidSubtractionPropertiesPage
            // 
            this.Controls.Add(this.grpSubtraction);
            this.Controls.Add(this.grpView2D);
            this.Name = "SolidSubtractionPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpView2D.ResumeLayout(false);
            this.grpView2D.PerformLayout();
            this.grpSubtraction.ResumeLayout(false);
            this.grpSubtraction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
	}

	/// <summary>
	/// Summary description for SolidPlanePropertiesPage.
	/// </summary>
	public class SolidPlanePropertiesPage : CsgNodeDialogPage
	{
		#region Controls

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private NumericEditor numWidth;
		private System.Windows.Forms.Label lblWidth;
		private NumericEditor numDepth;
		private System.Windows.Forms.Label lblDepth;
		private NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.GroupBox grpRepresentation;
		/// <summary>
		/// Exposed to the base class through the TransformSelector property.
		/// </summary>
		private TransformSelector transformSelector;
		private MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private BoundsSelector boundsSelector;
		private System.Windows.Forms.Label lblBounds;
		private System.Windows.Forms.GroupBox grpParameters;
		private System.Windows.Forms.Button btnInvertDirection;
		private System.Windows.Forms.Label lblNormalValues;
		private System.Windows.Forms.Label lblNormal;
		private GroupBox grpCommon;

		#endregion

		public SolidPlanePropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Same two-way construction as the subtraction page: either read only size and caption
		/// now, or build the controls at once.
		/// </summary>
		public SolidPlanePropertiesPage(bool preInitialize)
		{
			// needed for Windows.Forms class composition
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SolidPlanePropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeDialogPage();
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeDialogPage();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// solidProps is declared outside this class; it must hold a SolidProperties, or
			// initialization throws.
			solidProps = Data as SolidProperties;

			if (solidProps == null)
			{
				throw new CyUtil.BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
			}

			// Fills the material list before the base runs, so a material index copied into the
			// combo has entries to point at.
			UpdateMaterialCombos();

			base.OnInitDialogPage(sender, e);
		}

		private void InitializeDialogPage()
		{
			updatingDialogData = true;

			InitializeComponent();

			initiallyFocusedControl = txtName;

			// Replaces the 0.001 minimum set in InitializeComponent with the document's minimum
			// linear length.
			numWidth.MinValue = CyDocument.GetSettings(CyCore.CoordinateValueTypes.Linear).Editor.MinLength;
			numDepth.MinValue = CyDocument.GetSettings(CyCore.CoordinateValueTypes.Linear).Editor.MinLength;
			numHeight.MinValue = CyDocument.GetSettings(CyCore.CoordinateValueTypes.Linear).Editor.MinLength;

			this.txtName.TextChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numWidth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numDepth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numHeight.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.OnVisualParamChanged);
			// Goes through OnTransformationChanged because this event uses a
			// TransformationEventHandler rather than a plain EventHandler.
			this.transformSelector.TransformationChanged += new CyGUI.Controls.TransformationEventHandler(this.OnTransformationChanged);

			updatingDialogData = false;

		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.None;
			}
			// Both solidProps and a plane tree node are needed. If either is missing, only the
			// enable state is reported.
			CsgNodePlane plane = treeNode as CsgNodePlane;
			if (solidProps == null || plane == null)
			{
				return UpdateDialogDataResult.ControlsEnableStateChangedOnly;
			}

			this.updatingDialogData = true;

			UpdateDialogDataResult result;
			try
			{
				if (!updateDialogData)
				{
					// data -> UI
					this.txtName.Text = plane.Name;
					// Relies on UpdateMaterialCombos having filled the combo, so that
					// MaterialIndex falls within its items.
					cboMaterial.SelectedIndex = plane.MaterialIndex;
					transformSelector.TransformationMatrix = plane.Transformation;
					numWidth.Value = plane.Width;
					numDepth.Value = plane.Depth;
					numHeight.Value = plane.Height;

					result = UpdateDialogDataResult.ValuesCopiedToControls;
				}
				else
				{
					// UI -> data
					plane.Name = txtName.Text;
					// Mirrors the new name into the page's tree entry.
					this.PageNode.Text = txtName.Text;
					plane.MaterialIndex = cboMaterial.SelectedIndex;
					// Copies the matrix values into the plane's existing Transformation object
					// instead of replacing it.
					plane.Transformation.CopyValuesFrom(transformSelector.TransformationMatrix);
					plane.Width = numWidth.Value;
					plane.Depth = numDepth.Value;
					plane.Height = numHeight.Value;

					result = UpdateDialogDataResult.PropertiesChanged;
				}

				// Refreshed in both directions with three decimals, e.g. a normal of (0, 0, 1)
				// shows "x/y/z 0.000 / 0.000 / 1.000", using the current culture's decimal
				// separator.
				this.lblNormalValues.Text = string.Format("x/y/z {0:0.000} / {1:0.000} / {2:0.000}",
					plane.Plane.Normal.x, plane.Plane.Normal.y, plane.Plane.Normal.z);
			}
			finally
			{
				this.updatingDialogData = false;
			}

			return result;
		}

		public override CsgTreeNode TreeNode
		{
			get
			{
				return treeNode;
			}
			set
			{
				// The base setter stores the value first; the type check runs afterwards and
				// throws for any node that is not a CsgNodePlane.
				base.TreeNode = value;

				CsgNodePlane plane = treeNode as CsgNodePlane;
				if (plane == null)
				{
					throw new CyUtil.BaseInvalidOperationException("This page needs a node of type 'CsgNodePlane'!");
				}
			}
		}

		/// <summary>
		/// The plane was moved or turned in the transform selector: the preview follows.
		/// </summary>
		private void OnTransformationChanged(object sender, EventArgs e)
		{
			OnVisualParamChanged(sender, e);
		}

		/// <summary>
		/// Lets the base class reach this page's own bounds selector.
		/// </summary>
		protected override BoundsSelector BoundsSelector
		{
			get
			{
				return boundsSelector;
			}
		}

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
			// Without solidProps there is nothing to fill the combo from, so it is left as it is.
			if (solidProps == null)
			{
				return;
			}

			// Refilling the combo raises SelectedIndexChanged, which is wired to
			// OnVisualParamChanged; the flag makes any UpdateDialogData call it causes return
			// None.
			updatingDialogData = true;
			try
			{
				CsgNodePlane sphere = treeNode as CsgNodePlane;

				solidProps.PopulateMaterialComboBox(cboMaterial);
				if (sphere != null)
				{
					cboMaterial.SelectedIndex = sphere.MaterialIndex;
				}
				else
				{
					// With no plane node to read from, the first material is selected.
					cboMaterial.SelectedIndex = 0;
				}
			}
			finally
			{
				this.updatingDialogData = false;
			}
		}

		/// <summary>
		/// Wired to the button's Click event in InitializeComponent. Inverting the normal and
		/// negating D together describe the same set of points facing the other way: normal (0, 0,
		/// 1) with D 2 becomes (0, 0, -1) with D -2. The change is then reported through
		/// OnDialogPageChanged.
		/// </summary>
		private void btnInvertDirection_Click(object sender, EventArgs e)
		{
			CsgNodePlane plane = treeNode as CsgNodePlane;
			if (plane != null)
			{
				plane.Plane.Normal.Invert();
				plane.Plane.D = -plane.Plane.D;
				OnDialogPageChanged(sender, e);
			}
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidPlanePropertiesPage));
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblWidth = new System.Windows.Forms.Label();
            this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.grpRepresentation = new System.Windows.Forms.GroupBox();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.lblBounds = new System.Windows.Forms.Label();
            this.boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
            this.transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
            this.cboMaterial = new Brivelin.CyGUI.Controls.MaterialComboBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.lblTransformation = new System.Windows.Forms.Label();
            this.grpParameters = new System.Windows.Forms.GroupBox();
            this.btnInvertDirection = new System.Windows.Forms.Button();
            this.lblNormalValues = new System.Windows.Forms.Label();
            this.lblNormal = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            this.grpCommon.SuspendLayout();
            this.grpParameters.SuspendLayout();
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
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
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
            this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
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
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // grpRepresentation
            // 
            this.grpRepresentation.Controls.Add(this.lblHeight);
            this.grpRepresentation.Controls.Add(this.numHeight);
            this.grpRepresentation.Controls.Add(this.lblDepth);
            this.grpRepresentation.Controls.Add(this.numDepth);
            this.grpRepresentation.Controls.Add(this.lblWidth);
            this.grpRepresentation.Controls.Add(this.numWidth);
            resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
            this.grpRepresentation.Name = "grpRepresentation";
            this.grpRepresentation.TabStop = false;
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
            // grpParameters
            // 
            this.grpParameters.Controls.Add(this.btnInvertDirection);
            this.grpParameters.Controls.Add(this.lblNormalValues);
            this.grpParameters.Controls.Add(this.lblNormal);
            resources.ApplyResources(this.grpParameters, "grpParameters");
            this.grpParameters.Name = "grpParameters";
            this.grpParameters.TabStop = false;
            // 
            // btnInvertDirection
            // 
            resources.ApplyResources(this.btnInvertDirection, "btnInvertDirection");
            this.btnInvertDirection.Name = "btnInvertDirection";
            this.btnInvertDirection.UseVisualStyleBackColor = true;
            this.btnInvertDirection.Click += new System.EventHandler(this.btnInvertDirection_Click);
            // 
            // lblNormalValues
            // 
            resources.ApplyResources(this.lblNormalValues, "lblNormalValues");
            this.lblNormalValues.Name = "lblNormalValues";
            // 
            // lblNormal
            // 
            resources.ApplyResources(this.lblNormal, "lblNormal");
            this.lblNormal.Name = "lblNormal";
            // 
            // SolidPlanePropertiesPage
            // 
            this.Controls.Add(this.grpParameters);
            this.Controls.Add(this.grpRepresentation);
            this.Controls.Add(this.grpCommon);
            this.Name = "SolidPlanePropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            this.grpParameters.ResumeLayout(false);
            this.grpParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
