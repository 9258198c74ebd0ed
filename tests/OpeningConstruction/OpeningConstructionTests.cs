/*
 * Tests the window construction model directly, through the shared Window builder and AddCasement.
 * Window builds a raster window with a mullion, and AddCasement attaches casements to raster
 * nodes. The tests cover geometry, error reporting, bar division, name validation, cloning and the
 * .afm round trip. Geometry asserts hold only after ComputeGeometry has run. The expected numbers
 * follow from the raster: 0.4 + 0.8 + 0.4 = 1.6 wide and 1.2 + 0.4 = 1.6 high, with a frame
 * profile 0.07 wide. Only the save test starts the program, so that its writer is registered.
 */
using System;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.OpeningConstruction;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.OpeningConstruction
{
	public class OpeningConstructionTests
	{
		/// <summary>
		/// A window as the plug-in's "New window" starts it (three fields each way), with fields
		/// of 0.4, 0.8, 0.4 by 1.2, 0.4 and a mullion on the first axis.
		/// </summary>
		private static Construction Window()
		{
			Construction c = new Construction(false);
			c.Name = "W1";
			c.Raster.FieldsX.AddRange(new double[] { 0.4, 0.8, 0.4 });
			c.Raster.FieldsY.AddRange(new double[] { 1.2, 0.4 });
			// Copied from the sums of the raster fields: 1.6 by 1.6.
			c.Width = c.Raster.Width;
			c.Height = c.Raster.Height;
			// Nodes (1, 0) to (1, 2) put the mullion on the first inner X axis, at x = 0.4, from
			// the bottom axis to the top one.
			c.Frame.Elements.Add(new ElementFrameMullion(c.Frame, new RasterNode(c.Raster, 1, 0), new RasterNode(c.Raster, 1, 2)));
			return c;
		}

		/// <summary>
		/// The corners are raster axis indexes, not lengths, and nothing checks them here;
		/// out-of-range indexes only show up as errors in ComputeGeometry, as with the Far casement
		/// below.
		/// </summary>
		private static Casement AddCasement(Construction c, Casement casement, int x1, int y1, int x2, int y2)
		{
			casement.NodeLeftBottom.NodeX = x1;
			casement.NodeLeftBottom.NodeY = y1;
			casement.NodeRightTop.NodeX = x2;
			casement.NodeRightTop.NodeY = y2;
			c.Casements.Add(casement);
			return casement;
		}

		[Fact]
		public void SavedConstructionLoadsAgainThroughTheAfmLoader()
		{
			// Starts the program so IOManager's registry holds the construction writer.
			Tests.CyAEC.ProgramStart.Run();
			// With as, a first writer that is not an IConstructionWriter gives null, which NotNull
			// then reports.
			IConstructionWriter writer = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID].Writers[0] as IConstructionWriter;
			Assert.NotNull(writer);
			// The window construction's file is chosen in (and placed from) the constructions' category.
			Assert.Equal(AECManager.CustomOpeningConstructionFileTypeID, IOManager.IOCategories[AECCategoryType.Construction].CustomFileTypeID);
			// A window construction without a file is one casement that fits its frame.
			Construction plain = new WindowConstructionProperties().Construction;
			plain.ComputeGeometry();
			Assert.Single(plain.Casements);
			Assert.False(plain.HasErrors, plain.GetErrorMessage());

			Construction c = Window();
			// X nodes 0..1 and Y nodes 0..2: the field left of the mullion, full height.
			Casement sash = AddCasement(c, new CasementRectangle(c), 0, 0, 1, 2);
			sash.Type = CasementType.TurningTilting;
			sash.Hinge = HingePlacement.Right;
			// X nodes 1..3: everything right of the mullion.
			CasementArch arch = (CasementArch)AddCasement(c, new CasementArch(c, ArchType.Pointed), 1, 0, 3, 2);
			c.Parameters.Add(new ParameterRaster(c, "Sash", 0, 0, 1, 0, -1, -1, 0.4, 0.3));
			// Run before writing, so the saved names are the ones the loaded casements are
			// compared against.
			c.ValidateElementNames();

			string file = Path.Combine(Path.GetTempPath(), "opening" + Guid.NewGuid().ToString("N") + ".afm");
			try
			{
				Assert.True(writer.Write(c, file));
				Construction loaded = new AfmFileLoader().Load(file);

				Assert.NotNull(loaded);
				Assert.Equal("W1", loaded.Name);
				Assert.False(loaded.IsDoor);
				Assert.Equal(new double[] { 0.4, 0.8, 0.4 }, loaded.Raster.FieldsX.ToArray());
				Assert.Equal(1.6, loaded.Width, 6);
				Assert.Equal(1.6, loaded.Height, 6);
				ElementFrameMullion mullion = Assert.IsType<ElementFrameMullion>(Assert.Single(loaded.Frame.Elements));
				Assert.Equal(1, mullion.Node1.NodeX);
				Assert.Equal(2, mullion.Node2.NodeY);
				// 0.07 is never set by Window; it is the profile width the construction gets by
				// itself.
				Assert.Equal(0.07, loaded.Frame.Profile.Width, 6);
				Assert.Equal(2, loaded.Casements.Count);
				Casement first = Assert.IsType<CasementRectangle>(loaded.Casements[0]);
				Assert.Equal(CasementType.TurningTilting, first.Type);
				Assert.Equal(HingePlacement.Right, first.Hinge);
				Assert.Equal(sash.Name, first.Name);
				CasementArch second = Assert.IsType<CasementArch>(loaded.Casements[1]);
				Assert.Equal(ArchType.Pointed, second.ArchType);
				Assert.Equal(3, second.NodeRightTop.NodeX);
				Parameter p = Assert.Single(loaded.Parameters);
				Assert.Equal("Sash", p.Name);
				Assert.Equal(0.4, p.Length, 6);
				// Geometry is recomputed on the loaded construction and must give no errors.
				loaded.ComputeGeometry();
				Assert.False(loaded.HasErrors, loaded.GetErrorMessage());
			}
			finally
			{
				File.Delete(file);
			}
		}

		// A frame element whose values are not numbers is skipped, and the elements after it load.
		[Fact]
		public void AfmFrameElementThatIsNoNumbersIsSkipped()
		{
			string file = Path.Combine(Path.GetTempPath(), "opening" + Guid.NewGuid().ToString("N") + ".afm");
			// Z1 holds letters instead of numbers and Z2 holds numbers, so only Z2 should become a
			// frame element.
			File.WriteAllText(file, "[Allgemeines]\r\nName=W2\r\n[Achsen]\r\nX1=60\r\nX2=60\r\nY1=120\r\n[Rahmen]\r\nName=Frame\r\nZ1=a,b\r\nZ2=1,0,1,1,7,4,0,0,0,0,0\r\n");
			try
			{
				// The load runs on a task with a 20-second limit, so a loader that never returns
				// fails the test instead of stalling the run.
				System.Threading.Tasks.Task<Construction> load = System.Threading.Tasks.Task.Run(() => new AfmFileLoader().Load(file));
				Assert.True(load.Wait(20000), "Load did not return");
				ElementFrameMullion mullion = Assert.IsType<ElementFrameMullion>(Assert.Single(load.Result.Frame.Elements));
				Assert.Equal(1, mullion.Node2.NodeY);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void CasementFitsBetweenFrameAndMullionAndItsBarsDivideTheGlazing()
		{
			Construction c = Window();
			Casement sash = AddCasement(c, new CasementRectangle(c), 0, 0, 1, 2);
			c.ComputeGeometry();

			Assert.False(c.HasErrors, c.GetErrorMessage());
			BBox2 box = sash.Shape.Contour.GetBBox();
			// The left edge sits at 0.07, the frame profile's width from the raster edge.
			Assert.Equal(0.07, box.min.x, 6);
			// The right edge ends 0.035 short of the mullion axis at 0.4, half of a 0.07 profile.
			Assert.Equal(0.4 - 0.035, box.max.x, 6);
			Assert.Equal(1.6 - 0.07, box.max.y, 6);
			BBox2 glass = sash.Filling.Shape.Contour.GetBBox();
			// The glass starts another 0.07 further in: 0.07 + 0.07 = 0.14.
			Assert.Equal(0.14, glass.min.x, 6);

			// Changes reach the arrangement only through Apply.
			BarArrangementData bars = new BarArrangementData(sash.Filling.BarArrangement);
			bars.Columns = 1;
			bars.Rows = 2;
			bars.Apply();
			Assert.Equal(3, sash.Filling.BarArrangement.BarContours.Count);
			Assert.Equal(6, sash.Filling.BarArrangement.BarEdges.Count);
			// With one column, the first bar contour is centred midway across the glass.
			Assert.Equal(0.5 * (glass.min.x + glass.max.x), sash.Filling.BarArrangement.BarContours[0].GetBBox().GetCenter().x, 6);

			// The view's copy of the mullion takes over only its edges, and is drawn from them.
			ElementFrameMullion mullion = (ElementFrameMullion)c.Frame.Elements[0];
			// A second mullion on the same nodes that is never computed itself; copying both edges
			// must mark it computed and give it the same outline area.
			ElementFrameMullion shown = new ElementFrameMullion(c.Frame, new RasterNode(c.Raster, 1, 0), new RasterNode(c.Raster, 1, 2));
			shown.Edge1.CopyValuesFrom(mullion.Edge1);
			shown.Edge2.CopyValuesFrom(mullion.Edge2);
			Assert.True(shown.IsComputed);
			Assert.Equal(mullion.CreateOutlinePoly2(0).Area, shown.CreateOutlinePoly2(0).Area, 9);
			Assert.True(shown.CreateOutlinePoly2(0).Area > 0);

			// An overlap of 1.0 must move the casement's left edge out to x = 0, the raster edge,
			// once geometry is computed again.
			sash.Overlap = 1.0;
			c.ComputeGeometry();
			Assert.Equal(0.0, sash.Shape.Contour.GetBBox().min.x, 6);
		}

		// A pointed arch whose rise is half its width is a half circle, and its top reaches the rise.
		[Fact]
		public void PointedArchRisingHalfItsWidthReachesItsTop()
		{
			ShapeArch arch = new ShapeArch();
			arch.Type = ArchType.Pointed;
			arch.ArchRiseTop = 0.5;
			// Width 1 from (0, 0) to (1, 2) with a rise of 0.5, half the width, so the top must
			// reach y = 2.
			arch.Compute(new Vector2(0, 0), new Vector2(1, 2));
			Assert.Equal(2.0, arch.Contour.GetBBox().max.y, 6);
		}

		[Fact]
		public void FrameIsShownAsItsProfilePiecesAndLeavesTheOpeningFree()
		{
			Construction c = Window();
			c.ComputeGeometry();
			double pieces = 0.0;
			// Sums the absolute areas of the frame's horizontal solid outlines, each taken as a
			// Poly2.
			foreach (Poly3 piece in c.Frame.CreateSolidOutlines(PlaneType.Horz))
				pieces += Math.Abs(new Poly2(piece).Area);
			// The expected total is the outer contour's area minus the inner contour's.
			double ring = Math.Abs(c.Frame.Shape.Contour.Area) - Math.Abs(c.Frame.CreateInnerContour().Area);
			Assert.Equal(ring, pieces, 6);
		}

		[Fact]
		public void PartsThatDoNotFitAreReportedAndBadBarsRefused()
		{
			Construction c = Window();
			// X node 5 lies past the last axis, 3, so "Far" cannot be placed.
			Casement outside = AddCasement(c, new CasementRectangle(c), 0, 0, 5, 2);
			outside.Name = "Far";
			// Y nodes 1 to 1 give the "Flat" casement zero height.
			Casement flat = AddCasement(c, new CasementRectangle(c), 1, 1, 2, 1);
			flat.Name = "Flat";
			c.ComputeGeometry();
			Assert.True(c.HasErrors);
			Assert.Contains("Far", c.GetErrorMessage());
			Assert.Contains("Flat", c.GetErrorMessage());

			// A construction with no raster fields must also report an error.
			Construction empty = new Construction(true);
			empty.ComputeGeometry();
			Assert.True(empty.HasErrors);

			BarArrangement arrangement = new BarArrangement();
			BarArrangementData data = new BarArrangementData(arrangement);
			data.Columns = 2;
			// Zero bar width with 2 columns: Apply throws, and the arrangement keeps its 0
			// columns.
			data.BarWidth = 0.0;
			Assert.Throws<BaseArgumentOutOfRangeException>(() => data.Apply());
			Assert.Equal(0, arrangement.Columns);
		}

		[Fact]
		public void CasementNamesAreMadeUniqueAndACloneKeepsItsOwnProfiles()
		{
			Construction c = Window();
			AddCasement(c, new CasementRectangle(c), 0, 0, 1, 2).Name = "A";
			AddCasement(c, new CasementRectangle(c), 1, 0, 2, 2).Name = "A";
			AddCasement(c, new CasementRectangle(c), 2, 0, 3, 2);
			// Two casements named "A" and one with its default name: the first "A" is kept and the
			// other two must end up with names that differ.
			c.ValidateElementNames();
			Assert.Equal("A", c.Casements[0].Name);
			Assert.NotEqual("A", c.Casements[1].Name);
			Assert.NotEqual(c.Casements[1].Name, c.Casements[2].Name);

			// The clone must own its profiles: widening its first profile to 0.1 leaves the
			// original at 0.07, and the clone's casement points at the clone's profile.
			Construction copy = (Construction)c.Clone();
			copy.Profiles[0].Width = 0.1;
			Assert.Equal(0.07, c.Frame.Profile.Width, 6);
			Assert.Equal(0.1, copy.Frame.Profile.Width, 6);
			Assert.Same(copy.Profiles[0], copy.Casements[0].Profile);
		}
	}
}
