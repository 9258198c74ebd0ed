using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A story of a building: its level and height (StoryProperties) and the foils drawn on it.
	/// The foils are document foils; the story keeps them in its Foils group without owning them
	/// and stores their guids in the file.
	/// </summary>
	[Serializable]
	public class BStory : AECModelNode, Brivelin.CyCore.Quantities.IAreaProvider, Brivelin.CyCore.Quantities.IVolumeProvider
	{
		#region Attributes

		[NonSerialized]
		private BGroup foils;
		[NonSerialized]
		private BFoil currentFoil;
		[NonSerialized]
		private BaseObject parent;
		[NonSerialized]
		private int reInsertIndex = -1;
		[NonSerialized]
		private bool foilsLeaveWithStory;

		[NonSerialized]
		private GuidCollList foilGuids;
		[NonSerialized]
		private Guid currentFoilGuid;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a story of the building on the given level.
		/// </summary>
		/// <param name="doc">The document.</param>
		/// <param name="building">The building; the story joins it with BBuilding.AddStory.</param>
		/// <param name="props">Name and height; a copy is kept.</param>
		/// <param name="level">The level of the story's floor.</param>
		/// <param name="createFoil">True to give the story a plan foil on its level, added to the document.</param>
		public BStory(Document doc, BBuilding building, StoryProperties props, double level, bool createFoil)
			: base(doc)
		{
			parent = building;
			foils = new BGroup(doc);
			StoryProperties storyProps = props != null ? (StoryProperties) props.Clone() : new StoryProperties();
			storyProps.Level = level;
			storyProps.Parent = building;
			objectProps.Add(storyProps);

			if (createFoil)
			{
				WorkingPlane workingPlane = new WorkingPlane("");
				workingPlane.PlanePoint.z = level;
				BFoilAEC foil = new BFoilAEC(doc, this, ResourceHelper.GetString("strFoilPlanView"), workingPlane);
				doc.AddFoil(foil, true);
				AddFoil(foil);
			}
		}

		public BStory(BStory source)
			: base(source)
		{
			foils = new BGroup(source.objectDocument);
			foils.BaseObjectList.AddRange(source.foils.BaseObjectList);
			currentFoil = source.currentFoil;
			parent = source.parent;
			reInsertIndex = source.reInsertIndex;
		}

		protected BStory(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foilGuids = (GuidCollList) info.GetValue("Foils", typeof(GuidCollList));
			currentFoilGuid = (Guid) info.GetValue("CurrentFoil", typeof(Guid));
			reInsertIndex = -1;
		}

		#endregion

		#region Properties

		public StoryProperties Props
		{
			get { return objectProps.GetTypedObject(typeof(StoryProperties)) as StoryProperties; }
		}

		/// <summary>
		/// The building holding the story.
		/// </summary>
		public BaseObject Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public BBuilding Building
		{
			get { return parent as BBuilding; }
		}

		/// <summary>
		/// The level of the story's floor.
		/// </summary>
		public override double Level
		{
			get { return Props.Level; }
			set { Props.Level = value; }
		}

		public double Height
		{
			get { return Props.Height; }
			set { Props.Height = value; }
		}

		/// <summary>
		/// The foils of the story; the group only lists them.
		/// </summary>
		public BGroup Foils
		{
			get { return foils; }
		}

		/// <summary>
		/// The foil the user draws on in this story; the first one when none was chosen.
		/// </summary>
		public BFoil CurrentFoil
		{
			get
			{
				if (currentFoil == null && foils.BaseObjectList.Count > 0)
					currentFoil = foils.BaseObjectList[0] as BFoil;
				return currentFoil;
			}
			set
			{
				currentFoil = value;
			}
		}

		/// <summary>
		/// Index in the building's story list at which the story was removed, so that undo puts
		/// it back there; -1 when it is in a building or was its top story.
		/// </summary>
		public int ReInsertIndex
		{
			get { return reInsertIndex; }
			set { reInsertIndex = value; }
		}

		/// <summary>
		/// Set when the story left its building with its foils (BBuilding.RemoveStory, not model
		/// only): its next removal from the document takes them out too.
		/// </summary>
		internal bool FoilsLeaveWithStory
		{
			set { foilsLeaveWithStory = value; }
		}

		/// <summary>
		/// The rooms drawn on the foils of the story.
		/// </summary>
		public List<BRoom> Rooms
		{
			get
			{
				List<BRoom> rooms = new List<BRoom>();
				foreach (IBaseObject foil in foils.BaseObjectList)
				{
					foreach (IBaseObject obj in ((BFoil) foil).BaseObjectList)
					{
						BRoom room = obj as BRoom;
						if (room != null)
							rooms.Add(room);
					}
				}
				return rooms;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a foil to the story and makes it current.
		/// </summary>
		public void AddFoil(BFoil foil)
		{
			if (foil == null)
				throw new BaseArgumentNullException("foil");
			if (!foils.BaseObjectList.Contains(foil))
				foils.BaseObjectList.Add(foil);
			BFoilAEC aecFoil = foil as BFoilAEC;
			if (aecFoil != null)
				aecFoil.Story = this;
			currentFoil = foil;
		}

		/// <summary>
		/// Takes a foil out of the story.
		/// </summary>
		/// <param name="foil">The foil.</param>
		/// <param name="modelOnly">True: only the story forgets the foil; false: the objects on the
		/// foil are removed from the document too.</param>
		public void RemoveFoil(BFoil foil, bool modelOnly)
		{
			RemoveFoil(foil, modelOnly, Document.UndoMode.CreateItem);
		}

		public void RemoveFoil(BFoil foil, bool modelOnly, Document.UndoMode undoMode)
		{
			if (foil == null || !foils.BaseObjectList.Contains(foil))
				return;
			foils.BaseObjectList.Remove(foil);

			if (!modelOnly && foil.BaseObjectList.Count > 0)
				objectDocument.Remove(new BaseObjectCollList(foil.BaseObjectList), undoMode);

			if (ReferenceEquals(currentFoil, foil))
				currentFoil = foils.BaseObjectList.Count > 0 ? foils.BaseObjectList[0] as BFoil : null;
		}

		/// <summary>
		/// A story removed from the document after it left its building with its foils takes
		/// them out, each with its objects in it, and records them in the entry of its removal
		/// after itself: undo puts the foils back before the story and so before the project tree
		/// makes its foil active; redo takes them out again. The story keeps listing them.
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (!foilsLeaveWithStory)
				return;
			foilsLeaveWithStory = false;
			foreach (IBaseObject storyFoil in foils.BaseObjectList)
				objectDocument.Remove((BFoil)storyFoil, Document.UndoMode.CreateItem);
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
			return new BStory(this);
		}

		public override object Clone()
		{
			BStory clonedObject = new BStory(this);
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			GuidCollList guids = new GuidCollList();
			foreach (IBaseObject foil in foils.BaseObjectList)
				guids.Add(foil.ObjectGuid);
			info.AddValue("Foils", guids);
			info.AddValue("CurrentFoil", currentFoil != null ? currentFoil.ObjectGuid : Guid.Empty);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			foils = new BGroup(objectDocument);
			if (foilGuids != null)
			{
				foreach (Guid guid in foilGuids)
				{
					BFoil foil = objectDocument.FindBaseObjectByGuid(guid) as BFoil;
					if (foil != null)
						AddFoil(foil);
				}
			}
			currentFoil = objectDocument.FindBaseObjectByGuid(currentFoilGuid) as BFoil;
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strStoryPlural");
				default:
					return ResourceHelper.GetString("strStorySingular");
			}
		}

		public override string ToString()
		{
			return Props != null ? Props.ObjectName : base.ToString();
		}

		#endregion

		/// <summary>
		/// The story's top at a point (Global), or the underside of the lowest ceiling of the
		/// story over the point (Surface; the story's top where none is).
		/// </summary>
		/// <param name="position">The point in the plan.</param>
		/// <param name="levelType">Which level.</param>
		/// <param name="relative">True to measure from the story's level, false for the height
		/// above zero.</param>
		public double LevelAtPos(Vector2 position, StoryLevelType levelType, bool relative)
		{
			double level = Level + Height;
			if (levelType == StoryLevelType.Surface)
			{
				foreach (IBaseObject foil in foils.BaseObjectList)
				{
					BGroup group = foil as BGroup;
					if (group == null)
						continue;
					foreach (IBaseObject obj in group.BaseObjectList)
					{
						BaseCeiling ceiling = obj as BaseCeiling;
						if (ceiling != null && ceiling.Contour != null && ceiling.Contour.IsPointInside(position) && ceiling.BottomLevel < level)
							level = ceiling.BottomLevel;
					}
				}
			}
			return relative ? level - Level : level;
		}

		/// <summary>
		/// The outlines of the story's walls, as its floor area is measured.
		/// </summary>
		public Poly2List GetOutlineContours()
		{
			return GetFloorOutlines();
		}

		/// <summary>
		/// Takes a wall drawn on one of the story's foils into the story (a document read or
		/// started by the wizard): its body is built anew with the height its caller gave it, and
		/// it joins the walls whose layouts are cut next.
		/// </summary>
		/// <param name="wall">The wall, already joined with the walls it meets.</param>
		/// <param name="changedWalls">The walls whose layouts are cut next, or null.</param>
		public void AddNewWall(BaseWall wall, BaseObjectCollList changedWalls)
		{
			if (wall == null)
				throw new BaseArgumentNullException("wall");
			wall.ConstructSolidGeometry();
			if (changedWalls != null && !changedWalls.Contains(wall))
				changedWalls.Add(wall);
		}

		#region Quantities

		/// <summary>
		/// The story's floor area at its level: the plan outlines of the walls on its foils joined,
		/// with the area they enclose. The options are not used.
		/// </summary>
		public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] options)
		{
			Brivelin.CyMath.Collections.Poly3ExList polys = new Brivelin.CyMath.Collections.Poly3ExList();
			foreach (Brivelin.CyMath.Geo2D.Poly2 outline in GetFloorOutlines())
				polys.Add(new Brivelin.CyMath.Geo3D.Poly3Ex(new Brivelin.CyMath.Geo3D.Poly3(outline, Level)));
			return Brivelin.CyCore.Quantities.FormulaCreator.CreateAreaResult(polys);
		}

		public double GetArea(params object[] options)
		{
			double area = 0.0;
			foreach (Brivelin.CyMath.Geo2D.Poly2 outline in GetFloorOutlines())
				area += Math.Abs(outline.Area);
			return area;
		}

		/// <summary>
		/// The story's space: its floor area raised by the story height; null for a story without
		/// walls.
		/// </summary>
		public Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(params object[] options)
		{
			Brivelin.CyMath.Collections.Poly2List outlines = GetFloorOutlines();
			if (outlines.Count == 0)
				return null;
			Brivelin.CySolid.Solid solid = new Brivelin.CySolid.Solid();
			solid.PolyBoxWithHoles(outlines, Level, Height);
			return Brivelin.CyCore.Quantities.FormulaCreator.CreateVolumeResult(solid);
		}

		/// <summary>
		/// Floor area times story height.
		/// </summary>
		public double GetVolume(params object[] options)
		{
			return GetArea(options) * Height;
		}

		/// <summary>
		/// The outer outlines (clockwise) of the walls on the story's foils, with the rooms and
		/// courtyards they enclose: the walls united, their holes (the rooms) and the outlines
		/// standing inside another one left out.
		/// </summary>
		private Brivelin.CyMath.Collections.Poly2List GetFloorOutlines()
		{
			Brivelin.CyMath.Collections.Poly2List walls = new Brivelin.CyMath.Collections.Poly2List();
			foreach (BaseObject foilObject in Foils.BaseObjectList)
			{
				BFoil foil = foilObject as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					Brivelin.CyAEC.Elements.BaseWall wall = obj as Brivelin.CyAEC.Elements.BaseWall;
					if (wall == null || wall.TopViewEdges == null || wall.TopViewEdges.PointCount < 3 || Util.NearZero(wall.TopViewEdges.Area))
						continue;
					walls.Add(wall.TopViewEdges);
				}
			}

			Brivelin.CyMath.Collections.Poly2List united = Brivelin.CyMath.Geo2D.Poly2Clipper.UnifyPolygons(walls);
			Brivelin.CyMath.Collections.Poly2List outlines = new Brivelin.CyMath.Collections.Poly2List();
			foreach (Brivelin.CyMath.Geo2D.Poly2 loop in united)
			{
				if (loop.Winding == Util.WindingRule.Clockwise)
					continue;
				bool inner = false;
				foreach (Brivelin.CyMath.Geo2D.Poly2 other in united)
					if (other != loop && other.Winding != Util.WindingRule.Clockwise && Math.Abs(other.Area) > Math.Abs(loop.Area) && other.IsPointInside(loop[0]))
						inner = true;
				if (!inner && !Util.NearZero(loop.Area))
					outlines.Add(ClockwiseOutline(loop));
			}
			return outlines;
		}

		private static Brivelin.CyMath.Geo2D.Poly2 ClockwiseOutline(Brivelin.CyMath.Geo2D.Poly2 poly)
		{
			if (poly.Winding == Util.WindingRule.Clockwise)
				return new Brivelin.CyMath.Geo2D.Poly2(poly);
			Brivelin.CyMath.Collections.Vector2List reversed = new Brivelin.CyMath.Collections.Vector2List();
			for (int i = poly.PointCount - 1; i >= 0; i--)
				reversed.Add(new Vector2(poly[i]));
			return new Brivelin.CyMath.Geo2D.Poly2(reversed, true);
		}

		#endregion

		/// <summary>
		/// Builds the ceilings on the story's foils anew, e.g. after walls were put on the story
		/// all at once (an import), and shows them anew.
		/// </summary>
		public void UpdateCeiling()
		{
			foreach (BaseObject foilObject in Foils.BaseObjectList)
			{
				BFoil foil = foilObject as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					Brivelin.CyAEC.Elements.BaseCeiling ceiling = obj as Brivelin.CyAEC.Elements.BaseCeiling;
					if (ceiling != null)
						ceiling.Rebuild(true);
				}
			}
		}

		/// <summary>
		/// The roof is put on the story: its heights are measured from the story's level.
		/// </summary>
		public void AddRoof(Brivelin.CyAEC.Elements.Roof.AECRoofElement roof)
		{
			if (roof == null)
				throw new BaseArgumentNullException("roof");
			roof.ParentStory = this;
		}
	}
}
