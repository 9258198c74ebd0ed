/*
 * A dimension whose far end is not a raster node but the stored FramePos, scaled by the raster's
 * current size against RefSize, so the end follows the raster as it is resized.
 */
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A dimension from a raster node to a point of the frame (FramePos), which moves with the
	/// raster's size against the size it was set at (RefSize).
	/// </summary>
	[Serializable]
	public class ParameterFrame : Parameter
	{
		/// <summary>
		/// Position of the far end at the raster size RefSize.
		/// </summary>
		private Vector2 framePos = new Vector2();
		private Vector2 refSize = new Vector2();

		public ParameterFrame(Construction construction, string name, int x1, int y1, int x2, int y2, int fixedLength, int fixedWide, double length, double distance)
			: base(construction, name, x1, y1, x2, y2, fixedLength, fixedWide, length, distance)
		{
		}

		public ParameterFrame(ParameterFrame source)
			: base(source)
		{
			framePos = new Vector2(source.framePos);
			refSize = new Vector2(source.refSize);
		}

		public Vector2 FramePos
		{
			get { return framePos; }
		}

		public Vector2 RefSize
		{
			get { return refSize; }
		}

		protected override Vector2 EndPoint
		{
			get
			{
				Raster raster = Node0.Raster;
				double sx = 1.0, sy = 1.0;
				// Without a raster, or with a RefSize component of zero or less, FramePos is used
				// unscaled; e.g. FramePos (0.5, 1.0), RefSize (1.0, 2.0) and a raster of 1.2 by
				// 2.4 give (0.6, 1.2).
				if (raster != null && refSize.x > 0.0 && refSize.y > 0.0)
				{
					sx = raster.Width / refSize.x;
					sy = raster.Height / refSize.y;
				}
				return new Vector2(framePos.x * sx, framePos.y * sy);
			}
		}

		/// <summary>
		/// Node1 and Node2 are not checked because the far end comes from FramePos.
		/// </summary>
		public override bool HasValidRasterNodes
		{
			get { return Node0.IsValid; }
		}

		public override void CopyValuesFrom(Parameter source)
		{
			base.CopyValuesFrom(source);
			ParameterFrame frame = source as ParameterFrame;
			// FramePos and RefSize are taken over only from another ParameterFrame; other
			// parameter kinds leave them unchanged.
			if (frame != null && !object.ReferenceEquals(frame, this))
			{
				framePos.x = frame.framePos.x;
				framePos.y = frame.framePos.y;
				refSize.x = frame.refSize.x;
				refSize.y = frame.refSize.y;
			}
		}

		public override object Clone()
		{
			return new ParameterFrame(this);
		}
	}
}
