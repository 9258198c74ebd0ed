/*
 * A bar running between two raster nodes: ComputeAxis clips the line between them to the box
 * inside the parent's profile, and ElementBase.Compute widens that axis by the profile into Edge1
 * and Edge2.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A bar between two raster nodes.
	/// </summary>
	[Serializable]
	public abstract class ElementFrame : ElementBase
	{
		private RasterNode node1;
		private RasterNode node2;

		protected ElementFrame(FrameBase parent)
			: this(parent, null, null)
		{
		}

		/// <summary>
		/// A missing node gets a new one on the construction's raster, with no raster when there is
		/// no parent construction.
		/// </summary>
		protected ElementFrame(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, parent == null ? null : parent.Profile)
		{
			Raster raster = parent != null && parent.Parent != null ? parent.Parent.Raster : null;
			this.node1 = node1 ?? new RasterNode(raster);
			this.node2 = node2 ?? new RasterNode(raster);
		}

		protected ElementFrame(ElementFrame source)
			: base(source)
		{
			node1 = (RasterNode)source.node1.Clone();
			node2 = (RasterNode)source.node2.Clone();
		}

		public RasterNode Node1
		{
			get { return node1; }
		}

		public RasterNode Node2
		{
			get { return node2; }
		}

		public override void ReconstructReferences(FrameBase frame)
		{
			base.ReconstructReferences(frame);
			// The nodes keep their raster when the frame has no construction.
			if (frame != null && frame.Parent != null)
			{
				node1.Raster = frame.Parent.Raster;
				node2.Raster = frame.Parent.Raster;
			}
		}

		public override void CopyValuesFrom(ElementBase source)
		{
			base.CopyValuesFrom(source);
			ElementFrame frame = source as ElementFrame;
			// ElementBase's copy constructor calls this before the node fields are set, so node1
			// is still null then and the nodes are cloned afterwards.
			if (frame != null && node1 != null)
			{
				node1.CopyValuesFrom(frame.node1);
				node2.CopyValuesFrom(frame.node2);
			}
		}

		/// <summary>
		/// The line between the nodes, cut to the inside of the parent's profile.
		/// </summary>
		protected override Line2 ComputeAxis()
		{
			BBox2 box = InnerBox;
			if (box == null || !node1.IsValid || !node2.IsValid)
				return null;
			Vector2 a = node1.Position, b = node2.Position;
			// Equal x means a vertical bar; any other pair is taken as horizontal at a.y. With a
			// box from 0.07 to 1.13 by 0.07 to 1.43 and nodes (0.6, 0) and (0.6, 1.5), the axis
			// runs from (0.6, 0.07) to (0.6, 1.43).
			if (Util.NearEqual(a.x, b.x))
			{
				double y1 = Math.Max(Math.Min(a.y, b.y), box.min.y), y2 = Math.Min(Math.Max(a.y, b.y), box.max.y);
				// A bar lying on or outside the box's sides, or with nothing left after clipping,
				// gets no axis.
				if (a.x <= box.min.x || a.x >= box.max.x || y2 <= y1)
					return null;
				return new Line2(a.x, y1, a.x, y2);
			}
			double x1 = Math.Max(Math.Min(a.x, b.x), box.min.x), x2 = Math.Min(Math.Max(a.x, b.x), box.max.x);
			if (a.y <= box.min.y || a.y >= box.max.y || x2 <= x1)
				return null;
			return new Line2(x1, a.y, x2, a.y);
		}
	}
}
