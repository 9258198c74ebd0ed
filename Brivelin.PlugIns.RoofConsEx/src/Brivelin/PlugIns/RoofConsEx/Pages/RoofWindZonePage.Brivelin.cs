/*
 * Designer half of RoofWindZonePage. InitializeComponent builds two direction boxes, each with a
 * width editor, a sketch and an inner box holding an effect-width editor and a criterion label. It
 * also builds a height box with h and 2*h editors, an automatic checkbox, labels and an empty
 * preview panel. Texts and positions come from resources, and the method hooks Load, which fills
 * the panel.
 */
namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Sketches;
    using Brivelin.CyGUI.Controls;

    using FenviVan.MelvaTix.Elements.Roof;
    using FenviVan.MelvaTix.DortaRo.RoofWindZone;

    public partial class RoofWindZonePage : CyUserDialogPage
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Verwendete Ressourcen bereinigen

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal releases the container; finalization passes false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofWindZonePage));
            this.boxDir90 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numE0 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbCrit0 = new System.Windows.Forms.Label();
            this.lbWidthE = new System.Windows.Forms.Label();
            this.numB0 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.sketchStatic2 = new Brivelin.CyGUI.Sketches.SketchStatic();
            this.label6 = new System.Windows.Forms.Label();
            this.cbAutomatic = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.num2xH = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numH = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbHx2 = new System.Windows.Forms.Label();
            this.lbHight = new System.Windows.Forms.Label();
            this.boxDir9 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numE9O = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbCrit9O = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numB9O = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label7 = new System.Windows.Forms.Label();
            this.sketchStatic3 = new Brivelin.CyGUI.Sketches.SketchStatic();
            this.boxDir90.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numE0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num2xH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).BeginInit();
            this.boxDir9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numE9O)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB9O)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // boxDir90
            // 
            this.boxDir90.Controls.Add(this.groupBox2);
            this.boxDir90.Controls.Add(this.numB0);
            this.boxDir90.Controls.Add(this.sketchStatic2);
            this.boxDir90.Controls.Add(this.label6);
            resources.ApplyResources(this.boxDir90, "boxDir90");
            this.boxDir90.Name = "boxDir90";
            this.boxDir90.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numE0);
            this.groupBox2.Controls.Add(this.lbCrit0);
            this.groupBox2.Controls.Add(this.lbWidthE);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // numE0
            // 
            this.numE0.BackColor = System.Drawing.Color.Transparent;
            this.numE0.LabelWidth = 24;
            resources.ApplyResources(this.numE0, "numE0");
            this.numE0.Name = "numE0";
            this.numE0.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lbCrit0
            // 
            resources.ApplyResources(this.lbCrit0, "lbCrit0");
            this.lbCrit0.Name = "lbCrit0";
            // 
            // lbWidthE
            // 
            resources.ApplyResources(this.lbWidthE, "lbWidthE");
            this.lbWidthE.Name = "lbWidthE";
            // 
            // numB0
            // 
            this.numB0.BackColor = System.Drawing.Color.Transparent;
            this.numB0.LabelWidth = 24;
            resources.ApplyResources(this.numB0, "numB0");
            this.numB0.Name = "numB0";
            this.numB0.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // sketchStatic2
            // 
            this.sketchStatic2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.sketchStatic2, "sketchStatic2");
            this.sketchStatic2.Name = "sketchStatic2";
            this.sketchStatic2.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbAutomatic
            // 
            resources.ApplyResources(this.cbAutomatic, "cbAutomatic");
            this.cbAutomatic.Name = "cbAutomatic";
            this.cbAutomatic.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // previewPanel
            // 
            resources.ApplyResources(this.previewPanel, "previewPanel");
            this.previewPanel.Name = "previewPanel";
            // 
            // sketchStatic1
            // 
            this.sketchStatic1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.sketchStatic1, "sketchStatic1");
            this.sketchStatic1.Name = "sketchStatic1";
            this.sketchStatic1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.num2xH);
            this.groupBox3.Controls.Add(this.numH);
            this.groupBox3.Controls.Add(this.lbHx2);
            this.groupBox3.Controls.Add(this.sketchStatic1);
            this.groupBox3.Controls.Add(this.lbHight);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // num2xH
            // 
            this.num2xH.BackColor = System.Drawing.Color.Transparent;
            this.num2xH.LabelWidth = 24;
            resources.ApplyResources(this.num2xH, "num2xH");
            this.num2xH.Name = "num2xH";
            this.num2xH.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numH
            // 
            this.numH.BackColor = System.Drawing.Color.Transparent;
            this.numH.LabelWidth = 24;
            resources.ApplyResources(this.numH, "numH");
            this.numH.Name = "numH";
            this.numH.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lbHx2
            // 
            resources.ApplyResources(this.lbHx2, "lbHx2");
            this.lbHx2.Name = "lbHx2";
            // 
            // lbHight
            // 
            resources.ApplyResources(this.lbHight, "lbHight");
            this.lbHight.Name = "lbHight";
            // 
            // boxDir9
            // 
            this.boxDir9.Controls.Add(this.groupBox1);
            this.boxDir9.Controls.Add(this.numB9O);
            this.boxDir9.Controls.Add(this.label7);
            this.boxDir9.Controls.Add(this.sketchStatic3);
            resources.ApplyResources(this.boxDir9, "boxDir9");
            this.boxDir9.Name = "boxDir9";
            this.boxDir9.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numE9O);
            this.groupBox1.Controls.Add(this.lbCrit9O);
            this.groupBox1.Controls.Add(this.label9);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numE9O
            // 
            this.numE9O.BackColor = System.Drawing.Color.Transparent;
            this.numE9O.LabelWidth = 24;
            resources.ApplyResources(this.numE9O, "numE9O");
            this.numE9O.Name = "numE9O";
            this.numE9O.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lbCrit9O
            // 
            resources.ApplyResources(this.lbCrit9O, "lbCrit9O");
            this.lbCrit9O.Name = "lbCrit9O";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // numB9O
            // 
            this.numB9O.BackColor = System.Drawing.Color.Transparent;
            this.numB9O.LabelWidth = 24;
            resources.ApplyResources(this.numB9O, "numB9O");
            this.numB9O.Name = "numB9O";
            this.numB9O.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // sketchStatic3
            // 
            this.sketchStatic3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.sketchStatic3, "sketchStatic3");
            this.sketchStatic3.Name = "sketchStatic3";
            this.sketchStatic3.TabStop = false;
            // 
            // RoofWindZonePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.boxDir9);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAutomatic);
            this.Controls.Add(this.boxDir90);
            this.Name = "RoofWindZonePage";
            this.Load += new System.EventHandler(this.RoofWindZonePage_Load);
            this.boxDir90.ResumeLayout(false);
            this.boxDir90.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numE0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num2xH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).EndInit();
            this.boxDir9.ResumeLayout(false);
            this.boxDir9.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numE9O)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB9O)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Holds numB0 and groupBox2 (numE0, lbCrit0), which the other half reads as the width 0
        /// values.
        /// </summary>
        private GroupBox boxDir90;
        /// <summary>
        /// Its state decides whether numH, numB0 and numB9O are editable; its change handler is
        /// attached in Load.
        /// </summary>
        private CheckBox cbAutomatic;
        private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Not created here; Load builds it and docks it into previewPanel, so it is null until
        /// then.
        /// </summary>
        private WindZonePreviewCrtl previewCrtl;
        private Panel previewPanel;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        /// <summary>
        /// Always shows twice numH and is never enabled.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor num2xH;
        private Brivelin.CyGUI.Controls.NumericEditor numH;
        private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic1;
        private Label lbHx2;
        private Label lbHight;
        /// <summary>
        /// Its text is set at run time by comparing b with 2*h.
        /// </summary>
        private Label lbCrit0;
        private Label lbWidthE;
        private Label label6;
        private Brivelin.CyGUI.Controls.NumericEditor numE0;
        private Brivelin.CyGUI.Controls.NumericEditor numB0;
        /// <summary>
        /// Holds numB9O and groupBox1 (numE9O, lbCrit9O), the width 90 values.
        /// </summary>
        private GroupBox boxDir9;
        private GroupBox groupBox1;
        private Brivelin.CyGUI.Controls.NumericEditor numE9O;
        private Label lbCrit9O;
        private Label label9;
        private Brivelin.CyGUI.Controls.NumericEditor numB9O;
        private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic3;
        private Label label7;
    }
}
