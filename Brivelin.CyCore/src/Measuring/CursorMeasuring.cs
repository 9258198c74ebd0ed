/*
 * Draws live feedback for the 2D measuring tool once its first point exists: a black line from the
 * start point to the cursor, filled blue arrowheads at both ends, and rotated labels for distance
 * and direction. Draw acts only in a ViewMap2D that shares the tool's start view manager. For
 * LinePoint, Draw first intersects the snapped line with a line through the cursor along the
 * tool's Direction, and writes the hit back as the tool's StartPoint. CList draws in device
 * coordinates, derives sizes in pixels, and restores the Graphics state afterwards. The label font
 * belongs to the cursor and is released in Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Measuring
{
	public class CursorMeasuring : Cursor
	{
		/// <summary>
		/// Font used for both labels; created once per cursor.
		/// </summary>
		private readonly Font smallTextFont;
		private bool disposed;

		public CursorMeasuring(Tool tool) : base(tool)
		{
			smallTextFont = new Font ("Arial", 12);
		}
		protected override void Dispose( bool disposing )
		{
			try
			{
				// The flag makes repeated Dispose calls release the font only once, while the base
				// Dispose still runs every time.
				if( !disposed )
				{
					if( disposing )
					{
						if (smallTextFont != null)
							smallTextFont.Dispose();
					}
				}
				disposed = true;
			}
			finally
			{
				base.Dispose( disposing );
			}
		}
		public override void Draw
            (
                Graphics graphics,
                IViewMapGeo viewMap,
                Vector3 point
            )
		{
			base.Draw (graphics, viewMap, point);
			MeasuringTool measuringTool = Tool as MeasuringTool;
			if (measuringTool == null)
				return;

			// Only the view the measurement started in shows feedback.
			if (viewMap.ViewMan != measuringTool.StartViewMap.ViewMan)
				return;

			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null)
				return;

			// Nothing is drawn before the first point is set.
			if (measuringTool.Count < 1)
				return;

			switch (measuringTool.Type)
			{
				case MeasuringType.Distance:
					if (measuringTool.Count == 1)
						CList (graphics, viewMap2D, measuringTool.StartPoint, point);
					break;

				case MeasuringType.LinePoint:
					// Both lines are intersected in VD coordinates. On a hit, the intersection is
					// converted back with Ve and stored as the tool's StartPoint, so the start
					// point moves with the cursor. Without a hit nothing is drawn.
					if (measuringTool.Count == 1 && measuringTool.SnapLine != null)
					{
						Vector2 pl1 = viewMap2D.VD (measuringTool.SnapLine.p1);
						Vector2 pl2 = viewMap2D.VD (measuringTool.SnapLine.p2);

						Vector2 p1 = viewMap2D.VD (point);
						Vector2 p2 = viewMap2D.VD (point + measuringTool.Direction);
						Intersection2.LineIntersectionResult lir =
							Intersection2.IntersectionTwoLines (pl1, pl2, p1, p2);

						if (lir.Hit)
						{
							measuringTool.StartPoint = viewMap2D.Ve (lir.IntersectionPoint);
							CList (graphics, viewMap2D, measuringTool.StartPoint, point);
						}
					}
					break;
			}
		}

		private void CList
            (
                Graphics graphics, ViewMap2D viewMap2D,
                Vector3 startPoint, Vector3 contPoint
            )
		{
			ViewMan2D viewMan2D = viewMap2D.ViewMan as ViewMan2D;
			if (viewMan2D == null)
				return;

			// The state is saved for restoring in finally. The current transform's offsets are
			// kept as integers so they can be applied again after the rotation, and the Matrix
			// read from Transform is disposed once read.
			GraphicsState state = graphics.Save();
			Matrix matrix = graphics.Transform;

			int xOf = 0, yOf = 0;
			if (matrix != null)
			{
				xOf = (int)matrix.OffsetX;
				yOf =   (int)matrix.OffsetY;
				matrix.Dispose();
			}
			StringFormat stringFormat = null;
			try
			{
                Vector3 p1, p2, diff;
				p1 = viewMan2D.WCtoViewManC (startPoint);
				p2 = viewMan2D.WCtoViewManC (contPoint);
				diff = p2 - p1;

                Point dc1, dc2;
				dc1 = viewMap2D.WCtoDC (startPoint);
				dc2 = viewMap2D.WCtoDC (contPoint);

				graphics.DrawLine (Pens.Black, dc1, dc2);

                Vector2 dcToViewMan, pxToViewMan;
				// Twelve device pixels converted to view-manager units give the arrow length, so
				// arrowheads stay 12 px long at any zoom. The wing offset is 0.4 of that; for
				// example, if 12 px equals 0.6 units, nobSize is 0.24.
				dcToViewMan = viewMap2D.DCtoViewManC (new Point (0, 0));
				pxToViewMan = viewMap2D.DCtoViewManC (new Point (12, 0));

				double sizeArrow, nobSize;
				sizeArrow = pxToViewMan.x - dcToViewMan.x;
				nobSize = sizeArrow * 0.4;

				Vector2 c1 = viewMap2D.VD (startPoint);
				Vector2 c2 = viewMap2D.VD (contPoint);
				Vector2 diffNorm = c2.SubtractNormalized (c1);
				Vector2 diffNegYOffs = diffNorm.Inverted();

				Point[] ps = new Point[3];

				// Each arrowhead is a triangle with its point at the segment end and its base
				// sizeArrow back along the segment, first at the cursor end and then at the start.
				Vector2 refPoint = c2.AddedToPoint (sizeArrow, diffNegYOffs);
				Vector2 p = refPoint.AddedToPoint (nobSize, diffNorm.Perpendiculared());
				Vector2 q = refPoint.AddedToPoint (nobSize, diffNorm.PerpendicularedRight());
				ps[0] = viewMap2D.ViewManCtoDC (c2);
				ps[1] = viewMap2D.ViewManCtoDC (p);
				ps[2] = viewMap2D.ViewManCtoDC (q);

				graphics.FillPolygon (Brushes.Blue, ps);

				refPoint = c1.AddedToPoint (sizeArrow, diffNorm);
				p = refPoint.AddedToPoint (nobSize, diffNorm.PerpendicularedRight());
				q = refPoint.AddedToPoint (nobSize, diffNorm.Perpendiculared());
				ps[0] = viewMap2D.ViewManCtoDC (c1);
				ps[1] = viewMap2D.ViewManCtoDC (p);
				ps[2] = viewMap2D.ViewManCtoDC (q);

				graphics.FillPolygon (Brushes.Blue, ps);

				Vector2 pc1 = viewMap2D.VD (startPoint);
				Vector2 pc2 = viewMap2D.VD (contPoint);
				Vector2 pcCenter = pc1.MidPoint (pc2);

				stringFormat = new StringFormat (StringFormat.GenericTypographic);
				stringFormat.Alignment = StringAlignment.Center;

                // The distance is the full 3D world distance between the two points. It is
                // formatted with the unit at index 1 when set, otherwise with three decimals and
                // "m".
                double distance = startPoint.GetDistanceTo (contPoint);
                string distanceString = String.Format
                (
                    "{0:F3} {1}",
                    distance,
                    "m"
                );

                Unit unit = Application.Settings.Unit.Units[1];
                if (unit != null)
                    distanceString = unit.FormatValue (distance, true);

				Point dc = viewMap2D.ViewManCtoDC (pcCenter);

                // The label is rotated about its anchor by 2π minus the direction angle, or by π
                // minus it when the direction points toward negative x. For example, 30° gives
                // 330° and 150° gives 30°. The saved offsets are appended afterwards, so the
                // rotation acts before translation.
                matrix = new Matrix();

                PointF dcf = new PointF (dc.X, dc.Y);
				if (diffNorm.x < 0.0)
                    matrix.RotateAt
					(
						(float)Util.RadiansToDegrees(Math.PI - diff.Angle),
						dcf
					);
				else
					matrix.RotateAt
					(
						(float)Util.RadiansToDegrees(2.0 * Math.PI - diff.Angle),
						dcf
					);

				matrix.Translate
					((float)xOf, (float)yOf, MatrixOrder.Append);

				graphics.Transform = matrix;

				// Far places the distance above the anchor and Near places the angle below it,
				// both centred horizontally on the segment midpoint.
				stringFormat.LineAlignment = StringAlignment.Far;
				graphics.DrawString
				(
					distanceString, smallTextFont, Brushes.Black,
					(float)dc.X, (float)dc.Y, stringFormat
				);

				pc1     = viewMap2D.VD (startPoint);
				pc2     = viewMap2D.VD (contPoint);
				pcCenter = pc1.MidPoint (pc2);

				// The distance variable is reused for the angle of the view-manager direction, in
				// degrees with one decimal.
				distance = Util.RadiansToDegrees(diff.Angle);
				distanceString = String.Format
				(
					"{0:F1} {1}",
                    distance,
					"°"
				);

				dc = viewMap2D.ViewManCtoDC (pcCenter);

				stringFormat.LineAlignment = StringAlignment.Near;
				graphics.DrawString
				(
					distanceString, smallTextFont, Brushes.Black,
					(float)dc.X, (float)dc.Y, stringFormat
				);
			}
			finally
			{
				// The state is restored before the format and the matrix are disposed.
				graphics.Restore (state);
				if (stringFormat != null)
					stringFormat.Dispose();
				if (matrix != null)
					matrix.Dispose();
			}
		}
	}
}
