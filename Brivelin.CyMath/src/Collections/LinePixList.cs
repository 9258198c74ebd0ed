using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of LinePix objects.
    /// </summary>
    [Serializable]
    public class LinePixList : TypedList<LinePix>
    {
        public LinePixList()
        {
        }

        public LinePixList(int capacity) : base(capacity)
        {
        }

        /// <summary>Enumerates the items typed, so foreach with var gives LinePix.</summary>
        public new List<LinePix>.Enumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
