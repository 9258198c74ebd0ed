/*
 * Classifies every edge of the given roof layers' surfaces by setting a type ID, active flag and
 * neighbour edge/surface in each edge's info object. Calc wraps each surface in a helper holding
 * its edges and an unnormalised normal, then pairs edges from different surfaces that lie on one
 * line and overlap. Each pair, or each single edge, is passed to ClassifyEdge, which uses slope,
 * plan direction of the normals and a dihedral angle. Unpaired edges are checked against the plane
 * and plan area of other surfaces before falling back to a no-neighbour type. A final pass
 * re-types some eaves and ridges by their direction relative to the section base line.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// Holds the layers and tolerances for one classification run; Calc must be called to fill the
    /// edge info, and a run overwrites info left by an earlier one.
    /// </summary>
    public class CalcRoofEdgeInfo
    {
        /// <summary>
        /// Sentinel returned by the angle helpers when no angle can be computed; ClassifyEdge
        /// treats any value of 499 or more as this sentinel.
        /// </summary>
        private const double InvalidAngle = 500;
        private List<CyRoofStyle> roofLayers;
        private double planeTolerance = 0.001;
        private double lineTolerance = 0.001;
        /// <summary>
        /// Maximum |rise / plan length| for an edge to count as horizontal, e.g. 0.005 allows a
        /// rise of 0.01 over a plan length of 2.
        /// </summary>
        private double slopeTolerance = 5.0 * 0.001;
        public CalcRoofEdgeInfo(CyRoofStyle layer)
        {
            roofLayers = new List<CyRoofStyle>();
            roofLayers.Add(layer);
        }

        /// <summary>
        /// The passed list itself is kept, not copied, so changes the caller makes to it before
        /// Calc are seen by Calc.
        /// </summary>
        public CalcRoofEdgeInfo(List<CyRoofStyle> roofLayerList)
        {
            roofLayers = roofLayerList;
        }

        /// <summary>
        /// Berechnung der Typid der Dachkante.
        /// </summary>
        /// <returns>true bei Erfolg, sonst false.</returns>
        public bool Calc()
        {
            // Any exception in the three passes is logged and turns into false; edges handled
            // before the failure keep their new info, the rest keep the reset values.
            try
            {
                #region Init:
                // Reset on each run so planeTolerance in LiesOnSurface and lineTolerance in
                // EdgesOverlap always start from 0.001.
                planeTolerance = 0.001;
                lineTolerance = 0.001;
                Vector3 help = new Vector3(0.0, 0.0, 1.0);
                List<RoofStatics.RoofSurfaceHelp> surfaceList = new List<RoofStatics.RoofSurfaceHelp>();
                foreach (CyRoofStyle layer in roofLayers)
                {
                    Poly3List polyList = layer.GetRoofPolygons();
                    foreach (CyRoofSurface ParentSurface in polyList)
                    {
                        Matrix34 matrix = ParentSurface.Crease.ComputeMatrix();
                        // The crease matrix maps the z axis to the surface normal; it is left
                        // unnormalised, so later code that needs a direction divides by its own
                        // length.
                        Vector3 outVec = matrix.MultNormalNotNormalize(help);
                        RoofStatics.RoofSurfaceHelp parent = new RoofStatics.RoofSurfaceHelp(ParentSurface.Crease.IsVerge, ParentSurface, outVec);
                        RayXYZArray edges = ParentSurface.GetEdges(true);
                        foreach (RayXYZ ray in edges.Rays)
                        {
                            CyRoofEdge edge = ray.Tag as CyRoofEdge;
                            // Every edge's info is cleared first, so results of a previous run
                            // cannot leak into pairing, which skips edges already marked as
                            // tested.
                            edge.Info.NeighbourEdge = null;
                            edge.Info.NeighbourSurface = null;
                            edge.Info.IsActive = false;
                            edge.Info.TypeID = 0;
                            parent.edges.Add(new RoofStatics.RoofEdgeHelp(edge, edge.Info, ray, parent));
                        }
                        surfaceList.Add(parent);
                    }
                }
                #endregion
                #region Kennzeichnun Traufkanten etc.
                foreach (RoofStatics.RoofSurfaceHelp surface in surfaceList)
                {
                    // Surfaces flagged as verge are skipped both as the edge owner here and as
                    // candidates below, so their edges keep TypeID 0.
                    if (!surface.isVerge) // ausser die spitze äusserste Fläche werden Außenkanten getestet
                    {
                        foreach (RoofStatics.RoofEdgeHelp data in surface.edges)
                        {
                            #region gibt es für jede Atticlekante die Aeusserste Aktive-Kante...
                            if (!data.isTested)
                            {
                                bool hit = false;
                                foreach (RoofStatics.RoofSurfaceHelp othersurface in surfaceList)
                                {
                                    if (!surface.Equals(othersurface) && !(othersurface.isVerge)) // niemals sich selbst testen!
                                    {
                                        #region other edges
                                        foreach (RoofStatics.RoofEdgeHelp otherdata in othersurface.edges)
                                        {
                                            #region Test für Firste und Kehle, sowie die Gaubenränder
                                            // The loop does not stop at the first overlap: data
                                            // stays pairable as the source, so a later overlapping
                                            // edge overwrites the neighbour fields, while
                                            // otherdata is marked tested and is never paired
                                            // again.
                                            if (!otherdata.isTested && EdgesOverlap(data, otherdata))
                                            {
                                                hit = true;
                                                data.info.NeighbourEdge = otherdata.edge;
                                                data.info.NeighbourSurface = otherdata.info.ParentSurface;
                                                data.isTested = true;
                                                otherdata.info.NeighbourEdge = data.edge;
                                                otherdata.info.NeighbourSurface = data.info.ParentSurface;
                                                // ClassifyEdge writes only data's type, so the same
                                                // type is copied to the partner to keep both sides
                                                // of a shared edge consistent.
                                                ClassifyEdge(data, otherdata);
                                                otherdata.info.TypeID = data.info.TypeID;
                                                otherdata.isTested = true;
                                            }
                                            #endregion
                                        }
                                        #endregion
                                    }
                                }
                                #region Test für Traufen (tiefere Flächen)
                                // An edge with no overlapping partner may still lie inside another
                                // surface, e.g. the lower rim of a dormer sitting on a larger
                                // face; holes are excluded as hosts.
                                if (!hit && data.info.TypeID == 0)
                                {
                                    foreach (RoofStatics.RoofSurfaceHelp othersurface1 in surfaceList)
                                    {
                                        // niemals sich selbst testen!
                                        if ((!surface.Equals(othersurface1)) && (!(othersurface1.isVerge) && !(othersurface1.surface.IsHole)))
                                        {
                                            if (LiesOnSurface(surface, othersurface1, data))
                                            {
                                                data.info.NeighbourSurface = othersurface1.surface;
                                                // NeighbourSurface is set but NeighbourEdge is not,
                                                // so ClassifyEdge takes its last branch and assigns
                                                // 10 for a near-horizontal edge or 9 otherwise.
                                                ClassifyEdge(data, null);
                                                hit = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                #endregion
                                #region Test für Ortgänge laufen über die Ortgangsspitze keine Flächen
                                // Reached with TypeID still 0 only if no pairing and no host
                                // surface were found; NeighbourSurface is null here, so
                                // ClassifyEdge picks eaves, verge or hole.
                                if (!hit && data.info.TypeID == 0)
                                {
                                    ClassifyEdge(data, null);
                                    // An edge left at 0 (vertical in plan) or set to 11 stays
                                    // untested.
                                    if ((data.info.TypeID != 0) && (data.info.TypeID != 11))
                                    {
                                        data.isTested = true;
                                    }
                                }
                                #endregion
                            }
                            #endregion
                        }
                    }
                }
                #endregion 
                #region Setzen der Zwergkanten
                //----------------------------------------------------------------
                // Setzen der Zwergkanten
                foreach (RoofStatics.RoofSurfaceHelp surface in surfaceList)
                {
                    if (!surface.isVerge) // ausser die spitze äusserste Fläche werden Außenkanten getestet
                    {
                        // If GetBaseLine fails it returns null, the next line then throws and Calc
                        // returns false through its catch.
                        Line2 baseline = GetBaseLine(surface.surface);
                        Vector2 baseDir = baseline.p2 - baseline.p1;
                        baseDir.Normalize();
                        foreach (RoofStatics.RoofEdgeHelp edge in surface.edges)
                        {
                            switch (edge.info.TypeID)
                            {
                                case 1: // Traufe
                                    {
                                        // Only the x and y of the unit 3D direction are taken, so
                                        // for a sloped edge the plan vector is shorter than 1 and
                                        // the dot product scales with it.
                                        Vector2 eaveDir = new Vector2(Vector3.Normalize(edge.ray.Dir));
                                        double s = baseDir.DotProduct(eaveDir);
                                        // Example: base line direction (1,0) and eave direction
                                        // (-1,0) give s = -1, so the eave runs against the base
                                        // line and becomes type 3; the 0.01 margin keeps
                                        // perpendicular edges unchanged.
                                        if (s < -0.01)
                                        {
                                            edge.info.TypeID = 3;
                                        }
                                    }
                                    break;
                                case 2: // First
                                    {
                                        Vector2 ridgeDir = new Vector2(Vector3.Normalize(edge.ray.Dir));
                                        double s = baseDir.DotProduct(ridgeDir);
                                        // Mirror of the eave test: a ridge running with the base
                                        // line (s above 0.01) becomes type 8, one running against
                                        // it stays 2.
                                        if (s > 0.01)
                                        {
                                            edge.info.TypeID = 8;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }
        /// <summary>
        /// Marks the longer edge of a pair as active; if the squared lengths differ by less than
        /// 0.00001, first wins. With no partner, first alone becomes active and nothing is cleared.
        /// </summary>
        private void SetActiveEdge(RoofStatics.RoofEdgeHelp first, RoofStatics.RoofEdgeHelp second)
        {
            if ((first != null) && (second != null))
            {
                if (first.ray.Dir.LengthSquared > (second.ray.Dir.LengthSquared - 0.00001))
                {
                    first.info.IsActive = true;
                    second.info.IsActive = false;
                }
                else
                {
                    first.info.IsActive = false;
                    second.info.IsActive = true;
                }
            }
            else
            {
                if (first != null)
                {
                    first.info.IsActive = true;
                }
            }
        }

        /// <summary>
        /// A point counts only if IsPointInside accepts it and it lies on no boundary segment; the
        /// last index is paired with index 0 so the closing segment is also checked.
        /// </summary>
        private bool IsStrictlyInside(Poly2 test, Vector2 point)
        {
            if (!test.IsPointInside(point, false, false))
            {
                return false;
            }
            for (int i = 0; i < test.Points.Count; i++)
            {
                if (i == test.Points.Count - 1)
                {
                    if (point.OnLineSegment(test.Points[i], test.Points[0]))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (point.OnLineSegment(test.Points[i], test.Points[i + 1]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether the edge lies within layer's surface: both end points must be near
        /// layer's plane and the plan position must be strictly inside its polygon.
        /// </summary>
        private bool LiesOnSurface(RoofStatics.RoofSurfaceHelp attic, RoofStatics.RoofSurfaceHelp layer, RoofStatics.RoofEdgeHelp atticData)
        {
            Vector3 firstpoint = new Vector3(atticData.edge);
            Vector3 other = atticData.edge.P2;
            // Plane through the first stored point of layer's polygon with layer's unnormalised
            // normal.
            PlanePN herediump = new PlanePN((layer.surface.Points[0].Clone() as Vector3), layer.normal.Clone() as Vector3);
            // The distance limit shrinks for short edges: a 0.0015 long edge gets min(0.001,
            // 0.0005) = 0.0005.
            double precedence = Util.Min(planeTolerance, 0.333 * firstpoint.GetDistanceTo(other));
            double test;
            test = herediump.DistanceToPointAbs(firstpoint);
            if (test > precedence)
            {
                return false;
            }
            test = herediump.DistanceToPointAbs(other);
            if (test > precedence)
            {
                return false;
            }
            Poly2 poly = new Poly2(layer.surface);
            bool istInnen = IsStrictlyInside(poly, new Vector2(firstpoint.x, firstpoint.y));
            // If the first end is strictly inside, the second end must be too; if the first end is
            // on or outside the boundary, the midpoint alone decides, so an edge starting on the
            // rim still counts.
            if (istInnen)
            {
                istInnen = IsStrictlyInside(poly, new Vector2(other.x, other.y));
            }
            else
            {
                istInnen = IsStrictlyInside(poly, new Vector2((0.5 * (firstpoint.x + other.x)), (0.5 * (firstpoint.y + other.y))));
            }
            return istInnen;
        }


        /// <summary>
        /// Die Grundliniengeometrie (Achsegeometrie) für eine bestimmte Fläche.
        /// </summary>
        private Line2 GetBaseLine(CyRoofSurface surface)
        {
            // Any exception while reading the crease's parent section is logged and yields null
            // instead of a base line.
            try
            {
                return surface.Crease.ParentSection.BaseLine;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// True only if the two rays lie on one line within lineTolerance and layer's segment
        /// reaches into attic's own span rather than lying wholly past either end of it.
        /// </summary>
        private bool EdgesOverlap(RoofStatics.RoofEdgeHelp attic, RoofStatics.RoofEdgeHelp layer)
        {
            double lambda = 0.0;
            if (RayXYZ.LineAboutLine(attic.ray, layer.ray, lineTolerance, ref lambda))
            {
                // Both ends of layer's ray are projected onto attic's ray; the results are
                // compared with attic's length, so they are treated in the same units as that
                // length.
                double projektion0 = RayXYZ.GetLambdaPlumb(attic.ray, layer.ray.Org);
                double projektion1 = RayXYZ.GetLambdaPlumb(attic.ray, layer.ray.End);
                double rayLength = attic.ray.Dir.Length - lineTolerance;
                // Example: attic length 4, projections 4 and 6: both exceed 3.999, so edges that
                // only touch end to end do not overlap; projections 3 and 6 overlap.
                if ((projektion0 > rayLength) && (projektion1 > rayLength))
                {
                    return false;
                }
                if ((projektion0 < lineTolerance) && (projektion1 < lineTolerance))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares only the plan direction of the two normals; a face whose normal has almost no
        /// horizontal part (flat roof) never counts as facing the same way as anything.
        /// </summary>
        private bool HaveSameDirection(RoofStatics.RoofSurfaceHelp surface, RoofStatics.RoofSurfaceHelp otherSurface, double precedence)
        {
            try
            {
                Vector3 normal = surface.normal.Clone() as Vector3;
                Vector3 otherNormal = otherSurface.normal.Clone() as Vector3;
                // Horizontal length of the normal, used to bring its x and y to unit length while
                // z is left as is.
                double length = Util.Sqrt((normal.x * normal.x + normal.y * normal.y));
                if (length < precedence)
                {
                    return false;
                }
                normal.x = normal.x / length;
                normal.y = normal.y / length;
                length = Util.Sqrt((otherNormal.x * otherNormal.x + otherNormal.y * otherNormal.y));
                if (length < precedence)
                {
                    return false;
                }
                otherNormal.x = otherNormal.x / length;
                otherNormal.y = otherNormal.y / length;
                // Example: normals (1,0,1) and (2,0,5) both become (1,0) in plan and match, so a
                // horizontal shared edge is a crease; (1,0,1) and (-1,0,1) differ and give a
                // ridge.
                if (Util.Abs(normal.x - otherNormal.x) < precedence && Util.Abs(normal.y - otherNormal.y) < precedence)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns the angle between two vectors in radians, in 0 to π, or InvalidAngle when either
        /// vector is near zero length.
        /// </summary>
        private double GetAngleBetween(Vector3 first, Vector3 second)
        {
            double dotProduct;
            double lengthProduct;
            double cosine = 0.0;
            lengthProduct = Util.Sqrt(first.x * first.x + first.y * first.y + first.z * first.z) * Util.Sqrt(second.x * second.x + second.y * second.y + second.z * second.z);
            // A product of lengths below 0.00001 would make the cosine meaningless, so the
            // sentinel is returned.
            if (lengthProduct < 0.00001)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            dotProduct = first.x * second.x + first.y * second.y + first.z * second.z;
            cosine = dotProduct / lengthProduct;
            // Rounding can push the cosine just past ±1, which would make the arc cosine
            // undefined, so it is clamped first.
            if (cosine < -1)
            {
                cosine = -1;
            }
            if (cosine > 1)
            {
                cosine = 1;
            }
            return Util.ACos(cosine);
        }

        /// <summary>
        /// Returns the angle between the two faces across first's edge in degrees, as 180 minus or
        /// plus the angle between normals depending on which side first's face lies and how the
        /// faces' aspects differ, or InvalidAngle.
        /// </summary>
        private double GetDihedralAngle(RoofStatics.RoofEdgeHelp first, RoofStatics.RoofEdgeHelp second)
        {
            CyRoofSurface firstSurface = first.info.ParentSurface;
            CyRoofSurface secondSurface = second.info.ParentSurface;
            Vector3 firstNormal = first.parentHelp.normal.Clone() as Vector3;
            Vector3 secondNormal = second.parentHelp.normal.Clone() as Vector3;
            if (Util.Sqrt((firstNormal.x * firstNormal.x + firstNormal.y * firstNormal.y)) < 0.00001)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            // Aspect in degrees from the normal's plan direction shifted by 90: normal (1,0) gives
            // 90, (0,1) gives 180, (0,-1) gives 0, (-1,-0.001) gives about -90 and is wrapped to
            // 270.
            double firstAspect = Util.Atan2(firstNormal.y, firstNormal.x) * 180 / Math.PI + 90;
            if (firstAspect < 0)
            {
                firstAspect += 360;
            }
            if (Util.Sqrt((secondNormal.x * secondNormal.x + secondNormal.y * secondNormal.y)) < 0.00001)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            double secondAspect = Util.Atan2(secondNormal.y, secondNormal.x) * 180 / Math.PI + 90;
            if (secondAspect < 0)
            {
                secondAspect += 360;
            }
            if (firstSurface.Points.Count < 3)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            if (secondSurface.Points.Count < 3)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            Vector3 edgeStart = new Vector3(first.edge);
            Vector3 edgeEnd = first.edge.P2;
            // The edge is ordered from its lower end upward so the probe frame does not depend on
            // the stored ray direction.
            if (edgeStart.z > edgeEnd.z + 0.00001)
            {
                Vector3 swap = edgeStart;
                edgeStart = edgeEnd;
                edgeEnd = swap;
            }
            double x = edgeEnd.x - edgeStart.x;
            double y = edgeEnd.y - edgeStart.y;
            double edgeLength = Util.Sqrt((x * x + y * y));
            if (edgeLength < 0.00001)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            // Plan angle of the edge; the rotation by its negative combined with a translation to
            // the lower end form edgeFrame, which carries probe points given relative to the edge
            // into plan coordinates.
            double num3 = Util.Atan2(y, x);
            Matrix34 edgeFrame = Matrix34.RotationZ(Util.Cos(-num3), Util.Sin(-num3));
            Matrix34 translation = Matrix34.Translation(edgeStart.x, edgeStart.y, 0);
            edgeFrame *= translation;
            Poly2 poly2 = new Poly2(firstSurface);
            // Probe point at the edge midpoint, 0.02 to the left of the edge in plan; if it is
            // inside the face, the face lies on the left side (side = 1).
            Vector3 probe = new Vector3((edgeLength / 2), 0.02, 0);
            // For a hole surface the probe offset is mirrored to the other side of the edge.
            if (firstSurface.IsHole)
            {
                probe.y = probe.y * -1;
            }
            probe = edgeFrame.MultPoint(probe);
            int side = -1;
            Vector2 probe2D = new Vector2(probe.x, probe.y);
            if (poly2.IsPointInside(probe2D))
            {
                side = 1;
            }
            else
            {
                // Second probe at a fifth of the edge length, 0.02 to the right; if inside, the
                // face lies on the right side (side = 0).
                probe.x = (edgeLength / 5);
                probe.y = -0.02;
                if (firstSurface.IsHole)
                {
                    probe.y = probe.y * -1;
                }
                probe = edgeFrame.MultPoint(probe);
                probe2D = new Vector2(probe.x, probe.y);
                if (poly2.IsPointInside(probe2D))
                {
                    side = 0;
                }
            }
            // If neither probe lands in the face, its side is unknown and no angle is returned.
            if (side < 0)
            {
                return CalcRoofEdgeInfo.InvalidAngle;
            }
            double aspectDifference = 0;
            if (side == 1)
            {
                aspectDifference = (secondAspect - firstAspect);
            }
            else
            {
                // When the face lies on the other side, the aspect difference is turned by 180
                // degrees so both sides are measured alike.
                aspectDifference = (((secondAspect - firstAspect) - 180));
            }
            if (Util.Abs(aspectDifference) < 0.00001)
            {
                aspectDifference = 0;
            }
            // Negative differences are wrapped into 0 to 360; values within 0.00001 of zero were
            // already set to exactly 0 and are not wrapped.
            if (aspectDifference < -0.00001)
            {
                aspectDifference += 360;
            }
            // Example: aspects 90 and 180 with side 1 give a difference of 90 and sine 1, so the
            // result is 180 minus the normal angle; a difference of 270 gives sine -1 and 180 plus
            // that angle.
            double sine = Util.Sin((aspectDifference * Math.PI / 180));
            if (Util.Abs(sine) < 0.001)
            {
                // A sine near zero, meaning aspects equal or opposite, is handled like a negative
                // sine.
                num3 = Math.PI + this.GetAngleBetween(firstNormal, secondNormal);
            }
            else if (sine <= 0.00001)
            {
                num3 = Math.PI + this.GetAngleBetween(firstNormal, secondNormal);
            }
            else
            {
                num3 = Math.PI - this.GetAngleBetween(firstNormal, secondNormal);
            }
            return ((num3 * 180) / Math.PI);
        }

        /// <summary>
        /// Sets first's type from the edge slope and what is known about its neighbour; returns
        /// false without setting a type when the edge has almost no plan length.
        /// </summary>
        private bool ClassifyEdge(RoofStatics.RoofEdgeHelp first, RoofStatics.RoofEdgeHelp second)
        {
            // Activity is decided before the type, so it is set even for edges that get no type.
            SetActiveEdge(first, second);
            CyRoofSurface surface = first.info.ParentSurface;
            Vector3 direction = first.ray.Dir;
            double planLength = Util.Sqrt((direction.x * direction.x + direction.y * direction.y));
            if (planLength < 0.00000001)
            {
                return false;
            }
            // Rise per unit of plan length; example: direction (3,4,0.01) gives plan length 5 and
            // slope 0.002, below the 0.005 tolerance, so the edge is horizontal.
            double slope = direction.z / planLength;
            double tolerance = this.slopeTolerance;
            // Both neighbour fields are set only through edge pairing, so second is the
            // overlapping partner here.
            if (first.info.NeighbourSurface != null && first.info.NeighbourEdge != null && !surface.Equals(first.info.NeighbourSurface))
            {
                if (Util.Abs(slope) < tolerance)
                {
                    // A horizontal edge between faces sloping opposite ways is a ridge; between
                    // faces facing the same way it is a crease.
                    if (!HaveSameDirection(first.parentHelp, second.parentHelp, 0.0001))
                    {
                        first.info.TypeID = CyRoofEdgeInfo.EDGE_Ridge;
                    }
                    else
                    {
                        first.info.TypeID = CyRoofEdgeInfo.EDGE_Crease;
                    }
                }
                else
                {
                    first.info.TypeID = CyRoofEdgeInfo.EDGE_Angle;
                    double dihedralAngle = this.GetDihedralAngle(first, second);
                    // Example: normals 60 degrees apart give 120 or 240; only 240 has a negative
                    // sine and makes the edge a valley, 120 stays EDGE_Angle. The sentinel 500 is
                    // excluded by the 499 check.
                    if (dihedralAngle < 499 && Util.Sin((dihedralAngle * Math.PI / 180)) < 0)
                    {
                        first.info.TypeID = CyRoofEdgeInfo.EDGE_Valley;
                    }
                }
            }
            else if (first.info.NeighbourSurface == null)
            {
                // No neighbour at all: horizontal edges become eaves and sloped ones verges, while
                // every edge of a hole surface becomes EDGE_Hole.
                if (Util.Abs(slope) < tolerance)
                {
                    if (!surface.IsHole)
                    {
                        first.info.TypeID = CyRoofEdgeInfo.EDGE_Eaves;
                    }
                    else
                    {
                        first.info.TypeID = CyRoofEdgeInfo.EDGE_Hole;
                    }
                }
                else if (!surface.IsHole)
                {
                    first.info.TypeID = CyRoofEdgeInfo.EDGE_Verge;
                }
                else
                {
                    first.info.TypeID = CyRoofEdgeInfo.EDGE_Hole;
                }
            }
            else if (Util.Abs(slope) < tolerance)
            {
                // Reached when a host surface was found but no partner edge: a horizontal edge
                // gets 10, a sloped one 9.
                first.info.TypeID = 10;
            }
            else
            {
                first.info.TypeID = 9;
            }
            return true;
        }
    }
}
