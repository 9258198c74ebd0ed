using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A casement of a construction: a frame between two raster nodes (left bottom, right top),
	/// set into the construction's frame and bars, with the glazing (Filling) inside its profile.
	/// </summary>
	[Serializable]
	public abstract class Casement : FrameBase
	{
		private RasterNode nodeLeftBottom;
		private RasterNode nodeRightTop;
		private RasterNode nodeLeftOutside;
		private RasterNode nodeRightOutside;
		private double depthOffset;
		private double overlap;
		private CasementType type = CasementType.Fixed;
		private HingePlacement hinge = HingePlacement.Left;
		private bool createFrame = true;
		private bool opensFirst = true;
		private bool opensOutside;
		private bool isDoor;
		private CasementFilling filling = new CasementFilling();

		protected Casement(Construction parent, Shape2 shape)
			: base(parent, shape)
		{
			Raster raster = parent == null ? null : parent.Raster;
			nodeLeftBottom = new RasterNode(raster);
			nodeRightTop = new RasterNode(raster, 1, 1);
			if (parent != null)
			{
				isDoor = parent.IsDoor;
				Profile casementProfile = Construction.GetProfile(parent, parent.DefaultFrameProfile.Width, parent.DefaultFrameProfile.Depth);
				SetProfile(casementProfile);
			}
		}

		protected Casement(Casement source)
			: base(source)
		{
		}

		public RasterNode NodeLeftBottom
		{
			get { return nodeLeftBottom; }
		}

		public RasterNode NodeRightTop
		{
			get { return nodeRightTop; }
		}

		/// <summary>
		/// Node of the casement's outer left corner when it differs from NodeLeftBottom, or null.
		/// </summary>
		public RasterNode NodeLeftOutside
		{
			get { return nodeLeftOutside; }
			set { nodeLeftOutside = value; }
		}

		public RasterNode NodeRightOutside
		{
			get { return nodeRightOutside; }
			set { nodeRightOutside = value; }
		}

		/// <summary>
		/// Offset of the casement across the wall against the frame.
		/// </summary>
		public double DepthOffset
		{
			get { return depthOffset; }
			set { depthOffset = value; }
		}

		/// <summary>
		/// Share (0 to 1) of the surrounding frame or bar profile the casement reaches over.
		/// </summary>
		public double Overlap
		{
			get { return overlap; }
			set { overlap = Math.Max(0.0, Math.Min(1.0, value)); }
		}

		public CasementType Type
		{
			get { return type; }
			set { type = value; }
		}

		public HingePlacement Hinge
		{
			get { return hinge; }
			set { hinge = value; }
		}

		/// <summary>
		/// True when the casement has its own frame profile; false for glazing set straight into
		/// the frame.
		/// </summary>
		public bool CreateFrame
		{
			get { return createFrame; }
			set { createFrame = value; }
		}

		public bool OpensFirst
		{
			get { return opensFirst; }
			set { opensFirst = value; }
		}

		public bool OpensOutside
		{
			get { return opensOutside; }
			set { opensOutside = value; }
		}

		public bool IsDoor
		{
			get { return isDoor; }
			set { isDoor = value; }
		}

		/// <summary>
		/// The glazing inside the casement's profile and its glazing bars.
		/// </summary>
		public CasementFilling Filling
		{
			get { return filling; }
		}

		/// <summary>
		/// The casement's kind as the user reads it.
		/// </summary>
		public string GetTypeName()
		{
			string name = ResourceHelper.GetString("strCasementType" + type.ToString());
			return string.IsNullOrEmpty(name) ? type.ToString() : name;
		}

		public override void ReconstructReferences(Construction construction)
		{
			base.ReconstructReferences(construction);
			Raster raster = construction == null ? null : construction.Raster;
			nodeLeftBottom.Raster = raster;
			nodeRightTop.Raster = raster;
			if (nodeLeftOutside != null)
				nodeLeftOutside.Raster = raster;
			if (nodeRightOutside != null)
				nodeRightOutside.Raster = raster;
		}

		public override void CopyValuesFrom(FrameBase source)
		{
			base.CopyValuesFrom(source);
			Casement c = source as Casement;
			if (c == null || object.ReferenceEquals(c, this))
				return;
			nodeLeftBottom = (RasterNode)c.nodeLeftBottom.Clone();
			nodeRightTop = (RasterNode)c.nodeRightTop.Clone();
			nodeLeftOutside = c.nodeLeftOutside == null ? null : (RasterNode)c.nodeLeftOutside.Clone();
			nodeRightOutside = c.nodeRightOutside == null ? null : (RasterNode)c.nodeRightOutside.Clone();
			depthOffset = c.depthOffset;
			overlap = c.overlap;
			type = c.type;
			hinge = c.hinge;
			createFrame = c.createFrame;
			opensFirst = c.opensFirst;
			opensOutside = c.opensOutside;
			isDoor = c.isDoor;
			filling = new CasementFilling(c.filling);
		}

		/// <summary>
		/// The opening symbol: two lines from the corners opposite the hinge to the middle of the
		/// hinge side (turning and tilting); a turn-and-tilt casement shows both, a sliding one a
		/// line across its middle, a fixed one none.
		/// </summary>
		public Line2List CreateTypeSymbol()
		{
			Line2List lines = new Line2List();
			Poly2 inner = CreateInnerContour();
			if (!inner.IsValid)
				return lines;
			BBox2 b = inner.GetBBox();
			double mx = 0.5 * (b.min.x + b.max.x), my = 0.5 * (b.min.y + b.max.y);
			bool turns = type != CasementType.Fixed && type != CasementType.Tilting && type != CasementType.Sliding && type != CasementType.LiftSliding && type != CasementType.Awning;
			bool tilts = type == CasementType.Tilting || type == CasementType.TurningTilting || type == CasementType.LiftSlidingAndTitling || type == CasementType.PendularTilting || type == CasementType.Awning;
			if (type == CasementType.Sliding || type == CasementType.LiftSliding || type == CasementType.LiftSlidingAndFolding || type == CasementType.LiftSlidingAndTitling)
				lines.Add(new Line2(b.min.x, my, b.max.x, my));
			if (turns)
			{
				switch (hinge)
				{
					case HingePlacement.Left:
						lines.Add(new Line2(b.max.x, b.min.y, b.min.x, my));
						lines.Add(new Line2(b.max.x, b.max.y, b.min.x, my));
						break;
					case HingePlacement.Right:
						lines.Add(new Line2(b.min.x, b.min.y, b.max.x, my));
						lines.Add(new Line2(b.min.x, b.max.y, b.max.x, my));
						break;
					case HingePlacement.Top:
						lines.Add(new Line2(b.min.x, b.min.y, mx, b.max.y));
						lines.Add(new Line2(b.max.x, b.min.y, mx, b.max.y));
						break;
					case HingePlacement.Bottom:
						lines.Add(new Line2(b.min.x, b.max.y, mx, b.min.y));
						lines.Add(new Line2(b.max.x, b.max.y, mx, b.min.y));
						break;
				}
			}
			if (tilts && hinge != HingePlacement.Bottom)
			{
				lines.Add(new Line2(b.min.x, b.max.y, mx, b.min.y));
				lines.Add(new Line2(b.max.x, b.max.y, mx, b.min.y));
			}
			return lines;
		}

		/// <summary>
		/// The casement's outer corners: its nodes moved into the clear opening of the frame and
		/// bars around it, back over them by Overlap.
		/// </summary>
		internal override void Compute()
		{
			Construction c = Parent;
			Vector2 lb = nodeLeftBottom.Position;
			Vector2 rt = nodeRightTop.Position;
			if (nodeLeftOutside != null && nodeLeftOutside.IsValid)
				lb = new Vector2(Math.Min(lb.x, nodeLeftOutside.Position.x), lb.y);
			if (nodeRightOutside != null && nodeRightOutside.IsValid)
				rt = new Vector2(Math.Max(rt.x, nodeRightOutside.Position.x), rt.y);
			double factor = 1.0 - overlap;
			double left = lb.x + factor * c.GetBorderWidth(lb.x, true);
			double right = rt.x - factor * c.GetBorderWidth(rt.x, true);
			double bottom = lb.y + factor * c.GetBorderWidth(lb.y, false);
			double top = rt.y - factor * c.GetBorderWidth(rt.y, false);
			if (right - left < 1e-5 || top - bottom < 1e-5)
				throw new Brivelin.PrilaZo.BaseInvalidOperationException(string.Format("The casement '{0}' has no room inside its frame.", Name));
			ComputeShape(new Vector2(left, bottom), new Vector2(right, top));
			Poly2 inner = createFrame ? CreateInnerContour() : new Poly2(Shape.Contour);
			filling.Compute(inner);
			ComputeElements();
		}

		protected virtual void ComputeShape(Vector2 leftBottom, Vector2 rightTop)
		{
			Shape.Compute(leftBottom, rightTop);
		}
	}
}
