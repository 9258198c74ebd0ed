/*
 * Works out which parts of a set of 3D planar faces can be seen from above along the z axis, and
 * returns them tagged with their source face. Faces are collected by the AddFace overloads.
 * Compute then tessellates each face, sorts all triangles by their highest z, and compares the z =
 * 0 projection of each triangle with every other triangle that overlaps it. From those comparisons
 * it builds the visible pieces for each face. Finally the pieces of each face are merged in 2D and
 * projected back onto the face plane along z. Any exception during Compute yields an empty list.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyRoof;


namespace FenviVan.MelvaTix.Tools.VisualSurfaceDectetion
{
    /// <summary>
    /// Calculate visible surface
    /// </summary>
    public class VisibleSurfaceDetectionCpp
    {
        #region attributes

        /// <summary>
        /// Tolerance used both for the bounding-box overlap test and for the z comparison between
        /// planes.
        /// </summary>
        private const double EPS = 1e-6;

        /// <summary>
        /// Faces in insertion order. Compute reads them and fills in their triangles and visible
        /// pieces.
        /// </summary>
        private List<DTMFace> facesList = new List<DTMFace>();

        #endregion

        #region constructor

        public VisibleSurfaceDetectionCpp()
        {
        }
        #endregion

        #region public methods

        /// <summary>
        /// The face plane is computed from the polygon itself, and no global plane is stored.
        /// </summary>
        public void AddFace(Poly3Ex polyEx, object tag)
        {
            facesList.Add(
                new DTMFace(polyEx, polyEx.GetPolygonPlane(), null, tag)
            );
        }


        /// <summary>
        ///  Use global plane coordenates
        /// </summary>
        /// <param name="polyEx"></param>
        /// <param name="plane"></param>
        /// <param name="planeGlobal"></param>
        /// <param name="tag"></param>
        public void AddFace(Poly3Ex polyEx, Plane plane, Plane planeGlobal, object tag)
        {
            facesList.Add(
                new DTMFace(polyEx, plane, planeGlobal, tag)
                );
        }

        /// <summary>
        /// A null list is ignored. Each 2D polygon is lifted to height zCoord and added as its own
        /// face, all with the same tag.
        /// </summary>
        public void AddFace(List<Poly2Ex> poly2exList, double zCoord, object tag)
        {
            if (poly2exList == null) return;
            foreach (Poly2Ex p in poly2exList)
	        {
                 Poly3Ex pol3 = new Poly3Ex(p, zCoord);
                 AddFace(pol3, tag);
            }
        }

        /// <summary>
        /// Calcula las caras visibles
        /// </summary>
        /// <returns></returns>
        public List<VisibleSurface> Compute()
        {
            // Compute keeps no state between calls apart from what it writes into the faces. A
            // second call tessellates again, but it appends to visPoly2ExList, which already holds
            // the pieces from the first call.
            try
            {
            List<VisibleSurface> visibleSurfaceList = new List<VisibleSurface>();
            List<Triangle3Ex> triList = new List<Triangle3Ex>();
            //Calcular los triangulos 
            foreach (DTMFace face in facesList) face.Tessel();
            //Copiar y/o ampliar los triangulos de las caras
            foreach (DTMFace face in facesList)
                   foreach (Triangle3 tri in face.triList)
                       triList.Add(new Triangle3Ex(tri));
            //Ordenar la lista de triangulos por el bbox.max.z
            int count = triList.Count;
            // Shell sort with a halving gap that orders triangles by ascending MaxZ. With 8
            // triangles the gaps are 4, 2 and 1, and the final gap of 1 is a plain insertion sort.
            for (int h = count / 2; h > 0; h /= 2)
                for (int i = h; i < count; i++)
                   for (int k = i - h; k >= 0 && triList[k].MaxZ > triList[k+h].MaxZ; k -= h)
                   {
                       int l = k + h;
                       Triangle3Ex tmp = triList[k];
                       triList[k] = triList[l];
                       triList[l] = tmp;
                   }
            //
            for (int i = 0; i < count; i++)
            {
                Triangle3Ex t1 = triList[i];
                if (t1.isHidden) continue;
                Poly3List triPolyList = new Poly3List();
                Poly3List cutHolePolyList = new Poly3List();
                // Each other triangle t2 is compared with t1 only in the XY plane, because p2ex
                // holds the vertices flattened to z = 0.
                for (int j = 0; j < count; j++)
                {
                    Triangle3Ex t2 = triList[j];
                    if (t2.isHidden) continue;
                    if (i == j) continue;
                    // The cheap box test skips pairs whose projections cannot overlap, before the
                    // more costly polygon intersection runs.
                    if (!HaveBBoxIntersection(t1, t2)) continue;
                    Poly3List polList = Poly3W.Intersection(t1.TriPolyList, t2.TriPolyList);
                    if (polList == null || polList.Count <= 0) continue;

                    // If the overlap has the same area as t2's projection, t2 lies entirely inside
                    // t1 in plan. In that case the overlap is kept as a hole for t1, unless t2's
                    // plane lies above t1's plane at any overlap vertex.
                    if (Math.Abs(polList[0].Area - t2.p2ex.Area) < 1e-12
                        && !IntersectInternal(t1.ParentFace.plane, t2.ParentFace.plane, polList[0]))
                    {
                        triPolyList.Add(polList[0]);
                    }
                    // If any overlap piece has no vertex where t2's plane is above t1's plane,
                    // t2's whole projected triangle is queued to be subtracted from t1. The break
                    // means each t2 is queued at most once.
                    foreach (Poly3 pol in polList)
                    {
                        if (!IntersectInternal(t1.ParentFace.plane, t2.ParentFace.plane, pol))
                        {
                            if (Math.Abs(t2.p2ex.Area) > 1e-12)
                                cutHolePolyList.Add(t2.p2ex);
                            break;
                        }
                    }
                }
                if (cutHolePolyList.Count > 0)
                {
                    // Several cut triangles are merged first, so a single difference removes them
                    // all.
                    if (cutHolePolyList.Count > 1)
                        cutHolePolyList = Poly3W.Union(cutHolePolyList);
                    if (cutHolePolyList != null)
                        foreach (Poly3 ht in cutHolePolyList)
                        {
                            // Subtracts the merged cut polygons from t1's projected triangle. The
                            // remaining pieces are the candidates for t1's visible area.
                            Poly3List triDifPolyList = Poly3W.Difference(t1.p2ex, cutHolePolyList);
                            if (triDifPolyList != null && triDifPolyList.Count > 0)
                            {
                                if (triPolyList.Count > 0)
                                {
                                    foreach (Poly3 difPol in triDifPolyList)
                                    {
                                        if (Math.Abs(difPol.Area) > 1e-12)
                                        {
                                            //Comprobamos si el polígono difPol tiene algún hueco de los insertados en
                                            // triPolyList

                                            int count2 = 0;
                                            Poly3Ex ppp = new Poly3Ex(difPol);
                                            foreach (Poly3 triHole in triPolyList)
                                            {
                                                // A recorded hole counts as inside a piece when
                                                // intersecting the two gives back the hole's full
                                                // area, within 1e-12.
                                                Poly3List tlA = new Poly3List(); tlA.Add(difPol);
                                                Poly3List tlB = new Poly3List(); tlB.Add(triHole);
                                                Poly3List tlC = Poly3W.Intersection(tlA, tlB);
                                                if (tlC != null && tlC.Count > 0)
                                                    if (Math.Abs(tlC[0].Area - triHole.Area) < 1e-12)
                                                    {
                                                        ppp.AddHole(triHole);
                                                        count2++;
                                                    }
                                            }
                                            // Pieces without holes are stored as they are. Pieces
                                            // with holes are tessellated into triangles, and
                                            // triangles with an area of 1e-10 or less are dropped.
                                            if (count2 == 0)
                                                t1.ParentFace.visPoly2ExList.Add(ppp);
                                            else  // Si tiene algún hueco ...
                                            {
                                                //Tesselate
                                                Triangle3List visAux = Tesselator.Tesselate(ppp);
                                                if (visAux != null && visAux.Count > 0)
                                                {
                                                    foreach (Triangle3 tri in visAux)
                                                    {
                                                        // Hay casos en los que se añaden triángulos nulos, 
                                                        if (Math.Abs(tri.Area) > 1e-10)
                                                            t1.ParentFace.visPoly2ExList.Add(new Poly3Ex(tri.CreatePolygon()));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                        foreach (Poly3 difPol in triDifPolyList)
                                        {
                                            if (Math.Abs(difPol.Area) > 1e-12)
                                                t1.ParentFace.visPoly2ExList.Add(new Poly3Ex(difPol));
                                        }
                                }
                            }
                        }
                }
                else
                {
                    // Nothing is cut from t1, so its whole projected triangle is visible apart
                    // from any recorded holes. With holes, it is tessellated and tiny triangles
                    // are dropped.
                    Poly3Ex p2ex = new Poly3Ex(t1.p2ex);
                    if (triPolyList.Count > 0)
                    {
                        foreach (Poly3 p in triPolyList)
                            p2ex.AddHole(p);
                        Triangle3List triList2 = Tesselator.Tesselate(p2ex);
                            if (triList2 != null && triList2.Count > 0)
                                foreach (Triangle3 tri in triList2)
                                {
                                    if (Math.Abs(tri.Area) > 1e-10)
                                    t1.ParentFace.visPoly2ExList.Add(new Poly3Ex(tri.CreatePolygon()));
                                }
                    }
                    else t1.ParentFace.visPoly2ExList.Add(p2ex);
                }
            }

            foreach (DTMFace face in facesList)
            {
                // Faces with no visible pieces produce no VisibleSurface.
                if (face.visPoly2ExList.Count < 1) continue;
                List<Poly2Ex> p2exList = new List<Poly2Ex>();
                foreach (Poly3Ex p3ex in face.visPoly2ExList)
                    if (Math.Abs(p3ex.Contours[0].Area) > 1e-10)
                        p2exList.Add(new Poly2Ex(p3ex));

                // Merges the surviving 2D pieces of a face, so neighbouring triangles form larger
                // polygons again. Each resulting polygon is then lifted back onto the face plane.
                List<Poly2Ex> p2ExUnion = VisibleSurface.Union(p2exList);
                if (p2ExUnion != null && p2ExUnion.Count > 0)
                    foreach (Poly2Ex p2 in p2ExUnion)
                    {
                        Poly3Ex polyEx = ProjectToPlane(face.plane, p2);
                        if (polyEx != null)
                            visibleSurfaceList.Add(new VisibleSurface(face.tag, polyEx));
                    }
            }
            return visibleSurfaceList;
            }
            catch
            {
                return new List<VisibleSurface>();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// The boxes must overlap by more than EPS on both x and y, and z is ignored. Boxes that
        /// only touch count as separate: if a.box.max.x = 1 and b.box.min.x = 1, then 1 &lt; 1 +
        /// 1e-6 and the result is false.
        /// </summary>
        private bool HaveBBoxIntersection(Triangle3Ex a, Triangle3Ex b)
        {
            if (a.box.max.x < b.box.min.x + EPS) return false;
            if (a.box.max.y < b.box.min.y + EPS) return false;
            if (a.box.min.x > b.box.max.x - EPS) return false;
            if (a.box.min.y > b.box.max.y - EPS) return false;
            return true;
        }

        /// <summary>
        /// Each vertex is moved onto the plane along the vertical line through it, so x and y stay
        /// the same and only z changes.
        /// </summary>
        private static Poly3 ProjectToPlane(PlanePN plane, Poly3 poly3D)
        {
            Vector3 dir = Vector3.unitZ;
            Poly3 r = new Poly3();
            foreach (Vector3 p in poly3D.Points)
                r.Points.Add(plane.Intersection(p, p + dir));
            r.Closed = poly3D.Closed;
            return r;
        }

        private static Poly3Ex ProjectToPlane(PlanePN plane, Poly3Ex poly3DEx)
        {
            Poly3Ex r = new Poly3Ex();
            foreach (Poly3 po in poly3DEx.Contours)
            {
                Poly3 pol = new Poly3();
                foreach (Vector3 p in po.Points)
                    pol.Points.Add(plane.Intersection(p, p + Vector3.unitZ));
                pol.Closed = po.Closed;
                r.Contours.Add(pol);
            }
            return r;
        }

        /// <summary>
        /// Each 2D point is first made into a Vector3 and then dropped vertically onto the plane.
        /// Contour order and closed flags are kept.
        /// </summary>
        private static Poly3Ex ProjectToPlane(PlanePN plane, Poly2Ex poly2DEx) 
        {
            Poly3Ex r = new Poly3Ex();
            foreach (Poly2 po in poly2DEx.Contours)
            {
                Poly3 pol = new Poly3();
                foreach (Vector2 p in po.Points)
                {
                    Vector3 v = new Vector3(p);
                    v = plane.Intersection(v, v + Vector3.unitZ);
                    pol.Points.Add(v);
                }
                pol.Closed = po.Closed;
                r.Contours.Add(pol);
            }
            return r;
        }

        /// <summary>
        /// Returns true as soon as some vertex lies more than EPS above the plane, measured
        /// straight up from the point where the vertical line through it meets the plane.
        /// </summary>
        private static bool IntersectInternal(PlanePN plane, Poly3 poly)
        {
            foreach (Vector3 p in poly.Points)
            {
                Vector3 pInt = plane.Intersection(p, p + Vector3.unitZ);
                if (pInt != null && p.z > pInt.z + EPS)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lifts the overlap polygon onto planeB, then tests whether any of those lifted points is
        /// above planeA. The result is true when planeB rises more than EPS above planeA at some
        /// overlap vertex.
        /// </summary>
        private static bool IntersectInternal(PlanePN planeA, PlanePN planeB, Poly3 poly)
        {
            Poly3 p2a = ProjectToPlane(planeB, poly);
            return IntersectInternal(planeA, p2a);
        }

        #endregion

        #region nested classes

        /// <summary>
        /// Per-face working data: the border polygon and its plane, the triangles from Tessel, and
        /// the visible pieces that Compute gathers for the face.
        /// </summary>
        private class DTMFace
        {
            public object tag;
            public Poly3Ex border3D;
            public PlanePN plane;
            public Plane planeGlobal;
            public Triangle3List triList = new Triangle3List();
            public Triangle2List visTriList = new Triangle2List();
            public List<Poly3Ex> visPoly2ExList = new List<Poly3Ex>();

            public DTMFace(Poly3Ex border3D, Plane plane, Plane planeGlobal, object tag)
            {
                this.tag = tag;
                this.border3D = border3D;
                // Converts the plane to point-normal form, using Normal * D as the point.
                this.plane = new PlanePN(plane.Normal * plane.D, plane.Normal);
                this.planeGlobal = planeGlobal;
            }

            private double Distance2D(Vector3 a, Vector3 b)
            {
                double dx = b.x - a.x;
                double dy = b.y - a.y;
                return Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// Triangles with any edge shorter than 1e-5 in plan are dropped, because their XY
            /// projection is degenerate, such as on vertical faces. Each kept triangle is tagged
            /// with this face so that Triangle3Ex.ParentFace can find it again. If tessellation
            /// throws, the face contributes no triangles.
            /// </summary>
            public void Tessel()
            {
                try
                {
                    Triangle3List tessList = Tesselator.Tesselate(border3D);
                    triList = new Triangle3List();
                    foreach (Triangle3 tri in tessList)
                    {
                        if (Distance2D(tri.p1, tri.p2) < 1e-5) continue;
                        if (Distance2D(tri.p2, tri.p3) < 1e-5) continue;
                        if (Distance2D(tri.p3, tri.p1) < 1e-5) continue;
                        tri.Tag = this;
                        triList.Add(tri);
                    }
                }
                catch
                {
                    triList.Clear();
                }
            }
        }

        private class Triangle3Ex
        {
            public Triangle3 tri;
            public BBox3 box;
            public bool isHidden;
            public Poly3 p2ex;

            /// <summary>
            /// The bounding box comes from the 3D triangle, so MaxZ is the height of its highest
            /// vertex. p2ex is the same triangle flattened to z = 0 for the plan-view polygon
            /// operations.
            /// </summary>
            public Triangle3Ex(Triangle3 tri)
            {
                this.tri = tri;
                box = tri.GetBBox();
                p2ex = new Poly3();
                p2ex.Points.Add(new Vector3(tri.p1.x, tri.p1.y, 0.0));
                p2ex.Points.Add(new Vector3(tri.p2.x, tri.p2.y, 0.0));
                p2ex.Points.Add(new Vector3(tri.p3.x, tri.p3.y, 0.0));
            }

            public double MaxZ
            {
                get { return box.max.z; }
            }

            public DTMFace ParentFace
            {
                get { return tri.Tag as DTMFace; }
            }

            /// <summary>
            /// Builds a new one-element list on each access, as required by the list-based
            /// intersection call.
            /// </summary>
            public Poly3List TriPolyList
            {
                get
                {
                    Poly3List list = new Poly3List();
                    list.Add(p2ex);
                    return list;
                }
            }
        }

        #endregion

    }

}
