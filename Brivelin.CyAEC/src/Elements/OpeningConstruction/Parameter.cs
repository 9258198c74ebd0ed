using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A named dimension of a construction: its length between two raster nodes, shown at
	/// Distance beside its base line. Setting the length of a raster parameter resizes the raster
	/// fields it spans (<see cref="Raster.ApplyParameters"/>).
	/// </summary>
	[Serializable]
	public abstract class Parameter : ICloneable
	{
		private string name;
		private double length;
		private double distance;
		private bool fixedLengthsOnly;
		private readonly List<double> fixedLengths = new List<double>();
		private RasterNode node0;
		private RasterNode node1;
		private RasterNode node2;

		/// <summary>
		/// The name of the parameter's kind (raster or frame dimension) as the user reads it.
		/// </summary>
		public string GetTypeName()
		{
			string name = ResourceHelper.GetString("strParameterType" + GetType().Name);
			return string.IsNullOrEmpty(name) ? GetType().Name : name;
		}

		protected Parameter(Construction construction, string name, int x1, int y1, int x2, int y2, int fixedLength, int fixedWide, double length, double distance)
		{
			Raster raster = construction == null ? null : construction.Raster;
			this.name = name ?? string.Empty;
			node0 = new RasterNode(raster, x1, y1);
			node1 = new RasterNode(raster, x2, y2);
			if (fixedLength >= 0 && fixedWide >= 0)
				node2 = new RasterNode(raster, fixedLength, fixedWide);
			this.length = length;
			this.distance = distance;
		}

		protected Parameter(Parameter source)
		{
			node0 = (RasterNode)source.node0.Clone();
			node1 = (RasterNode)source.node1.Clone();
			if (source.node2 != null)
				node2 = (RasterNode)source.node2.Clone();
			CopyValuesFrom(source);
		}

		public string Name
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		public double Length
		{
			get { return length; }
			set { length = value; }
		}

		/// <summary>
		/// Distance of the dimension line from its base line (to the left of it when positive).
		/// </summary>
		public double Distance
		{
			get { return distance; }
			set { distance = value; }
		}

		/// <summary>
		/// True when only the FixedLengths may be chosen.
		/// </summary>
		public bool FixedLengthsOnly
		{
			get { return fixedLengthsOnly; }
			set { fixedLengthsOnly = value; }
		}

		public List<double> FixedLengths
		{
			get { return fixedLengths; }
		}

		public RasterNode Node0
		{
			get { return node0; }
		}

		public RasterNode Node1
		{
			get { return node1; }
		}

		/// <summary>
		/// The node a refined dimension runs through, or null.
		/// </summary>
		public RasterNode Node2
		{
			get { return node2; }
		}

		/// <summary>
		/// The far end of the dimension.
		/// </summary>
		protected virtual Vector2 EndPoint
		{
			get { return node1.Position; }
		}

		public bool IsHorizontal
		{
			get
			{
				Vector2 a = node0.Position, b = EndPoint;
				double dx = Math.Abs(b.x - a.x), dy = Math.Abs(b.y - a.y);
				return dx > 1e-9 && dx >= dy;
			}
		}

		public bool IsVertical
		{
			get
			{
				Vector2 a = node0.Position, b = EndPoint;
				double dx = Math.Abs(b.x - a.x), dy = Math.Abs(b.y - a.y);
				return dy > 1e-9 && dy > dx;
			}
		}

		/// <summary>
		/// True when every node of the parameter lies on the raster.
		/// </summary>
		public virtual bool HasValidRasterNodes
		{
			get { return node0.IsValid && node1.IsValid && (node2 == null || node2.IsValid); }
		}

		/// <summary>
		/// The measured line: from the first node along the parameter's axis to the far end.
		/// </summary>
		public Line2 CreateBaseLine()
		{
			Vector2 a = node0.Position, b = EndPoint;
			if (IsHorizontal)
				return new Line2(a.x, a.y, b.x, a.y);
			if (IsVertical)
				return new Line2(a.x, a.y, a.x, b.y);
			return new Line2(a, b);
		}

		/// <summary>
		/// The box of the base line and of the dimension line beside it.
		/// </summary>
		public BBox2 GetBBox()
		{
			Line2 line = CreateBaseLine();
			Line2 moved = new Line2(line);
			if (line.Length > 1e-9)
				line.CreateParallel(distance, moved);
			BBox2 box = new BBox2(
				Math.Min(Math.Min(line.p1.x, line.p2.x), Math.Min(moved.p1.x, moved.p2.x)),
				Math.Min(Math.Min(line.p1.y, line.p2.y), Math.Min(moved.p1.y, moved.p2.y)),
				Math.Max(Math.Max(line.p1.x, line.p2.x), Math.Max(moved.p1.x, moved.p2.x)),
				Math.Max(Math.Max(line.p1.y, line.p2.y), Math.Max(moved.p1.y, moved.p2.y)));
			return box;
		}

		/// <summary>
		/// Points the nodes at the raster of construction.
		/// </summary>
		public virtual void ReconstructReferences(Construction construction)
		{
			node0.Raster = construction.Raster;
			node1.Raster = construction.Raster;
			if (node2 != null)
				node2.Raster = construction.Raster;
		}

		public virtual void CopyValuesFrom(Parameter source)
		{
			name = source.name;
			length = source.length;
			distance = source.distance;
			fixedLengthsOnly = source.fixedLengthsOnly;
			if (!object.ReferenceEquals(fixedLengths, source.fixedLengths))
			{
				fixedLengths.Clear();
				fixedLengths.AddRange(source.fixedLengths);
			}
			node0.CopyValuesFrom(source.node0);
			node1.CopyValuesFrom(source.node1);
			if (source.node2 == null)
				node2 = null;
			else if (node2 == null)
				node2 = (RasterNode)source.node2.Clone();
			else
				node2.CopyValuesFrom(source.node2);
		}

		public void CopyValuesTo(Parameter destination)
		{
			destination.CopyValuesFrom(this);
		}

		public abstract object Clone();
	}
}
