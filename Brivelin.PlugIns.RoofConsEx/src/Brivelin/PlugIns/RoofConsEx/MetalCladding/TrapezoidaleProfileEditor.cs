/*
 * Profile editor form: a split container holds a tab control with four pages. The first page has a
 * width editor, a text box and three buttons. Each of the other three pages pairs a sketch with a
 * coordinate table, and the middle one also has a segment count editor. On load only the middle
 * table gets a fixed list of four points, and the left and right tables stay empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConsEx.MetalCladding
{
	/// <summary>
	/// Klasse für die Trapezprofilbearbeitung
	/// </summary>
    public partial class TrapezoidaleProfileEditor : System.Windows.Forms.Form
    {
		#region KONSTRUKTOR/DESTRUKTOR
		/// <summary>
		/// Konstruktor
		/// </summary>
        public TrapezoidaleProfileEditor()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }

		/// <summary>
		/// Load-Event
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Ereignisinformationen.</param>
		private void TrapezoidaleProfileEditor_Load(object sender, EventArgs e)
		{
			// Test
			List<Vector2> coords = new List<Vector2>();
			// Values are in metres. Coords keeps this list instance without copying it, so later
			// edits in the table write their x and y straight into these Vector2 objects.
			coords.Add(new Vector2(0,0));
			coords.Add(new Vector2(0.001,0.01));
			coords.Add(new Vector2( 0.005, 0.015));
			coords.Add(new Vector2(12323, 0.1234567));			
			// Setting Coords rebuilds the grid with the row-update flag set, so the RowsAdded
			// handler does not append further points; with these four points the rows are numbered
			// 1 to 4.
			this.coordinateTableCrtlMiddle.Coords = coords;
		}

		/// <summary>
		/// Gibt vom System benutzte Ressourcen frei.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// Base disposal runs whether or not the components container exists.
			base.Dispose(disposing);
		}
		#endregion KONSTRUKTOR/DESTRUKTOR

		#region WINDOWS FORM DESIGNER STUFF
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrapezoidaleProfileEditor));
			Infragistics.Win.UltraWinTabControl.UltraTab __InfraDesignerTab0 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab __InfraDesignerTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab __InfraDesignerTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab __InfraDesignerTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.btSave = new System.Windows.Forms.Button();
			this.btNew = new System.Windows.Forms.Button();
			this.btRead = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbWidth = new System.Windows.Forms.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lbCntSegments = new System.Windows.Forms.Label();
			this.numCntSegs = new Brivelin.CyGUI.Controls.NumericEditor();
			this.sketchStatic2 = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.coordinateTableCrtlMiddle = new Brivelin.PlugIns.RoofConsEx.MetalCladding.CoordinateTableCrtl();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.coordinateTableCrtlLeft = new Brivelin.PlugIns.RoofConsEx.MetalCladding.CoordinateTableCrtl();
			this.sketchStatic3 = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.coordinateTableCrtlRight = new Brivelin.PlugIns.RoofConsEx.MetalCladding.CoordinateTableCrtl();
			this.sketchStatic4 = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tabProfileData = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntSegs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic2)).BeginInit();
			this.ultraTabPageControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic3)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabProfileData)).BeginInit();
			this.tabProfileData.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.sketchStatic1);
			this.ultraTabPageControl1.Controls.Add(this.textBox1);
			this.ultraTabPageControl1.Controls.Add(this.btSave);
			this.ultraTabPageControl1.Controls.Add(this.btNew);
			this.ultraTabPageControl1.Controls.Add(this.btRead);
			this.ultraTabPageControl1.Controls.Add(this.label1);
			this.ultraTabPageControl1.Controls.Add(this.numWidth);
			this.ultraTabPageControl1.Controls.Add(this.lbWidth);
			resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// sketchStatic1
			// 
			resources.ApplyResources(this.sketchStatic1, "sketchStatic1");
			this.sketchStatic1.BackColor = System.Drawing.Color.White;
			this.sketchStatic1.Name = "sketchStatic1";
			this.sketchStatic1.TabStop = false;
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// btSave
			// 
			resources.ApplyResources(this.btSave, "btSave");
			this.btSave.Name = "btSave";
			this.btSave.UseVisualStyleBackColor = true;
			// 
			// btNew
			// 
			resources.ApplyResources(this.btNew, "btNew");
			this.btNew.Name = "btNew";
			this.btNew.UseVisualStyleBackColor = true;
			// 
			// btRead
			// 
			resources.ApplyResources(this.btRead, "btRead");
			this.btRead.Name = "btRead";
			this.btRead.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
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
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.lbCntSegments);
			this.ultraTabPageControl2.Controls.Add(this.numCntSegs);
			this.ultraTabPageControl2.Controls.Add(this.sketchStatic2);
			this.ultraTabPageControl2.Controls.Add(this.coordinateTableCrtlMiddle);
			resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// lbCntSegments
			// 
			resources.ApplyResources(this.lbCntSegments, "lbCntSegments");
			this.lbCntSegments.Name = "lbCntSegments";
			// 
			// numCntSegs
			// 
			resources.ApplyResources(this.numCntSegs, "numCntSegs");
			this.numCntSegs.BackColor = System.Drawing.Color.Transparent;
			this.numCntSegs.Name = "numCntSegs";
			// 
			// sketchStatic2
			// 
			resources.ApplyResources(this.sketchStatic2, "sketchStatic2");
			this.sketchStatic2.BackColor = System.Drawing.Color.White;
			this.sketchStatic2.Name = "sketchStatic2";
			this.sketchStatic2.TabStop = false;
			// 
			// coordinateTableCrtlMiddle
			// 
			resources.ApplyResources(this.coordinateTableCrtlMiddle, "coordinateTableCrtlMiddle");
			this.coordinateTableCrtlMiddle.Coords = null;
			this.coordinateTableCrtlMiddle.Name = "coordinateTableCrtlMiddle";
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.Add(this.coordinateTableCrtlLeft);
			this.ultraTabPageControl3.Controls.Add(this.sketchStatic3);
			resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			// 
			// coordinateTableCrtlLeft
			// 
			this.coordinateTableCrtlLeft.Coords = null;
			resources.ApplyResources(this.coordinateTableCrtlLeft, "coordinateTableCrtl1");
			this.coordinateTableCrtlLeft.Name = "coordinateTableCrtl1";
			// 
			// sketchStatic3
			// 
			resources.ApplyResources(this.sketchStatic3, "sketchStatic3");
			this.sketchStatic3.BackColor = System.Drawing.Color.White;
			this.sketchStatic3.Name = "sketchStatic3";
			this.sketchStatic3.TabStop = false;
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.coordinateTableCrtlRight);
			this.ultraTabPageControl4.Controls.Add(this.sketchStatic4);
			resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			// 
			// coordinateTableCrtlRight
			// 
			resources.ApplyResources(this.coordinateTableCrtlRight, "coordinateTableCrtl2");
			this.coordinateTableCrtlRight.Coords = null;
			this.coordinateTableCrtlRight.Name = "coordinateTableCrtl2";
			// 
			// sketchStatic4
			// 
			resources.ApplyResources(this.sketchStatic4, "sketchStatic4");
			this.sketchStatic4.BackColor = System.Drawing.Color.White;
			this.sketchStatic4.Name = "sketchStatic4";
			this.sketchStatic4.TabStop = false;
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel2.Controls.Add(this.tabProfileData);
			// 
			// tabProfileData
			// 
			this.tabProfileData.Controls.Add(this.ultraTabSharedControlsPage1);
			this.tabProfileData.Controls.Add(this.ultraTabPageControl1);
			this.tabProfileData.Controls.Add(this.ultraTabPageControl2);
			this.tabProfileData.Controls.Add(this.ultraTabPageControl3);
			this.tabProfileData.Controls.Add(this.ultraTabPageControl4);
			resources.ApplyResources(this.tabProfileData, "tabProfileData");
			this.tabProfileData.Name = "tabProfileData";
			this.tabProfileData.SharedControlsPage = this.ultraTabSharedControlsPage1;
			__InfraDesignerTab0.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources(__InfraDesignerTab0, "ultraTab1");
			__InfraDesignerTab0.ForceApplyResources = "";
			__InfraDesignerTab1.TabPage = this.ultraTabPageControl2;
			resources.ApplyResources(__InfraDesignerTab1, "ultraTab2");
			__InfraDesignerTab1.ForceApplyResources = "";
			__InfraDesignerTab2.TabPage = this.ultraTabPageControl3;
			resources.ApplyResources(__InfraDesignerTab2, "ultraTab3");
			__InfraDesignerTab2.ForceApplyResources = "";
			__InfraDesignerTab3.TabPage = this.ultraTabPageControl4;
			resources.ApplyResources(__InfraDesignerTab3, "ultraTab4");
			__InfraDesignerTab3.ForceApplyResources = "";
			this.tabProfileData.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            __InfraDesignerTab0,
            __InfraDesignerTab1,
            __InfraDesignerTab2,
            __InfraDesignerTab3});
			this.tabProfileData.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio2005;
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// TrapezoidaleProfileEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "TrapezoidaleProfileEditor";
			this.Load += new System.EventHandler(this.TrapezoidaleProfileEditor_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntSegs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic2)).EndInit();
			this.ultraTabPageControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic3)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic4)).EndInit();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabProfileData)).EndInit();
			this.tabProfileData.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion WINDOWS FORM DESIGNER STUFF
		#region MEMBER
		private SplitContainer splitContainer1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabProfileData;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private CoordinateTableCrtl coordinateTableCrtlMiddle;
		private Label label1;
		private TextBox textBox1;
		private Button btSave;
		private Button btNew;
		private Button btRead;
		private CyGUI.Controls.NumericEditor numWidth;
		private Label lbWidth;
		private CyGUI.Sketches.SketchStatic sketchStatic1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private CyGUI.Sketches.SketchStatic sketchStatic2;
		private Label lbCntSegments;
		private CyGUI.Controls.NumericEditor numCntSegs;
		private CyGUI.Sketches.SketchStatic sketchStatic3;
		/// <summary>
		/// Its Name and resource key are coordinateTableCrtl1, not the field name, so lookups by
		/// name or in the resource file must use that key.
		/// </summary>
		private CoordinateTableCrtl coordinateTableCrtlLeft;
		private CyGUI.Sketches.SketchStatic sketchStatic4;
		/// <summary>
		/// Name and resource key here are coordinateTableCrtl2, not the field name.
		/// </summary>
		private CoordinateTableCrtl coordinateTableCrtlRight;
		#endregion MEMBER
    }
}
