/*
 * Builds the 3D cursor in visuObject each frame. Draw3D clears the triangle geometry, lines and
 * measures, then draws by Step. Step 0 and step 1 draw the tool's outside lines, the triangles
 * under the cursor (step 0 only) and axis arrows with snap guide lines. Step 2 draws thin white
 * outside lines, an L-shaped pair of measurements from Point1 to the current point, and the parent
 * cursor. The node is then added to the 3D view, and a snap marker may be drawn last. Most helpers
 * return early without a reference plane, and on an exception they clear the triangle geometry.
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
		/// Adds the tool's outside lines as finite, stay-on-top lines of width 2 in the default
		/// color, only when a reference plane is set.
		/// </summary>
		private void DrawGeometry(IViewMapGeo viewMap, Vector3 point, NestToolPointRelativeTo tool)
		{
			try
			{
				if (tool.ReferencePlane == null)
				{
					return;
				}
				foreach (Line3 l3 in tool.OutsideLines)
				{
					ColoredLine3 cline3 = new ColoredLine3();
					cline3.Line.p1.CopyValuesFrom(l3.p1);
					cline3.Line.p2.CopyValuesFrom(l3.p2);
					cline3.Endless = false;
					cline3.StayOnTop = true;
					cline3.ParentNode = visuObject;
					cline3.Width = 2;
					visuObject.Lines3D.Add(cline3);
				}
			}
			catch (Exception)
			{
				vnCursorGeometry.ClearGeometry();
			}
		}

		/// <summary>
		/// Same as the other overload, but Color.Empty leaves each line's default color and width
		/// is given by the caller.
		/// </summary>
		private void DrawGeometry(IViewMapGeo viewMap, Vector3 point, NestToolPointRelativeTo tool , float width,Color color) 
		{
			try
			{
				if (tool.ReferencePlane == null)
				{
					return;
				}

				Color4 color4 = null;
				if (color != Color.Empty)
				{
					color4 = new Color4(color);
				}
					
				foreach (Line3 l3 in tool.OutsideLines)
				{
					ColoredLine3 cline3 = new ColoredLine3();
					if (color4 != null)
					{
						cline3.Color = color4;
					}
					cline3.Line.p1.CopyValuesFrom(l3.p1);
					cline3.Line.p2.CopyValuesFrom(l3.p2);
					cline3.Endless = false;
					cline3.StayOnTop = true;
					cline3.ParentNode = visuObject;
					cline3.Width = width;
					visuObject.Lines3D.Add(cline3);
				}
			}
			catch (Exception)
			{
				vnCursorGeometry.ClearGeometry();
			}
		}

		/// <summary>
		/// Shared helper that turns Line3 segments into ColoredLine3 children of visuObject;
		/// Color.Empty keeps the default color.
		/// </summary>
		private void Geometry3DAddLines(Line3[] lines, float width, bool endless, bool stayOnTop, Color color) 
		{

			Color4 color4 = null;
			if (color != Color.Empty)
			{
				color4 = new Color4(color);
			}

			foreach (Line3 l3 in lines)
			{
				ColoredLine3 cline3 = new ColoredLine3();
				if (color4 != null)
				{
					cline3.Color = color4;
				}
				cline3.Line.p1.CopyValuesFrom(l3.p1);
				cline3.Line.p2.CopyValuesFrom(l3.p2);
				cline3.Endless = endless;
				cline3.StayOnTop = stayOnTop;
				cline3.ParentNode = visuObject;
				cline3.Width = width;
				visuObject.Lines3D.Add(cline3);
			}
		}

		/// <summary>
		/// Places axis arrows at point and, when measure is set, the snap guide lines; the axes are
		/// ten snap radii long through the scaling matrix.
		/// </summary>
		private void DrawCoordinateSystem3D(IViewMapGeo viewMap, Vector3 point, NestToolPointRelativeTo tool,double snapRadiusWC, bool measure)
		{
			try
			{
				if (tool.ReferencePlane == null)
				{
					double doublelength = snapRadiusWC * 10;
					Vector3 y = point;
					// Without a plane, the frame follows the reference line, or the default matrix
					// when there is none.
					Matrix34 mref = CreateReferenceMatrix34(tool);

					Matrix34 mtemp = Matrix34.Scaling(doublelength, doublelength, doublelength) * mref * Matrix34.Translation(y.x, y.y, y.z);


					Draw3DCoordinatenachsen(mtemp);

					if (measure)
					{
						mtemp = mref * Matrix34.Translation(y.x, y.y, y.z);
						DrawSnapLines(mtemp, snapRadiusWC, doublelength, doublelength * 20);
					}

				}
				else
				{
					if (tool.ReferencePlaneMatrix == null)
						return;

					double doublelength = snapRadiusWC * 10;
					// The point is taken into plane coordinates and z is zeroed, so the axes sit
					// on the plane under the point.
					Vector3 y = tool.ReferencePlaneMatrixInvers.MultPoint(point);
					y.z = 0;

					Matrix34 mtemp = Matrix34.Scaling(doublelength, doublelength, doublelength) * Matrix34.Translation(y.x, y.y, 0) * tool.ReferencePlaneMatrix;

					Draw3DCoordinatenachsen(mtemp);

					if (measure)
					{
						mtemp = Matrix34.Translation(y.x, y.y, 0) * tool.ReferencePlaneMatrix;
						DrawSnapLines(mtemp, snapRadiusWC, doublelength, doublelength * 20);
					}
				}
			}
			catch (Exception)
			{
				vnCursorGeometry.ClearGeometry();
			}
		}

		/// <summary>
		/// Arrows are white and axis letters red, both width 2 and drawn on top.
		/// </summary>
		private void Draw3DCoordinatenachsen(Matrix34 om34)
		{
			float lineWidth = 2f;
			Geometry3DAddLines(coordinateSystem.GetArrowX(om34), lineWidth, false, true, Color.White);
			Geometry3DAddLines(coordinateSystem.GetArrowY(om34), lineWidth, false, true, Color.White);


			Geometry3DAddLines(coordinateSystem.GetLetterX(om34), lineWidth, false, true, Color.Red);
			Geometry3DAddLines(coordinateSystem.GetLetterY(om34), lineWidth, false, true, Color.Red);

		}

		/// <summary>
		/// Four guide segments along ±x and ±y, each dox long; the negative ones end a snap radius
		/// from the center and the positive ones start at the arrow tips, so radius 0.1 gives
		/// arrows of 1 and guides of 20.
		/// </summary>
		private void DrawSnapLines(Matrix34 ma_m34, double snapRadiusWC, double pDoubleLength, double dox)
		{
			float lineWidth2 = 1f;
			Line3[] lines = new Line3[4];
			lines[0] = new Line3(ma_m34.MultPoint(-dox - snapRadiusWC, 0, 0), ma_m34.MultPoint(-snapRadiusWC, 0, 0));
			lines[1] = new Line3(ma_m34.MultPoint(pDoubleLength, 0, 0), ma_m34.MultPoint(pDoubleLength + dox, 0, 0));

			lines[2] = new Line3(ma_m34.MultPoint(0, -dox - snapRadiusWC, 0), ma_m34.MultPoint(0, -snapRadiusWC, 0));
			lines[3] = new Line3(ma_m34.MultPoint(0, pDoubleLength, 0), ma_m34.MultPoint(0, pDoubleLength + dox, 0));

			Geometry3DAddLines(lines, lineWidth2, false, true, Color.White);
		}

		/// <summary>
		/// Only intersectionWithEdge draws a marker, two red segments crossing at point, each
		/// spanning point ± (diagonal point − point); point and edge draw nothing.
		/// </summary>
		private void DrawSnapPoint(NestToolPointRelativeTo tool, Vector3 point, ViewMapGeo viewMap)
		{

			switch (tool.SnapType)
			{
				case NestToolPointRelativeTo.eSnapType.point:
				case NestToolPointRelativeTo.eSnapType.edge:
					break;
				case NestToolPointRelativeTo.eSnapType.intersectionWithEdge:
					{
						Vector3 v1 = NestToolPointRelativeTo.GetSnapRadiusDiagonalpoint(point, viewMap, true);
						Vector3 v2 = NestToolPointRelativeTo.GetSnapRadiusDiagonalpoint(point, viewMap, false);
						if (v1 != null && v2 != null)
						{
							Line3[] lines = new Line3[2];
							Vector3 V = v1 - point;
							lines[0] = new Line3(point - V, point + V);

							V = v2 - point;
							lines[1] = new Line3(point - V, point + V);
							Geometry3DAddLines(lines, 1, false, true, Color.Red);
						}
						break;
					}
			}
		}

		/// <summary>
		/// Adds each triangle under the cursor as three vertices and one face, using x and y as
		/// texture coordinates; only when a reference plane is set.
		/// </summary>
		private void DrawTrianglesUnderCursor(IViewMapGeo viewMap, Vector3 point, NestToolPointRelativeTo tool)
		{
			try
			{
				if (tool.ReferencePlane == null)
				{
					return;
				}
				Triangle3List listresult = tool.TrianglesUnderCursor;
				if (listresult == null)
					return;

				foreach (Triangle3 newtriangle in listresult)
				{
					vnCursorGeometry.AddVertex(newtriangle.p1, new Vector2(newtriangle.p1.x, newtriangle.p1.y));
					vnCursorGeometry.AddVertex(newtriangle.p2, new Vector2(newtriangle.p2.x, newtriangle.p2.y));
					vnCursorGeometry.AddVertex(newtriangle.p3, new Vector2(newtriangle.p3.x, newtriangle.p3.y));
					vnCursorGeometry.AddFace();
				}

			}
			catch (Exception)
			{
				vnCursorGeometry.ClearGeometry();
			}
		}

		/// <summary>
		/// Draws an L from Point1 to a corner to VirtualOrigin; the corner takes VirtualOrigin's x
		/// and Point1's y in frame coordinates, with z 0.
		/// </summary>
		private void DrawMeasureCursor3D(IViewMapGeo viewMap, Vector3 VirtualOrigin, NestToolPointRelativeTo tool, double snapRadiusWC)
		{
			try
			{
				if (tool.ReferencePlane == null)
				{
					Vector3 p1 = tool.Point1;

					Matrix34 m34_a = CreateReferenceMatrix34(tool);
					// The frame is placed at Point1, so Point1 maps to the origin; with an
					// identity frame, Point1=(1,1,0) and current (4,5,0) give corner (4,1,0) and
					// legs 3 and 4.
					Matrix34 m34_b = m34_a * Matrix34.Translation(p1.x, p1.y, p1.z);
					Matrix34 m34_i = Matrix34.Invert(m34_b);

					Vector3 vPoint1Ref = m34_i.MultPoint(tool.Point1);
					Vector3 vCurrentRef = m34_i.MultPoint(VirtualOrigin);
					Vector3 vx = tool.Point1;
					Vector3 vy = m34_b.MultPoint(vCurrentRef.x, vPoint1Ref.y, 0);
					Vector3 vend = VirtualOrigin;

					DrawLine3D(vx, vy, vend);

					return;
				}

				if (tool.ReferencePlaneMatrix == null)
					return;

				{
				// In the plane case the corner has z 0 in plane coordinates, so it lies on the
				// reference plane.
				Matrix34 m34_a = tool.ReferencePlaneMatrix;

				Vector3 vPoint1Ref = tool.ReferencePlaneMatrixInvers.MultPoint(tool.Point1);
				Vector3 vCurrentRef = tool.ReferencePlaneMatrixInvers.MultPoint(VirtualOrigin);
				Vector3 vx = tool.Point1;
				Vector3 vy = m34_a.MultPoint(vCurrentRef.x, vPoint1Ref.y, 0);
				Vector3 vend = VirtualOrigin;

				DrawLine3D(vx, vy, vend);
				}
			}
			catch (Exception)
			{
				vnCursorGeometry.ClearGeometry();
			}
		}

		/// <summary>
		/// Adds two red measurements, v0 to v2 and v2 to v3, both attached to visuObject, with an
		/// empty label and a factor from the presentation value of 1 in Units[1].
		/// </summary>
		private void DrawLine3D( Vector3 v0, Vector3 v2, Vector3 v3)
		{
			Color4 color4 = new Color4( Color.Red);
			Measurement3D measurement3D;

			measurement3D = new Measurement3D();
			measurement3D.TextHeight = 36;
			measurement3D.Color = color4;
			measurement3D.Node1 = visuObject;
			measurement3D.Node2 = visuObject;
			measurement3D.Label = "";
			measurement3D.Factor = CyUtil.GlobalConfig.Units[1].GetPresentationValue(1);
			measurement3D.Position1.CopyValuesFrom(v0);
			measurement3D.Position2.CopyValuesFrom(v2);
			visuObject.Measures.Add(measurement3D);

			measurement3D = new Measurement3D();
			measurement3D.TextHeight = 36;
			measurement3D.Color = color4;
			measurement3D.Node1 = visuObject;
			measurement3D.Node2 = visuObject;
			measurement3D.Label = "";
			measurement3D.Factor = CyUtil.GlobalConfig.Units[1].GetPresentationValue(1);
			measurement3D.Position1.CopyValuesFrom(v2);
			measurement3D.Position2.CopyValuesFrom(v3);
			visuObject.Measures.Add(measurement3D);
		}

		/// <summary>
		/// Non-3D view maps are ignored, and visuObject is added to the view again after every
		/// rebuild.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (vnCursorGeometry != null)
				vnCursorGeometry.ClearGeometry();

			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if (viewMap3D == null)
				return;
			if (visuObject == null)
				return;

			visuObject.Lines3D.Clear();
			visuObject.Measures.Clear();

			NestToolPointRelativeTo tool = this.Tool as NestToolPointRelativeTo;
			if (tool != null)
			{
				lineColor = Color.Red;
				switch (tool.Step)
				{
					case 0:
					{
						DrawTrianglesUnderCursor(viewMap, point, tool);
						DrawGeometry(viewMap, point, tool);
						// In step 0 the axes are drawn only without a reference plane; step 1
						// draws them in either case.
						if (tool.ReferencePlane == null)
						{
							double snapRadiusWC = tool.GetSnapRadiusWC(point, viewMap as ViewMapGeo);
							DrawCoordinateSystem3D(viewMap, tool.CurrentPoint, tool, snapRadiusWC, true);
						}
						viewMap3D.AddVisuObject(visuObject);
						break;
					}
					case 1:
					{
						double snapRadiusWC = tool.GetSnapRadiusWC(point, viewMap as ViewMapGeo);
						DrawGeometry(viewMap, point, tool);
						DrawCoordinateSystem3D(viewMap, tool.CurrentPoint, tool, snapRadiusWC, true);
						viewMap3D.AddVisuObject(visuObject);
						break;
					}
					case 2:
					{
						double snapRadiusWC = tool.GetSnapRadiusWC(tool.Point1, viewMap as ViewMapGeo);
						DrawGeometry(viewMap, point, tool, 1f, Color.White);
						DrawMeasureCursor3D(viewMap, point, tool, snapRadiusWC);
						viewMap3D.AddVisuObject(visuObject);
						try
						{
							// Errors from the parent cursor are swallowed so the snap marker below
							// is still drawn.
							tool.ParentTool.Cursor.Draw3D(viewMap, point);
						}
						catch { }
						break;
					}
				}
				// Runs for any Step value, after visuObject has been added to the view.
				DrawSnapPoint(tool, point, viewMap as ViewMapGeo);
			}
		}

		/// <summary>
		/// Only forwards to the base implementation.
		/// </summary>
		public override void Clear3D(IViewMapGeo viewMap)
		{
			base.Clear3D(viewMap);
		}
	}
}
