/*
 * A bed element whose plan outline is the closed polygon built from the points of its properties'
 * Poly. The extent, the weight and the slab geometry all come from that outline. GetWeight is 1
 * inside and 0 outside. ConstructSolidGeometry samples the terrain once, at the centre of the
 * outline's bounding box, and lays a thin slab there. OnTerrainComputed rebuilds the element so
 * the slab follows a recomputed surface.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A bed: an area raised by its height above the terrain.
	/// </summary>
	[Serializable]
	public class TerrainElementBed : BaseTerrainElement
	{
		public TerrainElementBed(Document doc, TerrainElementBedProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainElementBed(TerrainElementBed source)
			: base(source)
		{
		}

		protected TerrainElementBed(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainElementBedProperties Props
		{
			get { return (TerrainElementBedProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			// Starting from the extremes lets the first point set all four bounds; with no outline
			// points the result is inverted, with min above max.
			minX = minY = double.MaxValue;
			maxX = maxY = double.MinValue;
			foreach (Vector3 p in GetOutline().Points)
			{
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
		}

		public override double GetWeight(double x, double y)
		{
			// The weight is all or nothing, with no falloff towards the outline.
			return TerrainMath.IsInside(x, y, GetOutline().Points) ? 1.0 : 0.0;
		}

		protected override void Translate(Vector3 translation)
		{
			// The loop variable refers to the points of Props.Poly, so they move in place; only x
			// and y change and each z is kept.
			foreach (Vector3 p in Props.Poly.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override void OnTerrainComputed(BTerrain terrain)
		{
			// The slab height is read from the terrain, so the geometry must be built again after
			// the terrain changes.
			Rebuild(true);
		}
		public override Poly3 GetOutline()
		{
			return new Poly3(Props.Poly.Points, true);
		}
		/// <summary>
		/// A thin slab on the terrain at the height of the middle of the element.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			BTerrain terrain = Terrain;
			Poly3 outline = GetOutline();
			// Without a terrain or at least three outline points there is no area to cover, and
			// the geometry stays cleared.
			if (terrain == null || outline.Points.Count < 3)
				return;
			double minX, minY, maxX, maxY;
			GetExtent(out minX, out minY, out maxX, out maxY);
			// Example: an extent from x 2 to 6 and y 0 to 4 samples the terrain at (4, 2); at a
			// height of 10.0 there, the slab is placed at 10.01 with thickness 0.05.
			AddSlab(outline.Points, terrain.GetHeight((minX + maxX) / 2.0, (minY + maxY) / 2.0) + surfaceOffset, surfaceThickness);
		}

		private const double surfaceOffset = 0.01;
		private const double surfaceThickness = 0.05;

		public override object Clone()
		{
			TerrainElementBed clone = new TerrainElementBed(this);
			// A clone is a separate object and gets a new Guid, while CloneUndo keeps the Guid of
			// the source.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainElementBed(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainElementBed");
		}
	}
}
