/*
 * A frame bar spanning two raster nodes that adds nothing to ElementFrame but its own type, which
 * its copy constructor and Clone keep.
 */
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A horizontal bar.
	/// </summary>
	[Serializable]
	public class ElementFrameTransom : ElementFrame
	{
		public ElementFrameTransom(FrameBase parent)
			: base(parent)
		{
		}

		public ElementFrameTransom(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, node1, node2)
		{
		}

		public ElementFrameTransom(ElementFrameTransom source)
			: base(source)
		{
		}

		/// <summary>
		/// Cloning through the copy constructor keeps the copy an ElementFrameTransom, not a plain
		/// ElementFrame.
		/// </summary>
		public override object Clone()
		{
			return new ElementFrameTransom(this);
		}
	}
}
