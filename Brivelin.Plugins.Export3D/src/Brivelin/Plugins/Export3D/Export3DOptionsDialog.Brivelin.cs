/*
 * Modal options dialog for a 3D export, bound to the Export3DOptions object held in the base
 * dialog's Data. UpdateDialogData copies values in both directions: from the options into the
 * controls on load, and from the controls back into the options on apply. Every option control
 * reports edits through OnDialogChanged. The read-only file name box opens a save-file dialog when
 * clicked. Closing with OK is blocked until a file name has been chosen.
 */
using Brivelin.CyGUI.Base;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.Plugins.Export3D
{
	public class Export3DOptionsDialog : CyDialog
	{
		private Label label1;

		private CheckBox chkInternalObjects;

		private CheckBox chkInternalLights;

		private Infragistics.Win.Misc.UltraGroupBox grpOptions;

		private TextBox txtFileName;

		private CheckBox chkExportSelected;

		private CheckBox chkCombineObjects;

		private CheckBox chkCombineMaterials;

		private Label lblLogicalName;

		private TextBox txtLogicalName;

		private System.ComponentModel.Container components = null;

		public Export3DOptionsDialog() : base(DialogCreateFlags.Default)
		{
			this.InitializeComponent();
			// Handlers are attached only after InitializeComponent because the controls are
			// created there. Attaching them in the designer code would also fire them while
			// resources are applied.
			this.chkInternalObjects.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
			this.chkInternalLights.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
			this.txtFileName.MouseDown += new MouseEventHandler(this.txtFileName_MouseDown);
			this.chkExportSelected.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
			base.FinishingDialog += new CyFinishDialogEventHandler(this.ConformingDialog_FinishingDialog);
			this.chkCombineMaterials.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
			this.chkCombineObjects.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
			this.txtLogicalName.TextChanged += new System.EventHandler(this.OnDialogChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// When updateDialogData is true, the controls are written into the options and
		/// ApplyPending is returned. When it is false, the options are loaded into the controls and
		/// Applied is returned. If Data is not Export3DOptions, the result is InvalidDialogData.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			UpdateDialogDataResult updateDialogDataResult;
			// Writing Checked or Text below raises the change events wired in the constructor.
			// This flag makes any nested call return at once instead of copying half-updated
			// values.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.Success;
			}
			Export3DOptions data = base.Data as Export3DOptions;
			if (data == null)
			{
				return UpdateDialogDataResult.InvalidDialogData;
			}
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				data.FileName = this.txtFileName.Text;
				data.ExportInternals = this.chkInternalObjects.Checked;
				data.ExportLights = this.chkInternalLights.Checked;
				data.ExportSelected = this.chkExportSelected.Checked;
				data.CombineMaterials = this.chkCombineMaterials.Checked;
				data.CombineObjects = this.chkCombineObjects.Checked;
				data.LogicalName = this.txtLogicalName.Text;
				updateDialogDataResult = UpdateDialogDataResult.ApplyPending;
			}
			else
			{
				this.txtFileName.Text = data.FileName;
				this.chkInternalObjects.Checked = data.ExportInternals;
				this.chkInternalLights.Checked = data.ExportLights;
				// The lights option can only be changed when the options come from a 3D view.
				// Otherwise it keeps whatever value was loaded.
				this.chkInternalLights.Enabled = data.For3DView;
				this.chkExportSelected.Checked = data.ExportSelected;
				// Exporting only the selection is offered just when something is selected.
				this.chkExportSelected.Enabled = data.HasSelection;
				this.chkCombineMaterials.Checked = data.CombineMaterials;
				this.chkCombineObjects.Checked = data.CombineObjects;
				this.txtLogicalName.Text = data.LogicalName;
				updateDialogDataResult = UpdateDialogDataResult.Applied;
			}
			this.updatingDialogData = false;
			return updateDialogDataResult;
		}

		/// <summary>
		/// The file name box is read-only with a hand cursor, so clicking it is the only way to set
		/// the file name.
		/// </summary>
		private void txtFileName_MouseDown(object sender, MouseEventArgs e)
		{
			Export3DOptions data = base.Data as Export3DOptions;
			if (data == null)
			{
				return;
			}
			Brivelin.CyGUI.CySaveFileDialog cySaveFileDialog = new Brivelin.CyGUI.CySaveFileDialog(Brivelin.PrilaZo.IO.CyFileType.Exporter, data.Writer, data.Description);
			// The save dialog is pre-filled only with a file that already exists on disk. An empty
			// or missing path leaves the dialog's default.
			if (data.FileName != null && data.FileName.Length > 0 && System.IO.File.Exists(data.FileName))
			{
				cySaveFileDialog.InitialFile = data.FileName;
			}
			if (cySaveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtFileName.Text = cySaveFileDialog.ChosenFile;
				// No TextChanged handler is wired to txtFileName, so the change must be reported
				// explicitly. Without this call the dialog would not see the new file name as an
				// edit.
				this.OnDialogChanged(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// Cancels closing only when the result is OK and no file name is set. Cancel and other
		/// results always close the dialog.
		/// </summary>
		private void ConformingDialog_FinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			if (e.Result == DialogResult.OK && this.txtFileName.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strExportEnterFileName"), ResourceHelper.GetString("strExportErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Control text, sizes and positions come from the form's resources. The only values set
		/// directly are the default-checked lights option and the look of the read-only file name
		/// box.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Export3DOptionsDialog));
			this.label1 = new Label();
			this.chkInternalObjects = new CheckBox();
			this.chkInternalLights = new CheckBox();
			this.grpOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkCombineObjects = new CheckBox();
			this.chkCombineMaterials = new CheckBox();
			this.chkExportSelected = new CheckBox();
			this.txtFileName = new TextBox();
			this.lblLogicalName = new Label();
			this.txtLogicalName = new TextBox();
			((System.ComponentModel.ISupportInitialize)this.grpOptions).BeginInit();
			this.grpOptions.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.label1, "lblFileName");
			this.label1.Name = "lblFileName";
			componentResourceManager.ApplyResources(this.chkInternalObjects, "chkInternalObjects");
			this.chkInternalObjects.Name = "chkInternalObjects";
			this.chkInternalLights.Checked = true;
			this.chkInternalLights.CheckState = CheckState.Checked;
			componentResourceManager.ApplyResources(this.chkInternalLights, "chkInternalLights");
			this.chkInternalLights.Name = "chkInternalLights";
			this.grpOptions.Controls.Add(this.txtLogicalName);
			this.grpOptions.Controls.Add(this.lblLogicalName);
			this.grpOptions.Controls.Add(this.chkCombineObjects);
			this.grpOptions.Controls.Add(this.chkCombineMaterials);
			this.grpOptions.Controls.Add(this.chkExportSelected);
			this.grpOptions.Controls.Add(this.chkInternalLights);
			this.grpOptions.Controls.Add(this.chkInternalObjects);
			componentResourceManager.ApplyResources(this.grpOptions, "grpOptions");
			this.grpOptions.Name = "grpOptions";
			componentResourceManager.ApplyResources(this.chkCombineObjects, "chkCombineObjects");
			this.chkCombineObjects.Name = "chkCombineObjects";
			componentResourceManager.ApplyResources(this.chkCombineMaterials, "chkCombineMaterials");
			this.chkCombineMaterials.Name = "chkCombineMaterials";
			componentResourceManager.ApplyResources(this.chkExportSelected, "chkExportSelected");
			this.chkExportSelected.Name = "chkExportSelected";
			this.txtFileName.BackColor = Color.White;
			this.txtFileName.BorderStyle = BorderStyle.FixedSingle;
			this.txtFileName.Cursor = Cursors.Hand;
			componentResourceManager.ApplyResources(this.txtFileName, "txtFileName");
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.ReadOnly = true;
			componentResourceManager.ApplyResources(this.lblLogicalName, "lblLogicalName");
			this.lblLogicalName.Name = "lblLogicalName";
			componentResourceManager.ApplyResources(this.txtLogicalName, "txtLogicalName");
			this.txtLogicalName.Name = "txtLogicalName";
			componentResourceManager.ApplyResources(this, "$this");
			base.Controls.Add(this.txtFileName);
			base.Controls.Add(this.grpOptions);
			base.Controls.Add(this.label1);
			this.Name = "Export3DOptionsDialog";
			base.Controls.SetChildIndex(this.label1, 0);
			base.Controls.SetChildIndex(this.grpOptions, 0);
			base.Controls.SetChildIndex(this.txtFileName, 0);
			((System.ComponentModel.ISupportInitialize)this.grpOptions).EndInit();
			this.grpOptions.ResumeLayout(false);
			this.grpOptions.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
