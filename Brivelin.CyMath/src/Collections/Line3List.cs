using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of Line3 objects.
    /// </summary>
    [Serializable]
    public class Line3List : TypedList<Line3>
    {
        public Line3List()
        {
        }

        public Line3List(int capacity) : base(capacity)
        {
        }

        public Line3List(Line3List collection) : base(collection)
        {
        }

        /// <summary>Enumerates the items typed, so foreach with var gives Line3.</summary>
        public new System.Collections.Generic.List<Line3>.Enumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public static Line3List ReadOnly(Line3List collection)
        {
            return new Line3List(collection);
        }

        public Line3List Copy()
        {
            // Like the other lists' Copy: each item is cloned, null slots stay null.
            Line3List copy = new Line3List(Count);
            foreach (Line3 item in this)
            {
                copy.Add(item == null ? null : (Line3)item.Clone());
            }
            return copy;
        }

        public BBox3 GetBBox()
        {
            BBox3 box = null;
            foreach (Line3 line in items)
            {
                if (box == null)
                {
                    box = line.GetBBox();
                }
                else
                {
                    box.AddBounds(line.GetBBox());
                }
            }
            return box ?? new BBox3();
        }

        /// <summary>The longest line, or null for an empty list.</summary>
        public Line3 GetLongestLine()
        {
            Line3 longest = null;
            foreach (Line3 line in items)
            {
                if (longest == null || line.Length > longest.Length)
                {
                    longest = line;
                }
            }
            return longest;
        }

        public void Transform(Matrix4 matrix)
        {
            foreach (Line3 line in items)
            {
                line.Transform(matrix);
            }
        }
    }
}
