using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A building of the environment: its stories from the lowest to the highest, and its
	/// apartments. Stories are document objects referenced by guid in the file; apartments are
	/// stored with the building.
	/// </summary>
	[Serializable]
	public class BBuilding : AECModelNode
	{
		#region Attributes

		private Brivelin.CyAEC.Collections.StoryList stories = new Brivelin.CyAEC.Collections.StoryList();
		private BStory currentStory;
		private List<BApartment> apartments = new List<BApartment>();
		private BApartment currentApartment;
		[NonSerialized]
		private BaseObject parent;
		[NonSerialized]
		private int reInsertIndex = -1;

		[NonSerialized]
		private GuidCollList storyGuids;
		[NonSerialized]
		private Guid currentStoryGuid;
		[NonSerialized]
		private BApartment[] apartmentArray;
		[NonSerialized]
		private int currentApartmentIndex;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a building named after its number in the environment. It is added to the
		/// environment with BEnvironment.AddBuilding.
		/// </summary>
		public BBuilding(Document doc, BEnvironment env)
			: base(doc)
		{
			parent = env;
			BuildingProperties props = new BuildingProperties();
			int number = env != null ? env.Buildings.Count + 1 : 1;
			props.ObjectName = String.Format("{0} {1}", ResourceHelper.GetString("strDefaultBuildingName"), number);
			objectProps.Add(props);
		}

		public BBuilding(BBuilding source)
			: base(source)
		{
			stories = new Brivelin.CyAEC.Collections.StoryList(source.stories);
			currentStory = source.currentStory;
			apartments = new List<BApartment>(source.apartments);
			currentApartment = source.currentApartment;
			parent = source.parent;
			// An undo copy comes back where its building stands now.
			reInsertIndex = parent is BEnvironment ? ((BEnvironment) parent).Buildings.IndexOf(source) : -1;
		}

		protected BBuilding(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			storyGuids = (GuidCollList) info.GetValue("Stories", typeof(GuidCollList));
			currentStoryGuid = (Guid) info.GetValue("CurrentStory", typeof(Guid));
			// The apartments are complete only once the whole file chunk is read (OnDeserialization).
			apartmentArray = (BApartment[]) info.GetValue("Apartments", typeof(BApartment[]));
			currentApartmentIndex = info.GetInt32("CurrentApartment");
		}

		#endregion

		#region Properties

		public BuildingProperties Props
		{
			get { return objectProps.GetTypedObject(typeof(BuildingProperties)) as BuildingProperties; }
		}

		/// <summary>
		/// The environment holding the building.
		/// </summary>
		public BaseObject Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		/// <summary>
		/// The stories, ordered from the lowest to the highest.
		/// </summary>
		public Brivelin.CyAEC.Collections.StoryList Stories
		{
			get { return stories; }
		}

		/// <summary>
		/// Index in the environment's building list at which the building was removed (for an undo
		/// copy: where its building stood), so that undo puts it back there; -1 when it is in the
		/// environment.
		/// </summary>
		public int ReInsertIndex
		{
			get { return reInsertIndex; }
			set { reInsertIndex = value; }
		}

		/// <summary>
		/// The story the user works in; the lowest one when none was chosen.
		/// </summary>
		public BStory CurrentStory
		{
			get
			{
				if (currentStory == null && stories.Count > 0)
					currentStory = stories[0];
				return currentStory;
			}
			set
			{
				currentStory = value;
			}
		}

		public List<BApartment> Apartments
		{
			get { return apartments; }
		}

		public BApartment CurrentApartment
		{
			get { return currentApartment; }
			set { currentApartment = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a story and makes it current. A story removed before comes back at its former
		/// index (ReInsertIndex); any other goes where its level puts it.
		/// </summary>
		public void AddStory(BStory story)
		{
			if (story == null)
				throw new BaseArgumentNullException("story");
			if (!stories.Contains(story))
			{
				int index = story.ReInsertIndex;
				if (index < 0 || index > stories.Count)
				{
					index = 0;
					while (index < stories.Count && stories[index].Level <= story.Level)
						index++;
				}
				stories.Insert(index, story);
			}
			story.ReInsertIndex = -1;
			story.Parent = this;
			currentStory = story;
		}

		/// <summary>
		/// Creates a story from the transfer properties, above or below the story they were made
		/// from, with a plan foil on its level; inserts both into the document and makes the
		/// story current.
		/// </summary>
		public BStory AddStory(StoryTransferProperties transferProps)
		{
			if (transferProps == null)
				throw new BaseArgumentNullException("transferProps");

			StoryProperties props = transferProps.StoryProps;
			BStory story = new BStory(objectDocument, this, props, props.Level, true);
			// The story joins the building before its insertion is reported, so that the project
			// tree, rebuilt on that report, lists it.
			int index = transferProps.BaseStory != null ? stories.IndexOf(transferProps.BaseStory) : -1;
			if (index >= 0)
				story.ReInsertIndex = transferProps.Above ? index + 1 : index;
			AddStory(story);

			// The new story is one undo step of its own unless the caller opened one.
			if (objectDocument.DocUndoManager.CurrentEntry == null)
				objectDocument.Insert(story, this.Foil);
			else
				objectDocument.Insert(story, this.Foil, Document.UndoMode.CreateItem);
			foreach (BStory other in stories)
			{
				foreach (BFoil foil in other.Foils.BaseObjectList)
				{
					for (int i = 0; i < foil.BaseObjectList.Count; i++)
					{
						Brivelin.CyAEC.Elements.AECElement element = foil.BaseObjectList[i] as Brivelin.CyAEC.Elements.AECElement;
						if (element != null)
							element.AfterNewStoryInserted(story);
					}
				}
			}
			return story;
		}

		/// <summary>
		/// Takes a story out of the building and remembers its index for a later AddStory (not
		/// for the top story).
		/// </summary>
		/// <param name="story">The story.</param>
		/// <param name="modelOnly">True: its foils stay in the document (undo does the rest);
		/// false: its foils with their objects leave the document with the story's own removal
		/// from it, in that removal's undo entry (BStory.FinalizeRemove).</param>
		public void RemoveStory(BStory story, bool modelOnly)
		{
			RemoveStory(story, modelOnly, true);
		}

		/// <param name="selectOther">Another story becomes current when the removed one was;
		/// otherwise the first story is current until one is chosen.</param>
		public void RemoveStory(BStory story, bool modelOnly, bool selectOther)
		{
			if (story == null)
				return;
			int index = stories.IndexOf(story);
			if (index < 0)
				return;

			stories.RemoveAt(index);
			// The top story keeps no index and goes back where its level puts it: the stories
			// taken out above it before may come back first (the redo of the wizard's plan puts its
			// stories back in the order undo took them out, the highest first), and its index put
			// it above them.
			story.ReInsertIndex = index < stories.Count ? index : -1;

			// The foils go with the story's own removal from the document, so that its entry
			// records them: the project tree removes the story right after, in an entry that no
			// caller can open before.
			if (!modelOnly)
				story.FoilsLeaveWithStory = true;

			// A building left without stories (e.g. undo of its first story) keeps the removed
			// story as current, so that the views keep a foil until it comes back.
			if (ReferenceEquals(currentStory, story) && stories.Count > 0)
				currentStory = selectOther ? stories[Math.Min(index, stories.Count - 1)] : null;
		}

		/// <summary>
		/// Appends an apartment made from the properties.
		/// </summary>
		public BApartment AddApartment(ApartmentProperties props)
		{
			if (props == null)
				throw new BaseArgumentNullException("props");
			BApartment apartment = new BApartment(objectDocument, this, props);
			apartments.Add(apartment);
			// The apartments are written with their building: the document has changed.
			if (objectDocument != null)
				objectDocument.IsModified = true;
			return apartment;
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		/// <summary>
		/// A building taken out of the document and its environment with its stories still in it
		/// (undo of its copy and BEnvironment.RemoveBuilding, whose entries hold the building alone)
		/// takes its stories and their foils out with it; the building keeps them for its return
		/// (InitializeInsert).
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			BEnvironment env = parent as BEnvironment;
			if (env == null || env.Buildings.Contains(this))
				return;
			foreach (BStory story in stories)
			{
				foreach (IBaseObject storyFoil in story.Foils.BaseObjectList)
					objectDocument.Remove((BFoil)storyFoil, Document.UndoMode.None);
				objectDocument.Remove(story, Document.UndoMode.None);
			}
		}

		/// <summary>
		/// A building coming back into the document brings the stories and foils it was taken out
		/// with, before it is reported back; its stories are its own again (an undo copy of the
		/// building lists the stories of the one it replaces).
		/// </summary>
		public override void InitializeInsert(bool sendEvents)
		{
			base.InitializeInsert(sendEvents);
			foreach (BStory story in stories)
			{
				story.Parent = this;
				BFoil modelFoil = story.Foil == null ? objectDocument.FindBaseObjectByGuid(story.FoilGuid) as BFoil : null;
				if (modelFoil == null)
					continue;
				objectDocument.Insert(story, modelFoil, Document.UndoMode.None);
				foreach (IBaseObject storyFoil in story.Foils.BaseObjectList)
					objectDocument.Insert((BFoil)storyFoil, null, Document.UndoMode.None);
			}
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
			return new BBuilding(this);
		}

		public override object Clone()
		{
			BBuilding clonedObject = new BBuilding(this);
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			GuidCollList guids = new GuidCollList();
			foreach (BStory story in stories)
				guids.Add(story.ObjectGuid);
			info.AddValue("Stories", guids);
			info.AddValue("CurrentStory", currentStory != null ? currentStory.ObjectGuid : Guid.Empty);
			info.AddValue("Apartments", apartments.ToArray());
			info.AddValue("CurrentApartment", currentApartment != null ? apartments.IndexOf(currentApartment) : -1);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			stories = new Brivelin.CyAEC.Collections.StoryList();
			if (storyGuids != null)
			{
				foreach (Guid guid in storyGuids)
				{
					BStory story = objectDocument.FindBaseObjectByGuid(guid) as BStory;
					if (story != null)
					{
						stories.Add(story);
						story.Parent = this;
					}
				}
			}
			currentStory = objectDocument.FindBaseObjectByGuid(currentStoryGuid) as BStory;
			foreach (BApartment apartment in apartments)
			{
				apartment.Document = objectDocument;
				apartment.Parent = this;
				apartment.OnReconstructReferences();
			}
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			if (apartmentArray != null)
			{
				apartments = new List<BApartment>(apartmentArray);
				currentApartment = currentApartmentIndex >= 0 && currentApartmentIndex < apartments.Count ? apartments[currentApartmentIndex] : null;
				apartmentArray = null;
			}
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strBuildingPlural");
				default:
					return ResourceHelper.GetString("strBuildingSingular");
			}
		}

		public override string ToString()
		{
			return Props != null ? Props.ObjectName : base.ToString();
		}

		#endregion

		/// <summary>
		/// The texts of the building's stories that hang on an element (child texts): they are
		/// copied with their element, not on their own.
		/// </summary>
		/// <param name="foil">The foil the copy starts from.</param>
		/// <param name="transferProps">How the stories are copied.</param>
		public BaseObjectCollList CollectOneWayReferences(BFoil foil, StoryTransferProperties transferProps)
		{
			BaseObjectCollList references = new BaseObjectCollList();
			foreach (BStory story in stories)
			{
				foreach (BFoil storyFoil in story.Foils.BaseObjectList)
				{
					foreach (IBaseObject obj in storyFoil.BaseObjectList)
					{
						if (obj is BChildText)
							references.Add((BaseObject)obj);
					}
				}
			}
			return references;
		}

		/// <summary>
		/// Puts a copy of an object on the new foil, with copies of the child texts that hang on
		/// it; the old and the new guid of each copy are added to the lists, by which an opening's
		/// copy is put into the copy of its wall (copied before it).
		/// </summary>
		public void CopyObjectToNewFoil(BaseObject obj, StoryTransferProperties transferProps, BFoil newFoil, BaseObjectCollList oneWayReferences, GuidCollList oldGuids, GuidCollList newGuids)
		{
			if (obj == null)
				throw new BaseArgumentNullException("obj");
			if (obj is BChildText)
				return;
			// The root of an element tree (a roof) is copied with its tree and put on the new
			// story.
			Brivelin.CyAEC.Elements.AECElement root = obj as Brivelin.CyAEC.Elements.AECElement;
			BaseObject copy = root != null && root.IsRootOfTree ? root.CloneWithChildren(null, true, null) : (BaseObject)obj.Clone();
			oldGuids.Add(obj.ObjectGuid);
			newGuids.Add(copy.ObjectGuid);
			newFoil.AddBaseObject(copy);
			Brivelin.CyAEC.Elements.BaseOpening opening = copy as Brivelin.CyAEC.Elements.BaseOpening;
			int wallIndex = opening != null && opening.InsertionWall != null ? oldGuids.IndexOf(opening.InsertionWall.ObjectGuid) : -1;
			if (wallIndex >= 0)
				foreach (IBaseObject member in newFoil.BaseObjectList)
					if (member.ObjectGuid == newGuids[wallIndex])
						((Brivelin.CyAEC.Elements.BaseWall)member).AddChildElement(opening, false);
			if (root != null && root.IsRootOfTree)
			{
				foreach (Brivelin.CyAEC.Elements.AECElement member in ((Brivelin.CyAEC.Elements.AECElement)copy).FindChildren(null, true))
					newFoil.AddBaseObject(member);
				Brivelin.CyAEC.Elements.Roof.AECRoofElement roof = copy as Brivelin.CyAEC.Elements.Roof.AECRoofElement;
				BFoilAEC foilAEC = newFoil as BFoilAEC;
				if (roof != null && foilAEC != null && foilAEC.Story != null)
					foilAEC.Story.AddRoof(roof);
			}
			if (oneWayReferences == null)
				return;
			foreach (IBaseObject reference in oneWayReferences)
			{
				BChildText text = reference as BChildText;
				if (text == null || !ReferenceEquals(text.Parent, obj))
					continue;
				BChildText textCopy = new BChildText(text, copy);
				oldGuids.Add(text.ObjectGuid);
				newGuids.Add(textCopy.ObjectGuid);
				newFoil.AddBaseObject(textCopy);
			}
		}

		#region Quantities

		/// <summary>
		/// The floor areas of all stories, each at its level. The options are not used.
		/// </summary>
		public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] options)
		{
			Brivelin.CyMath.Collections.Poly3ExList polys = new Brivelin.CyMath.Collections.Poly3ExList();
			foreach (BStory story in Stories)
			{
				Brivelin.CyCore.Quantities.AreaResult result = story.GetAreaResult(options);
				if (result != null)
					polys.AddRange(result.Polygons);
			}
			return Brivelin.CyCore.Quantities.FormulaCreator.CreateAreaResult(polys);
		}

		/// <summary>
		/// The sum of the stories' volumes.
		/// </summary>
		public double GetVolume(params object[] options)
		{
			double volume = 0.0;
			foreach (BStory story in Stories)
				volume += story.GetVolume(options);
			return volume;
		}

		/// <summary>
		/// From the level of the lowest story to the top of the highest.
		/// </summary>
		public double GetHeight()
		{
			if (Stories.Count == 0)
				return 0.0;
			double bottom = double.MaxValue, top = double.MinValue;
			foreach (BStory story in Stories)
			{
				bottom = Math.Min(bottom, story.Level);
				top = Math.Max(top, story.Level + story.Height);
			}
			return top - bottom;
		}

		#endregion
	}
}
