using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>Summary description for DetailsForm.</summary>
    public class DetailsForm : System.Windows.Forms.Form
    {
        /// <summary>Gets the details text box.</summary>
        /// <value>The details text box.</value>
        internal TextBox DetailsTextBox
        {
            get
            {
                // Callers fill the details text through this box; the form itself sets no content.
                return this.txtDetails;
            }
        }

        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="disposing">
        /// 	<c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the text box is released through the
            // form's controls by base.Dispose.
            if (disposing && components != null)
                components.Dispose();
            
			base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
			this.txtDetails = new TextBox();
			this.SuspendLayout();

			//
			// txtDetails
			//
			this.txtDetails.Dock = DockStyle.Fill;
			this.txtDetails.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtDetails.Location = new System.Drawing.Point(0, 0);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ScrollBars = ScrollBars.Vertical;
			this.txtDetails.Size = new System.Drawing.Size(624, 446);
			this.txtDetails.TabIndex = 0;

			//
			// DetailsForm
			//
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(624, 446);
			this.Controls.Add(this.txtDetails);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "DetailsForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			this.Text = "Details";
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        /// <summary>Required designer variable.</summary>
        private IContainer components = null;

		private TextBox txtDetails;
		public DetailsForm()
		{
			this.InitializeComponent();
		}
    }
}
