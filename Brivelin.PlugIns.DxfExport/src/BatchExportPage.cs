/*
 * Wizard page that edits a BatchExportData object: output format, export options, file-name
 * scheme, destination folder, auto-number settings and the overwrite flag. OnInitDialogPage fills
 * the format list and hands the data's ExportOptions to the embedded selector. UpdateDialogData
 * copies values between the controls and the data in either direction, and a guard flag stops it
 * from nesting while it assigns control values.
 */
using System;
using System.Windows.Forms;
using CyGUI = Brivelin.CyGUI;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.PlugIns.DxfExport
{
	public class BatchExportPage : CyGUI.Base.CyWizardPage
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox grpCommon;
		private Controls.ExportOptionsSelector exportOptionsSelector;
		private System.Windows.Forms.ComboBox cboFormat;
		private System.Windows.Forms.Label lblFormat;
		private GroupBox grpFileName;
		private Label lblScheme;
		private CyGUI.Controls.FolderPicker folderPicker;
		private CyGUI.Controls.TextVariableSelector textVariableSelector;
		private Label lblPath;
		private TextBox txtBatchFileName;
		private Label lblTextVariable;
		private GroupBox grpAutoNumber;
		private CyGUI.Controls.NumericEditor numDigits;
		private Label lblDigits;
		private Label lblStartWith;
		private CyGUI.Controls.NumericEditor numStartWith;
		private Button btnInsertAutoNumber;
		private System.Windows.Forms.CheckBox chkOverwriteExisting;

		public BatchExportPage()
		{
			InitializeComponent();

			this.Id = null;

			// These events also fire when UpdateDialogData assigns values to the controls, not
			// only on user edits.
			this.cboFormat.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);
			this.txtBatchFileName.TextChanged += new EventHandler(OnWizardPageChanged);
			this.folderPicker.PathChanged += new EventHandler(OnWizardPageChanged);
			this.numStartWith.ValueChanged += new EventHandler(OnWizardPageChanged);
			this.numDigits.ValueChanged += new EventHandler(OnWizardPageChanged);
			this.chkOverwriteExisting.CheckedChanged += new EventHandler(OnWizardPageChanged);
		}

		protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs e)
		{
			// The format list and options are set up only when Data is a BatchExportData;
			// otherwise the combo stays empty and only the base handler runs.
			BatchExportData data = this.Data as BatchExportData;
			if (data != null)
			{
				// Items must be in the list before SelectFileFormat runs, because it searches them
				// by file type and clears the selection when none matches.
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR09_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR10_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR12_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR12_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR13_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR13_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR14_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR14_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2000_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2000_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2004_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2004_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2007_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2007_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2010_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2010_dwg));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2013_dxf));
				this.cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2013_dwg));

				// The selector keeps this same object reference, so edits made in its popup write
				// straight into data.ExportOptions rather than into a copy.
				this.exportOptionsSelector.ExportOptions = data.ExportOptions;
			}

			base.OnInitDialogPage(sender, e);
		}

		protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// While one call is copying values, a nested call, for example from a control change
			// event, returns Skiped without touching data or controls.
			if (this.updatingDialogData == true)
			{
				return CyGUI.Base.UpdateDialogDataResult.Skiped;
			}

			BatchExportData data = this.Data as BatchExportData;
			if (data == null)
			{
				return CyGUI.Base.UpdateDialogDataResult.Failed;
			}

			this.updatingDialogData = true;

			CyGUI.Base.UpdateDialogDataResult result;

			// true copies controls into data and returns UpdateData; false copies data into
			// controls and returns UpdateDialog.
			if (updateDialogData == true)
			{
				// 对话框
				AcadFileTypeItem item = this.cboFormat.SelectedItem as AcadFileTypeItem;
				// With no format selected, the FileType already in data is kept.
				if (item != null)
				{
					data.FileType = item.FileType;
				}

				data.BatchFileName = this.txtBatchFileName.Text;

				data.DestinationFolder = this.folderPicker.Path;

				data.AutoNumberStartWith = (int)this.numStartWith.Value;
				data.AutoNumberDigits = (int)this.numDigits.Value;
				data.OverwriteExistingFiles = this.chkOverwriteExisting.Checked;

				result = CyGUI.Base.UpdateDialogDataResult.UpdateData;
			}
			else
			{
				// 数据
				this.SelectFileFormat(data.FileType);

				this.txtBatchFileName.Text = data.BatchFileName;

				this.folderPicker.Path = data.DestinationFolder;

				this.numStartWith.Value = data.AutoNumberStartWith;
				this.numDigits.Value = data.AutoNumberDigits;
				this.chkOverwriteExisting.Checked = data.OverwriteExistingFiles;

				result = CyGUI.Base.UpdateDialogDataResult.UpdateDialog;
			}

			// The flag is cleared only after every assignment above, so change events raised by
			// those assignments still see it set.
			this.updatingDialogData = false;

			return result;
		}

		private void cboFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Writes the selected type into Data when it is an AcadExportData, separately from
			// UpdateDialogData; a cleared selection changes nothing.
			AcadExportData data = this.Data as AcadExportData;
			AcadFileTypeItem item = this.cboFormat.SelectedItem as AcadFileTypeItem;
			if (data != null && item != null)
			{
				data.FileType = item.FileType;
			}
		}

		private void textVariableSelector_TextVariableInsert(object sender, CyGUI.Controls.TextVariableInsertEventArgs e)
		{
			// Appends the variable key at the end of the scheme text, not at the caret; the
			// TextChanged subscription then reports the change.
			this.txtBatchFileName.Text += e.TextVariable.Key;
		}

		private void btnInsertAutoNumber_Click(object sender, EventArgs e)
		{
			// Appends the token at the end, e.g. "Plan_" becomes "Plan_[$AutoNum]".
			this.txtBatchFileName.Text += "[$AutoNum]";
		}

		private void SelectFileFormat(AcadFileType fileType)
		{
			// Stays -1 when no item matches, e.g. a type that is not in the list, and
			// SelectedIndex -1 clears the selection.
			int itemIndex = -1;

			int count = this.cboFormat.Items.Count;
			for (int i = 0; i < count; i++)
			{
				AcadFileTypeItem item = this.cboFormat.Items[i] as AcadFileTypeItem;
				if (item != null && item.FileType == fileType)
				{
					itemIndex = i;
					break;
				}
			}

			this.cboFormat.SelectedIndex = itemIndex;
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Builds the control tree with layout and text from resources; cboFormat is a
		/// DropDownList, so SelectedItem is one of the added items or null, numStartWith starts at
		/// 1 and numDigits at 2, and both are capped at 1000000.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchExportPage));
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.exportOptionsSelector = new Brivelin.PlugIns.DxfExport.Controls.ExportOptionsSelector();
			this.cboFormat = new System.Windows.Forms.ComboBox();
			this.lblFormat = new System.Windows.Forms.Label();
			this.grpFileName = new System.Windows.Forms.GroupBox();
			this.grpAutoNumber = new System.Windows.Forms.GroupBox();
			this.btnInsertAutoNumber = new System.Windows.Forms.Button();
			this.numDigits = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDigits = new System.Windows.Forms.Label();
			this.lblStartWith = new System.Windows.Forms.Label();
			this.numStartWith = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblTextVariable = new System.Windows.Forms.Label();
			this.lblPath = new System.Windows.Forms.Label();
			this.txtBatchFileName = new System.Windows.Forms.TextBox();
			this.textVariableSelector = new Brivelin.CyGUI.Controls.TextVariableSelector();
			this.folderPicker = new Brivelin.CyGUI.Controls.FolderPicker();
			this.lblScheme = new System.Windows.Forms.Label();
			this.chkOverwriteExisting = new System.Windows.Forms.CheckBox();
			this.grpCommon.SuspendLayout();
			this.grpFileName.SuspendLayout();
			this.grpAutoNumber.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDigits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStartWith)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.exportOptionsSelector);
			this.grpCommon.Controls.Add(this.cboFormat);
			this.grpCommon.Controls.Add(this.lblFormat);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			this.grpCommon.TabStop = false;
			// 
			// exportOptionsSelector
			// 
			resources.ApplyResources(this.exportOptionsSelector, "exportOptionsSelector");
			this.exportOptionsSelector.Name = "exportOptionsSelector";
			// 
			// cboFormat
			// 
			this.cboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFormat.FormattingEnabled = true;
			resources.ApplyResources(this.cboFormat, "cboFormat");
			this.cboFormat.Name = "cboFormat";
			this.cboFormat.SelectedIndexChanged += new System.EventHandler(this.cboFormat_SelectedIndexChanged);
			// 
			// lblFormat
			// 
			resources.ApplyResources(this.lblFormat, "lblFormat");
			this.lblFormat.Name = "lblFormat";
			// 
			// grpFileName
			// 
			this.grpFileName.Controls.Add(this.chkOverwriteExisting);
			this.grpFileName.Controls.Add(this.grpAutoNumber);
			this.grpFileName.Controls.Add(this.lblTextVariable);
			this.grpFileName.Controls.Add(this.lblPath);
			this.grpFileName.Controls.Add(this.txtBatchFileName);
			this.grpFileName.Controls.Add(this.textVariableSelector);
			this.grpFileName.Controls.Add(this.folderPicker);
			this.grpFileName.Controls.Add(this.lblScheme);
			resources.ApplyResources(this.grpFileName, "grpFileName");
			this.grpFileName.Name = "grpFileName";
			this.grpFileName.TabStop = false;
			// 
			// grpAutoNumber
			// 
			this.grpAutoNumber.Controls.Add(this.btnInsertAutoNumber);
			this.grpAutoNumber.Controls.Add(this.numDigits);
			this.grpAutoNumber.Controls.Add(this.lblDigits);
			this.grpAutoNumber.Controls.Add(this.lblStartWith);
			this.grpAutoNumber.Controls.Add(this.numStartWith);
			resources.ApplyResources(this.grpAutoNumber, "grpAutoNumber");
			this.grpAutoNumber.Name = "grpAutoNumber";
			this.grpAutoNumber.TabStop = false;
			// 
			// btnInsertAutoNumber
			// 
			resources.ApplyResources(this.btnInsertAutoNumber, "btnInsertAutoNumber");
			this.btnInsertAutoNumber.Name = "btnInsertAutoNumber";
			this.btnInsertAutoNumber.UseVisualStyleBackColor = true;
			this.btnInsertAutoNumber.Click += new System.EventHandler(this.btnInsertAutoNumber_Click);
			// 
			// numDigits
			// 
			this.numDigits.BackColor = System.Drawing.Color.Transparent;
			this.numDigits.LabelWidth = 24;
			resources.ApplyResources(this.numDigits, "numDigits");
			this.numDigits.MaxValue = 1000000;
			this.numDigits.Name = "numDigits";
			this.numDigits.Value = 2;
			// 
			// lblDigits
			// 
			resources.ApplyResources(this.lblDigits, "lblDigits");
			this.lblDigits.Name = "lblDigits";
			// 
			// lblStartWith
			// 
			resources.ApplyResources(this.lblStartWith, "lblStartWith");
			this.lblStartWith.Name = "lblStartWith";
			// 
			// numStartWith
			// 
			this.numStartWith.BackColor = System.Drawing.Color.Transparent;
			this.numStartWith.LabelWidth = 24;
			resources.ApplyResources(this.numStartWith, "numStartWith");
			this.numStartWith.MaxValue = 1000000;
			this.numStartWith.Name = "numStartWith";
			this.numStartWith.Value = 1;
			// 
			// lblTextVariable
			// 
			resources.ApplyResources(this.lblTextVariable, "lblTextVariable");
			this.lblTextVariable.Name = "lblTextVariable";
			// 
			// lblPath
			// 
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// txtBatchFileName
			// 
			resources.ApplyResources(this.txtBatchFileName, "txtBatchFileName");
			this.txtBatchFileName.Name = "txtBatchFileName";
			// 
			// textVariableSelector
			// 
			resources.ApplyResources(this.textVariableSelector, "textVariableSelector");
			this.textVariableSelector.Name = "textVariableSelector";
			this.textVariableSelector.TextVariableInsert += new Brivelin.CyGUI.Controls.TextVariableInsertEventHandler(this.textVariableSelector_TextVariableInsert);
			// 
			// folderPicker
			// 
			this.folderPicker.BackColor = System.Drawing.SystemColors.Window;
			this.folderPicker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.folderPicker.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.folderPicker, "folderPicker");
			this.folderPicker.Name = "folderPicker";
			// 
			// lblScheme
			// 
			resources.ApplyResources(this.lblScheme, "lblScheme");
			this.lblScheme.Name = "lblScheme";
			// 
			// chkOverwriteExisting
			// 
			resources.ApplyResources(this.chkOverwriteExisting, "chkOverwriteExisting");
			this.chkOverwriteExisting.Name = "chkOverwriteExisting";
			this.chkOverwriteExisting.UseVisualStyleBackColor = true;
			// 
			// BatchExportPage
			// 
			this.Controls.Add(this.grpFileName);
			this.Controls.Add(this.grpCommon);
			resources.ApplyResources(this, "$this");
			this.Name = "BatchExportPage";
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			this.grpFileName.ResumeLayout(false);
			this.grpFileName.PerformLayout();
			this.grpAutoNumber.ResumeLayout(false);
			this.grpAutoNumber.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDigits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStartWith)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
