/*
 * Shows a modal choice among three options whose items carry the values 0, 0.5 and 1, with the
 * third preselected. The caller reads the choice from the public opt field after ShowDialog
 * returns, and the button ends the dialog with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Summary description for StairLenChangeDlg.
	/// </summary>
	public class StairLenChangeDlg : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        /// <summary>
        /// Public so the caller can read the choice. Items carry 0, 0.5 and 1, and index 2 (value
        /// 1) is checked by default.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.UltraOptionSet opt;
        private Infragistics.Win.Misc.UltraButton btnOK;

		/// <summary>
		/// InitializeComponent creates the option set and wires the button, so opt is ready to read
		/// as soon as the constructor returns.
		/// </summary>
		public StairLenChangeDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Handles btnOK; setting DialogResult closes the modal form with OK.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both paths so the form's own window resources are freed.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StairLenChangeDlg));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.opt = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.opt)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel2
            // 
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // opt
            // 
            this.opt.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.opt.CheckedIndex = 2;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 0.5;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 1;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            this.opt.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.opt.ItemSpacingHorizontal = 8;
            this.opt.ItemSpacingVertical = 8;
            resources.ApplyResources(this.opt, "opt");
            this.opt.Name = "opt";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // StairLenChangeDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.opt);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StairLenChangeDlg";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.opt)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
