using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A height line: the terrain surface passes through its points at their heights.
	/// </summary>
	[Serializable]
	public class TerrainFormHeightLine : BaseTerrainShaper
	{
		public TerrainFormHeightLine(Document doc, TerrainFormHeightLineProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormHeightLine(TerrainFormHeightLine source)
			: base(source)
		{
		}

		protected TerrainFormHeightLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormHeightLineProperties Props
		{
			get { return (TerrainFormHeightLineProperties) ElementProps; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			minX = minY = double.MaxValue;
			maxX = maxY = double.MinValue;
			foreach (Vector3 p in Props.Points)
			{
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
		}

		/// <summary>
		/// A height line does not shape the terrain: the surface passes through it.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			return 0.0;
		}

		/// <summary>
		/// The points the terrain passes through: the line's points and Segments - 1 points
		/// between each two of them.
		/// </summary>
		public void AddHeightPoints(Vector3List heightPoints)
		{
			Vector3List points = Props.Points;
			int n = Props.Segments;
			for (int i = 0; i < points.Count; i++)
			{
				heightPoints.Add(new Vector3(points[i]));
				if (i + 1 == points.Count)
					break;
				for (int k = 1; k < n; k++)
				{
					double t = (double) k / n;
					heightPoints.Add(new Vector3(points[i].x + (points[i + 1].x - points[i].x) * t,
						points[i].y + (points[i + 1].y - points[i].y) * t,
						points[i].z + (points[i + 1].z - points[i].z) * t));
				}
			}
		}

		public override Poly3 GetOutline()
		{
			Poly3 outline = new Poly3();
			foreach (Vector3 p in Props.Points)
				outline.Points.Add(new Vector3(p.x, p.y, 0.0));
			return outline;
		}

		/// <summary>
		/// A height line is drawn open, segment by segment, as it was drawn.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView))
				return;
			Poly3 line = GetOutline();
			for (int i = 1; i < line.Points.Count; i++)
				viewMan.InsertLineSegment(this, line.Points[i - 1], line.Points[i], ElementProps.LineProps,
					V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
		}

		protected override void Translate(Vector3 translation)
		{
			foreach (Vector3 p in Props.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override object Clone()
		{
			TerrainFormHeightLine clone = new TerrainFormHeightLine(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormHeightLine(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormHeightLine");
		}
	}
}
