/*
 * Previews a sweep solid while the user picks the path. Update copies the owning tool's polygon,
 * with the current point appended, into the sweep node's path, takes the per-point planes from a
 * SolidToolSweep, computes the solid and caches its face polygons. Draw shows the path and a pixel
 * crosshair in 2D views. Draw3D shows a crosswire, the path polygon and the cached faces. The
 * sweep node is the root of the same properties tree the tool builds from, so Update must run
 * before Draw3D for the faces to match the cursor.
 */
using System.Collections.Generic;
using Brivelin.CyCore.Cursors;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CySolid;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    public class SweepCursor : CursorPolygon
    {
        #region private fields
        /// <summary>
        /// Root of the properties' solid tree when it is a sweep node; if it is null, Update
        /// computes no solid.
        /// </summary>
        private CsgNodeSweep sweepNode;
        /// <summary>
        /// Face polygons of the last computed preview solid; null when there is nothing to show.
        /// </summary>
        private Poly3ExList triangles;
        #endregion

        #region constructors
        public SweepCursor(Tool tool, BasePropertiesCollList propsList)
            : base(tool, true)
        {

            SolidConstructionProperties props = propsList.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;
            if (props != null)
            {
                sweepNode = props.SolidTree.Root as CsgNodeSweep;
            }
        }
        #endregion

        #region public properties

        public CsgNodeSweep SweepNode
        {
            get { return sweepNode; }
            set { sweepNode = value; }
        }

        #endregion

        public void Update()
        {
            // Cleared first so that every early return below leaves no stale preview behind.
            triangles = null;
            Lines3DClear();
            ToolPolygon tool = this.tool as ToolPolygon;
            if (tool == null)
                return;

            // A path with no points, or whose first point equals the current point, has no length
            // to sweep along.
            if(tool.Poly == null || tool.Poly.PointCount == 0 || tool.Poly.Points[0].NearEqual(tool.CurrentPoint))
                return;

            Solid resultSolid = null;
            if (sweepNode != null)
            {
                var tempPoly = new Poly3(tool.Poly);
                // Skipping a current point equal to the last point avoids a zero-length final
                // segment.
                if (!tempPoly.LastPoint.NearEqual(tool.CurrentPoint))
                {
                    tempPoly.Points.Add(tool.CurrentPoint);
                }
                // Overwrites the shared node's path; CreateObject in the tool copies its own path
                // in again before inserting.
                sweepNode.Path.CopyValuesFrom(tempPoly);
                SolidToolSweep toolSweep = this.tool as SolidToolSweep;
                if (toolSweep != null)
                {
                    sweepNode.Planes.Clear();
                    sweepNode.Planes.AddRange(toolSweep.Planes);
                }
                // A null solid leaves triangles null, so Draw3D then shows only the path.
                resultSolid = sweepNode.ComputeSolid(null);
            }
            if (resultSolid != null)
            {
                triangles = resultSolid.FacesPolys();
            }
        }

        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
            System.Drawing.Point p = viewMap.WCtoDC(point);
            
            ToolPolygon tool = this.Tool as ToolPolygon;
            if (tool != null && tool.Poly.PointCount > 0)
            {
                Poly3 temp = new Poly3(tool.Poly);
                // The current point is appended as a rubber-band end of the drawn path.
                temp.Points.Add(point);
                this.Lines3DAddPoly(temp);
                
                this.DrawLines3D(graphics,viewMap,Vector3.zeroVector);

            }

            using (var xorDraw = new Cursor.GdiXorDrawing(graphics, this.lineWidth, this.lineColor))
            {
                // Crosshair arms reach 10 device pixels each way and are drawn in XOR mode.
                System.Drawing.Point start = new System.Drawing.Point(p.X, p.Y - 10);
                System.Drawing.Point end = new System.Drawing.Point(p.X, p.Y + 10);
                xorDraw.DrawLine(start, end);

                start.X = p.X - 10;
                start.Y = p.Y;
                end.X = p.X + 10;
                end.Y = p.Y;

                xorDraw.DrawLine(start, end);
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D map3D = viewMap as ViewMap3D;
            if (map3D == null) return;

            if (visuObject == null) return;

            visuObject.Lines3D.Clear();
            visuFaces.ClearGeometry();

            // Nothing to draw
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCrosswire))
                return;

            DrawCrosswire3D(point, null);
            ToolPolygon tool = this.tool as ToolPolygon;
            if (tool != null && tool.Poly.PointCount > 0 && !tool.Poly.Points[0].NearEqual(point))
            {
                // Works on a clone so the tool's own polygon is not modified.
                Poly3 tempPoly = (Poly3)tool.Poly.Clone();
                // add the current point as last point of the polygon
                if(!tempPoly.LastPoint.NearEqual(point)) {
                    tempPoly.Points.Add(point);
                }

				Vector3 normal = null;
				if(tempPoly.PointCount >= 3) {
					Brivelin.CyMath.Plane refPlane = tempPoly.GetPolygonPlane();
					if(refPlane != null) {
						normal = refPlane.Normal;
						// A positive dot product means the normal points along the view direction,
						// away from the viewer, so it is flipped to face the camera.
						if(map3D.Camera.Direction.DotProduct(normal) > 0) {
							normal.Invert();
						}
					}
				}
				// With fewer than 3 points, or no plane, the normal falls back to unit Z.
				DrawPolygon3D(tempPoly, normal ?? Vector3.unitZ);
            }

            // These faces come from the last Update call, not from the point passed in here.
            if (triangles != null)
            {
                Lines3DAddPolys(triangles);
                visuFaces.AddPolygons(triangles);
            }

            map3D.AddVisuObject(visuObject);
        }

    }
}
