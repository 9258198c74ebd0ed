/*
 * A small dialog for editing two angle-valued numbers, a view angle and a slope, each held in a
 * double field that callers read and write through properties. The fields and editors are linked
 * both ways. Typing in an editor updates its field through ValueChanged. Values set through the
 * properties reach the editors only when RefreshValues is called.
 */
using System;
using System.Windows.Forms;
namespace Brivelin.CyCore.Views
{
	public class PerspectiveDialog : CyGUI.Base.CyDialog
	{
		private double m_viewAngle;

		private double m_slope;

		private System.ComponentModel.IContainer components;

		private Label label1;

		private CyGUI.Controls.NumericEditor numSlope;

		private Label label2;

		private CyGUI.Controls.NumericEditor numViewAngle;

		public double ViewAngle
		{
			get
			{
				return this.m_viewAngle;
			}
			set
			{
				this.m_viewAngle = value;
			}
		}

		public double Slope
		{
			get
			{
				return this.m_slope;
			}
			set
			{
				this.m_slope = value;
			}
		}

		public PerspectiveDialog()
		{
			this.InitializeComponent();
		}

		private void numViewAngle_ValueChanged(object sender, EventArgs e)
		{
			this.m_viewAngle = this.numViewAngle.Value;
		}

		private void numSlope_ValueChanged(object sender, EventArgs e)
		{
			this.m_slope = this.numSlope.Value;
		}

		public void RefreshValues()
		{
			this.numViewAngle.Value = this.m_viewAngle;
			this.numSlope.Value = this.m_slope;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.CyCore.Views.PerspectiveDialog));
			this.label1 = new Label();
			this.numSlope = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label2 = new Label();
			this.numViewAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)this.numSlope).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numViewAngle).BeginInit();
			base.SuspendLayout();
			resources.ApplyResources(this.label1, "lblSlope");
			this.label1.Name = "lblSlope";
			this.numSlope.BackColor = System.Drawing.Color.Transparent;
			this.numSlope.DecimalPlaces = -4;
			resources.ApplyResources(this.numSlope, "numSlope");
			this.numSlope.MaxValue = 1000.0;
			this.numSlope.MinValue = -1000.0;
			this.numSlope.Name = "numSlope";
			this.numSlope.Value = 1.0;
			this.numSlope.ValueType = Brivelin.CyGUI.Controls.NumericValueType.AngleDeg;
			this.numSlope.ValueChanged += new EventHandler(this.numSlope_ValueChanged);
			resources.ApplyResources(this.label2, "lblViewAngle");
			this.label2.Name = "lblViewAngle";
			this.numViewAngle.BackColor = System.Drawing.Color.Transparent;
			this.numViewAngle.DecimalPlaces = -4;
			resources.ApplyResources(this.numViewAngle, "numViewAngle");
			this.numViewAngle.MaxValue = 1000.0;
			this.numViewAngle.MinValue = -1000.0;
			this.numViewAngle.Name = "numViewAngle";
			this.numViewAngle.Value = 1.0;
			this.numViewAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.AngleDeg;
			this.numViewAngle.ValueChanged += new EventHandler(this.numViewAngle_ValueChanged);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.label1);
			base.Controls.Add(this.numSlope);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.numViewAngle);
			base.Name = "PerspectiveDialog";
			((System.ComponentModel.ISupportInitialize)this.numSlope).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numViewAngle).EndInit();
			base.ResumeLayout(false);
		}
	}
}
