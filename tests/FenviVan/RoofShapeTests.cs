using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.FenviVan
{
	public class RoofShapeTests
	{
		private static Poly3 Rect()
		{
			Vector3List points = new Vector3List();
			points.Add(new Vector3(0, 0, 0));
			points.Add(new Vector3(0, 6, 0));
			points.Add(new Vector3(10, 6, 0));
			points.Add(new Vector3(10, 0, 0));
			return new Poly3(points, true);
		}

		// As 016's RoofToolUtil.CreateAndInsertRoof builds and inserts the roof of the roof tools.
		[Fact]
		public void RoofShapeOverARectangleGetsARoofSurfacePerSide()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Rect(), new RoofShapeProperties());
			shape.Document = doc;
			Assert.True(shape.RebuildSurfaces(true));
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");

			Assert.Equal(4, shape.FindChildren(typeof(BaseRoofSection), false).Count);
			// A hip roof: one surface on each crease, which the roof openings, verges, battens and
			// the timber pick.
			Assert.Equal(4, shape.FindChildren(typeof(BaseRoofSurface), true).Count);
		}
	}
}
