/*
 * Dialog that builds a hardware report from an OpenGLProperties object bound to this window's
 * handle and shows it read-only. The report can then be copied to the clipboard or attached to a
 * mail to the support address.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu.Renderer;

namespace Brivelin.PlugIns.Diagnostics {
  public class HardwareDialog : CyDialog {
    #region private members
    private GroupBox grpReport;
    private TextBox txtReport;
    private Button btnStart;
    private Button btnClipboard;
    private Button btnMail;
    #endregion

    public HardwareDialog() : base() {
      InitializeComponent();
    }

    #region event handling
    /// <summary>
    /// Reading this.Handle makes the window handle exist before the properties are read. Start is
    /// then disabled, so the report is built once per dialog, and only now are the clipboard and
    /// mail buttons enabled.
    /// </summary>
    private void btnStart_Click(object sender, System.EventArgs e) {
      OpenGLProperties props = new OpenGLProperties(true);
      props.AquireProperties(this.Handle);
      txtReport.Text = props.Report;
      btnStart.Enabled = false;
      btnClipboard.Enabled = true;
      btnMail.Enabled = true;

    }

    private void btnClipboard_Click(object sender, System.EventArgs e) {
      Clipboard.SetText(txtReport.Text);
    }

    private void btnMail_Click(object sender, System.EventArgs e) {
      // The report goes to a file with a fixed name in the temp folder and overwrites any earlier
      // copy, because the mail takes it as an attachment.
      string tempFile = System.IO.Path.GetTempPath() + @"hwReport.txt";
      System.IO.File.WriteAllText(tempFile, txtReport.Text);

      // send some e-mail
      MAPI mail = new MAPI();
      mail.AddAttachment(tempFile);
      mail.AddRecipientTo(VersionResources.SupportMailAddress);
      bool resultAnnotated = mail.SendMailPopup(ResourceHelper.GetString("strHWDiagMailSubject"), "");
    }
    #endregion
    #region

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareDialog));
      this.grpReport = new System.Windows.Forms.GroupBox();
      this.txtReport = new System.Windows.Forms.TextBox();
      this.btnStart = new System.Windows.Forms.Button();
      this.btnClipboard = new System.Windows.Forms.Button();
      this.btnMail = new System.Windows.Forms.Button();
      this.grpReport.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpReport
      // 
      resources.ApplyResources(this.grpReport, "grpReport");
      this.grpReport.Controls.Add(this.txtReport);
      this.grpReport.Name = "grpReport";
      this.grpReport.TabStop = false;
      // 
      // txtReport
      // 
      resources.ApplyResources(this.txtReport, "txtReport");
      this.txtReport.BackColor = System.Drawing.SystemColors.Window;
      this.txtReport.Name = "txtReport";
      this.txtReport.ReadOnly = true;
      // 
      // btnStart
      // 
      resources.ApplyResources(this.btnStart, "btnStart");
      this.btnStart.Name = "btnStart";
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // btnClipboard
      // 
      resources.ApplyResources(this.btnClipboard, "btnClipboard");
      this.btnClipboard.Name = "btnClipboard";
      this.btnClipboard.UseVisualStyleBackColor = true;
      this.btnClipboard.Click += new System.EventHandler(this.btnClipboard_Click);
      // 
      // btnMail
      // 
      resources.ApplyResources(this.btnMail, "btnMail");
      this.btnMail.Name = "btnMail";
      this.btnMail.UseVisualStyleBackColor = true;
      this.btnMail.Click += new System.EventHandler(this.btnMail_Click);
      // 
      // HardwareDialog
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.btnMail);
      this.Controls.Add(this.btnClipboard);
      this.Controls.Add(this.grpReport);
      this.Controls.Add(this.btnStart);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "HardwareDialog";
      this.Controls.SetChildIndex(this.btnStart, 0);
      this.Controls.SetChildIndex(this.grpReport, 0);
      this.Controls.SetChildIndex(this.btnClipboard, 0);
      this.Controls.SetChildIndex(this.btnMail, 0);
      this.grpReport.ResumeLayout(false);
      this.grpReport.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
