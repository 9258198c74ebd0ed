/*
 * Checks the drawing helpers: colour paling and point bounds, copying only the flagged line and
 * fill properties between objects, and which GDI+ brush each fill style yields, where an empty
 * fill yields no brush at all.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.CyGUI.Drawing;
using Xunit;

namespace Tests.CyGUI
{
	public class DrawingTests
	{
		[Fact]
		public void PaleColorMovesTwoThirdsTowardsWhite()
		{
			// Each channel moves two thirds of its way to 255: green 30 + 225 * 2/3 = 180, blue 90
			// + 165 * 2/3 = 200, and red is already at 255.
			Assert.Equal(Color.FromArgb(255, 255, 180, 200).ToArgb(), DrawUtil.PaleColorFrom(Color.FromArgb(255, 255, 30, 90)).ToArgb());
			// Width and height are max minus min: x runs from -2 to 5, giving 7, and y runs from 1
			// to 10, giving 9.
			Assert.Equal(new Rectangle(-2, 1, 7, 9), DrawUtil.ComputeBounds(new[] { new Point(3, 1), new Point(-2, 10), new Point(5, 4) }));
		}

		[Fact]
		public void ApplyDrawingPropsCopiesOnlyTheFlaggedProperties()
		{
			LineProperties src = new LineProperties(LineStyle.Solid, 0.5f, Color.Red) { PenStyle = PenStyle.Dash };
			LineProperties dst = new LineProperties(LineStyle.Solid, 0.1f, Color.Black);
			FillProperties srcFill = new FillProperties(FillStyle.Hatch, Color.Blue);
			FillProperties dstFill = new FillProperties(FillStyle.Solid, Color.White);
			// Only the line colour and fill style flags are set, so the destination's width, pen
			// style and fill colour must keep their own values.
			DrawUtil.ApplyDrawingProps(ApplyDrawingPropsFlags.ApplyLineColor | ApplyDrawingPropsFlags.ApplyFillStyle, src, srcFill, dst, dstFill);
			Assert.Equal(Color.Red, dst.LineColor);
			Assert.Equal(0.1f, dst.Width);
			Assert.Equal(PenStyle.Solid, dst.PenStyle);
			Assert.Equal(FillStyle.Hatch, dstFill.FillStyle);
			Assert.Equal(Color.White, dstFill.FillColor);
		}

		[Fact]
		public void FillStyleDecidesTheBrush()
		{
			Assert.Null(new FillProperties(FillStyle.Empty, Color.Red).CreateBrush());
			using (SolidBrush solid = (SolidBrush)new FillProperties(FillStyle.Solid, Color.Red).CreateBrush())
				Assert.Equal(Color.Red, solid.Color);
			using (HatchBrush hatch = (HatchBrush)new FillProperties(FillStyle.Hatch, Color.Red, HatchStyle.Cross).CreateBrush())
			{
				Assert.Equal(HatchStyle.Cross, hatch.HatchStyle);
				// Only the foreground colour is given, so the background comes from the brush
				// factory; it is compared by ARGB value because a named and an unnamed white are
				// not equal as Color values.
				Assert.Equal(Color.White.ToArgb(), hatch.BackgroundColor.ToArgb());
			}
		}
	}
}
