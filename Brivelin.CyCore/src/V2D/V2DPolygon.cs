/*
 * Defines 2D view objects: a polygon made of one or more contours with fill and line styles, an
 * arc variant that never draws a closing side, a bounding box with point-growing and containment
 * helpers, and a radial snapping grid. The polygon keeps its contours in view-level coordinates.
 * Drawing maps each point through ViewManCtoDC, and CreateBaseObject maps them through
 * ViewManCtoWC to build document objects. Each mutator (ClipBounds, Transform) clears the cached
 * lastDrawingRect, so the next GetDrawingRect call recomputes it. GetObjectData and the protected
 * serialization constructors must use the same key names for a saved object to load back.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.CyCore.V2D
{
	[Serializable]
	public class V2DPolygon : V2DObject
	{
		/// <summary>
		/// Geometry of the object; every snapping, line, drawing and conversion method walks its
		/// Contours.
		/// </summary>
		protected Poly2Ex poly;

		protected FillProperties fillProperties;
		protected LineProperties lineProperties;

		public V2DPolygon(Poly2 poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
			: base(behaviorFlags)
		{
			// Wraps a single contour so the rest of the class can treat every polygon as a contour
			// list.
			this.poly = new Poly2Ex(poly);
			this.fillProperties = fillProperties;
			this.lineProperties = lineProperties;
		}

		public V2DPolygon(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
			: base(behaviorFlags)
		{
			this.poly = poly;
			this.fillProperties = fillProperties;
			this.lineProperties = lineProperties;
		}

		public V2DPolygon(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags, int priority)
			: base(behaviorFlags, priority)
		{
			this.poly = poly;
			this.fillProperties = fillProperties;
			this.lineProperties = lineProperties;
		}

		public V2DPolygon(V2DPolygon source)
			: base(source)
		{
			this.poly = new Poly2Ex(source.poly);
			this.fillProperties = source.fillProperties;
			this.lineProperties = source.lineProperties;
		}

		protected V2DPolygon(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The keys read here must match those written in GetObjectData below.
			this.poly = (Poly2Ex) info.GetValue("Poly", typeof(Poly2Ex));
			this.fillProperties = (FillProperties) info.GetValue("FillProperties", typeof(FillProperties));
			this.lineProperties = (LineProperties) info.GetValue("LineProperties", typeof(LineProperties));
		}

		#region implementation of V2DObject

		public override void ClipBounds(double minVal, double maxVal)
		{
			foreach (Poly2 contour in poly.Contours)
				foreach (Vector2 point in contour.Points)
					point.Clamp(minVal, maxVal);

			// Clears the cached drawing box, because the points may have moved.
			this.lastDrawingRect = null;
		}

		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			return new V2DBoundingBox(poly.GetBBox());
		}

		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			// The box is computed once and then reused until a mutator clears it.
			if (this.lastDrawingRect == null)
			{
				this.lastDrawingRect = this.GetBoundingBox(viewMan, viewMap);

				try
				{
					// With no view manager, a fixed scale of 50 is used. Example: scale 50 and
					// line width 2 inflate the box by 50 * 2 / 1000 = 0.1 on each side, so thick
					// outlines are not clipped.
					double maxVal = (viewMan == null) ? 50 : viewMan.Scale;

					this.lastDrawingRect.Inflate(maxVal * this.lineProperties.Width / 1000.0);
				}
				catch
				{
					// If anything fails, such as missing line properties, the cached box collapses
					// to a zero-size box at the origin rather than propagating the error.
					this.lastDrawingRect.min.CopyValuesFrom(Vector2.zeroVector);
					this.lastDrawingRect.max.CopyValuesFrom(Vector2.zeroVector);
				}
			}

			return this.lastDrawingRect;
		}

		public override Line2List GetLines()
		{
			// Returns null when the object is hidden and not in selected-only mode; callers must
			// handle that.
			if (this.Visible || this.DrawSelectedOnly)
			{
				Line2List lines = new Line2List();

				foreach (Poly2 contour in this.poly.Contours)
				{
					// A contour with n points yields n - 1 segments, and a closed one adds one
					// more back to the first point. Example: a closed triangle gives 3 lines; a
					// closed single-point contour gives one zero-length line.
					for (int iPoint = 1; iPoint < contour.PointCount; iPoint++)
						lines.Add(new Line2(contour.Points[iPoint - 1], contour.Points[iPoint]));

					if (contour.Closed)
						lines.Add(new Line2(contour.Points[contour.PointCount - 1], contour.Points[0]));
				}

				return lines;
			}
			else
				return null;
		}

		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
		{
			if (viewMan2D == null)
				throw new BaseArgumentNullException("viewMan2D");

			if (viewMan2D.ViewManDoc == null)
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");

			BaseObject result = null;

			try
			{
				// The shared style for whichever document object is built below: a line, a polygon
				// or a multi-contour polygon.
				Filled2DProperties props = new Filled2DProperties(typeof(BasePoly), (int) 0, Filled2DType.Poly,
					this.lineProperties, this.fillProperties);

				if (this.poly == null || this.poly.Contours == null)
					return null;

				// A single contour becomes a line or a simple polygon after cleanup. Several
				// contours become one multi-contour object. Zero contours fall through and return
				// null.
				if (this.poly.Contours.Count == 1)
				{
					Poly2 poly = this.poly.Contours[0];

					// Duplicates and colinear points are removed before the count is checked, so
					// the branch chosen depends on the cleaned point count.
					poly.Points.RemoveDuplicates();
					poly.Points.RemoveColinearPoints(poly.Closed);

					// Two remaining points become a straight document line. Fewer than two leave
					// the result null.
					if (poly.Points.Count == 2)
					{
						Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), (int) 0, props.LineProps);

						result = new BaseLine(viewMan2D.ViewManDoc, true,
							viewMan2D.ViewManCtoWC(poly.Points[0]), viewMan2D.ViewManCtoWC(poly.Points[1]), lineProps, false);
					}
					else if (poly.Points.Count > 2)
					{
						Poly3 poly3 = new Poly3(poly);
						
						poly3.RemoveDuplicates();

						result = new BasePoly(viewMan2D.ViewManDoc, true,
							viewMan2D.ViewManCtoWC(poly3), props, false, false);
					}
				}
				else if (this.poly.Contours.Count > 1)
				{
					// In the multi-contour case only duplicate points are removed; colinear points
					// are kept. Null contours are skipped.
					Poly3Ex poly = new Poly3Ex();

					foreach (Poly2 poly2 in this.poly.Contours)
					{
						if (poly2 != null && poly2.Points != null)
						{
							Poly3 poly3 = new Poly3(poly2);

							poly3.RemoveDuplicates();

							poly.Contours.Add(viewMan2D.ViewManCtoWC(poly3));
						}
					}

					// If every contour was null, no object is created and null is returned.
					if (poly.Contours.Count > 0)
						result = new BasePolyEx(viewMan2D.ViewManDoc, true, poly, props, false, false);
				}
			}
			catch (Exception exc)
			{
				// Any failure during conversion is logged and reported as null, never thrown.
				Logging.Log(this, "CreateBaseObject", exc);
				result = null;
			}

			return result;
		}

		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
		{
			// Draws when visible and either not restricted to selected drawing, or restricted to
			// highlighted drawing while the owner is highlighted.
			if (this.Visible && (!this.DrawSelectedOnly || (this.DrawHighlightedOnly && this.owner != null && this.owner.IsHighlighted)))
			{
				// Even when the first test passes through the unrestricted path, highlighted-only
				// mode still suppresses drawing for an owner that is not highlighted.
				if (this.DrawHighlightedOnly && this.owner != null && !this.owner.IsHighlighted)
					return;

				try
				{
					Color fillColor = this.fillProperties.FillColor;
					Color lineColor = this.lineProperties.LineColor;

					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
					{
						fillColor = DrawUtil.HighlightColor;
						lineColor = DrawUtil.HighlightColor;
					}

					// Pale is checked after Highlighted, so when both flags are set the pale
					// colors win.
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
					{
						fillColor = DrawUtil.PaleColorFrom(this.fillProperties.FillColor);
						lineColor = DrawUtil.PaleColorFrom(this.lineProperties.LineColor);
					}

					this.Draw(viewMap, graphics, fillColor, lineColor);
				}
				catch (Exception exc)
				{
					// Drawing errors are swallowed; they are only logged when the logging level is
					// Runtime.
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Runtime)
						Logging.Log(this, exc);
				}
			}
		}

		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
		{
			if (this.Visible || this.DrawSelectedOnly)
			{
				try
				{
					Color fillColor = this.fillProperties.FillColor;
					Color lineColor = this.lineProperties.LineColor;

					// Unless the object must always look normal, both fill and outline take the
					// selection color.
					if (!this.DrawAlwaysNormal)
					{
						fillColor = Application.Settings.Selection.SelectionColor;
						lineColor = Application.Settings.Selection.SelectionColor;
					}

					this.Draw(viewMap, graphics, fillColor, lineColor);
				}
				catch (Exception exc)
				{
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Runtime)
						Logging.Log(this, exc);
				}
			}
		}

		/// <summary>
		/// Snaps to the nearest vertex whose distance is at most the given limit (the limit itself
		/// counts). On equal distances the first vertex found is kept, because the comparison is
		/// strict.
		/// </summary>
		public override Boolean SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, Double distance)
		{
			Boolean bFoundPoint = false;
			Double minDist = 0;
			Vector2 minPoint = null;

			foreach (Poly2 contour in this.poly.Contours)
			{
				foreach (Vector2 p in contour.Points)
				{
					Double dist = point.GetDistanceTo(p);

					if (distance >= dist)
					{
						if (!bFoundPoint)
						{
							minDist = dist;
							minPoint = p;

							bFoundPoint = true;
						}
						else if (dist < minDist)
						{
							minDist = dist;
							minPoint = p;
						}
					} // if cond
				} // foreach p
			} // foreach contour

			if (bFoundPoint)
			{
				// The found point's coordinates are copied into the caller's vector. The method
				// still returns true when that vector is null.
				if (snapPoint != null)
					snapPoint.CopyValuesFrom(minPoint);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the point on any side, including the closing side of closed contours, that is
		/// nearest to the given point within the limit. It reports both that point and the side it
		/// lies on.
		/// </summary>
		public override Boolean SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, Double distance)
		{
			Boolean bFoundPoint = false;
			Double minDist = 0;
			Vector2 minPoint = null;
			Line2 minLine = null;

			foreach (Poly2 contour in this.poly.Contours)
			{
				for (int i = 1; i < contour.PointCount; i++)
				{
					Line2 line = new Line2(contour.Points[i - 1], contour.Points[i]);

					// Near-zero segments are skipped, so a repeated point adds no side to snap to.
					if (line.Length < 1e-05)
						continue;           // ignore too small line segments

					Vector2 closestPoint = line.PerpendicularPoint(point);

					// Only perpendicular feet inside the segment count. Near the outer corner of a
					// vertex, no side may qualify even when a vertex is close.
					if (!line.OnLineSegment(closestPoint))
						continue;               // outside this line, may be outside others, so don't break;

					Double dist = point.GetDistanceTo(closestPoint);

					if (distance >= dist)
					{
						if (!bFoundPoint)
						{
							minDist = dist;
							minPoint = closestPoint;
							minLine = line;

							bFoundPoint = true;
						}
						else if (minDist > dist)
						{
							minDist = dist;
							minPoint = closestPoint;
							minLine = line;
						}
					} // if cond
				} // for i

				// snap to the closing side of a closed polygon whose last point differs from the first
				if (contour.Closed && !Vector2.NearEqual(contour.Points[contour.PointCount - 1], contour.Points[0]))
				{
					Line2 line = new Line2(contour.Points[contour.PointCount - 1], contour.Points[0]);
					Vector2 perpendicularPoint = line.PerpendicularPoint(point);

					if (!line.OnLineSegment(perpendicularPoint))
						continue;		// outside the closing side, go on with the next contour

					Double dist = point.GetDistanceTo(perpendicularPoint);

					if (distance >= dist)
					{
						if (!bFoundPoint)
						{
							minDist = dist;
							minPoint = perpendicularPoint;
							minLine = line;

							bFoundPoint = true;
						}
						else if (minDist > dist)
						{
							minDist = dist;
							minPoint = perpendicularPoint;
							minLine = line;
						}
					} // if cond
				} // if contour.Closed
			} // foreach contour

			if (bFoundPoint)
			{
				if (snapPoint != null)
					snapPoint.CopyValuesFrom(minPoint);

				if (snapLine != null)
					minLine.CopyValuesTo(snapLine);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Selection is a side snap. The ref distance is the maximum allowed on input and, on
		/// success, the actual distance to the nearest side. On failure it is left unchanged.
		/// </summary>
		public override Boolean SelectByPoint(ViewMap2D viewMap, Vector2 point, ref Double distance)
		{
			// Scratch objects that receive the snap result; only the point is used afterwards.
			Line2 line = new Line2();
			Vector2 snapPoint = new Vector2();
			Double maxDist = distance;

			if (this.SnapToLine(viewMap, point, line, snapPoint, maxDist))
			{
				distance = point.GetDistanceTo(snapPoint);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Rectangle selection is not supported for this object; it always returns false.
		/// </summary>
		public override Boolean SelectByRect(ViewMap2D viewMap, BBox2 rect, ref Double distance)
		{
			return false;
		}

		public override Object Clone()
		{
			return new V2DPolygon(this);
		}

		public override void Transform(Matrix4 matrix)
		{
			// Moves the geometry and clears the cached box so that GetDrawingRect recomputes it.
			poly.Transform(matrix);
			this.lastDrawingRect = null;
		}

		/// <summary>
		/// Writes the keys that the protected constructor reads back.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Poly", this.poly);
			info.AddValue("FillProperties", this.fillProperties);
			info.AddValue("LineProperties", this.lineProperties);
		}

		#endregion

		public override LineProperties LineProps
		{
			get { return this.lineProperties; }
			set { this.lineProperties = value; }
		}

		public override FillProperties FillProps
		{
			get { return this.fillProperties; }
			set { this.fillProperties = value; }
		}

		#region local implementation

		/// <summary>
		/// Fills first and then outlines, so the outline is painted over the fill.
		/// </summary>
		protected virtual void Draw(ViewMap2D viewMap, Graphics graphics, Color fillColor, Color lineColor)
		{
			using (Brush brush = this.fillProperties.CreateBrush(Rectangle.Empty, fillColor))
				if (brush != null)
				{
					GraphicsPath path = new GraphicsPath();
					List<Point> points = new List<Point>();

					foreach (Poly2 contour in this.poly.Contours)
					{
						// Only closed contours with at least three points are filled. Open
						// contours and degenerate ones get an outline only.
						if (contour.Closed && contour.PointCount > 2)
						{
							Point[] p = new Point[contour.PointCount];

							for (int i = 0; i < contour.PointCount; i++)
								p[i] = viewMap.ViewManCtoDC(contour.Points[i]);

							// All filled contours go into one path. GraphicsPath defaults to the
							// Alternate fill mode, so a contour inside another one shows as a
							// hole.
							path.AddPolygon(p);

							points.AddRange(p);
						}
					}

					// A brush that can be transformed is fitted to the device-space bounds of all
					// filled points together, not to each contour.
					if (this.fillProperties.IsTransformableBrush(brush))
					{
						Rectangle bounds = DrawUtil.ComputeBounds(points.ToArray());

						this.fillProperties.TransformBrush(brush, bounds);
					}

					graphics.FillPath(brush, path);
					path.Dispose();
				}

			using (Pen pen = viewMap.CreateScaledPen(this.lineProperties, graphics, lineColor))
				if (pen != null)
				{
					foreach (Poly2 contour in this.poly.Contours)
					{
						Point[] p = new Point[contour.PointCount];

						for (int i = 0; i < contour.PointCount; i++)
							p[i] = viewMap.ViewManCtoDC(contour.Points[i]);

						// Closed contours are outlined with their closing side; open ones are
						// outlined as a polyline.
						if (contour.Closed)
							graphics.DrawPolygon(pen, p);
						else
							graphics.DrawLines(pen, p);
					}
				}
		}

		#endregion

		#region properties

		public Poly2Ex Poly
		{
			get { return this.poly; }
		}

		#endregion
	}

	/// <summary>
	/// Arc variant of the polygon: it reuses all geometry, snapping and serialization, and changes
	/// only how it is drawn.
	/// </summary>
	[Serializable]
	public class V2DArc : V2DPolygon
	{
		public V2DArc(Poly2 poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
			: base(poly, fillProperties, lineProperties, behaviorFlags)
		{
		}

		public V2DArc(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
			: base(poly, fillProperties, lineProperties, behaviorFlags)
		{
		}

		public V2DArc(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags, int priority)
			: base(poly, fillProperties, lineProperties, behaviorFlags, priority)
		{
		}

		public V2DArc(V2DArc source)
			: base(source)
		{
		}

		protected V2DArc(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region implementation of ICloneable

		public override Object Clone()
		{
			return new V2DArc(this);
		}

		#endregion

		#region implementation of V2DPolygon

		/// <summary>
		/// Unlike the polygon, this fill ignores Closed and fills any contour with more than two
		/// points. The outline never draws the closing side.
		/// </summary>
		protected override void Draw(ViewMap2D viewMap, Graphics graphics, Color fillColor, Color lineColor)
		{
			using (Brush brush = this.fillProperties.CreateBrush(Rectangle.Empty, fillColor))
				if (brush != null)
				{
					GraphicsPath path = new GraphicsPath();
					List<Point> points = new List<Point>();

					foreach (Poly2 contour in this.poly.Contours)
					{
						// An open arc is still filled: AddPolygon closes the figure in the path,
						// so the area is filled as if closed.
						if (contour.PointCount > 2)
						{
							Point[] p = new Point[contour.PointCount];

							for (int i = 0; i < contour.PointCount; i++)
								p[i] = viewMap.ViewManCtoDC(contour.Points[i]);

							path.AddPolygon(p);

							points.AddRange(p);
						}
					}

					if (this.fillProperties.IsTransformableBrush(brush))
					{
						Rectangle bounds = DrawUtil.ComputeBounds(points.ToArray());

						this.fillProperties.TransformBrush(brush, bounds);
					}

					graphics.FillPath(brush, path);
					path.Dispose();
				}

			using (Pen pen = viewMap.CreateScaledPen(this.lineProperties, graphics, lineColor))
				if (pen != null)
				{
					foreach (Poly2 contour in this.poly.Contours)
					{
						Point[] p = new Point[contour.PointCount];

						for (int i = 0; i < contour.PointCount; i++)
							p[i] = viewMap.ViewManCtoDC(contour.Points[i]);

						// do not draw the closing line
						graphics.DrawLines(pen, p);
					}
				}
		}

		#endregion
	}

	/// <summary>
	/// Axis-aligned box that can grow by points and boxes, and test whether a point lies inside it
	/// with tolerance at its edges.
	/// </summary>
	[Serializable]
	public class V2DBoundingBox : BBox2
	{
		#region constructors

		public V2DBoundingBox()
		{
		}

		public V2DBoundingBox(BBox2 boundingBox)
			: base(boundingBox)
		{
		}

		public V2DBoundingBox(V2DBoundingBox source)
			: base(source)
		{
		}

		protected V2DBoundingBox(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		/// <summary>
		/// Grows the box so that the point lies inside it. Each coordinate is compared on its own,
		/// so a point may move only one side.
		/// </summary>
		public void Add(Vector2 point)
		{
			if (this.min.x > point.x)
				this.min.x = point.x;

			if (this.min.y > point.y)
				this.min.y = point.y;

			if (this.max.x < point.x)
				this.max.x = point.x;

			if (this.max.y < point.y)
				this.max.y = point.y;
		}

		public void Add(Double x, Double y)
		{
			if (this.min.x > x)
				this.min.x = x;

			if (this.min.y > y)
				this.min.y = y;

			if (this.max.x < x)
				this.max.x = x;

			if (this.max.y < y)
				this.max.y = y;
		}

		/// <summary>
		/// Adding both corners of the other box is enough to cover the whole of it.
		/// </summary>
		public void Add(V2DBoundingBox bBox)
		{
			this.Add(bBox.min);
			this.Add(bBox.max);
		}

		/// <summary>
		/// Returns a grown copy and leaves this box unchanged.
		/// </summary>
		public V2DBoundingBox Added(V2DBoundingBox bBox)
		{
			V2DBoundingBox res = new V2DBoundingBox(this);
			res.Add(bBox);
			return res;
		}

		/// <summary>
		/// A point counts as inside if it is strictly inside, near a corner, or near an edge with
		/// the other coordinate strictly between that edge's ends.
		/// </summary>
		public Boolean PointInside(Vector2 point)
		{
			if (point == null)
				throw new BaseArgumentNullException("point", "testing for being contained in a 'V2DBoundingBox'");

			Boolean result = (this.min.x < point.x) && (point.x < this.max.x)
				&& (this.min.y < point.y) && (point.y < this.max.y);

			// recheck for border cases
			if (!result)
			{
				// Corner case: x is near one vertical side and y is near one horizontal side.
				result = (Util.NearEqual(this.min.x, point.x) || Util.NearEqual(this.max.x, point.x))
					&& (Util.NearEqual(this.min.y, point.y) || Util.NearEqual(this.max.y, point.y));

				if (!result)
				{
					// Edge case example: for the box (0,0)-(10,10), the point (0,5) fails the
					// strict test and the corner test, but here x is near 0 and 5 lies in (0,10),
					// so it counts as inside. The point (-1,5) stays outside.
					if (Util.NearEqual(this.min.x, point.x))
						if (point.y > this.min.y && point.y < this.max.y)
							result = true;

					if (Util.NearEqual(this.max.x, point.x))
						if (point.y > this.min.y && point.y < this.max.y)
							result = true;

					if (Util.NearEqual(this.min.y, point.y))
						if (point.x > this.min.x && point.x < this.max.x)
							result = true;

					if (Util.NearEqual(this.max.y, point.y))
						if (point.x > this.min.x && point.x < this.max.x)
							result = true;
				}
			}

			return result;
		}
	}

	/// <summary>
	/// Radial snapping grid: lines through an origin at regular angles, with optional rounding of
	/// the distance from that origin. It is never drawn and never snaps through the normal object
	/// interface.
	/// </summary>
	[Serializable]
	public class V2DGridRadial : V2DObject
	{
		private readonly Double angleOrigin;
		private readonly Double angleDivision;
		/// <summary>
		/// When zero, the snapped point keeps its position along the line; otherwise its distance
		/// from the origin is rounded to a multiple of this value.
		/// </summary>
		private readonly Double lengthDivision;
		private readonly Boolean pointProjection;
		/// <summary>
		/// Lines through the origin, shared by the rotations; Transform moves them together with
		/// the origin.
		/// </summary>
		private readonly Line2List gridLines;
		private readonly Vector2 origin;

		public V2DGridRadial(V2DObjectBehaviorFlags behaviorFlags)
			: base(behaviorFlags)
		{
			GridSettings gridSettings = Application.Settings.Grid;

			this.angleOrigin = 0.0;
			this.angleDivision = gridSettings.RadialDivision;
			// Length rounding uses the grid size only when the radial length setting is on;
			// otherwise it is 0, which turns it off.
			this.lengthDivision = gridSettings.RadialLengthDivision ? gridSettings.GridSize : 0.0;
			this.pointProjection = gridSettings.RadialProjectPoint;

			this.origin = new Vector2();

			// create default grid lines
			this.gridLines = new Line2List();
			// The base line runs from -100 to 100 along x, so it passes through the origin on both
			// sides.
			Line2 line = new Line2(new Vector2(-100.0, 0.0), new Vector2(100.0, 0.0));

			this.gridLines.Add(line);

			// Adds rotated copies at angleDivision, 2 * angleDivision and so on while the angle
			// stays below the loop limit. Since each line spans both sides of the origin,
			// rotations by half a turn or more repeat earlier directions.
			for (double angle = this.angleDivision; angle < 6.283185317179586; angle += this.angleDivision)
			{
				Line2 rotatedLine = new Line2(line);

				rotatedLine.Rotate(angle);

				this.gridLines.Add(rotatedLine);
			}
		}

		public V2DGridRadial(V2DGridRadial source)
			: base(source)
		{
			this.angleOrigin = source.angleOrigin;
			this.angleDivision = source.angleDivision;
			this.lengthDivision = source.lengthDivision;
			this.pointProjection = source.pointProjection;
			this.origin = new Vector2(source.origin);
			this.gridLines = source.gridLines.Copy();
		}

		protected V2DGridRadial(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.angleOrigin = (Double) info.GetValue("AngleOrigin", typeof(Double));
			this.angleDivision = (Double) info.GetValue("AngleDivision", typeof(Double));
			this.lengthDivision = (Double) info.GetValue("LengthDivision", typeof(Double));
			this.pointProjection = (Boolean) info.GetValue("PointProjection", typeof(Boolean));
			this.origin = (Vector2) info.GetValue("Origin", typeof(Vector2));
			this.gridLines = (Line2List) info.GetValue("GridLines", typeof(Line2List));
		}

		#region interface implementation

		public override void ClipBounds(double minVal, double maxVal)
		{
			// do nothing
		}

		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			// Reports an empty box, so the grid adds no area to drawing bounds.
			return new V2DBoundingBox(new BBox2());          // an empty one
		}

		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			if (this.lastDrawingRect == null)
				this.lastDrawingRect = this.GetBoundingBox(viewMan, viewMap);

			return this.lastDrawingRect;
		}

		public override Line2List GetLines()
		{
			// can't be converted into lines because it is infinite
			return null;
		}

		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
		{
			// an infinite grid has no document object counterpart
			return null;
		}

		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
		{
			// the grid is not drawn by this object
		}

		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
		{
			// no next level object can exist, so nothing to do
		}

		/// <summary>
		/// Projects the point onto every grid line and keeps the nearest foot. It then optionally
		/// rounds that foot's distance from the origin to a multiple of lengthDivision.
		/// </summary>
		public void SnapToClosestLine(ViewMap2D viewMap, Vector2 point, out Vector2 snapPoint, out Line2 snapLine, out Double distance)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (point == null)
				throw new BaseArgumentNullException("point");

			Vector2 nearestPoint = null;
			Int32 nearestLineIndex = -1;

			Double minDistance = Double.MaxValue;

			for (int index = 0; index < this.gridLines.Count; index++)
			{
				Line2 gridLine = this.gridLines[index];
				Vector2 gridPoint = gridLine.PerpendicularPoint(point);
				Double dist = point.GetDistanceTo(gridPoint);

				if (dist < minDistance)
				{
					minDistance = dist;
					nearestPoint = gridPoint;
					nearestLineIndex = index;
				}
			}

			snapPoint = nearestPoint;
			// The reported line is a copy, so callers cannot change the grid through it.
			snapLine = nearestLineIndex >= 0 && nearestLineIndex < this.gridLines.Count ? new Line2(this.gridLines[nearestLineIndex]) : null;
			// The reported distance is measured before length rounding, so it can differ from the
			// distance to the final snapPoint.
			distance = minDistance;

			if (!Util.NearZero(this.lengthDivision))
			{
				Vector2 snap = snapPoint - this.origin;
				Double length = snap.Length;

				// Rounds to the nearest multiple. Example: division 10 and length 23 give low 20
				// and high 30; |3| < |7| picks 20. A length of exactly 25 picks 30, because ties
				// go high.
				Int32 truncatedPortion = (Int32) Math.Floor(length / this.lengthDivision);
				Double lowLength = truncatedPortion * this.lengthDivision;
				Double highLength = (truncatedPortion + 1) * this.lengthDivision;

				Double desiredLength = (Util.Abs(length - lowLength) < Util.Abs(length - highLength)) ? lowLength : highLength;

				// Rescales the vector from the origin to the chosen length, keeping its direction
				// along the grid line.
				snap.Length = desiredLength;

				snapPoint = this.origin.Translated(snap);
			}
		}

		public override Boolean SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, Double distance)
		{
			// the grid is infinite, so do not snap at all
			// return false as if it were outside the max distance
			return false;
		}

		public override Boolean SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, Double distance)
		{
			// the grid is infinite, so do not snap at all
			// return false as if it were outside the max distance
			return false;
		}

		public override Boolean SelectByPoint(ViewMap2D viewMap, Vector2 point, ref Double distance)
		{
			return false;
		}

		public override Boolean SelectByRect(ViewMap2D viewMap, BBox2 rect, ref Double distance)
		{
			return false;
		}

		public override Object Clone()
		{
			return new V2DGridRadial(this);
		}

		public override void Transform(Matrix4 matrix)
		{
			// Origin and lines are transformed together, so the rounding center stays on the
			// lines.
			this.origin.Transform(matrix);
			this.gridLines.Transform(matrix);

			this.lastDrawingRect = null;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("AngleOrigin", this.angleOrigin);
			info.AddValue("AngleDivision", this.angleDivision);
			info.AddValue("LengthDivision", this.lengthDivision);
			info.AddValue("PointProjection", this.pointProjection);
			info.AddValue("Origin", this.origin);
			info.AddValue("GridLines", this.gridLines);
		}

		#endregion
	}
}
