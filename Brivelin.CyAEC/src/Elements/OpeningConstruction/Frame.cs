using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The outer frame of a construction: a rectangle of the construction's size.
	/// </summary>
	[Serializable]
	public class Frame : FrameBase
	{
		public Frame(Construction parent)
			: base(parent, new ShapeRect())
		{
		}

		public Frame(Frame source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new Frame(this);
		}

		internal override void Compute()
		{
			Shape.Compute(new Vector2(0.0, 0.0), new Vector2(Parent.Width, Parent.Height));
			ComputeElements();
		}
	}
}
