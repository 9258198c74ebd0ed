/*
 * Edits a SolidConstructionProperties object: its 2D line properties, the show-material flag, and
 * a list of materials that has one texture transform per material. The controls are built either
 * in the constructor or, for a pre-initialized page, later in PostInitialize; in that case the
 * constructor only reads the page size and text from resources. OnInitDialogPage binds the data
 * and fills the material combo. Selecting a combo entry loads that material and its transform into
 * the two selectors, while the new, delete and optimize buttons edit the Materials and
 * TexTransformList lists directly and then refill the combo. Each refill also updates the material
 * combos of CsgNodeDialogPage pages found under the container's other page nodes.
 */
namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    using System;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;
    using Brivelin.CyAEC.Elements.SolidConstruction;
    using Brivelin.CyAEC.Materials;
    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.PrilaZo;

    /// <summary>
    /// Dialog page for the solid construction's properties.
    /// </summary>
    public class SolidConstructionPropertiesPage : CyUserDialogPage
    {
        #region Fields

        private const int PreInitializationCount = 1;

        /// <summary>
        /// True while the page itself changes the combo selection or loads the selectors.
        /// OnAECMaterialChanged returns at once while it is set, so the page's own updates of the
        /// material selector are not handled as user edits.
        /// </summary>
        private bool settingComboBoxIndex;

        /// <summary>
        /// Assigned from Data in OnInitDialogPage. The material handlers and the combo refill use
        /// it without a null check, so they rely on that method having run first.
        /// </summary>
        private SolidConstructionProperties solidConstructionProps;

        private GroupBox grpView2D;

        private Label lblLineProperties;

        private AECMaterialSelector aecMaterialSelector;

        private TextureTransformSelector textureTransformSelector;

        private Button btnDelMaterial;

        private Button btnNewMaterial;

        private Label lblMaterial;

        private CheckBox chkShowMaterial;

        private LinePropertiesPreview prvLineProperties;

        private GroupBox grpMaterials;

        private MaterialComboBox cboMaterial;

        private Label lblMaterialEdit;

        private Button btnOptimizeMaterials;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SolidConstructionPropertiesPage class.
        /// </summary>
        public SolidConstructionPropertiesPage()
            : this(false)
        { }

        /// <summary>
        /// Initializes a new instance of the SolidConstructionPropertiesPage class.
        /// </summary>
        /// <param name="preInitialize">If true, the page is initialized in
        /// a pre-initialization step.</param>
        public SolidConstructionPropertiesPage(bool preInitialize)
        {
            // A pre-initialized page creates no controls here, and every control field stays null
            // until PostInitialize calls InitializeComponent.
            if (preInitialize)
            {
                this.preInitialized = true;

                // store the size and the text for pre initialization
                ResourceManager resources = new ResourceManager(typeof(SolidConstructionPropertiesPage));
                // "$this.Size" and "$this.Text" are the page's own entries under the "$this" key,
                // which InitializeMyComponent later applies through ApplyResources.
                this.preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                this.preInitText = resources.GetString("$this.Text");
                return;
            }

            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Completes a page built with preInitialize true by creating its controls after the base
        /// step.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes the page.
        /// </summary>
        /// <param name="sender">The event sender (the dialog page container).</param>
        /// <param name="e">The event's arguments.</param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Data of any other type, or null, throws here, so the handlers never run with an
            // unbound page.
            this.solidConstructionProps = this.Data as SolidConstructionProperties;
            if (this.solidConstructionProps == null)
            {
                throw new BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
            }

            this.prvLineProperties.LineProperties = this.solidConstructionProps.LineProps;
            // Runs after solidConstructionProps is set, because the refill selects an entry and so
            // triggers OnSelectedMaterialChanged, which reads the material lists.
            this.PopulateMaterialComboAndOptimizeMaterialsButton();

            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Called when the page has been activated.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="psea">The event's arguments.</param>
        public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivated(sender, psea);
            if (this.solidConstructionProps != null)
            {
                // Activating this page clears the node selection, and the change is then reported
                // to listeners with the Selection reason.
                this.solidConstructionProps.SelectedNode = null;
                this.OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.Selection, psea));
            }
        }

        /// <summary>
        /// Updates the dialog.
        /// </summary>
        /// <param name="updateDialogData">True if data should be taken from the dialog,
        /// false if data should be set to the dialog.</param>
        /// <returns>A value determining the result of the data update.</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Reentrancy guard: if a transfer leads back here, for example through the
            // CheckedChanged handler when Checked is set below, the nested call returns
            // DataNotTransferred instead of transferring again.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.DataNotTransferred;

            SolidConstructionProperties solidProps = this.Data as SolidConstructionProperties;
            if (solidProps == null)
                return UpdateDialogDataResult.DataNotAvailable;

            this.updatingDialogData = true;
            try
            {
                if (updateDialogData)
                {
                    // Only ShowMaterial moves through this method; the material buttons write
                    // their changes straight into the data's lists.
                    solidProps.ShowMaterial = this.chkShowMaterial.Checked;
                    return UpdateDialogDataResult.DataUpdated;
                }
                else
                {
                    this.chkShowMaterial.Checked = solidProps.ShowMaterial;
                    return UpdateDialogDataResult.DialogDataUpdated;
                }
            }
            finally
            {
                // The finally block resets the guard even if a setter throws; otherwise every
                // later transfer would be refused.
                this.updatingDialogData = false;
            }
        }

        /// <summary>
        /// Updates the material settings for the selected material (index = material index).
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event argument.</param>
        private void OnSelectedMaterialChanged(object sender, EventArgs e)
        {
            // The combo index is used as the index into both Materials and TexTransformList. The
            // new and delete handlers keep these two lists the same length and order, so index 2
            // picks Materials[2] and TexTransformList[2].
            int index = this.cboMaterial.SelectedIndex;
            // If InitializeSelection raises MaterialChanged, OnAECMaterialChanged sees this flag
            // and ignores the event.
            this.settingComboBoxIndex = true;
            try
            {
                this.aecMaterialSelector.InitializeSelection(
                    this.solidConstructionProps.Materials, index);
                this.textureTransformSelector.TextureTransform = this.solidConstructionProps.TexTransformList[index];

                // Both buttons are enabled only when there are two or more materials, in line with
                // OnDeleteMaterial keeping at least one. With a single material, both are
                // disabled.
                this.btnDelMaterial.Enabled = solidConstructionProps.Materials.Count > 1;
                this.btnOptimizeMaterials.Enabled = solidConstructionProps.Materials.Count > 1;
            }
            finally
            {
                this.settingComboBoxIndex = false;
            }
        }

        /// <summary>
        /// Event handler for the new material button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event argument.</param>
        private void OnNewMaterial(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected. Otherwise the selected material is the
            // template for the new one.
            int index = this.cboMaterial.SelectedIndex;
            if (index < 0)
                return;

            // The name and the two visualization calls are applied to the clone before it is
            // added, so the selected material itself is left as it was.
            IAECMaterial material = (IAECMaterial)((ICloneable)this.solidConstructionProps.Materials[index]).Clone();
            material.Name = this.GetNewMaterialName(this.btnNewMaterial.Text);
            material.CloneVisuMaterial();
            material.ResetVisuMaterialIndex();
            // The return value of Add is used as the new entry's combo index. The texture
            // transform list gets a clone of the template's transform at the end, so both lists
            // stay aligned.
            int newMaterial = this.solidConstructionProps.Materials.Add(material);
            this.solidConstructionProps.TexTransformList.Add((Brivelin.CyMath.Transform3D)this.solidConstructionProps.TexTransformList[index].Clone());
            this.PopulateMaterialComboAndOptimizeMaterialsButton();
            // Setting a different index raises SelectedIndexChanged, and OnSelectedMaterialChanged
            // then loads the new material and its transform into the selectors.
            this.cboMaterial.SelectedIndex = newMaterial;
            this.OnNonVisualParamChanged(sender, e);
        }

        /// <summary>
        /// Event handler for the delete material button.
        /// </summary>
        /// <remarks>
        /// Do not delete if just one material is present.
        /// </remarks>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event argument.</param>
        private void OnDeleteMaterial(object sender, EventArgs e)
        {
            //// Leave at least one material.
            if (this.solidConstructionProps.Materials.Count <= 1)
                return;

            // The count check above runs first, so this handler never leaves the list empty.
            int index = this.cboMaterial.SelectedIndex;
            if (index < 0)
                return;

            // The visualization material is disposed while the entry can still be reached by its
            // index, that is, before RemoveAt.
            this.solidConstructionProps.Materials[index].DisposeVisuMaterial();
            this.solidConstructionProps.Materials.RemoveAt(index);
            // The same index is removed from both lists to keep them aligned.
            this.solidConstructionProps.TexTransformList.RemoveAt(index);
            // The tree root receives the removed index and the remaining count; deleting index 1
            // of 3 materials passes 1 and 2.
            this.solidConstructionProps.SolidTree.Root.FixMaterialIndices(index, this.solidConstructionProps.Materials.Count);
            this.PopulateMaterialComboAndOptimizeMaterialsButton();
            // Index 0 is always valid here, because at least one material remains.
            this.cboMaterial.SelectedIndex = 0;
            this.OnVisualParamChanged(sender, e);
        }

        /// <summary>
        /// Event handler for the material optimization button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event argument.</param>
        private void OnOptimizeMaterials(object sender, EventArgs e)
        {
            // Optimizing can change the material list, so the combo is refilled afterwards; the
            // index clamping in the refill keeps the selection within range.
            this.solidConstructionProps.OptimizeMaterials();
            this.PopulateMaterialComboAndOptimizeMaterialsButton();
            this.OnVisualParamChanged(sender, e);
        }

        /// <summary>
        /// Event handler for the material changing.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event argument.</param>
        private void OnAECMaterialChanged(object sender, EventArgs e)
        {
            // Ignores events that come from the page's own updates of the selector.
            if (this.settingComboBoxIndex)
                return;

            // The combo is refilled before the change is passed to the base handler.
            this.PopulateMaterialComboAndOptimizeMaterialsButton();
            base.OnMaterialChanged(sender, e);
        }

        /// <summary>
        /// Builds the controls, makes the material combo the control that first gets focus, and
        /// hooks the preview, checkbox and texture selector events. The buttons, the combo and the
        /// material selector are hooked inside InitializeMyComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.InitializeMyComponent();
            this.initiallyFocusedControl = this.cboMaterial;

            this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnNonVisualParamChanged);
            this.chkShowMaterial.CheckedChanged += new EventHandler(this.OnNonVisualParamChanged);
            this.textureTransformSelector.TextureTransformed += new EventHandler(this.OnTextureTransformed);
        }

        private void PopulateMaterialComboAndOptimizeMaterialsButton()
        {
            // The previous value is saved and restored rather than set to false, so a caller that
            // already raised the flag keeps its guard after this call.
            bool oldSettingComboBoxIndex = this.settingComboBoxIndex;
            this.settingComboBoxIndex = true;
            try
            {
                // The old index is read before the refill so that the same position can be
                // selected again.
                int index = this.cboMaterial.SelectedIndex;
                this.solidConstructionProps.PopulateMaterialComboBox(this.cboMaterial);
                // Clamping the index: with old index 4 and 3 items, it becomes 2; with old index
                // -1 and 3 items, it becomes 0; with 0 items, -1 first becomes 0 and then -1,
                // which leaves nothing selected.
                if (index < 0)
                    index = 0;
                if (index >= this.cboMaterial.Items.Count)
                    index = this.cboMaterial.Items.Count - 1;
                // If this changes the index, OnSelectedMaterialChanged runs and sets and clears
                // the flag itself.
                this.cboMaterial.SelectedIndex = index;

                // Walks every page node of the container except this page's own node, along with
                // all the pages below each one.
                foreach (CyPageNode child in this.PageNode.DialogPageContainer.PageNodes)
                {
                    // don't update the current page node as this would lead to updating the current page itself
                    if (ReferenceEquals(this.PageNode, child))
                        continue;

                    UpdateMaterialComboAndOptimizeMaterialsButton(child.DialogPage);
                }
            }
            finally
            {
                this.settingComboBoxIndex = oldSettingComboBoxIndex;
            }
        }

        /// <summary>
        /// Counts the existing names that start with matname and appends that count plus one. For
        /// example, with matname "Material" and existing names "Material" and "Material #2", the
        /// result is "Material #3". The result can still match an existing name. StartsWith with a
        /// string argument compares case-sensitively under the current culture. Without bound data,
        /// matname is returned unchanged.
        /// </summary>
        private string GetNewMaterialName(string matname)
        {
            if (this.solidConstructionProps == null)
                return matname;

            // try to find a unique name by appending an incrementing suffix
            int suffix = 0;
            foreach (IAECMaterial material in this.solidConstructionProps.Materials)
            {
                if (material.Name.StartsWith(matname))
                    suffix++;
            }
            return string.Format("{0} #{1}", matname, suffix + 1);
        }

        // Updates the material combos of the CSG node pages below the given page.
        private static void UpdateMaterialComboAndOptimizeMaterialsButton(CyGUI.Base.CyDialogPage dialogPage)
        {
            // Walks the page tree depth-first; a node without a dialog page ends that branch.
            if (dialogPage == null)
                return;

            // Only CsgNodeDialogPage pages update their combos. Other pages are walked only to
            // reach their children.
            CsgNodeDialogPage csgNodeDialogPage = dialogPage as CsgNodeDialogPage;
            if (csgNodeDialogPage != null)
            {
                csgNodeDialogPage.UpdateMaterialCombos();
            }

            foreach (CyPageNode child in dialogPage.PageNodes)
            {
                UpdateMaterialComboAndOptimizeMaterialsButton(child.DialogPage);
            }
        }

        /// <summary>
        /// Creates the controls, applies the localized resources for each control name, and hooks
        /// the click and selection events. Layout is suspended and BeginInit is called on the
        /// selector and the page first, so both layout and EndInit happen once, after all
        /// properties are set.
        /// </summary>
        private void InitializeMyComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SolidConstructionPropertiesPage));
            this.grpView2D = new GroupBox();
            this.chkShowMaterial = new CheckBox();
            this.prvLineProperties = new LinePropertiesPreview();
            this.lblLineProperties = new Label();
            this.grpMaterials = new GroupBox();
            this.lblMaterialEdit = new Label();
            this.btnOptimizeMaterials = new Button();
            this.cboMaterial = new MaterialComboBox();
            this.textureTransformSelector = new TextureTransformSelector();
            this.aecMaterialSelector = new AECMaterialSelector();
            this.btnDelMaterial = new Button();
            this.btnNewMaterial = new Button();
            this.lblMaterial = new Label();
            this.grpView2D.SuspendLayout();
            this.grpMaterials.SuspendLayout();
            ((ISupportInitialize)this.aecMaterialSelector).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            //
            // grpView2D
            //
            this.grpView2D.Controls.Add(this.chkShowMaterial);
            this.grpView2D.Controls.Add(this.prvLineProperties);
            this.grpView2D.Controls.Add(this.lblLineProperties);
            resources.ApplyResources(this.grpView2D, "grpView2D");
            this.grpView2D.Name = "grpView2D";
            this.grpView2D.TabStop = false;
            //
            // chkShowMaterial
            //
            resources.ApplyResources(this.chkShowMaterial, "chkShowMaterial");
            this.chkShowMaterial.Name = "chkShowMaterial";
            this.chkShowMaterial.UseVisualStyleBackColor = true;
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
            // grpMaterials
            //
            this.grpMaterials.Controls.Add(this.lblMaterialEdit);
            this.grpMaterials.Controls.Add(this.btnOptimizeMaterials);
            this.grpMaterials.Controls.Add(this.cboMaterial);
            this.grpMaterials.Controls.Add(this.textureTransformSelector);
            this.grpMaterials.Controls.Add(this.aecMaterialSelector);
            this.grpMaterials.Controls.Add(this.btnDelMaterial);
            this.grpMaterials.Controls.Add(this.btnNewMaterial);
            this.grpMaterials.Controls.Add(this.lblMaterial);
            resources.ApplyResources(this.grpMaterials, "grpMaterials");
            this.grpMaterials.Name = "grpMaterials";
            this.grpMaterials.TabStop = false;
            //
            // lblMaterialEdit
            //
            resources.ApplyResources(this.lblMaterialEdit, "lblMaterialEdit");
            this.lblMaterialEdit.Name = "lblMaterialEdit";
            //
            // btnOptimizeMaterials
            //
            resources.ApplyResources(this.btnOptimizeMaterials, "btnOptimizeMaterials");
            this.btnOptimizeMaterials.Name = "btnOptimizeMaterials";
            this.btnOptimizeMaterials.UseVisualStyleBackColor = true;
            this.btnOptimizeMaterials.Click += new EventHandler(this.OnOptimizeMaterials);
            //
            // cboMaterial
            //
            this.cboMaterial.DrawMode = DrawMode.OwnerDrawVariable;
            // These values are set before ApplyResources, so any resource entries for the same
            // properties take precedence over them.
            this.cboMaterial.DropDownHeight = 274;
            this.cboMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMaterial.DropDownWidth = 180;
            resources.ApplyResources(this.cboMaterial, "cboMaterial");
            this.cboMaterial.Name = "cboMaterial";
            // Hooked before the combo has any items, so the first refill in OnInitDialogPage,
            // which moves the index from -1 to 0, already loads the first material.
            this.cboMaterial.SelectedIndexChanged += new EventHandler(this.OnSelectedMaterialChanged);
            //
            // textureTransformSelector
            //
            resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
            this.textureTransformSelector.Name = "textureTransformSelector";
            // Starts out null; OnSelectedMaterialChanged assigns the transform of the selected
            // material.
            this.textureTransformSelector.TextureTransform = null;
            //
            // aecMaterialSelector
            //
            resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
            this.aecMaterialSelector.Name = "aecMaterialSelector";
            this.aecMaterialSelector.MaterialChanged += new EventHandler(this.OnAECMaterialChanged);
            //
            // btnDelMaterial
            //
            resources.ApplyResources(this.btnDelMaterial, "btnDelMaterial");
            this.btnDelMaterial.Name = "btnDelMaterial";
            this.btnDelMaterial.UseVisualStyleBackColor = true;
            this.btnDelMaterial.Click += new EventHandler(this.OnDeleteMaterial);
            //
            // btnNewMaterial
            //
            resources.ApplyResources(this.btnNewMaterial, "btnNewMaterial");
            this.btnNewMaterial.Name = "btnNewMaterial";
            this.btnNewMaterial.UseVisualStyleBackColor = true;
            this.btnNewMaterial.Click += new EventHandler(this.OnNewMaterial);
            //
            // lblMaterial
            //
            resources.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            //
            // SolidConstructionPropertiesPage
            //
            this.Controls.Add(this.grpMaterials);
            this.Controls.Add(this.grpView2D);
            this.Name = "SolidConstructionPropertiesPage";
            // Applies the page's own size and text from the "$this" resources, the same entries
            // the pre-initializing constructor reads.
            resources.ApplyResources(this, "$this");
            // Layout is resumed inner groups first and the page itself last, reversing the suspend
            // order.
            this.grpView2D.ResumeLayout(false);
            this.grpView2D.PerformLayout();
            this.grpMaterials.ResumeLayout(false);
            this.grpMaterials.PerformLayout();
            ((ISupportInitialize)this.aecMaterialSelector).EndInit();
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Methods
    }
}
