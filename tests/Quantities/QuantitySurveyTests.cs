using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The quantity survey (Brivelin.PlugIns.QuantitySurvey): the row it lists for an element of the document.
	/// </summary>
	public class QuantitySurveyTests
	{
		[Fact]
		public void TheSurveyListsAWallWithItsLengthAreaAndVolume()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			BaseWall wall = QuantitiesPaneTests.OuterWall(doc, story);

			List<string> row = SurveyRow(wall);
			Assert.Equal("BaseWall", row[0]);
			Assert.StartsWith("4.000", row[3]);
			Assert.StartsWith(wall.GetArea().ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), row[6]);
			Assert.StartsWith(wall.GetVolume().ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), row[7]);
		}

		// A second layer is listed with its own volume (face area times its width), not with the
		// sum of its face areas.
		[Fact]
		public void TheSurveyListsASecondWallLayerWithItsVolume()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			// The wall tool's build-up with the core layer doubled, as the layout page's "New bottom" does.
			BaseWall wall = QuantitiesPaneTests.OuterWall(doc, story, 0, 0, 4, 0, layout => layout.InsertLayerFromIndex(0, 1));

			List<string> row = SurveyRow(wall);
			Assert.StartsWith((wall.GetVolume() / 2).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), row[23]);
		}

		// Activating a document collects the supports of each story with their quantities.
		[Fact]
		public void AnActivatedDocumentCollectsTheSupportOfItsStory()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseSupportProperties(SupportType.Rect, true));
			doc.Insert(new BaseSupport(doc, new Vector3(2, 2, 0), props), story.CurrentFoil, Document.UndoMode.None, false);

			System.Reflection.BindingFlags any = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
			typeof(QuantitySurvey).GetMethod("OnDocumentActivated", any).Invoke(new QuantitySurvey(), new object[] { new DocumentEventArgs(doc) });
			object building = ((System.Collections.IList)typeof(QuantitySurvey).GetField("buildingQuantities", any).GetValue(null))[0];
			Type supportNode = QuantitySurvey.GetlElementList().Find(n => n.Type == typeof(BaseSupport)).GetType();
			List<QuantityNode> supports = (List<QuantityNode>)building.GetType().GetMethod("GetQuantityElementList").Invoke(building, new object[] { supportNode });
			QuantityNode support = Assert.Single(supports);
			Assert.NotNull(support);
			List<AnyBaseInformation> rows = new List<AnyBaseInformation>();
			support.CreateElementInfo(rows);
			Assert.StartsWith("2.500", rows[0].FeatureList[5]);
		}

		// The row the survey's wall node lists for the wall.
		private static List<string> SurveyRow(BaseWall wall)
		{
			QuantityNode node = null;
			foreach (IQuantityNode candidate in QuantitySurvey.GetlElementList())
				if (candidate.Type == typeof(BaseWall))
					node = (QuantityNode)candidate;
			node.GetQuantities(wall);
			List<AnyBaseInformation> rows = new List<AnyBaseInformation>();
			node.CreateElementInfo(rows);
			return Assert.Single(rows).FeatureList;
		}
	}
}
