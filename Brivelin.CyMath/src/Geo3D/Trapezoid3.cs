using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A trapezoid in 3D space, given by its four corners in order.
    /// </summary>
    [Serializable]
    public class Trapezoid3 : ICloneable
    {
        public Vector3 p1;
        public Vector3 p2;
        public Vector3 p3;
        public Vector3 p4;
        private object tag;

        public Trapezoid3() : this(new Vector3(), new Vector3(), new Vector3(), new Vector3())
        {
        }

        public Trapezoid3(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
        {
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
            this.p4 = p4;
        }

        /// <summary>The 2D trapezoid at z = 0.</summary>
        public Trapezoid3(Trapezoid2 trapezoid)
            : this(new Vector3(trapezoid.p1), new Vector3(trapezoid.p2), new Vector3(trapezoid.p3), new Vector3(trapezoid.p4))
        {
            tag = trapezoid.Tag;
        }

        public Trapezoid3(Trapezoid3 trapezoid)
            : this(new Vector3(trapezoid.p1), new Vector3(trapezoid.p2), new Vector3(trapezoid.p3), new Vector3(trapezoid.p4))
        {
            tag = trapezoid.tag;
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>Sum of the two triangles p1 p2 p3 and p1 p3 p4.</summary>
        public double Area
        {
            get
            {
                return (Vector3.CrossProduct(p2 - p1, p3 - p1).Length + Vector3.CrossProduct(p3 - p1, p4 - p1).Length) / 2;
            }
        }

        /// <summary>The perimeter.</summary>
        public double Length
        {
            get { return CreatePolygon().Length; }
        }

        public object Clone()
        {
            return new Trapezoid3(this);
        }

        public void Transform(Matrix4 matrix)
        {
            p1.Transform(matrix);
            p2.Transform(matrix);
            p3.Transform(matrix);
            p4.Transform(matrix);
        }

        public BBox3 GetBBox()
        {
            return CreatePolygon().GetBBox();
        }

        /// <summary>
        /// An edge of the pair that is parallel, p1-p2 / p3-p4 tested before p2-p3 / p4-p1 (which wins
        /// when both are); firstFound picks the first edge of the pair. A zero-length line when none is.
        /// </summary>
        public Line3 GetParallelEdge(bool firstFound)
        {
            Line3 edge = new Line3();
            if (new Line3(p1, p2).IsParallelTo(new Line3(p3, p4)))
            {
                edge = firstFound ? new Line3(p1, p2) : new Line3(p3, p4);
            }
            if (new Line3(p2, p3).IsParallelTo(new Line3(p4, p1)))
            {
                edge = firstFound ? new Line3(p2, p3) : new Line3(p4, p1);
            }
            return edge;
        }

        public Poly3 CreatePolygon()
        {
            Poly3 poly = new Poly3(4, true);
            poly.Points.Add(new Vector3(p1));
            poly.Points.Add(new Vector3(p2));
            poly.Points.Add(new Vector3(p3));
            poly.Points.Add(new Vector3(p4));
            poly.Tag = tag;
            return poly;
        }
    }
}
