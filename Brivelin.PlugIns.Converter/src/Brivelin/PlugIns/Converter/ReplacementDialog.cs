using System;
using Brivelin.CyGUI.Base;


namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Lets the user pick a single scene file or a folder, and passes each change on to the
	/// ReplacementHandler given to the constructor.
	/// </summary>
	public class ReplacementDialog : CyDialog
	{
		#region fields

		private System.Windows.Forms.RadioButton optFile;
		private System.Windows.Forms.RadioButton optFolder;
		private System.Windows.Forms.CheckBox chkIncludeSubfolders;
		private Brivelin.CyGUI.Controls.FolderPicker folderPicker;
		private Brivelin.CyGUI.Controls.FilePicker filePicker;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox chkOverwriteExistingChunks;
		private readonly ReplacementHandler replacementHandler;

		#endregion fields


		#region constructors / destructor

		/// <summary>
		/// Used by the designer; without a handler every event handler and OnUpdateUI return at
		/// once.
		/// </summary>
		public ReplacementDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReplacementDialog"/>
		/// class.
		/// </summary>
		/// <param name="replacementHandler">Replacement handler model class.</param>
		public ReplacementDialog(ReplacementHandler replacementHandler)
			: this()
		{
			this.replacementHandler = replacementHandler;
			// Set while the controls are filled from the handler, because setting Checked and Path
			// raises the change events, which would otherwise write half-set values back into the
			// handler.
			updatingDialogData = true;
			optFile.Checked = this.replacementHandler.SingleFile;
			filePicker.Path = this.replacementHandler.File;
			// Both radio buttons are set explicitly so exactly one is checked however SingleFile
			// is set.
			optFolder.Checked = !this.replacementHandler.SingleFile;
			folderPicker.Path = this.replacementHandler.Folder;
			chkIncludeSubfolders.Checked = this.replacementHandler.IncludeSubfolders;
			updatingDialogData = false;
			OnUpdateUI();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion constructors / destructor


		#region event handler

		/// <summary>
		/// Called when dialog is initialized.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			// OnInitDialog reads replacementHandler without a null check, so it depends on the
			// constructor that takes a handler.
			if (replacementHandler.Mode == ReplacementHandler.WorkingMode.Create)
				Text = ResourceHelper.GetString("strReplacementCreate");
			else if (replacementHandler.Mode == ReplacementHandler.WorkingMode.Remove)
			{
				Text = ResourceHelper.GetString("strReplacementRemove");
				// Overwriting only matters when creating, so in remove mode the check box is
				// hidden and the dialog shrinks by its height to leave no gap.
				Height -= chkOverwriteExistingChunks.Height;
				chkOverwriteExistingChunks.Visible = false;
			}
			base.OnInitDialog(sender, e);
		}

		/// <summary>
		/// Called when the user clicks on the radio button to indicate that a
		/// single file is to be processed.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnOptFileCheckedChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			// Both radio handlers set SingleFile; when one button is checked the other clears, and
			// both events give the same value.
			replacementHandler.SingleFile = optFile.Checked;
			OnUpdateUI();
		}

		/// <summary>
		/// Called when the user clicks on the radio button to indicate that all
		/// files of a folder are to be processed.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnOptFolderCheckedChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			replacementHandler.SingleFile = !optFolder.Checked;
			OnUpdateUI();
		}

		/// <summary>
		/// Called when the user modifies the name (and path) of the file to be
		/// processed.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnFilePickerPathChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			replacementHandler.File = filePicker.Path;
		}

		/// <summary>
		/// Called when the user modifies the name (and path) of the folder to be
		/// processed.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnFolderPickerPathChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			replacementHandler.Folder = folderPicker.Path;
		}

		/// <summary>
		/// Called when the user changes the "Include subfolder" check box.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnChkIncludeSubfoldersCheckedChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			replacementHandler.IncludeSubfolders = chkIncludeSubfolders.Checked;
		}

		/// <summary>
		/// Called when the user changes the "overwrite existing symbol chunk"
		/// check box.
		/// </summary>
		/// <param name="sender">Triggering object.</param>
		/// <param name="e">Event arguments.</param>
		private void OnChkOverwriteExistingChunksCheckedChanged(object sender, EventArgs e)
		{
			if (updatingDialogData || replacementHandler == null)
				return;
			replacementHandler.OverwriteExistingChunks = chkOverwriteExistingChunks.Checked;
		}

		#endregion event handler


		#region private methods

		/// <summary>
		/// Refreshes the dialog content in dependency of the controller model class.
		/// </summary>
		private void OnUpdateUI()
		{
			if (replacementHandler == null)
				return;
			// The file picker is enabled only in single-file mode, and the folder picker and
			// subfolder box only in folder mode, so the inactive inputs cannot be edited.
			filePicker.Enabled = replacementHandler.SingleFile;
			folderPicker.Enabled = !replacementHandler.SingleFile;
			chkIncludeSubfolders.Enabled = !replacementHandler.SingleFile;
		}

		/// <summary>
		/// Initialize component.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplacementDialog));
			this.optFile = new System.Windows.Forms.RadioButton();
			this.optFolder = new System.Windows.Forms.RadioButton();
			this.chkIncludeSubfolders = new System.Windows.Forms.CheckBox();
			this.folderPicker = new Brivelin.CyGUI.Controls.FolderPicker();
			this.filePicker = new Brivelin.CyGUI.Controls.FilePicker();
			this.chkOverwriteExistingChunks = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// optFile
			// 
			resources.ApplyResources(this.optFile, "optFile");
			this.optFile.Name = "optFile";
			this.optFile.TabStop = true;
			this.optFile.UseVisualStyleBackColor = true;
			this.optFile.CheckedChanged += new System.EventHandler(this.OnOptFileCheckedChanged);
			// 
			// optFolder
			// 
			resources.ApplyResources(this.optFolder, "optFolder");
			this.optFolder.Name = "optFolder";
			this.optFolder.TabStop = true;
			this.optFolder.UseVisualStyleBackColor = true;
			this.optFolder.CheckedChanged += new System.EventHandler(this.OnOptFolderCheckedChanged);
			// 
			// chkIncludeSubfolders
			// 
			resources.ApplyResources(this.chkIncludeSubfolders, "chkIncludeSubfolders");
			this.chkIncludeSubfolders.Name = "chkIncludeSubfolders";
			this.chkIncludeSubfolders.UseVisualStyleBackColor = true;
			this.chkIncludeSubfolders.CheckedChanged += new System.EventHandler(this.OnChkIncludeSubfoldersCheckedChanged);
			// 
			// folderPicker
			// 
			resources.ApplyResources(this.folderPicker, "folderPicker");
			this.folderPicker.Name = "folderPicker";
			this.folderPicker.PathChanged += new System.EventHandler(this.OnFolderPickerPathChanged);
			// 
			// filePicker
			// 
			this.filePicker.FileType = Brivelin.PrilaZo.IO.CyFileType.BrivelinScene;
			resources.ApplyResources(this.filePicker, "filePicker");
			this.filePicker.Name = "filePicker";
			this.filePicker.PathChanged += new System.EventHandler(this.OnFilePickerPathChanged);
			// 
			// chkOverwriteExistingChunks
			// 
			resources.ApplyResources(this.chkOverwriteExistingChunks, "chkOverwriteExistingChunks");
			this.chkOverwriteExistingChunks.Name = "chkOverwriteExistingChunks";
			this.chkOverwriteExistingChunks.UseVisualStyleBackColor = true;
			this.chkOverwriteExistingChunks.CheckedChanged += new System.EventHandler(this.OnChkOverwriteExistingChunksCheckedChanged);
			// 
			// ReplacementDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.chkOverwriteExistingChunks);
			this.Controls.Add(this.filePicker);
			this.Controls.Add(this.folderPicker);
			this.Controls.Add(this.chkIncludeSubfolders);
			this.Controls.Add(this.optFolder);
			this.Controls.Add(this.optFile);
			this.Name = "ReplacementDialog";
			this.Controls.SetChildIndex(this.optFile, 0);
			this.Controls.SetChildIndex(this.optFolder, 0);
			this.Controls.SetChildIndex(this.chkIncludeSubfolders, 0);
			this.Controls.SetChildIndex(this.folderPicker, 0);
			this.Controls.SetChildIndex(this.filePicker, 0);
			this.Controls.SetChildIndex(this.chkOverwriteExistingChunks, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion private methods
	}

}
