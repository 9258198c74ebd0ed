using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.PlugIns.RoofConstruction;
using FenviVan.MelvaTix.Elements.Roof;
using Tests.CyAEC;
using Xunit;

namespace Tests.RoofConstruction
{
	public class JambWallPageTests
	{
		// As the roof's jamb wall page moves a side's eaves onto the height of another side's
		// eaves, picked in its transfer box (the eaves heights of the roof), and the dialog
		// leaves on OK: the side's eaves come to lie at the picked height.
		[Fact]
		public void AnEavesHeightPickedOnTheJambWallPageMovesTheSidesEavesThere()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");

			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			// The first side's eaves raised by 1 m, as the page's height fields raise them.
			RoofCrease first = props.RoofSections[0].RoofCreases[0];
			first.Height += 1.0;
			props.RoofSections[0].InferiorPurlin.SuppHeight += 1.0;
			double raised = first.GetEavesHeight(first.Height);

			using (JampSillPropertiesPage page = new JampSillPropertiesPage(props, 1))
			{
				page.SetDataReference(props);
				page.PerformLayout();
				System.Windows.Forms.ComboBox heights = (System.Windows.Forms.ComboBox)page.Controls.Find("cboTransferHeight", true)[0];
				Assert.Equal(2, heights.Items.Count);
				heights.SelectedIndex = 1 - heights.SelectedIndex;
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			double eaves = double.MaxValue;
			foreach (Brivelin.CyMath.Vector3 p in shape.Roof.GetSection(1).GetCrease(0).GetSurface(0).Points)
				eaves = System.Math.Min(eaves, p.z);
			Assert.Equal(raised, eaves, 6);
		}
	}
}
