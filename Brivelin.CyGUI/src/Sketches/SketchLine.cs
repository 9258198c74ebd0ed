/*
 * A sketch element drawn as a straight segment between two points. Draw maps both endpoints to
 * device coordinates, strokes them, and rebuilds the selection polygon around the drawn segment.
 * GetBox gives the bounding box of the endpoints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
	public class SketchLine : SketchPrimitive
	{
		/// <summary>
		/// Half-height in device pixels of the selection band. Endpoints (10,20) and (50,20) give
		/// the polygon (10,23), (50,23), (50,17), (10,17).
		/// </summary>
		private const int sizeFactor = 3;

		protected Line2 line = new Line2();

		#region constructors
		public SketchLine(ISketchDynamic parentSketch) : base(parentSketch)
		{
			// Takes the transformation from the parent's base sketch, so a parent is required.
			transformation = parent.BaseSketch.Transformation;
		}
		public SketchLine(ISketchDynamic parentSketch, Line2 line2)
			: this(parentSketch)
		{
			// The endpoints go into this item's own Line2, not by keeping a reference to line2.
			line.CopyValuesFrom(line2);
		}
		#endregion
		#region public members
		public override object Clone()
		{
			SketchLine clone = new SketchLine(parent, line);
			CopyValues(clone);
			return clone;
		}

		public override BBox2 GetBox()
		{
			try
			{
				return new BBox2(line.p1, line.p2);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetBox", ex, LoggingType.Exception);
				return null;
			}
		}

		public override void Draw(Graphics g, SketchTransformation trans)
		{
			Pen pen = lineProps.CreatePen(g);
			// With no pen, the selection polygon keeps the points from the previous draw.
			if (pen == null)
				return; // can't draw nothin'
			if (selected)
				pen.Color = Color.Red;

			Point[] ptsLine = new Point[2];
			ptsLine[0] = trans.ViewManCtoDC(line.p1);
			ptsLine[1] = trans.ViewManCtoDC(line.p2);

			g.DrawLine(pen, ptsLine[0], ptsLine[1]);

			// Assign the poly to the points of this element, which are
			// used to select the curves (polygon).
			selectPoly.Points.Clear();
			selectPoly.Points.Add(new Vector2(ptsLine[0].X, ptsLine[0].Y + sizeFactor));
			selectPoly.Points.Add(new Vector2(ptsLine[1].X, ptsLine[1].Y + sizeFactor));
			selectPoly.Points.Add(new Vector2(ptsLine[1].X, ptsLine[1].Y - sizeFactor));
			selectPoly.Points.Add(new Vector2(ptsLine[0].X, ptsLine[0].Y - sizeFactor));

			pen.Dispose();
		}
		#endregion
		#region public properties
		public Line2 Line
		{
			get { return line; }
		}
		#endregion
	}
}
