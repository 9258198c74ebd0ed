/*
 * Edits a 2D line's length, colour, pen style and pen width in a dialog page. InitializeComponent
 * builds the controls, and the constructor routes their change events to OnDialogPageChanged.
 * UpdateDialogData moves values between the controls and a Line2DProperties object held in Data:
 * false fills the controls and true writes them back. The updatingDialogData flag is set for the
 * whole transfer and is shared with the change events that the transfer raises.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public class Line2DPropertyPage : CyUserDialogPage
	{
		public Line2DPropertyPage()
		{
			// The controls are created here, so this call must come before the handlers below are
			// attached to them.
			InitializeComponent();
			// Each control reports its change to the page, which writes the values back to the
			// line's properties (UpdateDialogData); nothing else moves them there before OK.
			numLength.ValueChanged += new EventHandler(OnDialogPageChanged);
			colColor.ColorChanged += new EventHandler(ColorChanged);
			cboPenStyle.SelectedIndexChanged += new EventHandler(PenStyleChanged);
			cboPenWidth.PenWidthChanged += new PenWidthChangedEventHandler(PenWidthChanged);
		}

		private GroupBox grpDimensions;
		private Brivelin.CyGUI.Controls.NumericEditor numLength;
		private Label lblLength;
		private System.Windows.Forms.GroupBox grpLineProps;
		private PenWidthComboBox cboPenWidth;
		private ColorSelector colColor;
		private Label lblPenWidth;
		private PenStyleComboBox cboPenStyle;
		private Label lblPenstyle;
		private Label lblColor;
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
			// Setting a control below can raise a change event. This guard stops that event from
			// starting a nested transfer.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.NoData;
			}

			// Data of any other type returns NoProperty and leaves every control as it is.
			Line2DProperties lineProps = this.Data as Line2DProperties;
			if (lineProps == null)
			{
				return UpdateDialogDataResult.NoProperty;
			}

			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			// false loads length, colour, pen style and width into the controls. true writes the
			// same four values back.
			if (!updateDialogData)
			{
				numLength.Value = lineProps.Length;
				colColor.Color = lineProps.LineProps.LineColor;
				cboPenStyle.SelectedPenStyle = lineProps.LineProps.PenStyle;
				cboPenWidth.PenWidth = lineProps.LineProps.Width;

				// Updated marks a load into the controls, and Transferred marks a write back to
				// the line, so callers can tell the two directions apart.
				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				lineProps.Length = numLength.Value;
				lineProps.LineProps.LineColor = colColor.Color;
				lineProps.LineProps.PenStyle = cboPenStyle.SelectedPenStyle;
				lineProps.LineProps.Width = cboPenWidth.PenWidth;

				result = UpdateDialogDataResult.Transferred;
			}

			this.updatingDialogData = false;

			return result;
		}

		/// <summary>
		/// Each control change is reported to the host as DialogChangeReason.Changed, with the
		/// control's own event args passed along.
		/// </summary>
		private void PenWidthChanged(object sender, PenWidthChangedEventArgs e)
		{
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.Changed, e));
		}

		private void ColorChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.Changed, e));
		}

		private void PenStyleChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.Changed, e));
		}

		/// <summary>
		/// The layout is generated by the form designer, and sizes, positions and texts come from
		/// this page's resources through ApplyResources. The starting values set here (length 1,
		/// pen width 0.01, white colour) are replaced as soon as UpdateDialogData loads a line.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Line2DPropertyPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.numLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblLength = new System.Windows.Forms.Label();
			this.grpLineProps = new System.Windows.Forms.GroupBox();
			this.cboPenWidth = new Brivelin.CyGUI.Controls.PenWidthComboBox();
			this.colColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.lblPenWidth = new System.Windows.Forms.Label();
			this.cboPenStyle = new Brivelin.CyGUI.Drawing.PenStyleComboBox();
			this.lblPenstyle = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			this.grpLineProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboPenStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.numLength);
			this.grpDimensions.Controls.Add(this.lblLength);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// numLength
			// 
			this.numLength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numLength, "numLength");
			this.numLength.Name = "numLength";
			this.numLength.Value = 1;
			this.numLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblLength
			// 
			resources.ApplyResources(this.lblLength, "lblLength");
			this.lblLength.Name = "lblLength";
			// 
			// grpLineProps
			// 
			this.grpLineProps.Controls.Add(this.cboPenWidth);
			this.grpLineProps.Controls.Add(this.colColor);
			this.grpLineProps.Controls.Add(this.lblPenWidth);
			this.grpLineProps.Controls.Add(this.cboPenStyle);
			this.grpLineProps.Controls.Add(this.lblPenstyle);
			this.grpLineProps.Controls.Add(this.lblColor);
			resources.ApplyResources(this.grpLineProps, "grpLineProps");
			this.grpLineProps.Name = "grpLineProps";
			this.grpLineProps.TabStop = false;
			// 
			// cboPenWidth
			// 
			this.cboPenWidth.FormattingEnabled = true;
			resources.ApplyResources(this.cboPenWidth, "cboPenWidth");
			this.cboPenWidth.Name = "cboPenWidth";
			this.cboPenWidth.PenWidth = 0.01F;
			// 
			// colColor
			// 
			this.colColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colColor, "colColor");
			this.colColor.Name = "colColor";
			// 
			// lblPenWidth
			// 
			resources.ApplyResources(this.lblPenWidth, "lblPenWidth");
			this.lblPenWidth.Name = "lblPenWidth";
			// 
			// cboPenStyle
			// 
			this.cboPenStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboPenStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboPenStyle, "cboPenStyle");
			this.cboPenStyle.Name = "cboPenStyle";
			// 
			// lblPenstyle
			// 
			resources.ApplyResources(this.lblPenstyle, "lblPenstyle");
			this.lblPenstyle.Name = "lblPenstyle";
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// Line2DPropertyPage
			// 
			this.Controls.Add(this.grpLineProps);
			this.Controls.Add(this.grpDimensions);
			this.Name = "Line2DPropertyPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			this.grpLineProps.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cboPenStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
