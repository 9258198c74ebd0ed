/*
 * Holds one snap candidate: its distance, the snapped 2D point, optional world-coordinate point,
 * line and plane, the kind of snap, and the source object and 3D scene node it came from, with the
 * index of the hit triangle. The comparison operators and CompareTo rank candidates by distance
 * alone, so sorting a list of them puts the nearest first. For a 3D hit, GetSnapFace3D calls
 * GetSnapTriangles3D to gather the faces of the node's display list that lie in SnapPlane and
 * merges them into one polygon, so SnapPlane must be set beforehand.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Represents information about a snap implementation.
    /// </summary>
    public class SnapData : IComparable
    {
        /// <summary>
        /// ExPoint and Intersection share one underlying value, as do Edge and Line, so comparisons
        /// cannot tell these aliases apart.
        /// </summary>
        public enum SnapType    { Point, Line, Intersection, Plane, ExPoint = Intersection,
 // Names of the roof elements (026 MelvaTix)
 Edge = Line }

        private double
            distance;
        private Vector2
            snapPoint;
        private Vector3
            snapPointWC;
        private Line2
            snapLine;
        private Line3
            snapLineWC;
        private Plane
            snapPlane;
        private SnapType
            snapType;
        private Brivelin.CyCore.V2D.V2DObject
            snapObject;
        private Brivelin.CyVisu.Public.ISceneNode
            snapObject3D;
        /// <summary>
        /// Index of the hit face in SnapObject3D's display list; it stays 0 unless set.
        /// </summary>
        private int
            snapObject3DTriangleID;

        /// <summary>
        /// Only the type, distance and a new Vector2 built from snapPoint are set here; SnapPlane,
        /// the world-coordinate values and both source objects start as null.
        /// </summary>
        public SnapData(double distance, Vector2 snapPoint, SnapType snapType)
        {
            this.snapType = snapType;
            this.distance = distance;
            this.snapPoint = new Vector2(snapPoint);
            this.snapPointWC = null;
            this.snapLine = null;
            this.snapLineWC = null;
            this.snapObject = null;
            this.snapObject3D = null;
        }

        public SnapType         Type                { get { return snapType; } set { snapType = value; } }
        public double           Distance            { get { return distance; } set { distance = value; } }
        public Vector2          SnapPoint
        {
            get { return snapPoint; }
            // This and the other geometric setters ignore null, so once a value is set it cannot
            // be cleared through the property.
            set { if (value != null) { snapPoint = value; } }
        }
        public Vector3          SnapPointWC
        {
            get { return snapPointWC; }
            set { if (value != null) { snapPointWC = value; } }
        }
        public Line2            SnapLine
        {
            get { return snapLine; }
            set { if (value != null) { snapLine = value; } }
        }
        public Line3            SnapLineWC
        {
            get { return snapLineWC; }
            // The cast to object makes this a plain reference test that bypasses any == operator
            // Line3 may define.
            set { if ((object)value != null) { snapLineWC = value; } }
        }
        public Plane            SnapPlane
        {
            get { return snapPlane; }
            set { if (value != null) { snapPlane = value; } }
        }

        public Brivelin.CyCore.V2D.V2DObject                     SnapObject              { get { return snapObject; } set { snapObject = value; } }
        public Brivelin.CyVisu.Public.ISceneNode                     SnapObject3D            { get { return snapObject3D; } set { snapObject3D = value; } }
        public int              SnapObject3DTriangleID  { get { return snapObject3DTriangleID; } set { snapObject3DTriangleID = value; } }

        public Triangle3List GetSnapTriangles3D()
        {
            if (snapObject3D == null) { return null; }

            Vector3
                v1 = new Vector3(),
                v2 = new Vector3(),
                v3 = new Vector3(),
                n = new Vector3();
            int
                iv1 = 0, iv2 = 0, iv3 = 0;
            Brivelin.CyVisu.Public.IDisplayList
                dl = snapObject3D.DisplayList;

            // The hit face is read in the node's local coordinates, and one with an area under
            // 1e-8 makes the whole result null.
            dl.GetFace(snapObject3DTriangleID, ref iv1, ref iv2, ref iv3);
            dl.GetVertex(iv1, v1);
            dl.GetVertex(iv2, v2);
            dl.GetVertex(iv3, v3);
            Triangle3
                t1 = new Triangle3(v1, v2, v3);

            if (t1.Area < 1e-8)
            {
                return null;
            }

            Triangle3List
                triangles = new Triangle3List();

            // Display lists with more than 5000 faces skip the search: the result holds only the
            // hit face, moved to world coordinates, and no plane test is applied.
            if (dl.FaceCount > 5000)
            {
                t1.Transform(snapObject3D.WorldTransform.Matrix);
                triangles.Add(t1);
            }
            else
            {
                for (int i = 0; i < dl.FaceCount; ++i)
                {
                    dl.GetFace(i, ref iv1, ref iv2, ref iv3);
                    dl.GetVertex(iv1, v1);
                    dl.GetVertex(iv2, v2);
                    dl.GetVertex(iv3, v3);
                    Triangle3 t2 = new Triangle3(v1, v2, v3);
                    t2.Transform(snapObject3D.WorldTransform.Matrix);
                    // The face normal is taken from the transformed face, so it is compared in the
                    // same world coordinates as the plane.
                    if (t2.Normal.NearEqual(snapPlane.Normal))
                    {
                        // Projecting the first vertex onto the plane and getting it back unchanged
                        // shows the face lies in the plane, not just parallel to it; faces of area
                        // 1e-8 or less are dropped even when they lie in the plane.
                        Vector3
                            pj = snapPlane.Project(t2.p1);
                        bool samePlane = pj.NearEqual(t2.p1);

                        if (t2.Area > 1e-8)
                        {
                            if (samePlane)
                            {
                                triangles.Add(t2);
                            }
                        }
                    }
                }
            }

            return triangles;
        }

        /// <summary>
        /// Needs both SnapObject3D and SnapPlane and returns null if either is missing or
        /// GetSnapTriangles3D finds the hit face degenerate; otherwise the collected triangles
        /// become one polygon on SnapPlane.
        /// </summary>
        public Poly3 GetSnapFace3D()
        {
            if (snapObject3D == null || snapPlane == null) { return null; }

            Triangle3List triangles = GetSnapTriangles3D();
            if (triangles == null) { return null; }

            return triangles.CreatePolygon(snapPlane);
        }

        // implementation of relational operators
        public static bool operator <  (SnapData snapData1, SnapData snapData2) { return (snapData1.distance < snapData2.distance); }
        /// <summary>
        /// All four operators compare only distance, so two candidates at the same distance are
        /// neither less nor greater than each other, whatever their type.
        /// </summary>
        public static bool operator <= (SnapData snapData1, SnapData snapData2) { return (snapData1.distance <= snapData2.distance); }
        public static bool operator >  (SnapData snapData1, SnapData snapData2) { return (snapData1.distance > snapData2.distance); }
        public static bool operator >= (SnapData snapData1, SnapData snapData2) { return (snapData1.distance >= snapData2.distance); }

        #region IComparable Members

        /// <summary>
        /// Orders by distance using double.CompareTo; any argument that is not a SnapData, null
        /// included, throws instead of being ranked.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is SnapData)
            {
                SnapData snapData = (SnapData)obj;
                return distance.CompareTo(snapData.distance);
            }
            throw new BaseArgumentException("object is not a SnapData-instance", "obj");
        }

        #endregion

    }

}
