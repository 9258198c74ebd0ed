/*
 * Dialog page that shows the line, fill, first material and texture transform of a
 * TerrainElementTerraceProperties held in Data. The constructor builds the controls and then wires
 * their change events. OnInitDialogPage copies values from Data into the controls before calling
 * the base. Line and fill changes are routed to the inherited OnNonVisualParamChanged, and texture
 * and material changes to OnVisualSubParamChanged. UpdateDialogData writes nothing back into the
 * properties; it only reports a result, and the updatingDialogData flag guards it against reentry.
 */
using System;
using System.ComponentModel;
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
	/// Summary description for TerrainElementTerracePropertiesPage.
	/// </summary>
	public class TerrainElementTerracePropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Group box that holds every other control on the page.
		/// </summary>
		private UltraGroupBox uG_Tube_Section;
		/// <summary>
		/// Shows and edits the fill properties.
		/// </summary>
		private FillPropertiesPreview lb_Outside;
		private Label label2;
		private Label label3;
		/// <summary>
		/// Shows and edits the line properties.
		/// </summary>
		private LinePropertiesPreview lb_Inside;
		private Label label4;
		private TextureTransformSelector textureTransformSelector;
		private AECMaterialSelector materialControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Constructors + Destructor
		public TerrainElementTerracePropertiesPage()
		{
			InitializeComponent();
			// Handlers are attached only after InitializeComponent has created the controls they
			// hang on.
			InitialiseEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			TerrainElementTerraceProperties props = Data as TerrainElementTerraceProperties;
			if (props != null)
			{
				lb_Inside.LineProperties = props.LineProps;
				lb_Outside.FillProperties = props.FillProps;
				// The selector is initialised only when at least one material exists, with index 0
				// selected.
				if (props.Materials.Count > 0)
					materialControl.InitializeSelection(props.Materials, 0);
				textureTransformSelector.TextureTransform = props.TextureTransform;
			}
			// The base runs after the controls hold the data.
			base.OnInitDialogPage (sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A reentrant call returns None and changes nothing.
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			updatingDialogData = true;

			TerrainElementTerraceProperties props = Data as TerrainElementTerraceProperties;
			if (props == null)
			{
				// The flag is reset on this path too; otherwise every later call would return
				// None.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}

			UpdateDialogDataResult retval;
			// The result depends only on the argument; no control value is read.
			if (!updateDialogData)
			{
				retval = UpdateDialogDataResult.DataUnchanged;
			}
			else
			{
				retval = UpdateDialogDataResult.DataChanged;
			}

			updatingDialogData = false;

			return retval;
		}
		#endregion

		#region Component Designer generated code
		private void InitialiseEvents()
		{
			// Fill and line previews count as non-visual changes, while texture and material count
			// as visual sub-parameter changes.
			lb_Outside.PropertiesChanged += new PropertiesChangedEventHandler(OnFillPropertiesChanged);
			lb_Inside.PropertiesChanged += new PropertiesChangedEventHandler(OnLinePropertiesChanged);
			textureTransformSelector.TextureTransformed += new EventHandler(OnVisualSubParamChanged);
			materialControl.MaterialChanged += new EventHandler(OnVisualSubParamChanged);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementTerracePropertiesPage));
			this.uG_Tube_Section = new Infragistics.Win.Misc.UltraGroupBox();
			this.materialControl = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.label2 = new System.Windows.Forms.Label();
			this.lb_Outside = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.label3 = new System.Windows.Forms.Label();
			this.lb_Inside = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.label4 = new System.Windows.Forms.Label();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			((System.ComponentModel.ISupportInitialize)(this.uG_Tube_Section)).BeginInit();
			this.uG_Tube_Section.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.materialControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// uG_Tube_Section
			// 
			this.uG_Tube_Section.Controls.Add(this.label4);
			this.uG_Tube_Section.Controls.Add(this.textureTransformSelector);
			this.uG_Tube_Section.Controls.Add(this.materialControl);
			this.uG_Tube_Section.Controls.Add(this.lb_Outside);
			this.uG_Tube_Section.Controls.Add(this.label2);
			this.uG_Tube_Section.Controls.Add(this.label3);
			this.uG_Tube_Section.Controls.Add(this.lb_Inside);
			resources.ApplyResources(this.uG_Tube_Section, "grpRepresentation");
			this.uG_Tube_Section.Name = "grpRepresentation";
			// 
			// materialControl
			// 
			resources.ApplyResources(this.materialControl, "aecMaterialSelector");
			this.materialControl.Name = "aecMaterialSelector";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "lblFill");
			this.label2.Name = "lblFill";
			// 
			// lb_Outside
			// 
			this.lb_Outside.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lb_Outside.FillProperties = null;
			resources.ApplyResources(this.lb_Outside, "prvFillProperties");
			this.lb_Outside.Name = "prvFillProperties";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "lblLineProperties");
			this.label3.Name = "lblLineProperties";
			// 
			// lb_Inside
			// 
			this.lb_Inside.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.lb_Inside, "prvLineProperties");
			this.lb_Inside.Name = "prvLineProperties";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "lblMaterial");
			this.label4.Name = "lblMaterial";
			// 
			// textureTransformSelector
			// 
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			// 
			// TerrainElementTerracePropertiesPage
			// 
			this.Controls.Add(this.uG_Tube_Section);
			this.Name = "TerrainElementTerracePropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.uG_Tube_Section)).EndInit();
			this.uG_Tube_Section.ResumeLayout(false);
			this.uG_Tube_Section.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.materialControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Callbacks
		private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}
		private void OnFillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}
		#endregion
	}
}
