/*
 * Dialog that shows the current log file read-only. The user can copy the text, mail it to support
 * as an attachment, or delete the file after confirming. The file is loaded when the dialog
 * initializes and again after every delete attempt. The delete button is enabled only while a log
 * file exists.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu.Renderer;

namespace Brivelin.PlugIns.Diagnostics {
  public class LogfileDialog : CyDialog {
    #region private members
    private Button btnClipboard;
    private Button btnMail;
    private TextBox txtReport;
    private Button btnDelete;
    #endregion

    public LogfileDialog() : base() {
      InitializeComponent();
    }

    /// <summary>
    /// The base runs first, and then the text box and delete button are filled to match the log
    /// file as it is at that moment.
    /// </summary>
    protected override void OnInitDialog(object sender, CyInitDialogEventArgs e) {
      base.OnInitDialog(sender, e);
      LoadLogfile();
    }

    #region event handling

    private void btnClipboard_Click(object sender, System.EventArgs e) {
      // Clipboard.SetText rejects null or empty text, so an empty report is skipped instead of
      // throwing.
      if (!string.IsNullOrEmpty(txtReport.Text)) {
        Clipboard.SetText(txtReport.Text);
      }
    }

    private void btnMail_Click(object sender, System.EventArgs e) {
      // Whatever the text box holds is mailed. When no log file exists, that is the "no log file"
      // message.
      string tempFile = System.IO.Path.GetTempPath() + @"cyLogfile.txt";
      System.IO.File.WriteAllText(tempFile, txtReport.Text);

      // send some e-mail
      MAPI mail = new MAPI();
      mail.AddAttachment(tempFile);
      mail.AddRecipientTo(VersionResources.SupportMailAddress);
      bool resultAnnotated = mail.SendMailPopup(ResourceHelper.GetString("strLogfileMailSubject"), "");
    }

    private void btnDelete_Click(object sender, System.EventArgs e) {
      // Button2 (No) is the default, so pressing Enter does not delete. A failed delete is logged
      // and reported. LoadLogfile runs in both cases, so after a successful delete the text shows
      // the "no log file" message and delete is disabled.
      DialogResult res = MessageBox.Show(ResourceHelper.GetString("msgConfirmDelete"), btnDelete.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
      if (res == DialogResult.Yes) {
        try {
          System.IO.File.Delete(LogFileWriter.GetLogFileName());
        } catch (Exception ex) {
          Logging.Log(this, "btnDelete_Click", ex, LoggingType.Exception);
          MessageBox.Show(ResourceHelper.GetString("msgDeleteFailed"), btnDelete.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        LoadLogfile();
      }
    }

    #endregion

    #region private helper methods

    /// <summary>
    /// Reads the whole file into the text box. A null or empty file name, or a file that does not
    /// exist, shows the resource message and disables delete instead.
    /// </summary>
    private void LoadLogfile() {
      string logFileName = LogFileWriter.GetLogFileName();

      if (!string.IsNullOrEmpty(logFileName) && System.IO.File.Exists(logFileName)) {
        txtReport.Text = System.IO.File.ReadAllText(logFileName);
        btnDelete.Enabled = true;
      } else {
        txtReport.Text = ResourceHelper.GetString("msgNoLogfileAvailable");
        btnDelete.Enabled = false;
      }
    }

    #endregion

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogfileDialog));
      this.btnClipboard = new System.Windows.Forms.Button();
      this.btnMail = new System.Windows.Forms.Button();
      this.txtReport = new System.Windows.Forms.TextBox();
      this.btnDelete = new System.Windows.Forms.Button();
      this.SuspendLayout();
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
      // txtReport
      // 
      resources.ApplyResources(this.txtReport, "txtReport");
      this.txtReport.BackColor = System.Drawing.SystemColors.Window;
      this.txtReport.Name = "txtReport";
      this.txtReport.ReadOnly = true;
      // 
      // btnDelete
      // 
      resources.ApplyResources(this.btnDelete, "btnDelete");
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // LogfileDialog
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.txtReport);
      this.Controls.Add(this.btnMail);
      this.Controls.Add(this.btnClipboard);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "LogfileDialog";
      this.Controls.SetChildIndex(this.btnClipboard, 0);
      this.Controls.SetChildIndex(this.btnMail, 0);
      this.Controls.SetChildIndex(this.txtReport, 0);
      this.Controls.SetChildIndex(this.btnDelete, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
