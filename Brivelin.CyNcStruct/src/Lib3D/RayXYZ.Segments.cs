using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.Lib3D
{
    public partial class RayXYZ
    {
        /// <summary>
        /// Where the segment of <paramref name="ray1"/> crosses the segment of
        /// <paramref name="ray2"/> seen along their common normal, whatever their distance: the
        /// point on <paramref name="ray1"/>, or null when they are parallel or do not cross within
        /// both segments.
        /// </summary>
        public static Vector3 InterSectionTwoLines(RayXYZ ray1, RayXYZ ray2)
        {
            return InterSectionTwoLines(ray1, ray2, double.MaxValue);
        }
    }
}
