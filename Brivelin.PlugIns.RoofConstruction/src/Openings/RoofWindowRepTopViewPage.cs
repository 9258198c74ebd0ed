/*
 * Shows the plan-view line and fill styles of RoofWindowRepresentationProperties. OnInitDialogPage
 * hands the style objects to the two preview controls, which change them in place.
 * UpdateDialogData therefore only checks the data type and reports which direction ran. Each edit
 * in a preview is passed on as a non-visual parameter change.
 */
namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	using System.Windows.Forms;
	using Brivelin.CyAEC.Elements.Openings;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Drawing;


	#region RoofWindowRepTopViewPage
	/// <summary>
	/// Page for the line and fill styles used for the roof window in plan view.
	/// </summary>
	public class RoofWindowRepTopViewPage : Brivelin.CyGUI.Base.CyUserDialogPage
	{
		#region controls
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvTopViewFillProps;
		private System.Windows.Forms.Label lblTopViewFillProps;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvTopViewLineProps;
		private System.Windows.Forms.Label lblTopViewLineProps;
		private System.ComponentModel.IContainer components;
		#endregion

		#region constructor
		public RoofWindowRepTopViewPage()
		{
			InitializeComponent();
			// Both previews share one handler, so line edits and fill edits are reported the same
			// way.
			this.prvTopViewFillProps.PropertiesChanged += new PropertiesChangedEventHandler(OnPreviewPropChanged);
			this.prvTopViewLineProps.PropertiesChanged += new PropertiesChangedEventHandler(OnPreviewPropChanged);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the components container only when called with disposing true; the base is
		/// disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region CyInitDialogEventHandler
		/// <summary>
		/// The previews get the properties objects themselves, so edits made in the preview reach
		/// the data without any code in UpdateDialogData.
		/// </summary>
		protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
		{
			RoofWindowRepresentationProperties rsProps = this.Data as RoofWindowRepresentationProperties;
			// With other data the previews keep the styles they had, and the base initialization
			// still runs.
			if(rsProps != null)
			{
				this.prvTopViewLineProps.LineProperties = rsProps.TopViewLineProps;
				this.prvTopViewFillProps.FillProperties = rsProps.TopViewFillProps;
			}
			base.OnInitDialogPage(sender, e);
		}
		#endregion

		#region UpdateDialogData
		/// <summary>
		/// Nothing is copied in either direction; this only reports success or a wrong data type.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if(this.updatingDialogData) return UpdateDialogDataResult.eStay;
			RoofWindowRepresentationProperties rsProps = this.Data as RoofWindowRepresentationProperties;
			// Fails the page change when Data is not a representation properties object, before
			// the flag is touched.
			if(rsProps == null) return UpdateDialogDataResult.ePageChangeFailed;

			this.updatingDialogData = true;
			UpdateDialogDataResult result;
			if(updateDialogData)
			{
				result = UpdateDialogDataResult.eDataUpdated;
			}
			else
			{
				result = UpdateDialogDataResult.eUsingDialogDataUpdated;
			}
			this.updatingDialogData = false;
			return result;
		}
		#endregion

		#region event handlers
		private void OnPreviewPropChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// Style changes are reported as non-visual, so they do not rebuild the 3D preview.
			OnNonVisualParamChanged(sender, e);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Creates the two previews and their labels; texts, sizes and positions come from the
		/// page's resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofWindowRepTopViewPage));
			this.prvTopViewFillProps = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.lblTopViewFillProps = new System.Windows.Forms.Label();
			this.prvTopViewLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblTopViewLineProps = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// prvTopViewFillProps
			// 
			this.prvTopViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvTopViewFillProps.FillProperties = null;
			resources.ApplyResources(this.prvTopViewFillProps, "prvTopViewFillProps");
			this.prvTopViewFillProps.Name = "prvTopViewFillProps";
			// 
			// lblTopViewFillProps
			// 
			resources.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
			this.lblTopViewFillProps.Name = "lblTopViewFillProps";
			// 
			// prvTopViewLineProps
			// 
			this.prvTopViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvTopViewLineProps, "prvTopViewLineProps");
			this.prvTopViewLineProps.Name = "prvTopViewLineProps";
			// 
			// lblTopViewLineProps
			// 
			resources.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
			this.lblTopViewLineProps.Name = "lblTopViewLineProps";
			// 
			// RoofWindowRepTopViewPage
			// 
			this.Controls.Add(this.lblTopViewLineProps);
			this.Controls.Add(this.prvTopViewLineProps);
			this.Controls.Add(this.lblTopViewFillProps);
			this.Controls.Add(this.prvTopViewFillProps);
			this.Name = "RoofWindowRepTopViewPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
	#endregion RoofWindowRepTopViewPage
}
