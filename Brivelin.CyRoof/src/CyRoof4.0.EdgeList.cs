using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;

namespace Brivelin.CyRoof
{
    public partial class CyRoofSurface
    {
        /// <summary>
        /// The edges of the surface (its points that are roof edges) in the order of its outline;
        /// with <paramref name="withHoles"/> followed by the edges of its holes.
        /// </summary>
        public Vector3List GetEdgeList(bool withHoles)
        {
            Vector3List edges = new Vector3List();
            foreach (Vector3 p in Points)
            {
                if (p is CyRoofEdge)
                    edges.Add(p);
            }
            if (withHoles && holes != null)
            {
                foreach (Poly3 hole in holes)
                {
                    foreach (Vector3 p in hole.Points)
                    {
                        if (p is CyRoofEdge)
                            edges.Add(p);
                    }
                }
            }
            return edges;
        }
    }

    public partial class CyRoofCreaseBase
    {
        /// <summary>
        /// The reference line of the crease: from where the crease starts along the base line of
        /// its section (the x axis of its frame, see ComputeMatrix), a unit direction; null while
        /// the crease has no frame.
        /// </summary>
        public RayXYZ GetRefline()
        {
            Matrix34 frame = ComputeMatrix();
            if (frame == null)
                return null;
            return new RayXYZ(false, frame.Origin, Vector3.Normalize(frame.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0))));
        }
    }
}
