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
	/// A slope over a rectangle: the terrain rises by its height from the low side to the high side, against its direction.
	/// </summary>
	[Serializable]
	public class TerrainFormSlope : BaseTerrainShaper
	{
		public TerrainFormSlope(Document doc, TerrainFormSlopeProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormSlope(TerrainFormSlope source)
			: base(source)
		{
		}

		protected TerrainFormSlope(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormSlopeProperties Props
		{
			get { return (TerrainFormSlopeProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			Rect2 rect = Props.Rect;
			minX = Math.Min(rect.leftBottom.x, rect.rightTop.x);
			minY = Math.Min(rect.leftBottom.y, rect.rightTop.y);
			maxX = Math.Max(rect.leftBottom.x, rect.rightTop.x);
			maxY = Math.Max(rect.leftBottom.y, rect.rightTop.y);
		}

		protected override void Translate(Vector3 translation)
		{
			Rect2 rect = Props.Rect;
			Props.Rect = new Rect2(rect.leftBottom.x + translation.x, rect.leftBottom.y + translation.y, rect.Width, rect.Height);
		}

		/// <summary>
		/// 1 on the high side of the rectangle, falling linearly to 0 on the low side in the
		/// direction of the slope.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			double minX, minY, maxX, maxY;
			GetExtent(out minX, out minY, out maxX, out maxY);
			if (x < minX || x > maxX || y < minY || y > maxY)
				return 0.0;
			Vector2 dir = Props.Direction;
			double length = Math.Sqrt(dir.x * dir.x + dir.y * dir.y);
			if (length < Util.eps_low)
				return 0.0;
			double dx = dir.x / length;
			double dy = dir.y / length;
			// Extent of the rectangle along the direction, measured from its centre.
			double half = (Math.Abs(dx) * (maxX - minX) + Math.Abs(dy) * (maxY - minY)) / 2.0;
			if (half < Util.eps_low)
				return 0.0;
			double t = ((x - (minX + maxX) / 2.0) * dx + (y - (minY + maxY) / 2.0) * dy + half) / (2.0 * half);
			return Math.Max(0.0, Math.Min(1.0, 1.0 - t));
		}

		public override Poly3 GetOutline()
		{
			Poly3 outline = new Poly3();
			outline.Closed = true;
			foreach (Vector2 corner in Props.Rect.CreatePolygon().Points)
				outline.Points.Add(new Vector3(corner.x, corner.y, 0.0));
			return outline;
		}

		public override object Clone()
		{
			TerrainFormSlope clone = new TerrainFormSlope(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormSlope(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormSlope");
		}
	}
}
