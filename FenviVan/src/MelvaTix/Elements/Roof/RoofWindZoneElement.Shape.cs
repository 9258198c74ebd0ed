using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.Elements.Roof
{
    public partial class RoofWindZoneElement
    {
        /// <summary>
        /// First pass over the zones of a roof: the widths of the zone rectangle from the roof's
        /// polygons (the neighbouring zones read them in the next pass).
        /// </summary>
        internal void WindZoneCreate(Poly3List roofPolygons)
        {
            CalcWindDim(roofPolygons);
        }

        /// <summary>
        /// Second pass: the zone strips along the edges of the surface, whose depths on shared
        /// edges come from the neighbouring zones' widths.
        /// </summary>
        internal void UpdateNormals(Poly3List roofPolygons)
        {
            FindWindZone(roofPolygons);
        }

        /// <summary>
        /// Last pass: the zones F, G, H, K and L on the roof plane raised to the story level.
        /// </summary>
        internal void InitLevelZ(double levelZ)
        {
            CalcZonesPolyton(levelZ);
        }
    }
}
