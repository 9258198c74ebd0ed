using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// Splits planar polygons, holes included, into triangles (ear clipping in the polygon's plane).
    /// The triangles turn like the outer contour and hold copies of its points.
    /// </summary>
    public sealed class Tesselator
    {
        private Tesselator()
        {
        }

        public static Triangle3List Tesselate(Poly3 poly)
        {
            return poly == null ? null : Tesselate(new Poly3Ex(poly));
        }

        /// <summary>
        /// The triangles of the polygon; the contours after the first are holes. Null for null, an
        /// empty list for an outline of fewer than three points.
        /// </summary>
        public static Triangle3List Tesselate(Poly3Ex poly)
        {
            if (poly == null)
            {
                return null;
            }
            Triangle3List result = new Triangle3List();
            if (poly.ContourCount == 0 || poly.Contours[0].PointCount < 3)
            {
                return result;
            }

            // Every point is kept in 3D (for the triangles) and in the plane's x-y frame (for the tests).
            Matrix4 toXY = poly.GetPolygonPlane().CreateInverseMatrix();
            List<Vector3> p3 = new List<Vector3>();
            List<double[]> p2 = new List<double[]>();
            List<List<int>> rings = new List<List<int>>();
            foreach (Poly3 contour in poly.Contours)
            {
                List<int> ring = new List<int>();
                foreach (Vector3 p in contour.Points)
                {
                    Vector3 v = new Vector3(p);
                    v.Transform(toXY);
                    ring.Add(p3.Count);
                    p3.Add(p);
                    p2.Add(new double[] { v.x, v.y });
                }
                // The outline runs counter-clockwise, the holes clockwise.
                if (ring.Count >= 3 && (SignedArea(p2, ring) > 0) != (rings.Count == 0))
                {
                    ring.Reverse();
                }
                if (ring.Count >= 3 || rings.Count == 0)
                {
                    rings.Add(ring);
                }
            }

            List<int> outline = rings[0];
            // Holes are joined to the outline by a bridge from their rightmost point, rightmost hole first.
            List<List<int>> holes = rings.GetRange(1, rings.Count - 1);
            holes.Sort((a, b) => MaxX(p2, b).CompareTo(MaxX(p2, a)));
            foreach (List<int> hole in holes)
            {
                int m = 0;
                for (int i = 1; i < hole.Count; i++)
                {
                    if (p2[hole[i]][0] > p2[hole[m]][0]) m = i;
                }
                int bridge = FindBridge(p2, outline, holes, p2[hole[m]]);
                if (bridge < 0) continue;
                List<int> joined = new List<int>();
                for (int i = 0; i <= hole.Count; i++)
                {
                    joined.Add(hole[(m + i) % hole.Count]);
                }
                joined.Add(outline[bridge]);
                outline.InsertRange(bridge + 1, joined);
            }

            ClipEars(p2, outline, (a, b, c) => result.Add(new Triangle3(new Vector3(p3[a]), new Vector3(p3[b]), new Vector3(p3[c]))));
            return result;
        }

        private static void ClipEars(List<double[]> p, List<int> ring, Action<int, int, int> add)
        {
            int guard = 0;
            for (int i = 0; ring.Count > 3 && guard < ring.Count; i = (i + 1) % ring.Count)
            {
                int n = ring.Count;
                int a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
                double turn = Cross(p[a], p[b], p[c]);
                // A straight or doubled-back corner adds no area and is dropped; a convex one
                // without another point inside is an ear.
                bool straight = Math.Abs(turn) < Util.eps_low;
                if (straight || (turn > 0 && IsEmpty(p, ring, a, b, c)))
                {
                    if (!straight) add(a, b, c);
                    ring.RemoveAt(i);
                    // The corner before the removed one is tried next.
                    i = (i + 2 * n - 4) % (n - 1);
                    guard = 0;
                }
                else
                {
                    guard++;
                }
            }
            if (ring.Count == 3 && Math.Abs(Cross(p[ring[0]], p[ring[1]], p[ring[2]])) >= Util.eps_low)
            {
                add(ring[0], ring[1], ring[2]);
            }
        }

        /// <summary>No other ring point lies in the triangle (points at its corners do not count).</summary>
        private static bool IsEmpty(List<double[]> p, List<int> ring, int a, int b, int c)
        {
            foreach (int k in ring)
            {
                if (Same(p[k], p[a]) || Same(p[k], p[b]) || Same(p[k], p[c])) continue;
                if (Cross(p[a], p[b], p[k]) >= 0 && Cross(p[b], p[c], p[k]) >= 0 && Cross(p[c], p[a], p[k]) >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The nearest outline point that the bridge from m reaches without crossing an edge.</summary>
        private static int FindBridge(List<double[]> p, List<int> outline, List<List<int>> holes, double[] m)
        {
            int best = -1;
            double bestDist = double.MaxValue;
            for (int i = 0; i < outline.Count; i++)
            {
                double[] q = p[outline[i]];
                double d = (q[0] - m[0]) * (q[0] - m[0]) + (q[1] - m[1]) * (q[1] - m[1]);
                if (d >= bestDist || Crosses(p, outline, m, q)) continue;
                bool free = true;
                foreach (List<int> hole in holes)
                {
                    if (Crosses(p, hole, m, q)) { free = false; break; }
                }
                if (free)
                {
                    best = i;
                    bestDist = d;
                }
            }
            return best;
        }

        /// <summary>Whether segment m-q properly crosses an edge of the ring (touching ends do not count).</summary>
        private static bool Crosses(List<double[]> p, List<int> ring, double[] m, double[] q)
        {
            for (int i = 0; i < ring.Count; i++)
            {
                double[] e1 = p[ring[i]], e2 = p[ring[(i + 1) % ring.Count]];
                if (Same(e1, m) || Same(e1, q) || Same(e2, m) || Same(e2, q)) continue;
                if (Cross(m, q, e1) * Cross(m, q, e2) < 0 && Cross(e1, e2, m) * Cross(e1, e2, q) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static double Cross(double[] a, double[] b, double[] c)
        {
            return (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
        }

        private static bool Same(double[] a, double[] b)
        {
            return Math.Abs(a[0] - b[0]) < Util.eps_low && Math.Abs(a[1] - b[1]) < Util.eps_low;
        }

        private static double SignedArea(List<double[]> p, List<int> ring)
        {
            double area = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                double[] a = p[ring[i]], b = p[ring[(i + 1) % ring.Count]];
                area += a[0] * b[1] - b[0] * a[1];
            }
            return area / 2;
        }

        private static double MaxX(List<double[]> p, List<int> ring)
        {
            double max = double.MinValue;
            foreach (int k in ring) max = Math.Max(max, p[k][0]);
            return max;
        }
    }
}
