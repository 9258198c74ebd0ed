/*
 * Edits a path's line, fill, material and texture transform in the same way as the bed page, plus
 * a width held in a numeric editor. OnInitDialogPage loads the representation controls from the
 * TerrainElementPathProperties in Data. The width moves only through UpdateDialogData: false
 * copies Width into the editor, and true copies the editor value back into Width. Every change
 * event is wired after InitializeComponent, and width edits go to the visual-change handler.
 */
namespace Brivelin.Plugins.Terrain
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Infragistics.Win.Misc;

    /// <summary>
    /// Settings page for a path: the bed's representation settings plus the path width.
    /// </summary>
    public class TerrainElementPathPropertiesPage : CyUserDialogPage
    {
        private UltraGroupBox grpRepresentation;
        private FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;
        private System.Windows.Forms.Label lblMaterial;
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
        private UltraGroupBox grpProperties;
        private System.Windows.Forms.Label lblWidth;
        /// <summary>
        /// This is the width editor, placed in grpProperties apart from the representation group.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numWidth;
        private IContainer components;

        public TerrainElementPathPropertiesPage()
        {
            // EventsBuild needs the controls that InitializeComponent creates, so swapping these
            // two calls would subscribe through null fields.
            this.InitializeComponent();
            this.EventsBuild();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Width is not loaded here. It reaches numWidth only when UpdateDialogData is called
            // with false.
            TerrainElementPathProperties properties = Data as TerrainElementPathProperties;
            if (properties != null)
            {
                prvLineProperties.LineProperties = properties.LineProps;
                prvFillProperties.FillProperties = properties.FillProps;
                // An empty material list skips the selector, since index 0 would not exist.
                if (properties.Materials.Count > 0)
                {
                    aecMaterialSelector.InitializeSelection(properties.Materials, 0);
                }

                textureTransformSelector.TextureTransform = properties.TextureTransform;
            }
            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry: setting numWidth.Value raises ValueChanged, which can call
            // back in here.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }

            // This is set before the type check, so each exit below has to reset it.
            updatingDialogData = true;

            // Wrong Data type returns Error, and the guard flag is cleared first so later calls
            // are not locked out.
            if (!(Data is TerrainElementPathProperties properties))
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Error;
            }

            UpdateDialogDataResult result;

            // False means properties to control; true means control to properties.
            if (!updateDialogData)
            {
                // This copies properties to the editor. For example, a stored Width of 0.8 appears
                // in the editor as 0.8 in its medium-distance value type.
                numWidth.Value = properties.Width;
                result = UpdateDialogDataResult.Success;
            }
            else
            {
                // The editor limits the width to 0.1 to 5 in medium-distance units.
                properties.Width = numWidth.Value;
                // Only this branch writes into Data, and it reports Transferred rather than
                // Success.
                result = UpdateDialogDataResult.Transferred;
            }

            // It is also reset on the normal exit, or every later call would stop at the guard and
            // return Nothing.
            updatingDialogData = false;
            return result;
        }

        private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        private void OnFillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        private void EventsBuild()
        {
            // Texture and material changes go straight to the visual sub-parameter handler. Line
            // and fill changes pass through the wrappers above to the non-visual one.
            textureTransformSelector.TextureTransformed += new System.EventHandler(this.OnVisualSubParamChanged);
            aecMaterialSelector.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
            prvFillProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnFillPropertiesChanged);
            prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnLinePropertiesChanged);
            // Width affects the drawing, so it uses the visual-change handler.
            numWidth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
        }
        /// <summary>
        /// Creates both group boxes and their controls, then begins the ISupportInitialize batches
        /// and suspends layout before setting anything. It applies localized resources by control
        /// name, and then ends the batches and resumes layout. The width editor's bounds and value
        /// type are set after its resources are applied.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TerrainElementPathPropertiesPage));
            grpRepresentation = new UltraGroupBox();
            lblMaterial = new System.Windows.Forms.Label();
            textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            prvFillProperties = new FillPropertiesPreview();
            lblFill = new System.Windows.Forms.Label();
            lblLineProperties = new System.Windows.Forms.Label();
            prvLineProperties = new LinePropertiesPreview();
            grpProperties = new UltraGroupBox();
            lblWidth = new System.Windows.Forms.Label();
            numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            ((ISupportInitialize)this.grpRepresentation).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((ISupportInitialize)this.aecMaterialSelector).BeginInit();
            ((ISupportInitialize)this.grpProperties).BeginInit();
            this.grpProperties.SuspendLayout();
            ((ISupportInitialize)this.numWidth).BeginInit();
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
            // grpProperties
            // 
            grpProperties.Controls.Add(lblWidth);
            grpProperties.Controls.Add(numWidth);
            componentResourceManager.ApplyResources(grpProperties, "grpProperties");
            grpProperties.Name = "grpProperties";
            // 
            // lblWidth
            // 
            componentResourceManager.ApplyResources(lblWidth, "lblWidth");
            lblWidth.Name = "lblWidth";
            // 
            // numWidth
            // 
            numWidth.BackColor = Color.Transparent;
            componentResourceManager.ApplyResources(numWidth, "numWidth");
            numWidth.MaxValue = 5;
            numWidth.MinValue = 0.1;
            numWidth.Name = "numWidth";
            numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.ldDistanceMed;
            // 
            // TerrainElementPathPropertiesPage
            // 
            this.Controls.Add(grpProperties);
            this.Controls.Add(grpRepresentation);
            this.Name = "TerrainElementPathPropertiesPage";
            componentResourceManager.ApplyResources(this, "$this");
            ((ISupportInitialize)this.grpRepresentation).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((ISupportInitialize)this.aecMaterialSelector).EndInit();
            ((ISupportInitialize)this.grpProperties).EndInit();
            this.grpProperties.ResumeLayout(false);
            this.grpProperties.PerformLayout();
            ((ISupportInitialize)this.numWidth).EndInit();
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
