/*
 * Draws the preview shown while selected building elements are being moved. In 2D views it draws
 * their outlines, shifted by the owning ExtendBuildingTool's translation. In 3D views it builds
 * one geometry node that holds the moved wall outlines, copies of supports and chimneys, and thin
 * boxes along moved roof reference edges. Both paths read the hit objects, the selection polygon
 * and the translation from the tool. For walls and roof edges only the ends inside the selection
 * polygon move, so those elements stretch rather than shift whole. Draw updates the translation
 * itself, while the 3D path uses whatever translation the tool last stored.
 */
using System;
using System.Drawing;

using Brivelin.CyAEC.Elements;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.ConstructionalParts.Building {
	/// <summary>
	/// Created by the tool once a reference point is picked, and replaced when the tool clears its
	/// points and recreates its cursor.
	/// </summary>
	public class ExtendBuildingCursor : Cursor {
		#region Fields (3)

		/// <summary>
		/// Reference point that the translation is measured from, which is the tool's fourth point.
		/// </summary>
		private Vector3 _startPoint;


		/// <summary>
		/// Lowest story or working-plane level found when the tool collected its objects; Draw3D
		/// places the 3D preview at this height.
		/// </summary>
		private double _z;
		/// <summary>
		/// Identity given to the 3D geometry node when it is first created; later redraws refill
		/// that same node.
		/// </summary>
		private Guid _guid;

		#endregion


		#region Constructors (1)



		public ExtendBuildingCursor(Tool Tool, Vector3 startPoint, double z) : base(Tool) {
			_startPoint = startPoint;
			_z = z;
			_guid = Guid.NewGuid();
		}

		#endregion


		#region Methods (2)

		/// <summary>
		/// Appends a closed box around line3 to geometryNode: a band 0.02 m to each side of the
		/// line and 0.04 m high, built as four side faces plus a bottom and a top, each from four
		/// vertices followed by AddFace. The base height comes from p1 alone, so a sloped edge is
		/// drawn flat at its start height. For a line from (0,0,3) to (2,0,3) the box is 2 m long,
		/// 0.04 m wide and spans z 3 to 3.04.
		/// </summary>
		private void AddLine(Line3 line3, IGeometryNode geometryNode) {
			if (line3 == null) {
				return;
			}
			double thickness = 2.0d * 0.01d; // [m]
			double height = 0.04d; // [m]

			double z = line3.p1.z;
			Vector3 p1 = line3.p1;
			Vector3 p2 = line3.p2;

			// Only the horizontal direction is used; its two perpendiculars give the sides of the
			// band.
			var direction = new Vector2(p2 - p1).Normalized();
			var normal = new Vector2();

			var p1_2D = new Vector2(p1);
			var p2_2D = new Vector2(p2);

			Vector2 left = direction.Perpendiculared();
			Vector2 right = direction.PerpendicularedRight();

			// Corners run p1 on the right, p2 on the right, p2 on the left, p1 on the left, so
			// consecutive vertices walk around the footprint and each side face joins two
			// neighbours.
			Vector2 vertex1 = p1_2D.AddedToPoint(thickness, right);
			Vector2 vertex2 = p2_2D.AddedToPoint(thickness, right);
			Vector2 vertex3 = p2_2D.AddedToPoint(thickness, left);
			Vector2 vertex4 = p1_2D.AddedToPoint(thickness, left);

			// Each side face joins two neighbouring footprint corners at z and at z + height.
			geometryNode.AddVertex(vertex1.x, vertex1.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex2.x, vertex2.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex2.x, vertex2.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex1.x, vertex1.y, z + height, normal.x, normal.y);
			geometryNode.AddFace();

			geometryNode.AddVertex(vertex2.x, vertex2.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex3.x, vertex3.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex3.x, vertex3.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex2.x, vertex2.y, z + height, normal.x, normal.y);
			geometryNode.AddFace();

			geometryNode.AddVertex(vertex3.x, vertex3.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex4.x, vertex4.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex4.x, vertex4.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex3.x, vertex3.y, z + height, normal.x, normal.y);
			geometryNode.AddFace();

			geometryNode.AddVertex(vertex4.x, vertex4.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex1.x, vertex1.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex1.x, vertex1.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex4.x, vertex4.y, z + height, normal.x, normal.y);
			geometryNode.AddFace();

			// Bottom face at z; the next face is the top at z + height, which closes the box.
			geometryNode.AddVertex(vertex1.x, vertex1.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex2.x, vertex2.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex3.x, vertex3.y, z, normal.x, normal.y);
			geometryNode.AddVertex(vertex4.x, vertex4.y, z, normal.x, normal.y);
			geometryNode.AddFace();

			geometryNode.AddVertex(vertex1.x, vertex1.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex2.x, vertex2.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex3.x, vertex3.y, z + height, normal.x, normal.y);
			geometryNode.AddVertex(vertex4.x, vertex4.y, z + height, normal.x, normal.y);
			geometryNode.AddFace();
		}

		/// <summary>
		/// Rebuilds the 3D preview node from the tool's hit objects, and only when the tool has
		/// both hit objects and a selection polygon. An existing Cursor3D is emptied and refilled
		/// rather than replaced, so it keeps its GUID. If Cursor3D exists but is not an
		/// IGeometryNode, nothing is drawn.
		/// </summary>
		private void CreateCursor3DvisuFig(Vector3 point, IViewMapGeo viewMap, ExtendBuildingTool tool) {
			var viewMan3D = viewMap.ViewMan as ViewMan3D;
			if (tool != null && tool.HittedObjects != null && tool.ChooseRect != null) {
				IGeometryNode geometryNode;
				if (Cursor3D == null) {
					geometryNode = SceneManager.CreateGeometryNode();
					geometryNode.GUID = _guid;
				} else {
					geometryNode = Cursor3D as IGeometryNode;
					if (geometryNode == null) {
						return;
					}
					geometryNode.RemoveChildren();
					geometryNode.ClearGeometry();
				}

				// Each object is handled by the first branch that matches; a wall whose
				// AddCursor3D returns false falls through to the later type tests.
				foreach (BaseObject baseObject in tool.HittedObjects) {
					BaseWall baseWall = baseObject as BaseWall;
					if (baseWall != null) {
						// Works on a copy so the wall is not changed; only ends inside the
						// selection polygon take the translation, which stretches the wall when
						// one end lies outside.
						var line3 = new Line3(baseWall.CenterLine);
						if (tool.ChooseRect.IsPointInside(line3.p1, true, true)) {
							line3.p1.Translate(tool.Translation);
						}
						if (tool.ChooseRect.IsPointInside(line3.p2, true, true)) {
							line3.p2.Translate(tool.Translation);
						}
						if (baseWall.AddCursor3D(line3, geometryNode)) {
							continue;
						}
					}

					BaseSupport baseSupport = baseObject as BaseSupport;
					if (baseSupport != null) {
						// Uses the 3D view manager's cursor object for the support if it has one,
						// and otherwise a clone of the support's visualization; if neither exists
						// the support adds nothing.
						ISceneNode cursoringObject = viewMan3D.GetCursoringObject(baseSupport);
						if (cursoringObject == null) {
							ISceneNode visualizationObject = baseSupport.GetVisualizationObject();
							if (visualizationObject != null) {
								cursoringObject = (ISceneNode)visualizationObject.Clone();
							}
						}
						if (cursoringObject != null) {
							geometryNode.AddChild(cursoringObject);
						}
						continue;
					}

					BaseChimney baseChimney = baseObject as BaseChimney;
					if (baseChimney != null) {
						ISceneNode cursoringObject = viewMan3D.GetCursoringObject(baseChimney);
						if (cursoringObject == null) {
							ISceneNode visualizationObject = baseChimney.GetVisualizationObject();
							if (visualizationObject != null) {
								cursoringObject = (ISceneNode)visualizationObject.Clone();
							}
						}
						if (cursoringObject != null) {
							geometryNode.AddChild(cursoringObject);
						}
						continue;
					}

					BaseRoof baseRoof = baseObject as BaseRoof;
					if (baseRoof != null) {
						// Each section's reference edge is copied and its ends inside the
						// selection polygon are moved; the edge is drawn as a box only when at
						// least one end moved.
						BaseObjectCollList roofSections = baseRoof.FindChildren(typeof(BaseRoofSection), false);
						foreach (BaseObject roofSection in roofSections) {
							var baseRoofSection = roofSection as BaseRoofSection;
							if (baseRoofSection != null) {
								bool pointIsInside = false;
								var line3 = baseRoofSection.SectionProperties.Data.ReferenceEdge;
								var line3Moved = new Line3(line3);
								if (tool.ChooseRect.IsPointInside(line3.p1, true, true)) {
									pointIsInside = true;
									line3Moved.p1.Translate(tool.Translation);
								}
								if (tool.ChooseRect.IsPointInside(line3.p2, true, true)) {
									pointIsInside = true;
									line3Moved.p2.Translate(tool.Translation);
								}
								if (pointIsInside) {
									AddLine(line3Moved, geometryNode);
								}
							}
						}
						continue;
					}
				}

				// Stored even when newly created, so the next call takes the refill path above.
				Cursor3D = geometryNode;
			}
		}

		#endregion


		#region Methods for overriding

		/// <summary>
		/// Refills Lines3D with the moved outlines on every call, then hands them to the base
		/// cursor. Lines3D is cleared first so that a non-2D view or a missing view manager leaves
		/// no stale lines.
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
			Lines3D.Clear();

			if (!(viewMap is ViewMap2D)) {
				return;
			}

			ViewMan2D viewMan = (ViewMan2D)((ViewMapGeo)(viewMap as ViewMap2D)).ViewMan;
			if (viewMan == null) {
				return;
			}

			var tool = Tool as ExtendBuildingTool;
			if (tool != null && tool.HittedObjects != null && tool.ChooseRect != null) {
				// The shared translation is refreshed from the pointer before any geometry is
				// moved, so the preview follows the mouse.
				tool.UpdateTranslation(point);

				var normalized = new Vector2(tool.Translation).Normalized();

				foreach (BaseObject baseObject in tool.HittedObjects) {
					BaseWall baseWall = baseObject as BaseWall;
					if (baseWall != null) {
						// Same end-by-end move as in the 3D preview; if CursorPolys returns null,
						// the wall falls through to the remaining type tests.
						var centerLine = new Line3(baseWall.CenterLine);
						if (tool.ChooseRect.IsPointInside(centerLine.p1, true, true)) {
							centerLine.p1.Translate(tool.Translation);
						}
						if (tool.ChooseRect.IsPointInside(centerLine.p2, true, true)) {
							centerLine.p2.Translate(tool.Translation);
						}

						Poly3ExList poly3ExList = baseWall.CursorPolys(centerLine, viewMap);
						if (poly3ExList != null) {
							Lines3DAddPolys(poly3ExList);
							continue;
						}
					}

					BaseSupport baseSupport = baseObject as BaseSupport;
					if (baseSupport != null) {
						// Supports move whole: each face polygon is copied and the copies are
						// translated, leaving the element's own FacesPolys untouched; a support
						// with no faces draws nothing.
						if (baseSupport.FacesPolys.Count != 0) {
							var copyFacesPolys = new Poly3ExList();
							foreach (Poly3Ex poly3Ex in baseSupport.FacesPolys) {
								copyFacesPolys.Add(new Poly3Ex(poly3Ex));
							}
							copyFacesPolys.Translate(tool.Translation);

							Lines3DAddPolys(copyFacesPolys);
						}
						continue;
					}

					BaseChimney baseChimney = baseObject as BaseChimney;
					if (baseChimney != null) {
						// Chimneys follow the same copy-and-translate rule as supports.
						if (baseChimney.FacesPolys.Count != 0) {
							var copyFacesPolys = new Poly3ExList();
							foreach (Poly3Ex poly3Ex in baseChimney.FacesPolys) {
								copyFacesPolys.Add(new Poly3Ex(poly3Ex));
							}
							copyFacesPolys.Translate(tool.Translation);

							Lines3DAddPolys(copyFacesPolys);

						}
						continue;
					}

					BaseRoof baseRoof = baseObject as BaseRoof;
					if (baseRoof != null) {
						BaseObjectCollList roofSections = baseRoof.FindChildren(typeof(BaseRoofSection), false);
						foreach (BaseObject roofSection in roofSections) {
							var baseRoofSection = roofSection as BaseRoofSection;
							if (baseRoofSection != null) {
								bool pointIsInside = false;
								// A roof section contributes only its moved reference edge as a
								// line, and only when at least one end lies in the selection
								// polygon.
								var line3 = baseRoofSection.SectionProperties.Data.ReferenceEdge;

								var line3Moved = new Line3(line3);
								if (tool.ChooseRect.IsPointInside(line3.p1, true, true)) {
									pointIsInside = true;
									line3Moved.p1.Translate(tool.Translation);
								}
								if (tool.ChooseRect.IsPointInside(line3.p2, true, true)) {
									pointIsInside = true;
									line3Moved.p2.Translate(tool.Translation);
								}
								if (pointIsInside) {
									Lines3DAddLine(line3Moved);
								}
							}
						}
						continue;
					}
				}

				// Zero offset, because the lines gathered above already carry the translation.
				var translation = new Vector3();
				base.Draw(graphics, viewMap, translation);
			}

		}

		/// <summary>
		/// Rebuilds the 3D node, then draws it at the node's own world x and y but at the tool's
		/// lowest level _z.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {
			var tool = Tool as ExtendBuildingTool;
			if (tool != null) {
				CreateCursor3DvisuFig(point, viewMap, tool);
				if (Cursor3D != null) {
					var nPoint = Cursor3D.GetWorldPosition();
					nPoint.z = _z;
					base.Draw3D(viewMap, nPoint);
				}
			}
		}

		#endregion

		#region Properties

		public Vector3 StartPoint {
			get { return _startPoint; }
		}

		#endregion

	}
}
