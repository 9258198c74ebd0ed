using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Root of the building model of a document: the buildings and the terrain. It lives with its
	/// buildings and stories on the document's AEC foil; references to them are kept as guids in
	/// the file and resolved after loading.
	/// </summary>
	[Serializable]
	public class BEnvironment : BaseObject
	{
		#region Attributes

		private Brivelin.CyAEC.Collections.BuildingList buildings = new Brivelin.CyAEC.Collections.BuildingList();
		private BBuilding currentBuilding;
		private EnvironmentTerrain terrain;

		[NonSerialized]
		private GuidCollList buildingGuids;
		[NonSerialized]
		private Guid currentBuildingGuid;
		[NonSerialized]
		private Guid terrainFoilGuid;
		[NonSerialized]
		private Guid terrainObjectGuid;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates an environment whose terrain elements go on the given foil.
		/// </summary>
		public BEnvironment(Document doc, BFoil terrainFoil)
			: base(doc)
		{
			terrain = new EnvironmentTerrain(terrainFoil);
		}

		public BEnvironment(BEnvironment source)
			: base(source)
		{
			buildings = new Brivelin.CyAEC.Collections.BuildingList(source.buildings);
			currentBuilding = source.currentBuilding;
			terrain = source.terrain;
		}

		protected BEnvironment(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			buildingGuids = (GuidCollList) info.GetValue("Buildings", typeof(GuidCollList));
			currentBuildingGuid = (Guid) info.GetValue("CurrentBuilding", typeof(Guid));
			terrainFoilGuid = (Guid) info.GetValue("TerrainFoil", typeof(Guid));
			terrainObjectGuid = (Guid) info.GetValue("TerrainObject", typeof(Guid));
			terrain = new EnvironmentTerrain(null);
			terrain.TopLevel = info.GetDouble("TerrainTopLevel");
		}

		#endregion

		#region Properties

		/// <summary>
		/// The buildings in the order they were added.
		/// </summary>
		public Brivelin.CyAEC.Collections.BuildingList Buildings
		{
			get { return buildings; }
		}

		/// <summary>
		/// The building the user works in; the first one when none was chosen.
		/// </summary>
		public BBuilding CurrentBuilding
		{
			get
			{
				if (currentBuilding == null && buildings.Count > 0)
					currentBuilding = buildings[0];
				return currentBuilding;
			}
			set
			{
				currentBuilding = value;
			}
		}

		/// <summary>
		/// The terrain of the environment with its foil.
		/// </summary>
		public EnvironmentTerrain Terrain
		{
			get { return terrain; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a building (once) and makes it current. A building removed before comes back at
		/// its former index (ReInsertIndex); any other is appended.
		/// </summary>
		public void AddBuilding(BBuilding building)
		{
			if (building == null)
				throw new BaseArgumentNullException("building");
			if (!buildings.Contains(building))
				buildings.Insert(building.ReInsertIndex >= 0 && building.ReInsertIndex <= buildings.Count ? building.ReInsertIndex : buildings.Count, building);
			building.ReInsertIndex = -1;
			building.Parent = this;
			currentBuilding = building;
		}

		/// <summary>
		/// Takes a building out of the environment and remembers its index for a later
		/// AddBuilding; another one becomes current.
		/// </summary>
		public void RemoveBuilding(BBuilding building)
		{
			if (building == null)
				return;
			building.ReInsertIndex = buildings.IndexOf(building);
			buildings.Remove(building);
			if (ReferenceEquals(currentBuilding, building))
				currentBuilding = buildings.Count > 0 ? buildings[buildings.Count - 1] : null;
		}

		/// <summary>
		/// Takes a building out of the environment and removes it, its stories and their foils
		/// with all objects from the document. The last building stays.
		/// </summary>
		public void RemoveBuilding(BBuilding building, Document.UndoMode undoMode)
		{
			if (building == null || !buildings.Contains(building) || buildings.Count < 2)
				return;

			// The removal is one undo step of its own unless the caller opened one.
			Brivelin.CyCore.UndoRedo.UndoManager undo = objectDocument.DocUndoManager;
			bool ownEntry = undoMode != Document.UndoMode.None && undo.CurrentEntry == null
				&& undo.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Deleted, building.GetTypeName(TypeNameCase.NominativeSingular));
			RemoveBuilding(building);
			// The entry holds the building alone: its stories and their foils with their objects
			// leave with it and come back with it (BBuilding.FinalizeRemove, InitializeInsert).
			objectDocument.Remove(building, undoMode);
			if (ownEntry)
				undo.CloseEntry();
		}

		/// <summary>
		/// Collects the objects of the given type (that type itself, not the types derived from
		/// it, as the timber list collects plain and extended roofs apart) in the scope around
		/// the context object (a building, a story or a foil).
		/// </summary>
		public BaseObjectCollList GetObjects(ObjectSearchScope scope, BaseObject context, Type type)
		{
			List<BFoil> foils = new List<BFoil>();
			switch (scope)
			{
				case ObjectSearchScope.Document:
					foreach (IBaseObject obj in objectDocument.DocumentGroup.BaseObjectList)
					{
						BFoil foil = obj as BFoil;
						if (foil != null)
							foils.Add(foil);
					}
					break;
				case ObjectSearchScope.CurrentBuildingSingle:
				case ObjectSearchScope.Children:
					AddFoils(foils, context);
					break;
				case ObjectSearchScope.CurrentViewSameLevel:
					// Every story foil on the level of the context foil.
					BFoil levelFoil = context as BFoil;
					if (levelFoil == null)
						break;
					foreach (BBuilding building in buildings)
						foreach (BStory story in building.Stories)
							foreach (IBaseObject obj in story.Foils.BaseObjectList)
							{
								BFoil foil = obj as BFoil;
								if (foil != null && Brivelin.CyMath.Util.NearZero(foil.WorkingPlane.PlanePoint.z - levelFoil.WorkingPlane.PlanePoint.z))
									foils.Add(foil);
							}
					if (!foils.Contains(levelFoil))
						foils.Add(levelFoil);
					break;
			}

			BaseObjectCollList result = new BaseObjectCollList();
			foreach (BFoil foil in foils)
			{
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					if (type == null || obj.GetType() == type)
						result.Add(obj);
				}
			}
			return result;
		}

		private void AddFoils(List<BFoil> foils, BaseObject context)
		{
			BBuilding building = context as BBuilding;
			if (building != null)
			{
				foreach (BStory story in building.Stories)
					AddFoils(foils, story);
				return;
			}
			BStory aStory = context as BStory;
			if (aStory != null)
			{
				foreach (IBaseObject obj in aStory.Foils.BaseObjectList)
				{
					BFoil foil = obj as BFoil;
					if (foil != null && !foils.Contains(foil))
						foils.Add(foil);
				}
				return;
			}
			BFoil contextFoil = context as BFoil;
			if (contextFoil != null && !foils.Contains(contextFoil))
				foils.Add(contextFoil);
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override bool IsMutableBy(Modifications modification)
		{
			return false;
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		public override object CloneUndo()
		{
			return new BEnvironment(this);
		}

		public override object Clone()
		{
			BEnvironment clonedObject = new BEnvironment(this);
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			GuidCollList guids = new GuidCollList();
			foreach (BBuilding building in buildings)
				guids.Add(building.ObjectGuid);
			info.AddValue("Buildings", guids);
			info.AddValue("CurrentBuilding", currentBuilding != null ? currentBuilding.ObjectGuid : Guid.Empty);
			info.AddValue("TerrainFoil", terrain.Foil != null ? terrain.Foil.ObjectGuid : Guid.Empty);
			info.AddValue("TerrainObject", terrain.TerrainObject != null ? terrain.TerrainObject.ObjectGuid : Guid.Empty);
			info.AddValue("TerrainTopLevel", terrain.TopLevel);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			buildings = new Brivelin.CyAEC.Collections.BuildingList();
			if (buildingGuids != null)
			{
				foreach (Guid guid in buildingGuids)
				{
					BBuilding building = objectDocument.FindBaseObjectByGuid(guid) as BBuilding;
					if (building != null)
					{
						buildings.Add(building);
						building.Parent = this;
					}
				}
			}
			currentBuilding = objectDocument.FindBaseObjectByGuid(currentBuildingGuid) as BBuilding;
			terrain.Foil = objectDocument.FindBaseObjectByGuid(terrainFoilGuid) as BFoil;
			terrain.TerrainObject = objectDocument.FindBaseObjectByGuid(terrainObjectGuid) as Brivelin.CyAEC.Elements.AECElement;
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strEnvironmentSingular");
		}

		#endregion
	}

	/// <summary>
	/// Where BEnvironment.GetObjects looks for objects.
	/// </summary>
	public enum ObjectSearchScope
	{
		/// <summary>The foils of the context building or story, or the context foil.</summary>
		Children,
		/// <summary>The foils of the context story alone.</summary>
		CurrentBuildingSingle,
		/// <summary>Every story foil on the level of the context foil.</summary>
		CurrentViewSameLevel,
		/// <summary>Every foil of the document.</summary>
		Document
	}
}
