/*
 * Draws a roof element into 2D plan views. ReplaceElement walks the roof sections found under the
 * element and gathers the surfaces of each section's creases. Depending on RoofsCutDraw, it either
 * clips those surfaces at the cut height or converts them whole into Poly3Ex polygons. It then
 * inserts fills, optional pitch hatching through DrawLinesInRoofPitch, and borders, and finally
 * the cut edges merged across all sections. DrawCrossIsobaricsLayer builds or reuses a cached roof
 * layer and draws, at two configured heights, where each roof polygon meets a horizontal plane,
 * using BuildRoofAreaIsobarics and IntersectRay. Each entry point catches and logs its own
 * exceptions, so objects inserted before a failure remain in the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyVisu;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;


namespace FenviVan.MelvaTix.Elements.Roof
{
    /// <summary>
    /// RoofReplacementDraw.
    /// </summary>
    public class RoofReplacementDraw
    {
        /// <summary>
        /// This is the roof being drawn; every inserted 2D object is registered against it and
        /// every logged error names it.
        /// </summary>
        AECRoofElement mElement;
        
        public RoofReplacementDraw(AECRoofElement roof)
        {
            mElement = roof;
        }

        /// <summary>
        /// This does a linear search and returns the first stored ray that RayXYZ.LineAboutLine
        /// accepts against testRay at tolerance 0.0001, or null. It returns the stored instance
        /// itself, so the caller can widen it in place.
        /// </summary>
        static RayXYZ FoundExistentLines(RayXYZ testRay, RayXYZArray rays)
        {
            foreach (RayXYZ ray in rays.Rays)
            {
                if (RayXYZ.LineAboutLine(ray, testRay, 0.0001))
                    return ray;
            }
            return null;
        }

        /// <summary>
        /// Returns the segment spanning the two farthest apart end points of two collinear rays.
        /// </summary>
        private static RayXYZ MergeCollinear(RayXYZ a, RayXYZ b)
        {
            // All six pairs of the four end points are tried and the farthest pair wins. For
            // example, a from (0,0,0) to (2,0,0) and b from (1,0,0) to (5,0,0) give the pair
            // (0,0,0)-(5,0,0) at distance 5.
            Vector3[] pts = { a.Org, a.End, b.Org, b.End };
            int bi = 0, bj = 1;
            // Starting below zero lets the first pair win even when all four points coincide, so
            // bi and bj always index real points.
            double best = -1.0;
            for (int i = 0; i < 4; i++)
                for (int j = i + 1; j < 4; j++)
                {
                    double d = pts[i].GetDistanceTo(pts[j]);
                    if (d > best) { best = d; bi = i; bj = j; }
                }
            return new RayXYZ(true, pts[bi], pts[bj]);
        }

        /// <summary>
        /// A crease flagged WithDoubleRoof contributes the surfaces of its DoubleRoofCrease instead
        /// of its own. It falls back to its own surfaces when that crease is null.
        /// </summary>
        private BaseObjectCollList GetRoofSurfacesFromGeometrie(BaseRoofSection section)
        {
            BaseObjectCollList resultSurfaces = new BaseObjectCollList();

            BaseObjectCollList creases = section.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape));
            foreach (BaseRoofCrease crease in creases)
            {
                if (crease.CreaseProperties.Data.WithDoubleRoof)
                {
                    BaseRoofCrease creaseOn = crease.DoubleRoofCrease;
                    if (creaseOn != null)
                    {
                        resultSurfaces.AddRange(creaseOn.FindRoofSurfaces(true));
                        continue;
                    }
                }
                resultSurfaces.AddRange(crease.FindRoofSurfaces(true));
            }
            return resultSurfaces;
        }

        internal void ReplaceElement(ViewMan2D viewMan, ViewAECProperties vProp)
        {
            try
            {
                BaseObjectCollList sections = mElement.FindChildren(typeof(BaseRoofSection), true, typeof(BaseDormer));

                if (sections != null)
                {
                    BaseRoofSection roofSection;
                    // This list is shared across all sections so that collinear cut edges from
                    // neighbouring sections merge into one segment, drawn once after the loop.
                    RayXYZArray cutRays = new RayXYZArray();
                    foreach (BaseRoofSection section in sections)
                    {
                        roofSection = section as BaseRoofSection;
                        // Poly3Ex -> cutList -> tempSurface
                        Poly3ExList roofSurfacesPoly3Exs = new Poly3ExList();
                        Poly3ExList tempSurfaces = new Poly3ExList();

                        // Calculate Transformation
                        Line3 refLine = roofSection.SectionProperties.Data.ReferenceEdge;
                        Matrix34 m34 = Matrix34.FromTwoPoints(refLine.p1, refLine.p2);
                        Matrix34.Invert(m34);

                        // load surfaces, section by section 
                        BaseObjectCollList geoRoofSurfaces = GetRoofSurfacesFromGeometrie(roofSection);

                        
                        // In cut mode each surface is clipped at RoofsCutHeight. The newList parts
                        // are drawn, while the tmpList parts go to tempSurfaces and feed their
                        // edges into cutRays.
                        if (vProp.RoofsCutDraw == true)
                        {
                            Poly3ExList newParts = new Poly3ExList();
                            
                            //Create Poly faces in Roof plane
                            foreach (BaseRoofSurface roofSurface in geoRoofSurfaces)
                            {
                                Poly3ExList newList = null;
                                Poly3ExList tmpList = null;
                                //Cut and create temporaly surface for ViewLayer ... newpart - 
                                if (roofSurface.ClipPolyBelowZMethode(vProp.RoofsCutHeight, out newList, out tmpList))
                                {
                                    newParts.AddRange(newList);                                   
                                    tempSurfaces.AddRange(tmpList);

                                    foreach (Poly3Ex poly3Ex in tmpList)
                                    {
                                        foreach (Poly3 poly3 in poly3Ex.Contours)
                                        {
                                            // Each contour is walked as a closed ring: j wraps to
                                            // 0, so a contour of n points yields n edges, the last
                                            // one joining the last point to the first.
                                            for( int i = 0; i<poly3.Points.Count; i++)
                                            {
                                                int j = i+1;
                                                if (j >= poly3.Points.Count) j = 0;

                                                RayXYZ cutRay = new RayXYZ(true, poly3.Points[i], poly3.Points[j]);
                                                RayXYZ editRay = FoundExistentLines(cutRay, cutRays);
                                                if (editRay == null)
                                                {
                                                    cutRays.Add(cutRay);
                                                }
                                                else{
                                                    // When an edge overlaps a stored one on the same line,
                                                    // the stored one is widened to cover both.
                                                    editRay.CopyValuesFrom(MergeCollinear(editRay, cutRay));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Only clipped parts are drawn in cut mode; a surface whose clip call
                            // returns false contributes nothing.
                            roofSurfacesPoly3Exs = newParts;
                        }
                        else
                        {
                            foreach (IBaseObject roofSurface in geoRoofSurfaces)
                            {
                                BaseRoofSurface baseRoofSurface = (BaseRoofSurface)roofSurface;
                                // Surfaces whose polygon comes back null are skipped. The Tag
                                // keeps the source surface so DrawLinesInRoofPitch can find its
                                // section.
                                Poly3Ex poly3Ex = BaseRoofSurface.ConstructPolyFromCyRoofSurface(baseRoofSurface.RoofSurface);

                                if (poly3Ex != null)
                                {
                                    poly3Ex.Tag = baseRoofSurface;
                                    roofSurfacesPoly3Exs.Add(poly3Ex);
                                }
                            }
                        }

                        // Draw surfaces
                        if (roofSurfacesPoly3Exs.Count > 0)
                        {
                            foreach (Poly3Ex roofSurfacesPoly3Ex in roofSurfacesPoly3Exs)
                            {
                                // The fill pass uses the hidden line style and the Cut flag, and
                                // runs before the pitch lines and borders.
                                viewMan.InsertPoly3Ex(mElement, roofSurfacesPoly3Ex, new LineProperties(LineStyle.Hidden), vProp.RoofSurfaceFillProps,
                                                        V2DObjectBehaviorFlags.Cut | V2DObjectBehaviorFlags.OnLayer | V2DObjectBehaviorFlags.Snapable);
                            }
                        }

                        // Draw roof pitch
                        if (vProp.WithLinesInRoofPitch)
                        {
                            foreach (Poly3Ex roofSurfacesPoly3Ex in roofSurfacesPoly3Exs)
                            {
                                DrawLinesInRoofPitch(viewMan, vProp, roofSurfacesPoly3Ex);
                            }
                        }

                        // Draw border
                        foreach (Poly3Ex roofSurfacesPoly3 in roofSurfacesPoly3Exs)
                        {
                            // The border pass inserts the same polygons again with the surface
                            // line properties and a solid white fill, without the Cut flag.
                            viewMan.InsertPoly3Ex(mElement, roofSurfacesPoly3, vProp.RoofSurfaceLineProps, 
                                                    new FillProperties(FillStyle.Solid, Color.White),
                                                    V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.OnLayer);
                        }
                    }

                    // This runs after every section is processed, so each merged cut edge is
                    // inserted only once.
                    if (vProp.RoofEdgesAboutCutDraw)
                    {
                        foreach (RayXYZ ray in cutRays.Rays)
                        {
                            viewMan.InsertLineSegment(mElement, ray.Org, ray.End,
                                                        vProp.RoofEdgesAboutCutLineProps, V2DObjectBehaviorFlags.Cut | V2DObjectBehaviorFlags.OnLayer | V2DObjectBehaviorFlags.Snapable);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; anything inserted before the failure stays in
                // the view.
                Logging.Log(mElement, ex.StackTrace, LoggingType.Error);
            }       
        }

        /// <summary>
        /// Hatches one surface with lines spaced RoofPitchLineDistance apart, running perpendicular
        /// in plan to its section's reference edge, then clipped to the outer contour and its
        /// holes. It returns without drawing when the Tag is not a BaseRoofSurface.
        /// </summary>
        private void DrawLinesInRoofPitch(ViewMan2D viewMan, ViewAECProperties vProp, Poly3Ex roofSurfPoly3Ex)
        {
            try
            {
                
                BaseRoofSurface roofs = roofSurfPoly3Ex.Tag as BaseRoofSurface;

                if (roofs == null)
                    return;

                BaseRoofSection roofSection = roofs.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;

                Line3 refLine = roofSection.SectionProperties.Data.ReferenceEdge;
                RayXYZ ray = new RayXYZ(true, refLine.p1, refLine.p2);
                Vector3 lineDir = Vector3.Normalize(ray.Dir);
                // hatchDir is lineDir turned 90 degrees in the XY plane with z dropped; for
                // example, (1,0,0) gives (0,1,0).
                Vector3 hatchDir = new Vector3(-lineDir.y, lineDir.x, 0.0);

                double minPitchAxisValue = 1e+99;
                double maxPitchAxisValue = -1e+99;
                double pitchAxisValue = 0.0;

                // The smallest and largest RayXYZ.GetLambdaPlumb values of the outer contour
                // points on the reference ray bound the range the hatching has to cover.
                foreach (Vector3 vector in roofSurfPoly3Ex.Contours[0].Points)
                {
                    pitchAxisValue = RayXYZ.GetLambdaPlumb(ray, vector);
                    if (pitchAxisValue < minPitchAxisValue) minPitchAxisValue = pitchAxisValue;
                    if (pitchAxisValue > maxPitchAxisValue) maxPitchAxisValue = pitchAxisValue;
                }

                // for start, begin offset is added
                minPitchAxisValue += vProp.RoofPitchLineDistance;
                // Pulling the end in slightly keeps a line from landing exactly on the far
                // boundary.
                maxPitchAxisValue -= 0.01;
                RayXYZArray pitchAxisList = new RayXYZArray();
                // For example, with min 0, max 5 and a distance of 1, lines start at 1 and stop
                // before 4.99, giving 1, 2, 3 and 4. A distance of 0 or less draws nothing instead
                // of looping endlessly.
                for(double lineAxisValue = minPitchAxisValue; vProp.RoofPitchLineDistance > 0 && lineAxisValue < maxPitchAxisValue; lineAxisValue +=  vProp.RoofPitchLineDistance)
                {
                    Vector3 axisPt = ray.Org + lineDir * lineAxisValue;
                    RayXYZ hatchRay = new RayXYZ(false, axisPt, hatchDir);
                    pitchAxisList.Add(hatchRay); 
                }
                
                Poly3 mSurface = roofSurfPoly3Ex.Contours[0] as Poly3;

                // create holes list
                Poly3List mHoleSurfaceList = new Poly3List();
                // Contour 0 is the outer boundary and every further contour is treated as a hole.
                if (roofSurfPoly3Ex.Contours.Count > 1)
                    for (int i = 1; i < roofSurfPoly3Ex.Contours.Count; i++)
                    {
                        mHoleSurfaceList.Add(roofSurfPoly3Ex.Contours[i]);
            }

                // The unbounded hatch rays are passed with the outer contour and holes to
                // AxisClipping.ClippAxisList; a null result draws nothing.
                RayXYZArray resultRays = FenviVan.MelvaTix.GeoTools.AxisClipping.ClippAxisList(pitchAxisList, mSurface, mHoleSurfaceList);

                if (resultRays != null)
                foreach (RayXYZ resultRay in resultRays.Rays)
                {
                    viewMan.InsertLineSegment(mElement, resultRay.Org, resultRay.End, vProp.RoofPitchLineProps,  V2DObjectBehaviorFlags.OnLayer);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(mElement, ex.StackTrace, LoggingType.Error);
            }

        }

        internal void DrawCrossIsobaricsLayer(ViewMan2D viewman, ViewAECProperties vProp)
        {
            try
            {
                // The two passes below use RoofIsobaricHeight1 and RoofIsobaricHeight2, each with
                // its own line properties.
                if (vProp.RoofIsobaricDraw)
                {
                    CyRoofStyle style = null;
                    BaseRoofShape roofShape = mElement as BaseRoofShape;
                    
                    // The layer is built only when cachedRoofLayer is null; later calls reuse the
                    // cached style. An element that is not a BaseRoofShape leaves style null and
                    // draws nothing.
                    if (roofShape!=null && roofShape.cachedRoofLayer ==null)
                    {
                        // create layer
                        double thickness = mElement.RoofProps.DefaultCrease.ConstructionThickness;

                        CyRoofLayerProperties layerProps = new CyRoofLayerProperties();
                        layerProps.claddingLayer = false;
                        layerProps.withWallDistances = true;
                        RoofSolidHelpElement helpElement = new RoofSolidHelpElement(eRoofSolidTyp.SOLID_TYP_BOX, null, layerProps, thickness, true);
                        style = roofShape.CreateLayer(helpElement);
                        roofShape.cachedRoofLayer = style;
                    }
                    else if (roofShape != null) style = roofShape.cachedRoofLayer;
                
                    // get roof polygons                    
                    if (style != null)
                    {
                        Poly3List roofpPolygons = style.GetRoofPolygons();
                        // The foreach casts each polygon to CyRoofSurface; a polygon of another
                        // type throws and the exception is logged below.
                        foreach (CyRoofSurface roofSurface in roofpPolygons)
                        {
                            RayXYZArray rayList = BuildRoofAreaIsobarics(roofSurface, vProp.RoofIsobaricHeight1);
                            if (rayList != null)
                            {
                                foreach (RayXYZ ray in rayList.Rays)
                                {
                                    viewman.InsertLineSegment(mElement, ray.Org, ray.End, vProp.RoofIsobaricLineProps1,
                                                            V2DObjectBehaviorFlags.OnLayer | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.Cut);
                                }
                            }
                            RayXYZArray rayList2 = BuildRoofAreaIsobarics(roofSurface, vProp.RoofIsobaricHeight2);
                            if (rayList2 != null)
                            {
                                foreach (RayXYZ ray in rayList2.Rays)
                                {
                                    viewman.InsertLineSegment(mElement, ray.Org, ray.End, vProp.RoofIsobaricLineProps2,
                                                            V2DObjectBehaviorFlags.OnLayer | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.Cut);
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(mElement, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Intersects a roof surface with the horizontal plane z = height. A surface without Rungs
        /// is cut as one plane; otherwise each rung is cut separately and the pieces are collected.
        /// Any exception yields null, which callers treat as nothing to draw.
        /// </summary>
        RayXYZArray BuildRoofAreaIsobarics(CyRoofSurface surface, double height)
        {
            try
            {
                Plane plane1 = surface.GetPolygonPlane();                
                PlanePN PlaneIsobaricZ = new PlanePN(new Vector3(0, 0, height), new Vector3(0, 0, 1));

                if (surface.Rungs == null)
                {
                    // The surface plane is rebuilt in PlanePN form from its first point and its
                    // normal.
                    PlanePN plane2 = new PlanePN(surface.Points[0], plane1.Normal);
                    return IntersectRay(surface, plane2, PlaneIsobaricZ);
                }
                else
                {
                    RayXYZArray rayList = new RayXYZArray();
                    foreach (Poly3 rung in surface.Rungs)
                    {
                        CyRoofSurface rungRoofSurface = (CyRoofSurface)rung;
                        plane1 = rungRoofSurface.GetPolygonPlane();
                        PlanePN plane2 = new PlanePN(rungRoofSurface.Points[0], plane1.Normal);
                        RayXYZArray rungRays = IntersectRay(rungRoofSurface, plane2, PlaneIsobaricZ);
                        if (rungRays != null)
                        {
                            rayList.AddRange(rungRays);
                        }
                    }

                    return rayList;
                }
            }
            catch
            {
                return null;
            }
        }

        // Crosscutline with plane
        private RayXYZArray IntersectRay(CyRoofSurface roofSurface, PlanePN plane1, PlanePN plane2)
        {
            try
            {

                // When GetInterRay yields null there is no line to clip, and the method returns
                // null.
                RayXYZ resultRay = RayXYZ.GetInterRay(plane1, plane2);

                if (resultRay == null)
                    return null;

                RayXYZArray rayList = new RayXYZArray();
                rayList.Add(resultRay);

                // This uses the same AxisClipping routine as the pitch hatching, with the surface
                // as outline and its Holes as exclusions.
                return FenviVan.MelvaTix.GeoTools.AxisClipping.ClippAxisList(rayList, roofSurface, roofSurface.Holes);
            }
            catch
            {
                return null;
            }

        }
    
        internal void DrawSectionIsobarics(ViewManSection viewMan)
        {
        }
    }
}
