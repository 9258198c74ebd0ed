/*
 * Designer-generated layout of the divide room wall property page: one label and one line
 * properties preview, with texts and placement read from the form's resources.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	partial class DivideRoomWallPropertyPage
	{
		private System.Windows.Forms.Label lblColor;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProps;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DivideRoomWallPropertyPage));
			this.lblColor = new System.Windows.Forms.Label();
			this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// prvLineProps
			// 
			this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProps, "prvLineProps");
			this.prvLineProps.Name = "prvLineProps";
			this.prvLineProps.TabStop = false;
			// 
			// DivideRoomWallPropertyPage
			// 
			this.Controls.Add(this.prvLineProps);
			this.Controls.Add(this.lblColor);
			this.Name = "DivideRoomWallPropertyPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
