using System;
using System.IO;
using System.ComponentModel;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.CyAEC.Roof
{
	public class RoofTests
	{
		// A 10 x 6 outline, clockwise, as a user may draw it.
		internal static Poly3 Rect()
		{
			Vector3List points = new Vector3List();
			points.Add(new Vector3(0, 0, 0));
			points.Add(new Vector3(0, 6, 0));
			points.Add(new Vector3(10, 6, 0));
			points.Add(new Vector3(10, 0, 0));
			return new Poly3(points, true);
		}

		private static RoofStyleProperties Props()
		{
			return new RoofStyleProperties(typeof(BaseRoof), 0);
		}

		[Fact]
		public void RoofOverAStoryOutlineIsComputedSavedAndReadBack()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);

			BaseRoof roof = new BaseRoof(doc, story, Rect(), Props());
			Assert.True(roof.RebuildSurfaces(true));
			doc.Insert(roof, foil, Document.UndoMode.None);

			Assert.Same(story, roof.ParentStory);
			Assert.Equal(4, roof.RoofProps.RoofSections.Count);
			Assert.Equal(4, roof.GetRoofPolygons().Count);
			// Pitch 45 degrees from the wall height 2.75 up to the ridge 3 in; eaves 0.5 lower at
			// the end of the 0.5 overhang.
			Assert.Equal(5.75, roof.Roof.Max.z, 6);
			Assert.Equal(2.25, roof.Roof.Min.z, 6);
			// The sections are taken counter-clockwise: the first runs along y = 0 in +x.
			Line3 first = roof.RoofProps.RoofSections[0].ReferenceEdge;
			Assert.True(first.p2.x > first.p1.x);
			Assert.Equal(0.0, first.p1.y, 9);

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());

				// The roof comes back with its sections and is computed again from them.
				BFoil loadedFoil = AECManager.GetEnvironment(loaded).CurrentBuilding.CurrentStory.CurrentFoil;
				BaseRoof read = Assert.Single(System.Linq.Enumerable.OfType<BaseRoof>(loadedFoil.BaseObjectList));
				Assert.Equal(4, read.RoofProps.RoofSections.Count);
				Assert.Same(read.RoofProps.RoofSections[0], read.RoofProps.RoofSections[0].RoofCreases[0].ParentSection);
				Assert.NotNull(read.Roof);
				Assert.Equal(5.75, read.Roof.Max.z, 6);
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		[Fact]
		public void EavesHeightFollowsPitchAndOverhang()
		{
			RoofCrease crease = new RoofCrease((RoofSection)null);
			crease.Pitch = Math.PI / 4;
			crease.Height = 3.0;
			crease.Overhang = 0.5;
			Assert.Equal(2.5, crease.EavesHeight, 9);

			// Setting the eaves height moves the crease and keeps pitch and overhang.
			crease.EavesHeight = 2.0;
			Assert.Equal(2.5, crease.Height, 9);
			Assert.Equal(Math.PI / 4, crease.Pitch, 9);

			// A verge has its eaves at its own height.
			crease.Pitch = Math.PI / 2;
			Assert.True(crease.IsVerge);
			Assert.Equal(2.5, crease.EavesHeight, 9);
		}

		[Fact]
		public void UpperCreaseStartsWhereTheRunOfTheLowerEnds()
		{
			RoofStyleProperties props = Props();
			RoofCrease lower = props.DefaultSection.RoofCreases[0];
			lower.Pitch = Math.PI / 3;
			lower.Projection = 1.0;
			RoofCrease upper = props.DefaultSection.NewCrease();
			upper.Pitch = Math.PI / 6;
			upper.Height = lower.Height + Math.Tan(lower.Pitch) * lower.Projection;
			props.DefaultSection.RoofCreases.Add(upper);

			BaseRoof roof = new BaseRoof(null, null, Rect(), props);
			Assert.True(roof.RebuildSurfaces(true));

			// Mansard: 1 m at 60 degrees, then the remaining 2 m to the ridge at 30 degrees.
			Assert.Equal(2.75 + Math.Tan(Math.PI / 3) + 2 * Math.Tan(Math.PI / 6), roof.Roof.Max.z, 6);
			Assert.Equal(8, roof.GetRoofPolygons().Count);
			Assert.Same(roof.RoofProps.RoofSections[0].RoofCreases[1], roof.Roof.GetSection(0).GetCrease(1).CreaseDataReference);
		}

		[Fact]
		public void VergeSectionsGiveAGableRoof()
		{
			BaseRoof roof = new BaseRoof(null, null, Rect(), Props());
			roof.RoofProps.RoofSections[1].RoofCreases[0].Pitch = Math.PI / 2;
			roof.RoofProps.RoofSections[3].RoofCreases[0].Pitch = Math.PI / 2;
			Assert.True(roof.RoofProps.RoofSections[1].IsVerge);

			Assert.True(roof.RebuildSurfaces(true));

			// The ridge runs the full length at 2.75 + 3.
			Assert.Equal(5.75, roof.Roof.Max.z, 6);
			Assert.True(roof.Roof.GetSection(1).GetCrease(0).GetSurface(0).Crease.IsVerge);
		}

		[Fact]
		public void OutlineTheKernelCannotComputeIsRefused()
		{
			Vector3List points = new Vector3List();
			foreach (double[] p in new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 10.0, 6 }, new[] { 5.0, 6 }, new[] { 5.0, 3 }, new[] { 0.0, 3 } })
				points.Add(new Vector3(p[0], p[1], 0));
			BaseRoof roof = new BaseRoof(null, null, new Poly3(points, true), Props());

			Assert.False(roof.RebuildSurfaces(true));
			Assert.Empty(roof.Roof.Sections);
			Assert.Empty(roof.GetRoofPolygons());

			// A roof without sections has nothing to compute.
			Assert.False(new BaseRoof(null, null, null, Props()).RebuildSurfaces(true));
		}

		// The timber parts place rafters and purlins in the frame of each crease and walk the
		// edges of its surfaces: every surface of a hip roof lies in the plane of its crease, rising
		// inward, and its eaves edge ends where the next edge starts.
		[Fact]
		public void SurfacesLieInTheFrameOfTheirCreaseAndTheirEdgesFollowEachOther()
		{
			BaseRoof roof = new BaseRoof(null, null, Rect(), Props());
			Assert.True(roof.RebuildSurfaces(true));

			foreach (Poly3 polygon in roof.GetRoofPolygons())
			{
				Brivelin.CyRoof.CyRoofSurface surface = (Brivelin.CyRoof.CyRoofSurface)polygon;
				Matrix34 frame = surface.Crease.ComputeMatrix();
				Matrix34 toLocal = Matrix34.Invert(frame);
				Assert.True(frame.MultNormalNotNormalize(new Vector3(0, 0, 1)).z > 0.0);
				foreach (Vector3 p in surface.Points)
				{
					Vector3 local = toLocal.MultPoint(p);
					Assert.Equal(0.0, local.z, 6);
					// Up the slope from the wall line, less the 0.5 overhang.
					Assert.True(local.y > -0.5 / Math.Cos(Math.PI / 4) - 1E-06);
				}

				Brivelin.CyRoof.CyRoofEdge eaves = surface.FindEdge(Brivelin.CyRoof.CyRoofEdgeInfo.EDGE_Eaves);
				Assert.NotNull(eaves);
				Assert.Equal(2.25, eaves.z, 6);
				Assert.Equal(2.25, eaves.P2.z, 6);
				Assert.Same(eaves.NextEdge, surface.FindEdge(eaves, eaves.P2, 1E-06));
				Assert.Same(eaves, eaves.NextEdge.PrevEdge);
			}
		}

		// The cladding is a layer of the roof: every crease moved its thickness square to its plane,
		// the double roof below; a verge stays in place.
		[Fact]
		public void LayerLiesTheGivenDistanceSquareToTheRoofPlanes()
		{
			BaseRoof roof = new BaseRoof(null, null, Rect(), Props());
			roof.RoofProps.RoofSections[1].RoofCreases[0].Pitch = Math.PI / 2;
			Assert.True(roof.RebuildSurfaces(true));

			System.Collections.ArrayList distances = new System.Collections.ArrayList();
			for (int i = 0; i < roof.Roof.GetSectionCount(); i++)
			{
				Brivelin.CyRoof.CyRoofLayerDistance distance = new Brivelin.CyRoof.CyRoofLayerDistance();
				distance.creaseReference = roof.Roof.GetSection(i).GetCrease(0);
				distance.distance = 0.05;
				distances.Add(distance);
			}
			Brivelin.CyRoof.CyRoofStyle layer = Brivelin.CyRoof.CyRoofStyle.CreateLayer(roof.Roof, distances, new Brivelin.CyRoof.CyRoofLayerProperties());
			Assert.NotNull(layer);

			foreach (Poly3 polygon in layer.GetRoofPolygons())
			{
				Brivelin.CyRoof.CyRoofSurface surface = (Brivelin.CyRoof.CyRoofSurface)polygon;
				if (surface.Crease.IsVerge)
					continue;
				// The same crease of the roof itself: its frame gives the distance of the layer.
				RoofCrease data = (RoofCrease)surface.Crease.CreaseDataReference;
				int section = roof.RoofProps.RoofSections.IndexOf(data.ParentSection);
				Matrix34 toRoofPlane = Matrix34.Invert(roof.Roof.GetSection(section).GetCrease(0).ComputeMatrix());
				foreach (Vector3 p in surface.Points)
					Assert.Equal(0.05, toRoofPlane.MultPoint(p).z, 6);
			}
			Assert.Equal(roof.Roof.Max.z + 0.05 / Math.Cos(Math.PI / 4), layer.Max.z, 6);
		}
	}
}
