using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The axes of a construction: field widths along x and field heights along y, counted from
	/// the construction's left bottom corner. Nodes are the crossings of the axes, (0,0) the left
	/// bottom one.
	/// </summary>
	[Serializable]
	public class Raster : ICloneable
	{
		private readonly List<double> fieldsX = new List<double>();
		private readonly List<double> fieldsY = new List<double>();

		public Raster()
		{
		}

		public Raster(Raster source)
		{
			CopyValuesFrom(source);
		}

		public List<double> FieldsX
		{
			get { return fieldsX; }
		}

		public List<double> FieldsY
		{
			get { return fieldsY; }
		}

		public double Width
		{
			get { return Sum(fieldsX, fieldsX.Count); }
		}

		public double Height
		{
			get { return Sum(fieldsY, fieldsY.Count); }
		}

		private static double Sum(List<double> fields, int count)
		{
			double sum = 0.0;
			for (int i = 0; i < count && i < fields.Count; i++)
				sum += fields[i];
			return sum;
		}

		/// <summary>
		/// Position of the node (nodeX, nodeY).
		/// </summary>
		public Vector2 GetRasterPoint(int nodeX, int nodeY)
		{
			return new Vector2(Sum(fieldsX, nodeX), Sum(fieldsY, nodeY));
		}

		/// <summary>
		/// True when the node lies on the raster.
		/// </summary>
		public bool IsValidNode(int nodeX, int nodeY)
		{
			return nodeX >= 0 && nodeX <= fieldsX.Count && nodeY >= 0 && nodeY <= fieldsY.Count;
		}

		/// <summary>
		/// The node nearest to point, or null when no node lies within a tenth of the smallest field.
		/// </summary>
		public RasterNode GetRasterNode(Vector2 point)
		{
			int nx = NearestAxis(fieldsX, point.x);
			int ny = NearestAxis(fieldsY, point.y);
			if (nx < 0 || ny < 0)
				return null;
			return new RasterNode(this, nx, ny);
		}

		private static int NearestAxis(List<double> fields, double value)
		{
			double tolerance = double.MaxValue;
			foreach (double f in fields)
				tolerance = Math.Min(tolerance, 0.1 * f);
			if (fields.Count == 0)
				tolerance = 1e-6;
			double pos = 0.0;
			for (int i = 0; i <= fields.Count; i++)
			{
				if (Math.Abs(pos - value) <= tolerance)
					return i;
				if (i < fields.Count)
					pos += fields[i];
			}
			return -1;
		}

		/// <summary>
		/// Sets the fields spanned by each raster parameter so that they add up to the parameter's
		/// length, keeping their proportions.
		/// </summary>
		public void ApplyParameters(ParameterList parameters)
		{
			foreach (Parameter p in parameters)
			{
				if (!p.HasValidRasterNodes || p.Length <= 0.0)
					continue;
				if (p.IsHorizontal)
					Stretch(fieldsX, p.Node0.NodeX, p.Node1.NodeX, p.Length);
				else if (p.IsVertical)
					Stretch(fieldsY, p.Node0.NodeY, p.Node1.NodeY, p.Length);
			}
		}

		private static void Stretch(List<double> fields, int a, int b, double length)
		{
			int from = Math.Min(a, b);
			int to = Math.Max(a, b);
			double sum = 0.0;
			for (int i = from; i < to; i++)
				sum += fields[i];
			if (sum <= 0.0)
				return;
			double factor = length / sum;
			for (int i = from; i < to; i++)
				fields[i] *= factor;
		}

		/// <summary>
		/// A raster keeps no references; present for the construction's parts alike.
		/// </summary>
		public void ReconstructReferences(Construction construction)
		{
		}

		public void CopyValuesFrom(Raster source)
		{
			if (object.ReferenceEquals(source, this))
				return;
			fieldsX.Clear();
			fieldsX.AddRange(source.fieldsX);
			fieldsY.Clear();
			fieldsY.AddRange(source.fieldsY);
		}

		public void CopyValuesTo(Raster destination)
		{
			destination.CopyValuesFrom(this);
		}

		public object Clone()
		{
			return new Raster(this);
		}
	}

	/// <summary>
	/// A crossing of the raster's axes, by index.
	/// </summary>
	[Serializable]
	public class RasterNode : ICloneable
	{
		[NonSerialized]
		private Raster raster;
		private int nodeX;
		private int nodeY;

		public RasterNode(Raster raster)
		{
			this.raster = raster;
		}

		public RasterNode(Raster raster, int nodeX, int nodeY)
			: this(raster)
		{
			this.nodeX = nodeX;
			this.nodeY = nodeY;
		}

		public Raster Raster
		{
			get { return raster; }
			set { raster = value; }
		}

		public int NodeX
		{
			get { return nodeX; }
			set { nodeX = value; }
		}

		public int NodeY
		{
			get { return nodeY; }
			set { nodeY = value; }
		}

		public bool IsValid
		{
			get { return raster != null && raster.IsValidNode(nodeX, nodeY); }
		}

		/// <summary>
		/// The node's position on its raster.
		/// </summary>
		public Vector2 Position
		{
			get { return raster == null ? new Vector2() : raster.GetRasterPoint(nodeX, nodeY); }
		}

		public void CopyValuesFrom(RasterNode source)
		{
			nodeX = source.nodeX;
			nodeY = source.nodeY;
		}

		public object Clone()
		{
			return new RasterNode(raster, nodeX, nodeY);
		}
	}
}
