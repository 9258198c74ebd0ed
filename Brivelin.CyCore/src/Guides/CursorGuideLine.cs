/*
 * Draws the live preview for the guide-line tool on top of the standard cursor. Draw picks one of
 * two paths from the tool's type, extension type and click count. DrawDot draws a line that spans
 * the whole view, and DrawLine draws a segment that starts at a clicked point. Both methods also
 * write the ends they compute into the tool's P1 and P2, so the preview and the tool share that
 * state. Both return without drawing unless the view is the tool's StartViewMap and a 2D view
 * hosted in a Form.
 */
using Brivelin.CyCore.Cursors;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Guides
{
	public class CursorGuideLine : CursorStandard
	{
		/// <summary>
		/// Turns on the cross wire for every draw of this cursor, on top of what the base cursor
		/// does.
		/// </summary>
		public CursorGuideLine(Tools.Tool tool, CursorType cursorType) : base(tool, cursorType)
		{
			cursorCrossWireAlways = true;
		}

		/// <summary>
		/// Draws the full-length variant: a line through the relevant point that reaches past every
		/// edge of the view.
		/// </summary>
		private void DrawDot(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point, GuideLineTool guideTool)
		{
			if (viewMap != guideTool.StartViewMap) return;
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;
			System.Drawing.Point p1 = viewMap2D.WCtoDC(point);

			System.Windows.Forms.Form form = viewMap.View as System.Windows.Forms.Form;
			if (form != null)
			{
				System.Drawing.Rectangle b = form.ClientRectangle;
				// Converts the client rectangle's corners to world coordinates, then maps them
				// back to device coordinates for the vertical and horizontal extents.
				Vector3 topLeft = viewMap2D.DCtoWC(new System.Drawing.Point(b.Left, b.Top));
				Vector3 bottomRight = viewMap2D.DCtoWC(new System.Drawing.Point(b.Right, b.Bottom));
				System.Drawing.Point topLeftDC = viewMap2D.WCtoDC(topLeft);
				System.Drawing.Point bottomRightDC = viewMap2D.WCtoDC(bottomRight);
				// The diagonal of the visible area in world units. Each end is pushed out this far
				// from a point inside the view, so the line crosses the whole client area. For a
				// 300 by 400 world-unit view, each end moves 500 units.
				double logLength = topLeft.GetDistanceTo(bottomRight);

				switch (guideTool.Type)
				{
					case GuideLineType.Vertical:
					{
						System.Drawing.Point point1 = new System.Drawing.Point(p1.X, bottomRightDC.Y);
						System.Drawing.Point point2 = new System.Drawing.Point(p1.X, topLeftDC.Y);
						// Stores the full-height ends as world points, so the tool has the same
						// span that is drawn.
						guideTool.P1 = viewMap2D.DCtoWC(point1);
						guideTool.P2 = viewMap2D.DCtoWC(point2);
						using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
						{
							draw.DrawLine(point1, point2);
						}
						break;
					}

					case GuideLineType.Horizontal:
					{
						System.Drawing.Point point1 = new System.Drawing.Point(topLeftDC.X, p1.Y);
						System.Drawing.Point point2 = new System.Drawing.Point(bottomRightDC.X, p1.Y);
						guideTool.P1 = viewMap2D.DCtoWC(point1);
						guideTool.P2 = viewMap2D.DCtoWC(point2);
						using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
						{
							draw.DrawLine(point1, point2);
						}
						break;
					}

					// Nothing is drawn until the first point is clicked. After that, the line runs
					// through the start point and the mouse and is stretched beyond both ends.
					case GuideLineType.UserDefined:
					{
						if (guideTool.Count > 0)
						{
							Vector2 start = viewMap2D.VD(guideTool.StartPoint);
							Vector2 mousePoint = viewMap2D.VD(point);
							guideTool.P2 = point;
							Vector2 direction = mousePoint.SubtractNormalized(start);
							// Extends backwards from the start and forwards from the mouse, so the
							// line covers the view on both sides.
							Vector2 point1 = start.AddedToPoint(logLength, direction.Inverted());
							Vector2 point2 = mousePoint.AddedToPoint(logLength, direction);

							System.Drawing.Point scPoint1 = viewMap2D.WCtoDC(viewMap2D.Ve(point1));
							System.Drawing.Point scPoint2 = viewMap2D.WCtoDC(viewMap2D.Ve(point2));
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
							{
								draw.DrawLine(scPoint1, scPoint2);
							}
						}

						break;
					}

					case GuideLineType.Perpendicular:
					case GuideLineType.Parallel:
					case GuideLineType.ParallelDistance:
						// Only ParallelDistance with a remembered distance and a first click takes
						// this branch. Every other case here shares the Angular drawing through
						// the goto.
						if (guideTool.Count != 0 && guideTool.ToolData.RememberDistance
								&& guideTool.Type == GuideLineType.ParallelDistance)
						{
							Vector2 mousePoint = viewMap2D.VD(point);
							double distance = guideTool.ToolData.ParallelDistance;
							// The sign of the offset depends on which side of SnapLine the mouse
							// is on, so the preview follows the mouse across the reference line.
							if (mousePoint.OnLeftSide(guideTool.SnapLine.p1, guideTool.SnapLine.p2))
							{
								distance = -guideTool.ToolData.ParallelDistance;
							}

							Line2 line2 = new Line2();
							guideTool.SnapLine.CreateParallel(distance, line2);
							Vector3 center = new Vector3();
							// The parallel line's midpoint is the anchor point. The line through
							// it follows SnapDirection rather than the parallel's own ends.
							center.x = (line2.p1.x + line2.p2.x) / 2.0;
							center.y = (line2.p1.y + line2.p2.y) / 2.0;
							Vector2 center2D = new Vector2(center.x, center.y);
							Vector2 point1 = center2D.AddedToPoint(logLength, guideTool.SnapDirection.Inverted());
							Vector2 point2 = center2D.AddedToPoint(logLength, guideTool.SnapDirection);

							Vector3 wcPoint1 = viewMap2D.Ve(point1);
							Vector3 wcPoint2 = viewMap2D.Ve(point2);

							System.Drawing.Point scPoint1 = viewMap2D.WCtoDC(wcPoint1);
							System.Drawing.Point scPoint2 = viewMap2D.WCtoDC(wcPoint2);
							// This preview uses a fixed 1-pixel red pen instead of the cursor's
							// lineWidth and lineColor.
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
							{
								draw.DrawLine(scPoint1, scPoint2);
							}

							break;
						}
						else
						{
							goto case GuideLineType.Angular;
						}

					case GuideLineType.Angular:
					{
						// Before any click, the line is anchored at the tool's CurrentPoint rather
						// than the point passed in, and it is drawn in red.
						if (guideTool.Count == 0)
						{
							Vector2 currentPoint = viewMap2D.VD(guideTool.CurrentPoint);
							Vector2 point1 = currentPoint.AddedToPoint(logLength, guideTool.SnapDirection.Inverted());
							Vector2 point2 = currentPoint.AddedToPoint(logLength, guideTool.SnapDirection);

							guideTool.P1 = viewMap2D.Ve(point1);
							guideTool.P2 = viewMap2D.Ve(point2);

							System.Drawing.Point scPoint1 = viewMap2D.WCtoDC(guideTool.P1);
							System.Drawing.Point scPoint2 = viewMap2D.WCtoDC(guideTool.P2);
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
							{
								draw.DrawLine(scPoint1, scPoint2);
							}
						}

						// After a click, the line follows the mouse along SnapDirection and uses
						// the cursor's own pen.
						if (guideTool.Count > 0)
						{
							Vector2 mousePoint = viewMap2D.VD(point);
							Vector2 point1 = mousePoint.AddedToPoint(logLength, guideTool.SnapDirection.Inverted());
							Vector2 point2 = mousePoint.AddedToPoint(logLength, guideTool.SnapDirection);
							guideTool.P1 = viewMap2D.Ve(point1);
							guideTool.P2 = viewMap2D.Ve(point2);

							System.Drawing.Point scPoint1 = viewMap2D.WCtoDC(guideTool.P1);
							System.Drawing.Point scPoint2 = viewMap2D.WCtoDC(guideTool.P2);
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
							{
								draw.DrawLine(scPoint1, scPoint2);
							}
						}

						break;
					}

					// Draws the segment from the start point to the mouse, then its perpendicular
					// bisector at full length.
					case GuideLineType.Central:
					{
						if (guideTool.Count > 0)
						{
							Vector2 start = viewMap2D.VD(guideTool.StartPoint);
							Vector2 end = viewMap2D.VD(point);
							System.Drawing.Point scStart = viewMap2D.ViewManCtoDC(start);
							System.Drawing.Point scEnd = viewMap2D.ViewManCtoDC(end);
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
							{
								draw.DrawLine(scStart, scEnd);
							}

							Vector2 middle = Vector2.MidPoint(start, end);
							Vector2 normal = end.SubtractNormalized(start);
							// Perpendiculared and PerpendicularedRight point in opposite
							// directions from the midpoint, so the bisector runs both ways.
							Vector2 endPoint1 = middle.AddedToPoint(logLength, normal.Perpendiculared());
							Vector2 endPoint2 = middle.AddedToPoint(logLength, normal.PerpendicularedRight());
							guideTool.P1 = viewMap2D.Ve(endPoint1);
							guideTool.P2 = viewMap2D.Ve(endPoint2);

							scStart = viewMap2D.WCtoDC(guideTool.P1);
							scEnd = viewMap2D.WCtoDC(guideTool.P2);
							using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
							{
								draw.DrawLine(scStart, scEnd);
							}
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Draws the bounded variant: a segment from the clicked start point, limited by the mouse
		/// position along the allowed direction.
		/// </summary>
		private void DrawLine(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point, GuideLineTool guideTool)
		{
			if (viewMap != guideTool.StartViewMap) return;
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;
			using (GdiXorDrawing draw = new GdiXorDrawing(graphics, lineWidth, lineColor))
			{
				System.Windows.Forms.Form form = viewMap.View as System.Windows.Forms.Form;
				if (form != null)
				{
					switch (guideTool.Type)
					{
						case GuideLineType.Vertical:
						{
							if (guideTool.Count > 0)
							{
								Vector2 v1 = viewMap2D.VD(guideTool.StartPoint);
								Vector2 v2 = viewMap2D.VD(point);
								// The segment keeps the start's x and reaches the mouse's y. For a
								// start at (2,5) and the mouse at (7,1), the direction is (0,-1),
								// the shift is 4 and the end is (2,1).
								Vector2 direction = new Vector2(0.0, 1.0);
								if (v2.y < v1.y)
								{
									direction.y = -1.0;
								}
								double shift = CyMath.Util.Abs(v1.y - v2.y);
								Vector2 resultPoint = v1.AddedToPoint(shift, direction);
								guideTool.P1 = viewMap2D.Ve(v1);
								guideTool.P2 = viewMap2D.Ve(resultPoint);
								System.Drawing.Point point1 = viewMap2D.WCtoDC(guideTool.P1);
								System.Drawing.Point point2 = viewMap2D.WCtoDC(guideTool.P2);
								draw.DrawLine(point1, point2);
							}

							break;
						}

						case GuideLineType.Horizontal:
						{
							if (guideTool.Count > 0)
							{
								Vector2 v1 = viewMap2D.VD(guideTool.StartPoint);
								Vector2 v2 = viewMap2D.VD(point);
								// Same as the vertical case with the axes swapped: the segment
								// keeps the start's y and ends at the mouse's x.
								Vector2 direction = new Vector2(1.0, 0.0);
								if (v2.x < v1.x)
								{
									direction.x = -1.0;
								}
								double shift = CyMath.Util.Abs(v1.x - v2.x);
								Vector2 resultPoint = v1.AddedToPoint(shift, direction);
								guideTool.P1 = viewMap2D.Ve(v1);
								guideTool.P2 = viewMap2D.Ve(resultPoint);
								System.Drawing.Point point1 = viewMap2D.WCtoDC(guideTool.P1);
								System.Drawing.Point point2 = viewMap2D.WCtoDC(guideTool.P2);
								draw.DrawLine(point1, point2);
							}

							break;
						}

						case GuideLineType.Perpendicular:
						case GuideLineType.Angular:
						{
							// For these types the segment only appears after exactly one click.
							if (guideTool.Count == 1)
							{
								Vector2 pointSet1 = viewMap2D.VD(guideTool.StartPoint);
								// Builds a line through the start along SnapDirection and a line
								// through the mouse at right angles to it. Their intersection is
								// the mouse's projection onto the first line. The 10.0 only
								// supplies a second point on each line.
								Vector2 pointSet1Max = pointSet1.AddedToPoint(10.0, guideTool.SnapDirection);
								Vector2 pointSet2 = viewMap2D.VD(point);
								Vector2 pointSet2Max = pointSet2.AddedToPoint(10.0, guideTool.SnapDirection.Perpendiculared());

								Intersection2.LineIntersectionResult result = Intersection2.IntersectionTwoLines(pointSet1, pointSet1Max, pointSet2, pointSet2Max);
								// If the lines do not intersect, nothing is drawn and P1 and P2
								// keep their old values.
								if (result.Hit)
								{
									guideTool.P1 = viewMap2D.Ve(pointSet1);
									guideTool.P2 = viewMap2D.Ve(result.IntersectionPoint);
									System.Drawing.Point point1 = viewMap2D.WCtoDC(guideTool.P1);
									System.Drawing.Point point2 = viewMap2D.WCtoDC(guideTool.P2);
									draw.DrawLine(point1, point2);
								}
							}

							break;
						}

						case GuideLineType.Parallel:
						case GuideLineType.ParallelDistance:
						{
							// Parallel types use the same projection but need two clicks first,
							// matching Draw, which sends counts up to 1 to DrawDot.
							if (guideTool.Count == 2)
							{
								Vector2 pointSet1 = viewMap2D.VD(guideTool.StartPoint);
								Vector2 pointSet1Max = pointSet1.AddedToPoint(10.0, guideTool.SnapDirection);
								Vector2 pointSet2 = viewMap2D.VD(point);
								Vector2 pointSet2Max = pointSet2.AddedToPoint(10.0, guideTool.SnapDirection.Perpendiculared());
								Intersection2.LineIntersectionResult result = Intersection2.IntersectionTwoLines(pointSet1, pointSet1Max, pointSet2, pointSet2Max);
								if (result.Hit)
								{
									guideTool.P1 = viewMap2D.Ve(pointSet1);
									guideTool.P2 = viewMap2D.Ve(result.IntersectionPoint);
									System.Drawing.Point point1 = viewMap2D.WCtoDC(guideTool.P1);
									System.Drawing.Point point2 = viewMap2D.WCtoDC(guideTool.P2);
									draw.DrawLine(point1, point2);
								}
							}

							break;
						}

						case GuideLineType.Central:
						{
							if (guideTool.Count == 2)
							{
								Vector2 pointSet1 = viewMap2D.VD(guideTool.StartPoint);
								// P1 is read here before it is reassigned below. Its value from
								// the earlier preview fixes the direction from the start point.
								Vector2 pSSM1 = viewMap2D.VD(guideTool.P1);
								Vector2 dir1 = pSSM1.SubtractNormalized(pointSet1);
								Vector2 pointSet1Max = viewMap2D.VD(guideTool.P1);
								Vector2 pointSet1Second = pointSet1Max.AddedToPoint(10.0, dir1.Perpendiculared());
								Vector2 pointSet2 = viewMap2D.VD(point);
								// Projects the mouse onto the line through P1 that is
								// perpendicular to the start-to-P1 direction. The segment runs
								// from P1 to that projection.
								Vector2 pointSet2Second = pointSet2.AddedToPoint(10.0, dir1);

								Intersection2.LineIntersectionResult result = Intersection2.IntersectionTwoLines(pointSet1Max, pointSet1Second, pointSet2, pointSet2Second);
								if (result.Hit)
								{
									guideTool.P1 = viewMap2D.Ve(pointSet1Max);
									guideTool.P2 = viewMap2D.Ve(result.IntersectionPoint);
									System.Drawing.Point point1 = viewMap2D.WCtoDC(guideTool.P1);
									System.Drawing.Point point2 = viewMap2D.WCtoDC(guideTool.P2);
									draw.DrawLine(point1, point2);
								}
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// The base cursor is always drawn first. The guide preview is added only for a
		/// GuideLineTool in the same view manager as its start view.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			GuideLineTool guideTool = Tool as GuideLineTool;
			if (guideTool != null)
			{
				if (viewMap.ViewMan != guideTool.StartViewMap.ViewMan)
				{
					return;
				}

				// The Dot extension type always takes the full-length path, whatever the click
				// count.
				if (guideTool.ExtensionType == GuideLineExtensionType.Dot)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				// Before enough clicks for a bounded segment exist, each of these types falls back
				// to the full-length preview. The thresholds are one click for Central, none for
				// Perpendicular and Angular, and up to one for the two parallel types.
				if (guideTool.Type == GuideLineType.Central 
						&& guideTool.Count == 1)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				if (guideTool.Type == GuideLineType.Perpendicular
						&& guideTool.Count == 0)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				if (guideTool.Type == GuideLineType.Parallel
						&& guideTool.Count <= 1)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				if (guideTool.Type == GuideLineType.ParallelDistance
						&& guideTool.Count <= 1)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				if (guideTool.Type == GuideLineType.Angular
						&& guideTool.Count == 0)
				{
					this.DrawDot(graphics, viewMap, point, guideTool);
					return;
				}

				// All remaining combinations draw the bounded segment. These include Vertical,
				// Horizontal and UserDefined with the non-Dot extension type, and the types above
				// once their click thresholds are passed.
				DrawLine(graphics, viewMap, point, guideTool);
			}
		}
	}
}
