/*
 * Edits one ViewSettings object, bound as the page's Data, through a display-mode combo, a six-way
 * background option set, an image path label and five colour selectors. UpdateDialogData copies
 * values in either direction: false fills the controls from the object, true writes the controls
 * back through the ViewSettings setters. Each control's change event is wired to
 * OnDialogPageChanged, and the image label's click opens a texture file dialog. After every
 * transfer, UpdateControlsActivation enables only the controls that belong to the selected
 * background mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Controls;

namespace Brivelin.CyCore.Settings
{
    /// <summary>
    /// Within this class, UpdateControlsActivation runs only at the end of UpdateDialogData, so the
    /// enabled state reflects the option set as it was at the last transfer.
    /// </summary>
    public class ViewSettingsPage : CyUserDialogPage
    {
        public ViewSettingsPage()
        {
            // Creates every control field and wires its events; no other member may touch those
            // fields before this call.
            InitializeComponent();
        }

        private DisplayModeComboBox displayModeCombo;
        private Label lblDisplayMode;
        private GroupBox grpBackgorund;
        /// <summary>
        /// Its six items carry the integer values 0 to 5, and UpdateDialogData and
        /// UpdateControlsActivation both cast the selected value to BackgroundMode.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optBackgroundMode;
        /// <summary>
        /// Shows the chosen image path, relative to the texture paths when one could be computed;
        /// clicking it runs edtImage_Click.
        /// </summary>
        private Brivelin.CyGUI.Controls.PathLabel edtImage;
        private Label lblImage;
        private Label lblBottomColor;
        private Label lblLowerColors;
        private Label lblLowColor;
        private Label lblHighColor;
        private Label lblUpperColors;
        private Label lblTopColor;
        private Label lblColor;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colColor;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colTopColor;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colHighColor;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colLowColor;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colBottomColor;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens a texture file dialog that starts at the current image or, with no image set, at
        /// the default texture folder. The chosen file is shown relative to the texture paths when
        /// possible and only reaches ViewSettings when the page data is transferred back.
        /// </summary>
        private void edtImage_Click(object sender, EventArgs e)
        {
            // Data holds the object bound by SetDataReference; when it is not a ViewSettings the
            // click does nothing.
            ViewSettings viewSettings = this.Data as ViewSettings;
            if (viewSettings == null)
                return;

            IFileTypeCategory textureCategory = null;

            // Indexing the registry assumes a texture register exists; a missing one would fail
            // here before the dialog opens.
            CyOpenFileDialog ofd = new CyOpenFileDialog(CyFileType.Texture, IOManager.IORegistry[CyFileType.Texture].Loaders);

            textureCategory = IOManager.IOCategories[FileTypeCategoryType.Textures];
            // The getter returns an already resolved absolute path, so the dialog starts on the
            // real file rather than on the stored relative form.
            if (viewSettings.BackgroundImage != null && viewSettings.BackgroundImage.Length > 0)
            {
                ofd.InitialFile = viewSettings.BackgroundImage;
            }
            else if (textureCategory != null)
            {
                ofd.InitialFolder = new FileSystemFolder(textureCategory.DefaultPaths.GetDefaultPath());
            }

            // This may be null when no texture category is registered; the dialog then has no
            // category set.
            ofd.FileTypeCategory = textureCategory;

            DialogResult result = ofd.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // When there is no texture category, or GetRelativePath yields null, the ?? below
                // shows the absolute chosen path instead.
                string imgRelPath = null;
                if (textureCategory != null)
                    imgRelPath = textureCategory.DefaultPaths.GetRelativePath(ofd.ChosenFile);

                this.edtImage.Text = imgRelPath ?? ofd.ChosenFile;
                
                // Raising the changed event is what lets the dialog know the page now holds
                // unsaved edits.
                this.OnDialogPageChanged(this, null);
            }
        }

        /// <summary>
        /// false copies the data into the controls, true copies the controls into the data. The
        /// flag blocks re-entry from change events raised while the controls are being set, and it
        /// must be cleared on every exit path or all later updates will be cancelled.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData) return UpdateDialogDataResult.Canceled;

            updatingDialogData = true;

            ViewSettings viewSettings = this.Data as ViewSettings;
            // The flag is cleared before this early return; otherwise every later call would
            // return Canceled.
            if (viewSettings == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.DataInvalid;
            }

            UpdateDialogDataResult udResult;
            // false copies the object into the controls, and true copies the controls into the
            // object.
            if (updateDialogData == false)
            {
                this.displayModeCombo.SelectedMode = viewSettings.DisplayMode;
                // The option set's item values 0 to 5 are cast straight to BackgroundMode, so they
                // have to match the enum's numeric values.
                this.optBackgroundMode.Value = (int)viewSettings.BackgroundMode;
                
                this.colColor.Color = viewSettings.BackgroundColor;
                // The page shows the relative form while the property holds the absolute one;
                // writing it back goes through the setter, which resolves it again.
                this.edtImage.Text = ViewSettings.CalculateRelativeImageFilePath(viewSettings.BackgroundImage);
                this.colTopColor.Color = viewSettings.TopColor;
                this.colHighColor.Color = viewSettings.HighColor;
                this.colLowColor.Color = viewSettings.LowColor;
                this.colBottomColor.Color = viewSettings.BottomColor;

                udResult = UpdateDialogDataResult.TransferedToDialog;
            }
            else
            {
                viewSettings.DisplayMode = this.displayModeCombo.SelectedMode;
                // The option value is unboxed to int first and then converted, so it must hold a
                // boxed int such as the DataValue items set in InitializeComponent.
                viewSettings.BackgroundMode = (BackgroundMode)(int)this.optBackgroundMode.Value;
                viewSettings.BackgroundColor = this.colColor.Color;
                // An empty or missing file here leaves the stored image unchanged because of the
                // BackgroundImage setter.
                viewSettings.BackgroundImage = this.edtImage.Text;
                viewSettings.TopColor = this.colTopColor.Color;
                viewSettings.HighColor = this.colHighColor.Color;
                viewSettings.LowColor = this.colLowColor.Color;
                viewSettings.BottomColor = this.colBottomColor.Color;

                udResult = UpdateDialogDataResult.TransferedToData;
            }

            // Runs in both directions, so loading data also refreshes which controls are enabled.
            UpdateControlsActivation();

            // Cleared only after UpdateControlsActivation, so change events raised while enabling
            // or disabling controls still see the guard.
            updatingDialogData = false;

            return udResult;
        }

        /// <summary>
        /// Every control is disabled first and then only those for the selected mode are enabled,
        /// so a mode with no matching case leaves them all disabled.
        /// </summary>
        private void UpdateControlsActivation()
        {
            // Turn off all controls
            this.lblColor.Enabled = false;
            this.colColor.Enabled = false;

            this.lblImage.Enabled = false;
            this.edtImage.Enabled = false;

            this.lblUpperColors.Enabled = false;
            this.lblTopColor.Enabled = false;
            this.colTopColor.Enabled = false;
            this.lblHighColor.Enabled = false;
            this.colHighColor.Enabled = false;

            this.lblLowerColors.Enabled = false;
            this.lblLowColor.Enabled = false;
            this.colLowColor.Enabled = false;
            this.lblBottomColor.Enabled = false;
            this.colBottomColor.Enabled = false;

            // Activate based on background mode
            switch ((BackgroundMode)(int)this.optBackgroundMode.Value)
            {
                // Solid enables only the single colour selector, leaving the image and gradient
                // controls disabled.
                case BackgroundMode.Solid:
                    this.lblColor.Enabled = true;
                    this.colColor.Enabled = true;
                    break;

                // All picture modes share the single image selector.
                case BackgroundMode.Image:
                case BackgroundMode.Stretch:
                case BackgroundMode.Tiled:
                case BackgroundMode.Panorama:
                    this.lblImage.Enabled = true;
                    this.edtImage.Enabled = true;
                    break;

                // The four-colour gradient uses both the upper pair (top and high) and the lower
                // pair (low and bottom), so all ten gradient controls are enabled together.
                case BackgroundMode.SolidGradient:
                    this.lblUpperColors.Enabled = true;
                    this.lblTopColor.Enabled = true;
                    this.colTopColor.Enabled = true;
                    this.lblHighColor.Enabled = true;
                    this.colHighColor.Enabled = true;

                    this.lblLowerColors.Enabled = true;
                    this.lblLowColor.Enabled = true;
                    this.colLowColor.Enabled = true;
                    this.lblBottomColor.Enabled = true;
                    this.colBottomColor.Enabled = true;
                    break;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the controls; the combo items carry DisplayMode values in their Tag, and the
        /// option set items carry the integers 0 to 5 that are cast to BackgroundMode. Every colour
        /// selector, the option set and the combo raise OnDialogPageChanged when they change.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingsPage));
            Brivelin.CyGUI.Controls.ImageComboBoxItem imageComboBoxItem1 = new Brivelin.CyGUI.Controls.ImageComboBoxItem();
            Brivelin.CyGUI.Controls.ImageComboBoxItem imageComboBoxItem2 = new Brivelin.CyGUI.Controls.ImageComboBoxItem();
            Brivelin.CyGUI.Controls.ImageComboBoxItem imageComboBoxItem3 = new Brivelin.CyGUI.Controls.ImageComboBoxItem();
            Brivelin.CyGUI.Controls.ImageComboBoxItem imageComboBoxItem4 = new Brivelin.CyGUI.Controls.ImageComboBoxItem();
            Brivelin.CyGUI.Controls.ImageComboBoxItem imageComboBoxItem5 = new Brivelin.CyGUI.Controls.ImageComboBoxItem();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            this.displayModeCombo = new Brivelin.CyCore.Controls.DisplayModeComboBox();
            this.lblDisplayMode = new System.Windows.Forms.Label();
            this.grpBackgorund = new System.Windows.Forms.GroupBox();
            this.colBottomColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.colLowColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.colHighColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.colTopColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.colColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.lblBottomColor = new System.Windows.Forms.Label();
            this.lblLowerColors = new System.Windows.Forms.Label();
            this.lblLowColor = new System.Windows.Forms.Label();
            this.lblHighColor = new System.Windows.Forms.Label();
            this.lblUpperColors = new System.Windows.Forms.Label();
            this.lblTopColor = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.edtImage = new Brivelin.CyGUI.Controls.PathLabel();
            this.lblImage = new System.Windows.Forms.Label();
            this.optBackgroundMode = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.displayModeCombo)).BeginInit();
            this.grpBackgorund.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optBackgroundMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // displayModeCombo
            // 
            this.displayModeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.displayModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.displayModeCombo, "displayModeCombo");
            imageComboBoxItem1.Image = ((System.Drawing.Image)(resources.GetObject("imageComboBoxItem1.Image")));
            imageComboBoxItem1.Tag = Brivelin.CyVisu.Public.DisplayMode.Shaded;
            imageComboBoxItem1.Text = "Normale Ansicht";
            imageComboBoxItem2.Image = ((System.Drawing.Image)(resources.GetObject("imageComboBoxItem2.Image")));
            imageComboBoxItem2.Tag = Brivelin.CyVisu.Public.DisplayMode.Wireframe;
            imageComboBoxItem2.Text = "Drahtgitter";
            imageComboBoxItem3.Image = ((System.Drawing.Image)(resources.GetObject("imageComboBoxItem3.Image")));
            imageComboBoxItem3.Tag = Brivelin.CyVisu.Public.DisplayMode.WireframeRemovedLines;
            imageComboBoxItem3.Text = "Drahtgitter/verdeckte Linien";
            imageComboBoxItem4.Image = ((System.Drawing.Image)(resources.GetObject("imageComboBoxItem4.Image")));
            imageComboBoxItem4.Tag = Brivelin.CyVisu.Public.DisplayMode.Sketch;
            imageComboBoxItem4.Text = "Skizzenansicht";
            imageComboBoxItem5.Image = ((System.Drawing.Image)(resources.GetObject("imageComboBoxItem5.Image")));
            imageComboBoxItem5.Tag = Brivelin.CyVisu.Public.DisplayMode.Presentation;
            imageComboBoxItem5.Text = "Präsentation";
            this.displayModeCombo.Items.AddRange(new object[] {
            imageComboBoxItem1,
            imageComboBoxItem2,
            imageComboBoxItem3,
            imageComboBoxItem4,
            imageComboBoxItem5});
            this.displayModeCombo.Name = "displayModeCombo";
            this.displayModeCombo.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.displayModeCombo.SelectedMode = Brivelin.CyVisu.Public.DisplayMode.Shaded;
            // 
            // lblDisplayMode
            // 
            resources.ApplyResources(this.lblDisplayMode, "lblDisplayMode");
            this.lblDisplayMode.Name = "lblDisplayMode";
            // 
            // grpBackgorund
            // 
            this.grpBackgorund.Controls.Add(this.colBottomColor);
            this.grpBackgorund.Controls.Add(this.colLowColor);
            this.grpBackgorund.Controls.Add(this.colHighColor);
            this.grpBackgorund.Controls.Add(this.colTopColor);
            this.grpBackgorund.Controls.Add(this.colColor);
            this.grpBackgorund.Controls.Add(this.lblBottomColor);
            this.grpBackgorund.Controls.Add(this.lblLowerColors);
            this.grpBackgorund.Controls.Add(this.lblLowColor);
            this.grpBackgorund.Controls.Add(this.lblHighColor);
            this.grpBackgorund.Controls.Add(this.lblUpperColors);
            this.grpBackgorund.Controls.Add(this.lblTopColor);
            this.grpBackgorund.Controls.Add(this.lblColor);
            this.grpBackgorund.Controls.Add(this.edtImage);
            this.grpBackgorund.Controls.Add(this.lblImage);
            this.grpBackgorund.Controls.Add(this.optBackgroundMode);
            resources.ApplyResources(this.grpBackgorund, "grpBackgorund");
            this.grpBackgorund.Name = "grpBackgorund";
            // 
            // colBottomColor
            // 
            this.colBottomColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colBottomColor, "colBottomColor");
            this.colBottomColor.Name = "colBottomColor";
            this.colBottomColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // colLowColor
            // 
            this.colLowColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colLowColor, "colLowColor");
            this.colLowColor.Name = "colLowColor";
            this.colLowColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // colHighColor
            // 
            this.colHighColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colHighColor, "colHighColor");
            this.colHighColor.Name = "colHighColor";
            this.colHighColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // colTopColor
            // 
            this.colTopColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colTopColor, "colTopColor");
            this.colTopColor.Name = "colTopColor";
            this.colTopColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // colColor
            // 
            this.colColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colColor, "colColor");
            this.colColor.Name = "colColor";
            this.colColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // lblBottomColor
            // 
            resources.ApplyResources(this.lblBottomColor, "lblBottomColor");
            this.lblBottomColor.Name = "lblBottomColor";
            // 
            // lblLowerColors
            // 
            resources.ApplyResources(this.lblLowerColors, "lblLowerColors");
            this.lblLowerColors.Name = "lblLowerColors";
            // 
            // lblLowColor
            // 
            resources.ApplyResources(this.lblLowColor, "lblLowColor");
            this.lblLowColor.Name = "lblLowColor";
            // 
            // lblHighColor
            // 
            resources.ApplyResources(this.lblHighColor, "lblHighColor");
            this.lblHighColor.Name = "lblHighColor";
            // 
            // lblUpperColors
            // 
            resources.ApplyResources(this.lblUpperColors, "lblUpperColors");
            this.lblUpperColors.Name = "lblUpperColors";
            // 
            // lblTopColor
            // 
            resources.ApplyResources(this.lblTopColor, "lblTopColor");
            this.lblTopColor.Name = "lblTopColor";
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // edtImage
            // 
            this.edtImage.BackColor = System.Drawing.SystemColors.Window;
            this.edtImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtImage.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.edtImage, "edtImage");
            this.edtImage.Name = "edtImage";
            this.edtImage.Click += new System.EventHandler(this.edtImage_Click);
            // 
            // lblImage
            // 
            resources.ApplyResources(this.lblImage, "lblImage");
            this.lblImage.Name = "lblImage";
            // 
            // optBackgroundMode
            // 
            this.optBackgroundMode.BackColor = System.Drawing.Color.Transparent;
            this.optBackgroundMode.BackColorInternal = System.Drawing.Color.Transparent;
            this.optBackgroundMode.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem4.DataValue = 3;
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem5.DataValue = 4;
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem6.DataValue = 5;
            resources.ApplyResources(valueListItem6, "valueListItem6");
            this.optBackgroundMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
            this.optBackgroundMode.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optBackgroundMode, "optBackgroundMode");
            this.optBackgroundMode.Name = "optBackgroundMode";
            this.optBackgroundMode.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // ViewSettingsPage
            // 
            this.Controls.Add(this.grpBackgorund);
            this.Controls.Add(this.lblDisplayMode);
            this.Controls.Add(this.displayModeCombo);
            this.Name = "ViewSettingsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.displayModeCombo)).EndInit();
            this.grpBackgorund.ResumeLayout(false);
            this.grpBackgorund.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optBackgroundMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
