using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// The edge types (CyRoofEdgeInfo type ids) a beam area looks for on its roof surface.
    /// </summary>
    public sealed class RoofEdgeType
    {
        private RoofEdgeType()
        {
        }

        /// <summary>The side edge of a roof surface, its verge: the beams of an area run parallel to it.</summary>
        public const int Side = CyRoofEdgeInfo.EDGE_Verge;
    }
}
