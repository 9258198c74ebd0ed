using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyMath;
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

		[Fact]
		public void StepCountChangedInTheDialogKeepsTheLengthAndATooSmallOneIsRefused()
		{
			// A straight stair of 3.85 m along its left border, as the stair page's step count
			// hands it to the model: 15 risers become 16 over the same length.
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.InputPolygon.Points.Add(new Vector3(0, 0, 0));
			props.InputPolygon.Points.Add(new Vector3(0, 3.85, 0));
			props.StairSteps = 0;
			StaircaseBase model = new StaircaseBase(props);
			Assert.True(model.Compute());
			Assert.Equal(15, props.StairSteps);
			Assert.True(model.ChangeCntSteps(16 - model.GetCntGoings(), -1));
			Assert.Equal(16, props.StairSteps);
			Assert.Equal(3.85 / 15, props.Going, 9);
			Assert.Equal(3.85, props.StairLength, 9);
			// One riser makes no stair: refused, the stair stays as it was.
			Assert.False(model.ChangeCntSteps(1 - model.GetCntGoings(), -1));
			Assert.Equal(16, props.StairSteps);
		}
	}
}
