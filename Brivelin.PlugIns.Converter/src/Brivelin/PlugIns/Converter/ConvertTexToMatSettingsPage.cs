/*
 * Keeps a TexToMatDialogData object and the page's controls in step. UpdateDialogData copies
 * values one way, chosen by its flag. After a successful copy in either direction, it refreshes
 * the material path, the edit button state and the source tooltip. The two path labels share one
 * folder browser and call OnDialogPageChanged after OK, so the owning dialog can pull the change
 * back through UpdateDialogData. The material buttons both go through EditMaterialFile: one with a
 * new base material, the other with the material loaded from the data's file path.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using App.Dialogs;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Settings page for the texture-to-material conversion, bound to TexToMatDialogData.
	/// </summary>
	public class ConvertTexToMatSettingsPage : CyUserDialogPage
	{
		//------------------------------------------------------------------
		//	Child Controls and Objects
		//------------------------------------------------------------------
		private UltraGroupBox grpOptions;
		private UltraCheckEditor chkSaveDirStructure;
		private UltraCheckEditor chkConvertRecursively;
		/// <summary>
		/// One instance serves both path labels, so its SelectedPath carries over from one label's
		/// click to the other's.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderDlg;
		private ToolTip toolTip1;
		private UltraGroupBox grpExistingFiles;
		private System.Windows.Forms.RadioButton optAsk;
		private System.Windows.Forms.RadioButton optKeep;
		private System.Windows.Forms.RadioButton optReplace;
		/// <summary>
		/// Its Enabled state is recomputed on every successful UpdateDialogData from whether the
		/// current material path exists on disk.
		/// </summary>
		private UltraButton btnEditMaterial;
		private UltraGroupBox grpMaterial;
		private FilePicker materialFilePicker;
		private UltraButton btnNewMaterial;
		private Label lblDesPath;
		private PathLabel edtNewConvertDir;
		private Label lblSourcePath;
		private PathLabel edtPathSource;
		private Label lblFile;
		/// <summary>
		/// Starts checked from the designer, but UpdateDialogData overwrites it from UseNormalMap
		/// when it fills the controls.
		/// </summary>
		private UltraCheckEditor chkNormalMap;
		private IContainer components;

		public ConvertTexToMatSettingsPage() { InitializeComponent(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// With false, it copies data into the controls and returns DIALOG. With true, it copies
		/// the controls into the data and returns DATA. It returns UNCHANGED on re-entry and
		/// FAILURE when Data is not a TexToMatDialogData.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against re-entry, because setting control values can raise change events that
			// call back into this method.
			if (this.updatingDialogData)
				return UpdateDialogDataResult.UNCHANGED;

			this.updatingDialogData = true;

			TexToMatDialogData dialogData = this.Data as TexToMatDialogData;

			if (dialogData == null)
			{
				// The flag is reset on this early return too; otherwise every later update would
				// report UNCHANGED.
				this.updatingDialogData = false;
				return UpdateDialogDataResult.FAILURE;
			}

			UpdateDialogDataResult result;
			if (!updateDialogData)
			{
				// A value outside these three leaves the radio buttons as they were.
				switch (dialogData.FileHandle)
				{
					case FileHandling.Ask:
						this.optAsk.Checked = true;
						break;
					case FileHandling.Keep:
						this.optKeep.Checked = true;
						break;
					case FileHandling.Replace:
						this.optReplace.Checked = true;
						break;
				}

				this.edtPathSource.Text = dialogData.BaseDirectory;
				this.edtNewConvertDir.Text = dialogData.CurrentDirectory;
				this.chkConvertRecursively.Checked = dialogData.IncludeSubDirs;
				// The picker path is copied back into the data below, regardless of direction.
				this.materialFilePicker.Path = dialogData.MaterialFile;
				this.chkNormalMap.Checked = dialogData.UseNormalMap;

				result = UpdateDialogDataResult.DIALOG;
			}
			else
			{
				// MaterialFile is not copied in this branch; the shared step after the branches
				// writes it for both directions.
				dialogData.IncludeSubDirs = this.chkConvertRecursively.Checked;
				dialogData.CurrentDirectory = this.edtNewConvertDir.Text;
				dialogData.BaseDirectory = this.edtPathSource.Text;
				dialogData.UseNormalMap = this.chkNormalMap.Checked;

				// Checks run in order, so if several options were somehow checked, Replace would
				// win.
				if (this.optAsk.Checked)
					dialogData.FileHandle = FileHandling.Ask;
				if (this.optKeep.Checked)
					dialogData.FileHandle = FileHandling.Keep;
				if (this.optReplace.Checked)
					dialogData.FileHandle = FileHandling.Replace;

				result = UpdateDialogDataResult.DATA;
			}

			// Runs after either branch, so the destination label ends up enabled after any
			// successful update.
			edtNewConvertDir.Enabled = true;

			// Update Button Status
			this.chkConvertRecursively.Checked = dialogData.IncludeSubDirs;
			dialogData.MaterialFile = this.materialFilePicker.Path;
			// Editing is offered only when the material file exists on disk.
			this.btnEditMaterial.Enabled = File.Exists(dialogData.MaterialFile);
			// Replaces the resource tooltip set in InitializeComponent with the current source
			// path, so the tooltip follows each path change.
			this.toolTip1.SetToolTip(this.edtPathSource, this.edtPathSource.Text);

			// Cleared only on the normal paths; if a step above throws, the flag stays set and
			// later calls return UNCHANGED.
			this.updatingDialogData = false;
			return result;
		}

		//************************************************************************
		//	Component Designer generated code
		//************************************************************************
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConvertTexToMatSettingsPage));
			this.grpOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblSourcePath = new System.Windows.Forms.Label();
			this.edtPathSource = new Brivelin.CyGUI.Controls.PathLabel();
			this.chkConvertRecursively = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblDesPath = new System.Windows.Forms.Label();
			this.edtNewConvertDir = new Brivelin.CyGUI.Controls.PathLabel();
			this.grpExistingFiles = new Infragistics.Win.Misc.UltraGroupBox();
			this.optAsk = new System.Windows.Forms.RadioButton();
			this.optKeep = new System.Windows.Forms.RadioButton();
			this.optReplace = new System.Windows.Forms.RadioButton();
			this.chkSaveDirStructure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.btnEditMaterial = new Infragistics.Win.Misc.UltraButton();
			this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grpMaterial = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.btnNewMaterial = new Infragistics.Win.Misc.UltraButton();
			this.materialFilePicker = new Brivelin.CyGUI.Controls.FilePicker();
			this.chkNormalMap = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
			this.grpOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpExistingFiles)).BeginInit();
			this.grpExistingFiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterial)).BeginInit();
			this.grpMaterial.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.chkNormalMap);
			this.grpOptions.Controls.Add(this.lblSourcePath);
			this.grpOptions.Controls.Add(this.edtPathSource);
			this.grpOptions.Controls.Add(this.chkConvertRecursively);
			this.grpOptions.Controls.Add(this.lblDesPath);
			this.grpOptions.Controls.Add(this.edtNewConvertDir);
			this.grpOptions.Controls.Add(this.grpExistingFiles);
			resources.ApplyResources(this.grpOptions, "grpOptions");
			this.grpOptions.Name = "grpOptions";
			// 
			// lblSourcePath
			// 
			resources.ApplyResources(this.lblSourcePath, "lblSourcePath");
			this.lblSourcePath.Name = "lblSourcePath";
			// 
			// edtPathSource
			// 
			this.edtPathSource.BackColor = System.Drawing.SystemColors.Window;
			this.edtPathSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.edtPathSource.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.edtPathSource, "edtPathSource");
			this.edtPathSource.Name = "edtPathSource";
			this.toolTip1.SetToolTip(this.edtPathSource, resources.GetString("edtPathSource.ToolTip"));
			this.edtPathSource.Click += new System.EventHandler(this.edtPathSource_Click);
			// 
			// chkConvertRecursively
			// 
			this.chkConvertRecursively.Checked = true;
			this.chkConvertRecursively.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkConvertRecursively, "chkConvertRecursively");
			this.chkConvertRecursively.Name = "chkConvertRecursively";
			this.toolTip1.SetToolTip(this.chkConvertRecursively, resources.GetString("chkConvertRecursively.ToolTip"));
			// 
			// lblDesPath
			// 
			resources.ApplyResources(this.lblDesPath, "lblDesPath");
			this.lblDesPath.Name = "lblDesPath";
			// 
			// edtNewConvertDir
			// 
			this.edtNewConvertDir.BackColor = System.Drawing.SystemColors.Window;
			this.edtNewConvertDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.edtNewConvertDir.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.edtNewConvertDir, "edtNewConvertDir");
			this.edtNewConvertDir.Name = "edtNewConvertDir";
			this.edtNewConvertDir.Click += new System.EventHandler(this.edtNewConvertDir_Click);
			// 
			// grpExistingFiles
			// 
			this.grpExistingFiles.Controls.Add(this.optAsk);
			this.grpExistingFiles.Controls.Add(this.optKeep);
			this.grpExistingFiles.Controls.Add(this.optReplace);
			resources.ApplyResources(this.grpExistingFiles, "grpExistingFiles");
			this.grpExistingFiles.Name = "grpExistingFiles";
			// 
			// optAsk
			// 
			resources.ApplyResources(this.optAsk, "optAsk");
			this.optAsk.Name = "optAsk";
			// 
			// optKeep
			// 
			resources.ApplyResources(this.optKeep, "optKeep");
			this.optKeep.Name = "optKeep";
			// 
			// optReplace
			// 
			resources.ApplyResources(this.optReplace, "optReplace");
			this.optReplace.Name = "optReplace";
			// 
			// chkSaveDirStructure
			// 
			resources.ApplyResources(this.chkSaveDirStructure, "chkSaveDirStructure");
			this.chkSaveDirStructure.Name = "chkSaveDirStructure";
			// 
			// btnEditMaterial
			// 
			this.btnEditMaterial.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
			resources.ApplyResources(this.btnEditMaterial, "btnEditMaterial");
			this.btnEditMaterial.Name = "btnEditMaterial";
			this.btnEditMaterial.Click += new System.EventHandler(this.btnEditMaterial_Click);
			// 
			// grpMaterial
			// 
			this.grpMaterial.Controls.Add(this.lblFile);
			this.grpMaterial.Controls.Add(this.btnNewMaterial);
			this.grpMaterial.Controls.Add(this.materialFilePicker);
			this.grpMaterial.Controls.Add(this.btnEditMaterial);
			resources.ApplyResources(this.grpMaterial, "grpMaterial");
			this.grpMaterial.Name = "grpMaterial";
			this.grpMaterial.Click += new System.EventHandler(this.grpImageSource_Click);
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Name = "lblFile";
			// 
			// btnNewMaterial
			// 
			this.btnNewMaterial.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
			resources.ApplyResources(this.btnNewMaterial, "btnNewMaterial");
			this.btnNewMaterial.Name = "btnNewMaterial";
			this.btnNewMaterial.Click += new System.EventHandler(this.btnNewMaterial_Click);
			// 
			// materialFilePicker
			// 
			this.materialFilePicker.BackColor = System.Drawing.SystemColors.Window;
			this.materialFilePicker.FileType = Brivelin.PrilaZo.IO.CyFileType.Mat;
			resources.ApplyResources(this.materialFilePicker, "materialFilePicker");
			this.materialFilePicker.Name = "materialFilePicker";
			this.materialFilePicker.Path = "*\\*\\*";
			// 
			// chkNormalMap
			// 
			this.chkNormalMap.Checked = true;
			this.chkNormalMap.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkNormalMap, "chkNormalMap");
			this.chkNormalMap.Name = "chkNormalMap";
			this.toolTip1.SetToolTip(this.chkNormalMap, resources.GetString("chkNormalMap.ToolTip"));
			// 
			// ConvertTexToMatSettingsPage
			// 
			this.Controls.Add(this.grpMaterial);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.chkSaveDirStructure);
			this.Name = "ConvertTexToMatSettingsPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
			this.grpOptions.ResumeLayout(false);
			this.grpOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpExistingFiles)).EndInit();
			this.grpExistingFiles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpMaterial)).EndInit();
			this.grpMaterial.ResumeLayout(false);
			this.grpMaterial.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Wraps the material in a MaterialHandler and shows it in a resizable list dialog with
		/// close/apply, help and load/save buttons, owned by this page.
		/// </summary>
		private void EditMaterialFile(IMaterial material)
		{
			MaterialHandler materialHandler = new MaterialHandler(material);
			CyListDialog dlg = new CyListDialog(
				DialogCreateFlags.CLOSE_AND_OR_APPLY_BUTTONS_FLAG | DialogCreateFlags.HELP_BUTTON_FLAG |
				DialogCreateFlags.LOAD_AND_SAVE_BUTTONS_FLAG | DialogCreateFlags.RESIZABLE_FLAG);
			dlg.ShowDialog(this, materialHandler);
		}
		//************************************************************************
		//	Component event handlers
		//************************************************************************
		private void edtNewConvertDir_Click(object sender, System.EventArgs e)
		{
			// Shown without an owner window, unlike the material dialog, which is owned by this
			// page.
			if (this.folderDlg.ShowDialog() == DialogResult.OK)
			{
				// The text changes only on OK; cancelling leaves the earlier path in place.
				this.edtNewConvertDir.Text = this.folderDlg.SelectedPath;
				// Notifies the dialog so it can pull the new path into the data.
				this.OnDialogPageChanged(sender, e);
			}
		}

		private void grpImageSource_Click(object sender, System.EventArgs e)
		{
		}

		private void btnNewMaterial_Click(object sender, System.EventArgs e)
		{
			// Opens the editor on a new base material instead of the selected file.
			EditMaterialFile(SceneManager.CreateBaseMaterial());
		}

		/// <summary>
		/// Does nothing when Data is not a TexToMatDialogData. Otherwise it loads whatever path the
		/// data holds, which UpdateDialogData last checked with File.Exists to enable this button.
		/// </summary>
		private void btnEditMaterial_Click(object sender, System.EventArgs e)
		{
			TexToMatDialogData dialogData = this.Data as TexToMatDialogData;
			if (dialogData != null)
				EditMaterialFile(SceneManager.LoadMaterial(dialogData.MaterialFile));
		}

		private void edtPathSource_Click(object sender, System.EventArgs e)
		{
			// Uses the same folder dialog as the target path, so it opens at whichever folder was
			// chosen last.
			if (this.folderDlg.ShowDialog() == DialogResult.OK)
			{
				this.edtPathSource.Text = this.folderDlg.SelectedPath;
				// Passes the label as sender, exactly as the target-path handler does, so the
				// dialog sees both path changes the same way.
				this.OnDialogPageChanged(sender, e);
			}
		}
	}
}
