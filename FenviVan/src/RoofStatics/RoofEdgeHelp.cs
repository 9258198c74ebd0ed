using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Eine Dachflaeche bei der Bestimmung der Kantentypen (CalcRoofEdgeInfo): die Flaeche,
    /// ob sie ein Ortgang ist, ihre nach aussen gerichtete Normale und ihre Kanten.
    /// </summary>
    class RoofSurfaceHelp
    {
        public bool isVerge;
        public CyRoofSurface surface;
        public Vector3 normal;
        public List<RoofEdgeHelp> edges = new List<RoofEdgeHelp>();

        public RoofSurfaceHelp(bool isVerge, CyRoofSurface surface, Vector3 normal)
        {
            this.isVerge = isVerge;
            this.surface = surface;
            this.normal = normal;
        }
    }

    /// <summary>
    /// Eine Kante einer Dachflaeche bei der Bestimmung der Kantentypen: die Kante, ihre
    /// Kanteninformation, ihr Strahl, die Flaeche, zu der sie gehoert, und ob sie schon
    /// einer Nachbarkante zugeordnet ist.
    /// </summary>
    class RoofEdgeHelp
    {
        public CyRoofEdge edge;
        public CyRoofEdgeInfo info;
        public RayXYZ ray;
        public RoofSurfaceHelp parentHelp;
        public bool isTested = false;

        public RoofEdgeHelp(CyRoofEdge edge, CyRoofEdgeInfo info, RayXYZ ray, RoofSurfaceHelp parentHelp)
        {
            this.edge = edge;
            this.info = info;
            this.ray = ray;
            this.parentHelp = parentHelp;
        }
    }
}
