/*
 * Designer half of the dialog: creates the list box and two buttons, applies their localized
 * layout from the form's resources, and wires selection and click events to the dialog's handlers.
 */
namespace Brivelin.CyCore.Licensing
{
	partial class LicensingDialog
	{
		private LicenseComponentListBox licenseComponentListBox;
		private System.Windows.Forms.Button btnRequestKeyFile;
		private System.Windows.Forms.Button btnReadKeyFile;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is released here, and only on explicit disposal;
			// base.Dispose then disposes the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingDialog));
            this.licenseComponentListBox = new Brivelin.CyCore.Licensing.LicenseComponentListBox();
            this.btnRequestKeyFile = new System.Windows.Forms.Button();
            this.btnReadKeyFile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // licenseComponentListBox
            // 
            this.licenseComponentListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.licenseComponentListBox.FormattingEnabled = true;
            resources.ApplyResources(this.licenseComponentListBox, "licenseComponentListBox");
            this.licenseComponentListBox.Name = "licenseComponentListBox";
            this.licenseComponentListBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // btnRequestKeyFile
            // 
            resources.ApplyResources(this.btnRequestKeyFile, "btnRequestKeyFile");
            this.btnRequestKeyFile.Name = "btnRequestKeyFile";
            this.btnRequestKeyFile.UseVisualStyleBackColor = true;
            this.btnRequestKeyFile.Click += new System.EventHandler(this.btnRequestKeyFile_Click);
            // 
            // btnReadKeyFile
            // 
            resources.ApplyResources(this.btnReadKeyFile, "btnReadKeyFile");
            this.btnReadKeyFile.Name = "btnReadKeyFile";
            this.btnReadKeyFile.UseVisualStyleBackColor = true;
            this.btnReadKeyFile.Click += new System.EventHandler(this.btnReadKeyFile_Click);
            // 
            // LicensingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnReadKeyFile);
            this.Controls.Add(this.btnRequestKeyFile);
            this.Controls.Add(this.licenseComponentListBox);
            this.Name = "LicensingDialog";
            this.Controls.SetChildIndex(this.licenseComponentListBox, 0);
            this.Controls.SetChildIndex(this.btnRequestKeyFile, 0);
            this.Controls.SetChildIndex(this.btnReadKeyFile, 0);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
