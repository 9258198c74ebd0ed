/*
 * Presents a dialog page for a roof style's rafter end cuts. UpdateDialogData either loads the
 * default crease's rafter properties into radio buttons and numeric editors, or reads the controls
 * back and writes separate clones to the default crease and to every crease of every roof section.
 * After either direction the page redraws a preview: CreateRafterPoly builds the rafter outline
 * for a crease, and UpdatePreview fills that outline and adds length or angle dimensions. The
 * _properties field holds the working copy between these steps, and the updatingDialogData flag
 * turns nested calls into no-ops.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Sketches;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;

    /// <summary>
    /// ị
    /// </summary>
    public partial class RafterPage : CyUserDialogPage
    {
        /// <summary>
    	/// ị
    	/// </summary>
		private Infragistics.Win.Misc.UltraGroupBox grpRafter;

        /// <summary>
        /// ị
        /// </summary>
		private Infragistics.Win.Misc.UltraGroupBox grpDetails;

        /// <summary>
        /// ị
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// ị
        /// </summary>
        private NumericEditor numAngle;

        /// <summary>
        /// ị
        /// </summary>
        private NumericEditor numSectionLength;

        /// <summary>
        /// ị
        /// </summary>
        private CheckBox chkSectionTwo;

        /// <summary>
        /// ị
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpSectionTwo;

        /// <summary>
        /// ị
        /// </summary>
        private RadioButton optSectionAngle;

        /// <summary>
        /// ị
        /// </summary>
        private NumericEditor numSectionAngle;

        /// <summary>
        /// ị
        /// </summary>
        private RadioButton optsectTwoHoriz;

        /// <summary>
        /// ị
        /// </summary>
        private RadioButton optAngle; 

		/// <summary>
		/// ị
		/// </summary>
		private RadioButton optHorizontal;

        /// <summary>
        /// ị
        /// </summary>
        private RadioButton optRightAngled;

        /// <summary>
        /// ị
        /// </summary>
        private RadioButton optVertical; 

        /// <summary>
        /// ị
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// ị
        /// </summary>
        private Label lblMinorAngleLine;

        /// <summary>
        /// ị
        /// </summary>
        private SketchDynamic sketchDynamic;

        /// <summary>
        /// ị
        /// </summary>
        private RafterProperties _properties = new RafterProperties();

        #region Constructors
        /// <summary>
        /// ị
        /// </summary>
        public RafterPage()
            : this(false)
        {

        }

        /// <summary>
        /// ị
        /// </summary>
        /// <param name="preInitialize"></param>
        public RafterPage(bool preInitialize)
        {
            // When pre-initializing, only the page size and title are read from the resources and
            // no controls are built. PostInitialize builds them later, so no control field may be
            // touched before then.
            if (preInitialize)
            {
                this.preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RafterPage));
                // These are the same "$this" keys that ApplyResources uses for the page in
                // InitializeComponent, so the page reports its final size and title before its
                // controls exist.
                this.preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
                this.preInitText = resources.GetString("$this.Text");
                return;
            }

            // Without pre-initialization the controls are created at once.
            this.InitializePage();
        }
        #endregion

        /// <summary>
        /// ị
        /// </summary>
        /// <param name="disposing"> ị</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer, and is
            // skipped while it is still null.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// ị
        /// </summary>
        /// <param name="updateDialogData">ị</param>
        /// <returns></returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A nested call made while an update is running returns Ok without touching any data.
            // For that reason the flag must be cleared on every exit path, as is done before each
            // return below.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Ok;
            }
            updatingDialogData = true;

            RoofStyleBaseProperties roofStyle = Data as RoofStyleBaseProperties;
            // Without RoofStyleBaseProperties data there is nothing to edit. The flag is reset
            // before returning Cancel so that later calls are not blocked.
            if (roofStyle == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Cancel;
            }

            UpdateDialogDataResult res;
            bool styleModified = false;
            // false means data flows to the controls. The default crease's rafter is cloned into
            // _properties, so edits leave the style untouched until the read-back branch assigns
            // new clones.
            if (!updateDialogData)
            {
                // dialog data
                RoofCrease crease = roofStyle.DefaultCrease;
                _properties = (RafterProperties)crease.Rafter.Clone();

                // init angles etc.
                switch (_properties.CutType1)
                {
                    // A cut type outside these four, such as eRafter_cutNone, checks no button,
                    // and the buttons keep whatever state they already had (horizontal after
                    // InitializeComponent).
                    case eRafterCutType.eRafter_cutAngle:
                        optAngle.Checked = true;
                        break;
                    case eRafterCutType.eRafter_cutHorizontal:
                        optHorizontal.Checked = true;
                        break;
                    case eRafterCutType.eRafter_cutRightAngled:
                        optRightAngled.Checked = true;
                        break;
                    case eRafterCutType.eRafter_cutVertical:
                        optVertical.Checked = true;
                        break;
                }
                // The second-cut group has no right-angled option: a right-angled second cut is
                // shown as the angled one, which the crease builds the same way (from CutAngle2).
                switch (_properties.CutType2)
                {
                    // With no second cut, the check box is cleared and its group disabled. The
                    // group's radio buttons keep their earlier state.
                    case eRafterCutType.eRafter_cutNone:
                        chkSectionTwo.Checked = false;
                        grpSectionTwo.Enabled = false;
                        break;
                    case eRafterCutType.eRafter_cutHorizontal:
                        chkSectionTwo.Checked = true;
                        optsectTwoHoriz.Checked = true;
                        break;
                    case eRafterCutType.eRafter_cutSectionAngle:
                        chkSectionTwo.Checked = true;
                        optSectionAngle.Checked = true;
                        break;
                    case eRafterCutType.eRafter_cutRightAngled:
                        chkSectionTwo.Checked = true;
                        optSectionAngle.Checked = true;
                        break;
                }

                // The two angles and the head distance are copied whatever the cut types are, so
                // their values survive switching between options.
                numAngle.Value = _properties.CutAngle1;
                numSectionAngle.Value = _properties.CutAngle2;
                numSectionLength.Value = _properties.HeadDistance;

                // Enabled states follow the check states just set; for example, numAngle is
                // enabled only when optAngle is checked.
                ChangeEnabledStates();
                res = UpdateDialogDataResult.DialogChanged;
            }
            else
            {
                // Enabled states are recomputed before reading because ReadCutType2 treats a
                // disabled second-cut group as having no second cut.
                ChangeEnabledStates();
                // read data
                _properties.CutType1 = ReadCutType1();
                // A horizontal first cut allows no second cut, so CutType2 is forced to none and
                // the check box and group are cleared to match. For example, switching from
                // vertical with a horizontal second cut to horizontal drops that second cut.
                if (_properties.CutType1 == eRafterCutType.eRafter_cutHorizontal)
                {
                    _properties.CutType2 = eRafterCutType.eRafter_cutNone;
                    chkSectionTwo.Checked = false;
                    grpSectionTwo.Enabled = false;
                }
                else
                {
                    _properties.CutType2 = ReadCutType2();
                }
                // All three numbers are stored even when their editors are disabled, so they are
                // kept for later.
                _properties.CutAngle1 = numAngle.Value;
                _properties.CutAngle2 = numSectionAngle.Value;
                _properties.HeadDistance = numSectionLength.Value;
                // Apply rafter props to default crease and all existing section creases
                roofStyle.DefaultCrease.Rafter = (RafterProperties)_properties.Clone();
                // The preview is drawn from the default crease's new clone. Setting styleModified
                // skips the second redraw further down.
                UpdatePreview(roofStyle.DefaultCrease, roofStyle.DefaultCrease.Rafter);
                styleModified = true;
                // update all section creases
                foreach (RoofSection section in roofStyle.RoofSections)
                {
                    foreach (RoofCrease crease in section.RoofCreases)
                    {
                        // Each crease gets its own clone, so a later change to one crease's rafter
                        // alters neither the other creases nor _properties.
                        crease.Rafter = (RafterProperties)_properties.Clone();
                    }
                }
                res = UpdateDialogDataResult.DataChanged;
            }

            // The load path has not redrawn yet, so the preview is built here from the default
            // crease.
            if (!styleModified)
            {
                // update Rafter Propertis Preview
                UpdatePreview(roofStyle.DefaultCrease, roofStyle.DefaultCrease.Rafter);
            }

            // Cleared before returning so that the next call runs normally.
            updatingDialogData = false;
            return res;
        }

        /// <summary>
        /// ị
        /// </summary>
        void ChangeEnabledStates()
        {
            // Each editor follows its selector: the first-cut angle needs optAngle, and the
            // section angle needs optSectionAngle.
            numAngle.Enabled = optAngle.Checked;
            grpSectionTwo.Enabled = chkSectionTwo.Checked;
            numSectionAngle.Enabled = optSectionAngle.Checked;
            // The group's final Enabled value also requires the check box itself to be enabled, so
            // a disabled check box disables the group even while it is checked.
            grpSectionTwo.Enabled = (chkSectionTwo.Enabled && chkSectionTwo.Checked) ? true : false;
        }

        /// <summary>
        /// Maps the first-cut radio buttons to a cut type, testing vertical, horizontal, angle and
        /// right-angled in that order. It returns eRafter_cutNone when none is checked.
        /// </summary>
        private eRafterCutType ReadCutType1()
        {
            if (optVertical.Checked)
            {
                return eRafterCutType.eRafter_cutVertical;
            }
            if (optHorizontal.Checked)
            {
                return eRafterCutType.eRafter_cutHorizontal;
            }
            if (optAngle.Checked)
            {
                return eRafterCutType.eRafter_cutAngle;
            }
            if (optRightAngled.Checked)
            {
                return eRafterCutType.eRafter_cutRightAngled;
            }
            return eRafterCutType.eRafter_cutNone;
        }

        /// <summary>
        /// Returns eRafter_cutNone when the second-cut group is disabled or its check box is
        /// cleared. Otherwise the group's horizontal button gives horizontal and its angle button
        /// gives section-angle, with optRightAngled tested last.
        /// </summary>
        private eRafterCutType ReadCutType2()
        {
            if (grpSectionTwo.Enabled == false || chkSectionTwo.Checked == false)
            {
                return eRafterCutType.eRafter_cutNone;
            }
            if (optsectTwoHoriz.Checked)
            {
                return eRafterCutType.eRafter_cutHorizontal;
            }
            if (optSectionAngle.Checked)
            {
                return eRafterCutType.eRafter_cutSectionAngle;
            }
            if (optRightAngled.Checked)
            {
                return eRafterCutType.eRafter_cutRightAngled;
            }
            return eRafterCutType.eRafter_cutNone;
        }

		/// <summary>
		/// }|V炘Ƀ}lR[hڂȂł
		/// hRedTuhꀱŕύXȂł
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RafterPage));
            this.grpRafter = new Infragistics.Win.Misc.UltraGroupBox();
            this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.optAngle = new System.Windows.Forms.RadioButton();
            this.optHorizontal = new System.Windows.Forms.RadioButton();
            this.optRightAngled = new System.Windows.Forms.RadioButton();
            this.optVertical = new System.Windows.Forms.RadioButton();
            this.chkSectionTwo = new System.Windows.Forms.CheckBox();
            this.grpSectionTwo = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMinorAngleLine = new System.Windows.Forms.Label();
            this.numSectionLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.numSectionAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.optSectionAngle = new System.Windows.Forms.RadioButton();
            this.optsectTwoHoriz = new System.Windows.Forms.RadioButton();
            this.grpDetails = new Infragistics.Win.Misc.UltraGroupBox();
            this.sketchDynamic = new Brivelin.CyGUI.Sketches.SketchDynamic();
            ((System.ComponentModel.ISupportInitialize)(this.grpRafter)).BeginInit();
            this.grpRafter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSectionTwo)).BeginInit();
            this.grpSectionTwo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSectionLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDetails)).BeginInit();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRafter
            // 
            this.grpRafter.Controls.Add(this.numAngle);
            this.grpRafter.Controls.Add(this.optAngle);
            this.grpRafter.Controls.Add(this.optHorizontal);
            this.grpRafter.Controls.Add(this.optRightAngled);
            this.grpRafter.Controls.Add(this.optVertical);
            this.grpRafter.Controls.Add(this.chkSectionTwo);
            this.grpRafter.Controls.Add(this.grpSectionTwo);
            this.grpRafter.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.grpRafter, "grpRafter");
            this.grpRafter.Name = "grpRafter";
            // 
            // numAngle
            // 
            this.numAngle.BackColor = System.Drawing.Color.Transparent;
            this.numAngle.DecimalPlaces = -4;
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.MaxValue = 360;
            this.numAngle.MinValue = -360;
            this.numAngle.Name = "numAngle";
            this.numAngle.Value = 0.7853500001100001;
            this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            // 
            // optAngle
            // 
            resources.ApplyResources(this.optAngle, "optAngle");
            this.optAngle.Name = "optAngle";
            // 
            // optHorizontal
            // 
            this.optHorizontal.Checked = true;
            resources.ApplyResources(this.optHorizontal, "optHorizontal");
            this.optHorizontal.Name = "optHorizontal";
            this.optHorizontal.TabStop = true;
            // 
            // optRightAngled
            // 
            resources.ApplyResources(this.optRightAngled, "optRightAngled");
            this.optRightAngled.Name = "optRightAngled";
            // 
            // optVertical
            // 
            resources.ApplyResources(this.optVertical, "optVertical");
            this.optVertical.Name = "optVertical";
            // 
            // chkSectionTwo
            // 
            this.chkSectionTwo.Checked = true;
            this.chkSectionTwo.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkSectionTwo, "chkSectionTwo");
            this.chkSectionTwo.Name = "chkSectionTwo";
            // 
            // grpSectionTwo
            // 
            this.grpSectionTwo.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.grpSectionTwo.Controls.Add(this.lblMinorAngleLine);
            this.grpSectionTwo.Controls.Add(this.numSectionLength);
            this.grpSectionTwo.Controls.Add(this.label1);
            this.grpSectionTwo.Controls.Add(this.numSectionAngle);
            this.grpSectionTwo.Controls.Add(this.optSectionAngle);
            this.grpSectionTwo.Controls.Add(this.optsectTwoHoriz);
            resources.ApplyResources(this.grpSectionTwo, "grpSectionTwo");
            this.grpSectionTwo.Name = "grpSectionTwo";
            // 
            // lblMinorAngleLine
            // 
            this.lblMinorAngleLine.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.lblMinorAngleLine, "label2");
            this.lblMinorAngleLine.Name = "label2";
            // 
            // numSectionLength
            // 
            this.numSectionLength.BackColor = System.Drawing.Color.Transparent;
            this.numSectionLength.DecimalPlaces = -4;
            resources.ApplyResources(this.numSectionLength, "numSectionLength");
            this.numSectionLength.MaxValue = 1;
            this.numSectionLength.MinValue = -1;
            this.numSectionLength.Name = "numSectionLength";
            this.numSectionLength.Value = 1;
            this.numSectionLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numSectionAngle
            // 
            this.numSectionAngle.BackColor = System.Drawing.Color.Transparent;
            this.numSectionAngle.DecimalPlaces = -4;
            resources.ApplyResources(this.numSectionAngle, "numSectionAngle");
            this.numSectionAngle.MaxValue = 360;
            this.numSectionAngle.MinValue = -360;
            this.numSectionAngle.Name = "numSectionAngle";
            this.numSectionAngle.Value = 0.7853500001100001;
            this.numSectionAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            // 
            // optSectionAngle
            // 
            resources.ApplyResources(this.optSectionAngle, "optSectionAngle");
            this.optSectionAngle.Name = "optSectionAngle";
            // 
            // optsectTwoHoriz
            // 
            this.optsectTwoHoriz.Checked = true;
            resources.ApplyResources(this.optsectTwoHoriz, "optsectTwoHoriz");
            this.optsectTwoHoriz.Name = "optsectTwoHoriz";
            this.optsectTwoHoriz.TabStop = true;
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.sketchDynamic);
            resources.ApplyResources(this.grpDetails, "grpDetails");
            this.grpDetails.Name = "grpDetails";
            // 
            // sketchDynamic
            // 
            resources.ApplyResources(this.sketchDynamic, "sketchDynamic");
            this.sketchDynamic.BackColor = System.Drawing.Color.White;
            this.sketchDynamic.DecimalPlaces = 3;
            this.sketchDynamic.Name = "sketchDynamic";
            this.sketchDynamic.VirtualSize = new System.Drawing.Size(302, 172);
            this.sketchDynamic.WorldHeight = 1;
            this.sketchDynamic.WorldOrigin = null;
            this.sketchDynamic.WorldWidth = 1;
            // 
            // RafterPage
            // 
            this.Controls.Add(this.grpRafter);
            this.Controls.Add(this.grpDetails);
            resources.ApplyResources(this, "$this");
            this.Name = "RafterPage";
            ((System.ComponentModel.ISupportInitialize)(this.grpRafter)).EndInit();
            this.grpRafter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSectionTwo)).EndInit();
            this.grpSectionTwo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSectionLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDetails)).EndInit();
            this.grpDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #region Preview

        /// <summary>
        /// ị
        /// </summary>
        /// <param name="crease"></param>
        /// <param name="props"></param>
        void UpdatePreview(RoofCrease crease, RafterProperties props)
        {
            // The sketch is rebuilt from scratch on every call, so old outlines and dimensions do
            // not pile up.
            sketchDynamic.ItemList.Clear();
            Poly2 poly = new Poly2();
            // CreateRafterPoly returns false for verge creases, so their two-point line is not
            // drawn as a filled polygon, although the dimensions below still read its points.
            if (CreateRafterPoly(poly, 0, crease, props))
            {
                if (poly != null && poly.PointCount > 0)
                {
                    SketchPolygon cpolygon = new SketchPolygon(sketchDynamic, poly);
                    cpolygon.Filling.Image = ResourceHelper.LoadBitmap("Sparren.bmp");
                    cpolygon.LineProps.LineColor = Color.Black;
                    cpolygon.Filling.FillColor = Color.Gold;
                    cpolygon.Filling.BackColor = Color.Gold;
                    cpolygon.LineProps.Width = 1;
                    sketchDynamic.AddPrimitive(cpolygon);
                }
            }

            SketchMeasureAngle angle = null;
            SketchMeasureLength length = null;
            // Dimensions read poly[0], poly[1] and poly[2]; the second-cut dimensions need a third
            // point, which a verge outline lacks.
            switch (props.CutType1)
            {
                case eRafterCutType.eRafter_cutRightAngled:
                    // The first-cut angle is dimensioned only when there is no second cut.
                    if (props.CutType2 == eRafterCutType.eRafter_cutNone)
                    {
                        // The right-angled cut lies at pitch minus 90 degrees; for a 30 degree
                        // pitch that is -60 degrees, converted back to radians for the dimension.
                        // CreateRafterPoly uses the same angle.
                        double Angle = Util.RadiansToDegrees(crease.Pitch) - 90;
                        angle = new SketchMeasureAngle(sketchDynamic, poly[0], Util.DegreesToRadians(Angle));
                        sketchDynamic.AddPrimitive(angle, sketchDynamic);
                    }
                    break;
                case eRafterCutType.eRafter_cutVertical:
                    // Vertical and horizontal first cuts are dimensioned along poly[0] to poly[1],
                    // the first cut face, with the same offset as the other length dimensions.
                    length = new SketchMeasureLength(sketchDynamic, new Line2(poly[0], poly[1]), 25);
                    sketchDynamic.AddPrimitive(length, sketchDynamic);
                    break;
                case eRafterCutType.eRafter_cutHorizontal:
                    length = new SketchMeasureLength(sketchDynamic, new Line2(poly[0], poly[1]), 25);
                    sketchDynamic.AddPrimitive(length, sketchDynamic);
                    break;
                case eRafterCutType.eRafter_cutAngle:
                    if (props.CutType2 == eRafterCutType.eRafter_cutNone)
                    {
                        // CutAngle1 is negated to match the cut line, which CreateRafterPoly also
                        // builds at minus CutAngle1.
                        angle = new SketchMeasureAngle(sketchDynamic, poly[0], -props.CutAngle1);
                        sketchDynamic.AddPrimitive(angle, sketchDynamic);
                    }
                    break;
            }
            switch (props.CutType2)
            {
                case eRafterCutType.eRafter_cutHorizontal:
                    // The second-cut edge poly[1] to poly[2] is measured only when a third point
                    // exists. A horizontal first cut never has a second cut.
                    if (props.CutType1 != eRafterCutType.eRafter_cutHorizontal && poly.PointCount > 2)
                    {
                        length = new SketchMeasureLength(sketchDynamic, new Line2(poly[1], poly[2]), 25);
                        sketchDynamic.AddPrimitive(length, sketchDynamic);
                    }
                    break;
                case eRafterCutType.eRafter_cutSectionAngle:
                    if (poly.PointCount > 2)
                    {
                        length = new SketchMeasureLength(sketchDynamic, new Line2(poly[1], poly[2]), 25);
                        sketchDynamic.AddPrimitive(length, sketchDynamic);
                    }
                    break;
                case eRafterCutType.eRafter_cutNone:
                    break;
            }

            // Zooms so the whole rebuilt drawing fits the view.
            sketchDynamic.ZoomAll(50);
        }

        /// <summary>
        /// Builds the rafter end outline in a local frame where the roof line starts at the origin
        /// and rises at the crease pitch. Point 0 is where the roof line meets the vertical at
        /// minus the overhang, followed by the first-cut end, an optional second-cut point,
        /// optional purlin-notch points, and finally the purlin-line and roof-line hits on a
        /// vertical ridge cut. It returns false for verge creases after adding two points and true
        /// otherwise, and it also sets crease.RafterRidgeType.
        /// </summary>
        public bool CreateRafterPoly(Poly2 poly, double deltaOverhang, RoofCrease crease, RafterProperties props)
        {
            double x = 0.0;
            double y = 0.0;
            // A verge crease gets only a vertical segment at minus the projection, from y 0.5 to
            // 4.0, tagged with the crease; for example, a projection of 0.3 gives (-0.3, 0.5) and
            // (-0.3, 4.0).
            if (crease.IsVerge)
            {
                poly.Points.Add(new Vector2(x - crease.Projection, 0.5));
                poly.Points.Add(new Vector2(x - crease.Projection, 4.0));
                poly.Points[0].Tag = crease;
                return false;
            }

            // This value is used to drop the purlin line by Height divided by the cosine of the
            // pitch; at a 45 degree pitch and a height of 0.2 that is about 0.283.
            double sinPitch = Util.Cos(crease.Pitch);

            double angle = 90;
            double otherAngle = 0.0;
            // The first-cut length has a floor of 0.01, so p2 never coincides with point 0.
            double headDist = 0.01;
            if (crease.Rafter.HeadDistance > 0.01)
                headDist = crease.Rafter.HeadDistance;

            // The cut types come from props, while HeadDistance, Height and both cut angles come
            // from crease.Rafter; UpdatePreview passes the crease's own Rafter as props. The
            // result is the first-cut direction in degrees: vertical -90, horizontal 0,
            // right-angled pitch minus 90, angled minus CutAngle1, and 90 for any other type.
            switch (props.CutType1)
            {
                case eRafterCutType.eRafter_cutRightAngled:
                    angle = Util.RadiansToDegrees(crease.Pitch) - 90;
                    break;
                case eRafterCutType.eRafter_cutVertical:
                    angle = -90;
                    break;
                case eRafterCutType.eRafter_cutHorizontal:
                    angle = 0.0;
                    break;
                case eRafterCutType.eRafter_cutAngle:
                    angle = -Util.RadiansToDegrees(crease.Rafter.CutAngle1);
                    break;
            }

            // count is how many entries of points are filled. The array holds eight, and this
            // method adds at most seven.
            long count = 0;

            Line2 roof = new Line2();
            Line2 roofPurlin = new Line2();
            Line2 rafter = new Line2();
            Line2 cut1 = new Line2();
            Vector2[] points = new Vector2[8];



            // roof
            roof.p1.x = x;
            roof.p1.y = y;
            // The roof line starts at the origin and runs along the pitch; a 30 degree pitch puts
            // its second end at about (86.6, 50).
            roof.p2.x = roof.p1.x + 100.0 * Util.Cos(crease.Pitch);
            roof.p2.y = roof.p1.y + 100.0 * Util.Sin(crease.Pitch);

            // purlin
            roofPurlin.p1.x = x;
            // The purlin line runs parallel to the roof line, lowered by the vertical depth of a
            // rafter of height Height.
            roofPurlin.p1.y = y - crease.Rafter.Height / sinPitch;
            roofPurlin.p2.x = roofPurlin.p1.x + 100.0 * Util.Cos(crease.Pitch);
            roofPurlin.p2.y = roofPurlin.p1.y + 100.0 * Util.Sin(crease.Pitch);

            Vector2 p1 = new Vector2();

            // Point 0 lies on the roof line where x equals minus (Overhang + deltaOverhang); the
            // line from (X,1) to (X,0) only supplies the vertical direction. For example, an
            // overhang of 0.5 at 30 degrees gives about (-0.5, -0.289).
            double X = x - crease.Overhang - deltaOverhang;
            roof.IntersectLine(new Line2(X, 1, X, 0), p1);
            points[0] = new Vector2(p1);
            count++;
            Vector2 p2 = new Vector2();
            // p2 is the end of the first cut, headDist away from point 0 in the cut direction. The
            // rafter line through both is used when no second cut is built.
            p2.x = points[0].x + headDist * Util.Cos(Util.DegreesToRadians(angle));
            p2.y = points[0].y + headDist * Util.Sin(Util.DegreesToRadians(angle));
            rafter = new Line2(new Vector2(points[0]), new Vector2(p2));

            // A notch for the inferior purlin is added only for the first crease of its section,
            // only with the purlin on the vertical right, and only when the rafter is deeper than
            // the purlin's plumb distance by more than 0.0001.
            TemplatePurlin purlin = crease.ParentSection.InferiorPurlin;
            int idx = crease.ParentSection.RoofCreases.IndexOf(crease);
            double dist = crease.Rafter.Height - purlin.PlumbDis;

            bool setSegment2 = false;
            if (purlin.LocationType == ePurlinLocationType.ePurlin_vertRight && dist > 0.0001 && idx == 0)
            {
                setSegment2 = true;
            }
            if (setSegment2)
            {
                // The purlin line is offset by -dist while the notch points are found; the
                // two-argument CreateParallel(dist, roofPurlin) calls below write the offset by
                // dist back into roofPurlin.
                roofPurlin = roofPurlin.CreateParallel(-dist);
            }

            // cutlen is the negated distance from p2 to the roof line, divided by 100. A second
            // cut is built only when Height exceeds it by more than 0.001.
            double cutlen = -roof.GetDistanceTo(p2);
            cutlen = cutlen / 100.0;
            if (crease.Rafter.CutType2 != eRafterCutType.eRafter_cutNone
                && crease.Rafter.CutType1 != eRafterCutType.eRafter_cutHorizontal
                && crease.Rafter.Height - cutlen > 0.001)
            {
                // A horizontal second cut runs along +x. Otherwise its direction is the pitch
                // minus CutAngle2; for example, a 30 degree pitch and a 90 degree CutAngle2 give
                // -60 degrees.
                if (crease.Rafter.CutType2 == eRafterCutType.eRafter_cutHorizontal)
                {
                    otherAngle = 0;
                }
                else
                {
                    otherAngle = Util.DegreesToRadians(Util.RadiansToDegrees(crease.Pitch) - Util.RadiansToDegrees(crease.Rafter.CutAngle2));
                }

                cut1 = new Line2();
                cut1.p1.x = p2.x;
                cut1.p1.y = p2.y;
                cut1.p2.x = cut1.p1.x + 1.0 * Util.Cos(otherAngle);
                cut1.p2.y = cut1.p1.y + 1.0 * Util.Sin(otherAngle);
                // p2 becomes point 1 and the second cut's hit on the purlin line becomes point 2,
                // which is why UpdatePreview measures the second cut as poly[1] to poly[2].
                points[count] = new Vector2(p2);
                count++;
                if (cut1.IntersectLine(roofPurlin, p1) != Line2.IntersectLineResult.eLi_no)
                {
                    points[count] = new Vector2(p1);
                    count++;
                }
            }
            else
            {
                // Without a second cut, the first cut line itself runs to the purlin line to give
                // point 1.
                if (rafter.IntersectLine(roofPurlin, p1) != Line2.IntersectLineResult.eLi_no)
                {
                    points[count] = new Vector2(p1);
                    count++;
                }
            }

            if (setSegment2)
            {

                // purLine starts at the purlin support point (GroundDist, SuppHeight) and runs one
                // rafter height perpendicular to the roof.
                Line2 purLine = new Line2();
                purLine.p1.x = purlin.GroundDist;
                purLine.p1.y = purlin.SuppHeight;
                purLine.p2.x = purLine.p1.x - crease.Rafter.Height * Util.Sin(crease.Pitch);
                purLine.p2.y = purLine.p1.y + crease.Rafter.Height * Util.Cos(crease.Pitch);

                if (roofPurlin.IntersectLine(purLine, p1) != Line2.IntersectLineResult.eLi_no)
                {
                    // If a second cut was built and its last point already lies at or beyond the
                    // notch in x, the notch is dropped. The purlin line is shifted back, the last
                    // point moves to the cut's new hit on it, and setSegment2 is cleared so that
                    // neither notch point is added.
                    if ((cut1.Length > 0.00001) && (points[count - 1].x > p1.x - 0.001))
                    {

                        roofPurlin.CreateParallel(dist, roofPurlin);
                        if (cut1.IntersectLine(roofPurlin, p1) != Line2.IntersectLineResult.eLi_no)
                        {
                            points[count - 1] = new Vector2(p1);
                        }
                        setSegment2 = false;
                    }
                    if (setSegment2)
                    {
                        points[count] = new Vector2(p1);
                        count++;
                    }
                }
                if (setSegment2)
                {
                    // Otherwise the purlin line is shifted back, and its hit on purLine becomes
                    // the second notch point.
                    roofPurlin.CreateParallel(dist, roofPurlin);
                    if (roofPurlin.IntersectLine(purLine, p1) != Line2.IntersectLineResult.eLi_no)
                    {
                        points[count] = new Vector2(p1);
                        count++;
                    }
                }
            }

            // Every non-verge crease passed in is marked with a straight ridge cut, even when this
            // method is only called for a preview.
            crease.RafterRidgeType = eRafterRidgeType.eRidgeCut_straight;
            // The ridge cut is the vertical line x = 0.25 - RafterRidgeCutProjection. The
            // purlin-line hit is added before the roof-line hit, so the outline returns along the
            // top edge.
            double overhang = x + 0.25 - crease.RafterRidgeCutProjection;
            Line2 ridgeCutRoof = new Line2(overhang, 0.0, overhang, 100.0f);


            if (roofPurlin.IntersectLine(ridgeCutRoof, p1) != Line2.IntersectLineResult.eLi_no)
            {
                points[count] = new Vector2(p1);
                count++;
            }
            if (roof.IntersectLine(ridgeCutRoof, p1) != Line2.IntersectLineResult.eLi_no)
            {
                points[count] = new Vector2(p1);
                count++;
            }

            // The caller's polygon is replaced by the first count points, copied into new vectors.
            poly.Points.Clear();
            for (int i = 0; i < count; i++)
            {
                poly.Points.Add(new Vector2(points[i].x, points[i].y));
            }
            // Point 0 carries the crease and point 1 carries the rafter's Tag.
            poly.Points[0].Tag = crease;
            poly.Points[1].Tag = crease.Rafter.Tag;
            return true;

        }
        #endregion Preview

        /// <summary>
        /// Builds the controls after the base class work, which completes a page that was
        /// constructed with preInitialize set to true.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializePage();
        }

        /// <summary>
        /// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
        /// </summary>
        private void InitializePage()
        {
            InitializeComponent();
        }
    }
}
