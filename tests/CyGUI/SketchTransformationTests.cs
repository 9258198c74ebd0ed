/*
 * Checks how the sketch view maps world coordinates to device pixels: fitting the range, flipping
 * y and zooming about the view centre. It also checks that a sketch reports the length unit from
 * the global configuration, which is initialised if no test has done so yet.
 */
using System.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.CyGUI
{
	public class SketchTransformationTests
	{
		[Fact]
		public void TransformationFitsTheRangeCenteredAndKeepsTheAspect()
		{
			Rectangle view = new Rectangle(0, 0, 200, 100);
			SketchTransformation t = new SketchTransformation(view, new Vector2(0, 0), new Vector2(10, 10), false);
			// The height limits the scale to 10; y points up in the world and down on the screen.
			Assert.Equal(10.0, t.ScaleX);
			Assert.Equal(-10.0, t.ScaleY);
			Assert.Equal(new Point(100, 50), t.ViewManCtoDC(new Vector2(5, 5)));
			// At scale 10 the range is 100 pixels wide inside 200, so it is centred with 50 to
			// spare on the left; world y 0 lands on the bottom row, 100.
			Assert.Equal(new Point(50, 100), t.ViewManCtoDC(new Vector2(0, 0)));
			Vector2 back = t.DCtoViewManC(new Point(150, 0));
			Assert.Equal(10.0, back.x, 9);
			Assert.Equal(10.0, back.y, 9);
		}

		[Fact]
		public void ZoomKeepsTheViewCenterInPlace()
		{
			Rectangle view = new Rectangle(0, 0, 200, 100);
			SketchTransformation t = new SketchTransformation(view, new Vector2(0, 0), new Vector2(10, 10), false);
			t.ZoomFactor(2, view);
			Assert.Equal(new Point(100, 50), t.ViewManCtoDC(new Vector2(5, 5)));
			// Zooming by 2 makes the scale 20; the origin lies 5 units left of and below the
			// centre (5, 5), so it moves 100 pixels each way from (100, 50) to (0, 150).
			Assert.Equal(new Point(0, 150), t.ViewManCtoDC(new Vector2(0, 0)));
		}

		[Fact]
		public void ASketchShowsItsLengthsInTheConfiguredLengthUnit()
		{
			if (GlobalConfig.Units == null)
				GlobalConfig.Initialize();
			UnitDescription length = GlobalConfig.Units[(int)UnitType.Length].PresentationDescription;
			using (SketchDynamic sketch = new SketchDynamic())
			{
				Assert.Equal(length.Token, sketch.UnitName);
				Assert.Equal(length.Factor, sketch.UnitFactor);
			}
		}
	}
}
