using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A triangle in 3D space, given by its three corners.
    /// </summary>
    [Serializable]
    public class Triangle3 : ICloneable
    {
        public Vector3 p1;
        public Vector3 p2;
        public Vector3 p3;
        private object tag;

        public Triangle3() : this(new Vector3(), new Vector3(), new Vector3())
        {
        }

        public Triangle3(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            if (p1 == null || p2 == null || p3 == null)
            {
                throw new BaseArgumentNullException("p1, p2, p3");
            }
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
        }

        /// <summary>The 2D triangle at z = 0.</summary>
        public Triangle3(Triangle2 triangle)
            : this(new Vector3(triangle.p1), new Vector3(triangle.p2), new Vector3(triangle.p3))
        {
            tag = triangle.Tag;
        }

        /// <summary>The triangle of the first three points of the polygon (copies).</summary>
        public Triangle3(Poly3 poly)
            : this(new Vector3(poly.Points[0]), new Vector3(poly.Points[1]), new Vector3(poly.Points[2]))
        {
            tag = poly.Tag;
        }

        public Triangle3(Triangle3 triangle)
            : this(new Vector3(triangle.p1), new Vector3(triangle.p2), new Vector3(triangle.p3))
        {
            tag = triangle.tag;
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>Unit normal by the right hand rule over p1, p2, p3; zero when degenerate.</summary>
        public Vector3 Normal
        {
            get
            {
                Vector3 n = Vector3.CrossProduct(p2 - p1, p3 - p1);
                n.Normalize();
                return n;
            }
        }

        public double Area
        {
            get { return Vector3.CrossProduct(p2 - p1, p3 - p1).Length / 2; }
        }

        /// <summary>The perimeter.</summary>
        public double Length
        {
            get { return p1.GetDistanceTo(p2) + p2.GetDistanceTo(p3) + p3.GetDistanceTo(p1); }
        }

        /// <summary>False for coincident or collinear corners.</summary>
        public bool IsValid
        {
            get { return Area > Util.GeoEps3D * Util.GeoEps3D; }
        }

        public object Clone()
        {
            return new Triangle3(this);
        }

        public void Transform(Matrix4 matrix)
        {
            p1.Transform(matrix);
            p2.Transform(matrix);
            p3.Transform(matrix);
        }

        public BBox3 GetBBox()
        {
            return CreatePolygon().GetBBox();
        }

        public Poly3 CreatePolygon()
        {
            Poly3 poly = new Poly3(3, true);
            poly.Points.Add(new Vector3(p1));
            poly.Points.Add(new Vector3(p2));
            poly.Points.Add(new Vector3(p3));
            poly.Tag = tag;
            return poly;
        }

        private Vector3 Corner(int i)
        {
            return i == 0 ? p1 : i == 1 ? p2 : p3;
        }

        /// <summary>Number (1..3) of the corner with a right angle, or 0.</summary>
        public int GetRightAnglePointIndex()
        {
            for (int i = 0; i < 3; i++)
            {
                Vector3 a = (Corner((i + 1) % 3) - Corner(i)).Normalized();
                Vector3 b = (Corner((i + 2) % 3) - Corner(i)).Normalized();
                if (Math.Abs(Vector3.DotProduct(a, b)) < Util.GeoEps3D)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>How many corners of this triangle near-equal a corner of t (0 to 3).</summary>
        public int SharesEdgeWith(Triangle3 t)
        {
            int n = 0;
            for (int i = 0; i < 3; i++)
            {
                Vector3 c = Corner(i);
                if (c.NearEqual(t.p1) || c.NearEqual(t.p2) || c.NearEqual(t.p3))
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// The rectangle of two right triangles joined at their common hypotenuse, or null when
        /// the free corners have no right angle.
        /// </summary>
        public Rect3 RectangleFromJoint(Triangle3 t)
        {
            int free = -1, otherFree = -1;
            for (int i = 0; i < 3; i++)
            {
                Vector3 c = Corner(i);
                if (!(c.NearEqual(t.p1) || c.NearEqual(t.p2) || c.NearEqual(t.p3)))
                {
                    free = i;
                }
                Vector3 o = t.Corner(i);
                if (!(o.NearEqual(p1) || o.NearEqual(p2) || o.NearEqual(p3)))
                {
                    otherFree = i;
                }
            }
            if (free < 0 || otherFree < 0 || GetRightAnglePointIndex() != free + 1 || t.GetRightAnglePointIndex() != otherFree + 1)
            {
                return null;
            }
            return new Rect3(new Vector3(Corner((free + 1) % 3)), new Vector3(Corner(free)), new Vector3(Corner((free + 2) % 3)));
        }
    }
}
