/*
 * Drives the building model of a new document through its environment, buildings, stories and
 * foils, checking structure, the modified flag, saving and loading, and undo and redo. Each test
 * starts from ProgramStart.NewDocument, which runs the one-time start-up and hands back the last
 * document in the application's list. Objects are usually inserted into the document and then
 * linked into their parent with AddBuilding or AddStory, as the project tree does. The undo
 * manager is then stepped back and forth to see which objects return, and whether they are the
 * same objects or undo copies.
 */
using System;
using System.ComponentModel;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Tests.Quantities;
using Xunit;

namespace Tests.CyAEC
{
	public class ModelTests
	{
		[Fact]
		public void NewDocumentHoldsBuildingWithStoryWhosePlanFoilIsActive()
		{
			Document doc = ProgramStart.NewDocument();

			BEnvironment env = AECManager.GetEnvironment(doc);
			Assert.NotNull(env);
			// Assert.Single both checks that there is exactly one building and one story and
			// returns it for the identity checks that follow.
			BBuilding building = Assert.Single(env.Buildings);
			BStory story = Assert.Single(building.Stories);
			Assert.Same(building, env.CurrentBuilding);
			Assert.Same(story, building.CurrentStory);
			BFoilAEC foil = Assert.IsType<BFoilAEC>(story.CurrentFoil);
			Assert.Same(story, foil.Story);
			Assert.Same(story, AECManager.GetStoryFromFoil(doc, foil));
			Assert.Same(foil, doc.Views[0].ActiveFoil);
			Assert.NotNull(env.Terrain.Foil);
			// The terrain's foil belongs to no story, so GetStoryFromFoil is expected to give null
			// for it.
			Assert.Null(AECManager.GetStoryFromFoil(doc, env.Terrain.Foil));
		}

		[Fact]
		public void NewApartmentLeavesTheDocumentToBeSaved()
		{
			Document doc = ProgramStart.NewDocument();
			// A fresh document starts unmodified, so the later IsModified check shows that adding
			// an apartment alone marks it for saving.
			Assert.False(doc.IsModified);

			BBuilding building = AECManager.GetEnvironment(doc).CurrentBuilding;
			building.AddApartment(new ApartmentProperties());

			Assert.Single(building.Apartments);
			Assert.True(doc.IsModified);
		}
	

		[Fact]
		public void SavedDocumentOpensWithItsBuildingsStoriesAndFoils()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding first = env.CurrentBuilding;
			first.Props.ObjectName = "House";
			StoryTransferProperties transfer = new StoryTransferProperties(first.CurrentStory);
			// The new story's level is the current story's level plus its height, so it sits
			// directly above; the loaded attic is checked against the same sum.
			transfer.StoryProps.Level = first.CurrentStory.Level + first.CurrentStory.Height;
			BStory upper = first.AddStory(transfer);
			upper.Props.ObjectName = "Attic";
			// A second foil on the upper story, built from its current foil's working plane and
			// inserted without undo; after loading it is expected to be that story's current foil.
			BFoilAEC extraFoil = new BFoilAEC(doc, upper, "Furniture", new WorkingPlane(upper.CurrentFoil.WorkingPlane));
			doc.Insert(extraFoil, null, Document.UndoMode.None);
			upper.AddFoil(extraFoil);
			ApartmentProperties apartmentProps = new ApartmentProperties();
			apartmentProps.ObjectName = "Flat 1";
			first.AddApartment(apartmentProps);

			// A second building with one story, linked the way the project tree does but without
			// undo, so that two buildings are written.
			BBuilding second = new BBuilding(doc, env);
			doc.Insert(second, env.Foil, Document.UndoMode.None);
			BStory secondStory = new BStory(doc, second, new StoryProperties(), second.Props.BaseLevel, true);
			doc.Insert(secondStory, env.Foil, Document.UndoMode.None);
			env.AddBuilding(second);
			second.AddStory(secondStory);
			// The first building is made current again, so that the loaded environment's
			// CurrentBuilding identifies the House.
			env.CurrentBuilding = first;

			// A GUID file name keeps repeated runs from sharing a file.
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				// Without a main window there is no active view to take a preview from.
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				// The writer's collected exceptions are joined into the failure message, so a
				// failed write shows why.
				Assert.True(writer.Write(doc, fileName, false), string.Join("|", System.Linq.Enumerable.Select(writer.BugStack.Exceptions.ToArray(), e => e.ToString())));
				// The document loader the program registers for .cyp files; the document manager
				// would refuse a second copy of the open document.
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				Assert.NotNull(loaded);

				BEnvironment loadedEnv = AECManager.GetEnvironment(loaded);
				Assert.Equal(2, loadedEnv.Buildings.Count);
				BBuilding house = loadedEnv.CurrentBuilding;
				Assert.Equal("House", house.Props.ObjectName);
				Assert.Same(loadedEnv, house.Parent);
				Assert.Equal(2, house.Stories.Count);
				BStory attic = house.Stories[1];
				Assert.Equal("Attic", attic.Props.ObjectName);
				Assert.Equal(house.Stories[0].Level + house.Stories[0].Height, attic.Level, 9);
				Assert.Same(attic, house.CurrentStory);
				Assert.NotNull(attic.Foils);
				// Two foils are expected: the story's own plan foil and Furniture.
				Assert.Equal(2, attic.Foils.BaseObjectList.Count);
				BFoilAEC furniture = Assert.IsType<BFoilAEC>(attic.CurrentFoil);
				Assert.Equal("Furniture", furniture.Name);
				Assert.Same(attic, furniture.Story);
				Assert.Same(attic, AECManager.GetStoryFromFoil(loaded, furniture));
				// The loaded foil must also be registered in the document group, not only in the
				// story's foil list.
				Assert.Contains(furniture, loaded.DocumentGroup.BaseObjectList);
				BApartment flat = Assert.Single(house.Apartments);
				Assert.NotNull(flat.Props);
				Assert.Equal("Flat 1", flat.Props.ObjectName);
				Assert.Single(loadedEnv.Buildings[1].Stories);
				Assert.NotNull(loadedEnv.Terrain.Foil);
				Assert.Contains(loadedEnv.Terrain.Foil, loaded.DocumentGroup.BaseObjectList);
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	

		[Fact]
		public void NewBuildingAndItsStoryLeaveTheModelOnUndoAndComeBackOnRedo()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding first = env.CurrentBuilding;

			// As the project tree's "New building" inserts them.
			BBuilding building = new BBuilding(doc, env);
			// The building's insert opens the undo entry named "New building", and the story's
			// insert adds its own step. The test expects two steps: the first Undo takes the story
			// away, the second the building.
			doc.Insert(building, env.Foil, "New building");
			BStory story = new BStory(doc, building, new StoryProperties(), building.Props.BaseLevel, true);
			doc.Insert(story, env.Foil);
			env.AddBuilding(building);
			building.AddStory(story);

			doc.DocUndoManager.Undo();
			Assert.Empty(building.Stories);
			doc.DocUndoManager.Undo();
			Assert.DoesNotContain(building, env.Buildings);
			// With the new building gone, the building that was current before is current again;
			// the first Redo makes the new one current once more.
			Assert.Same(first, env.CurrentBuilding);

			doc.DocUndoManager.Redo();
			Assert.Same(building, env.CurrentBuilding);
			doc.DocUndoManager.Redo();
			Assert.Same(story, Assert.Single(building.Stories));
			Assert.Same(story, AECManager.GetStoryFromFoil(doc, story.CurrentFoil));
		}

		[Fact]
		public void StoriesKeepTheirOrderWhenRemovedAndAddedBack()
		{
			Document doc = ProgramStart.NewDocument();
			BBuilding building = AECManager.GetEnvironment(doc).CurrentBuilding;
			BStory ground = building.CurrentStory;
			StoryProperties props = new StoryProperties();
			// Top at 5.5 is added before middle at 2.75, yet the list reads ground, middle, top,
			// so AddStory is expected to place stories by level.
			BStory top = new BStory(doc, building, props, 5.5, false);
			BStory middle = new BStory(doc, building, props, 2.75, false);
			building.AddStory(top);
			building.AddStory(middle);
			Assert.Equal(new[] { ground, middle, top }, building.Stories);

			// Removing the current story makes the one that takes its place current.
			building.RemoveStory(middle, true);
			Assert.Same(top, building.CurrentStory);
			// Undo puts a story back where it was, whatever its level says now.
			middle.Level = 9.0;
			// Had the order come from Level alone, 9.0 would have put middle after top.
			building.AddStory(middle);
			Assert.Equal(new[] { ground, middle, top }, building.Stories);
			Assert.Same(middle, building.CurrentStory);
		}

		[Fact]
		public void RemovingABuildingTakesItsStoryFoilsOutOfTheDocumentButKeepsTheLastBuilding()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding first = env.CurrentBuilding;

			// Removing the only building is refused, so it stays in the list.
			env.RemoveBuilding(first, Document.UndoMode.None);
			Assert.Same(first, Assert.Single(env.Buildings));

			BBuilding second = new BBuilding(doc, env);
			doc.Insert(second, env.Foil, Document.UndoMode.None);
			BStory story = new BStory(doc, second, new StoryProperties(), 0.0, true);
			doc.Insert(story, env.Foil, Document.UndoMode.None);
			env.AddBuilding(second);
			second.AddStory(story);
			// The foil is taken before the removal so its absence from the document group can be
			// checked afterwards.
			BFoil foil = story.CurrentFoil;
			Assert.Contains(foil, doc.DocumentGroup.BaseObjectList);

			// Removing the second building is expected to take the building, its story and the
			// story's foil out of the document, so that none is found by GUID, and to make the
			// first building current again.
			env.RemoveBuilding(second, Document.UndoMode.None);
			Assert.DoesNotContain(second, env.Buildings);
			Assert.Same(first, env.CurrentBuilding);
			Assert.DoesNotContain(foil, doc.DocumentGroup.BaseObjectList);
			Assert.Null(doc.FindBaseObjectByGuid(story.ObjectGuid));
			Assert.Null(doc.FindBaseObjectByGuid(second.ObjectGuid));
		}
	

		[Fact]
		public void BuildingDeletedFromTheProjectTreeComesBackOnUndo()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding building = new BBuilding(doc, env);
			doc.Insert(building, env.Foil, Document.UndoMode.None);
			BStory story = new BStory(doc, building, new StoryProperties(), 0.0, true);
			doc.Insert(story, env.Foil, Document.UndoMode.None);
			env.AddBuilding(building);
			building.AddStory(story);
			// An outer wall on the story, so that undo must bring back the story's content as well
			// as the building.
			BaseWall wall = QuantitiesPaneTests.OuterWall(doc, story);

			// As the project tree's "Delete" removes it.
			env.RemoveBuilding(building, Document.UndoMode.GroupEntry);
			Assert.DoesNotContain(building, env.Buildings);

			doc.DocUndoManager.Undo();
			Assert.Contains(building, env.Buildings);
			Assert.Same(story, Assert.Single(building.Stories));
			Assert.Contains(story.CurrentFoil, doc.DocumentGroup.BaseObjectList);
			// The wall object itself, not a copy, is expected back under its GUID.
			Assert.Same(wall, doc.FindBaseObjectByGuid(wall.ObjectGuid));

			doc.DocUndoManager.Redo();
			Assert.DoesNotContain(building, env.Buildings);
			Assert.Null(doc.FindBaseObjectByGuid(story.ObjectGuid));
			Assert.Null(doc.FindBaseObjectByGuid(wall.ObjectGuid));
		}

		[Fact]
		public void BuildingDeletedFromTheProjectTreeOrChangedInItsPropertiesComesBackInItsPlaceOnUndo()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding first = env.CurrentBuilding;
			BBuilding second = new BBuilding(doc, env);
			doc.Insert(second, env.Foil, Document.UndoMode.None);
			BStory story = new BStory(doc, second, new StoryProperties(), 0.0, true);
			doc.Insert(story, env.Foil, Document.UndoMode.None);
			env.AddBuilding(second);
			second.AddStory(story);

			// As the project tree's "Delete" removes it.
			env.RemoveBuilding(first, Document.UndoMode.GroupEntry);
			doc.DocUndoManager.Undo();
			// Undo restores the first building at its former index, ahead of second, not appended
			// at the end.
			Assert.Equal(new[] { first, second }, env.Buildings);

			// As the building's Properties dialog applies a new name: its undo copy takes its place.
			bool unlocked = first.InitializeUpdate();
			first.Props.ObjectName = "Main";
			first.FinalizeUpdate(unlocked);
			doc.DocUndoManager.Undo();
			// The undo copy takes first's place, so second must still be at index 1.
			Assert.Same(second, env.Buildings[1]);
		}

		[Fact]
		public void StoryDeletedFromTheProjectTreeComesBackWithItsFoilAndWallOnUndoAndLeavesAgainOnRedo()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding building = env.CurrentBuilding;
			BStory story = building.CurrentStory;
			BFoil foil = story.CurrentFoil;
			BaseWall wall = QuantitiesPaneTests.OuterWall(doc, story);
			BStory upper = new BStory(doc, building, new StoryProperties(), 2.75, true);
			doc.Insert(upper, env.Foil, Document.UndoMode.None);
			building.AddStory(upper);

			// As the project tree's "Delete" removes it.
			building.RemoveStory(story, false);
			// The story is unlinked from the building first and only then removed from the
			// document. Undo is expected to restore both, together with the story's foil and the
			// wall on it.
			doc.Remove(story);

			doc.DocUndoManager.Undo();
			Assert.Contains(story, building.Stories);
			Assert.Same(foil, story.CurrentFoil);
			Assert.Contains(foil, doc.DocumentGroup.BaseObjectList);
			Assert.Same(wall, doc.FindBaseObjectByGuid(wall.ObjectGuid));

			doc.DocUndoManager.Redo();
			Assert.DoesNotContain(story, building.Stories);
			Assert.DoesNotContain(foil, doc.DocumentGroup.BaseObjectList);
			Assert.Null(doc.FindBaseObjectByGuid(wall.ObjectGuid));
		}

		// As Copy the building records its copy: the building in the entry, its story and the
		// story's foil without undo. Undo takes them out with it, Redo brings them back.
		[Fact]
		public void BuildingUndoneWithItsStoryTakesTheStoryAndItsFoilAlongAndRedoBringsThemBack()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			doc.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, "Building");
			BBuilding building = new BBuilding(doc, env);
			// Only the building's insert records undo inside the open entry; the story is linked
			// before its own insert, which records none.
			doc.Insert(building, env.Foil, Document.UndoMode.WithUndo);
			env.AddBuilding(building);
			BStory story = new BStory(doc, building, new StoryProperties(), 0.0, true);
			building.AddStory(story);
			doc.Insert(story, env.Foil, Document.UndoMode.None);
			doc.DocUndoManager.CloseEntry();
			BFoil foil = story.CurrentFoil;

			doc.DocUndoManager.Undo();
			Assert.DoesNotContain(foil, doc.DocumentGroup.BaseObjectList);
			Assert.Null(doc.FindBaseObjectByGuid(story.ObjectGuid));

			doc.DocUndoManager.Redo();
			Assert.Contains(foil, doc.DocumentGroup.BaseObjectList);
			Assert.Same(story, doc.FindBaseObjectByGuid(story.ObjectGuid));
			Assert.Same(story, Assert.Single(building.Stories));
		}

		[Fact]
		public void UndoOfAFoilRenameGivesTheStoryItsFormerFoilBack()
		{
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BFoil foil = story.CurrentFoil;
			string name = foil.Name;
			BasePropertiesCollList props = new BasePropertiesCollList();
			// Wall and layout properties of the carrying inner wall type, the two property sets
			// the wall is built from.
			props.Add(new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(0, 0, 0), new Vector3(5, 0, 0), 0.0, 0.0, props);
			// The wall goes straight onto the story's current foil, without undo.
			doc.Insert(wall, foil, Document.UndoMode.None, false);

			// As the project tree renames a foil.
			doc.DocUndoManager.AddOneEntry(UndoManager.UndoType.Modify, foil);
			foil.Name = "Renamed";
			// Undo of the Modify entry is expected to put a restored object under the same GUID in
			// the foil's place. The story, the GUID lookup and the wall must all point to it, and
			// the renamed foil is left without a story.
			doc.DocUndoManager.Undo();

			BFoilAEC restored = Assert.IsType<BFoilAEC>(doc.FindBaseObjectByGuid(foil.ObjectGuid));
			Assert.Equal(name, restored.Name);
			Assert.Same(restored, story.CurrentFoil);
			Assert.Same(story, AECManager.GetStoryFromFoil(doc, restored));
			Assert.Null(AECManager.GetStoryFromFoil(doc, foil));
			// The wall goes along with the foil's copy, so it is drawn on the active foil.
			Assert.Same(restored, wall.Foil);
			Assert.False(wall.IsPale(doc.Views[0].ViewMap));

			// Redo is expected to give the wall the renamed foil again and keep it drawn as not
			// pale.
			doc.DocUndoManager.Redo();
			Assert.Same(foil, wall.Foil);
			Assert.False(wall.IsPale(doc.Views[0].ViewMap));
		}

		[Fact]
		public void UndoAndRedoOfABuildingsPropertiesPutTheBuildingOfEachStepInTheEnvironment()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding building = env.CurrentBuilding;
			string name = building.Props.ObjectName;

			// As the building's Properties dialog applies a new name.
			bool unlocked = building.InitializeUpdate();
			building.Props.ObjectName = "Main";
			building.FinalizeUpdate(unlocked);

			// Undo puts the building's undo copy into the environment, so the single building
			// there is checked by name, not by identity; Redo is expected to bring the original
			// object back.
			doc.DocUndoManager.Undo();
			Assert.Equal(name, Assert.Single(env.Buildings).Props.ObjectName);
			doc.DocUndoManager.Redo();
			Assert.Same(building, Assert.Single(env.Buildings));
			Assert.Equal("Main", building.Props.ObjectName);
		}

		[Fact]
		public void UndoOfAStorysPropertiesAfterUndoOfItsBuildingsGivesTheStoryBackInTheBuildingOfTheDocument()
		{
			Document doc = ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding building = env.CurrentBuilding;
			BStory story = building.CurrentStory;
			string name = story.Props.ObjectName;

			// As the building's and then the story's Properties dialog apply a new name, each
			// undone right after.
			bool unlocked = building.InitializeUpdate();
			building.Props.ObjectName = "Main";
			building.FinalizeUpdate(unlocked);
			// After this undo the environment holds the building's undo copy, while the story
			// edited next was taken from the building before the undo.
			doc.DocUndoManager.Undo();
			unlocked = story.InitializeUpdate();
			story.Props.ObjectName = "EG";
			story.FinalizeUpdate(unlocked);
			doc.DocUndoManager.Undo();

			// The restored story must belong to the building now in the environment, whichever
			// object that is.
			BBuilding current = Assert.Single(env.Buildings);
			BStory restored = Assert.Single(current.Stories);
			Assert.Equal(name, restored.Props.ObjectName);
			Assert.Same(current, restored.Building);
		}
	}
}
