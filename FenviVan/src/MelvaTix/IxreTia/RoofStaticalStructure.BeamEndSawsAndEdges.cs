/*
 * Cuts roof beams to length and links angle and valley beams to the roof edges they follow.
 * PlaceBeamEndSaws takes the beam axis, finds the crease edges that meet its lower and upper ends
 * on both adjoining surfaces, and turns them into saw planes for CncSaws. Edge lookup goes through
 * FindMatchingRay, which picks the closest ray that is nearly parallel to a given line.
 * CollectAngleAndValleyEdges gathers the hip and valley edges and stores each ray's owning surface
 * in ray.Dir.Tag, which FindValleyBoardEdge later reads. AngelAndValleySetReferences clears the
 * NcComponent links on those edges and then points each edge back to the bough of its matching
 * BeamAngleValley.
 */
using System;
using Brivelin.CyRoof;
using Brivelin.CyMath;
using Utility = Brivelin.CyMath.Util;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.IxreTia
{
	public partial class RoofStaticalStructure
	{
		private bool PlaceBeamEndSaws(CyRoofEdge edge, AECNcNodeElement element)
		{
			try
			{
				// Elements with manual geometry are left as they are; false means no saw was
				// placed.
				if (element.IsManuel(ComponentManuelFlags.geometrical))
				{
					return false;
				}
				NcNode bough = element.Bough;
				// Two points closer than 0.001 are treated as the same corner.
				double tolerance = 1E-03d;
				CyRoofEdgeInfo info  = edge.Info;
				_ = info.NeighbourEdge;
				CyRoofCreaseBase crease  = info.ParentSurface.Crease;
				CyRoofCreaseBase neighbourCrease  = info.NeighbourSurface.Crease;
				RayXYZArray edges  = crease.GetEdges(true);
				RayXYZArray neighbourEdges  = neighbourCrease.GetEdges(true);
				CyRoofEdge startEdge  = null;
				CyRoofEdge neighbourStartEdge  = null;
				CyRoofEdge endEdge  = null;
				CyRoofEdge neighbourEndEdge  = null;
				RayXYZ startRay  = null;
				RayXYZ neighbourStartRay  = null;
				RayXYZ endRay  = null;
				RayXYZ neighbourEndRay  = null;
				Vector3 start  = null;
				Vector3 end  = null;
				// The beam axis comes from the straight edge itself, from a ray stored on the
				// bough, or from a ray taken on the piece's top page at half its Y size and minus
				// half its Z size.
				if (crease.CurvePoints == null)
				{
					start = new Vector3(edge);
					end = new Vector3(edge.P2);
				}
				else if (bough.Tag is RayXYZ)
				{
					RayXYZ boughRay  = bough.Tag as RayXYZ;
					start = new Vector3(boughRay.Org);
					end = boughRay.End;
				}
				else
				{
					NcPage ncPage  = new NcPage(bough, eRefPageTyp.PIECE_TOP);
					RayXYZ pageRay  = ncPage.GetRay(0.5 * ncPage.sizeY, -0.5 * ncPage.sizeZ);
					start = new Vector3(pageRay.Org);
					end = pageRay.End;
				}
				// From here on, start is the lower end of the axis and end is the upper one, so
				// start saws cut the foot and end saws cut the head.
				if (start.z > end.z)
				{
					Vector3 swap  = new Vector3(start);
					start = end;
					end = swap;
				}
				foreach (RayXYZ ray  in edges.Rays)
				{
					Vector3 rayStart  = ray.Org;
					Vector3 rayEnd  = ray.Org + ray.Dir;
					bool startAtRayStart  = start.GetDistanceTo(rayStart) < tolerance;
					bool startAtRayEnd  = start.GetDistanceTo(rayEnd) < tolerance;
					bool endAtRayStart  = end.GetDistanceTo(rayStart) < tolerance;
					bool endAtRayEnd  = end.GetDistanceTo(rayEnd) < tolerance;
					// Skips the ray that is the beam's own edge, whichever way it runs.
					if ((startAtRayStart && endAtRayEnd) || (startAtRayEnd && endAtRayStart))
					{
						continue;
					}
					// On curved creases the axis can run along edges of the beam's own type, so
					// those edges are skipped here so they are not taken as end edges.
					if (crease.CurvePoints != null)
					{
						CyRoofEdge rayEdge  = ray.Tag as CyRoofEdge;
						if (rayEdge.Info.TypeID == info.TypeID)
						{
							continue;
						}
					}
					// A later ray touching the same end overwrites an earlier one until both ends
					// have been found.
					if (startAtRayStart || startAtRayEnd)
					{
						startEdge = (ray.Tag as CyRoofEdge);
						startRay = ray;
					}
					if (endAtRayStart || endAtRayEnd)
					{
						endEdge = (ray.Tag as CyRoofEdge);
						endRay = ray;
					}
					if (startEdge != null && endEdge != null)
					{
						break;
					}
				}
				// Runs the same search on the neighbour crease, but without the type filter.
				foreach (RayXYZ ray  in neighbourEdges.Rays)
				{
					Vector3 rayStart  = ray.Org;
					Vector3 rayEnd  = ray.Org + ray.Dir;
					bool startAtRayStart  = start.GetDistanceTo(rayStart) < tolerance;
					bool startAtRayEnd  = start.GetDistanceTo(rayEnd) < tolerance;
					bool endAtRayStart  = end.GetDistanceTo(rayStart) < tolerance;
					bool endAtRayEnd  = end.GetDistanceTo(rayEnd) < tolerance;
					if ((startAtRayStart && endAtRayEnd) || (startAtRayEnd && endAtRayStart))
					{
						continue;
					}
					if (startAtRayStart || startAtRayEnd)
					{
						neighbourStartEdge = (ray.Tag as CyRoofEdge);
						neighbourStartRay = ray;
					}
					if (endAtRayStart || endAtRayEnd)
					{
						neighbourEndEdge = (ray.Tag as CyRoofEdge);
						neighbourEndRay = ray;
					}
					if (neighbourStartEdge != null && neighbourEndEdge != null)
					{
						break;
					}
				}
				if (startEdge != null || neighbourStartEdge != null)
				{
					CyRoofEdge sawEdge  = null;
					CyRoofEdge neighbourSawEdge  = null;
					RayXYZ sawRay  = null;
					RayXYZ neighbourSawRay  = null;
					Vector3 headDir  = null;
					Vector3 headDir2  = null;
					Vector3 headOffset  = null;
					Vector3 neighbourHeadDir  = null;
					Vector3 neighbourHeadDir2  = null;
					Vector3 neighbourHeadOffset  = null;
					RoofCrease roofCrease  = crease.CreaseDataReference as RoofCrease;
					RoofCrease neighbourRoofCrease  = neighbourCrease.CreaseDataReference as RoofCrease;
					// Both creases must supply rafter head plane directions; if either fails, no
					// foot saw is placed.
					if (roofCrease.GetRafterHeadPlaneDirs(ref headDir, ref headOffset, ref headDir2) && neighbourRoofCrease.GetRafterHeadPlaneDirs(ref neighbourHeadDir, ref neighbourHeadOffset, ref neighbourHeadDir2))
					{
						new RayXYZ(false, start, end - start);
						PlanePN plane  = null;
						PlanePN secondPlane  = null;
						PlanePN neighbourPlane  = null;
						PlanePN neighbourSecondPlane  = null;
						double displacement  = 0.0;
						if (roofCrease.Rafter.CutType1 == eRafterCutType.VERGE_PLANEONLY)
						{
							displacement = 0.0;
						}
						double neighbourDisplacement  = 0.0;
						if (neighbourRoofCrease.Rafter.CutType1 == eRafterCutType.VERGE_PLANEONLY)
						{
							neighbourDisplacement = 0.0;
						}
						if (startEdge != null && startEdge.IsTyp(4))
						{
							if (edge.IsTyp(9))
							{
								// Rotating the ray direction a quarter turn in plan gives a
								// horizontal normal, e.g. dir (2,0,1) gives (0,1,0). The resulting
								// plane is vertical and contains the ray.
								Vector3 normal  = Vector3.Normalize(new Vector3(-startRay.Dir.y, startRay.Dir.x, 0.0));
								double vergeOffset  = 0.0;
								try
								{
									// Picks the higher endpoint of the start edge, so the verge
									// edge is searched at the top of that edge.
									Vector3 upperPoint  = startEdge.P2;
									if (upperPoint.z < ((Vector3)startEdge).z)
									{
										upperPoint = startEdge;
									}
									// Goes from a type 6 edge on this surface to a type 1 edge on
									// the surface beyond it. Any failure on this path is swallowed
									// and leaves the offset at 0.
									CyRoofEdge vergeEdge  = startEdge.Info.ParentSurface.FindEdge(startEdge, 6, upperPoint, 1E-04);
									if (vergeEdge != null)
									{
										CyRoofEdge neighbourVergeEdge  = vergeEdge.Info.NeighbourSurface.FindEdge(vergeEdge, 1, upperPoint, 1E-04);
										if (neighbourVergeEdge != null)
										{
											double visibleLength  = roof.RoofProps.DefaultVergeProps.VisibleLength;
											double overhang  = neighbourVergeEdge.Info.ParentSurface.Crease.Overhang;
											// Example: an overhang of 0.3 with a visible length of
											// 0.5 and a wall thickness of 0.2 moves the plane by
											// 0.5. An overhang of 0.6 leaves it in place.
											if (overhang < visibleLength)
											{
												vergeOffset = overhang + neighbourVergeEdge.Info.ParentSurface.Crease.ParentSection.WallThickness;
											}
										}
									}
								}
								catch
								{
								}
								plane = new PlanePN(new Vector3(startEdge), normal);
								plane.InParallelDisplace(vergeOffset);
							}
							else
							{
								Vector3 normal  = Vector3.Normalize(new Vector3(-startRay.Dir.y, startRay.Dir.x, 0.0));
								plane = new PlanePN(new Vector3(startEdge), normal);
								plane.InParallelDisplace(0.0 - displacement);
							}
						}
						else if (startEdge != null && startEdge.IsTyp(1))
						{
							// Type 1 start edges get a plane through the ray's midpoint with the
							// rafter head direction. An optional second plane is shifted from it
							// by headOffset.
							Vector3 point  = startRay.Org + startRay.Dir * 0.5;
							plane = new PlanePN(point, headDir);
							plane.InParallelDisplace(0.0 - displacement);
							if (headDir2 != null)
							{
								secondPlane = new PlanePN(plane.Point + headOffset, headDir2);
							}
						}
						else if (startEdge != null)
						{
							// These edge types get no plane here; they are kept so both sides can
							// be paired below.
							if (startEdge.IsTyp(2) || startEdge.IsTyp(6) || startEdge.IsTyp(7) || startEdge.IsTyp(8) || startEdge.IsTyp(9))
							{
								sawEdge = startEdge;
								sawRay = startRay;
							}
						}
						if (neighbourStartEdge != null && neighbourStartEdge.IsTyp(1))
						{
							Vector3 neighbourPoint  = neighbourStartRay.Org + neighbourStartRay.Dir * 0.5;
							neighbourPlane = new PlanePN(neighbourPoint, neighbourHeadDir);
							neighbourPlane.InParallelDisplace(0.0 - neighbourDisplacement);
							if (neighbourHeadDir2 != null)
							{
								neighbourSecondPlane = new PlanePN(neighbourPlane.Point + neighbourHeadOffset, neighbourHeadDir2);
							}
						}
						else if (neighbourStartEdge != null)
						{
							if (neighbourStartEdge.IsTyp(2) || neighbourStartEdge.IsTyp(6) || neighbourStartEdge.IsTyp(7) || neighbourStartEdge.IsTyp(8) || neighbourStartEdge.IsTyp(9))
							{
								neighbourSawEdge = neighbourStartEdge;
								neighbourSawRay = neighbourStartRay;
							}
						}
						// Both sides have a sawable edge, so the two planes are either built
						// together or reduced to a single board cut.
						if (sawEdge != null && neighbourSawEdge != null)
						{
							CyRoofEdge boardEdge  = null;
							// In both branches sawRay ends up as the type 2 ray, so the single
							// vertical plane always stands on the type 2 edge and never on the
							// type 8 one. This call passes 0.2 where the other saw calls pass 0.0.
							if (sawEdge.IsTyp(8) && neighbourSawEdge.IsTyp(2))
							{
								boardEdge = sawEdge;
								sawRay = neighbourSawRay;
							}
							if (neighbourSawEdge.IsTyp(8) && sawEdge.IsTyp(2))
							{
								boardEdge = neighbourSawEdge;
							}
							if (boardEdge != null)
							{
								plane = new PlanePN(sawRay.Org + sawRay.Dir * 0.5, Vector3.Normalize(new Vector3(-sawRay.Dir.y, sawRay.Dir.x, 0.0)));
								CncSaws.CNC_PlaceSaw(bough, start, plane, null, 0.2, true);
							}
							else
							{
								ComputeEndPlanes(false, bough, start, end, ref sawEdge, ref neighbourSawEdge, ref sawRay, ref neighbourSawRay, ref plane, ref neighbourPlane);
								CncSaws.CNC_PlaceSaw(bough, start, plane, neighbourPlane, 0.0, true);
							}
						}
						else
						{
							// If only the neighbour side has a plane, it moves into the first
							// slot, since the first plane argument must be set.
							if (plane != null || neighbourPlane != null)
							{
								if (plane == null)
								{
									plane = neighbourPlane;
									neighbourPlane = null;
								}
								CncSaws.CNC_PlaceSaw(bough, start, plane, neighbourPlane, 0.0, true);
							}
							if (secondPlane != null || neighbourSecondPlane != null)
							{
								if (secondPlane == null)
								{
									secondPlane = neighbourSecondPlane;
									neighbourSecondPlane = null;
								}
								CncSaws.CNC_PlaceSaw(bough, start, secondPlane, neighbourSecondPlane, 0.0, true);
							}
						}
					}
				}
				// Only edge types 2, 6 and 7 can produce a head saw.
				if (endEdge != null || neighbourEndEdge != null)
				{
					CyRoofEdge endSawEdge  = null;
					CyRoofEdge neighbourEndSawEdge  = null;
					RayXYZ endSawRay  = null;
					RayXYZ neighbourEndSawRay  = null;
					if (endEdge != null && (endEdge.IsTyp(2) || endEdge.IsTyp(6) || endEdge.IsTyp(7)))
					{
						endSawEdge = endEdge;
						endSawRay = endRay;
					}
					if (neighbourEndEdge != null && (neighbourEndEdge.IsTyp(2) || neighbourEndEdge.IsTyp(6) || neighbourEndEdge.IsTyp(7)))
					{
						neighbourEndSawEdge = neighbourEndEdge;
						neighbourEndSawRay = neighbourEndRay;
					}
					PlanePN endPlane  = null;
					PlanePN neighbourEndPlane  = null;
					// When both sides supply an edge, ComputeEndPlanes builds the two head planes
					// together.
					if (endSawEdge != null && neighbourEndSawEdge != null)
					{
						ComputeEndPlanes(true, bough, start, end, ref endSawEdge, ref neighbourEndSawEdge, ref endSawRay, ref neighbourEndSawRay, ref endPlane, ref neighbourEndPlane);
						CncSaws.CNC_PlaceSaw(bough, end, endPlane, neighbourEndPlane, 0.0, true);
					}
					else if (endSawEdge != null || neighbourEndSawEdge != null)
					{
						// With one side only, that edge's vertical plane through its midpoint is
						// used; it ends up in the first slot, so sidePlane is never null at the
						// saw call.
						PlanePN sidePlane  = null;
						PlanePN neighbourSidePlane  = null;
						if (endSawEdge != null)
						{
							sidePlane = new PlanePN(endSawRay.Org + endSawRay.Dir * 0.5, Vector3.Normalize(new Vector3(-endSawRay.Dir.y, endSawRay.Dir.x, 0.0)));
						}
						if (neighbourEndSawEdge != null)
						{
							neighbourSidePlane = new PlanePN(neighbourEndSawRay.Org + neighbourEndSawRay.Dir * 0.5, Vector3.Normalize(new Vector3(-neighbourEndSawRay.Dir.y, neighbourEndSawRay.Dir.x, 0.0)));
						}
						if (sidePlane != null || neighbourSidePlane != null)
						{
							if (sidePlane == null)
							{
								sidePlane = neighbourSidePlane;
								neighbourSidePlane = null;
							}
						}
						CncSaws.CNC_PlaceSaw(bough, end, sidePlane, neighbourSidePlane, 0.0, true);
					}
				}
				// True here only means that no exception occurred, including the case where no
				// adjoining edge was found and nothing was sawn.
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return false;
			}
		}

		/// <summary>
		/// Returns the roof edge stored on the best-matching ray, or null when no ray matches.
		/// </summary>
		internal CyRoofEdge FindRoofEdge(Line3 line, RayXYZArray rays, CyRoofEdge excludedEdge)
		{
			RayXYZ rayXYZ  = FindMatchingRay(line, rays, excludedEdge);
			if (rayXYZ != null)
			{
				return rayXYZ.Tag as CyRoofEdge;
			}
			return null;
		}

		/// <summary>
		/// Same as the overload above, but also returns the ray. foundRay is only written on a
		/// match; otherwise it keeps its old value.
		/// </summary>
		internal CyRoofEdge FindRoofEdge(Line3 line, RayXYZArray rays, CyRoofEdge excludedEdge, ref RayXYZ foundRay)
		{
			RayXYZ rayXYZ  = FindMatchingRay(line, rays, excludedEdge);
			if (rayXYZ != null)
			{
				foundRay = rayXYZ;
				return rayXYZ.Tag as CyRoofEdge;
			}
			return null;
		}

		/// <summary>
		/// Searches for the ray that lies nearest to the line and within 22.5 degrees of its
		/// direction, skipping rays tagged with excludedEdge. Returns null if nothing matches or if
		/// an exception occurs.
		/// </summary>
		private RayXYZ FindMatchingRay(Line3 line, RayXYZArray rays, CyRoofEdge excludedEdge)
		{
			try
			{
				RayXYZ lineRay  = new RayXYZ(true, line.p1, line.p2);
				Vector3 lineDir  = Vector3.Normalize(lineRay.Dir);
				// The first match may lie up to a quarter of the line length away, e.g. 2.0 for a
				// line of length 8.
				double maxDist  = lineRay.Dir.Length / 4.0;
				double dist  = 1E+99;
				RayXYZ rayXYZ  = null;
				foreach (RayXYZ candidate  in rays.Rays)
				{
					// With a null excludedEdge, every candidate is examined.
					if (!((Vector3)excludedEdge != (Vector3)null) || !excludedEdge.Equals(candidate.Tag))
					{
						if (RayXYZ.LineAboutLine(lineRay, candidate, maxDist, ref dist))
						{
							// A ray lies as near as its farther end (LineAboutLine gives the nearer
							// one, so a ray only meeting the line at one end tied with the ray on it).
							dist = Utility.Max(lineRay.GetPlumbPoint(candidate.Org).GetDistanceTo(candidate.Org), lineRay.GetPlumbPoint(candidate.End).GetDistanceTo(candidate.End));
							Vector3 dir  = Vector3.Normalize(candidate.Dir);
							double cosAngle  = Utility.Abs(Vector3.DotProduct(lineDir, dir));
							if (cosAngle > 0.1)
							{
								// Clamps rounding overshoot so ACos gets a value it can take and
								// parallel rays give exactly 0 degrees.
								if (cosAngle > 0.9999999999)
								{
									cosAngle = 1.0;
								}
								double angle  = Utility.RadiansToDegrees(Utility.ACos(cosAngle));
								// Each accepted ray replaces the previous one, so the last ray
								// that passes the tightened distance wins a tie.
								if (angle < 22.5)
								{
									rayXYZ = candidate;
									// Its farther end may lie past the tolerance when the line lies inside a
									// longer ray; the tolerance only ever tightens.
									maxDist = Utility.Min(maxDist, dist);
								}
							}
						}
					}
				}
				return rayXYZ;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}

		/// <summary>
		/// Convenience overload for callers that do not need the found ray.
		/// </summary>
		private CyRoofEdge FindValleyBoardEdge(BeamValleyBoard board, Line3 line, RayXYZArray rays)
		{
			RayXYZ foundRay  = null;
			return FindValleyBoardEdge(board, line, rays, ref foundRay);
		}

		private CyRoofEdge FindValleyBoardEdge(BeamValleyBoard board, Line3 line, RayXYZArray rays, ref RayXYZ foundRay)
		{
			try
			{
				// Takes the best ray for the board's edge, then the best ray among the remaining
				// edges, so the two rays can come from the surfaces on either side of the edge.
				RayXYZ firstRay  = FindMatchingRay(board.EdgeCoords, rays, null);
				RayXYZ secondRay  = FindMatchingRay(board.EdgeCoords, rays, firstRay != null ? firstRay.Tag as CyRoofEdge : null);
				CyRoofEdge firstEdge  = firstRay != null ? firstRay.Tag as CyRoofEdge : null;
				if (firstRay != null && secondRay != null)
				{
					CyRoofEdge secondEdge  = secondRay.Tag as CyRoofEdge;
					BaseRoofSection baseRoofSection  = board.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
					_ = firstRay.Dir.Tag;
					// Reads the surface stored on the ray by CollectAngleAndValleyEdges. Rays
					// taken from anywhere else have no surface there, and the resulting exception
					// makes the method log and return null.
					BaseRoofSurface baseRoofSurface  = secondRay.Dir.Tag as BaseRoofSurface;
					BaseRoofSection secondRoofSection  = baseRoofSurface.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
					// The second ray is preferred only when its surface belongs to the same
					// section as the board; in every other case the first ray is used, and it may
					// be null.
					if (baseRoofSection.Equals(secondRoofSection))
					{
						foundRay = secondRay;
						return secondEdge;
					}
				}
				foundRay = firstRay;
				return firstEdge;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}

		/// <summary>
		/// Clears the NcComponent link on every edge of every roof surface under the roof, skipping
		/// surfaces without geometry.
		/// </summary>
		internal void ResetEdgeComponents()
		{
			BaseObjectCollList baseObjectCollList  = roof.FindChildren(typeof(BaseRoofSurface), true);
			foreach (BaseRoofSurface baseRoofSurface  in baseObjectCollList)
			{
				if (baseRoofSurface.RoofSurface == null)
				{
					continue;
				}
				RayXYZArray edges  = baseRoofSurface.RoofSurface.GetEdges(true);
				foreach (RayXYZ ray  in edges.Rays)
				{
					CyRoofEdge roofEdge  = ray.Tag as CyRoofEdge;
					if (!(roofEdge == null) && roofEdge.Info != null)
					{
						roofEdge.Info.NcComponent = null;
					}
				}
			}
		}

		/// <summary>
		/// Splits the roof edges into types 6, 7 and 8 and types 8 and 9, so type 8 edges land in
		/// both arrays. Returns false when both arrays are empty.
		/// </summary>
		internal bool CollectAngleAndValleyEdges(out RayXYZArray primaryRays, out RayXYZArray secondaryRays)
		{
			BaseObjectCollList baseObjectCollList  = roof.FindChildren(typeof(BaseRoofSurface), true);
			primaryRays = new RayXYZArray();
			secondaryRays = new RayXYZArray();
			foreach (BaseRoofSurface baseRoofSurface  in baseObjectCollList)
			{
				if (baseRoofSurface.RoofSurface == null)
				{
					continue;
				}
				RayXYZArray edges  = baseRoofSurface.RoofSurface.GetEdges(true);
				foreach (RayXYZ ray  in edges.Rays)
				{
					CyRoofEdge cyRoofEdge  = ray.Tag as CyRoofEdge;
					if (!(cyRoofEdge == null) && cyRoofEdge.Info != null)
					{
						CyRoofEdgeInfo info  = cyRoofEdge.Info;
						// Every edge with info gets its surface stored here, not only the
						// collected ones. FindValleyBoardEdge depends on this.
						ray.Dir.Tag = baseRoofSurface;
						switch (info.TypeID)
						{
						case 6:
						case 7:
						case 8:
							primaryRays.Rays.Add(ray);
							break;
						}
						switch (info.TypeID)
						{
						case 9:
						case 8:
							secondaryRays.Rays.Add(ray);
							break;
						}
					}
				}
			}
			if (primaryRays.Count + secondaryRays.Count < 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Links each angle or valley beam to its roof edge and links the edge back to the beam's
		/// bough. Exceptions are logged and the method returns silently.
		/// </summary>
		public void AngelAndValleySetReferences()
		{
			try
			{
				if (!CollectAngleAndValleyEdges(out RayXYZArray rays, out RayXYZArray secondaryRays))
				{
					return;
				}
				// Merges both lists, so type 8 edges appear twice; both copies carry the same
				// edge.
				rays.AddRange(secondaryRays);
				BaseObjectCollList baseObjectCollList  = roof.FindChildren(typeof(BeamAngleValley), true);
				// Links are cleared before any are set, so an edge whose beam no longer exists
				// ends with no component.
				foreach (RayXYZ ray  in rays.Rays)
				{
					CyRoofEdge roofEdge  = ray.Tag as CyRoofEdge;
					if ((Vector3)roofEdge != (Vector3)null)
					{
						CyRoofEdgeInfo cyRoofEdgeInfo  = roofEdge.Info;
						if (cyRoofEdgeInfo != null)
						{
							cyRoofEdgeInfo.NcComponent = null;
						}
					}
				}
				foreach (IBaseObject baseObject  in baseObjectCollList)
				{
					BeamAngleValley beamAngleValley  = (BeamAngleValley)baseObject;
					// An edge matched by two beams keeps the bough of the one processed last.
					CyRoofEdge cyRoofEdge  = FindRoofEdge(beamAngleValley.EdgeCoords, rays, null);
					if (cyRoofEdge != null)
					{
						CyRoofEdgeInfo info  = cyRoofEdge.Info;
						if (info != null)
						{
							beamAngleValley.roofEdgeReference = cyRoofEdge;
							beamAngleValley.Tag = cyRoofEdge;
							info.NcComponent = beamAngleValley.Bough;
						}
					}
				}
			}
			catch (Exception a)
			{
				Logging.Log(this, a);
			}
		}
	}
}
