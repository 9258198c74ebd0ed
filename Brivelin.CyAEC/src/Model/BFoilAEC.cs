using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A foil of a story: a selectable foil with foil properties whose working plane lies on the
	/// story's level. The story is stored by guid.
	/// </summary>
	[Serializable]
	public class BFoilAEC : BFoil
	{
		#region Attributes

		[NonSerialized]
		private BStory story;
		[NonSerialized]
		private Guid storyGuid;

		#endregion

		#region Constructors

		public BFoilAEC(Document doc, BStory story, string name, WorkingPlane workingPlane)
			: base(doc, name, workingPlane, true, true)
		{
			this.story = story;
		}

		public BFoilAEC(BFoilAEC source)
			: base(source)
		{
			story = source.story;
		}

		protected BFoilAEC(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			storyGuid = (Guid) info.GetValue("Story", typeof(Guid));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The story the foil belongs to.
		/// </summary>
		public BStory Story
		{
			get { return story; }
			set { story = value; }
		}

		public FoilProperties Props
		{
			get { return objectProps.GetTypedObject(typeof(FoilProperties)) as FoilProperties; }
		}

		#endregion

		#region Methods

		public override object CloneUndo()
		{
			return new BFoilAEC(this);
		}

		public override object Clone()
		{
			BFoilAEC clonedObject = new BFoilAEC(this);
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		/// <summary>
		/// Undo and redo swap the foil for its copy and tell the copy which foil it replaces: that
		/// foil hands its objects over to the copy (as BView2D points its view at the copy).
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
			BFoil replaced = eventArgs.Data as BFoil;
			if (eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted && replaced != null)
				replaced.UpdateModified(new BaseObjectEventArgs(replaced, BaseObjectEventDescription.ObjectUndoChanged, this));
		}

		/// <summary>
		/// A wall moved or turned without its openings (also by Undo and Redo, which move and turn
		/// the entry's walls again) takes them along (BaseWall.Move, Rotate); an opening transformed
		/// itself is left to its own transform, so none is moved twice.
		/// </summary>
		public override FoilUpdateResult InitializeTransform(BaseObjectCollList objects, Document.UndoMode undoMode)
		{
			FoilUpdateResult result = base.InitializeTransform(objects, undoMode);
			foreach (IBaseObject obj in objects)
			{
				BaseWall wall = obj as BaseWall;
				if (wall == null || !ReferenceEquals(wall.Foil, this))
					continue;
				wall.carriedOpenings.Clear();
				foreach (BaseOpening opening in wall.Openings)
				{
					if (!objects.Contains(opening) && ReferenceEquals(opening.Foil, this))
					{
						wall.carriedOpenings.Add(opening);
						objectDocument.ViewManRemove(opening, false);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// An opening moved, turned or mirrored without its wall (also by Undo and Redo, and a
		/// pasted or copied one placed by its move) is cut into the wall where it now stands, found
		/// and put on its axis as the window tool does (also one that stays in its wall); a move
		/// adds the step onto the axis to the opening's vector, which its Undo entry holds, so
		/// Undo and Redo replay it; after a turn or mirror the opening keeps the step by the data
		/// its Undo entry holds, and Undo takes it back first (BaseOpening.OnDocumentUndoRedo). A
		/// wall it leaves is shown anew without its gap, and its own wall anew with the gap moved
		/// (once, also when several of its openings moved together). Where no wall takes it, it
		/// stands in none; openings of roofs and ceilings have no wall to find.
		/// </summary>
		public override void FinalizeTransform(BaseObjectCollList objects, BaseObjectEventDescription eventDescription, object eventData, FoilUpdateResult initializeResult)
		{
			BaseObjectCollList rebuilt = new BaseObjectCollList();
			foreach (IBaseObject obj in objects)
			{
				BaseOpening opening = obj as BaseOpening;
				BaseWall wall = opening != null && ReferenceEquals(opening.Foil, this) ? opening.InsertionWall : null;
				if (opening != null && ReferenceEquals(opening.Foil, this) && !objects.Contains(wall) && (wall != null || !(opening is IRoofElement || opening is BaseHole && ((BaseHole)opening).InCeiling)))
				{
					Vector3 origin = opening.Transformation.Matrix.Origin;
					BaseWall target = WallElementTool.FindWall(this, origin);
					if (target != wall)
						opening.InsertInWall(target);
					else if (wall != null)
						opening.MoveOntoAxis(wall);
					Vector3List moves = eventData as Vector3List;
					int index = objects.IndexOf(opening);
					if (moves != null && index < moves.Count)
						moves[index] = moves[index] + (opening.Transformation.Matrix.Origin - origin);
					else if (eventData != null && objectDocument.DocUndoManager.CurrentEntry != null && ReferenceEquals(objectDocument.DocUndoManager.CurrentEntry.Data, eventData))
						opening.axisSteps[eventData] = opening.Transformation.Matrix.Origin - origin;
				}
				if (wall != null && wall.Foil != null && !objects.Contains(wall) && !rebuilt.Contains(wall))
				{
					rebuilt.Add(wall);
					objectDocument.ViewManRemove(wall, false);
					wall.ConstructSolidGeometry();
					objectDocument.ViewManInsert(wall, false);
				}
			}
			foreach (IBaseObject obj in objects)
			{
				BaseWall wall = obj as BaseWall;
				if (wall == null || !ReferenceEquals(wall.Foil, this))
					continue;
				foreach (BaseOpening opening in wall.carriedOpenings)
					objectDocument.ViewManInsert(opening, false);
				wall.carriedOpenings.Clear();
			}
			base.FinalizeTransform(objects, eventDescription, eventData, initializeResult);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Story", story != null ? story.ObjectGuid : Guid.Empty);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			if (story == null)
				story = objectDocument.FindBaseObjectByGuid(storyGuid) as BStory;
		}

		#endregion
	}
}
