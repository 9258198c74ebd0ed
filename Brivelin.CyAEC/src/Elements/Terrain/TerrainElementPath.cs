/*
 * A path element: an axis polyline with a width. Its outline is the axis extruded to a polygon of
 * that width, and the extent and the 0-or-1 weight are taken from that outline. The geometry is
 * one thin slab per axis segment, each at the mean terrain height of that segment's two ends, so
 * the path steps up and down along sloping ground. OnTerrainComputed rebuilds these slabs whenever
 * the terrain changes.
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
	/// A path of its width along its axis, laid on the terrain.
	/// </summary>
	[Serializable]
	public class TerrainElementPath : BaseTerrainElement
	{
		public TerrainElementPath(Document doc, TerrainElementPathProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainElementPath(TerrainElementPath source)
			: base(source)
		{
		}

		protected TerrainElementPath(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainElementPathProperties Props
		{
			get { return (TerrainElementPathProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			// Starting from the extremes lets the first outline point set all four bounds.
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
			// The test uses the extruded outline, not the axis, so the weight covers the full path
			// width.
			return TerrainMath.IsInside(x, y, GetOutline().Points) ? 1.0 : 0.0;
		}

		protected override void Translate(Vector3 translation)
		{
			// Only the axis points move, in place and in plan; the outline is extruded again from
			// them on the next GetOutline call.
			foreach (Vector3 p in Props.Poly.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override void OnTerrainComputed(BTerrain terrain)
		{
			// Each slab height is sampled from the terrain, so the slabs must be built again once
			// it changes.
			Rebuild(true);
		}
		public override Poly3 GetOutline()
		{
			// The outline is computed on each call and never stored.
			return TerrainMath.ExtrudePathToPolygon(Props.Poly, Props.Width);
		}

		/// <summary>
		/// The path lies on the terrain: a slab along each of its segments at the mean terrain
		/// height of the segment's ends.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			BTerrain terrain = Terrain;
			Vector3List axis = Props.Poly.Points;
			// With no terrain there is nothing to sample; an axis of fewer than two points makes
			// the loop below run zero times.
			if (terrain == null)
				return;
			// Example: the axis (0,0), (4,0), (4,3) gives two segments; if the terrain is at 1.0
			// and 2.0 at the ends of the first, that slab sits at 1.5 + 0.01 = 1.51, 0.05 thick.
			for (int i = 0; i + 1 < axis.Count; i++)
			{
				Poly3 segment = new Poly3();
				segment.Points.Add(axis[i]);
				segment.Points.Add(axis[i + 1]);
				double z = (terrain.GetHeight(axis[i].x, axis[i].y) + terrain.GetHeight(axis[i + 1].x, axis[i + 1].y)) / 2.0;
				// Each segment is extruded on its own, with the path's full width.
				AddSlab(TerrainMath.ExtrudePathToPolygon(segment, Props.Width).Points, z + 0.01, 0.05);
			}
		}

		public override object Clone()
		{
			TerrainElementPath clone = new TerrainElementPath(this);
			// A clone gets a new Guid and is a separate object, while CloneUndo keeps the Guid of
			// the source.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainElementPath(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainElementPath");
		}
	}
}
