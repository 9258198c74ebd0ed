/*
 * Shows news HTML in an embedded browser with a checkbox for not showing it again. The caller sets
 * News before showing the dialog and reads DontShowAgain afterwards. The designer code turns off
 * drag-drop, the context menu, browser shortcuts, scroll bars and script error prompts.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Update;
using System.ComponentModel;

namespace Brivelin.CyCore.Update
{
	public class NewsInfoDialog : CyDialog
	{
		private IContainer components;
		private System.Windows.Forms.WebBrowser webBrowser;
		private System.Windows.Forms.CheckBox chkDontShowAgain;
	  
		public NewsInfoDialog()
			: base(DialogCreateFlags.ClientControlsOnly)
		{
			InitializeComponent();
		}

		#region Overrides of Windows Form
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The finally block makes sure the base dialog is disposed even if disposing the
			// components throws.
			try
			{
				if( disposing && (components != null))
				{
				  components.Dispose();
				}
			}
			finally
			{
				base.Dispose( disposing );
			}
		}
		#endregion

		#region Overrides of CyDialog
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			base.OnInitDialog(sender, e);			
		}
		#endregion

		/// <summary>
		/// The news information this dialog shall contain.
		/// </summary>
		public NewsInfo News
		{
			set
			{
				// A null value leaves the current content unchanged; otherwise the string is
				// rendered as the browser's HTML document.
				if (value != null)
				webBrowser.DocumentText = value.News;
			}
		}
		
		/// <summary>
		/// Shall the news no longer be shown after starting the application.
		/// </summary>
		public bool DontShowAgain
		{
			// This returns the checkbox state at the time of reading, so it should be read after
			// the dialog closes.
			get { return chkDontShowAgain.Checked; }
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsInfoDialog));
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.chkDontShowAgain = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.AllowWebBrowserDrop = false;
			this.webBrowser.IsWebBrowserContextMenuEnabled = false;
			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScriptErrorsSuppressed = true;
			this.webBrowser.ScrollBarsEnabled = false;
			this.webBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// chkDontShowAgain
			// 
			resources.ApplyResources(this.chkDontShowAgain, "chkDontShowAgain");
			this.chkDontShowAgain.Name = "chkDontShowAgain";
			this.chkDontShowAgain.UseVisualStyleBackColor = true;
			// 
			// NewsInfoDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.chkDontShowAgain);
			this.Controls.Add(this.webBrowser);
			this.Name = "NewsInfoDialog";
			this.ShowInTaskbar = true;
			this.Controls.SetChildIndex(this.webBrowser, 0);
			this.Controls.SetChildIndex(this.chkDontShowAgain, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
