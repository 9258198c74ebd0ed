/*
 * Builds the control tree of the standing-seam cladding page: an on/off check box beside one group
 * box with the lettering, a sketch group holding the seam height and segment width editors, and a
 * material group. Unlike the corrugated page it has no ledge count or total width. Layout comes
 * from resources, and Load runs OnInitSketches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;

using Brivelin.CyPlugIn;


namespace Brivelin.PlugIns.RoofConsEx.Pages
  {
  partial class StandingSeamCladdingPage
    {
    #region Vom Komponenten-Designer generierter Code

    #region Component Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
      {
      // The container is released only on an explicit Dispose; finalization skips to the base.
      if(disposing && (components != null))
      {
      components.Dispose();
      }
      base.Dispose(disposing);
      }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandingSeamCladdingPage));
      this.cbWithStandingSeamCladding = new System.Windows.Forms.CheckBox();
      this.txtLettering = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.boxHightEdges = new Infragistics.Win.Misc.UltraGroupBox();
      this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
      this.numSegmentWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lbLedgesWidthTop = new System.Windows.Forms.Label();
      this.numHightLedges = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lbHightLedges = new System.Windows.Forms.Label();
      this.boxStandingSeamElement = new System.Windows.Forms.GroupBox();
      this.boxMaterial = new System.Windows.Forms.GroupBox();
      this.chkFreezeMat = new System.Windows.Forms.CheckBox();
      this.selMatCladding = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      this.selTexCladding = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
      this.lblGladding = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.boxHightEdges)).BeginInit();
      this.boxHightEdges.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSegmentWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHightLedges)).BeginInit();
      this.boxStandingSeamElement.SuspendLayout();
      this.boxMaterial.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.selMatCladding)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // cbWithStandingSeamCladding
      // 
      resources.ApplyResources(this.cbWithStandingSeamCladding, "cbWithStandingSeamCladding");
      this.cbWithStandingSeamCladding.Name = "cbWithStandingSeamCladding";
      this.cbWithStandingSeamCladding.UseVisualStyleBackColor = true;
      // 
      // txtLettering
      // 
      resources.ApplyResources(this.txtLettering, "txtLettering");
      this.txtLettering.Name = "txtLettering";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // boxHightEdges
      // 
      this.boxHightEdges.Controls.Add(this.sketchStatic1);
      this.boxHightEdges.Controls.Add(this.numSegmentWidth);
      this.boxHightEdges.Controls.Add(this.lbLedgesWidthTop);
      this.boxHightEdges.Controls.Add(this.numHightLedges);
      this.boxHightEdges.Controls.Add(this.lbHightLedges);
      resources.ApplyResources(this.boxHightEdges, "boxHightEdges");
      this.boxHightEdges.Name = "boxHightEdges";
      // 
      // sketchStatic1
      // 
      this.sketchStatic1.BackColor = System.Drawing.Color.White;
      resources.ApplyResources(this.sketchStatic1, "sketchStatic1");
      this.sketchStatic1.Name = "sketchStatic1";
      this.sketchStatic1.TabStop = false;
      // 
      // numSegmentWidth
      // 
      this.numSegmentWidth.BackColor = System.Drawing.Color.Transparent;
      this.numSegmentWidth.LabelWidth = 24;
      resources.ApplyResources(this.numSegmentWidth, "numSegmentWidth");
      this.numSegmentWidth.Name = "numSegmentWidth";
      this.numSegmentWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lbLedgesWidthTop
      // 
      resources.ApplyResources(this.lbLedgesWidthTop, "lbLedgesWidthTop");
      this.lbLedgesWidthTop.Name = "lbLedgesWidthTop";
      // 
      // numHightLedges
      // 
      this.numHightLedges.BackColor = System.Drawing.Color.Transparent;
      this.numHightLedges.LabelWidth = 24;
      resources.ApplyResources(this.numHightLedges, "numHightLedges");
      this.numHightLedges.Name = "numHightLedges";
      this.numHightLedges.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lbHightLedges
      // 
      resources.ApplyResources(this.lbHightLedges, "lbHightLedges");
      this.lbHightLedges.Name = "lbHightLedges";
      // 
      // boxStandingSeamElement
      // 
      this.boxStandingSeamElement.Controls.Add(this.boxMaterial);
      this.boxStandingSeamElement.Controls.Add(this.label1);
      this.boxStandingSeamElement.Controls.Add(this.boxHightEdges);
      this.boxStandingSeamElement.Controls.Add(this.txtLettering);
      resources.ApplyResources(this.boxStandingSeamElement, "boxStandingSeamElement");
      this.boxStandingSeamElement.Name = "boxStandingSeamElement";
      this.boxStandingSeamElement.TabStop = false;
      // 
      // boxMaterial
      // 
      this.boxMaterial.Controls.Add(this.chkFreezeMat);
      this.boxMaterial.Controls.Add(this.selMatCladding);
      this.boxMaterial.Controls.Add(this.selTexCladding);
      this.boxMaterial.Controls.Add(this.lblGladding);
      resources.ApplyResources(this.boxMaterial, "boxMaterial");
      this.boxMaterial.Name = "boxMaterial";
      this.boxMaterial.TabStop = false;
      // 
      // chkFreezeMat
      // 
      resources.ApplyResources(this.chkFreezeMat, "chkFreezeMat");
      this.chkFreezeMat.Name = "chkFreezeMat";
      this.chkFreezeMat.UseVisualStyleBackColor = true;
      // 
      // selMatCladding
      // 
      resources.ApplyResources(this.selMatCladding, "selMatCladding");
      this.selMatCladding.Name = "selMatCladding";
      // 
      // selTexCladding
      // 
      resources.ApplyResources(this.selTexCladding, "selTexCladding");
      this.selTexCladding.Name = "selTexCladding";
      this.selTexCladding.TextureTransform = null;
      // 
      // lblGladding
      // 
      resources.ApplyResources(this.lblGladding, "lblGladding");
      this.lblGladding.Name = "lblGladding";
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.boxStandingSeamElement);
      this.Controls.Add(this.cbWithStandingSeamCladding);
      this.Name = "StandingSeamCladdingPage";
      this.Load += new System.EventHandler(this.OnInitSketches);
      ((System.ComponentModel.ISupportInitialize)(this.boxHightEdges)).EndInit();
      this.boxHightEdges.ResumeLayout(false);
      this.boxHightEdges.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSegmentWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHightLedges)).EndInit();
      this.boxStandingSeamElement.ResumeLayout(false);
      this.boxStandingSeamElement.PerformLayout();
      this.boxMaterial.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.selMatCladding)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

      }

    #endregion

    private CheckBox cbWithStandingSeamCladding;
    private TextBox txtLettering;
    private Label label1;
    private UltraGroupBox boxHightEdges;
    private NumericEditor numHightLedges;
    private Label lbHightLedges;
    private CyGUI.Sketches.SketchStatic sketchStatic1;
    /// <summary>
    /// UpdateDialogData sets its Enabled from the cladding's Create flag, so every control inside
    /// follows the check box.
    /// </summary>
    private GroupBox boxStandingSeamElement;
    private GroupBox boxMaterial;
    private CyAEC.Materials.AECMaterialSelector selMatCladding;
    private CyCore.Graphics3D.TextureTransformSelector selTexCladding;
    private Label lblGladding;
    private CheckBox chkFreezeMat;
    private NumericEditor numSegmentWidth;
    private Label lbLedgesWidthTop;
    #endregion
    }
  }
