using Brivelin.PlugIns.RoofConstruction;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	public class RoofSidePageTests
	{
		// A roof side's jamb wall page as the roof's dialog builds it once it is picked: it shows
		// its sketch, an image of the plug-in.
		[Fact]
		public void TheJambWallPageOfARoofSideShowsItsSketch()
		{
			using (JampSillPropertiesPage page = new JampSillPropertiesPage(new RoofShapeProperties(), 0, true))
			{
				page.PostInitialize();
				Assert.NotNull(((Brivelin.CyGUI.Sketches.SketchStatic)page.Controls.Find("sketchStatic", true)[0]).Image);
			}
		}
	}
}
