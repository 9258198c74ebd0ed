/*
 * Draws the 2D cursor of the point-relative-to tool. It branches on the tool's Step: steps 0 and 1
 * draw axis lines and a cross, and step 2 draws dimension arrows from Point1 to the current point
 * along the reference axes and then lets the parent tool's cursor draw too. Each reference frame
 * comes from the reference plane matrix with its offset cancelled, from the reference line
 * direction, or from a default Matrix34, in that order of preference. GetTriangleInfos collects
 * the snapped triangle, or the faces of the snapped object that lie in its plane. The 3D partial
 * of this class shares visuObject, vnCursorGeometry and coordinateSystem.
 */
using System;
using System.Drawing;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools.Relative
{
    public partial class CursorPointRelativeTo : Brivelin.CyCore.Cursors.Cursor
	{
		/// <summary>
		/// Font for the distance labels drawn by DrawLine.
		/// </summary>
		private readonly Font textfont;
		/// <summary>
		/// Child of visuObject, red and half transparent, that holds the highlighted triangles the
		/// 3D partial adds.
		/// </summary>
		private readonly IGeometryNode vnCursorGeometry;
		/// <summary>
		/// Produces the axis lines, arrows and letters for a given matrix and length.
		/// </summary>
		private CoordinateSystem coordinateSystem = new CoordinateSystem();
		public CursorPointRelativeTo(Tool tool)
			: base(tool)
		{
			// Root node that the 2D axis lines and the 3D partial's lines, measures and triangles
			// are all attached to.
			this.visuObject = SceneManager.CreateGroupNode();
			visuObject.LockDispose = true;
			vnCursorGeometry = SceneManager.CreateGeometryNode();
			vnCursorGeometry.Parent = visuObject;
			vnCursorGeometry.Material.BaseColor = new Color4(1, 0, 0);
			vnCursorGeometry.Material.Transparency = 0.5;
			textfont = new Font("Arial", 12);
		}
		/// <summary>
		/// Only forwards to the base property in both directions.
		/// </summary>
		public override ISceneNode Cursor3D
		{
			set
			{
				base.Cursor3D = value;
			}
			get
			{
				return base.Cursor3D;
			}
		}

		/// <summary>
		/// The previous 3D lines are cleared at the start of every call, so each frame rebuilds
		/// them from the tool's current state.
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			Lines3DClear();
			NestToolPointRelativeTo tool = this.Tool as NestToolPointRelativeTo;
			if (tool != null)
			{
				lineColor = Color.Red;
				lineWidth = 2;
				switch (tool.Step)
				{
					case 0:
					{
						// With a reference plane, step 0 adds nothing here, and without one, axes
						// are added only when the current view map is not a ViewMap3D.
						if (tool.ReferencePlane == null) 
						{
							ViewMap3D viewmap3D = tool.CurrentViewMap as ViewMap3D;
							if (viewmap3D == null)
								Lines3DAddCoordinates(viewMap, null, tool, true);
						}
						 
						break;
					}
					case 1:
					{
						Lines3DAddCoordinates(viewMap, null, tool, true);
						break;
					}
					case 2:
					{
						// Errors in the measurement or in the parent cursor are swallowed so that
						// base.Draw still runs; point is passed as the VirtualOrigin of
						// DrawMeasureCursor.
						try
						{
							DrawMeasureCursor(graphics, viewMap, point, tool);
							tool.ParentTool.Cursor.Draw(graphics, viewMap, point);
						}
						catch { }
						break;
					}
				}
			}
			base.Draw(graphics, viewMap, point);
		}

		private void Lines3DAddCoordinates(IViewMapGeo viewMap, Vector3 VirtualOrigin, NestToolPointRelativeTo tool, bool drawCross)
		{
			// Axis length is ten snap radii, so a snap radius of 0.05 gives axes 0.5 long.
			double lineLength = tool.GetSnapRadiusWC(tool.CurrentPoint, viewMap as ViewMapGeo)*10;

			if (tool.ReferencePlane != null)
			{
				Vector3 point = tool.ReferencePlaneMatrix.Origin;
				// With matrices applied left to right, ReferencePlaneMatrix followed by the
				// inverse translation to its own origin keeps the plane's orientation and cancels
				// its offset.
				Matrix34 m34_a = Matrix34.Invert(Matrix34.Translation(point.x, point.y, point.z));
				Matrix34 m34_b = tool.ReferencePlaneMatrix * m34_a;

				// VirtualOrigin shifts the frame only in x and y; z stays unchanged.
				if (VirtualOrigin != null)
					m34_b *= Matrix34.Translation(-VirtualOrigin.x, -VirtualOrigin.y, 0);


				Lines3DAddLines(coordinateSystem.GetAllLines(m34_b, lineLength));
			}
			else
			{
				if (tool.ReferenceLine != null)
				{
					Matrix34 m34_a = CreateReferenceMatrix34(tool);

					if (VirtualOrigin != null)
						m34_a *= Matrix34.Translation(-VirtualOrigin.x, -VirtualOrigin.y, 0);
					if (drawCross) {
						// The cross spans the world distance of 5000 pixels, so it runs well past
						// the visible area.
						Vector3 v1 = viewMap.DCtoWC(new Point(0, 0));
						Vector3 v2 = viewMap.DCtoWC(new Point(5000, 0));
						double len = v1.GetDistanceTo(v2);

						// Both frame axes are scaled to len and mirrored through the origin to
						// form the two cross lines.
						Vector3 vy = m34_a.MultNormalNotNormalize(new Vector3(len, 0, 0));
						Vector3 vx = m34_a.MultNormalNotNormalize(new Vector3(0, len, 0));
						Lines3DAddLine(new Line3(vy*-1, vy));
						Lines3DAddLine(new Line3(vx * -1, vx));
					}
					Lines3DAddLines(coordinateSystem.GetAllLines(m34_a, lineLength));
				}
				else
				{
					if (drawCross)
					{
						Vector3 v1 = viewMap.DCtoWC(new Point(0, 0));
						Vector3 v2 = viewMap.DCtoWC(new Point(5000, 0));
						double len = v1.GetDistanceTo(v2);

						Lines3DAddLine(new Line3(0, -len,0, 0, len, 0));
						Lines3DAddLine(new Line3(-len, 0, 0, len, 0, 0));
					}

					Matrix34 m34_a = new Matrix34();
					if (VirtualOrigin != null)
						m34_a *= Matrix34.Translation(-VirtualOrigin.x, -VirtualOrigin.y, 0);
					Lines3DAddLines(coordinateSystem.GetAllLines(m34_a, lineLength));
				}
			}
		}

		/// <summary>
		/// Returns a frame whose x axis follows the reference line, or a default Matrix34 when
		/// there is no line.
		/// </summary>
		private static Matrix34 CreateReferenceMatrix34(NestToolPointRelativeTo tool)
		{
			if (tool.ReferenceLine == null)
			{
				return new Matrix34();
			}
			// The direction is flipped when x is negative, so the axes do not depend on which end
			// was picked: p1=(3,0,0), p2=(1,1,0) gives (-2,1,0), which becomes (2,-1,0).
			Vector3 pr = tool.ReferenceLine.p2 - tool.ReferenceLine.p1;
			if (pr.x < 0)
				pr = tool.ReferenceLine.p1 - tool.ReferenceLine.p2;

			return Matrix34.FromTwoPoints(new Vector3(0, 0, 0), pr);
		}

		/// <summary>
		/// Draws a red segment with a filled arrowhead at v2 and a distance label at its midpoint,
		/// rotated along the segment; it only works on a ViewMap2D whose ViewMan is a ViewMan2D.
		/// </summary>
		private void DrawLine(Graphics graphics, ViewMap2D viewMap, Vector3 v1, Vector3 v2)
		{
			if (viewMap == null)
				return;

			ViewMan2D vm2d = viewMap.ViewMan as ViewMan2D;
			if (vm2d == null)
				return;
			System.Drawing.Drawing2D.GraphicsState gs = graphics.Save();

			int Offsetx, Offsety;
			// The existing translation is read now because assigning a new Transform later would
			// replace it.
			using (System.Drawing.Drawing2D.Matrix transform = graphics.Transform)
			{
				Offsetx = (int)transform.OffsetX;
				Offsety = (int)transform.OffsetY;
			}

			System.Drawing.Drawing2D.Matrix matrix = null;
			StringFormat lableFormat = null;
			try
			{
				Vector3 vm2d_v1 = vm2d.WCtoViewManC(v1);
				Vector3 vm2d_v2 = vm2d.WCtoViewManC(v2);
				Vector3 vm2d_vr = vm2d_v2 - vm2d_v1;

				Point p1 = viewMap.WCtoDC(v1);
				Point p2 = viewMap.WCtoDC(v2);
				graphics.DrawLine(Pens.Red, p1, p2);


				// Arrowhead length is the width of 12 pixels in view-manager units, and the
				// half-width is 0.4 of that; 12 px = 0.6 units gives 0.6 and 0.24.
				Vector2 v0_0 = viewMap.DCtoViewManC(new Point(0, 0));
				Vector2 v9_0 = viewMap.DCtoViewManC(new Point(12, 0));
				double arrowsize = v9_0.x - v0_0.x;
				double abstand = 0.4 * arrowsize;


				Vector2 vm2d_v1_ = viewMap.VD(v1);
				Vector2 vm2d_v2_ = viewMap.VD(v2);
				Vector2 unitvector = vm2d_v2_.SubtractNormalized(vm2d_v1_);

				// Spitze is the point one arrow length back from v2, and the side points sit at
				// the half-width on either side of it, so the triangle's tip is v2.
				Vector2 Spitze = vm2d_v2_.AddedToPoint(arrowsize, unitvector.Inverted());
				Vector2 ereitev1 = Spitze.AddedToPoint(abstand, unitvector.Perpendiculared());
				Vector2 ereitev2 = Spitze.AddedToPoint(abstand, unitvector.PerpendicularedRight());



				Point S = viewMap.ViewManCtoDC(vm2d_v2_);
				Point E1 = viewMap.ViewManCtoDC(ereitev1);
				Point E2 = viewMap.ViewManCtoDC(ereitev2);



				Point[] ps = new Point[3];
				ps[0] = S; ps[1] = E1; ps[2] = E2;
				graphics.FillPolygon(Brushes.Red, ps);


				Vector2 vp1 = viewMap.VD(v1);
				Vector2 vp2 = viewMap.VD(v2);

				Vector2 vMiddle = vp1.MidPoint(vp2);
				lableFormat = new StringFormat(StringFormat.GenericTypographic);
				lableFormat.Alignment = StringAlignment.Center;

				// The default label is meters with three decimals, replaced by the format of
				// Units[1] when that unit exists.
				double distanceX = v1.GetDistanceTo(v2);
				string slabel = string.Format("{0:F3} {1}", distanceX, "m");
				CyUtil.Unit mmUnit = Application.Settings.Unit.Units[1];
				if (mmUnit != null)
				{
					slabel = mmUnit.FormatValue(distanceX,true);
				}


				Point dist = viewMap.ViewManCtoDC(vMiddle);

				matrix = new System.Drawing.Drawing2D.Matrix();
				PointF PF = new PointF(dist.X, dist.Y);
				// The two branch angles differ by π, so the label's rotation flips half a turn
				// when the line runs toward negative x.
				if (unitvector.x < 0)
					matrix.RotateAt((float)Util.RadiansToDegrees(Math.PI - vm2d_vr.Angle), PF);
				else
					matrix.RotateAt((float)Util.RadiansToDegrees(Math.PI * 2 - vm2d_vr.Angle), PF);
				// Appending the saved offset keeps the graphics' original translation under the
				// rotation.
				matrix.Translate(Offsetx, Offsety, System.Drawing.Drawing2D.MatrixOrder.Append);
				graphics.Transform = matrix;

				// The full 3D distance is drawn above the midpoint (Far), and the horizontal
				// distance below it (Near).
				lableFormat.LineAlignment = StringAlignment.Far;
				graphics.DrawString(slabel, textfont, Brushes.Black, (float)dist.X, (float)dist.Y, lableFormat);

				// When heights differ by more than 0.001, the xy distance is added: v1=(0,0,0),
				// v2=(3,4,12) gives labels 13 and 5.
				double distanceZ = v2.z - v1.z;
				if (Math.Abs(distanceZ) > 0.001)
				{
					double x1, y1, x2, y2;
					x1 = v2.x - v1.x;
					y1 = v2.y - v1.y;
					distanceX = System.Math.Sqrt(x1 * x1 + y1 * y1);
					slabel = string.Format("{0:F3} {1}", distanceX, "m");
					mmUnit = Application.Settings.Unit.Units[1];
					if (mmUnit != null)
					{
						slabel = mmUnit.FormatValue(distanceX, true);
					}
					lableFormat.LineAlignment = StringAlignment.Near;
					graphics.DrawString(slabel, textfont, Brushes.Black, (float)dist.X, (float)dist.Y, lableFormat);
				}


			}
			finally
			{
				// Restores the saved state so the rotation does not leak into later drawing, and
				// disposes the GDI objects even on failure.
				graphics.Restore(gs);
				if (lableFormat != null)
					lableFormat.Dispose();
				if (matrix != null)
					matrix.Dispose();
			}



		}

		/// <summary>
		/// Draws the offset from Point1 to the current point as an x leg and a y leg of the
		/// reference frame, each through DrawLine.
		/// </summary>
		private void DrawMeasureCursor(
			Graphics graphics,
			IViewMapGeo viewMap,
			Vector3 VirtualOrigin,
			NestToolPointRelativeTo tool)
		{
			Matrix34 m34_a = null;
			Matrix34 m34_b = null;
			if (tool.ReferencePlane != null)
			{
				Vector3 vorigin = tool.ReferencePlaneMatrix.Origin;
				m34_b = Matrix34.Invert(Matrix34.Translation(vorigin.x, vorigin.y, vorigin.z));
				m34_a = tool.ReferencePlaneMatrix * m34_b;
			}
			else
			{
				if (tool.ReferenceLine != null)
				{
					m34_a = CreateReferenceMatrix34(tool);
				}
				else
					m34_a = new Matrix34();
			}

			double radius = tool.GetSnapRadiusWC(tool.CurrentPoint, viewMap as ViewMapGeo) * 2.0;

			// From here m34_b is the inverse of the chosen frame, which brings points into frame
			// coordinates.
			m34_b = Matrix34.Invert(m34_a);
			Vector3 vPoint1Ref = m34_b.MultPoint(tool.Point1 - VirtualOrigin);
			Vector3 vCurrentRef = m34_b.MultPoint(tool.CurrentPoint - VirtualOrigin);
			// vAnchorRef is the current point minus Point1 in frame coordinates; the frame is
			// shifted back by it and moved to VirtualOrigin.
			Vector3 vAnchorRef = vCurrentRef - vPoint1Ref;
			m34_a = Matrix34.Translation(-vAnchorRef.x, -vAnchorRef.y, -vAnchorRef.z) * m34_a;

			m34_a *= Matrix34.Translation(VirtualOrigin.x, VirtualOrigin.y, VirtualOrigin.z);

			// Atan2(0,x) is 0 for positive x and π for negative x, so the leg of length |x| points
			// in the sign of x; legs of 0.001 or less are skipped.
			if (Math.Abs(vAnchorRef.x) > 0.001)
			{
				double angle = Math.Atan2(0, vAnchorRef.x);
				Matrix34 mx_a = Matrix34.RotationZ(-angle) * m34_a;
				Vector3 pxr = mx_a.MultPoint(0, 0, 0);
				Vector3 pxa = mx_a.MultPoint(Math.Abs(vAnchorRef.x), 0, 0);
				DrawLine(graphics,viewMap as ViewMap2D, pxr, pxa);
			}

			if (Math.Abs(vAnchorRef.y) > 0.001)
			{
				// Atan2(y,0) is ±π/2, and the leg starts after the x offset, so for (-2,3,0) the y
				// leg of 3 starts where the x leg of 2 ends.
				double angle = Math.Atan2(vAnchorRef.y, 0);
				Matrix34 my_a = Matrix34.RotationZ(-angle) * Matrix34.Translation(vAnchorRef.x, 0, 0) * m34_a;
				Vector3 pyr = my_a.MultPoint(0, 0, 0);
				Vector3 pya = my_a.MultPoint(Math.Abs(vAnchorRef.y), 0, 0);
				DrawLine(graphics, viewMap as ViewMap2D, pyr, pya);
			}


		}
		/// <summary>
		/// Half the length of the cross product: (0,0,0),(2,0,0),(0,3,0) gives cross (0,0,6) and
		/// area 3.
		/// </summary>
		private static double GetTrianglearea(Triangle3 t)
		{
			Vector3 SP1, SP2, TN;
			SP1 = t.p2 - t.p1;
			SP2 = t.p3 - t.p1;

			TN = Vector3.CrossProduct(SP1, SP2);
			return (Util.Abs(0.5 * TN.Length));
		}

		/// <summary>
		/// Uses only the first snap entry and returns null when nothing is snapped, the snap has no
		/// object or triangle, the triangle is degenerate (area below 1e-8), or anything throws.
		/// </summary>
		internal static Triangle3List GetTriangleInfos(Tool tool, Vector3 Normal, bool isExplicitFlat)
		{
			try
			{
				SnapInfo sInfo = tool.SnapInfo;
				if (sInfo != null && sInfo.Count > 0)
				{
					SnapData sData = sInfo[0];


					if (sData.SnapObject3D == null || sData.SnapObject3DTriangleID < 0)
					{
						return null;
					}

					Vector3 currenCursorNormal = new Vector3();

					Vector3 n = new Vector3();
					Vector3 p1 = new Vector3();
					Vector3 p2 = new Vector3();
					Vector3 p3 = new Vector3();
					Vector3 triangleNormale = new Vector3();
					IDisplayList dl = sData.SnapObject3D.DisplayList;
					int i1 = 0, i2 = 0, i3 = 0;
					Vector3 a1 = new Vector3();
					Vector3 a2 = new Vector3();
					Vector3 a3 = new Vector3();
					Triangle3List listresult = new Triangle3List();

					dl.GetFace(sData.SnapObject3DTriangleID, ref i1, ref i2, ref i3);
					dl.GetVertex(i1, a1);
					dl.GetVertex(i2, a2);
					dl.GetVertex(i3, a3);

					Triangle3 oldtriangle = new Triangle3(a1, a2, a3);
					if (GetTrianglearea(oldtriangle) < 1e-08)
						return null;

					// In flat mode the snapped triangle is returned alone and is not transformed
					// into world coordinates.
					if (isExplicitFlat)
					{
						listresult.Add(oldtriangle);
						return listresult;
					}

					currenCursorNormal = (Vector3)oldtriangle.Normal.Clone();

					// check the snapped object for explicit planes

					if (dl.FaceCount > 10000)
					{
						// Objects with more than 10000 faces are not scanned, and only the snapped
						// triangle is returned, in world coordinates.
						oldtriangle.Transform(sData.SnapObject3D.WorldTransform.Matrix);
						listresult.Add(oldtriangle);
						return listresult;
					}
					else
						for (int n1 = 0; n1 < dl.FaceCount; n1++)
						{



							dl.GetFaceNormal(n1, n);

							// A dot product within 1e-5 of 1 keeps faces facing the same way as
							// the snapped normal; opposite-facing faces are rejected.
							double a = Vector3.DotProduct(currenCursorNormal, n) - 1.0;
							if (Util.Abs(a) < 1e-05)
							{

								dl.GetFace(n1, ref i1, ref i2, ref i3);
								dl.GetVertex(i1, p1);
								dl.GetVertex(i2, p2);
								dl.GetVertex(i3, p3);
								dl.GetFaceNormal(n1, n);
								Plane pl1 = new Plane(n, p1);
								Plane pl2 = new Plane(currenCursorNormal, oldtriangle.p1);
								// Equal plane offsets D mean the face lies in the snapped plane
								// rather than only parallel to it; degenerate faces are dropped.
								if (Util.Abs(pl1.D - pl2.D) < 1e-05)
								{
									Triangle3 triangle = new Triangle3(p1, p2, p3);
									if (GetTrianglearea(triangle) > 1e-08)
									{
										triangle.Transform(sData.SnapObject3D.WorldTransform.Matrix);
										listresult.Add(triangle);
									}
								}

							}
						}

					return listresult;

				}
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}


	}
}
