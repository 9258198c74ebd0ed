using System;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The roof verges of the roof extension (Brivelin.PlugIns.RoofConsEx).
	/// </summary>
	public class RoofVergeTests
	{
		// As the verge tool (ToolRoofVerge) ends on a gable roof: the verge from the two points on
		// the picked surface's eaves and the overhang goes onto the surface's crease and the roof
		// is built anew.
		[Fact]
		public void AVergeGoesOntoTheCreaseOfThePickedSurface()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof;
			BaseRoofCrease crease;
			double area;
			BaseRoofDragg verge = GableRoofWithVerge(doc, foil, out roof, out crease, out area);
			Assert.Same(foil, verge.Foil);
			// The roof was built anew with it: the crease has its surface again.
			Assert.NotEmpty(crease.FindChildren(typeof(BaseRoofSurface), false));
			// The roof kernel takes the verge: the surface reaches out over it (the crease gave no
			// eaves drag points to the kernel, and the roof kept its surfaces as they were).
			Assert.True(roof.RebuildSurfaces(true));
			Assert.True(Area(crease) > area + 0.1);

			// A change of the verge (InitializeUpdate records the whole roof, FinalizeUpdate closes
			// the entry), undone: the roof is in the document as before, not taken out.
			verge.FinalizeUpdate(verge.InitializeUpdate());
			doc.DocUndoManager.Undo();
			BaseRoofShape back = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList));
			Assert.Equal(roof.ObjectGuid, back.ObjectGuid);
		}

		// A tile separation on a crease with a verge, changed (its InitializeUpdate records the
		// whole roof) and undone: the roof is in the document as before, not taken out.
		[Fact]
		public void AChangedTileSeparationBesideAVergeIsUndoneAndTheRoofStays()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof;
			BaseRoofCrease crease;
			double area;
			GableRoofWithVerge(doc, foil, out roof, out crease, out area);
			// as BaseRoofTileSeperate puts a new one onto a crease (Tool_CreateTileSeperateOnSurface)
			BaseRoofTileSeperate tiles = new BaseRoofTileSeperate(doc, null, new RoofTileSeperateProperties());
			crease.AddChildElement(tiles, false);
			tiles.Transformation.Matrix = new Matrix4(crease.GetGlobalMatrix());
			doc.Insert(tiles, foil, "Tile separation");

			tiles.FinalizeUpdate(tiles.InitializeUpdate());
			doc.DocUndoManager.Undo();
			BaseRoofShape back = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList));
			Assert.Equal(roof.ObjectGuid, back.ObjectGuid);
		}

		// A verge side snapped to the tile rows (NextTileRow) past the last tile axis of the
		// crease's tile separation goes to that axis, not to 0.
		[Fact]
		public void ASideBeyondTheLastTileAxisSnapsToTheAxisBelow()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof;
			BaseRoofCrease crease;
			double area;
			GableRoofWithVerge(doc, foil, out roof, out crease, out area);
			// as the tile separation tool lays it out on the picked surface (CreateAndInsert)
			BaseRoofSurface surface = (BaseRoofSurface)crease.FindChildren(typeof(BaseRoofSurface), false)[0];
			RoofTileSeperateProperties props = new RoofTileSeperateProperties();
			Assert.True(props.InitLayerDistances(surface));
			BaseRoofTileSeperate tiles = new BaseRoofTileSeperate(doc, surface, props);

			var axes = tiles.TileProperties.GetAxisDists();
			Assert.NotEmpty(axes);
			double last = axes[axes.Count - 1].Value;
			Assert.True(last > 1.0);
			Assert.Equal(last, BaseRoofDragg.NextTileRow(tiles, last + 0.05), 6);
		}

		private static BaseRoofDragg GableRoofWithVerge(Document doc, BFoil foil, out BaseRoofShape roof, out BaseRoofCrease crease, out double area)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			roof = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), false);
			// A gable at the first side (as its page sets the pitch to 90 degrees).
			((BaseRoofSection)sections[0]).SectionProperties.Data.RoofCreases[0].Pitch = Math.PI / 2.0;
			Assert.True(roof.RebuildSurfaces(true));
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");

			crease = (BaseRoofCrease)((BaseRoofSection)sections[1]).FindChildren(typeof(BaseRoofCrease), false)[0];
			BaseRoofSurface surface = (BaseRoofSurface)crease.FindChildren(typeof(BaseRoofSurface), false)[0];
			Matrix34 matrix = crease.CreaseProperties.Data.GetMatrix();
			Vector3 p1 = matrix.MultPoint(new Vector3(0, 0, 0));
			Vector3 p2 = matrix.MultPoint(new Vector3(2, 0, 0));
			Vector3 p3 = matrix.MultPoint(new Vector3(0, -0.5, 0));
			area = Area(crease);
			// the overhang the tool measures from the crease's line to its last point
			RoofDraggMainProperties props = new RoofDraggMainProperties();
			props.CircaOverhang = 1.5;
			Assert.True(BaseRoofDragg.CreateAndInsert(p1, p2, p3, doc, foil, "Verge", surface, props));
			return Assert.Single(System.Linq.Enumerable.OfType<BaseRoofDragg>(crease.FindChildren(typeof(BaseRoofDragg), false)));
		}

		private static double Area(BaseRoofCrease crease)
		{
			double area = 0.0;
			foreach (Poly3 surface in crease.CreaseProperties.Data.GetSurfaces())
				area += surface.Area;
			return area;
		}
	}
}
