#region using


#endregion

namespace Brivelin.CySolid.Csg
{
    public enum PrimitiveType
    {
        /// <summary>
        /// Values 0 to 10 follow declaration order, so inserting or reordering shifts them.
        /// </summary>
        Box,
        Cone,
        Cylinder,
        Sphere,
        Torus,
        Wedge,
        Pyramid,
        Extrusion,
        Rotation,
        Sweep,
        Plane,
        /// <summary>
        /// Pinned to 100 so that new kinds added above it keep its number unchanged.
        /// </summary>
        Complex = 100,
        /// <summary>
        /// No primitive: a tool that maps to none starts nothing.
        /// </summary>
        None = -1,
        /// <summary>
        /// A solid construction whose tree is not chosen yet (it starts as a box).
        /// </summary>
        Empty = 101,
        /// <summary>
        /// A subtraction body whose tree is not chosen yet (it starts as a cutting plane).
        /// </summary>
        EmptySubtraction = 102
    }
}
