using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseDormerShape
	{
		/// <summary>
		/// The surfaces of the roof layer this dormer makes: those whose crease is one of the
		/// dormer's creases.
		/// </summary>
		private List<CyRoofSurface> GetDormerSurfaces(CyRoofStyle roofLayer)
		{
			List<CyRoofSurface> surfaces = new List<CyRoofSurface>();
			if (roofLayer == null)
			{
				return surfaces;
			}
			BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
			foreach (Poly3 polygon in roofLayer.GetRoofPolygons())
			{
				CyRoofSurface surface = polygon as CyRoofSurface;
				if (surface == null || !surface.IsFromDormer || surface.Points.Count < 3)
				{
					continue;
				}
				IxreTia.Crease creaseData = surface.Crease.CreaseDataReference as IxreTia.Crease;
				if (creaseData != null && creases.GetByKey(creaseData.BaseObjectReference) != null)
				{
					surfaces.Add(surface);
				}
			}
			return surfaces;
		}

		/// <summary>
		/// Where the dormer stands on the roof: the plan of each of its surfaces in the layer, at
		/// the height z; null when the layer holds none of them.
		/// </summary>
		public Poly3List GetBasePolygon(CyRoofStyle roofLayer, double z)
		{
			Poly3List basePolygons = new Poly3List();
			foreach (CyRoofSurface surface in GetDormerSurfaces(roofLayer))
			{
				Poly3 plan = new Poly3();
				foreach (Vector3 point in surface.Points)
				{
					plan.Points.Add(new Vector3(point.x, point.y, z));
				}
				plan.Closed = true;
				basePolygons.Add(plan);
			}
			return basePolygons.Count > 0 ? basePolygons : null;
		}

		/// <summary>
		/// The space between the dormer's surfaces in the layer and their base polygons (as
		/// GetBasePolygon gives them, in the same order); null when there is none.
		/// </summary>
		public Solid CreateInverseDormerSolid(Poly3List basePolygons, CyRoofStyle roofLayer, int matID)
		{
			List<CyRoofSurface> surfaces = GetDormerSurfaces(roofLayer);
			Solid result = null;
			for (int i = 0; i < surfaces.Count && i < basePolygons.Count; i++)
			{
				Poly3 roofPolygon = new Poly3(surfaces[i]);
				roofPolygon.Closed = true;
				Solid solid = new Solid();
				solid.PolyBox(basePolygons[i], roofPolygon, matID, matID, matID);
				if (result == null)
				{
					result = solid;
				}
				else
				{
					result.Union(solid);
					solid.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// The vertical plane at the back of the dormer, where its side walls end: across the front
		/// section, through the point of the dormer's roof surfaces (computed with its roof)
		/// farthest from it (its normal points to the back). Null while the dormer has no front
		/// section or no surfaces.
		/// </summary>
		private PlanePN GetBackPlane()
		{
			BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
			if (sections.Count < 1)
			{
				return null;
			}
			Line3 front = ((BaseRoofSection)sections[0]).SectionProperties.Data.ReferenceEdge;
			Vector3 back = new Vector3(front.p1.y - front.p2.y, front.p2.x - front.p1.x, 0.0).Normalized();
			double depth = 0.0;
			foreach (IBaseObject child in FindChildren(typeof(BaseRoofSurface), true))
			{
				Poly3 surface = ((BaseRoofSurface)child).RoofSurface;
				foreach (Vector3 point in surface == null ? new Vector3List() : surface.Points)
				{
					depth = System.Math.Max(depth, Vector3.DotProduct(point - front.p1, back));
				}
			}
			return depth > 0.0001 ? new PlanePN(front.p1 + back * depth, back) : null;
		}

		/// <summary>
		/// The wall's axis with its end towards the back (the one nearer the back plane) on the
		/// plane; null for a wall that runs along the plane (the front wall) or without a plane.
		/// A wall still standing where its roof was moved from (PlaceWalls puts it on its section
		/// after the rebuild) keeps its direction.
		/// </summary>
		private Line3 GetWallAxis(BaseWall wall, PlanePN backPlane)
		{
			if (backPlane == null)
			{
				return null;
			}
			Line3 axis = wall.CenterLine;
			Vector3 direction = axis.p2 - axis.p1;
			double along = Vector3.DotProduct(direction, backPlane.Normal);
			if (System.Math.Abs(along) < 0.000001)
			{
				return null;
			}
			double toPlane = Vector3.DotProduct(backPlane.Point - axis.p1, backPlane.Normal);
			Vector3 end = axis.p1 + direction * (toPlane / along);
			if (System.Math.Abs(toPlane) < System.Math.Abs(toPlane - along))
			{
				return new Line3(end, axis.p2);
			}
			return new Line3(axis.p1, end);
		}

		private void PlaceWalls(BFoil foil)
		{
			PlaceWalls(foil, true);
		}

		/// <summary>
		/// A dormer put into a roof in the document makes its walls before the roof is rebuilt
		/// around it, which brings them into the document with its other parts.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			if (Parent != null)
			{
				PlaceWalls(null, false);
			}
			base.FinalizeInsert(sendEvents);
		}

		/// <summary>
		/// A dormer edited in its dialog is placed anew with the roof rebuilt around it, and its
		/// walls follow its sections.
		/// </summary>
		public override void FinalizeUpdate(bool initializeResult)
		{
			base.FinalizeUpdate(initializeResult);
			if (Parent != null)
			{
				PlaceWalls(null, false);
			}
		}

		/// <summary>
		/// Puts the walls linked to the dormer's sections (front, left, right) on their sections'
		/// reference edges (the edge is the wall's face, the axis lies half the thickness inside),
		/// ends the side walls at the back plane and rebuilds them; a section that makes a wall
		/// and has none gets it (NewWall); with insertIntoFoil a wall not yet in a foil is inserted
		/// into the given one.
		/// </summary>
		internal void PlaceWalls(BFoil foil, bool insertIntoFoil)
		{
			BaseObjectCollList walls = FindChildren(typeof(BaseWall), false);
			PlanePN backPlane = GetBackPlane();
			BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
			for (int i = 0; i < sections.Count; i++)
			{
				IxreTia.Section section = ((BaseRoofSection)sections[i]).SectionProperties.Data;
				BaseWall wall = walls.GetByKey(section.WallInfo.WallGuid) as BaseWall;
				if (wall == null)
				{
					wall = NewWall(section, i);
				}
				if (wall == null)
				{
					continue;
				}
				Line3 edge = section.ReferenceEdge;
				Vector3 inside = new Vector3(edge.p1.y - edge.p2.y, edge.p2.x - edge.p1.x, 0.0).Normalized() * (0.5 * wall.Thickness);
				// The wall stands on the roof at the dormer's front, up to the section's eaves.
				double bottom = RoofUnderFront();
				inside.z = GetLevelZ() + bottom - edge.p1.z;
				wall.WallProps.Height = section.RoofCreases[0].Height - bottom;
				wall.CenterLine.CopyValuesFrom(new Line3(edge.p1 + inside, edge.p2 + inside));
				Line3 axis = GetWallAxis(wall, backPlane);
				if (axis != null)
				{
					wall.CenterLine.CopyValuesFrom(axis);
				}
				if (insertIntoFoil && wall.Foil == null && foil != null)
				{
					wall.InsertToFoil(Document, foil);
				}
				AECManager.UpdateOneWall(wall, false);
			}
		}

		/// <summary>
		/// The height of the roof under the dormer's front (above the story's level).
		/// </summary>
		private double RoofUnderFront()
		{
			RoofCrease roofCrease = DormerProperties.ParentSection.RoofCreases[0];
			return roofCrease.Height + System.Math.Tan(roofCrease.Pitch) * System.Math.Abs(DormerProperties.LocalPosition.y);
		}

		/// <summary>
		/// The wall under the section at the index (front, left, right) made of the dormer's wall
		/// and layout properties of that side (the tools give the defaults), standing on the roof
		/// at the dormer's front up to the section's eaves, linked to the section as its child;
		/// null where the section makes no wall or the dormer has no wall properties for it.
		/// </summary>
		private BaseWall NewWall(IxreTia.Section section, int index)
		{
			RoofSection parentSection = DormerProperties.ParentSection;
			if (!section.WallInfo.Create || section.RoofCreases.Count < 1 || parentSection == null
				|| parentSection.RoofCreases.Count < 1 || index > 2)
			{
				return null;
			}
			WallLocation[] locations = { WallLocation.eFront, WallLocation.eLeft, WallLocation.eRight };
			int subType = WallSubType(locations[index]);
			BasePropertiesCollList props = new BasePropertiesCollList();
			foreach (BaseProperties item in Properties)
			{
				if ((item is BaseWallProperties || item is BaseLayoutProperties) && item.BaseObjectSubType == subType)
				{
					props.Add(item);
				}
			}
			double bottom = RoofUnderFront();
			double height = section.RoofCreases[0].Height - bottom;
			Line3 edge = section.ReferenceEdge;
			if (props.GetTypedObject(typeof(BaseWallProperties)) == null || height <= 0.0 || edge.Length < 0.0001)
			{
				return null;
			}
			double level = GetLevelZ() + bottom;
			BaseWall wall = new BaseWall(Document, ParentStory, new Vector3(edge.p1.x, edge.p1.y, level),
				new Vector3(edge.p2.x, edge.p2.y, level), 0.0, 0.0, props);
			wall.WallProps.AutoHeight = false;
			wall.WallProps.Height = height;
			AddChildElement(wall, false);
			section.WallInfo.WallGuid = wall.ObjectGuid;
			return wall;
		}
	}
}
