/*
 * Static helpers for drawing a section pair sketch. They mirror x coordinates about a vertical
 * position, build small drill and arrow polygons, and add length, height and angle measure
 * primitives to a sketch. Those measures are placed on the opposite side when mirroring is on.
 * Polygons already in a sketch are found by the Tag on their first point. Nearly every helper
 * changes the points it is given in place rather than returning copies.
 */
using System;
using System.Windows.Forms;
using FenviVan.MelvaTix.IxreTia;

using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;

using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
	public class PairMath
	{
		/// <summary>
		/// Without mirroring, dPos works as an offset; with mirroring, the value is reflected about
		/// dPos. Example: dPos 10 and dValue 3 give 13 unmirrored and 7 mirrored.
		/// </summary>
		public static double MirroringHor(bool mirroring, double dPos, double dValue)
		{
			if (mirroring == false)
				return dValue + dPos;
			else
				return dPos - dValue;
		}

		public static void MirroringHor(bool mirroring, double dPos, Poly2 poly)
		{
			if (poly == null)
				return;

			// Each point's x is overwritten in place, so the caller's polygon itself changes.
			foreach (Vector2 v in poly.Points)
				v.x = MirroringHor(mirroring, dPos, v.x);
		}

		public static void MirroringHor(bool mirroring, double dPos, Poly2List polys)
		{
			if (polys == null)
				return;

			Poly2 poly;
            // The list is walked with its own enumerator, and the finally block disposes it when
            // it implements IDisposable, even if a point update throws.
            IPoly2Enumerator _enum = polys.GetEnumerator();

            try
            {
                while (_enum.MoveNext())
                {
                    poly = _enum.Current;

                    foreach (Vector2 v in poly.Points)
                        v.x = MirroringHor(mirroring, dPos, v.x);
                }
            }
            finally
            {
                IDisposable disposable = _enum as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
		}

		public static void MirroringHor(bool mirroring, double dPos, Vector2 point)
		{
			if (point == null)
				return;

			point.x = MirroringHor(mirroring, dPos, point.x);
		}

		public static void MirroringHor(bool mirroring, double dPos, Brivelin.CyMath.Geo2D.Line2 line)
		{
			if (line == null)
				return;
			// Unlike the other overloads, a line is left untouched when not mirroring, so it gets
			// no dPos offset.
			if (mirroring == false)
				return;

			MirroringHor(true, dPos, line.p1);
			MirroringHor(true, dPos, line.p2);
		}

		public static void TransformPoly3(Brivelin.CyMath.Matrix34 M, Brivelin.CyMath.Geo2D.Poly2 p)
		{
			Poly2 _new = new Poly2();		

			// Each point is lifted to 3D, multiplied by M and projected back, and the result is
			// written into p's own points.
			foreach (Vector2 cur in p.Points)
			{
				Vector3 _new3D = M.MultPoint(new Vector3(cur));
				cur.CopyValuesFrom(new Vector2(_new3D));
			}
		}	

		public static Poly2List CreateDrillCircle(double radius)
		{
			// Two polygons are returned: the full discretized circle, and a closed outline built
			// from a quarter arc and its half-turn copy.
			Circle2 circle = new Circle2(new Vector2(0,0), radius);
			Poly2 poly_Circle = new Poly2(circle.Discretize());

			Arc2 arc = new Arc2(radius, Util.DegreesToRadians(0), Util.DegreesToRadians(90));
			Poly2 poly_Arc = new Poly2(arc.Discretize(false));
			
			Poly2 poly_ArcAdd = new Poly2(arc.Discretize(false));

			// The 180 degree rotation about the origin moves the copy of the 0 to 90 degree arc to
			// the opposite quadrant.
			poly_ArcAdd.Rotate(new Vector2(0,0), Util.DegreesToRadians(180));

			// The copy is appended back to front, so the closed outline runs from the end of the
			// first arc onto the far end of the second arc and walks it backwards.
			for (int i = poly_ArcAdd.Points.Count - 1; i > -1; i--)
				poly_Arc.Points.Add(new Vector2(poly_ArcAdd.Points[i]));

			poly_Arc.Closed = true;

			Poly2List polys = new Poly2List();
			polys.Add(poly_Circle);
			polys.Add(poly_Arc);

			return polys;
		}
		
		public static Poly2 CreateDrillSideView(double length, double angle)
		{
			Poly2 poly = new Poly2();
			// The ticks are 0.05 long at both ends of the vertical segment from the origin to
			// length. After each tick the outline returns to the end point, so the closed polygon
			// draws spokes rather than an area.
			double tik = 0.05;

			poly.Points.Add(new Vector2(0, 0));
			poly.Points.Add(new Vector2(0, length));

			poly.Points.Add(new Vector2(0.0 - tik, length + tik));
			poly.Points.Add(new Vector2(0, length));
			poly.Points.Add(new Vector2(tik, length + tik));
			poly.Points.Add(new Vector2(0, length));
			poly.Points.Add(new Vector2(0, length + tik));

			poly.Points.Add(new Vector2(0, 0));
			poly.Points.Add(new Vector2(0 - tik, 0 - tik));
			poly.Points.Add(new Vector2(0, 0));
			poly.Points.Add(new Vector2(tik, 0 - tik));
			poly.Points.Add(new Vector2(0, 0));
			poly.Points.Add(new Vector2(0, 0 - tik));
			poly.Closed = true;

			poly.Rotate(angle);
			return poly;
		}

		public static Poly2 CreateDoubleArrow(Vector2 center)
		{
			// The default pitch of -90 degrees gives a rotation of 90 - 90 = 0, so the arrow stays
			// vertical.
			return CreateDoubleArrow(center, -Util.DegreesToRadians(90));
		}

		public static Poly2 CreateDoubleArrow(Vector2 center, double pitch)
		{
			// The arrow is 2.5 tall along y, with heads 0.5 wide and a 0.2 wide shaft, all
			// relative to center. The final rotation is about center by -pitch - 90 degrees; pitch
			// 0, for example, turns it by -90 degrees.
			Poly2 arrow = new Poly2();
			arrow.Points.Add(new Vector2(center.x, center.y - 1.25));
			arrow.Points.Add(new Vector2(center.x - 0.25, center.y - 0.50));
			arrow.Points.Add(new Vector2(center.x - 0.10, center.y - 0.50));
			arrow.Points.Add(new Vector2(center.x - 0.10, center.y + 0.50));
			arrow.Points.Add(new Vector2(center.x - 0.25, center.y + 0.50));
			arrow.Points.Add(new Vector2(center.x, center.y + 1.25));
			arrow.Points.Add(new Vector2(center.x + 0.25, center.y + 0.50));
			arrow.Points.Add(new Vector2(center.x + 0.10, center.y + 0.50));
			arrow.Points.Add(new Vector2(center.x + 0.10, center.y - 0.50));
			arrow.Points.Add(new Vector2(center.x + 0.25, center.y - 0.50));
			arrow.Closed = true;
			arrow.Rotate(center, -pitch - Util.DegreesToRadians(90));
			return arrow;

		}
        
        public static void UpdateSketchDetail(SketchDynamic parentSketch, SketchDetails detail, Section sec, Vector2 center)
		{
			// The caller's center vector is changed here, so it holds the mirrored x after the
			// call.
			center.x = MirroringHor(sec.Mirroring, sec.MirrorPosition, center.x);

			double width = 0.75;
			
			detail.CreateView(parentSketch, center, width);
			detail.Invalidate();
		}

		public static void DrawMeasureLength(SketchDynamic sketch, Line2 measureLine,
			double distance, bool mirroring, Control control)
		{
			// Lines shorter than 0.00001 are treated as a single point, and no measure is added.
			if (measureLine.Length < 0.00001)
			{
				return;	// skip single point line
			}

			// The parallel offset switches sign under mirroring, so the dimension moves to the
			// other side along with the mirrored drawing.
			if (mirroring == false)
			{
				measureLine = measureLine.CreateParallel(-distance);
			}
			else
			{
				measureLine = measureLine.CreateParallel(distance);
			}
			SketchMeasureLength measureLength = new SketchMeasureLength(sketch, measureLine, Brivelin.CyGUI.Sketches.SketchMeasureLength.TextPosition.Middle);
			sketch.AddPrimitive(measureLength, control);
		}

		public static void DrawMeasureLength(SketchDynamic sketch, Line2 measureLine, double distance, bool mirroring)
		{
			DrawMeasureLength(sketch, measureLine, distance, mirroring, null);
		}

        public static void DrawMeasureHeight(SketchDynamic sketch, Vector2 measurePoint,
			double distance, bool mirroring, MoveDirection move, Control control)
		{
            Line2 measureLine;
            SketchMeasureHeight measureHeight;

			// The measure line is vertical, from y = 0 up to the point's y, and sits distance to
			// the left, or to the right when mirrored. Example: point (4,2) and distance 1 give x
			// = 3, or x = 5 mirrored.
			if(mirroring == false)
			{
                measureLine = new Line2(new Vector2(measurePoint.x - distance, 0.0), new Vector2(measurePoint.x - distance, measurePoint.y));
				measureHeight = new SketchMeasureHeight(sketch, measureLine, move);
			}
			else
			{
				// Mirroring swaps Left to Right; any value other than Left becomes Left.
				if (move == MoveDirection.Left)
					move = MoveDirection.Right;
				else
					move = MoveDirection.Left;
				measureLine = new Line2(new Vector2(measurePoint.x + distance, 0.0), new Vector2(measurePoint.x + distance, measurePoint.y));
				measureHeight = new SketchMeasureHeight(sketch, measureLine, move);
			}
			measureHeight.Detailed = true;
			sketch.AddPrimitive(measureHeight, control);
		}

		public static void DrawMeasureHeight(SketchDynamic sketch, Vector2 measurePoint,
			double distance, bool mirroring, Brivelin.CyGUI.Sketches.MoveDirection move)
		{
			DrawMeasureHeight(sketch, measurePoint, distance, mirroring, move, null);
		}

		public static void DrawMeasureAngel(SketchDynamic sketch, double pitch, double rot,
			Vector2 position, Control control)
		{
			SketchMeasureAngle measureAngel = new SketchMeasureAngle(sketch, position, pitch);
			// rot arrives in radians but the primitive takes degrees; pitch is passed through
			// unconverted.
			measureAngel.Rotation = Util.RadiansToDegrees(rot);
			sketch.AddPrimitive(measureAngel, control);
		}

        public static void DrawMeasureAngel(SketchDynamic sketch, double pitch, double rot,
            Vector2 position)
        {
            DrawMeasureAngel(sketch, pitch, rot, position, null);
        }

        public static Poly2 FindPolygonInSketchBase(SketchDynamic sketch, object objTyp)
        {
            try
            {
                SketchItemList arSketchElements = sketch.GetPrimitives();

                // Primitives are scanned in sketch order, and the first polygon whose first
                // point's Tag equals objTyp wins. Null is returned when nothing matches, and also
                // after an exception is reported.
                for (int i = 0; i < arSketchElements.Count; i++)
                {
                    SketchPolygon curSketchElement = arSketchElements[i].Element as SketchPolygon;
                    if (curSketchElement == null)
                        continue;

                    Poly2 curPolygon = curSketchElement.Polygon;
                    if (curPolygon.Points.Count > 0 && curPolygon.Points[0].Tag != null && curPolygon.Points[0].Tag.Equals(objTyp))
                    {
                        return curPolygon;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
                return null;
            }
        }

		public static Poly2 FindPolygonInSketch(SketchDynamic sketch, Brivelin.CyAEC.Elements.Roof.TemplatePurlin pur)
		{
			return FindPolygonInSketchBase(sketch, pur);
		}

		public static Poly2 FindPolygonInSketch(SketchDynamic sketch, Crease crease)
		{
			return FindPolygonInSketchBase(sketch, crease);
		}

		public static Poly2 FindPolygonInSketch(SketchDynamic sketch, ProjectionEdge edge)
		{
			return FindPolygonInSketchBase(sketch, edge);
		}

		public static Poly2 FindPolygonInSketch(SketchDynamic sketch, Battens batt, int battenIndex)
		{
			try
			{
				// An index outside 0 to NumBricks + 2 falls back to 0.
				if (battenIndex < 0 || battenIndex > batt.NumBricks + 2)
					battenIndex = 0;

				SketchItemList arSketchElements = sketch.GetPrimitives();
				
				for (int i = 0; i < arSketchElements.Count; i++)
				{
					SketchPolygon curSketchElement = arSketchElements[i].Element as SketchPolygon;
					if (curSketchElement == null)
						continue;

					Poly2 curPolygon = curSketchElement.Polygon;
					if (curPolygon.Points.Count > 0)
					{
						Battens cur_batt = curPolygon.Points[0].Tag as Battens;
						if (cur_batt == batt)
						{
							// The batten's polygons are expected to follow one another in the
							// primitive list, so the wanted one is read battenIndex places after
							// the first match. An index past the end throws, which is reported and
							// yields null. A non-polygon at that place lets the scan continue.
							curSketchElement = arSketchElements[i + battenIndex].Element as SketchPolygon;
							if (curSketchElement != null)
								return curSketchElement.Polygon;
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return null;
			}
		}

		public static Poly2 FindPolygonInSketch(SketchDynamic sketch, TiePiece tiepiece)
		{
			return FindPolygonInSketchBase(sketch, tiepiece);
		}

		public static double GetMeasureFaktor(double dWidth)
		{
			// The factor stays 1 up to a width of 8 and then grows linearly, so width 12 gives
			// 1.5.
			if (dWidth > 8.0)
				return dWidth / 8.0;
			else
				return 1.0;
		}
	}
}
