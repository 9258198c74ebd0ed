/*
 * Designer half of ReportDataControl: builds a group box holding the template label, the clickable
 * template path, the designer button and the show-file checkbox, and wires their events to
 * handlers in the other half.
 */
namespace Brivelin.CyCore.Export
{
    partial class ReportDataControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the component container; base disposal runs in both
            // cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDataControl));
            this.btnStartDesigner = new Infragistics.Win.Misc.UltraButton();
            this.chkShowExportFile = new System.Windows.Forms.CheckBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.edtTemplateFile = new Brivelin.CyGUI.Controls.PathLabel();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.grpFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartDesigner
            // 
            this.btnStartDesigner.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            resources.ApplyResources(this.btnStartDesigner, "btnStartDesigner");
            this.btnStartDesigner.Name = "btnStartDesigner";
            this.btnStartDesigner.Click += new System.EventHandler(this.btnStartDesigner_Click);
            // 
            // chkShowExportFile
            // 
            resources.ApplyResources(this.chkShowExportFile, "chkShowExportFile");
            this.chkShowExportFile.Name = "chkShowExportFile";
            this.chkShowExportFile.CheckedChanged += new System.EventHandler(this.chkShowExportFile_CheckedChanged);
            // 
            // lblTemplate
            // 
            resources.ApplyResources(this.lblTemplate, "lblTemplate");
            this.lblTemplate.Name = "lblTemplate";
            // 
            // edtTemplateFile
            // 
            this.edtTemplateFile.BackColor = System.Drawing.SystemColors.Window;
            this.edtTemplateFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtTemplateFile.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.edtTemplateFile, "edtTemplateFile");
            this.edtTemplateFile.Name = "edtTemplateFile";
            this.edtTemplateFile.Click += new System.EventHandler(this.edtTemplateFile_Click);
            // 
            // grpFiles
            // 
            resources.ApplyResources(this.grpFiles, "grpFiles");
            this.grpFiles.Controls.Add(this.lblTemplate);
            this.grpFiles.Controls.Add(this.btnStartDesigner);
            this.grpFiles.Controls.Add(this.edtTemplateFile);
            this.grpFiles.Controls.Add(this.chkShowExportFile);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.TabStop = false;
            // 
            // ReportDataControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpFiles);
            this.MinimumSize = new System.Drawing.Size(266, 114);
            this.Name = "ReportDataControl";
            this.grpFiles.ResumeLayout(false);
            this.grpFiles.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnStartDesigner;
        private System.Windows.Forms.CheckBox chkShowExportFile;
        private System.Windows.Forms.Label lblTemplate;
        /// <summary>
        /// Clicking this path label opens the template file dialog.
        /// </summary>
        private Brivelin.CyGUI.Controls.PathLabel edtTemplateFile;
        private System.Windows.Forms.GroupBox grpFiles;
    }
}
