using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Dialog that lists conversion error messages.
	/// </summary>
	public class ConvertErrorDlg : CyDialog
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listErrors;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConvertErrorDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConvertErrorDlg));
			this.label2 = new System.Windows.Forms.Label();
			this.listErrors = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// listErrors
			// 
			resources.ApplyResources(this.listErrors, "listErrors");
			this.listErrors.Name = "listErrors";
			// 
			// ConvertErrorDlg
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.listErrors);
			this.Controls.Add(this.label2);
			this.Name = "ConvertErrorDlg";
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.listErrors, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Write-only; each assignment replaces the list content. A null value throws when
		/// enumerated.
		/// </summary>
		public StringCollection ErrorList
		{
			set
			{
				this.listErrors.Items.Clear();
				foreach (string item in value)
				{
					this.listErrors.Items.Add(item);
				}
			}
		}
	}
}
