using System;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.FenviVan
{
	/// <summary>
	/// The purlins of a roof as its wood construction page (Brivelin.PlugIns.RoofConstruction) sets them on each crease: the
	/// common purlin on or off and the height of its underside.
	/// </summary>
	public class RoofPurlinTests
	{
		private static BaseRoofShapeEx LaidRoof(Document doc)
		{
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, foil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			return roof;
		}

		// The lengths of the purlins of the kind ("TypPurlin", "TypRidgePurlin"), sorted.
		private static double[] Lengths(BaseRoofShape roof, string kind)
		{
			System.Collections.Generic.List<double> lengths = new System.Collections.Generic.List<double>();
			foreach (IBaseObject obj in roof.FindChildren(typeof(BeamPurlin), true))
			{
				BeamPurlin purlin = (BeamPurlin)obj;
				if (purlin.Bough.Attributes.Find("Purlin").mVal == kind)
					lengths.Add(Math.Round(purlin.Bough.Parameter.FindDouble("LX"), 3));
			}
			lengths.Sort();
			return lengths.ToArray();
		}

		// A new 10 x 6 hip roof at 45 degrees with the page's defaults: a common purlin under each
		// side with its underside 2.0 above the story (its top, 0.2 higher, 2.04 in from the
		// eaves line), ring-wise from hip to hip, and the ridge purlin along the 4 m ridge.
		[Fact]
		public void ANewRoofLaysTheCommonPurlinsAndTheRidgePurlinTheWoodPageShowsTicked()
		{
			BaseRoofShapeEx roof = LaidRoof(ProgramStart.NewDocument());
			foreach (IBaseObject obj in roof.FindChildren(typeof(BaseRoofCrease), true))
			{
				RoofCrease crease = ((BaseRoofCrease)obj).CreaseProperties.Data;
				Assert.True(crease.IsComponentUsed(RoofComponentType.CommonPurlin));
				Assert.Equal(crease.CentrePurlinHeightBE, crease.Purlins[0].SuppHeight);
			}
			Assert.Equal(new double[] { 1.92, 1.92, 5.92, 5.92 }, Lengths(roof, "TypPurlin"));
			Assert.Equal(new double[] { 4.0 }, Lengths(roof, "TypRidgePurlin"));
		}

		// As the page leaves every crease when its common purlin is set higher, and when it is
		// unticked: the higher purlin lies further in (a shorter ring), the unticked ones are not
		// laid.
		[Fact]
		public void TheCommonPurlinsFollowTheHeightAndTheTickOfTheWoodPage()
		{
			BaseRoofShapeEx roof = LaidRoof(ProgramStart.NewDocument());
			BaseObjectCollList creases = roof.FindChildren(typeof(BaseRoofCrease), true);
			foreach (IBaseObject obj in creases)
				((BaseRoofCrease)obj).CreaseProperties.Data.CentrePurlinHeightBE = 2.5;
			roof.CopySectionPropertiesToTheRoofShapeStructure(roof.ShapeProps);
			roof.ConstructSolidGeometryEx(true, true);
			Assert.Equal(new double[] { 0.92, 0.92, 4.92, 4.92 }, Lengths(roof, "TypPurlin"));

			foreach (IBaseObject obj in creases)
				((BaseRoofCrease)obj).CreaseProperties.Data.SetComponentUsed(RoofComponentType.CommonPurlin, false);
			roof.ConstructSolidGeometryEx(true, true);
			Assert.Empty(Lengths(roof, "TypPurlin"));
		}
	}
}
