/*
 * Designer half of the warning dialog: creates an OK button, a message label and a checkbox,
 * applies their resource texts and layout, and disposes the component container with the form.
 */
namespace FenviVan.MelvaTix.Elements.FlatRoof
    {
    partial class FlatRoofWarning1055
        {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlatRoofWarning1055));
            this.btOK = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.chkDontCallAgain = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // lbMessage
            // 
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // chkDontCallAgain
            // 
            resources.ApplyResources(this.chkDontCallAgain, "chkDontCallAgain");
            this.chkDontCallAgain.Name = "chkDontCallAgain";
            this.chkDontCallAgain.UseVisualStyleBackColor = true;
            // 
            // FlatRoofWarning1055
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkDontCallAgain);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlatRoofWarning1055";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        #endregion

        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.CheckBox chkDontCallAgain;
        }
    }
