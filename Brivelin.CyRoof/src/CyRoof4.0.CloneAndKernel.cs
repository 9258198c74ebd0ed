using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyRoof
{
    public enum eCyRoofDragPointType
    {
        Standard = 0
    }

    public partial class Poly3W
    {
        /// <summary>
        /// A copy without the points that lie within pointTolerance of the point before them or
        /// where the direction turns by less than directionTolerance; the tag is kept.
        /// </summary>
        public Poly3W DeleteAligningPoints(double pointTolerance, double directionTolerance)
        {
            Poly3W result = new Poly3W { Closed = Closed, Tag = tag };
            foreach (Vector3 p in Points)
            {
                if (result.Points.Count == 0 || result.Points[result.Points.Count - 1].GetDistanceTo(p) >= pointTolerance)
                {
                    result.Points.Add(p);
                }
            }
            while (Closed && result.Points.Count > 1 && result.Points[result.Points.Count - 1].GetDistanceTo(result.Points[0]) < pointTolerance)
            {
                result.Points.RemoveAt(result.Points.Count - 1);
            }
            result.Points.RemoveColinearPoints(Closed, directionTolerance);
            return result;
        }
    }

    public partial class CyRoofSurface
    {
        /// <summary>
        /// Gives the surface the polygon's points as its edges (its former edges are dropped).
        /// </summary>
        /// <summary>Appends the edge (its point and edge info) to the surface.</summary>
        public void Add(CyRoofEdge edge)
        {
            if (edge != null)
            {
                Points.Add(edge);
            }
        }

        public void SetCoordinates(Poly3 polygon)
        {
            Points.Clear();
            if (polygon == null)
            {
                return;
            }
            foreach (Vector3 p in polygon.Points)
            {
                Points.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo(this)));
            }
        }

        /// <summary>
        /// True for a surface (or a hole) that a dormer makes: its crease belongs to a dormer
        /// section.
        /// </summary>
        public bool IsFromDormer
        {
            get
            {
                return crease != null && crease.ParentSection is CyDormerSection;
            }
        }

        /// <summary>
        /// Cuts the hole (a chimney, a window) into the surface; the hole knows the surface it lies
        /// in.
        /// </summary>
        public void AddHole(CyRoofSurface hole)
        {
            if (holes == null)
            {
                holes = new Poly3List();
            }
            hole.holeParent = this;
            holes.Add(hole);
        }

        /// <summary>
        /// The first edge of the type (a CyRoofEdgeInfo type id), or null.
        /// </summary>
        public CyRoofEdge FindEdge(int type)
        {
            foreach (Vector3 p in Points)
            {
                CyRoofEdge edge = p as CyRoofEdge;
                if (edge != null && edge.Info != null && edge.Info.TypeID == type)
                {
                    return edge;
                }
            }
            return null;
        }

        /// <summary>
        /// The first edge of the type on which the point lies, or null.
        /// </summary>
        public CyRoofEdge FindEdge(int type, Vector3 point, double tolerance)
        {
            return FindEdge(null, type, true, point, tolerance);
        }

        /// <summary>
        /// The edge other than the given one on which the point lies (the edge that meets it
        /// there), or null.
        /// </summary>
        public CyRoofEdge FindEdge(CyRoofEdge other, Vector3 point, double tolerance)
        {
            return FindEdge(other, 0, false, point, tolerance);
        }

        /// <summary>
        /// The edge of the type, other than the given one, on which the point lies, or null.
        /// </summary>
        public CyRoofEdge FindEdge(CyRoofEdge other, int type, Vector3 point, double tolerance)
        {
            return FindEdge(other, type, true, point, tolerance);
        }

        /// <summary>
        /// The edge on which the point lies and which does not run along the direction (the edge a
        /// line in that direction ends on), or null.
        /// </summary>
        public CyRoofEdge FindEdge(Vector3 point, Vector3 direction, double tolerance)
        {
            foreach (Vector3 p in Points)
            {
                CyRoofEdge edge = p as CyRoofEdge;
                if (edge == null || !edge.Contains(point, tolerance))
                {
                    continue;
                }
                Vector3 p2 = edge.P2;
                if (p2 != null && direction != null)
                {
                    Vector3 cross = Vector3.CrossProduct(p2 - edge, direction);
                    if (Vector3.DotProduct(cross, cross) <= tolerance * tolerance * Vector3.DotProduct(direction, direction) * Vector3.DotProduct(p2 - edge, p2 - edge))
                    {
                        continue;
                    }
                }
                return edge;
            }
            return null;
        }

        private CyRoofEdge FindEdge(CyRoofEdge other, int type, bool checkType, Vector3 point, double tolerance)
        {
            foreach (Vector3 p in Points)
            {
                CyRoofEdge edge = p as CyRoofEdge;
                if (edge == null || ReferenceEquals(edge, other))
                {
                    continue;
                }
                if (checkType && (edge.Info == null || edge.Info.TypeID != type))
                {
                    continue;
                }
                if (edge.Contains(point, tolerance))
                {
                    return edge;
                }
            }
            return null;
        }

        /// <summary>
        /// A copy with its own edges; edge types are kept, and each edge's cross reference is the
        /// edge it was copied from (the trimmers laid on a copy in a crease's frame are cut at the
        /// roof's own edge); links to neighbours and the crease are not.
        /// </summary>
        public override object Clone()
        {
            CyRoofSurface copy = new CyRoofSurface { externalIndex = externalIndex, rungIndex = rungIndex, Closed = Closed, Tag = Tag };
            foreach (Vector3 p in Points)
            {
                CyRoofEdge edge = p as CyRoofEdge;
                copy.Points.Add(edge != null && edge.Info != null
                    ? new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo(copy, edge.Info.TypeID) { CrossReference = edge })
                    : new Vector3(p));
            }
            return copy;
        }
    }

    public partial class CyRoofEdge
    {
        public CyRoofEdgeInfo Info
        {
            get
            {
                return Tag as CyRoofEdgeInfo;
            }
        }

        /// <summary>
        /// The edge after this one on its surface (the surface is closed, so the last edge is
        /// followed by the first); null for an edge of no surface.
        /// </summary>
        public CyRoofEdge NextEdge
        {
            get
            {
                return NeighbourOnSurface(1);
            }
        }

        /// <summary>
        /// The edge before this one on its surface.
        /// </summary>
        public CyRoofEdge PrevEdge
        {
            get
            {
                return NeighbourOnSurface(-1);
            }
        }

        /// <summary>
        /// The end point of the edge: the start point (the edge itself) of the next edge.
        /// </summary>
        public Vector3 P2
        {
            get
            {
                CyRoofEdge next = NextEdge;
                return next != null ? (Vector3)next : null;
            }
        }

        private CyRoofEdge NeighbourOnSurface(int step)
        {
            CyRoofSurface surface = Info != null ? Info.ParentSurface : null;
            if (surface == null)
            {
                return null;
            }
            int count = surface.Points.Count;
            for (int i = 0; i < count; i++)
            {
                if (ReferenceEquals(surface.Points[i], this))
                {
                    return surface.Points[(i + step + count) % count] as CyRoofEdge;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the point lies on the edge (between its start and end point) within tolerance.
        /// </summary>
        internal bool Contains(Vector3 point, double tolerance)
        {
            Vector3 p2 = P2;
            if (p2 == null)
            {
                return this.GetDistanceTo(point) <= tolerance;
            }
            Vector3 dir = p2 - this;
            double lengthSq = Vector3.DotProduct(dir, dir);
            double t = lengthSq > 0.0 ? Vector3.DotProduct(point - this, dir) / lengthSq : 0.0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            Vector3 nearest = (Vector3)this + dir * t;
            return nearest.GetDistanceTo(point) <= tolerance;
        }
    }

    public partial class CyRoofCreaseBase
    {
        /// <summary>
        /// The crease's rafter line in the section's profile (x inward from the base line, y the
        /// height): from where the crease starts, up at its pitch.
        /// </summary>
        public Line2 GetRafterLine()
        {
            Vector2 start = Pos;
            return new Line2(start, new Vector2(start.x + Math.Cos(Pitch), start.y + Math.Sin(Pitch)));
        }

        /// <summary>Takes the surface off the crease.</summary>
        public void RemoveSurface(CyRoofSurface surface)
        {
            if (mRoofSurfaces != null)
            {
                mRoofSurfaces.Remove(surface);
            }
        }

        /// <summary>
        /// The frame of the crease's roof plane: the origin where the crease starts (at its inward
        /// distance from the section's base line and at its height), x along the base line, y up
        /// the slope and z the upward normal of the plane. The side the roof rises to is the left
        /// of the base line unless a surface of the crease rises to the other side.
        /// </summary>
        public Matrix34 ComputeMatrix()
        {
            double dx = 1.0, dy = 0.0, x0 = 0.0, y0 = 0.0;
            Line2 line = mParentSection != null ? mParentSection.BaseLine : null;
            if (line != null)
            {
                dx = line.p2.x - line.p1.x;
                dy = line.p2.y - line.p1.y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                if (length > 0.0)
                {
                    dx /= length;
                    dy /= length;
                }
                x0 = line.p1.x;
                y0 = line.p1.y;
            }
            double nx = -dy, ny = dx;
            if (mRoofSurfaces != null)
            {
                foreach (object item in mRoofSurfaces)
                {
                    Poly3 surface = item as Poly3;
                    Plane plane = surface != null && surface.Points.Count > 2 ? surface.GetPolygonPlane() : null;
                    if (plane == null)
                    {
                        continue;
                    }
                    Vector3 normal = plane.Normal;
                    double side = normal.z < 0.0 ? -1.0 : 1.0;
                    // The upward normal of a plane rising inward leans outward.
                    if (side * (normal.x * nx + normal.y * ny) > 1E-09)
                    {
                        nx = -nx;
                        ny = -ny;
                    }
                    break;
                }
            }
            double cos = Math.Cos(mPitch), sin = Math.Sin(mPitch);
            Vector3 xAxis = new Vector3(dx, dy, 0.0);
            Vector3 yAxis = new Vector3(nx * cos, ny * cos, sin);
            Vector3 zAxis = Vector3.CrossProduct(xAxis, yAxis);
            if (zAxis.z < 0.0)
            {
                xAxis = -xAxis;
                zAxis = -zAxis;
            }
            double distance = mPos != null ? mPos.x : 0.0;
            double height = mPos != null ? mPos.y : 0.0;
            return new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, zAxis.x, zAxis.y, zAxis.z,
                x0 + nx * distance, y0 + ny * distance, height);
        }

        /// <summary>
        /// A crease of the same kind with the values CopyValues copies and the kind's own fields;
        /// it has no surfaces and no parent section yet.
        /// </summary>
        public virtual CyRoofCreaseBase Clone()
        {
            CyRoofCreaseBase crease = (CyRoofCreaseBase)MemberwiseClone();
            crease.mRoofSurfaces = new ArrayList();
            crease.mRoofHoles = new ArrayList();
            crease.mExternSurfaces = null;
            crease.mCurvePoints = null;
            crease.mSweepVector = null;
            crease.mEavesDragPoints = null;
            crease.mParentSection = null;
            CopyValues(crease, this);
            return crease;
        }

        /// <summary>
        /// Writes the crease into the kernel's profile (a RoofCalc.WAPI_PROFILE).
        /// </summary>
        public virtual unsafe void CopyValuesToCPP(void* pWAPI_PROFILE_ptr)
        {
            RoofCalc.WAPI_PROFILE* profile = (RoofCalc.WAPI_PROFILE*)pWAPI_PROFILE_ptr;
            profile->Pitch = mPitch;
            profile->Distance = mPos.x;
            profile->Height = mPos.y;
            profile->Overhang = mOverhang;
            profile->Width = mWith;
            profile->ExternalIndex = mExternalIndex;
            profile->Manual = mManuel ? 1 : 0;
            profile->WingSupported = mWingSupported ? 1 : 0;
            profile->DormerWing = IsDormerWing ? 1 : 0;
            profile->Extras = mCurvePoints != null ? mCurvePoints.Count : 0;
            profile->StartSide = 0;
            profile->EndSide = 0;
        }
    }

    public partial class CyRoofCrease
    {
        public override CyRoofCreaseBase Clone()
        {
            CyRoofCrease crease = new CyRoofCrease();
            CopyRoofCreaseValues(crease, this);
            return crease;
        }
    }

    public partial class CyRoofSection
    {
        /// <summary>
        /// A section on the base line (its plan projection), with empty crease and opening lists.
        /// </summary>
        public CyRoofSection(Line3 line)
            : this()
        {
            baseLine = new Line2(line.p1.x, line.p1.y, line.p2.x, line.p2.y);
            roofCreases = new ArrayList();
            roofOpenings = new ArrayList();
        }

        /// <summary>
        /// A copy of the section with cloned creases and openings; a dormer section sits on
        /// dormerParent.
        /// </summary>
        internal CyRoofSection CloneSection(CyRoofSection dormerParent)
        {
            Line3 line = new Line3(baseLine.p1.x, baseLine.p1.y, 0, baseLine.p2.x, baseLine.p2.y, 0);
            CyDormerSection dormer = this as CyDormerSection;
            CyRoofSection copy = dormer != null ? new CyDormerSection(line, dormerParent, dormer.DormerIndex) : new CyRoofSection(line);
            copy.mWallThickness = mWallThickness;
            copy.mRefObject = mRefObject;
            copy.CopyValue(this);
            return copy;
        }
    }

    public partial class CyRoofStyle
    {
        public unsafe CyRoofStyle()
        {
            sections = new ArrayList();
            RoofCalc.CRoofNet* memory = (RoofCalc.CRoofNet*)Module1.Cq(4u);
            roofNet = memory != null ? Module1.dO(memory) : null;
        }

        /// <summary>
        /// A layer of the roof (its cladding, a second roof below it): a copy of the roof whose
        /// creases named in the distances (CyRoofLayerDistance) lie that far from the roof's planes,
        /// measured square to them (below the roof for a negative distance); a crease with
        /// projectionZero, a verge or a crease not named stays in the roof's plane. The layer is
        /// computed by the kernel; null when it refuses it.
        /// </summary>
        public static CyRoofStyle CreateLayer(CyRoofStyle roof, ArrayList distances, CyRoofLayerProperties layerProperties)
        {
            if (roof == null)
            {
                return null;
            }
            CyRoofStyle layer = roof.Clone();
            for (int i = 0; i < roof.GetSectionCount(); i++)
            {
                CyRoofSection section = roof.GetSection(i);
                CyRoofSection layerSection = layer.GetSection(i);
                for (int j = 0; j < section.GetCreaseCount(); j++)
                {
                    CyRoofCreaseBase crease = section.GetCrease(j);
                    CyRoofCreaseBase layerCrease = layerSection.GetCrease(j);
                    foreach (object item in distances)
                    {
                        CyRoofLayerDistance layerDistance = item as CyRoofLayerDistance;
                        if (layerDistance == null || !ReferenceEquals(layerDistance.creaseReference, crease))
                        {
                            continue;
                        }
                        if (!layerDistance.projectionZero && !crease.IsVerge)
                        {
                            Vector2 pos = layerCrease.Pos;
                            pos.y += layerDistance.distance / Math.Cos(crease.Pitch);
                            layerCrease.Pos = pos;
                        }
                        break;
                    }
                }
            }
            return layer.ComputeRoof() ? layer : null;
        }

        /// <summary>
        /// A new style with copies of the sections and creases (no computed surfaces); dormer
        /// sections and opposite sections point into the copy.
        /// </summary>
        public CyRoofStyle Clone()
        {
            CyRoofStyle copy = new CyRoofStyle { baseObjectReference = baseObjectReference };
            Dictionary<CyRoofSection, CyRoofSection> map = new Dictionary<CyRoofSection, CyRoofSection>();
            foreach (CyRoofSection section in sections)
            {
                CyRoofSection parent = section.ParentSection;
                CyRoofSection clone = section.CloneSection(parent != null && map.ContainsKey(parent) ? map[parent] : parent);
                map[section] = clone;
                copy.AddSection(clone);
            }
            foreach (CyRoofSection section in sections)
            {
                if (section.Opposide != null)
                {
                    map[section].Opposide = map.ContainsKey(section.Opposide) ? map[section.Opposide] : section.Opposide;
                }
            }
            return copy;
        }

        /// <summary>
        /// Sets the tolerance of the roof kernel.
        /// </summary>
        private static void SetKernelTolerance(double tolerance)
        {
            Module1.RoofNetSetTolerance(tolerance);
        }

        /// <summary>
        /// Fills the net anew with the sections of the style: per section its base line and its
        /// creases in order, each with its eaves drag points and roof holes. A null net is left alone.
        /// </summary>
        private static unsafe void FillRoofNet(CyRoofStyle style, RoofCalc.CRoofNet* net)
        {
            if (net == null)
            {
                return;
            }
            Module1.dM(net);
            for (int i = 0; i < style.GetSectionCount(); i++)
            {
                CyRoofSection section = style.GetSection(i);
                Line2 line = section.BaseLine ?? new Line2();
                int index = Module1.RoofNetAddSection(net, line.p1.x, line.p1.y, line.p2.x, line.p2.y,
                    section.IsDormer ? ((CyDormerSection)section).DormerIndex : 0,
                    section.Openings != null ? section.Openings.Count : 0);
                for (int j = 0; j < section.GetCreaseCount(); j++)
                {
                    RoofCalc.WAPI_PROFILE profile = new RoofCalc.WAPI_PROFILE();
                    section.GetCrease(j).CopyValuesToCPP(&profile);
                    Module1.RoofNetAddProfile(net, index, &profile);
                    Brivelin.CyMath.Collections.Vector3List drag = section.GetCrease(j).EavesDragPoints;
                    for (int k = 0; drag != null && k < drag.Count; k++)
                    {
                        Module1.RoofNetAddDragPoint(net, index, j, drag[k].x, drag[k].y);
                    }
                    foreach (Brivelin.CyMath.Geo2D.Poly2 hole in section.GetCrease(j).RoofHoles)
                    {
                        for (int k = 0; k < hole.Points.Count; k++)
                        {
                            Module1.RoofNetAddHolePoint(net, index, j, k, hole.Points[k].x, hole.Points[k].y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the computed surfaces back: each goes to its crease (as an extern surface when
        /// asExtern is set) in place of the earlier ones, its edges carry the edge types and
        /// neighbours, and Min/Max bound them all.
        /// </summary>
        private static unsafe void ReadRoofNetSurfaces(CyRoofStyle style, RoofCalc.CRoofNet* net, bool asExtern)
        {
            foreach (CyRoofSection section in style.sections)
            {
                foreach (CyRoofCreaseBase crease in section.RoofCreases)
                {
                    ArrayList old = asExtern ? crease.ExternSurfaces : crease.Surfaces;
                    if (old != null)
                    {
                        old.Clear();
                    }
                }
            }
            int count = Module1.RoofNetFaceCount(net);
            CyRoofSurface[] surfaces = new CyRoofSurface[count];
            RoofCalc.WAPI_POINT[][] points = new RoofCalc.WAPI_POINT[count][];
            Vector3 min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            Vector3 max = new Vector3(double.MinValue, double.MinValue, double.MinValue);
            for (int f = 0; f < count; f++)
            {
                int sectionIndex, creaseIndex;
                int pointCount = Module1.RoofNetFace(net, f, &sectionIndex, &creaseIndex);
                CyRoofSurface surface = new CyRoofSurface { Closed = true };
                points[f] = new RoofCalc.WAPI_POINT[pointCount];
                for (int k = 0; k < pointCount; k++)
                {
                    RoofCalc.WAPI_POINT p;
                    Module1.RoofNetFacePoint(net, f, k, &p);
                    points[f][k] = p;
                    surface.Points.Add(new CyRoofEdge(p.X, p.Y, p.Z, new CyRoofEdgeInfo(surface, p.Type)));
                    min = new Vector3(Math.Min(min.x, p.X), Math.Min(min.y, p.Y), Math.Min(min.z, p.Z));
                    max = new Vector3(Math.Max(max.x, p.X), Math.Max(max.y, p.Y), Math.Max(max.z, p.Z));
                }
                CyRoofCreaseBase owner = style.GetSection(sectionIndex).GetCrease(creaseIndex);
                if (asExtern)
                {
                    owner.AddExternSurface(surface);
                }
                else
                {
                    owner.AddSurface(surface);
                }
                surfaces[f] = surface;
                foreach (int h in Module1.RoofNetFaceHoles(net, f))
                {
                    int holeSection, holeCrease;
                    CyRoofSurface hole = new CyRoofSurface { Closed = true };
                    for (int k = Module1.RoofNetHole(net, h, &holeSection, &holeCrease) - 1; k >= 0; k--)
                    {
                        RoofCalc.WAPI_POINT p;
                        Module1.RoofNetHolePoint(net, h, k, &p);
                        hole.Points.Add(new CyRoofEdge(p.X, p.Y, p.Z, new CyRoofEdgeInfo(hole, p.Type)));
                    }
                    hole.Crease = style.GetSection(holeSection).GetCrease(holeCrease);
                    surface.AddHole(hole);
                }
            }
            for (int f = 0; f < count; f++)
            {
                for (int k = 0; k < points[f].Length; k++)
                {
                    if (points[f][k].NeighbourFace >= 0)
                    {
                        CyRoofSurface neighbour = surfaces[points[f][k].NeighbourFace];
                        CyRoofEdgeInfo info = ((CyRoofEdge)surfaces[f].Points[k]).Info;
                        info.NeighbourSurface = neighbour;
                        info.NeighbourEdge = (CyRoofEdge)neighbour.Points[points[f][k].NeighbourPoint];
                    }
                }
            }
            if (count > 0)
            {
                style.min = min;
                style.max = max;
            }
        }
    }

    public partial class CySplineInterPara3
    {
        /// <summary>
        /// cntPoints points at even steps along the parametric cubic spline through points, the
        /// parameter being the chord length; with useEnds the curve leaves in the direction of
        /// left and arrives in the direction of right, otherwise its ends are free (natural).
        /// Fewer than two distinct points or fewer than two wanted give the distinct points.
        /// </summary>
        private static Vector2List Interpolate(int useEnds, Vector2 left, Vector2 right, int cntPoints, Vector2List points)
        {
            List<Vector2> p = new List<Vector2>();
            foreach (Vector2 v in points)
            {
                if (p.Count == 0 || p[p.Count - 1].GetDistanceTo(v) > 1E-09)
                {
                    p.Add(v);
                }
            }
            Vector2List result = new Vector2List();
            int n = p.Count;
            if (n < 2 || cntPoints < 2)
            {
                p.ForEach(v => result.Add(new Vector2(v)));
                return result;
            }
            double[] t = new double[n];
            for (int i = 1; i < n; i++)
            {
                t[i] = t[i - 1] + p[i].GetDistanceTo(p[i - 1]);
            }
            // Tangents m from the tridiagonal system lower*m[i-1] + diag*m[i] + upper*m[i+1] = rhs.
            double[] lower = new double[n], diag = new double[n], upper = new double[n];
            Vector2[] rhs = new Vector2[n];
            for (int i = 0; i < n; i++)
            {
                if (i > 0 && i < n - 1)
                {
                    double h0 = t[i] - t[i - 1], h1 = t[i + 1] - t[i];
                    lower[i] = h1;
                    diag[i] = 2 * (h0 + h1);
                    upper[i] = h0;
                    rhs[i] = ((p[i] - p[i - 1]) * (3 * h1 / h0)) + ((p[i + 1] - p[i]) * (3 * h0 / h1));
                }
                else if (useEnds != 0)
                {
                    diag[i] = 1;
                    rhs[i] = (i == 0 ? left : right).Normalized();
                }
                else
                {
                    int a = i == 0 ? 0 : n - 2;
                    diag[i] = 2;
                    if (i == 0) upper[i] = 1; else lower[i] = 1;
                    rhs[i] = (p[a + 1] - p[a]) * (3 / (t[a + 1] - t[a]));
                }
            }
            for (int i = 1; i < n; i++)
            {
                double w = lower[i] / diag[i - 1];
                diag[i] -= w * upper[i - 1];
                rhs[i] = rhs[i] - rhs[i - 1] * w;
            }
            Vector2[] m = new Vector2[n];
            m[n - 1] = rhs[n - 1] / diag[n - 1];
            for (int i = n - 2; i >= 0; i--)
            {
                m[i] = (rhs[i] - m[i + 1] * upper[i]) / diag[i];
            }
            for (int s = 0, seg = 0; s < cntPoints; s++)
            {
                double u = t[n - 1] * s / (cntPoints - 1);
                while (seg < n - 2 && u > t[seg + 1])
                {
                    seg++;
                }
                double h = t[seg + 1] - t[seg], x = (u - t[seg]) / h, x2 = x * x, x3 = x2 * x;
                result.Add(p[seg] * (2 * x3 - 3 * x2 + 1) + m[seg] * ((x3 - 2 * x2 + x) * h)
                    + p[seg + 1] * (-2 * x3 + 3 * x2) + m[seg + 1] * ((x3 - x2) * h));
            }
            return result;
        }
    }
}
