/*
 * A foil groups the base objects of a document that share one working plane, keeps their links
 * back to it, and runs every batch change to them through paired Initialize and Finalize calls.
 * Each Initialize method switches off all view managers, usually records the objects on this foil
 * in the open undo entry, and takes them out of the views; the matching Finalize method raises
 * change events, puts the objects back and switches the views on again only when the
 * FoilUpdateResult from Initialize asks for it. InitializeUpdate and FinalizeUpdate share a stack
 * of flags, so their calls must nest like brackets. Foil properties, when present, mirror the
 * foil's name and the z of its working plane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Base class for all foils.  A foil groups the objects of a document that lie on a 
	/// common working plane and coordinates their updates.
	/// </summary>
	[Serializable()]
	public class BFoil : BGroup
	{
		#region Attributes

		/// <summary>
		/// Set by the constructors and serialized under "IsSelectable"; read through IsSelectable.
		/// </summary>
		protected bool isSelectable;
		/// <summary>
		/// Copied by the copy constructor but not written by GetObjectData, so a deserialized foil
		/// starts with false.
		/// </summary>
		protected bool isModified;
		/// <summary>
		/// The z of PlanePoint is the foil's level, used as the drop level and kept in step with
		/// FoilProperties.Level. It can be null, which GetDropLevel handles.
		/// </summary>
		protected WorkingPlane workingPlane;

		/// <summary>
		/// Not written by GetObjectData. The copy constructor gives each copy its own list through
		/// Copy(), and Dispose disposes the chunks in it.
		/// </summary>
		internal FileChunkList objectBlackBox;

		/// <summary>
		/// Makes a second Dispose call skip the chunk disposal; the base Dispose still runs each
		/// time.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Holds one flag per InitializeUpdate still waiting for its FinalizeUpdate: true when that
		/// call opened the undo entry itself.
		/// </summary>
		[NonSerialized]
		private Stack<bool> updateEntryOpened = new Stack<bool>();

		#endregion

		#region Events

		/// <summary>
		/// Raised when the references of this foil have been reconstructed.
		/// </summary>
		public event EventHandler ReconstructedReferences;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a selectable foil.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="workingPlane"></param>
		public BFoil(Document doc, string name, WorkingPlane workingPlane)
			: this(doc, name, workingPlane, true)
		{
		}

		/// <summary>
		/// Creates a foil without foil properties.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="workingPlane"></param>
		/// <param name="selectable"></param>
		public BFoil(Document doc, string name, WorkingPlane workingPlane, bool selectable)
			: this(doc, name, workingPlane, selectable, false)
		{
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="workingPlane"></param>
		/// <param name="selectable"></param>
		/// <param name="createFoilProperties"></param>
		public BFoil(Document doc, string name, WorkingPlane workingPlane, bool selectable, bool createFoilProperties)
			: base(doc, false)
		{
			// groupName is what NameExtended and ToString show.
			groupName = name;
			this.workingPlane = workingPlane;
			isSelectable = selectable;

			// With foil properties, Level starts at the plane's z, so a plane through z = 2.5
			// gives Level 2.5. This path reads workingPlane.PlanePoint, so it needs a non-null
			// plane.
			if (createFoilProperties)
			{
				FoilProperties foilProps = new FoilProperties();
				foilProps.Level = this.workingPlane.PlanePoint.z;
				foilProps.ObjectName = name;
				objectProps.Add(foilProps);
			}
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		public BFoil(BFoil source)
			: base(source)
		{
			// Undo copies keep the source's flags so that restoring them brings back the same
			// state.
			isSelectable = source.isSelectable;
			isModified = source.isModified;
			// The plane is copied rather than shared, so moving the copy's level leaves the source
			// unchanged.
			workingPlane = new WorkingPlane(source.workingPlane);

			// A null chunk list stays null in the copy.
			if (source.objectBlackBox != null)
				objectBlackBox = source.objectBlackBox.Copy();
			else
				objectBlackBox = null;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected BFoil(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only these two values are read back; isModified and objectBlackBox keep their
			// defaults.
			isSelectable = (bool) info.GetValue("IsSelectable", typeof(bool));
			workingPlane = (WorkingPlane) info.GetValue("WorkingPlane", typeof(WorkingPlane));
		}

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!disposed)
				{
					// Chunks are disposed only on an explicit Dispose, not from a finalizer path.
					if (disposing && objectBlackBox != null)
					{
						foreach (FileChunk chunk in objectBlackBox)
						{
							chunk.Dispose();
						}
					}
					disposed = true;
				}
			}
			finally
			{
				// Runs in finally, so the base class is disposed even if disposing a chunk throws.
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Updating function to update any data structures that depend on the modified object.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			// On an undo change, Data carries the foil copy that takes this foil's place. Every
			// object in the list is taken out of the views, pointed at that copy and put back, so
			// the views see it under its new foil. Other descriptions are ignored.
			if (eventArgs.Description == BaseObjectEventDescription.ObjectUndoChanged)
			{
				BFoil undoFoil = eventArgs.Data as BFoil;
				if (undoFoil != null)
				{
					foreach (IBaseObject obj in baseObjectList)
					{
						BaseObject baseObj = (BaseObject) obj;
						// The object leaves the views before its foil reference changes and is
						// inserted again after it.
						this.Document.ViewManRemove(baseObj, false);
						baseObj.objectFoil = undoFoil;
						this.Document.ViewManInsert(baseObj, false);
					}
				}
			}
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Each case has its own resource string; any other case falls back to the base name.
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strFoilSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strFoilPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strFoilGenitive");
				default:
					return base.GetTypeName(nameCase);
			}
		}

		// Called when data is applied to dialog sheets.
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// The base call runs first, so the foil properties already hold the values from the
			// dialog.
			base.OnAppliedData(eventArgs);

			FoilProperties foilProps = FoilProps;
			if (foilProps != null)
			{
				// Only the foil's own name and plane follow the new values. A Level of 5 sets the
				// plane's z to 5, but the objects on the foil are not moved here.
				groupName = foilProps.ObjectName;
				workingPlane.PlanePoint.z = foilProps.Level;
			}
		}

		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			// A null argument gives no pages and leaves the dialog settings untouched.
			if (args == null)
				return null;

			IList pages = AddDialogPages(args);
			// Both data and defaults use ApplyAll handling on the dialog that receives these
			// pages.
			args.PageDialog.DataEventHandling = PageEventHandlingType.ApplyAll;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.ApplyAll;
			return pages;
		}

		public override void AddBaseObject(BaseObject baseObject)
		{
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");

			// The object and the foil are linked both ways. The stored Guid lets FinalizeRemove
			// find the object by Guid rather than by reference.
			baseObjectList.Add(baseObject);
			baseObject.objectFoil = this;
			baseObject.objectFoilGuid = ObjectGuid;
		}

		public override void RemoveBaseObject(BaseObject baseObject)
		{
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");

			// Only the reference is cleared; objectFoilGuid keeps the Guid of this foil.
			baseObjectList.Remove(baseObject);
			baseObject.objectFoil = null;
		}

		/// <summary>
		/// Returns the level at which objects are dropped onto this foil.
		/// </summary>
		public virtual double GetDropLevel(double x, double y, bool bottom)
		{
			// x, y and bottom are not used here: the drop level is the plane's z, or 0.0 when
			// there is no plane.
			if (workingPlane != null)
				return workingPlane.PlanePoint.z;

			return 0.0;
		}

		/// <summary>
		/// Returns the bottom level at which objects are dropped onto this foil.
		/// </summary>
		public virtual double GetDropLevel(double x, double y)
		{
			// Passes bottom = true, so callers that give no flag get the bottom drop level.
			return GetDropLevel(x, y, true);
		}

		/// <summary>
		/// Makes this foil the active foil of the active view.
		/// </summary>
		public void SetActive()
		{
			// If another document is active, the first view of this foil's document is activated
			// first, so that document needs at least one view.
			if (!Object.ReferenceEquals(Application.ActiveDocument, objectDocument))
				Application.ActivateView(objectDocument.Views[0]);

			// The active view map is read after any switch, so it belongs to this foil's document.
			IViewMap viewMap = Application.ActiveViewMap;
			if (viewMap != null)
				viewMap.ActiveFoil = this;

			// OnActivation runs even when there is no view map; the view-change notice and the
			// redraw run only when there is one.
			OnActivation();

			DocumentManager docManager = Application.DocManager as DocumentManager;
			if (docManager != null && viewMap != null)
				docManager.OnActiveViewChanged(new ViewEventArgs(viewMap.View));

			if (viewMap != null)
				viewMap.UpdateView(ViewUpdateReason.InvalidateView, null);
		}

		/// <summary>
		/// Called when the foil has been activated.
		/// </summary>
		public virtual void OnActivation()
		{
		}

		internal void OnReconstructedReferences(EventArgs e)
		{
			// Raised only when at least one handler is attached.
			if (ReconstructedReferences != null)
				ReconstructedReferences(this, e);
		}

		public override string ToString()
		{
			// Gives, for example, "BFoil (Ground)" for a foil named Ground.
			return string.Format("{0} ({1})", GetType().Name, NameExtended);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Chunks of this foil's objects that could not be read when the document was loaded
		/// (e.g. an object of a missing plug-in). They are kept so that saving writes them back
		/// unchanged, and a chunk is dropped once its object could be rebuilt. Null if none.
		/// </summary>
		[field: NonSerialized]
		public FileChunkList BaseObjectsFileChunks { get; set; }

		/// <summary>
		/// Child objects kept apart from the foil's list while a document is loaded; the loader
		/// clears it when the references are rebuilt.
		/// </summary>
		[NonSerialized]
		internal BaseObjectCollList SeparatedChildList;

		public virtual string NameExtended
		{
			// Shows only the group name; derived foils can add more to it.
			get { return groupName; }
		}

		public virtual bool IsSelectable
		{
			get { return isSelectable; }
		}

		public bool Modified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		public virtual WorkingPlane WorkingPlane
		{
			get { return workingPlane; }
			set { workingPlane = value; }
		}

		public FileChunkList ObjectBlackBox
		{
			// Returns the field as it is, so the result is null when there are no chunks.
			get
			{
				if (objectBlackBox != null)
					return objectBlackBox;

				return null;
			}
		}

		public FoilProperties FoilProps
		{
			// Null for foils built with createFoilProperties set to false, such as BFoilInternal.
			get { return objectProps.GetTypedObject(typeof(FoilProperties)) as FoilProperties; }
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new version of object that can be written to the Undo/Redo stack.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			// The undo copy keeps the same Guid as this foil, so objects that refer to it by Guid
			// still match it.
			return new BFoil(this);
		}

		/// <summary>
		/// Create a copy of object.  Note that the Guid with be re-created.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// A clone gets a new Guid, so it counts as a separate foil.
			BFoil clonedObject = new BFoil(this);
			clonedObject.objectGuid = System.Guid.NewGuid();
			return clonedObject;
		}

		#endregion

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// The key strings must match the ones read in the deserialization constructor.
			info.AddValue("IsSelectable", isSelectable);
			info.AddValue("WorkingPlane", workingPlane);
		}

		#endregion

		#region IFoilUpdate Members

		public virtual FoilUpdateResult InitializeInsert(BaseObjectCollList objects)
		{
			FoilUpdateResult result = null;
			// The result is null when there is no document, no list or no undo manager; the
			// matching Finalize then leaves the views as they are.
			if (objectDocument != null && objects != null && objectDocument.DocUndoManager != null)
			{
				// The result records whether the views have to be switched on again in the
				// Finalize call.
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));
				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					// Unlike the other Initialize methods, every object is prepared here, whatever
					// its Foil.
					baseObj.InitializeInsert();
				}
			}
			return result;
		}

		public virtual void FinalizeInsert(BaseObjectCollList objects, Document.UndoMode undoMode, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null || objects == null)
				return;

			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				// For each object, the document is told first, then the object finishes its
				// insert; it is recorded for undo and inserted into the views after that.
				BaseObjectEventArgs insertedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectDocInserted, objectDocument);
				objectDocument.DocumentBaseObjectHandling(insertedArgs);
				baseObj.FinalizeInsert();

				// Objects are added to undo only when a new item is wanted and an entry is open.
				// Otherwise the insert leaves nothing in the undo entry.
				if (undoMode == Document.UndoMode.CreateItem && objectDocument.DocUndoManager.CurrentEntry != null)
					objectDocument.DocUndoManager.AddElement(baseObj);

				objectDocument.ViewManInsert(baseObj, false);
			}

			// The views are switched on only once, after the whole batch is back in them.
			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		public virtual FoilUpdateResult InitializeRemove(BaseObjectCollList objects, Document.UndoMode undoMode)
		{
			FoilUpdateResult result = null;
			if (objectDocument != null && objects != null && objectDocument.DocUndoManager != null)
			{
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));
				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					// Objects on other foils are left alone; those on this one are recorded for
					// undo before they prepare their removal.
					if (Object.ReferenceEquals(baseObj.Foil, this))
					{
						if (undoMode == Document.UndoMode.CreateItem && objectDocument.DocUndoManager.CurrentEntry != null)
							objectDocument.DocUndoManager.AddElement(baseObj);

						baseObj.InitializeRemove();
					}
				}
			}
			return result;
		}

		public virtual void FinalizeRemove(BaseObjectCollList objects, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null || objects == null)
				return;

			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				// The object is matched by the foil Guid it stores, not by its Foil reference.
				if (baseObj.objectFoilGuid == objectGuid)
				{
					// Order: out of the views, unlinked from this foil, document told, and then
					// the object finishes with this foil passed in, since its own reference is
					// already null.
					objectDocument.ViewManRemove(baseObj, false);
					RemoveBaseObject(baseObj);
					BaseObjectEventArgs removedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectDocRemoved, objectDocument);
					objectDocument.DocumentBaseObjectHandling(removedArgs);
					baseObj.FinalizeRemove(this);
				}
			}

			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		public virtual FoilUpdateResult InitializeTransform(BaseObjectCollList objects, Document.UndoMode undoMode)
		{
			FoilUpdateResult result = null;
			if (objectDocument != null && objects != null && objectDocument.DocUndoManager != null)
			{
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));
				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					if (Object.ReferenceEquals(baseObj.Foil, this))
					{
						if (undoMode == Document.UndoMode.CreateItem && objectDocument.DocUndoManager.CurrentEntry != null)
							objectDocument.DocUndoManager.AddElement(baseObj);

						// The object leaves the views before its transform is prepared, and
						// FinalizeTransform puts it back.
						objectDocument.ViewManRemove(baseObj, false);
						baseObj.InitializeTransform();
					}
				}
			}
			return result;
		}

		public virtual void FinalizeTransform(BaseObjectCollList objects, BaseObjectEventDescription eventDescription, object eventData, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null || objects == null)
				return;

			// The event data is either a list of vectors, matched to the objects by their position
			// in the list, or some other value that is passed on unchanged.
			Vector3List vectorList = eventData as Vector3List;
			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				if (Object.ReferenceEquals(baseObj.Foil, this))
				{
					// Pick the transformation vector belonging to this object.
					Vector3 transformVector = null;
					if (vectorList != null)
					{
						int index = objects.IndexOf(baseObj);
						// An index outside the list falls back to the first vector. With three
						// objects and one vector, the object at index 2 gets vectorList[0].
						if (index < 0 || index >= vectorList.Count)
							transformVector = vectorList[0];
						else
							transformVector = vectorList[index];
					}

					BaseObjectEventArgs changedArgs;
					// With no vector, the raw eventData goes into the event.
					if (transformVector != null)
						changedArgs = new BaseObjectEventArgs(baseObj, eventDescription, transformVector);
					else
						changedArgs = new BaseObjectEventArgs(baseObj, eventDescription, eventData);

					// Order: forward the change, let the object update, finish its transform and
					// put it back in the views, then announce ObjectFinalizedTransform.
					baseObj.ForwardBaseObjectModified(changedArgs);
					baseObj.UpdateModified(changedArgs);
					baseObj.FinalizeTransform();
					objectDocument.ViewManInsert(baseObj, false);

					BaseObjectEventArgs finalizedArgs;
					if (transformVector != null)
						finalizedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectFinalizedTransform, transformVector);
					else
						finalizedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectFinalizedTransform, eventData);

					baseObj.ForwardBaseObjectModified(finalizedArgs);
				}
			}

			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		public virtual FoilUpdateResult InitializeReshape(BaseObjectCollList objects, Document.UndoMode undoMode)
		{
			FoilUpdateResult result = null;
			if (objectDocument != null && objects != null && objectDocument.DocUndoManager != null)
			{
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));
				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					if (Object.ReferenceEquals(baseObj.Foil, this))
					{
						if (undoMode == Document.UndoMode.CreateItem && objectDocument.DocUndoManager.CurrentEntry != null)
							objectDocument.DocUndoManager.AddElement(baseObj);

						objectDocument.ViewManRemove(baseObj, false);
						baseObj.InitializeReshape();
					}
				}
			}
			return result;
		}

		public virtual void FinalizeReshape(BaseObjectCollList objects, BaseObjectEventDescription eventDescription, object eventData, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null || objects == null)
				return;

			// Reshape data is matched by position in the same way as transform vectors; if
			// eventData is not such a list, reshapeData stays null.
			List<BaseObjectEventDataReshaped> reshapeList = eventData as List<BaseObjectEventDataReshaped>;
			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				if (Object.ReferenceEquals(baseObj.Foil, this))
				{
					// Pick the reshape data belonging to this object.
					BaseObjectEventDataReshaped reshapeData = null;
					if (reshapeList != null)
					{
						int index = objects.IndexOf(baseObj);
						if (index < 0 || index >= reshapeList.Count)
							reshapeData = reshapeList[0];
						else
							reshapeData = reshapeList[index];
					}

					// Unlike FinalizeTransform, a null reshapeData is passed on as null, not
					// swapped for eventData.
					BaseObjectEventArgs changedArgs = new BaseObjectEventArgs(baseObj, eventDescription, reshapeData);
					baseObj.ForwardBaseObjectModified(changedArgs);
					baseObj.UpdateModified(changedArgs);
					baseObj.FinalizeReshape();
					objectDocument.ViewManInsert(baseObj, false);

					BaseObjectEventArgs finalizedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectFinalizedReshape, reshapeData);
					baseObj.ForwardBaseObjectModified(finalizedArgs);
				}
			}

			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		/// <summary>
		/// Here the objects are recorded under an entry that is open either way, and the undo mode
		/// is not consulted.
		/// </summary>
		public virtual FoilUpdateResult InitializeUpdate(BaseObjectCollList objects, string undoText, bool addUndoTypeText)
		{
			FoilUpdateResult result = null;
			if (objectDocument != null && objectDocument.DocUndoManager != null)
			{
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));

				// An entry is opened only when none is open yet, so the update joins an enclosing
				// undo entry. FinalizeUpdate closes only an entry opened here.
				bool opened = objectDocument.DocUndoManager.CurrentEntry == null;
				if (opened)
					objectDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.Changed, undoText, null, addUndoTypeText);
				// The flag is pushed even when no entry was opened, so that each FinalizeUpdate
				// pops exactly one flag.
				updateEntryOpened.Push(opened);

				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					if (Object.ReferenceEquals(baseObj.Foil, this))
					{
						// Adds to whichever entry is current, this call's own or an enclosing one.
						if (objectDocument.DocUndoManager.CurrentEntry != null)
							objectDocument.DocUndoManager.AddElement(baseObj);

						objectDocument.ViewManRemove(baseObj, false);
					}
				}
			}
			return result;
		}

		public virtual void FinalizeUpdate(BaseObjectCollList objects, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null || objectDocument.DocUndoManager == null)
				return;

			// The undo entry opened by InitializeUpdate is closed before the change events are
			// raised, so handlers run after the entry is complete.
			bool opened = updateEntryOpened.Count > 0 && updateEntryOpened.Pop();
			// For nested calls, the outer Initialize pushes true and the inner one pushes false.
			// The inner Finalize pops false and leaves the entry open; the outer one pops true and
			// closes it. With an empty stack the call counts as not having opened an entry.
			if (opened && objectDocument.DocUndoManager.CurrentEntry != null)
				objectDocument.DocUndoManager.CloseEntry();

			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				if (Object.ReferenceEquals(baseObj.Foil, this))
				{
					// Update events carry no data; the description alone says the object changed.
					BaseObjectEventArgs changedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectChanged, null);
					baseObj.ForwardBaseObjectModified(changedArgs);
					baseObj.UpdateModified(changedArgs);
					objectDocument.ViewManInsert(baseObj, false);

					BaseObjectEventArgs finalizedArgs = new BaseObjectEventArgs(baseObj, BaseObjectEventDescription.ObjectFinalizedUpdate, null);
					baseObj.ForwardBaseObjectModified(finalizedArgs);
				}
			}

			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		public virtual FoilUpdateResult InitializeUndoReplaceObjects()
		{
			FoilUpdateResult result = null;
			// No objects are touched here; the call only switches off the views for an undo that
			// replaces objects.
			if (objectDocument != null)
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));

			return result;
		}

		public virtual void FinalizeUndoReplaceObjects(FoilUpdateResult initializeResult)
		{
			// Switches on the views of this foil's document only when InitializeUndoReplaceObjects
			// asked for it.
			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		public virtual FoilUpdateResult InitializeMutationUpdate(BaseObjectCollList objects)
		{
			FoilUpdateResult result = null;
			if (objectDocument != null)
			{
				// A mutation update moves this foil's objects out of the views and back in;
				// nothing is recorded for undo.
				result = new FoilUpdateResult(objectDocument.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags));
				foreach (IBaseObject obj in objects)
				{
					BaseObject baseObj = (BaseObject) obj;
					if (Object.ReferenceEquals(baseObj.Foil, this))
						objectDocument.ViewManRemove(baseObj, false);
				}
			}
			return result;
		}

		public virtual void FinalizeMutationUpdate(BaseObjectCollList objects, FoilUpdateResult initializeResult)
		{
			if (objectDocument == null)
				return;

			foreach (IBaseObject obj in objects)
			{
				BaseObject baseObj = (BaseObject) obj;
				// Objects on other foils are not put back here.
				if (Object.ReferenceEquals(baseObj.Foil, this))
					objectDocument.ViewManInsert(baseObj, false);
			}

			// As in the other Finalize methods, the views are switched on only if the Initialize
			// call switched them off.
			if (initializeResult != null && initializeResult.EnableAllViewMans)
				objectDocument.EnableAllViewMans(true);
		}

		#endregion
	}
}
