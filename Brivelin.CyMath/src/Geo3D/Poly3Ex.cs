/*
 * Poly3Ex holds an ordered list of closed Poly3 contours plus a tag. Contour 0 is the outline, and
 * a later contour counts as a hole when its plane normal points against the outline's normal.
 * AddContour and AddHole reverse an added contour so it matches or opposes the outline; AddPoly
 * keeps the given orientation. GetPolygonPlane, GetBBox and GetCenter read contour 0, so they need
 * at least one contour. Transformations change each contour in place, while Dissect works on a
 * flattened copy.
 */
using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A planar 3D polygon with holes. Contours whose normal points against the first contour's
    /// normal are holes; AddContour and AddHole orient them so.
    /// </summary>
    [Serializable]
    public class Poly3Ex : ICloneable
    {
        /// <summary>
        /// The order matters: index 0 is the outline, and ContourIsHole compares every other
        /// contour's normal with it.
        /// </summary>
        private Poly3List contours;
        private object tag;

        public Poly3Ex()
        {
            contours = new Poly3List();
        }

        /// <summary>An empty polygon with room for the given number of contours.</summary>
        public Poly3Ex(int contourCapacity)
        {
            contours = new Poly3List(contourCapacity);
        }

        public Poly3Ex(Poly3 poly) : this()
        {
            AddContour(poly);
        }

        /// <summary>Deep copy of the contours.</summary>
        public Poly3Ex(Poly3Ex poly) : this()
        {
            // Each contour is copied through the Poly3 copy constructor, but the tag object itself
            // is shared with the source.
            foreach (Poly3 contour in poly.contours)
            {
                contours.Add(new Poly3(contour));
            }
            tag = poly.tag;
        }

        /// <summary>The 2D polygon at z = 0.</summary>
        public Poly3Ex(Poly2Ex poly) : this(poly, 0.0)
        {
        }

        /// <summary>The 2D polygon at the height z.</summary>
        public Poly3Ex(Poly2Ex poly, double z) : this()
        {
            foreach (Poly2 contour in poly.Contours)
            {
                contours.Add(new Poly3(contour, z));
            }
            tag = poly.Tag;
        }

        public Poly3List Contours
        {
            get { return contours; }
        }

        public int ContourCount
        {
            get { return contours.Count; }
        }

        public Poly3 this[int index]
        {
            get { return contours[index]; }
            set { contours[index] = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>Outline area minus the hole areas.</summary>
        public double Area
        {
            get
            {
                double area = 0;
                for (int i = 0; i < contours.Count; i++)
                {
                    // A hole's area is subtracted. For example, an outline of area 10 with one
                    // hole of area 3 gives 7.
                    area += ContourIsHole(i) ? -contours[i].Area : contours[i].Area;
                }
                return area;
            }
        }

        public bool IsValid
        {
            // Only the outline is checked; holes never affect validity.
            get { return contours.Count > 0 && contours[0].IsValid; }
        }

        private Vector3 Normal(int index)
        {
            return contours[index].GetPolygonPlane().Normal;
        }

        public bool ContourIsHole(int index)
        {
            // Index 0 is never a hole. A negative dot product means the two normals are more than
            // 90 degrees apart.
            return index > 0 && Vector3.DotProduct(Normal(index), Normal(0)) < 0;
        }

        /// <summary>Adds an outline; outlines after the first take the first one's orientation.</summary>
        public void AddContour(Poly3 poly)
        {
            // The caller's object is closed and stored as it is, not copied, so later changes
            // through either reference affect both.
            poly.Closed = true;
            contours.Add(poly);
            // A contour facing against the outline is reversed so that it counts as outline. The
            // first contour is never reversed.
            if (contours.Count > 1 && ContourIsHole(contours.Count - 1))
            {
                poly.Revert();
            }
        }

        /// <summary>Adds a hole, oriented against the first contour.</summary>
        public void AddHole(Poly3 poly)
        {
            // A hole can only be oriented against an existing outline, so at least one contour is
            // required.
            if (contours.Count == 0)
            {
                throw new InvalidPolygonException("Adding a hole to a 'Poly3Ex' without an external contour.");
            }
            poly.Closed = true;
            contours.Add(poly);
            // The contour is reversed when its normal agrees with contour 0's, so afterwards it
            // counts as a hole.
            if (!ContourIsHole(contours.Count - 1))
            {
                poly.Revert();
            }
        }

        /// <summary>Adds the contour with its orientation as given.</summary>
        public void AddPoly(Poly3 poly)
        {
            poly.Closed = true;
            contours.Add(poly);
        }

        /// <summary>
        /// Dissects the polygon in its plane into triangles, rectangles, trapezoids and leftover
        /// polygons without holes (as Poly2Ex.Dissect does in 2D).
        /// </summary>
        public DissectionResult3 Dissect()
        {
            // toXY maps the polygon's plane onto the x-y plane. Only the copy is transformed, so
            // this instance stays unchanged, and the inverse given to DissectionResult3 maps the
            // 2D pieces back into the plane.
            Matrix4 toXY = GetPolygonPlane().CreateInverseMatrix();
            Poly3Ex flat = new Poly3Ex(this);
            flat.Transform(toXY);
            return new DissectionResult3(new Poly2Ex(flat).Dissect(), toXY.Inverse());
        }

        public Plane GetPolygonPlane()
        {
            return contours[0].GetPolygonPlane();
        }

        public BBox3 GetBBox()
        {
            // The box starts from contour 0 and grows by each further contour.
            BBox3 box = contours[0].GetBBox();
            for (int i = 1; i < contours.Count; i++)
            {
                box.AddBounds(contours[i].GetBBox());
            }
            return box;
        }

        public Vector3 GetCenter()
        {
            // Only the outline's center is used; holes do not shift it.
            return contours[0].GetCenter();
        }

        public object Clone()
        {
            return new Poly3Ex(this);
        }

        public void CopyValuesTo(Poly3Ex target)
        {
            // The target gets freshly copied contours, so the two polygons share no Poly3 objects
            // afterwards; the tag reference is shared.
            target.contours = new Poly3Ex(this).contours;
            target.tag = tag;
        }

        public void Transform(Matrix4 matrix)
        {
            foreach (Poly3 contour in contours)
            {
                contour.Transform(matrix);
            }
        }

        public void Translate(Vector3 translation)
        {
            foreach (Poly3 contour in contours)
            {
                contour.Translate(translation);
            }
        }

        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            foreach (Poly3 contour in contours)
            {
                contour.Rotate(center, axis, angle);
            }
        }

        public void Scale(double sx, double sy, double sz)
        {
            foreach (Poly3 contour in contours)
            {
                contour.Scale(sx, sy, sz);
            }
        }

        /// <summary>
        /// All normals flip together, so each contour's hole status, which depends on its dot
        /// product with contour 0, stays the same.
        /// </summary>
        public void Revert()
        {
            foreach (Poly3 contour in contours)
            {
                contour.Revert();
            }
        }

        public void RemoveUnnecessaryPoints()
        {
            foreach (Poly3 contour in contours)
            {
                contour.RemoveUnnecessaryPoints();
            }
        }

        public bool NearEqual(Poly3Ex poly)
        {
            // Contours are compared pairwise by index, so the same contours in a different order
            // are not near equal.
            if (poly == null || poly.ContourCount != ContourCount)
            {
                return false;
            }
            for (int i = 0; i < ContourCount; i++)
            {
                if (!contours[i].NearEqual(poly.contours[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
