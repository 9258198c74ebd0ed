/*
 * Clips 2D rays against polygons. Each polygon edge is intersected with a ray, and every hit
 * stores its position along the ray in its z value. The hits are sorted by that value with near
 * duplicates dropped, and consecutive pairs become the clipped segments. The first public
 * ClippAxisList keeps the parts of each ray inside a surface with its holes cut away. The other
 * keeps the parts outside a union of polygons and passes rays that meet them fewer than twice
 * unchanged. Result segments get z set to 0 and carry the tag of their ray, and exceptions are
 * logged and give an empty array.
 */
namespace FenviVan.MelvaTix.GeoTools
{
    using System.Collections.Generic;
    using System;

    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.PrilaZo;

    /// <summary>
    /// Bestimme die Schittpunkt mittels Kap. Clipping Methode.
    /// </summary>
    public class AxisClipping
    {
        /// <summary>
        /// bestimme alle Schnittpunkte des rays mit einem Polygon.
        /// </summary>
        /// <returns>
        /// Wenn ein Schnitt vorhanden, dann liefert true, false andernfalls.
        /// </returns>
        internal static bool CalcLeftRightRayIntersections(RayXYZ ray, Poly3 sur, bool raysAsLine, out Vector3List coords)
        {
            // coords is assigned before anything else, even when false is returned, so a caller
            // still receives the single hit found when there is only one.
            coords = new Vector3List();

            // Bereits eingesetzter Wert für Rundung sowie 
            // zur Vermeidung interpoltierte Schnittstellen.
            const double EPS = 0.0001d;

            // Edges
            int cntEdge = sur.Points.Count;
            Vector3 pointTemp = new Vector3();
            Vector3 vor = null;
            Vector3 act = null;
            double lam0 = 0;
            double lam1 = 0;

            // The two branches differ only in the second range test. With raysAsLine true a hit
            // must also lie within the ray's own length, widened by EPS. Otherwise every hit on
            // the ray's line is kept, including ones before its origin.
            if (raysAsLine)
            {
                // Rays are lines.
                for (int iEdge = 0; iEdge < cntEdge; iEdge++)
                {
                    // Loop Kante / Segment
                    int inx = iEdge + 1;

                    // Überlaufkontrolle.
                    if (inx >= cntEdge)
                    {
                        // Wrapping to index 0 closes the polygon, so the last vertex joins the
                        // first and a polygon with n points yields n edges.
                        inx = 0;
                    }
                    
                    // Start (vor) und End (akt)
                    vor = sur.Points[iEdge];
                    // Only x and y go into the edge ray, so the polygon's z values are ignored.
                    act = sur.Points[inx];
                    
                    // Das Segment als Ray benutzen
                    RayXYZ edge = new RayXYZ(
                        vor.x,
                        vor.y,
                        act.x - vor.x,
                        act.y - vor.y);

                    // Berechne den Schnittpunkt der beiden Strahlen.
                    pointTemp = RayXYZ.InterSectionTwoRays(edge, ray, ref lam0);                   

                    // lam0 is the hit's position along the edge. The EPS margin at both ends keeps
                    // hits at a vertex, which then come from both edges sharing it; the near-equal
                    // copy is dropped later by sortVector3DList.
                    if (pointTemp != null &&
                        lam0 > -EPS && lam0 < edge.Dir.Length + EPS)
                    {
                        // Wir haben einen Schnittpunkt, ist er auch richtig?
                        lam1 = RayXYZ.GetLambdaPlumb(ray, pointTemp);

                        if (lam1 > -EPS && lam1 < ray.Dir.Length + EPS)
                        {
                            // Korrektur: der z-Wert wird übergeben für die spätere
                            // Sortierung nach dem z-Wert.
                            pointTemp.z = lam1;

                            // Adde Intersectionpoint
                            coords.Add(pointTemp); 
                        }
                    }
                }
            }
            else
            {
                for (int iEdge = 0; iEdge < cntEdge; iEdge++)
                {
                    // Loop Kante / Segment
                    int inx = iEdge + 1;

                    // Überlaufkontrolle.
                    if (inx >= cntEdge)
                    {
                        inx = 0;
                    }

                    // Start (vor) und End (akt)
                    vor = sur.Points[iEdge];
                    act = sur.Points[inx];
                    RayXYZ edge = new RayXYZ(
                        vor.x,
                        vor.y,
                        act.x - vor.x,
                        act.y - vor.y);

                    pointTemp = RayXYZ.InterSectionTwoRays(edge, ray, ref lam0);
                    if (pointTemp != null &&
                        lam0 > -EPS && lam0 < edge.Dir.Length + EPS)
                    {
                        lam1 = RayXYZ.GetLambdaPlumb(ray, pointTemp);
                        // Writing the ray parameter into z overwrites the point's z; the sort and
                        // the pairing later rely on z holding this parameter rather than a height.
                        pointTemp.z = lam1;
                        coords.Add(pointTemp); 
                    }
                }                
            }

            // True only for two or more hits; a single touch of a corner or an edge does not
            // count.
            return coords.Count > 1;
        }

        /// <summary>
        /// CalcLeftRightRayIntersectionsPoly3.
        /// </summary>
        private static Vector3List CalcLeftRightRayIntersections(
            RayXYZ ray, Poly3 boundary, Poly3List holes, bool raysAsLine)
        {
            Vector3List coords = new Vector3List();

            // The boundary is intersected with raysAsLine false, so its hits are not limited to
            // the ray's length. A null result means the ray meets the boundary fewer than twice.
            if (CalcLeftRightRayIntersections(ray, boundary, false, out coords))
            {
                // Statt false raysAsLine
                if (holes != null && holes.Count > 0)
                {
                    Poly2 pBoundary = new Poly2(boundary);
                    foreach (Poly3 holePoly3 in holes)
                    {
                        if (raysAsLine)
                        {
                            // When raysAsLine is set, a hole is skipped unless Poly3W.Intersection
                            // of the boundary and the hole returns at least one polygon.
                            Poly3List holeList = new Poly3List();
                            Poly3List boundaryList = new Poly3List();

                            holeList.Add(boundary);
                            boundaryList.Add(holePoly3);

                            Poly3List cpList = Poly3W.Intersection(holeList, boundaryList);
                            if (cpList == null ||
                                cpList.Count < 1)
                            {
                                continue;
                            }
                        }

                        Vector2 point = new Vector2();
                        Vector3List coordTemp = new Vector3List();
                        
                        // Wichtig false, wenn raysAsLine.
                        // Zu prüfen, wenn false oder verändert wird.
                        if (CalcLeftRightRayIntersections(ray, holePoly3, false, out coordTemp))
                        {
                            foreach (Vector3 c3d in coordTemp)
                            {
                                point.x = c3d.x;
                                point.y = c3d.y;
                                if (pBoundary.IsPointInside(point, true, true))
                                {
                                    coords.Add(c3d);
                                }
                            }
                        }
                    }
                }

                return coords;
            }
            
            return null;
        }

        /// <summary>
        /// isPntInPoly2List.
        /// </summary>
        /// <returns>
        /// true, wenn Punkt im einem Polygon liegt, false andernfalls.
        /// </returns>
        private static bool isPntInPoly2List(Poly2List list, Vector2 pnt)
        {
            // Returns true as soon as one polygon contains the point; an empty list gives false.
            foreach (Poly2 poly in list)
            {
                if (poly.IsPointInside(pnt))
                {
                    return true;
                }
            }

            return false;
        }

        private static Vector3List CalcLeftRightRayIntersections(RayXYZ ray, Poly3List cr, bool raysAsLine)
        {
            Vector3List coords = new Vector3List();

            Vector3List coordTemp;

            // Each polygon's hits are appended only when that polygon gives at least two, and the
            // combined list is left unsorted for the caller.
            foreach (Poly3 crPoly3 in cr)
            {
                coordTemp = new Vector3List();

                if (CalcLeftRightRayIntersections(ray, crPoly3, raysAsLine, out coordTemp))
                {
                    coords.AddRange(coordTemp);
                }
            }
            
            return coords;
        }

        /// <summary>
        /// sortVector3DList.
        /// </summary>
        internal static void sortVector3DList(ref Vector3List v)
        {
            Vector3 xTemp = new Vector3();
            int i, j, h;
            int n = v.Count;
            if (n < 2)
            {
                return;
            }

            // Shell sort on z with the gap halved each pass; for example, 8 points use gaps 4, 2
            // and 1, and the last pass is a plain insertion sort.
            for (h = n / 2; h > 0; h /= 2)
            {
                for (i = h; i < n; i++)
                {
                    for (j = i - h; j >= 0 && v[j].z > v[j + h].z; j -= h)
                    {
                        int k = j + h;
                        object tagLo = v[j].Tag;
                        object tagHi = v[k].Tag;
                        // Points are swapped by copying their values, so the Vector3 objects stay
                        // at their positions and only their contents move. The tags are saved
                        // first and put back crosswise, so each tag stays with its coordinates.
                        xTemp.CopyValuesFrom(v[j]);
                        v[j].CopyValuesFrom(v[k]);
                        v[k].CopyValuesFrom(xTemp);
                        v[j].Tag = tagHi;
                        v[k].Tag = tagLo;
                    }
                }
            }

            // After sorting, a point is kept only when its z exceeds the last kept z by more than
            // 0.00001. For example, z values 0.5, 0.500005 and 0.8 keep 0.5 and 0.8. The first
            // point is always kept.
            Vector3List v2 = new Vector3List();
            double mem = v[0].z;
            v2.Add(v[0]);
            for (i = 1; i < n; i++)
            {
                if (v[i].z > mem + 0.00001)
                {
                    v2.Add(v[i]);
                    mem = v[i].z;
                }
            }

            // The caller's list reference is replaced by the new list.
            v = v2;
        }

        /// <summary>
        /// Drops a point when the midpoint between it and the next point lies on an edge of the
        /// polygon, meaning that segment runs along the outline.
        /// </summary>
        private static void RemoveInvalidPoint3D(Poly2 p2d, ref Vector3List v) 
        {
            Vector3List v2 = new Vector3List();
            Vector2 c;
            Vector2 km1;
            Vector2 km2;
            bool midpointOnEdge = false;
            int anz = v.Count;
            int nk = p2d.Points.Count;
            // For each pair, the earlier point is kept when the midpoint lies on no edge. Example:
            // for points A, B and C, where the midpoint of A and B lies on an edge, A is dropped
            // and B is kept if the midpoint of B and C is off every edge.
            for (int i = 1; i < anz; i++) 
            {
                int i0 = i - 1;
                c = new Vector2();
                c.x = (v[i0].x + v[i].x) * 0.5;
                c.y = (v[i0].y + v[i].y) * 0.5;
                midpointOnEdge = false;
                for (int j = 0; j < nk; j++) 
                {
                    int j2 = j + 1;
                    if (j2 >= nk) 
                    {
                        j2 = 0;
                    }
                    
                    km1 = p2d.Points[j];
                    km2 = p2d.Points[j2];
                    if (c.OnLineSegment(km1, km2, false)) 
                    {
                        midpointOnEdge = true;
                        break;
                    }
                }

                if (!midpointOnEdge) 
                {
                    v2.Add(v[i0]);
                }
            }
            // The last point depends on the final pair alone and is kept when that pair's midpoint
            // was on no edge. With a single point the loop does not run, the flag stays false and
            // that point is kept.
            if (!midpointOnEdge) 
            {
                v2.Add(v[anz - 1]);
            }

            v = v2;
        }

        /// <summary>
        /// ClippAxisList.
        /// </summary>
        public static RayXYZArray ClippAxisList(RayXYZArray rayList, CyRoofSurface sur)
        {
            // Forwards the surface together with its own Holes list.
            return AxisClipping.ClippAxisList(rayList, sur, sur.Holes);
        }
        
        /// <summary>
        /// ClippAxisList.
        /// </summary>
        public static RayXYZArray ClippAxisList(RayXYZArray rayList, Poly3 sur, Poly3List holes)
        {
            try
            {
                RayXYZArray arrayTemp = new RayXYZArray();
                Poly3List polyOhneKreuzungen = null;
                Poly3List polyMitKreuzungen = new Poly3List();
                polyMitKreuzungen.Add(sur);
                bool crossingsVorhanden = false;

                if (holes != null)
                {
                    // The holes are merged first and then cut out of the surface; the difference
                    // replaces the single surface only when it is not null.
                    polyOhneKreuzungen = Poly3W.Union(holes);
                    if (polyOhneKreuzungen != null)
                    {
                        Poly3List polyList = Poly3W.Difference(sur, polyOhneKreuzungen);
                        if (polyList != null)
                        {
                            polyMitKreuzungen = polyList;

                            // The holes count as changing the outline when the difference is not
                            // exactly one polygon with as many points as the surface. Only then
                            // are hole hits filtered by Poly3W.Intersection in the intersection
                            // step.
                            if (polyList.Count != 1 || 
                                polyList[0].Points.Count != sur.Points.Count)
                            { 
                                crossingsVorhanden = true;
                            }
                        }
                    }
                }

                Vector3 vec1 = null;
                Vector3 vec2 = null;

                // Each polygon of the difference is clipped separately, so a ray crossing several
                // pieces yields segments from each.
                foreach (Poly3 p3 in polyMitKreuzungen)
                {
                    // calc Bounding box
                    BBox3 box = p3.GetBBox();
                    Util.Sqrt(box.Width * box.Width + box.Height * box.Height);

                    // convert Polygon to Polygon2D 
                    // (ignore z values and other attributes)
                    Poly2 p = new Poly2(p3);
                    
                    foreach (RayXYZ ri in rayList.Rays)
                    {
                        
                        // calc length of ray direction
                        double adsl = Util.Sqrt(ri.Dir.x * ri.Dir.x + ri.Dir.y * ri.Dir.y);

                        // ignore rays with zero length
                        if (adsl < 0.00001)
                        {
                            // Rays whose x,y direction is shorter than 0.00001 are dropped rather
                            // than passed through.
                            continue;
                        }
                        
                        // Hits come from the piece and from the merged holes; the merged list is
                        // null when no holes were given or the union returned null.
                        Vector3List intersections = AxisClipping.CalcLeftRightRayIntersections(ri, p3, polyOhneKreuzungen, crossingsVorhanden);
                        if (intersections != null && intersections.Count > 1)
                        {
                            // Sorting by z and dropping duplicates must come before the midpoint
                            // test, because that test compares neighbours in the list.
                            AxisClipping.sortVector3DList(ref intersections);
                            AxisClipping.RemoveInvalidPoint3D(p, ref intersections);
                            int cnt = intersections.Count - 1;
                            // Pairs 0–1, 2–3 and so on become segments, each pair taken as
                            // entering and leaving the polygon. With an odd count the last point
                            // has no partner and is ignored.
                            for (int i = 0; i < cnt; i += 2)
                            {
                                vec1 = intersections[i];
                                vec2 = intersections[i + 1];
                                RayXYZ ri2 = new RayXYZ(
                                    vec1.x, 
                                    vec1.y, 
                                    0, 
                                    vec2.x - vec1.x, 
                                    vec2.y - vec1.y, 
                                    0, 
                                    ri.Tag);
                                // Segments of length 0.0001 or less are discarded.
                                if (ri2.Dir.Length > 0.0001)
                                {
                                    arrayTemp.Add(ri2);
                                }
                            }
                        }
                    }
                }

                return arrayTemp; 
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }

            return new RayXYZArray();
        }

        /// <summary>
        /// ClippAxisList.
        /// </summary>
        public static RayXYZArray ClippAxisList(
            RayXYZArray rayList, Poly3List holes, bool raysAsLine)
        {
            try
            {
                RayXYZArray arrayTemp = new RayXYZArray();
                Poly3List polyOhneKreuzungen = null;

                // Unlike the overload above, this one keeps the parts of each ray that lie outside
                // the merged polygons.
                polyOhneKreuzungen = Poly3W.Union(holes);
                Poly2List p2dChecker = new Poly2List();
                // The 2D copies are used to test whether a ray's own start and end lie inside any
                // of the polygons.
                foreach (Poly3 p3 in polyOhneKreuzungen)
                {
                    p2dChecker.Add(new Poly2(p3));
                }

                Vector3 vec1 = null;
                Vector3 vec2 = null;
                
                foreach (RayXYZ ri in rayList.Rays)
                {
                    
                    // calc length of ray direction
                    double adsl = Util.Sqrt(ri.Dir.x * ri.Dir.x + ri.Dir.y * ri.Dir.y);

                    // ignore rays with zero length
                    if (adsl < 0.00001)
                    {
                        continue;
                    }

                    Vector3List intersections = AxisClipping.CalcLeftRightRayIntersections(
                        ri, 
                        polyOhneKreuzungen, 
                        raysAsLine);

                    // A ray with fewer than two hits in total is passed through whole, as the
                    // original ray object.
                    if (intersections != null && intersections.Count > 1)
                    {
                        Vector2 s = new Vector2(ri.Org);
                        Vector2 e = new Vector2(ri.End);
                        if (!AxisClipping.isPntInPoly2List(p2dChecker, s))
                        {
                            // A start outside every polygon is added at z 0, so the part from the
                            // start to the first hit becomes a segment.
                            intersections.Add(new Vector3(ri.Org.x, ri.Org.y, 0));
                        }

                        if (!AxisClipping.isPntInPoly2List(p2dChecker, e))
                        {
                            // The end gets z equal to the ray length, the same bound the hit
                            // parameters are tested against. Example: start 0, hits at 2 and 3 and
                            // end 5 give segments 0–2 and 3–5, leaving out the part between 2 and
                            // 3.
                            intersections.Add(
                                new Vector3(
                                    ri.Org.x + ri.Dir.x, 
                                    ri.Org.y + ri.Dir.y, 
                                    ri.Dir.Length));
                        }

                        // No midpoint filter runs here, only the sort and the duplicate removal.
                        AxisClipping.sortVector3DList(ref intersections);

                        int cnt = intersections.Count - 1;
                        for (int i = 0; i < cnt; i += 2)
                        {
                            vec1 = intersections[i];
                            vec2 = intersections[i + 1];
                            RayXYZ ri2 = new RayXYZ(
                                vec1.x, 
                                vec1.y, 
                                0, 
                                vec2.x - vec1.x, 
                                vec2.y - vec1.y, 
                                0, 
                                ri.Tag);
                            if (ri2.Dir.Length > 0.0001)
                            {
                                arrayTemp.Add(ri2);
                            }
                        }
                    }
                    else
                    {
                        arrayTemp.Add(ri);
                    }
                }

                return arrayTemp; 
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return new RayXYZArray();
            }
        }
    }
}
