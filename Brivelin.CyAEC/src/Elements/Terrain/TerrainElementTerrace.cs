/*
 * A terrace sets the terrain inside its outline to one level. PrepareTerrain computes that level
 * from the given height points at the outline's corners plus the element's Height. Apply then
 * returns the level for points inside the outline and the unchanged z elsewhere, and
 * ConstructSolidGeometry lays a slab at that level. Level is not serialized and not set by the
 * constructors here. PrepareTerrain must therefore run before Apply or ConstructSolidGeometry, or
 * both use 0.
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
	/// A terrace: a level area cut into the terrain.
	/// </summary>
	[Serializable]
	public class TerrainElementTerrace : BaseTerrainElement
	{
		public TerrainElementTerrace(Document doc, TerrainElementTerraceProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainElementTerrace(TerrainElementTerrace source)
			: base(source)
		{
		}

		protected TerrainElementTerrace(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainElementTerraceProperties Props
		{
			get { return (TerrainElementTerraceProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			minX = minY = double.MaxValue;
			maxX = maxY = double.MinValue;
			// Starting from the extremes lets the first outline point set all four bounds.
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
			return TerrainMath.IsInside(x, y, GetOutline().Points) ? 1.0 : 0.0;
		}

		protected override void Translate(Vector3 translation)
		{
			// The points of Props.Poly move in place in x and y; the level is not updated until
			// PrepareTerrain runs again.
			foreach (Vector3 p in Props.Poly.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override void OnTerrainComputed(BTerrain terrain)
		{
			// The slab is rebuilt from the current level once the terrain has been computed.
			Rebuild(true);
		}
		public override Poly3 GetOutline()
		{
			return new Poly3(Props.Poly.Points, true);
		}
		/// <summary>
		/// The level is only a cached result, so it is not stored and is 0 after deserialization
		/// until PrepareTerrain runs.
		/// </summary>
		[NonSerialized]
		private double level;

		/// <summary>
		/// Level of the terrace: the mean height of the terrain's height surface at its corners
		/// plus its height.
		/// </summary>
		public double Level
		{
			get { return level; }
		}

		public override void PrepareTerrain(Vector3List heightPoints)
		{
			// The height is interpolated from the height points passed in at each outline corner,
			// not sampled from the computed terrain.
			Vector3List points = Props.Poly.Points;
			double sum = 0.0;
			foreach (Vector3 p in points)
				sum += TerrainMath.InterpolateHeight(p.x, p.y, heightPoints);
			// Example: corner heights 1, 2, 3 and 2 average to 2.0, and with Height 0.5 the level
			// is 2.5; an empty outline gives a level of Height alone.
			level = (points.Count > 0 ? sum / points.Count : 0.0) + Props.Height;
		}

		/// <summary>
		/// Inside its outline the terrain is set to the terrace's level.
		/// </summary>
		public override double Apply(double x, double y, double z)
		{
			// The weight is 0 or 1, so the terrain is replaced outright with no blending at the
			// edge.
			return GetWeight(x, y) > 0.0 ? level : z;
		}

		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			// Unlike the other elements, the slab needs no terrain lookup because it uses the
			// stored level.
			AddSlab(GetOutline().Points, level + 0.01, 0.05);
		}

		public override object Clone()
		{
			TerrainElementTerrace clone = new TerrainElementTerrace(this);
			// A clone gets a new Guid, while CloneUndo keeps the Guid of the source.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainElementTerrace(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainElementTerrace");
		}
	}
}
