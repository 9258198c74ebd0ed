using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of Poly2Ex objects.
    /// </summary>
    [Serializable]
    public class Poly2ExList : TypedList<Poly2Ex>
    {
        public Poly2ExList()
        {
        }

        public Poly2ExList(int capacity) : base(capacity)
        {
        }

        public Poly2ExList(Poly2ExList collection) : base(collection)
        {
        }

        /// <summary>Enumerates the items typed, so foreach with var gives Poly2Ex.</summary>
        public new List<Poly2Ex>.Enumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public Poly2ExList Copy()
        {
            // Like the other lists' Copy: each item is cloned, null slots stay null.
            Poly2ExList copy = new Poly2ExList(Count);
            foreach (Poly2Ex item in items)
            {
                copy.Add(item == null ? null : (Poly2Ex)item.Clone());
            }
            return copy;
        }

        public void Translate(Vector2 translation)
        {
            foreach (Poly2Ex p in items)
            {
                p.Translate(translation);
            }
        }
    }
}
