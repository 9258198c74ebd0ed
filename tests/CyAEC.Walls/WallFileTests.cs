/*
 * Writes a document holding two walls joined at a corner, with a window in the first, to a
 * temporary file and loads it back. It then checks the reloaded wall's type, thickness, corner
 * mitre, opening and volume. The document comes from the program's start-up path rather than a
 * bare document. The file is deleted whether or not the checks pass.
 */
using System;
using System.ComponentModel;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Tests.CyAEC;
using Xunit;

namespace Tests.CyAEC.Walls
{
	public class WallFileTests
	{
		[Fact]
		public void JoinedWallsWithAWindowAreReadBackFromTheDocumentFile()
		{
			// The scene the program's start sets up gives the elements their material.
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BFoil foil = story.CurrentFoil;
			BaseWall first = null;
			// The second axis starts where the first ends, at (4,0), so the walls meet in a
			// corner. first keeps the wall that receives the window.
			foreach (double[] axis in new double[][] { new double[] { 0, 0, 4, 0 }, new double[] { 4, 0, 4, 3 } })
			{
				BasePropertiesCollList props = new BasePropertiesCollList();
				props.Add(new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true));
				props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true));
				BaseWall wall = new BaseWall(doc, story, new Vector3(axis[0], axis[1], 0), new Vector3(axis[2], axis[3], 0), 0.0, 0.0, props);
				doc.Insert(wall, foil, Document.UndoMode.None, false);
				if (first == null)
					first = wall;
			}
			BasePropertiesCollList windowProps = new BasePropertiesCollList();
			windowProps.Add(new BaseWindowProperties());
			BaseWindow window = new BaseWindow(doc, null, null, new Vector3(2, 0, 0), windowProps, true);
			doc.Insert(window, foil, Document.UndoMode.None, false);
			first.AddChildElement(window, true);
			// The volume is taken after the window is cut, so the reloaded wall must match it with
			// the gap included.
			double volume = first.Volume;

			// A GUID in the file name keeps runs from writing to the same file.
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				// The preview is switched off for the write.
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				Assert.NotNull(loaded);

				// The wall is looked up by the GUID it had before saving, so the check holds only
				// if GUIDs come back from the file.
				BaseWall wall = Assert.IsType<BaseWall>(loaded.FindBaseObjectByGuid(first.ObjectGuid));
				Assert.Equal(WallType.Outer, wall.WallType);
				Assert.Equal(0.365, wall.Thickness, 9);
				// The mitre at the corner and the window's gap come back with the wall.
				Assert.Equal(4 - 0.365 / 2, wall.TopViewEdges[1].x, 6);
				Assert.Equal(0.365 / 2, wall.TopViewEdges[1].y, 6);
				BaseOpening opening = Assert.Single(wall.Openings);
				Assert.Equal(window.ObjectGuid, opening.ObjectGuid);
				Assert.Equal(2.0, opening.PositionOnWall, 6);
				// Volume is compared to four decimal places.
				Assert.Equal(volume, wall.Volume, 4);
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
