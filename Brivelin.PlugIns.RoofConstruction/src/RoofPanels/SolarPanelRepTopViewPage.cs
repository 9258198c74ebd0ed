/*
 * Edits the top-view line and fill properties of a roof panel representation. OnInitDialogPage
 * gives the LineProps and FillProps of Data to the two preview controls before the base
 * initialization runs. Changes in either preview are reported as non-visual page changes.
 * UpdateDialogData copies no values and returns only the result code for the requested direction.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>
	/// Solar panel top view properties
	/// </summary>
	public class SolarPanelRepTopViewPage : CyUserDialogPage
	{
		private FillPropertiesPreview topViewFillProps;
		private Label lblTopViewFillProps;
		private LinePropertiesPreview topViewLineProps;
		private Label lblTopViewLineProps;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public SolarPanelRepTopViewPage()
		{
			this.InitializeComponent();

			topViewFillProps.PropertiesChanged += topViewProps_PropertiesChanged;
			topViewLineProps.PropertiesChanged += topViewProps_PropertiesChanged;
		}

		/// <summary>
		/// Disposes the components container only on explicit disposal, then lets the base class
		/// dispose the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			var topViewProps = Data as RoofPanelRepresentationProperties;
			if (topViewProps != null)
			{
				// This is skipped when Data is not a RoofPanelRepresentationProperties, leaving
				// the previews unset.
				topViewLineProps.LineProperties = topViewProps.LineProps;
				topViewFillProps.FillProperties = topViewProps.FillProps;
			}

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Uses the same re-entry guard and null check as the other property pages.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.OtherUpdatingThreadExists;
			}

			var topViewProps = Data as RoofPanelRepresentationProperties;
			if (topViewProps == null)
			{
				return UpdateDialogDataResult.ParameterIsNull;
			}

			updatingDialogData = true;

			UpdateDialogDataResult result;

			// Only the returned code depends on updateDialogData.
			if (updateDialogData)
			{
				result = UpdateDialogDataResult.DataUpdated;
			}
			else
			{
				result = UpdateDialogDataResult.DialogDataUpdated;
			}

			updatingDialogData = false;

			return result;
		}

		private void topViewProps_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// Both previews share this handler, so a line or fill edit marks the page as changed
			// without a visual update.
			OnNonVisualParamChanged(sender, e);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarPanelRepTopViewPage));
			this.topViewFillProps = new FillPropertiesPreview();
			this.lblTopViewFillProps = new System.Windows.Forms.Label();
			this.topViewLineProps = new LinePropertiesPreview();
			this.lblTopViewLineProps = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// prvTopViewFillProps
			// 
			this.topViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			this.topViewFillProps.FillProperties = null;
			resources.ApplyResources(this.topViewFillProps, "prvTopViewFillProps");
			this.topViewFillProps.Name = "prvTopViewFillProps";
			// 
			// lblTopViewFillProps
			// 
			resources.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
			this.lblTopViewFillProps.Name = "lblTopViewFillProps";
			// 
			// prvTopViewLineProps
			// 
			this.topViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.topViewLineProps, "prvTopViewLineProps");
			this.topViewLineProps.Name = "prvTopViewLineProps";
			// 
			// lblTopViewLineProps
			// 
			resources.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
			this.lblTopViewLineProps.Name = "lblTopViewLineProps";
			// 
			// SolarPanelRepTopViewPage
			// 
			this.Controls.Add(this.lblTopViewLineProps);
			this.Controls.Add(this.topViewLineProps);
			this.Controls.Add(this.lblTopViewFillProps);
			this.Controls.Add(this.topViewFillProps);
			this.Name = "SolarPanelRepTopViewPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
