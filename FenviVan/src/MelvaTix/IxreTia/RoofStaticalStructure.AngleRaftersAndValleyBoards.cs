/*
 * Matches existing angle-valley beams and valley boards to the roof edges that
 * CollectAngleAndValleyEdges gathers, rebuilds each matched beam's NC node from its edge, and
 * creates beams for edges that still have none. Each beam kind goes through four passes: match the
 * beam to an edge ray, rebuild its node and link it to the edge, place the end saws, then raise
 * the node to the roof level and build the solid. An edge's Info.NcComponent is the shared state,
 * and a non-null value marks the edge as already served. Rays matched in the first pass are
 * removed from the caller's arrays, so those arrays end up holding only edges that no beam
 * claimed.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;

using BaseSurface = FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// Klasse zum Berechnen der statischen Konstruktion
	/// </summary>
	public partial class RoofStaticalStructure
	{
		/// <summary>
		/// Berechnet die statische Konstruktion des Daches
		/// </summary>
		/// <param name="pd">Fortschrittsdialog</param>
		internal void ConstructStaticConstruction(CyProgressDialog pd, BaseObjectCollList beams)
		{
			// Both edge sets are filled by CollectAngleAndValleyEdges, and nothing is built if
			// that call fails.
			RayXYZArray anglesValley;
			RayXYZArray valleyOnlyBeams;
			if (!CollectAngleAndValleyEdges(out anglesValley, out valleyOnlyBeams))
			{
				return;
			}
			// Only the passed beams are considered here, not the roof's children. Null is passed
			// for the collecting list and the removal array, so matched beams are not collected
			// and no ray is removed.
			BaseObjectCollList anglerafters = new BaseObjectCollList();
			AECElement aele;
			foreach (IBaseObject bo in beams)
			{
				aele = bo as AECElement;
				if (aele is BeamAngleValley)
				{
					anglerafters.Add(aele);
				}
			}
			ConstructAngleruslates(anglerafters, pd, null, null, anglesValley);
			#region valley board
			// The list is reused for valley boards, filtered from the same input beams.
			anglerafters = new BaseObjectCollList();
			foreach (IBaseObject bo in beams)
			{
				aele = bo as AECElement;
				if (aele is BeamValleyBoard)
				{
					anglerafters.Add(aele);
				}
			}
			ConstructValleyBoards(anglerafters, pd, null, null, valleyOnlyBeams);
			#endregion
		}
		/// <summary>
		/// Berechnet die statische Konstruktion des Daches
		/// </summary>
		/// <param name="pd">Fortschrittsdialog</param>
		internal void ConstructStaticConstruction(CyProgressDialog pd, BaseObjectCollList beams, RayXYZArray anglesValley, RayXYZArray valleyOnlyBeams)
		{
			try
			{
				// Fresh edge sets are collected on every call. The caller's arrays, when given,
				// get them appended; they are not cleared first. Matches are then searched in the
				// local sets and removed from the caller's sets.
				RayXYZArray angleValley, valleyOnlyBeam;
				if (!CollectAngleAndValleyEdges(out angleValley, out valleyOnlyBeam))
				{
					return;
				}
				if (anglesValley != null)
				{
					anglesValley.AddRange(angleValley);
				}
				if (valleyOnlyBeams != null)
				{
					valleyOnlyBeams.AddRange(valleyOnlyBeam);
				}
				#region angle valley rafters
				// Here the existing beams come from the roof itself rather than from the passed
				// list.
				BaseObjectCollList angerlafters = roof.FindChildren(typeof(BeamAngleValley), true);
				if (pd != null)
				{
					pd.OverallText = ResourceHelper.GetString("strRoofStructureProgressAnglerafters");
					// Each matched beam advances the progress once in each of three passes, so the
					// maximum assumes one beam per edge. For example, 4 angle edges and 2 valley
					// edges give 3 × 6 = 18.
					pd.OverallMaximum = 3 * (angleValley.Count + valleyOnlyBeam.Count);
				}
				ConstructAngleruslates(angerlafters, pd, beams, anglesValley, angleValley);
				#endregion

				#region valley board
				angerlafters = roof.FindChildren(typeof(BeamValleyBoard), true);
				ConstructValleyBoards(angerlafters, pd, beams, valleyOnlyBeams, valleyOnlyBeam);
				#endregion
			}
			catch (Exception er)
			{
				// A failure is logged and the remaining passes are skipped. Beams and edges
				// already changed stay as they are.
				Logging.Log(this, er);
			}
		}

		/// <summary>
		/// The two ray arguments have different roles: valleyOnlyBeam is searched for matches, and
		/// valleyOnlyBeams (which may be null) loses each matched ray.
		/// </summary>
		private void ConstructValleyBoards(BaseObjectCollList angerlafters, CyProgressDialog pd, BaseObjectCollList beams, RayXYZArray valleyOnlyBeams, RayXYZArray valleyOnlyBeam)
		{
			// lastSearch is passed by ref, so after a successful find it holds the matched ray,
			// and that ray is the one removed below.
			RayXYZ lastSearch = null;
			BaseObjectCollList existAngleRafters = new BaseObjectCollList();
			BeamValleyBoard airoot;
			CyRoofEdge redge;
			#region attempt to create

			foreach (IBaseObject ib in angerlafters)
			{
				airoot = ib as BeamValleyBoard;
				redge = this.FindValleyBoardEdge(airoot, airoot.EdgeCoords, valleyOnlyBeam, ref lastSearch);
				if (redge != null)
				{
					// The matched edge is stored on the first edge coordinate's tag, so the next
					// pass reads it back without searching again.
					airoot.EdgeCoords.p1.Tag = redge;
					existAngleRafters.Add(airoot);
					if (beams != null)
					{
						beams.Add(airoot);
					}
					RemoveElementsFromRayArray(valleyOnlyBeams, lastSearch, redge);
				}
				else
				{
					// An unmatched board is flagged manual and is not added to existAngleRafters,
					// so the later passes never touch it.
					airoot.SetManuel(ComponentManuelFlags.geometrical);
				}
			}
			#endregion
			#region create new node
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamValleyBoard;
				redge = airoot.EdgeCoords.p1.Tag as CyRoofEdge;
				// Every board in this list was matched in this call. The manual branch therefore
				// only applies to boards whose flag was set beforehand; they keep their Bough and
				// just claim the edge.
				if (!airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					NcNode client = airoot.GetNcNode(redge);
					if (client != null)
					{
						airoot.Bough = client;
						// Edges on the same line of the parent surface get the same node, so their
						// Info.NcComponent is no longer null and ClearPointTag skips them.
						Vector3List ad = BeamValleyBoard.OnTheSameLine(redge, redge.Info.ParentSurface);
						if (ad != null)
						{
							for (int ii = 0; ii < ad.Count; ii++)
							{ //update neighbour
								CyRoofEdge item = ad[ii] as CyRoofEdge;
								if (item != null)
								{
									item.Info.NcComponent = client;
								}
							}
						}
						redge.Info.NcComponent = client;
						airoot.Tag = redge;
					}
				}
				else
				{
					airoot.Tag = redge;
					redge.Info.NcComponent = airoot.Bough;
				}
				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
			#region set neighbour
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamValleyBoard;
				redge = airoot.Tag as CyRoofEdge;
				if (redge != null && !airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					// End saws are placed only for non-manual boards whose Tag holds an edge,
					// after all boards of this kind have their nodes.
					PlaceBeamEndSaws(redge, airoot);
				}

				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
			#region postprocessing
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamValleyBoard;
				if (!airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					// The node is raised by the roof level Z by composing its own matrix with a z
					// translation; with level Z 2.5 it shifts up by 2.5. Manual boards skip the
					// shift but still get their solid rebuilt.
					airoot.Bough.TransformCoordinates(true, airoot.Bough.Matrix * Matrix34.Translation(0, 0, roof.GetLevelZ()));
				}
				airoot.ConstructSolidGeometry();
				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
		}

		/// <summary>
		/// Same four passes as ConstructValleyBoards, but matching uses FindRoofEdge, and only the
		/// matched edge, not its collinear neighbours, gets the node.
		/// </summary>
		private void ConstructAngleruslates(BaseObjectCollList anglerafters, CyProgressDialog pd, BaseObjectCollList beams, RayXYZArray anglesValley, RayXYZArray angleValley)
		{
			RayXYZ lastSearch = null;
			BaseObjectCollList existAngleRafters = new BaseObjectCollList();
			BeamAngleValley airoot;
			CyRoofEdge redge;
			#region attempt to create
			foreach (IBaseObject ib in anglerafters)
			{
				airoot = ib as BeamAngleValley;
				redge = this.FindRoofEdge(airoot.EdgeCoords, angleValley, null, ref lastSearch);
				if (redge != null)
				{
					airoot.EdgeCoords.p1.Tag = redge;
					existAngleRafters.Add(airoot);
					if (beams != null)
					{
						beams.Add(airoot);
					}
					// Removes the matched ray, and the ray of the neighbour edge, from the
					// caller's array so neither remains as unclaimed.
					RemoveElementsFromRayArray(anglesValley, lastSearch, redge);
				}
				else
				{
					airoot.SetManuel(ComponentManuelFlags.geometrical);
				}
			}
			#endregion
			#region create new node
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamAngleValley;
				redge = airoot.EdgeCoords.p1.Tag as CyRoofEdge;
				// Manual beams reach the else branch only if they were flagged before this call,
				// since beams flagged in the first pass are not in this list.
				if (!airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					NcNode client = airoot.GetNcNode(redge);
					if (client != null)
					{
						airoot.Bough = client;
						airoot.Tag = redge;
						redge.Info.NcComponent = client;
					}
				}
				else
				{
					airoot.Tag = redge;
					redge.Info.NcComponent = airoot.Bough;
				}
				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
			#region set neighbour
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamAngleValley;
				redge = airoot.Tag as CyRoofEdge;
				if (redge != null && !airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					PlaceBeamEndSaws(redge, airoot);
				}
				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
			#region postprocessing
			foreach (IBaseObject ib in existAngleRafters)
			{
				airoot = ib as BeamAngleValley;
				if (!airoot.IsManuel(ComponentManuelFlags.geometrical))
				{
					// Unlike CreateAngleRafter, which adds the level offset as a movement on a new
					// node, rebuilt nodes get it folded into their transform here.
					airoot.Bough.TransformCoordinates(true, airoot.Bough.Matrix * Matrix34.Translation(0, 0, roof.GetLevelZ()));
				}
				airoot.ConstructSolidGeometry();
				if (pd != null)
				{
					pd.OverallValue += 1;
				}
			}
			#endregion
		}

		/// <summary>
		/// Removes the matched ray and also the ray whose tag is the edge's neighbour edge, so a
		/// shared edge seen from the adjacent surface is dropped as well. A null array leaves
		/// everything unchanged.
		/// </summary>
		private static void RemoveElementsFromRayArray(RayXYZArray valleyOnlyBeams, RayXYZ lastSearch, CyRoofEdge redge)
		{
			if (valleyOnlyBeams != null)
			{
				valleyOnlyBeams.Rays.Remove(lastSearch);
				if (redge.Info.NeighbourEdge != null)
				{
					RayXYZ saveInvRayElement = null;
					foreach (RayXYZ rxz in valleyOnlyBeams.Rays)
					{
						if (object.ReferenceEquals(rxz.Tag, redge.Info.NeighbourEdge))
						{
							saveInvRayElement = rxz;
							break;
						}
					}
					// The neighbour ray is removed after the search loop, outside the enumeration
					// of Rays.
					if (saveInvRayElement != null)
					{
						valleyOnlyBeams.Rays.Remove(saveInvRayElement);
					}
				}
			}
		}

		/// <summary>
		/// Berechnet die statische Konstruktion des Daches
		/// </summary>
		/// <param name="pd">Fortschrittsdialog</param>
		internal void ConstructStaticConstruction(CyProgressDialog pd)
		{
			// Edge components are reset first so every edge is matched afresh. No arrays are
			// passed, so nothing is collected for the caller.
			ResetEdgeComponents();
			ConstructStaticConstruction(pd, null, null, null);
		}

		/// <summary>
		///  Erstellt auf der gewählten Kante einen Winkelsparren
		/// </summary>
		/// <param name="anglerafterProps">Aktuelle Einstellungen für Winkelsparren</param>
		/// <param name="boaraupro">Aktuelle Einstellungen für Pfettenanschlussbalken</param>
		/// <param name="baseSurface">Basisfläche</param>
		/// <param name="cre">Kante</param>
		/// <param name="r_e_2">Kanteninformation</param>
		/// <returns>Erstellter aktueller Balken</returns>
		private BeamAngleValley CreateAngleRafter(BeamAngleProperties anglerafterProps, BeamValleyProperties boaraupro, BaseSurface baseSurface, CyRoofEdge cre, CyRoofEdgeInfo r_e_2)
		{
			// Edges with TypeID 8 start from a clone of the valley property set and all others
			// from the angle set. Width and height then always come from the roof's
			// SizeHipValleyRafter.
			BeamAngleValleyProperties vb = null;
			if (r_e_2.TypeID == 8)
			{
				vb = boaraupro.Clone() as BeamValleyProperties;
			}
			else
			{
				vb = anglerafterProps.Clone() as BeamAngleProperties;
			}
			vb.BotGroove = false;
			vb.GroundMove = true;
			vb.DeepMove = false;
			vb.Width = roof.RoofProps.SizeHipValleyRafter.x;
			vb.Height = roof.RoofProps.SizeHipValleyRafter.y;
			// The node name follows IsValley on the chosen properties, not the TypeID test above.
			if (!vb.IsValley)
			{
				vb.Bough.Name = ResourceHelper.GetString("strAngleRafter");
			}
			else
			{
				vb.Bough.Name = ResourceHelper.GetString("strValleyRafter");
			}
			BeamAngleValley angleRafter = new BeamAngleValley(roof.Document, vb);
			if (roof != null)
			{
				angleRafter.CopyMaterialFrom(roof.RoofProps.Materials[7]);
			}
			// The node is hung under the root of a new NcTree and offset by the roof level Z. If
			// the edge yields no node, the beam is still added to the section without one.
			NcNode nct = angleRafter.GetNcNode(cre);
			if (nct != null)
			{
				NcTree cnt = new NcTree();
				angleRafter.Bough = cnt.Root.AddClient(nct);
				angleRafter.Bough.Movements.Add(new NcMovementTranslation(new Vector3(0, 0, roof.GetLevelZ())));
			}
			BaseRoofSection bs = baseSurface.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
			bs.AddChildElement(angleRafter, false);
			return angleRafter;
		}

		/// <summary>
		/// Fügt Trimmverbinder hinzu oder baut vorhandene neu auf
		/// </summary>
		internal static void AddTrimmJoiners(AECElement par, RayXYZArray location, ref BaseObjectCollList quoll)
		{
			// Each location's tag carries trimmer cut info. An existing joiner is relinked, given
			// a new node and rebuilt, then removed from quoll, so after the call quoll holds only
			// the joiners that no location reused.
			for (int iii = 0; iii < location.Count; iii++)
			{
				RayXYZ resus = location.Item(iii);
				RoofStatics.TrimmerCutInfo reret = resus.Tag as RoofStatics.TrimmerCutInfo;
				if (reret.existTrimmerEle != null)
				{ //re-construct
					BeamTrimmerJoint btj = reret.existTrimmerEle;
					btj.LinkWith(reret.ParentAECElement);
					NcTree cnt = new NcTree();
					btj.Bough = cnt.Root.AddClient(reret.ncNode);
					btj.ConstructSolidGeometry();
					quoll.Remove(reret.existTrimmerEle);
				}
				else
				{ //create new
					// A new joiner takes its properties from BeamTrimmerJoint.getProp for this
					// location and is added as a child of par.
					BaseNcBeamProperties ppp = new BaseNcBeamProperties(BeamTrimmerJoint.getProp(par, reret.location), reret.ncNode);
					BeamTrimmerJoint btj = new BeamTrimmerJoint(par.Document, ppp);
					btj.Document = par.Document;
					btj.ConstructSolidGeometry();
					btj.LinkWith(reret.ParentAECElement);
					par.AddChildElement(btj, false);
				}
			}
		}

		/// <summary>
		/// Fügt Trimmverbinder hinzu oder baut vorhandene neu auf
		/// </summary>
		internal static void AddTrimmJoiners(AECElement par, RayXYZArray location, BaseObjectCollList quoll)
		{
			// Joiners are reused by position, not by cut info. With 3 locations and 2 joiners in
			// quoll, locations 0 and 1 rebuild quoll[0] and quoll[1], and location 2 gets a new
			// joiner. Extra joiners in quoll are left as they are.
			for (int iii = 0; iii < location.Count; iii++)
			{
				RayXYZ resus = location.Item(iii);
				RoofStatics.TrimmerCutInfo reret = resus.Tag as RoofStatics.TrimmerCutInfo;
				if (iii < quoll.Count)
				{ //re-construct
					BeamTrimmerJoint btj = quoll[iii] as BeamTrimmerJoint;
					btj.LinkWith(reret.ParentAECElement);
					NcTree cnt = new NcTree();
					btj.Bough = cnt.Root.AddClient(reret.ncNode);
					btj.ConstructSolidGeometry();
				}
				else
				{ //create new
					BaseNcBeamProperties ppp = new BaseNcBeamProperties(BeamTrimmerJoint.getProp(par, reret.location), reret.ncNode);
					BeamTrimmerJoint btj = new BeamTrimmerJoint(par.Document, ppp);
					btj.Document = par.Document;
					btj.ConstructSolidGeometry();
					btj.LinkWith(reret.ParentAECElement);
					par.AddChildElement(btj, false);
				}
			}
		}

		/// <summary>
		/// Erstellt an Knoten einen Sparren
		/// </summary>
		/// <param name="name">Name des Knotens</param>
		/// <param name="client">Elternknoten</param>
		/// <param name="ray">Strahl, in dem die Koordinaten von den Sparren stehen</param>
		/// <param name="breitenhohen">Sparrenquerschnitt</param>
		/// <param name="type">Typ des Knotens</param>
		private NcNode CreateBeamNodeOnRay(string name, NcNode client, RayXYZ ray, Vector2 breitenhohen, int type)
		{
			// A null ray, or one whose direction is 0.1 long or shorter (for example 0.05), yields
			// no node.
			if (ray == null)
			{
				return null;
			}
			if (ray.Dir.Length > 0.1)
			{
				// On success the node and the ray's origin point reference each other through
				// their tags.
				NcNode dachklsNeuAusknoten = client.CreateBeamNode(false, name, ray, eAxisPosture.Mitte, breitenhohen.x, breitenhohen.y, roof.MatRafter);
				if (dachklsNeuAusknoten != null)
				{
					dachklsNeuAusknoten.Typ = type;
					dachklsNeuAusknoten.Tag = ray;
					ray.Org.Tag = dachklsNeuAusknoten;
					return dachklsNeuAusknoten;
				}
			}
			return null;
		}

		/// <summary>
		/// With all filters null, every edge's component is cleared and every qualifying edge gets
		/// a new beam, without collecting them anywhere.
		/// </summary>
		internal void ClearPointTag()
		{
			ClearPointTag(null, null, null);
		}

		/// <summary>
		/// A null filter accepts every ray. Otherwise the ray must match one in the list in origin
		/// and direction, both within 0.00001.
		/// </summary>
		private static bool IsSameXY(RayXYZ root1, RayXYZArray ts1)
		{
			if (ts1 == null)
			{
				return true;
			}
			foreach (RayXYZ rays in ts1.Rays)
			{
				if (rays.Org.NearEqual(root1.Org, 0.00001) &&
					rays.Dir.NearEqual(root1.Dir, 0.00001))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Edge variant: the edge point must match a ray's origin and its next edge point the ray's
		/// end, within 0.00001.
		/// </summary>
		private static bool IsSameXY(CyRoofEdge cre, RayXYZArray ts1)
		{
			if (ts1 == null)
			{
				return true;
			}
			foreach (RayXYZ rays in ts1.Rays)
			{
				if (rays.Org.NearEqual(cre, 0.00001) &&
					rays.End.NearEqual(cre.NextEdge, 0.00001))
				{
					return true;
				}
			}
			return false;
		}

		internal void ClearPointTag(RayXYZArray floatingRays, RayXYZArray valleyOnlyBeams, BaseObjectCollList beams)
		{
			try
			{
				#region properties
				// Stored base properties are used when present; otherwise defaults are created.
				// Both the angle and the valley set are looked up under the BeamAngleValley type.
				BeamAngleProperties boarauprop = Application.BaseProps.FindBaseProperties(typeof(BeamAngleValley), 0, typeof(BeamAngleProperties)) as BeamAngleProperties;
				if (boarauprop == null)
				{
					boarauprop = new BeamAngleProperties(typeof(BeamAngleValley), true);
				}
				BeamValleyProperties boaraupro = Application.BaseProps.FindBaseProperties(typeof(BeamAngleValley), 0, typeof(BeamValleyProperties)) as BeamValleyProperties;
				if (boaraupro == null)
				{
					boaraupro = new BeamValleyProperties(typeof(BeamAngleValley), true);
				}
				BeamValleyBoardProperties firsboarset = Application.BaseProps.FindBaseProperties(typeof(BeamValleyBoard), 0, typeof(BeamValleyBoardProperties)) as BeamValleyBoardProperties;
				if (firsboarset == null)
				{
					firsboarset = new BeamValleyBoardProperties(typeof(BeamValleyBoard), true);
				}
				#endregion
				#region real process
				BaseObjectCollList bs = roof.FindChildren(typeof(BaseRoofSurface), true);
				BaseRoofSurface surss;
				CyRoofSurface crs;
				// Without a filter, every edge component is cleared, so all edges become
				// candidates. With a filter, edges that already have a component are skipped
				// below.
				if (floatingRays == null)
				{
					foreach (IBaseObject ib in bs)
					{
						surss = ib as BaseRoofSurface;
						if (surss.RoofSurface != null)
						{
							foreach (RayXYZ rxz in surss.RoofSurface.GetEdges(true).Rays)
							{
								CyRoofEdge cre = rxz.Tag as CyRoofEdge;
								cre.Info.NcComponent = null;
							}
						}
					}
				}
				foreach (IBaseObject ib in bs)
				{
					surss = ib as BaseRoofSurface;
					crs = surss.RoofSurface;
					// Curved surfaces are handled first. Their TypeID 9 edges without a component
					// get a point board when they pass the valley filter, and the edge is set
					// active while its neighbour edge is set inactive.
					if (crs != null && crs.IsCurved)
					{
						foreach (Vector3 itsm in crs.Points)
						{
							CyRoofEdge cre = itsm as CyRoofEdge;
							CyRoofEdgeInfo triee = cre.Info;
							if (triee == null || triee.NcComponent != null)
							{
								continue;
							}
							switch (triee.TypeID)
							{
								case 9:
									if (IsSameXY(cre, valleyOnlyBeams))
									{
										triee.IsActive = true;
										if (triee.NeighbourEdge != null)
										{
											triee.NeighbourEdge.Info.IsActive = false;
										}
										AECElement aele = CreatePointBoard(firsboarset, surss, cre);
										if (beams != null && aele != null)
										{
											beams.Add(aele);
										}
									}
									break;
							}
						}
					}
				}
				foreach (IBaseObject ib in bs)
				{
					surss = ib as BaseRoofSurface;
					if (surss.RoofSurface != null)
					{
						RayXYZArray ray = surss.RoofSurface.GetEdges(true);
						foreach (RayXYZ rxz in ray.Rays)
						{
							CyRoofEdge cre = rxz.Tag as CyRoofEdge;
							CyRoofEdgeInfo triee = cre.Info;
							// Only active edges without a component get angle rafters. TypeID 6
							// and 7 qualify whenever they pass the filter; 8 also needs both the
							// parent and the neighbour surface to be flat.
							if (triee.IsActive && triee.NcComponent == null)
							{
								switch (triee.TypeID)
								{
									case 6:
									case 7:
										if (IsSameXY(rxz, floatingRays))
										{
											AECElement aele = this.CreateAngleRafter(boarauprop, boaraupro, surss, cre, triee);
											if (beams != null && aele != null)
											{
												beams.Add(aele);
											}
										}
										break;
									case 8:
										if (IsSameXY(rxz, floatingRays) && !triee.ParentSurface.IsCurved && !triee.NeighbourSurface.IsCurved)
										{
											AECElement aele = this.CreateAngleRafter(boarauprop, boaraupro, surss, cre, triee);
											if (beams != null && aele != null)
											{
												beams.Add(aele);
											}
										}
										break;
								}
							}
							// Edges that hold a component by now are not considered for a point
							// board.
							if (triee.NcComponent != null)
							{
								continue;
							}
							switch (triee.TypeID)
							{
								case 9:
									if (IsSameXY(cre, valleyOnlyBeams))
									{
										AECElement aele = this.CreatePointBoard(firsboarset, surss, cre);
										if (beams != null && aele != null)
										{
											beams.Add(aele);
										}
									}
									break;
							}
						}
					}
				}
				#endregion
			}
			catch (Exception er)
			{
				Logging.Log(this, er);
			}
		}

		/// <summary>
		/// Builds a valley board on the edge under a new NcTree, raised by the roof level Z, and
		/// marks the edge and its collinear neighbours as served by the same node. The board is
		/// added to the surface's section even when no node could be built.
		/// </summary>
		private BeamValleyBoard CreatePointBoard(BeamValleyBoardProperties firsboarset, BaseRoofSurface surss, CyRoofEdge cre)
		{
			BeamValleyBoardProperties vbp1 = firsboarset.Clone() as BeamValleyBoardProperties;
			BeamValleyBoard vb = new BeamValleyBoard(this.roof.Document, vbp1);
			if (roof != null)
			{
				vb.CopyMaterialFrom(roof.RoofProps.Materials[7]);
			}

			vbp1.Bough.Name = ResourceHelper.GetString("strValleyBoard");
			NcNode client = vb.GetNcNode(cre);
			if (client != null)
			{
				NcTree cnt = new NcTree();
				vb.Bough = cnt.Root.AddClient(client);
				vb.Bough.Movements.Add(new NcMovementTranslation(new Vector3(0, 0, roof.GetLevelZ())));
				Vector3List ad = BeamValleyBoard.OnTheSameLine(cre, surss.RoofSurface);
				if (ad != null)
				{
					for (int ii = 0; ii < ad.Count; ii++)
					{ //update neighbour
						CyRoofEdge item = ad[ii] as CyRoofEdge;
						if (item != null)
						{
							item.Info.NcComponent = client;
						}
					}
				}
				cre.Info.NcComponent = client;
			}
			BaseRoofSection bs = surss.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
			bs.AddChildElement(vb, false);
			return vb;
		}
	}
}
