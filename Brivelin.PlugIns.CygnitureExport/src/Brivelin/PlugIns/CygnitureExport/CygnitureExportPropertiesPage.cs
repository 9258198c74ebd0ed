/*
 * Provides the dialog page where the user picks which stories to export and where the output file
 * goes, bound to an ExportData object through Data. OnInitDialogPage fills the story list from the
 * active document's current building and checks the stories already in StoryGuids, storing each
 * story's Guid in the item's Tag. UpdateDialogData moves values in either direction between the
 * controls and ExportData. The finishing handlers block closing with OK while the file name,
 * target folder or viewpoint name is unusable. Clicking the folder label opens a folder browser
 * and reports the change to the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyPlugIn;

using Brivelin.CyCore.Collections;
using ExportSettings;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.CygnitureExport
{
	public partial class CygnitureExportPropertiesPage : CyUserDialogPage
	{
		private Infragistics.Win.Misc.UltraGroupBox grpExportContent;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listViewStories;
		private System.Windows.Forms.Label lblDirName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor edtsubDirectoryName;
		private System.Windows.Forms.CheckBox chkCreateOwnDirectory;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor edtFileName;
		private System.Windows.Forms.Label lblTargetPath;
    private PathLabel edtTargetDir;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;

		/// <summary>
		/// Chains with false, so the page builds its controls at once instead of waiting for
		/// PostInitialize.
		/// </summary>
		public CygnitureExportPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Viewpoints searched for name clashes by IsValidViewPointName and OnFinishingDialogPage.
		/// </summary>
		private BaseObjectCollList viewPoints = new BaseObjectCollList();

		public CygnitureExportPropertiesPage(bool preInitialize)
		{
				// With preInitialize true, only the page size and caption are read from resources,
				// so the host can lay out the page before its controls exist; InitializePage then
				// runs later from PostInitialize.
				if (preInitialize)
				{
					preInitialized = true;
					ResourceManager lResourceManager = new ResourceManager(typeof (CygnitureExportPropertiesPage));
					preInitSize = (Size) lResourceManager.GetObject("$this.Size");
					preInitText = lResourceManager.GetString("$this.Text");

					return;
				}

				this.InitializePage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CygnitureExportPropertiesPage));
            this.grpExportContent = new Infragistics.Win.Misc.UltraGroupBox();
            this.listViewStories = new System.Windows.Forms.ListView();
            this.lblTargetPath = new System.Windows.Forms.Label();
            this.edtTargetDir = new Brivelin.CyGUI.Controls.PathLabel();
            this.edtFileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.chkCreateOwnDirectory = new System.Windows.Forms.CheckBox();
            this.lblDirName = new System.Windows.Forms.Label();
            this.edtsubDirectoryName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpExportContent)).BeginInit();
            this.grpExportContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtsubDirectoryName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpExportContent
            // 
            this.grpExportContent.Controls.Add(this.listViewStories);
            resources.ApplyResources(this.grpExportContent, "grpExportContent");
            this.grpExportContent.Name = "grpExportContent";
            // 
            // listViewStories
            // 
            this.listViewStories.CheckBoxes = true;
            resources.ApplyResources(this.listViewStories, "listViewStories");
            this.listViewStories.Name = "listViewStories";
            this.listViewStories.UseCompatibleStateImageBehavior = false;
            this.listViewStories.View = System.Windows.Forms.View.List;
            // 
            // lblTargetPath
            // 
            resources.ApplyResources(this.lblTargetPath, "lblTargetPath");
            this.lblTargetPath.Name = "lblTargetPath";
            // 
            // edtTargetDir
            // 
            this.edtTargetDir.BackColor = System.Drawing.SystemColors.Window;
            this.edtTargetDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtTargetDir.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.edtTargetDir, "edtTargetDir");
            this.edtTargetDir.Name = "edtTargetDir";
            this.edtTargetDir.Click += new System.EventHandler(this.edtTargetDir_Click);
            // 
            // edtFileName
            // 
            resources.ApplyResources(this.edtFileName, "edtFileName");
            this.edtFileName.Name = "edtFileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkCreateOwnDirectory
            // 
            resources.ApplyResources(this.chkCreateOwnDirectory, "chkCreateOwnDirectory");
            this.chkCreateOwnDirectory.Name = "chkCreateOwnDirectory";
            this.chkCreateOwnDirectory.UseVisualStyleBackColor = true;
            this.chkCreateOwnDirectory.CheckedChanged += new System.EventHandler(this.OnNonVisualParamChanged);
            // 
            // lblDirName
            // 
            resources.ApplyResources(this.lblDirName, "lblDirName");
            this.lblDirName.Name = "lblDirName";
            // 
            // edtsubDirectoryName
            // 
            resources.ApplyResources(this.edtsubDirectoryName, "edtsubDirectoryName");
            this.edtsubDirectoryName.Name = "edtsubDirectoryName";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.lblDirName);
            this.ultraGroupBox1.Controls.Add(this.edtFileName);
            this.ultraGroupBox1.Controls.Add(this.lblTargetPath);
            this.ultraGroupBox1.Controls.Add(this.edtsubDirectoryName);
            this.ultraGroupBox1.Controls.Add(this.edtTargetDir);
            this.ultraGroupBox1.Controls.Add(this.chkCreateOwnDirectory);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // CygnitureExportPropertiesPage
            // 
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.grpExportContent);
            this.Name = "CygnitureExportPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.FinishedDialogPage += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.CygnitureExportPropertiesPage_FinishedDialogPage);
            ((System.ComponentModel.ISupportInitialize)(this.grpExportContent)).EndInit();
            this.grpExportContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtsubDirectoryName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion Component Designer generated code

		#region Event handling

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BEnvironment lEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
			ExportData lData = Data as ExportData;

			if (lData != null)
			{
				// Each story becomes one list item, and its Guid in Tag is what UpdateDialogData
				// reads back, so story names need not be unique.
				foreach (BStory lStory in lEnvironment.CurrentBuilding.Stories)
				{
					ListViewItem item = new ListViewItem();

					item.Text = lStory.Props.ObjectName;
					listViewStories.Items.Add(item);
					// A story starts checked only when its Guid is already in StoryGuids, which
					// the export command seeds with the current story.
					item.Checked = lData.StoryGuids.Contains(lStory.ObjectGuid);
					item.Tag = lStory.ObjectGuid;
				}

			}

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against reentry: any nested call made while controls are being set returns
			// NoChange without touching the data.
			if (updatingDialogData) return UpdateDialogDataResult.NoChange;
			updatingDialogData = true;

			ExportData lData = Data as ExportData;
			if (lData == null)
			{
				// Resets the flag before the early return; otherwise every later call would stop
				// at the guard.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}

			UpdateDialogDataResult lResult;
			if (updateDialogData)
			{
				lData.SubDirectory = edtsubDirectoryName.Text;
				lData.CreateSubDir = chkCreateOwnDirectory.Checked;
				lData.TargetPath = edtTargetDir.Text;
				lData.FileName = edtFileName.Text;
				// StoryGuids is rebuilt from scratch from the checked items, so unchecking a story
				// removes it; for example, items A (checked), B (unchecked) and C (checked) leave
				// two Guids.
				lData.StoryGuids.Clear();

				foreach (ListViewItem item in listViewStories.Items)
				{
					if (item.Checked)
					{
						lData.StoryGuids.Add((Guid)item.Tag);
					}
				}
				lResult = UpdateDialogDataResult.SuccessUpdateData;
			}

			else
			{
				// Story check marks are not refreshed in this direction; they are set only when
				// OnInitDialogPage builds the list.
				edtsubDirectoryName.Text = lData.SubDirectory;
				chkCreateOwnDirectory.Checked = lData.CreateSubDir;
				edtTargetDir.Text = lData.TargetPath;
				edtFileName.Text = lData.FileName;

				lResult = UpdateDialogDataResult.SuccessDisplayData;
			}
			updatingDialogData = false;
			// Runs after either direction, so the subfolder name box is editable only while the
			// own-directory box is checked.
			edtsubDirectoryName.Enabled = chkCreateOwnDirectory.Checked;
			return lResult;
		}

		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// Cancel is allowed with empty fields. Any other result with an empty file name or
			// target folder shows a message and becomes Abort.
			if ((edtFileName.Text == string.Empty || edtTargetDir.Text == string.Empty) && e.Result != DialogResult.Cancel)
			{
				MessageBox.Show(ResourceHelper.GetString("strMissingFilename"));
				e.Result = DialogResult.Abort;
			}

			base.OnFinishedDialogPage(sender, e);
		}

		/// <summary>
		/// Validates the ObjectName of the internal viewpoint.
		/// </summary>
		/// <param name="aSilent">Indicates whether to return false on a name clash instead of renaming the viewpoint</param>
		/// <returns>True if the ObjectName is valid (not used by another viewpoint)</returns>
		private bool IsValidViewPointName(bool aSilent)
		{
			// Data is read as ViewPointProperties; when it is some other type, no item matches and
			// the method returns true.
			ViewPointProperties lViewPointProps = Data as ViewPointProperties;
			int lCounter = 1;

			for (int i = 0; i < viewPoints.Count; i++)
			{
				BViewPoint lViewPoint = viewPoints[i] as BViewPoint;
				if (lViewPoint != null && lViewPointProps != null && lViewPoint.Props.ObjectName == lViewPointProps.ObjectName)
				{
					if (aSilent)
						return false;

					++lCounter;

					// to reset the iteration
					lViewPointProps.ObjectName = Brivelin.CyCore.ResourceHelper.GetString("strViewPointDefaultName") + " " + lCounter;
					// Setting i to -1 restarts the scan at 0 after the loop increment, so the new
					// name is checked against every viewpoint again. For example, if the name
					// clashes and another viewpoint already uses the default name plus " 2", the
					// name becomes that, clashes again, and settles on the default name plus " 3".
					i = -1;
				}
			}
			return true;
		}

		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// Base runs first, so e.Result already holds the outcome that the checks below respond
			// to.
			base.OnFinishingDialogPage(sender, e);

			if (e.Result == DialogResult.OK)
			{
				ViewPointProperties lViewPointProps = Data as ViewPointProperties;
				if (lViewPointProps != null)
				{
					// Silent mode reports a clash instead of renaming, so the user can choose
					// between overwriting and going back.
					bool lIsValidName = IsValidViewPointName(true);
					if (!lIsValidName)
					{
						string lMsg = Brivelin.CyCore.ResourceHelper.GetString("msgViewPointExists");
						string lObjName = lViewPointProps.ObjectName + '\n';
						DialogResult result = MessageBox.Show(string.Format(lMsg, lObjName), Brivelin.CyCore.ResourceHelper.GetString("strOverWriteViewPoint"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						if (result == DialogResult.No)
						{
							e.Cancel = true;
						}
						else
						{
							// Answering Yes removes every viewpoint with the same name from its
							// foil, so no other viewpoint keeps that name.
							foreach (IBaseObject lViewPoint in this.viewPoints)
							{
								BViewPoint lVP = (BViewPoint)lViewPoint;
								if (lVP.Props.ObjectName == lViewPointProps.ObjectName)
								{
									lVP.Foil.RemoveBaseObject(lVP);
								}
							}
						}
					}
					// Checked whatever the clash outcome, so an empty name cancels even after an
					// overwrite was confirmed.
					if (lViewPointProps.ObjectName == string.Empty)
					{
						MessageBox.Show(Brivelin.CyCore.ResourceHelper.GetString("msgEmptyViewPointName"));
						e.Cancel = true;
					}
				}
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			// Completes the deferred setup of the preInitialize constructor path.
			this.InitializePage();
		}

		private void edtTargetDir_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Picking a folder sets only the target folder; the subfolder name is kept.
				edtTargetDir.Text = dlg.SelectedPath;

				// Reports the new folder to the dialog; cancelling the browser leaves the path and
				// the page untouched.
				OnDialogPageChanged(sender, e);
			}
		}

		#endregion Event handling
	}
}
