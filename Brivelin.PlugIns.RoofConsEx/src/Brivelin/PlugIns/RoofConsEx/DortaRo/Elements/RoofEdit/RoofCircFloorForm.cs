/*
 * Shows a dialog for a polygonal roof outline around a centre point, which is edited against a
 * copy of the roof shape properties. The constructor fills the editors from the two picked points
 * and the copied inferior purlin, then builds the outline. After that, any editor change writes
 * the values back into the copy, recalculates its creases and rebuilds the outline. The caller
 * reads the results through Props and RoofPoly.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
using ResourceHelpers;

namespace Brivelin.PlugIns.RoofConsEx.DortaRo.Elements.RoofEdit
{	
	public class RoofCircFloorForm : CyDialog
	{
		/// <summary>
		/// Clone of the properties passed in, so edits stay off the caller's object and are read
		/// back through Props.
		/// </summary>
		private FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties props;
        /// <summary>
        /// p1 is the centre of the outline and p2 a point on its circle; both are fixed at
        /// construction.
        /// </summary>
        private Vector3 p1, p2;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label lblStartAngle;
        private NumericEditor numStartAngle;
        private Label lblCountSegments;
        private NumericEditor numCountSegments;
        private Label lblDiameter;
        private NumericEditor numDiameter;
        private GroupBox groupBox2;
        private Label lblRoofOverhang;
        private NumericEditor numRoofOverhang;
        private Label lblRoofGradient;
        private NumericEditor numRoofGradient;
        private Label lblInfPurlinHeight;
        private NumericEditor numInfPurlinHeight;
        private Label lblInfPurlinWidth;
        private NumericEditor numInfPurlinWidth;
        private Label lblGroundMeasure;
        private NumericEditor numGroundMeasure;
        private Label lblSupportHeight;
        private NumericEditor numSupportHeight;
        private GroupBox groupBox3;

        public FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties Props
        { get { return props; } }

        public Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWithWalls;
        
        public Poly3 RoofPoly
        { get { return roofPoly; } }

        /// <summary>
        /// One instance that is cleared and refilled on every change, so a reference taken from
        /// RoofPoly sees later outlines.
        /// </summary>
        private Poly3 roofPoly = new Poly3();

		public RoofCircFloorForm( FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties props, Vector3 p1, Vector3 p2 )
		{
            InitializeComponent();

            this.props = props.Clone() as FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties;
            this.p1 = p1;
            this.p2 = p2;

            UpdateDialogData(false);
            UpdatePoly();
		}

        /// <summary>
        /// With true, copies the editors into the inferior purlin and default crease, recalculates
        /// creases and returns FormToSet; with false, fills the editors and returns Ok. A call made
        /// while another is running returns DeviceIndependentError and changes nothing, so change
        /// events raised while the editors are being filled do not write half-loaded values back.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData) return UpdateDialogDataResult.DeviceIndependentError;
            updatingDialogData = true;

            UpdateDialogDataResult rVal;
            TemplatePurlin infPurlin = props.DefaultSection.InferiorPurlin;
            if (updateDialogData)
            {                
                infPurlin.SuppHeight						= numSupportHeight.Value;
                infPurlin.GroundDist						= numGroundMeasure.Value;
                // The overhang is stored on the parent crease and is skipped when the purlin has
                // none.
                if (infPurlin.ParentCrease != null)
                    infPurlin.ParentCrease.Overhang			= numRoofOverhang.Value;
				infPurlin.Size.y							= numInfPurlinHeight.Value;
				infPurlin.Size.x							= numInfPurlinWidth.Value;
				props.DefaultCrease.Pitch					= numRoofGradient.Value;

                FenviVan.MelvaTix.IxreTia.Section s = props.DefaultSection;
                s.CalcCreases();

                rVal = UpdateDialogDataResult.FormToSet;
            }
            else
            {
                Vector3 v = p2 - p1;
                double startAngle = Util.Atan2(v.y, v.x);
                // Moves the atan2 result into about [0, 2π): for v = (0, -1), atan2 gives -π/2,
                // which becomes 3π/2.
                if (startAngle < -0.001) startAngle += 2 * Math.PI;

                numStartAngle.Value         = startAngle;
                numCountSegments.Value      = 6;   
                // The distance from centre to p2 is the radius, so it is doubled into a diameter:
                // points 2 apart give 4.
                numDiameter.Value           = p1.GetDistanceTo(p2) * 2;
				numSupportHeight.Value		= infPurlin.SuppHeight;
				numGroundMeasure.Value		= infPurlin.GroundDist;
                if (infPurlin.ParentCrease != null)
                    numRoofOverhang.Value = infPurlin.ParentCrease.Overhang;
                numInfPurlinHeight.Value    = infPurlin.Size.y;
                numInfPurlinWidth.Value     = infPurlin.Size.x;
                numRoofGradient.Value = props.DefaultCrease.Pitch;

                rVal = UpdateDialogDataResult.Ok;
            }

            updatingDialogData = false;
            return rVal;
        }

        /// <summary>
        /// Every editor and the wall checkbox share this handler: it raises the base change
        /// notification, stores the values, then redraws the outline.
        /// </summary>
        private void RoofShapeForm_Changed( object sender, EventArgs e )
        {
            base.OnDialogChanged(sender, e);

            UpdateDialogData(true);
            UpdatePoly();
        }

        /// <summary>
        /// Places one corner per segment on the circle around p1 at z = 0, starting at the start
        /// angle.
        /// </summary>
        private void UpdatePoly()
        {
            roofPoly.Points.Clear();

            double startAngle = numStartAngle.Value;
            double countSegs = numCountSegments.Value;
            // Holds the radius, half of the entered diameter.
            double diameter = numDiameter.Value / 2;

            // Angle step between corners; for 6 segments, radius 2 and start 0, the first corner
            // is (p1.x + 2, p1.y) and the next is 60 degrees further.
            double inter=2*Math.PI/countSegs;
            for (int i = 0; i < countSegs; i++)
            {
	            double angle1=startAngle + i * inter;
                roofPoly.Points.Add(new Vector3(p1.x + diameter * Util.Cos(angle1), p1.y + diameter * Util.Sin(angle1), 0));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofCircFloorForm));
            this.groupBox1 = new GroupBox();
            this.lblStartAngle = new Label();
            this.numStartAngle = new NumericEditor();
            this.lblCountSegments = new Label();
            this.numCountSegments = new NumericEditor();
            this.lblDiameter = new Label();
            this.numDiameter = new NumericEditor();
            this.groupBox2 = new GroupBox();
            this.lblRoofOverhang = new Label();
            this.numRoofOverhang = new NumericEditor();
            this.lblRoofGradient = new Label();
            this.numRoofGradient = new NumericEditor();
            this.lblInfPurlinHeight = new Label();
            this.numInfPurlinHeight = new NumericEditor();
            this.lblInfPurlinWidth = new Label();
            this.numInfPurlinWidth = new NumericEditor();
            this.lblGroundMeasure = new Label();
            this.numGroundMeasure = new NumericEditor();
            this.lblSupportHeight = new Label();
            this.numSupportHeight = new NumericEditor();
            this.groupBox3 = new GroupBox();
            this.chkWithWalls = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStartAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCountSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiameter)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofOverhang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofGradient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInfPurlinHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInfPurlinWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGroundMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupportHeight)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblStartAngle);
            this.groupBox1.Controls.Add(this.numStartAngle);
            this.groupBox1.Controls.Add(this.lblCountSegments);
            this.groupBox1.Controls.Add(this.numCountSegments);
            this.groupBox1.Controls.Add(this.lblDiameter);
            this.groupBox1.Controls.Add(this.numDiameter);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblStartAngle
            // 
            resources.ApplyResources(this.lblStartAngle, "lblStartAngle");
            this.lblStartAngle.Name = "lblStartAngle";
            // 
            // numStartAngle
            // 
            this.numStartAngle.BackColor = System.Drawing.Color.Transparent;
            this.numStartAngle.DecimalPlaces = -4;
            this.numStartAngle.LabelWidth = 40;
            resources.ApplyResources(this.numStartAngle, "numStartAngle");
            this.numStartAngle.MaxValue = 9999D;
            this.numStartAngle.MinValue = -9999D;
            this.numStartAngle.Name = "numStartAngle";
            this.numStartAngle.ValueType = NumericValueType.Angle;
            this.numStartAngle.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblCountSegments
            // 
            resources.ApplyResources(this.lblCountSegments, "lblCountSegments");
            this.lblCountSegments.Name = "lblCountSegments";
            // 
            // numCountSegments
            // 
            this.numCountSegments.BackColor = System.Drawing.Color.Transparent;
            this.numCountSegments.DecimalPlaces = 0;
            this.numCountSegments.LabelWidth = 40;
            resources.ApplyResources(this.numCountSegments, "numCountSegments");
            this.numCountSegments.MaxValue = 24D;
            this.numCountSegments.MinValue = 3D;
            this.numCountSegments.Name = "numCountSegments";
            this.numCountSegments.Value = 6D;
            this.numCountSegments.ValueType = NumericValueType.Integer;
            this.numCountSegments.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblDiameter
            // 
            resources.ApplyResources(this.lblDiameter, "lblDiameter");
            this.lblDiameter.Name = "lblDiameter";
            // 
            // numDiameter
            // 
            this.numDiameter.BackColor = System.Drawing.Color.Transparent;
            this.numDiameter.DecimalPlaces = -4;
            this.numDiameter.LabelWidth = 40;
            resources.ApplyResources(this.numDiameter, "numDiameter");
            this.numDiameter.MaxValue = 999D;
            this.numDiameter.MinValue = 0.5D;
            this.numDiameter.Name = "numDiameter";
            this.numDiameter.ValueType = NumericValueType.Length;
            this.numDiameter.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblRoofOverhang);
            this.groupBox2.Controls.Add(this.numRoofOverhang);
            this.groupBox2.Controls.Add(this.lblRoofGradient);
            this.groupBox2.Controls.Add(this.numRoofGradient);
            this.groupBox2.Controls.Add(this.lblInfPurlinHeight);
            this.groupBox2.Controls.Add(this.numInfPurlinHeight);
            this.groupBox2.Controls.Add(this.lblInfPurlinWidth);
            this.groupBox2.Controls.Add(this.numInfPurlinWidth);
            this.groupBox2.Controls.Add(this.lblGroundMeasure);
            this.groupBox2.Controls.Add(this.numGroundMeasure);
            this.groupBox2.Controls.Add(this.lblSupportHeight);
            this.groupBox2.Controls.Add(this.numSupportHeight);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblRoofOverhang
            // 
            resources.ApplyResources(this.lblRoofOverhang, "lblRoofOverhang");
            this.lblRoofOverhang.Name = "lblRoofOverhang";
            // 
            // numRoofOverhang
            // 
            this.numRoofOverhang.BackColor = System.Drawing.Color.Transparent;
            this.numRoofOverhang.DecimalPlaces = -4;
            this.numRoofOverhang.LabelWidth = 40;
            resources.ApplyResources(this.numRoofOverhang, "numRoofOverhang");
            this.numRoofOverhang.MaxValue = 9999D;
            this.numRoofOverhang.MinValue = -9999D;
            this.numRoofOverhang.Name = "numRoofOverhang";
            this.numRoofOverhang.ValueType = NumericValueType.Length;
            this.numRoofOverhang.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblRoofGradient
            // 
            resources.ApplyResources(this.lblRoofGradient, "lblRoofGradient");
            this.lblRoofGradient.Name = "lblRoofGradient";
            // 
            // numRoofGradient
            // 
            this.numRoofGradient.BackColor = System.Drawing.Color.Transparent;
            this.numRoofGradient.DecimalPlaces = -4;
            this.numRoofGradient.LabelWidth = 40;
            resources.ApplyResources(this.numRoofGradient, "numRoofGradient");
            this.numRoofGradient.MaxValue = 9999D;
            this.numRoofGradient.MinValue = -9999D;
            this.numRoofGradient.Name = "numRoofGradient";
            this.numRoofGradient.ValueType = NumericValueType.Angle;
            this.numRoofGradient.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblInfPurlinHeight
            // 
            resources.ApplyResources(this.lblInfPurlinHeight, "lblInfPurlinHeight");
            this.lblInfPurlinHeight.Name = "lblInfPurlinHeight";
            // 
            // numInfPurlinHeight
            // 
            this.numInfPurlinHeight.BackColor = System.Drawing.Color.Transparent;
            this.numInfPurlinHeight.DecimalPlaces = -4;
            this.numInfPurlinHeight.LabelWidth = 40;
            resources.ApplyResources(this.numInfPurlinHeight, "numInfPurlinHeight");
            this.numInfPurlinHeight.MaxValue = 9999D;
            this.numInfPurlinHeight.MinValue = 0.001D;
            this.numInfPurlinHeight.Name = "numInfPurlinHeight";
            this.numInfPurlinHeight.ValueType = NumericValueType.Length;
            this.numInfPurlinHeight.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblInfPurlinWidth
            // 
            resources.ApplyResources(this.lblInfPurlinWidth, "lblInfPurlinWidth");
            this.lblInfPurlinWidth.Name = "lblInfPurlinWidth";
            // 
            // numInfPurlinWidth
            // 
            this.numInfPurlinWidth.BackColor = System.Drawing.Color.Transparent;
            this.numInfPurlinWidth.DecimalPlaces = -4;
            this.numInfPurlinWidth.LabelWidth = 40;
            resources.ApplyResources(this.numInfPurlinWidth, "numInfPurlinWidth");
            this.numInfPurlinWidth.MaxValue = 9999D;
            this.numInfPurlinWidth.MinValue = 0.001D;
            this.numInfPurlinWidth.Name = "numInfPurlinWidth";
            this.numInfPurlinWidth.ValueType = NumericValueType.Length;
            this.numInfPurlinWidth.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblGroundMeasure
            // 
            resources.ApplyResources(this.lblGroundMeasure, "lblGroundMeasure");
            this.lblGroundMeasure.Name = "lblGroundMeasure";
            // 
            // numGroundMeasure
            // 
            this.numGroundMeasure.BackColor = System.Drawing.Color.Transparent;
            this.numGroundMeasure.DecimalPlaces = -4;
            this.numGroundMeasure.LabelWidth = 40;
            resources.ApplyResources(this.numGroundMeasure, "numGroundMeasure");
            this.numGroundMeasure.MaxValue = 9999D;
            this.numGroundMeasure.MinValue = 0.001D;
            this.numGroundMeasure.Name = "numGroundMeasure";
            this.numGroundMeasure.ValueType = NumericValueType.Length;
            this.numGroundMeasure.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // lblSupportHeight
            // 
            resources.ApplyResources(this.lblSupportHeight, "lblSupportHeight");
            this.lblSupportHeight.Name = "lblSupportHeight";
            // 
            // numSupportHeight
            // 
            this.numSupportHeight.BackColor = System.Drawing.Color.Transparent;
            this.numSupportHeight.DecimalPlaces = -4;
            this.numSupportHeight.LabelWidth = 40;
            resources.ApplyResources(this.numSupportHeight, "numSupportHeight");
            this.numSupportHeight.MaxValue = 9999D;
            this.numSupportHeight.MinValue = -9999D;
            this.numSupportHeight.Name = "numSupportHeight";
            this.numSupportHeight.ValueType = NumericValueType.Length;
            this.numSupportHeight.ValueChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkWithWalls);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chkWithWalls
            // 
            resources.ApplyResources(this.chkWithWalls, "chkWithWalls");
            this.chkWithWalls.Name = "chkWithWalls";
            this.chkWithWalls.CheckedChanged += new EventHandler(this.RoofShapeForm_Changed);
            // 
            // RoofCircFloorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "RoofCircFloorForm";
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numStartAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCountSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiameter)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRoofOverhang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofGradient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInfPurlinHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInfPurlinWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGroundMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupportHeight)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
