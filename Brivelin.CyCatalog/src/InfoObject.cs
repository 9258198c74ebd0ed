/*
 * Builds a two-tab dialog for one catalog object file: a 3D preview page and a details page with
 * its info, size and path. The constructor loads the file into prvControl, fills the size editors
 * from the object's world extents and reads its PDF and info chunks. OnInitDialog records a
 * baseline drop mode and default height. UpdateDialogData then copies values between the controls
 * and the in-memory object, in either direction. On OK, OnFinishingDialog compares the final
 * values with that baseline and writes the file back to the same path only on a difference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.PrilaZo;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Controls;
using ICSharpCode.SharpZipLib.Zip;
using Brivelin.CyVisu;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Files;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

namespace Brivelin.CyCatalog
{
    /// <summary>
    /// Dialog that previews one catalog object, shows its product, maker, PDF, size and path, and
    /// lets the user edit its drop mode and default height. The object file is rewritten only when
    /// one of those two values changed.
    /// </summary>
    public class InfoObject : CyDialog
    {

        #region Form Overrides

        /// <summary>
        /// Parameterless constructor. It loads no object and leaves the drop mode list empty.
        /// </summary>
        public InfoObject()
            : base(DialogCreateFlags.Ok | DialogCreateFlags.Cancel)
        {
            InitializeComponent();

            Icon = VersionResources.AppIcon;

            fileName = String.Empty;
        }

        /// <summary>
        /// fileName is both the path loaded into the preview and the path later saved to.
        /// internalName is only the product label fallback. When no object results from the load,
        /// boundsBox, dropModeOld and defaultZOld stay at their defaults and no save ever happens.
        /// </summary>
        public InfoObject(string fileName, string internalName)
            : base(DialogCreateFlags.Ok | DialogCreateFlags.Cancel)
        {
            InitializeComponent();

            // The list must be filled before any call to UpdateDialogData selects an item in it.
            cboDropMode.DataSource = Enum.GetValues(typeof(DropMode));

            // Setting the data source above can raise SelectedValueChanged. At that point
            // CurrentObject is still the null set by the designer code, so UpdateDialogData
            // returns early without touching any object.
            Icon = VersionResources.AppIcon;

            this.fileName = fileName;
            prvControl.CurrentObject = (ISceneNode)prvControl.AddObject(fileName);
            if (prvControl.CurrentObject != null)
            {
                // Marks the loaded object as not moveable in the preview.
                prvControl.CurrentObject.Moveable = false;
            }
            prvControl.ShowAll();

            // Fallbacks shown when the file has no info chunk or it cannot be decoded.
            lblProductValue.Text = internalName;
            // With no info chunk, the object URL serves as both link target and link text.
            lnkProductLink.SetValues(prvControl.ObjectURL, prvControl.ObjectURL);
            lblCompanyValue.Text = ResourceHelper.GetString("strDefaultObjectCompany");
            lnkCompanyLink.SetValues(ResourceHelper.GetString("strDefaultObjectCompanyLink"),
                ResourceHelper.GetString("strDefaultObjectCompanyLinkText"));

            if (prvControl.CurrentObject != null)
            {

                // The extents are read once and kept in boundsBox. x, y and z feed width, depth
                // and height, and the designer code makes those three editors read-only.
                boundsBox = prvControl.CurrentObject.GetWorldExtends();
                numWidth.Value = boundsBox.x;
                numDepth.Value = boundsBox.y;
                numHeight.Value = boundsBox.z;
                
                foreach (FileChunk chunk in prvControl.CurrentObject.NonVisualChunks)
                {
                    // If the file holds several chunks of one kind, the last one wins.
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
                    {
                        btnPDF.PdfChunk = chunk;
                    }
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                    {
                        objInfo = CygFile.DecodeInfoChunk(chunk);
                        // A failed decode keeps the fallback texts set above.
                        if (objInfo != null)
                        {
                            lblProductValue.Text = objInfo.Product;
                            lnkProductLink.SetValues(objInfo.ProductLink, objInfo.ProductLinkText);
                            lblCompanyValue.Text = objInfo.Company;
                            lnkCompanyLink.SetValues(objInfo.CompanyLink, objInfo.CompanyLinkText);
                        }
                    }
                }

            }

            lblPathValue.Text = fileName;
            ToolTips.SetToolTip(lblPathValue, lblPathValue.Text);
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base dialog
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Dialog Overrides

        /// <summary>
        /// Runs after the constructor has loaded the object, so the baseline reflects the file's
        /// values before any user edit.
        /// </summary>
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialog(sender, e);

            if (prvControl.CurrentObject != null)
            {
                // Baseline captured before any edits, so OnFinishingDialog can tell whether a save
                // is needed.
                dropModeOld = prvControl.CurrentObject.DropMode;
                if (boundsBox != null)
                {
                    // The dialog shows the default height as DefaultZ minus half of boundsBox.z;
                    // e.g. DefaultZ 1.2 with z 0.4 shows 1.0. The same offset is applied in
                    // UpdateDialogData and OnFinishingDialog, so all three must change together.
                    defaultZOld = prvControl.CurrentObject.DefaultZ - 0.5 * boundsBox.z;
                }
            }
        }

        /// <summary>
        /// The argument picks the direction. true copies controls into the object and returns
        /// DialogDataUpdated; false copies the object into the controls and returns
        /// ControlDataUpdated.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting cboDropMode.SelectedItem below raises SelectedValueChanged, which calls back
            // in here with true. This guard stops that re-entry from writing half-loaded control
            // values back to the object.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }

            // With no object loaded, nothing is read or written. This also covers the
            // parameterless constructor, whose combo box has no data source, so the SelectedItem
            // cast further down is never reached.
            if (prvControl.CurrentObject == null)
            {
                return UpdateDialogDataResult.InitializationComplete;
            }

            updatingDialogData = true;

            UpdateDialogDataResult result;
            try
            {

                if (updateDialogData)
                {

                    if (prvControl.CurrentObject != null)
                    {
                        // The combo box items are the boxed values from Enum.GetValues, so this
                        // cast back to DropMode matches the data source.
                        prvControl.CurrentObject.DropMode = (DropMode)cboDropMode.SelectedItem;
                        if (prvControl.CurrentObject != null && boundsBox != null)
                        {
                            // Inverse of the display offset: the typed value plus half of
                            // boundsBox.z is stored as DefaultZ.
                            prvControl.CurrentObject.DefaultZ = numDefaultZ.Value + 0.5 * boundsBox.z;
                        }
                    }

                    result = UpdateDialogDataResult.DialogDataUpdated;

                }
                else
                {

                    if (prvControl.CurrentObject != null)
                    {
                        cboDropMode.SelectedItem = prvControl.CurrentObject.DropMode;
                        if (boundsBox != null)
                        {
                            numDefaultZ.Value = prvControl.CurrentObject.DefaultZ - 0.5 * boundsBox.z;
                        }
                    }

                    result = UpdateDialogDataResult.ControlDataUpdated;

                }

                // The default height only applies in Standard drop mode, so the editor is disabled
                // for every other mode.
                numDefaultZ.Enabled = ((DropMode)cboDropMode.SelectedItem == DropMode.Standard);

            }
            finally
            {
                updatingDialogData = false;
            }

            return result;
        }
        #endregion

        #region CyDialog Overrides

        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            base.OnFinishingDialog(sender, e);

            // Drop mode changes already reached the in-memory object through the combo box
            // handler. Returning here leaves them unsaved, so the file keeps its old values.
            if (e.Result != DialogResult.OK)
            {
                return;
            }

            // Pushes the final control values into the object before they are compared with the
            // baseline.
            UpdateDialogData(true);

            // These defaults only remain when no object is loaded, and then no save happens
            // anyway.
            DropMode dropModeNew = default(DropMode);
            double defaultZNew = 0.0;
            if (prvControl.CurrentObject != null)
            {
                dropModeNew = prvControl.CurrentObject.DropMode;
                if (boundsBox != null)
                {
                    defaultZNew = prvControl.CurrentObject.DefaultZ - 0.5 * boundsBox.z;
                }
            }

            if (prvControl.CurrentObject != null)
            {
                // NearEqual avoids a save caused only by rounding in the offset round trip.
                // Without a loaded object nothing is saved.
                if (!Util.NearEqual(defaultZOld, defaultZNew) || dropModeOld != dropModeNew)
                {
                    // Writes the edited object back over the file it was loaded from.
                    prvControl.SaveObject(prvControl.CurrentObject, this.fileName);
                }
            }
        }


        #endregion

        #region Events

        /// <summary>
        /// Wired to pageDetails.Layout in InitializeComponent.
        /// </summary>
        void InfoObject_Layout(object sender, LayoutEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Only a size change of a tab page triggers a relayout; all other layout passes are
            // ignored.
            if (!(e.AffectedControl is UltraTabPageControl) || e.AffectedProperty != "Bounds")
            {
                return;
            }

                LayoutControls();
        }

        /// <summary>
        /// Each selection change writes the mode into the object at once and refreshes whether
        /// numDefaultZ is enabled. Without this handler the editor's enabled state would not follow
        /// the chosen mode.
        /// </summary>
        void cboDropMode_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateDialogData(true);
        }

        /// <summary>
        /// Stretches both groups and their value labels to the page width while keeping the
        /// designed heights. Suspend and resume wrap the resizing so the page lays out only once.
        /// </summary>
        void LayoutControls()
        {
            pageDetails.SuspendLayout();

            Rectangle rc = pageDetails.ClientRectangle;
            // Keeps an 8 px margin inside the page; the same gap is used between the groups and at
            // the right edge.
            rc.Inflate(-8, -8);

            // For example, a page 400 px wide gives rc at (8, 8) with width 384, so grpCommon
            // spans x 8 to 392.
            grpCommon.SetBounds(rc.Location.X, rc.Location.Y, rc.Size.Width, grpCommon.Size.Height);

            // Product value and link stop 8 px before the PDF button so they never overlap it. The
            // company rows use the full group width.
            lblProductValue.Width = btnPDF.Location.X - lblProductValue.Location.X - 8;
            lnkProductLink.Width = btnPDF.Location.X - lnkProductLink.Location.X - 8;
            lblCompanyValue.Width = grpCommon.Width - lblCompanyValue.Location.X - 8;
            lnkCompanyLink.Width = grpCommon.Width - lnkCompanyLink.Location.X - 8;

            // grpData is placed below grpCommon. Only the widths stretch, and each group keeps its
            // designed height.
            rc.Offset(0, grpCommon.Size.Height + 8);

            grpData.SetBounds(rc.Location.X, rc.Location.Y, rc.Size.Width, grpData.Size.Height);

            lblPathValue.Width = grpData.Width - lblPathValue.Location.X - 8;

            pageDetails.ResumeLayout();
        }

        #endregion

        #region Componet Designer generated code
        /// <summary>
        /// Builds the controls, applies their localized resources and hooks the Layout and
        /// SelectedValueChanged handlers used above. It also sets numDefaultZ to a range of -1000
        /// to 1000, which bounds the value UpdateDialogData reads back.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoObject));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.pageView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.prvPanel = new System.Windows.Forms.Panel();
            this.prvControl = new Brivelin.Preview.BrivelinPreview();
            this.pageDetails = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpData = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDropMode = new System.Windows.Forms.Label();
            this.cboDropMode = new System.Windows.Forms.ComboBox();
            this.lblDefaultZ = new System.Windows.Forms.Label();
            this.numDefaultZ = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblDepth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnPDF = new Brivelin.CyGUI.Controls.PdfChunkButton();
            this.lnkCompanyLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lnkProductLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lblCompanyLink = new System.Windows.Forms.Label();
            this.lblProductLink = new System.Windows.Forms.Label();
            this.lblCompanyValue = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblProductValue = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.tabPanel = new System.Windows.Forms.Panel();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.pageView.SuspendLayout();
            this.pagePanel.SuspendLayout();
            this.prvPanel.SuspendLayout();
            this.pageDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpData)).BeginInit();
            this.grpData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
            this.grpCommon.SuspendLayout();
            this.tabPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageView
            // 
            this.pageView.Controls.Add(this.pagePanel);
            resources.ApplyResources(this.pageView, "pageView");
            this.pageView.Name = "pageView";
            // 
            // pagePanel
            // 
            this.pagePanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pagePanel.Controls.Add(this.prvPanel);
            resources.ApplyResources(this.pagePanel, "pagePanel");
            this.pagePanel.Name = "pagePanel";
            // 
            // prvPanel
            // 
            this.prvPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.prvPanel.Controls.Add(this.prvControl);
            resources.ApplyResources(this.prvPanel, "prvPanel");
            this.prvPanel.Name = "prvPanel";
            // 
            // prvControl
            // 
            this.prvControl.AllowBrivelinTransfer = false;
            this.prvControl.AllowDrop = true;
            this.prvControl.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(127)))), ((int)(((byte)(0)))));
            this.prvControl.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.prvControl.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.prvControl.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.prvControl.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.Color;
            this.prvControl.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.prvControl.BackpicURL = "";
            this.prvControl.CurrentObject = null;
            this.prvControl.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.Textured;
            resources.ApplyResources(this.prvControl, "prvControl");
            this.prvControl.DrawSnapGhost = true;
            this.prvControl.FixedLineColor = System.Drawing.Color.Black;
            this.prvControl.FixedLines = false;
            this.prvControl.InternalLightsOn = true;
            this.prvControl.MaterialBasePath = "";
            this.prvControl.MeasurementFactor = 1;
            this.prvControl.MeasurementLabel = "m";
            this.prvControl.MeasurementsVisible = true;
            this.prvControl.MenuEnabled = true;
            this.prvControl.Name = "prvControl";
            this.prvControl.ObjectBasePath = "";
            this.prvControl.ObjectsLightsOn = false;
            this.prvControl.ObjectURL = "";
            this.prvControl.Ortho = false;
            this.prvControl.PhiPsiLocked = false;
            this.prvControl.PickRadius = 7.5;
            this.prvControl.RayAntialias = Brivelin.Preview.AntialiasMode.Normal;
            this.prvControl.ShowFaceNormals = false;
            this.prvControl.ShowVertexNormals = false;
            this.prvControl.SnapEditing = false;
            this.prvControl.SnapEnabled = true;
            this.prvControl.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.prvControl.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.prvControl.SnapPointRadius = 16;
            this.prvControl.SnapPointsVisible = false;
            this.prvControl.SnapPointTransparency = 0.25;
            this.prvControl.SnapRadius = 0.3;
            this.prvControl.SnapsOn = Brivelin.CyVisu.Public.SnapFlags.Edges | Brivelin.CyVisu.Public.SnapFlags.Faces | Brivelin.CyVisu.Public.SnapFlags.Order;
            this.prvControl.TextureBasePath = "";
            this.prvControl.UIEnabled = true;
            this.prvControl.Zoom = 100;
            // 
            // pageDetails
            // 
            this.pageDetails.Controls.Add(this.grpData);
            this.pageDetails.Controls.Add(this.grpCommon);
            resources.ApplyResources(this.pageDetails, "pageDetails");
            this.pageDetails.Name = "pageDetails";
            this.pageDetails.Layout += new System.Windows.Forms.LayoutEventHandler(this.InfoObject_Layout);
            // 
            // grpData
            // 
            resources.ApplyResources(this.grpData, "grpData");
            this.grpData.BackColorInternal = System.Drawing.Color.Transparent;
            this.grpData.Controls.Add(this.lblDropMode);
            this.grpData.Controls.Add(this.cboDropMode);
            this.grpData.Controls.Add(this.lblDefaultZ);
            this.grpData.Controls.Add(this.numDefaultZ);
            this.grpData.Controls.Add(this.numDepth);
            this.grpData.Controls.Add(this.numHeight);
            this.grpData.Controls.Add(this.numWidth);
            this.grpData.Controls.Add(this.lblPathValue);
            this.grpData.Controls.Add(this.lblPath);
            this.grpData.Controls.Add(this.lblDepth);
            this.grpData.Controls.Add(this.lblHeight);
            this.grpData.Controls.Add(this.lblWidth);
            this.grpData.Name = "grpData";
            // 
            // lblDropMode
            // 
            resources.ApplyResources(this.lblDropMode, "lblDropMode");
            this.lblDropMode.Name = "lblDropMode";
            // 
            // cboDropMode
            // 
            this.cboDropMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDropMode.FormattingEnabled = true;
            resources.ApplyResources(this.cboDropMode, "cboDropMode");
            this.cboDropMode.Name = "cboDropMode";
            this.cboDropMode.SelectedValueChanged += new System.EventHandler(this.cboDropMode_SelectedValueChanged);
            // 
            // lblDefaultZ
            // 
            resources.ApplyResources(this.lblDefaultZ, "lblDefaultZ");
            this.lblDefaultZ.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultZ.Name = "lblDefaultZ";
            // 
            // numDefaultZ
            // 
            this.numDefaultZ.BackColor = System.Drawing.Color.Transparent;
            this.numDefaultZ.LabelWidth = 24;
            resources.ApplyResources(this.numDefaultZ, "numDefaultZ");
            this.numDefaultZ.MaxValue = 1000;
            this.numDefaultZ.MinValue = -1000;
            this.numDefaultZ.Name = "numDefaultZ";
            this.numDefaultZ.ValueType = Brivelin.CyGUI.Controls.NumericValueType.xUnits;
            // 
            // numDepth
            // 
            this.numDepth.BackColor = System.Drawing.Color.Transparent;
            this.numDepth.Editable = false;
            this.numDepth.LabelWidth = 24;
            resources.ApplyResources(this.numDepth, "numDepth");
            this.numDepth.Name = "numDepth";
            this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.xUnits;
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            this.numHeight.Editable = false;
            this.numHeight.LabelWidth = 24;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.xUnits;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            this.numWidth.Editable = false;
            this.numWidth.LabelWidth = 24;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.xUnits;
            // 
            // lblPathValue
            // 
            resources.ApplyResources(this.lblPathValue, "lblPathValue");
            this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPathValue.Name = "lblPathValue";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.BackColor = System.Drawing.Color.Transparent;
            this.lblPath.Name = "lblPath";
            // 
            // lblDepth
            // 
            resources.ApplyResources(this.lblDepth, "lblDepth");
            this.lblDepth.BackColor = System.Drawing.Color.Transparent;
            this.lblDepth.Name = "lblDepth";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.BackColor = System.Drawing.Color.Transparent;
            this.lblWidth.Name = "lblWidth";
            // 
            // grpCommon
            // 
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.BackColorInternal = System.Drawing.Color.Transparent;
            this.grpCommon.Controls.Add(this.btnPDF);
            this.grpCommon.Controls.Add(this.lnkCompanyLink);
            this.grpCommon.Controls.Add(this.lnkProductLink);
            this.grpCommon.Controls.Add(this.lblCompanyLink);
            this.grpCommon.Controls.Add(this.lblProductLink);
            this.grpCommon.Controls.Add(this.lblCompanyValue);
            this.grpCommon.Controls.Add(this.lblCompany);
            this.grpCommon.Controls.Add(this.lblProductValue);
            this.grpCommon.Controls.Add(this.lblProduct);
            this.grpCommon.Name = "grpCommon";
            // 
            // btnPDF
            // 
            resources.ApplyResources(this.btnPDF, "btnPDF");
            this.btnPDF.Name = "btnPDF";
            // 
            // lnkCompanyLink
            // 
            resources.ApplyResources(this.lnkCompanyLink, "lnkCompanyLink");
            this.lnkCompanyLink.Name = "lnkCompanyLink";
            // 
            // lnkProductLink
            // 
            resources.ApplyResources(this.lnkProductLink, "lnkProductLink");
            this.lnkProductLink.Name = "lnkProductLink";
            // 
            // lblCompanyLink
            // 
            resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
            this.lblCompanyLink.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyLink.Name = "lblCompanyLink";
            // 
            // lblProductLink
            // 
            resources.ApplyResources(this.lblProductLink, "lblProductLink");
            this.lblProductLink.BackColor = System.Drawing.Color.Transparent;
            this.lblProductLink.Name = "lblProductLink";
            // 
            // lblCompanyValue
            // 
            resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
            this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyValue.Name = "lblCompanyValue";
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.BackColor = System.Drawing.Color.Transparent;
            this.lblCompany.Name = "lblCompany";
            // 
            // lblProductValue
            // 
            resources.ApplyResources(this.lblProductValue, "lblProductValue");
            this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
            this.lblProductValue.Name = "lblProductValue";
            // 
            // lblProduct
            // 
            resources.ApplyResources(this.lblProduct, "lblProduct");
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Name = "lblProduct";
            // 
            // tabPanel
            // 
            this.tabPanel.Controls.Add(this.tabControl);
            resources.ApplyResources(this.tabPanel, "tabPanel");
            this.tabPanel.Name = "tabPanel";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage);
            this.tabControl.Controls.Add(this.pageView);
            this.tabControl.Controls.Add(this.pageDetails);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
            ultraTab1.TabPage = this.pageView;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab2.TabPage = this.pageDetails;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage, "ultraTabSharedControlsPage");
            this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            // 
            // InfoObject
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "InfoObject";
            this.Controls.SetChildIndex(this.tabPanel, 0);
            this.pageView.ResumeLayout(false);
            this.pagePanel.ResumeLayout(false);
            this.prvPanel.ResumeLayout(false);
            this.pageDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpData)).EndInit();
            this.grpData.ResumeLayout(false);
            this.grpData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            this.tabPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controls created in InitializeComponent. pageView holds the preview and pageDetails the
        /// two groups that LayoutControls sizes.
        /// </summary>
        Panel pagePanel;
        UltraTabControl tabControl;
        UltraTabPageControl pageView;
        UltraTabPageControl pageDetails;
        UltraGroupBox grpCommon;
        Panel prvPanel;
        Brivelin.Preview.BrivelinPreview prvControl;
        UltraTabSharedControlsPage ultraTabSharedControlsPage;
        Label lblProduct;
        Label lblCompany;
        Label lblProductValue;
        Label lblCompanyValue;
        Label lblProductLink;
        Label lblCompanyLink;
        CyLinkLabel lnkCompanyLink;
        CyLinkLabel lnkProductLink;
        PdfChunkButton btnPDF;
        PathLabel lblPathValue;
        Label lblPath;
        UltraGroupBox grpData;
        NumericEditor numHeight;
        NumericEditor numWidth;
        Label lblDepth;
        Label lblHeight;
        Label lblWidth;
        NumericEditor numDepth;
        Label lblDefaultZ;
        NumericEditor numDefaultZ;
        Panel tabPanel;
        Label lblDropMode;
        ComboBox cboDropMode;
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Path shown in the details page and the target of SaveObject.
        /// </summary>
        readonly string fileName;
        /// <summary>
        /// Decoded info chunk. It stays null when the file has no info chunk or decoding fails.
        /// </summary>
        readonly CygFileInfo objInfo;
        /// <summary>
        /// World extents captured in the constructor. It stays null without a loaded object, and
        /// every default height conversion checks for that.
        /// </summary>
        readonly Vector3 boundsBox;
        /// <summary>
        /// Set in OnInitDialog and compared in OnFinishingDialog to decide whether to save.
        /// </summary>
        DropMode dropModeOld;
        /// <summary>
        /// Holds the default height as shown in the dialog, with half of boundsBox.z already
        /// subtracted.
        /// </summary>
        double defaultZOld;
    }
}
