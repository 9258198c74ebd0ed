/*
 * Builds timber replacement pieces around roof windows and chimney holes in a crease's roof
 * surfaces: horizontal trimmer joists above and below each hole, and vertical packing pieces at
 * its left and right. The four-argument CreateReplacementTrimmers collects the qualifying holes,
 * builds their 2D outlines, the surface polygons and the surface edge rays, then calls the
 * per-hole overload for each hole. The per-hole overload lays up to four rays in local
 * coordinates, drops or clips them against hole and surface polygons and roof edges, and creates
 * new NC nodes or reuses existing trimmers. It then moves the nodes to global coordinates, trims
 * rafter ends and appends the rays to outCols. The static helpers remove AutoCNC clients from a
 * node and test two elements for solid overlap.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.NcNodeTypes;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CySolid;

namespace FenviVan.MelvaTix.IxreTia
{
	public partial class RoofStaticalStructure 
	{
		#region private functions

		/// <summary>
		/// Returns true as soon as any polygon in the list, the current hole included, clips at
		/// least one piece from the ray's 2D line; an empty list gives false.
		/// </summary>
		private bool IsCutByPolygons(RayXYZ ray, Poly2List p2List)
		{
			Line2 line = new Line2(new Vector2(ray.Org), new Vector2(ray.End));
			Line2List clippedLines;
			foreach (Poly2 poly in p2List)
			{
				clippedLines = poly.CreateClippedLines(line, true);
				if (clippedLines != null && clippedLines.Count > 0)
					return true;
			}
			return false;
		}
		/// <summary>
		/// A null ray passes through as null. The ray is dropped when any single polygon contains
		/// neither of its end points, so with two surface polygons a ray lying wholly in the first
		/// is dropped because of the second. An empty list keeps the ray.
		/// </summary>
		private RayXYZ FilterRayInsidePolygons(RayXYZ ray, Poly2List p2List)
		{
			if (ray == null)
				return null;
			Vector2 org = new Vector2(ray.Org);
			Vector2 end = new Vector2(ray.End);
			foreach (Poly2 poly in p2List)
			{
				if (!poly.IsPointInside(org) && !poly.IsPointInside(end))
					return null;
			}
			return ray;
		}
		/// <summary>
		/// Copies width and height onto tNode from the first trimmer in tlist that references ele
		/// and has an equal Position attribute. Every entry of tlist is cast to BeamTrimmerJoint,
		/// and any exception ends the method silently.
		/// </summary>
		private void ApplyTrimmerDimensions(AECElement ele, BaseObjectCollList tlist, NcNode tNode)
		{
			try
			{
				if (tNode == null)
					return;
				BeamTrimmerJoint trimmer;
				NcAttribute ncAttribute;
				NcAttribute nodeAttribute;
				foreach (IBaseObject obj in tlist)
				{
					trimmer = (BeamTrimmerJoint)obj;
					if (trimmer.HasReferenceToReplacement(ele))
					{
						ncAttribute = trimmer.Bough.Attributes.Find("Position");
						nodeAttribute = tNode.Attributes.Find("Position");
						if (ncAttribute != null && nodeAttribute != null && ncAttribute.mVal == nodeAttribute.mVal)
						{
							tNode.SetParaDouble("WY", trimmer.BeamProperties.Width);
							tNode.SetParaDouble("HZ", trimmer.BeamProperties.Height);
							break;
						}
					}
				}
			}
			catch { }
		}
		/// <summary>
		/// Handles hole i, where p3List and p2List are filled in parallel by the caller so that the
		/// same index names the same hole. p2List2 holds the surface outlines and lineAry the
		/// surface edge rays. Returns true on success and false after a logged exception.
		/// </summary>
		private bool CreateReplacementTrimmers(BaseRoofCrease creas, RayXYZArray creasSegCache, int i, Poly3List p3List, Poly2List p2List, Poly2List p2List2, RayXYZArray lineAry, BaseObjectCollList trimmings, RayXYZArray outCols)
		{
			try
			{
				AECElement replacedElement = null;
				TimberReplacementProperties replacementProps = null;
				// A window supplies its properties by type, while a chimney supplies the first
				// TimberReplacementProperties of type Rafter.
				if (p3List[i].Tag is BaseRoofWindow)
				{
					replacedElement = (BaseRoofWindow)p3List[i].Tag;
					replacementProps = ((BaseRoofWindow)p3List[i].Tag).Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
				}
				else if (p3List[i].Tag is ReplacementHoleTag)
				{
					ReplacementHoleTag chimneyExt = p3List[i].Tag as ReplacementHoleTag;
					replacedElement = chimneyExt.chimney;
					foreach (BaseProperties props in chimneyExt.chimney.Properties)
					{
						TimberReplacementProperties timberProps = props as TimberReplacementProperties;
						if (timberProps != null && timberProps.Type == eReplacementTypes.Rafter)
						{
							replacementProps = timberProps;
							break;
						}
					}
				}
				Crease crease = creas.CreaseProperties.Data;
				Poly3 surface = p3List[i];
				BBox3 boundBoz = surface.GetBBox();
				// The rafter timber of the crease gives the default cross-section for both the
				// trimmers and the packing pieces.
				double trimmerWidth = crease.GetWoodDimension(RoofComponentType.Rafter, false);
				double trimmerHeight = crease.GetWoodDimension(RoofComponentType.Rafter, true);
				double packingWidth = crease.GetWoodDimension(RoofComponentType.Rafter, false);
				double packingHeight = crease.GetWoodDimension(RoofComponentType.Rafter, true);
				// Tie-piece sizes are overwritten below, because replacementProps is non-null
				// here. Width always becomes TrimmerJoistWidth, so the first tie piece's height
				// survives only when TrimmerJoistRafterHeight is true.
				if (replacementProps != null && replacementProps.Type == eReplacementTypes.TiePiece && crease.TiePieces.Count > 0)
				{
					trimmerWidth = crease.TiePieces[0].Width;
					trimmerHeight = crease.TiePieces[0].Height;
					packingWidth = crease.TiePieces[0].Width;
					packingHeight = crease.TiePieces[0].Height;
				}
				if (replacementProps != null)
				{
					trimmerWidth = replacementProps.TrimmerJoistWidth;
					if (!replacementProps.TrimmerJoistRafterHeight)
						trimmerHeight = replacementProps.TrimmerJoistHeight;
					packingWidth = replacementProps.PackedPieceWidth;
					if (!replacementProps.PackedPieceRafterHeight)
						packingHeight = replacementProps.PackedPieceHeight;
				}
				else if (p3List[i].Tag is BaseRoofWindow)
					replacementProps = new TimberReplacementProperties(typeof(BaseRoofWindow), eReplacementTypes.RoofWindow, 0);
				else if (p3List[i].Tag is ReplacementHoleTag)
					replacementProps = new TimberReplacementProperties(typeof(BaseChimney), eReplacementTypes.Rafter, 0);
				NcTree tree = new NcTree();
				NcNode newLogNode = tree.Root.CreateLogicalNode("replacement");
				string coding = ResourceHelper.GetString("strTrimmerJoist");
				string packingCoding = ResourceHelper.GetString("strPackingPiece");
				Vector2 feature1 = new Vector2(trimmerWidth, trimmerHeight);
				Vector2 feature2 = new Vector2(packingWidth, packingHeight);
				RayXYZ topRay = null, btmRay = null;
				// Top and bottom rays exist only for surfaces with more than three points. They
				// span the bounding-box width and are inset by half the trimmer width. For
				// example, y from 0 to 1.2 with width 0.08 gives the top at 1.16 and the bottom at
				// 0.04.
				if (surface.Points.Count > 3)
				{
					double x = boundBoz.min.x;
					double d = boundBoz.Width;
					topRay = new RayXYZ(false, new Vector3(x, boundBoz.max.y - 0.5 * trimmerWidth, 0), new Vector3(d, 0, 0), new RoofStatics.TrimmerCutInfo(eTrimmerLocation.top, surface as CyRoofSurface));
					btmRay = new RayXYZ(false, new Vector3(x, boundBoz.min.y + 0.5 * trimmerWidth, 0), new Vector3(d, 0, 0), new RoofStatics.TrimmerCutInfo(eTrimmerLocation.bottom, surface as CyRoofSurface));
				}
				Poly2 replacementPoly = p2List[i];
				BBox2 bb2 = replacementPoly.GetBBox();
				RayXYZ leftRafter = null;
				RayXYZ rightRafter = null;
				double leftSpace = 0, rightSpace = 0;
				// FindBorderRafters reports the rafters and the free space to the left and right
				// of the hole's 2D box; the side pieces depend on that space.
				FindBorderRafters(trimmerWidth, creasSegCache, bb2.min.x, bb2.max.x, out leftRafter, out rightRafter, out leftSpace, out rightSpace);
				RayXYZ leftRay = null, rightRay = null;
				// Side rays run upward from packingWidth above the box bottom and are shortened by
				// one packing width at each end. For example, depth 1.0 and packing 0.06 give
				// length 0.88. No side ray is made when the length is 0.1 or less.
				double deep = boundBoz.Depth - 2 * packingWidth;
				double axis = boundBoz.min.y + packingWidth;
				if (deep > 0.1)
				{
					// A side ray is centred half a packing width outside the hole box. It is made
					// only if the free space exceeds the packing width, and it is dropped when it
					// touches any hole polygon.
					if (leftSpace > packingWidth)
					{
						leftRay = new RayXYZ(false, new Vector3(bb2.min.x - 0.5 * packingWidth, axis, 0), new Vector3(0, deep, 0), new RoofStatics.TrimmerCutInfo(eTrimmerLocation.left, surface as CyRoofSurface));
						if (IsCutByPolygons(leftRay, p2List))
							leftRay = null;
					}
					if (rightSpace > packingWidth)
					{
						rightRay = new RayXYZ(false, new Vector3(bb2.max.x + 0.5 * packingWidth, axis, 0), new Vector3(0, deep, 0), new RoofStatics.TrimmerCutInfo(eTrimmerLocation.right, surface as CyRoofSurface));
						if (IsCutByPolygons(rightRay, p2List))
							rightRay = null;
					}
				}
				topRay = FilterRayInsidePolygons(topRay, p2List2);
				btmRay = FilterRayInsidePolygons(btmRay, p2List2);
				leftRay = FilterRayInsidePolygons(leftRay, p2List2);
				rightRay = FilterRayInsidePolygons(rightRay, p2List2);
				RayXYZArray linesList = new RayXYZArray();
				if (topRay != null)
					linesList.Add(topRay);
				if (btmRay != null)
					linesList.Add(btmRay);
				if (leftRay != null)
					linesList.Add(leftRay);
				if (rightRay != null)
					linesList.Add(rightRay);
				int _newlySavedCnt = 0;
				// Each ray is intersected with every surface edge ray, and each hit point is
				// tagged with the edge it came from. Rays with zero hits or more than two hits
				// keep their geometry and get no edge references.
				foreach (RayXYZ ray in linesList.Rays)
				{
					Vector3List intersections = new Vector3List();
					NcNodeEdgeRefs edgeRefs = null;
					foreach (RayXYZ edgeRay in lineAry.Rays)
					{
						Vector3 point = RayXYZ.InterSectionTwoLines(ray, edgeRay, 1e-08);
						if (point != null)
						{
							point.Tag = edgeRay;
							intersections.Add(point);
						}
					}
					RayXYZ clippedRay = null;
					// With one hit, an origin inside the hit edge's surface means the piece runs
					// from the origin to the hit, and the edge becomes the end reference.
					// Otherwise the piece runs from the hit to the end, and the edge becomes the
					// begin reference.
					if (intersections.Count == 1)
					{
						RayXYZ hitRay = intersections[0].Tag as RayXYZ;
						CyRoofEdge hitEdge = hitRay.Tag as CyRoofEdge;
						Poly2 parentPoly = new Poly2(hitEdge.Info.ParentSurface);
						if (parentPoly.IsPointInside(new Vector2(ray.Org), true, false))
						{
							RayXYZ endRay = intersections[0].Tag as RayXYZ;
							CyRoofEdge endEdge = endRay.Tag as CyRoofEdge;
							edgeRefs = new NcNodeEdgeRefs(null, endEdge.Info.CrossReference);
							clippedRay = new RayXYZ(ray.Org, intersections[0]);
						}
						else
						{
							RayXYZ beginRay = intersections[0].Tag as RayXYZ;
							CyRoofEdge beginEdge = beginRay.Tag as CyRoofEdge;
							edgeRefs = new NcNodeEdgeRefs(beginEdge.Info.CrossReference, null);
							clippedRay = new RayXYZ(intersections[0], ray.End);
						}
						// Clipping is kept only if the result is longer than 0.3. It is written
						// into the ray's own Org and Dir, so the node creation and outCols below
						// see the clipped geometry.
						if (clippedRay.Dir.Length > 0.3)
						{
							ray.Org.CopyValuesFrom(clippedRay.Org);
							ray.Dir.CopyValuesFrom(clippedRay.Dir);
							var rayExt = ray.Tag as RoofStatics.TrimmerCutInfo;
							rayExt.axisEdgeRefs = edgeRefs;
							_newlySavedCnt++;
						}
					}
					else if (intersections.Count == 2)
					{
						clippedRay = new RayXYZ(intersections[0], intersections[1]);
						if (clippedRay.Dir.Length > 0.3)
						{
							RayXYZ beginRay = intersections[0].Tag as RayXYZ;
							RayXYZ endRay = intersections[1].Tag as RayXYZ;
							CyRoofEdge beginEdge = beginRay.Tag as CyRoofEdge;
							CyRoofEdge endEdge = endRay.Tag as CyRoofEdge;
							edgeRefs = new NcNodeEdgeRefs(beginEdge.Info.CrossReference, endEdge.Info.CrossReference); //使用了光线里的额外信息记录该设备很和那些光线相交，后面会用到
							ray.Org.CopyValuesFrom(clippedRay.Org);
							ray.Dir.CopyValuesFrom(clippedRay.Dir);
							var rayExt = ray.Tag as RoofStatics.TrimmerCutInfo;
							rayExt.axisEdgeRefs = edgeRefs;
							_newlySavedCnt++;
						}
					}
				}
				// Finds the crease's existing non-tie-piece trimmers for this element, sorted by
				// their Position attribute; if two share a position, the later one wins.
				BaseObjectCollList tList = creas.FindChildren(typeof(BeamTrimmerJoint), true);
				BeamTrimmerJoint topTrimmer = null;
				BeamTrimmerJoint btmTrimmer = null;
				BeamTrimmerJoint lftTrimmer = null;
				BeamTrimmerJoint rgtTrimmer = null;
				foreach (BeamTrimmerJoint trimmer in tList)
				{
					if (trimmer.HasReferenceToReplacement(replacedElement) && !trimmer.IsTiePieceTrimmer)
					{
						NcAttribute posAttr = trimmer.Bough.Attributes.Find("Position");
						if (posAttr != null)
						{
							if (posAttr.mVal == "Top")
								topTrimmer = trimmer;
							else if (posAttr.mVal == "Btm")
								btmTrimmer = trimmer;
							else if (posAttr.mVal == "Lft")
								lftTrimmer = trimmer;
							else if (posAttr.mVal == "Rgt")
								rgtTrimmer = trimmer;
						}
					}
				}
				NcNode newNode1 = null;
				NcNode newNode2 = null;
				NcNode newNode3 = null;
				NcNode newNode4 = null;
				Matrix34 toLocal = Matrix34.Invert(creas.globalMatrix);
				// Each side follows the same rule. In automatic mode, when IsAutomaticJoint
				// accepts the existing trimmer, a new beam node is built and marked with its
				// Position. In manual mode with an existing trimmer, trans2abbund reuses that
				// trimmer's Bough. Otherwise that side gets no node. Top and bottom use the
				// trimmer coding and sizes; left and right use the packing ones.
				if (!replacementProps.GeometricManuelTop && IsAutomaticJoint(topTrimmer))
				{
					newNode1 = CreateBeamNodeOnRay(coding, newLogNode, topRay, feature1, AxisTyp.Timber.eTRIMMERJOINT);
					if (newNode1 != null)
						newNode1.Attributes.Add(new NcAttribute("Position", "Top", false));
				}
				else if (replacementProps.GeometricManuelTop && topTrimmer != null)
					newNode1 = trans2abbund(toLocal, topRay, topTrimmer.Bough);
				if (!replacementProps.GeometricManuelBtm && IsAutomaticJoint(btmTrimmer))
				{
					newNode2 = CreateBeamNodeOnRay(coding, newLogNode, btmRay, feature1, AxisTyp.Timber.eTRIMMERJOINT);
					if (newNode2 != null)
						newNode2.Attributes.Add(new NcAttribute("Position", "Btm", false));
				}
				else if (replacementProps.GeometricManuelBtm && btmTrimmer != null)
					newNode2 = trans2abbund(toLocal, btmRay, btmTrimmer.Bough);
				if (!replacementProps.GeometricManuelLft && IsAutomaticJoint(lftTrimmer))
				{
					newNode3 = CreateBeamNodeOnRay(packingCoding, newLogNode, leftRay, feature2, AxisTyp.Timber.ePACKINGPIECE);
					if (newNode3 != null)
						newNode3.Attributes.Add(new NcAttribute("Position", "Lft", false));
				}
				else if (replacementProps.GeometricManuelLft && lftTrimmer != null)
					newNode3 = trans2abbund(toLocal, leftRay, lftTrimmer.Bough);
				if (!replacementProps.GeometricManuelRgt && IsAutomaticJoint(rgtTrimmer))
				{
					newNode4 = CreateBeamNodeOnRay(packingCoding, newLogNode, rightRay, feature2, AxisTyp.Timber.ePACKINGPIECE);
					if (newNode4 != null)
						newNode4.Attributes.Add(new NcAttribute("Position", "Rgt", false));
				}
				else if (replacementProps.GeometricManuelRgt && rgtTrimmer != null)
					newNode4 = trans2abbund(toLocal, rightRay, rgtTrimmer.Bough);
				NcBaseObjCollection newNodes = new NcBaseObjCollection();
				if (newNode1 != null)
					newNodes.Add(newNode1);
				if (newNode2 != null)
					newNodes.Add(newNode2);
				if (newNode3 != null)
					newNodes.Add(newNode3);
				if (newNode4 != null)
					newNodes.Add(newNode4);
				foreach (NcNode ncNode in newNodes)
				{
					// Nodes are built in crease-local coordinates and are moved to global ones
					// here. The node's ray is replaced by a transformed copy, and its original tag
					// is carried over so that the cut info stays attached.
					Matrix34 matrix = ncNode.Matrix * creas.globalMatrix;
					ncNode.TransformCoordinates(true, matrix);
					RayXYZ nodeRay = ncNode.Tag as RayXYZ;
					if (nodeRay != null)
					{
						object tag = nodeRay.Tag;
						RayXYZ transRay = RayXYZ.TransCoordinates(nodeRay, creas.globalMatrix);
						transRay.Tag = tag;
						ncNode.Tag = transRay;
					}
				}
				// Runs only when at least one ray was clipped to an edge. For each surface edge,
				// the new nodes whose ray records that edge's cross reference as a begin or end
				// edge are gathered once each, and their ends are cut there.
				if (_newlySavedCnt > 0)
				{
					foreach (RayXYZ edgeRay in lineAry.Rays)
					{
						try
						{
							CyRoofEdge edge = edgeRay.Tag as CyRoofEdge;
							CyRoofEdge crossEdge = edge.Info.CrossReference;
							NcBaseObjCollection touchingNodes = new NcBaseObjCollection();
							foreach (NcNode node in newNodes)
							{
								RayXYZ nodeRay = node.Tag as RayXYZ;
								RoofStatics.RafterCutInfo rayExt = nodeRay.Tag as RoofStatics.RafterCutInfo;
								if (rayExt != null && rayExt.axisEdgeRefs != null && (crossEdge.Equals(rayExt.axisEdgeRefs.mEdgeOnBegin) || crossEdge.Equals(rayExt.axisEdgeRefs.mEdgeOnEnd)))
								{
									bool exist = false;
									foreach (NcNode other in touchingNodes)
									{
										if (node.Equals(other))
											exist = true;
									}
									if (!(exist))
										touchingNodes.Add(node);
								}
							}
							if (touchingNodes.Count > 0)
							{
								CutRafterEnds(crease, crossEdge, touchingNodes, 0, false);
							}
						}
						catch (Exception e) { Logging.Log(this, e); }
					}
				}
				// Gives each ray's cut info a back-reference to its node, so that callers reading
				// outCols can reach the node.
				foreach (NcNode ncNode2 in newNodes)
				{
					RayXYZ nodeRay = ncNode2.Tag as RayXYZ;
					RoofStatics.TrimmerCutInfo rayExt = nodeRay.Tag as RoofStatics.TrimmerCutInfo;
					rayExt.ncNode = ncNode2;
					if (outCols != null)
						outCols.Add(nodeRay);
				}
				return true;
			}
			catch (Exception e) { Logging.Log(this, e); }
			return false;
		}

		/// <summary>
		/// Returns true without work when the rafter cache is empty, or when there are no roof
		/// windows and no chimneys. Returns false when no hole qualifies.
		/// </summary>
		private bool CreateReplacementTrimmers(BaseRoofCrease creas, RayXYZArray cache, BaseObjectCollList m_MaterialStructure, RayXYZArray outCols)
		{
			try
			{
				Crease crease = creas.CreaseProperties.Data;
				if (cache == null || cache.Count < 1)
					return true;
				if (crease.RoofWindowList == null || crease.RoofWindowList.Count < 1)
					if (creas.ParentSectionElement.Chimneys.Count < 1)
						return true;
				Matrix34 toLocal = creas.inverseGlobalMatrix;
				Poly3List surfaces = creas.localSurfaces;


				//// positionieren alle Koordinaten von Dachfenstern und Schornsteinen
				crease.ReplacementHoleMoveCoordinatesNearRafters(toLocal, surfaces, cache);



				// holes3 and holes2 are filled in step so that their indices match for the
				// per-hole overload. Windows use the replacement outline from GetReplacementPoly,
				// and chimney holes use their own outline only when GetReplacementSegWithRafter
				// accepts them. The tags are copied so that the per-hole code can tell the two
				// kinds apart.
				Poly3List holes3 = new Poly3List();
				Poly2List holes2 = new Poly2List();
				foreach (Poly3 poly in surfaces)
				{
					CyRoofSurface roofSurface = poly as CyRoofSurface;
					if (roofSurface.Holes != null)
					{
						foreach (Poly3 hole in roofSurface.Holes)
						{
							CyRoofSurface holeSurface = hole as CyRoofSurface;
							BaseRoofWindow window = holeSurface.Tag as BaseRoofWindow;
							if (window != null)
							{
								holes3.Add(holeSurface);
								holes3[holes3.Count - 1].Tag = holeSurface.Tag;
								holes2.Add(new Poly2(crease.GetReplacementPoly(null, toLocal, window)));
								holes2[holes2.Count - 1].Tag = holeSurface.Tag;
							}
							ReplacementHoleTag chimneyExt = holeSurface.Tag as ReplacementHoleTag;
							if (chimneyExt != null)
							{
								Poly2 holePoly = new Poly2(holeSurface as Poly3);
								if (crease.GetReplacementSegWithRafter(holeSurface, cache))
								{
									holes3.Add(holeSurface as Poly3);
									holes3[holes3.Count - 1].Tag = holeSurface.Tag;
									holes2.Add(holePoly);
									holes2[holes2.Count - 1].Tag = holePoly.Tag;
								}
							}
						}
					}
				}
				if (holes3.Count < 1)
					return false;
				// The surface outlines and edge rays are built once and shared by every hole.
				Poly2List surfacePolys = new Poly2List();
				RayXYZArray edgeRays = new RayXYZArray();
				foreach (Poly3 poly in surfaces)
				{
					CyRoofSurface roofSurface = poly as CyRoofSurface;
					edgeRays.AddRange(roofSurface.GetEdges(false));
					surfacePolys.Add(new Poly2(roofSurface));
				}
				// The result of each per-hole call is ignored, so one failing hole does not stop
				// the others.
				for (int i = 0; i < holes3.Count; i++)
				{
					CreateReplacementTrimmers(creas, cache, i, holes3, holes2, surfacePolys, edgeRays, m_MaterialStructure, outCols);
				}
				return true;
			}
			catch (Exception e) { Logging.Log(this, e); }
			return false;
		}
		#endregion
        
		#region 供静态函数使用的函数 
		/// <summary>
		/// Removes the node's clients that carry an AutoCNC attribute, limited by the filter when
		/// one is given. Matches are collected before removal so that Clients is not changed while
		/// it is being enumerated. Returns true if anything was removed.
		/// </summary>
		internal static bool RemoveAutoCncClients(NcNode node, NcNodeFilterCollection filter)
		{
			try
			{
				NcBaseObjCollection toRemove = new NcBaseObjCollection();
				if (filter == null)
				{
					foreach (NcBaseNode client in node.Clients)
					{
						if (client.Attributes.Find("AutoCNC") != null)
							toRemove.Add(client);
					}
				}
				else
				{
					foreach (NcBaseNode client in node.Clients)
					{
						if (filter.IsIn(client) && client.Attributes.Find("AutoCNC") != null)
							toRemove.Add(client);
					}
				}
				foreach (NcBaseNode client in toRemove)
				{
					node.Clients.Remove(client);
				}
				return toRemove.Count > 0;
			}
			catch (Exception e) { Brivelin.PrilaZo.Logging.Log(null, e); }
			return false;
		}
		/// <summary>
		/// Reports a collision when any pair of solids intersects with a volume above 5e-07. A null
		/// intersection, an element without solids, or an exception, which is logged, all give
		/// false.
		/// </summary>
		public static bool TestCollisonOfTwoElements(AECElement ele1, AECElement ele2)
		{
			try
			{
				if (ele1.Solids.Count < 1 || ele2.Solids.Count < 1)
					return false;

				foreach (Solid k in ele1.Solids)
				{
					foreach (Solid j in ele2.Solids)
					{
						Solid s = Solid.Intersection(k, j);
						if (s != null)
						{
							double d = s.Volume();
							if (d > 5e-07)
							{
								return true;
							}
						}
					}
				}
				return false; 
			}
			catch { Logging.Log(null, "TestCollisonOfTwoElements", LoggingType.Error); }
			return false;
		}
		#endregion

	}
}
