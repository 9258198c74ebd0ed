/*
 * Builds the eaves page's controls. These are a sketch area, a group of four cornice option
 * buttons, and a front-board group with two angle options and three numeric editors for board
 * width, cut angle and height. InitializeComponent creates them, applies localized resources, sets
 * editor ranges and defaults, and wires each option button's CheckedChanged handler. It runs
 * either from the constructor or, after pre-initialization, from PostInitialize.
 */
using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;
namespace Brivelin.PlugIns.RoofConstruction
{
    partial class EavesDetails 
    {
		#region IContainer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region designer variables
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraGroupBox grpEavesDetails;
        private System.Windows.Forms.RadioButton optCornice3;
        private System.Windows.Forms.RadioButton optCornice2; 
        private System.Windows.Forms.RadioButton optCornice1;
        private Brivelin.CyGUI.Sketches.SketchDynamic sketchDynamic;
        private System.Windows.Forms.RadioButton optRightAngled;
        private Brivelin.CyGUI.Controls.NumericEditor numSectionAngle;
        private System.Windows.Forms.RadioButton optAngle;
        /// <summary>
        /// Checked at design time, so the plain rafter head is the starting choice until data is
        /// loaded.
        /// </summary>
        private System.Windows.Forms.RadioButton optHeadVisible;
        private Infragistics.Win.Misc.UltraGroupBox grpFrontBoard;
        private Brivelin.CyGUI.Controls.NumericEditor numBoardWidth;
        private System.Windows.Forms.Label labelBoardWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numHeight;
        private System.Windows.Forms.Label label1;
        #endregion

        #region constructor and dispose / you should not modify this code!
		#region InitializeComponent
        /// <summary>
        /// Layout is suspended and BeginInit called on the groups and editors before any property
        /// is set; the matching EndInit and ResumeLayout calls close it at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EavesDetails));
            this.sketchDynamic = new Brivelin.CyGUI.Sketches.SketchDynamic();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpEavesDetails = new Infragistics.Win.Misc.UltraGroupBox();
            this.optCornice3 = new System.Windows.Forms.RadioButton();
            this.optCornice2 = new System.Windows.Forms.RadioButton();
            this.optCornice1 = new System.Windows.Forms.RadioButton();
            this.optHeadVisible = new System.Windows.Forms.RadioButton();
            this.optRightAngled = new System.Windows.Forms.RadioButton();
            this.grpFrontBoard = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelBoardWidth = new System.Windows.Forms.Label();
            this.numBoardWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numSectionAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.optAngle = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEavesDetails)).BeginInit();
            this.grpEavesDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFrontBoard)).BeginInit();
            this.grpFrontBoard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBoardWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // sketchDynamic
            // 
            resources.ApplyResources(this.sketchDynamic, "sketchDynamic");
            this.sketchDynamic.BackColor = System.Drawing.Color.White;
            this.sketchDynamic.DecimalPlaces = 0;
            this.sketchDynamic.Name = "sketchDynamic";
            this.sketchDynamic.VirtualSize = new System.Drawing.Size(228, 223);
            this.sketchDynamic.WorldHeight = 1D;
            this.sketchDynamic.WorldOrigin = null;
            this.sketchDynamic.WorldWidth = 1D;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.sketchDynamic);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // grpEavesDetails
            // 
            this.grpEavesDetails.Controls.Add(this.optCornice3);
            this.grpEavesDetails.Controls.Add(this.optCornice2);
            this.grpEavesDetails.Controls.Add(this.optCornice1);
            this.grpEavesDetails.Controls.Add(this.optHeadVisible);
            resources.ApplyResources(this.grpEavesDetails, "grpEavesDetails");
            this.grpEavesDetails.Name = "grpEavesDetails";
            // 
            // optCornice3
            // 
            resources.ApplyResources(this.optCornice3, "optCornice3");
            this.optCornice3.Name = "optCornice3";
            this.optCornice3.CheckedChanged += new System.EventHandler(this.optCornice3_CheckedChanged);
            // 
            // optCornice2
            // 
            resources.ApplyResources(this.optCornice2, "optCornice2");
            this.optCornice2.Name = "optCornice2";
            this.optCornice2.CheckedChanged += new System.EventHandler(this.optCornice2_CheckedChanged);
            // 
            // optCornice1
            // 
            resources.ApplyResources(this.optCornice1, "optCornice1");
            this.optCornice1.Name = "optCornice1";
            this.optCornice1.CheckedChanged += new System.EventHandler(this.optCornice1_CheckedChanged);
            // 
            // optHeadVisible
            // 
            this.optHeadVisible.Checked = true;
            resources.ApplyResources(this.optHeadVisible, "optHeadVisible");
            this.optHeadVisible.Name = "optHeadVisible";
            this.optHeadVisible.TabStop = true;
            this.optHeadVisible.CheckedChanged += new System.EventHandler(this.optHeadVisible_CheckedChanged);
            // 
            // optRightAngled
            // 
            resources.ApplyResources(this.optRightAngled, "optRightAngled");
            this.optRightAngled.Name = "optRightAngled";
            this.optRightAngled.CheckedChanged += new System.EventHandler(this.optRightAngled_CheckedChanged);
            // 
            // grpFrontBoard
            // 
            this.grpFrontBoard.Controls.Add(this.labelBoardWidth);
            this.grpFrontBoard.Controls.Add(this.numBoardWidth);
            this.grpFrontBoard.Controls.Add(this.numSectionAngle);
            this.grpFrontBoard.Controls.Add(this.optAngle);
            this.grpFrontBoard.Controls.Add(this.optRightAngled);
            this.grpFrontBoard.Controls.Add(this.label1);
            this.grpFrontBoard.Controls.Add(this.numHeight);
            resources.ApplyResources(this.grpFrontBoard, "grpFrontBoard");
            this.grpFrontBoard.Name = "grpFrontBoard";
            // 
            // labelBoardWidth
            // 
            resources.ApplyResources(this.labelBoardWidth, "labelBoardWidth");
            this.labelBoardWidth.Name = "labelBoardWidth";
            // 
            // numBoardWidth
            // 
            this.numBoardWidth.BackColor = System.Drawing.Color.Transparent;
            this.numBoardWidth.DecimalPlaces = -4;
            resources.ApplyResources(this.numBoardWidth, "numBoardWidth");
            this.numBoardWidth.MaxValue = 0.05D;
            this.numBoardWidth.MinValue = 0.001D;
            this.numBoardWidth.Name = "numBoardWidth";
            this.numBoardWidth.Value = 0.02D;
            this.numBoardWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DISTANCE;
            // 
            // numSectionAngle
            // 
            this.numSectionAngle.BackColor = System.Drawing.Color.Transparent;
            this.numSectionAngle.DecimalPlaces = -4;
            resources.ApplyResources(this.numSectionAngle, "numSectionAngle");
            this.numSectionAngle.MaxValue = 6.2831D;
            this.numSectionAngle.Name = "numSectionAngle";
            this.numSectionAngle.Value = 0.78535000011000008D;
            this.numSectionAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.ANGLE;
            // 
            // optAngle
            // 
            resources.ApplyResources(this.optAngle, "optAngle");
            this.optAngle.Name = "optAngle";
            this.optAngle.CheckedChanged += new System.EventHandler(this.optAngle_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            this.numHeight.DecimalPlaces = -4;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MaxValue = 0.5D;
            this.numHeight.MinValue = 0.05D;
            this.numHeight.Name = "numHeight";
            this.numHeight.Value = 0.19D;
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DISTANCE;
            // 
            // EavesDetails
            // 
            this.Controls.Add(this.grpFrontBoard);
            this.Controls.Add(this.grpEavesDetails);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "EavesDetails";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpEavesDetails)).EndInit();
            this.grpEavesDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpFrontBoard)).EndInit();
            this.grpFrontBoard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numBoardWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
		
        /// <summary> 
        ///<para>Initializes the user control</para>
        /// </summary>
        public override void PostInitialize()
        {
            //call Parents PostInitialize
            base.PostInitialize();

            // The controls are built only after the base post-initialization has finished.
            InitializeComponents();
        }

        /// <summary>
        /// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
        /// </summary>
        private void InitializeComponents()
        {
            InitializeComponent();
        }
        #endregion
    }	//end class EavesDetails
}	//end namespace Brivelin.PlugIns.RoofConstruction
