/*
 * Builds the control tree of the corrugated cladding page: an on/off check box beside one group
 * box holding the lettering, ledge count, total width, a sketch group with the ledge height and
 * top width editors, and a material group. Captions and layout come from the resource file, and
 * Load runs OnInitSketches.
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
  partial class CorrugatedSheetCladdingPage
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
      // Only an explicit Dispose releases the designer container; the finalizer path (disposing
      // false) goes straight to the base.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrugatedSheetCladdingPage));
      this.cbWithCorrugatedSheetCladding = new System.Windows.Forms.CheckBox();
      this.txtLettering = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lbWidth = new System.Windows.Forms.Label();
      this.boxHightEdges = new Infragistics.Win.Misc.UltraGroupBox();
      this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
      this.numWidthTop = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lbLedgesWidthTop = new System.Windows.Forms.Label();
      this.numHightLedges = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lbHightLedges = new System.Windows.Forms.Label();
      this.numCntLedges = new Brivelin.CyGUI.Controls.NumericEditor();
      this.label2 = new System.Windows.Forms.Label();
      this.boxTrapezoidaleElement = new System.Windows.Forms.GroupBox();
      this.boxMaterial = new System.Windows.Forms.GroupBox();
      this.chkFreezeMat = new System.Windows.Forms.CheckBox();
      this.selMatCladding = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      this.selTexCladding = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
      this.lblGladding = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxHightEdges)).BeginInit();
      this.boxHightEdges.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidthTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHightLedges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numCntLedges)).BeginInit();
      this.boxTrapezoidaleElement.SuspendLayout();
      this.boxMaterial.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.selMatCladding)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // cbWithCorrugatedSheetCladding
      // 
      resources.ApplyResources(this.cbWithCorrugatedSheetCladding, "cbWithCorrugatedSheetCladding");
      this.cbWithCorrugatedSheetCladding.Name = "cbWithCorrugatedSheetCladding";
      this.cbWithCorrugatedSheetCladding.UseVisualStyleBackColor = true;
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
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      this.numWidth.Editable = false;
      this.numWidth.LabelWidth = 24;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lbWidth
      // 
      resources.ApplyResources(this.lbWidth, "lbWidth");
      this.lbWidth.Name = "lbWidth";
      // 
      // boxHightEdges
      // 
      this.boxHightEdges.Controls.Add(this.sketchStatic1);
      this.boxHightEdges.Controls.Add(this.numWidthTop);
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
      // numWidthTop
      // 
      this.numWidthTop.BackColor = System.Drawing.Color.Transparent;
      this.numWidthTop.LabelWidth = 24;
      resources.ApplyResources(this.numWidthTop, "numWidthTop");
      this.numWidthTop.Name = "numWidthTop";
      this.numWidthTop.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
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
      // numCntLedges
      // 
      this.numCntLedges.BackColor = System.Drawing.Color.Transparent;
      this.numCntLedges.LabelWidth = 24;
      resources.ApplyResources(this.numCntLedges, "numCntLedges");
      this.numCntLedges.MaxValue = 50D;
      this.numCntLedges.MinValue = 1D;
      this.numCntLedges.Name = "numCntLedges";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // boxTrapezoidaleElement
      // 
      this.boxTrapezoidaleElement.Controls.Add(this.boxMaterial);
      this.boxTrapezoidaleElement.Controls.Add(this.label1);
      this.boxTrapezoidaleElement.Controls.Add(this.numCntLedges);
      this.boxTrapezoidaleElement.Controls.Add(this.lbWidth);
      this.boxTrapezoidaleElement.Controls.Add(this.label2);
      this.boxTrapezoidaleElement.Controls.Add(this.numWidth);
      this.boxTrapezoidaleElement.Controls.Add(this.boxHightEdges);
      this.boxTrapezoidaleElement.Controls.Add(this.txtLettering);
      resources.ApplyResources(this.boxTrapezoidaleElement, "boxTrapezoidaleElement");
      this.boxTrapezoidaleElement.Name = "boxTrapezoidaleElement";
      this.boxTrapezoidaleElement.TabStop = false;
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
      this.Controls.Add(this.boxTrapezoidaleElement);
      this.Controls.Add(this.cbWithCorrugatedSheetCladding);
      this.Name = "CorrugatedSheetCladdingPage";
      this.Load += new System.EventHandler(this.OnInitSketches);
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxHightEdges)).EndInit();
      this.boxHightEdges.ResumeLayout(false);
      this.boxHightEdges.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidthTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHightLedges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numCntLedges)).EndInit();
      this.boxTrapezoidaleElement.ResumeLayout(false);
      this.boxTrapezoidaleElement.PerformLayout();
      this.boxMaterial.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.selMatCladding)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

      }

    #endregion

    private CheckBox cbWithCorrugatedSheetCladding;
    private TextBox txtLettering;
    private Label label1;
    /// <summary>
    /// Read-only: UpdateDialogData fills it with ledge count times ledge width and never reads it
    /// back.
    /// </summary>
    private NumericEditor numWidth;
    private Label lbWidth;
    private UltraGroupBox boxHightEdges;
    private NumericEditor numWidthTop;
    private Label lbLedgesWidthTop;
    private NumericEditor numHightLedges;
    private Label lbHightLedges;
    private CyGUI.Sketches.SketchStatic sketchStatic1;
    /// <summary>
    /// Limited to 1..50, which bounds the integer cast in UpdateDialogData.
    /// </summary>
    private NumericEditor numCntLedges;
    private Label label2;
    private GroupBox boxTrapezoidaleElement;
    private GroupBox boxMaterial;
    private CyAEC.Materials.AECMaterialSelector selMatCladding;
    private CyCore.Graphics3D.TextureTransformSelector selTexCladding;
    private Label lblGladding;
    private CheckBox chkFreezeMat;
    #endregion
    }
  }
