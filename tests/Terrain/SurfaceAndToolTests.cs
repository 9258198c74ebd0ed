using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.Plugins.Terrain;
using Brivelin.PlugIns.SurfaceEditor;
using Tests.CyAEC;
using Xunit;

namespace Tests.Terrain
{
	/// <summary>
	/// The surface editor's surface as its rectangle tool makes it, the one-point tool the height
	/// point is placed with, and the page sizes the terrain dialogs are laid out from.
	/// </summary>
	public class SurfaceAndToolTests
	{
		[Fact]
		public void SurfaceByRectangleIsInsertedIntoThePlanWithItsSolid()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil;
			// As ToolSurfaceRectangle after the plane of the top view was chosen.
			Plane plane = new Plane(Vector3.unitZ, new Vector3(0, 0, 0));
			Poly3Ex outline = new Poly3Ex();
			outline.Contours.Add(Poly3.CreateShapeRectangular(new Vector3(0, 0, 0), new Vector3(4, 2, 0), plane.Normal));
			Poly3ExList contours = new Poly3ExList();
			contours.Add(new Poly3Ex(outline));

			BaseSurface surface = new BaseSurface(doc, contours, new SurfaceProperties(), new List<Guid>(), plane);
			doc.Insert(surface, foil, "Insert");
			Assert.Same(foil, surface.Foil);

			// As the surface's dialog does on OK.
			surface.ConstructSolidGeometry();
			Assert.NotEmpty(surface.Solids);
		}

		[Fact]
		public void NewDocumentsTerrainHasTheFacesSurfaceOnAPlanePicksInA3DView()
		{
			Document doc = ProgramStart.NewDocument();
			BTerrain terrain = (BTerrain) AECManager.GetEnvironment(doc).Terrain.TerrainObject;
			// The 3D view's snap (ToolSurfacePlane) hits only the faces of the terrain's scene node.
			Assert.NotEmpty(terrain.Solids);
		}

		[Fact]
		public void OnePointToolIsDoneWithItsPoint()
		{
			Document doc = ProgramStart.NewDocument();
			ToolOnePoint tool = new ToolOnePoint(doc, AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil, "Point", null, Tool.ExclusiveMode.Exclusive);
			tool.CurrentTransferPoint = new Vector3(1, 2, 0);
			Assert.Equal(Tool.Result.Done, tool.TransferPoint());
		}

		[Fact]
		public void EveryTerrainPageHasTheDesignSizeItsDialogIsLaidOutFrom()
		{
			Type[] pages = { typeof(TerrainFormHillPropertiesPage), typeof(TerrainFormHollowPropertiesPage), typeof(TerrainFormPlateauPropertiesPage),
				typeof(TerrainFormBankPropertiesPage), typeof(TerrainFormDrainPropertiesPage), typeof(TerrainFormSlopePropertiesPage),
				typeof(TerrainFormHeightPointPropertiesPage), typeof(TerrainFormHeightLinePropertiesPage), typeof(TerrainElementBedPropertiesPage),
				typeof(TerrainElementPathPropertiesPage), typeof(TerrainElementTerracePropertiesPage), typeof(TerrainElementWaterPropertiesPage),
				typeof(TerrainElementRiverPropertiesPage), typeof(BaseTerrainPropertiesPage) };
			foreach (Type page in pages)
			{
				Size size = (Size) new ResourceManager(page).GetObject("$this.Size");
				Assert.True(size.Width > 0 && size.Height > 0, page.Name);
			}
		}
	}
}
