/*
 * Builds and reconciles the tie-piece beams of a roof from computed axes. GetTiePieceAxes turns
 * existing tie beams into axes. TiePiecesInsertIntoRoof matches new axes against those existing
 * axes and then reuses, rebuilds or creates BeamTiePiece elements. It finally deletes existing
 * ties that were not reused and carry no manual flags. TiePiecesInsertTrimmerJoists hands each
 * crease its own trimmer axes, and ComputeEndPlanes with its helpers derives the two end cut
 * planes of a beam from neighbouring roof edges.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using c = FenviVan.MelvaTix.Elements;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Materials;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.CAM;
using Infragistics.Win.UltraWinListView;

namespace FenviVan.MelvaTix.IxreTia
{
	public partial class RoofStaticalStructure
	{
		/// <summary>
		/// Builds the axis from the bough's global origin to the point at beam length along its
		/// local X. Any exception, including a tie with no crease parent, is logged and yields
		/// null.
		/// </summary>
		private RayXYZ GetTiePieceAxis(BeamTiePiece tiePiece, double levelZ, Vector3 direction, ref int templateIndex)
		{
			try
			{
				Matrix34 globalMatrix = tiePiece.Bough.ComputeGlobalMatrix();
				// The tie piece itself becomes the ray's tag, and TiePiecesInsertIntoRoof reads it
				// back from a matched axis to find the tie to reuse.
				RayXYZ axis = new RayXYZ(true, globalMatrix.Origin, globalMatrix.MultPointX(tiePiece.NcBeamProperties.Length), tiePiece);
				BaseRoofCrease crease = tiePiece.Parent.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

				// The "TempIndex" attribute is written by TiePiecesInsertIntoRoof on newly created
				// ties. Only when it is found is templateIndex filled and the origin height
				// overridden.
				if (tiePiece.Bough.Attributes.GetValue("TempIndex", ref templateIndex))
				{
					if (templateIndex >= 0)
					{
						TiePiece template = crease.CreaseProperties.Data.TiePieces[templateIndex];
						// Only the origin's z changes. For example, support height 2.5, height 0.2
						// and level 10 give z = 12.7.
						axis.Org.z = template.SupportHeight + template.Height + levelZ;
					}
					else
					{
						// A negative stored index only writes a trace line and leaves the axis at
						// its bough height.
						Trace.WriteLine("ACHTUNG: unsinniger Index auf Zange/Lasche");
					}
				}

				return axis;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex, LoggingType.Error);
				return null;
			}
		}
		
		/// <summary>
		/// Axes that come back null are skipped, so the result can be shorter than the input and
		/// its positions need not match the input's. Every element must be a BeamTiePiece, or the
		/// cast throws to the caller.
		/// </summary>
		private RayXYZArray GetTiePieceAxes(BaseObjectCollList tiePieces)
		{
			int templateIndex = -1;
			RayXYZArray axes = new RayXYZArray();
			// The level is read once and shared by every axis.
			double levelZ = roof.GetLevelZ();
			Vector3 direction = new Vector3(1.0,0.0,0.0);
			foreach (IBaseObject obj in tiePieces)
			{
				BeamTiePiece tiePiece = (BeamTiePiece) obj;
				RayXYZ axis = GetTiePieceAxis(tiePiece, levelZ, direction, ref templateIndex);
				
				if (axis != null)
				{
					axes.Add(axis);
				}
			}
			return axes;
		}
		
		/// <summary>
		/// Returns only newly created tie beams, since reused ones are not added. On any exception
		/// it logs and returns null.
		/// </summary>
		public BaseObjectCollList TiePiecesInsertIntoRoof(RayXYZArray axisList, BaseObjectCollList existTieList, bool alwaysOverride)
		{
			BaseObjectCollList insertedList;
			
			try
			{
				insertedList = new BaseObjectCollList();
				RayXYZArray axes = axisList;

				// Without override and with existing ties, an axis is kept only if it lies on some
				// existing tie axis; unmatched axes are dropped entirely. Otherwise every axis is
				// used and no matching happens here.
				if ((!alwaysOverride) && (existTieList.Count > 0))
				{
					axes = new RayXYZArray();
					double distance = 0.0;
					RayXYZArray existAxes = GetTiePieceAxes(existTieList);
					foreach(RayXYZ axis in axisList.Rays)
					{
						RayXYZ matchingAxis = null;
						
						foreach(RayXYZ existAxis in existAxes.Rays)
						{
							// The first existing axis within tolerance 0.1 wins, so the order of
							// existing axes decides ties between candidates.
							if (RayXYZ.LineAboutLine(axis, existAxis, 0.1, ref distance))
							{
								matchingAxis = existAxis;
								break;
							}
						}
						
						if (matchingAxis != null)
						{
							axes.Add(axis);
							RoofStatics.TiePieceInfo axisInfo = axis.Tag as RoofStatics.TiePieceInfo;
							
							if (axisInfo != null)
							{
								axisInfo.parentTiePice = matchingAxis.Tag as BeamTiePiece;
								
								// Clipped axes leave the matched existing axis in the pool, so
								// several clipped axes may share one existing tie. A non-clipped
								// match consumes it.
								if (!axisInfo.IsClipped)
								{
									existAxes.Rays.Remove(matchingAxis);
								}
							}
						}
					}
				}

				AECMaterial material = null;
				
				try
				{	
					// On failure the error is logged and material stays null, and insertion goes
					// on.
					int materialIndex = 7;
					material = roof.RoofProps.Materials[materialIndex] as AECMaterial;
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
				
				BaseNcBeamProperties beamProperties = new BaseNcBeamProperties(typeof(BeamTiePiece), eNcBeamTypes.FreeTimber, true);
				// Starts with every existing tie; reused ties are taken out, and whatever is left
				// is deleted after the loop.
				BaseObjectCollList remainingTies = new BaseObjectCollList(existTieList);
				BaseObjectCollList reusedTies = new BaseObjectCollList();

				for(int index = 0; index < axes.Rays.Count; index++)
				{
					RayXYZ ray = axes.Item(index);
					// Axes without an NC node are skipped silently.
					NcNode ncNode = TiePieceGetNcNode(ray);
					
					if (ncNode != null)
					{
						RoofStatics.TiePieceInfo rayInfo = ray.Tag as RoofStatics.TiePieceInfo;
						// Assumes every axis tag is a TiePieceInfo. Any other tag throws here and aborts
						// the whole insertion with a null result.
						BeamTiePiece existingTie = rayInfo.parentTiePice;
						
						// An existing tie is reused only the first time an axis points to it.
						// Later axes naming the same tie fall through and create new beams.
						if ((existingTie != null) && (!reusedTies.Contains(existingTie)))
						{
							reusedTies.Add(existingTie);
							
							// Ties without geometric manual edits get a new bough in a fresh tree
							// and a rebuilt solid. Manually shaped ties keep their geometry and
							// only take the node's tag.
							if (!existingTie.IsManuel(ComponentManuelFlags.geometrical))
							{
								NcTree tree = new NcTree();
								existingTie.Bough = tree.Root.AddClient(ncNode);
								existingTie.ConstructSolidGeometry();
							}
							else
							{
								existingTie.Bough.Tag = ncNode.Tag;
							}
							
							remainingTies.Remove(existingTie);
						}
						else
						{
							// Copies the shared template properties combined with this axis's
							// node.
							BaseNcBeamProperties properties = new BaseNcBeamProperties(beamProperties, ncNode);
							Document document = null;
							
							if (roof != null)
							{
								document = roof.Document;
							}
							
							BeamTiePiece tiePiece = new BeamTiePiece(document, properties);
							tiePiece.CopyMaterialFrom(material);
							RoofStatics.RafterCutInfo planeInfo = rayInfo.cutInfo.mPlane1.Tag as RoofStatics.RafterCutInfo;
							
							// The cut info's first plane is preferred, and the second is used only
							// if the first carries no RafterCutInfo tag. With neither, the created tie beam
							// is never added to the roof.
							if (planeInfo == null)
							{
								// The cut info's first plane is preferred; the second is used only
								// if the first has no RafterCutInfo tag, and with neither the new
								// beam is not added to the roof.
								planeInfo = rayInfo.cutInfo.mPlane2.Tag as RoofStatics.RafterCutInfo;
							}
							
							if (planeInfo != null)
							{
								BaseRoofSurface surface = planeInfo.parentBeam.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;
								
								if (surface != null)
								{
									Crease creaseData = planeInfo.parentCrease.CreaseProperties.Data;
									
									if (creaseData != null)
									{
										// Stores the template's position on the node as
										// "TempIndex", which GetTiePieceAxis later uses to set the
										// axis height.
										int templateIndex = creaseData.TiePieces.IndexOf (rayInfo.tiePieceTemplate);
										
										if (templateIndex >= 0)
										{
											ncNode.Attributes.Set(new NcAttribute("TempIndex", templateIndex.ToString(), false));
										}
									}
									
									// A new tie is returned and attached only when a parent roof
									// surface is found.
									insertedList.Add(tiePiece);
									surface.AddChildElement(tiePiece, false);
								}
								else
								{
									Logging.Log(this, "--> no referece to a roof surface", LoggingType.Error);
								}
							}
						}
					}
				}
				
				// Leftover ties are removed only if they have an AECElement parent and none of the
				// copied, geometrical, transformed or rotated manual flags is set.
				foreach (IBaseObject obj in remainingTies)
				{
					BeamTiePiece remainingTie = (BeamTiePiece) obj;
					AECElement parentElement = remainingTie.Parent as AECElement;
					
					if (parentElement != null)
					{
						if (!remainingTie.IsManuel(ComponentManuelFlags.copied))
						{
							if (!remainingTie.IsManuel(ComponentManuelFlags.geometrical))
							{
								if (!remainingTie.IsManuel(ComponentManuelFlags.transformed) && (!remainingTie.IsManuel(ComponentManuelFlags.rotated)))
								{
									parentElement.RemoveChildElement(remainingTie, false);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				insertedList = null;
			}
			return insertedList;
		}
		
		/// <summary>
		/// For each crease it collects tie-piece trimmers and the trimmer axes whose TrimmerCutInfo
		/// names that crease, then calls AddTrimmJoiners. Whatever remains in tieTrimmers
		/// afterwards is removed, so a crease with no matching axes loses all collected tie
		/// trimmers. An exception is logged and the remaining creases are skipped.
		/// </summary>
		public void TiePiecesInsertTrimmerJoists(RayXYZArray trimmerAxArray)
		{
			try
			{
				BaseObjectCollList creases = roof.FindChildren(typeof(BaseRoofCrease), true);
				
				foreach(BaseRoofCrease crease in creases)
				{
					BaseObjectCollList trimmers = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(crease, typeof(BeamTrimmerJoint), true);
					BaseObjectCollList tieTrimmers = new BaseObjectCollList();
					
					foreach(IBaseObject trimmerObj in trimmers)
					{
						BeamTrimmerJoint trimmer = (BeamTrimmerJoint) trimmerObj;
						
						if (trimmer.IsTiePieceTrimmer)
						{
							tieTrimmers.Add(trimmer);
						}
					}
					
					RayXYZArray creaseAxes = new RayXYZArray();
					
					foreach(RayXYZ axis in trimmerAxArray.Rays)
					{
						RoofStatics.TrimmerCutInfo axisInfo = axis.Tag as RoofStatics.TrimmerCutInfo;
						
						if (axisInfo != null)
						{
							if (axisInfo.parentCrease.Equals(crease))
							{
								creaseAxes.Add(axis);
							}
						}
					}
					
					if (creaseAxes.Count > 0)
					{
						AddTrimmJoiners(crease, creaseAxes, ref tieTrimmers);
					}
					
					foreach(IBaseObject obsoleteObj in tieTrimmers)
					{
						BeamTrimmerJoint obsoleteTrimmer = (BeamTrimmerJoint) obsoleteObj;
						crease.RemoveChildElement(obsoleteTrimmer, false);
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
		
		/// <summary>
		/// Looks at the edge's own NC component, then only at its direct neighbour's. It returns
		/// the first NcNode whose Typ equals nodeType, or null.
		/// </summary>
		private NcNode FindEdgeNcNode(CyRoofEdge edge, int nodeType)
		{
			try
			{
				CyRoofEdgeInfo edgeInfo = edge.Info;
				
				if (edgeInfo == null)
				{
					return null;
				}
				
				NcNode node = edgeInfo.NcComponent as NcNode;
				
				if ((node != null) && (node.Typ == nodeType))
				{
					return node;
				}
				
				CyRoofEdge neighbour = edgeInfo.NeighbourEdge;
				
				if (neighbour == null)
				{
					return null;
				}
				
				edgeInfo = neighbour.Info;
				
				if (edgeInfo == null)
				{
					return null;
				}
				
				node = edgeInfo.NcComponent as NcNode;
				
				if ((node != null) && (node.Typ == nodeType))
				{
					return node;
				}
				
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}
		
		/// <summary>
		/// Intersects the two side rays of the edge's node, placed at ±half its sizeY, with a plane
		/// offset across this page by offsetFactor·sizeY. For example, -0.5 with sizeY 0.2 gives
		/// -0.1. It returns false when no node or intersection exists.
		/// </summary>
		private bool GetEdgeCutPlane(Vector3 start, Vector3 end, CyRoofEdge edge, double offsetFactor, NcPage page, ref PlanePN plane)
		{
			try
			{
				NcNode edgeNode = FindEdgeNcNode(edge, 10019);
				if (edgeNode != null)
				{
					PlanePN cutPlane = new PlanePN(page.GetPlaneXZ(offsetFactor * page.sizeY));
					NcPage edgePage = new NcPage(edgeNode, eRefPageTyp.Axe, true);
					RayXYZ lowerRay = new RayXYZ(edgePage.GetRay(-0.5 * edgePage.sizeY, 0.0));
					RayXYZ upperRay = new RayXYZ(edgePage.GetRay(0.5 * edgePage.sizeY, 0.0));
					
					Vector3 lowerPoint;
					if ((lowerPoint = lowerRay.InterSection(cutPlane)) != null)
					{
						Vector3 upperPoint;
						if ((upperPoint = upperRay.InterSection(cutPlane)) != null)
						{
							Vector3 point = new Vector3(lowerPoint);
							// Of the two hits, the one with the smaller parameter along start→end,
							// the one nearer start, becomes the plane point.
							double lambdaLower = Vector3.GetLambdaPlumb(start, end, lowerPoint);
							double lambdaUpper = Vector3.GetLambdaPlumb(start, end, upperPoint);
							if (lambdaUpper < lambdaLower)
							{
								point = upperPoint;
							}
							
							Vector3 direction = end - point;
							// (-dy, dx, 0) turns the direction's XY part by 90°, giving a vertical
							// plane that contains the line to end. For example, direction (3, 4,
							// z) gives normal (-0.8, 0.6, 0).
							plane = new PlanePN(point, Vector3.Normalize(new Vector3(-direction.y, direction.x, 0.0)));
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return false;
			}
		}
		/// <summary>
		/// Maps both rays into the start→end frame and swaps edges and rays, through the refs as
		/// well, so the first has the smaller minimum local y. Reversing start and end for !forward
		/// stays local. The first plane uses offset -0.5 and the second +0.5. Without an edge
		/// plane, a vertical plane through the ray's midpoint, perpendicular to its XY direction,
		/// is used.
		/// </summary>
		private void ComputeEndPlanes(bool forward, NcNode node, Vector3 start, Vector3 end, ref CyRoofEdge firstEdge, ref CyRoofEdge secondEdge, ref RayXYZ firstRay, ref RayXYZ secondRay, ref PlanePN firstPlane, ref PlanePN secondPlane)
		{
			Matrix34 matrix = Matrix34.FromTwoPoints(start, end);
			Matrix34 inverse = Matrix34.Invert(matrix);
			Vector3 firstOrg = inverse.MultPoint(firstRay.Org);
			Vector3 firstEnd = inverse.MultPoint(firstRay.Org + firstRay.Dir);
			Vector3 secondOrg = inverse.MultPoint(secondRay.Org);
			Vector3 secondEnd = inverse.MultPoint(secondRay.Org + secondRay.Dir);
			double firstMin = Util.Min(firstOrg.y, firstEnd.y);
			double secondMin = Util.Min(secondOrg.y, secondEnd.y);
			CyRoofEdge tempEdge;
			RayXYZ tempRay;
			
			if (secondMin < firstMin)
			{
				tempEdge = firstEdge;
				firstEdge = secondEdge;
				secondEdge = tempEdge;
				tempRay = firstRay;
				firstRay = secondRay;
				secondRay = tempRay;
			}
			
			Vector3 tempPoint;
			
			if (!forward)
			{
				tempPoint = start;
				start = end;
				end = tempPoint;
			}
			
			NcPage page = new NcPage(node, eRefPageTyp.Axe, true);
			
			if (!GetEdgeCutPlane(start, end, firstEdge, -0.5, page, ref firstPlane))
			{
				firstPlane = new PlanePN(firstRay.Org + firstRay.Dir * 0.5,
				                Vector3.Normalize(new Vector3(-firstRay.Dir.y, firstRay.Dir.x, 0.0)));
			}
			
			if (!GetEdgeCutPlane(start, end, secondEdge, 0.5, page, ref secondPlane))
			{
				secondPlane = new PlanePN(secondRay.Org + secondRay.Dir * 0.5,
				                Vector3.Normalize(new Vector3(-secondRay.Dir.y, secondRay.Dir.x, 0.0)));
			}
		}
	}
}
