/*
 * A property-dialog page for choosing where a beam tool places its cross-section: the begin, end
 * and height anchor points, a distance and an optional reference-plane distance. UpdateDialogData
 * carries the values both ways, filling the controls from the element's ToolBeamBase when called
 * with false and writing the chosen options back to the tool when called with true. Edits and
 * button clicks go through UpdateCurCursorPos, which copies the element's width and height into
 * the tool and redraws its cursor. The tool is reached through the dialog Data, its
 * AECNcNodeElement parent and that element's multiTool3D, so every step quietly does nothing when
 * any link is missing. The static fields are shared by all instances, so the last reference-plane
 * distance carries over to the next time the page opens.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Infragistics.Win.UltraWinEditors;
using FenviVan.MelvaTix.Elements.BeamTools;

namespace FenviVan.MelvaTix.Elements.Common
{
    /// <summary>
    /// A page for beaming position.
    /// </summary>
    /// <seealso cref="Brivelin.CyGUI.Base.CyUserDialogPage" />
    public partial class ElementPositionPage : CyUserDialogPage
    {
        /// <summary>
        /// Distance to the reference plane.
        /// </summary>
        static double fRefPlaneDist = 0.0;

        /// <summary>
        /// Height Position Type.
        /// </summary>
        static ePlacePosHeightTyp eTypeHeight = ePlacePosHeightTyp.bottom;

        /// <summary>
        /// Begin Position Type.
        /// </summary>
        static ePlacePosTyp eTypePlacePosBegin = ePlacePosTyp.center;

        /// <summary>
        /// End Position Type
        /// </summary>
        static ePlacePosTyp eTypePlacePosEnd = ePlacePosTyp.center;

        /// <summary>
        /// Tells which begin of the beaming is chosen.
        /// </summary>
        private UltraOptionSet PBeginOptionSet;

        /// <summary>
        /// Tells which end of the beaming is chosen.
        /// </summary>
        private UltraOptionSet PEndOptionSet;

        /// <summary>
        /// Button that is used to start the definition of the canting.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton buttonCanting;

        /// <summary>
        /// Determines which height is chosen.
        /// </summary>
        private UltraOptionSet HeightOptionSet;

        /// <summary>
        /// Groupbox for Begin 
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox groupBox_Begin;

        /// <summary>
        /// Groupbox for End.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox groupBox_End;

        /// <summary>
        /// Groupbox for Placepoints.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox groupBoxPlacePoints;

        /// <summary>
        /// Groupbox for height.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox groupBoxHeight;

        /// <summary>
        /// Button to change the side of the reference plane. 
        /// </summary>
        private Infragistics.Win.Misc.UltraButton buttonChangeRefSide;

        /// <summary>
        /// Numeric editor for the beaming distance.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numDistance;

        /// <summary>
        /// Label that introducing the beaming distance. 
        /// </summary>
        private System.Windows.Forms.Label labelDistance;

        /// <summary>
        /// Container.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Numeric editor for the reference plane..
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numRefPlaneDist;

        /// <summary>
        /// Label that introducing the beaming referenceplane. 
        /// </summary>
        private System.Windows.Forms.Label lblRefPlaneDist;

        /// <summary>
        /// Creates the page without pre-initialization.
        /// </summary>
        public ElementPositionPage()
            : this(false)
        {
        }

        /// <param name="preInitialize">if set to <c>true</c> [preinitialize].</param>
        public ElementPositionPage(bool preInitialize)
        {
            // In the pre-initialized path only the size and caption are read from the type's
            // embedded resources, and the child controls stay null until PostInitialize runs
            // InitializeComponent. A page built with true must therefore get PostInitialize before
            // any member touches a control.
            if (preInitialize)
            {
                this.preInitialized = true;

                Size _preInitSize;
                string _preInitText;

                ResourceManager resources = new ResourceManager(this.GetType());

                _preInitSize = (Size)resources.GetObject("$this.Size");
                _preInitText = (string)resources.GetObject("$this.Text");

                this.preInitSize = _preInitSize;
                this.preInitText = _preInitText;
            }
            else
            {
                InitializeComponent();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The base PostInitialize runs first, then the deferred control creation that the
        /// constructor skipped when preInitialize was true.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();

            InitializeComponent();
        }

        /// <summary>
        /// Gets the tool found in the dialog data..
        /// </summary>
        /// <value>
        /// The tool.
        /// </value>
        private FenviVan.MelvaTix.Elements.BeamTools.ToolBeamBase Tool
        {
            get
            {
                // Each link in the chain Data, then AECNcNodeElementProperties, then its Parent as
                // AECNcNodeElement, then multiTool3D as ToolBeamBase is cast with as, so a wrong
                // type at any step yields null instead of an exception.
                FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties _prop = this.Data as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties;
                if (_prop == null)
                {
                    return null;
                }

                FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement _ele = _prop.Parent as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
                if (_ele == null)
                {
                    return null;
                }

                return _ele.multiTool3D as FenviVan.MelvaTix.Elements.BeamTools.ToolBeamBase;
            }
        }

        /// <summary>
        /// Updates the current cursor position.
        /// </summary>
        /// <param name="key"></param>
        private void UpdateCurCursorPos(Keys key)
        {
            BeamTools.ToolBeamBase tool = this.Tool;

            if (tool == null)
            {
                return;
            }

            FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties _prop = this.Data as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties;

            if (_prop == null)
            {
                return;
            }

            // The tool's cross-section is refreshed from the current property values before every
            // redraw, so the cursor reflects width or height edits made on other pages.
            tool.CrossSectionWidth = _prop.Width;

            tool.CrossSectionHeight = _prop.Height;

            // The reference-plane distance is read only when the tool has a plane; it is stored
            // both in the static field, where the next opening of the page finds it, and in the
            // tool's SuppHeight.
            if (tool.Referenceplane != null)
            {
                fRefPlaneDist = numRefPlaneDist.Value;
                tool.SuppHeight = numRefPlaneDist.Value;
            }

            // F5 always redraws. Any other key is handed to ChangeCursorStyle, and the cursor is
            // redrawn only when that call returns true; the two buttons pass U and W.
            if (key == Keys.F5)
            {
                tool.ShowCursorInAllViews();
            }
            else
            {
                if (tool.ChangeCursorStyle(key))
                {
                    tool.ShowCursorInAllViews();
                }
            }
        }

        /// <summary>
        /// Handles get get and set also events inside the property dialog.
        /// </summary>
        /// <param name="updateDialogData"></param>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry while the controls are being filled, for example from change
            // events raised by setting their values; the default result is returned without
            // touching anything.
            if (updatingDialogData)
            {
                return default(UpdateDialogDataResult);
            }

            FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties _prop = this.Data as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElementProperties;

            // Without element properties there is nothing to show or save, so the page reports
            // itself finished.
            if (_prop == null)
            {
                return UpdateDialogDataResult.PageFinished;
            }

            UpdateDialogDataResult _finishedResult;

            // A false argument loads the controls from the tool; true saves the controls into the
            // tool.
            if (!updateDialogData)
            {
                updatingDialogData = true;

                //No Tool
                if (this.Tool == null)
                {
                    // Without a tool, the placement options and both buttons are hidden, while the
                    // distance editors keep their designer defaults.
                    groupBoxPlacePoints.Visible = false;

                    buttonCanting.Visible = false;

                    buttonChangeRefSide.Visible = false;
                }
                else
                {
                    BeamTools.ToolBeamBase _tool = this.Tool;

                    // The casts rely on each enum's numeric values matching the item positions in
                    // its option set, which are 0, 1 and 2 in the order added in
                    // InitializeComponent, for example left, middle, right.
                    this.PBeginOptionSet.CheckedIndex = (int)_tool.PlacePosBegin;

                    this.PEndOptionSet.CheckedIndex = (int)_tool.PlacePosEnd;

                    this.HeightOptionSet.CheckedIndex = (int)_tool.PlacePosHeight;

                    // The reference-plane label text depends on the active view manager: the top
                    // view gets one resource string, every other view gets the other.
                    if (Brivelin.CyCore.Application.ActiveViewMan is ViewManTopView)
                    {
                        this.lblRefPlaneDist.Text = ResourceHelper.GetString("strRefPlaneDistB");
                    }
                    else
                    {
                        this.lblRefPlaneDist.Text = ResourceHelper.GetString("strRefPlaneDistA");
                    }

                    double _dNum = 0.0;

                    if (_tool.Referenceplane == null)
                    {
                        this.lblRefPlaneDist.Visible = false;
                        this.numRefPlaneDist.Visible = false;
                    }
                    else
                    {
                        // The editor is seeded from the shared static value, not from the tool, so
                        // it shows the distance last entered on any instance of this page, or 0.0
                        // at first use.
                        this.numRefPlaneDist.Value = fRefPlaneDist;
                    }

                    _dNum = 0.0;
                    // When the tool reports no distance, both the editor and its label are hidden,
                    // but the editor is still set to whatever the out parameter returned.
                    if (!_tool.GetDistance(out _dNum))
                    {
                        this.numDistance.Visible = false;
                        this.labelDistance.Visible = false;
                    }
                    this.numDistance.Value = _dNum;
                }

                _finishedResult = UpdateDialogDataResult.PageActive;
            }
            else
            {
                try
                {
                    if (this.Tool != null)
                    {
                        BeamTools.ToolBeamBase _tool = this.Tool;

                        // The chosen indices are kept in the shared static fields and also pushed
                        // to the tool, after which the cursor is redrawn with F5.
                        eTypePlacePosBegin = (ePlacePosTyp)PBeginOptionSet.CheckedIndex;

                        eTypePlacePosEnd = (ePlacePosTyp)PEndOptionSet.CheckedIndex;

                        eTypeHeight = (ePlacePosHeightTyp)HeightOptionSet.CheckedIndex;

                        _tool.PlacePosBegin = (ePlacePosTyp)PBeginOptionSet.CheckedIndex;

                        _tool.PlacePosEnd = (ePlacePosTyp)PEndOptionSet.CheckedIndex;

                        _tool.PlacePosHeight = (ePlacePosHeightTyp)HeightOptionSet.CheckedIndex;

                        UpdateCurCursorPos(Keys.F5);
                    }
                }
                catch (System.Exception e)
                {
                    // Any exception from the tool is logged with its stack trace only, and the
                    // page still returns PageSuspend.
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, Brivelin.PrilaZo.LoggingType.Error);
                }

                _finishedResult = UpdateDialogDataResult.PageSuspend;
            }

            // The flag is cleared on both paths, so a save never leaves the page locked against
            // later loads.
            updatingDialogData = false;

            return _finishedResult;
        }

        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem46 = new Infragistics.Win.ValueListItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FenviVan.MelvaTix.Elements.Common.ElementPositionPage));
            Infragistics.Win.ValueListItem valueListItem47 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem48 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem49 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem50 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem51 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem52 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem53 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem54 = new Infragistics.Win.ValueListItem();

            this.PBeginOptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.PEndOptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.groupBox_Begin = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBox_End = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBoxPlacePoints = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBoxHeight = new Infragistics.Win.Misc.UltraGroupBox();
            this.HeightOptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.buttonCanting = new Infragistics.Win.Misc.UltraButton();
            this.buttonChangeRefSide = new Infragistics.Win.Misc.UltraButton();
            this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.labelDistance = new System.Windows.Forms.Label();
            this.numRefPlaneDist = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblRefPlaneDist = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PBeginOptionSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PEndOptionSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_Begin)).BeginInit();
            this.groupBox_Begin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_End)).BeginInit();
            this.groupBox_End.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPlacePoints)).BeginInit();
            this.groupBoxPlacePoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxHeight)).BeginInit();
            this.groupBoxHeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightOptionSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRefPlaneDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // PBeginOptionSet
            // 
            this.PBeginOptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem46.DataValue = "left";
            resources.ApplyResources(valueListItem46, "valueListItem46");
            valueListItem47.DataValue = "middle";
            resources.ApplyResources(valueListItem47, "valueListItem47");
            valueListItem48.DataValue = "right";
            resources.ApplyResources(valueListItem48, "valueListItem48");
            this.PBeginOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem46,
            valueListItem47,
            valueListItem48});
            this.PBeginOptionSet.ItemSpacingVertical = 3;
            resources.ApplyResources(this.PBeginOptionSet, "ultraOptionSetBegin");
            this.PBeginOptionSet.Name = "ultraOptionSetBegin";
            // 
            // PEndOptionSet
            // 
            this.PEndOptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem49.DataValue = "left";
            resources.ApplyResources(valueListItem49, "valueListItem49");
            valueListItem50.DataValue = "middle";
            resources.ApplyResources(valueListItem50, "valueListItem50");
            valueListItem51.DataValue = "right";
            resources.ApplyResources(valueListItem51, "valueListItem51");
            this.PEndOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem49,
            valueListItem50,
            valueListItem51});
            this.PEndOptionSet.ItemSpacingVertical = 3;
            resources.ApplyResources(this.PEndOptionSet, "ultraOptionSetEnd");
            this.PEndOptionSet.Name = "ultraOptionSetEnd";
            // 
            // groupBox_Begin
            // 
            this.groupBox_Begin.Controls.Add(this.PBeginOptionSet);
            resources.ApplyResources(this.groupBox_Begin, "groupBox_Begin");
            this.groupBox_Begin.Name = "groupBox_Begin";
            // 
            // groupBox_End
            // 
            this.groupBox_End.Controls.Add(this.PEndOptionSet);
            resources.ApplyResources(this.groupBox_End, "groupBox_End");
            this.groupBox_End.Name = "groupBox_End";
            // 
            // groupBoxPlacePoints
            // 
            this.groupBoxPlacePoints.Controls.Add(this.groupBox_Begin);
            this.groupBoxPlacePoints.Controls.Add(this.groupBox_End);
            this.groupBoxPlacePoints.Controls.Add(this.groupBoxHeight);
            resources.ApplyResources(this.groupBoxPlacePoints, "groupBoxPlacePoints");
            this.groupBoxPlacePoints.Name = "groupBoxPlacePoints";
            // 
            // groupBoxHeight
            // 
            this.groupBoxHeight.Controls.Add(this.HeightOptionSet);
            resources.ApplyResources(this.groupBoxHeight, "groupBoxHeight");
            this.groupBoxHeight.Name = "groupBoxHeight";
            // 
            // HeightOptionSet
            // 
            this.HeightOptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem52.DataValue = "top";
            resources.ApplyResources(valueListItem52, "valueListItem52");
            valueListItem53.DataValue = "middle";
            resources.ApplyResources(valueListItem53, "valueListItem53");
            valueListItem54.DataValue = "bottom";
            resources.ApplyResources(valueListItem54, "valueListItem54");
            this.HeightOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem52,
            valueListItem53,
            valueListItem54});
            this.HeightOptionSet.ItemSpacingVertical = 3;
            resources.ApplyResources(this.HeightOptionSet, "ultraOptionSetHeight");
            this.HeightOptionSet.Name = "ultraOptionSetHeight";
            // 
            // buttonCanting
            // 
            resources.ApplyResources(this.buttonCanting, "buttonCanting");
            this.buttonCanting.Name = "buttonCanting";
            this.buttonCanting.Click += new System.EventHandler(this.buttonCanting_Click);
            // 
            // buttonChangeRefSide
            // 
            resources.ApplyResources(this.buttonChangeRefSide, "buttonChangeRefSide");
            this.buttonChangeRefSide.Name = "buttonChangeRefSide";
            this.buttonChangeRefSide.Click += new System.EventHandler(this.buttonChangeRefSide_Click);
            // 
            // numDistance
            // 
            this.numDistance.BackColor = System.Drawing.Color.Transparent;
            this.numDistance.DecimalPlaces = -4;
            resources.ApplyResources(this.numDistance, "numDistance");
            this.numDistance.MaxValue = 1000D;
            this.numDistance.MinValue = -1000D;
            this.numDistance.Name = "numDistance";
            this.numDistance.Value = 1D;
            this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // numRefPlaneDist
            // 
            this.numRefPlaneDist.BackColor = System.Drawing.Color.Transparent;
            this.numRefPlaneDist.DecimalPlaces = -4;
            resources.ApplyResources(this.numRefPlaneDist, "numRefPlaneDist");
            this.numRefPlaneDist.MaxValue = 1000D;
            this.numRefPlaneDist.MinValue = -1000D;
            this.numRefPlaneDist.Name = "numRefPlaneDist";
            this.numRefPlaneDist.Value = 1D;
            this.numRefPlaneDist.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblRefPlaneDist
            // 
            resources.ApplyResources(this.lblRefPlaneDist, "lblRefPlaneDist");
            this.lblRefPlaneDist.Name = "lblRefPlaneDist";
            // 
            // NodePositionPage
            // 
            this.Controls.Add(this.numRefPlaneDist);
            this.Controls.Add(this.lblRefPlaneDist);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.buttonChangeRefSide);
            this.Controls.Add(this.buttonCanting);
            this.Controls.Add(this.groupBoxPlacePoints);
            resources.ApplyResources(this, "$this");
            this.Name = "NodePositionPage";
            this.Load += new System.EventHandler(this.NodePositionPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PBeginOptionSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PEndOptionSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_Begin)).EndInit();
            this.groupBox_Begin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_End)).EndInit();
            this.groupBox_End.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPlacePoints)).EndInit();
            this.groupBoxPlacePoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxHeight)).EndInit();
            this.groupBoxHeight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeightOptionSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRefPlaneDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }


        private void buttonCanting_Click(object sender, System.EventArgs e)
        {
            UpdateCurCursorPos(Keys.U);
        }

        private void buttonChangeRefSide_Click(object sender, System.EventArgs e)
        {
            UpdateCurCursorPos(Keys.W);
        }

        private void numDistance_ValueChanged(object sender, System.EventArgs e)
        {
            BeamTools.ToolBeamBase tool = this.Tool;

            if (tool != null)
            {
                // The cursor is redrawn only when the tool accepts the new distance, that is when
                // SetDistance returns true.
                if (tool.SetDistance(this.numDistance.Value))
                {
                    UpdateCurCursorPos(Keys.F5);
                }
            }
        }


        /// <summary>
        /// Do some things before the page is displayed.
        /// </summary>
        public override void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivating(sender, psea);

            // Set the InputFocus and selects the text in the NumEditor
            this.numDistance.Select();
            // Focus and text selection on the distance editor let the user type a new value at
            // once.
            this.numDistance.SelectText();
        }

        private void NodePositionPage_Load(object sender, System.EventArgs e)
        {
            // This calls the base class implementation directly rather than this class's override.
            base.UpdateDialogData(true);
        }

        /// <summary>
        /// Gets called when the dialog page finishes.
        /// </summary>
        protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            // The current distance is pushed once more at finish, so a value still sitting in the
            // editor is applied even if no change event reached the tool.
            BeamTools.ToolBeamBase tool = this.Tool;

            if (tool != null)
            {
                if (tool.SetDistance(this.numDistance.Value))
                {
                    UpdateCurCursorPos(Keys.F5);
                }
            }

            //Needed to know, which options are checked.
            this.UpdateDialogData(true);
            // The save pass above must come before the base call so the tool already holds the
            // chosen anchor options when the dialog closes.
            base.OnFinishingDialogPage(sender, e);
        }
    }
}
