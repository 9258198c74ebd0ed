using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.RoofConsEx.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	public class RoofMergeTests
	{
		private static Poly3 Rect(double x0, double y0, double x1, double y1)
		{
			Vector3List points = new Vector3List();
			points.Add(new Vector3(x0, y0, 0));
			points.Add(new Vector3(x0, y1, 0));
			points.Add(new Vector3(x1, y1, 0));
			points.Add(new Vector3(x1, y0, 0));
			return new Poly3(points, true);
		}

		private static BaseRoofShapeEx InsertedRoof(Document doc, BFoil foil, Poly3 outline)
		{
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, foil), outline, new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			doc.Insert(roof, foil, "Roof");
			return roof;
		}

		private static double Area(BaseRoofShape roof)
		{
			double area = 0.0;
			foreach (Poly3 surface in roof.GetRoofPolygons())
				area += surface.Area;
			return area;
		}

		// What the roof's dialog leaves once a side's pitch is changed (its Properties, OK).
		private static void ChangePitch(BaseRoofShape roof, double pitch)
		{
			bool initialized = roof.InitializeUpdate();
			roof.ShapeProps.TheRoofBuffer = roof.CloneWithChildren(null, true, null, true) as BaseRoofShape;
			((BaseRoofSection)roof.ShapeProps.TheRoofBuffer.FindChildren(typeof(BaseRoofSection), false)[1]).SectionProperties.Data.RoofCreases[0].Pitch = pitch;
			roof.FinalizeUpdate(initialized);
		}

		// "Merge roofs" (Brivelin.PlugIns.RoofConsEx) with the two roofs picked: a 10 x 10 hip roof and an 8 x 6 one
		// running into its side. Both go into a merge group in their place, each roof keeps a
		// surface on every side, and the smaller one loses what ran under the larger one; no
		// roof parts that belong to no roof are left on the foil (the group's first beam areas,
		// renewed as it came in, went in with it).
		[Fact]
		public void MergedRoofsKeepTheirSurfacesCutWhereOneRunsIntoTheOther()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx big = InsertedRoof(doc, foil, Rect(0, 0, 10, 10));
			BaseRoofShapeEx small = InsertedRoof(doc, foil, Rect(8, 2, 16, 8));
			double smallArea = Area(small);

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			// what OnDataReceived does with the two roofs the selection tool hands it
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { big, small });

			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			Assert.DoesNotContain(foil.BaseObjectList.ToArray(), o => ReferenceEquals(o, big));
			BaseObjectCollList roofs = group.FindChildren(typeof(BaseRoofShapeEx), false);
			Assert.Equal(2, roofs.Count);
			foreach (IBaseObject crease in group.FindChildren(typeof(BaseRoofCrease), true))
				Assert.NotEmpty(((BaseRoofCrease)crease).FindChildren(typeof(BaseRoofSurface), false));
			double mergedSmall = Area((BaseRoofShape)roofs[1]);
			Assert.True(mergedSmall > 0.5 * smallArea && mergedSmall < smallArea - 1.0);
			Assert.Empty(BaseRoofShape.FindParentlessElements(foil));
		}

		// "Merge roofs" with a roof window on the larger roof (placed as Brivelin.PlugIns.RoofConstruction's RoofWindowTool
		// does): the window goes into the merge group with its roof's copy, stands on the copy's
		// crease and keeps its trimmers (it was left out of the copy, and placed on the old crease).
		[Fact]
		public void MergedRoofsKeepTheirRoofWindowsWithTheirTrimmers()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx big = InsertedRoof(doc, foil, Rect(0, 0, 10, 10));
			Vector3 pos = new Vector3(5, 1.5, 0);
			Brivelin.CyAEC.Elements.BaseRoofWindow window = new Brivelin.CyAEC.Elements.BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(big.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			big.AddChildElement(window, false);
			doc.Insert(window, foil, "Roof window");
			BaseRoofShapeEx small = InsertedRoof(doc, foil, Rect(8, 2, 16, 8));

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { big, small });

			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			BaseRoofShape merged = (BaseRoofShape)group.FindChildren(typeof(BaseRoofShapeEx), false)[0];
			Brivelin.CyAEC.Elements.BaseRoofWindow copy = (Brivelin.CyAEC.Elements.BaseRoofWindow)Assert.Single(merged.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseRoofWindow), false));
			Assert.Same(foil, copy.Foil);
			Assert.Same(merged, copy.ParentRoofCrease.ParentRoof);
			Assert.NotEmpty(merged.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), true));
		}

		// "Merge roofs" with a rectangle roof over a corner of a roof that holds roof windows: that
		// roof is cut where the other runs over it too (its windows, coming into the document with
		// the merge group, had it built anew alone, without the cut), and the window on the side it
		// cuts keeps its trimmers (the solid kernel gave the cut side in pieces, each a surface of
		// the side, and the statics keep a trimmer only with an end in each of them).
		[Fact]
		public void ARoofWithRoofWindowsIsCutWhereTheMergedRoofRunsOverIt()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			Vector3List points = new Vector3List();
			foreach (double[] p in new double[][] { new double[] { 0, 10 }, new double[] { 0, 0 }, new double[] { 10, 0 }, new double[] { 13, 5 }, new double[] { 10, 10 } })
				points.Add(new Vector3(p[0], p[1], 0));
			BaseRoofShapeEx polygon = InsertedRoof(doc, foil, new Poly3(points, true));
			Vector3 pos = new Vector3(3, 8.5, 0);
			Brivelin.CyAEC.Elements.BaseRoofWindow window = new Brivelin.CyAEC.Elements.BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(polygon.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			polygon.AddChildElement(window, false);
			doc.Insert(window, foil, "Roof window");
			double polygonArea = Area(polygon);
			BaseRoofShapeEx rectangle = InsertedRoof(doc, foil, Rect(8, 8, 16, 14));

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { polygon, rectangle });

			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			BaseRoofShape merged = (BaseRoofShape)group.FindChildren(typeof(BaseRoofShapeEx), false)[0];
			Brivelin.CyAEC.Elements.BaseRoofWindow copy = (Brivelin.CyAEC.Elements.BaseRoofWindow)Assert.Single(merged.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseRoofWindow), false));
			Assert.True(Area(merged) < polygonArea - 0.5);
			Assert.Contains(merged.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), true).ToArray(), t => ((global::FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint)t).HasReferenceToReplacement(copy));
		}

		// "Merge roofs" with a rectangle roof over the NW corner of a pentagon roof: every hip the
		// other roof does not reach keeps its rafter (the merge gives the surfaces meeting at a
		// corner one point; the statics then put the NE hip's rafter back on the short hip running
		// on from its top, whose nearer end lies on its line, so the NE hip had none and the short
		// hip one more at each build).
		[Fact]
		public void TheHipsTheMergedRoofDoesNotReachKeepTheirRafters()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			Vector3List points = new Vector3List();
			foreach (double[] p in new double[][] { new double[] { -10, 12.5 }, new double[] { 0, 12.5 }, new double[] { 2.5, 7 }, new double[] { 0, 1 }, new double[] { -10, 1 } })
				points.Add(new Vector3(p[0], p[1], 0));
			BaseRoofShapeEx polygon = InsertedRoof(doc, foil, new Poly3(points, true));
			BaseRoofShapeEx rectangle = InsertedRoof(doc, foil, Rect(-12, 9.5, -7.5, 15));

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { polygon, rectangle });

			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			BaseRoofShape merged = (BaseRoofShape)group.FindChildren(typeof(BaseRoofShapeEx), false)[0];
			System.Collections.Generic.List<double> hips = new System.Collections.Generic.List<double>();
			foreach (global::Brivelin.CyNcStruct.PartsList.TimberPart part in new global::Brivelin.CyNcStruct.PartsList.TimberList(merged.CreateRoofStructureTree()).Create())
				for (int i = 0; part.NodeRef.Name == "Hip rafter" && i < part.Cnt; i++)
					hips.Add(System.Math.Round(part.Size.x, 2));
			hips.Sort();
			// the short hip, the NW hip up from the cut, the E, NE, SE and SW hips
			Assert.Equal(new double[] { 0.32, 7.79, 9.02, 9.47, 9.77, 10.83 }, hips.ToArray());
		}

		// "Merge roofs", then both its steps undone (the Undo list's second entry): the two roofs
		// are back whole and the steps are on the Redo list (the roof coming back put its parts
		// into the step being undone: the Redo list was emptied, and the other roof stayed cut).
		// Both redone, only the merge group's two roofs are on the foil, and undone again only the
		// two roofs (the originals were put back beside the copies, and the copies outstayed
		// their group's removal).
		[Fact]
		public void UndoingAMergeBringsBackBothRoofsWholeAndKeepsItsStepsToRedo()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx big = InsertedRoof(doc, foil, Rect(0, 0, 10, 10));
			BaseRoofShapeEx small = InsertedRoof(doc, foil, Rect(8, 2, 16, 8));
			double bigArea = Area(big);

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { big, small });
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();

			Assert.True(doc.DocUndoManager.CanDoRedo());
			BaseRoofShape back = (BaseRoofShape)doc.FindBaseObjectByGuid(big.ObjectGuid);
			Assert.Null(back.Parent);
			Assert.Equal(bigArea, Area(back), 6);

			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			Assert.All(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList), roof => Assert.Same(group, roof.Parent));
			Assert.Equal(2, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList)));
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.All(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList), roof => Assert.Null(roof.Parent));
			Assert.Equal(2, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList)));
		}

		// A merged roof whose side's pitch is changed is rebuilt by its merge group, so it stays
		// cut where it runs under the other roof (it was rebuilt alone, and came back whole).
		[Fact]
		public void AMergedRoofKeepsItsCutWhenAPitchIsChanged()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx big = InsertedRoof(doc, foil, Rect(0, 0, 10, 10));
			BaseRoofShapeEx small = InsertedRoof(doc, foil, Rect(8, 2, 16, 8));
			BaseRoofShapeEx alone = InsertedRoof(doc, foil, Rect(30, 2, 38, 8));
			ChangePitch(alone, 0.6);

			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { big, small });
			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			BaseRoofShape merged = (BaseRoofShape)group.FindChildren(typeof(BaseRoofShapeEx), false)[1];
			ChangePitch(merged, 0.6);

			Assert.Same(group, merged.Parent);
			Assert.True(Area(merged) < Area(alone) - 1.0);
		}

		// "Merge roofs" over a 9.7 x 9.2 roof and one over its corner, then the side of the first
		// that runs under the other pitched anew: each roof keeps one surface for each side, cut
		// where the other roof runs over it (the kernel gave the cut side back as the pieces the cut
		// left, a valley rafter was laid between them and the hip below left out), and each crease
		// holds the cladding surfaces of the new build (it kept the build before's, one fewer than
		// its surfaces, and the coupling purlin area of the last surface failed on its index).
		[Fact]
		public void AMergedRoofPitchedAnewKeepsItsCutSidesWholeAndTheirNewCladdingSurfaces()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx first = InsertedRoof(doc, foil, Rect(0, 0, 9.7, 9.2));
			BaseRoofShapeEx second = InsertedRoof(doc, foil, Rect(6, 5.2, 16, 14.2));
			ToolRoofConflate tool = new ToolRoofConflate(doc, foil, "Merge roofs", null, Tool.ExclusiveMode.SingleExclusiveHandler);
			typeof(ToolRoofConflate).GetMethod("ConflateRoofShape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tool, new object[] { first, second });
			BaseRoofMergeGroup group = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofMergeGroup>(foil.BaseObjectList));
			ChangePitch((BaseRoofShape)group.FindChildren(typeof(BaseRoofShapeEx), false)[0], 0.6);

			foreach (IBaseObject roof in group.FindChildren(typeof(BaseRoofShapeEx), false))
				Assert.Equal(4, ((BaseRoofShape)roof).GetRoofPolygons().Count);
			foreach (IBaseObject obj in group.FindChildren(typeof(BaseRoofCrease), true))
			{
				BaseRoofCrease crease = (BaseRoofCrease)obj;
				Assert.Equal(crease.TempLocalTopCladdingSurfaceList.ToArray(), crease.CladdingSurfaces.ToArray());
			}
		}
	}
}
