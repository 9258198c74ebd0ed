using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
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

		// A beam's properties with the axis at the middle of its base (as the beam tools set it),
		// kept as the tools' defaults are, come back with that posture.
		[Fact]
		public void BeamPropertiesReadBackKeepTheirAxisPosture()
		{
			ProgramStart.NewDocument();
			BaseNcBeamProperties props = new BaseNcBeamProperties(typeof(BeamRafter), eNcBeamTypes.BeamSimple, true);
			props.AxisPosture = Brivelin.CyNcStruct.eAxisPosture.MidOfBase;
			MemoryStream stream = new MemoryStream();
			Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Serialize(stream, props);
			stream.Position = 0;
			BaseNcBeamProperties read = (BaseNcBeamProperties)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(stream);
			Assert.Equal(Brivelin.CyNcStruct.eAxisPosture.MidOfBase, read.AxisPosture);
		}

		// A copy of a beam's properties (a copied beam, the dialog's working copy) keeps the
		// turn given to its texture.
		[Fact]
		public void ACopyOfBeamPropertiesKeepsTheirTextureTransform()
		{
			ProgramStart.NewDocument();
			BaseNcBeamProperties props = new BaseNcBeamProperties(typeof(BeamRafter), eNcBeamTypes.BeamSimple, true);
			props.TextureTransform.RotateZ(0.5);
			BaseNcBeamProperties copy = (BaseNcBeamProperties)props.Clone();
			Assert.True(copy.TextureTransform.Matrix.NearEqual(props.TextureTransform.Matrix));
			Assert.False(copy.TextureTransform.Matrix.NearEqual(new Transform3D().Matrix));
		}

		// A wall of a roof XML file (the roof menu's XML import) with a width, its left face on
		// the given line: the wall is as thick as the width, its face on the line.
		[Fact]
		public void AWallOfARoofXmlFileIsAsThickAsItsWidthWithItsFaceOnItsLine()
		{
			Document doc = ProgramStart.NewDocument();
			XMLRoofImport import = new XMLRoofImport(doc, doc.Views[0].ActiveFoil);
			XmlDocument xml = new XmlDocument();
			xml.LoadXml("<wall x1=\"0\" y1=\"0\" x2=\"5\" y2=\"0\" width=\"0.5\" orientation=\"0\"/>");
			BaseWall wall = (BaseWall)typeof(XMLRoofImport).GetMethod("Parse_Wall", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, new object[] { xml.DocumentElement });

			Assert.Equal(0.5, wall.Thickness, 6);
			Brivelin.CyMath.Geo2D.BBox2 plan = wall.GetPlanOutlines()[0].GetBBox();
			Assert.Equal(0.5, plan.max.y - plan.min.y, 6);
			Assert.Equal(0.0, Math.Min(Math.Abs(plan.min.y), Math.Abs(plan.max.y)), 6);
		}
	}
}
