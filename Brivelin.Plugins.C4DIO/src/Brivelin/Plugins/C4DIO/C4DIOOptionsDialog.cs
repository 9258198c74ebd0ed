/*
 * Builds an options dialog with a read-only file-name box and one check box per entry of
 * CheckKeys, and copies values between these controls and the C4DIOOptions object held in
 * base.Data. UpdateDialogData runs in both directions. When its argument is true it writes the
 * controls into the options; when false it loads the options into the controls and enables the
 * lights and selection boxes from For3DView and HasSelection. Clicking the file box opens a save
 * dialog. Choosing a file, or changing any check box, calls OnDialogChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;

namespace Brivelin.Plugins.C4DIO
{
	/// <summary>
	/// Options dialog of the Cinema 4D export (the DialogType of <see cref="C4DIOOptions"/>): the
	/// target file and one check box per export option.
	/// </summary>
	public class C4DIOOptionsDialog : CyDialog
	{
		private readonly TextBox txtFileName = new TextBox();
		/// <summary>
		/// Box i maps to the option at position i in UpdateDialogData, so CheckKeys and the indices
		/// 0 to 8 used there must stay in step.
		/// </summary>
		private readonly CheckBox[] checks;

		// Check box texts (resource keys), in the order of the options read and written below.
		private static readonly string[] CheckKeys = {
			"strExportInternals", "strExportLights", "strExportSelected", "strCombineMaterials",
			"strCombineObjects", "strCopyTextures", "strLightsDefaultOn", "strUseFoils", "strIgnoreMaterialNames" };

		public C4DIOOptionsDialog() : base(DialogCreateFlags.None)
		{
			this.Text = ResourceHelper.GetString("strExportFile");
			Label lblFileName = new Label { Text = ResourceHelper.GetString("strFileName"), Location = new Point(8, 10), Size = new Size(100, 20) };
			this.txtFileName.SetBounds(112, 8, 280, 20);
			// The name cannot be typed; it changes only through the save dialog opened on mouse
			// down.
			this.txtFileName.ReadOnly = true;
			this.txtFileName.BackColor = Color.White;
			this.txtFileName.Cursor = Cursors.Hand;
			this.txtFileName.MouseDown += this.txtFileName_MouseDown;
			this.Controls.Add(lblFileName);
			this.Controls.Add(this.txtFileName);
			this.checks = new CheckBox[CheckKeys.Length];
			for (int i = 0; i < CheckKeys.Length; i++)
			{
				// Rows are stacked 22 pixels apart from y=36; for example, box 8 sits at
				// 36+22*8=212.
				this.checks[i] = new CheckBox { Text = ResourceHelper.GetString(CheckKeys[i]), Location = new Point(8, 36 + 22 * i), Size = new Size(384, 20) };
				this.checks[i].CheckedChanged += this.OnDialogChanged;
				this.Controls.Add(this.checks[i]);
			}
			// With 9 keys the height is 44+198=242, leaving 10 pixels below the last box, which
			// ends at 212+20=232.
			this.ClientSize = new Size(400, 44 + 22 * CheckKeys.Length);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Setting Checked below raises CheckedChanged, so a nested call made during an update
			// returns here at once without reading or writing data.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.DataValidated;
			}
			C4DIOOptions data = base.Data as C4DIOOptions;
			if (data == null)
			{
				// A null Data, or one of another type, gives DataInvalid and leaves the controls
				// unchanged.
				return UpdateDialogDataResult.DataInvalid;
			}
			this.updatingDialogData = true;
			try
			{
				// True copies the controls into the options and always reports DataValidated;
				// false loads the options into the controls and reports DialogUpdated.
				if (updateDialogData)
				{
					data.FileName = this.txtFileName.Text;
					data.ExportInternals = checks[0].Checked;
					data.ExportLights = checks[1].Checked;
					data.ExportSelected = checks[2].Checked;
					data.CombineMaterials = checks[3].Checked;
					data.CombineObjects = checks[4].Checked;
					data.CopyTextures = checks[5].Checked;
					data.LightsDefaultOn = checks[6].Checked;
					data.UseFoils = checks[7].Checked;
					data.IgnoreMaterialNames = checks[8].Checked;
					return UpdateDialogDataResult.DataValidated;
				}
				this.txtFileName.Text = data.FileName;
				checks[0].Checked = data.ExportInternals;
				checks[1].Checked = data.ExportLights;
				// Lights only exist in a 3D view, a selection only when something is selected.
				checks[1].Enabled = data.For3DView;
				checks[2].Checked = data.ExportSelected;
				checks[2].Enabled = data.HasSelection;
				checks[3].Checked = data.CombineMaterials;
				checks[4].Checked = data.CombineObjects;
				checks[5].Checked = data.CopyTextures;
				checks[6].Checked = data.LightsDefaultOn;
				checks[7].Checked = data.UseFoils;
				checks[8].Checked = data.IgnoreMaterialNames;
				return UpdateDialogDataResult.DialogUpdated;
			}
			finally
			{
				// The flag is cleared even if an assignment throws, so later updates are not
				// blocked.
				this.updatingDialogData = false;
			}
		}

		private void txtFileName_MouseDown(object sender, MouseEventArgs e)
		{
			C4DIOOptions data = base.Data as C4DIOOptions;
			if (data == null)
			{
				return;
			}
			using (CySaveFileDialog saveDialog = new CySaveFileDialog(CyFileType.Generic, data.Writer, data.Description))
			{
				// Only an existing file is preset; an empty name or a path not on disk leaves the
				// save dialog's own default.
				if (!string.IsNullOrEmpty(data.FileName) && System.IO.File.Exists(data.FileName))
				{
					saveDialog.InitialFile = data.FileName;
				}
				// Cancel leaves both the text and the options unchanged; the chosen name reaches
				// data.FileName only when UpdateDialogData(true) runs.
				if (saveDialog.ShowDialog() == DialogResult.OK)
				{
					this.txtFileName.Text = saveDialog.ChosenFile;
					this.OnDialogChanged(this, EventArgs.Empty);
				}
			}
		}
	}
}
