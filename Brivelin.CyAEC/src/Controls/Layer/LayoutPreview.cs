using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;

namespace Brivelin.CyAEC.Controls.Layer
{
	/// <summary>
	/// Shows a build-up as a section: its layers side by side, each as wide as its share of the
	/// thickness, load-bearing layers hatched, with the separators between them.
	/// </summary>
	public class LayoutPreview : UserControl, ISupportInitialize
	{
		private BaseLayoutProperties layoutProperties;

		/// <summary>
		/// The build-up shown, or null.
		/// </summary>
		public BaseLayoutProperties LayoutProperties
		{
			get { return layoutProperties; }
			set
			{
				layoutProperties = value;
				Invalidate();
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (layoutProperties == null || layoutProperties.Layers.Count == 0)
				return;
			double total = 0.0;
			foreach (BaseLayer layer in layoutProperties.Layers)
				total += layer.Width;
			if (total <= 0.0)
				return;
			Rectangle area = ClientRectangle;
			double x = area.Left;
			using (Brush hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal, Color.Gray, Color.White))
			{
				foreach (BaseLayer layer in layoutProperties.Layers)
				{
					double width = area.Width * layer.Width / total;
					RectangleF r = new RectangleF((float)x, area.Top, (float)width, area.Height - 1);
					if (layer.LoadBearing)
						e.Graphics.FillRectangle(hatch, r);
					e.Graphics.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
					x += width;
				}
			}
		}
	}
}
