using System;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of Transform3D objects.
    /// </summary>
    [Serializable]
    public class Transform3DList : TypedList<Transform3D>
    {
        public Transform3DList()
        {
        }

        public Transform3DList(int capacity) : base(capacity)
        {
        }
    }
}
