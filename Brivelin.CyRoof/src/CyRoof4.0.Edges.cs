using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;

namespace Brivelin.CyRoof
{
    public partial class CyRoofSurface
    {
        /// <summary>
        /// The edge that starts at the point of the given index (the points of a roof surface are
        /// its edges); null when the point is no roof edge.
        /// </summary>
        public new CyRoofEdge GetEdge(int index)
        {
            return Points[index] as CyRoofEdge;
        }

        /// <summary>
        /// The information of the edge that starts at the point of the given index.
        /// </summary>
        public CyRoofEdgeInfo GetEdgeInfo(int index)
        {
            CyRoofEdge edge = GetEdge(index);
            return edge != null ? edge.Info : null;
        }

        /// <summary>
        /// The edges of the surface as rays from each point to the next (the surface is closed),
        /// each tagged with its CyRoofEdge; with holes the edges of the surface's holes follow.
        /// </summary>
        public RayXYZArray GetEdges(bool withHoles)
        {
            RayXYZArray result = new RayXYZArray();
            AddEdges(this, result);
            if (withHoles && Holes != null)
            {
                foreach (Brivelin.CyMath.Geo3D.Poly3 hole in Holes)
                {
                    AddEdges(hole, result);
                }
            }
            return result;
        }

        private static void AddEdges(Brivelin.CyMath.Geo3D.Poly3 poly, RayXYZArray result)
        {
            int count = poly.Points.Count;
            for (int i = 0; i < count; i++)
            {
                Vector3 p1 = poly.Points[i];
                Vector3 p2 = poly.Points[(i + 1) % count];
                result.Add(new RayXYZ(true, p1, p2, p1 as CyRoofEdge));
            }
        }
    }

    public partial class CyRoofCreaseBase
    {
        /// <summary>
        /// The edges of all surfaces of the crease, as CyRoofSurface.GetEdges gives them.
        /// </summary>
        public RayXYZArray GetEdges(bool withHoles)
        {
            RayXYZArray result = new RayXYZArray();
            if (mRoofSurfaces == null)
            {
                return result;
            }
            foreach (CyRoofSurface surface in mRoofSurfaces)
            {
                result.AddRange(surface.GetEdges(withHoles));
            }
            return result;
        }
    }
}
