/*
 * Edits a floor's basic properties: material, separator line style, texture transform, a read-only
 * level and the thickness. Values are copied to and from the BaseFloorProperties held in Data. The
 * page is either built at once or pre-initialized; in the second case only size and title are read
 * from resources, and PostInitialize creates the controls later. At page init it fills the
 * material, line and texture controls and looks for a BaseLayoutProperties among the dialog data
 * objects. When one exists, the floor's OnThicknessChanged is subscribed to its ThicknessChanged
 * and thickness edits go through its AdjustLayout; Dispose removes that subscription.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Floor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Brivelin.CyCore.Graphics3D;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyGUI.Drawing;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Materials;
	using Brivelin.CyAEC.Elements.Layer;

	using BaseFloorProperties = Brivelin.CyAEC.Elements.Floor.BaseFloorProperties;

	/// <summary>
	/// Propiedades básicas para los forjados.
	/// </summary>
	public class FloorPropertiesPage : CyUserDialogPage
	{
		private GroupBox grpMaterial;
		private TextureTransformSelector textureTransformSelector;
		private AECMaterialSelector aecMaterialSelector;
		private GroupBox grpDimensions;
	
		private Container components = null;
		private NumericEditor edtHeight;
		private NumericEditor edtLevel;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.Label lblLevel;
		private Label lblLineProperties;
		private LinePropertiesPreview prvLineProperties;
		private CheckBox chkUseMaterialFillProps;
		
		/// <summary>
		/// Layout object found among the dialog data objects at page init, or null if there is
		/// none; when set, it supplies the displayed thickness and receives thickness edits through
		/// AdjustLayout.
		/// </summary>
		private BaseLayoutProperties layoutProperties = null;
		
		/// <summary>
		/// Constructor por defecto.
		/// </summary>
		/// <param name="preInitialize">Si se inicializa previamente.</param>
		public FloorPropertiesPage(bool preInitialize)
		{
			// Cargamos los datos de inicialización de la página en el constructor
			// dado que en el inicializador, estas líneas no se ejecutan (es un
			// método virtual, y en el constructor del padre se ejecuta antes).
		    if (preInitialize)
			{
				// In this mode no controls exist yet; only the page size and title are taken from
				// resources, and InitializeDialog runs later from PostInitialize.
				this.preInitialized = true;
				ComponentResourceManager resources = new ComponentResourceManager(typeof(FloorPropertiesPage));
				this.preInitSize = (Size)resources.GetObject("$this.Size");
				this.preInitText = resources.GetString("$this.Text");
			}
			else
				InitializeDialog();
		}

		/// <summary>
		/// Constructor por defecto.
		/// </summary>
		public FloorPropertiesPage()
			: this(false)
		{
		}

		/// <summary>
		/// Limpiar los recursos que se estén usando.
		/// </summary>
		/// <param name="disposing">Si se está eliminando.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);

			// A new delegate for the same object and method matches the one added in
			// OnInitDialogPage, so this removes that subscription as long as Data still holds the
			// same floor instance.
			BaseFloorProperties fp = this.Data as BaseFloorProperties;
			if (layoutProperties != null && fp != null)
				layoutProperties.ThicknessChanged -= new ThicknessChangedFunc(fp.OnThicknessChanged);
		}
		
		#region Comandos del Windows Form Designer

		/// <summary>
		/// Para soporte del diseñador.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FloorPropertiesPage));
			this.grpMaterial = new GroupBox();
			this.chkUseMaterialFillProps = new CheckBox();
			this.prvLineProperties = new LinePropertiesPreview();
			this.textureTransformSelector = new TextureTransformSelector();
			this.aecMaterialSelector = new AECMaterialSelector();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.grpDimensions = new GroupBox();
			this.edtHeight = new NumericEditor();
			this.edtLevel = new NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblLevel = new System.Windows.Forms.Label();
			this.grpMaterial.SuspendLayout();
			((ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((ISupportInitialize)(this.edtHeight)).BeginInit();
			((ISupportInitialize)(this.edtLevel)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpMaterial
			// 
			this.grpMaterial.Controls.Add(this.chkUseMaterialFillProps);
			this.grpMaterial.Controls.Add(this.prvLineProperties);
			this.grpMaterial.Controls.Add(this.textureTransformSelector);
			this.grpMaterial.Controls.Add(this.aecMaterialSelector);
			this.grpMaterial.Controls.Add(this.lblLineProperties);
			resources.ApplyResources(this.grpMaterial, "grpMaterial");
			this.grpMaterial.Name = "grpMaterial";
			this.grpMaterial.TabStop = false;
			// 
			// chkUseMaterialFillProps
			// 
			resources.ApplyResources(this.chkUseMaterialFillProps, "chkUseMaterialFillProps");
			this.chkUseMaterialFillProps.Name = "chkUseMaterialFillProps";
			this.chkUseMaterialFillProps.UseVisualStyleBackColor = true;
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			this.prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnLinePropertiesChanged);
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
			// lblLineProperties
			// 
			resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
			this.lblLineProperties.Name = "lblLineProperties";
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtLevel);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblLevel);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = Color.Transparent;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1d;
			this.edtHeight.ValueType = NumericValueType.Length;
			// 
			// edtLevel
			// 
			this.edtLevel.BackColor = Color.Transparent;
			this.edtLevel.Editable = false;
			resources.ApplyResources(this.edtLevel, "edtLevel");
			this.edtLevel.Name = "edtLevel";
			this.edtLevel.Value = 1d;
			this.edtLevel.ValueType = NumericValueType.Length;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblLevel
			// 
			resources.ApplyResources(this.lblLevel, "lblLevel");
			this.lblLevel.Name = "lblLevel";
			// 
			// FloorPropertiesPage
			// 
			this.Controls.Add(this.grpDimensions);
			this.Controls.Add(this.grpMaterial);
			this.Name = "FloorPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpMaterial.ResumeLayout(false);
			this.grpMaterial.PerformLayout();
			((ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((ISupportInitialize)(this.edtHeight)).EndInit();
			((ISupportInitialize)(this.edtLevel)).EndInit();
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Crea los controles y conecta sus eventos.
		/// </summary>
		private void InitializeDialog()
		{
			// Handlers are attached only after the designer code has created the controls, so the
			// default values it assigns do not reach them.
			InitializeComponent();
			this.edtHeight.ValueChanged += new EventHandler(OnHeightChanged);
			// The level editor is set non-editable, and its changes share the non-visual handler
			// with the fill checkbox rather than the height path that adjusts the layout.
			this.edtLevel.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.aecMaterialSelector.MaterialChanged += new EventHandler(OnMaterialChanged);
			this.textureTransformSelector.TextureTransformed += new EventHandler(OnTextureTransformed);
			this.chkUseMaterialFillProps.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
		}

		/// <summary>
		/// Inicialización semi-dinámica del componente.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			// In pre-initialized mode this is where the controls are first created and wired.
			InitializeDialog();
		}

		/// <summary>
		/// Inicialización del diálogo.
		/// </summary>
		/// <param name="sender">Objeto llamante.</param>
		/// <param name="e">Argumentos del evento.</param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BaseFloorProperties fp = this.Data as BaseFloorProperties;
			if (fp != null && fp.Materials.Count > 0)
			{
				// Set for the duration of InitializeSelection so that any UpdateDialogData call it
				// triggers returns Nothing instead of reading half-set controls.
				this.updatingDialogData = true;
				this.aecMaterialSelector.InitializeSelection(fp.Materials, 0);
				this.updatingDialogData = false;
			}
			if (fp != null)
			{
				this.prvLineProperties.LineProperties = fp.LineProps;
				this.textureTransformSelector.TextureTransform = fp.TextureTransform;
			}
			this.layoutProperties = FindLayoutProperties();
			if (this.layoutProperties != null && fp != null)
				this.layoutProperties.ThicknessChanged += new ThicknessChangedFunc(fp.OnThicknessChanged);

			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Actualiza los datos en el diálogo (o al revés).
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			BaseFloorProperties fp = this.Data as BaseFloorProperties;
			if (fp == null)
				return UpdateDialogDataResult.Error;

			this.updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// Read direction: level, thickness and fill flag go from the controls into the
				// floor, then the layout is resized to the new thickness.
				fp.Level = this.edtLevel.Value;
				fp.Thickness = this.edtHeight.Value;
				fp.UseMaterialFillProps = this.chkUseMaterialFillProps.Checked;

				if (this.layoutProperties != null)
					this.layoutProperties.AdjustLayout(fp.Thickness);
				
				result = UpdateDialogDataResult.GetData;
			}
			else
			{
				this.edtLevel.Value = fp.Level;
				// When a layout exists its Thickness is shown instead of fp.Thickness, so the
				// height editor reflects the layer stack.
				if (this.layoutProperties != null)
					this.edtHeight.Value = this.layoutProperties.Thickness;
				else
					this.edtHeight.Value = fp.Thickness;
				this.chkUseMaterialFillProps.Checked = fp.UseMaterialFillProps;
				
				result = UpdateDialogDataResult.SetData;
			}
			this.updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Busca el objecto propiedades de la capa en la lista de objetos del Dialog Data.
		/// </summary>
		private BaseLayoutProperties FindLayoutProperties()
		{
			// Returns the first BaseLayoutProperties in the list; returns null when the list is
			// null or holds none.
			if (this.Data.DialogDataObjects != null)
			{
				foreach (object obj in this.Data.DialogDataObjects)
				{
					if (obj is BaseLayoutProperties)
						return obj as BaseLayoutProperties;
				}
			}
			return null;
		}

		/// <summary>
		/// Idendica que las propiedades de la línea han cambiado.
		/// </summary>
		private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		/// <summary>
		/// Cuando se ha cambiado la altura.
		/// </summary>
		private void OnHeightChanged(object sender, EventArgs e)
		{
			// The layout is adjusted before the page is marked changed; any ThicknessChanged it
			// raises reaches the floor through the subscription made at init.
			if (this.layoutProperties != null)
				this.layoutProperties.AdjustLayout(this.edtHeight.Value);

			OnDialogPageChanged(sender, e);
		}
	}
}
