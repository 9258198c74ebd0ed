/*
 * Draws the cursor for a polygon-choosing tool. In a view the tool has an entry for in
 * ViewMapPolys, Draw loads that polygon's edges into lines3D and hands drawing to the base cursor.
 * In 3D views Draw3D rebuilds the shared visuObject on each call: it clears its lines, adds a
 * crosswire at the mouse point, replaces its children with the faces under the current snap hit,
 * and adds it to the view. The 3D object is only set up when the tool is not limited to 2D, and
 * Draw3D returns early in that case as well.
 */
using System.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorChoosePoly : Cursor
    {
        protected readonly Line2List viewManCursorLines = new Line2List(6);

        public CursorChoosePoly(Tool tool) : base(tool)
        {
            lineColor = Color.Green;
            lineWidth = 2;
            // The 3D cursor object is only created when the tool may work in 3D; Draw3D returns at
            // once while visuObject is null.
            if (tool is ToolChoosePoly t && !t.Only2D)
                CreateDefaultCursor3D();
        }
        
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            ToolChoosePoly toolChoosePoly = tool as ToolChoosePoly;
            // Only views with an entry in ViewMapPolys reset lines3D, so other views keep whatever
            // lines it already held; a null entry clears the lines and adds none.
            if (toolChoosePoly != null && toolChoosePoly.ViewMapPolys.ContainsKey(viewMap))
            {
                Lines3DClear();
                Poly3 p = toolChoosePoly.ViewMapPolys[viewMap];
                if (p != null)
                {
                    lines3D.AddRange(p.GetEdges());
                }
            }

            base.Draw(graphics, viewMap, Vector3.zeroVector);
            return;
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D viewMap3D = viewMap as ViewMap3D;
            if (viewMap3D == null)
            {
                return;
            }
            if (visuObject == null)
            {
                return;
            }
            ToolChoosePoly toolChoosePoly2 = tool as ToolChoosePoly;
            if (toolChoosePoly2 != null && toolChoosePoly2.Only2D)
            {
                return;
            }

            // Clearing first keeps the crosswire lines of earlier mouse positions from piling up.
            visuObject.Lines3D.Clear();

            //create 3D lines and points
            DrawCrosswire3D(point, null);

            //create 3D snapobject plane
            DrawSnapObjectPlane3D();
            viewMap3D.AddVisuObject(visuObject);
        }

        protected virtual void DrawSnapObjectPlane3D()
        {
            // Children and face geometry are removed on every call, so the overlay disappears as
            // soon as no snap entry has triangles.
            visuObject.RemoveChildren();
            visuFaces.ClearGeometry();

            SnapInfo snapInfo = tool?.SnapInfo;
            if (snapInfo != null && snapInfo.Count > 0)
            {
                for (int i = 0; i < snapInfo.Count; i++)
                {
                    // Only the first snap entry that hit a triangle of a 3D object and yields a
                    // non-null triangle list is shown; the break skips the rest.
                    if (snapInfo[i].SnapObject3D != null && snapInfo[i].SnapObject3DTriangleID >= 0)
                    {
                        Triangle3List triangles3D = snapInfo[i].GetSnapTriangles3D();
                        if (triangles3D != null)
                        {
                            foreach (Triangle3 t in triangles3D)
                            {
                                // Each vertex takes its own x and y as its 2D texture coordinate.
                                visuFaces.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                                visuFaces.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                                visuFaces.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                                visuFaces.AddFace();
                            }
                            visuObject.AddChild(visuFaces);
                            break;
                        }
                    }
                }
            }
        }
    }
}
