/*
 * Builds the dialog's control tree and releases its components. A panel holds the profile preview
 * and a four-tab control. The tabs carry the purlin switch and type combo, the width and height
 * editors, the spacing sketch with its distance editors, and the two coupling editors. Text,
 * positions and sizes come from the form's resource file through ApplyResources. Change events go
 * to the handlers in the other part of the class.
 */
namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    public partial class HallPurlinsForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed pass (disposing true) releases the component container; the null
            // check skips it when the container was never assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form's release runs in both passes, whatever happened above.
            base.Dispose(disposing);
        }

        #region Windows-Formular-Designer-generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HallPurlinsForm));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.comboConsType = new Brivelin.CyGUI.Controls.ImageComboBox();
            this.numRoofDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbOffsetZ = new Infragistics.Win.Misc.UltraLabel();
            this.lbType = new Infragistics.Win.Misc.UltraLabel();
            this.ckWithHallPurlins = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
            this.numE = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numEcirca = new Brivelin.CyGUI.Controls.NumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.numNparts = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numE2 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numE1 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lbConnectionDist = new Infragistics.Win.Misc.UltraLabel();
            this.lbCoupleLeng = new Infragistics.Win.Misc.UltraLabel();
            this.numCoupelingJoinDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numCoupelingOverlapping = new Brivelin.CyGUI.Controls.NumericEditor();
            this.tabCommon = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel1 = new System.Windows.Forms.Panel();
            this.profilePreviewCrtl1 = new Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.ProfilePreviewCrtl();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWithHallPurlins)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEcirca)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNparts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE1)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoupelingJoinDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoupelingOverlapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCommon)).BeginInit();
            this.tabCommon.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.comboConsType);
            this.ultraTabPageControl1.Controls.Add(this.numRoofDistance);
            this.ultraTabPageControl1.Controls.Add(this.lbOffsetZ);
            this.ultraTabPageControl1.Controls.Add(this.lbType);
            this.ultraTabPageControl1.Controls.Add(this.ckWithHallPurlins);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // comboConsType
            // 
            this.comboConsType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboConsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboConsType, "comboConsType");
            this.comboConsType.Name = "comboConsType";
            this.comboConsType.SelectedIndexChanged += new System.EventHandler(this.comboConsType_SelectedIndexChanged);
            // 
            // numRoofDistance
            // 
            this.numRoofDistance.BackColor = System.Drawing.Color.Transparent;
            this.numRoofDistance.LabelWidth = 24;
            resources.ApplyResources(this.numRoofDistance, "numRoofDistance");
            this.numRoofDistance.Name = "numRoofDistance";
            this.numRoofDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numRoofDistance.ValueChanged += new System.EventHandler(this.numRoofDistance_ValueChanged);
            // 
            // lbOffsetZ
            // 
            resources.ApplyResources(this.lbOffsetZ, "lbOffsetZ");
            this.lbOffsetZ.Name = "lbOffsetZ";
            // 
            // lbType
            // 
            resources.ApplyResources(this.lbType, "lbType");
            this.lbType.Name = "lbType";
            // 
            // ckWithHallPurlins
            // 
            this.ckWithHallPurlins.BackColor = System.Drawing.Color.Transparent;
            this.ckWithHallPurlins.BackColorInternal = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ckWithHallPurlins, "ckWithHallPurlins");
            this.ckWithHallPurlins.Name = "ckWithHallPurlins";
            this.ckWithHallPurlins.CheckedChanged += new System.EventHandler(this.ckWithHallPurlins_CheckedChanged);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.grpDimensions);
            resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtWidth);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.LabelWidth = 24;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.edtHeight.ValueChanged += new System.EventHandler(this.edtHeight_ValueChanged);
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.LabelWidth = 24;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.edtWidth.ValueChanged += new System.EventHandler(this.edtWidth_ValueChanged);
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
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.sketchStatic1);
            this.ultraTabPageControl5.Controls.Add(this.numE);
            this.ultraTabPageControl5.Controls.Add(this.numEcirca);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel3);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel5);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel4);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl5.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl5.Controls.Add(this.numNparts);
            this.ultraTabPageControl5.Controls.Add(this.numE2);
            this.ultraTabPageControl5.Controls.Add(this.numE1);
            resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Paint += new System.Windows.Forms.PaintEventHandler(this.ultraTabPageControl3_Paint_1);
            // 
            // sketchStatic1
            // 
            this.sketchStatic1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.sketchStatic1, "sketchStatic1");
            this.sketchStatic1.Name = "sketchStatic1";
            this.sketchStatic1.TabStop = false;
            // 
            // numE
            // 
            this.numE.BackColor = System.Drawing.Color.Transparent;
            this.numE.LabelWidth = 24;
            resources.ApplyResources(this.numE, "numE");
            this.numE.Name = "numE";
            this.numE.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            // 
            // numEcirca
            // 
            this.numEcirca.BackColor = System.Drawing.Color.Transparent;
            this.numEcirca.LabelWidth = 24;
            resources.ApplyResources(this.numEcirca, "numEcirca");
            this.numEcirca.Name = "numEcirca";
            this.numEcirca.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numEcirca.ValueChanged += new System.EventHandler(this.numEcirca_ValueChanged);
            // 
            // ultraLabel3
            // 
            resources.ApplyResources(this.ultraLabel3, "ultraLabel3");
            this.ultraLabel3.Name = "ultraLabel3";
            // 
            // ultraLabel5
            // 
            resources.ApplyResources(this.ultraLabel5, "ultraLabel5");
            this.ultraLabel5.Name = "ultraLabel5";
            // 
            // ultraLabel4
            // 
            resources.ApplyResources(this.ultraLabel4, "ultraLabel4");
            this.ultraLabel4.Name = "ultraLabel4";
            // 
            // ultraLabel2
            // 
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // numNparts
            // 
            this.numNparts.BackColor = System.Drawing.Color.Transparent;
            this.numNparts.DecimalPlaces = 0;
            this.numNparts.LabelWidth = 24;
            resources.ApplyResources(this.numNparts, "numNparts");
            this.numNparts.Name = "numNparts";
            this.numNparts.ValueChanged += new System.EventHandler(this.numNparts_ValueChanged);
            // 
            // numE2
            // 
            this.numE2.BackColor = System.Drawing.Color.Transparent;
            this.numE2.LabelWidth = 24;
            resources.ApplyResources(this.numE2, "numE2");
            this.numE2.Name = "numE2";
            this.numE2.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numE2.ValueChanged += new System.EventHandler(this.numE2_ValueChanged);
            // 
            // numE1
            // 
            this.numE1.BackColor = System.Drawing.Color.Transparent;
            this.numE1.LabelWidth = 24;
            resources.ApplyResources(this.numE1, "numE1");
            this.numE1.Name = "numE1";
            this.numE1.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numE1.ValueChanged += new System.EventHandler(this.numE1_ValueChanged);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.lbConnectionDist);
            this.ultraTabPageControl6.Controls.Add(this.lbCoupleLeng);
            this.ultraTabPageControl6.Controls.Add(this.numCoupelingJoinDistance);
            this.ultraTabPageControl6.Controls.Add(this.numCoupelingOverlapping);
            resources.ApplyResources(this.ultraTabPageControl6, "ultraTabPageControl6");
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            // 
            // lbConnectionDist
            // 
            resources.ApplyResources(this.lbConnectionDist, "lbConnectionDist");
            this.lbConnectionDist.Name = "lbConnectionDist";
            // 
            // lbCoupleLeng
            // 
            resources.ApplyResources(this.lbCoupleLeng, "lbCoupleLeng");
            this.lbCoupleLeng.Name = "lbCoupleLeng";
            // 
            // numCoupelingJoinDistance
            // 
            this.numCoupelingJoinDistance.BackColor = System.Drawing.Color.Transparent;
            this.numCoupelingJoinDistance.LabelWidth = 24;
            resources.ApplyResources(this.numCoupelingJoinDistance, "numCoupelingJoinDistance");
            this.numCoupelingJoinDistance.Name = "numCoupelingJoinDistance";
            this.numCoupelingJoinDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numCoupelingJoinDistance.ValueChanged += new System.EventHandler(this.numCoupelingOverlapping_ValueChanged);
            this.numCoupelingJoinDistance.ValueChanging += new System.EventHandler(this.numCoupelingOverlapping_ValueChanged);
            // 
            // numCoupelingOverlapping
            // 
            this.numCoupelingOverlapping.BackColor = System.Drawing.Color.Transparent;
            this.numCoupelingOverlapping.LabelWidth = 24;
            resources.ApplyResources(this.numCoupelingOverlapping, "numCoupelingOverlapping");
            this.numCoupelingOverlapping.Name = "numCoupelingOverlapping";
            this.numCoupelingOverlapping.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveValue;
            this.numCoupelingOverlapping.ValueChanged += new System.EventHandler(this.numCoupelingOverlapping_ValueChanged);
            this.numCoupelingOverlapping.ValueChanging += new System.EventHandler(this.numCoupelingOverlapping_ValueChanged);
            // 
            // tabCommon
            // 
            resources.ApplyResources(this.tabCommon, "tabCommon");
            this.tabCommon.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabCommon.Controls.Add(this.ultraTabPageControl2);
            this.tabCommon.Controls.Add(this.ultraTabPageControl3);
            this.tabCommon.Controls.Add(this.ultraTabPageControl4);
            this.tabCommon.Controls.Add(this.ultraTabPageControl5);
            this.tabCommon.Controls.Add(this.ultraTabPageControl6);
            this.tabCommon.Controls.Add(this.ultraTabPageControl1);
            this.tabCommon.Name = "tabCommon";
            this.tabCommon.SharedControlsPage = this.ultraTabSharedControlsPage1;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.TabPage = this.ultraTabPageControl4;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            ultraTab3.TabPage = this.ultraTabPageControl5;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            ultraTab4.TabPage = this.ultraTabPageControl6;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab4.ForceApplyResources = "";
            this.tabCommon.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.tabCommon.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // ultraTabPageControl2
            // 
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // ultraTabPageControl3
            // 
            resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.Controls.Add(this.profilePreviewCrtl1);
            this.ultraPanel1.Controls.Add(this.tabCommon);
            resources.ApplyResources(this.ultraPanel1, "ultraPanel1");
            this.ultraPanel1.Name = "ultraPanel1";
            // 
            // profilePreviewCrtl1
            // 
            resources.ApplyResources(this.profilePreviewCrtl1, "profilePreviewCrtl1");
            this.profilePreviewCrtl1.BackColor = System.Drawing.Color.White;
            this.profilePreviewCrtl1.ForeColor = System.Drawing.Color.Black;
            this.profilePreviewCrtl1.Name = "profilePreviewCrtl1";
            // 
            // HallPurlinsForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "HallPurlinsForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ProfileForm_Load);
            this.ResizeEnd += new System.EventHandler(this.ProfileForm_ResizeEnd);
            this.ClientSizeChanged += new System.EventHandler(this.ProfileForm_ClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProfileForm_Paint);
            this.Controls.SetChildIndex(this.ultraPanel1, 0);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWithHallPurlins)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEcirca)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNparts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numE1)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoupelingJoinDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoupelingOverlapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCommon)).EndInit();
            this.tabCommon.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// These fields are filled by InitializeComponent; only pages 1, 4, 5 and 6 are bound to
        /// the four tabs, while pages 2 and 3 are merely added to the tab control.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.GroupBox grpDimensions;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
        private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        /// <summary>
        /// This one editor is placed on the sketch at three positions labelled "e" when the form
        /// loads.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numEcirca;
        private Brivelin.CyGUI.Controls.NumericEditor numCoupelingOverlapping;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Brivelin.CyGUI.Controls.NumericEditor numE;
        private Brivelin.CyGUI.Controls.NumericEditor numNparts;
        /// <summary>
        /// Both coupling editors route ValueChanged and ValueChanging to the same handler,
        /// numCoupelingOverlapping_ValueChanged.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numCoupelingJoinDistance;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ckWithHallPurlins;
        private Brivelin.CyGUI.Controls.NumericEditor numRoofDistance;
        private Infragistics.Win.Misc.UltraLabel lbOffsetZ;
        private Infragistics.Win.Misc.UltraLabel lbType;
        private Brivelin.CyGUI.Controls.NumericEditor numE2;
        private Brivelin.CyGUI.Controls.NumericEditor numE1;
        /// <summary>
        /// Its image is the spacing bitmap set in the constructor; CallHallPurlinDialog disposes
        /// that image after the form is disposed.
        /// </summary>
        private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic1;
        private Brivelin.CyGUI.Controls.ImageComboBox comboConsType;
        private Infragistics.Win.Misc.UltraLabel lbConnectionDist;
        private Infragistics.Win.Misc.UltraLabel lbCoupleLeng;

        /// <summary>
        /// Gets its ProfileDrawManager and first drawing in ProfileForm_Load; every later edit
        /// redraws it.
        /// </summary>
        private Preview.ProfilePreviewCrtl profilePreviewCrtl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabCommon;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Panel ultraPanel1;
    }
}
