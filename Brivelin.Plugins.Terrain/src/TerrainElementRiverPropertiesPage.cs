/*
 * A settings page for a river water element. It shows line and fill previews, a material selector,
 * a texture transform selector and a width editor. OnInitDialogPage hands the property objects
 * straight to the previews and selectors, so their edits land in the data directly.
 * UpdateDialogData copies only the width between numWidth and the data, in either direction.
 * Control events are passed on to the base page's change notifications, split into visual, visual
 * sub-parameter and non-visual changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyMath;

using Brivelin.CyMath.Geo3D;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;

using Infragistics.Win.Misc;

using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Materials;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Summary description for TerrainElementRiverPropertiesPage.
	/// </summary>
	public class TerrainElementRiverPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Holds the material, texture, fill and line controls, while grpProperties holds only the
		/// width label and editor.
		/// </summary>
		private UltraGroupBox grpRepresentation;
		private Label lblMaterial;
		private TextureTransformSelector textureTransformSelector;
		private AECMaterialSelector aecMaterialSelector;
		private FillPropertiesPreview prvFillProperties;
		private Label lblFill;
		private Label lblLineProperties;
		private LinePropertiesPreview prvLineProperties;
		private UltraGroupBox grpProperties;
		private Label lblWidth;
		/// <summary>
		/// Set up in InitializeComponent as a real-valued editor with MinValue 0.1 and MaxValue 5.
		/// </summary>
		private NumericEditor numWidth;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Constructors + Destructor
		/// <summary>
		/// Designer setup must run before the event wiring, since InitialiseEvents subscribes to
		/// controls that InitializeComponent creates.
		/// </summary>
		public TerrainElementRiverPropertiesPage()
		{
			InitializeComponent();
			InitialiseEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The owned components are disposed only when disposing is true, that is, on an
			// explicit Dispose rather than finalisation.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region CyUserDialogPage Overrides
		protected override void OnInitDialogPage(System.Object sender, CyInitDialogEventArgs e)
		{
			// Data is expected to be a TerrainElementWaterProperties; any other type leaves the
			// controls at their designer defaults.
			TerrainElementWaterProperties props = Data as TerrainElementWaterProperties;
			if (props != null)
			{
				prvLineProperties.LineProperties = props.LineProps;
				prvFillProperties.FillProperties = props.FillProps;
				// InitializeSelection is skipped on an empty material list, so the selector keeps
				// whatever it showed before.
				if (props.Materials.Count > 0)
					aecMaterialSelector.InitializeSelection(props.Materials, 0);
				textureTransformSelector.TextureTransform = props.TextureTransform;
			}
			// The base handler runs only after the controls have been filled from the data.
			base.OnInitDialogPage (sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Setting numWidth.Value below raises ValueChanged, which can call back into this
			// method; the flag stops that re-entry.
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			updatingDialogData = true;

			TerrainElementWaterProperties props = Data as TerrainElementWaterProperties;
			if (props == null)
			{
				// The flag has to be cleared on this early exit too, or every later update would
				// return None.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}

			UpdateDialogDataResult retval;
			// False pushes the data into the control, true reads the control back into the data;
			// only Width goes through here, the previews and selectors take the property objects
			// directly.
			if (!updateDialogData)
			{
				numWidth.Value = props.Width;
				retval = UpdateDialogDataResult.DataUnchanged;
			}
			else
			{
				// This branch always reports DataChanged, even when the width is the same as
				// before; for example, 2.0 read back over 2.0 still counts as changed.
				props.Width = numWidth.Value;
				retval = UpdateDialogDataResult.DataChanged;
			}

			updatingDialogData = false;

			return retval;
		}
		#endregion

		#region Component Designer generated code
		private void InitialiseEvents()
		{
			// Texture transform and material edits both go to the visual sub-parameter
			// notification.
			textureTransformSelector.TextureTransformed += new EventHandler(OnVisualSubParamChanged);
			aecMaterialSelector.MaterialChanged += new EventHandler(OnVisualSubParamChanged);
			prvFillProperties.PropertiesChanged += new PropertiesChangedEventHandler(prvFillProperties_PropertiesChanged);
			prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(prvLineProperties_PropertiesChanged);
			// Width is a visual parameter, while line and fill changes below are reported as
			// non-visual.
			numWidth.ValueChanged += new EventHandler(OnVisualParamChanged);
		}

		/// <summary>
		/// Each control gets its layout and text from the resource entry that matches its name.
		/// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup, so layout is applied
		/// once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementRiverPropertiesPage));
			this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblFill = new System.Windows.Forms.Label();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.lblMaterial = new System.Windows.Forms.Label();
			this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.grpProperties = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblWidth = new System.Windows.Forms.Label();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpProperties)).BeginInit();
			this.grpProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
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
			// prvFillProperties
			// 
			this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProperties.FillProperties = null;
			resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
			this.prvFillProperties.Name = "prvFillProperties";
			// 
			// textureTransformSelector
			// 
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			// 
			// lblMaterial
			// 
			resources.ApplyResources(this.lblMaterial, "lblMaterial");
			this.lblMaterial.Name = "lblMaterial";
			// 
			// aecMaterialSelector
			// 
			resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
			this.aecMaterialSelector.Name = "aecMaterialSelector";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			// 
			// grpProperties
			// 
			this.grpProperties.Controls.Add(this.lblWidth);
			this.grpProperties.Controls.Add(this.numWidth);
			resources.ApplyResources(this.grpProperties, "grpProperties");
			this.grpProperties.Name = "grpProperties";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = ((double)(5));
			this.numWidth.MinValue = 0.1;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
			// 
			// TerrainElementRiverPropertiesPage
			// 
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpProperties);
			this.Name = "TerrainElementRiverPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
			this.grpRepresentation.ResumeLayout(false);
			this.grpRepresentation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpProperties)).EndInit();
			this.grpProperties.ResumeLayout(false);
			this.grpProperties.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Callbacks
		/// <summary>
		/// Line and fill preview edits are forwarded as non-visual parameter changes.
		/// </summary>
		private void prvLineProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		private void prvFillProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}
		#endregion
	}
}
