/*
 * Shows a garden bed's outline, fill, material and texture transform in preview and selector
 * controls, loaded from the TerrainElementBedProperties in Data when the dialog page initialises.
 * The constructor builds the controls and then wires their change events, so later edits notify
 * the dialog through the base class handlers. UpdateDialogData moves no values. It only answers
 * each transfer request with a result code, and its guard flag has to be cleared on every exit.
 */
namespace Brivelin.Plugins.Terrain
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Infragistics.Win.Misc;

    /// <summary>
    /// Settings page for a garden bed: outline, fill, material and texture transform, edited on the
    /// TerrainElementBedProperties passed in as Data.
    /// </summary>
    public class TerrainElementBedPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Holds all seven representation controls, and is the only control added directly to the
        /// page.
        /// </summary>
        private UltraGroupBox grpRepresentation;
        private FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;
        private System.Windows.Forms.Label lblMaterial;
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
        private IContainer components;

        public TerrainElementBedPropertiesPage()
        {
            // InitializeComponent must run first, because the control fields stay null until it
            // creates them and the subscriptions in EventsBuild would throw a
            // NullReferenceException.
            this.InitializeComponent();
            this.EventsBuild();
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose and not from a finalizer, and
            // the base disposal runs in both cases.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Data of another type leaves the controls at their designer defaults, with no error.
            TerrainElementBedProperties properties = Data as TerrainElementBedProperties;
            if (properties != null)
            {
                prvLineProperties.LineProperties = properties.LineProps;
                prvFillProperties.FillProperties = properties.FillProps;
                // An empty material list skips the selector, since index 0 would not exist.
                if (properties.Materials.Count > 0)
                {
                    // The whole material list is passed with index 0, which exists whenever the
                    // count check above passes, even for a single material.
                    aecMaterialSelector.InitializeSelection(properties.Materials, 0);
                }

                // A null TextureTransform is a value the selector accepts, since
                // InitializeComponent sets it to null as well.
                textureTransformSelector.TextureTransform = properties.TextureTransform;
            }
            // This runs whether or not Data matched, after any control loading.
            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry: a value set during the transfer can raise a change event
            // that calls back in here.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }

            // This is set before the type check, so each of the two exits below has to reset it.
            updatingDialogData = true;

            // Wrong Data type returns Error, and the guard flag is cleared first so later calls
            // are not locked out.
            if (!(Data is TerrainElementBedProperties properties))
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Error;
            }

            UpdateDialogDataResult result;

            // False means properties to controls and true means controls to properties; this page
            // has no fields of its own to move, so only the result differs.
            if (!updateDialogData)
            {
                result = UpdateDialogDataResult.Success;
            }
            else
            {
                result = UpdateDialogDataResult.Transferred;
            }

            // It is also cleared on the normal exit, because a flag left true would make every
            // later transfer return Nothing.
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// This adapts the preview's PropertiesChangedEventHandler signature to the base non-visual
        /// handler, and the fill handler below does the same.
        /// </summary>
        private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        private void OnFillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        /// <summary>
        /// Line and fill changes go to the non-visual handler; material and texture changes go to
        /// the visual one.
        /// </summary>
        private void EventsBuild()
        {
            prvFillProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnFillPropertiesChanged);
            prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnLinePropertiesChanged);
            textureTransformSelector.TextureTransformed += new System.EventHandler(this.OnVisualSubParamChanged);
            aecMaterialSelector.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
        }
        /// <summary>
        /// Suspends layout and begins the ISupportInitialize batches before any property is set,
        /// and applies localized resources to each control by name. It then ends the batches and
        /// resumes layout. The fill preview and texture selector start out null and keep that value
        /// unless OnInitDialogPage finds matching Data.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TerrainElementBedPropertiesPage));
            grpRepresentation = new UltraGroupBox();
            lblMaterial = new System.Windows.Forms.Label();
            textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            prvFillProperties = new FillPropertiesPreview();
            lblFill = new System.Windows.Forms.Label();
            lblLineProperties = new System.Windows.Forms.Label();
            prvLineProperties = new LinePropertiesPreview();
            ((ISupportInitialize)this.grpRepresentation).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((ISupportInitialize)this.aecMaterialSelector).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // grpRepresentation
            // 
            grpRepresentation.Controls.Add(lblMaterial);
            grpRepresentation.Controls.Add(textureTransformSelector);
            grpRepresentation.Controls.Add(aecMaterialSelector);
            grpRepresentation.Controls.Add(prvFillProperties);
            grpRepresentation.Controls.Add(lblFill);
            grpRepresentation.Controls.Add(lblLineProperties);
            grpRepresentation.Controls.Add(prvLineProperties);
            componentResourceManager.ApplyResources(grpRepresentation, "grpRepresentation");
            grpRepresentation.Name = "grpRepresentation";
            // 
            // lblMaterial
            // 
            componentResourceManager.ApplyResources(lblMaterial, "lblMaterial");
            lblMaterial.Name = "lblMaterial";
            // 
            // textureTransformSelector
            // 
            componentResourceManager.ApplyResources(textureTransformSelector, "textureTransformSelector");
            textureTransformSelector.Name = "textureTransformSelector";
            textureTransformSelector.TextureTransform = null;
            // 
            // aecMaterialSelector
            // 
            componentResourceManager.ApplyResources(aecMaterialSelector, "aecMaterialSelector");
            aecMaterialSelector.Name = "aecMaterialSelector";
            // 
            // prvFillProperties
            // 
            prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            prvFillProperties.FillProperties = null;
            componentResourceManager.ApplyResources(prvFillProperties, "prvFillProperties");
            prvFillProperties.Name = "prvFillProperties";
            // 
            // lblFill
            // 
            componentResourceManager.ApplyResources(lblFill, "lblFill");
            lblFill.Name = "lblFill";
            // 
            // lblLineProperties
            // 
            componentResourceManager.ApplyResources(lblLineProperties, "lblLineProperties");
            lblLineProperties.Name = "lblLineProperties";
            // 
            // prvLineProperties
            // 
            prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            componentResourceManager.ApplyResources(prvLineProperties, "prvLineProperties");
            prvLineProperties.Name = "prvLineProperties";
            // 
            // TerrainElementBedPropertiesPage
            // 
            this.Controls.Add(grpRepresentation);
            this.Name = "TerrainElementBedPropertiesPage";
            componentResourceManager.ApplyResources(this, "$this");
            ((ISupportInitialize)this.grpRepresentation).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((ISupportInitialize)this.aecMaterialSelector).EndInit();
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
