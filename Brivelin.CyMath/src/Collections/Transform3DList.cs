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
    
        /// <summary>
        /// Makes the list hold copies of the source's transformations.
        /// </summary>
        public void CopyValuesFrom(Transform3DList source)
        {
            if (source == null || ReferenceEquals(source, this))
                return;
            Clear();
            foreach (Transform3D transform in source)
                Add(new Transform3D(transform));
        }
    }
}
