/*
 * Holds the points of a triangle strip and passes transforms and bounding-box queries on to that
 * point list. The copy constructor and Clone fill a new list through CopyValuesFrom. The list
 * constructor keeps the given list object itself.
 */
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A strip of triangles in 3D: points i, i+1, i+2 form triangle i.
    /// </summary>
    [Serializable]
    public class Tristrip3 : ICloneable
    {
        private Vector3List points;

        public Tristrip3()
        {
            points = new Vector3List();
        }

        public Tristrip3(Vector3List points)
        {
            // The strip shares the caller's list, so any change made through either reference
            // shows in the other.
            this.points = points;
        }

        public Tristrip3(Tristrip3 tristrip)
        {
            points = new Vector3List();
            points.CopyValuesFrom(tristrip.points);
            // Tag is assigned by reference, so both strips refer to the same tag object.
            Tag = tristrip.Tag;
        }

        public Vector3List Points
        {
            get { return points; }
        }

        public int PointCount
        {
            get { return points.Count; }
        }

        public Vector3 this[int index]
        {
            get { return points[index]; }
        }

        public object Tag { get; set; }

        public object Clone()
        {
            return new Tristrip3(this);
        }

        public void Transform(Matrix4 matrix)
        {
            points.Transform(matrix);
        }

        public BBox3 GetBBox()
        {
            return points.GetBBox();
        }
    }
}
