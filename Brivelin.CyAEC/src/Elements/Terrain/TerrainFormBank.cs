/*
 * Shapes the terrain as a bank along a two-point line. GetWeight is 1 on the line and falls
 * linearly to 0 at Reach, the horizontal run the flanks need to cover Height at the Slope angle.
 * GetExtent and GetOutline widen the line by that same Reach, so both cover every point where the
 * weight is above zero. Line, Height and Slope come from TerrainFormBankProperties through Props,
 * and Translate replaces the Line rather than editing it.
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
	/// A bank: a crest at its height along its line, with flanks at its slope on both sides.
	/// </summary>
	[Serializable]
	public class TerrainFormBank : BaseTerrainShaper
	{
		public TerrainFormBank(Document doc, TerrainFormBankProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormBank(TerrainFormBank source)
			: base(source)
		{
		}

		protected TerrainFormBank(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Casts the shared ElementProps, so an element built with another properties type fails
		/// here with an invalid cast.
		/// </summary>
		public TerrainFormBankProperties Props
		{
			get { return (TerrainFormBankProperties) ElementProps; }
		}

		/// <summary>
		/// Horizontal run of the flanks on each side of the line.
		/// </summary>
		private double Reach
		{
			get
			{
				double tan = Math.Tan(Props.Slope);
				// A slope at or below zero, or within eps_low of vertical, gives no flanks.
				// Otherwise run = |Height| / tan(Slope), so Height 1 at Slope π/4 gives 1 / 1 = 1.
				// The absolute value keeps the run positive for a negative Height.
				return Props.Slope <= 0.0 || Props.Slope >= Math.PI / 2.0 - Util.eps_low ? 0.0 : Math.Abs(Props.Height) / tan;
			}
		}

		/// <summary>
		/// 1 on the line, falling off linearly over the run of the flanks.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			double d = TerrainMath.DistanceToSegment(x, y, Props.Line.p1, Props.Line.p2);
			double reach = Reach;
			// Checked before the division, so a zero reach cannot give 0/0 for a point on the
			// line.
			if (d < Util.eps_low)
				return 1.0;
			// Example: reach 2 and distance 0.5 give 1 − 0.25 = 0.75.
			return d >= reach ? 0.0 : 1.0 - d / reach;
		}

		protected override void Translate(Vector3 translation)
		{
			Line2 line = Props.Line;
			Props.Line = new Line2(line.p1.x + translation.x, line.p1.y + translation.y, line.p2.x + translation.x, line.p2.y + translation.y);
		}

		private Poly3 Axis
		{
			get
			{
				Poly3 axis = new Poly3();
				axis.Points.Add(new Vector3(Props.Line.p1));
				axis.Points.Add(new Vector3(Props.Line.p2));
				return axis;
			}
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			double reach = Reach;
			minX = Math.Min(Props.Line.p1.x, Props.Line.p2.x) - reach;
			minY = Math.Min(Props.Line.p1.y, Props.Line.p2.y) - reach;
			maxX = Math.Max(Props.Line.p1.x, Props.Line.p2.x) + reach;
			maxY = Math.Max(Props.Line.p1.y, Props.Line.p2.y) + reach;
		}

		public override Poly3 GetOutline()
		{
			// The width is held to at least 2·eps_low, so a bank with no flanks still gets a band
			// of nonzero width.
			return TerrainMath.ExtrudePathToPolygon(Axis, 2.0 * Math.Max(Reach, Util.eps_low));
		}

		public override object Clone()
		{
			TerrainFormBank clone = new TerrainFormBank(this);
			// A copy gets a fresh objectGuid. CloneUndo below assigns none.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormBank(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormBank");
		}
	}
}
