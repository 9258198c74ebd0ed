using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.RoofConstruction;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	public class RoofSidePageTests
	{
		// The roof dialog's pages as it builds them once they are picked (pre-initialized, then
		// PostInitialize): the materials page gets its fields, a roof side's jamb wall page its
		// sketch, an image of the plug-in.
		[Fact]
		public void TheRoofDialogsPagesBuildTheirFieldsWhenPicked()
		{
			RoofShapeProperties props = new RoofShapeProperties();
			using (CyUserDialogPage materials = new RoofMaterialsPropertiesPage(true))
			using (CyUserDialogPage jambWall = new JampSillPropertiesPage(props, 0, true))
			{
				materials.PostInitialize();
				jambWall.PostInitialize();
				Assert.NotEmpty(materials.Controls.Find("tTsCladding", true));
				Assert.NotNull(((System.Windows.Forms.PictureBox)jambWall.Controls.Find("sketchStatic", true)[0]).Image);
			}
		}
	}
}
