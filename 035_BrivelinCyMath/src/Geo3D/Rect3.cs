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
        /// A copy of corner index (0 leftBottom, 1 RightBottom, 2 rightTop, 3 leftTop), the hooks
        /// by which the rectangle is reshaped.
        /// </summary>
        public Vector3 GetHookPoint(int index)
        {
            switch (index & 3)
            {
                case 0: return new Vector3(leftBottom);
                case 1: return RightBottom;
                case 2: return new Vector3(rightTop);
                default: return new Vector3(leftTop);
            }
        }

        /// <summary>Moves point onto the diagonal from the opposite corner through hook index.</summary>
        public void ProjectHookToDiagonal(int index, ref Vector3 point)
        {
            Vector3 o = GetHookPoint(index + 2);
            Vector3 d = (GetHookPoint(index) - o).Normalized();
            point = o + d * Vector3.DotProduct(point - o, d);
        }

        /// <summary>
        /// Moves hook index to point while the opposite corner stays; the sides keep their
        /// directions (point projected onto the diagonal first when keepAspectRatio is set).
        /// </summary>
        public void StretchAtHook(int index, Vector3 point, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                ProjectHookToDiagonal(index, ref point);
            }
            Vector3 u = (RightBottom - leftBottom).Normalized();
            Vector3 v = (leftTop - leftBottom).Normalized();
            Vector3 o = GetHookPoint(index + 2);
            Vector3 d = point - o;
            Vector3 du = u * Vector3.DotProduct(d, u), dv = v * Vector3.DotProduct(d, v);
            Vector3[] c = new Vector3[4];
            c[(index + 2) & 3] = o;
            c[index & 3] = o + du + dv;
            // The corner after the hook shares its x side with the hook for even hooks.
            c[(index + 1) & 3] = o + ((index & 1) == 0 ? dv : du);
            c[(index + 3) & 3] = o + ((index & 1) == 0 ? du : dv);
            leftBottom = c[0];
            rightTop = c[2];
            leftTop = c[3];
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
