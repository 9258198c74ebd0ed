/*
 * Edits a FillProperties object taken from the dialog's Data. A five-item option set picks the
 * fill style; two color selectors, a hatch-style combo box and a gradient-mode combo box supply
 * that style's parameters, and a file picker with a preview picture supplies a texture image.
 * UpdateDialogData moves values both ways (false loads the controls from the data, true writes
 * them back), and then enables only the controls the chosen style uses. The image path is not part
 * of that transfer: OnPathChanged writes it to the data as soon as the picker's path changes. The
 * updatingDialogData flag makes both methods return early while a transfer is running.
 */
namespace Brivelin.CyGUI.Drawing 
{
    using Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Controls.ColorSelection;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using Brivelin.CyGUI.Controls.ColorSelection;
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="")]
    public class FillPropertiesDialog : CyDialog
    {
        //@cmember Option set for selecting the fill style
        private GroupBox grpFillStyle;
        /// <summary>
        /// Its integer value is cast to FillStyle in both directions; the items carry the values 0
        /// to 4.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optFillStyle;

        //@cmember Various color options
        private GroupBox grpOptions;
        /// <summary>
        /// Its text is set per style by EnableDisableControls, so the same selector serves as fill,
        /// hatch or start color.
        /// </summary>
        private Label lblFillColor;
        private Label lblBackColor;
        private Label lblLinearGradientMode;
        private Label lblHatchStyle;
        private HatchStyleComboBox cboHatchStyle;
        private LinearGradientModeComboBox cboLinearGradientMode;

        //@cmember Image options
        private GroupBox grpImage;
        private FilePicker pickImage;
        private Label lblPath;
        private PathLabel lblImagePath;
        /// <summary>
        /// EnableDisableControls hides this and lblImagePath for every fill style, and no code here
        /// shows them again.
        /// </summary>
        private CheckBox chkStoreImagePath;
        private PictureBox picPreview;

        //@cmember Color controls
        private ColorSelector colFillColor;
        private ColorSelector colBackColor;

        //@cmember Container for dispose
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates a new instance of the <c>FillPropertiesDialog</c> class.
        /// </summary>
        public FillPropertiesDialog()
            : base(DialogCreateFlags.HelpButton)
        {
            /* init the form components */
            InitializeComponent();

            /* attach additional event handlers to form components */
            optFillStyle.ValueChanged += new EventHandler(this.OnDialogChanged);
            // These handlers are attached after InitializeComponent, so the White defaults
            // assigned there do not raise OnDialogChanged.
            colFillColor.ColorChanged += new EventHandler(this.OnDialogChanged);
            colBackColor.ColorChanged += new EventHandler(this.OnDialogChanged);
            cboHatchStyle.SelectedValueChanged += new EventHandler(this.OnDialogChanged);
            cboLinearGradientMode.SelectedValueChanged += new EventHandler(this.OnDialogChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void OnSelectImage(object sender, EventArgs e)
        {
            CyOpenFileDialog openFileDialog = new CyOpenFileDialog(CyFileType.Image);

            // A file is preselected only if the current path exists; File.Exists resolves a
            // relative path against the process's working directory.
            if (!String.IsNullOrEmpty(this.pickImage.Path) && File.Exists(this.pickImage.Path))
            {
                openFileDialog.InitialFile = this.pickImage.Path;
            }

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Tries to express the chosen file relative to the default image paths; a null
                // result keeps the absolute chosen path instead.
                string path = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetRelativePath(openFileDialog.ChosenFile);

                if (path != null)
                {
                    this.pickImage.Path = path;
                }
                else
                {
                    this.pickImage.Path = openFileDialog.ChosenFile;
                }
            }
        }

        /// <summary>
        /// Returns NoOperation when re-entered during a transfer and DataTypeInvalid when Data is
        /// not a FillProperties. Otherwise it returns DataValidated after copying controls to data
        /// (true) or DialogUpdated after copying data to controls (false).
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.NoOperation;
            }

            FillProperties fillProperties = this.Data as FillProperties;

            if (fillProperties == null)
            {
                return UpdateDialogDataResult.DataTypeInvalid;
            }

            // Set before touching any control, because assigning control values can raise change
            // events that call back into this dialog.
            this.updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                /* validate data */
                fillProperties.FillStyle = (FillStyle)optFillStyle.Value;
                // ImagePath and StoreImagePath are not copied here; OnPathChanged has already
                // written them to the data.
                fillProperties.FillColor = colFillColor.Color;
                fillProperties.BackColor = colBackColor.Color;
                fillProperties.HatchStyle = cboHatchStyle.SelectedHatchStyle;
                fillProperties.LinearGradientMode = cboLinearGradientMode.SelectedLinearGradientMode;

                result = UpdateDialogDataResult.DataValidated;
            }
            else
            {
                /* update dialog */
                optFillStyle.Value = (int)fillProperties.FillStyle;
                colFillColor.Color = fillProperties.FillColor;
                colBackColor.Color = fillProperties.BackColor;
                cboHatchStyle.SelectedHatchStyle = fillProperties.HatchStyle;
                cboLinearGradientMode.SelectedLinearGradientMode = fillProperties.LinearGradientMode;
                // Assigned while the flag is set, so if the picker raises PathChanged,
                // OnPathChanged returns early and StoreImagePath keeps its loaded value.
                pickImage.Path = fillProperties.ImagePath;
                this.UpdatePreview(fillProperties);

                result = UpdateDialogDataResult.DialogUpdated;
            }

            /* enable/disable controls */
            this.EnableDisableControls();

            this.updatingDialogData = false;
            return result;
        }

        private void OnPathChanged(object sender, EventArgs e)
        {
            if (this.updatingDialogData)
            {
                return;
            }

            FillProperties fillProperties = this.Data as FillProperties;

            if (fillProperties == null)
            {
                return;
            }

            // Any path change made outside a transfer marks the path for storing, whatever the
            // data held before.
            fillProperties.StoreImagePath = true;
            fillProperties.ImagePath = pickImage.Path;
            this.UpdatePreview(fillProperties);
        }

        /// <summary>
        /// The preview shows whatever fillProperties.Image returns for the current ImagePath,
        /// followed by an immediate repaint.
        /// </summary>
        private void UpdatePreview(FillProperties fillProperties)
        {
            if (fillProperties == null)
            {
                return;
            }

            this.picPreview.Image = fillProperties.Image;
            this.picPreview.Refresh();
        }

        /// <summary>
        /// Disables everything first, then re-enables by style, so no control stays enabled from a
        /// previously selected style. The option set has five values but the switch has four cases,
        /// so at least one style leaves every option control disabled.
        /// </summary>
        private void EnableDisableControls()
        {
            /* disable all controls */
            this.lblFillColor.Enabled = false;
            this.colFillColor.Enabled = false;
            this.lblBackColor.Enabled = false;
            this.colBackColor.Enabled = false;
            this.lblHatchStyle.Enabled = false;
            this.cboHatchStyle.Enabled = false;
            this.lblPath.Enabled = false;
            this.pickImage.Enabled = false;
            this.lblImagePath.Visible = false;
            this.chkStoreImagePath.Visible = false;
            this.picPreview.Enabled = false;
            this.lblLinearGradientMode.Enabled = false;
            this.cboLinearGradientMode.Enabled = false;

            /* enable the appropriate controls depending on the fill style */
            switch ((FillStyle)this.optFillStyle.Value)
            {
                case FillStyle.Solid:
                    // The same label gets a different resource string per style: fill color, hatch
                    // color or start color.
                    this.lblFillColor.Text = ResourceHelper.GetString("strFillColor");
                    this.lblFillColor.Enabled = true;
                    this.colFillColor.Enabled = true;
                    break;

                // A texture uses only the image picker and preview; both color selectors stay
                // disabled.
                case FillStyle.Texture:
                    this.lblPath.Enabled = true;
                    this.pickImage.Enabled = true;
                    this.picPreview.Enabled = true;
                    break;

                case FillStyle.Hatch:
                    this.lblFillColor.Text = ResourceHelper.GetString("strHatchColor");
                    this.lblFillColor.Enabled = true;
                    this.colFillColor.Enabled = true;
                    this.lblBackColor.Text = ResourceHelper.GetString("strBackColor");
                    this.lblBackColor.Enabled = true;
                    this.colBackColor.Enabled = true;
                    // Hatch is the only style that enables the hatch-style combo box;
                    // LinearGradient is the only one that enables the gradient-mode box.
                    this.lblHatchStyle.Enabled = true;
                    this.cboHatchStyle.Enabled = true;
                    break;

                case FillStyle.LinearGradient:
                    this.lblFillColor.Text = ResourceHelper.GetString("strStartColor");
                    this.lblFillColor.Enabled = true;
                    this.colFillColor.Enabled = true;
                    this.lblBackColor.Text = ResourceHelper.GetString("strEndColor");
                    this.lblBackColor.Enabled = true;
                    this.colBackColor.Enabled = true;
                    this.lblLinearGradientMode.Enabled = true;
                    this.cboLinearGradientMode.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Builds the controls, loads layout and text from the form's resources, and wires
        /// pickImage.PathChanged to OnPathChanged and a click on the preview picture to
        /// OnSelectImage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillPropertiesDialog));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            this.grpFillStyle = new GroupBox();
            this.optFillStyle = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpOptions = new GroupBox();
            this.colBackColor = new ColorSelector();
            this.colFillColor = new ColorSelector();
            this.cboLinearGradientMode = new LinearGradientModeComboBox();
            this.cboHatchStyle = new HatchStyleComboBox();
            this.lblHatchStyle = new Label();
            this.lblLinearGradientMode = new Label();
            this.lblBackColor = new Label();
            this.lblFillColor = new Label();
            this.grpImage = new GroupBox();
            this.pickImage = new FilePicker();
            this.lblPath = new Label();
            this.chkStoreImagePath = new CheckBox();
            this.picPreview = new PictureBox();
            this.lblImagePath = new PathLabel();
            this.grpFillStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optFillStyle)).BeginInit();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboLinearGradientMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboHatchStyle)).BeginInit();
            this.grpImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // grpFillStyle
            // 
            this.grpFillStyle.Controls.Add(this.optFillStyle);
            resources.ApplyResources(this.grpFillStyle, "grpFillStyle");
            this.grpFillStyle.Name = "grpFillStyle";
            // 
            // optFillStyle
            // 
            this.optFillStyle.BackColor = Color.Transparent;
            this.optFillStyle.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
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
            this.optFillStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
                valueListItem1,
                valueListItem2,
                valueListItem3,
                valueListItem4,
                valueListItem5});
            this.optFillStyle.ItemSpacingVertical = 4;
            resources.ApplyResources(this.optFillStyle, "optFillStyle");
            this.optFillStyle.Name = "optFillStyle";
            this.optFillStyle.TextIndentation = 2;
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.colBackColor);
            this.grpOptions.Controls.Add(this.colFillColor);
            this.grpOptions.Controls.Add(this.cboLinearGradientMode);
            this.grpOptions.Controls.Add(this.cboHatchStyle);
            this.grpOptions.Controls.Add(this.lblHatchStyle);
            this.grpOptions.Controls.Add(this.lblLinearGradientMode);
            this.grpOptions.Controls.Add(this.lblBackColor);
            this.grpOptions.Controls.Add(this.lblFillColor);
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Name = "grpOptions";
            // 
            // colBackColor
            // 
            this.colBackColor.Color = Color.White;
            resources.ApplyResources(this.colBackColor, "colBackColor");
            this.colBackColor.Name = "colBackColor";
            // 
            // colFillColor
            // 
            this.colFillColor.Color = Color.White;
            resources.ApplyResources(this.colFillColor, "colFillColor");
            this.colFillColor.Name = "colFillColor";
            // 
            // cboLinearGradientMode
            // 
            this.cboLinearGradientMode.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboLinearGradientMode, "cboLinearGradientMode");
            this.cboLinearGradientMode.Name = "cboLinearGradientMode";
            // 
            // cboHatchStyle
            // 
            this.cboHatchStyle.DrawMode = DrawMode.OwnerDrawVariable;
            this.cboHatchStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboHatchStyle, "cboHatchStyle");
            this.cboHatchStyle.Name = "cboHatchStyle";
            // 
            // lblHatchStyle
            // 
            resources.ApplyResources(this.lblHatchStyle, "lblHatchStyle");
            this.lblHatchStyle.Name = "lblHatchStyle";
            // 
            // lblLinearGradientMode
            // 
            resources.ApplyResources(this.lblLinearGradientMode, "lblLinearGradientMode");
            this.lblLinearGradientMode.Name = "lblLinearGradientMode";
            // 
            // lblBackColor
            // 
            resources.ApplyResources(this.lblBackColor, "lblBackColor");
            this.lblBackColor.Name = "lblBackColor";
            // 
            // lblFillColor
            // 
            resources.ApplyResources(this.lblFillColor, "lblFillColor");
            this.lblFillColor.Name = "lblFillColor";
            // 
            // grpImage
            // 
            this.grpImage.Controls.Add(this.pickImage);
            this.grpImage.Controls.Add(this.lblPath);
            this.grpImage.Controls.Add(this.chkStoreImagePath);
            this.grpImage.Controls.Add(this.picPreview);
            this.grpImage.Controls.Add(this.lblImagePath);
            resources.ApplyResources(this.grpImage, "grpImage");
            this.grpImage.Name = "grpImage";
            // 
            // pickImage
            // 
            this.pickImage.FileType = CyFileType.Image;
            resources.ApplyResources(this.pickImage, "pickImage");
            this.pickImage.Name = "pickImage";
            this.pickImage.PathChanged += new EventHandler(this.OnPathChanged);
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // chkStoreImagePath
            // 
            resources.ApplyResources(this.chkStoreImagePath, "chkStoreImagePath");
            this.chkStoreImagePath.Name = "chkStoreImagePath";
            // 
            // picPreview
            // 
            this.picPreview.BorderStyle = BorderStyle.Fixed3D;
            this.picPreview.Cursor = Cursors.Hand;
            resources.ApplyResources(this.picPreview, "picPreview");
            this.picPreview.Name = "picPreview";
            this.picPreview.TabStop = false;
            this.picPreview.Click += new EventHandler(this.OnSelectImage);
            // 
            // lblImagePath
            // 
            resources.ApplyResources(this.lblImagePath, "lblImagePath");
            this.lblImagePath.Name = "lblImagePath";
            // 
            // FillPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpImage);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpFillStyle);
            this.Cursor = Cursors.Default;
            this.Name = "FillPropertiesDialog";
            this.Controls.SetChildIndex(this.grpFillStyle, 0);
            this.Controls.SetChildIndex(this.grpOptions, 0);
            this.Controls.SetChildIndex(this.grpImage, 0);
            this.grpFillStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optFillStyle)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboLinearGradientMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboHatchStyle)).EndInit();
            this.grpImage.ResumeLayout(false);
            this.grpImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
