using System;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Entry point of the building model: gives every new document its environment with a
	/// building, a story and the story's plan foil, and finds the model objects of a document.
	/// </summary>
	public sealed class AECManager
	{
		/// <summary>
		/// Drawing priority of walls (of 0 to 20, objects default to 10); roofs and dormers are
		/// drawn above them.
		/// </summary>
		public const int wallDrawingPriority = 12;

		private static bool initialized;
		private static int customOpeningConstructionFileTypeID = -1;

		private AECManager()
		{
		}

		/// <summary>
		/// Hooks the model into the document manager. Called once at the program's start.
		/// </summary>
		public static void Initialize()
		{
			if (initialized)
				return;
			initialized = true;
			// File type of the opening constructions (their family adds the loaders and writers);
			// InitializeSolidConstructions registers the solid constructions' own.
			customOpeningConstructionFileTypeID = IOManager.IORegistry.Add(new IORegister(ResourceHelper.GetString("strOpeningConstructionFileDescription")));
			IOManager.IORegistry[customOpeningConstructionFileTypeID].Writers.Add(new Elements.OpeningConstruction.AfmFileWriter());
			// Constructions are opened from and saved to the user's data folder unless the user
			// chose another one.
			IOManager.IORegistry[customOpeningConstructionFileTypeID].DefaultPaths.AddPath(Brivelin.PrilaZo.GlobalConfig.AppDataPath);
			Application.DocManager.DocumentCreated += new DocumentEventHandler(OnDocumentCreated);
			Application.DocManager.DocumentLoaded += new DocumentEventHandler(OnDocumentLoaded);
			InitializeSolidConstructions();
			InitializeOpeningConstructionCategory();
			InitializeRoofElementCategories();
			RegisterElementTypes();
		}

		/// <summary>
		/// Registers the building elements and the terrain with the core, as the core registers
		/// its own graphics: only the registered types are found when objects are selected.
		/// </summary>
		private static void RegisterElementTypes()
		{
			BaseObjectCategory elements = new BaseObjectCategory(ResourceHelper.GetString("strCatBuildingElements"));
			Application.RegisterBaseObjectType(elements, typeof(BaseWall), ResourceHelper.GetString("strWallPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseCeiling), ResourceHelper.GetString("strCeilingPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseFloor), ResourceHelper.GetString("strFloorPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseSupport), ResourceHelper.GetString("strSupportPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseChimney), ResourceHelper.GetString("strChimneyPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseOpening), ResourceHelper.GetString("strOpeningPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseDoor), ResourceHelper.GetString("strDoorPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseWindow), ResourceHelper.GetString("strWindowPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseWindowConstruction), ResourceHelper.GetString("strWindowConstructionPlural"), true);
			Application.RegisterBaseObjectType(elements, typeof(BaseSolidConstruction), ResourceHelper.GetString("strSolidConstructions"), true);

			BaseObjectCategory terrain = new BaseObjectCategory(ResourceHelper.GetString("strTerrainName"));
			Application.RegisterBaseObjectType(terrain, typeof(BaseTerrain), ResourceHelper.GetString("strTerrainName"), true);
			Application.RegisterBaseObjectType(terrain, typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement), ResourceHelper.GetString("strTerrainElementPlural"), true);
			Application.RegisterBaseObjectType(terrain, typeof(BEstate), ResourceHelper.GetString("strEstate"), true);
			// The terrain and its elements are made as subclasses of the registered types, which
			// stand for them wherever objects are chosen by type (DXF export, visibilities).
			Application.RegisterInternalBaseObjectType(typeof(BTerrain), typeof(BaseTerrain));
			foreach (Type type in typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement).Assembly.GetTypes())
				if (!type.IsAbstract && type.IsSubclassOf(typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement)))
					Application.RegisterInternalBaseObjectType(type, typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement));
		}

		/// <summary>
		/// Id of the custom file type of opening constructions in IOManager.IORegistry.
		/// </summary>
		public static int CustomOpeningConstructionFileTypeID
		{
			get { return customOpeningConstructionFileTypeID; }
		}

		private static void OnDocumentCreated(DocumentEventArgs e)
		{
			if (e.Document != null && GetEnvironment(e.Document) == null)
				CreateEnvironment(e.Document);
			// The project's address blocks, which the start wizard fills and the reports read.
			e.Document.DataObjects.Add(new ProjectOwnerAdressData());
			e.Document.DataObjects.Add(new ProjectSiteAdressData());
			e.Document.DataObjects.Add(new ProjectPlannerAdressData());
		}

		/// <summary>
		/// A document from a file without a building model gets a new one.
		/// </summary>
		private static void OnDocumentLoaded(DocumentEventArgs e)
		{
			if (e.Document != null && GetEnvironment(e.Document) == null)
				CreateEnvironment(e.Document);
		}

		/// <summary>
		/// Gives the document the terrain foil holding the terrain surface, the environment, one
		/// building and its first story (the four objects an untouched document has there, as
		/// the plan import checks), and the story's plan foil. The plan foil is added last, so
		/// that a new document opens its top view on it. Nothing of it can be undone.
		/// </summary>
		public static BEnvironment CreateEnvironment(Document doc)
		{
			if (doc == null)
				throw new Brivelin.PrilaZo.BaseArgumentNullException("doc");

			BFoil terrainFoil = new BFoil(doc, ResourceHelper.GetString("strTerrainFoil"), new WorkingPlane(""), true, true);
			doc.AddFoil(terrainFoil, true);

			BEnvironment env = new BEnvironment(doc, terrainFoil);
			doc.Insert(env, terrainFoil, Document.UndoMode.None);

			// The terrain surface lies on the terrain foil with the terrain elements it combines.
			BTerrain terrain = new BTerrain(doc, new Brivelin.CyAEC.Elements.Terrain.BaseTerrainProperties(true));
			doc.Insert(terrain, terrainFoil, Document.UndoMode.None);
			env.Terrain.TerrainObject = terrain;

			BBuilding building = new BBuilding(doc, env);
			doc.Insert(building, terrainFoil, Document.UndoMode.None);
			env.AddBuilding(building);

			StoryProperties storyProps = new StoryProperties();
			BStory story = new BStory(doc, building, storyProps, building.Props.BaseLevel, true);
			doc.Insert(story, terrainFoil, Document.UndoMode.None);
			building.AddStory(story);

			return env;
		}

		/// <summary>
		/// The environment of the document, or null.
		/// </summary>
		public static BEnvironment GetEnvironment(Document doc)
		{
			if (doc == null || doc.DocumentGroup == null)
				return null;
			foreach (IBaseObject item in doc.DocumentGroup.BaseObjectList)
			{
				BFoil foil = item as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					BEnvironment env = obj as BEnvironment;
					if (env != null)
						return env;
				}
			}
			return null;
		}

		/// <summary>
		/// The story holding the foil, or null when the foil belongs to no story.
		/// </summary>
		public static BStory GetStoryFromFoil(Document doc, BFoil foil)
		{
			if (foil == null)
				return null;
			BEnvironment env = GetEnvironment(doc);
			if (env == null)
				return null;
			foreach (BBuilding building in env.Buildings)
			{
				foreach (BStory story in building.Stories)
				{
					if (story.Foils.BaseObjectList.Contains(foil))
						return story;
				}
			}
			return null;
		}

		/// <summary>
		/// The height of the story holding the foil; the default story height for a foil of no
		/// story.
		/// </summary>
		public static double GetHeightFromFoil(Document doc, BFoil foil)
		{
			BStory story = GetStoryFromFoil(doc, foil);
			return story != null ? story.Height : StoryProperties.DefaultHeight;
		}

		#region Subtraction categories and solid construction files

		private static readonly Categories subtractionElements = new Categories();
		private static readonly Categories subtractionObjects = new Categories();
		private static int customSolidConstructionFileTypeID = -1;

		/// <summary>
		/// Categories of the building elements a subtraction body can cut.
		/// </summary>
		public static Categories SubtractionElements
		{
			get { return subtractionElements; }
		}

		/// <summary>
		/// Categories of the other objects a subtraction body can cut.
		/// </summary>
		public static Categories SubtractionObjects
		{
			get { return subtractionObjects; }
		}

		/// <summary>
		/// Index of the file register that loads solid construction files; -1 before Initialize.
		/// </summary>
		public static int CustomSolidConstructionFileTypeID
		{
			get { return customSolidConstructionFileTypeID; }
		}

		/// <summary>
		/// Registers the solid construction loader in a file register of its own and its
		/// file category, and the solid constructions and mesh objects as subtraction targets.
		/// </summary>
		private static void InitializeSolidConstructions()
		{
			IOManager.Initialize();
			IORegister register = new IORegister(ResourceHelper.GetString("strSolidConstructions"));
			register.Loaders.Add(new SolidConstructionLoader());
			register.UpdateSupportedFileTypes();
			customSolidConstructionFileTypeID = IOManager.IORegistry.Add(register);

			FileTypeCategory category = new FileTypeCategory(ResourceHelper.GetString("strSolidConstructions"), CyFileType.CyUnknownType, customSolidConstructionFileTypeID);
			AddLibraryFolder(category, "Solids");
			// Adding gives a custom category its place as id; it is found by its AEC kind.
			IOManager.IOCategories.Add(category);
			category.CustomCategoryID = (int)AECCategoryType.Construction3D;

			BaseObjectCategory solids = new BaseObjectCategory(ResourceHelper.GetString("strSolidConstructions"));
			solids.BaseObjectTypes.Add(typeof(BaseSolidConstruction), ResourceHelper.GetString("strSolidConstruction"));
			subtractionElements.AddCategory(solids);
			BaseObjectCategory objects = new BaseObjectCategory(ResourceHelper.GetString("strSubtractionObjects"));
			objects.BaseObjectTypes.Add(typeof(BMeshObject), ResourceHelper.GetString("strSubtractionObjects"));
			subtractionObjects.AddCategory(objects);
		}

		#endregion

		#region Changed elements

		/// <summary>
		/// Builds an element anew after a tool changed it and shows it in the views again. A wall
		/// is joined anew with the walls it meets (its fixed corners stay), and they are shown anew
		/// as well unless onlyThis is set.
		/// </summary>
		public static void ChangeElement(Brivelin.CyAEC.Elements.AECElement element, bool onlyThis)
		{
			if (element == null)
				throw new Brivelin.PrilaZo.BaseArgumentNullException("element");
			Brivelin.CyAEC.Elements.BaseWall wall = element as Brivelin.CyAEC.Elements.BaseWall;
			Document doc = element.Document;
			if (wall == null || wall.Foil == null || doc == null)
			{
				element.Rebuild(onlyThis);
				return;
			}
			Brivelin.CyCore.Collections.BaseObjectCollList changed = new Brivelin.CyCore.Collections.BaseObjectCollList();
			Brivelin.CyAEC.Elements.Wall.WallIntersector.AddOneWall(wall, wall.Foil, wall.WallProps.IntersectionMode, false, false, changed);
			foreach (IBaseObject obj in changed)
			{
				BaseObject changedObject = obj as BaseObject;
				if (changedObject == null || (onlyThis && changedObject != wall))
					continue;
				doc.ViewManRemove(changedObject, false);
				doc.ViewManInsert(changedObject, false);
			}
		}

		#endregion

		#region Materials

		private static Brivelin.CyAEC.Materials.AECMaterialDatabase materialDatabase;
		private static Brivelin.CyAEC.Materials.AECMaterialContainer userMaterials;

		/// <summary>
		/// The materials the program knows by name.
		/// </summary>
		public static Brivelin.CyAEC.Materials.AECMaterialDatabase MaterialDatabase
		{
			get
			{
				if (materialDatabase == null)
					materialDatabase = new Brivelin.CyAEC.Materials.AECMaterialDatabase();
				return materialDatabase;
			}
		}

		/// <summary>
		/// The default materials the user chose per element type, read from their file when first
		/// asked for.
		/// </summary>
		public static Brivelin.CyAEC.Materials.AECMaterialContainer UserMaterials
		{
			get
			{
				if (userMaterials == null)
					userMaterials = new Brivelin.CyAEC.Materials.AECMaterialContainer();
				return userMaterials;
			}
		}

		#endregion

		private static bool clippingEnabled = true;

		/// <summary>
		/// True while the views cut the building at the story's height.
		/// </summary>
		public static bool ClippingEnabled
		{
			get { return clippingEnabled; }
		}

		/// <summary>
		/// Stops cutting the building at the story's height while elements are exchanged; true
		/// when it was on (the caller turns it on again then).
		/// </summary>
		public static bool DisableClipping()
		{
			bool wasEnabled = clippingEnabled;
			clippingEnabled = false;
			return wasEnabled;
		}

		public static void EnableClipping()
		{
			clippingEnabled = true;
		}

		/// <summary>
		/// Draws the document's views anew with the clipping as it is now.
		/// </summary>
		public static void UpdateClipping(Document doc)
		{
			if (doc != null)
				doc.UpdateAllViews(ViewUpdateReason.RedrawAllObjects, null);
		}

		#region Quantities and the start wizard

		private static Brivelin.PrilaZo.Configuration.CyConfigCategory aecTables;

		/// <summary>
		/// The building model's tables in the user's configuration: a category per room usage
		/// (RoomAreaProperties.AreaTypeEntry) with its LocalizedName, as the room books print it.
		/// Usages missing there are added with their default names when first asked for.
		/// </summary>
		public static Brivelin.PrilaZo.Configuration.CyConfigCategory AecTables
		{
			get
			{
				if (aecTables == null)
				{
					aecTables = Brivelin.PrilaZo.GlobalConfig.Categories["AECTables", true];
					foreach (string entry in RoomAreaProperties.AreaTypeEntries)
					{
						Brivelin.PrilaZo.Configuration.CyConfigCategory usage = aecTables.Categories[entry, true];
						if (usage.Options["LocalizedName"] == null)
							usage.SetValue("LocalizedName", ResourceHelper.GetString("strRoomAreaType" + entry));
					}
				}
				return aecTables;
			}
		}

		/// <summary>
		/// Builds a wall anew after its properties changed (e.g. its bearing depth) and joins it
		/// with the walls it meets, as <see cref="ChangeElement"/> does.
		/// </summary>
		public static void UpdateOneWall(Brivelin.CyAEC.Elements.BaseWall wall, bool onlyThis)
		{
			ChangeElement(wall, onlyThis);
		}

		/// <summary>
		/// Builds an element anew after a tool changed it, with the elements it meets (the
		/// RoofConsEx tools after merging roofs).
		/// </summary>
		public static void ChangeElement(Brivelin.CyAEC.Elements.AECElement element)
		{
			ChangeElement(element, false);
		}

		#endregion

		/// <summary>
		/// The file category of the opening constructions (.afm): the window construction's file
		/// is chosen in it, and a construction from the catalogue is placed by its tool.
		/// </summary>
		private static void InitializeOpeningConstructionCategory()
		{
			FileTypeCategory category = new FileTypeCategory(ResourceHelper.GetString("strOpeningConstructionFileDescription"), CyFileType.CyUnknownType, customOpeningConstructionFileTypeID);
			AddLibraryFolder(category, "Constructions");
			category.DefaultPaths.AddPath(Brivelin.PrilaZo.GlobalConfig.AppDataPath);
			IOManager.IOCategories.Add(category);
			category.CustomCategoryID = (int)AECCategoryType.Construction;
		}

		/// <summary>
		/// The file categories of the roof windows and solar panels (objects of the AEC library):
		/// their pages choose the object in them, and one from the catalogue is placed by its tool.
		/// </summary>
		private static void InitializeRoofElementCategories()
		{
			FileTypeCategory category = new FileTypeCategory(ResourceHelper.GetString("strRoofWindowPlural"), CyFileType.Object, -1);
			AddLibraryFolder(category, "RoofWindows");
			IOManager.IOCategories.Add(category);
			category.CustomCategoryID = (int)AECCategoryType.RoofWindow;
			category = new FileTypeCategory(ResourceHelper.GetString("strSolarPanelPlural"), CyFileType.Object, -1);
			AddLibraryFolder(category, "SolarPanels");
			IOManager.IOCategories.Add(category);
			category.CustomCategoryID = (int)AECCategoryType.RoofPanel;
		}

		/// <summary>
		/// Gives a file category its folder in the AEC library of the catalogue (its first path):
		/// the catalogue lists the category's files there and the category's file chooser opens it.
		/// </summary>
		private static void AddLibraryFolder(FileTypeCategory category, string folder)
		{
			if (Brivelin.PrilaZo.GlobalConfig.AECPaths.Count > 0)
				category.DefaultPaths.AddPath(System.IO.Path.Combine(Brivelin.PrilaZo.GlobalConfig.AECPaths[0].Path, folder), PathFlags.ReadOnly);
		}
	}
}
