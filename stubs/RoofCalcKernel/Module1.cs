// Stand-in for the native roof-calculation kernel behind Brivelin.CyRoof.CyRoofStyle (the global
// Module1 functions of the original mixed-mode module, whose source is not available). A net holds
// the sections (a base line in plan with its crease profiles) and, once computed, the roof
// surfaces. Each crease is a plane through its line that rises inward at its pitch; the roof is the
// lower envelope of these planes over the outline (the base lines moved out by the eaves overhang),
// which for a convex outline is the straight-skeleton roof: hips, ridges and mansard creases come
// out where the planes meet. A verge (vertical crease) closes the roof with a vertical gable
// surface, up to the creases over it (a half-hip). A dormer (sections with a dormer index: front
// and sides, open at the back) is computed the same way within the roof's outline and kept above
// the roof surface under its front, which gets a hole where the dormer's walls stand. What it
// cannot compute it refuses (dc returns false): outlines that are not closed and convex, openings,
// curve points, eaves drag points above a section's first crease, cheeks on a roof's own sections,
// and section profiles that grow steeper inward. The eaves drag points of a roof section's first
// crease (a verge: polygons beyond its eave line) widen the surface of that crease there, on its
// own plane. A crease's roof holes (plan polygons) are cut into its surfaces where they lie over
// them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RoofCalc;

public static unsafe class Module1
{
    private const int EDGE_Nothing = 0, EDGE_Eaves = 1, EDGE_Ridge = 2, EDGE_HalfRidge = 3, EDGE_Verge = 4,
        EDGE_Crease = 5, EDGE_Angle = 6, EDGE_Hole = 11;

    // Largest gap between the end of one base line and the start of the next.
    private const double CloseGap = 1E-03;

    private class Section
    {
        public double X1, Y1, X2, Y2;
        public bool Refused;
        /// <summary>The dormer the section belongs to (its index on the roof), 0 for the roof's own.</summary>
        public int Dormer;
        public List<WAPI_PROFILE> Profiles = new List<WAPI_PROFILE>();
        /// <summary>The eaves drag points: along the base line from its start, outward from it.</summary>
        public List<double[]> Drag = new List<double[]>();
        /// <summary>The roof holes: the crease, then the plan points.</summary>
        public List<KeyValuePair<int, List<PlanCorner>>> RoofHoles = new List<KeyValuePair<int, List<PlanCorner>>>();
    }

    private class Net
    {
        public List<Section> Sections = new List<Section>();
        public List<int[]> Owners = new List<int[]>();
        public List<List<WAPI_POINT>> Faces = new List<List<WAPI_POINT>>();
        // The dormer holes: the surface cut, the dormer's section and crease, and the corners.
        public List<KeyValuePair<int, int[]>> Holes = new List<KeyValuePair<int, int[]>>();
        public List<List<WAPI_POINT>> HolePoints = new List<List<WAPI_POINT>>();
    }

    // A corner in plan and the line its outgoing edge lies on: -1 none, 0..m-1 the outline line of
    // that section, m+k the line where plane k takes over.
    private struct PlanCorner
    {
        public double X, Y;
        public int L;
        public PlanCorner(double x, double y, int l) { X = x; Y = y; L = l; }
    }

    // z = A x + B y + C
    private struct RoofPlane
    {
        public int Sec, Crease;
        public double A, B, C;
        public double Z(double x, double y) { return A * x + B * y + C; }
    }

    private static readonly List<Net> nets = new List<Net>();

    private static double tol = 1E-05;

    private static Net NetOf(CRoofNet* net)
    {
        lock (nets) return nets[net->Handle - 1];
    }

    /// <summary>Allocates raw memory (operator new).</summary>
    public static void* Cq(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>Frees memory from Cq (operator delete).</summary>
    public static void c3(void* memory)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }

    /// <summary>Constructs an empty roof net in the memory given.</summary>
    public static CRoofNet* dO(CRoofNet* memory)
    {
        lock (nets)
        {
            nets.Add(new Net());
            memory->Handle = nets.Count;
        }
        return memory;
    }

    /// <summary>Empties the net: its sections and its computed surfaces.</summary>
    public static void dM(CRoofNet* net)
    {
        Net n = NetOf(net);
        n.Sections.Clear();
        n.Owners.Clear();
        n.Faces.Clear();
        n.Holes.Clear();
        n.HolePoints.Clear();
    }

    public static void RoofNetSetTolerance(double tolerance)
    {
        tol = tolerance;
    }

    /// <summary>Adds a section by its base line; returns its index.</summary>
    public static int RoofNetAddSection(CRoofNet* net, double x1, double y1, double x2, double y2, int dormer, int openingCount)
    {
        Net n = NetOf(net);
        n.Sections.Add(new Section { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Dormer = dormer, Refused = openingCount != 0 });
        return n.Sections.Count - 1;
    }

    /// <summary>Appends a crease profile to a section, innermost last.</summary>
    public static void RoofNetAddProfile(CRoofNet* net, int section, WAPI_PROFILE* profile)
    {
        NetOf(net).Sections[section].Profiles.Add(*profile);
    }

    /// <summary>Appends an eaves drag point to a crease of a section (only the first crease takes them).</summary>
    public static void RoofNetAddDragPoint(CRoofNet* net, int section, int crease, double x, double overhang)
    {
        Section s = NetOf(net).Sections[section];
        s.Refused |= crease != 0;
        s.Drag.Add(new[] { x, overhang });
    }

    /// <summary>Appends a point to a roof hole of a crease of a section; point 0 starts a new hole.</summary>
    public static void RoofNetAddHolePoint(CRoofNet* net, int section, int crease, int point, double x, double y)
    {
        Section s = NetOf(net).Sections[section];
        if (point == 0)
        {
            s.RoofHoles.Add(new KeyValuePair<int, List<PlanCorner>>(crease, new List<PlanCorner>()));
        }
        s.RoofHoles[s.RoofHoles.Count - 1].Value.Add(new PlanCorner(x, y, -1));
    }

    public static int RoofNetFaceCount(CRoofNet* net)
    {
        return NetOf(net).Faces.Count;
    }

    /// <summary>Gives the section and crease a surface belongs to; returns its corner count.</summary>
    public static int RoofNetFace(CRoofNet* net, int face, int* section, int* crease)
    {
        Net n = NetOf(net);
        *section = n.Owners[face][0];
        *crease = n.Owners[face][1];
        return n.Faces[face].Count;
    }

    /// <summary>The dormer holes cut into the surface: their indices in the net.</summary>
    public static int[] RoofNetFaceHoles(CRoofNet* net, int face)
    {
        Net n = NetOf(net);
        List<int> holes = new List<int>();
        for (int h = 0; h < n.Holes.Count; h++)
        {
            if (n.Holes[h].Key == face)
            {
                holes.Add(h);
            }
        }
        return holes.ToArray();
    }

    /// <summary>Gives the dormer section and crease a hole comes from; returns its corner count.</summary>
    public static int RoofNetHole(CRoofNet* net, int hole, int* section, int* crease)
    {
        Net n = NetOf(net);
        *section = n.Holes[hole].Value[0];
        *crease = n.Holes[hole].Value[1];
        return n.HolePoints[hole].Count;
    }

    public static void RoofNetHolePoint(CRoofNet* net, int hole, int point, WAPI_POINT* result)
    {
        *result = NetOf(net).HolePoints[hole][point];
    }

    public static void RoofNetFacePoint(CRoofNet* net, int face, int point, WAPI_POINT* result)
    {
        *result = NetOf(net).Faces[face][point];
    }

    /// <summary>Computes the roof surfaces of the net; false when it cannot.</summary>
    public static bool dc(CRoofNet* net)
    {
        Net n = NetOf(net);
        n.Owners.Clear();
        n.Faces.Clear();
        n.Holes.Clear();
        n.HolePoints.Clear();
        List<int> roof = new List<int>(), dormers = new List<int>();
        for (int i = 0; i < n.Sections.Count; i++)
        {
            int d = n.Sections[i].Dormer;
            if (d == 0)
            {
                roof.Add(i);
            }
            else if (!dormers.Contains(d))
            {
                dormers.Add(d);
            }
        }
        List<RoofPlane> planes;
        List<int> planeFaces;
        List<PlanCorner> outline;
        if (!Envelope(n, roof, null, null, out planes, out planeFaces, out outline))
        {
            return false;
        }
        foreach (int d in dormers)
        {
            List<int> ids = n.Sections.FindAll(s => s.Dormer == d).ConvertAll(s => n.Sections.IndexOf(s));
            if (!AddDormer(n, ids, planes, planeFaces, outline))
            {
                return false;
            }
        }
        CutRoofHoles(n, roof, planes, planeFaces);
        AddDrags(n, roof, planes, planeFaces);
        LinkNeighbours(n);
        return n.Faces.Count > 0;
    }

    // The eaves drag points of a section come as polygons, each from its first point on the eave
    // line (the least distance along it) round to the start; each one's way out from the eave
    // line and back goes into the eave edge of the section's first surface.
    private static void AddDrags(Net n, List<int> ids, List<RoofPlane> planes, List<int> planeFaces)
    {
        double side = Side(n, ids);
        for (int i = 0; i < planes.Count; i++)
        {
            Section s = n.Sections[ids[planes[i].Sec]];
            if (planes[i].Crease != 0 || s.Drag.Count == 0 || planeFaces[i] < 0)
            {
                continue;
            }
            double len = Math.Sqrt((s.X2 - s.X1) * (s.X2 - s.X1) + (s.Y2 - s.Y1) * (s.Y2 - s.Y1));
            double ux = (s.X2 - s.X1) / len, uy = (s.Y2 - s.Y1) / len, nx = -uy * side, ny = ux * side;
            double over = s.Profiles[0].Overhang, eps = 1E-04;
            // How far a plan point lies off the eave line.
            Func<double, double, double> offEave = (x, y) => Math.Abs(nx * (x - s.X1) + ny * (y - s.Y1) + over);
            List<double[]> way = new List<double[]>();
            List<double[]> poly = new List<double[]>();
            for (int k = 0; k <= s.Drag.Count; k++)
            {
                bool eave = k < s.Drag.Count && Math.Abs(s.Drag[k][1] - over) < eps;
                if (k == s.Drag.Count || (eave && poly.FindAll(p => Math.Abs(p[1] - over) < eps).Count >= 2
                    && poly.Exists(p => p[1] > over + eps)))
                {
                    // Out from the first point: on, or against, the order of the points.
                    bool back = poly.Count > 1 && Math.Abs(poly[1][1] - over) < eps;
                    for (int q = 0; q < poly.Count; q++)
                    {
                        way.Add(poly[back && q > 0 ? poly.Count - q : q]);
                    }
                    poly = new List<double[]>();
                }
                if (k < s.Drag.Count)
                {
                    poly.Add(s.Drag[k]);
                }
            }
            List<WAPI_POINT> f = n.Faces[planeFaces[i]];
            for (int a = 0; a < f.Count; a++)
            {
                WAPI_POINT pa = f[a], pb = f[(a + 1) % f.Count];
                double ta = ux * (pa.X - s.X1) + uy * (pa.Y - s.Y1), tb = ux * (pb.X - s.X1) + uy * (pb.Y - s.Y1);
                if (offEave(pa.X, pa.Y) > eps || offEave(pb.X, pb.Y) > eps)
                {
                    continue;
                }
                List<WAPI_POINT> ins = new List<WAPI_POINT>();
                foreach (double[] p in way)
                {
                    if (p[0] > Math.Min(ta, tb) - eps && p[0] < Math.Max(ta, tb) + eps)
                    {
                        double x = s.X1 + p[0] * ux - p[1] * nx, y = s.Y1 + p[0] * uy - p[1] * ny;
                        WAPI_POINT w = Point(x, y, planes[i].Z(x, y), EDGE_Eaves);
                        if (!Near(w, pa) && !Near(w, pb))
                        {
                            ins.Add(w);
                        }
                    }
                }
                if (tb < ta)
                {
                    ins.Reverse();
                }
                // A point on the eave line leads out (a verge) or along it.
                for (int q = 0; q < ins.Count; q++)
                {
                    WAPI_POINT p = ins[q];
                    bool onLine = offEave(p.X, p.Y) < eps;
                    bool nextOn = q + 1 == ins.Count || offEave(ins[q + 1].X, ins[q + 1].Y) < eps;
                    p.Type = onLine != nextOn ? EDGE_Verge : EDGE_Eaves;
                    ins[q] = p;
                }
                f.InsertRange(a + 1, ins);
                break;
            }
        }
    }

    // The roof holes of each crease cut into its surface: the part of the hole over the surface, on
    // its plane, turned as the surface.
    private static void CutRoofHoles(Net n, List<int> ids, List<RoofPlane> planes, List<int> planeFaces)
    {
        for (int i = 0; i < planes.Count; i++)
        {
            Section s = n.Sections[ids[planes[i].Sec]];
            if (planeFaces[i] < 0)
            {
                continue;
            }
            List<PlanCorner> face = n.Faces[planeFaces[i]].ConvertAll(p => new PlanCorner(p.X, p.Y, -1));
            double sgn = PlanArea(face) > 0 ? 1 : -1;
            foreach (KeyValuePair<int, List<PlanCorner>> h in s.RoofHoles)
            {
                List<PlanCorner> hole = h.Key == planes[i].Crease ? new List<PlanCorner>(h.Value) : new List<PlanCorner>();
                for (int k = 0; k < face.Count && hole.Count > 2; k++)
                {
                    PlanCorner p = face[k], q = face[(k + 1) % face.Count];
                    hole = Clip(hole, sgn * (q.Y - p.Y), -sgn * (q.X - p.X), -sgn * ((q.Y - p.Y) * p.X - (q.X - p.X) * p.Y), -1, true);
                }
                if (hole.Count < 3 || Math.Abs(PlanArea(hole)) < tol)
                {
                    continue;
                }
                if (PlanArea(hole) * sgn < 0)
                {
                    hole.Reverse();
                }
                n.Holes.Add(new KeyValuePair<int, int[]>(planeFaces[i], new[] { ids[planes[i].Sec], planes[i].Crease }));
                n.HolePoints.Add(hole.ConvertAll(p => Point(p.X, p.Y, planes[i].Z(p.X, p.Y), EDGE_Hole)));
            }
        }
    }

    // A dormer: its sections (front and sides, not closed at the back) make a roof of their own
    // within the roof's outline, kept where it stands above the roof surface under its front (the
    // parent plane); that surface gets a hole where the dormer's walls enclose it.
    private static bool AddDormer(Net n, List<int> ids, List<RoofPlane> roofPlanes, List<int> planeFaces, List<PlanCorner> outline)
    {
        Section front = n.Sections[ids[0]];
        double mx = (front.X1 + front.X2) / 2, my = (front.Y1 + front.Y2) / 2;
        int parent = 0;
        for (int j = 1; j < roofPlanes.Count; j++)
        {
            if (roofPlanes[j].Z(mx, my) < roofPlanes[parent].Z(mx, my))
            {
                parent = j;
            }
        }
        List<RoofPlane> planes;
        List<int> faces;
        List<PlanCorner> dormerOutline;
        if (!Envelope(n, ids, outline, roofPlanes[parent], out planes, out faces, out dormerOutline)
            || planeFaces[parent] < 0)
        {
            return false;
        }
        // The hole: within the base lines, where every dormer plane is above the parent plane.
        RoofPlane pp = roofPlanes[parent];
        List<PlanCorner> hole = outline;
        double side = Side(n, ids);
        foreach (int i in ids)
        {
            Section s = n.Sections[i];
            double dx = s.X2 - s.X1, dy = s.Y2 - s.Y1, len = Math.Sqrt(dx * dx + dy * dy);
            double nx = -dy / len * side, ny = dx / len * side;
            hole = Clip(hole, -nx, -ny, nx * s.X1 + ny * s.Y1, -1, true);
        }
        foreach (RoofPlane pl in planes)
        {
            hole = Clip(hole, pp.A - pl.A, pp.B - pl.B, pp.C - pl.C, -1, true);
        }
        if (hole.Count > 2 && Math.Abs(PlanArea(hole)) > tol)
        {
            int face = planeFaces[parent];
            n.Holes.Add(new KeyValuePair<int, int[]>(face, new[] { ids[planes[0].Sec], planes[0].Crease }));
            n.HolePoints.Add(hole.ConvertAll(p => Point(p.X, p.Y, pp.Z(p.X, p.Y), EDGE_Angle)));
        }
        return true;
    }

    // 1 when the sections run counter-clockwise round their inside (the inside lies left of the
    // first base line, towards the middle of all base lines), else -1.
    private static double Side(Net n, List<int> ids)
    {
        double cx = 0, cy = 0;
        foreach (int i in ids)
        {
            cx += (n.Sections[i].X1 + n.Sections[i].X2) / (2 * ids.Count);
            cy += (n.Sections[i].Y1 + n.Sections[i].Y2) / (2 * ids.Count);
        }
        Section s = n.Sections[ids[0]];
        return (s.X2 - s.X1) * (cy - s.Y1) - (s.Y2 - s.Y1) * (cx - s.X1) >= 0 ? 1 : -1;
    }

    // The lower envelope of the crease planes of the sections ids over their outline: a closed
    // outline (the roof, start null) or, for a dormer, the start outline cut by its base lines
    // and kept above the parent plane. Adds the surfaces; planeFaces gives each plane's surface.
    private static bool Envelope(Net n, List<int> ids, List<PlanCorner> start, RoofPlane? parent, out List<RoofPlane> planes,
        out List<int> planeFaces, out List<PlanCorner> outline)
    {
        planes = new List<RoofPlane>();
        planeFaces = new List<int>();
        outline = start;
        int m = ids.Count;
        if (m < (start == null ? 3 : 1))
        {
            return false;
        }
        double reach = 0, minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
        foreach (int id in ids)
        {
            Section s = n.Sections[id];
            if (s.Refused || s.Profiles.Count == 0)
            {
                return false;
            }
            reach = Math.Max(reach, Math.Abs(s.Profiles[0].Overhang));
            minX = Math.Min(minX, s.X1); maxX = Math.Max(maxX, s.X1);
            minY = Math.Min(minY, s.Y1); maxY = Math.Max(maxY, s.Y1);
        }
        double side = Side(n, ids);
        reach += 1;
        if (start == null)
        {
            outline = new List<PlanCorner>
            {
                new PlanCorner(minX - reach, minY - reach, -1), new PlanCorner(maxX + reach, minY - reach, -1),
                new PlanCorner(maxX + reach, maxY + reach, -1), new PlanCorner(minX - reach, maxY + reach, -1)
            };
        }
        else
        {
            outline = start.ConvertAll(p => new PlanCorner(p.X, p.Y, -1));
        }
        bool[] verge = new bool[m];
        for (int i = 0; i < m; i++)
        {
            Section s = n.Sections[ids[i]], t = n.Sections[ids[(i + 1) % m]];
            double dx = s.X2 - s.X1, dy = s.Y2 - s.Y1, len = Math.Sqrt(dx * dx + dy * dy);
            double tx = t.X2 - t.X1, ty = t.Y2 - t.Y1;
            // The base lines of a roof must join and turn to the inner side only.
            if (len < tol || (start == null && (Math.Abs(s.X2 - t.X1) > CloseGap || Math.Abs(s.Y2 - t.Y1) > CloseGap
                || side * (dx * ty - dy * tx) < -tol * len * Math.Sqrt(tx * tx + ty * ty))))
            {
                return false;
            }
            double nx = -dy / len * side, ny = dx / len * side;
            // Inward distance from the base line: d(x, y) = nx x + ny y - d0.
            double d0 = nx * s.X1 + ny * s.Y1, lastTan = double.MaxValue;
            for (int k = 0; k < s.Profiles.Count; k++)
            {
                WAPI_PROFILE p = s.Profiles[k];
                // A dormer's cheeks are the vertical surfaces of its side sections.
                if (p.Extras != 0 || (s.Dormer == 0 && (p.StartSide != 0 || p.EndSide != 0)))
                {
                    return false;
                }
                // A verge under pitched creases is a half-hip: they start at its top.
                if (Math.Abs(Math.Cos(p.Pitch)) < 1E-03)
                {
                    if (k != 0)
                    {
                        return false;
                    }
                    verge[i] = true;
                    continue;
                }
                double tan = Math.Tan(p.Pitch);
                if (tan < 0 || tan > lastTan + tol)
                {
                    return false;
                }
                lastTan = tan;
                // z = Height + tan * (d - Distance)
                planes.Add(new RoofPlane { Sec = i, Crease = k, A = tan * nx, B = tan * ny, C = p.Height - tan * (d0 + p.Distance) });
            }
            // The outline keeps d >= -overhang.
            outline = Clip(outline, -nx, -ny, d0 - s.Profiles[0].Overhang, i, true);
        }
        if (outline.Count < 3 || planes.Count == 0)
        {
            return false;
        }
        int first = n.Faces.Count;
        for (int i = 0; i < planes.Count; i++)
        {
            RoofPlane pl = planes[i];
            List<PlanCorner> poly = outline;
            for (int j = 0; j < planes.Count && poly.Count > 2; j++)
            {
                if (j != i)
                {
                    poly = Clip(poly, pl.A - planes[j].A, pl.B - planes[j].B, pl.C - planes[j].C, m + j, j > i);
                }
            }
            if (parent.HasValue && poly.Count > 2)
            {
                // A dormer surface ends where it runs into the roof (a valley).
                poly = Clip(poly, parent.Value.A - pl.A, parent.Value.B - pl.B, parent.Value.C - pl.C, -2, false);
            }
            planeFaces.Add(-1);
            if (poly.Count < 3 || Math.Abs(PlanArea(poly)) < tol)
            {
                continue;
            }
            List<WAPI_POINT> pts = new List<WAPI_POINT>();
            for (int k = 0; k < poly.Count; k++)
            {
                PlanCorner a = poly[k], b = poly[(k + 1) % poly.Count];
                bool flat = Math.Abs(pl.Z(a.X, a.Y) - pl.Z(b.X, b.Y)) < tol;
                int type = a.L == -2 ? EDGE_Angle : EDGE_Nothing;
                if (a.L >= m)
                {
                    type = planes[a.L - m].Sec == pl.Sec ? EDGE_Crease : flat ? EDGE_Ridge : EDGE_Angle;
                }
                else if (a.L >= 0)
                {
                    type = a.L != pl.Sec && verge[a.L] ? (flat ? EDGE_HalfRidge : EDGE_Verge) : EDGE_Eaves;
                }
                pts.Add(Point(a.X, a.Y, pl.Z(a.X, a.Y), type));
            }
            if (AddFace(n, ids[pl.Sec], pl.Crease, pts))
            {
                planeFaces[i] = n.Faces.Count - 1;
            }
        }
        int sloped = n.Faces.Count;
        for (int g = 0; g < m; g++)
        {
            int k = verge[g] ? outline.FindIndex(p => p.L == g) : -1;
            if (k >= 0)
            {
                AddGable(n, ids[g], outline[k], outline[(k + 1) % outline.Count], first, sloped);
            }
        }
        return true;
    }

    // The vertical surface on the verge line from a to b, topped by the corners of the sloped
    // surfaces that lie on it.
    private static void AddGable(Net n, int g, PlanCorner a, PlanCorner b, int first, int sloped)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y, len = Math.Sqrt(dx * dx + dy * dy);
        List<KeyValuePair<double, WAPI_POINT>> top = new List<KeyValuePair<double, WAPI_POINT>>();
        for (int f = first; f < sloped; f++)
        {
            foreach (WAPI_POINT p in n.Faces[f])
            {
                double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len;
                if (Math.Abs((p.Y - a.Y) * dx - (p.X - a.X) * dy) / len < tol && t > -tol && t < len + tol
                    && !top.Exists(e => Math.Abs(e.Key - t) < tol))
                {
                    top.Add(new KeyValuePair<double, WAPI_POINT>(t, p));
                }
            }
        }
        if (top.Count < 2)
        {
            return;
        }
        top.Sort((e1, e2) => e1.Key.CompareTo(e2.Key));
        double bottom = n.Sections[g].Profiles[0].Height;
        top.ForEach(e => bottom = Math.Min(bottom, e.Value.Z));
        List<WAPI_POINT> pts = new List<WAPI_POINT> { Point(a.X, a.Y, bottom, EDGE_Nothing), Point(b.X, b.Y, bottom, EDGE_Nothing) };
        for (int k = top.Count - 1; k >= 0; k--)
        {
            WAPI_POINT p = top[k].Value;
            int type = k == 0 ? EDGE_Nothing : Math.Abs(p.Z - top[k - 1].Value.Z) < tol ? EDGE_HalfRidge : EDGE_Verge;
            pts.Add(Point(p.X, p.Y, p.Z, type));
        }
        AddFace(n, g, 0, pts);
    }

    // Adds a surface with corners closer than the tolerance merged; the merged corner keeps the
    // edge that goes on.
    private static bool AddFace(Net n, int sec, int crease, List<WAPI_POINT> pts)
    {
        List<WAPI_POINT> res = new List<WAPI_POINT>();
        foreach (WAPI_POINT p in pts)
        {
            if (res.Count > 0 && Near(res[res.Count - 1], p))
            {
                WAPI_POINT last = res[res.Count - 1];
                last.Type = p.Type;
                res[res.Count - 1] = last;
            }
            else
            {
                res.Add(p);
            }
        }
        while (res.Count > 1 && Near(res[res.Count - 1], res[0]))
        {
            res.RemoveAt(res.Count - 1);
        }
        if (res.Count > 2)
        {
            n.Owners.Add(new[] { sec, crease });
            n.Faces.Add(res);
            return true;
        }
        return false;
    }

    // Two surfaces are neighbours along an edge that one runs from a to b and the other from b to a.
    private static void LinkNeighbours(Net n)
    {
        for (int i = 0; i < n.Faces.Count; i++)
        {
            List<WAPI_POINT> f = n.Faces[i];
            for (int k = 0; k < f.Count; k++)
            {
                WAPI_POINT a = f[k], b = f[(k + 1) % f.Count];
                for (int j = 0; j < n.Faces.Count && a.NeighbourFace < 0; j++)
                {
                    List<WAPI_POINT> g = n.Faces[j];
                    for (int l = 0; l < g.Count && j != i; l++)
                    {
                        if (Near(g[l], b) && Near(g[(l + 1) % g.Count], a))
                        {
                            a.NeighbourFace = j;
                            a.NeighbourPoint = l;
                            break;
                        }
                    }
                }
                f[k] = a;
            }
        }
    }

    // Keeps the part of the convex polygon where a x + b y + c <= 0; the new edge along the line
    // gets the label given. Coinciding planes (a = b = 0) keep all or nothing, by keepTie at c = 0.
    private static List<PlanCorner> Clip(List<PlanCorner> poly, double a, double b, double c, int label, bool keepTie)
    {
        double norm = Math.Sqrt(a * a + b * b);
        if (norm < 1E-12)
        {
            return c < -tol || (Math.Abs(c) <= tol && keepTie) ? poly : new List<PlanCorner>();
        }
        List<PlanCorner> res = new List<PlanCorner>();
        for (int k = 0; k < poly.Count; k++)
        {
            PlanCorner p = poly[k], q = poly[(k + 1) % poly.Count];
            double fp = (a * p.X + b * p.Y + c) / norm, fq = (a * q.X + b * q.Y + c) / norm;
            fp = Math.Abs(fp) < 1E-09 ? 0 : fp;
            fq = Math.Abs(fq) < 1E-09 ? 0 : fq;
            if (fp <= 0)
            {
                res.Add(new PlanCorner(p.X, p.Y, fp == 0 && fq > 0 ? label : p.L));
            }
            if ((fp < 0 && fq > 0) || (fp > 0 && fq < 0))
            {
                double s = fp / (fp - fq);
                res.Add(new PlanCorner(p.X + s * (q.X - p.X), p.Y + s * (q.Y - p.Y), fp < 0 ? label : p.L));
            }
        }
        return res;
    }

    private static double PlanArea(List<PlanCorner> poly)
    {
        double area = 0;
        for (int k = 0; k < poly.Count; k++)
        {
            PlanCorner p = poly[k], q = poly[(k + 1) % poly.Count];
            area += p.X * q.Y - q.X * p.Y;
        }
        return area / 2;
    }

    private static WAPI_POINT Point(double x, double y, double z, int type)
    {
        return new WAPI_POINT { X = x, Y = y, Z = z, Type = type, NeighbourFace = -1, NeighbourPoint = -1 };
    }

    private static bool Near(WAPI_POINT p, WAPI_POINT q)
    {
        return Math.Abs(p.X - q.X) < tol && Math.Abs(p.Y - q.Y) < tol && Math.Abs(p.Z - q.Z) < tol;
    }
}
