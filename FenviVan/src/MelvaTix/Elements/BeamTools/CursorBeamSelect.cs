/*
 * A selection cursor that keeps a mixed list of objects in theObjects and draws them in two ways:
 * as outline polygons through the base cursor's line buffer (Draw), or as coloured 3D geometry on
 * five geometry nodes under one group node (Draw3D). Callers fill the list with the Add methods
 * and empty it with the Clear methods. Each draw pass picks entries out by runtime type and
 * renders only the kinds whose flag is set in cursorFlags. Every beam shape is a scaled copy of
 * the unit box Solid, placed with the matrix and dimensions returned by GetBoxParameter.
 * Transparent beams are taken out of the document's view on add and put back on clear, so those
 * two calls must be paired.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Drawing = System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CySolid;
using Brivelin.CyVisu;

using Visu = Brivelin.CyVisu;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	/// <summary>
	/// Cursor that highlights beams, planes, lines and system axes during beam selection.
	/// </summary>
	public class CursorBeamSelect : Cursor
	{
		/// <summary>
		/// Four arrowhead triangles, one on each side face of the unit box, with the apex at x = 0
		/// and the base on the x = 1 edge, so they point back toward the box start; drawn when
		/// GetBoxParameter reports bChange.
		/// </summary>
		Triangle3List unitBoxTriangles;
		/// <summary>
		/// Four arrowhead triangles lying in x from -1 to 0 with the apex at x = 0, so they point
		/// in +x; once scaled and shifted they end at the far end of the beam; drawn when bChange
		/// is false.
		/// </summary>
		Triangle3List unitBoxArrows;
		/// <summary>
		/// Builds the group node and its five geometry nodes, gives each its own material, builds
		/// the unit box and arrow triangles, and returns the transparent beams of a
		/// CursorBeamSelect already on the tool to the view.
		/// </summary>
		public CursorBeamSelect(Brivelin.CyCore.Tools.Tool tool) : base(tool)
		{
			visuObject = SceneManager.CreateGroupNode();
			visuObject.LockDispose = true;
			nodeGeoTargetFaces = SceneManager.CreateGeometryNode();
			nodeGeoArrow = SceneManager.CreateGeometryNode();
			nodeGeoTransparentBeams = SceneManager.CreateGeometryNode();
			nodeGeoBeamBorders = SceneManager.CreateGeometryNode();
			nodeGeoTargetFacesWithLine = SceneManager.CreateGeometryNode();

			// add the geometry nodes to the group node
			this.nodeGeoTargetFaces.Parent = visuObject; 
			this.nodeGeoArrow.Parent = visuObject; 
			this.nodeGeoTransparentBeams.Parent = visuObject; 
			this.nodeGeoBeamBorders.Parent = visuObject; 
			this.nodeGeoTargetFacesWithLine.Parent = visuObject; 

			// add BaseMaterials to geometry nodes
			this.nodeGeoTargetFaces.Material = SceneManager.CreateBaseMaterial();
			this.nodeGeoArrow.Material = SceneManager.CreateBaseMaterial();
			this.nodeGeoTransparentBeams.Material = SceneManager.CreateBaseMaterial();
			this.nodeGeoBeamBorders.Material = SceneManager.CreateBaseMaterial();
			this.nodeGeoTargetFacesWithLine.Material = SceneManager.CreateBaseMaterial();

			// Colour roles as the draw code uses them: red for plain beams and system-axis boxes,
			// blue for arrows and box planes, blue for TargetBeam boxes, white for TransparentBeam
			// boxes, and opaque green for the surface under the cursor and the hip bird mouth
			// symbol. All but the green node are drawn at 0.75 transparency.
			this.nodeGeoTargetFaces.Material.BaseColor = new Color4(1,0,0);
			this.nodeGeoTargetFaces.Material.Transparency = 0.75;
			this.nodeGeoArrow.Material.BaseColor = new Color4(0,0,1);
			this.nodeGeoBeamBorders.Material.BaseColor = new Color4(0,0,1);
			this.nodeGeoBeamBorders.Material.Transparency = 0.75;
			this.nodeGeoTargetFacesWithLine.Material.BaseColor = new Color4(1,1,1);
			this.nodeGeoTargetFacesWithLine.Material.Transparency = 0.75;
			this.nodeGeoTransparentBeams.Material.BaseColor = new Color4(0,1,0);
			this.nodeGeoTransparentBeams.Material.Transparency = 0.0;

			// A 1 x 1 x 1 box; every beam box is this solid scaled by the beam's dimensions, so
			// the scale factors equal the real beam sizes.
			unitBoxOfBeam.Box(new Vector3(1, 1, 1));

			InitUnitBoxTriangles();

			//clear all objects of the cursor if the current cursor is CursorBeamSelect
			if(tool.Cursor != null && tool.Cursor is CursorBeamSelect)
			{
				if(tool.Document != null)
				{
					((CursorBeamSelect)tool.Cursor).ClearTransparentBeams(tool.Document);
				}
			}
		}

		/// <summary>
		/// The arrow triangles use the same unit coordinates as the box; each draw call scales them
		/// to 0.25 along x and to the beam's cross-section plus 0.01 along y and z, so they sit
		/// just outside the box faces.
		/// </summary>
		private void InitUnitBoxTriangles()
		{
			unitBoxTriangles = new Triangle3List();
			unitBoxArrows = new Triangle3List();
			// top triangles
			unitBoxTriangles.Add(new Triangle3(new Vector3(0.0,0.5,1.0), 
				new Vector3(1.0,0.0,1.0), 
				new Vector3(1.0,1.0,1.0)));

			unitBoxTriangles.Add(new Triangle3(new Vector3(0.0,0.0,0.5), 
				new Vector3(1.0,0.0,0.0), 
				new Vector3(1.0,0.0,1.0)));

			unitBoxTriangles.Add(new Triangle3(new Vector3(0.0,0.5,0.0), 
				new Vector3(1.0,1.0,0.0), 
				new Vector3(1.0,0.0,0.0)));

			unitBoxTriangles.Add(new Triangle3(new Vector3(0.0,1.0,0.5), 
				new Vector3(1.0,1.0,1.0), 
				new Vector3(1.0,1.0,0.0)));

			unitBoxArrows.Add(new Triangle3(new Vector3(-1.0,1.0,1.0), 
				new Vector3(-1.0,0.0,1.0), 
				new Vector3(0.0,0.5,1.0)));

			unitBoxArrows.Add(new Triangle3(new Vector3(-1.0,0.0,1.0), 
				new Vector3(-1.0,0.0,0.0), 
				new Vector3(0.0,0.0,0.5)));

			unitBoxArrows.Add(new Triangle3(new Vector3(-1.0,0.0,0.0), 
				new Vector3(-1.0,1.0,0.0), 
				new Vector3(0.0,0.5,0.0)));

			unitBoxArrows.Add(new Triangle3(new Vector3(-1.0,1.0,0.0), 
				new Vector3(-1.0,1.0,1.0), 
				new Vector3(0.0,1.0,0.5)));
		}

		#region drawing 2d

		/// <summary>
		/// The line buffer is cleared on every call, so only what the flagged helpers add during
		/// this call is drawn. When the tool is not a ToolNestable, nothing is added and the base
		/// cursor draws an empty buffer.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			Lines3DClear();

			if (Tool is ToolNestable)
			{
				lineWidth = 2;

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxed))
				{
					DrawBeams2D();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.line))
				{
					DrawLines2D();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.plane))
				{
					DrawPlane2D();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.systemAxis))
				{
					DrawSystemAxis2D();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.systemNodes))
				{
					D2D_NodeCrossToPrimitives();
				}
			}
			base.Draw(graphics, viewMap, new Vector3());
		}

		/// <summary>
		/// Every entry that is not a Triangle3List becomes null through the 'as' cast, and
		/// DrawTriangleList2D returns on null, so all other kinds are skipped.
		/// </summary>
		private void DrawPlane2D()
		{
			try
			{
				// draw all the available planes in the ArrayList
				foreach (Object o in theObjects)
				{
					Triangle3List plane = o as Triangle3List;
					DrawTriangleList2D(plane);
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawPlane2D", exTmp, LoggingType.Debug);
			}
		}

		private void DrawTriangleList2D(Triangle3List triList)
		{
			try
			{
				if (triList == null)
					return;

				foreach (Triangle3 tri in triList)
				{
					Vector3 zero = new Vector3(0, 0, 0);
					// Triangles whose p1 or p2 lies exactly at the origin, or whose p2 equals p3,
					// are skipped; a p3 at the origin is still drawn.
					if (tri.p1 == zero || tri.p2 == zero || tri.p2 == tri.p3)
						continue;

					Poly3 poly = new Poly3();
					poly.Points.Add(tri.p1);
					poly.Points.Add(tri.p2);
					poly.Points.Add(tri.p3);

					Lines3DAddPoly(poly);
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawTriangleList2D", exTmp, LoggingType.Debug);
			}
		}

		/// <summary>
		/// For each RayXYZ whose Tag is a beam element, draws a box with the beam's cross-section
		/// stretched along the ray, then draws the ray itself. A ray with any other Tag gets only
		/// its line. The unit box faces are converted to polygons once, on the first tagged ray.
		/// </summary>
		private void DrawSystemAxis2D()
		{
			Brivelin.CyMath.Collections.Poly3ExList unitBoxPolyList = null;

			lineColor = Drawing.Color.Blue;
			foreach (Object o in theObjects)
			{
				RayXYZ ray = o as RayXYZ;
				if (ray != null)
				{
					// get dauggerNode
					AECNcNodeElement daug = ray.Tag as AECNcNodeElement;
					if (daug != null)
					{
						if (unitBoxPolyList == null)
						{
							Solid unitBox = unitBoxOfBeam.Clone() as Solid;
							unitBoxPolyList = unitBox.FacesPolys( ); 
						}

						bool bChange = false;
						Matrix34 beamMat = null;
						Vector3 beamDim = null;
						if (!daug.GetBoxParameter(out beamMat, out beamDim, ((NcBaseNode)daug.Bough).Tag as Vector3, ref bChange))
						{
							// A failed GetBoxParameter leaves the whole method, so rays later in
							// the list are not drawn in this pass.
							return;
						}
						// d is the ray parameter of the perpendicular foot from the beam origin.
						// Shifting by -d moves the box start back along the beam's x axis, and its
						// length is set to the ray length. With scaling applied first, as the
						// inline comments describe, a ray of length 3 with d = 0.5 gives a box
						// from -0.5 to 2.5.
						double d = RayXYZ.GetLambdaPlumb(ray, beamMat.Origin);
						beamDim.x = ray.Dir.Length;

						Matrix34 mat = Matrix34.Scaling(beamDim.x, beamDim.y, beamDim.z)			// Scaling unit Box in y and z direction
							* Matrix34.Translation(			-d,							// set the origin the unit box 
							-0.5d * beamDim.y,		// in y- und z-Direction
							-0.5d * beamDim.z)			//	to the middle of the surface
							* beamMat;											// and orientate box with the matrix of the nodeElement

						foreach (Poly3Ex polyEx in unitBoxPolyList)
						{
							foreach(Poly3 polygon in polyEx.Contours)
							{
								Poly3 poly = new Poly3();

								foreach (Vector3 vec in polygon.Points)
								{
									poly.Points.Add(mat.MultPoint(vec));
								}

								Lines3DAddPoly(poly);
							}
						}
					}

					// draw straight line
					Lines3DAddLine(new Line3(ray.Org, ray.End));
				}
			}
		}

		/// <summary>
		/// Each Vector3 entry becomes a four-point polygon offset by plus or minus 0.05 in every
		/// coordinate. For example, node (1,1,1) gives corners (0.95,0.95,0.95), (1.05,0.95,0.95),
		/// (1.05,1.05,1.05) and (0.95,1.05,1.05). Unlike the 3D pass, every node in the list is
		/// drawn.
		/// </summary>
		private void D2D_NodeCrossToPrimitives()
		{
			double delta = 0.05;

			lineColor = Drawing.Color.Red;
			foreach (object o in theObjects)
			{
				Vector3 vec = o as Vector3;
				if (vec != (Vector3)null)
				{
					Poly3 poly1 = new Poly3();
					poly1.Points.Add(new Vector3((vec.x - delta), (vec.y - delta), (vec.z - delta)));
					poly1.Points.Add(new Vector3((vec.x + delta), (vec.y - delta), (vec.z - delta)));
					poly1.Points.Add(new Vector3((vec.x + delta), (vec.y + delta), (vec.z + delta)));
					poly1.Points.Add(new Vector3((vec.x - delta), (vec.y + delta), (vec.z + delta)));
					Lines3DAddPoly(poly1);
				}
			}
			return;
		}

		/// <summary>
		/// Draws every Line3 entry; the 3D counterpart draws only the first one.
		/// </summary>
		private void DrawLines2D()
		{
			lineColor = Drawing.Color.Red;
			foreach (Object o in theObjects)
			{
				Line3 line = o as Line3;
				if (line != null)
				{
					Lines3DAddLine(line);
				}
			}
		}

		/// <summary>
		/// Outlines one beam box, then optionally its direction arrows and the triangles of its box
		/// plane. A failed GetBoxParameter skips all three. The x translation is 0, so the box
		/// starts at the beam origin and is centred on the beam axis in y and z.
		/// </summary>
		private void DrawBeam2D(AECNcNodeElement beam, Poly3ExList unitBoxPolyList)
		{
			bool bChange = false;
			Matrix34 beamMat = null;
			Vector3 beamDim = null;
			if (!beam.GetBoxParameter(out beamMat, out beamDim, ((NcBaseNode)beam.Bough).Tag as Vector3, ref bChange))
			{
				return;
			}

			Matrix34 mat = Matrix34.Scaling(beamDim.x, beamDim.y, beamDim.z)			// Scaling unit Box in y and z direction
				* Matrix34.Translation(			0.0d,							// set the origin the unit box 
				-0.5d * beamDim.y,		// in y- und z-Direction
				-0.5d * beamDim.z)			//	to the middle of the surface
				* beamMat;											// and orientate box with the matrix of the nodeElement

			foreach (Poly3Ex polyEx in unitBoxPolyList)
			{
				foreach(Poly3 polygon in polyEx.Contours)
				{
					Poly3 poly = new Poly3();

					foreach (Vector3 vec in polygon.Points)
					{
						poly.Points.Add(mat.MultPoint(vec));
					}

					Lines3DAddPoly(poly);
				}
			}

			// bChange chooses between two arrow sets: unitBoxTriangles at the box start pointing
			// back, or unitBoxArrows ending 0.02 before the box end. For a beam 2 long and 0.1
			// wide, the end arrows span x 1.73 to 1.98 and y -0.055 to 0.055.
			if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxArrow))
			{
				double value = 0.01;

				Vector3 scaleVec = new Vector3(beamDim.x, beamDim.y + value, beamDim.z + value);

				if (bChange)
				{
					// Only this 2D start-arrow case adds the extra z shift of -0.5 * (0.02 + 0.01)
					// = -0.015; the 3D start arrows have none.
					mat = Matrix34.Scaling(0.25, scaleVec.y, scaleVec.z)
						* Matrix34.Translation(0.0d, -0.5d * scaleVec.y, -0.5d * scaleVec.z - 0.5d * (0.02 + value))
						* beamMat;

					foreach (Triangle3 tri in unitBoxTriangles)
					{
						Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3));

						Poly3 poly = new Poly3();
						poly.Points.Add(newTri.p1);
						poly.Points.Add(newTri.p2);
						poly.Points.Add(newTri.p3);
						Lines3DAddPoly(poly);
					}
				}
				else
				{
					mat = Matrix34.Scaling(0.25, scaleVec.y, scaleVec.z)
						* Matrix34.Translation(beamDim.x - 0.02, -0.5d * scaleVec.y, -0.5d * scaleVec.z)
						* beamMat;

					foreach (Triangle3 tri in unitBoxArrows)
					{
						Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3));

						Poly3 poly = new Poly3();
						poly.Points.Add(newTri.p1);
						poly.Points.Add(newTri.p2);
						poly.Points.Add(newTri.p3);
						Lines3DAddPoly(poly);
					}
				}
			}

			// The plane is reached through a chain of Tags: the bough's Tag Vector3, its PlanePN
			// Tag, then that plane point's Triangle3List Tag. Any link of the wrong type skips the
			// plane.
			if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxPlane))
			{
				Vector3 vec = ((NcBaseNode)beam.Bough).Tag as Vector3;
				if (vec != (Vector3)null)
				{
					PlanePN pn = vec.Tag as PlanePN;
					if (pn != null)
					{
						Triangle3List triList = pn.Point.Tag as Triangle3List;
						DrawTriangleList2D(triList);
					}
				}
			}
		}

		/// <summary>
		/// The unit box is cloned and turned into face polygons once per call and shared by all
		/// beams. TargetBeam and TransparentBeam are unwrapped to their beam, so in 2D all three
		/// kinds are drawn alike in red.
		/// </summary>
		private void DrawBeams2D()
		{
			lineColor = Drawing.Color.Red;
			Solid unitBox = unitBoxOfBeam.Clone() as Solid;
			Brivelin.CyMath.Collections.Poly3ExList unitBoxPolyList = unitBox.FacesPolys( );
			foreach (Object o in theObjects)
			{
				AECNcNodeElement beam = null;
				TargetBeam tBeam = null;
				TransparentBeam tpBeam = null;

				if (o is AECNcNodeElement) beam = o as AECNcNodeElement;

				else if (o is TargetBeam)
				{
					tBeam = o as TargetBeam;
					if (tBeam != null)
						beam = tBeam.beamOfTBeam;
				}
				else if (o is TransparentBeam)
				{
					tpBeam = o as TransparentBeam;
					if (tpBeam != null)
						beam = tpBeam.beamOfTranspBeam;
				}

				if (beam != null)
				{
					DrawBeam2D(beam, unitBoxPolyList);
				}
			}
		}
		#endregion	// drawing 2d

		#region drawing 3d

		/// <summary>
		/// Returns without touching the scene when the view is not a ViewMap3D or the group node is
		/// missing. Otherwise it clears all lines and geometry first, so nothing builds up across
		/// frames, and adds the group node to the view even when no flag produced geometry.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap3D viewMap3d = viewMap as ViewMap3D;
			if (viewMap3d == null)
				return;
			if (visuObject == null)
				return;

			visuObject.Lines3D.Clear();
			this.nodeGeoTargetFaces.ClearGeometry();
			this.nodeGeoArrow.ClearGeometry();
			this.nodeGeoTransparentBeams.ClearGeometry();
			this.nodeGeoBeamBorders.ClearGeometry();
			this.nodeGeoTargetFacesWithLine.ClearGeometry();

			if (Tool is ToolNestable)
			{
				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxed))
				{
					Draw3DBeamNodes3D((ToolNestable)Tool);
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.line))
				{
					D3D_LinesToPrimitives3D();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.plane))
				{
					// With the plane flag, crosses at the plane vertices are added only while the
					// tool reports IsCursor.
					D3D_PlaneToPrimitives3D();

					if (((ToolNestable)Tool).IsCursor)
					{
						D3D_NodeCrossToPrimitives3D();
					}
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.systemAxis))
				{
					D3D_DrawSystemAxis3D();
				}
				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.systemNodes))
				{
					case3DSystemNodes();
				}

				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.hipBirdMouthFree))
				{
					D3D_DrawHipBirdMouthSymbol3D();
				}
				if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.surfaceUnderCursor))
				{
					// The surface under the cursor is drawn only when the tool reports that no
					// plane exists at the cursor point.
					if(!((ToolNestable)Tool).IsPlaneExsisting(point))
					{
						D3D_DrawSurfaceUnderCursor(((ToolNestable)Tool), point);
					}
				}

			}
			viewMap3d.AddVisuObject(visuObject);
		}

		/// <summary>
		/// Feeds the triangles from CursorMulti3D.SurfaceUnderCursor into the green node. As
		/// elsewhere in this class, each vertex's texture coordinate is its own x and y.
		/// </summary>
		private void D3D_DrawSurfaceUnderCursor(ToolNestable tool, Vector3 vec)
		{
			try
			{
				Triangle3List coiTri = CursorMulti3D.SurfaceUnderCursor(tool, vec);
				if (coiTri == null)
					return;

				foreach (Triangle3 tri in coiTri)
				{
					nodeGeoTransparentBeams.AddVertex(tri.p1, new Brivelin.CyMath.Vector2(tri.p1.x, tri.p1.y));
					nodeGeoTransparentBeams.AddVertex(tri.p2, new Brivelin.CyMath.Vector2(tri.p2.x, tri.p2.y));
					nodeGeoTransparentBeams.AddVertex(tri.p3, new Brivelin.CyMath.Vector2(tri.p3.x, tri.p3.y));
					nodeGeoTransparentBeams.AddFace();
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawSurfaceUnderCursor3D", exTmp, LoggingType.Debug);
				// Clearing on failure empties the whole green node, which also removes a hip bird
				// mouth symbol drawn earlier in the same Draw3D pass.
				nodeGeoTransparentBeams.ClearGeometry();
			}
		}

		/// <summary>
		/// 3D form of DrawSystemAxis2D: the stretched box is tessellated into red faces with white
		/// edges, and the ray is drawn as a red segment. The tessellated unit box is built once, on
		/// the first tagged ray.
		/// </summary>
		private void D3D_DrawSystemAxis3D()
		{
			try
			{
				Brivelin.CyMath.Collections.Poly3ExList unitBoxPolyList = null;
				Triangle3List beamTriangles = null;

				lineColor = Drawing.Color.Blue;
				foreach (Object o in theObjects)
				{
					RayXYZ ray = o as RayXYZ;
					if (ray != null)
					{
						// get dauggerNode
						AECNcNodeElement daug = ray.Tag as AECNcNodeElement;
						if (daug != null)
						{
							if (unitBoxPolyList == null)
							{
								Solid unitBox = unitBoxOfBeam.Clone() as Solid;
								unitBoxPolyList = unitBox.FacesPolys( ); 

								beamTriangles = new Triangle3List();
								foreach (Poly3Ex fPoly in unitBoxPolyList)
								{
									Triangle3List fTmp = Tesselator.Tesselate(fPoly);
									if (fTmp != null)
										beamTriangles.AddRange(fTmp);
								}
							}

							bool bChange = false;
							Matrix34 beamMat = null;
							Vector3 beamDim = null;
							if (!daug.GetBoxParameter(out beamMat, out beamDim, ((NcBaseNode)daug.Bough).Tag as Vector3, ref bChange))
							{
								// As in 2D, a failed GetBoxParameter ends the method for all
								// remaining rays.
								return;
							}
							double d = RayXYZ.GetLambdaPlumb(ray, beamMat.Origin);
							beamDim.x = ray.Dir.Length;

							Matrix34 mat = Matrix34.Scaling(beamDim.x, beamDim.y, beamDim.z)			// Scaling unit Box in y and z direction
								* Matrix34.Translation(			-d,							// set the origin the unit box 
								-0.5d * beamDim.y,		// in y- und z-Direction
								-0.5d * beamDim.z)			//	to the middle of the surface
								* beamMat;											// and orientate box with the matrix of the nodeElement

							foreach (Triangle3 tri in beamTriangles)
							{
								Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3)); 	// for all n triangles in the unit box

								//create vectors
								this.nodeGeoTargetFaces.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
								this.nodeGeoTargetFaces.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
								this.nodeGeoTargetFaces.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
								this.nodeGeoTargetFaces.AddFace();
							}

							Color4 outlinesColor = new Color4(1.0, 1.0, 1.0);
							foreach (Poly3Ex polyEx in unitBoxPolyList)
							{
								foreach(Poly3 polygon in polyEx.Contours)
								{
									// Each contour gives Count - 1 segments between consecutive
									// points; no segment joins the last point back to the first.
									for(int i = 0; i < (polygon.Points.Count - 1); i++)
									{
										ColoredLine3 outline = new ColoredLine3( );
										outline.Line.p1.CopyValuesFrom( mat.MultPoint(polygon.Points[i]) );
										outline.Line.p2.CopyValuesFrom( mat.MultPoint(polygon.Points[i + 1]) );
										outline.Color = outlinesColor;
										outline.Endless = false;
										outline.ParentNode = this.visuObject;
										this.visuObject.Lines3D.Add(outline);
									}
								}
							}
						}

						ColoredLine3 l = new ColoredLine3( );
						l.Color = new Color4(255.0, 0, 0);
						l.Line.p1.CopyValuesFrom( ray.Org );
						l.Line.p2.CopyValuesFrom( ray.End );
						l.Endless = false;
						l.ParentNode = this.visuObject;
						this.visuObject.Lines3D.Add( l );
					}
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawSystemAxis3D", exTmp, LoggingType.Debug);
			}
		}

		/// <summary>
		/// Only the first Vector3 in the list gets a cross (break), while the 2D pass draws every
		/// node.
		/// </summary>
		private void case3DSystemNodes()
		{
			foreach (object o in theObjects)
			{
				Vector3 vec = o as Vector3;
				if (vec != (Vector3)null)
				{
					D3D_DrawNodeCross(vec, new Color4(1.0, 0, 0));
					break;
				}
			}
		}

		// collect the first three planes of the cursor objects
		private List<PlanePN> D3D_Collect3PlaneLists( )
		{
			// Returns as soon as the third PlanePN is found, so the list holds at most three
			// planes in list order, and fewer when fewer are stored.
			List<PlanePN> tmpPLists = new List<PlanePN>( );

			foreach (Object o in theObjects)
			{
				PlanePN planePN = o as PlanePN;
				if (planePN != null)
				{
					tmpPLists.Add(planePN);
					if (tmpPLists.Count > 2)
						return tmpPLists;
				}
			}
			return tmpPLists;
		}

		// draw the hip bird mouth symbol at the intersection of three planes
		private void D3D_DrawHipBirdMouthSymbol3D()
		{
			try
			{
				List<PlanePN> pLists = D3D_Collect3PlaneLists( );

				// exit if less than 3 planes were stored
				if (pLists.Count < 3)
					return;

				PlanePN pl1 = pLists[0];
				PlanePN pl2 = pLists[1];
				PlanePN pl3 = pLists[2];

				//calc two 3d lines between the planes
				RayXYZ tmpRay12 = RayXYZ.GetInterRay( pl1, pl2 );
				RayXYZ tmpRay23 = RayXYZ.GetInterRay( pl2, pl3 );

				//calc the local 3D-CoordinateSystem
				Vector3 origin = tmpRay12.InterSection( pl3 ); //node

				//calc the two vectors
				Vector3 vec1 = Vector3.Normalize(tmpRay12.Dir);
				Vector3 vec2 = Vector3.Normalize(tmpRay23.Dir);

				// Each axis is flipped so it points against the normal of the plane it is not part
				// of. vec1 lies on planes 1 and 2 and is tested against plane 3; vec2 lies on
				// planes 2 and 3 and is tested against plane 1.
				double dot = Vector3.DotProduct(vec1, pl3.Normal);
				if (dot > 0.0)
					vec1 *= -1.0;

				dot = Vector3.DotProduct(vec2, pl1.Normal);
				if (dot > 0.0)
					vec2 *= -1.0;

				// calc cross product
				Vector3 vec3 = Vector3.CrossProduct(vec1, vec2);

				dot = Vector3.DotProduct(vec3, pl2.Normal);
				if (dot > 0.0)
					vec3 *= -1.0;

				Vector3 x = origin + (vec1 * 0.1);
				Vector3 y = origin + (vec2 * 0.1);
				Vector3 z = origin + (vec3 * 0.1);

				//create 3 triangles
				Triangle3List tmpTList = new Triangle3List();
				tmpTList.Add(new Triangle3(origin, z, x));
				tmpTList.Add(new Triangle3(origin, x, y));
				tmpTList.Add(new Triangle3(origin, y, z));

				foreach (Triangle3 tri in tmpTList)
				{
					// Each triangle is pushed 0.002 along its own normal so the symbol sits just
					// off the plane faces it lies on.
					Vector3 dir = tri.Normal * 0.002;
					tri.p1 += dir;
					tri.p2 += dir;
					tri.p3 += dir;

					this.nodeGeoTransparentBeams.AddVertex(tri.p1, new Brivelin.CyMath.Vector2(tri.p1.x, tri.p1.y));
					this.nodeGeoTransparentBeams.AddVertex(tri.p2, new Brivelin.CyMath.Vector2(tri.p2.x, tri.p2.y));
					this.nodeGeoTransparentBeams.AddVertex(tri.p3, new Brivelin.CyMath.Vector2(tri.p3.x, tri.p3.y));
					this.nodeGeoTransparentBeams.AddFace();

					// Adds the three edges of the shifted triangle as green lines.
					for(int i = 0; i < 3; i++)
					{
						ColoredLine3 l = new ColoredLine3( );
						if(i == 0)
						{
							l.Line.p1.CopyValuesFrom( tri.p1 );
							l.Line.p2.CopyValuesFrom( tri.p2 );
						}

						if(i == 1)
						{
							l.Line.p1.CopyValuesFrom( tri.p2 );
							l.Line.p2.CopyValuesFrom( tri.p3 );
						}

						if(i == 2)
						{
							l.Line.p1.CopyValuesFrom( tri.p3 );
							l.Line.p2.CopyValuesFrom( tri.p1 );
						}

						l.Color = new Color4(0, 255.0, 0);
						l.Endless = false;
						l.ParentNode = this.visuObject;
						this.visuObject.Lines3D.Add(l);
					}
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawHipBirdMouthSymbol3D", exTmp, LoggingType.Debug);
			}
		}

		/// <summary>
		/// Draws a cross at each vertex of every triangle whose Tag is null, skipping vertices
		/// exactly at the origin. Vertices shared by several triangles get one cross per triangle.
		/// </summary>
		private void D3D_NodeCrossToPrimitives3D()
		{
			foreach (object o in theObjects)
			{
				Triangle3List triList = o as Triangle3List;
				if (triList != null)
				{
					foreach (Triangle3 tri in triList)
					{
						if (tri.Tag == null)
						{
							Vector3 zero = new Vector3(0, 0, 0);
							if (tri.p1 != zero)
								D3D_DrawNodeCross(tri.p1, new Color4(1.0, 0, 0));
							if (tri.p2 != zero)
								D3D_DrawNodeCross(tri.p2, new Color4(1.0, 0, 0));
							if (tri.p3 != zero)
								D3D_DrawNodeCross(tri.p3, new Color4(1.0, 0, 0));
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws every beam-like entry as a box. Plain beams go to the red node, TargetBeams to the
		/// blue border node and TransparentBeams to the white node, each with white edges. Arrows
		/// and box planes follow when their flags are set. The unit box is tessellated once per
		/// call.
		/// </summary>
		private void Draw3DBeamNodes3D(ToolNestable toolN)
		{
			try
			{
				Solid unitBox = unitBoxOfBeam.Clone() as Solid;
				Brivelin.CyMath.Collections.Poly3ExList unitBoxPolyList = unitBox.FacesPolys( );

				Brivelin.CyMath.Collections.Triangle3List beamTriangles = new Triangle3List();
				foreach (Poly3Ex fPoly in unitBoxPolyList)
				{
					Triangle3List fTmp = Tesselator.Tesselate(fPoly);
					if (fTmp != null)
						beamTriangles.AddRange(fTmp);
				}

				Matrix34 beamMat = null;
				Vector3 beamDim = null;
				// bChange is declared once and passed by ref, so each GetBoxParameter call starts
				// from the value the previous beam left.
				bool bChange = false;

				foreach (Object o in theObjects)
				{
					double offset = 0.02;
					AECNcNodeElement beam = null;
					TargetBeam tBeam = null;
					TransparentBeam tpBeam = null;

					if (o is AECNcNodeElement) beam = o as AECNcNodeElement;

					else if (o is TargetBeam)
					{
						tBeam = o as TargetBeam;
						if (tBeam != null)
							beam = tBeam.beamOfTBeam;
					}
					else if (o is TransparentBeam)
					{
						tpBeam = o as TransparentBeam;
						if (tpBeam != null)
						{
							beam = tpBeam.beamOfTranspBeam;
							offset = 0.0;
						}
					}

					// The offset is reset for every object, so only TransparentBeams are drawn
					// without the 0.02 enlargement.
					if (beam != null && beam.GetBoxParameter(out beamMat, out beamDim, ((NcBaseNode)beam.Bough).Tag as Vector3, ref bChange))
					{
						// With offset 0.02, each dimension grows by 0.02 and the box is shifted
						// back by 0.01, so it stays centred on the beam. A 2 x 0.1 x 0.2 beam
						// becomes 2.02 x 0.12 x 0.22, spanning x -0.01 to 2.01.
						beamDim.x += offset;
						beamDim.y += offset;
						beamDim.z += offset;

						Matrix34 mat = Matrix34.Scaling(beamDim.x, beamDim.y, beamDim.z)			// Scaling unit Box in y and z direction
							* Matrix34.Translation(			-0.5d * offset,							// set the origin the unit box 
							-0.5d * beamDim.y,		// in y- und z-Direction
							-0.5d * beamDim.z)			//	to the middle of the surface
							* beamMat;											// and orientate box with the matrix of the nodeElement

						foreach (Triangle3 tri in beamTriangles)
						{
							Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3)); 	// for all n triangles in the unit box
							if (tBeam != null)
							{
								// create target vectors
								this.nodeGeoBeamBorders.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
								this.nodeGeoBeamBorders.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
								this.nodeGeoBeamBorders.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
								this.nodeGeoBeamBorders.AddFace();
							}
							else if (tpBeam != null)
							{
								// create transparent vectors
								this.nodeGeoTargetFacesWithLine.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
								this.nodeGeoTargetFacesWithLine.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
								this.nodeGeoTargetFacesWithLine.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
								this.nodeGeoTargetFacesWithLine.AddFace();
							}
							else
							{
								// create basic vectors
								this.nodeGeoTargetFaces.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
								this.nodeGeoTargetFaces.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
								this.nodeGeoTargetFaces.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
								this.nodeGeoTargetFaces.AddFace();
							}
						}

						Color4 outlinesColor = new Color4(1.0, 1.0, 1.0);
						foreach (Poly3Ex polyEx in unitBoxPolyList)
						{
							foreach(Poly3 polygon in polyEx.Contours)
							{
								for(int i = 0; i < (polygon.Points.Count - 1); i++)
								{
									ColoredLine3 l = new ColoredLine3( );
									l.Line.p1.CopyValuesFrom( mat.MultPoint(polygon.Points[i]) );
									l.Line.p2.CopyValuesFrom( mat.MultPoint(polygon.Points[i + 1]) );
									l.Color = outlinesColor;
									l.Endless = false;
									l.ParentNode = this.visuObject;
									this.visuObject.Lines3D.Add(l);

								}
							}
						}

						if(FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxArrow))
						{
							double value = 0.01;

							Vector3 scaleVec = new Vector3(beamDim.x, beamDim.y + value, beamDim.z + value);

							if (bChange)
							{
								mat = Matrix34.Scaling(0.25, scaleVec.y, scaleVec.z)			// Scaling unit Box in y and z direction
									* Matrix34.Translation(			0.0d,							// set the origin the unit box 
									-0.5d * scaleVec.y,		// in y- und z-Direction
									-0.5d * scaleVec.z)			//	to the middle of the surface
									* beamMat;											// and orientate box with the matrix of the nodeElement

								foreach (Triangle3 tri in unitBoxTriangles)
								{
									Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3));

									this.nodeGeoArrow.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
									this.nodeGeoArrow.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
									this.nodeGeoArrow.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
									this.nodeGeoArrow.AddFace();
								}
							}
							else
							{
								// beamDim.x already includes the offset, so beamDim.x - offset is
								// the original length; the end arrows finish at the beam end for
								// both offsets.
								mat = Matrix34.Scaling(0.25, scaleVec.y, scaleVec.z)
									* Matrix34.Translation(beamDim.x - offset, -0.5d * scaleVec.y, -0.5d * scaleVec.z)
									* beamMat;

								foreach (Triangle3 tri in unitBoxArrows)
								{
									Triangle3 newTri = new Triangle3(mat.MultPoint(tri.p1), mat.MultPoint(tri.p2), mat.MultPoint(tri.p3));

									this.nodeGeoArrow.AddVertex(newTri.p1, new Brivelin.CyMath.Vector2(newTri.p1.x, newTri.p1.y));
									this.nodeGeoArrow.AddVertex(newTri.p2, new Brivelin.CyMath.Vector2(newTri.p2.x, newTri.p2.y));
									this.nodeGeoArrow.AddVertex(newTri.p3, new Brivelin.CyMath.Vector2(newTri.p3.x, newTri.p3.y));
									this.nodeGeoArrow.AddFace();
								}
							}
						}

						if(FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.boxPlane))
						{
							Vector3 vec = ((NcBaseNode)beam.Bough).Tag as Vector3;
							if (vec != (Vector3)null)
							{
								PlanePN pn = vec.Tag as PlanePN;
								if (pn != null)
								{
									Triangle3List triList = pn.Point.Tag as Triangle3List;
									D3D_DrawTriangleList3D(triList);
								}
							}
						}
					}
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawBeams3D", exTmp, LoggingType.Debug);
			}
			return;
		}

		/// <summary>
		/// Each triangle is added twice, the second time as a clone with p1 and p3 swapped. The
		/// reversed winding gives a face pointing the other way, and the stored triangle is left
		/// unchanged. The same skip rule as DrawTriangleList2D applies.
		/// </summary>
		private void D3D_DrawTriangleList3D(Triangle3List triList)
		{
			try
			{
				if (triList != null)
				{
					foreach (Triangle3 tri in triList)
					{
						if (tri.p1 == new Brivelin.CyMath.Vector3(0, 0, 0) || tri.p2 == new Brivelin.CyMath.Vector3(0, 0, 0) || tri.p2 == tri.p3)
							continue;

						this.nodeGeoArrow.AddVertex(tri.p1, new Brivelin.CyMath.Vector2(tri.p1.x, tri.p1.y));
						this.nodeGeoArrow.AddVertex(tri.p2, new Brivelin.CyMath.Vector2(tri.p2.x, tri.p2.y));
						this.nodeGeoArrow.AddVertex(tri.p3, new Brivelin.CyMath.Vector2(tri.p3.x, tri.p3.y));
						this.nodeGeoArrow.AddFace();

						// dual
						Triangle3 tri2 = tri.Clone() as Triangle3;
						Brivelin.CyMath.Vector3 vec = tri2.p1;
						tri2.p1 = tri2.p3;
						tri2.p3 = vec;
						this.nodeGeoArrow.AddVertex(tri2.p1, new Brivelin.CyMath.Vector2(tri2.p1.x, tri2.p1.y));
						this.nodeGeoArrow.AddVertex(tri2.p2, new Brivelin.CyMath.Vector2(tri2.p2.x, tri2.p2.y));
						this.nodeGeoArrow.AddVertex(tri2.p3, new Brivelin.CyMath.Vector2(tri2.p3.x, tri2.p3.y));
						this.nodeGeoArrow.AddFace();
					}
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawTriangleList3D", exTmp, LoggingType.Debug);
				// Clearing here empties the whole arrow node, including arrows and planes already
				// added in this pass.
				this.nodeGeoArrow.ClearGeometry();
			}
		}

		/// <summary>
		/// Entries that are not a Triangle3List pass as null and are ignored by
		/// D3D_DrawTriangleList3D.
		/// </summary>
		private void D3D_PlaneToPrimitives3D()
		{
			try
			{
				// draw all the available planes in the ArrayList
				foreach (Object o in theObjects)
				{
					Triangle3List plane = o as Triangle3List;
					D3D_DrawTriangleList3D(plane);
				}
			}
			catch(Exception exTmp)
			{
				Logging.Log(this, "DrawPlane3D", exTmp, LoggingType.Debug);
				this.nodeGeoArrow.ClearGeometry();
			}
		}

		/// <summary>
		/// Three axis-aligned segments, each 0.2 long and centred on the node. For node (1,2,3),
		/// the x segment runs from (0.9,2,3) to (1.1,2,3).
		/// </summary>
		private void D3D_DrawNodeCross(Vector3 node, Color4 color)
		{
			if (node == (Vector3)null)
				return;

			ColoredLine3 l = new ColoredLine3( );
			l.Color = color;
			l.Line.p1.CopyValuesFrom( node );
			l.Line.p1.x = l.Line.p1.x - 0.1;
			l.Line.p2.CopyValuesFrom( node );
			l.Line.p2.x = l.Line.p2.x + 0.1;
			l.Endless = false;
			l.ParentNode = this.visuObject;
			this.visuObject.Lines3D.Add( l );

			l = new ColoredLine3( );
			l.Color = color;
			l.Line.p1.CopyValuesFrom( node );
			l.Line.p1.y = l.Line.p1.y - 0.1;
			l.Line.p2.CopyValuesFrom( node );
			l.Line.p2.y = l.Line.p2.y + 0.1;
			l.Endless = false;
			l.ParentNode = this.visuObject;
			this.visuObject.Lines3D.Add( l );

			l = new ColoredLine3( );
			l.Color = color;
			l.Line.p1.CopyValuesFrom( node );
			l.Line.p1.z = l.Line.p1.z - 0.1;
			l.Line.p2.CopyValuesFrom( node );
			l.Line.p2.z = l.Line.p2.z + 0.1;
			l.Endless = false;
			l.ParentNode = this.visuObject;
			this.visuObject.Lines3D.Add( l );
		}

		/// <summary>
		/// Only the first Line3 in the list is drawn (break). With the cross flag, both of its end
		/// points also get node crosses.
		/// </summary>
		private void D3D_LinesToPrimitives3D()
		{
			foreach (Object o in theObjects)
			{
				Line3 line = o as Line3;
				if (line != null)
				{
					ColoredLine3 l = new ColoredLine3( );
					l.Color = new Color4(255.0, 0, 0);
					l.Line.p1.CopyValuesFrom( line.p1 );
					l.Line.p2.CopyValuesFrom( line.p2 );
					l.Endless = false;
					l.ParentNode = this.visuObject;
					this.visuObject.Lines3D.Add( l );
					
					if (FlagSet.AnyFlagsSet(cursorFlags, CursorBeamSelectFlags.cross))
					{
						D3D_DrawNodeCross(line.p1, new Color4(1.0, 0, 0));
						D3D_DrawNodeCross(line.p2, new Color4(1.0, 0, 0));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Adds one red, finite segment from v1 to v2 to the group node.
		/// </summary>
		private void D3D_DrawLine(Vector3 v1, Vector3 v2)
		{
			ColoredLine3 l = new ColoredLine3( );
			l.Color = new Color4(255.0, 0, 0);
			l.Line.p1.CopyValuesFrom( v1 );
			l.Line.p2.CopyValuesFrom( v2 );
			l.Endless = false;
			l.ParentNode = this.visuObject;
			this.visuObject.Lines3D.Add( l );
		}
		#endregion	// drawing 3d

		#region clear objects
		/// <summary>
		/// Empties only theObjects. transparentBeamList is kept, so beams hidden by
		/// AddTransparentBeam go back into the view only through ClearTransparentBeams.
		/// </summary>
		public void ClearObjects()
		{
			theObjects.Clear();
		}

		/// <summary>
		/// Matches are collected first and removed afterwards, so the ArrayList is not changed
		/// while it is being enumerated. Entries of the given type or a subclass are removed, and
		/// each duplicate is collected and removed once. A null entry would throw at GetType.
		/// </summary>
		private void ClearObjects(Type type)
		{
			ArrayList oldObjects = new ArrayList();
			foreach(Object o in theObjects)
			{
				Type oType = o.GetType();
				if (oType == type || oType.IsSubclassOf(type))
					oldObjects.Add(o);
			}
			foreach(Object o in oldObjects)
			{
				theObjects.Remove(o);
			}
		}

		public void ClearTargetBeams()
		{
			ClearObjects(typeof(TargetBeam));
		}

		/// <summary>
		/// Removes the wrapper entries and reinserts each wrapped beam into the document's view,
		/// reversing AddTransparentBeam. The doc argument is used for every beam in the list.
		/// </summary>
		public void ClearTransparentBeams(Brivelin.CyCore.Document doc)
		{
			ClearObjects(typeof(TransparentBeam));
			foreach (TransparentBeam tBeam in transparentBeamList)
			{
				doc.ViewManInsert(tBeam.beamOfTranspBeam as Brivelin.CyCore.BaseObject, false);
			}
			transparentBeamList.Clear();
		}

		/// <summary>
		/// TargetBeam and TransparentBeam are separate wrapper types, so they stay in the list; use
		/// the matching Clear methods for them.
		/// </summary>
		public void ClearBeams()
		{
			ClearObjects(typeof(AECNcNodeElement));
		}

		public void ClearPlanes()
		{
			ClearObjects(typeof(Triangle3List));
		}

		public void ClearPlanePNs()
		{
			ClearObjects(typeof(PlanePN));
		}

		public void ClearLines()
		{
			ClearObjects(typeof(Line3));
		}

		public void ClearSystemAxis()
		{
			ClearObjects(typeof(RayXYZ));
		}

		/// <summary>
		/// Removes every Vector3 entry, which are the nodes drawn by the systemNodes flag.
		/// </summary>
		public void ClearSystemNodes()
		{
			ClearObjects(typeof(Vector3));
		}
		#endregion  // clear objects

		#region add beams
		/// <summary>
		/// The Add methods append without checking for duplicates, so an object added twice is
		/// drawn twice.
		/// </summary>
		public void AddBeam(AECNcNodeElement beam)
		{
			theObjects.Add(beam);
		}

		public void AddTargetBeam(TargetBeam tBeam)
		{
			theObjects.Add(tBeam);
		}

		/// <summary>
		/// The beam is removed from the document's view and tracked in transparentBeamList, so
		/// ClearTransparentBeams can insert it again later.
		/// </summary>
		public void AddTransparentBeam(Brivelin.CyCore.Document doc, TransparentBeam tBeam)
		{
			theObjects.Add(tBeam);
			doc.ViewManRemove(tBeam.beamOfTranspBeam as Brivelin.CyCore.BaseObject, false);							//remove viewBeam of transparentBeam
			transparentBeamList.Add(tBeam);
		}

		public void AddPlane(Triangle3List triList)
		{
			theObjects.Add(triList);
		}

		/// <summary>
		/// Only the first three PlanePN entries in list order feed the hip bird mouth symbol.
		/// </summary>
		public void AddHipBirdMouthPlane(Brivelin.CyMath.PlanePN pl1)
		{
			theObjects.Add(pl1);
		}

		public void AddLine(Line3 line)
		{
			theObjects.Add(line);
		}

		public void AddSystemNode(Vector3 node)
		{
			theObjects.Add(node);
		}

		public void AddSystemAxis(RayXYZ axis)
		{
			theObjects.Add(axis);
		}
		#endregion  // add beams

		#region properties

		/// <summary>
		/// Each draw pass tests these flags with AnyFlagsSet to decide which kinds of entries to
		/// render. Setting a flag without adding matching objects draws nothing.
		/// </summary>
		public CursorBeamSelectFlags cursorFlags
		{
			get
			{
				return this.selectFlags;
			}
			set
			{
				this.selectFlags = value;
			}
		}

		/// <summary>
		/// Replaces the solid every beam box is cloned from; the arrow triangles stay in unit
		/// coordinates.
		/// </summary>
		public Solid TheUnitBox { set { unitBoxOfBeam = value; } }
		#endregion // properties

		#region member variables
		// flags
		private CursorBeamSelectFlags selectFlags = CursorBeamSelectFlags.boxed;

		// unitBox
		private Solid unitBoxOfBeam = new Solid();

		// transparent beams
		private List<TransparentBeam> transparentBeamList = new List<TransparentBeam>();

		/// <summary>
		/// Holds entries of mixed types. Order matters where only the first match is used: the
		/// first Line3, the first Vector3 in 3D, and the first three PlanePNs.
		/// </summary>
		public ArrayList theObjects = new ArrayList();

		/// <summary>
		/// Red faces for plain beams and system-axis boxes.
		/// </summary>
		private IGeometryNode nodeGeoTargetFaces = null;
		/// <summary>
		/// Blue faces for arrows and box-plane triangles. It is cleared whole if drawing a triangle
		/// list fails.
		/// </summary>
		private IGeometryNode nodeGeoArrow = null;
		/// <summary>
		/// Opaque green faces for the surface under the cursor and the hip bird mouth symbol.
		/// </summary>
		private IGeometryNode nodeGeoTransparentBeams = null;
		/// <summary>
		/// Blue faces for TargetBeam boxes.
		/// </summary>
		private IGeometryNode nodeGeoBeamBorders = null;
		/// <summary>
		/// White faces for TransparentBeam boxes.
		/// </summary>
		private IGeometryNode nodeGeoTargetFacesWithLine = null;

		#endregion	// member variables
	}

	/// <summary>
	/// Wraps a beam so the 3D pass draws its box on the blue border node; in 2D it is drawn like a
	/// plain beam.
	/// </summary>
	public class TargetBeam
	{
		public TargetBeam(AECNcNodeElement beamOfTBeam)
		{
			this.beamOfTBeam = beamOfTBeam;
		}

		public AECNcNodeElement beamOfTBeam;
	}

	public partial class TransparentBeam
	{
		/// <summary>
		/// Wraps a beam that AddTransparentBeam hides from the view and that the 3D pass draws
		/// unenlarged on the white node.
		/// </summary>
		public TransparentBeam(Brivelin.CyCore.Document doc, AECNcNodeElement beamOfTranspBeam)
		{
			this.doc = doc;
			this.beamOfTranspBeam = beamOfTranspBeam;
		}

		public Brivelin.CyCore.Document doc;
		public AECNcNodeElement beamOfTranspBeam;
	}
}
