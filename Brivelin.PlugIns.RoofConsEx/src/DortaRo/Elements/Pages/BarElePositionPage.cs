/*
 * Provides a dialog page for placing a bar element: three option sets pick the begin, end and
 * height placement positions, and a numeric editor sets a reference-plane distance.
 * OnInitDialogPage stores the parent element and a clone of its properties.
 * UpdateDialogData(false) fills the controls from the bar tool, and UpdateDialogData(true) writes
 * them back and then calls DoKeyboardInput(F5) to redraw the cursor or rebuild the element. The
 * two buttons send the U and W keys through the same path. On a non-OK finish with no tool, the
 * clone is copied back onto the element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using ResourceHelpers;

using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.RoofConsEx;
using Infragistics.Win.Misc;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.BarTools;
using DortaRo.Elements.Pages;
using Infragistics.Win.UltraWinEditors;


namespace DortaRo.Elements.Pages
{    
    public partial class BarElePositionPage : CyUserDialogPage
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the page and is overwritten on each
        /// save.
        /// </summary>
        static ePlacePosTyp _BeginPosTyp     = ePlacePosTyp.center;    //使用者窗体所选择的值。
        /// <summary>
        /// Last reference-plane distance, written in DoKeyboardInput when the tool has a reference
        /// plane and loaded back into the editor, so it carries over to the next page instance.
        /// </summary>
        static double       _RefPlaneDistTyp = 0.0f;
        static ePlacePosHeightTyp _HeightPosTyp = ePlacePosHeightTyp.bottom;
        static ePlacePosTyp _EndPosTyp      = ePlacePosTyp.center;

        /// <summary>
        /// Parent element of the page data, set in OnInitDialogPage; it receives the properties and
        /// rebuilds its view object when there is no bar tool.
        /// </summary>
        private BarNcBaseElement    _barNcBaseElement = null;
        /// <summary>
        /// Clone of the element's properties taken at init, kept as the state to restore when the
        /// dialog does not end with OK.
        /// </summary>
        private BarNcBaseProperties _barNcBaseProperties = null;

        private System.ComponentModel.IContainer components = null;
        private Brivelin.CyGUI.Controls.NumericEditor numRefPlaneDist;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxPlacePoints;
        private Infragistics.Win.Misc.UltraGroupBox groupBox_Begin;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSetBegin;
        private Infragistics.Win.Misc.UltraGroupBox groupBox_End;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSetEnd;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxHeight;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSetHeight;
        private System.Windows.Forms.Label lblRefPlaneDist;
        private Infragistics.Win.Misc.UltraButton buttonChangeRefSide;
        private Infragistics.Win.Misc.UltraButton buttonCanting;

        /// <summary>
        /// Builds the controls immediately.
        /// </summary>
        public BarElePositionPage() : this(false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the size and title are read from resources and
        /// InitializeComponent is skipped. The controls are only built in PostInitialize.
        /// </summary>
        public BarElePositionPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType());
                preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
                return;
            }
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent unconditionally, so a page built with preInitialize true gets
        /// its controls only after this call.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }

        /// <summary>
        /// Follows Data, then its Parent, then universalTool3D, and returns null at any break in
        /// that chain; the rest of the page treats null as "no interactive tool".
        /// </summary>
        BarToolBase BarEleTool
        {
            get
            {
                BarNcBaseProperties barProperty = this.Data as BarNcBaseProperties;
                if (barProperty == null)
                {
                    return null;
                }
                BarNcBaseElement barElement = barProperty.Parent as BarNcBaseElement;
                if (barElement == null)
                {
                    return null;
                }
                return barElement.universalTool3D as BarToolBase;
            }
        }

        /// <summary>
        /// With a tool, first copies width and height into the tool's cross section and, if a
        /// reference plane exists, the editor value into SuppHeight and the static field. F5 only
        /// redraws the cursor; other keys go to ChangeCursorStyle. Without a tool, the data is
        /// copied onto the element and its view object is rebuilt.
        /// </summary>
        void DoKeyboardInput(Keys key)
        {
            BarNcBaseProperties barProperty = this.Data as BarNcBaseProperties;
            if (barProperty == null)
            {
                return;
            }

            BarToolBase tool;
            tool = this.BarEleTool;
            if (tool != null)
            {
                tool.CrossSectionWidth = barProperty.Width;
                tool.CrossSectionHeight = barProperty.Height;
                if (tool.Referenceplane != null)
                {
                    _RefPlaneDistTyp = this.numRefPlaneDist.Value;
                    tool.SuppHeight  = this.numRefPlaneDist.Value;
                }

                if (key == Keys.F5)
                {
                    tool.ShowCursorInAllViews();
                }
                else
                {
                    if (tool.ChangeCursorStyle(key))
                    {
                        // Reloads the controls only when ChangeCursorStyle reports a change, so
                        // the option sets show the tool's new positions before the redraw.
                        this.UpdateDialogData(false);
                        tool.ShowCursorInAllViews();
                    }
                }
            }
            else
            {
                if (this._barNcBaseElement != null)
                {
                    this._barNcBaseElement.NcBaseProperties.CopyValuesFrom(barProperty);
                    this._barNcBaseElement.CreateBarNcBaseElementViewObject();
                }
            }
        }

        /// <summary>
        /// The early return sits inside the try, so with no BarNcBaseProperties in Data the base
        /// call at the end is skipped; any exception while taking the snapshot is swallowed.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            BarNcBaseProperties bar_prpt = this.Data as BarNcBaseProperties;
            try
            {
                if (bar_prpt == null)
                {
                    return;
                }


                if (bar_prpt != null)
                {
                    this._barNcBaseElement = bar_prpt.Parent as BarNcBaseElement;
                    if (this._barNcBaseElement != null)
                    {
                        this._barNcBaseProperties = this._barNcBaseElement.NcBaseProperties.Clone() as BarNcBaseProperties;
                    }
                }
            }
            catch
            {

            }
            base.OnInitDialogPage(sender, e);
        }

        protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {

            // Restores only when the result is not OK, both the element and the snapshot exist,
            // and no bar tool is active.
            if (e.Result != DialogResult.OK)
            {
                if (this._barNcBaseElement != null && this._barNcBaseProperties != null)
                {                    
                    if (this.BarEleTool == null)
                    {
                        BarNcBaseProperties bar_prpt = this.Data as BarNcBaseProperties;
                        if (bar_prpt != null)
                        {
                            // Order matters: the snapshot goes into Data first, the controls are
                            // reloaded from it, then Data is pushed to the element and the view is
                            // rebuilt.
                            bar_prpt.CopyValuesFrom(this._barNcBaseProperties);
                            this.UpdateDialogData(false);

                            this._barNcBaseElement.NcBaseProperties.CopyValuesFrom(bar_prpt);
                            this._barNcBaseElement.CreateBarNcBaseElementViewObject();
                        }
                    }                        
                }
            }
            base.OnFinishingDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Nested calls return NoAction while the flag is set; it is set only in the load
            // branch and cleared at the end of both branches.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.NoAction;

            BarNcBaseProperties    bar_prpt  = this.Data as BarNcBaseProperties;
            if (bar_prpt == null)
                return UpdateDialogDataResult.NoEntity;                        
                        
            UpdateDialogDataResult result;
            if (!updateDialogData)
            {
                this.updatingDialogData = true;
                // Without a tool there are no placement positions to show, so the option sets and
                // both buttons are hidden.
                if (this.BarEleTool == null)
                {
                    this.groupBoxPlacePoints.Visible  = false;
                    this.buttonCanting.Visible        = false;
                    this.buttonChangeRefSide.Visible  = false;
                }
                else
                {
                    BarToolBase barNcStructTool = this.BarEleTool as BarToolBase;
                    // Enum values are used directly as indices, so item order must match the
                    // enums: Begin and End list left, middle, right, and Height lists top, middle,
                    // bottom; for example index 1 maps to enum value 1.
                    this.ultraOptionSetBegin.CheckedIndex = (int)barNcStructTool.PlacePosBegin;
                    this.ultraOptionSetEnd.CheckedIndex   = (int)barNcStructTool.PlacePosEnd;
                    this.ultraOptionSetHeight.CheckedIndex = (int)barNcStructTool.PlacePosHeight;

                    //设置提示文本
                    if (Brivelin.CyCore.Application.ActiveViewMan is ViewManTopView)
                    {
                        this.lblRefPlaneDist.Text = AppResources.GetString("strRefPlaneDistB");

                    }
                    else
                    {
                        this.lblRefPlaneDist.Text = AppResources.GetString("strRefPlaneDistA");
                    }

                    // Without a reference plane the distance label and editor are hidden; this
                    // method never makes them visible again.
                    if (barNcStructTool.Referenceplane == null)
                    {
                        this.lblRefPlaneDist.Visible        = false;
                        this.numRefPlaneDist.Visible        = false;
                    }
                    else
                    {
                        this.numRefPlaneDist.Value = _RefPlaneDistTyp;
                    }
                }

                result = UpdateDialogDataResult.DataLoaded;
            }
            else
            {
                try
                {
                    if (this.BarEleTool != null)
                    {
                        BarToolBase barNcStructTool = this.BarEleTool as BarToolBase;
                        // Saves each option-set index both into the static fields and into the
                        // tool, cast to its enum.
                        _BeginPosTyp     = (ePlacePosTyp)this.ultraOptionSetBegin.CheckedIndex;
                        _EndPosTyp       = (ePlacePosTyp)this.ultraOptionSetEnd.CheckedIndex;
                        _HeightPosTyp    = (ePlacePosHeightTyp)this.ultraOptionSetHeight.CheckedIndex;
                        barNcStructTool.PlacePosBegin   = (ePlacePosTyp)this.ultraOptionSetBegin.CheckedIndex;
                        barNcStructTool.PlacePosEnd     = (ePlacePosTyp)this.ultraOptionSetEnd.CheckedIndex;
                        barNcStructTool.PlacePosHeight  = (ePlacePosHeightTyp)this.ultraOptionSetHeight.CheckedIndex;
                        
                    }

                    // Runs with or without a tool: it pushes the cross section and the distance
                    // and redraws, or updates the element when no tool exists.
                    this.DoKeyboardInput(Keys.F5);

                }
                catch (Exception ex)
                {
                    // Errors are only logged with their stack trace; the result is still
                    // DataSaved.
                    Logging.Log(this, ex.StackTrace, LoggingType.Error);
                }
                result = UpdateDialogDataResult.DataSaved;
            }
            this.updatingDialogData = false;
            return result;
        }


        #region EventHandlers



        private void buttonCanting_Click(object sender, EventArgs e)
        {
            // U goes to ChangeCursorStyle on the tool; with no tool the element is rebuilt
            // instead.
            DoKeyboardInput(Keys.U);
        }

        private void buttonChangeRefSide_Click(object sender, EventArgs e)
        {
            // W goes to ChangeCursorStyle the same way as the canting button.
            DoKeyboardInput(Keys.W);
        }



        public override void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivating(sender, psea);            
        }

        private void BarElePositionPage_InitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Passes true, so the control values are saved to the tool rather than loaded from it.
            this.UpdateDialogData(true);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container before the base page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Texts and layout come from resources; the distance editor is
        /// limited to -1000 to 1000 as a length, and its change events go to the base page
        /// handlers. The item order in each option set sets the index-to-enum mapping used in
        /// UpdateDialogData.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarElePositionPage));
            Infragistics.Win.ValueListItem valueListItem46 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem47 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem48 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem49 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem50 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem51 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem52 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem53 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem54 = new Infragistics.Win.ValueListItem();
            this.numRefPlaneDist = new Brivelin.CyGUI.Controls.NumericEditor();
            this.groupBoxPlacePoints = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBox_Begin = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSetBegin = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.groupBox_End = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSetEnd = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.groupBoxHeight = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSetHeight = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblRefPlaneDist = new System.Windows.Forms.Label();
            this.buttonChangeRefSide = new Infragistics.Win.Misc.UltraButton();
            this.buttonCanting = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.numRefPlaneDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPlacePoints)).BeginInit();
            this.groupBoxPlacePoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_Begin)).BeginInit();
            this.groupBox_Begin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_End)).BeginInit();
            this.groupBox_End.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxHeight)).BeginInit();
            this.groupBoxHeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.numRefPlaneDist.BackColor = System.Drawing.Color.Transparent;
            this.numRefPlaneDist.DecimalPlaces = -4;
            this.numRefPlaneDist.LabelWidth = 40;
            resources.ApplyResources(this.numRefPlaneDist, "numRefPlaneDist");
            this.numRefPlaneDist.MaxValue = 1000D;
            this.numRefPlaneDist.MinValue = -1000D;
            this.numRefPlaneDist.Name = "numRefPlaneDist";
            this.numRefPlaneDist.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numRefPlaneDist.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
            this.numRefPlaneDist.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);

            this.groupBoxPlacePoints.Controls.Add(this.groupBox_Begin);
            this.groupBoxPlacePoints.Controls.Add(this.groupBox_End);
            this.groupBoxPlacePoints.Controls.Add(this.groupBoxHeight);
            resources.ApplyResources(this.groupBoxPlacePoints, "groupBoxPlacePoints");
            this.groupBoxPlacePoints.Name = "groupBoxPlacePoints";

            this.groupBox_Begin.Controls.Add(this.ultraOptionSetBegin);
            resources.ApplyResources(this.groupBox_Begin, "groupBox_Begin");
            this.groupBox_Begin.Name = "groupBox_Begin";

            this.ultraOptionSetBegin.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem46.DataValue = "left";
            resources.ApplyResources(valueListItem46, "valueListItem46");
            valueListItem46.ForceApplyResources = "";
            valueListItem47.DataValue = "middle";
            resources.ApplyResources(valueListItem47, "valueListItem47");
            valueListItem47.ForceApplyResources = "";
            valueListItem48.DataValue = "right";
            resources.ApplyResources(valueListItem48, "valueListItem48");
            valueListItem48.ForceApplyResources = "";
            this.ultraOptionSetBegin.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem46,
            valueListItem47,
            valueListItem48});
            this.ultraOptionSetBegin.ItemSpacingVertical = 3;
            resources.ApplyResources(this.ultraOptionSetBegin, "ultraOptionSetBegin");
            this.ultraOptionSetBegin.Name = "ultraOptionSetBegin";

            this.groupBox_End.Controls.Add(this.ultraOptionSetEnd);
            resources.ApplyResources(this.groupBox_End, "groupBox_End");
            this.groupBox_End.Name = "groupBox_End";

            this.ultraOptionSetEnd.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem49.DataValue = "left";
            resources.ApplyResources(valueListItem49, "valueListItem49");
            valueListItem49.ForceApplyResources = "";
            valueListItem50.DataValue = "middle";
            resources.ApplyResources(valueListItem50, "valueListItem50");
            valueListItem50.ForceApplyResources = "";
            valueListItem51.DataValue = "right";
            resources.ApplyResources(valueListItem51, "valueListItem51");
            valueListItem51.ForceApplyResources = "";
            this.ultraOptionSetEnd.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem49,
            valueListItem50,
            valueListItem51});
            this.ultraOptionSetEnd.ItemSpacingVertical = 3;
            resources.ApplyResources(this.ultraOptionSetEnd, "ultraOptionSetEnd");
            this.ultraOptionSetEnd.Name = "ultraOptionSetEnd";

            this.groupBoxHeight.Controls.Add(this.ultraOptionSetHeight);
            resources.ApplyResources(this.groupBoxHeight, "groupBoxHeight");
            this.groupBoxHeight.Name = "groupBoxHeight";

            this.ultraOptionSetHeight.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem52.DataValue = "top";
            resources.ApplyResources(valueListItem52, "valueListItem52");
            valueListItem52.ForceApplyResources = "";
            valueListItem53.DataValue = "middle";
            resources.ApplyResources(valueListItem53, "valueListItem53");
            valueListItem53.ForceApplyResources = "";
            valueListItem54.DataValue = "bottom";
            resources.ApplyResources(valueListItem54, "valueListItem54");
            valueListItem54.ForceApplyResources = "";
            this.ultraOptionSetHeight.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem52,
            valueListItem53,
            valueListItem54});
            this.ultraOptionSetHeight.ItemSpacingVertical = 3;
            resources.ApplyResources(this.ultraOptionSetHeight, "ultraOptionSetHeight");
            this.ultraOptionSetHeight.Name = "ultraOptionSetHeight";

            resources.ApplyResources(this.lblRefPlaneDist, "lblRefPlaneDist");
            this.lblRefPlaneDist.Name = "lblRefPlaneDist";

            resources.ApplyResources(this.buttonChangeRefSide, "buttonChangeRefSide");
            this.buttonChangeRefSide.Name = "buttonChangeRefSide";
            this.buttonChangeRefSide.Click += new System.EventHandler(this.buttonChangeRefSide_Click);

            resources.ApplyResources(this.buttonCanting, "buttonCanting");
            this.buttonCanting.Name = "buttonCanting";
            this.buttonCanting.Click += new System.EventHandler(this.buttonCanting_Click);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numRefPlaneDist);
            this.Controls.Add(this.groupBoxPlacePoints);
            this.Controls.Add(this.lblRefPlaneDist);
            this.Controls.Add(this.buttonChangeRefSide);
            this.Controls.Add(this.buttonCanting);
            this.Name = "BarElePositionPage";
            ((System.ComponentModel.ISupportInitialize)(this.numRefPlaneDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPlacePoints)).EndInit();
            this.groupBoxPlacePoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_Begin)).EndInit();
            this.groupBox_Begin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_End)).EndInit();
            this.groupBox_End.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxHeight)).EndInit();
            this.groupBoxHeight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSetHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }//class end.
}//namespace end.
