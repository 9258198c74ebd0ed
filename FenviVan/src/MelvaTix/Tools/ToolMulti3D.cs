/*
 * Serves as a polygon-input base tool for placing elements in 3D. It projects the cursor onto a
 * reference plane, snaps to roof surfaces, element edges and guide lines, and builds beam
 * placement matrices. SetReferencePlane fixes the plane and its two matrices, either from a
 * snapped face or, in a 2D view, from the view ray and any roof surface it hits. Intersection
 * snapping and roof picking only work after CreateElementEdgeBuffer and CreateRoofSufaceBuffer
 * have filled their buffers. On each cursor placement, ModifyCursorOnReplace calls SetTargetPoint,
 * which may move currentPoint onto an edge or guide crossing and then derives targetPoint.
 * GetBeamMatrix maps axes through the plane's matrices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Guides;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Tools
{
    /// <summary>
    /// Tool state is held in fields shared across calls, so the order of calls matters. For
    /// example, IsElementTypOK() sets currAecElement, which SetTargetPoint later reads.
    /// </summary>
    public class ToolMulti3D : ToolPolygon
    {
        /// <summary>
        /// Written by GetBeamMatrix as the length of the last axis passed in, and read through
        /// AxisLength.
        /// </summary>
        protected double axisLenght;
        /// <summary>
        /// Captured once in the constructor. It is null when the start view's manager is not a
        /// ViewMan3D.
        /// </summary>
        protected ViewMan3D startViewMan;
        /// <summary>
        /// Null until SetReferencePlane succeeds. While it is null, SetTargetPoint and
        /// GetBeamMatrix work in world coordinates.
        /// </summary>
        protected PlanePN referencePlane;
        /// <summary>
        /// Maps plane-local coordinates back to world coordinates. It is always built as the
        /// inverse of referencePlaneMatrixInvers, so the two stay paired.
        /// </summary>
        protected Matrix34 referencePlaneMatrix;
        /// <summary>
        /// Maps world points into the plane's frame. GetBeamMatrix treats local z as the offset
        /// from the plane.
        /// </summary>
        protected Matrix34 referencePlaneMatrixInvers;
        /// <summary>
        /// The cursor point after projection onto the reference plane or a roof hit. SetTargetPoint
        /// replaces this instance on each call instead of editing it in place.
        /// </summary>
        protected Vector3 targetPoint;
        /// <summary>
        /// Set only in the SetTargetPoint branch that intersects the eye ray with the reference
        /// plane. It stays null if that intersection fails.
        /// </summary>
        protected Vector3 interPoint;
        private Vector3 point1 = new Vector3();
        private Vector3 point2 = new Vector3();
        private Vector3 point3 = new Vector3();
        /// <summary>
        /// x is the width and y the height. CreateSteelGirderUnitBox overwrites both with the
        /// bounding size of the chosen steel section.
        /// </summary>
        protected Vector2 crossSectionSize = new Vector2(0.1, 0.2);
        /// <summary>
        /// Holds Type objects. Null means every element type is accepted; a non-null list accepts
        /// only exact type matches.
        /// </summary>
        private ArrayList typeList;
        protected Line3 refEdge;
        protected Line3List axisList = new Line3List();
        /// <summary>
        /// Clones of roof surfaces, shifted up to their roof level, with Tag pointing back to the
        /// source element. Used for picking by ray.
        /// </summary>
        private List<CyRoofSurface> globalRoofSurfaces;
        private CyRoofSurface currRoofSurface;
        private Color cursorLineColor = Color.Red;
        private int cursorLineWidth = 3;
        protected AECElement currAecElement;
        /// <summary>
        /// Edge rays of construction elements, filled by CreateElementEdgeBuffer.
        /// SetSnapedChildCreasePoints does nothing while this list is empty.
        /// </summary>
        protected List<RayXYZ> tempElementEdgeList = new List<RayXYZ>();
        /// <summary>
        /// Guide lines as rays. Endless guides are stretched 200 units past both ends by
        /// GuideToRay.
        /// </summary>
        protected List<RayXYZ> tempGuideList = new List<RayXYZ>();

        public ToolMulti3D(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode, polyType)
        {
            // Clears the inherited restrictToWorkingPlane flag before the cursor is created.
            restrictToWorkingPlane = false;
            startViewMan = StartViewMap.ViewMan as ViewMan3D;
            // CreateCursor is virtual and runs here, so a derived override executes before the
            // derived constructor body and cannot rely on fields that constructor sets.
            CreateCursor();
        }

        /// <summary>
        /// Rebuilds the roof surface buffer from scratch on each call. Surfaces are filtered by
        /// IsElementTypOK and, when withDormers is false, by whether they have a BaseDormerShape
        /// ancestor.
        /// </summary>
        public virtual void CreateRoofSufaceBuffer(bool withDormers)
        {
            try
            {
                globalRoofSurfaces = new List<CyRoofSurface>();
                Type dormerType = typeof(BaseDormerShape);
                foreach (IBaseObject item in this.foil.BaseObjectList)
                {
                    // An item that is not a BaseObject throws here. The outer catch then logs it
                    // and stops the loop, leaving the buffer partly filled.
                    BaseObject baseObject = (BaseObject)item;
                    BaseRoofSurface baseRoofSurface = baseObject as BaseRoofSurface;
                    if (baseRoofSurface != null && this.IsElementTypOK(baseObject))
                    {
                        if (!withDormers)
                        {
                            object parentDormer = ((AECElement)baseRoofSurface).FindParent(dormerType);
                            if (parentDormer != null)
                            {
                                continue;
                            }
                        }
                        // Both are needed: the surface geometry to clone, and the crease element
                        // to reach the roof shape whose level Z lifts the clone.
                        if (baseRoofSurface.RoofSurface != null && baseRoofSurface.ParentCreaseElement != null)
                        {
                            try
                            {
                                // Example: for a roof shape at level Z 3.0, every clone point is
                                // raised by 3.0, so picking in world space hits the surface at its
                                // drawn height.
                                Matrix34 matrix = Matrix34.Translation(0.0, 0.0, ((AECRoofElement)baseRoofSurface.ParentCreaseElement.ParentRoofShape).GetLevelZ());
                                CyRoofSurface poly3W = AECRoofSurface.SurfacePolyCloneFrom(baseRoofSurface.RoofSurface, matrix);
                                ((Poly3W)poly3W).Tag = baseRoofSurface;
                                this.globalRoofSurfaces.Add(poly3W);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Compares the runtime type exactly, so subclasses of a listed type are rejected. Entries
        /// that are not Type objects are skipped. A non-null but empty list rejects everything.
        /// </summary>
        public bool IsElementTypOK(object obj)
        {
            if (this.typeList == null)
            {
                return true;
            }
            Type type = obj.GetType();
            foreach (object listed in this.typeList)
            {
                Type listedType = listed as Type;
                if (listedType != null && listedType == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always resets currAecElement first. When typeList is null it stays null, even over a
        /// snapped element, and SetTargetPoint then cannot use a snapped roof surface.
        /// </summary>
        public bool IsElementTypOK()
        {
            this.currAecElement = null;
            if (this.typeList == null)
            {
                return true;
            }
            this.currAecElement = this.FindParent();
            // Nothing under the cursor counts as acceptable, so the method returns false only when
            // a snapped element of an unlisted type is found.
            return this.currAecElement == null || this.IsElementTypOK(this.currAecElement);
        }

        public Line3 GetSnapEdge()
        {
            return this.GetSnapEdge(true);
        }

        /// <summary>
        /// Scans the snap data for edge snaps. The world-coordinate line is preferred; a 2D view
        /// line is converted through its ViewMan2D. With projection on, the first edge found ends
        /// the search. With projection off, the loop continues, so a later edge snap replaces the
        /// line.
        /// </summary>
        public Line3 GetSnapEdge(bool doProjectToRefPlane)
        {
            Trace.WriteLine("GetSnapEdge");
            Line3 line = null;
            SnapInfo snapInfo = this.snapInfo;
            if (snapInfo != null)
            {
                foreach (SnapData snapData in snapInfo)
                {
                    Trace.WriteLine(" Distance : " + snapData);
                    if (snapData.Type == SnapData.SnapType.Edge)
                    {
                        if (snapData.SnapLineWC != null)
                        {
                            line = new Line3(new Vector3(snapData.SnapLineWC.p1), new Vector3(snapData.SnapLineWC.p2));
                        }
                        else if (snapInfo.ViewMap is ViewMap2D && snapData.SnapLine != null)
                        {
                            ViewMan2D viewMan2D = snapInfo.ViewMap.ViewMan as ViewMan2D;
                            if (viewMan2D == null)
                            {
                                // The whole search is abandoned when a 2D snap's view manager is
                                // not a ViewMan2D, even if other snaps follow.
                                return null;
                            }
                            Line3 line2 = new Line3(new Vector3(snapData.SnapLine.p1), new Vector3(snapData.SnapLine.p2));
                            line = viewMan2D.ViewManCtoWC(line2);
                        }
                        if (line != null && doProjectToRefPlane)
                        {
                            Line3 edgeOnPlane = GetEdgeOnPlane(this, line);
                            // If projection fails, the loop stops and the unprojected world edge
                            // is returned.
                            if (edgeOnPlane == null)
                            {
                                break;
                            }
                            line = edgeOnPlane;
                            break;
                        }
                    }
                }
            }
            return line;
        }

        /// <summary>
        /// Drops both edge ends and the tool's target point perpendicularly onto the reference
        /// plane. It then shifts the projected edge so it passes through the projected target, and
        /// lifts everything 0.001 along the plane normal. Returns null when there is no plane or an
        /// exception is logged.
        /// </summary>
        public static Line3 GetEdgeOnPlane(ToolMulti3D tool, Line3 edge)
        {
            try
            {
                if (tool.Referenceplane == null)
                {
                    return null;
                }
                double distP1 = tool.Referenceplane.DistanceToPoint(edge.p1);
                double distP2 = tool.Referenceplane.DistanceToPoint(edge.p2);
                Vector3 lift = tool.Referenceplane.Normal * 0.001;
                Vector3 v = edge.p1 - tool.Referenceplane.Normal * distP1;
                Vector3 v2 = edge.p2 - tool.Referenceplane.Normal * distP2;
                double distTarget = tool.Referenceplane.DistanceToPoint(tool.TargetPoint);
                Vector3 v3 = tool.TargetPoint - tool.Referenceplane.Normal * distTarget;
                // v4 is the point on the projected edge reached by lambdaPlumb along its unit
                // direction, and offset runs from there to the projected target.
                double lambdaPlumb = Vector3.GetLambdaPlumb(v, v2, v3);
                Vector3 v4 = v + Vector3.Normalize(v2 - v) * lambdaPlumb;
                Vector3 offset = v3 - v4;
                Vector3 v5 = v + offset;
                Vector3 v6 = v2 + offset;
                v += lift;
                v2 += lift;
                v5 += lift;
                v6 += lift;
                // When the offset exceeds 0.001, the projected edge is returned unshifted. Only a
                // smaller offset yields the edge moved through the target.
                if (offset.Length > 0.001)
                {
                    return new Line3(v, v2);
                }
                return new Line3(v5, v6);
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Repaints all views twice, first for a general reason and then as a mouse move, so views
        /// refresh both content and cursor.
        /// </summary>
        public virtual void ShowCursorInAllViews()
        {
            base.UpdateAllViews(ViewUpdateReason.Other);
            base.UpdateAllViews(ViewUpdateReason.MouseMove);
        }

        /// <summary>
        /// Default hook that handles no key and returns false. Derived tools override it to react
        /// to keys.
        /// </summary>
        public virtual bool ChangeCursorStyle(System.Windows.Forms.Keys keyCode)
        {
            return false;
        }

        /// <summary>
        /// Replaces the inherited cursor with a CursorMulti3D bound to this tool. MultiCursor3D
        /// depends on this type.
        /// </summary>
        public virtual void CreateCursor()
        {
            cursor = new CursorMulti3D(this);
        }

        /// <summary>
        /// Records the axis length, then builds a frame from the axis ends. With a reference plane,
        /// the ends are expressed in plane-local coordinates and flattened onto the plane before
        /// the frame is mapped back to world coordinates.
        /// </summary>
        public virtual Matrix34 GetBeamMatrix(Line3 axis)
        {
            axisLenght = axis.Length;
            if (referencePlane == null)
            {
                return Matrix34.FromTwoPoints(axis.p1, axis.p2);
            }
            Vector3 v = referencePlaneMatrixInvers.MultPoint(axis.p1);
            Vector3 v2 = referencePlaneMatrixInvers.MultPoint(axis.p2);
            Vector2 planeDelta = new Vector2(v2 - v);
            // Flattening only happens when the ends differ in local x/y by more than 1e-8. An axis
            // along the plane normal, such as local (0,0,0) to (0,0,3), keeps its z values so
            // FromTwoPoints is not given two equal points.
            if (planeDelta.Length > 1E-08)
            {
                v.z = 0.0;
                v2.z = 0.0;
            }
            Matrix34 matrix = Matrix34.FromTwoPoints(v, v2);
            // Composing with referencePlaneMatrix brings the plane-local frame back into world
            // coordinates.
            return matrix * referencePlaneMatrix;
        }

        public AECElement FindParent()
        {
            return FindParent(this);
        }

        /// <summary>
        /// Returns null when the snapped object is not an AECElement, for example a guide.
        /// </summary>
        public static AECElement FindParent(Tool theTool)
        {
            return FindParentObj(theTool) as AECElement;
        }

        /// <summary>
        /// In a 3D view it resolves the first snap with a 3D object through the document by its
        /// root GUID. In other views it returns the first snap object owned by an AECElement. It
        /// returns null without snaps.
        /// </summary>
        public static object FindParentObj(Tool theTool)
        {
            SnapInfo snapInfo = theTool.SnapInfo;
            if (snapInfo != null && snapInfo.Count > 0)
            {
                if (theTool.CurrentViewMap is ViewMap3D)
                {
                    foreach (SnapData snapData in snapInfo)
                    {
                        if (snapData.SnapObject3D != null)
                        {
                            // Returns on the first 3D snap even if the lookup yields null or a
                            // non-BaseObject; later snaps are not tried.
                            return theTool.Document.FindBaseObjectByGuid(snapData.SnapObject3D.Root.GUID) as BaseObject;
                        }
                    }
                }
                else
                {
                    foreach (SnapData snapData2 in snapInfo)
                    {
                        if (snapData2.SnapObject != null && snapData2.SnapObject.Owner is AECElement)
                        {
                            return snapData2.SnapObject.Owner as AECElement;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Default hook: reports that no distance is available by returning false with 0.
        /// </summary>
        public virtual bool GetDistance(out double dis)
        {
            dis = 0.0;
            return false;
        }

        /// <summary>
        /// Default hook that ignores the value and returns false. Derived tools that support
        /// distance input override it.
        /// </summary>
        public virtual bool SetDistance(double dis)
        {
            return false;
        }

        /// <summary>
        /// Returns the foot of the perpendicular from point onto the infinite line through the two
        /// points, with the parameter left unclamped. Example: line (0,0,0)-(2,0,0) and point
        /// (3,1,0) give t = 6/4 = 1.5 and the foot (3,0,0), beyond lineP2.
        /// </summary>
        public static Vector3 PerpendicularPoint(Vector3 lineP1, Vector3 lineP2, Vector3 point)
        {
            double dx = lineP2.x - lineP1.x;
            double dy = lineP2.y - lineP1.y;
            double dz = lineP2.z - lineP1.z;
            double num4 = dx * dx + dy * dy + dz * dz;
            // A squared length below 1e-10, that is a line shorter than 1e-5, counts as degenerate
            // and yields null.
            if (num4 < 1.0000000000000002E-10)
            {
                return null;
            }
            num4 = ((point.x - lineP1.x) * dx + (point.y - lineP1.y) * dy + (point.z - lineP1.z) * dz) / num4;
            return new Vector3(lineP1.x + num4 * dx, lineP1.y + num4 * dy, lineP1.z + num4 * dz);
        }

        /// <summary>
        /// Sweeps the first outline of the named steel section one unit along +Z, then rotates,
        /// shifts and scales it by the reciprocal bounding width and height. The real bounding size
        /// is stored in crossSectionSize. Returns null when no section polygons come back.
        /// </summary>
        protected Solid CreateSteelGirderUnitBox(string series, string size)
        {
            Poly2List poly2List = FenviVan.MelvaTix.SteelWork.SectionalGirder.CreateSectionalPoly(series, size, 1);
            if (poly2List != null)
            {
                BBox2 bbox = poly2List.GetBBox();
                // Only the first polygon becomes the outline; any further polygons in the list are
                // not swept. The bounding box, however, covers the whole list.
                Poly3 outlinePoly = new Poly3(poly2List[0], 0.0);
                Solid solid = new Solid();
                solid.Sweep(outlinePoly, new Vector3(0.0, 0.0, 1.0));
                Matrix4 m = Matrix4.RotationY(1.5707963267948966) * Matrix4.RotationX(-1.5707963267948966) * Matrix4.Translation(0.0, 0.5 * bbox.Width, bbox.Height) * Matrix4.Scaling(1.0, 1.0 / bbox.Width, 1.0 / bbox.Height);
                solid.Transform(m);
                this.crossSectionSize.x = bbox.Width;
                this.crossSectionSize.y = bbox.Height;
                return solid;
            }
            return null;
        }

        /// <summary>
        /// Intersection snapping runs first because it may move currentPoint, which is then copied
        /// into a fresh targetPoint. With a reference plane, the copy is projected onto it and a
        /// roof surface is chosen. Without one, a 2D view moves the target to the picked roof hit,
        /// and a 3D view keeps the plain copy.
        /// </summary>
        protected virtual void SetTargetPoint(IViewMapGeo viewMap)
        {
            this.SetSnapedChildCreasePoints(viewMap, this.currentPoint);
            this.targetPoint = new Vector3(this.currentPoint);
            if (this.referencePlane != null)
            {
                SnapInfo snapInfo = base.SnapInfo;
                // In a 3D view with snaps, the point is dropped straight along the plane normal.
                // The view ray computed on the next lines is discarded.
                if (viewMap is ViewMap3D && snapInfo != null && snapInfo.Count > 0)
                {
                    Point point = base.CurrentViewMap.WCtoDC(this.currentPoint);
                    (base.CurrentViewMap as ViewMapGeo).GetViewRay(point);
                    this.targetPoint = new Vector3(this.currentPoint);
                    double dist = this.referencePlane.DistanceToPoint(this.targetPoint);
                    this.targetPoint -= this.referencePlane.Normal * dist;
                }
                else
                {
                    Point point2 = base.CurrentViewMap.WCtoDC(this.currentPoint);
                    Ray viewRay = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point2);
                    this.interPoint = this.referencePlane.Intersection(viewRay.origin, viewRay.origin + viewRay.direction);
                    // Projects along the view direction rather than the plane normal. If the line
                    // is parallel to the plane and gives null, the target stays the unprojected
                    // copy.
                    Vector3 planePoint = this.referencePlane.Intersection(this.currentPoint, this.currentPoint + viewRay.direction);
                    if (planePoint != null)
                    {
                        this.targetPoint = planePoint;
                    }
                }
                // currAecElement comes from IsElementTypOK(). In that case the element's own
                // RoofSurface is used, not the level-shifted clone from the buffer.
                BaseRoofSurface baseRoofSurface = this.currAecElement as BaseRoofSurface;
                if (baseRoofSurface != null)
                {
                    this.currRoofSurface = baseRoofSurface.RoofSurface;
                    if (this.currRoofSurface != null)
                    {
                        ((Poly3W)this.currRoofSurface).Tag = baseRoofSurface;
                    }
                }
                else
                {
                    ViewMap2D viewMap2D = viewMap as ViewMap2D;
                    // Picks from the buffer only in 2D views. A 3D view without a snapped roof
                    // element keeps the previous currRoofSurface.
                    if (viewMap2D != null && this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
                    {
                        Vector3 rayIntersectionPoint = new Vector3();
                        Point point3 = base.CurrentViewMap.WCtoDC(this.currentPoint);
                        Ray viewRay2 = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point3);
                        this.currRoofSurface = this.PickRoofSurface(viewRay2, ref rayIntersectionPoint);
                    }
                }
                Trace.WriteLine("SetTargetPoint(" + viewMap.ToString() + ")" + this.targetPoint);
                return;
            }
            ViewMap2D viewMap2D2 = viewMap as ViewMap2D;
            if (viewMap2D2 != null)
            {
                if (this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
                {
                    Vector3 rayIntersectionPoint = new Vector3();
                    Point point4 = base.CurrentViewMap.WCtoDC(this.currentPoint);
                    Ray viewRay3 = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point4);
                    this.currRoofSurface = this.PickRoofSurface(viewRay3, ref rayIntersectionPoint);
                    // The pick writes the ray hit through the ref argument, and the target point
                    // is updated in place with it.
                    if (rayIntersectionPoint != null)
                    {
                        this.targetPoint.CopyValuesFrom(rayIntersectionPoint);
                    }
                }
                Trace.WriteLine("SetTargetPoint(ViewMap2D)" + this.targetPoint);
                return;
            }
            ViewMap3D viewMap3D = viewMap as ViewMap3D;
            if (viewMap3D != null)
            {
                Trace.WriteLine("SetTargetPoint(ViewMap3D)" + this.targetPoint);
            }
        }

        /// <summary>
        /// Sets currRoofSurface from the ray under the cursor in the current view. Nothing changes
        /// when the buffer is null or empty, and a miss sets it to null.
        /// </summary>
        public void SetCurrentRoofSurfaceUnderCursor()
        {
            if (this.GlobalRoofSurfaces != null && this.GlobalRoofSurfaces.Count > 0)
            {
                Vector3 rayIntersectionPoint = new Vector3();
                Point point = base.CurrentViewMap.WCtoDC(this.currentPoint);
                Ray viewRay = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point);
                this.currRoofSurface = this.PickRoofSurface(viewRay, ref rayIntersectionPoint);
                if (this.currRoofSurface == null)
                {
                    Trace.WriteLine("SetTargetPoint_2:currenRoofSurface == null");
                }
            }
        }

        /// <summary>
        /// Intersects ray with every ray in the list and returns a new vector at the hit closest to
        /// currPoint. snapRadius is reset and returned as that closest distance, or 1e99 when
        /// nothing intersects.
        /// </summary>
        private Vector3 FindNearestIntersection(List<RayXYZ> rayList, RayXYZ ray, Vector3 currPoint, ref double snapRadius)
        {
            snapRadius = 1E+99;
            Vector3 nearest = null;
            foreach (RayXYZ rayXYZ in rayList)
            {
                Vector3 hit = RayXYZ.InterSectionTwoLines(ray, rayXYZ, 0.0001, 1E-05);
                if (hit != null)
                {
                    double distanceTo = currPoint.GetDistanceTo(hit);
                    if (distanceTo < snapRadius)
                    {
                        if (nearest == null)
                        {
                            nearest = new Vector3(hit);
                        }
                        else
                        {
                            // The found point is copied into one vector the method owns, so the
                            // result never aliases a hit returned by InterSectionTwoLines.
                            nearest.CopyValuesFrom(hit);
                        }
                        snapRadius = distanceTo;
                    }
                }
            }
            return nearest;
        }

        /// <summary>
        /// Converts the pixel snap radius from settings into a world length at the cursor. It
        /// returns 0 for other view types and on error, and a 0 radius makes every snap distance
        /// test in SetSnapedChildCreasePoints fail.
        /// </summary>
        public double GetWourldSnapRadius()
        {
            try
            {
                int snapRadius = Application.Settings.Snap.SnapRadius;
                double worldRadius = 0.0;
                ViewMapGeo viewMapGeo = this.CurrentViewMap as ViewMapGeo;
                if (this.CurrentViewMap is ViewMap3D)
                {
                    Point point = this.CurrentViewMap.WCtoDC(this.currentPoint);
                    Point point2 = new Point(point.X + snapRadius, point.Y);
                    Ray viewRay = viewMapGeo.GetViewRay(point);
                    Ray viewRay2 = viewMapGeo.GetViewRay(point2);
                    double lambda = 0.0;
                    // The cursor's foot on its own view ray is dropped onto the ray one snap
                    // radius to the right. The gap between the two feet is the world size of that
                    // pixel distance at the cursor's depth.
                    Vector3 footOnRay = Vector3.PlumbPoint(this.currentPoint, viewRay.origin, viewRay.origin + viewRay.direction, ref lambda);
                    Vector3 footOnRay2 = Vector3.PlumbPoint(footOnRay, viewRay2.origin, viewRay2.origin + viewRay2.direction, ref lambda);
                    if (footOnRay2 != null)
                    {
                        // A floor of 0.0005 keeps the radius above zero when the two feet nearly
                        // coincide.
                        worldRadius = Util.Max(0.0005, footOnRay.GetDistanceTo(footOnRay2));
                    }
                }
                else if (viewMapGeo != null)
                {
                    // In 2D the scale is the same everywhere, so the world distance between device
                    // points (0,0) and (snapRadius,0) is enough.
                    Vector3 deviceOrigin = viewMapGeo.DCtoWC(new Point(0, 0));
                    worldRadius = viewMapGeo.DCtoWC(new Point(snapRadius, 0)).GetDistanceTo(deviceOrigin);
                }
                return worldRadius;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return 0.0;
            }
        }

        /// <summary>
        /// Copies into the existing currentPoint instance, so every holder of that reference sees
        /// the snapped coordinates.
        /// </summary>
        protected void SetCurrentPointCoords(Vector3 pt)
        {
            this.currentPoint.CopyValuesFrom(pt);
        }

        /// <summary>
        /// Snaps currentPoint to crossings of buffered lines in 3D views. If the cursor is on a
        /// guide, that guide is crossed with element edges first and then with guides. If it is on
        /// an edge, the edge is crossed with guides first and then with element edges. A hit within
        /// the world snap radius moves the point and sets the crossWireBox flag.
        /// </summary>
        private void SetSnapedChildCreasePoints(IViewMapGeo viewMap, Vector3 currPoint)
        {
            try
            {
                if (this.MultiCursor3D == null)
                {
                    return;
                }
                CursorMulti3D multiCursor3D = this.MultiCursor3D;
                // guideLine is cleared on each call before any early return. crossWireBox is only
                // ever set here, never cleared.
                multiCursor3D.cursorFlags &= ~CursorMulti3DFlags.guideLine;
                // An empty element edge buffer ends the method even when guides are buffered.
                if (this.tempElementEdgeList == null || this.tempElementEdgeList.Count < 1)
                {
                    return;
                }
                SnapInfo snapInfo = this.SnapInfo;
                if (snapInfo != null && snapInfo.Count > 0 && viewMap is ViewMap3D)
                {
                    BGuide3D guide3D = FindParentObj(this) as BGuide3D;
                    double worldSnapRadius = this.GetWourldSnapRadius();
                    if (guide3D != null)
                    {
                        double hitDistance = 0.0;
                        RayXYZ ray = this.GuideToRay(guide3D);
                        Vector3 snapPoint = this.FindNearestIntersection(this.tempElementEdgeList, ray, currPoint, ref hitDistance);
                        Trace.WriteLine("Cursor auf Guide, distance zu Bauteilkante: " + hitDistance);
                        if (snapPoint != null && hitDistance < worldSnapRadius)
                        {
                            this.SetCurrentPointCoords(snapPoint);
                            this.MultiCursor3D.cursorFlags |= CursorMulti3DFlags.crossWireBox;
                        }
                        else
                        {
                            snapPoint = this.FindNearestIntersection(this.tempGuideList, ray, currPoint, ref hitDistance);
                            if (snapPoint != null && hitDistance < worldSnapRadius)
                            {
                                this.SetCurrentPointCoords(snapPoint);
                                this.MultiCursor3D.cursorFlags |= CursorMulti3DFlags.crossWireBox;
                            }
                        }
                    }
                    else
                    {
                        // The edge is taken in world coordinates, without projection onto the
                        // reference plane, so the crossing is found on the real edge.
                        Line3 snapEdge = this.GetSnapEdge(false);
                        if (snapEdge != null)
                        {
                            double hitDistance = 0.0;
                            RayXYZ ray2 = new RayXYZ(true, snapEdge.p1, snapEdge.p2);
                            Trace.WriteLine("Snapedge: " + snapEdge);
                            Vector3 snapPoint = this.FindNearestIntersection(this.tempGuideList, ray2, currPoint, ref hitDistance);
                            Trace.WriteLine("Cursor auf Kante, distance zu Hilfsline: " + hitDistance);
                            if (snapPoint != null && hitDistance < worldSnapRadius)
                            {
                                this.SetCurrentPointCoords(snapPoint);
                                this.MultiCursor3D.cursorFlags |= CursorMulti3DFlags.crossWireBox;
                            }
                            else
                            {
                                snapPoint = this.FindNearestIntersection(this.tempElementEdgeList, ray2, currPoint, ref hitDistance);
                                if (snapPoint != null && hitDistance < worldSnapRadius)
                                {
                                    this.SetCurrentPointCoords(snapPoint);
                                    this.MultiCursor3D.cursorFlags |= CursorMulti3DFlags.crossWireBox;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Endless guides are stretched 200 units past each end. Example: an endless guide
        /// (0,0,0)-(1,0,0) becomes the ray (-200,0,0)-(201,0,0).
        /// </summary>
        private RayXYZ GuideToRay(BGuide3D hg)
        {
            if (hg.Endless)
            {
                Vector3 stretch = Vector3.Normalize(hg.P2 - hg.P1) * 200.0;
                return new RayXYZ(true, hg.P1 - stretch, hg.P2 + stretch);
            }
            return new RayXYZ(true, hg.P1, hg.P2);
        }

        /// <summary>
        /// Rebuilds the element edge list from construction node elements on the foil and appends
        /// each 3D guide to tempGuideList. The guide list is not cleared first, so each call adds
        /// the guides again.
        /// </summary>
        public virtual void CreateElementEdgeBuffer()
        {
            try
            {
                this.tempElementEdgeList = new List<RayXYZ>();
                foreach (IBaseObject item in base.Foil.BaseObjectList)
                {
                    BaseObject baseObject = (BaseObject)item;
                    if (baseObject is AECNcNodeElement)
                    {
                        // The object is tested as AECNcNodeElement but cast to
                        // BConstructionalElement. If the cast fails, GetElementEdges returns null
                        // and nothing is added.
                        List<RayXYZ> list = this.GetElementEdges(baseObject as BConstructionalElement);
                        if (list != null)
                        {
                            this.tempElementEdgeList.AddRange(list);
                        }
                    }
                    else if (baseObject is BGuide3D)
                    {
                        BGuide3D hg = baseObject as BGuide3D;
                        this.tempGuideList.Add(this.GuideToRay(hg));
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Gathers edges of all the element's solids into one list. Returns null for a null element
        /// or on a logged exception, so callers must test for null.
        /// </summary>
        private List<RayXYZ> GetElementEdges(BConstructionalElement element)
        {
            try
            {
                if (element == null)
                {
                    return null;
                }
                List<RayXYZ> list = new List<RayXYZ>();
                foreach (Solid solid in element.Solids)
                {
                    List<RayXYZ> solidEdges = this.GetSolidEdges(solid);
                    if (solidEdges != null)
                    {
                        list.AddRange(solidEdges);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Walks each contour of each face, closing it from the last point back to the first. An
        /// edge is kept only if LineAboutLine finds it does not lie on an edge already stored,
        /// which lets edges shared by adjacent faces be stored once. The check compares against
        /// every stored edge, so cost grows with the square of the edge count.
        /// </summary>
        private List<RayXYZ> GetSolidEdges(Solid solid)
        {
            List<RayXYZ> list = new List<RayXYZ>();
            double minDist = 0.0;
            foreach (Poly3Ex poly3Ex in solid.FacesPolys())
            {
                foreach (Poly3 poly in poly3Ex.Contours)
                {
                    for (int i = 0; i < poly.Points.Count; i++)
                    {
                        int next = i + 1;
                        if (next >= poly.Points.Count)
                        {
                            next = 0;
                        }
                        RayXYZ rayXYZ = new RayXYZ(true, poly.Points[i], poly.Points[next]);
                        bool onStoredEdge = false;
                        foreach (RayXYZ rayXYZ2 in list)
                        {
                            // minDist is a ref output the method does not read afterwards; only
                            // the boolean decides.
                            if (RayXYZ.LineAboutLine(rayXYZ2, rayXYZ, 0.0001, ref minDist))
                            {
                                onStoredEdge = true;
                                break;
                            }
                        }
                        if (!onStoredEdge)
                        {
                            list.Add(rayXYZ);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The base placement runs first, so SetTargetPoint works from the freshly placed
        /// currentPoint.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            this.SetTargetPoint(viewMap);
        }

        /// <summary>
        /// In a 2D view it computes the target and restarts the polygon with that point as its only
        /// entry, reporting step 1. In other views it reports step 0 and leaves the polygon
        /// untouched.
        /// </summary>
        protected void GetPlaneNextStep(ref int stepCount)
        {
            if (base.CurrentViewMap is ViewMap2D)
            {
                this.SetTargetPoint(base.CurrentViewMap as ViewMapGeo);
                stepCount = 1;
                this.Poly.Points.Clear();
                this.Poly.Points.Add(this.targetPoint);
                return;
            }
            stepCount = 0;
        }

        /// <summary>
        /// Acts only while no plane exists and returns true when it creates one. A snapped face
        /// plane takes priority. Otherwise a 2D view yields a plane through currentPoint facing the
        /// view, or a hit roof surface's plane. If neither applies, the polygon is cleared and
        /// false is returned.
        /// </summary>
        protected virtual bool SetReferencePlane(Vector3 point)
        {
            if (this.referencePlane == null)
            {
                SnapInfo snapInfo = this.snapInfo;
                if (snapInfo != null && snapInfo.Count > 0)
                {
                    for (int i = 0; i < snapInfo.Count; i++)
                    {
                        if (snapInfo[i].SnapPlane != null)
                        {
                            Plane snapPlane = snapInfo[i].SnapPlane;
                            this.Poly.Points.Clear();
                            // The snapped face normal is flipped. The plane runs through a copy of
                            // the snap point, and the point argument is ignored in this branch.
                            Vector3 normal = snapPlane.Normal * -1.0;
                            Vector3 planePoint = snapInfo[i].SnapPointWC.Clone() as Vector3;
                            this.referencePlane = new PlanePN(planePoint, normal);
                            this.referencePlaneMatrixInvers = PlanePN.CreateInverseMatrix(planePoint, normal);
                            this.referencePlaneMatrix = Matrix34.Invert(this.referencePlaneMatrixInvers);
                            return true;
                        }
                    }
                }
                if (snapInfo != null)
                {
                    ViewMap2D viewMap2D = snapInfo.ViewMap as ViewMap2D;
                    if (viewMap2D != null)
                    {
                        if (snapInfo.ViewMap.ViewMan is ViewManTopView)
                        {
                            // Only the caller's point is changed here; the plane below is still
                            // built through currentPoint.
                            point.z = base.Foil.WorkingPlane.PlanePoint.z;
                        }
                        Point point2 = base.CurrentViewMap.WCtoDC(this.currentPoint);
                        Ray viewRay = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point2);
                        this.Poly.Points.Clear();
                        this.referencePlane = new PlanePN(this.currentPoint, Vector3.Normalize(viewRay.direction));
                        if (this.globalRoofSurfaces != null && this.globalRoofSurfaces.Count > 0)
                        {
                            Vector3 zero = new Vector3();
                            CyRoofSurface cyRoofSurface = this.PickRoofSurface(viewRay, ref zero);
                            if (cyRoofSurface != null)
                            {
                                Plane polygonPlane = cyRoofSurface.GetPolygonPlane();
                                // A roof hit replaces the view-facing plane with the roof plane
                                // through the hit, and copies the hit into the caller's point.
                                this.referencePlane = new PlanePN(zero, polygonPlane.Normal);
                                point.CopyValuesFrom(zero);
                            }
                        }
                        // The matrices are rebuilt from whichever plane won, keeping them
                        // consistent with referencePlane.
                        this.referencePlaneMatrixInvers = this.referencePlane.CreateInverseMatrix();
                        this.referencePlaneMatrix = Matrix34.Invert(this.referencePlaneMatrixInvers);
                        return true;
                    }
                }
                this.Poly.Points.Clear();
            }
            return false;
        }

        /// <summary>
        /// Delegates the ray test to the buffered clones. It returns the picked element's own
        /// RoofSurface, not the shifted clone, after tagging it with that element. Returns null on
        /// a miss.
        /// </summary>
        private CyRoofSurface PickRoofSurface(Ray ray, ref Vector3 rayIntersectionPoint)
        {
            AECRoofSurface aecroofSurface = BaseRoofShape.PickRoofSurfaceGlobal(this.globalRoofSurfaces, ray, ref rayIntersectionPoint);
            if (aecroofSurface != null)
            {
                CyRoofSurface roofSurface = aecroofSurface.RoofSurface;
                if (roofSurface != null)
                {
                    ((Poly3W)roofSurface).Tag = aecroofSurface;
                }
                return roofSurface;
            }
            return null;
        }

        /// <summary>
        /// Calls ToolPolygon's TransferPoint directly, bypassing any TransferPoint override in
        /// classes derived from this one.
        /// </summary>
        protected void ToolMulti3DTransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
        }

        public Line3List AxisList
        {
            get
            {
                return this.axisList;
            }
            set
            {
                this.axisList = value;
            }
        }

        public Line3 RefEdge
        {
            get
            {
                return this.refEdge;
            }
            set
            {
                this.refEdge = value;
            }
        }

        /// <summary>
        /// Holds the length from the most recent GetBeamMatrix call, and 0 before any call.
        /// </summary>
        public double AxisLength
        {
            get
            {
                return this.axisLenght;
            }
        }

        public string UndoTextRef
        {
            get
            {
                return this.undoText;
            }
        }

        public BFoil FoilRef
        {
            get
            {
                return this.foil;
            }
        }

        /// <summary>
        /// P1 to P3 store and return the same instances; no copy is made on get or set.
        /// </summary>
        public Vector3 P1
        {
            get
            {
                return this.point1;
            }
            set
            {
                this.point1 = value;
            }
        }

        public Vector3 P2
        {
            get
            {
                return this.point2;
            }
            set
            {
                this.point2 = value;
            }
        }

        public Vector3 P3
        {
            get
            {
                return this.point3;
            }
            set
            {
                this.point3 = value;
            }
        }

        public double CrossSectionWidth
        {
            get
            {
                return this.crossSectionSize.x;
            }
            set
            {
                this.crossSectionSize.x = value;
            }
        }

        public double CrossSectionHeight
        {
            get
            {
                return this.crossSectionSize.y;
            }
            set
            {
                this.crossSectionSize.y = value;
            }
        }

        public Vector3 TargetPoint
        {
            get
            {
                return this.targetPoint;
            }
            set
            {
                this.targetPoint = value;
            }
        }

        public ViewMan3D StartViewMan
        {
            get
            {
                return this.startViewMan;
            }
        }

        /// <summary>
        /// The setter replaces only the plane. The two plane matrices keep their old values until
        /// SetReferencePlane builds new ones.
        /// </summary>
        public PlanePN Referenceplane
        {
            get
            {
                return this.referencePlane;
            }
            set
            {
                this.referencePlane = value;
            }
        }

        /// <summary>
        /// Null whenever the current cursor is not a CursorMulti3D, for instance if a derived
        /// CreateCursor sets another type.
        /// </summary>
        public CursorMulti3D MultiCursor3D
        {
            get
            {
                return this.cursor as CursorMulti3D;
            }
        }

        public Matrix34 ReferenceplaneMatrix
        {
            get
            {
                return this.referencePlaneMatrix;
            }
        }

        public Matrix34 ReferenceplaneMatrixInvers
        {
            get
            {
                return this.referencePlaneMatrixInvers;
            }
        }

        /// <summary>
        /// A list of Type objects checked by IsElementTypOK. Setting null accepts all types.
        /// </summary>
        public ArrayList Typelist
        {
            get
            {
                return this.typeList;
            }
            set
            {
                this.typeList = value;
            }
        }

        /// <summary>
        /// Setting this replaces the buffer CreateRoofSufaceBuffer would build. Picking and
        /// SetReferencePlane then use whatever list is assigned.
        /// </summary>
        public List<CyRoofSurface> GlobalRoofSurfaces
        {
            get
            {
                return this.globalRoofSurfaces;
            }
            set
            {
                this.globalRoofSurfaces = value;
            }
        }

        /// <summary>
        /// The surface from the last pick or snapped roof element. It can be null after a miss.
        /// </summary>
        public CyRoofSurface CurrRoofSurface
        {
            get
            {
                return this.currRoofSurface;
            }
        }

        public Color CursorLineColor
        {
            get
            {
                return this.cursorLineColor;
            }
            set
            {
                this.cursorLineColor = value;
            }
        }

        public int CursorLineWidth
        {
            get
            {
                return this.cursorLineWidth;
            }
            set
            {
                this.cursorLineWidth = value;
            }
        }
    }
}
