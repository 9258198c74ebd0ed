using System;
using Brivelin.CyAEC.Elements.Roof;
using Xunit;

namespace Tests.CyAEC.Roof
{
	public class JambWallPurlinTests
	{
		// A crease at 30 degrees starting at 2.5 m; the purlin 0.4 m inside it, 0.05 m of rafter
		// wood square to the roof above the purlin.
		private static JampSillInfPurlinProperties Purlin(out RoofCrease crease)
		{
			RoofStyleProperties props = new RoofStyleProperties();
			RoofSection section = props.DefaultSection;
			section.SetParents();
			crease = section.RoofCreases[0];
			crease.Pitch = Math.PI / 6.0;
			crease.Height = 2.5;
			JampSillInfPurlinProperties purlin = new JampSillInfPurlinProperties();
			purlin.ParentCrease = crease;
			purlin.Distance_a = 0.4;
			purlin.DistKerf_r = 0.05;
			return purlin;
		}

		[Fact]
		public void ThePurlinsSupportHeightLiesUnderTheRoofPlaneByItsThicknessAndTheWood()
		{
			RoofCrease crease;
			JampSillInfPurlinProperties purlin = Purlin(out crease);
			double thickness = crease.ParentSection.InferiorPurlinHeight;
			double expected = 2.5 + 0.4 * Math.Tan(Math.PI / 6.0) - thickness - 0.05 / Math.Cos(Math.PI / 6.0);
			Assert.Equal(expected, purlin.GetSupportheight(), 6);
		}

		[Fact]
		public void EachOfTheFourValuesFollowsFromTheOthers()
		{
			RoofCrease crease;
			JampSillInfPurlinProperties purlin = Purlin(out crease);
			purlin.SupportHeight_h = purlin.GetSupportheight();
			Assert.Equal(2.5, purlin.GetEavesHeight(), 6);
			Assert.Equal(0.4, purlin.GetDistance(), 6);
			Assert.Equal(0.05, purlin.GetWood(), 6);
			// A higher support lifts the eaves that follow from it.
			purlin.SupportHeight_h += 0.1;
			Assert.Equal(2.6, purlin.GetEavesHeight(), 6);
		}
	}
}
