using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
    public partial class FlatRoofWindZoneElement
    {
        /// <summary>
        /// Raises the roof's polygons onto the working plane of its foil (the story level).
        /// </summary>
        internal void TransformByWorkingPlaneMatrix(Poly3List polygons)
        {
            if (Foil == null || Foil.WorkingPlane == null)
            {
                return;
            }
            foreach (Poly3 polygon in polygons)
            {
                polygon.Translate(0.0, 0.0, Foil.WorkingPlane.PlanePoint.z);
            }
        }

        /// <summary>
        /// Takes the polygons into the own frame of each edge's zone: its rectangle and widths.
        /// </summary>
        internal void TransformIntoOOZ(Poly3List polygons)
        {
            UpdateBBox(polygons);
        }

        /// <summary>
        /// The zones F, G, H, K and L of the edges, as areas on the roof plane.
        /// </summary>
        internal void CalculateZones()
        {
            BuildTmpContourLists(null);
            BuildPoly3ExListContours();
        }
    }
}
