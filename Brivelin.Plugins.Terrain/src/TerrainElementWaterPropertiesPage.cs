/*
 * Edits the display properties of a water terrain element: a line preview, a fill preview, a
 * material selector and a texture transform selector, all inside one group box. When the page
 * opens, OnInitDialogPage reads these settings from Data if Data is a
 * TerrainElementWaterProperties. Edits to the line or fill preview are reported as non-visual
 * parameter changes, while material or texture edits are reported as visual sub-parameter changes.
 * UpdateDialogData copies no values; it only checks the type of Data and maps the direction flag
 * to a result.
 */
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.Plugins.Terrain {
  public class TerrainElementWaterPropertiesPage : CyUserDialogPage {
    private UltraGroupBox grpRepresentation;
    private FillPropertiesPreview prvFillProperties;
    private Label lblFill;
    private Label lblLineProperties;
    private LinePropertiesPreview prvLineProperties;
    private Label lblMaterial;
    private TextureTransformSelector textureTransformSelector;
    private AECMaterialSelector aecMaterialSelector;

    #region Vom Designer generierter Code
    private System.ComponentModel.IContainer components;

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementWaterPropertiesPage));
      this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
      this.lblMaterial = new System.Windows.Forms.Label();
      this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
      this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
      this.lblFill = new System.Windows.Forms.Label();
      this.lblLineProperties = new System.Windows.Forms.Label();
      this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
      ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
      this.grpRepresentation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpRepresentation
      // 
      this.grpRepresentation.Controls.Add(this.lblMaterial);
      this.grpRepresentation.Controls.Add(this.textureTransformSelector);
      this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
      this.grpRepresentation.Controls.Add(this.prvFillProperties);
      this.grpRepresentation.Controls.Add(this.lblFill);
      this.grpRepresentation.Controls.Add(this.lblLineProperties);
      this.grpRepresentation.Controls.Add(this.prvLineProperties);
      resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
      this.grpRepresentation.Name = "grpRepresentation";
      // 
      // lblMaterial
      // 
      resources.ApplyResources(this.lblMaterial, "lblMaterial");
      this.lblMaterial.Name = "lblMaterial";
      // 
      // textureTransformSelector
      // 
      resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
      this.textureTransformSelector.Name = "textureTransformSelector";
      this.textureTransformSelector.TextureTransform = null;
      // 
      // aecMaterialSelector
      // 
      resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
      this.aecMaterialSelector.Name = "aecMaterialSelector";
      // 
      // prvFillProperties
      // 
      this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      this.prvFillProperties.FillProperties = null;
      resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
      this.prvFillProperties.Name = "prvFillProperties";
      // 
      // lblFill
      // 
      resources.ApplyResources(this.lblFill, "lblFill");
      this.lblFill.Name = "lblFill";
      // 
      // lblLineProperties
      // 
      resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
      this.lblLineProperties.Name = "lblLineProperties";
      // 
      // prvLineProperties
      // 
      this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
      this.prvLineProperties.Name = "prvLineProperties";
      // 
      // TerrainElementWaterPropertiesPage
      // 
      this.Controls.Add(this.grpRepresentation);
      this.Name = "TerrainElementWaterPropertiesPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
      this.grpRepresentation.ResumeLayout(false);
      this.grpRepresentation.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    public TerrainElementWaterPropertiesPage() {
      InitializeComponent();
      // The handlers attach to controls that InitializeComponent creates, so this call must come
      // after it or it fails on null controls.
      InitializeEventProcessing();
    }

    #region Protected Methods
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      TerrainElementWaterProperties prop = Data as TerrainElementWaterProperties;
      if (prop != null) {
        prvLineProperties.LineProperties = prop.LineProps;
        prvFillProperties.FillProperties = prop.FillProps;
        // An empty material list leaves the selector untouched; otherwise the first material, at
        // index 0, is preselected.
        if (prop.Materials.Count>0) {
          aecMaterialSelector.InitializeSelection(prop.Materials, 0);
        }
        textureTransformSelector.TextureTransform = prop.TextureTransform;
      }
      base.OnInitDialogPage(sender, e);
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      // A nested call during an update returns Success at once and leaves the flag set for the
      // outer call.
      if(updatingDialogData) return UpdateDialogDataResult.Success;
      updatingDialogData = true;
      TerrainElementWaterProperties prop = Data as TerrainElementWaterProperties;
      // The flag is cleared before aborting so that later updates are not all skipped as nested
      // calls.
      if (prop == null) { updatingDialogData = false; return UpdateDialogDataResult.Abort; }
      // True asks the page to fill the dialog, false asks it to update the data.
      UpdateDialogDataResult res = (updateDialogData ? UpdateDialogDataResult.FillDialogData : UpdateDialogDataResult.UpdateData);
      updatingDialogData = false;
      return res;
    }
    #endregion

    #region Private Methods
    private void prvLineProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e) {
      OnNonVisualParamChanged(sender, e);
    }

    private void prvFillProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e) {
      OnNonVisualParamChanged(sender, e);
    }

    private void InitializeEventProcessing() {
      prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(prvLineProperties_PropertiesChanged);
      prvFillProperties.PropertiesChanged += new PropertiesChangedEventHandler(prvFillProperties_PropertiesChanged);
      textureTransformSelector.TextureTransformed += OnVisualSubParamChanged;
      aecMaterialSelector.MaterialChanged += OnVisualSubParamChanged;
    }
    #endregion
  }
}
