/*
 * A frame bar spanning two raster nodes that adds nothing to ElementFrame but its own type, which
 * its copy constructor and Clone keep.
 */
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A vertical bar.
	/// </summary>
	[Serializable]
	public class ElementFrameMullion : ElementFrame
	{
		public ElementFrameMullion(FrameBase parent)
			: base(parent)
		{
		}

		public ElementFrameMullion(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, node1, node2)
		{
		}

		public ElementFrameMullion(ElementFrameMullion source)
			: base(source)
		{
		}

		/// <summary>
		/// Cloning through the copy constructor keeps the copy an ElementFrameMullion, not a plain
		/// ElementFrame.
		/// </summary>
		public override object Clone()
		{
			return new ElementFrameMullion(this);
		}
	}
}
