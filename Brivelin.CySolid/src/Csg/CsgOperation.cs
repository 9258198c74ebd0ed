#region using

using System;

#endregion

namespace Brivelin.CySolid.Csg
{
    /// <summary>
    /// Members take implicit values 0 to 3, so reordering them changes their numbers.
    /// </summary>
    public enum BooleanOperation
    {
        Merge,

        /// <summary>
        /// A ∪ B
        /// </summary>
        Union,

        /// <summary>
        /// A ∩ B
        /// </summary>
        Intersection,

        /// <summary>
        /// A \ B
        /// </summary>
        Difference,

        /// <summary>
        /// Name of Merge used by the solid tools.
        /// </summary>
        Add = Merge,
    }

    /// <summary>
    /// Bits combine into one value; each group sits in its own hex digit (normal, plane, points).
    /// </summary>
    [Flags]
    internal enum FaceEqualityFlags
    {
        None = 0x00,
        NormalInverted = 0x01,
        Normal = 0x02,
        PlaneDistance = 0x10,
        Plane = 0x20,
        SomePoints = 0x100,
        AllPoints = 0x200,
    }
}
