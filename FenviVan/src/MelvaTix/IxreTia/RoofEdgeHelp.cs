/*
 * Two plain data holders for roof analysis: a surface helper keeps a roof surface, its verge flag,
 * its normal and a list of edge helpers, and each edge helper keeps an edge, its info, a ray and a
 * back-reference to its surface helper.
 */
using System.Collections.Generic;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;

namespace FenviVan.MelvaTix.IxreTia
{
    class RoofEdgeHelp
    {
        public RoofSurfaceHelp parentHelp;
        public CyRoofEdge edge;
        public CyRoofEdgeInfo info;
        public RayXYZ ray;
        /// <summary>
        /// Not set by the constructor, so it starts false.
        /// </summary>
        public bool isTested;

        public RoofEdgeHelp(CyRoofEdge e, CyRoofEdgeInfo i, RayXYZ r, RoofSurfaceHelp p)
        {
            edge = e; info = i; ray = r; parentHelp = p;
        }
    }

    class RoofSurfaceHelp
    {
        public bool isVerge;
        public CyRoofSurface surface;
        public List<RoofEdgeHelp> edges = new List<RoofEdgeHelp>();
        public Vector3 normal;

        public RoofSurfaceHelp(bool verge, CyRoofSurface sur, Vector3 normal)
        {
            isVerge = verge;
            surface = sur;
            this.normal = normal;
        }
    }
}
