/*
 * Draws a header strip whose text sits on a horizontal gradient running from a darker to a lighter
 * blue. The gradient brush and the drawing rectangles are rebuilt on each resize, and OnPaint
 * fills the whole control with that brush, so background painting is left empty. A change of text
 * repaints the header at once instead of waiting for the next paint cycle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;


namespace Brivelin.CyGUI.Base
{
	public class CyPageHeader : Control
	{
		/// <summary>
		/// Created in InitializeComponent, but Dispose does not dispose it.
		/// </summary>
		private System.ComponentModel.Container components;

		private Color backColor1;
		private Color backColor2;
		/// <summary>
		/// Owned by this control: it is replaced in CreateBrush and disposed in Dispose.
		/// </summary>
		private LinearGradientBrush drawBrush;
		private Rectangle drawRect;
		private RectangleF drawTextRect;



		public CyPageHeader()
		{
			InitializeComponent();

			drawTextRect = new RectangleF(0, 0, 1, 1);
			backColor1 = System.Drawing.Color.FromArgb(140, 170, 200);
			backColor2 = System.Drawing.Color.FromArgb(228, 238, 248);
			ForeColor = System.Drawing.Color.FromArgb(0, 0, 100);
			// The brush must exist before the first paint, because OnPaint uses it without a null
			// check.
			CreateBrush();
		}


		protected override void Dispose(bool isDisposing)
		{
			if (drawBrush != null) drawBrush.Dispose();
			base.Dispose(isDisposing);
		}



		//----------------------------------------------------------------------
		// Initialization
		//----------------------------------------------------------------------

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Size = new Size(276, 20);
			Font = new System.Drawing.Font("Tahoma", 8);
		}



		//----------------------------------------------------------------------
		// Overridden Methods
		//----------------------------------------------------------------------

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// The gradient covers the full client area, which is why OnPaintBackground can do
			// nothing.
			e.Graphics.FillRectangle(drawBrush, 0, 0, Width, Height);
			using (SolidBrush textBrush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(Text, Font, textBrush, drawTextRect);
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Invalidation only marks the area for painting, so the brush rebuilt on the next line
			// is ready before the paint runs.
			Invalidate(ClientRectangle, false);
			CreateBrush();
		}


		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate(ClientRectangle, false);
			// Update paints the invalidated area immediately rather than leaving it queued.
			Update();
		}



		//----------------------------------------------------------------------
		// Control-specific Methods
		//----------------------------------------------------------------------

		protected void CreateBrush()
		{
			// Both rectangles follow the new size even when it is zero, and only the brush is kept
			// from before.
			drawTextRect = new Rectangle(0, 0, Width, Height);
			drawRect = new Rectangle(0, 0, Width, Height);
			// A gradient needs an area: while the layout shrinks the header to nothing, the old brush stays.
			if (Width <= 0 || Height <= 0) return;
			if (drawBrush != null) drawBrush.Dispose();
			drawBrush = new LinearGradientBrush(drawRect, backColor1, backColor2, LinearGradientMode.Horizontal);
		}
	}
}
