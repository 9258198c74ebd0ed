/*
 * Draws the rubber-band preview for an arc being picked with a ToolArc in a 2D view. Each call
 * clears the cursor's line list, then builds a circle, ellipse or arc from the points already
 * picked plus the current cursor point, chosen by the tool's arc type. It discretizes that shape
 * into a polyline, adds it to the list and lets base.Draw render it. Nothing is drawn in views
 * that are not 2D or before the first point is picked.
 */
using System;
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Tools;


namespace Brivelin.CyCore.Cursors
{
	public class CursorArc : Cursor
	{
		public CursorArc (Tool Tool) : base(Tool)
		{
		}

		public override void Draw (Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;

			if (viewMap2D == null)
			{
				return;
			}

			viewMap.WCtoDC(point);
			this.Lines3DClear();

			ToolArc tool = this.Tool as ToolArc;

			if (tool == null || tool.Count == 0)
			{
				return;
			}

			// Identity unless the start view's ViewMan is a ViewMan2D. In that case its Transform
			// is used, and its Z axis gives the normal of the plane each shape lies in.
			Matrix4 t3d = new Matrix4();
			t3d.InitIdentity ();
			ViewMan2D viewMan = tool.StartViewMap.ViewMan as ViewMan2D;
			if (viewMan != null)
				t3d = viewMan.Transform;

			switch (tool.Type)
			{
				// Unknown arc types draw nothing.
				default:
					return;

				case ToolArc.ArcType.ThreePoints:
				{
					// With one point picked, that point and the cursor are the ends of a diameter.
					// Example: (0,0,0) and (4,0,0) give centre (2,0,0) and radius 2.
					if (tool.Count == 1)
					{
						double r = tool.Points[0].GetDistanceTo(point) / 2.0;
						Vector3 c0 = tool.Points[0].MidPoint(point);
						
						Poly3 circ = new Circle3(c0, r, t3d.ZAxis).Discretize();
						this.Lines3DAddPoly(circ);
						base.Draw (graphics, viewMap, Vector3.zeroVector);
					}

					if (tool.Count == 2)
					{
						// The arc is fitted in 2D view coordinates from VD. The centre and ends
						// are then mapped back to world space with Ve.
						Vector2 p0 = viewMap2D.VD(tool.Points[0]);
						Vector2 p1 = viewMap2D.VD(tool.Points[1]);
						Vector2 p2 = viewMap2D.VD(point);

						// The cursor's side of the line from p0 to p1 sets which end Arc3 starts
						// from, so the sweep flips when the cursor crosses that line.
						bool wasPositive = p2.OnLeftSide(p0, p1);

						Vector2 c0 = ToolCircle.GetCenterFromThreePoints(p0, p1, p2);

						// When no centre is returned, nothing is drawn for this cursor position.
						if (c0 != null)
						{
							double d0 = c0.GetDistanceTo(p0);
							double d1 = c0.GetDistanceTo(p1);

							Vector3 v0 = viewMap2D.Ve(c0);
							Vector3 v00 = viewMap2D.Ve(p0);
							Vector3 v11 = viewMap2D.Ve(p1);

							Poly3 arcp = wasPositive ? new Arc3(v0, d0, d1, v11, v00, t3d.ZAxis).Discretize(false): 
																		 new Arc3(v0, d0, d1, v00, v11, t3d.ZAxis).Discretize(false);
							this.Lines3DAddPoly(arcp);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
					}

					break;
				}

				case ToolArc.ArcType.ThreePointsRadius:
				{
					if (tool.Count == 1)
					{
					if (tool.ArcCircle)
						{
							// The circle is centred on the first point and reaches the cursor.
							double r0 = tool.Points[0].GetDistanceTo(point);
							Vector3 p0 = tool.Points[0];

							Poly3 circle = new Circle3(p0, r0, t3d.ZAxis).Discretize();
							this.Lines3DAddPoly(circle);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
						else
						{
							Vector3 p01 = tool.Points[0].Transformed(t3d);
							Vector3 p10 = point.Transformed(t3d);
						
							// The half-axes are the x and y offsets between the first point and
							// the cursor after both are transformed by t3d. Example: offsets 3 and
							// -2 give a0 = 3 and b0 = 2.
							double a0 = Util.Abs(p10.x - p01.x);
							double b0 = Util.Abs(p10.y - p01.y);

							Poly3 ellipse = new Ellipse3(tool.Points[0], a0, b0, t3d.ZAxis).Discretize();
							this.Lines3DAddPoly(ellipse);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
					}
					else
					{
						if (tool.ArcCircle)
						{
							// The first point is the centre and the second fixes the radius; the
							// arc runs from the second point toward the cursor.
							double r0 = tool.Points[0].GetDistanceTo(tool.Points[1]);
							double d0 = tool.Points[0].GetDistanceTo(point);

							Poly3 arc = new Arc3(tool.Points[0], r0, r0, tool.Points[1], point, t3d.ZAxis).Discretize(false);
							this.Lines3DAddPoly(arc);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
						else
						{
							// The distances to the second point and to the cursor give the two
							// half-axes, and the ends are passed in the opposite order to the
							// circular case.
							double a0 = tool.Points[0].GetDistanceTo(tool.Points[1]);
							double b0 = tool.Points[0].GetDistanceTo(point);
							Poly3 arc = new Arc3(tool.Points[0], a0, b0, point, tool.Points[1], t3d.ZAxis).Discretize(false);
							this.Lines3DAddPoly(arc);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
					}

					break;
				}

				case ToolArc.ArcType.ThreePointsDiameter:
				{
					if (tool.Count == 1)
					{
						if (tool.ArcCircle)
						{
							double r0 = 0.5 * tool.Points[0].GetDistanceTo(point);
							Vector3 p0 = tool.Points[0].MidPoint(point);

							Poly3 circle = new Circle3(p0, r0, t3d.ZAxis).Discretize();
							this.Lines3DAddPoly(circle);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
						else
						{
							// The offsets from the midpoint to the cursor give the half-axes, and
							// the ellipse is centred on the midpoint.
							Vector3 p01 = tool.Points[0].MidPoint(point).Transformed(t3d);
							Vector3 p10 = point.Transformed(t3d);
						
							double a0 = Util.Abs(p10.x - p01.x);
							double b0 = Util.Abs(p10.y - p01.y);

							Poly3 arc = new Ellipse3(tool.Points[0].MidPoint(point), a0, b0, t3d.ZAxis).Discretize();
							this.Lines3DAddPoly(arc);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
					}
					else
					{
						if (tool.ArcCircle)
						{
							// The first two points are the ends of a diameter, so the centre is
							// their midpoint and the radius is half their distance.
							Vector3 c0 = tool.Points[0].MidPoint(tool.Points[1]);
							double r0 = 0.5 * tool.Points[0].GetDistanceTo(tool.Points[1]);

							Poly3 arc = new Arc3(c0, r0, r0, tool.Points[1], point, t3d.ZAxis).Discretize(false);
							this.Lines3DAddPoly(arc);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
						else
						{
							// Half of each distance from the first point gives a half-axis, and
							// the arc is centred on the first point.
							double a0 = 0.5 * tool.Points[0].GetDistanceTo(tool.Points[1]);
							double b0 = 0.5 * tool.Points[0].GetDistanceTo(point);
							Poly3 arc = new Arc3(tool.Points[0], a0, b0, point, tool.Points[1], t3d.ZAxis).Discretize(false);
							this.Lines3DAddPoly(arc);
							base.Draw (graphics, viewMap, Vector3.zeroVector);
						}
					}

					break;
				}
			}
		}
	}
}
