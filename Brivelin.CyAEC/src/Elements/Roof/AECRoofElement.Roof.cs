using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// What the roof elements share beyond their surfaces: the kernel roof they copy their
	/// sections into, its layers (cladding top and bottom, a double roof), the solids made from
	/// them, the chimneys standing under them and the hooks their shapes (the roof shapes and
	/// dormers of the timber construction) fill in.
	/// </summary>
	public abstract partial class AECRoofElement
	{
		[NonSerialized]
		private CyRoofStyle roofCladdingTop;
		[NonSerialized]
		private CyRoofStyle roofCladdingBottom;
		/// <summary>The layer of a double roof under the roof, or null.</summary>
		[NonSerialized]
		protected CyRoofStyle roofDoubleLayer;
		[NonSerialized]
		private bool withRoofStructure;
		/// <summary>The chimneys standing under the roof, as last read from the story.</summary>
		[NonSerialized]
		protected List<BaseChimney> m_RefChimneyList;
		[NonSerialized]
		private List<Solid> tempChimneyClippSolidList;

		/// <summary>
		/// The layer on top of the roof's cladding, or null before it is computed.
		/// </summary>
		public CyRoofStyle RoofCladdingTop
		{
			get { return roofCladdingTop; }
			set { roofCladdingTop = value; }
		}

		/// <summary>
		/// The layer under the roof's cladding (the roof's planes themselves), or null.
		/// </summary>
		public CyRoofStyle RoofCladdingBottom
		{
			get { return roofCladdingBottom; }
			set { roofCladdingBottom = value; }
		}

		/// <summary>
		/// True when the roof's timber structure was built with its solids.
		/// </summary>
		public bool WithRoofStructure
		{
			get { return withRoofStructure; }
			set { withRoofStructure = value; }
		}

		/// <summary>
		/// The solids of the chimneys the roof's parts are cut by, as last collected.
		/// </summary>
		protected List<Solid> TempChimneyClippSolidList
		{
			get
			{
				if (tempChimneyClippSolidList == null)
					tempChimneyClippSolidList = new List<Solid>();
				return tempChimneyClippSolidList;
			}
		}

		/// <summary>
		/// The roof the element stands on (that of a dormer), or null for a roof itself.
		/// </summary>
		public AECRoofElement ParentRoof
		{
			get
			{
				for (AECElement parent = Parent; parent != null; parent = parent.Parent)
				{
					AECRoofElement roofElement = parent as AECRoofElement;
					if (roofElement != null)
						return roofElement;
				}
				return null;
			}
		}

		/// <summary>
		/// The material of the rafters (its place in the roof's material list).
		/// </summary>
		public int MatRafter
		{
			get { return (int)VisualMaterialIndex.Rafter; }
		}

		/// <summary>
		/// The material of the ridge purlin.
		/// </summary>
		public int MatRidgePurlin
		{
			get { return (int)VisualMaterialIndex.RidgePurlin; }
		}

		#region Kernel roof and layers

		/// <summary>
		/// Computes the kernel roof from the sections copied into it; false when the kernel refuses
		/// it.
		/// </summary>
		protected bool ComputeRoof()
		{
			if (roof == null || roof.GetSectionCount() < 1)
				return false;
			return roof.ComputeRoof();
		}

		/// <summary>
		/// Copies the roof's sections into the kernel's roof (emptied first).
		/// </summary>
		public virtual void CopyValuesTo(CyRoofStyle destination)
		{
			if (destination == null)
				return;
			destination.Clear();
			destination.BaseObjectReference = this;
			RoofStyleBaseProperties props = RoofProps;
			if (props == null)
				return;
			CyRoofStyle style = props.CreateRoofStyle();
			for (int i = 0; i < style.GetSectionCount(); i++)
				destination.AddSection(style.GetSection(i));
		}

		/// <summary>
		/// Builds the surfaces of all layers.
		/// </summary>
		public virtual bool RebuildSurfaces()
		{
			return RebuildSurfaces(true);
		}

		/// <summary>
		/// Starts the layers anew: the kernel roof is kept (made when there is none), its layers
		/// are dropped until they are computed again.
		/// </summary>
		protected virtual void InitRoofLayers()
		{
			if (roof == null)
				roof = new CyRoofStyle();
			roofCladdingTop = null;
			roofCladdingBottom = null;
			roofDoubleLayer = null;
		}

		/// <summary>
		/// The roof's properties get their default materials when they have none.
		/// </summary>
		protected virtual void InitMaterials()
		{
			RoofStyleBaseProperties props = RoofProps;
			if (props != null && props.Materials.Count == 0)
				props.CreateDefaultMaterials();
		}

		/// <summary>
		/// Gives the roof its own visualization materials, one per material of its properties (a
		/// clone must not share them with its source).
		/// </summary>
		protected void CloneAndUpdateVisuMaterials()
		{
			InitMaterials();
			RoofStyleBaseProperties props = RoofProps;
			visualizationMaterials.Clear();
			if (props != null)
			{
				foreach (Materials.IAECMaterial material in props.Materials)
				{
					Brivelin.CyVisu.Public.IMaterial copy = (Brivelin.CyVisu.Public.IMaterial)material.VisuMaterial.Clone();
					copy.LockDispose = true;
					visualizationMaterials.Add(copy);
				}
			}
			DisposeVisualizationObject(false);
		}

		/// <summary>
		/// Computes the cladding layers of the computed roof: the bottom layer lies in the roof's
		/// planes, the top layer the cladding's thickness above them. False when the kernel
		/// refuses one.
		/// </summary>
		protected virtual bool ComputeLayers()
		{
			ComputeRoofCladdingBottom();
			RoofStyleBaseProperties props = RoofProps;
			if (props == null || roof == null)
				return false;
			roofCladdingTop = CyRoofStyle.CreateLayer(roof, LayerDistances(props.CladdingProps.CladdingThickness), new CyRoofLayerProperties());
			return roofCladdingTop != null && roofCladdingBottom != null;
		}

		protected virtual void ComputeRoofCladdingBottom()
		{
			roofCladdingBottom = roof == null ? null : CyRoofStyle.CreateLayer(roof, LayerDistances(0.0), new CyRoofLayerProperties());
		}

		/// <summary>
		/// A distance for each crease of the computed roof.
		/// </summary>
		private ArrayList LayerDistances(double distance)
		{
			ArrayList distances = new ArrayList();
			if (roof == null)
				return distances;
			for (int i = 0; i < roof.GetSectionCount(); i++)
			{
				CyRoofSection section = roof.GetSection(i);
				for (int j = 0; j < section.GetCreaseCount(); j++)
				{
					CyRoofLayerDistance layerDistance = new CyRoofLayerDistance();
					layerDistance.creaseReference = section.GetCrease(j);
					layerDistance.distance = distance;
					distances.Add(layerDistance);
				}
			}
			return distances;
		}

		/// <summary>
		/// A layer of the roof as the help element asks for it; null when the kernel refuses it.
		/// </summary>
		public virtual CyRoofStyle CreateLayer(RoofSolidHelpElement helpEle)
		{
			if (helpEle == null)
				return null;
			if (roof == null || roof.GetSectionCount() < 1)
				RebuildSurfaces(true);
			if (roof == null)
				return null;
			return CyRoofStyle.CreateLayer(roof, helpEle.GetDistances(roof), helpEle.layerProps);
		}

		/// <summary>
		/// Links each section with the section across the ridge (their surfaces meet at the top
		/// edge of the section's surfaces).
		/// </summary>
		protected virtual void SetOppositeSections()
		{
			RoofStyleBaseProperties props = RoofProps;
			if (props == null || roof == null)
				return;
			foreach (RoofSection section in props.RoofSections)
				section.OppositeSection = null;
			foreach (CyRoofSurface surface in roof.GetRoofPolygons())
			{
				CyRoofCreaseBase crease = surface.Crease;
				RoofCrease creaseData = crease == null ? null : crease.CreaseDataReference as RoofCrease;
				CyRoofEdge top = surface.FindEdge(2);
				if (creaseData == null || top == null || top.Info.NeighbourSurface == null || top.Info.NeighbourSurface.Crease == null)
					continue;
				RoofCrease opposite = top.Info.NeighbourSurface.Crease.CreaseDataReference as RoofCrease;
				if (opposite != null && creaseData.ParentSection != null)
					creaseData.ParentSection.OppositeSection = opposite.ParentSection;
			}
		}

		/// <summary>
		/// Sets the sections' and creases' parents (the roof's properties, the sections).
		/// </summary>
		public virtual void RoofsectionsSetParent()
		{
			RoofStyleBaseProperties props = RoofProps;
			if (props == null)
				return;
			foreach (RoofSection section in props.RoofSections)
			{
				section.ParentObject = props;
				section.SetParents();
			}
		}

		/// <summary>
		/// Takes over the new data of one of the roof's sections and computes the roof again.
		/// </summary>
		public virtual bool ChangeRoofSection(RoofSection section, RoofSection newData)
		{
			if (section == null || newData == null)
				return false;
			section.CopyValuesFrom(newData);
			return RebuildSurfaces(true);
		}

		/// <summary>
		/// A new roof of the same kind with the given properties, on the roof's story.
		/// </summary>
		public virtual AECRoofElement NewRoof(RoofStyleBaseProperties props, bool createVisuMats)
		{
			BaseRoof newRoof = new BaseRoof(objectDocument, ParentStory, null, props as RoofStyleProperties);
			if (createVisuMats)
				newRoof.CloneAndUpdateVisuMaterials();
			return newRoof;
		}

		#endregion

		#region Surfaces and creases

		/// <summary>
		/// The roof's surfaces: copies, lifted to the story's level with converToGlobal.
		/// </summary>
		public virtual Poly3List GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags surfaceFlags)
		{
			Poly3List result = new Poly3List();
			double level = (surfaceFlags & RoofStyleBaseProperties.RoofSurfaceFlags.converToGlobal) != 0 ? GetLevelZ() : 0.0;
			foreach (Poly3 surface in GetRoofPolygons())
			{
				CyRoofSurface roofSurface = surface as CyRoofSurface;
				if (roofSurface != null && roofSurface.IsFromDormer
					&& (surfaceFlags & RoofStyleBaseProperties.RoofSurfaceFlags.IncludeDormerSurface) == 0)
					continue;
				Poly3 copy = new Poly3(surface);
				if (level != 0.0)
					copy.Translate(new Vector3(0.0, 0.0, level));
				result.Add(copy);
			}
			return result;
		}

		/// <summary>
		/// The crease whose surface lies under the point (in plan); the point's z is set onto the
		/// surface, over the story's level. Null when no surface lies there.
		/// </summary>
		public virtual RoofCrease GetRoofCreaseAtPos(Vector3 pos)
		{
			if (pos == null)
				return null;
			Vector2 point = new Vector2(pos.x, pos.y);
			foreach (Poly3 surface in GetRoofPolygons())
			{
				CyRoofSurface roofSurface = surface as CyRoofSurface;
				if (roofSurface == null || roofSurface.Crease == null || surface.Points.Count < 3)
					continue;
				if (!new Poly2(surface).IsPointInside(point))
					continue;
				Plane plane = surface.GetPolygonPlane();
				if (!Util.NearZero(plane.Normal.z))
					pos.z = plane.GetZHeightAt(pos.x, pos.y);
				pos.z += GetLevelZ();
				return roofSurface.Crease.CreaseDataReference as RoofCrease;
			}
			return null;
		}

		/// <summary>
		/// Removes the short gaps the kernel leaves between the edges of the surfaces: each point
		/// closer than the tolerance to a point of another surface takes that point.
		/// </summary>
		public static void RemoveSpacesBetweenEdges(CyRoofStyle roofStyle)
		{
			if (roofStyle == null)
				return;
			const double tolerance = 0.001;
			Poly3List surfaces = roofStyle.GetRoofPolygons();
			for (int i = 0; i < surfaces.Count; i++)
			{
				Poly3 surface = surfaces[i];
				for (int j = 0; j < i; j++)
				{
					foreach (Vector3 other in surfaces[j].Points)
					{
						foreach (Vector3 p in surface.Points)
						{
							if (!ReferenceEquals(p, other) && p.GetDistanceTo(other) < tolerance)
							{
								p.x = other.x;
								p.y = other.y;
								p.z = other.z;
							}
						}
					}
				}
			}
		}

		#endregion

		#region Solids

		/// <summary>
		/// Makes the roof's solids (see AECRoofElementCreateSolids); false when none could be made.
		/// </summary>
		protected virtual bool CreateSolids()
		{
			return AECRoofElementCreateSolids();
		}

		/// <summary>
		/// The roof's own solids, whatever a derived roof makes besides: the slab between the
		/// bottom and the top cladding layer under each surface, over the story's level. False
		/// while the layers are not computed.
		/// </summary>
		protected bool AECRoofElementCreateSolids()
		{
			if (roofCladdingBottom == null || roofCladdingTop == null)
				return false;
			Poly3List bottom = roofCladdingBottom.GetRoofPolygons();
			Poly3List top = roofCladdingTop.GetRoofPolygons();
			Vector3 level = new Vector3(0.0, 0.0, GetLevelZ());
			ClearSolidGeometry();
			for (int i = 0; i < bottom.Count && i < top.Count; i++)
			{
				Poly3 lower = new Poly3(bottom[i]);
				Poly3 upper = new Poly3(top[i]);
				if (lower.Points.Count < 3 || upper.Points.Count < 3)
					continue;
				if (lower.Points.Count != upper.Points.Count)
				{
					// Beside a face of another pitch the layer's hip runs off the eaves corner, so the
					// top polygon has a corner more or less: the slab rises square to the face.
					Plane plane = lower.GetPolygonPlane();
					upper = new Poly3(lower);
					upper.Translate(plane.Normal * plane.GetDistance(top[i].Points[0]));
				}
				lower.Translate(level);
				upper.Translate(level);
				Solid slab = new Solid();
				slab.PolyBox(lower, upper);
				solids.Add(slab);
			}
			DisposeVisualizationObject(false);
			return solids.Count > 0;
		}

		/// <summary>
		/// Computes the roof, its cladding layers and its solids again; false when the kernel
		/// refuses the roof.
		/// </summary>
		public virtual bool Rebuild()
		{
			return RebuildSurfaces(true) && ComputeLayers() && CreateSolids();
		}

		/// <summary>
		/// The space above (toTop) or below the roof's surfaces up to the layer's bounds: what
		/// cuts the walls and chimneys under a roof, or what a roof takes off the space above it.
		/// </summary>
		public virtual Solid CreateInverseRoofSolid(bool withDormers, bool toTop, CyRoofStyle roofLayer, int matID)
		{
			return CreateInverseRoofSolid(toTop, roofLayer, withDormers ? eRoofSolidDormerType.All : eRoofSolidDormerType.WithoutDormerElements, matID, matID);
		}

		/// <summary>
		/// The inverse solid of the layer's surfaces chosen by dormerType; null when none is made.
		/// </summary>
		public Solid CreateInverseRoofSolid(bool toTop, CyRoofStyle roofLayer, eRoofSolidDormerType dormerType, int matID, int sideMatID)
		{
			if (roofLayer == null)
				roofLayer = roof;
			if (roofLayer == null)
				return null;
			Solid result = null;
			foreach (Poly3 surface in roofLayer.GetRoofPolygons())
			{
				CyRoofSurface roofSurface = surface as CyRoofSurface;
				if (roofSurface == null)
					continue;
				if (dormerType == eRoofSolidDormerType.OnlyDormerElements && !roofSurface.IsFromDormer)
					continue;
				if (dormerType == eRoofSolidDormerType.WithoutDormerElements && roofSurface.IsFromDormer)
					continue;
				Solid solid = CreateRoofsurfaceInvertSolid(toTop, roofLayer, roofSurface, matID, sideMatID);
				if (solid == null)
					continue;
				if (result == null)
					result = solid;
				else
				{
					result.Union(solid);
					solid.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// The prism between one surface of the layer and its plan at the layer's top (toTop,
		/// one above its highest point) or bottom (one below its lowest point); null for a surface
		/// of fewer than three points. Its face on the surface has the material matID, the others
		/// sideMatID.
		/// </summary>
		public static Solid CreateRoofsurfaceInvertSolid(bool toTop, CyRoofStyle roofLayer, CyRoofSurface surface, int matID, int sideMatID)
		{
			if (roofLayer == null || surface == null || surface.Points.Count < 3)
				return null;
			double z = toTop ? roofLayer.Max.z + 1.0 : roofLayer.Min.z - 1.0;
			Poly3 roofPoly = new Poly3();
			Poly3 planPoly = new Poly3();
			foreach (Vector3 p in surface.Points)
			{
				roofPoly.Points.Add(new Vector3(p));
				planPoly.Points.Add(new Vector3(p.x, p.y, z));
			}
			roofPoly.Closed = true;
			planPoly.Closed = true;
			Solid solid = new Solid();
			if (toTop)
				solid.PolyBox(roofPoly, planPoly, sideMatID, matID, sideMatID);
			else
				solid.PolyBox(planPoly, roofPoly, matID, sideMatID, sideMatID);
			return solid;
		}

		#endregion

		#region Timber

		/// <summary>
		/// The tree of the roof's timber parts; empty for a roof without timber structure.
		/// </summary>
		public virtual NcTree CreateRoofStructureTree()
		{
			return new NcTree();
		}

		/// <summary>
		/// Shows the list of the roof's timber parts; a roof without timber structure has none.
		/// </summary>
		public virtual void ShowTimberPartsList()
		{
		}

		/// <summary>
		/// Leaves out the collar beams that lie outside the roof; the plain roof holds none.
		/// </summary>
		public virtual void ClearOutsideCollars(ref RayXYZArray collars)
		{
		}

		/// <summary>
		/// Clips the purlins to the roof's outline (the reference edges of its sections).
		/// </summary>
		public virtual void ClippPurlins(RayXYZArray purlins)
		{
			RoofStyleBaseProperties props = RoofProps;
			if (props == null)
				return;
			Line2List outline = new Line2List();
			foreach (RoofSection section in props.RoofSections)
				outline.Add(new Line2(section.ReferenceEdge));
			ClippPurlins(outline, purlins);
		}

		/// <summary>
		/// Clips each purlin in plan to the outline the lines enclose: it keeps the longest piece
		/// inside; a purlin wholly outside keeps its length.
		/// </summary>
		protected void ClippPurlins(Line2List outline, RayXYZArray purlins)
		{
			if (outline == null || purlins == null || outline.Count < 3)
				return;
			Vector2List points = new Vector2List();
			foreach (Line2 line in outline)
				points.Add(new Vector2(line.p1));
			Poly2 area = new Poly2(points, true);
			foreach (RayXYZ purlin in purlins.Rays)
			{
				Vector2 a = new Vector2(purlin.Org.x, purlin.Org.y);
				Vector2 d = new Vector2(purlin.Dir.x, purlin.Dir.y);
				List<double> cuts = new List<double>();
				cuts.Add(0.0);
				cuts.Add(1.0);
				foreach (Line2 line in outline)
				{
					Vector2 e = new Vector2(line.p2.x - line.p1.x, line.p2.y - line.p1.y);
					double den = d.x * e.y - d.y * e.x;
					if (Util.NearZero(den))
						continue;
					double t = ((line.p1.x - a.x) * e.y - (line.p1.y - a.y) * e.x) / den;
					double s = ((line.p1.x - a.x) * d.y - (line.p1.y - a.y) * d.x) / den;
					if (t > 0.0 && t < 1.0 && s >= 0.0 && s <= 1.0)
						cuts.Add(t);
				}
				cuts.Sort();
				double bestStart = 0.0, bestEnd = 0.0;
				for (int i = 0; i + 1 < cuts.Count; i++)
				{
					double mid = (cuts[i] + cuts[i + 1]) / 2.0;
					if (cuts[i + 1] - cuts[i] > bestEnd - bestStart && area.IsPointInside(new Vector2(a.x + d.x * mid, a.y + d.y * mid)))
					{
						bestStart = cuts[i];
						bestEnd = cuts[i + 1];
					}
				}
				if (bestEnd - bestStart <= 0.0 || (bestStart == 0.0 && bestEnd == 1.0))
					continue;
				Vector3 org = purlin.Org + purlin.Dir * bestStart;
				purlin.Dir = purlin.Dir * (bestEnd - bestStart);
				purlin.Org = org;
			}
		}

		#endregion

		#region Chimneys

		/// <summary>
		/// The chimneys of the roof's story whose plan lies under the roof, with their solids
		/// (to cut the roof's parts); false when there are none. newAssign reads them anew.
		/// </summary>
		public virtual bool GetAssignedChimneys(bool newAssign, out List<BaseChimney> chimList, out List<Solid> solidsToClipp)
		{
			if (m_RefChimneyList == null || newAssign)
			{
				List<BaseChimney> storyChimneys = null;
				ReadTGChimneysFromFoil(ref storyChimneys);
				m_RefChimneyList = new List<BaseChimney>();
				TempChimneyClippSolidList.Clear();
				Poly3List surfaces = GetRoofPolygons();
				foreach (BaseChimney chimney in storyChimneys)
				{
					Vector3 origin = chimney.Transformation.Matrix.Origin;
					Vector2 position = new Vector2(origin.x, origin.y);
					foreach (Poly3 surface in surfaces)
					{
						if (surface.Points.Count > 2 && new Poly2(surface).IsPointInside(position))
						{
							m_RefChimneyList.Add(chimney);
							TempChimneyClippSolidList.Add(chimney.ClippingSolid);
							break;
						}
					}
				}
			}
			chimList = m_RefChimneyList;
			solidsToClipp = TempChimneyClippSolidList;
			return m_RefChimneyList.Count > 0;
		}

		/// <summary>
		/// The chimneys standing on the foils of the roof's story.
		/// </summary>
		protected void ReadTGChimneysFromFoil(ref List<BaseChimney> chimneys)
		{
			chimneys = new List<BaseChimney>();
			BStory story = ParentStory;
			if (story == null)
				return;
			foreach (IBaseObject foil in story.Foils.BaseObjectList)
			{
				BGroup group = foil as BGroup;
				if (group == null)
					continue;
				foreach (IBaseObject child in group.BaseObjectList)
				{
					BaseChimney chimney = child as BaseChimney;
					if (chimney != null)
						chimneys.Add(chimney);
				}
			}
		}

		/// <summary>
		/// Reads anew the solids the roof's surfaces are cut by (the chimneys under it), before
		/// the surfaces are made.
		/// </summary>
		protected void InitRoofSolids()
		{
			List<BaseChimney> chimneys;
			List<Solid> solids;
			GetAssignedChimneys(true, out chimneys, out solids);
		}

		/// <summary>
		/// Adds the chimney to the roof's chimneys, or removes it.
		/// </summary>
		public virtual void SetReferenceToChimney(BaseChimney chimney, bool remove)
		{
			if (chimney == null)
				return;
			if (m_RefChimneyList == null)
				m_RefChimneyList = new List<BaseChimney>();
			if (remove)
				m_RefChimneyList.Remove(chimney);
			else if (!m_RefChimneyList.Contains(chimney))
				m_RefChimneyList.Add(chimney);
		}

		/// <summary>
		/// The dormers' references after loading; the plain roof holds none.
		/// </summary>
		public virtual void OnReconstructDormerReferences()
		{
		}

		#endregion

		#region Roof windows and panels

		/// <summary>
		/// A roof window or panel added to the roof is placed on the crease it stands on, and its
		/// body is laid into that crease's surface where its tool put it.
		/// </summary>
		public override int AddChildElement(IAECElement childElement, bool undoRedo)
		{
			int index = base.AddChildElement(childElement, undoRedo);
			BaseRoofWindow window = childElement as BaseRoofWindow;
			if (window != null && window.ParentRoofCrease != null)
			{
				window.ParentRoofCrease.PlaceRoofWindow(window);
				window.OnParentChanged();
			}
			BaseRoofPanel panel = childElement as BaseRoofPanel;
			if (panel != null && panel.ParentRoofCrease != null)
			{
				panel.ParentRoofCrease.PlaceRoofPanel(panel);
				panel.OnParentChanged();
			}
			return index;
		}

		/// <summary>
		/// A roof moved (also a copy pasted or copied where it lands) takes its roof windows along,
		/// which its rebuild then places on its creases there.
		/// </summary>
		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			foreach (BaseOpening opening in Openings)
				opening.Move(translation, false);
		}

		#endregion

		#region Parts on the foil

		/// <summary>
		/// A roof put on a foil brings its parts along (its sections, creases and surfaces and what
		/// stands on them), which the roof tools pick from the foil.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			// The parts come along in the base insertion already (a roof at the root of its
			// tree), so the guard is set around it too.
			bool previous = treeInDocumentChanging;
			treeInDocumentChanging = true;
			try
			{
				base.FinalizeInsert(sendEvents);
				InsertTreeToDocument(new TreeArgs(Document.UndoMode.None), Foil);
			}
			finally
			{
				treeInDocumentChanging = previous;
			}
		}

		/// <summary>
		/// True while the parts of a tree go into or out of the document along with it (their
		/// insertion rebuilds nothing).
		/// </summary>
		protected internal static bool treeInDocumentChanging;

		/// <summary>
		/// Rebuilds the tree this element is in (the element its InitDelegates names rebuilds, with
		/// its update data) and puts the parts of the tree into the document in place of the old
		/// ones.
		/// </summary>
		public void RebuildTreeInDocument()
		{
			AECElement root = GetRoot();
			if (objectDocument == null || root.Foil == null || treeInDocumentChanging)
				return;
			RebuildTreeInDocument(root, null, true);
		}

		// The guard is set while it runs: the parts' insertion rebuilds nothing.
		private void RebuildTreeInDocument(AECElement root, object data, bool askUpdateData)
		{
			BFoil foil = root.Foil;
			treeInDocumentChanging = true;
			try
			{
				BaseObjectCollList parts = root.FindChildren(null, true);
				Tree.RebuildTree(data, askUpdateData);
				// The parts that left the tree leave the document, the new ones go in, and all are
				// shown anew.
				BaseObjectCollList gone = new BaseObjectCollList();
				foreach (AECElement part in parts)
				{
					if (part.Foil != null && part.GetRoot() != root)
						gone.Add(part);
				}
				if (gone.Count > 0)
					objectDocument.Remove(gone, Document.UndoMode.None);
				root.InsertTreeToDocument(new TreeArgs(Document.UndoMode.None), foil, false);
				root.UpdateTree(Document.UndoMode.None, null, false, true, false);
			}
			finally
			{
				treeInDocumentChanging = false;
			}
		}

		/// <summary>
		/// With replace a roof of a tree in the document is built anew from the update data its
		/// caller gives (none: from its parts as they stand, not from a dialog's copy) and its
		/// parts replace the old ones; otherwise, and while that runs, it is shown anew.
		/// </summary>
		public override void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
		{
			AECElement root = GetRoot();
			if (replace && IsTreeElement && !treeInDocumentChanging && objectDocument != null && root.Foil != null)
				RebuildTreeInDocument(root, updateData, false);
			else
				base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
		}

		/// <summary>
		/// A roof taken off its foil takes its parts with it.
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			RemoveTreeFromDocument(new TreeArgs(Document.UndoMode.None));
		}

		#endregion
	}
}
