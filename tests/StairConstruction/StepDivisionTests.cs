using Brivelin.CyAEC.Elements.Stair.StairMath;
using Xunit;

namespace Tests.StairConstruction
{
	public class StepDivisionTests
	{
		[Fact]
		public void FlightIsDividedByTheStepRule()
		{
			// 2.75 m over 3.85 m: 16 risers give a pace of 0.600 m, 15 risers 0.642 m, which is
			// nearer to 0.63 m; 15 risers of 0.1833 m and 14 goings of 0.275 m.
			int steps = 0;
			double riser = 0, going = 0;
			Assert.True(StaircaseBase.ComputeOptimumRiseToRunRatio(2.75, 3.85, ref steps, ref riser, ref going));
			Assert.Equal(15, steps);
			Assert.Equal(2.75 / 15, riser, 9);
			Assert.Equal(0.275, going, 9);
			Assert.InRange(2 * riser + going, StaircaseBase.MinPace, StaircaseBase.MaxPace);
		}

		[Fact]
		public void FlightOutsideTheStepRuleIsRefusedAndLeftAsItWas()
		{
			int steps = 7;
			double riser = 0.2, going = 0.25;
			// 3 m up over 0.5 m: every division is far too steep.
			Assert.False(StaircaseBase.ComputeOptimumRiseToRunRatio(3.0, 0.5, ref steps, ref riser, ref going));
			// No height or no walking line.
			Assert.False(StaircaseBase.ComputeOptimumRiseToRunRatio(0.0, 4.0, ref steps, ref riser, ref going));
			Assert.False(StaircaseBase.ComputeOptimumRiseToRunRatio(2.75, 0.0, ref steps, ref riser, ref going));
			Assert.Equal(7, steps);
			Assert.Equal(0.2, riser);
			Assert.Equal(0.25, going);
		}
	}
}
