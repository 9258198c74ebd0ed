/*
 * Edits a SaveVideoData. The frame rate moves between control and data in UpdateDialogData, while
 * the path is written to the data as soon as the file picker changes. The updatingDialogData flag
 * blocks OnPathChanged and nested updates while values are pushed into the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Graphics3D
	{
	public class SaveVideoDialog : CyDialog
		{
		private GroupBox grpParams;
		private FilePicker pickFile;
		private Label lblPath;
		private NumericEditor numFrameRate;
		private Label lblFrameRate;
		private IContainer components;

		public SaveVideoDialog()
			{
			InitializeComponent();
			numFrameRate.ValueChanged += this.OnDialogChanged;
			numFrameRate.ValueChanging += base.OnDialogChanging;
			}

		protected override void Dispose(bool disposing)
			{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
			}

		private void OnBrowse(object sender, EventArgs e)
			{
			var dlg = new CyOpenFileDialog(CyFileType.Movie);
			// The current path is preselected only when it names an existing file.
			if (!String.IsNullOrEmpty(pickFile.Path) && System.IO.File.Exists(pickFile.Path))
				dlg.InitialFile = pickFile.Path;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;

			// Stores the path relative to the movie default paths when one exists, otherwise the
			// full chosen path.
			var path = IOManager.IORegistry[CyFileType.Movie].DefaultPaths.GetRelativePath(dlg.ChosenFile);
			if (path != null)
				pickFile.Path = path;
			else
				pickFile.Path = dlg.ChosenFile;
			}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
			{
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			var data = base.Data as SaveVideoData;
			if (data == null)
				return UpdateDialogDataResult.ObjectIsNull;

			updatingDialogData = true;

			UpdateDialogDataResult res;
			// Only the frame rate is read back from the controls, because OnPathChanged has
			// already stored the path.
			if (updateDialogData)
				{
				data.FrameRate = numFrameRate.Value;
				res = UpdateDialogDataResult.Successful;
				}
			else
				{
				// Setting the controls here can raise their change events; the flag set above
				// keeps OnPathChanged from writing the path back.
				numFrameRate.Value = data.FrameRate;
				pickFile.Path = data.SavePath;
				res = UpdateDialogDataResult.DialogChanged;
				}

			updatingDialogData = false;
			return res;
			}

		private void OnPathChanged(object sender, EventArgs e)
			{
			if (updatingDialogData)
				return;

			var data = base.Data as SaveVideoData;
			if (data == null)
				return;

			data.SavePath = pickFile.Path;
			}

		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof (SaveVideoDialog));
			this.grpParams = new System.Windows.Forms.GroupBox();
			this.numFrameRate = new NumericEditor();
			this.lblFrameRate = new System.Windows.Forms.Label();
			this.pickFile = new FilePicker();
			this.lblPath = new System.Windows.Forms.Label();
			this.grpParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.numFrameRate)).BeginInit();
			this.SuspendLayout();
			// 
			// grpParams
			// 
			this.grpParams.Controls.Add(this.numFrameRate);
			this.grpParams.Controls.Add(this.lblFrameRate);
			this.grpParams.Controls.Add(this.pickFile);
			this.grpParams.Controls.Add(this.lblPath);
			resources.ApplyResources(this.grpParams, "grpParams");
			this.grpParams.Name = "grpParams";
			this.grpParams.TabStop = false;
			// 
			// numFrameRate
			// 
			this.numFrameRate.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numFrameRate, "numFrameRate");
			this.numFrameRate.MinValue = 1;
			this.numFrameRate.Name = "numFrameRate";
			// 
			// lblFrameRate
			// 
			resources.ApplyResources(this.lblFrameRate, "lblFrameRate");
			this.lblFrameRate.Name = "lblFrameRate";
			// 
			// pickFile
			// 
			this.pickFile.FileType = Brivelin.PrilaZo.IO.CyFileType.Movie;
			resources.ApplyResources(this.pickFile, "pickFile");
			this.pickFile.Name = "pickFile";
			this.pickFile.UseRelativePath = false;
			this.pickFile.UseSaveFileDialog = true;
			this.pickFile.PathChanged += new System.EventHandler(this.OnPathChanged);
			// 
			// lblPath
			// 
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// SaveVideoDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.grpParams);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "SaveVideoDialog";
			this.Controls.SetChildIndex(this.grpParams, 0);
			this.grpParams.ResumeLayout(false);
			this.grpParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.numFrameRate)).EndInit();
			this.ResumeLayout(false);
			}
		}
	}
