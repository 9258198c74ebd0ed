using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of Poly3Ex objects.
    /// </summary>
    [Serializable]
    public class Poly3ExList : TypedList<Poly3Ex>
    {
        public Poly3ExList()
        {
        }

        public Poly3ExList(int capacity) : base(capacity)
        {
        }

        public Poly3ExList(Poly3ExList collection) : base(collection)
        {
        }

        public static Poly3ExList ReadOnly(Poly3ExList collection)
        {
            return new Poly3ExList(collection);
        }

        public Poly3ExList Copy()
        {
            // Like the other lists' Copy: each item is cloned, null slots stay null.
            Poly3ExList copy = new Poly3ExList(Count);
            foreach (Poly3Ex item in this)
            {
                copy.Add(item == null ? null : (Poly3Ex)item.Clone());
            }
            return copy;
        }

        /// <summary>Sum of the polygons' areas.</summary>
        public double Area
        {
            get
            {
                double area = 0;
                foreach (Poly3Ex p in items)
                {
                    area += p.Area;
                }
                return area;
            }
        }

        public BBox3 GetBBox()
        {
            BBox3 box = null;
            foreach (Poly3Ex p in items)
            {
                if (box == null)
                {
                    box = p.GetBBox();
                }
                else
                {
                    box.AddBounds(p.GetBBox());
                }
            }
            return box ?? new BBox3();
        }

        /// <summary>The polygon with the largest area, or null for an empty list.</summary>
        public Poly3Ex GetLargestPoly()
        {
            Poly3Ex largest = null;
            foreach (Poly3Ex p in items)
            {
                if (largest == null || p.Area > largest.Area)
                {
                    largest = p;
                }
            }
            return largest;
        }

        public void Translate(Vector3 translation)
        {
            foreach (Poly3Ex p in items)
            {
                p.Translate(translation);
            }
        }

        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            foreach (Poly3Ex p in items)
            {
                p.Rotate(center, axis, angle);
            }
        }
    }
}
