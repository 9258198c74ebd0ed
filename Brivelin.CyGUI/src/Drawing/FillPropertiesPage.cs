/*
 * Edits a FillProperties object held in Data through a page that can be embedded in a larger
 * dialog. UpdateDialogData moves values in both directions. The image path is the exception:
 * OnPathChanged writes it into the data as soon as the user changes it. The updatingDialogData
 * flag is shared by UpdateDialogData and OnPathChanged, so changes raised while controls are being
 * loaded are ignored. After each full update, EnableDisableControls enables only the controls that
 * the chosen fill style uses. Clicking the preview picture opens a file chooser, whose result
 * reaches the data through pickImage.Path and its PathChanged event.
 */
namespace Brivelin.CyGUI.Drawing 
{
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Controls.ColorSelection;
    using System;
    using System.Drawing;
    using Brivelin.CyGUI.Base;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.IO;
    using System.Diagnostics.CodeAnalysis;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using Brivelin.CyGUI.Controls.ColorSelection;

    /// <summary>
    /// Embeddable page version of FillPropertiesDialog with the same controls and data flow;
    /// changes made to one usually need the same change in the other.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="")]
    public class FillPropertiesPage : CyUserDialogPage
    {
        //@cmember
        /* Option set for selecting the fill style */
        private GroupBox grpFillStyle;
        /// <summary>
        /// Its items get data values 0 to 4 in InitializeComponent, and these are cast straight to
        /// FillStyle, so item values and enum values must stay in step.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optFillStyle;

        //@cmember
        /* Various color options */
        private GroupBox grpOptions;
        /// <summary>
        /// The text of lblFillColor is replaced by EnableDisableControls for each colour-using
        /// style, so its resource text lasts only until the first update.
        /// </summary>
        private Label lblFillColor;
        private Label lblBackColor;
        private HatchStyleComboBox cboHatchStyle;
        private LinearGradientModeComboBox cboLinearGradientMode;
        private Label lblLinearGradientMode;
        private Label lblHatchStyle;

        //@cmember
        /* Image options */
        private GroupBox grpImage;
        private FilePicker pickImage;
        private Label lblPath;
        private PathLabel lblImagePath;
        /// <summary>
        /// EnableDisableControls hides this check box and lblImagePath on every call, whatever the
        /// style.
        /// </summary>
        private CheckBox chkStoreImagePath;
        /// <summary>
        /// Shows the current image and, when clicked, opens the file chooser through OnSelectImage.
        /// </summary>
        private PictureBox picPreview;

        //@cmember
        /* Color controls */
        private ColorSelector colFillColor;
        private ColorSelector colBackColor;

        //@cmember Container for dispose
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates a new instance of the <c>FillPropertiesPage</c> class.
        /// </summary>
        public FillPropertiesPage()
        {
            /* init the form components */
            InitializeComponent();

            // Each control change notifies the hosting page container through OnDialogPageChanged;
            // the image path goes through OnPathChanged instead.
            optFillStyle.ValueChanged += new EventHandler(this.OnDialogPageChanged);
            colFillColor.ColorChanged += new EventHandler(this.OnDialogPageChanged);
            colBackColor.ColorChanged += new EventHandler(this.OnDialogPageChanged);
            cboHatchStyle.SelectedValueChanged += new EventHandler(this.OnDialogPageChanged);
            cboLinearGradientMode.SelectedValueChanged += new EventHandler(this.OnDialogPageChanged);
        }

        /// <summary>
        /// The components container is released only on an explicit Dispose call, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The chooser's result is not written to the data here; setting pickImage.Path raises
        /// PathChanged, and OnPathChanged stores it.
        /// </summary>
        private void OnSelectImage(object sender, EventArgs e)
        {
            CyOpenFileDialog openFileDialog = new CyOpenFileDialog(CyFileType.Image);

            // File.Exists resolves a relative path against the process working directory, so a
            // stored relative path seeds the chooser only if it exists there.
            if (!String.IsNullOrEmpty(this.pickImage.Path) && File.Exists(this.pickImage.Path))
            {
                openFileDialog.InitialFile = this.pickImage.Path;
            }

            // On cancel, neither the path nor the data changes.
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // A path inside the default image folders is kept relative to them; null means it
                // lies outside, so the chosen absolute path is used.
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
        /// The argument picks the direction: true copies control values into Data, and false loads
        /// Data into the controls.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Prevents recursion while control values are being set, since those setters raise
            // change events.
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.NoOperation;
            }

            // Data that is null or not FillProperties is reported as invalid and the controls are
            // left as they are.
            FillProperties fillProperties = this.Data as FillProperties;

            if (fillProperties == null)
            {
                return UpdateDialogDataResult.DataTypeInvalid;
            }

            // The flag is raised only after the type check, so an early return never leaves it
            // set.
            this.updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                /* validate data */
                fillProperties.FillStyle = (FillStyle)optFillStyle.Value;
                // Both colours are copied whatever the style, so values in disabled selectors are
                // saved too.
                fillProperties.FillColor = colFillColor.Color;
                fillProperties.BackColor = colBackColor.Color;
                // The image path is omitted because OnPathChanged has already stored it in the
                // data.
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
                // This raises PathChanged, which is ignored here because updatingDialogData is
                // still true.
                pickImage.Path = fillProperties.ImagePath;
                // The preview is refreshed explicitly because OnPathChanged, which normally does
                // this, is suppressed while loading.
                this.UpdatePreview(fillProperties);

                result = UpdateDialogDataResult.DialogUpdated;
            }

            /* enable/disable controls */
            this.EnableDisableControls();

            // An exception above would leave this flag set and block later updates.
            this.updatingDialogData = false;
            // The result is DataValidated after copying into the data, or DialogUpdated after
            // loading the controls.
            return result;
        }

        /// <summary>
        /// Only user changes reach this point; each one marks the image path for storing.
        /// </summary>
        private void OnPathChanged(object sender, EventArgs e)
        {
            // The flag is set only inside UpdateDialogData, so the checks that follow are reached
            // only by changes made outside a load.
            if (this.updatingDialogData)
            {
                return;
            }

            FillProperties fillProperties = this.Data as FillProperties;

            if (fillProperties == null)
            {
                return;
            }

            // Every path change that gets past the guard sets StoreImagePath, including one that
            // leaves the path empty.
            fillProperties.StoreImagePath = true;
            // The path is stored as given: relative to the default image folders when
            // OnSelectImage could shorten it, otherwise absolute.
            fillProperties.ImagePath = pickImage.Path;
            this.UpdatePreview(fillProperties);
        }

        private void UpdatePreview(FillProperties fillProperties)
        {
            if (fillProperties == null)
            {
                return;
            }

            // The image comes from the FillProperties.Image getter for the current path; a null
            // result clears the picture box.
            this.picPreview.Image = fillProperties.Image;
            this.picPreview.Refresh();
        }

        /// <summary>
        /// All style-specific controls are reset to disabled first; the Empty style matches no case
        /// and keeps them that way.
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
            // These two are hidden rather than disabled, so they take no space visually for any
            // style.
            this.lblImagePath.Visible = false;
            this.chkStoreImagePath.Visible = false;
            this.picPreview.Enabled = false;
            this.lblLinearGradientMode.Enabled = false;
            this.cboLinearGradientMode.Enabled = false;

            /* enable the appropriate controls depending on the fill style */
            switch ((FillStyle)this.optFillStyle.Value)
            {
                // Solid rewrites only the fill colour label; lblBackColor keeps the text from an
                // earlier style but stays disabled.
                case FillStyle.Solid:
                    // Label text changes with the style because the colour selectors are shared
                    // between styles.
                    this.lblFillColor.Text = ResourceHelper.GetString("strFillColor");
                    this.lblFillColor.Enabled = true;
                    this.colFillColor.Enabled = true;
                    break;

                // Texture leaves both colour selectors disabled, yet UpdateDialogData still copies
                // their colours into the data.
                case FillStyle.Texture:
                    this.lblPath.Enabled = true;
                    this.pickImage.Enabled = true;
                    this.picPreview.Enabled = true;
                    break;

                // Example: after choosing Hatch, the two colour labels read strHatchColor and
                // strBackColor, and the hatch style combo is enabled, while the gradient combo
                // stays disabled.
                case FillStyle.Hatch:
                    // Hatch uses FillColor for the hatch lines and BackColor for the gaps between
                    // them.
                    this.lblFillColor.Text = ResourceHelper.GetString("strHatchColor");
                    this.lblFillColor.Enabled = true;
                    this.colFillColor.Enabled = true;
                    this.lblBackColor.Text = ResourceHelper.GetString("strBackColor");
                    this.lblBackColor.Enabled = true;
                    this.colBackColor.Enabled = true;
                    this.lblHatchStyle.Enabled = true;
                    this.cboHatchStyle.Enabled = true;
                    break;

                // Switching from Hatch to LinearGradient replaces both label texts and swaps the
                // hatch combo for the gradient mode combo.
                case FillStyle.LinearGradient:
                    // Linear gradient uses FillColor as its start colour and BackColor as its end
                    // colour.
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
        /// Layout and ISupportInitialize initialisation are suspended while children are built and
        /// resumed at the end. Casting the page itself to ISupportInitialize requires its base type
        /// to implement that interface. PathChanged and picPreview.Click are wired here, and
        /// resources from the page's resource file supply positions and texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillPropertiesPage));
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
            this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            // FillPropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpImage);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpFillStyle);
            this.Name = "FillPropertiesPage";
            this.grpFillStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optFillStyle)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboLinearGradientMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboHatchStyle)).EndInit();
            this.grpImage.ResumeLayout(false);
            this.grpImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
