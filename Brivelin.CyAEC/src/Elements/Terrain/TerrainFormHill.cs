/*
 * Shapes the terrain as a hill over the ellipse inscribed in the rectangle from
 * TerrainFormHillProperties. GetWeight and GetOutline both take their bounds from GetExtent.
 * Translate rewrites only the rectangle, so it moves the bell and the outline together.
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
	/// A hill over a rectangle.
	/// </summary>
	[Serializable]
	public class TerrainFormHill : BaseTerrainShaper
	{
		public TerrainFormHill(Document doc, TerrainFormHillProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormHill(TerrainFormHill source)
			: base(source)
		{
		}

		protected TerrainFormHill(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormHillProperties Props
		{
			get { return (TerrainFormHillProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			Rect2 rect = Props.Rect;
			// Min and Max order the corners, so a rectangle stored with swapped corners still
			// gives minX <= maxX and minY <= maxY.
			minX = Math.Min(rect.leftBottom.x, rect.rightTop.x);
			minY = Math.Min(rect.leftBottom.y, rect.rightTop.y);
			maxX = Math.Max(rect.leftBottom.x, rect.rightTop.x);
			maxY = Math.Max(rect.leftBottom.y, rect.rightTop.y);
		}

		protected override void Translate(Vector3 translation)
		{
			Rect2 rect = Props.Rect;
			// The translation's z is dropped, and the width and height are kept.
			Props.Rect = new Rect2(rect.leftBottom.x + translation.x, rect.leftBottom.y + translation.y, rect.Width, rect.Height);
		}
		/// <summary>
		/// A cosine bell over the ellipse inscribed in the rectangle: full height at the centre,
		/// none at the rim.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			double minX, minY, maxX, maxY;
			GetExtent(out minX, out minY, out maxX, out maxY);
			double rx = (maxX - minX) / 2.0;
			double ry = (maxY - minY) / 2.0;
			// A rectangle that is flat in either direction has no bell, and without this check it
			// would divide by zero below.
			if (rx <= 0.0 || ry <= 0.0)
				return 0.0;
			double u = (x - (minX + rx)) / rx;
			double v = (y - (minY + ry)) / ry;
			double r = Math.Sqrt(u * u + v * v);
			// r is the point's elliptic distance from the centre. For a rectangle from (0,0) to
			// (10,10), the point (7.5,5) gives u=0.5, v=0, r=0.5 and a weight of (1+cos(π/2))/2 =
			// 0.5, while the centre gives 1.
			return r >= 1.0 ? 0.0 : (1.0 + Math.Cos(Math.PI * r)) / 2.0;
		}

		/// <summary>
		/// The ellipse inscribed in the rectangle, with Segments points.
		/// </summary>
		public override Poly3 GetOutline()
		{
			double minX, minY, maxX, maxY;
			GetExtent(out minX, out minY, out maxX, out maxY);
			Poly3 outline = new Poly3();
			outline.Closed = true;
			int n = Props.Segments;
			for (int i = 0; i < n; i++)
			{
				// With a=0 the first point sits at the ellipse's right end, and the rest follow
				// with rising angle. A Segments of zero or less gives no points.
				double a = 2.0 * Math.PI * i / n;
				outline.Points.Add(new Vector3((minX + maxX) / 2.0 + Math.Cos(a) * (maxX - minX) / 2.0, (minY + maxY) / 2.0 + Math.Sin(a) * (maxY - minY) / 2.0, 0.0));
			}
			return outline;
		}

		public override object Clone()
		{
			TerrainFormHill clone = new TerrainFormHill(this);
			// The fresh guid makes the copy a separate element, and CloneUndo does not assign one.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormHill(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormHill");
		}
	}
}
