/*
 * Breaks a solid into simpler pieces that GetGeometryType recognises as primitives, then re-merges
 * neighbouring prisms. DissectSolid can first move the solid and turn it about Z by an edge of its
 * largest downward-facing face. It then cuts the solid with axis-parallel planes through interior
 * vertex coordinates using SplitSolidsByParallelPlanes, recurses on pieces still classed Complex,
 * and finally moves the results back. OptimizePrimitives tags every piece with a
 * SolidPrimitiveEntry and repeatedly calls EachForPrimitiveInfos, which unites one pair of
 * same-type prisms sharing a face and lets OptimizePrimitive fuse coplanar faces of that union.
 * Solid.Tag and each face's Tag carry this state between the steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyOpenSolid;
using Brivelin.CySolid.Collections;

namespace Brivelin.CySolid
{
    public partial class Solid
    {
        #region Computation Values
        
        /// <summary>
        /// Primitve geometry types (Cube, Sphere, Cylinder, Pyramid, and so on).
        /// </summary>
        private enum SolidGeometryType
        {
            /// <summary>
            /// Complex is the fallback for every shape GetGeometryType does not match; only the two
            /// prism kinds take part in merging in EachForPrimitiveInfos.
            /// </summary>
            Complex = 0,
            TriangularPrism = 1, 
            RectangularPrism = 2,
            Pyramid = 3, 
            NegativePyramid = 4, 
            Tetrahedron = 5,
        }

        /// <summary>
        /// Primitive information of a solid (faces, bounds and geometry type).
        /// </summary>
        private class SolidPrimitiveEntry
        {
            /// <summary>
            /// Faces read once when the entry is built; EachForPrimitiveInfos builds a new entry
            /// for every merged solid instead of reusing one.
            /// </summary>
            public readonly Poly3ExList FacesPolys;
            /// <summary>
            /// Axis-aligned box of these faces; its min.z decides whether a matching neighbour goes
            /// to the upper or lower residue in EachForPrimitiveInfos.
            /// </summary>
            public readonly BBox3 Bounds;
            public readonly SolidGeometryType GeometryType;

            public SolidPrimitiveEntry(Solid solid)
            {
                this.FacesPolys = solid.FacesPolys();
                this.Bounds = this.FacesPolys.GetBBox();

                // Store each face plane with its inverted normal.
                foreach (Poly3Ex item in this.FacesPolys)
                {
                    Plane plane = item.GetPolygonPlane();
                    plane.Tag = plane.Normal.Inverted();
                    item.Tag = plane;
                }

                // Must run after the tagging loop, because GetGeometryType reuses the Plane found
                // in each face's Tag instead of recomputing it.
                this.GeometryType = solid.GetGeometryType(this.FacesPolys);
            }

            /// <summary>
            /// Returns the normal of the Plane cached in the face's Tag, or null when the face is
            /// null or was not tagged by a SolidPrimitiveEntry constructor.
            /// </summary>
            public static Vector3 FacePolyNormal(Poly3Ex facePoly)
            {
                if (facePoly != null)
                {
                    Plane plane = facePoly.Tag as Plane;
                    if (plane != null)
                    {
                        return plane.Normal;
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns the inverted normal cached on the face's Plane tag, with the same null cases
            /// as FacePolyNormal; comparing one face's normal with another face's inverted normal
            /// detects faces that point at each other.
            /// </summary>
            public static Vector3 FacePolyNormalInverted(Poly3Ex facePoly)
            {
                if (facePoly != null)
                {
                    Plane plane = facePoly.Tag as Plane;
                    if (plane != null)
                    {
                        return plane.Tag as Vector3;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Default number of segments for sphere construction etc.
        /// </summary>
        public const int DefaultNumberOfSegments = 32;

        /// <summary>
        /// Solid tolerance.
        /// </summary>
        private const double SolidTolerance = 1E-03;
        
        /// <summary>
        /// Solid epsilon.
        /// </summary>
        private const double SolidEpsilon = 1E-02;
        
        /// <summary>
        /// Large solid epsilon.
        /// </summary>
        private const double SolidLargeEpsilon = 10;

        #endregion

        #region Dissection

        /// <summary>
        /// Divides solids (second run before render) and gets child solids.
        /// </summary>
        private static SolidCollList DissectSolid(Solid solid, DissectionSettings settings, DissectionData data)
        {
            // Create collection container.
            SolidCollList childSolids = new SolidCollList();

            // If this solid is a primitive => copy primitive container.
            if (solid.IsPrimitve)
            {
                // A recognised primitive comes back as a single clone, so the caller owns every
                // returned solid separately from the input.
                childSolids.Add((Solid)solid.Clone());
                return childSolids;
            }

            // Return here if this volume is too small.
            if (solid.Volume() < settings.MinDissectionVolume)
            {
                // A recursive caller treats null like an empty list and keeps the undivided piece.
                Logging.Log(null, "Solid.DissectSolid", "Aborted dissection of a solid at the minimum volume.", LoggingType.Warning);
                return null;
            }

            // Return here if recursion limit is reached.
            if (data.RecursionDepth > 100)
            {
                // Depth grows by one per recursion through the DissectionData copy constructor, so
                // levels 0 to 100 run before pieces are kept as they are.
                Logging.Log(null, "Solid.DissectSolid", "Aborted dissection of a solid at recursion limit of 100!",
                    LoggingType.Warning);
                return null;
            }

            // Get polys and find base polygon.
            Poly3ExList polys = solid.FacesPolys();

            // Parallel planes to the XY-Plane.
            Poly3ExList parallelXYPlanes = new Poly3ExList();
            foreach (Poly3Ex item in polys)
            {
                Plane plane = item.GetPolygonPlane();

                // Only faces whose normal points down along -Z qualify; GetGeometryType takes its
                // base contour from the same kind of face.
                if (plane.Normal.NearEqual(Vector3.negativeUnitZ))
                {
                    parallelXYPlanes.Add(item);
                }
            }

            // Return dummy solid, if no reliable polygon is found.
            if (parallelXYPlanes.Count == 0)
            {
                Logging.Log(null, "Solid.DissectSolid", "This kind of solid is currently not supported.", LoggingType.Warning);
                // Called from Dissect, this yields no pieces at all; in recursion the caller keeps
                // the piece itself.
                return childSolids;
            }

            // Due to all those ultra-high-coincidence primitive solids, we
            // have to use the largest poly (must be unique).
            Poly3Ex largestParallelXYPlane = null;
            if (parallelXYPlanes.Count > 1)
            {
                // With several bottom faces, the largest one supplies the reference edge.
                largestParallelXYPlane = parallelXYPlanes.GetLargestPoly();
            }
            else
            {
                largestParallelXYPlane = parallelXYPlanes[0];
            }

            // Angle and both offsets stay zero unless the block below runs. It runs at the top
            // call, where Dissect sets OptimizeLocation and the copy constructor clears it for
            // children, and again at depth 2. With zeros, the moves below and the reverse moves at
            // the end change nothing.
            double angle = 0;

            // Two positions of the bounding box minimum corner point.
            Vector3 boundsOffsetStart = new Vector3();
            Vector3 boundsOffsetEnd = new Vector3();

            // Check if we want to optimize the location:
            // Sometimes the solid isn't clearly aligned by the largest bottom face.
            // Often this is a resource and performance exhausting operation.
            if (data.OptimizeLocation || data.RecursionDepth == 2)
            {
                // Find the largest right angled edge.
                Line3 edge = largestParallelXYPlane.Contours[0].GetRightAngleEdge();
                if (edge == null)
                {
                    // Otherwise get the longest edge.
                    edge = largestParallelXYPlane.Contours[0].GetLongestEdge();
                }

                // The edge's first point is moved to the origin, everything is turned about Z
                // through the origin by minus the edge's Angle, and then the bounding box minimum
                // is moved to the origin as well.
                boundsOffsetStart.CopyValuesFrom(edge.p1);

                angle = edge.Angle;

                // Calculate point to point bounding box diagonals (point - zero space origin).
                polys.Translate(-boundsOffsetStart);
                polys.Rotate(Vector3.zeroVector, Vector3.unitZ, -angle);

                // Get minimal and maximum point of the bounding box.
                BBox3 bounds = polys.GetBBox();

                // Build offset poly.
                boundsOffsetEnd.CopyValuesFrom(bounds.min);

                // Transform polys.
                polys.Translate(-boundsOffsetEnd);
            }

            //
            // Determine dissection positions.
            //

            DoubleList xDoubles = new DoubleList();
            DoubleList yDoubles = new DoubleList();
            DoubleList zDoubles = new DoubleList();

            // Cut positions come from every vertex of every contour after the transforms above, so
            // they share a frame with the moved clone added to childSolids below.
            foreach (Poly3Ex item1 in polys)
            {
                foreach (Poly3 item2 in item1.Contours)
                {
                    // Removing colinear points keeps vertices in the middle of straight edges from
                    // producing cut positions.
                    item2.Points.RemoveColinearPoints(item2.Closed);

                    foreach (Vector3 item in item2.Points)
                    {
                        xDoubles.Add(item.x);
                        yDoubles.Add(item.y);
                        zDoubles.Add(item.z);
                    }
                }
            }

            // Coordinates within SplitMarkTolerance of each other count as one position, so nearly
            // coincident vertices do not produce separate cuts.
            xDoubles.RemoveDuplicates(settings.SplitMarkTolerance);
            yDoubles.RemoveDuplicates(settings.SplitMarkTolerance);
            zDoubles.RemoveDuplicates(settings.SplitMarkTolerance);

            xDoubles.Sort();
            yDoubles.Sort();
            zDoubles.Sort();

            // The smallest and largest positions lie on the outer bounds and would cut nothing
            // off, so they are dropped. Example: x values 0, 2 and 5 leave only 2, and values 0
            // and 5 leave none. A single value, from a solid with no extent along that axis, is
            // kept.
            if (xDoubles.Count > 1)
            {
                xDoubles.RemoveAt(xDoubles.Count - 1);
                xDoubles.RemoveAt(0);
            }

            if (yDoubles.Count > 1)
            {
                yDoubles.RemoveAt(yDoubles.Count - 1);
                yDoubles.RemoveAt(0);
            }

            if (zDoubles.Count > 1)
            {
                zDoubles.RemoveAt(zDoubles.Count - 1);
                zDoubles.RemoveAt(0);
            }

            // Just in case of erroneous geometry.
            bool forceStop = false;

            // No interior position on any axis means no plane can divide the solid, so the pieces
            // skip recursion below.
            if (xDoubles.Count == 0 && yDoubles.Count == 0 && zDoubles.Count == 0)
            {
                forceStop = true;
            }

            // The clone gets the same transforms as the face polygons, so the positions found
            // above match its coordinates.
            childSolids.Add((Solid)solid.Clone());
            childSolids.Translate(-boundsOffsetStart);
            childSolids.Rotate(Vector3.zeroVector, Vector3.unitZ, -angle);
            childSolids.Translate(-boundsOffsetEnd);

            SolidCollList swap1;
            SolidCollList swap2;
            // Y planes come first when an earlier pass asked for a swap or Y has more positions
            // than X; Z planes always come last.
            if (data.SwapXY || yDoubles.Count > xDoubles.Count)
            {
                swap1 = new SolidCollList();
                if (yDoubles.Count > 0)
                {
                    // SplitSolidsByParallelPlanes clones each input, so the inputs are disposed
                    // afterwards; without positions the solids are only moved to the next list and
                    // must not be disposed.
                    Solid.SplitSolidsByParallelPlanes(childSolids, yDoubles, AxisType.Y, swap1);
                    childSolids.ClearAndDispose();
                }
                else
                {
                    swap1.AddRange(childSolids);
                    childSolids.Clear();
                }

                swap2 = new SolidCollList();
                if (xDoubles.Count > 0)
                {
                    Solid.SplitSolidsByParallelPlanes(swap1, xDoubles, AxisType.X, swap2);
                    swap1.ClearAndDispose();
                }
                else
                {
                    swap2.AddRange(swap1);
                    swap1.Clear();
                }
            }
            else
            {
                swap1 = new SolidCollList();
                if (xDoubles.Count > 0)
                {
                    Solid.SplitSolidsByParallelPlanes(childSolids, xDoubles, AxisType.X, swap1);
                    childSolids.ClearAndDispose();
                }
                else
                {
                    swap1.AddRange(childSolids);
                    childSolids.Clear();
                }

                swap2 = new SolidCollList();
                if (yDoubles.Count > 0)
                {
                    Solid.SplitSolidsByParallelPlanes(swap1, yDoubles, AxisType.Y, swap2);
                    swap1.ClearAndDispose();
                }
                else
                {
                    swap2.AddRange(swap1);
                    swap1.Clear();
                }
            }

            // Split solids by z-axis-plane.
            SolidCollList tempSolids = new SolidCollList();
            if (zDoubles.Count > 0)
            {
                Solid.SplitSolidsByParallelPlanes(swap2, zDoubles, AxisType.Z, tempSolids);
                swap2.ClearAndDispose();
            }
            else
            {
                tempSolids.AddRange(swap2);
                swap2.Clear();
            }

            // Each piece ends up in childSolids either as itself or replaced by its recursive
            // children.
            foreach (Solid item in tempSolids)
            {
                // If already dealing with a primitve, PLEASE STOP now :o)
                if (item.IsPrimitve)
                {
                    childSolids.Add(item);
                }
                else
                {
                    // (Sometimes) Give fast rotational axes changes a try :)
                    // Test target: Cylinder / Allows to split along two axes.
                    if (tempSolids.Count == 1)
                    {
                        // A single piece means the cuts divided nothing. The first time, SwapXY is
                        // set on this call's copy of data and handed to the child so it tries the
                        // other axis order; if the swap was already tried, recursion stops.
                        if (!data.SwapXY)
                        {
                            data.SwapXY = true;
                        }
                        else
                        {
                            forceStop = true;
                        }
                    }

                    // Recursion point.
                    SolidCollList recursiveChildSolids = null;
                    if(!forceStop)
                    {
                        // Each level gets a fresh DissectionData with depth plus one and location
                        // optimisation off.
                        recursiveChildSolids = Solid.DissectSolid(item, settings, new DissectionData(data));
                    }

                    if (recursiveChildSolids != null && recursiveChildSolids.Count > 0)
                    {
                        childSolids.AddRange(recursiveChildSolids);
                        // The piece is replaced by its children and released here; when recursion
                        // yields null or nothing, the piece itself is kept.
                        item.Dispose();
                    }
                    else
                    {
                        childSolids.Add(item);
                    }
                }
            }
            // Clear rather than ClearAndDispose, because every piece now belongs to childSolids or
            // has been disposed.
            tempSolids.Clear();

            // Merging runs in the local frame, before the transforms are undone.
            Solid.OptimizePrimitives(childSolids, settings);

            // Reverse relocation of dissected solid fragments.
            childSolids.Translate(boundsOffsetEnd);
            childSolids.Rotate(Vector3.zeroVector, Vector3.unitZ, angle);
            childSolids.Translate(boundsOffsetStart);

            return childSolids;
        }

        /// <summary>
        /// Optimizes primitives by reconnecting primitives by identifying a primitive
        /// solid and disconnects it, assuming that about 90% of all reeady identified
        /// primitives can be remerged with another primitive. Not checking if result
        /// is primitve, for performance purposes. Simple test on face and vertex area
        /// is performed. Expects an output collection of dissection, otherwise method areas
        /// return without effect.
        /// </summary>
        /// <param name="solids">Solid collection of the dissection.</param>
        private static void OptimizePrimitives(SolidCollList solids, DissectionSettings settings)
        {
            // Check for 'pure performance politics' - no exhausting computation.
            if (solids.Count > settings.OptimzationMaxElements)
            {
                // Returns before any tagging, so large collections keep their existing Tag values
                // and nothing is merged.
                return;
            }

            // Create true primitve infos.
            foreach (Solid item in solids)
            {
                // Overwrites any Tag set by the caller; EachForPrimitiveInfos reads these entries.
                item.Tag = new SolidPrimitiveEntry(item);
            }

            // Each pass merges at most one pair, so merging k pairs takes k passes plus a final
            // pass that finds nothing; the counter caps this at OptimzationMaxIterations.
            int i = 0;
            bool repeat;
            do
            {
                // Perform eachfor optimization.
                repeat = Solid.EachForPrimitiveInfos(solids);

                ++i;
            }
            while (repeat && i < settings.OptimzationMaxIterations);

            // Warn on reaching iteration limit, poly3 planes might be an instable concept ;-)
            if (i >= settings.OptimzationMaxIterations)
            {
                // The counter equals the limit whenever the loop used all permitted passes.
                Logging.Log(null, "OptimizePrimitives", "Exceeded iteration limit.", LoggingType.Warning);
            }
        }

        /// <summary>
        /// Each for routine of the optimizing primitives method. Removes disconnected
        /// primitve solids.
        /// </summary>
        private static bool EachForPrimitiveInfos(SolidCollList solids)
        {
            // Create new solids with disassembled primitive parts.
            SolidCollList merged = null;

            // Walks the pieces in order and stops at the first prism for which a merge succeeds;
            // later pieces wait for the next pass.
            foreach (Solid item1 in solids)
            {
                SolidPrimitiveEntry entry1 = item1.Tag as SolidPrimitiveEntry;
                if (entry1 != null)
                {
                    // Only triangular and rectangular prisms are merged; other primitive types and
                    // Complex pieces stay as they are.
                    if (entry1.GeometryType != Solid.SolidGeometryType.TriangularPrism &&
                        entry1.GeometryType != Solid.SolidGeometryType.RectangularPrism)
                    {
                        continue;
                    }

                    // Temporary solid collection contains remains of disconnected primitives.
                    SolidCollList upperResidue = null;
                    SolidCollList lowerResidue = null;

                    foreach (Solid item2 in solids)
                    {
                        if (ReferenceEquals(item1, item2))
                        {
                            continue;
                        }

                        // Try to reduce candidates, difference to this base solid overall bounding box is minimal.
                        SolidPrimitiveEntry entry2 = item2.Tag as SolidPrimitiveEntry;
                        // Only pieces of the same geometry type are candidates, and untagged
                        // pieces are ignored.
                        if (entry2 != null && entry1.GeometryType == entry2.GeometryType)
                        {
                            // Find a face, which are both equal inverted.
                            bool found = false;

                            foreach (Poly3Ex facePoly1 in entry1.FacesPolys)
                            {
                                foreach (Poly3Ex facePoly2 in entry2.FacesPolys)
                                {
                                    // Two faces match when one face's normal equals the other's
                                    // inverted normal and their outer contours have equal points.
                                    if (SolidPrimitiveEntry.FacePolyNormal(facePoly1).NearEqual(
                                            SolidPrimitiveEntry.FacePolyNormalInverted(facePoly2)))
                                    {
                                        if (facePoly1.Contours[0].AllPointsEqual(facePoly2.Contours[0], true))
                                        {
                                            // A neighbour with the same bottom height goes to the
                                            // upper residue and any other to the lower one.
                                            if (Util.NearEqual(entry1.Bounds.min.z, entry2.Bounds.min.z))
                                            {
                                                // Put to upper residue.
                                                if (upperResidue == null)
                                                {
                                                    upperResidue = new SolidCollList();
                                                }

                                                upperResidue.Add(item2);

                                                found = true;
                                            }
                                            else
                                            {
                                                // Put to lower residue.
                                                if (lowerResidue == null)
                                                {
                                                    lowerResidue = new SolidCollList();
                                                }

                                                lowerResidue.Add(item2);

                                                found = true;
                                            }
                                        }
                                        // Once a shared face is found, the remaining faces of this
                                        // neighbour are skipped.
                                        if (found)
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    SolidCollList residuesToJoin = null;
                    // Upper candidates are tried before lower ones, and the first that merges into
                    // the same type wins.
                    if (upperResidue != null && lowerResidue != null)
                    {
                        upperResidue.AddRange(lowerResidue);
                        residuesToJoin = upperResidue;
                    }
                    else if (upperResidue != null)
                    {
                        residuesToJoin = upperResidue;
                    }
                    else if (lowerResidue != null)
                    {
                        residuesToJoin = lowerResidue;
                    }

                    if (residuesToJoin != null)
                    {                        
                        foreach (Solid item in residuesToJoin)
                        {
                            // Create merged solid.
                            Solid mergedSolid = Solid.Union(item1, item);

                            // Skip in case of erroneous geometry.
                            if (!mergedSolid.IsComputable)
                            {
                                // A union that is empty or fails the integrity test is dropped,
                                // and the next candidate is tried.
                                mergedSolid.Dispose();
                                continue;
                            }

                            // Check if new solid might be primitive (e.g. no intersection).
                            Solid.OptimizePrimitive(ref mergedSolid);

                            // Create new entry.
                            SolidPrimitiveEntry mergedEntry = new SolidPrimitiveEntry(mergedSolid);

                            // Check if type is still equal.
                            if (mergedEntry.GeometryType != entry1.GeometryType)
                            {
                                // A union whose type differs from item1's is discarded, so merged
                                // pieces keep the prism kind they started with.
                                mergedSolid.Dispose();
                            }
                            else
                            {
                                // The new entry becomes the merged solid's Tag, so the next pass
                                // can match it again.
                                mergedSolid.Tag = mergedEntry;

                                // Holds the two originals and their union for the replacement step
                                // below.
                                merged = new SolidCollList(3);
                                merged.Add(item1);
                                merged.Add(item);
                                merged.Add(mergedSolid);
                                break;
                            }
                        }
                    }

                    if (merged != null)
                    {
                        break;
                    }
                }
            }

            // Finally replace old solids.
            if (merged != null && merged.Count == 3)
            {
                // Removal and insertion happen after both loops have finished, so the collection
                // is not changed while it is enumerated; returning true makes OptimizePrimitives
                // run another pass.
                if (merged[0] != null)
                {
                    merged[0].Dispose();
                    solids.Remove(merged[0]);
                }

                if (merged[1] != null)
                {
                    merged[1].Dispose();
                    solids.Remove(merged[1]);
                }

                if (merged[2] != null)
                {
                    solids.Add(merged[2]);
                }

                return true;
            }

            // False means no pair merged, which ends the loop in OptimizePrimitives.
            return false;
        }        
        
        /// <summary>
        /// Optimizes a single primitive solid by connecting it to comparable
        /// orientated primitve faces.
        /// </summary>
        private static void OptimizePrimitive(ref Solid currentPrimitive)
        {
            // Create new primitve entry.
            SolidPrimitiveEntry primitve = new SolidPrimitiveEntry(currentPrimitive);

            // join collects faces already fused into a new contour; sweeps collects the contours
            // the rebuilt solid is constructed from.
            Poly3ExList join = null;
            Poly3List sweeps = null;

            foreach (Poly3Ex item1 in primitve.FacesPolys)
            {
                foreach (Poly3Ex item2 in primitve.FacesPolys)
                {
                    // Looks for two different faces with the same normal that share an edge, so
                    // they can be replaced by one contour.
                    if (!ReferenceEquals(item1, item2) &&
                        SolidPrimitiveEntry.FacePolyNormal(item1).NearEqual(SolidPrimitiveEntry.FacePolyNormal(item2)))
                    {
                        // A face already joined as a partner is not used as a partner again.
                        if (join == null || !join.Contains(item2))
                        {
                            // Get line coincidence.
                            Line3List contourLines1 = item1.Contours[0].GetEdges();
                            Line3List contourLines2 = item2.Contours[0].GetEdges();

                            Line3 coincidence = null;
                            foreach (Line3 item in contourLines1)
                            {
                                foreach (Line3 item3 in contourLines2)
                                {
                                    if (item.NearEqual(item3, true))
                                    {
                                        coincidence = item;
                                        break;
                                    }
                                }
                                if (coincidence != null)
                                {
                                    break;
                                }
                            }

                            if (coincidence != null)
                            {
                                Poly3 contour = new Poly3();
                                contour.Closed = true;

                                int a1 = item1.Contours[0].Points.IndexOf(coincidence.p1, true);
                                int b1 = item1.Contours[0].Points.IndexOf(coincidence.p2, true);

                                int a2 = item2.Contours[0].Points.IndexOf(coincidence.p1, true);
                                int b2 = item2.Contours[0].Points.IndexOf(coincidence.p2, true);

                                // The start index for each AddRange comes from the shared edge's
                                // endpoint indices a and b: a when a > b or when the edge runs
                                // from index 0 to the last index, otherwise b. For a four-point
                                // contour, an edge at 1 and 2 starts at 2, one at 3 and 0 starts
                                // at 3, and one at 0 and 3 starts at 0.
                                if (a1 > b1 || (a1 == 0 && b1 == item1.Contours[0].Points.Count - 1))
                                {
                                    contour.Points.AddRange(item1.Contours[0].Points, a1);
                                }
                                else
                                {
                                    contour.Points.AddRange(item1.Contours[0].Points, b1);
                                }

                                if (a2 > b2 || (a2 == 0 && b2 == item2.Contours[0].Points.Count - 1))
                                {
                                    contour.Points.AddRange(item2.Contours[0].Points, a2);
                                }
                                else
                                {
                                    contour.Points.AddRange(item2.Contours[0].Points, b2);
                                }

                                // Be sure that there are no two duplicated points anymore.
                                contour.RemoveUnnecessaryPoints();

                                // The fused contour must face the same way as item1; if its plane
                                // faces the opposite way it is reversed, and in any other case the
                                // pair is not fused.
                                Plane gP = contour.GetPolygonPlane();
                                bool pass = false;
                                if (gP.Normal.NearEqual(SolidPrimitiveEntry.FacePolyNormal(item1)))
                                {
                                    pass = true;
                                }
                                else if (gP.Normal.NearEqual(SolidPrimitiveEntry.FacePolyNormalInverted(item1)))
                                {
                                    contour.Revert();
                                    pass = true;
                                }

                                if (pass)
                                {
                                    if (sweeps == null)
                                    {
                                        sweeps = new Poly3List();
                                    }

                                    sweeps.Add(contour);

                                    if (join == null)
                                    {
                                        join = new Poly3ExList();
                                    }

                                    join.Add(item1);
                                    join.Add(item2);

                                    // Stops looking for partners of item1 after one fusion; the
                                    // outer loop continues with the next face.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Nothing is rebuilt unless at least one pair was fused.
            if (join != null && sweeps != null)
            {
                // Copy primitve faces.
                foreach (Poly3Ex item in primitve.FacesPolys)
                {
                    // Faces that were not fused are copied with colinear points removed, so the
                    // rebuilt solid has the fused contours plus every untouched face.
                    if (!join.Contains(item))
                    {
                        Poly3 primitiveContour = item.Contours[0];
                        primitiveContour.Points.RemoveColinearPoints(primitiveContour.Closed);
                        sweeps.Add(primitiveContour);
                    }
                }

                Solid newSolid = new Solid();
                // This Construct overload gives every face material 0.
                newSolid.Construct(sweeps);

                // On failure the original stays in place and newSolid is disposed.
                if (!newSolid.IsComputable)
                {
                    newSolid.Dispose();
                    return;
                }

                // Only on success is the caller's solid released and replaced through the ref
                // parameter.
                currentPrimitive.Dispose();
                currentPrimitive = newSolid;
            }
        }

        /// <summary>
        /// Splits solids by mutliple parallel planes and adds the childs to the
        /// given collection.
        /// </summary>
        /// <param name="solidCollection">Solid collection which holds all solids for splitting.</param>
        /// <param name="verticalPositions">Vertical positions of split plane on the specified axis.</param>
        /// <param name="axis">X, Y, or Z Axis.</param>
        /// <param name="childSolids">Child collection solids are added to.</param>
        private static void SplitSolidsByParallelPlanes(SolidCollList solidCollection, DoubleList verticalPositions,
            AxisType axis, SolidCollList childSolids)
        {
            // Check for erroneous arguments.
            if (solidCollection == null || solidCollection.Count == 0)
            {
                // Null or empty inputs add nothing to childSolids.
                return;
            }
            if (verticalPositions == null || verticalPositions.Count == 0)
            {
                return;
            }
            if (childSolids == null)
            {
                return;
            }

            // Create a list of split places.
            List<Plane> splitPlanes = new List<Plane>(verticalPositions.Count);
            // Positions are used in list order; DissectSolid passes them sorted ascending, which
            // lets each cut keep its lower piece and continue with the upper one.
            foreach (double item1 in verticalPositions)
            {
                double position = item1;
                Plane plane = null;

                switch (axis)
                {
                    case AxisType.X:
                        // Plane with an axis unit normal at the given position; Split negates D
                        // for the call and restores it afterwards, so these planes can be reused
                        // for every solid.
                        plane = new Plane(Vector3.unitX, position);
                        break;
                    case AxisType.Y:
                        plane = new Plane(Vector3.unitY, position);
                        break;
                    case AxisType.Z:
                        plane = new Plane(Vector3.unitZ, position);
                        break;
                }

                if (plane != null)
                {
                    splitPlanes.Add(plane);
                }
            }

            // Spilt single solids.
            foreach (Solid item in solidCollection)
            {
                // Works on a clone, so the solids in solidCollection stay untouched and their
                // disposal is left to the caller.
                Solid current = (Solid)item.Clone();

                bool activeCurrent = true;

                // Reference volume for the check below, measured once per input solid.
                double volume = current.Volume();

                // Example with positions 2 and 5 on a solid spanning x 0 to 8: the first cut adds
                // the part from 0 to 2 and continues with 2 to 8, and the last cut adds 2 to 5 and
                // 5 to 8.
                for (int splitAction = 0; splitAction < splitPlanes.Count; ++splitAction)
                {

                    Plane part = (Plane)splitPlanes[splitAction];

                    Solid above = new Solid();
                    Solid below = new Solid();

                    // Split runs on a copy, so current keeps its geometry when a cut is rejected.
                    Solid copy = new Solid(current);
                    copy.Split(part, above, below, -1);
                    copy.Dispose();

                    double areaAbove = above.Volume();
                    double areaBelow = below.Volume();

                    // A cut that yields nothing, or whose parts' volumes do not add up to the
                    // reference volume by Util.NearEqual, is rejected, and the next plane is tried
                    // on current.
                    if ((above.IsEmpty && below.IsEmpty) ||
                        !Util.NearEqual(volume, areaAbove + areaBelow))
                    {
                        above.Dispose();
                        below.Dispose();

                        // On the last plane the unsplit current goes to childSolids, and
                        // activeCurrent keeps it from being disposed below.
                        if (splitAction == splitPlanes.Count - 1)
                        {
                            activeCurrent = false;

                            childSolids.Add(current);
                        }

                        continue;
                    }

                    // The lower piece is final, because later planes lie higher.
                    if (!below.IsEmpty)
                    {
                        childSolids.Add(below);
                    }
                    else
                    {
                        below.Dispose();
                    }

                    // On the last plane the upper piece is final too.
                    if (splitAction == splitPlanes.Count - 1)
                    {
                        if (!above.IsEmpty)
                        {
                            childSolids.Add(above);
                        }
                        else
                        {
                            above.Dispose();
                        }
                    }
                    else
                    {
                        if (!above.IsEmpty)
                        {
                            current.Dispose();
                            // The part above becomes the next working piece.
                            current = above;
                        }
                        else
                        {
                            // Nothing above this plane means later planes would find nothing
                            // either.
                            above.Dispose();
                            break;
                        }
                    }
                }

                // current is disposed unless it was handed to childSolids; otherwise its parts are
                // already in childSolids.
                if (activeCurrent)
                {
                    current.Dispose();
                }
            }
        }

        #endregion
    }
}
