/*
 * Shows the pages of a page dialog in one CyDialogList control that the constructor builds from
 * resources and then links back to the dialog. Layout runs in two steps: the list sizes itself
 * first, and then the form is fitted around it. The form adds the title bar height and the control
 * bar width, and it never gets shorter than the minimum dialog height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace Brivelin.CyGUI.Base
{
	public class CyListDialog : CyPageDialog
	{
		protected CyDialogList dialogList;
		private System.ComponentModel.IContainer components;


		public CyListDialog()
			: this(DialogCreateFlags.ApplyButton | DialogCreateFlags.DefaultButton | DialogCreateFlags.HelpButton |
				DialogCreateFlags.PresetNewButton | DialogCreateFlags.PresetOpenButton | DialogCreateFlags.PresetSaveButton |
				DialogCreateFlags.Preview3DButton)
		{
		}


		public CyListDialog(DialogCreateFlags createFlags)
			: base(createFlags)
		{
			InitializeComponent();
			dialogList.ParentPageDialog = this;
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CyListDialog));
			this.dialogList = new CyDialogList();
			((System.ComponentModel.ISupportInitialize)(this.dialogList)).BeginInit();
			this.SuspendLayout();

			// 
			// dialogList
			// 
			this.dialogList.AccessibleDescription = ((string)(resources.GetObject("dialogList.AccessibleDescription")));
			this.dialogList.AccessibleName = ((string)(resources.GetObject("dialogList.AccessibleName")));
			this.dialogList.Anchor = ((AnchorStyles)(resources.GetObject("dialogList.Anchor")));
			this.dialogList.AutoScroll = ((bool)(resources.GetObject("dialogList.AutoScroll")));
			this.dialogList.AutoScrollMargin = ((Size)(resources.GetObject("dialogList.AutoScrollMargin")));
			this.dialogList.AutoScrollMinSize = ((Size)(resources.GetObject("dialogList.AutoScrollMinSize")));
			this.dialogList.BackgroundImage = ((Image)(resources.GetObject("dialogList.BackgroundImage")));
			this.dialogList.Dock = ((DockStyle)(resources.GetObject("dialogList.Dock")));
			this.dialogList.Enabled = ((bool)(resources.GetObject("dialogList.Enabled")));
			this.dialogList.Font = ((Font)(resources.GetObject("dialogList.Font")));
			this.dialogList.ImageList = null;
			this.dialogList.ImeMode = ((ImeMode)(resources.GetObject("dialogList.ImeMode")));
			this.dialogList.Location = ((Point)(resources.GetObject("dialogList.Location")));
			this.dialogList.Name = "dialogList";
			this.dialogList.ParentPageDialog = null;
			this.dialogList.RightToLeft = ((RightToLeft)(resources.GetObject("dialogList.RightToLeft")));
			this.dialogList.SelectedPageNode = null;
			this.dialogList.Size = ((Size)(resources.GetObject("dialogList.Size")));
			this.dialogList.SplitterColor = System.Drawing.SystemColors.AppWorkspace;
			this.dialogList.SplitterLeft = 92;
			this.dialogList.SplitterVisible = true;
			this.dialogList.TabIndex = ((int)(resources.GetObject("dialogList.TabIndex")));
			this.dialogList.Visible = ((bool)(resources.GetObject("dialogList.Visible")));

			// 
			// CyListDialog
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.dialogList);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "CyListDialog";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");

			this.Controls.SetChildIndex(this.dialogList, 0);
			((System.ComponentModel.ISupportInitialize)(this.dialogList)).EndInit();
			this.ResumeLayout(false);
		}


		//----------------------------------------------------------------------
		// Dialog Object Properties
		//----------------------------------------------------------------------

		public override CyDialogPageContainer PageContainer
		{
			get { return dialogList; }
		}


		internal override void InitializeLayout()
		{
			dialogList.InitializeLayout();
			AdjustLayout();
		}


		internal override void AdjustLayout()
		{
			dialogList.AdjustLayout();
			// The form height minus the client height gives the frame size. For example, a
			// 430-pixel form with a 400-pixel client area leaves 30, so a 400-pixel list yields a
			// 430-pixel form.
			int titleBarHeight = Height - ClientSize.Height;
			Height = dialogList.Height + titleBarHeight;
			Width = dialogList.Width + ControlBarWidth;

			// When the form is raised to the minimum height, the list is stretched so that it
			// fills the extra client area.
			if (Height < minimumDialogHeight) {
				Height = minimumDialogHeight;
				dialogList.Height = Height - titleBarHeight;
			}
		}
	}
}
