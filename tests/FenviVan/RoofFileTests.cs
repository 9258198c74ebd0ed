using System;
using System.ComponentModel;
using System.IO;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.FenviVan
{
	public class RoofFileTests
	{
		[Fact]
		public void ARoofWithAWindZoneIsReadBackFromTheDocumentFileWithSurfacesToPick()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx shape = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			Assert.True(shape.RebuildSurfaces(true));
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			// A wind zone on a side, as the roof's construction lays them with RoofConsEx: the
			// roof rebuilt when its reading is finished takes it out of the foil.
			BaseRoofSurface side = (BaseRoofSurface)shape.FindChildren(typeof(BaseRoofSurface), true)[0];
			RoofWindZoneElement zone = new RoofWindZoneElement(doc, new RoofWindZoneProperties(typeof(RoofWindZoneElement), 0), side.RoofSurface);
			side.ParentCreaseElement.AddChildElement(zone, true);

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				Assert.NotNull(loaded);
				BaseRoofShapeEx read = Assert.IsType<BaseRoofShapeEx>(loaded.FindBaseObjectByGuid(shape.ObjectGuid));

				// The roof tools pick the read roof's surfaces again, e.g. a roof window placed
				// freely finds the surface under the point and lies on it.
				Vector3 pos = new Vector3(5, 1, 0);
				Assert.NotNull(read.GetRoofCreaseAtPos(pos));
				Assert.True(pos.z > 0.0);
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
