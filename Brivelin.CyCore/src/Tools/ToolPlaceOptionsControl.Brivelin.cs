/*
 * Designer layout for the placement options panel: angle and angle-step editors limited to plus or
 * minus 2π, a button that saves them as defaults, and hint labels. A position group holds a
 * four-item drop-mode option set and a height editor limited to ±10000. Events are wired to
 * handlers in the other part of the class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Tools
{
    partial class ToolPlaceOptionsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolPlaceOptionsControl));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem DefaultItem = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numAngleStep = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblAngle = new System.Windows.Forms.Label();
            this.lblAngleStep = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.lblHintText = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblHint = new System.Windows.Forms.Label();
            this.grpPosition = new System.Windows.Forms.GroupBox();
            this.optObjectLocation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numHeightFloor = new Brivelin.CyGUI.Controls.NumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngleStep)).BeginInit();
            this.grpPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optObjectLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightFloor)).BeginInit();
            this.SuspendLayout();
            // 
            // numAngle
            // 
            this.numAngle.BackColor = System.Drawing.Color.Transparent;
            this.numAngle.LabelWidth = 24;
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.MaxValue = 6.2831853071795862;
            this.numAngle.MinValue = -6.2831853071795862;
            this.numAngle.Name = "numAngle";
            this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            this.numAngle.ValueChanging += new System.EventHandler(this.numAngle_ValueChanging);
            this.numAngle.ValueChanged += new System.EventHandler(this.numAngle_ValueChanged);
            // 
            // numAngleStep
            // 
            this.numAngleStep.BackColor = System.Drawing.Color.Transparent;
            this.numAngleStep.LabelWidth = 24;
            resources.ApplyResources(this.numAngleStep, "numAngleStep");
            this.numAngleStep.MaxValue = 6.2831853071795862;
            this.numAngleStep.MinValue = -6.2831853071795862;
            this.numAngleStep.Name = "numAngleStep";
            this.numAngleStep.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            this.numAngleStep.ValueChanging += new System.EventHandler(this.numAngleStep_ValueChanging);
            this.numAngleStep.ValueChanged += new System.EventHandler(this.numAngleStep_ValueChanged);
            // 
            // lblAngle
            // 
            resources.ApplyResources(this.lblAngle, "lblAngle");
            this.lblAngle.Name = "lblAngle";
            // 
            // lblAngleStep
            // 
            resources.ApplyResources(this.lblAngleStep, "lblAngleStep");
            this.lblAngleStep.Name = "lblAngleStep";
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.toolTip1.SetToolTip(this.btnDefault, resources.GetString("btnDefault.ToolTip"));
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // lblHintText
            // 
            resources.ApplyResources(this.lblHintText, "lblHintText");
            this.lblHintText.Name = "lblHintText";
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.optObjectLocation);
            this.grpPosition.Controls.Add(this.numHeightFloor);
            resources.ApplyResources(this.grpPosition, "grpPosition");
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.TabStop = false;
            // 
            // optObjectLocation
            // 
            this.optObjectLocation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = "ValueListItem3";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            DefaultItem.DataValue = "Default Item";
            resources.ApplyResources(DefaultItem, "valueListItem3");
            valueListItem4.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            this.optObjectLocation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            DefaultItem,
            valueListItem4});
            this.optObjectLocation.ItemSpacingVertical = 4;
            resources.ApplyResources(this.optObjectLocation, "optObjectLocation");
            this.optObjectLocation.Name = "optObjectLocation";
            this.optObjectLocation.ValueChanged += new System.EventHandler(this.optObjectLocation_ValueChanged);
            // 
            // numHeightFloor
            // 
            this.numHeightFloor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeightFloor, "numHeightFloor");
            this.numHeightFloor.MaxValue = 10000;
            this.numHeightFloor.MinValue = -10000;
            this.numHeightFloor.Name = "numHeightFloor";
            this.numHeightFloor.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            this.numHeightFloor.ValueChanging += new System.EventHandler(this.numHeightFloor_ValueChanging);
            this.numHeightFloor.ValueChanged += new System.EventHandler(this.numHeightFloor_ValueChanged);
            // 
            // ToolPlaceOptionsControl
            // 
            this.Controls.Add(this.grpPosition);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.lblHintText);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.lblAngleStep);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.numAngleStep);
            this.Controls.Add(this.numAngle);
            this.Name = "ToolPlaceOptionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngleStep)).EndInit();
            this.grpPosition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optObjectLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightFloor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Brivelin.CyGUI.Controls.NumericEditor numAngle;
        private Brivelin.CyGUI.Controls.NumericEditor numAngleStep;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.Label lblAngleStep;
        private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.GroupBox grpPosition;
        /// <summary>
        /// Its checked index is cast directly to DropMode, so the item order must match that enum.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optObjectLocation;
        private Brivelin.CyGUI.Controls.NumericEditor numHeightFloor;
        private System.Windows.Forms.Label lblHintText;
    }
}
