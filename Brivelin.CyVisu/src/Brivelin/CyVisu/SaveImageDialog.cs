/*
 * Lets the user pick an output file, image size, raytracing and antialiasing level for saving a
 * picture of a BrivelinPreview. Values live in private fields. The Load handler copies them into
 * the controls, each control handler writes its change back, and callers read the properties once
 * the form closes with the OK or Cancel result. Size either follows the preview's current size or
 * is entered by hand, optionally kept at the preview's aspect ratio. All handlers share one
 * ignoreEvents flag, so control values set from code do not run another handler's logic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.Preview;

namespace Brivelin.CyVisu
{
    /// <summary>
    /// Edits Filename, ImageWidth, ImageHeight, Raytrace and AAMode. Callers set these before
    /// showing the dialog and read them back after it closes. Preview must be set before any button
    /// or size field is used, because the handlers read it.
    /// </summary>
    public class SaveImageDialog : Form
    {
        public SaveImageDialog()
        {
            // The designer starts with radioSizeView checked and the size fields and ratio box
            // disabled. Load never touches the radio buttons, so the caller's width and height are
            // shown until the user clicks the view option.
            InitializeComponent();
        }

        /// <summary>
        /// Like the other properties here, the setter only stores the field. The controls read it
        /// in Load, so setting it while the dialog is open leaves the text box showing the old
        /// value.
        /// </summary>
        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }
        /// <summary>
        /// Besides the caller, the view-size option overwrites this with the preview width, and the
        /// ratio lock recomputes it from the height.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        /// <summary>
        /// Overwritten the same way as ImageWidth: from the preview height, or from the width while
        /// the ratio lock is on.
        /// </summary>
        public int ImageHeight
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public bool Raytrace
        {
            get
            {
                return raytrace;
            }
            set
            {
                raytrace = value;
            }
        }
        /// <summary>
        /// Unchecking raytrace disables the combo but keeps this value, so a caller may read a mode
        /// even when Raytrace is false.
        /// </summary>
        public AntialiasMode AAMode
        {
            get
            {
                return aaMode;
            }
            set
            {
                aaMode = value;
            }
        }
        public BrivelinPreview Preview
        {
            get
            {
                return preview;
            }
            set
            {
                preview = value;
            }
        }

        /// <summary>
        /// Width and height must lie within 1..16384 when the form loads, because NumericUpDown
        /// rejects values outside its Minimum and Maximum.
        /// </summary>
        void SaveImageDialog_Load(object sender, EventArgs e)
        {
            // Setting control values below raises their change events. The flag keeps the handlers
            // from writing back into the fields mid-load.
            ignoreEvents = true;

            txtFilename.Text = this.filename;
            numWidth.Value = this.width;
            numHeight.Value = this.height;
            chkRaytrace.Checked = this.raytrace;
            // The same rule that chkRaytrace_Click applies, repeated here because setting Checked
            // from code does not raise Click.
            comboAntialias.Enabled = this.raytrace;
            // The case order must match the combo's item order. A mode outside these four leaves
            // the combo unselected.
            switch (this.aaMode)
            {
                case AntialiasMode.None:
                    comboAntialias.SelectedIndex = 0;
                    break;
                case AntialiasMode.Light:
                    comboAntialias.SelectedIndex = 1;
                    break;
                case AntialiasMode.Middle:
                    comboAntialias.SelectedIndex = 2;
                    break;
                case AntialiasMode.Strong:
                    comboAntialias.SelectedIndex = 3;
                    break;
            }

            // From here on, changes made by the user reach the handlers.
            ignoreEvents = false;
        }

        void btnChooseFile_Click(object sender, EventArgs e)
        {
            // Returns at once while another handler is mid-update. Otherwise the flag is held
            // across the browse and the text box update.
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            // Starts null and is passed by ref, so BrowseForTexture can fill in the chosen name.
            string fName = null;
            // The field and text box change only when browsing reports success. A cancelled browse
            // keeps the previous name.
            if (this.preview.BrowseForTexture(ref fName, false))
            {
                this.filename = fName;
                this.txtFilename.Text = fName;
            }
            this.ignoreEvents = false;
        }

        void radioSizeView_Click(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            // This option follows the preview's current size and locks the size fields and the
            // ratio box.
            this.width = this.preview.Width;
            this.height = this.preview.Height;
            this.numWidth.Value = this.width;
            this.numHeight.Value = this.height;
            // Disabling the ratio box keeps its checked state for when the custom option is chosen
            // again.
            this.numWidth.Enabled = false;
            this.numHeight.Enabled = false;
            this.chkKeepRatio.Enabled = false;
            this.ignoreEvents = false;
        }

        void radioSizeCustom_Click(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            // Only re-enables the controls. Width and height keep their last values, for example
            // the preview size after a click on the view option.
            this.numWidth.Enabled = true;
            this.numHeight.Enabled = true;
            this.chkKeepRatio.Enabled = true;
            this.ignoreEvents = false;
        }

        void numWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            // The flag stops the numHeight update below from firing numHeight_ValueChanged, which
            // would recompute width from the truncated height.
            this.ignoreEvents = true;
            // The spin box holds whole numbers, so the decimal-to-int cast keeps the value as
            // shown.
            this.width = (int)this.numWidth.Value;
            if (this.chkKeepRatio.Checked)
            {
                // The ratio comes from the preview, not from the previous width and height. E.g.
                // preview 800x600 and width 1001 give 0.75 * 1001 = 750.75, truncated to 750.
                float ratio = (float)preview.Height / (float)preview.Width;
                // Clamped into the spin box range, because an out-of-range Value is rejected. For
                // example, preview 100x1000 gives ratio 10, so width 2000 gives 20000, which
                // becomes 16384. Once clamped, the ratio no longer holds.
                this.height = (int)Math.Min(this.numHeight.Maximum, Math.Max(this.numHeight.Minimum, (int)(ratio * (float)width)));
                // This raises numHeight_ValueChanged, which returns early because of the flag.
                this.numHeight.Value = this.height;
            }
            this.ignoreEvents = false;
        }

        void numHeight_ValueChanged(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            this.height = (int)this.numHeight.Value;
            if (this.chkKeepRatio.Checked)
            {
                // Mirror of the width case: preview 800x600 and height 601 give 1.3333 * 601 =
                // 801.33, truncated to 801.
                float ratio = (float)preview.Width / (float)preview.Height;
                // Same clamp as for the height. For example, preview 800x600 and height 16000 give
                // 21333, which is clamped to 16384.
                this.width = (int)Math.Min(this.numWidth.Maximum, Math.Max(this.numWidth.Minimum, (int)(ratio * (float)height)));
                this.numWidth.Value = this.width;
            }
            this.ignoreEvents = false;
        }

        void chkRaytrace_Click(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            // For a checkbox the click toggles Checked before Click is raised, so this reads the
            // new state.
            this.raytrace = this.chkRaytrace.Checked;
            // Antialiasing applies only to raytracing, so the combo is enabled only together with
            // the checkbox.
            this.comboAntialias.Enabled = this.raytrace;
            this.ignoreEvents = false;
        }

        void comboAntialias_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreEvents) return;
            this.ignoreEvents = true;
            // Indices must match the item order set in InitializeComponent. Any other index leaves
            // aaMode unchanged.
            switch (this.comboAntialias.SelectedIndex)
            {
                // An index of -1 (no selection) matches no case.
                case 0:
                    this.aaMode = AntialiasMode.None;
                    break;
                case 1:
                    this.aaMode = AntialiasMode.Light;
                    break;
                case 2:
                    this.aaMode = AntialiasMode.Middle;
                    break;
                case 3:
                    this.aaMode = AntialiasMode.Strong;
                    break;
            }
            this.ignoreEvents = false;
        }

        #region Members

        /// <summary>
        /// Null until the caller or a successful browse sets it.
        /// </summary>
        string filename;
        /// <summary>
        /// Together with height, this is the output size returned to the caller, not the preview
        /// size.
        /// </summary>
        int width;
        int height;
        bool raytrace;
        AntialiasMode aaMode;
        /// <summary>
        /// Used for browsing and as the source of the view size and of the aspect ratio.
        /// </summary>
        BrivelinPreview preview;

        /// <summary>
        /// Shared reentry guard. Each handler returns if it is set, and otherwise sets it before
        /// changing controls and clears it at the end.
        /// </summary>
        bool ignoreEvents = false;

        #endregion

        #region Designer Code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSize = new System.Windows.Forms.GroupBox();
            this.chkKeepRatio = new System.Windows.Forms.CheckBox();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.radioSizeCustom = new System.Windows.Forms.RadioButton();
            this.radioSizeView = new System.Windows.Forms.RadioButton();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.btnChooseFile = new System.Windows.Forms.Button();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.comboAntialias = new System.Windows.Forms.ComboBox();
            this.lblAntialias = new System.Windows.Forms.Label();
            this.chkRaytrace = new System.Windows.Forms.CheckBox();
            this.grpSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.grpSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(77, 295);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(158, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpSize
            // 
            this.grpSize.Controls.Add(this.chkKeepRatio);
            this.grpSize.Controls.Add(this.numHeight);
            this.grpSize.Controls.Add(this.numWidth);
            this.grpSize.Controls.Add(this.lblHeight);
            this.grpSize.Controls.Add(this.lblWidth);
            this.grpSize.Controls.Add(this.radioSizeCustom);
            this.grpSize.Controls.Add(this.radioSizeView);
            this.grpSize.Location = new System.Drawing.Point(12, 39);
            this.grpSize.Name = "grpSize";
            this.grpSize.Size = new System.Drawing.Size(286, 161);
            this.grpSize.TabIndex = 2;
            this.grpSize.TabStop = false;
            this.grpSize.Text = "Abmessungen";
            // 
            // chkKeepRatio
            // 
            this.chkKeepRatio.AutoSize = true;
            this.chkKeepRatio.Checked = true;
            this.chkKeepRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeepRatio.Enabled = false;
            this.chkKeepRatio.Location = new System.Drawing.Point(38, 124);
            this.chkKeepRatio.Name = "chkKeepRatio";
            this.chkKeepRatio.Size = new System.Drawing.Size(159, 17);
            this.chkKeepRatio.TabIndex = 6;
            this.chkKeepRatio.Text = "Seitenverhältnis beibehalten";
            this.chkKeepRatio.UseVisualStyleBackColor = true;
            // 
            // numHeight
            // 
            this.numHeight.Enabled = false;
            this.numHeight.Location = new System.Drawing.Point(199, 92);
            this.numHeight.Maximum = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            this.numHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new System.Drawing.Size(71, 20);
            this.numHeight.TabIndex = 5;
            this.numHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeight.ValueChanged += new System.EventHandler(this.numHeight_ValueChanged);
            // 
            // numWidth
            // 
            this.numWidth.Enabled = false;
            this.numWidth.Location = new System.Drawing.Point(199, 65);
            this.numWidth.Maximum = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            this.numWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(71, 20);
            this.numWidth.TabIndex = 4;
            this.numWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numWidth.ValueChanged += new System.EventHandler(this.numWidth_ValueChanged);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(35, 99);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(36, 13);
            this.lblHeight.TabIndex = 3;
            this.lblHeight.Text = "Höhe:";
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(35, 72);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(37, 13);
            this.lblWidth.TabIndex = 2;
            this.lblWidth.Text = "Breite:";
            // 
            // radioSizeCustom
            // 
            this.radioSizeCustom.AutoSize = true;
            this.radioSizeCustom.Location = new System.Drawing.Point(17, 42);
            this.radioSizeCustom.Name = "radioSizeCustom";
            this.radioSizeCustom.Size = new System.Drawing.Size(104, 17);
            this.radioSizeCustom.TabIndex = 1;
            this.radioSizeCustom.Text = "Benutzerdefiniert";
            this.radioSizeCustom.UseVisualStyleBackColor = true;
            this.radioSizeCustom.Click += new System.EventHandler(this.radioSizeCustom_Click);
            // 
            // radioSizeView
            // 
            this.radioSizeView.AutoSize = true;
            this.radioSizeView.Checked = true;
            this.radioSizeView.Location = new System.Drawing.Point(17, 19);
            this.radioSizeView.Name = "radioSizeView";
            this.radioSizeView.Size = new System.Drawing.Size(82, 17);
            this.radioSizeView.TabIndex = 0;
            this.radioSizeView.TabStop = true;
            this.radioSizeView.Text = "Wie Ansicht";
            this.radioSizeView.UseVisualStyleBackColor = true;
            this.radioSizeView.Click += new System.EventHandler(this.radioSizeView_Click);
            // 
            // txtFilename
            // 
            this.txtFilename.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilename.Location = new System.Drawing.Point(15, 12);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(254, 20);
            this.txtFilename.TabIndex = 0;
            // 
            // btnChooseFile
            // 
            this.btnChooseFile.Location = new System.Drawing.Point(275, 10);
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.Size = new System.Drawing.Size(23, 23);
            this.btnChooseFile.TabIndex = 1;
            this.btnChooseFile.Text = "...";
            this.btnChooseFile.UseVisualStyleBackColor = true;
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            // 
            // grpSettings
            // 
            this.grpSettings.Controls.Add(this.comboAntialias);
            this.grpSettings.Controls.Add(this.lblAntialias);
            this.grpSettings.Controls.Add(this.chkRaytrace);
            this.grpSettings.Location = new System.Drawing.Point(9, 206);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(289, 83);
            this.grpSettings.TabIndex = 3;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Einstellungen";
            // 
            // comboAntialias
            // 
            this.comboAntialias.Enabled = false;
            this.comboAntialias.FormattingEnabled = true;
            this.comboAntialias.Items.AddRange(new object[] {
            "Kein Antialiasing",
            "Leichtes Antialiasing",
            "Mittleres Antialiasing",
            "Starkes Antialiasing"});
            this.comboAntialias.Location = new System.Drawing.Point(114, 45);
            this.comboAntialias.Name = "comboAntialias";
            this.comboAntialias.Size = new System.Drawing.Size(159, 21);
            this.comboAntialias.TabIndex = 2;
            this.comboAntialias.SelectedIndexChanged += new System.EventHandler(this.comboAntialias_SelectedIndexChanged);
            // 
            // lblAntialias
            // 
            this.lblAntialias.AutoSize = true;
            this.lblAntialias.Location = new System.Drawing.Point(17, 53);
            this.lblAntialias.Name = "lblAntialias";
            this.lblAntialias.Size = new System.Drawing.Size(63, 13);
            this.lblAntialias.TabIndex = 1;
            this.lblAntialias.Text = "Antialiasing:";
            // 
            // chkRaytrace
            // 
            this.chkRaytrace.AutoSize = true;
            this.chkRaytrace.Location = new System.Drawing.Point(20, 23);
            this.chkRaytrace.Name = "chkRaytrace";
            this.chkRaytrace.Size = new System.Drawing.Size(75, 17);
            this.chkRaytrace.TabIndex = 0;
            this.chkRaytrace.Text = "Raytracen";
            this.chkRaytrace.UseVisualStyleBackColor = true;
            this.chkRaytrace.Click += new System.EventHandler(this.chkRaytrace_Click);
            // 
            // SaveImageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 328);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.btnChooseFile);
            this.Controls.Add(this.grpSize);
            this.Controls.Add(this.txtFilename);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveImageDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bild speichern";
            this.Load += new System.EventHandler(this.SaveImageDialog_Load);
            this.grpSize.ResumeLayout(false);
            this.grpSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpSize;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Button btnChooseFile;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.NumericUpDown numHeight;
        private System.Windows.Forms.NumericUpDown numWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.RadioButton radioSizeCustom;
        private System.Windows.Forms.RadioButton radioSizeView;
        private System.Windows.Forms.CheckBox chkKeepRatio;
        private System.Windows.Forms.ComboBox comboAntialias;
        private System.Windows.Forms.Label lblAntialias;
        private System.Windows.Forms.CheckBox chkRaytrace;

        #endregion
    }
}
