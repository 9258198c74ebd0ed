using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Label that draws its text on one line, cutting the middle of a long path with an ellipsis
	/// instead of wrapping it.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(PathLabel), "Brivelin.CyGUI.Controls.PathLabel.bmp")]
	public class PathLabel : Label
	{
		/// <summary>
		/// Overide the OnPaint-Event to paint
		/// the text with special feature in mind.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// When disabled, system colours replace BackColor and ForeColor so the label looks
			// greyed out.
			SolidBrush backbrush	= new SolidBrush((this.Enabled)? this.BackColor: SystemColors.ControlLight);
			SolidBrush textbrush	= new SolidBrush((this.Enabled)? this.ForeColor: SystemColors.InactiveCaptionText);

			// Only the clip area is filled, but the text is laid out against the whole client area
			// so it sits in the same place however the repaint is clipped.
			e.Graphics.FillRectangle(backbrush, e.ClipRectangle);

			// display the string so that it won't wrap, and also, so that if it will not fit, the
			// end is shown
			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			stringFormat.Trimming = StringTrimming.EllipsisPath;
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.LineAlignment = StringAlignment.Center;

			e.Graphics.DrawString(this.Text, this.Font, textbrush, this.ClientRectangle, stringFormat);
			backbrush.Dispose();
			textbrush.Dispose();
			stringFormat.Dispose();
		}
	}
}
