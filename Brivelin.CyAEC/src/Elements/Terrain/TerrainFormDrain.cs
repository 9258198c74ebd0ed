/*
 * Shapes the terrain as a drain along a two-point line. GetWeight gives a cosine profile that is 1
 * on the line and 0 at half the Width, and ElementHeight reports Height negated. GetExtent and
 * GetOutline widen the line by the same half width, so both cover every point with a nonzero
 * weight. Line, Width and Height come from TerrainFormDrainProperties through Props, and Translate
 * replaces the Line instead of editing it.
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
	/// A drain: a channel of its depth and width along its line.
	/// </summary>
	[Serializable]
	public class TerrainFormDrain : BaseTerrainShaper
	{
		public TerrainFormDrain(Document doc, TerrainFormDrainProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormDrain(TerrainFormDrain source)
			: base(source)
		{
		}

		protected TerrainFormDrain(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormDrainProperties Props
		{
			// Casts the shared ElementProps, so the element must have been built with
			// TerrainFormDrainProperties.
			get { return (TerrainFormDrainProperties) ElementProps; }
		}

		/// <summary>
		/// Half the width of the drain.
		/// </summary>
		private double Reach
		{
			get { return Props.Width / 2.0; }
		}

		/// <summary>
		/// A cosine profile across the drain: full depth on the line, none at its edges.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			double d = TerrainMath.DistanceToSegment(x, y, Props.Line.p1, Props.Line.p2);
			double reach = Reach;
			// Worked values for reach 1: d = 0 gives (1 + 1) / 2 = 1, and d = 0.5 gives (1 + 0) /
			// 2 = 0.5. The guard also covers a zero or negative width, where every point returns 0
			// and no division by reach takes place.
			return d >= reach ? 0.0 : (1.0 + Math.Cos(Math.PI * d / reach)) / 2.0;
		}

		/// <summary>
		/// The drain lowers the terrain by its depth.
		/// </summary>
		protected override double ElementHeight
		{
			// A Height of 0.5 is reported as −0.5.
			get { return -Props.Height; }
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
			// For a width of at least 2·eps_low the doubled reach is the drain's full Width.
			// Narrower drains are held to that minimum.
			return TerrainMath.ExtrudePathToPolygon(Axis, 2.0 * Math.Max(Reach, Util.eps_low));
		}

		public override object Clone()
		{
			TerrainFormDrain clone = new TerrainFormDrain(this);
			// A copy gets a fresh objectGuid. CloneUndo below assigns none.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormDrain(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormDrain");
		}
	}
}
