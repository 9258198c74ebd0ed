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
	/// Water: a pond inside its outline or a river of its width along its axis, with its surface at the lowest point of its banks.
	/// </summary>
	[Serializable]
	public class TerrainElementWater : BaseTerrainElement
	{
		public TerrainElementWater(Document doc, TerrainElementWaterProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainElementWater(TerrainElementWater source)
			: base(source)
		{
		}

		protected TerrainElementWater(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainElementWaterProperties Props
		{
			get { return (TerrainElementWaterProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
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
			return TerrainMath.IsInside(x, y, GetOutline().Points) ? 1.0 : 0.0;
		}

		protected override void Translate(Vector3 translation)
		{
			foreach (Vector3 p in Props.Poly.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override void OnTerrainComputed(BTerrain terrain)
		{
			Rebuild(true);
		}
		/// <summary>
		/// A pond inside the outline or a river along the axis.
		/// </summary>
		public enum Style
		{
			Fill,
			River,
			POLYGON = Fill
		}

		[NonSerialized]
		private double level;

		/// <summary>
		/// Level of the water surface: the lowest height of the terrain's height surface at the
		/// points of the water.
		/// </summary>
		public double Level
		{
			get { return level; }
		}

		public override Poly3 GetOutline()
		{
			if (Props.Style == Style.River)
				return TerrainMath.ExtrudePathToPolygon(Props.Poly, Props.Width);
			return new Poly3(Props.Poly.Points, true);
		}

		public override void PrepareTerrain(Vector3List heightPoints)
		{
			level = double.MaxValue;
			foreach (Vector3 p in Props.Poly.Points)
				level = Math.Min(level, TerrainMath.InterpolateHeight(p.x, p.y, heightPoints));
			if (Props.Poly.Points.Count == 0)
				level = 0.0;
		}

		/// <summary>
		/// Under the water the terrain lies its depth below the water level.
		/// </summary>
		public override double Apply(double x, double y, double z)
		{
			return GetWeight(x, y) > 0.0 ? Math.Min(z, level - Props.Height) : z;
		}

		/// <summary>
		/// The water surface at its level.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			AddSlab(GetOutline().Points, level, 0.02);
		}

		public override object Clone()
		{
			TerrainElementWater clone = new TerrainElementWater(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainElementWater(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainElementWater");
		}
	}
}
