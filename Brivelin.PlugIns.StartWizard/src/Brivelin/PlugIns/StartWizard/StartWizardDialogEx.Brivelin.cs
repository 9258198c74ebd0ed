/*
 * Designer layout of the start dialog. It is a borderless form without a control box or taskbar
 * entry, its texts and placement come from resources, and all four buttons are routed to
 * Buttons_Clicked.
 */
namespace Brivelin.PlugIns.StartWizard
{
    partial class StartWizardDialogEx
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWizard;
        private System.Windows.Forms.CheckBox chkHideDialog;
        private Brivelin.CyGUI.Controls.Carousel carousel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNewProject;
        private System.Windows.Forms.Button btnLaunchVideos;
        private System.Windows.Forms.Button btnNewRoofSection;
        private System.Windows.Forms.PictureBox pbLogo;

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartWizardDialogEx));
            this.lblWizard = new System.Windows.Forms.Label();
            this.chkHideDialog = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.carousel1 = new Brivelin.CyGUI.Controls.Carousel();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.btnLaunchVideos = new System.Windows.Forms.Button();
            this.btnNewRoofSection = new System.Windows.Forms.Button();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWizard
            // 
            resources.ApplyResources(this.lblWizard, "lblWizard");
            this.lblWizard.BackColor = System.Drawing.Color.Transparent;
            this.lblWizard.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblWizard.Name = "lblWizard";
            // 
            // chkHideDialog
            // 
            resources.ApplyResources(this.chkHideDialog, "chkHideDialog");
            this.chkHideDialog.BackColor = System.Drawing.Color.Transparent;
            this.chkHideDialog.Name = "chkHideDialog";
            this.chkHideDialog.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.Buttons_Clicked);
            // 
            // carousel1
            // 
            this.carousel1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.carousel1, "carousel1");
            this.carousel1.EllipticFactor = 0;
            this.carousel1.LockDisplay = false;
            this.carousel1.Mirror = true;
            this.carousel1.Name = "carousel1";
            this.carousel1.PraesentationMode = true;
            this.carousel1.PreviewBackColor = System.Drawing.Color.Black;
            // 
            // btnNewProject
            // 
            resources.ApplyResources(this.btnNewProject, "btnNewProject");
            this.btnNewProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNewProject.FlatAppearance.BorderSize = 0;
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.UseVisualStyleBackColor = false;
            this.btnNewProject.Click += new System.EventHandler(this.Buttons_Clicked);
            this.btnNewProject.MouseEnter += new System.EventHandler(this.ButtonControl_MouseEnter);
            this.btnNewProject.MouseLeave += new System.EventHandler(this.ButtonControl_MouseLeave);
            // 
            // btnLaunchVideos
            // 
            resources.ApplyResources(this.btnLaunchVideos, "btnLaunchVideos");
            this.btnLaunchVideos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLaunchVideos.FlatAppearance.BorderSize = 0;
            this.btnLaunchVideos.Name = "btnLaunchVideos";
            this.btnLaunchVideos.UseVisualStyleBackColor = false;
            this.btnLaunchVideos.Click += new System.EventHandler(this.Buttons_Clicked);
            this.btnLaunchVideos.MouseEnter += new System.EventHandler(this.ButtonControl_MouseEnter);
            this.btnLaunchVideos.MouseLeave += new System.EventHandler(this.ButtonControl_MouseLeave);
            // 
            // btnNewRoofSection
            // 
            resources.ApplyResources(this.btnNewRoofSection, "btnNewRoofSection");
            this.btnNewRoofSection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNewRoofSection.FlatAppearance.BorderSize = 0;
            this.btnNewRoofSection.Name = "btnNewRoofSection";
            this.btnNewRoofSection.UseVisualStyleBackColor = false;
            this.btnNewRoofSection.Click += new System.EventHandler(this.Buttons_Clicked);
            this.btnNewRoofSection.MouseEnter += new System.EventHandler(this.ButtonControl_MouseEnter);
            this.btnNewRoofSection.MouseLeave += new System.EventHandler(this.ButtonControl_MouseLeave);
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pbLogo, "pbLogo");
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.TabStop = false;
            // 
            // StartWizardDialogEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.btnNewRoofSection);
            this.Controls.Add(this.btnNewProject);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.carousel1);
            this.Controls.Add(this.chkHideDialog);
            this.Controls.Add(this.lblWizard);
            this.Controls.Add(this.btnLaunchVideos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartWizardDialogEx";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DialogEx_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DialogEx_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DialogEx_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
