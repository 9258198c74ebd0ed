/*
 * Builds the snap settings page's two groups: snap point visibility, radius, colors and
 * transparency, and a measurements check box. Each control is wired to the page's change handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;

namespace Brivelin.CyCore.Settings {
  partial class Snap3dSettingsPage {
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The radius editor accepts 1 to 127 in steps of 10 and wraps at the ends; the transparency
    /// editor accepts 0 to 1.
    /// </summary>
    private void InitializeComponent() {
      this.grpSnapPoints = new System.Windows.Forms.GroupBox();
      this.snapPointTransparencyNumEdit = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblTransparency = new System.Windows.Forms.Label();
      this.snapPointHighlightColorSelector = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
      this.snapPointColorSelector = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
      this.snapPointRadiusNumEdit = new Brivelin.CyGUI.Controls.NumericEditor();
      this.snapPointsVisibilityCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.grpMeasurements = new System.Windows.Forms.GroupBox();
      this.showMeasurementsCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.grpSnapPoints.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointTransparencyNumEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointRadiusNumEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointsVisibilityCheck)).BeginInit();
      this.grpMeasurements.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.showMeasurementsCheck)).BeginInit();
      this.SuspendLayout();
      // 
      // grpSnapPoints
      // 
      this.grpSnapPoints.Controls.Add(this.snapPointTransparencyNumEdit);
      this.grpSnapPoints.Controls.Add(this.lblTransparency);
      this.grpSnapPoints.Controls.Add(this.snapPointHighlightColorSelector);
      this.grpSnapPoints.Controls.Add(this.snapPointColorSelector);
      this.grpSnapPoints.Controls.Add(this.snapPointRadiusNumEdit);
      this.grpSnapPoints.Controls.Add(this.snapPointsVisibilityCheck);
      this.grpSnapPoints.Location = new System.Drawing.Point(8, 8);
      this.grpSnapPoints.Name = "grpSnapPoints";
      this.grpSnapPoints.Size = new System.Drawing.Size(504, 200);
      this.grpSnapPoints.TabIndex = 3;
      this.grpSnapPoints.TabStop = false;
      this.grpSnapPoints.Text = "Snap Points";
      // 
      // snapPointTransparencyNumEdit
      // 
      this.snapPointTransparencyNumEdit.BackColor = System.Drawing.Color.Transparent;
      this.snapPointTransparencyNumEdit.Location = new System.Drawing.Point(336, 144);
      this.snapPointTransparencyNumEdit.MaxValue = new Decimal(new int[] {
                                                                           1,
                                                                           0,
                                                                           0,
                                                                           0});
      this.snapPointTransparencyNumEdit.MinValue = new Decimal(new int[] {
                                                                           0,
                                                                           0,
                                                                           0,
                                                                           0});
      this.snapPointTransparencyNumEdit.Name = "snapPointTransparencyNumEdit";
      this.snapPointTransparencyNumEdit.Size = new System.Drawing.Size(128, 22);
      this.snapPointTransparencyNumEdit.SpinButtonRepeatRate = 100;
      this.snapPointTransparencyNumEdit.Spinning += new System.EventHandler(this.OnNumericValueSpin);
      this.snapPointTransparencyNumEdit.Value = new Decimal(new int[] {
                                                                        0,
                                                                        0,
                                                                        0,
                                                                        0});
      this.snapPointTransparencyNumEdit.TabIndex = 0;
      this.snapPointTransparencyNumEdit.AfterNumericEditValueChanged += new Brivelin.CyGUI.Controls.NumericEditValueChangedEventHandler(this.OnNumericEditValueChanged);
      // 
      // lblTransparency
      // 
      this.lblTransparency.AutoSize = true;
      this.lblTransparency.Location = new System.Drawing.Point(240, 148);
      this.lblTransparency.Name = "lblTransparency";
      this.lblTransparency.Size = new System.Drawing.Size(77, 14);
      this.lblTransparency.TabIndex = 7;
      this.lblTransparency.Text = "Transparency:";
      // 
      // snapPointHighlightColorSelector
      // 
      this.snapPointHighlightColorSelector.Color = System.Drawing.Color.White;
      this.snapPointHighlightColorSelector.Location = new System.Drawing.Point(176, 144);
      this.snapPointHighlightColorSelector.Name = "snapPointHighlightColorSelector";
      this.snapPointHighlightColorSelector.Size = new System.Drawing.Size(56, 22);
      this.snapPointHighlightColorSelector.TabIndex = 1;
      this.snapPointHighlightColorSelector.ColorChanged += new Brivelin.CyGUI.Controls.ColorSelection.ColorChangedEventHandler(this.OnColorChanged);
      // 
      // snapPointColorSelector
      // 
      this.snapPointColorSelector.Color = System.Drawing.Color.White;
      this.snapPointColorSelector.Location = new System.Drawing.Point(32, 144);
      this.snapPointColorSelector.Name = "snapPointColorSelector";
      this.snapPointColorSelector.Size = new System.Drawing.Size(56, 22);
      this.snapPointColorSelector.TabIndex = 2;
      this.snapPointColorSelector.ColorChanged += new Brivelin.CyGUI.Controls.ColorSelection.ColorChangedEventHandler(this.OnColorChanged);
      // 
      // snapPointRadiusNumEdit
      // 
      this.snapPointRadiusNumEdit.BackColor = System.Drawing.Color.Transparent;
      this.snapPointRadiusNumEdit.Location = new System.Drawing.Point(216, 48);
      this.snapPointRadiusNumEdit.MaxValue = new Decimal(new int[] {
                                                                     127,
                                                                     0,
                                                                     0,
                                                                     0});
      this.snapPointRadiusNumEdit.MinValue = new Decimal(new int[] {
                                                                     1,
                                                                     0,
                                                                     0,
                                                                     0});
      this.snapPointRadiusNumEdit.Name = "snapPointRadiusNumEdit";
      this.snapPointRadiusNumEdit.Size = new System.Drawing.Size(48, 22);
      this.snapPointRadiusNumEdit.SpinIncrement = new Decimal(new int[] {
                                                                         10,
                                                                         0,
                                                                         0,
                                                                         0});
      this.snapPointRadiusNumEdit.SpinWrap = true;
      this.snapPointRadiusNumEdit.TabIndex = 4;
      this.snapPointRadiusNumEdit.Value = new Decimal(new int[] {
                                                                  1,
                                                                  0,
                                                                  0,
                                                                  0});
      this.snapPointRadiusNumEdit.AfterNumericEditValueChanged += new Brivelin.CyGUI.Controls.NumericEditValueChangedEventHandler(this.OnNumericEditValueChanged);
      // 
      // snapPointsVisibilityCheck
      // 
      this.snapPointsVisibilityCheck.Location = new System.Drawing.Point(24, 48);
      this.snapPointsVisibilityCheck.Name = "snapPointsVisibilityCheck";
      this.snapPointsVisibilityCheck.Size = new System.Drawing.Size(168, 23);
      this.snapPointsVisibilityCheck.TabIndex = 6;
      this.snapPointsVisibilityCheck.Text = "Visible";
      this.snapPointsVisibilityCheck.CheckedChanged += new System.EventHandler(this.OnIndicatorValueChanged);
      // 
      // grpMeasurements
      // 
      this.grpMeasurements.Controls.Add(this.showMeasurementsCheck);
      this.grpMeasurements.Location = new System.Drawing.Point(8, 216);
      this.grpMeasurements.Name = "grpMeasurements";
      this.grpMeasurements.Size = new System.Drawing.Size(504, 104);
      this.grpMeasurements.TabIndex = 4;
      this.grpMeasurements.TabStop = false;
      this.grpMeasurements.Text = "Measurements";
      // 
      // showMeasurementsCheck
      // 
      this.showMeasurementsCheck.Location = new System.Drawing.Point(24, 56);
      this.showMeasurementsCheck.Name = "showMeasurementsCheck";
      this.showMeasurementsCheck.Size = new System.Drawing.Size(120, 22);
      this.showMeasurementsCheck.TabIndex = 7;
      this.showMeasurementsCheck.Text = "Show";
      this.showMeasurementsCheck.CheckedChanged += new System.EventHandler(this.OnIndicatorValueChanged);
      // 
      // Snap3dSettingsPage
      // 
      this.Controls.Add(this.grpMeasurements);
      this.Controls.Add(this.grpSnapPoints);
      this.Name = "Snap3dSettingsPage";
      this.grpSnapPoints.ResumeLayout(false);
      this.grpSnapPoints.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointTransparencyNumEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointRadiusNumEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.snapPointsVisibilityCheck)).EndInit();
      this.grpMeasurements.ResumeLayout(false);
      this.grpMeasurements.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.showMeasurementsCheck)).EndInit();
      this.ResumeLayout(false);

    }

    private GroupBox grpSnapPoints;
    private NumericEditor snapPointTransparencyNumEdit;
    private Label lblTransparency;
    private ColorSelector snapPointHighlightColorSelector;
    private ColorSelector snapPointColorSelector;
    private NumericEditor snapPointRadiusNumEdit;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor snapPointsVisibilityCheck;
    private GroupBox grpMeasurements;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor showMeasurementsCheck;
  }
}
