using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A rectangle in 3D space, given by three corners; the fourth (RightBottom) follows.
    /// </summary>
    [Serializable]
    public class Rect3 : IGeo3D
    {
        public Vector3 leftBottom;
        public Vector3 leftTop;
        public Vector3 rightTop;
        private object tag;

        public Rect3() : this(new Vector3(), new Vector3(), new Vector3())
        {
        }

        public Rect3(Vector3 leftBottom, Vector3 leftTop, Vector3 rightTop)
        {
            this.leftBottom = leftBottom;
            this.leftTop = leftTop;
            this.rightTop = rightTop;
        }

        /// <summary>The 2D rectangle at z = 0.</summary>
        public Rect3(Rect2 rect)
            : this(new Vector3(rect.leftBottom), new Vector3(rect.leftTop), new Vector3(rect.rightTop))
        {
            tag = rect.Tag;
        }

        public Rect3(Rect3 rect)
            : this(new Vector3(rect.leftBottom), new Vector3(rect.leftTop), new Vector3(rect.rightTop))
        {
            tag = rect.tag;
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public Vector3 RightBottom
        {
            get { return leftBottom + rightTop - leftTop; }
        }

        public double Width
        {
            get { return leftTop.GetDistanceTo(rightTop); }
        }

        public double Height
        {
            get { return leftBottom.GetDistanceTo(leftTop); }
        }

        public double Area
        {
            get { return Width * Height; }
        }

        public Vector3 GetCenter()
        {
            return (leftBottom + rightTop) / 2;
        }

        public object Clone()
        {
            return new Rect3(this);
        }

        /// <summary>
        /// A copy of hook index, in the order in which a plan shows the rectangle's eight handles:
        /// 0 leftTop, 1 the left side's middle, 2 leftBottom, 3 the bottom's middle, 4 RightBottom,
        /// 5 the right side's middle, 6 rightTop, 7 the top's middle.
        /// </summary>
        public Vector3 GetHookPoint(int index)
        {
            Vector3 rightBottom = RightBottom;
            switch (index & 7)
            {
                case 0: return new Vector3(leftTop);
                case 1: return leftTop.MidPoint(leftBottom);
                case 2: return new Vector3(leftBottom);
                case 3: return leftBottom.MidPoint(rightBottom);
                case 4: return rightBottom;
                case 5: return rightBottom.MidPoint(rightTop);
                case 6: return new Vector3(rightTop);
                default: return rightTop.MidPoint(leftTop);
            }
        }

        /// <summary>Moves point onto the line from the opposite hook through hook index.</summary>
        public void ProjectHookToDiagonal(int index, ref Vector3 point)
        {
            Vector3 o = GetHookPoint(index + 4);
            Vector3 d = (GetHookPoint(index) - o).Normalized();
            point = o + d * Vector3.DotProduct(point - o, d);
        }

        /// <summary>
        /// Moves hook index to point while the opposite corner (or side) stays; the sides keep
        /// their directions, and a side's middle moves its side only across (point projected
        /// onto the diagonal first when keepAspectRatio is set).
        /// </summary>
        public void StretchAtHook(int index, Vector3 point, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                ProjectHookToDiagonal(index, ref point);
            }
            Vector3 u = (RightBottom - leftBottom).Normalized();
            Vector3 v = (leftTop - leftBottom).Normalized();
            Vector3[] c = new Vector3[8];
            for (int i = 0; i < 8; i += 2)
            {
                c[i] = GetHookPoint(i);
            }
            int hook = index & 7;
            if ((hook & 1) == 0)
            {
                Vector3 o = c[(hook + 4) & 7];
                Vector3 d = point - o;
                Vector3 du = u * Vector3.DotProduct(d, u), dv = v * Vector3.DotProduct(d, v);
                c[hook] = o + du + dv;
                // leftTop and RightBottom share their x side with the next corner (leftBottom,
                // rightTop), leftBottom and rightTop their y side.
                c[(hook + 2) & 7] = o + ((hook & 2) == 0 ? du : dv);
                c[(hook + 6) & 7] = o + ((hook & 2) == 0 ? dv : du);
            }
            else
            {
                // The left and right sides move along x, the bottom and top along y.
                Vector3 dir = (hook & 2) == 0 ? u : v;
                Vector3 shift = dir * Vector3.DotProduct(point - GetHookPoint(hook), dir);
                c[hook - 1] = c[hook - 1] + shift;
                c[(hook + 1) & 7] = c[(hook + 1) & 7] + shift;
            }
            leftTop = c[0];
            leftBottom = c[2];
            rightTop = c[6];
        }

        public void Transform(Matrix4 matrix)
        {
            leftBottom.Transform(matrix);
            leftTop.Transform(matrix);
            rightTop.Transform(matrix);
        }

        public BBox3 GetBBox()
        {
            return CreatePolygon().GetBBox();
        }

        public void Translate(Vector3 translation)
        {
            leftBottom.Translate(translation);
            leftTop.Translate(translation);
            rightTop.Translate(translation);
        }

        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            leftBottom.Rotate(center, axis, angle);
            leftTop.Rotate(center, axis, angle);
            rightTop.Rotate(center, axis, angle);
        }

        /// <summary>Copies the corners and the tag; only a Rect3 destination is accepted.</summary>
        public void CopyValuesTo(IGeo3D destination)
        {
            Rect3 rect = destination as Rect3;
            if (rect == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Rect3'.");
            }
            if (object.ReferenceEquals(rect, this))
            {
                return;
            }
            leftBottom.CopyValuesTo(rect.leftBottom);
            leftTop.CopyValuesTo(rect.leftTop);
            rightTop.CopyValuesTo(rect.rightTop);
            rect.tag = tag;
        }

        public void CopyValuesFrom(IGeo3D source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            source.CopyValuesTo(this);
        }

        /// <summary>Closed polygon leftBottom, RightBottom, rightTop, leftTop.</summary>
        public Poly3 CreatePolygon()
        {
            Poly3 poly = new Poly3(4, true);
            poly.Points.Add(new Vector3(leftBottom));
            poly.Points.Add(RightBottom);
            poly.Points.Add(new Vector3(rightTop));
            poly.Points.Add(new Vector3(leftTop));
            poly.Tag = tag;
            return poly;
        }
    }
}
