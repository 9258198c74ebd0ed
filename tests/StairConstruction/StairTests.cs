using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Tests.CyAEC;
using Xunit;

namespace Tests.StairConstruction
{
	public class StairTests
	{
		[Fact]
		public void StraightStairCutsItsOpeningIntoTheCeilingAndIsReadBack()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BFoil foil = story.CurrentFoil;

			Vector2List outline = new Vector2List();
			outline.Add(new Vector2(-1, -1));
			outline.Add(new Vector2(6, -1));
			outline.Add(new Vector2(6, 4));
			outline.Add(new Vector2(-1, 4));
			BasePropertiesCollList ceilingProps = new BasePropertiesCollList();
			ceilingProps.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, new Poly2(outline, true), new Poly2List(), ceilingProps);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			double solidCeiling = ceiling.Volume;

			// Two points along the left border, as the two-point stair tool takes them: 3.85 m up
			// the y axis, 1 m wide, 2.75 m high.
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.InputPolygon.Points.Add(new Vector3(0, 0, 0));
			props.InputPolygon.Points.Add(new Vector3(0, 3.85, 0));
			props.StairSteps = 0;
			BaseStair stair = new BaseStair(doc, story, props);
			doc.Insert(stair, foil, Document.UndoMode.None, false);

			// The step rule: 15 risers of 0.1833 m, 14 goings of 0.275 m, 14 treads.
			Assert.Equal(15, stair.StairProps.StairSteps);
			Assert.Equal(0.275, stair.StairProps.Going, 6);
			Assert.Equal(14, stair.Solids.Count);
			// The left border is the input line, so the stair lies right of it.
			Poly2 plan = stair.GetOutline();
			Assert.Equal(3.85, plan.Area, 6);
			foreach (Vector2 p in plan.Points)
				Assert.InRange(p.x, 0.0 - 1e-9, 1.0 + 1e-9);

			stair.CreateAndInsertAperture();
			Poly2 hole = (Poly2)Assert.Single(ceiling.Holes);
			Assert.True(ceiling.Volume < solidCeiling);
			// Under the ceiling's underside at 2.55 m the 2 m headway holds up to the third tread
			// (0.55 m); the opening reaches from the fourth riser line to the top: 11 goings.
			Assert.Equal(2.55, ceiling.BottomLevel, 6);
			Assert.Equal(11 * 0.275, hole.Area, 6);

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				BaseStair read = Assert.IsType<BaseStair>(loaded.FindBaseObjectByGuid(stair.ObjectGuid));
				Assert.Equal(15, read.StairProps.StairSteps);
				Assert.Equal(14, read.Solids.Count);
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
