/*
 * Edits view-plan settings through dialog pages. One page edits a name and a drawing scale. A
 * serializable sheet-properties object and its own page hold the sheet size, how that size was
 * chosen, the border line style, whether the sheet is shown, and printer and page settings. The
 * sheet-properties object adds its page to a dialog tree and binds itself as that page's data.
 * Each page's UpdateDialogData works in one direction: with false it fills the controls from the
 * bound data, and with true it writes the controls back. Control events are forwarded to the base
 * page's change notifications.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Controls;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel;
using Brivelin.PlugIns.PlanComposition.Plan;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
    #region ViewPlanProperties

    /// <summary>
    /// Page that edits a view plan's object name and its scale. The scale is either picked from a
    /// fixed list or typed freely when the check box is set.
    /// </summary>
    public class ViewPlanPropertiesPage : CyUserDialogPage
    {
        #region scales

        /// <summary>
        /// Preset scale values. Entry i must correspond to item i of cboScale, whose texts come
        /// from resources, because the page maps combo indexes straight into this array and back
        /// through GetScaleIndex.
        /// </summary>
        readonly double[] scales =
			{
				200, 100, 50, 25, 20, 10
			};

        #endregion

        #region controls

        private System.Windows.Forms.Label lblName;
        private UltraTextEditor edtName;
        private UltraGroupBox grpScale;
        private System.Windows.Forms.Label lblScale;
        private UltraCheckEditor chkScaleEdit;
        private System.Windows.Forms.ComboBox cboScale;
        /// <summary>
        /// Free scale editor, limited to 1..10000 in InitializeComponent; it is used instead of the
        /// list when chkScaleEdit is checked.
        /// </summary>
        private NumericEditor numScale;
        private IContainer components;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Builds the page's controls.
        /// </summary>
        public ViewPlanPropertiesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer component container only when disposing from code and the
        /// container exists, then lets the base page dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UpdateDialogData

        /// <summary>
        /// Moves data between the bound ViewPlanProperties and the controls. Returns NotPossible
        /// while a call is already running, and InitializationMissing when the bound data is not a
        /// ViewPlanProperties.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // The updatingDialogData flag blocks re-entry while this call is setting or reading
            // control values.
            if (updatingDialogData) return UpdateDialogDataResult.NotPossible;
            var viewPlanProperties = Data as ViewPlanProperties;
            if (viewPlanProperties == null) return UpdateDialogDataResult.InitializationMissing;
            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                viewPlanProperties.ObjectName = edtName.Text;
                var index = cboScale.SelectedIndex;
                // No selection falls back to the first preset, so with the check box cleared and
                // nothing selected the stored scale becomes 200.
                if (index < 0) index = 0;
                // The check box chooses the source: checked takes the free editor value, and
                // cleared takes the preset at the selected index.
                if (this.chkScaleEdit.Checked)
                    viewPlanProperties.Scale = numScale.Value;
                else
                    viewPlanProperties.Scale = scales[index];

                result = UpdateDialogDataResult.DialogDataUpdated;
            }
            else
            {
                edtName.Text = viewPlanProperties.ObjectName;

                // A scale with no preset yields index -1, which clears the list selection; for
                // example 75 gives -1, while 50 gives index 2.
                cboScale.SelectedIndex = GetScaleIndex(viewPlanProperties.Scale);
                // The free editor always receives the stored scale, so turning on free entry
                // starts from the current value.
                numScale.Value = viewPlanProperties.Scale;
                // Forces free entry when the stored scale has no preset, so the value stays
                // visible and editable. A scale found in the list leaves the check box as it was.
                if (cboScale.SelectedIndex < 0) chkScaleEdit.Checked = true;
                result = UpdateDialogDataResult.DataUpdated;
            }
            // Both directions end by enabling exactly one of the two scale inputs, matching the
            // check box.
            cboScale.Enabled = !chkScaleEdit.Checked;
            numScale.Enabled = chkScaleEdit.Checked;
            updatingDialogData = false;

            return result;
        }

        /// <summary>
        /// Linear search that compares each preset to scale with Util.NearEqual rather than ==, and
        /// returns the first matching index or -1.
        /// </summary>
        private int GetScaleIndex(double scale)
        {
            for (var i = 0; i < scales.Length; i++)
                if (Util.NearEqual(scales[i], scale)) return i;
            return -1;
        }

        #endregion

        #region PropertyValueChanged

        /// <summary>
        /// Shared handler for all editable controls on this page; it reports every edit to the base
        /// page as a page change.
        /// </summary>
        private void FPropertyValueChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Creates the controls and applies localized texts and layout from the page's resources.
        /// Fills the scale list from six resource strings, whose order must match the scales array,
        /// and hooks each editable control to FPropertyValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ViewPlanPropertiesPage));
            this.lblName = new System.Windows.Forms.Label();
            this.edtName = new UltraTextEditor();
            this.grpScale = new UltraGroupBox();
            this.chkScaleEdit = new UltraCheckEditor();
            this.cboScale = new System.Windows.Forms.ComboBox();
            this.lblScale = new System.Windows.Forms.Label();
            this.numScale = new NumericEditor();
            ((ISupportInitialize)(this.edtName)).BeginInit();
            ((ISupportInitialize)(this.grpScale)).BeginInit();
            this.grpScale.SuspendLayout();
            ((ISupportInitialize)(this.numScale)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            this.edtName.ValueChanged += new EventHandler(this.FPropertyValueChanged);
            // 
            // grpScale
            // 
            this.grpScale.Controls.Add(this.chkScaleEdit);
            this.grpScale.Controls.Add(this.cboScale);
            this.grpScale.Controls.Add(this.lblScale);
            this.grpScale.Controls.Add(this.numScale);
            resources.ApplyResources(this.grpScale, "grpScale");
            this.grpScale.Name = "grpScale";
            // 
            // chkScaleEdit
            // 
            resources.ApplyResources(this.chkScaleEdit, "chkScaleEdit");
            this.chkScaleEdit.Name = "chkScaleEdit";
            this.chkScaleEdit.CheckedChanged += new EventHandler(this.FPropertyValueChanged);
            // 
            // cboScale
            // 
            this.cboScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboScale, "cboScale");
            this.cboScale.Items.AddRange(new object[]
                {
                    resources.GetString("cboScale.Items"),
                    resources.GetString("cboScale.Items1"),
                    resources.GetString("cboScale.Items2"),
                    resources.GetString("cboScale.Items3"),
                    resources.GetString("cboScale.Items4"),
                    resources.GetString("cboScale.Items5")
                });
            this.cboScale.Name = "cboScale";
            this.cboScale.SelectedIndexChanged += new EventHandler(this.FPropertyValueChanged);
            // 
            // lblScale
            // 
            resources.ApplyResources(this.lblScale, "lblScale");
            this.lblScale.Name = "lblScale";
            // 
            // numScale
            // 
            this.numScale.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numScale, "numScale");
            this.numScale.MaxValue = 10000D;
            this.numScale.MinValue = 1D;
            this.numScale.Name = "numScale";
            this.numScale.ValueChanged += new EventHandler(this.FPropertyValueChanged);
            // 
            // ViewPlanPropertiesPage
            // 
            this.Controls.Add(this.grpScale);
            this.Controls.Add(this.edtName);
            this.Controls.Add(this.lblName);
            this.Name = "ViewPlanPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.edtName)).EndInit();
            ((ISupportInitialize)(this.grpScale)).EndInit();
            this.grpScale.ResumeLayout(false);
            this.grpScale.PerformLayout();
            ((ISupportInitialize)(this.numScale)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    #endregion

    #region ViewPlanSheetProperties

    /// <summary>
    /// Serializable data for a plan sheet: its size, how that size was defined, the border line
    /// style, whether the sheet is shown, and the printer and page settings. It also supplies its
    /// own editing page to a dialog.
    /// </summary>
    [Serializable]
    public class ViewPlanSheetProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region DefinitionSource

        /// <summary>
        /// Records how SheetSize was obtained; the page uses it to decide which radio button to
        /// check when loading.
        /// </summary>
        public enum DefinitionSource
        {
            ISOFormats,
            Printer,
            Free
        }

        #endregion

        #region fields

        /// <summary>
        /// The initial size equals the editing page's isoFormats entry at index 10, so a new object
        /// loads with that list entry selected.
        /// </summary>
        private SizeF sheetSize = new SizeF((float) 0.42, (float) 0.297);
        /// <summary>
        /// The parameterless constructor leaves this at the enum's first member, ISOFormats.
        /// </summary>
        private DefinitionSource formatDefinedBy;
        private LineProperties lineProps;
        private bool showSheet = true;
        private PrinterSettings printerSettings;
        private PageSettings pageSettings;

        #endregion

        #region Construction

        /// <summary>
        /// Starts from fresh line properties and a new PrinterSettings, and takes that printer's
        /// default page settings.
        /// </summary>
        public ViewPlanSheetProperties()
            : base(typeof (BViewPlan), 0)
        {
            lineProps = new LineProperties();
            printerSettings = new PrinterSettings();
            pageSettings = printerSettings.DefaultPageSettings;
        }

        /// <summary>
        /// Copy constructor used by Clone. Line properties get their own copy, while the printer
        /// and page settings objects are assigned directly and so are shared with the source.
        /// </summary>
        public ViewPlanSheetProperties(ViewPlanSheetProperties source)
            : base(source)
        {
            lineProps = new LineProperties(source.lineProps);
            formatDefinedBy = source.formatDefinedBy;
            sheetSize = source.sheetSize;
            showSheet = source.showSheet;
            printerSettings = source.printerSettings;
            pageSettings = source.pageSettings;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserialization constructor. Its keys and types must match those written by
        /// GetObjectData, or reading a stored object fails.
        /// </summary>
        protected ViewPlanSheetProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            lineProps = (LineProperties) info.GetValue("LineProps", typeof (LineProperties));
            formatDefinedBy = (DefinitionSource) info.GetValue("DefSource", typeof (DefinitionSource));
            sheetSize = (SizeF) info.GetValue("SheetSize", typeof (SizeF));
            showSheet = (bool) info.GetValue("ShowSheet", typeof (bool));
            printerSettings = (PrinterSettings) info.GetValue("PrinterSettings", typeof (PrinterSettings));
            pageSettings = (PageSettings) info.GetValue("PageSettings", typeof (PageSettings));
        }

        /// <summary>
        /// Writes the base data first, then each field under the key the deserialization
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LineProps", lineProps);
            info.AddValue("DefSource", formatDefinedBy);
            info.AddValue("SheetSize", sheetSize);
            info.AddValue("ShowSheet", showSheet);
            info.AddValue("PrinterSettings", printerSettings);
            info.AddValue("PageSettings", pageSettings);
        }

        #endregion

        #region Properties

        public DefinitionSource FormatDefinedBy
        {
            get { return formatDefinedBy; }
            set { formatDefinedBy = value; }
        }

        public SizeF SheetSize
        {
            get { return sheetSize; }
            set { sheetSize = value; }
        }

        public LineProperties LineProps
        {
            get { return lineProps; }
        }

        public bool ShowSheet
        {
            get { return showSheet; }
            set { showSheet = value; }
        }

        public PrinterSettings PrinterSettings
        {
            get { return printerSettings; }
            // Null assignments are ignored, so the property keeps its last non-null settings.
            set { if (value != null) printerSettings = value; }
        }

        public PageSettings PageSettings
        {
            get { return pageSettings; }
            // As with PrinterSettings, null is ignored and the previous page settings remain.
            set { if (value != null) pageSettings = value; }
        }

        #endregion

        #region CopyValuesTo

        /// <summary>
        /// Copies this object's values into destination, which must be a ViewPlanSheetProperties.
        /// Null throws, another type throws, and copying onto itself returns at once.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
            if (ReferenceEquals(destination, this))
                return;
            // Despite its name, source is the destination object being written.
            var source = destination as ViewPlanSheetProperties;
            if (source == null)
                throw new BaseArgumentException("Parameter has not type 'ViewPlanSheetProperties'.", "destination");
            source.formatDefinedBy = formatDefinedBy;
            source.sheetSize = sheetSize;
            source.showSheet = showSheet;
            // Line properties are copied into the destination's existing object rather than
            // replaced, while the printer and page settings become shared references.
            lineProps.CopyValuesTo(source.lineProps);
            source.printerSettings = printerSettings;
            source.pageSettings = pageSettings;
        }

        #endregion

        #region AddDialog

        /// <summary>
        /// Creates the sheet page and binds this object as its data, then sets its icons. Places
        /// the page under the given parent node or, if there is none, at the container's top level.
        /// Returns false only when args is null.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null) return false;
            var page = new ViewPlanSheetPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgSheetProperties32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgSheetProperties16");
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);
            return true;
        }

        #endregion

        #region Read-/WriteDefaults

        /// <summary>
        /// Returns true whenever a configuration category is supplied; no value is read from it.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var cfg = eventArgs.ConfigCategory;
            if (cfg == null) return false;
            return true;
        }

        /// <summary>
        /// Persists pending configuration changes and returns that result; without a category it
        /// returns false.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var cfg = eventArgs.ConfigCategory;
            if (cfg == null) return false;
            return cfg.Configuration.PersistChanges();
        }

        #endregion

        #region BaseProperties Overrides

        /// <summary>
        /// Clones through the copy constructor, so the clone shares printer and page settings with
        /// this object.
        /// </summary>
        public override object Clone()
        {
            return new ViewPlanSheetProperties(this);
        }

        #endregion
    }

    #endregion

    #region ViewPlanSheetPropertiesPage

    /// <summary>
    /// Page that edits ViewPlanSheetProperties. The sheet size comes from an ISO list, the
    /// printer's printable area, or free width and height; the page also edits border visibility
    /// and line style.
    /// </summary>
    public class ViewPlanSheetPropertiesPage : CyUserDialogPage
    {
        #region controls

        private UltraGroupBox grpSheetDimensions;
        private System.Windows.Forms.RadioButton rbtPrinterDefined;
        private System.Windows.Forms.RadioButton rbtFreeDimensions;
        private System.Windows.Forms.RadioButton rbtISO;
        private NumericEditor numHeight;
        private NumericEditor numWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.ComboBox cboISOFormats;
        private UltraButton btnSelectPrinter;
        private IContainer components;
        private UltraGroupBox grpSheetBorder;
        private System.Windows.Forms.CheckBox chkShowSheet;
        private System.Windows.Forms.Label lblLineStyle;
        private LinePropertiesPreview linePropertiesPreview1;

        #endregion

        #region fields

        /// <summary>
        /// Sixteen sizes whose order must match the sixteen resource items of cboISOFormats. Each
        /// even entry is followed by the same size with width and height swapped.
        /// </summary>
        private SizeF[] isoFormats = new SizeF[16];

        /// <summary>
        /// Print document whose settings seed the page's printer and page settings. It also hosts
        /// those settings while the page setup dialog runs.
        /// </summary>
        private PrintDocument fPrintDocument;
        private PrinterSettings printerSettings;
        private PageSettings pageSettings;

        /// <summary>
        /// Working size used while syncing controls; UpdateDialogData overwrites it from the bound
        /// data in both directions.
        /// </summary>
        private SizeF sheetSize;

        #endregion

        #region Construction and Destruction

        public ViewPlanSheetPropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize true, no controls are created; only the page size and title are read
        /// from resources into preInitSize and preInitText. The ISO sizes and print document are
        /// set up in either case.
        /// </summary>
        public ViewPlanSheetPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                var resources = new ResourceManager(typeof(ViewPlanSheetPropertiesPage));
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");

            }
            else
                InitializeComponent();

            // Sizes are stored as width, height and compared with == against the stored sheet
            // size, so only exact float matches select a list entry.
            isoFormats[0] = new SizeF((float) 2.378, (float) 1.682);
            isoFormats[1] = new SizeF((float) 1.682, (float) 2.378);
            isoFormats[2] = new SizeF((float) 1.682, (float) 1.189);
            isoFormats[3] = new SizeF((float) 1.189, (float) 1.682);
            isoFormats[4] = new SizeF((float) 1.189, (float) 0.841);
            isoFormats[5] = new SizeF((float) 0.841, (float) 1.189);
            isoFormats[6] = new SizeF((float) 0.841, (float) 0.594);
            isoFormats[7] = new SizeF((float) 0.594, (float) 0.841);
            isoFormats[8] = new SizeF((float) 0.594, (float) 0.42);
            isoFormats[9] = new SizeF((float) 0.42, (float) 0.594);
            isoFormats[10] = new SizeF((float) 0.42, (float) 0.297);
            isoFormats[11] = new SizeF((float) 0.297, (float) 0.42);
            isoFormats[12] = new SizeF((float) 0.297, (float) 0.21);
            isoFormats[13] = new SizeF((float) 0.21, (float) 0.297);
            isoFormats[14] = new SizeF((float) 0.21, (float) 0.148);
            isoFormats[15] = new SizeF((float) 0.148, (float) 0.21);

            // Printer and page settings come from a new print document until UpdateDialogData
            // loads the bound object's settings.
            fPrintDocument = new PrintDocument();
            printerSettings = fPrintDocument.PrinterSettings;
            pageSettings = fPrintDocument.DefaultPageSettings;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region init

        /// <summary>
        /// Delegates to InitializeComponentInt, which builds the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.InitializeComponentInt();
        }

        /// <summary>
        /// Builds the controls from resources and wires their handlers. The list, the width and
        /// height editors, the printer and free radio buttons and the show check box report page
        /// changes. The line preview reports a non-visual change, and the printer button opens page
        /// setup. rbtISO gets no CheckedChanged handler, so code that checks it calls
        /// RadioButtonCheckedChanged itself.
        /// </summary>
        private void InitializeComponentInt()
        {
            var resources = new ComponentResourceManager(typeof(ViewPlanSheetPropertiesPage));
            this.grpSheetDimensions = new UltraGroupBox();
            this.cboISOFormats = new System.Windows.Forms.ComboBox();
            this.btnSelectPrinter = new UltraButton();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.numHeight = new NumericEditor();
            this.numWidth = new NumericEditor();
            this.rbtPrinterDefined = new System.Windows.Forms.RadioButton();
            this.rbtFreeDimensions = new System.Windows.Forms.RadioButton();
            this.rbtISO = new System.Windows.Forms.RadioButton();
            this.grpSheetBorder = new UltraGroupBox();
            this.chkShowSheet = new System.Windows.Forms.CheckBox();
            this.lblLineStyle = new System.Windows.Forms.Label();
            this.linePropertiesPreview1 = new LinePropertiesPreview();
            ((ISupportInitialize)(this.grpSheetDimensions)).BeginInit();
            this.grpSheetDimensions.SuspendLayout();
            ((ISupportInitialize)(this.numHeight)).BeginInit();
            ((ISupportInitialize)(this.numWidth)).BeginInit();
            ((ISupportInitialize)(this.grpSheetBorder)).BeginInit();
            this.grpSheetBorder.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSheetDimensions
            // 
            this.grpSheetDimensions.Controls.Add(this.cboISOFormats);
            this.grpSheetDimensions.Controls.Add(this.btnSelectPrinter);
            this.grpSheetDimensions.Controls.Add(this.lblHeight);
            this.grpSheetDimensions.Controls.Add(this.lblWidth);
            this.grpSheetDimensions.Controls.Add(this.numHeight);
            this.grpSheetDimensions.Controls.Add(this.numWidth);
            this.grpSheetDimensions.Controls.Add(this.rbtPrinterDefined);
            this.grpSheetDimensions.Controls.Add(this.rbtFreeDimensions);
            this.grpSheetDimensions.Controls.Add(this.rbtISO);
            resources.ApplyResources(this.grpSheetDimensions, "grpSheetDimensions");
            this.grpSheetDimensions.Name = "grpSheetDimensions";
            // 
            // cboISOFormats
            // 
            this.cboISOFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboISOFormats, "cboISOFormats");
            this.cboISOFormats.FormattingEnabled = true;
            // Sixteen localized entries whose indexes are used directly as indexes into
            // isoFormats.
            this.cboISOFormats.Items.AddRange(new object[]
                {
                    resources.GetString("cboISOFormats.Items"),
                    resources.GetString("cboISOFormats.Items1"),
                    resources.GetString("cboISOFormats.Items2"),
                    resources.GetString("cboISOFormats.Items3"),
                    resources.GetString("cboISOFormats.Items4"),
                    resources.GetString("cboISOFormats.Items5"),
                    resources.GetString("cboISOFormats.Items6"),
                    resources.GetString("cboISOFormats.Items7"),
                    resources.GetString("cboISOFormats.Items8"),
                    resources.GetString("cboISOFormats.Items9"),
                    resources.GetString("cboISOFormats.Items10"),
                    resources.GetString("cboISOFormats.Items11"),
                    resources.GetString("cboISOFormats.Items12"),
                    resources.GetString("cboISOFormats.Items13"),
                    resources.GetString("cboISOFormats.Items14"),
                    resources.GetString("cboISOFormats.Items15")
                });
            this.cboISOFormats.Name = "cboISOFormats";
            this.cboISOFormats.SelectedIndexChanged += new EventHandler(this.FPropertyValueChanged);
            // 
            // btnSelectPrinter
            // 
            this.btnSelectPrinter.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
            resources.ApplyResources(this.btnSelectPrinter, "btnSelectPrinter");
            this.btnSelectPrinter.Name = "btnSelectPrinter";
            this.btnSelectPrinter.Click += new EventHandler(this.BtnSelectPrinterClick);
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MaxValue = 10000D;
            this.numHeight.Name = "numHeight";
            this.numHeight.Value = 1D;
            // Width and height are length values capped at 10000 and start at 1.
            this.numHeight.ValueType = NumericValueType.Length;
            this.numHeight.ValueChanged += new EventHandler(this.NumHeightValueChanged);
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = 10000D;
            this.numWidth.Name = "numWidth";
            this.numWidth.Value = 1D;
            this.numWidth.ValueType = NumericValueType.Length;
            this.numWidth.ValueChanged += new EventHandler(this.NumEditorValueChanged);
            // 
            // rbtPrinterDefined
            // 
            resources.ApplyResources(this.rbtPrinterDefined, "rbtPrinterDefined");
            this.rbtPrinterDefined.Name = "rbtPrinterDefined";
            this.rbtPrinterDefined.UseVisualStyleBackColor = true;
            this.rbtPrinterDefined.CheckedChanged += new EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbtFreeDimensions
            // 
            resources.ApplyResources(this.rbtFreeDimensions, "rbtFreeDimensions");
            this.rbtFreeDimensions.Name = "rbtFreeDimensions";
            this.rbtFreeDimensions.UseVisualStyleBackColor = true;
            this.rbtFreeDimensions.CheckedChanged += new EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbtISO
            // 
            resources.ApplyResources(this.rbtISO, "rbtISO");
            this.rbtISO.Name = "rbtISO";
            this.rbtISO.UseVisualStyleBackColor = true;
            // 
            // grpSheetBorder
            // 
            this.grpSheetBorder.Controls.Add(this.chkShowSheet);
            this.grpSheetBorder.Controls.Add(this.lblLineStyle);
            this.grpSheetBorder.Controls.Add(this.linePropertiesPreview1);
            resources.ApplyResources(this.grpSheetBorder, "grpSheetBorder");
            this.grpSheetBorder.Name = "grpSheetBorder";
            // 
            // chkShowSheet
            // 
            resources.ApplyResources(this.chkShowSheet, "chkShowSheet");
            this.chkShowSheet.Name = "chkShowSheet";
            this.chkShowSheet.UseVisualStyleBackColor = true;
            this.chkShowSheet.CheckedChanged += new EventHandler(this.chkShowSheet_CheckedChanged);
            // 
            // lblLineStyle
            // 
            resources.ApplyResources(this.lblLineStyle, "lblLineStyle");
            this.lblLineStyle.Name = "lblLineStyle";
            // 
            // linePropertiesPreview1
            // 
            this.linePropertiesPreview1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.linePropertiesPreview1, "linePropertiesPreview1");
            this.linePropertiesPreview1.Name = "linePropertiesPreview1";
            this.linePropertiesPreview1.PropertiesChanged += new PropertiesChangedEventHandler(this.FPropertiesChanged);
            // 
            // ViewPlanSheetPropertiesPage
            // 
            this.Controls.Add(this.grpSheetBorder);
            this.Controls.Add(this.grpSheetDimensions);
            this.Name = "ViewPlanSheetPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.grpSheetDimensions)).EndInit();
            this.grpSheetDimensions.ResumeLayout(false);
            this.grpSheetDimensions.PerformLayout();
            ((ISupportInitialize)(this.numHeight)).EndInit();
            ((ISupportInitialize)(this.numWidth)).EndInit();
            ((ISupportInitialize)(this.grpSheetBorder)).EndInit();
            this.grpSheetBorder.ResumeLayout(false);
            this.grpSheetBorder.PerformLayout();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region UpdateDialogData

        /// <summary>
        /// Loads the controls from the bound sheet properties (false) or writes them back (true).
        /// Returns NotPossible while already running and InitializationMissing when no
        /// ViewPlanSheetProperties is bound.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData) return UpdateDialogDataResult.NotPossible;
            var properties = Data as ViewPlanSheetProperties;
            if (properties == null) return UpdateDialogDataResult.InitializationMissing;
            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // The checked radio button decides the definition source; if none is checked,
                // FormatDefinedBy and SheetSize stay unchanged.
                if (rbtISO.Checked)
                {
                    properties.FormatDefinedBy = ViewPlanSheetProperties.DefinitionSource.ISOFormats;
                    // With no list entry selected, the ISO choice keeps the previous sheet size.
                    if (cboISOFormats.SelectedIndex >= 0)
                        properties.SheetSize = isoFormats[cboISOFormats.SelectedIndex];
                }
                else if (rbtPrinterDefined.Checked)
                {
                    properties.FormatDefinedBy = ViewPlanSheetProperties.DefinitionSource.Printer;
                    // Divides the printable width by 100, multiplies by 25.4 and divides by 1000,
                    // so 827 becomes 0.210058. If the area is in hundredths of an inch, as
                    // System.Drawing.Printing measures, the result is in meters like the ISO
                    // sizes.
                    sheetSize.Width = (float) ViewMap2D.GetPrintableArea(pageSettings).Width/(float) 100*(float) 25.4/(float) 1000;
                    sheetSize.Height = (float) ViewMap2D.GetPrintableArea(pageSettings).Height/(float) 100*(float) 25.4/(float) 1000;
                    // Landscape swaps the two values, so a computed 0.21 by 0.297 is stored as
                    // 0.297 by 0.21.
                    if (pageSettings.Landscape)
                    {
                        float t = sheetSize.Width;
                        sheetSize.Width = sheetSize.Height;
                        sheetSize.Height = t;
                    }
                    properties.SheetSize = sheetSize;
                }
                else if (rbtFreeDimensions.Checked)
                {
                    properties.FormatDefinedBy = ViewPlanSheetProperties.DefinitionSource.Free;
                    sheetSize.Width = (float) numWidth.Value;
                    sheetSize.Height = (float) numHeight.Value;
                    properties.SheetSize = sheetSize;
                }
                // Printer and page settings are written in every mode, not only printer mode; the
                // property setters ignore null.
                properties.PrinterSettings = printerSettings;
                properties.PageSettings = pageSettings;
                properties.ShowSheet = chkShowSheet.Checked;
                // Re-reads the stored size so the controls below show what was actually saved.
                // This includes the unchanged size when the ISO list had no selection.
                sheetSize = properties.SheetSize;
                // For printer and free modes, the list is pointed at an exactly matching ISO size
                // if one exists. A free size of 0.42 by 0.297 selects entry 10, while 0.4 by 0.3
                // leaves no selection.
                if (properties.FormatDefinedBy != ViewPlanSheetProperties.DefinitionSource.ISOFormats)
                {
                    cboISOFormats.SelectedIndex = -1;
                    for (var i = 0; i < isoFormats.Length; i++)
                    {
                        if (sheetSize == isoFormats[i])
                        {
                            cboISOFormats.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // The width and height editors always mirror the stored size, so switching to free
                // mode starts from it.
                numWidth.Value = sheetSize.Width;
                numHeight.Value = sheetSize.Height;
                result = UpdateDialogDataResult.DialogDataUpdated;
            }
            else
            {
                // Clears the selection first, so a size with no exact ISO match leaves the list
                // empty.
                cboISOFormats.SelectedIndex = -1;
                sheetSize = properties.SheetSize;
                numWidth.Value = (float) sheetSize.Width;
                numHeight.Value = (float) sheetSize.Height;
                for (var i = 0; i < isoFormats.Length; i++)
                {
                    if (sheetSize == isoFormats[i])
                    {
                        cboISOFormats.SelectedIndex = i;
                        break;
                    }
                }
                // Checking one radio button unchecks the others in its group. The direct
                // RadioButtonCheckedChanged call updates the enabled controls even when Checked
                // was already true and no event fired.
                if (properties.FormatDefinedBy == ViewPlanSheetProperties.DefinitionSource.ISOFormats)
                {
                    rbtISO.Checked = true;
                    RadioButtonCheckedChanged(rbtISO, new EventArgs());
                }
                else if (properties.FormatDefinedBy == ViewPlanSheetProperties.DefinitionSource.Printer)
                {
                    rbtPrinterDefined.Checked = true;
                    RadioButtonCheckedChanged(rbtPrinterDefined, new EventArgs());
                }
                else
                {
                    rbtFreeDimensions.Checked = true;
                    RadioButtonCheckedChanged(rbtFreeDimensions, new EventArgs());
                }
                // Null settings in the data leave the page's current settings in place.
                if (properties.PageSettings != null) pageSettings = properties.PageSettings;
                if (properties.PrinterSettings != null) printerSettings = properties.PrinterSettings;
                // The preview receives LineProps from the data; the write direction does not copy
                // line properties back.
                linePropertiesPreview1.LineProperties = properties.LineProps;
                chkShowSheet.Checked = properties.ShowSheet;
                result = UpdateDialogDataResult.DataUpdated;
            }
            updatingDialogData = false;

            return result;
        }

        #endregion

        #region PropertyValueChanged

        private void FPropertyValueChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        #endregion

        #region RadioButtonCaseChanged

        /// <summary>
        /// Enables only the inputs for the selected mode: the ISO list, the printer button, or
        /// width and height with their labels. If neither ISO nor printer is checked, the free
        /// inputs are enabled. A sender that is not a RadioButton changes nothing.
        /// </summary>
        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                cboISOFormats.Enabled = false;
                btnSelectPrinter.Enabled = false;
                lblHeight.Enabled = false;
                lblWidth.Enabled = false;
                numHeight.Enabled = false;
                numWidth.Enabled = false;
                if (rbtISO.Checked)
                    cboISOFormats.Enabled = true;
                else if (rbtPrinterDefined.Checked)
                    btnSelectPrinter.Enabled = true;
                else
                {
                    lblHeight.Enabled = true;
                    lblWidth.Enabled = true;
                    numHeight.Enabled = true;
                    numWidth.Enabled = true;
                }
            }
        }

        #endregion

        #region SelectPrinterButtonClickedCase

        private void BtnSelectPrinterClick(object sender, EventArgs e)
        {
            // Loads the page's current settings into the print document so the page setup dialog
            // opens with them; margins are not editable there.
            fPrintDocument.DefaultPageSettings = pageSettings;
            fPrintDocument.PrinterSettings = printerSettings;
            var dlg = new PageSetupDialog();
            dlg.Document = fPrintDocument;
            dlg.AllowMargins = false;
            // Only OK copies the chosen settings back and reports a change; cancel keeps the
            // previous settings. The sheet size is recomputed from them only on the next
            // UpdateDialogData(true) in printer mode.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                printerSettings = fPrintDocument.PrinterSettings;
                pageSettings = fPrintDocument.DefaultPageSettings;
                OnDialogPageChanged(sender, e);
            }
        }

        #endregion

        #region BaseSheetValueChanged

        /// <summary>
        /// Width and height have separate handlers, and each reports a page change.
        /// </summary>
        private void NumEditorValueChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        private void NumHeightValueChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        #endregion

        #region linePropertiesPreview1_PropertiesChanged

        /// <summary>
        /// Line style edits are reported through OnNonVisualParamChanged instead of
        /// OnDialogPageChanged, unlike the other controls.
        /// </summary>
        private void FPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        #endregion

        /// <summary>
        /// Showing or hiding the sheet reports a page change; the value reaches the data on the
        /// next write.
        /// </summary>
        private void chkShowSheet_CheckedChanged(object sender, System.EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }
    }

    #endregion

}
