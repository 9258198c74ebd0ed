/*
 * Two 3D cursors draw feedback for the surface tools in a ViewMap3D. ChoosePlaneCursor draws a
 * crosswire, the triangles of the first snapped object that has a 3D triangle, and the triangles a
 * ToolSurfacePlane has gathered in SnappedNodes, all into its visuFaces child. RectangleCursor
 * draws a crosswire while its ToolSurfaceRectangle has a Count of 0, then a rectangle on the
 * reference plane. Both clear their geometry on every Draw3D call, so each frame is rebuilt from
 * the tool's current state.
 */
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyVisu;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.SurfaceEditor.Tools;
using Brivelin.CyMath.Collections;




namespace SurfaceEditor.Cursors
{
    class ChoosePlaneCursor : Brivelin.CyCore.Cursors.CursorChoosePlane
    {
        public ChoosePlaneCursor(Brivelin.CyCore.Tools.Tool tool) : base (tool)
        {
        }

        /// <summary>
        /// Nothing is drawn for view maps other than ViewMap3D, or while the base class has no
        /// visuObject.
        /// </summary>
        public override void Draw3D(Brivelin.CyCore.IViewMapGeo viewMap, Brivelin.CyMath.Vector3 point)
        {
            ViewMap3D viewMap3D = viewMap as ViewMap3D;
            if (viewMap3D == null) {
                return;
            }
            if (this.visuObject == null) {
                return;
            }
            this.visuObject.Lines3D.Clear();
            this.DrawCrosswire3D(point, null);
            this.DrawSnapObjectPlane3D();
            viewMap3D.AddVisuObject(this.visuObject);
            ToolSurfacePlane toolSurfaceRectangle = this.tool as ToolSurfacePlane;
            // The snap plane drawn just above is cleared here. It is drawn again only when the
            // tool has no working plane or its working plane equals the first snap entry's plane.
            visuObject.RemoveChildren();
            visuFaces.ClearGeometry();
            Brivelin.CyCore.SnapInfo snapInfo = this.tool != null ? this.tool.SnapInfo : null;
            if ((snapInfo != null) && (snapInfo.Count > 0)) {
                for (int i = 0; i < snapInfo.Count; i++) {
                    if ((snapInfo[i].SnapObject3D != null) && (snapInfo[i].SnapObject3DTriangleID >= 0)) {
                        if (toolSurfaceRectangle.WorkingPlane == null || toolSurfaceRectangle.WorkingPlane == snapInfo[0].SnapPlane) {
                            DrawSnapObjectPlane3D();
                        }
                    }
                }
            }
            if (toolSurfaceRectangle != null)
            {
                // SnappedNodes.Values holds plane and triangle-list pairs. Every triangle is
                // appended to visuFaces after any snap-plane triangles already there, each vertex
                // paired with a 2D coordinate from its x and y.
                foreach (KeyValuePair<Plane, Triangle3List> pair in
                    toolSurfaceRectangle.SnappedNodes.Values)
                {
                    foreach (Triangle3 t in pair.Value)
                    {
                        visuFaces.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                        visuFaces.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                        visuFaces.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                        visuFaces.AddFace();
                    }
                    visuObject.AddChild(visuFaces);
                }
            }
        }


        /// <summary>
        /// Rebuilds visuFaces from scratch and shows only the triangles of the first snap entry
        /// that has a 3D object, a triangle ID of 0 or more and a non-null triangle list; the break
        /// stops at that entry.
        /// </summary>
        protected override void DrawSnapObjectPlane3D()
        {
            visuObject.RemoveChildren();
            visuFaces.ClearGeometry();
            Brivelin.CyCore.SnapInfo snapInfo = this.tool != null ? this.tool.SnapInfo : null;
            if ((snapInfo != null) && (snapInfo.Count > 0)) {
                for (int i = 0; i < snapInfo.Count; i++) {
                    if ((snapInfo[i].SnapObject3D != null) && (snapInfo[i].SnapObject3DTriangleID >= 0)) {
                        Triangle3List t3list = snapInfo[i].GetSnapTriangles3D();
                        if (t3list != null) {
                            foreach (Triangle3 t in t3list) {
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
        public void Refresh(Vector3 point)
        {
            this.DrawRectangle3D(point);
        }
    }

    class RectangleCursor : Brivelin.CyCore.Cursors.CursorRectangle
    {

    public RectangleCursor(Brivelin.CyCore.Tools.Tool tool) : base(tool, true)
    {
    }

    public override void Draw3D(Brivelin.CyCore.IViewMapGeo viewMap, Brivelin.CyMath.Vector3 point)
    {
        ViewMap3D viewMap3D = viewMap as ViewMap3D;
        if (viewMap3D == null)
            return;

        // Only a ToolSurfaceRectangle drives this cursor; with any other tool nothing is drawn.
        ToolSurfaceRectangle toolSurfaceRectangle = this.Tool as ToolSurfaceRectangle;
        if (toolSurfaceRectangle == null)
            return;
        if (this.visuObject == null)
            return;
        this.visuObject.Lines3D.Clear();
        this.visuFaces.ClearGeometry();

        // A Count of 0 shows only a crosswire. After that a rectangle is drawn along the reference
        // plane's normal, and with no reference plane the cleared, empty visuObject is still added
        // to the view.
        if (toolSurfaceRectangle.Count == 0)
            this.DrawCrosswire3D(point, null);
        else if (toolSurfaceRectangle.ReferencePlane != null)
            this.DrawRectangle3D(point, toolSurfaceRectangle.ReferencePlane.Normal);

        viewMap3D.AddVisuObject(this.visuObject);
    }
}
}
