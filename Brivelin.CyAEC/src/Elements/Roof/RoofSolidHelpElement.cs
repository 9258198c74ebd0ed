using System;
using System.Collections;
using Brivelin.CyMath;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Asks a roof for one of its layers (a layer at a distance from the roof's planes, used to
	/// cut solids and to draw): the distances of the creases (CyRoofLayerDistance), the layer's
	/// properties and the thickness the distances default to. The roof keeps the layer computed
	/// for it in <see cref="Tag"/>.
	/// </summary>
	public class RoofSolidHelpElement
	{
		public eRoofSolidTyp typ;
		/// <summary>The crease distances (CyRoofLayerDistance); each crease of the roof not
		/// named lies at <see cref="thickness"/> from the roof.</summary>
		public ArrayList distance;
		public CyRoofLayerProperties layerProps;
		public double thickness;
		/// <summary>True for a layer above the roof, false below it.</summary>
		public bool toTop;
		public object Tag;

		public RoofSolidHelpElement(eRoofSolidTyp typ, ArrayList distance, CyRoofLayerProperties layerProps, double thickness, bool toTop)
		{
			this.typ = typ;
			this.distance = distance ?? new ArrayList();
			this.layerProps = layerProps ?? new CyRoofLayerProperties();
			this.thickness = thickness;
			this.toTop = toTop;
		}

		/// <summary>
		/// The distances for the creases of the given roof: those named keep theirs, the others
		/// lie at the thickness, above or below the roof.
		/// </summary>
		public ArrayList GetDistances(CyRoofStyle roof)
		{
			ArrayList result = new ArrayList(distance);
			if (roof == null)
				return result;
			for (int i = 0; i < roof.GetSectionCount(); i++)
			{
				CyRoofSection section = roof.GetSection(i);
				for (int j = 0; j < section.GetCreaseCount(); j++)
				{
					CyRoofCreaseBase crease = section.GetCrease(j);
					bool named = false;
					foreach (object item in distance)
					{
						CyRoofLayerDistance layerDistance = item as CyRoofLayerDistance;
						if (layerDistance != null && ReferenceEquals(layerDistance.creaseReference, crease))
						{
							named = true;
							break;
						}
					}
					if (named)
						continue;
					CyRoofLayerDistance added = new CyRoofLayerDistance();
					added.creaseReference = crease;
					added.distance = toTop ? thickness : -thickness;
					result.Add(added);
				}
			}
			return result;
		}

		/// <summary>
		/// True when a layer asked for by a must be computed anew, false when the one computed
		/// for b serves (same kind, side, thickness, distances and layer properties).
		/// </summary>
		public static bool TestCreate(RoofSolidHelpElement a, RoofSolidHelpElement b)
		{
			if (a == null || b == null)
				return true;
			if (a.typ != b.typ || a.toTop != b.toTop || !Util.NearZero(a.thickness - b.thickness))
				return true;
			if (a.layerProps.claddingLayer != b.layerProps.claddingLayer || a.layerProps.withWallDistances != b.layerProps.withWallDistances
				|| a.layerProps.withoutEavesbreaks != b.layerProps.withoutEavesbreaks)
				return true;
			if (a.distance.Count != b.distance.Count)
				return true;
			for (int i = 0; i < a.distance.Count; i++)
			{
				CyRoofLayerDistance da = a.distance[i] as CyRoofLayerDistance;
				CyRoofLayerDistance db = b.distance[i] as CyRoofLayerDistance;
				if (da == null || db == null)
				{
					if (!ReferenceEquals(da, db))
						return true;
					continue;
				}
				if (!ReferenceEquals(da.creaseReference, db.creaseReference) || da.projectionZero != db.projectionZero || !Util.NearZero(da.distance - db.distance))
					return true;
			}
			return false;
		}
	}
}
