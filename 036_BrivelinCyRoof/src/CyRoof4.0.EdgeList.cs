using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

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
}
