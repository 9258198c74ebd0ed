using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A profile added along one side of a frame: inside it, or outside it when External. PosID
	/// numbers the side: 1 bottom, 2 right, 3 top, 4 left.
	/// </summary>
	[Serializable]
	public class ElementFrameExtension : ElementBase
	{
		private int posID = 1;
		private bool external;

		public ElementFrameExtension(FrameBase parent, Profile profile)
			: base(parent, profile)
		{
		}

		public ElementFrameExtension(ElementFrameExtension source)
			: base(source)
		{
			posID = source.posID;
			external = source.external;
		}

		public int PosID
		{
			get { return posID; }
			set { posID = value; }
		}

		public bool External
		{
			get { return external; }
			set { external = value; }
		}

		public override void CopyValuesFrom(ElementBase source)
		{
			base.CopyValuesFrom(source);
			ElementFrameExtension ext = source as ElementFrameExtension;
			if (ext != null)
			{
				posID = ext.posID;
				external = ext.external;
			}
		}

		public override object Clone()
		{
			return new ElementFrameExtension(this);
		}

		/// <summary>
		/// The side of the frame's outer (External) or inner contour, moved by half the profile
		/// away from the frame.
		/// </summary>
		protected override Line2 ComputeAxis()
		{
			if (Parent == null || Parent.Shape.IsEmpty)
				return null;
			BBox2 box = external ? Parent.Shape.Contour.GetBBox() : InnerBox;
			if (box == null)
				return null;
			double h = 0.5 * Profile.Width * (external ? 1.0 : -1.0);
			switch (posID)
			{
				case 1: return new Line2(box.min.x, box.min.y - h, box.max.x, box.min.y - h);
				case 2: return new Line2(box.max.x + h, box.min.y, box.max.x + h, box.max.y);
				case 3: return new Line2(box.min.x, box.max.y + h, box.max.x, box.max.y + h);
				case 4: return new Line2(box.min.x - h, box.min.y, box.min.x - h, box.max.y);
			}
			return null;
		}
	}
}
