using System;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of int values.
    /// </summary>
    [Serializable]
    public class IntegerList : TypedList<int>
    {
        public IntegerList()
        {
        }

        public IntegerList(int capacity) : base(capacity)
        {
        }
    }
}
