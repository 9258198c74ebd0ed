/*
 * Builds the page's controls: a hall-roof check box, a truss group with width, height and top-edge
 * pitch editors, an axis group whose sketch carries the e and e1 spacing editors, a hall purlin
 * button and a transfer button. Text, sizes and positions come from the class resources, and each
 * editor and button is wired to a handler in the other part of the class.
 */
using Brivelin.CyGUI.Controls ;
using Brivelin.CyGUI.Sketches ;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
	partial class RoofHallConsPage
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The components container is released only on explicit disposal; the base call then
		/// releases the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended and the editors stay in BeginInit while resources are applied, so
		/// each control is set in one pass; EndInit and ResumeLayout at the end commit the result.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofHallConsPage));
			this.ckWithHallRoof = new System.Windows.Forms.CheckBox();
			this.lbTrussWidth = new System.Windows.Forms.Label();
			this.groupBoxTruss = new System.Windows.Forms.GroupBox();
			this.numPitchTopEdge = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label3 = new System.Windows.Forms.Label();
			this.numTrussHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbTrussHeight = new System.Windows.Forms.Label();
			this.numTrussWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupBoxAxis = new System.Windows.Forms.GroupBox();
			this.sketchStatic1 = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.numE = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbTrussE1 = new System.Windows.Forms.Label();
			this.lbTrussEcirca = new System.Windows.Forms.Label();
			this.numE1 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupBoxHallPurlins = new System.Windows.Forms.GroupBox();
			this.btHallPurlins = new System.Windows.Forms.Button();
			this.btTransfer = new System.Windows.Forms.Button();
			this.groupBoxTruss.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPitchTopEdge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTrussHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTrussWidth)).BeginInit();
			this.groupBoxAxis.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numE1)).BeginInit();
			this.groupBoxHallPurlins.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ckWithHallRoof
			// 
			resources.ApplyResources(this.ckWithHallRoof, "ckWithHallRoof");
			this.ckWithHallRoof.Name = "ckWithHallRoof";
			this.ckWithHallRoof.UseVisualStyleBackColor = true;
			this.ckWithHallRoof.CheckedChanged += new System.EventHandler(this.ckWithHallRoof_CheckedChanged);
			// 
			// lbTrussWidth
			// 
			resources.ApplyResources(this.lbTrussWidth, "lbTrussWidth");
			this.lbTrussWidth.Name = "lbTrussWidth";
			// 
			// groupBoxTruss
			// 
			this.groupBoxTruss.Controls.Add(this.numPitchTopEdge);
			this.groupBoxTruss.Controls.Add(this.label3);
			this.groupBoxTruss.Controls.Add(this.numTrussHeight);
			this.groupBoxTruss.Controls.Add(this.lbTrussHeight);
			this.groupBoxTruss.Controls.Add(this.numTrussWidth);
			this.groupBoxTruss.Controls.Add(this.lbTrussWidth);
			resources.ApplyResources(this.groupBoxTruss, "groupBoxTruss");
			this.groupBoxTruss.Name = "groupBoxTruss";
			this.groupBoxTruss.TabStop = false;
			// 
			// numPitchTopEdge
			// 
			this.numPitchTopEdge.BackColor = System.Drawing.Color.Transparent;
			this.numPitchTopEdge.LabelWidth = 24;
			resources.ApplyResources(this.numPitchTopEdge, "numPitchTopEdge");
			this.numPitchTopEdge.Name = "numPitchTopEdge";
			this.numPitchTopEdge.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			this.numPitchTopEdge.ValueChanged += new System.EventHandler(this.numPitchTopEdge_ValueChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// numTrussHeight
			// 
			this.numTrussHeight.BackColor = System.Drawing.Color.Transparent;
			this.numTrussHeight.LabelWidth = 24;
			resources.ApplyResources(this.numTrussHeight, "numTrussHeight");
			this.numTrussHeight.Name = "numTrussHeight";
			this.numTrussHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numTrussHeight.ValueChanged += new System.EventHandler(this.numTrussHeight_ValueChanged);
			// 
			// lbTrussHeight
			// 
			resources.ApplyResources(this.lbTrussHeight, "lbTrussHeight");
			this.lbTrussHeight.Name = "lbTrussHeight";
			// 
			// numTrussWidth
			// 
			this.numTrussWidth.BackColor = System.Drawing.Color.Transparent;
			this.numTrussWidth.LabelWidth = 24;
			resources.ApplyResources(this.numTrussWidth, "numTrussWidth");
			this.numTrussWidth.Name = "numTrussWidth";
			this.numTrussWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numTrussWidth.ValueChanged += new System.EventHandler(this.numTrussWidth_ValueChanged);
			// 
			// groupBoxAxis
			// 
			this.groupBoxAxis.Controls.Add(this.sketchStatic1);
			this.groupBoxAxis.Controls.Add(this.numE);
			this.groupBoxAxis.Controls.Add(this.lbTrussE1);
			this.groupBoxAxis.Controls.Add(this.lbTrussEcirca);
			this.groupBoxAxis.Controls.Add(this.numE1);
			resources.ApplyResources(this.groupBoxAxis, "groupBoxAxis");
			this.groupBoxAxis.Name = "groupBoxAxis";
			this.groupBoxAxis.TabStop = false;
			// 
			// sketchStatic1
			// 
			this.sketchStatic1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.sketchStatic1, "sketchStatic1");
			this.sketchStatic1.Name = "sketchStatic1";
			this.sketchStatic1.TabStop = false;
			// 
			// numE
			// 
			this.numE.BackColor = System.Drawing.Color.Transparent;
			this.numE.LabelWidth = 24;
			resources.ApplyResources(this.numE, "numE");
			this.numE.Name = "numE";
			this.numE.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numE.ValueChanged += new System.EventHandler(this.numE_ValueChanged);
			// 
			// lbTrussE1
			// 
			resources.ApplyResources(this.lbTrussE1, "lbTrussE1");
			this.lbTrussE1.Name = "lbTrussE1";
			// 
			// lbTrussEcirca
			// 
			resources.ApplyResources(this.lbTrussEcirca, "lbTrussEcirca");
			this.lbTrussEcirca.Name = "lbTrussEcirca";
			// 
			// numE1
			// 
			this.numE1.BackColor = System.Drawing.Color.Transparent;
			this.numE1.LabelWidth = 24;
			resources.ApplyResources(this.numE1, "numE1");
			this.numE1.Name = "numE1";
			this.numE1.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numE1.ValueChanged += new System.EventHandler(this.numE1_ValueChanged);
			// 
			// groupBoxHallPurlins
			// 
			this.groupBoxHallPurlins.Controls.Add(this.btHallPurlins);
			resources.ApplyResources(this.groupBoxHallPurlins, "groupBoxHallPurlins");
			this.groupBoxHallPurlins.Name = "groupBoxHallPurlins";
			this.groupBoxHallPurlins.TabStop = false;
			// 
			// btHallPurlins
			// 
			resources.ApplyResources(this.btHallPurlins, "btHallPurlins");
			this.btHallPurlins.Name = "btHallPurlins";
			this.btHallPurlins.UseVisualStyleBackColor = true;
			this.btHallPurlins.Click += new System.EventHandler(this.btHallPurlins_Click);
			// 
			// btTransfer
			// 
			resources.ApplyResources(this.btTransfer, "btTransfer");
			this.btTransfer.Name = "btTransfer";
			this.btTransfer.UseVisualStyleBackColor = true;
			this.btTransfer.Click += new System.EventHandler(this.btTransfer_Click);
			// 
			// RoofHallConsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btTransfer);
			this.Controls.Add(this.groupBoxHallPurlins);
			this.Controls.Add(this.groupBoxAxis);
			this.Controls.Add(this.groupBoxTruss);
			this.Controls.Add(this.ckWithHallRoof);
			this.Name = "RoofHallConsPage";
			this.Load += new System.EventHandler(this.RoofHallConsPage_Load);
			this.groupBoxTruss.ResumeLayout(false);
			this.groupBoxTruss.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPitchTopEdge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTrussHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTrussWidth)).EndInit();
			this.groupBoxAxis.ResumeLayout(false);
			this.groupBoxAxis.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchStatic1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numE1)).EndInit();
			this.groupBoxHallPurlins.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox ckWithHallRoof;
		private System.Windows.Forms.Label lbTrussWidth;
		private System.Windows.Forms.GroupBox groupBoxTruss;
		private Brivelin.CyGUI.Controls.NumericEditor numTrussHeight;
		private System.Windows.Forms.Label lbTrussHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numTrussWidth;
		private System.Windows.Forms.GroupBox groupBoxAxis;
		private Brivelin.CyGUI.Sketches.SketchStatic sketchStatic1;
		private Brivelin.CyGUI.Controls.NumericEditor numPitchTopEdge;
		private System.Windows.Forms.Label label3;
		private Brivelin.CyGUI.Controls.NumericEditor numE;
		private System.Windows.Forms.Label lbTrussE1;
		private System.Windows.Forms.Label lbTrussEcirca;
		private Brivelin.CyGUI.Controls.NumericEditor numE1;
		private System.Windows.Forms.GroupBox groupBoxHallPurlins;
		private System.Windows.Forms.Button btHallPurlins;
		private System.Windows.Forms.Button btTransfer;
	}
}
