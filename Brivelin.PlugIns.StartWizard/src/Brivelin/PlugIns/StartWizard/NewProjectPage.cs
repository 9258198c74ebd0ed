/*
 * A wizard page that shows and edits a NewProjectData object: UpdateDialogData copies the controls
 * into the data when its flag is true and fills the controls from the data when it is false. The
 * constructor routes every control's change event to OnWizardPageChanged, and the
 * updatingDialogData flag keeps any nested call during a fill from doing work. OnInitDialogPage
 * sets the numbered title before the base call fills the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using App.Planning;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.StartWizard
{
	/// <summary>
	/// First page of the project wizard: the shape of the ground plan, the scale and grid of the
	/// new plan, imperial units, and whether the terrain and a 3D view are made.
	/// </summary>
	internal sealed class NewProjectPage : CyWizardPage
	{
		#region Private Fields

		private Label lblRoomType;
		private ComboBox cboRoomType;
		private Label lblScale;
		private Label lblGridSize;
		private NumericUpDown numScale;
		private NumericUpDown numGridSize;
		private CheckBox chkShowGrid;
		private CheckBox chkImperial;
		private CheckBox chkShowTerrain;
		private CheckBox chkOpen3DView;
		private CheckBox chkSaveSettings;

		#endregion

		#region Constructors

		public NewProjectPage()
		{
			InitializeComponent();

			// Each change is written to the data at once: the plan page reads the room type when
			// it is shown, and the wizard saves only the last page's controls on Finish.
			cboRoomType.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);
			numScale.ValueChanged += new EventHandler(OnWizardPageChanged);
			numGridSize.ValueChanged += new EventHandler(OnWizardPageChanged);
			chkShowGrid.CheckedChanged += new EventHandler(OnWizardPageChanged);
			chkImperial.CheckedChanged += new EventHandler(OnWizardPageChanged);
			chkShowTerrain.CheckedChanged += new EventHandler(OnWizardPageChanged);
			chkOpen3DView.CheckedChanged += new EventHandler(OnWizardPageChanged);
			chkSaveSettings.CheckedChanged += new EventHandler(OnWizardPageChanged);

			Dock = DockStyle.Fill;
		}

		#endregion

		#region public protected Methods

		/// <summary>
		/// Writes the controls into NewProjectData, or fills them from it.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Filling the controls raises their change events; while the flag is set, any call
			// that reaches here returns at once, so half-filled controls are not copied back into
			// the data.
			if (updatingDialogData)
				return UpdateDialogDataResult.NothingChanged;

			NewProjectData projectData = Data as NewProjectData;
			if (projectData == null)
				return UpdateDialogDataResult.InvalidParameter;

			updatingDialogData = true;

			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// The index equals the enum value only while the combo box lists the names in enum
				// order and the enum values run from zero upward.
				projectData.RoomType = (RoomType)cboRoomType.SelectedIndex;
				projectData.Scale = (float)numScale.Value;
				projectData.GridSize = (float)numGridSize.Value;
				projectData.ShowGrid = chkShowGrid.Checked;
				projectData.UseImperial = chkImperial.Checked;
				projectData.ShowTerrain = chkShowTerrain.Checked;
				projectData.Open3DView = chkOpen3DView.Checked;
				projectData.SaveSettings = chkSaveSettings.Checked;
				result = UpdateDialogDataResult.NewValues;
			}
			else
			{
				cboRoomType.SelectedIndex = (int)projectData.RoomType;
				// Values are clamped because NumericUpDown throws on a Value outside Minimum to
				// Maximum; a stored scale of 0 shows as 1, and a grid size of 250 shows as 100.
				numScale.Value = Math.Max(numScale.Minimum, Math.Min(numScale.Maximum, (decimal)projectData.Scale));
				numGridSize.Value = Math.Max(numGridSize.Minimum, Math.Min(numGridSize.Maximum, (decimal)projectData.GridSize));
				chkShowGrid.Checked = projectData.ShowGrid;
				chkImperial.Checked = projectData.UseImperial;
				chkShowTerrain.Checked = projectData.ShowTerrain;
				chkOpen3DView.Checked = projectData.Open3DView;
				chkSaveSettings.Checked = projectData.SaveSettings;
				result = UpdateDialogDataResult.Success;
			}

			updatingDialogData = false;

			return result;
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The position is one-based: the second of three data objects formats the title with 2
			// and 3, and the result is placed before the existing text.
			Text = string.Format(ResourceHelper.GetString("strTitlePages"), Data.DialogDataObjects.IndexOf(Data) + 1, Data.DialogDataObjects.Count) + Text;
			// fills the controls from the data
			base.OnInitDialogPage(sender, e);
		}

		#endregion

		private void InitializeComponent()
		{
			this.lblRoomType = new Label();
			this.cboRoomType = new ComboBox();
			this.lblScale = new Label();
			this.lblGridSize = new Label();
			this.numScale = new NumericUpDown();
			this.numGridSize = new NumericUpDown();
			this.chkShowGrid = new CheckBox();
			this.chkImperial = new CheckBox();
			this.chkShowTerrain = new CheckBox();
			this.chkOpen3DView = new CheckBox();
			this.chkSaveSettings = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGridSize)).BeginInit();
			this.SuspendLayout();
			// 
			// labels beside their fields
			// 
			this.lblRoomType.Location = new Point(8, 20);
			this.lblRoomType.Size = new Size(110, 21);
			this.lblRoomType.Name = "lblRoomType";
			this.lblRoomType.Text = "Ground plan";
			this.lblScale.Location = new Point(8, 47);
			this.lblScale.Size = new Size(110, 21);
			this.lblScale.Name = "lblScale";
			this.lblScale.Text = "Scale 1:";
			this.lblGridSize.Location = new Point(8, 74);
			this.lblGridSize.Size = new Size(110, 21);
			this.lblGridSize.Name = "lblGridSize";
			this.lblGridSize.Text = "Grid size (m)";
			// 
			// cboRoomType: one entry a RoomType, in the enum's order
			// 
			this.cboRoomType.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string name in Enum.GetNames(typeof(RoomType)))
				this.cboRoomType.Items.Add(name);
			this.cboRoomType.Location = new Point(124, 20);
			this.cboRoomType.Size = new Size(220, 21);
			this.cboRoomType.Name = "cboRoomType";
			// 
			// numScale: 1:n
			// 
			this.numScale.Minimum = 1;
			this.numScale.Maximum = 10000;
			this.numScale.Location = new Point(124, 47);
			this.numScale.Size = new Size(100, 21);
			this.numScale.Name = "numScale";
			// 
			// numGridSize: metres
			// 
			this.numGridSize.DecimalPlaces = 3;
			this.numGridSize.Increment = 0.125m;
			this.numGridSize.Minimum = 0.001m;
			this.numGridSize.Maximum = 100;
			this.numGridSize.Location = new Point(124, 74);
			this.numGridSize.Size = new Size(100, 21);
			this.numGridSize.Name = "numGridSize";
			// 
			// check boxes
			// 
			this.chkShowGrid.Location = new Point(232, 74);
			this.chkShowGrid.Size = new Size(200, 21);
			this.chkShowGrid.Name = "chkShowGrid";
			this.chkShowGrid.Text = "Show grid";
			this.chkImperial.Location = new Point(8, 101);
			this.chkImperial.Size = new Size(300, 21);
			this.chkImperial.Name = "chkImperial";
			this.chkImperial.Text = "Imperial units";
			this.chkShowTerrain.Location = new Point(8, 128);
			this.chkShowTerrain.Size = new Size(300, 21);
			this.chkShowTerrain.Name = "chkShowTerrain";
			this.chkShowTerrain.Text = "Show terrain";
			this.chkOpen3DView.Location = new Point(8, 155);
			this.chkOpen3DView.Size = new Size(300, 21);
			this.chkOpen3DView.Name = "chkOpen3DView";
			this.chkOpen3DView.Text = "Open a 3D view";
			this.chkSaveSettings.Location = new Point(8, 182);
			this.chkSaveSettings.Size = new Size(300, 21);
			this.chkSaveSettings.Name = "chkSaveSettings";
			this.chkSaveSettings.Text = "Save settings";
			// 
			// NewProjectPage
			// 
			this.BackColor = Color.White;
			this.Controls.Add(this.lblRoomType);
			this.Controls.Add(this.cboRoomType);
			this.Controls.Add(this.lblScale);
			this.Controls.Add(this.lblGridSize);
			this.Controls.Add(this.numScale);
			this.Controls.Add(this.numGridSize);
			this.Controls.Add(this.chkShowGrid);
			this.Controls.Add(this.chkImperial);
			this.Controls.Add(this.chkShowTerrain);
			this.Controls.Add(this.chkOpen3DView);
			this.Controls.Add(this.chkSaveSettings);
			this.Name = "NewProjectPage";
			this.Text = "Ground plan and settings";
			this.Size = new Size(600, 210);
			((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGridSize)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
