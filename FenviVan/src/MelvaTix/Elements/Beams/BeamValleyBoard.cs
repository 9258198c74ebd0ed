/*
 * Models a valley board, a beam laid under a roof edge where two crease surfaces meet, and turns
 * it into an NC beam node. ComputePlacingParameter must run first: it stores the edge and both
 * crease matrices, which GetNcNode then uses to build either a straight or a curved node. The edge
 * overload of CreateAndInsert ties the steps together: it shows the dialog, builds the node,
 * records undo, attaches the board to the roof section and rebuilds the roof. Only the edge and
 * plane normal survive copying, serialization and transforms, and rebuilds are routed to the
 * enclosing BaseRoofShape.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamValleyBoard : AECNcNodeElement
	{
		/// <summary>
		/// Valley edge as set by ComputePlacingParameter, whose p1 is never higher in z than p2.
		/// </summary>
		private Line3 edgeCoords = new Line3();

		/// <summary>
		/// The neighbour crease's local z axis in world space, left unnormalized by
		/// MultNormalNotNormalize.
		/// </summary>
		public Vector3 planeNormal = new Vector3();
		
		/// <summary>
		/// Set only by ComputePlacingParameter. The copy and serialization constructors leave both
		/// crease matrices unset, so the beam builders need a prior ComputePlacingParameter call on
		/// the same instance.
		/// </summary>
		private Matrix34 parentCreaseMatrix;

		private Matrix34 neighbourCreaseMatrix;

		public override Line3 EdgeCoords
		{
			get
			{
				return edgeCoords;
			}
			set
			{
				edgeCoords = value;
			}
		}

		public BeamValleyBoard(Document doc, BeamValleyBoardProperties properties)
			: base(doc, (AECProperties)properties, true)
		{
		}

		/// <summary>
		/// Deep-copies the edge and normal but not the crease matrices.
		/// </summary>
		public BeamValleyBoard(BeamValleyBoard src)
			: base((AECNcNodeElement)src)
		{
			EdgeCoords = (src.EdgeCoords.Clone() as Line3);
			planeNormal = (src.planeNormal.Clone() as Vector3);
		}

		/// <summary>
		/// The keys "edge" and "planeNormal" must match those written in GetObjectData.
		/// </summary>
		public BeamValleyBoard(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			EdgeCoords = (Line3)info.GetValue("edge", typeof(Line3));
			planeNormal = (Vector3)info.GetValue("planeNormal", typeof(Vector3));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("edge", EdgeCoords);
			info.AddValue("planeNormal", planeNormal);
		}

		/// <summary>
		/// Gives the copy a fresh objectGuid. CloneUndo skips that step so the undo copy keeps the
		/// base-copied state.
		/// </summary>
		public override object Clone()
		{
			BeamValleyBoard obj = new BeamValleyBoard(this)
			{
				objectGuid = Guid.NewGuid()
			};
			return obj;
		}

		public override object CloneUndo()
		{
			return new BeamValleyBoard(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
			// Both the default case and DescriptionSingular return the singular string.
			default:
				return ResourceHelper.GetString("strBeamValleyBoard");
			case TypeNameCase.TypePlural:
				return ResourceHelper.GetString("strBeamValleyBoards");
			case TypeNameCase.DescriptionSingular:
				return ResourceHelper.GetString("strBeamValleyBoard");
			}
		}

		/// <summary>
		/// Inside a roof shape, any reason other than None splits the delegates: undo, update and
		/// update-data go to this board, rebuild goes to the roof shape, and the transformed-tree
		/// delegate is cleared.
		/// </summary>
		public override void InitDelegates(TreeMutationReason reason)
		{
			if (FindParent(typeof(BaseRoofShape)) is BaseRoofShape parent)
			{
				switch (reason)
				{
				case TreeMutationReason.TreeMutationReasonNone:
					base.InitDelegates(reason);
					break;
				default:
					base.Tree.SetUndoEntryDelegate = this;
					base.Tree.SetUpdateDelegates = this;
					base.Tree.SetRebuildDelegates = parent;
					base.Tree.SetTransformedTreeDelegate = null;
					base.Tree.SetGetUpdateDataDelegate = this;
					break;
				}
			}
			else
			{
				base.InitDelegates(reason);
			}
		}

		public override void RebuildTree(AECElement sender, object data)
		{
			base.RebuildTree(sender, data);
		}

		/// <summary>
		/// A rebuild always targets the enclosing roof shape when there is one, because the board's
		/// geometry is rebuilt as part of the roof.
		/// </summary>
		public override object GetRebuildElement(object sender, TreeMutationReason reason)
		{
			if (FindParent(typeof(BaseRoofShape)) is AECElement result)
			{
				return result;
			}
			return base.GetRebuildElement(sender, reason);
		}

		/// <summary>
		/// Builds the beam frame in the neighbour crease's local space. The beam is turned to the
		/// edge's plan angle, and its origin is where the parent crease plane, at edition height,
		/// meets the edge line. hipRidge and cuttingPlane feed the saw cut. On an exception it logs
		/// and returns null, and cuttingPlane may already be set.
		/// </summary>
		internal Matrix34 ComputeBeamMatrix(out Vector3 hipRidge, out PlanePN cuttingPlane)
		{
			hipRidge = null;
			cuttingPlane = null;
			try
			{
				double width = BeamProperties.Width;
				double editionHeight = BeamProperties.EditionHeight;
				double offsetY = 0.0;
				double offsetZ = 0.0;
				double rotationX = System.Math.PI / 2.0;
				Vector3 start = EdgeCoords.p1;
				Vector3 end = EdgeCoords.p2;
				Vector3 direction = end - start;
				// Makes the direction run upward so the plan angle and cross-product test below
				// see a consistent sense.
				if (direction.z < 0.0)
				{
					start = EdgeCoords.p2;
					end = EdgeCoords.p1;
					direction = end - start;
				}
				// The sign of this cross product's z tells which side of the edge the neighbour
				// surface lies on. On the positive side the board is rotated by -π/2 instead of
				// π/2 and shifted down by its width.
				Vector3 cross = Vector3.CrossProduct(direction, neighbourCreaseMatrix.MultNormalNotNormalize(Vector3.unitZ));
				if (cross.z > 0.0)
				{
					offsetY = 0.0;
					offsetZ = 0.0 - width;
					rotationX *= -1.0;
				}
				Matrix34 inverse = Matrix34.Invert(neighbourCreaseMatrix);
				Vector3 localStart = inverse.MultPoint(start);
				Vector3 localEnd = inverse.MultPoint(end);
				Vector3 localDirection = localEnd - localStart;
				// Plan angle of the edge within the neighbour crease plane. RotationZ below uses
				// its negative.
				double angle = Util.Atan2(localDirection.y, localDirection.x);
				cuttingPlane = new PlanePN(parentCreaseMatrix.Origin, parentCreaseMatrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0)));
				PlanePN localCuttingPlane = PlanePN.Trans(cuttingPlane, inverse);
				// Without an along-cut the height ray is raised by the board width. The final z
				// translation below still uses the unadjusted EditionHeight.
				if (!BeamProperties.CutAlong)
				{
					editionHeight += width;
				}
				// A ray along local x from the edge start at the chosen height is cut by the
				// parent crease plane. A second ray from that hit, along the edge, is then cut by
				// the vertical plane through the ray start. That second hit is the beam origin.
				RayXYZ heightRay = new RayXYZ(false, new Vector3(localStart.x, localStart.y, editionHeight), new Vector3(1.0, 0.0, 0.0));
				Vector3 planeHit = heightRay.InterSection(localCuttingPlane);
				Vector3 horizontalDirection = Vector3.Normalize(new Vector3(localDirection.x, localDirection.y, 0.0));
				PlanePN endPlane = new PlanePN(new Vector3(heightRay.Org), horizontalDirection);
				Vector3 origin = new RayXYZ(false, planeHit, Vector3.Normalize(localDirection)).InterSection(endPlane);
				// Example: with width 0.1 and the flipped case, offsetZ is -0.1, so the z
				// translation is EditionHeight alone and hipRidge is the local point (0, 0.05, 0).
				// In the unflipped case z is EditionHeight + 0.1 and hipRidge is the origin.
				Matrix34 matrix = Matrix34.RotationX(rotationX) * Matrix34.Translation(0.0, offsetY, 0.0) * Matrix34.RotationZ(Util.Cos(0.0 - angle), Util.Sin(0.0 - angle)) * Matrix34.Translation(origin.x, origin.y, BeamProperties.EditionHeight + width + offsetZ) * neighbourCreaseMatrix;
				hipRidge = matrix.MultPoint(new Vector3(0.0, 0.0 - offsetZ * 0.5, 0.0));
				return matrix;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Builds a standalone node in a new NcTree, sized by the full 3D edge length and the
		/// property width and height. With CutAlong set, it places a saw along the parent crease
		/// plane at hipRidge. It returns null when the matrix could not be computed.
		/// </summary>
		internal NcNode CreateStraightBeamNode()
		{
			try
			{
				Vector3 hipRidge = null;
				PlanePN cuttingPlane = null;
				Matrix34 matrix = ComputeBeamMatrix(out hipRidge, out cuttingPlane);
				if (matrix != null)
				{
					BeamValleyBoardProperties bough = BeamProperties;
					NcTree ncTree = new NcTree();
					double length = EdgeCoords.Length;
					NcNode result = ncTree.Root.CreateBeamNode(true, bough.Name, matrix, eAxisPosture.Undefined, length, bough.Width, bough.Height, 0);
					if (result != null)
					{
						result.Attributes.CopyValuesFrom(bough.Bough.Attributes);
						result.Typ = 10021;
						if (bough.CutAlong)
						{
							CncSaws.CNC_PlaceSawValleyHipRidge(result, hipRidge, cuttingPlane, null);
						}
					}
					return result;
				}
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Accepts edges whose TypeID is 8 or 9; a null info is rejected.
		/// </summary>
		private static bool IsValleyEdge(CyRoofEdgeInfo edgeInfo)
		{
			if (edgeInfo == null)
			{
				return false;
			}
			if (edgeInfo.TypeID != 8)
			{
				return edgeInfo.TypeID == 9;
			}
			return true;
		}

		/// <summary>
		/// The other edges of <paramref name="surface"/> that lie on the line of
		/// <paramref name="edge"/>: one valley board runs along all of them.
		/// </summary>
		internal static Vector3List OnTheSameLine(CyRoofEdge edge, CyRoofSurface surface)
		{
			Vector3List result = new Vector3List();
			if (surface == null || ReferenceEquals(edge.P2, null))
			{
				return result;
			}
			foreach (Vector3 point in surface.GetEdgeList(false))
			{
				CyRoofEdge other = point as CyRoofEdge;
				if (other != null && !ReferenceEquals(other, edge) && !ReferenceEquals(other.P2, null)
					&& Vector3.Collinear(edge, edge.P2, other) && Vector3.Collinear(edge, edge.P2, other.P2))
				{
					result.Add(other);
				}
			}
			return result;
		}

		/// <summary>
		/// Gathers the run of consecutive valley-type edges around firstEdge on the surface's
		/// closed edge loop, in loop order, then appends the last edge's end point. It returns null
		/// when neither surface is curved, or on any exception, which includes the case where
		/// firstEdge itself fails IsValleyEdge and the result stays empty.
		/// </summary>
		internal static Vector3List CollectCurvedEdges(CyRoofEdge firstEdge, CyRoofSurface surface)
		{
			try
			{
				if (!firstEdge.Info.ParentSurface.IsCurved && !firstEdge.Info.NeighbourSurface.IsCurved)
				{
					return null;
				}
				Vector3List result = new Vector3List();
				Vector3List edgeList = surface.GetEdgeList(false);
				int firstIndex = edgeList.IndexOf(firstEdge);
				if (firstIndex < 0)
				{
					throw new Exception("cant find edge index");
				}
				Vector3List backwardEdges = new Vector3List();
				int startIndex = firstIndex;
				// Walks backward from firstEdge itself and stops at index 0 without wrapping.
				// startIndex keeps the lowest accepted index so the forward wrap below does not
				// revisit it.
				for (int index = firstIndex; index >= 0; index--)
				{
					CyRoofEdge backwardEdge = edgeList[index] as CyRoofEdge;
					if (!IsValleyEdge(backwardEdge.Info))
					{
						break;
					}
					backwardEdges.Add(backwardEdge);
					startIndex = index;
				}
				for (int index = backwardEdges.Count - 1; index >= 0; index--)
				{
					result.Add(backwardEdges[index]);
				}
				int i;
				for (i = firstIndex + 1; i < surface.Points.Count; i++)
				{
					CyRoofEdge forwardEdge = edgeList[i] as CyRoofEdge;
					if (!IsValleyEdge(forwardEdge.Info))
					{
						break;
					}
					result.Add(forwardEdge);
				}
				// Wraps to the loop start only if the forward walk reached the end. Example: with
				// six edges where 0, 3, 4 and 5 are valley-type, starting at 4 gives 3, 4, then 5,
				// then wraps to 0 and stops at 1, so the result is edges 3, 4, 5, 0 plus the end
				// point of edge 0.
				if (i >= surface.Points.Count)
				{
					for (i = 0; i < startIndex; i++)
					{
						CyRoofEdge wrappedEdge = edgeList[i] as CyRoofEdge;
						if (!IsValleyEdge(wrappedEdge.Info))
						{
							break;
						}
						result.Add(wrappedEdge);
					}
				}
				result.Add((result[result.Count - 1] as CyRoofEdge).P2);
				return result;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Projects the collected valley points along the parent crease's sweep vector onto a plane
		/// parallel to the neighbour crease, lifted by EditionHeight and displaced by the board
		/// width. From these it builds a polyline beam node. A null edge list ends in the catch and
		/// returns null.
		/// </summary>
		private NcNode CreateCurvedBeamNode(CyRoofEdge firstEdge, CyRoofSurface parentSurface, CyRoofSurface neighbourSurface)
		{
			try
			{
				BeamValleyBoardProperties beamValleyBoardProperties = BeamProperties;
				Vector3List edgeList = CollectCurvedEdges(firstEdge, parentSurface);
				CyRoofEdge firstCurvedEdge = edgeList[0] as CyRoofEdge;
				foreach (Vector3 item in edgeList)
				{
					CyRoofEdge curvedEdge = (CyRoofEdge)item;
					// Rewrites every valley-type edge in the run to TypeID 9. This changes the
					// shared edge info, not a copy.
					if (IsValleyEdge(curvedEdge.Info))
					{
						curvedEdge.Info.TypeID = 9;
					}
				}
				Matrix34 matrix = Matrix34.Translation(0.0, 0.0, beamValleyBoardProperties.EditionHeight) * neighbourCreaseMatrix;
				Matrix34 inverse = Matrix34.Invert(matrix);
				PlanePN planePN = new PlanePN(matrix.Origin, matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0)));
				Vector3 sweepVector = parentSurface.Crease.SweepVector;
				RayXYZArray rays = new RayXYZArray();
				foreach (Vector3 point in edgeList)
				{
					rays.Add(new RayXYZ(false, point, sweepVector));
				}
				planePN.InParallelDisplace(beamValleyBoardProperties.Width);
				edgeList = new Vector3List();
				foreach (RayXYZ ray in rays.Rays)
				{
					edgeList.Add(ray.InterSection(planePN));
				}
				Vector3 start = inverse.MultPoint(edgeList[0]);
				Vector3 end = inverse.MultPoint(edgeList[edgeList.Count - 1]);
				// Flattening both ends to the plane before FromTwoPoints keeps the beam axis
				// within the lifted crease plane.
				start.z = (end.z = 0.0);
				matrix = Matrix34.FromTwoPoints(start, end) * matrix;
				Vector3 direction = end - start;
				// Spans shorter than 0.1 give no node.
				if (direction.Length < 0.1)
				{
					return null;
				}
				start = rays.Item(0).Org;
				end = rays.Item(rays.Count - 1).Org;
				NcNode ncNode = new NcTree().Root.CreateBeamNode(true, ResourceHelper.GetString("strCurvedValleyBoard"), matrix, direction.Length, edgeList, eAxisPosture.FromDir, beamValleyBoardProperties.Width, beamValleyBoardProperties.Height, 0, true);
				// Node and ray reference each other: the node carries the ray between the first
				// and last unprojected points, that ray carries firstCurvedEdge, and the ray
				// origin carries the node back.
				RayXYZ rayXYZ = new RayXYZ(true, start, end)
				{
					Tag = firstCurvedEdge
				};
				ncNode.Tag = rayXYZ;
				ncNode.Attributes.CopyValuesFrom(beamValleyBoardProperties.Bough.Attributes);
				ncNode.Typ = 10024;
				rayXYZ.Org.Tag = ncNode;
				return ncNode;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Chooses the builder by curvature. It uses the straight builder when neither surface is
		/// curved and the curved builder only when the parent is curved and the neighbour is not.
		/// Any other combination, or a failed ComputePlacingParameter, returns null.
		/// </summary>
		public NcNode GetNcNode(CyRoofEdge edge)
		{
			try
			{
				CyRoofEdgeInfo info = edge.Info;
				if (!info.ParentSurface.IsCurved && !info.NeighbourSurface.IsCurved)
				{
					if (ComputePlacingParameter(edge))
					{
						return CreateStraightBeamNode();
					}
				}
				else if (info.ParentSurface.IsCurved && !info.NeighbourSurface.IsCurved && ComputePlacingParameter(edge))
				{
					return CreateCurvedBeamNode(edge, info.ParentSurface, null);
				}
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Pulls the roof shape's tree out of the document before rebuilding its solid geometry and
		/// puts it back afterward. It re-enables views only when the helper reported them disabled.
		/// </summary>
		public void DocumentInsert(Document doc, BFoil foil)
		{
			BaseRoofShape baseRoofShape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
			if (baseRoofShape != null)
			{
				bool disableAllViewMans = RennotraUtils.GetDisableAllViewMans(doc);
				((AECElement)baseRoofShape).RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
				baseRoofShape.ConstructSolidGeometryEx(true, true);
				((AECElement)baseRoofShape).InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, redraw: true);
				if (disableAllViewMans)
				{
					doc.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// The edge point is the start and P2 the end; both are copied so later transforms of
		/// EdgeCoords leave the roof edge untouched. It returns false, after logging, when either
		/// surface's crease matrix cannot be obtained.
		/// </summary>
		public bool ComputePlacingParameter(CyRoofEdge edge)
		{
			try
			{
				Vector3 vector = new Vector3((Vector3)edge);
				Vector3 vector2 = new Vector3(edge.P2);
				RayXYZ rayXYZ = new RayXYZ(true, vector, vector2);
				EdgeCoords = ((!(rayXYZ.Dir.z > 0.0)) ? new Line3(rayXYZ.End, rayXYZ.Org) : new Line3(rayXYZ.Org, rayXYZ.End));
				parentCreaseMatrix = edge.Info.ParentSurface.Crease.ComputeMatrix();
				neighbourCreaseMatrix = edge.Info.NeighbourSurface.Crease.ComputeMatrix();
				planeNormal = neighbourCreaseMatrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}

		/// <summary>
		/// Only edgeList[0] is read; an empty list throws and is logged.
		/// </summary>
		public static void CreateAndInsert(ToolMulti3D theTool, BeamValleyBoardProperties properties, List<CyRoofEdge> edgeList)
		{
			try
			{
				if (properties.Clone() is BeamValleyBoardProperties beamValleyBoardProperties)
				{
					beamValleyBoardProperties.Bough.Name = ResourceHelper.GetString("strValleyBoard");
					CyRoofEdge cyRoofEdge = edgeList[0];
					if (((Poly3W)cyRoofEdge.Info.ParentSurface).Tag is BaseRoofSurface)
					{
						new BeamValleyBoard(theTool.Document, beamValleyBoardProperties)?.ComputePlacingParameter(cyRoofEdge);
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Inserts one valley board under a single edge. It refuses an edge that already carries a
		/// beam node, and returns silently on dialog cancel or when no node can be built. The undo
		/// entry is recorded before the roof tree is removed and changed.
		/// </summary>
		public static void CreateAndInsert(ToolMulti3D theTool, BeamValleyBoardProperties properties, CyRoofEdge edge)
		{
			Document document = theTool.Document;
			bool viewsDisabled = false;
			try
			{
				if (!(properties.Clone() is BeamValleyBoardProperties beamValleyBoardProperties))
				{
					return;
				}
				CyRoofEdge firstEdge = edge;
				if (FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.GetEdgeNcNode(firstEdge) != null)
				{
					MessageBox.Show(ResourceHelper.GetString("strAlreadyBeamUnderEdge"), ResourceHelper.GetString("strInsertAngleValley"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				// A surface whose tag is not a BaseRoofSurface, or a crease without a roof shape,
				// ends in the catch or an early return.
				BaseRoofCrease baseRoofCrease = (((Poly3W)theTool.CurrRoofSurface).Tag as BaseRoofSurface).FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
				if (!(baseRoofCrease.FindParent(typeof(BaseRoofShape)) is BaseRoofShape baseRoofShape))
				{
					return;
				}
				beamValleyBoardProperties.Bough.Name = ResourceHelper.GetString("strValleyBoard");
				BeamValleyBoard beamValleyBoard = new BeamValleyBoard(theTool.Document, beamValleyBoardProperties);
				// Material index 7 of the roof properties is taken as the board's default
				// material.
				beamValleyBoard.CopyMaterialFrom(baseRoofShape.RoofProps.Materials[7]);
				if (DialogResult.OK != beamValleyBoard.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))
				{
					return;
				}
				// The node is built from a fresh board on the same properties object rather than
				// the one shown in the dialog.
				beamValleyBoard = new BeamValleyBoard(theTool.Document, beamValleyBoardProperties);
				NcNode ncNode = beamValleyBoard.GetNcNode(firstEdge);
				if (ncNode == null)
				{
					return;
				}
				baseRoofShape = baseRoofCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
				TreeUndoEntry treeUndoEntry = new TreeUndoEntry(document, UndoManager.UndoType.Edit, theTool.UndoTextRef);
				treeUndoEntry.AddUndoElement(baseRoofShape);
				treeUndoEntry.CloseEntry();
				viewsDisabled = RennotraUtils.GetDisableAllViewMans(document);
				((AECElement)baseRoofShape).RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
				beamValleyBoard.Bough = new NcTree().Root.AddClient(ncNode);
				// The node is computed in roof-local coordinates, so it is lifted to the roof
				// shape's level.
				beamValleyBoard.Bough.Movements.Add(new NcMovementTranslation(new Vector3(0.0, 0.0, baseRoofShape.GetLevelZ())));
				BaseRoofSection baseRoofSection = baseRoofCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
				baseRoofSection.AddChildElement(beamValleyBoard, false);
				bool disableTimberDetailMarks = RoofUtils.AskTimberDetailsRestrict(baseRoofShape);
				baseRoofShape.ConstructSolidGeometryEx(true, disableTimberDetailMarks, true);
				((AECElement)baseRoofShape).InsertTreeToDocument(TreeArgs.defaultTreeArgs, theTool.FoilRef, redraw: true);
				// Writes the inserted board's properties back into the caller's object, so the
				// next insertion starts from them.
				properties.CopyValuesFrom(beamValleyBoard.BeamProperties);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
			finally
			{
				// Runs even after an exception, so views disabled before the rebuild are always
				// turned back on.
				if (viewsDisabled)
				{
					document.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// Moves the edge as points and the normal as a direction; the crease matrices stay as they
		/// were.
		/// </summary>
		public override void TransformCoordinates(Matrix4 relTrans)
		{
			base.TransformCoordinates(relTrans);
			try
			{
				edgeCoords.Transform(relTrans);
				planeNormal.TransformNormal(relTrans);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// On a modification inside a roof, the whole roof is replaced in the document; otherwise
		/// only the board's own geometry is rebuilt. The base update runs in every case.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				BaseRoofShape baseRoofShape = null;
				if (eventArgs.Description == BaseObjectEventDescription.ObjectModified)
				{
					baseRoofShape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
					if (baseRoofShape != null)
					{
						baseRoofShape.ReplaceRoofInDocument(false, null);
					}
					else
					{
						ConstructSolidGeometry();
					}
				}
				base.UpdateModified(eventArgs);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		public override eBeamDrawingType BeamDrawingType => eBeamDrawingType.eBeamValleyBoard;

		/// <summary>
		/// Yields null when the stored properties are not BeamValleyBoardProperties, and every
		/// member that reads Width or Height then throws.
		/// </summary>
		public BeamValleyBoardProperties BeamProperties => objectProps.GetTypedObject(typeof(BeamValleyBoardProperties)) as BeamValleyBoardProperties;

		public override double CrossSectionHeight => BeamProperties.Height;

		public override double CrossSectionWidth => BeamProperties.Width;

		public override Transform3D TextureTransform => BeamProperties.TextureTransform;
	}
}
