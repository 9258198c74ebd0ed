using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyRoof
{
    public partial class Poly3W
    {
        /// <summary>
        /// The outlines covered by the polygons, merged where they overlap or touch. The polygons
        /// lie in one plane (that of the first); null for an empty list.
        /// </summary>
        public static Poly3List Union(Poly3List polygons)
        {
            if (polygons == null || polygons.Count == 0)
            {
                return null;
            }
            PlaneFrame frame = new PlaneFrame(polygons[0]);
            Poly2List flat = new Poly2List();
            foreach (Poly3 polygon in polygons)
            {
                flat.Add(frame.ToPlane(polygon));
            }
            return frame.ToSpace(Poly2Clipper.UnifyPolygons(flat));
        }

        /// <summary>
        /// The parts of the subjects that lie inside any of the clips. All polygons lie in the
        /// plane of the first subject; null when there is no subject.
        /// </summary>
        public static Poly3List Intersection(Poly3List subjects, Poly3List clips)
        {
            if (subjects == null || subjects.Count == 0)
            {
                return null;
            }
            PlaneFrame frame = new PlaneFrame(subjects[0]);
            Poly2List pieces = new Poly2List();
            foreach (Poly3 subject in subjects)
            {
                if (clips == null)
                {
                    continue;
                }
                foreach (Poly3 clip in clips)
                {
                    foreach (Poly2 piece in Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, frame.ToPlane(subject), frame.ToPlane(clip)))
                    {
                        pieces.Add(piece);
                    }
                }
            }
            return frame.ToSpace(pieces);
        }

        /// <summary>
        /// What is left of the subject when the clips are cut out of it; the clips lie in its
        /// plane. A clip lying inside a piece leaves the piece's outline as it was: the results
        /// are outlines, without holes.
        /// </summary>
        public static Poly3List Difference(Poly3 subject, Poly3List clips)
        {
            if (subject == null)
            {
                return null;
            }
            PlaneFrame frame = new PlaneFrame(subject);
            Poly2List flatClips = new Poly2List();
            if (clips != null)
            {
                foreach (Poly3 clip in clips)
                {
                    flatClips.Add(frame.ToPlane(clip));
                }
            }
            return frame.ToSpace(Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, frame.ToPlane(subject), flatClips));
        }

        /// <summary>
        /// An orthonormal frame in the plane of a polygon: u and v span the plane, n is its normal
        /// and d the distance of the plane from the origin along n.
        /// </summary>
        private class PlaneFrame
        {
            private readonly Vector3 u, v, n;
            private readonly double d;

            public PlaneFrame(Poly3 polygon)
            {
                n = polygon.GetPolygonPlane().Normal.Normalized();
                // The in-plane axis is taken from the world axis least parallel to the normal.
                Vector3 axis = Math.Abs(n.z) < 0.9 ? new Vector3(0, 0, 1) : new Vector3(1, 0, 0);
                u = Vector3.CrossProduct(axis, n).Normalized();
                v = Vector3.CrossProduct(n, u);
                d = Vector3.DotProduct(n, polygon.Points[0]);
            }

            public Poly2 ToPlane(Poly3 polygon)
            {
                Poly2 flat = new Poly2();
                flat.Closed = true;
                foreach (Vector3 p in polygon.Points)
                {
                    flat.Points.Add(new Vector2(Vector3.DotProduct(u, p), Vector3.DotProduct(v, p)));
                }
                return flat;
            }

            /// <summary>
            /// The outlines lifted back into the plane; the clipper gives holes as clockwise
            /// contours, and these are left out.
            /// </summary>
            public Poly3List ToSpace(Poly2List polygons)
            {
                Poly3List result = new Poly3List();
                foreach (Poly2 polygon in polygons)
                {
                    if (SignedArea(polygon) < 0.0)
                    {
                        continue;
                    }
                    Poly3 lifted = new Poly3();
                    lifted.Closed = true;
                    foreach (Vector2 p in polygon.Points)
                    {
                        lifted.Points.Add(u * p.x + v * p.y + n * d);
                    }
                    result.Add(lifted);
                }
                return result;
            }

            private static double SignedArea(Poly2 polygon)
            {
                double area = 0.0;
                for (int i = 0; i < polygon.Points.Count; i++)
                {
                    Vector2 a = polygon.Points[i];
                    Vector2 b = polygon.Points[(i + 1) % polygon.Points.Count];
                    area += a.x * b.y - b.x * a.y;
                }
                return 0.5 * area;
            }
        }
    }
}
