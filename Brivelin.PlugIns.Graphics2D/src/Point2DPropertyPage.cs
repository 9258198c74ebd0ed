/*
 * Edits a 2D point's marker color, diameter and drawing type. UpdateDialogData moves values
 * between the Point2DProperties in Data and the controls, in the direction its flag gives. It then
 * enables the diameter editor only for the Point drawing type.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public class Point2DPropertyPage : CyUserDialogPage
	{
		public Point2DPropertyPage()
		{
			InitializeComponent();
			// Each control reports its change to the page, which writes the values back to the
			// point's properties (UpdateDialogData); nothing else moves them there before OK.
			colColor.ColorChanged += new EventHandler(ColorChanged);
			numDiameter.ValueChanged += new EventHandler(OnDialogPageChanged);
			// optPoint has no handler of its own; both radio buttons share grpLineProps, so
			// checking optPoint clears optCross and that change still reaches the page.
			optCross.CheckedChanged += new EventHandler(OnDialogPageChanged);
		}

		private GroupBox grpLineProps;
		private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colColor;
		private Label lblColor;
		private NumericEditor numDiameter;
		private Label lblDiameter;
		private RadioButton optCross;
		private RadioButton optPoint;
		private readonly Container components;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Setting control values below fires their change events; while the flag is set, such
			// nested calls return NoData instead of running again.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.NoData;
			}

			Point2DProperties props = this.Data as Point2DProperties;
			if (props == null)
			{
				return UpdateDialogDataResult.NoProperty;
			}

			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			// With false the stored values are loaded into the controls; with true the controls
			// are written back.
			if (!updateDialogData)
			{
				colColor.Color = props.MarkerProps.MarkerColor;
				numDiameter.Value = props.Diameter;

				optCross.Checked = (props.DrawingType == PointDrawingType.Cross);
				optPoint.Checked = (props.DrawingType == PointDrawingType.Point);

				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				// Any state other than Cross checked is stored as Point.
				if (optCross.Checked)
				{
					props.DrawingType = PointDrawingType.Cross;
				}
				else
				{
					props.DrawingType = PointDrawingType.Point;
				}

				props.MarkerProps.MarkerColor = colColor.Color;
				props.Diameter = numDiameter.Value;

				result = UpdateDialogDataResult.Transferred;
			}

			this.updatingDialogData = false;

			// This uses the stored type, so in either direction the diameter editor is live only
			// for Point.
			if (props.DrawingType == PointDrawingType.Point)
			{
				lblDiameter.Enabled = true;
				numDiameter.Enabled = true;
			}
			else
			{
				lblDiameter.Enabled = false;
				numDiameter.Enabled = false;
			}

			return result;
		}

		private void ColorChanged(object sender, EventArgs e)
		{
			// Wraps the color event so the page receives a Changed reason together with the
			// original args.
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.Changed, e));
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Point2DPropertyPage));
			this.grpLineProps = new System.Windows.Forms.GroupBox();
			this.colColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.lblColor = new System.Windows.Forms.Label();
			this.numDiameter = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDiameter = new System.Windows.Forms.Label();
			this.optPoint = new System.Windows.Forms.RadioButton();
			this.optCross = new System.Windows.Forms.RadioButton();
			this.grpLineProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDiameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpLineProps
			// 
			this.grpLineProps.Controls.Add(this.optPoint);
			this.grpLineProps.Controls.Add(this.optCross);
			this.grpLineProps.Controls.Add(this.numDiameter);
			this.grpLineProps.Controls.Add(this.lblDiameter);
			this.grpLineProps.Controls.Add(this.colColor);
			this.grpLineProps.Controls.Add(this.lblColor);
			resources.ApplyResources(this.grpLineProps, "grpLineProps");
			this.grpLineProps.Name = "grpLineProps";
			this.grpLineProps.TabStop = false;
			// 
			// colColor
			// 
			this.colColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colColor, "colColor");
			this.colColor.Name = "colColor";
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// numDiameter
			// 
			this.numDiameter.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDiameter, "numDiameter");
			this.numDiameter.MaxValue = 10000;
			this.numDiameter.MinValue = 0.001;
			this.numDiameter.Name = "numDiameter";
			this.numDiameter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblDiameter
			// 
			resources.ApplyResources(this.lblDiameter, "lblDiameter");
			this.lblDiameter.Name = "lblDiameter";
			// 
			// optPoint
			// 
			resources.ApplyResources(this.optPoint, "optPoint");
			this.optPoint.Name = "optPoint";
			this.optPoint.TabStop = true;
			this.optPoint.UseVisualStyleBackColor = true;
			// 
			// optCross
			// 
			resources.ApplyResources(this.optCross, "optCross");
			this.optCross.Name = "optCross";
			this.optCross.TabStop = true;
			this.optCross.UseVisualStyleBackColor = true;
			// 
			// Point2DPropertyPage
			// 
			this.Controls.Add(this.grpLineProps);
			this.Name = "Point2DPropertyPage";
			resources.ApplyResources(this, "$this");
			this.grpLineProps.ResumeLayout(false);
			this.grpLineProps.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDiameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
