/*
 * Edits the ordered layers of a BaseLayoutProperties held in Data. A combo box lists the layer
 * names, and the editors show the selected layer's width, load-bearing flag, material and
 * separator line. Buttons insert a layer above or below, move it up or down, or delete it; each
 * first stores in lastCapa the index to select afterwards and then asks the layout object to make
 * the change. UpdateDialogData(false) rebuilds the combo from the layers, clamps lastCapa into
 * range and selects it, which fills the editors through OnIndexChangedCboLayer. UpdateFormState
 * enables the buttons from the layer count and the selected position.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Controls.Layer;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;

namespace Brivelin.PlugIns.ConstructionalParts.Layer
{
	/// <summary>
	/// Descripción breve de LayoutPropertiesPage.
	/// </summary>
	public partial class LayoutPropertiesPage : CyUserDialogPage
	{
		LayoutPreview layoutPreview;
		GroupBox grpCurrentLayer;
		GroupBox grpLayout;
		Button btnNewBottom;
		Button btnNewTop;
		ComboBox cboLayer;
		CheckBox chkLoadBearing;
		LinePropertiesPreview prvLineProperties;
		AECMaterialSelector aecMaterialSelector;
		NumericEditor numWidth;
		Label lblLineProperties;
		Label lblMaterialSelector;
		Label lblWidth;
		Label lblLayer;
		Button btnDelete;
		Button btnDown;
		Button btnUp;
		private System.Windows.Forms.ImageList imageList;

		/// <summary>
		/// Refreshed from Data by every UpdateDialogData call that passes the reentry guard; it
		/// stays null until then, which the button handlers check.
		/// </summary>
		private BaseLayoutProperties baseLayoutProperties;
		/// <summary>
		/// Index of the layer to select when the combo is rebuilt; handlers may leave it at -1 or
		/// one past the end, and UpdateDialogData pulls it back into range.
		/// </summary>
		int lastCapa;
		#region Constructores y destructores

		/// <summary>
		/// Constructor de la clase LayoutPageDialog.
		/// </summary>
		public LayoutPropertiesPage(bool preInitialize)
		{
			//
			// Requerido para soporte del Diseñador de Windows Forms
			//
			if (preInitialize)
			{
				// Only size and title are read now; InitializeComponent runs later from
				// PostInitialize.
				this.preInitialized = true;
				ComponentResourceManager resources = new ComponentResourceManager(typeof(LayoutPropertiesPage));
				this.preInitSize = (Size)resources.GetObject("$this.Size");
				this.preInitText = resources.GetString("$this.Text");
			}
			else
				InitializeComponent();
		}

		/// <summary>
		/// Constructor de la clase LayoutPageDialog.
		/// </summary>
		public LayoutPropertiesPage()
			: this(false)
		{
		}

		#endregion
 		#region Comandos del Windows Form Designer

		/// <summary>
		/// Para el soporte del diseñador.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LayoutPropertiesPage));
			this.grpCurrentLayer = new GroupBox();
			this.cboLayer = new ComboBox();
			this.chkLoadBearing = new CheckBox();
			this.prvLineProperties = new LinePropertiesPreview();
			this.numWidth = new NumericEditor();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.lblMaterialSelector = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblLayer = new System.Windows.Forms.Label();
			this.grpLayout = new GroupBox();
			this.btnDelete = new Button();
			this.btnDown = new Button();
			this.btnUp = new Button();
			this.btnNewBottom = new Button();
			this.btnNewTop = new Button();
			this.aecMaterialSelector = new AECMaterialSelector();
			this.layoutPreview = new LayoutPreview();
			this.grpCurrentLayer.SuspendLayout();
			((ISupportInitialize)(this.numWidth)).BeginInit();
			this.grpLayout.SuspendLayout();
			((ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			((ISupportInitialize)(this.layoutPreview)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCurrentLayer
			// 
			this.grpCurrentLayer.Controls.Add(this.cboLayer);
			this.grpCurrentLayer.Controls.Add(this.chkLoadBearing);
			this.grpCurrentLayer.Controls.Add(this.prvLineProperties);
			this.grpCurrentLayer.Controls.Add(this.aecMaterialSelector);
			this.grpCurrentLayer.Controls.Add(this.numWidth);
			this.grpCurrentLayer.Controls.Add(this.lblLineProperties);
			this.grpCurrentLayer.Controls.Add(this.lblMaterialSelector);
			this.grpCurrentLayer.Controls.Add(this.lblWidth);
			this.grpCurrentLayer.Controls.Add(this.lblLayer);
			resources.ApplyResources(this.grpCurrentLayer, "grpCurrentLayer");
			this.grpCurrentLayer.Name = "grpCurrentLayer";
			this.grpCurrentLayer.TabStop = false;
			// 
			// cboLayer
			// 
			this.cboLayer.FormattingEnabled = true;
			resources.ApplyResources(this.cboLayer, "cboLayer");
			this.cboLayer.Name = "cboLayer";
			this.cboLayer.SelectedIndexChanged += new System.EventHandler(this.OnIndexChangedCboLayer);
			// 
			// chkLoadBearing
			// 
			resources.ApplyResources(this.chkLoadBearing, "chkLoadBearing");
			this.chkLoadBearing.Name = "chkLoadBearing";
			this.chkLoadBearing.UseVisualStyleBackColor = true;
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			// 
			// numWidth
			// 
			this.numWidth.BackColor = Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 10d;
			this.numWidth.MinValue = 0.001;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = NumericValueType.Length;
			// 
			// lblLineProperties
			// 
			resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
			this.lblLineProperties.Name = "lblLineProperties";
			// 
			// lblMaterialSelector
			// 
			resources.ApplyResources(this.lblMaterialSelector, "lblMaterialSelector");
			this.lblMaterialSelector.Name = "lblMaterialSelector";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// lblLayer
			// 
			resources.ApplyResources(this.lblLayer, "lblLayer");
			this.lblLayer.Name = "lblLayer";
			// 
			// grpLayout
			// 
			this.grpLayout.Controls.Add(this.btnDelete);
			this.grpLayout.Controls.Add(this.btnDown);
			this.grpLayout.Controls.Add(this.btnUp);
			this.grpLayout.Controls.Add(this.btnNewBottom);
			this.grpLayout.Controls.Add(this.btnNewTop);
			resources.ApplyResources(this.grpLayout, "grpLayout");
			this.grpLayout.Name = "grpLayout";
			this.grpLayout.TabStop = false;
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.OnClickBtnDeleteLayer);
			// 
			// btnDown
			// 
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Name = "btnDown";
			this.btnDown.Click += new System.EventHandler(this.OnClickBtnSwapDown);
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Name = "btnUp";
			this.btnUp.Click += new System.EventHandler(this.OnClickBtnSwapUp);
			// 
			// btnNewBottom
			// 
			resources.ApplyResources(this.btnNewBottom, "btnNewBottom");
			this.btnNewBottom.Name = "btnNewBottom";
			this.btnNewBottom.Click += new System.EventHandler(this.OnClickBtnInsertAfter);
			// 
			// btnNewTop
			// 
			resources.ApplyResources(this.btnNewTop, "btnNewTop");
			this.btnNewTop.Name = "btnNewTop";
			this.btnNewTop.Click += new System.EventHandler(this.OnClickBtnInsertBefore);
			// 
			// aecMaterialSelector
			// 
			resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
			this.aecMaterialSelector.Name = "aecMaterialSelector";
			// 
			// layoutPreview
			// 
			this.layoutPreview.BackColor = Color.White;
			this.layoutPreview.BorderStyle = BorderStyle.FixedSingle;
			this.layoutPreview.Cursor = Cursors.Hand;
			resources.ApplyResources(this.layoutPreview, "layoutPreview");
			this.layoutPreview.Name = "layoutPreview";
			// 
			// LayoutPropertiesPage
			// 
			this.Controls.Add(this.grpLayout);
			this.Controls.Add(this.grpCurrentLayer);
			this.Controls.Add(this.layoutPreview);
			this.Name = "LayoutPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpCurrentLayer.ResumeLayout(false);
			this.grpCurrentLayer.PerformLayout();
			((ISupportInitialize)(this.numWidth)).EndInit();
			this.grpLayout.ResumeLayout(false);
			((ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			((ISupportInitialize)(this.layoutPreview)).EndInit();
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
 
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeComponent();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Se inicializa las selecciones
			this.btnNewTop.ImageList = this.imageList;
			this.btnNewTop.ImageIndex = 0;
			this.btnNewTop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.btnNewBottom.ImageList = this.imageList;
			this.btnNewBottom.ImageIndex = 1;
			this.btnNewBottom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.btnDelete.ImageList = this.imageList;
			this.btnDelete.ImageIndex = 2;
			this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.btnUp.ImageList = this.imageList;
			this.btnUp.ImageIndex = 3;
			this.btnUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.btnDown.ImageList = this.imageList;
			this.btnDown.ImageIndex = 4;
			this.btnDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// Actualizar los datos de la página de dialogo.
		/// </summary>
		/// <param name="updateDialogData">Determina si se obtienen los datos o se inicializan.</param>
		/// <returns>El resultado de la sincronización.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			// Data is re-read on each call rather than kept from init, so the page works on
			// whatever object Data holds at that moment.
			this.baseLayoutProperties = this.Data as BaseLayoutProperties;
			if (this.baseLayoutProperties == null)
				return UpdateDialogDataResult.Error;

			this.updatingDialogData = true;

			UpdateDialogDataResult result;
			try
			{
				if (updateDialogData)
				{
					// Combo index equals layer index because the combo is filled from Layers in
					// order; an out-of-range index skips the write but still reports GetData.
					int index = this.cboLayer.SelectedIndex;
					
					BaseLayer bl = null;
					if (this.baseLayoutProperties != null && index >= 0 && index < this.baseLayoutProperties.Layers.Count)
						bl = this.baseLayoutProperties.Layers[index];
					if (bl != null)
                    {
						bl.Width = this.numWidth.Value;
						bl.LoadBearing = this.chkLoadBearing.Checked;
						this.baseLayoutProperties.UpdateLayoutChanges();
					}

					result = UpdateDialogDataResult.GetData;
				}
				else
				{
					// Example: deleting layer 0 leaves lastCapa at -1, which becomes 0 here so the
					// new first layer is selected.
					if (lastCapa < 0)
                    {
						lastCapa = 0;
                    }
					// Ajustamos las capas
					cboLayer.Items.Clear();
					foreach (BaseLayer bl in this.baseLayoutProperties.Layers)
						this.cboLayer.Items.Add(bl.Name);
					// Example: moving the last of three layers down leaves lastCapa at 3, clamped
					// here to 2; with no layers it becomes -1 and nothing is selected.
					if (lastCapa > cboLayer.Items.Count - 1)
						lastCapa = cboLayer.Items.Count - 1;
					// Clearing the items reset the selection, so a non-negative index here raises
					// SelectedIndexChanged and OnIndexChangedCboLayer fills the layer editors
					// while the reentry flag is still set.
					this.cboLayer.SelectedIndex = lastCapa;

					result = UpdateDialogDataResult.SetData;
				}

				// Button states and preview are refreshed after both the read and the write
				// direction.
				UpdateFormState();
				UpdatePreview();
			}
			finally
			{
				// Reset in finally so that an exception from a layer setter does not leave later
				// calls returning Nothing.
				this.updatingDialogData = false;
			}
			return result;
		}
		
		#region Funciones internas

		/// <summary>
		/// Permite activar los botones de edición.
		/// </summary>
		void UpdateFormState()
		{
			// Delete needs at least two layers so one always remains; up is off on the first layer
			// and down on the last. Example: with 3 layers and index 2 selected, delete and up are
			// enabled, down is not.
			this.btnDelete.Enabled = this.baseLayoutProperties.Layers.Count > 1;
			this.btnUp.Enabled = this.baseLayoutProperties.Layers.Count > 1 && this.cboLayer.SelectedIndex > 0;
			this.btnDown.Enabled = this.baseLayoutProperties.Layers.Count > 1 && this.cboLayer.SelectedIndex< this.baseLayoutProperties.Layers.Count-1 ;
		}
		/// <summary>
		/// Modificar la previsualización.
		/// </summary>
		void UpdatePreview()
		{
			this.layoutPreview.LayoutProperties = this.baseLayoutProperties;
		}

		/// <summary>
		/// Insertar una nueva capa encima.
		/// </summary>
		private void OnClickBtnInsertBefore(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			// lastCapa gets the same position passed as the second argument of
			// InsertLayerFromIndex, so the rebuilt combo selects that position.
			lastCapa = index;
			this.baseLayoutProperties.InsertLayerFromIndex(index, index);
		}
		/// <summary>
		/// Insertar una nueva capa debajo.
		/// </summary>
		private void OnClickBtnInsertAfter(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			// Same as inserting above, one position lower: with index 1 selected, position 2 is
			// used and selected next.
			lastCapa = index+1;
			this.baseLayoutProperties.InsertLayerFromIndex(index, index+1);
		}

		/// <summary>
		/// Subir la capa actual.
		/// </summary>
		private void OnClickBtnSwapUp(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			// The selection follows the moved layer: layer 2 moved up is selected at index 1. The
			// button is disabled on index 0, so the UI does not reach this with the first layer
			// selected.
			lastCapa = index-1;
			this.baseLayoutProperties.SwapLayer(index, index-1);
		}

		/// <summary>
		/// Bajar la capa actual.
		/// </summary>
		private void OnClickBtnSwapDown(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			lastCapa = index+1;
			// Layer 1 moved down is selected at index 2; the button is disabled on the last layer.
			this.baseLayoutProperties.SwapLayer(index, index+1);
		}
		/// <summary>
		/// Eliminar una capa.
		/// </summary>
		private void OnClickBtnDeleteLayer(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			// Selection moves to the layer above the removed one; removing index 0 gives -1, which
			// UpdateDialogData resets to 0.
			lastCapa = index-1;
			this.baseLayoutProperties.RemoveLayer(index);
		}
		/// <summary>
		/// Modificar los valores.
		/// </summary>
		private void OnIndexChangedCboLayer(object sender, System.EventArgs e)
		{
			int index = this.cboLayer.SelectedIndex;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			BaseLayer bl = this.baseLayoutProperties.Layers[index];
			if (bl == null)
				return;

			lastCapa = index;
			// The previous flag value is restored rather than cleared, because this handler also
			// runs inside UpdateDialogData when it sets SelectedIndex, and clearing there would
			// drop the guard early.
			bool bUpdatingOldVal = this.updatingDialogData;
			this.updatingDialogData = true;

			this.numWidth.Value = bl.Width;
			// Materials is indexed with the layer index, so it is read as a list parallel to
			// Layers.
			this.aecMaterialSelector.InitializeSelection(this.baseLayoutProperties.Materials, index);
			this.prvLineProperties.LineProperties = bl.Separator;
			this.chkLoadBearing.Checked = bl.LoadBearing;
			this.updatingDialogData = bUpdatingOldVal;
			
			// Up and down availability depends on the new position, so button states are
			// recomputed.
			UpdateFormState();
		}
		/// <summary>
		/// Modificar el texto que identifica la capa.
		/// </summary>
		private void OnTextChangedCboLayer(object sender, System.EventArgs e)
		{
			// Only typed text that matches no list entry (SelectedIndex of -1) renames a layer;
			// the layer comes from lastCapa because the combo no longer reports one.
			if (this.updatingDialogData ||
				cboLayer.SelectedIndex >= 0)	// no cambia en lista, y si se hace no permiti editar en Combo.
				return;

			int index = lastCapa;
			if (this.baseLayoutProperties == null || index < 0 || index > this.baseLayoutProperties.Layers.Count)
				return;

			BaseLayer bl = this.baseLayoutProperties.Layers[index];
			if (bl == null)
				return;

			bl.Name = cboLayer.Text;
			// The item is replaced in place so the combo stays aligned with Layers.
			this.cboLayer.Items[index] = bl.Name;
			this.baseLayoutProperties.Changed = true;
		}
		/// <summary>
		/// Se ha cambiado las propiedades de visibilidad
		/// </summary>
		private void OnPropertiesChangedLineProperties(object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e)
		{
			if (this.baseLayoutProperties == null)
				return;

			// The preview is refreshed and the layout marked changed; the combo and editors are
			// left as they are.
			UpdatePreview();
			this.baseLayoutProperties.Changed = true;
		}
		/// <summary>
		/// Cambiar el material.
		/// </summary>
		private void OnMaterialChanged(object sender, System.EventArgs e)
		{
			if (this.baseLayoutProperties == null)
				return;

			UpdatePreview();
			this.baseLayoutProperties.Changed = true;
		}
		/// <summary>
		/// Permite seleccionar una capa desde el dibujo.
		/// </summary>
		private void OnSelectLayer(object sender, EventArgs e)
		{
			BaseLayer bl = sender as BaseLayer;
			if (this.baseLayoutProperties != null && bl != null)
            {
				// The layer object is mapped to its position in Layers; setting SelectedIndex then
				// fills the editors through OnIndexChangedCboLayer.
				int index = this.baseLayoutProperties.Layers.IndexOf(bl);
				if (index >= 0 && index < this.cboLayer.Items.Count)
					this.cboLayer.SelectedIndex = index;
			}
		}
		#endregion Funciones internas
	}
}
