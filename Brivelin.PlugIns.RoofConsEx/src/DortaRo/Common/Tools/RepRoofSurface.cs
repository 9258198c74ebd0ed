/*
 * Builds hatch lines for a roof surface from parallel rays. The rays are spaced 0.5 along the
 * reference edge of the surface's roof section and point perpendicular to it in the XY plane. They
 * are clipped to the surface outline minus its holes, and each clipped piece becomes a Line3. A
 * surface without a BaseRoofSurface tag, or any exception, leaves the list as it was when hatching
 * stopped.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;

namespace DortaRo.Common.Tools
{
    public class RepRoofSurface
    {
        /// <summary>
        /// Its Tag must be a BaseRoofSurface for any hatch to be produced.
        /// </summary>
        public CyRoofSurface            roofSurface;
        /// <summary>
        /// Stays empty unless the constructor was asked to create the hatch.
        /// </summary>
        public List<Line3>              hatchLines      = new List<Line3>();

        public RepRoofSurface(CyRoofSurface surface, bool createHatch)
        {
            roofSurface = surface;

            if (createHatch)
                CreateHatch();
        }

        private void CreateHatch()
        {
            try
            {
                FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface baseSurface = roofSurface.Tag as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                if (baseSurface == null)
                {
                    return;
                }
                // Sets the spacing between hatch lines and the offset of the first line from the
                // near end.
                double axisDist = 0.5;


                // FIND THE AXIS
                FenviVan.MelvaTix.Elements.Roof.BaseRoofSection baseSection = baseSurface.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofSection;
                // The reference edge of the section that owns this surface sets the hatch
                // direction.
                Line3 rfSection_ReferenceLine = (baseSection.SectionProperties.Data as Brivelin.CyAEC.Elements.Roof.RoofSection).ReferenceEdge;
                RayXYZ rfSection_ReferenceRay = new RayXYZ(true, rfSection_ReferenceLine.p1, rfSection_ReferenceLine.p2);

                Vector3 axisDir = Vector3.Normalize(rfSection_ReferenceRay.Dir);
                // Rotates the direction 90 degrees in XY and drops z: (1,0,0) becomes (0,1,0).
                Vector3 axisDirNormaled = new Vector3(-axisDir.y, axisDir.x, 0);

                // FIND MIN + MAX IN AXIS
                double minAxis = 1E99;
                double maxAxis = -1E99;
                double curAxis = 0;

                // Each outline point is projected onto the reference ray to find the surface's
                // extent along it.
                foreach (Vector3 curV in roofSurface.Points)
                {
                    curAxis = RayXYZ.GetLambdaPlumb(rfSection_ReferenceRay, curV);
                    if (curAxis < minAxis)
                        minAxis = curAxis;
                    if (curAxis > maxAxis)
                        maxAxis = curAxis;
                }

                // If the points project to 0 and 3, the lines fall at 0.5, 1.0, 1.5, 2.0 and 2.5,
                // because maxAxis becomes 2.99.
                minAxis += axisDist;
                maxAxis -= 0.01;


                // BUILD ON RAY-LIST

                RayXYZArray rayList = new RayXYZArray();


                // START
                for (double Axis = minAxis; Axis < maxAxis; Axis += axisDist)
                {
                    // The base point lies on the reference ray at the current distance along the
                    // normalized direction.
                    Vector3 curP = rfSection_ReferenceRay.Org + axisDir * Axis;

                    // Each ray starts on the reference line and runs along the perpendicular;
                    // clipping below cuts it to the surface.
                    RayXYZ curRay = new RayXYZ(false, curP, axisDirNormaled);

                    rayList.Add(curRay);
                }

                // CLIPP
                RayXYZArray clippedRays;

                // The outer outline is passed as a polygon and the holes as a separate list.
                Poly3 pl = roofSurface as Poly3;

                Poly3List pl3 = new Poly3List();
                if (roofSurface.Holes != null && roofSurface.Holes.Count > 0)
                {
                    for (int x = 0; x < roofSurface.Holes.Count; x++)
                    {
                        pl3.Add(roofSurface.Holes[x]);
                    }
                }

                // A null clipping result produces no hatch lines.
                clippedRays = FenviVan.MelvaTix.GeoTools.AxisClipping.ClippAxisList(rayList, pl, pl3);

                // POST-PROCESS
                if (clippedRays != null)
                {
                    foreach (RayXYZ curR in clippedRays.Rays)
                    {
                        // Each clipped ray becomes a line from a copy of its origin to its end
                        // point.
                        hatchLines.Add(new Line3(curR.Org.Clone() as Vector3, curR.End));
                    }
                }
            }
			catch(Exception)
			{}
        }
    }
}
