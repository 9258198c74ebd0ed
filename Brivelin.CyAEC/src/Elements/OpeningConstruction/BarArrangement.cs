using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The glazing bars of a casement's filling: Columns vertical and Rows horizontal bars of
	/// BarWidth, dividing the glazing into equal fields.
	/// </summary>
	[Serializable]
	public class BarArrangement
	{
		private int rows;
		private int columns;
		private double barWidth = 0.02;
		private bool isComputed;
		private Poly2 contour;
		private readonly Poly2List barContours = new Poly2List();
		private readonly Line2List barEdges = new Line2List();

		public BarArrangement()
		{
		}

		public BarArrangement(BarArrangement source)
		{
			rows = source.rows;
			columns = source.columns;
			barWidth = source.barWidth;
			CopyResultsFrom(source);
		}

		/// <summary>Number of horizontal bars.</summary>
		public int Rows
		{
			get { return rows; }
			set
			{
				if (value < 0)
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("value", value, "The number of bars cannot be negative.");
				rows = value;
			}
		}

		/// <summary>Number of vertical bars.</summary>
		public int Columns
		{
			get { return columns; }
			set
			{
				if (value < 0)
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("value", value, "The number of bars cannot be negative.");
				columns = value;
			}
		}

		public double BarWidth
		{
			get { return barWidth; }
			set
			{
				if (value <= 0.0)
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("value", value, "A glazing bar must be wider than zero.");
				barWidth = value;
			}
		}

		public bool IsComputed
		{
			get { return isComputed; }
		}

		/// <summary>The outlines of the bars.</summary>
		public Poly2List BarContours
		{
			get { return barContours; }
		}

		/// <summary>The long edges of the bars.</summary>
		public Line2List BarEdges
		{
			get { return barEdges; }
		}

		/// <summary>
		/// Lays the bars across the box of the glazing contour.
		/// </summary>
		public void Compute(Poly2 contour)
		{
			this.contour = contour;
			barContours.Clear();
			barEdges.Clear();
			isComputed = false;
			if (contour == null || !contour.IsValid)
				return;
			BBox2 b = contour.GetBBox();
			double h = 0.5 * barWidth;
			for (int i = 1; i <= columns; i++)
			{
				double x = b.min.x + i * b.Width / (columns + 1);
				AddBar(new Line2(x - h, b.min.y, x - h, b.max.y), new Line2(x + h, b.min.y, x + h, b.max.y));
			}
			for (int i = 1; i <= rows; i++)
			{
				double y = b.min.y + i * b.Height / (rows + 1);
				AddBar(new Line2(b.min.x, y - h, b.max.x, y - h), new Line2(b.min.x, y + h, b.max.x, y + h));
			}
			isComputed = true;
		}

		/// <summary>
		/// Lays the bars anew across the contour they were last computed for.
		/// </summary>
		public void Recompute()
		{
			if (contour != null)
				Compute(contour);
		}

		private void AddBar(Line2 edge1, Line2 edge2)
		{
			barEdges.Add(edge1);
			barEdges.Add(edge2);
			barContours.Add(Poly2.CreateShapeRectangular(
				Math.Min(edge1.p1.x, edge2.p2.x), Math.Min(edge1.p1.y, edge2.p2.y),
				Math.Max(edge1.p1.x, edge2.p2.x), Math.Max(edge1.p1.y, edge2.p2.y)));
		}

		/// <summary>
		/// Takes over the bars of source: their numbers and width, and the bars computed from them.
		/// </summary>
		public void CopyResultsFrom(BarArrangement source)
		{
			if (object.ReferenceEquals(source, this))
				return;
			rows = source.rows;
			columns = source.columns;
			barWidth = source.barWidth;
			barContours.Clear();
			foreach (Poly2 p in source.barContours)
				barContours.Add(new Poly2(p));
			barEdges.Clear();
			foreach (Line2 l in source.barEdges)
				barEdges.Add(new Line2(l));
			isComputed = source.isComputed;
		}
	}

	/// <summary>
	/// The values of a bar arrangement as the bar editor shows them; Apply writes them back.
	/// </summary>
	public class BarArrangementData
	{
		private readonly BarArrangement arrangement;
		private int rows;
		private int columns;
		private double barWidth = 0.02;

		public BarArrangementData()
		{
		}

		public BarArrangementData(BarArrangement arrangement)
		{
			this.arrangement = arrangement;
			if (arrangement != null)
			{
				rows = arrangement.Rows;
				columns = arrangement.Columns;
				barWidth = arrangement.BarWidth;
			}
		}

		/// <summary>The arrangement edited, or null.</summary>
		public BarArrangement Arrangement
		{
			get { return arrangement; }
		}

		public int Rows
		{
			get { return rows; }
			set { rows = value; }
		}

		public int Columns
		{
			get { return columns; }
			set { columns = value; }
		}

		public double BarWidth
		{
			get { return barWidth; }
			set { barWidth = value; }
		}

		/// <summary>
		/// Writes the values into the arrangement; throws and leaves it unchanged when a value is
		/// out of range.
		/// </summary>
		public void Apply()
		{
			if (arrangement == null)
				return;
			BarArrangement check = new BarArrangement();
			check.Rows = rows;
			check.Columns = columns;
			check.BarWidth = barWidth;
			arrangement.Rows = rows;
			arrangement.Columns = columns;
			arrangement.BarWidth = barWidth;
			arrangement.Recompute();
		}
	}
}
