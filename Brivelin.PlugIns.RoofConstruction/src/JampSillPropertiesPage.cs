/*
 * Shows a roof-construction dialog page where the user edits one roof section's jamb sill, jamb
 * wall and eaves dimensions over a dimensioned sketch. UpdateDialogData copies the section's first
 * crease and its JampSillProperties into the numeric editors, or writes thickness and wall
 * distance back. Most height editors write their own value through a JampSillProperties setter,
 * shift the inferior purlin's support height by the same change, and then notify the dialog. The
 * transfer-height combo lists the distinct heights of eaves, AUFSCHIEBLING and crease edges found
 * in the rebuilt roof surfaces. Choosing one moves the eaves height and the purlin support by the
 * difference.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConstruction
{


    public class JampSillPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Roof style passed to the constructor; InitCboTransferHeight reads its roof buffer, while
        /// the other members read the section through Data instead.
        /// </summary>
        private RoofStyleBaseProperties _roofStyle;
        /// <summary>
        /// Combo index last applied or set programmatically; cboTriangleHeight_SelectedValueChanged
        /// acts only when the selection differs from it.
        /// </summary>
        private int mItemIndex;
        private Infragistics.Win.Misc.UltraGroupBox grpJambWall;
        private Infragistics.Win.Misc.UltraGroupBox grpEaves;
        private System.Windows.Forms.Label lblJambWallDistance;
        private System.Windows.Forms.Label label2;
        private Brivelin.CyGUI.Controls.NumericEditor numJambWallDistance;
        private Infragistics.Win.Misc.UltraGroupBox grpJambSill;
        private System.Windows.Forms.Label lblEavesHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private Brivelin.CyGUI.Controls.NumericEditor numEavesHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numJambSillHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numJambSillHeightBE;
        private System.Windows.Forms.Label lblTransferHeight;
        private System.Windows.Forms.ComboBox cboTransferHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numParapetWallHeight;
        private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic;
        private Brivelin.CyGUI.Controls.NumericEditor numConstructionThickness;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components;

        #region construct.

        public JampSillPropertiesPage()
            : this(null, -1)
        {
        }

        public JampSillPropertiesPage(RoofStyleBaseProperties roofStyle, int sectionIndex)
            : this(roofStyle, sectionIndex, false)
        {
        }
        /// <summary>
        /// Roof polygons rebuilt by InitCboTransferHeight and scanned for edge heights.
        /// </summary>
        protected CyMath.Collections.Poly3List mSurfaces = new Poly3List();
        /// <summary>
        /// Unrounded edge heights, kept parallel to cboTransferHeight.Items so that a combo index
        /// is also an index into this list.
        /// </summary>
        private CyMath.Collections.DoubleCollection EaveslList = new DoubleCollection();
        /// <summary>
        /// Index into RoofSections; -1 when the parameterless constructor is used, which makes
        /// _roofSection resolve to null.
        /// </summary>
        private int _sectionIndex = -1;

        /// <summary>
        /// With preInitialize the controls are not built here; only the stored size and title are
        /// read from resources, and PostInitialize builds the page later.
        /// </summary>
        public JampSillPropertiesPage(RoofStyleBaseProperties roofStyle, int sectionIndex, bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                System.Resources.ResourceManager resources = new
                    System.Resources.ResourceManager(typeof(JampSillPropertiesPage));

                this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
                this.preInitText = resources.GetString("$this.Text");
            }
            else
            {
                this.InitializePage();
            }

            this._roofStyle = roofStyle;
            this._sectionIndex = sectionIndex;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region public method.

        /// <summary>
        /// With updateDialogData false the model is loaded into the editors and Loaded is returned;
        /// with true only construction thickness and jamb wall distance are written back and
        /// Changed is returned. The other heights are written by their own ValueChanged handlers.
        /// The updatingDialogData flag blocks re-entry: setting editor values here can raise
        /// handlers that call back into this method, and those nested calls return None.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (this.updatingDialogData == true)
            {
                return CyGUI.Base.UpdateDialogDataResult.None;
            }

            this.updatingDialogData = true;
            RoofStyleBaseProperties roofStyle = this.Data as RoofStyleBaseProperties;
            // The crease is fetched before the null check on jampSill, so the index must be valid
            // for the section to be found at all.
            RoofCrease roofCrease = roofStyle.RoofSections[this._sectionIndex].RoofCreases[0];
            JampSillProperties jampSill = roofStyle.RoofSections[this._sectionIndex].JampSillProps;
            if (jampSill == null)
            {
                // The flag is cleared before the early return; otherwise every later call would
                // return None.
                this.updatingDialogData = false;
                return CyGUI.Base.UpdateDialogDataResult.Error;
            }
            CyGUI.Base.UpdateDialogDataResult retValue;
            if (updateDialogData == false)
            {
                this.numConstructionThickness.Value = roofCrease.ConstructionThickness;
                this.numEavesHeight.Value = jampSill.GetEavesHeightTopCladding();
                this.numJambWallDistance.Value = jampSill.JambWallDistance;
                this.numParapetWallHeight.Value = jampSill.GetParapetWallHeight();
                this.numJambSillHeight.Value = jampSill.GetJambSillHeight();
                this.numJambSillHeightBE.Value = jampSill.GetJambSillHeightBE();
                this.InitCboTransferHeight();
                retValue = CyGUI.Base.UpdateDialogDataResult.Loaded;
            }
            else
            {
                roofCrease.ConstructionThickness = this.numConstructionThickness.Value;
                jampSill.JambWallDistance = this.numJambWallDistance.Value;
                retValue = CyGUI.Base.UpdateDialogDataResult.Changed;
            }

            this.updatingDialogData = false;
            return retValue;
        }

        #endregion

        #region private method.

        /// <summary>
        /// Builds the controls, sets the localized page title and loads the sketch picture from an
        /// embedded resource of the RoofConstruction assembly.
        /// </summary>
        private void InitializePage()
        {
            this.InitializeComponent();
            this.Text = ResourceHelper.GetString("JampSillPage");
            this.sketchStatic.Image = new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.JampsillFree.jpg");
        }

        /// <summary>
        /// Builds the three group boxes, the numeric editors and the sketch, and wires each
        /// editor's ValueChanged to its handler. numEavesHeight is wired to
        /// numParapetWallHeightBE_ValueChanged, which writes through SetEavesHeightTopCladding.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JampSillPropertiesPage));
            this.grpJambWall = new Infragistics.Win.Misc.UltraGroupBox();
            this.numParapetWallHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numJambWallDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.lblJambWallDistance = new System.Windows.Forms.Label();
            this.grpEaves = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblTransferHeight = new System.Windows.Forms.Label();
            this.cboTransferHeight = new System.Windows.Forms.ComboBox();
            this.numEavesHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblEavesHeight = new System.Windows.Forms.Label();
            this.grpJambSill = new Infragistics.Win.Misc.UltraGroupBox();
            this.numConstructionThickness = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label4 = new System.Windows.Forms.Label();
            this.numJambSillHeightBE = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numJambSillHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.sketchStatic = new Brivelin.CyGUI.Sketches.SketchStatic();
            ((System.ComponentModel.ISupportInitialize)(this.grpJambWall)).BeginInit();
            this.grpJambWall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numParapetWallHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambWallDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEaves)).BeginInit();
            this.grpEaves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEavesHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpJambSill)).BeginInit();
            this.grpJambSill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConstructionThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambSillHeightBE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambSillHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // grpJambWall
            //
            this.grpJambWall.Controls.Add(this.numParapetWallHeight);
            this.grpJambWall.Controls.Add(this.numJambWallDistance);
            this.grpJambWall.Controls.Add(this.label2);
            this.grpJambWall.Controls.Add(this.lblJambWallDistance);
            resources.ApplyResources(this.grpJambWall, "grpJambWall");
            this.grpJambWall.Name = "grpJambWall";
            //
            // numParapetWallHeight
            //
            this.numParapetWallHeight.BackColor = System.Drawing.Color.Transparent;
            this.numParapetWallHeight.DecimalPlaces = -4;
            resources.ApplyResources(this.numParapetWallHeight, "numParapetWallHeight");
            this.numParapetWallHeight.MaxValue = 1000;
            this.numParapetWallHeight.MinValue = -1000;
            this.numParapetWallHeight.Name = "numParapetWallHeight";
            this.numParapetWallHeight.Value = 0.15;
            this.numParapetWallHeight.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numParapetWallHeight.ValueChanged += new System.EventHandler(this.numParapetWallHeight_ValueChanged);
            //
            // numJambWallDistance
            //
            this.numJambWallDistance.BackColor = System.Drawing.Color.Transparent;
            this.numJambWallDistance.DecimalPlaces = -4;
            resources.ApplyResources(this.numJambWallDistance, "numJambWallDistance");
            this.numJambWallDistance.MaxValue = 1000;
            this.numJambWallDistance.MinValue = -1000;
            this.numJambWallDistance.Name = "numJambWallDistance";
            this.numJambWallDistance.Value = 0.15;
            this.numJambWallDistance.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numJambWallDistance.ValueChanged += new System.EventHandler(this.numJambWallDistance_ValueChanged);
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // lblJambWallDistance
            //
            resources.ApplyResources(this.lblJambWallDistance, "lblJampWallDistance");
            this.lblJambWallDistance.Name = "lblJampWallDistance";
            //
            // grpEaves
            //
            this.grpEaves.Controls.Add(this.lblTransferHeight);
            this.grpEaves.Controls.Add(this.cboTransferHeight);
            this.grpEaves.Controls.Add(this.numEavesHeight);
            this.grpEaves.Controls.Add(this.lblEavesHeight);
            resources.ApplyResources(this.grpEaves, "grpEaves");
            this.grpEaves.Name = "grpEaves";
            //
            // lblTransferHeight
            //
            resources.ApplyResources(this.lblTransferHeight, "lblTransferHeight");
            this.lblTransferHeight.Name = "lblTransferHeight";
            //
            // cboTransferHeight
            //
            resources.ApplyResources(this.cboTransferHeight, "cboTransferHeight");
            this.cboTransferHeight.Name = "cboTransferHeight";
            this.cboTransferHeight.SelectedIndexChanged += new System.EventHandler(this.numbox_SelectedIndexChanged);
            this.cboTransferHeight.Leave += new System.EventHandler(this.numbox_Leave_);
            this.cboTransferHeight.SelectedValueChanged += new System.EventHandler(this.cboTriangleHeight_SelectedValueChanged);
            //
            // numEavesHeight
            //
            this.numEavesHeight.BackColor = System.Drawing.Color.Transparent;
            this.numEavesHeight.DecimalPlaces = -4;
            resources.ApplyResources(this.numEavesHeight, "numEavesHeight");
            this.numEavesHeight.MaxValue = 1000;
            this.numEavesHeight.MinValue = -1000;
            this.numEavesHeight.Name = "numEavesHeight";
            this.numEavesHeight.Value = 0.15;
            this.numEavesHeight.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numEavesHeight.ValueChanged += new System.EventHandler(this.numParapetWallHeightBE_ValueChanged);
            //
            // lblEavesHeight
            //
            resources.ApplyResources(this.lblEavesHeight, "lblEavesHeight");
            this.lblEavesHeight.Name = "lblEavesHeight";
            //
            // grpJambSill
            //
            this.grpJambSill.Controls.Add(this.numConstructionThickness);
            this.grpJambSill.Controls.Add(this.label4);
            this.grpJambSill.Controls.Add(this.numJambSillHeightBE);
            this.grpJambSill.Controls.Add(this.numJambSillHeight);
            this.grpJambSill.Controls.Add(this.label1);
            this.grpJambSill.Controls.Add(this.label3);
            resources.ApplyResources(this.grpJambSill, "grpJambSill");
            this.grpJambSill.Name = "grpJambSill";
            //
            // numConstructionThickness
            //
            this.numConstructionThickness.BackColor = System.Drawing.Color.Transparent;
            this.numConstructionThickness.DecimalPlaces = -4;
            resources.ApplyResources(this.numConstructionThickness, "numConstructionThickness");
            this.numConstructionThickness.MaxValue = 1000;
            this.numConstructionThickness.MinValue = -1000;
            this.numConstructionThickness.Name = "numConstructionThickness";
            this.numConstructionThickness.Value = 0.15;
            this.numConstructionThickness.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numConstructionThickness.ValueChanged += new System.EventHandler(this.numThickness_ValueChanged);
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // numJambSillHeightBE
            //
            this.numJambSillHeightBE.BackColor = System.Drawing.Color.Transparent;
            this.numJambSillHeightBE.DecimalPlaces = -4;
            resources.ApplyResources(this.numJambSillHeightBE, "numJambSillHeightBE");
            this.numJambSillHeightBE.MaxValue = 1000;
            this.numJambSillHeightBE.MinValue = -1000;
            this.numJambSillHeightBE.Name = "numJambSillHeightBE";
            this.numJambSillHeightBE.Value = 0.15;
            this.numJambSillHeightBE.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numJambSillHeightBE.ValueChanged += new System.EventHandler(this.numJambSillHeightBE_ValueChanged);
            //
            // numJambSillHeight
            //
            this.numJambSillHeight.BackColor = System.Drawing.Color.Transparent;
            this.numJambSillHeight.DecimalPlaces = -4;
            resources.ApplyResources(this.numJambSillHeight, "numJambSillHeight");
            this.numJambSillHeight.MaxValue = 1000;
            this.numJambSillHeight.MinValue = -1000;
            this.numJambSillHeight.Name = "numJambSillHeight";
            this.numJambSillHeight.Value = 0.15;
            this.numJambSillHeight.ValueType = CyGUI.Controls.NumericValueType.Length;
            this.numJambSillHeight.ValueChanged += new System.EventHandler(this.numJambSillHeight_ValueChanged);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // sketchStatic
            //
            this.sketchStatic.BackColor = System.Drawing.Color.White;
            this.sketchStatic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.sketchStatic, "sketchStatic");
            this.sketchStatic.InitialImage = null;
            this.sketchStatic.Name = "sketchStatic";
            this.sketchStatic.TabStop = false;
            //
            // JampSillPropertiesPage
            //
            this.Controls.Add(this.sketchStatic);
            this.Controls.Add(this.grpJambSill);
            this.Controls.Add(this.grpEaves);
            this.Controls.Add(this.grpJambWall);
            this.Name = "JampSillPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.JampSillPropertiesPage_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.grpJambWall)).EndInit();
            this.grpJambWall.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numParapetWallHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambWallDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEaves)).EndInit();
            this.grpEaves.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numEavesHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpJambSill)).EndInit();
            this.grpJambSill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numConstructionThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambSillHeightBE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numJambSillHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Refills the transfer-height combo and EaveslList together from the rebuilt roof
        /// surfaces. The combo stays disabled unless at least two heights are found, so a roof with
        /// a single edge height offers no choice. Any exception is logged at debug level and leaves
        /// the combo in whatever state it had reached.
        /// </summary>
        private void InitCboTransferHeight()
        {
            try
            {
                this.cboTransferHeight.Enabled = false;
                this.cboTransferHeight.Items.Clear();
                this.EaveslList.Clear();
                // Reset before the cast so a style that is not a RoofShapeProperties yields an
                // empty surface list and an early return.
                this.mSurfaces = new Poly3List();

                RoofShapeProperties rr = this._roofStyle as RoofShapeProperties;

                if (rr != null)
                {
                    // Surfaces are rebuilt first so the edge heights match the current section
                    // values.
                    rr.TheRoofBuffer.RebuildSurfaces(false);
                    this.mSurfaces = rr.TheRoofBuffer.Roof.GetRoofPolygons();
                }
                if (this.mSurfaces.Count < 1)

                    return;
                string str = "";

                foreach (CyRoofSurface item in this.mSurfaces)
                {
                    foreach (Vector3 vert in item.Points)
                    {
                        // get the points of the Surface
                        CyRoofEdge CyRoofEd = (CyRoofEdge)vert;
                        // Vertices without edge info are skipped; only eaves, AUFSCHIEBLING and
                        // crease edges produce entries.
                        CyRoofEdgeInfo info = CyRoofEd.Info;
                        if (info != null)
                        {
                            switch (info.TypeID)
                            {
                                case (int)CyRoofEdgeInfo.RoofEdgeTypeID.Eaves:
                                    double key = CyRoofEd.z;
                                    key = Util.Round(key, 4);
                                    // Inside the switch, continue moves on to the next vertex of
                                    // the foreach. A height within 0.0001 of one already stored is
                                    // skipped, so an eaves vertex at 2.75 seen on two surfaces is
                                    // listed once.
                                    if (this.ValueExistingInList(key) == true)
                                        continue;
                                    // The raw z is stored while the displayed text uses the value
                                    // rounded to four places plus a localized suffix, for example
                                    // 2.75 followed by the eaves suffix.
                                    this.EaveslList.Add(CyRoofEd.z);
                                    //set string
                                    str = ResourceHelper.GetString("JampSill_cbo_eaves");
                                    this.cboTransferHeight.Items.Add(key + str);
                                    break;
                                case (int)CyRoofEdgeInfo.RoofEdgeTypeID.AUFSCHIEBLING:
                                    double Gablet = CyRoofEd.z;
                                    Gablet = Util.Round(Gablet, 4);
                                    if (this.ValueExistingInList(Gablet) == true)
                                        continue;
                                    this.EaveslList.Add(CyRoofEd.z);
                                    str = ResourceHelper.GetString("JampSill_cbo_aufschiebung");
                                    this.cboTransferHeight.Items.Add(Gablet + str);
                                    break;
                                case (int)CyRoofEdgeInfo.RoofEdgeTypeID.Crease:
                                    double crease = CyRoofEd.z;
                                    crease = Util.Round(crease, 4);
                                    if (this.ValueExistingInList(crease) == true)
                                        continue;
                                    this.EaveslList.Add(CyRoofEd.z);
                                    str = ResourceHelper.GetString("JampSill_cbo_crease");
                                    this.cboTransferHeight.Items.Add(crease + str);
                                    break;
                            }
                        }
                    }
                }
                if ((this.cboTransferHeight.Items.Count > 1) && (this.cboTransferHeight.Items[0] != null))
                {
                    // Falls back to the first entry when no listed height is within 0.0001 of the
                    // current eaves height.
                    this.mItemIndex = 0;
                    double h = this._roofSection.ParentSection.JampSillProps.GetEavesHeight();
                    for (int i = 0; i < this.EaveslList.Count; i++)
                    {
                        if (Util.Abs(this.EaveslList[i].Value - h) < 0.0001)
                        {
                            this.mItemIndex = i;
                            break;
                        }
                    }
                    // mItemIndex is set before SelectedIndex, so the selection-change handler sees
                    // no difference and does not treat this programmatic selection as a user edit.
                    this.cboTransferHeight.SelectedIndex = this.mItemIndex;
                    this.cboTransferHeight.Text = this.cboTransferHeight.Items[this.mItemIndex].ToString();
                    this.cboTransferHeight.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Debug);
            }
        }

        private double GetValueFromTheString(object str)
        {
            try
            {
                string strNm = str.ToString();
                int i = strNm.IndexOf(" ");
                int count = strNm.Length - i;
                strNm = strNm.Remove(i, count);
                return double.Parse(strNm);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Returns the unrounded height for a combo index, relying on EaveslList and the combo
        /// items being filled in the same order.
        /// </summary>
        private double GetValueFromCbo(int i)
        {

            return this.EaveslList[i].Value;
        }

        /// <summary>
        /// Linear scan comparing against the stored unrounded heights with a 0.0001 tolerance, so
        /// 2.75004 counts as already present when 2.75 is stored.
        /// </summary>
        private bool ValueExistingInList(double i)
        {
            foreach (DoubleObject item in this.EaveslList)
            {
                if (Util.Abs(item.Value - i) < 0.0001)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region property.

        /// <summary>
        /// Common section selected by the user.
        /// </summary>
        private RoofCrease _roofSection
        {
            // Resolves the first crease of the selected section from Data on each access. Any
            // exception, such as Data not being a RoofStyleBaseProperties or an index of -1, gives
            // null.
            get
            {
                try
                {
                    RoofStyleBaseProperties r = this.Data as RoofStyleBaseProperties;
                    return r.RoofSections[this._sectionIndex].RoofCreases[0];
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion

        #region events.

        private void numEavesHeight_ValueChanged(object sender, EventArgs e)
        {
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            if (this._roofSection != null)
            {
                double oldEavesHeight = this._roofSection.ParentSection.JampSillProps.SetEavesHeight(this.numEavesHeight.Value);
                if (!Util.NearEqual(oldEavesHeight, this._roofSection.Height))
                {
                    this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetEavesHeight(this.numEavesHeight.Value);

                    rt.StartFireUpdateDialog();
                   this.OnDialogPageChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Places each editor on the sketch at picture coordinates shifted 6 units up and left, so
        /// the eaves editor sits at (13, 218). It then reloads the editors if the displayed eaves
        /// height differs exactly from the model's value. Finally it highlights this section in the
        /// 3D preview, if there is one. Exceptions, including those from a null _roofSection, are
        /// only logged.
        /// </summary>
        private void JampSillPropertiesPage_Layout(object sender, LayoutEventArgs e)
        {
            try
            {
                #region set drawing position
                double offset = 6.0;

                this.sketchStatic.AddControl(this.numEavesHeight, new Vector2(19.0 - offset, 224.0 - offset), "ht");
                this.sketchStatic.AddControl(this.numJambSillHeight, new Vector2(296.0 - offset, 181.0 - offset), "ha"); 
                this.sketchStatic.AddControl(this.numJambSillHeightBE, new Vector2(224.0 - offset, 240.0 - offset), "hs");
                this.sketchStatic.AddControl(this.numJambWallDistance, new Vector2(157.0 - offset, 34.0 - offset), "a;aw");
                this.sketchStatic.AddControl(this.numParapetWallHeight, new Vector2(259.0 - offset, 218.0 - offset), "hk");
                this.sketchStatic.AddControl(this.numConstructionThickness, new Vector2(270.0 - offset, 62.0 - offset), "k");

                // CompareTo is an exact comparison, so any difference in the stored value triggers
                // a full reload through UpdateDialogData(false).
                if (this.numEavesHeight.Value.CompareTo(this._roofSection.ParentSection.JampSillProps.GetEavesHeight()) != 0)
                {
                    this.UpdateDialogData(false);
                }

                int idx = this._sectionIndex;

                RoofStyleBaseProperties mBuilder = this.Data as RoofStyleBaseProperties;

                if (mBuilder == null || mBuilder.Preview3D == null)

                    return;

                BaseRoof roofRim = mBuilder.Preview3D.Tag as BaseRoof;

                if (roofRim != null)
                {
                    roofRim.PreviewSetCurrentMaterial(idx);
                    RoofSection roofSection = mBuilder.RoofSections[idx];
                    ISceneNode node = roofRim.GetVisualizationObject();
                    mBuilder.SetRoofSectionTransparent(node, roofSection);
                    mBuilder.Preview3D.Redraw();
                }

                #endregion

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Debug);
            }
        }

        /// <summary>
        /// The setter returns the resulting crease height, and the purlin support moves by the same
        /// change. For an old height of 2.50 and a new one of 2.65, SuppHeight -= -0.15, which
        /// raises it by 0.15.
        /// </summary>
        private void numJambSillHeightBE_ValueChanged(object sender, EventArgs e)
        {
            double oldhs = this._roofSection.Height;
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetJambSillHeightBE(this.numJambSillHeightBE.Value);
            this._roofSection.ParentSection.InferiorPurlin.SuppHeight -= oldhs - this._roofSection.Height;
            rt.StartFireUpdateDialog();
            this.OnDialogPageChanged(this, e);
        }
        /// <summary>
        /// Same pattern as the jamb sill handlers: write through SetParapetWallHeight, then move
        /// the inferior purlin support by the change in crease height.
        /// </summary>
        private void numParapetWallHeight_ValueChanged(object sender, EventArgs e)
        {

            double oldhs = this._roofSection.Height;
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetParapetWallHeight(this.numParapetWallHeight.Value);
            this._roofSection.ParentSection.InferiorPurlin.SuppHeight -= oldhs - this._roofSection.Height;
            rt.StartFireUpdateDialog();
            this.OnDialogPageChanged(this, e);
        }

        /// <summary>
        /// Writes thickness through UpdateDialogData(true), which also writes the jamb wall
        /// distance editor's current value.
        /// </summary>
        private void numThickness_ValueChanged(object sender, EventArgs e)
        {
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            rt.StartFireUpdateDialog();
            this.UpdateDialogData(true);
            this.OnDialogPageChanged(this, e);
        }

        /// <summary>
        /// Writes through SetJambSillHeight and keeps the inferior purlin support at the same
        /// offset from the crease height.
        /// </summary>
        private void numJambSillHeight_ValueChanged(object sender, EventArgs e)
        {
            double oldhs = this._roofSection.Height;
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetJambSillHeight(this.numJambSillHeight.Value);
            this._roofSection.ParentSection.InferiorPurlin.SuppHeight -= oldhs - this._roofSection.Height;
            rt.StartFireUpdateDialog();
             this.OnDialogPageChanged(this, e);
        }

        /// <summary>
        /// Shares the write path of numThickness_ValueChanged, so construction thickness is written
        /// back as well.
        /// </summary>
        private void numJambWallDistance_ValueChanged(object sender, EventArgs e)
        {
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            rt.StartFireUpdateDialog();
            this.UpdateDialogData(true);
            this.OnDialogPageChanged(this, e);
        }

        /// <summary>
        /// Handles numEavesHeight edits, writing the value as the eaves height at the top of the
        /// cladding and shifting the purlin support by the change in crease height.
        /// </summary>
        private void numParapetWallHeightBE_ValueChanged(object sender, EventArgs e)
        {
            double oldhs = this._roofSection.Height;
            this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetEavesHeightTopCladding(this.numEavesHeight.Value);
            this._roofSection.ParentSection.InferiorPurlin.SuppHeight -= oldhs - this._roofSection.Height;
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            rt.StartFireUpdateDialog();
            this.OnDialogPageChanged(this, e);
        }

        private void numbox_Leave_(object sender, System.EventArgs e)
        {
 
        }

        private void numbox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Acts only on a real change of selection. With heights 2.75 and 5.10 and the eaves
        /// currently at 2.75, picking the second entry gives an offset of 2.35. Both the eaves
        /// editor value and the purlin support rise by 2.35, and the crease height takes the value
        /// returned by SetEavesHeight. Nothing is written while the combo is disabled, which is the
        /// case during InitCboTransferHeight.
        /// </summary>
        private void cboTriangleHeight_SelectedValueChanged(object sender, System.EventArgs e)
        {
            RoofStyleBaseProperties rt = this.Data as RoofStyleBaseProperties;
            if (this._roofSection != null && this.mItemIndex != this.cboTransferHeight.SelectedIndex)
            {
                this.mItemIndex = this.cboTransferHeight.SelectedIndex;
                double newValue = this.GetValueFromCbo(this.cboTransferHeight.SelectedIndex);
                double previous = this._roofSection.ParentSection.JampSillProps.GetEavesHeight();
                double offset = newValue - previous;
                if (this.cboTransferHeight.Enabled == true)
                {
                    this.numEavesHeight.Value = this.numEavesHeight.Value + offset;
                    this._roofSection.Height = this._roofSection.ParentSection.JampSillProps.SetEavesHeight(this.numEavesHeight.Value);
                    this._roofSection.ParentSection.InferiorPurlin.SuppHeight = this._roofSection.ParentSection.InferiorPurlin.SuppHeight + offset;
                    rt.StartFireUpdateDialog();
                    this.OnDialogPageChanged(this, e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Completes construction by building the controls after the base post-initialization, for
        /// pages created with preInitialize set.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializePage();
        }
    }
}
