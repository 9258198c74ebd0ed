/*
 * Derives a plateau's footprint and blending weight from its rectangle, height and slope. Run
 * turns height and slope into a flank width that both GetExtent and GetWeight use, so the two stay
 * consistent. Rectangle corners are put in order with min and max, so either corner may be the
 * lower one.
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
	/// A plateau: flat at its height over its rectangle, with flanks at its slope around it.
	/// </summary>
	[Serializable]
	public class TerrainFormPlateau : BaseTerrainShaper
	{
		public TerrainFormPlateau(Document doc, TerrainFormPlateauProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormPlateau(TerrainFormPlateau source)
			: base(source)
		{
		}

		protected TerrainFormPlateau(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormPlateauProperties Props
		{
			get { return (TerrainFormPlateauProperties) ElementProps; }
		}

		/// <summary>
		/// Horizontal run of the flanks; none for vertical ones.
		/// </summary>
		private double Run
		{
			get
			{
				double tan = Math.Tan(Props.Slope);
				// Example: height 2 at slope π/4 gives run 2. A zero, negative or near-vertical
				// slope gives no flank, and a negative height has the same run as a positive one.
				return Props.Slope <= 0.0 || Props.Slope >= Math.PI / 2.0 - Util.eps_low ? 0.0 : Math.Abs(Props.Height) / tan;
			}
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			Rect2 rect = Props.Rect;
			double run = Run;
			minX = Math.Min(rect.leftBottom.x, rect.rightTop.x) - run;
			minY = Math.Min(rect.leftBottom.y, rect.rightTop.y) - run;
			maxX = Math.Max(rect.leftBottom.x, rect.rightTop.x) + run;
			maxY = Math.Max(rect.leftBottom.y, rect.rightTop.y) + run;
		}

		protected override void Translate(Vector3 translation)
		{
			Rect2 rect = Props.Rect;
			Props.Rect = new Rect2(rect.leftBottom.x + translation.x, rect.leftBottom.y + translation.y, rect.Width, rect.Height);
		}

		/// <summary>
		/// 1 on the rectangle, falling off linearly over the run of the flanks.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			Rect2 rect = Props.Rect;
			// dx and dy are distances outside the rectangle per axis and are zero inside it, so d
			// is the straight distance to the rectangle and rounds the corners.
			double dx = Math.Max(0.0, Math.Max(Math.Min(rect.leftBottom.x, rect.rightTop.x) - x, x - Math.Max(rect.leftBottom.x, rect.rightTop.x)));
			double dy = Math.Max(0.0, Math.Max(Math.Min(rect.leftBottom.y, rect.rightTop.y) - y, y - Math.Max(rect.leftBottom.y, rect.rightTop.y)));
			double d = Math.Sqrt(dx * dx + dy * dy);
			if (d <= 0.0)
				return 1.0;
			double run = Run;
			// With run 2, a point one unit outside gets 0.5. A zero run returns 0 here before any
			// division.
			return d >= run ? 0.0 : 1.0 - d / run;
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
			TerrainFormPlateau clone = new TerrainFormPlateau(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			// Unlike Clone, no new objectGuid is assigned.
			return new TerrainFormPlateau(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormPlateau");
		}
	}
}
