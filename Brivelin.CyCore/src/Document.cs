using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Sections;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyVisu.Public;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
	/// <summary>
	/// The Base-Class for all data objects in an Brivelin application
	/// </summary>
	[Serializable]
	public partial class Document : Brivelin.CyGUI.Base.CyDialogObject, IDeserializationCallback
	{
		#region enums
		/// <summary>Enum for marking document inserts and removes to be undoable or not.</summary>
		public enum UndoMode { 
			/// <summary>No undo entry item is created.</summary>
			None = 0, 
			/// <summary>An undo entry item is created.</summary>
			CreateItem,
			/// <summary>The item joins the undo entry the caller opened.</summary>
			GroupEntry = CreateItem,
			NoUndo = None, IncUndo = CreateItem, Undoable = CreateItem, GroupContdClipboard = CreateItem,
			/// <summary>The item joins the undo entry the caller opened.</summary>
			GroupUndo = CreateItem, UndoAction = CreateItem,
			/// <summary>Names of the plan sheet: without and with an undo entry item.</summary>
			DISABLED = None, ActionNotUndoable = None, WithUndo = CreateItem,
			/// <summary>The names the element trees of Brivelin.CyAEC use: an undo entry item is created.</summary>
			AddEntry = CreateItem, AddToTree = CreateItem,
			/// <summary>Names of the diagnostics: removing with and without an undo entry item.</summary>
			MUndo = CreateItem, DisableUndo = None,
			// Names of the constructional parts (walls, openings, ceilings, building tools); a
			// silent item joins the undo entry the caller opened.
			WithoutUndo = None, Silent = CreateItem, Off = None, DontIncludeInUndo = None,
			/// <summary>Names of the opening constructions: parts built without an undo entry item.</summary>
			SilentForced = None,
			/// <summary>Names of the plan file import: an element added, alone or with its parent element.</summary>
			AddedElement = CreateItem, AddedElementToFather = CreateItem,
			/// <summary>Name of the start wizard: the item joins the entry the wizard opened.</summary>
			Calibrate = CreateItem,
			// Names of the beams and beam tools (FenviVan).
			Enable = CreateItem, Create = CreateItem, eAdd = CreateItem,
			// Names of the RoofConsEx plug-in (DortaRo)
			undoAndRedo = CreateItem, UndoWithRedoGroup = CreateItem,
			// Name of the roof construction's panel matrix: the items join the entry the tool opened.
			UndoIgnoreAdd = CreateItem
};
		#endregion

		#region fields
		/// <summary>Unique identifier of the document</summary>
		protected Guid docID;
		/// <summary>Indicates that the document was modified</summary>
		protected bool docIsModified;
		/// <summary>List of views referencing this document</summary>
		protected ViewCollList docViewList;
		/// <summary>Tool stack of the document</summary>
		protected ToolStack docToolStack;
		/// <summary>List of view managers of the document</summary>
		protected ViewManCollList viewManContainer;
		/// <summary>Base group holding the foils of the document</summary>
		protected BGroup docGroup;
		/// <summary>Indicates that the view managers are enabled</summary>
		protected bool viewMansEnabled;
		/// <summary>Toggle behavior used when the view managers were disabled</summary>
		protected ViewManEnableToggleFlags viewMansToggleBehavior;
		/// <summary>Undo manager of the document</summary>
		protected Brivelin.CyCore.UndoRedo.UndoManager docUndoManager;
		/// <summary>List of selected objects</summary>
		protected BaseObjectCollList selectedObjects;
		/// <summary>File name of the document</summary>
		protected string docFileName;
		/// <summary>Version high of the document at load time</summary>
		protected int versionHigh;
		/// <summary>Version low of the document at load time</summary>
		protected int versionLow;
		/// <summary>
		/// Embedded documents skip the global docCount increment so they do not use up a default
		/// title number.
		/// </summary>
		private readonly bool _isEmbedded;
		private bool disposed;
		/// <summary>
		/// Class versions read from the stream; they are handed to
		/// Serialization.Util.CurrentClassVersions before the rest of the object graph is rebuilt.
		/// </summary>
		private BaseSortedDictionary<string, int> currentAppClassVersions;
		#endregion

		#region constructors
		/// <summary>
		/// Ctor.
		/// </summary>
		public Document()
			: this(false)
		{
		}

		/// <summary>
		/// Ctor internal.
		/// </summary>
		/// <param name="isEmbedded">document status</param>
		internal Document(bool isEmbedded)
			: base()
		{
			// Version 1 is what GetObjectData writes; the deserialization constructor uses it to
			// decide whether the application info fields are present.
			objectVersion = 1;
			// The counter is used only for the default title, so an embedded document does not
			// change the next title number.
			if (!isEmbedded)
				docCount++;
			_isEmbedded = isEmbedded;
			docID = Guid.NewGuid();
			docIsModified = false;
			docViewList = new ViewCollList();
			// Uniqueness stops the same view or view manager from being registered twice, and an
			// update would otherwise be sent twice.
			docViewList.IsUnique = true;
			docToolStack = new ToolStack(this);
			docGroup = new BGroup(this);
			viewManContainer = new ViewManCollList();
			viewManContainer.IsUnique = true;
			viewMansEnabled = true;
			docUndoManager = new UndoManager(this);
			selectedObjects = new BaseObjectCollList();
			docFileName = String.Empty;

			// DocumentData must be added before DocumentName is assigned, because the name setter
			// writes through Data.
			DocumentData docData = new DocumentData();
			base.dataObjects.Add(docData);
			// Example: with title string "Document" and docCount 3 the name becomes "Document3".
			DocumentName = ResourceHelper.GetString("strDocumentTitle") + docCount;

			versionHigh = 0;
			versionLow = 0;
		}

		/// <summary>
		/// Ctor protected used by serialization.
		/// </summary>
		/// <param name="info">serialization postion</param>
		/// <param name="context">document context</param>
		protected Document(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reset first so a stream without version data leaves CurrentClassVersions null
			// instead of keeping a previous document's table.
			currentAppClassVersions = null;
			// Older streams hold only the base members plus docID and viewManContainer, so more
			// than 4 members indicates the application info written by GetObjectData.
			if (objectVersion >= 1 && info.MemberCount > 4)
			{
				// A failure reading the application info is only logged, so a document with a
				// damaged header can still load.
				try
				{
					string storedAppGuidString	= info.GetString("appGuid");
					string storedAppVersion		= info.GetString("appVersion");
					string storedAppCulture		= info.GetString("appCulture");
					currentAppClassVersions = info.GetValue("classVersions", typeof(BaseSortedDictionary<string, int>)) as BaseSortedDictionary<string, int>;
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Highest)
						LogSerializedOriginAppInfo(storedAppGuidString, storedAppVersion, storedAppCulture);
				}
				catch (Exception exception)
				{
					Logging.Log(this, exception);
				}
			}
			// Set globally before the child members are rebuilt, because their deserialization
			// reads it; it always overwrites the value left by the last load.
			Brivelin.PrilaZo.Serialization.Util.CurrentClassVersions = currentAppClassVersions;

			// Unlike the normal constructor, the deserialized path always increments the count,
			// whether or not the document is embedded.
			docCount++;
			docID = (Guid)info.GetValue("docID", typeof(Guid));
			docIsModified = false;
			docViewList = new ViewCollList();
			docViewList.IsUnique = true;
			docToolStack = new ToolStack(this);
			docGroup = new BGroup(this);
			// Only the view managers are restored from the stream. Views, tools, undo history and
			// selection always start empty after loading.
			viewManContainer = (ViewManCollList)info.GetValue("viewManContainer", typeof(ViewManCollList));
			viewManContainer.IsUnique = true;
			viewMansEnabled = true;
			docUndoManager = new UndoManager(this);
			selectedObjects = new BaseObjectCollList();
			docFileName = String.Empty;
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Free allocated resources.
		/// </summary>
		/// <param name="disposing">true if explicit, false if implicit</param>
		protected override void Dispose(bool disposing)
		{
			// The try/finally makes sure the base class always releases its resources, even when
			// disposing a child throws.
			try
			{
				if (!disposed)
				{
					if (disposing)
					{
						// The casts assume every entry of docGroup is a BFoil and every child of a
						// foil is a BaseObject; any other type throws InvalidCastException.
						foreach (IBaseObject iobject in docGroup.BaseObjectList)
						{
							BFoil foil = (BFoil)iobject;
							foreach (IBaseObject child in foil.BaseObjectList)
							{
								BaseObject baseObject = (BaseObject)child;
								// Delete(false) runs before Dispose, so each object detaches
								// itself from the document before its resources are released.
								baseObject.Delete(false);
								baseObject.Dispose();
							}
							foil.Dispose();
						}
						// Undo entries keep references to removed objects, so the stacks are
						// emptied as well, which stops an undo from reviving disposed objects.
						docUndoManager.ClearStacks();
					}
				}
				// Set even when disposing is false, so a later explicit call does not repeat the
				// teardown.
				disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion
		#region ISerializable methods
		/// <summary>
		/// Store serializable information
		/// </summary>
		/// <param name="info">serializable data</param>
		/// <param name="context">current document's context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keep this in step with the check in the deserialization constructor, which expects
			// version 1 or higher for the extra fields.
			objectVersion = 1;
			base.GetObjectData(info, context);

			// Missing entry assembly or application info must not stop a save, so failures are
			// logged and the document is still written without those fields.
			try
			{
				info.AddValue("appGuid", Application.AppGuid.ToString());
				// Assembly.GetEntryAssembly can return null when hosted from unmanaged code; the
				// catch above handles that.
				info.AddValue("appVersion", Assembly.GetEntryAssembly().GetName().Version.ToString());
				info.AddValue("appCulture", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
				info.AddValue("classVersions", Brivelin.PrilaZo.Serialization.Util.ApplicationClassVersions);
			}
			catch(Exception exception)
			{
				Logging.Log(this, exception);
			}

			// docID and viewManContainer are written outside the try, so the deserialization
			// constructor can always read them.
			info.AddValue("docID", docID);
			info.AddValue("viewManContainer", viewManContainer);
		}
		/// <summary>
		/// [IDeserializationCallback.OnDeserialization] Initializes the link between ViewMans and Documents
		/// </summary>
		/// <param name="sender">The sender (not used)</param>
		public virtual void OnDeserialization(Object sender)
		{
			// View managers are serialized without a back reference, so this restores the link
			// once the whole graph is rebuilt.
			foreach (ViewMan viewMan in viewManContainer)
			{
				viewMan.ViewManDoc = this;
			}
		}
		#endregion
		#region base class overrides
		/// <summary>
		/// [ICyDialogObject.GetTypeName] Get the type name for this object
		/// </summary>
		/// <param name="nameCase">Requested version of the type name (nominative singular, nominative plural, genitive, ...).</param>
		/// <returns>Requested type name.</returns>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Unknown cases fall through to the singular form, so this always returns a name.
			switch (nameCase)
			{
				default:
				case TypeNameCase.NominativeSingular:
					return ResourceHelper.GetString("strDocumentSingular");
				case TypeNameCase.NominativePlural:
					return ResourceHelper.GetString("strDocumentPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strDocumentGenitive");
			}
		}

		/// <summary>
		/// [ICyDialogObject.PreparePageDialog] Present a standard description page, if pages are empty.
		/// </summary>
		/// <param name="args">Arguments specifiing the page dialog.</param>
		/// <returns>List of CyDialogData objects added to the dialog.</returns>
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			// Exclusive handling keeps data and default events inside this page dialog.
			args.PageDialog.Text = ResourceHelper.GetString("strDocumentDialogTitle");
			args.PageDialog.DataEventHandling = PageEventHandlingType.Exclusive;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Exclusive;

			return base.PreparePageDialog(args);
		}

		/// <summary>
		/// [ICyDialogObject.ApplyDataToObject] Attempts to change this object by using all CyDialogData objects.
		/// </summary>
		/// <param name="changedDataObjects">List of CyDialogData objects to apply to this object.</param>
		/// <param name="eventArgs">Further informations for CyDialogData objects, which were changed by the user.</param>
		/// <returns>True, if this object was modified by the list of data objects.</returns>
		public override bool ApplyDataToObject(IList changedDataObjects, CyDialogChangeEventArgs eventArgs)
		{
			bool modified = base.ApplyDataToObject(changedDataObjects, eventArgs);
			// The name may have changed, so the MDI title bar is refreshed every time, even when
			// nothing was modified.
			Application.MDIParent.UpdateTitleBar();
			return modified;
		}

		/// <summary>
		/// [ICyDialogObject.ApplyDataToObject] Attempts to change this object by using the given CyDialogData object.
		/// </summary>
		/// <param name="data">CyDialogData object to apply to this object.</param>
		/// <param name="eventArgs">Further informations for the CyDialogData object, which was changed by the user.</param>
		/// <returns>True, if this object was modified by the given data object.</returns>
		public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
		{
			bool modified = base.ApplyDataToObject(data, eventArgs);
			// Only a change of DocumentData can affect the title, so other data objects skip the
			// refresh.
			if (data is DocumentData)
				Application.MDIParent.UpdateTitleBar();
			return modified;
		}
		#endregion

		#region object properties
		/// <summary>
		/// [get] Data object, which contains variable data of a document.
		/// </summary>
		public DocumentData Data
		{
			// Returns null if DocumentData has been removed from dataObjects; DocumentName depends
			// on it being present.
			get {return dataObjects.GetTypedObject(typeof (DocumentData)) as DocumentData;}
		}

		/// <summary>
		/// [get] Unique identifier of the document.
		/// </summary>
		public Guid DocumentGuid
		{
			get {return docID;}
		}

		/// <summary>
		/// Makes the document a new one before it is saved under another name: it gets a new
		/// identifier, so the saved copy and the original can be open at the same time.
		/// </summary>
		internal void PrepareSaveAs()
		{
			docID = Guid.NewGuid();
		}

		/// <summary>
		/// [get] Indicates wether the document object is embedded (or inserted).
		/// </summary>
		public bool IsEmbedded
		{
			get {return _isEmbedded;}
		}

		/// <summary>
		/// Child objects kept apart from the foils while the document is loaded; the loader clears
		/// it when the references are rebuilt.
		/// </summary>
		[NonSerialized]
		internal BaseObjectCollList SeparatedChildList;

		/// <summary>
		/// [get/set] Indicates that the document was modified since the last save operation.
		/// </summary>
		public bool IsModified
		{
			get {return docIsModified;}
			set {docIsModified = value;}
		}

		/// <summary>
		/// [get] List of view interfaces, which reference this document.
		/// </summary>
		public ViewCollList Views
		{
			get {return docViewList;}
		}

		/// <summary>
		/// [get] Number of visible views for this document.
		/// </summary>
		public int VisibleViewCount
		{
			// Counts only views whose form exists and is currently visible; null entries and views
			// without a form are skipped.
			get 
			{
				int counter = 0;
				foreach (IView view in docViewList)
				{
					if (view != null
						&& view.ViewMap != null
						&& view.ViewMap.ViewForm != null
						&& view.ViewMap.ViewForm.Visible)
					{
						counter++;
					}
				}
				return counter;
			}
		}

		/// <summary>
		/// [get] Returns (if one) the first update-able IViewMap of the Document; else NULL
		/// </summary>
		public IViewMap FirstUpdatViewMap
		{
			// Returns the map of the first registered view manager only, with no check that it can
			// actually be updated.
			get
			{
				if (viewManContainer.Count > 0)
				{
					return viewManContainer[0].ViewMap;
				}
				return null;	// No update-able view
			}
		}

		/// <summary>
		/// [get] Tool-stack (references all tools of this document), which this document owns.
		/// </summary>
		public ToolStack ToolStack
		{
			get {return docToolStack;}
		}

		/// <summary>
		/// [get/set] Document name.
		/// </summary>
		public string DocumentName
		{
			get {return Data.Name;}
			set {Data.Name = value;}
		}

		/// <summary>
		/// [get] Base group, which is used to manage all substantial data.
		/// </summary>
		public BGroup DocumentGroup
		{
			get {return docGroup;}
		}
		/// <summary>
		/// [get] Manages the record of undoable entries of this document.
		/// </summary>
		public Brivelin.CyCore.UndoRedo.UndoManager DocUndoManager
		{
			get {return docUndoManager;}
		}

		/// <summary>
		/// [get] Indicates that the document has selected objects.
		/// </summary>
		public bool HasSelectedObjects
		{
			get {return selectedObjects.Count > 0;}
		}

		/// <summary>
		/// [get] Read only list of selected objects.
		/// </summary>
		public BaseObjectCollList SelectedObjects
		{
			// A read-only wrapper, so callers cannot bypass SelectObjects and leave IsSelected out
			// of step with the list.
			get {return BaseObjectCollList.ReadOnly(selectedObjects);}
		}

		/// <summary>
		/// [get] Indicates that the selected objects are all grouped into the same PBaseGroup
		/// </summary>
		public bool SelectedObjectsAreOneGroup
		{
			// True only when the selection is not empty and every selected object has the same
			// non-null Group, compared by reference.
			get 
			{
				if (selectedObjects.Count == 0)
					return false;
				BGroup selGroup = selectedObjects[0].Group;
				if (selGroup == null)
					return false;
				for (int i = 1; i < selectedObjects.Count; i++)
				{
					BGroup group = selectedObjects[i].Group;
					if (!Object.ReferenceEquals(group, selGroup))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// [get/set] DocumentFileName
		/// </summary>
		public string DocumentFileName
		{
			get {return docFileName;}
			set {docFileName=value;}
		}

		/// <summary>
		/// [get] Return the ViewMan-Container
		/// </summary>
		public ViewManCollList ViewManContainer
		{
			get {return viewManContainer;}
		}

		/// <summary>
		/// Gets the document's internal foil
		/// </summary>
		public BFoilInternal FoilInternal
		{
			// Returns the first internal foil in docGroup. A document without one is treated as
			// broken and throws instead of returning null.
			get	
			{
				BFoilInternal foil = null;
				BaseObject bo;
				foreach (IBaseObject baseObject in docGroup.BaseObjectList)
				{
					bo = baseObject as BaseObject;
					foil = bo as BFoilInternal;
					if (foil != null)
						break;
				}
				if (foil == null)
					throw new BaseNullReferenceException("Document without an internal foil!");
				return foil;
			}
		}

		/// <summary>
		/// Returns the document-shell, if available, else null
		/// </summary>
		public BFoilShell FoilShell
		{
			// Unlike FoilInternal this returns null when no shell foil exists.
			get	
			{
				BFoilShell foil = null;
				BaseObject bo;
				foreach (IBaseObject baseObject in docGroup.BaseObjectList)
				{
					bo = baseObject as BaseObject;
					foil = bo as BFoilShell;
					if (foil != null)
						break;
				}
				return foil;
			}
		}

		/// <summary>
		/// [get] Indicates whether the document has been already disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return disposed; }
		}

		/// <summary>
		/// [get] Returns the version-high of the document at load-time
		/// </summary>
		public int VersionHigh
		{
			get { return versionHigh; }
		}

		/// <summary>
		/// [get] Returns the version-low of the document at load-time
		/// </summary>
		public int VersionLow
		{
			get { return versionLow; }
		}
		#endregion

		#region document methods
		/// <summary>
		/// Add the foil-object to the document (the name [add]is to prevent that compilers misunderstood it for a property)
		/// </summary>
		/// <param name="foil">Foil to add</param>
		/// <param name="baseListInsert">Indicates that the foil should be inserted into theh documents baselist</param>
		public void AddFoil(BFoil foil, bool baseListInsert)
		{
			// A null foil is ignored. Document is set before insertion so that BaseListInsert can
			// use the foil's document.
			if (foil == null)
				return;
			foil.Document = this;
			if (baseListInsert)
				this.BaseListInsert(foil, null);
		}
		
		/// <summary>
		/// Returns a IBaseObject according to the given Guid. If the object was not found a null Object will be returned.
		/// </summary>
		/// <param name="keyGuid">Guid</param>
		/// <returns>IBaseObject according to the given Guid</returns>
		public IBaseObject FindBaseObjectByGuid(Guid keyGuid)
		{
			// Looks in the top level first, then one level down in groups only; objects nested
			// deeper than that are not found.
			IBaseObject obj = docGroup.BaseObjectList[keyGuid];
			if (obj == null)
			{
				BaseObject bo;
				foreach(IBaseObject listobj in docGroup.BaseObjectList)
				{
					bo = (BaseObject)listobj;
					BGroup group = bo as BGroup;
					if(group != null)
					{
						// Foils are BGroup instances as well, so this also searches the objects of
						// every foil.
						obj = group.BaseObjectList[keyGuid];
						if(obj != null)
							return obj;
					}
				}
			}
			return obj;
		}
		
		/// <summary>
		/// Cut: copy objects to buffer, delete selected objects.
		/// </summary>
		public void CutSelection()
		{
			// Any failure is shown to the user and logged, and never passed to the caller.
			try
			{
				// With nothing selected the copy buffer is left as it is.
				if (selectedObjects.Count == 0)
					return;
				// clean up copy buffer
				if (Application.CopyBuffer.Count > 0)
					Application.CopyBuffer.ClearAndDispose();

				// A separate list is passed because DocPrepareCopyBufferObjects removes objects
				// that cannot be copied from its argument.
				BaseObjectCollList copyObjects = new BaseObjectCollList(selectedObjects);
				BaseObjectCollList copies = DocPrepareCopyBufferObjects(copyObjects);
				Application.CopyBuffer.AddRange(copies);
				// Copies are buffered before the delete, so the buffer is filled even if the user
				// then cancels a section delete.
				DeleteSelectedObjects();
			}
			catch(Exception exception)
			{
				string activityText = ResourceHelper.GetString("strCut");
				string exceptionTitle = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionTitle"), activityText);
				string exceptionMsg = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionMsg"), activityText, exception.Message, exception.StackTrace);
				System.Windows.Forms.MessageBox.Show(exceptionMsg, exceptionTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				Logging.Log(this, exceptionMsg, LoggingType.Error);
			}
		}

		/// <summary>
		/// Copy: copy objects to buffer.
		/// </summary>
		public void CopySelection()
		{
			// Same steps as CutSelection without the delete.
			try
			{
				if (selectedObjects.Count == 0)
					return;
				// clean up copy buffer
				if (Application.CopyBuffer.Count > 0)
					Application.CopyBuffer.ClearAndDispose();

				BaseObjectCollList copyObjects = new BaseObjectCollList(selectedObjects);
				BaseObjectCollList copies = DocPrepareCopyBufferObjects(copyObjects);
				Application.CopyBuffer.AddRange(copies);
			}
			catch(Exception exception)
			{
				string activityText = ResourceHelper.GetString("strCopy");
				string exceptionTitle = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionTitle"), activityText);
				string exceptionMsg = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionMsg"), activityText, exception.Message, exception.StackTrace);
				System.Windows.Forms.MessageBox.Show(exceptionMsg, exceptionTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				Logging.Log(this, exceptionMsg, LoggingType.Error);
			}
		}

		/// <summary>
		/// Paste previously copied objects into the document.
		/// </summary>
		/// <param name="view">View to paste the objects in.</param>
		/// <param name="withReferencePoint">indicates that there should be a reference point for pasting, if the view is a 2d-view</param>
		public void Paste(IView view, bool withReferencePoint)
		{
			// Pasting always works on a fresh copy of the buffer, so the buffer can be pasted many
			// times.
			try
			{
				if (view == null || Application.CopyBuffer.Count == 0)
					return;

				// Every limit is checked before anything is inserted; the first exceeded limit
				// throws a BaseUserException, which is shown below without changing the document.
				foreach(KeyValuePair<Type, int> classLimit in Application.BaseObjectLimits)
					CheckBaseObjectLimit(classLimit.Key, true, DocGetInstanceCountOfBaseObjectType(classLimit.Key, Application.CopyBuffer));

				// View-specific objects go into the view's own foil, all others into the active
				// foil.
				BFoil activeFoil = view.ActiveFoil;
				BFoil baseFoil = view.ViewMap.ViewFoil;
				// Copy is taken again from the buffer so that the buffer itself is never inserted
				// into the document.
				BaseObjectCollList copies = Application.CopyBuffer.Copy();
				string undoTypeText = ResourceHelper.GetString("strCopyBufferContent");
				// Guards against a missing resource string, because the undo entry needs a
				// non-null text.
				if (undoTypeText == null)
					undoTypeText = "";
				// One undo entry covers the whole paste, so a single undo takes out every pasted
				// object.
				docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoTypeText);
				
				// Read-only views of the buffer and the copies let each object find its partners
				// while preparing references, without changing either list.
				BaseObjectCollList roCopyBuffer = BaseObjectCollList.ReadOnly(Application.CopyBuffer);
				BaseObjectCollList roCopies = BaseObjectCollList.ReadOnly(copies);
				BaseObjectCollList canNotBePasted = new BaseObjectCollList();
				foreach (IBaseObject iobject in copies)
				{
					BaseObject baseObject = (BaseObject)iobject;
					if (baseObject.IsViewSpecific)
					{
						if (baseObject.PrepareForPasting(this, baseFoil, roCopyBuffer, roCopies))
							InsertExclusively(baseObject, view.ViewMap, UndoMode.CreateItem);
						else
							canNotBePasted.Add(baseObject);
					}
					else
					{
						if (baseObject.PrepareForPasting(this, activeFoil, roCopyBuffer, roCopies))
							Insert(baseObject, activeFoil, UndoMode.CreateItem);
						else
							canNotBePasted.Add(baseObject);
					}
				}
				// Rejected copies are removed only after the loop, because copies is the list
				// being enumerated above.
				foreach (IBaseObject iobject in canNotBePasted)
				{
					BaseObject baseObject = (BaseObject)iobject;
					copies.Remove(baseObject);
				}

				// Fire CopiedObjectsEvent
				CopyObjectsEventArgs copyObjectsEventArgs = new CopyObjectsEventArgs(copies);
				// OnPastedObject runs after every copy is inserted, so objects can resolve
				// references to other pasted objects.
				foreach (IBaseObject iobject in copies)
				{
					BaseObject baseObject = (BaseObject)iobject;
					baseObject.OnPastedObject(copyObjectsEventArgs);
				}
				FireObjectsCopiedEvent(copyObjectsEventArgs);				

				// Closed before selection and tool push, so those steps are not part of the paste
				// undo entry.
				docUndoManager.CloseEntry();

				SelectionList sl = new SelectionList();
				foreach(IBaseObject iobject in copies)
				{
					BaseObject baseObject = (BaseObject)iobject;
					sl.Add(new Selection(baseObject, 0));
				}
				// The pasted objects replace the current selection, so ToolMove below works on
				// exactly them.
				SelectObjects(sl, true);

				// RemoveSelectionOnAbort is set so that cancelling the move tool takes the pasted
				// objects out of the selection again.
				ToolMove.ToolMoveFlags flags = ToolMove.ToolMoveFlags.RemoveSelectionOnAbort;
				if (withReferencePoint)
					flags |= ToolMove.ToolMoveFlags.WithReferencePoint | ToolMove.ToolMoveFlags.ShowOptionsControl;
				ToolMove tool = new ToolMove(this, activeFoil, flags);
				// Pushed on the view's document tool stack, which should be this document.
				view.Document.ToolStack.Push(tool, true);
			}
			catch (BaseUserException exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.LocalizedUserMessage,
					ResourceHelper.GetString("strPaste"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception exception)
			{
				string activityText = ResourceHelper.GetString("strPaste");
				string exceptionTitle = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionTitle"), activityText);
				string exceptionMsg = String.Format(ResourceHelper.GetString("strCopyCutPasteExceptionMsg"), activityText, exception.Message, exception.StackTrace);
				System.Windows.Forms.MessageBox.Show(exceptionMsg, exceptionTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				Logging.Log(this, exception);
			}
		}

		/// <summary>
		/// Update all views of all ViewMans of the document.
		/// </summary>
		/// <param name="reason">Reason for the update</param>
		/// <param name="viewMap">IViewMap which caused the update</param>
		public virtual void UpdateAllViews(ViewUpdateReason reason, IViewMap viewMap)
		{
			// Each view manager gets the update with the originating map, so it can skip or treat
			// that map specially.
			foreach (ViewMan viewMan in viewManContainer)
			{
				viewMan.UpdateAllViews(reason, viewMap);
			}
		}

		/// <summary>
		/// Add a ViewMan to the document.
		/// </summary>
		/// <param name="viewMan">ViewMan to add</param>
		public virtual void AddViewMan(ViewMan viewMan)
		{
			// Null is ignored; the container's uniqueness flag stops duplicates.
			if (viewMan != null)
				viewManContainer.Add(viewMan);
		}

		/// <summary>
		/// Remove a ViewMan from the document.
		/// </summary>
		/// <param name="viewMan">ViewMan to remove</param>
		public virtual void RemoveViewMan(ViewMan viewMan)
		{
			if (viewMan != null)
				viewManContainer.Remove(viewMan);
		}

		/// <summary>
		/// Insert an object into the ViewMan.InsertRepresentation and update its .ViewMap
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="updateOnly">True to emit view update after insertion</param>
		/// <summary>Inserts the object's representation into all view managers.</summary>
		public void ViewManInsert(BaseObject baseObject)
		{
			ViewManInsert(baseObject, false);
		}

		public void ViewManInsert(BaseObject baseObject, bool updateOnly)
		{
			ViewManInsert(baseObject, updateOnly, null);
		}

		/// <summary>
		/// Insert an object into the ViewMan.InsertRepresentation and update its .ViewMap
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="updateOnly">True to emit view update after insertion</param>
		/// <param name="viewManType">ViewMan type to use, or null for any</param>
		public void ViewManInsert(BaseObject baseObject, bool updateOnly, Type viewManType)
		{
			// Null is ignored here, while ViewManRemove has no null check.
			if (baseObject == null)
				return;

			// A view-specific object is shown only by the view manager of its own view, so the
			// type filter does not apply.
			if (baseObject.IsViewSpecific)
			{
				// The object must already sit in a BView foil when this runs; insert it into the
				// foil first.
				if (!(baseObject.Foil is BView))
					throw new BaseInvalidOperationException("Viewspecific objects have to reside in View-Foils!");
				
				IView view = ((BView)baseObject.Foil).View;
				// A view without a map or manager gets no representation and no error.
				if (view != null && view.ViewMap != null)
				{
					ViewMan viewMan = view.ViewMap.ViewMan;
					if (viewMan != null)
					{
						viewMan.InsertRepresentation(baseObject);
						if (updateOnly)
							viewMan.UpdateAllViews(ViewUpdateReason.InvalidateView, null);
					}
				}
			}
			else
			{
				// Non-specific objects are added to every view manager, or only to those of
				// viewManType or a subclass of it.
				foreach (ViewMan viewMan in viewManContainer)
				{
					if (viewManType != null)
					{
						Type viewType = viewMan.GetType();
						// The Equals check is needed because IsSubclassOf returns false for the
						// type itself.
						if (!viewType.Equals(viewManType) &&
							!viewType.IsSubclassOf(viewManType))
							continue;
					}
					viewMan.InsertRepresentation(baseObject);
					if (updateOnly)
						viewMan.UpdateAllViews(ViewUpdateReason.InvalidateView, null);
				}
			}
		}
		
		/// <summary>
		/// Remove an object from the ViewMan.RemoveRepresentation and update its .ViewMap
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="updateOnly">True to emit view update after removal</param>
		/// <summary>Removes the object's representation from all view managers.</summary>
		public void ViewManRemove(BaseObject baseObject)
		{
			ViewManRemove(baseObject, false);
		}

		public void ViewManRemove(BaseObject baseObject, bool updateOnly)
		{
			ViewManRemove(baseObject, updateOnly, null);
		}

		/// <summary>
		/// Remove an object from the ViewMan.RemoveRepresentation and update its .ViewMap
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="updateOnly">True to emit view update after removal</param>
		/// <param name="viewManType">ViewMan type to use, or null for any</param>
		public void ViewManRemove(BaseObject baseObject, bool updateOnly, Type viewManType)
		{
			// Unlike ViewManInsert there is no view-specific case here: the object's
			// RemoveRepresentation is called for every matching view manager.
			foreach (ViewMan viewMan in viewManContainer)
			{
				if (viewManType != null)
				{
					Type viewType = viewMan.GetType();
					if (!viewType.Equals(viewManType) &&
						!viewType.IsSubclassOf(viewManType))
						continue;
				}
				baseObject.RemoveRepresentation(viewMan, updateOnly);
			}
		}

		/// <summary>
		/// Disable all docment's ViewMans.
		/// </summary>
		/// <param name="toggleBehavior">toggle anount and behavior <see cref="CyCore.ViewManEnableToggleFlags"/>, need by EnableAllViewMans method</param>
		/// <returns>True, if all ViewMans were disabled.</returns>
		public bool DisableAllViewMans(ViewManEnableToggleFlags toggleBehavior)
		{
			// Nested calls are not counted: only the first caller disables and gets true, and only
			// that caller should call EnableAllViewMans again.
			if (viewMansEnabled)
			{
				viewMansEnabled = false;
				// Kept so later code can see how the view managers were disabled;
				// EnableAllViewMans resets it to zero.
				viewMansToggleBehavior = toggleBehavior;
				// Example: if ModifyConnection is part of the flags, the mask keeps it and the
				// comparison is true.
				bool modifyConnection = ((UInt16)(viewMansToggleBehavior & ViewManEnableToggleFlags.ModifyConnection) == (UInt16)ViewManEnableToggleFlags.ModifyConnection);
				foreach (ViewMan viewMan in viewManContainer)
					viewMan.Disable(modifyConnection);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Disables all view managers with the default behavior (wait cursor).
		/// </summary>
		/// <returns>True, if all ViewMans were disabled.</returns>
		public bool DisableAllViewMans()
		{
			return DisableAllViewMans(ViewManEnableToggleFlags.WaitCursor);
		}

		/// <summary>
		/// Enable all viewmans after the call of DisableAllViewMans.
		/// </summary>
		/// <param name="immediateUpdate">Indicates that the views should be updated immediately</param>
		public void EnableAllViewMans(bool immediateUpdate)
		{
			// Does nothing when the view managers were not disabled, so a stray call is harmless.
			if (!viewMansEnabled)
			{
				foreach (ViewMan viewMan in viewManContainer)
					viewMan.Enable(immediateUpdate);
				viewMansToggleBehavior = (ViewManEnableToggleFlags)0;
				// Enabled is set last, so while views refresh in Enable the document still reports
				// disabled.
				viewMansEnabled = true;
			}
		}

		/// <summary>
		/// Remove the view from the document.
		/// </summary>
		/// <param name="view">View instance to delete</param>
		public void RemoveView(IView view)
		{
			// Removing from the list inside foreach is fine here only because the loop breaks
			// right after, before the enumerator moves on.
			foreach (IBaseObject baseObject in this.DocumentGroup.BaseObjectList)
			{
				// The cast assumes every top-level entry is a BFoil.
				BFoil foil = (BFoil)baseObject;
				BView viewFoil = foil as BView;
				if (viewFoil != null && viewFoil.View == view)
				{
					this.DocumentGroup.BaseObjectList.Remove(viewFoil);
					break;
				}
			}

			this.Views.Remove(view);
		}

		/// <summary>
		/// Package: select the object and signal selection.
		/// </summary>
		/// <param name="baseObject">to select</param>
		/// <param name="deselectCurrent">Indicates whether an deselect event should be omitted or not</param>
		public void SelectObject(BaseObject baseObject, bool deselectCurrent)
		{
			// Selection point 0 is used, since only the object matters here.
			SelectionList selList = new SelectionList();
			selList.Add(new Selection(baseObject, 0));
			SelectObjects(selList, deselectCurrent);
		}

		/// <summary>
		/// Package: select the objects and signal selection.
		/// </summary>
		/// <param name="selectionList">List of objects to select</param>
		/// <param name="deselectCurrent">Indicates whether an deselect event should be omitted or not</param>
		public void SelectObjects(SelectionList selectionList, bool deselectCurrent)
		{
			// Collected first, then signalled below, so event handlers never see a half-updated
			// selection list.
			BaseObjectCollList deselectObjects = new BaseObjectCollList();
			BaseObjectCollList selectObjects = new BaseObjectCollList();

			// With deselectCurrent the old selection is dropped and reported, and the new objects
			// are then added as a fresh selection without toggling.
			if (deselectCurrent)
			{
				deselectObjects.AddRange((BaseObjectCollList)selectedObjects);
				foreach (IBaseObject obj in selectedObjects)
					obj.IsSelected = false;
				selectedObjects.Clear();
			}

			if (selectionList != null && selectionList.Count > 0)
			{
				// With nothing selected, objects are only added; a group member pulls in its whole
				// group, and groups are expanded recursively.
				if (selectedObjects.Count == 0)
				{
					// no object currently selected, expand only bgroups
					foreach (Selection selection in selectionList)
					{
						BaseObject selObject = selection.SelectedObject;
						// Grouped objects are never selected on their own, only their whole group
						// is.
						if (selObject is BGroup || selObject.Group != null)
						{
							// first or -> only one is not null !
							BGroup group = selObject as BGroup;
							if (group == null)
								group = selObject.Group;
							if (group != null)
								SelectBGroup(group, selectedObjects, selectObjects, deselectObjects, false);
						}
						else
						{
							selObject.IsSelected = true;
							selectedObjects.Add(selObject);
							selectObjects.Add(selObject);
						}
					}
				}
				else
				{
					// some objects currently selected, expand BGroups
					foreach (Selection selection in selectionList)
					{
						BaseObject selObject = selection.SelectedObject;
						if (selObject is BGroup || selObject.Group != null)
						{
							BGroup group = selObject as BGroup;
							if (group == null)
								group = selObject.Group;
							if (group != null)
								SelectBGroup(group, selectedObjects, selectObjects, deselectObjects, true);
						}
						else
						{
							if (selectedObjects.Contains(selObject))
							{
								selectedObjects.Remove(selObject);
								selObject.IsSelected = false;
								deselectObjects.Add(selObject);
							}
							else
							{
								selectedObjects.Add(selObject);
								selObject.IsSelected = true;
								selectObjects.Add(selObject);
							}
						}
					}
				}
			}

			// signal changes in selection
			if (selectObjects.Count > 0 || deselectObjects.Count > 0)
			{
				SelectObjectEventArgs eventArgs;
				if (selectionList != null)
					eventArgs = new SelectObjectEventArgs(selectionList.BangPoint, selectionList.ViewMap);
				else
					eventArgs = new SelectObjectEventArgs(null, null);

				// Disable Viewmans
				ViewManEnableToggleFlags toggleFlags = ViewMan.DefaultViewManUpdateFlags;
				if (selectObjects.Count == 1 && deselectObjects.Count == 0)
					toggleFlags = selectObjects[0].ViewManUpdateFlags;
				if (selectObjects.Count == 0 && deselectObjects.Count == 1)
					toggleFlags = deselectObjects[0].ViewManUpdateFlags;
				// Disabled while the select and deselect notifications run, so views redraw once
				// in the finally instead of once per object.
				bool viewMansDisabled = DisableAllViewMans(toggleFlags);
				// Disable Viewmans - End

				// Document events
				try {
					// All deselections are processed before any selection, so a view manager does
					// not show both states at once.
					foreach (IBaseObject baseObject in deselectObjects)
					{
						BaseObject selObject = (BaseObject)baseObject;
						if (_DocumentDeselectingBaseObject != null)
						{
							eventArgs.BaseObject = selObject;
							_DocumentDeselectingBaseObject(this, eventArgs);
						}
						foreach (ViewMan viewMan in viewManContainer)
						{
							selObject.Deselect(viewMan);
						}
					}
					foreach (IBaseObject baseObject in selectObjects)
					{
						BaseObject selObject = (BaseObject)baseObject;
						if (_DocumentSelectingBaseObjectHandlers != null)
						{
							eventArgs.BaseObject = selObject;
							_DocumentSelectingBaseObjectHandlers(this, eventArgs);
						}
						foreach (ViewMan viewMan in viewManContainer)
						{
							BView viewFoil = selObject.objectFoil as BView;
							// A view-specific object is drawn as selected only in its own view's
							// manager; other objects are selected in every manager.
							if (viewFoil == null || !selObject.IsViewSpecific
								|| Object.ReferenceEquals(viewFoil.View.ViewMap.ViewMan, viewMan))
							{
								selObject.Select(viewMan);
							}
						}
					}

					// The modification toolbar is refreshed because the allowed actions depend on
					// the selection.
					Application.MDIParent.UpdateModificationHowButtons(true);

					if (_SelectedObjectsChangedEvent != null)
						_SelectedObjectsChangedEvent(new DocumentEventArgs(this));
				}
				finally {
					// Re-enabled in finally, so a throwing handler does not leave the views
					// frozen.
					if (viewMansDisabled)
						EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// Determine which modifications to allow based on selection.
		/// </summary>
		/// <returns>Modification flags</returns>
		public Modifications GetSelectedObjectsModifications()
		{
			// Starts with every user action, and each selected object then removes those it does
			// not allow, so the result is what all of them allow together.
			Modifications modifications =
				Modifications.Delete | Modifications.Copy |
				Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ |
				Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ |
				Modifications.MirrorByAxis | Modifications.MirrorByPlane |
				Modifications.Transform | Modifications.ChangeDrawingPriority |
				Modifications.AssignProperties;

			if (selectedObjects.Count > 0)
			{
				bool allSelectedAdditionallyInViewPlane = true;
				foreach (IBaseObject iobject in selectedObjects)
				{
					BaseObject baseObject = (BaseObject)iobject;
					// Each selected object is tested against every value of Modifications,
					// including combined values if the enum defines any.
					foreach (Modifications modification in Enum.GetValues(typeof(Modifications)))
					{
						if (!baseObject.IsMutableBy(modification))
							modifications &= ~modification;
					}
					// In-plane rotation is added only when every selected object is a 2D graphics
					// element.
					if (!(baseObject is IGrapics2DElement))
						allSelectedAdditionallyInViewPlane = false;
				}
				if (allSelectedAdditionallyInViewPlane)
					modifications |= Modifications.RotateInViewPlane;
				return modifications;
			}
			else
				return 0;
		}

		/// <summary>
		/// Delete all selected objects (Objects which are mutable for modification Delete) <see cref="Brivelin.CyCore.BaseObject.IsMutableBy"/>
		/// </summary>
		public void DeleteSelectedObjects()
		{
			// Sections need separate handling because deleting them also affects section views.
			BaseObjectCollList selectedSections = null;

			BaseObjectCollList deleteList = new BaseObjectCollList();	// List of all baseobjects for delete
			// Objects that do not allow deletion stay selected and untouched.
			foreach (IBaseObject baseObject in selectedObjects)
			{
				BaseObject obj = (BaseObject) baseObject;
				if (obj.IsMutableBy(Modifications.Delete))
				{
					deleteList.Add(obj);
					if (obj is BSection)
					{
						if (selectedSections == null)
							selectedSections = new BaseObjectCollList(4);
						selectedSections.Add(obj);
					}
				}
			}

			if (deleteList.Count == 0)
				return;

			// The check below looks for any view whose manager is not a section manager, not
			// specifically the view of the selected section.
			if (selectedSections != null && selectedSections.Count > 0)
			{
				// Deleting of selected section was requested
				bool containedByView = false;
				foreach (IView iview in docViewList)
				{
					if (iview.ViewMap != null && iview.ViewMap.ViewMan != null
						&& !(iview.ViewMap.ViewMan is ViewManSection))
					{
						containedByView = true;
						break;
					}
				}
				// When no such view exists the sections are taken out of the delete list and the
				// other objects are still deleted.
				if (!containedByView)
				{
					// None of the selected sections maintain an assosication with a view.
					// Thus it would make no sense to delete a section without loosing a section-view.
					// Therefore we remove the section from the list.
					foreach (IBaseObject section in selectedSections)
						deleteList.Remove(section);
					// after this, the list could be empty
					if (deleteList.Count == 0)
						return;
				}
				// Whether or not sections stayed in the list, the user must confirm; No cancels
				// the entire delete, including the non-section objects.
				if (selectedSections.Count > 0)
				{
					DialogResult result = System.Windows.Forms.MessageBox.Show(
						ResourceHelper.GetString("msgDeleteSectionText"),
						ResourceHelper.GetString("msgDeleteSectionTitle"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
						return;
				}
			}

			// Undo text is the type name for one object, a general text for several.
			string undoText = null;
			if (deleteList.Count > 1)
				undoText = ResourceHelper.GetString("strAllSelectedObjects");
			else
			{
				BaseObject obj = deleteList[0] as BaseObject;
				if (obj != null)
					undoText = obj.GetTypeName(TypeNameCase.NominativeSingular);
			}

			// Disable Viewmans
			bool viewMansDisabled = DisableAllViewMans(deleteList.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Handlers may cancel or replace the delete list; the original selection list is
				// never changed by that.
				RemoveObjectsEventArgs eventArgs = new RemoveObjectsEventArgs(
					this, deleteList, false, false, RemoveObjectsEventArgs.RemoveType.Delete);
				FireObjectsRemovingEvent(eventArgs);
				if (eventArgs.CancelEventArgs.Cancel)
					return;
				if (eventArgs.ResultList1 != null)
				{
					deleteList.Clear();
					deleteList.AddRange(eventArgs.ResultList1);
				}
				// When a handler empties the list, the undo text is rebuilt from ResultList2 so
				// the entry describes what the handler did.
				if (deleteList.Count == 0)
				{
					if (eventArgs.ResultList2 != null && eventArgs.ResultList2.Count == 1)
					{
						BaseObject bo = eventArgs.ResultList2[0] as BaseObject;
						if (bo != null)
							undoText = bo.GetTypeName(TypeNameCase.NominativeSingular);
					}
					else
						undoText = ResourceHelper.GetString("strAllSelectedObjects");
				}

				// Opened only after a possible cancel, so a cancelled delete leaves no empty undo
				// entry.
				docUndoManager.OpenEntry(UndoManager.UndoType.Deleted, undoText);
				foreach (IBaseObject baseObject in deleteList)
				{
					BaseObject obj = (BaseObject)baseObject;
					// Order matters: the foil is read before BaseListRemove detaches the object,
					// because FinalizeRemove still needs that foil.
					obj.InitializeRemove();
					BFoil foil = obj.Foil;
					if (foil != null)
						foil.Modified = true;
					obj.IsSelected = false;
					BaseListRemove(obj);
					// Added after removal, so the undo entry holds the removed object itself and
					// undo can reinsert it.
					DocUndoManager.AddElement(obj);
					ViewManRemove(obj, false);
					BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(obj, BaseObjectEventDescription.ObjectDocRemoved, this);
					// Sent after the object has left its foil; DocumentBaseObjectHandling
					// therefore notifies it explicitly.
					DocumentBaseObjectHandling(eventArgs2);
					selectedObjects.Remove(obj);
					obj.FinalizeRemove(foil);
				}
				// RemovedObjects is sent before the undo entry closes, so handlers can still add
				// to that entry.
				FireObjectsRemovedEvent(eventArgs);
				docUndoManager.CloseEntry();
			}
			finally
			{
				// Selection mode is restored even when the delete was cancelled or threw.
				Application.MDIParent.SetSelectionMode(true);
				if (viewMansDisabled)
					EnableAllViewMans(true);
			}
		}
		#endregion

		#region document methods - select operation
		/// <summary>
		/// Local recursive helper function for [SelectObjects]. Expands bgroup according to local predicate.
		/// </summary>
		/// <param name="bGroup">BGroup to expand</param>
		/// <param name="selectedObjects">List of selected objects</param>
		/// <param name="selectObjects">List of objects to select</param>
		/// <param name="deselectObjects">List of objects to deselect</param>
		/// <param name="toggle">Indicates wether to toggle or not</param>
		private static void SelectBGroup (BGroup bGroup, 
			BaseObjectCollList selectedObjects, BaseObjectCollList selectObjects, BaseObjectCollList deselectObjects, bool toggle)
		{
			// Groups are expanded depth first, and the nested group itself is then processed like
			// any other member.
			foreach (IBaseObject obj in bGroup.BaseObjectList)
			{
				if (obj is BGroup)
					SelectBGroup((BGroup) obj, selectedObjects, selectObjects, deselectObjects, toggle);

				if (toggle)
				{
					// Toggle mode: a selected member becomes deselected and vice versa. The
					// Contains checks stop an object being reported in both lists within one call.
					if (selectedObjects.Contains(obj))
					{
						selectedObjects.Remove(obj);
						obj.IsSelected = false;
						if (!selectObjects.Contains(obj))
							deselectObjects.Add(obj);
					}
					else
					{
						selectedObjects.Add(obj);
						obj.IsSelected = true;
						if (!selectObjects.Contains(obj))
							selectObjects.Add(obj);
					}
				}
				else
				{
					// Non-toggle mode always selects, and the Contains checks keep each list free
					// of duplicates.
					obj.IsSelected = true;
					if (!selectedObjects.Contains(obj))
						selectedObjects.Add(obj);
					if (!selectObjects.Contains(obj))
						selectObjects.Add(obj);
				}
			}
		}
		#endregion
		#region document methods - group operation
		/// <summary>
		/// Group a set of objectsToGroup in a foil into a new group
		/// </summary>
		/// <param name="foil">Foil to group in</param>
		/// <param name="objectsToGroup">Set of objectsToGroup to group</param>
		/// <param name="selectGroup">Determines wether to select crafted group or not</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void GroupObjects(BFoil foil, BaseObjectCollList objectsToGroup, bool selectGroup, UndoMode undoMode)
		{
			// Grouping fewer than two objects is ignored; objectsToGroup must not be null.
			if (foil == null || objectsToGroup.Count < 2)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objectsToGroup.ViewManUpdateFlags);
			// Disable Viewmans - End

			try
			{
				// Create new group
				BGroup bGroup = new BGroup (this, true);

				BaseObject newBaseObjectInGroup;
				foreach (IBaseObject baseObject in objectsToGroup)
				{
					newBaseObjectInGroup = baseObject as BaseObject;
					// Entries that are not BaseObject instances are skipped.
					if (newBaseObjectInGroup != null)
						bGroup.AddBaseObject(newBaseObjectInGroup);
				}

				// insert the new group to the foil
				if (undoMode == UndoMode.CreateItem)
					docUndoManager.OpenEntry(UndoManager.UndoType.GroupObjects, ResourceHelper.GetString("strGroupObjects"));
				Insert(bGroup, foil, undoMode);

				// select group
				if (selectGroup)
					SelectObject(bGroup, true);

				// Closed after the selection, so SelectObject runs while the entry is still open.
				if (undoMode == UndoMode.CreateItem)
					docUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Group all selected objects within their foils (foil-specific grouping).
		/// </summary>
		/// <param name="activeView">View for tool passing</param>
		public void GroupSelectedObjects(IView activeView)
		{
			// Needs at least two selected objects; with fewer nothing happens.
			if (activeView == null || selectedObjects.Count < 2)
				return;

			// Filter selected objects to exclude selected groups
			BaseObjectCollList objectsToGroup= new BaseObjectCollList();
			// Grouped objects are replaced by their group, so existing groups are nested whole and
			// never split.
			foreach (IBaseObject baseObject in selectedObjects)
			{
				BGroup group = baseObject.Group;
				if (group == null)
				{
					if (!objectsToGroup.Contains(baseObject))
						objectsToGroup.Add(baseObject);
				}
				else
				{
					if (!objectsToGroup.Contains(group))
						objectsToGroup.Add(group);
				}
			}

			// The new group goes into the active foil of the view.
			GroupObjects(activeView.ActiveFoil, objectsToGroup, true, UndoMode.CreateItem);
		}

		/// <summary>
		/// Ungroup a set of objectsToGroup - change parentship to parentship of removed group
		/// </summary>
		/// <param name="group">BGroup to ungroup</param>
		/// <param name="selectObjects">Determines to select objectsToGroup after ungroup or not</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void UngroupObjects(BGroup group, bool selectObjects, UndoMode undoMode)
		{
			// A null group, for example when the first selected object has no group, is ignored.
			if (group == null)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
			// Disable Viewmans - end
			try
			{
				BaseObjectCollList groupCollection = new BaseObjectCollList();

				// create new selection
				SelectionList selectList = new SelectionList();
				// The members are collected before the group is removed, because removing it may
				// change its member list.
				foreach (IBaseObject baseObject in group.BaseObjectList)
				{
					if (!selectList.Contains(baseObject))
					{
						BaseObject validObject = baseObject as BaseObject;
						if (validObject != null)
						{
							// The selection counter is cleared so each former member starts fresh
							// when selected again.
							validObject.SelectionCounter = null;
							// The member leaves the group for the group's own parent, so it
							// selects on its own again (the group keeps its list for an undo).
							validObject.ContainingGroup = group.ContainingGroup;
							selectList.Add(new Selection(baseObject as BaseObject, 0));
						}
					}
					// groupCollection only ever holds the group itself; the check just stops it
					// being added once per member.
					if (!groupCollection.Contains(group))
						groupCollection.Add(group);
				}

				// remove group
				Remove(groupCollection, undoMode, UndoManager.UndoType.UngroupObjects, ResourceHelper.GetString("strUngroupObjects"), false);

				foreach (Selection sel in selectList)
				{
					if (sel.SelectedObject != null)
						ViewManInsert(sel.SelectedObject, false);
				}

				// select objectsToGroup
				if (selectObjects)
					SelectObjects(selectList, true);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Ungroup all selected objectsToGroup.
		/// </summary>
		/// <param name="activeView">View for tool passing</param>
		public void UngroupSelectedObjects(IView activeView)
		{
			// Only the group of the first selected object is ungrouped; the other selected objects
			// are ignored.
			if (activeView == null || selectedObjects.Count < 1)
				return;

			BGroup group = selectedObjects[0].Group;
			UngroupObjects(group, true, UndoMode.CreateItem);
		}
		#endregion

		#region document methods - insert operation(s)
		/// <summary>
		/// Insert a previously deleted BaseObject and signal insertion.
		/// </summary>
		/// <param name="baseObject">BaseObject to insert</param>
		/// <param name="foil">Foil to insert the object to</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="reactive">Indicates that following reactions on that event should done as quickly as possible; is passed to the BaseObject[SendEvents]</param>
		/// <param name="sendEvents">When [false] no events are sent to the outer world (in most cases documents or scene), it is just a reset of a document foil</param>
		public void Insert(BaseObject baseObject, BFoil foil, UndoMode undoMode, bool reactive, bool sendEvents)
		{
			// Unlike the list overload, a null object throws instead of being ignored.
			if (baseObject == null)
				throw new CyUtil.BaseArgumentNullException("baseObject");

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BaseObjectCollList objectsToInsert = new BaseObjectCollList(1);
				objectsToInsert.Add(baseObject);
				// sendEvents false is used when a foil is only being reset; observers then hear
				// nothing, but the object is still inserted, shown and recorded for undo.
				InsertObjectsEventArgs eventArgs = new InsertObjectsEventArgs(this, objectsToInsert, false, false);
				if (sendEvents)
					FireObjectsInsertingEvent(eventArgs);
				// The object's own hooks run in a fixed order: InitializeInsert, then foil insert,
				// view insert, undo record, events, and FinalizeInsert last.
				baseObject.InitializeInsert(sendEvents);
			
				// A null foil means the object must itself be a BFoil and is added at the top
				// level of the document.
				BaseListInsert(baseObject, foil);
				if (foil != null)
					foil.Modified = true;
				ViewManInsert(baseObject, false);
				// The element is recorded only when a caller opened an entry; without one,
				// CreateItem silently records nothing.
				if (undoMode == UndoMode.CreateItem && docUndoManager.CurrentEntry != null)
					docUndoManager.AddElement(baseObject);

				if (sendEvents)
				{
					BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(baseObject, BaseObjectEventDescription.ObjectDocInserted, this);
					eventArgs2.Reactive = reactive;
					DocumentBaseObjectHandling(eventArgs2);
				}

				if (sendEvents)
					FireObjectsInsertedEvent(eventArgs);
				baseObject.FinalizeInsert(sendEvents);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Insert a previously deleted BaseObject and signal insertion.
		/// </summary>
		/// <param name="baseObject">BaseObject to insert</param>
		/// <param name="foil">Foil to insert the object to</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="reactive">Indicates that following reactions on that event should done as quickly as possible</param>
		public void Insert(BaseObject baseObject, BFoil foil, UndoMode undoMode, bool reactive)
		{
			Insert(baseObject, foil, undoMode, reactive, true);
		}

		/// <summary>
		/// Insert a previously deleted BaseObject and signal insertion.
		/// </summary>
		/// <param name="baseObject">BaseObject to insert</param>
		/// <param name="foil">Foil to insert the object to</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void Insert(BaseObject baseObject, BFoil foil, UndoMode undoMode)
		{
			Insert(baseObject, foil, undoMode, false);
		}

		/// <summary>
		/// Insert a previously deleted BaseObject and signal insertion.
		/// </summary>
		/// <param name="baseObject">BaseObject to insert</param>
		/// <param name="foil">Foil to insert the object to</param>
		/// <param name="undoText">Additional text for undo description</param>
		public void Insert(BaseObject baseObject, BFoil foil, string undoText)
		{
			// Null or empty text becomes the object's type name, so the undo list always shows a
			// label.
			if (undoText == null || undoText.Length == 0)
				undoText = baseObject.GetTypeName(TypeNameCase.NominativeSingular);
			docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);
			Insert(baseObject, foil, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}

		/// <summary>
		/// Insert a previously deleted BaseObject and signal insertion.
		/// </summary>
		/// <param name="baseObject">BaseObject to insert</param>
		/// <param name="foil">Foil to insert the object to</param>
		public void Insert(BaseObject baseObject, BFoil foil)
		{
			// The empty string makes the overload above use the type name as undo text.
			Insert(baseObject, foil, string.Empty);
		}

		/// <summary>
		/// Insert previously deleted BaseObjects and signal insertion.
		/// </summary>
		/// <param name="baseObjectList">BaseObject reference collection to insert</param>
		/// <param name="foil">Foil to which the objects are inserted to</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void Insert(BaseObjectCollList baseObjectList, BFoil foil, UndoMode undoMode)
		{
			Insert(baseObjectList, foil, undoMode, false);
		}

		/// <summary>
		/// Insert previously deleted BaseObjects and signal insertion.
		/// </summary>
		/// <param name="baseObjectList">BaseObject reference collection to insert</param>
		/// <param name="foil">Foil to which the objects are inserted to</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="singleEventOnly">Indicates, that only one single inserted objects event should be fired on the whole objects insert.</param>
		public void Insert(BaseObjectCollList baseObjectList,
			BFoil foil, UndoMode undoMode, bool singleEventOnly)
		{
			// Null or empty lists are ignored. The foil must be non-null here, unlike the
			// single-object overload.
			if (baseObjectList == null || baseObjectList.Count == 0)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObjectList.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				InsertObjectsEventArgs eventArgs = new InsertObjectsEventArgs(this, baseObjectList, false, false);
				// The foil's InitializeInsert runs before any object is added, so it sees the
				// state before the insert.
				FireObjectsInsertingEvent(eventArgs);
				FoilUpdateResult updateResult = foil.InitializeInsert(baseObjectList);
				BaseObject baseObject;
				foreach (IBaseObject iobject in baseObjectList)
				{
					baseObject = (BaseObject)iobject;
					// All objects go in before the foil is finalized, so the foil updates once for
					// the whole batch.
					BaseListInsert(baseObject, foil);
				}
				foil.Modified = true;
				// With singleEventOnly false, the foil's FinalizeInsert handles undo recording and
				// view insertion; otherwise it is done here per object.
				if (singleEventOnly == false)
					foil.FinalizeInsert(baseObjectList, undoMode, updateResult);
				else
				{
					foreach (IBaseObject iobject in baseObjectList)
					{
						baseObject = (BaseObject)iobject;
						baseObject.FinalizeInsert();
						if (undoMode == UndoMode.CreateItem && docUndoManager.CurrentEntry != null)
							docUndoManager.AddElement(baseObject);
						ViewManInsert(baseObject, false);
					}
				}
				FireObjectsInsertedEvent(eventArgs);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Insert previously deleted BaseObjects and signal insertion.
		/// </summary>
		/// <param name="baseObjectList">BaseObject reference collection to insert</param>
		/// <param name="foil">Foil to which the objects are inserted to</param>
		/// <param name="undoText">Additional text for undo description</param>
		public void Insert(BaseObjectCollList baseObjectList, BFoil foil, string undoText)
		{
			// Wraps the list insert in one undo entry named by the caller.
			docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);
			Insert(baseObjectList, foil, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}
		#endregion

		#region document methods - undo insert operation(s)
		/// <summary>
		/// Undo the last insert-operation from the undo/redo-manager and signal insertion.
		/// </summary>
		public void UndoInsert(BaseObject baseObject, BFoil foil)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Here InitializeInsert runs before the inserting event, unlike Insert, where the
				// event comes first.
				baseObject.InitializeInsert();
				BaseObjectCollList objectsToInsert = new BaseObjectCollList();
				objectsToInsert.Add(baseObject);
				// The two true flags mark this insert args as coming from undo.
				InsertObjectsEventArgs eventArgs = new InsertObjectsEventArgs(this, objectsToInsert, true, true);
				FireObjectsInsertingEvent(eventArgs);
				BaseListInsert(baseObject, foil);
				if (foil != null)
					foil.Modified = true;
				ViewManInsert(baseObject, false);
				// ObjectUndoInserted lets objects tell an undo reinsert from a new insert.
				BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(baseObject, BaseObjectEventDescription.ObjectUndoInserted, this);
				DocumentBaseObjectHandling(eventArgs2);
				FireObjectsInsertedEvent(eventArgs);
				baseObject.FinalizeInsert();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Insert the object exclusively into its own foil.
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="viewMap">IViewMap</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void InsertExclusively(BaseObject baseObject, IViewMap viewMap, UndoMode undoMode)
		{
			// The object always goes into the view foil of the given map, whatever foil it was in
			// before.
			if (baseObject == null)
				throw new CyUtil.BaseArgumentNullException("baseObject");
			if (viewMap == null)
				throw new CyUtil.BaseArgumentNullException("viewMap");
			BView baseFoil = viewMap.ViewFoil;
			if (baseFoil == null)
				throw new CyUtil.BaseArgumentException("The given viewmap has no valid viewfoil (IViewMap.ViewFoil).", "viewMap");
			ViewMan viewMan = viewMap.ViewMan;
			if (viewMan == null)
				throw new CyUtil.BaseArgumentException("The given viewmap has no valid viewmanager (IViewMap.ViewMan).", "viewMap");

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Marked view-specific before insertion, so later view updates and selection treat
				// it as belonging to this one view.
				baseObject.IsViewSpecific = true;
				baseObject.InitializeInsert(true);
				BaseListInsert(baseObject, baseFoil);
				baseFoil.Modified = true;
				// Added only to this map's view manager, not to the other view managers.
				viewMan.InsertRepresentation(baseObject);
				if (undoMode == UndoMode.CreateItem && docUndoManager.CurrentEntry != null)
					docUndoManager.AddElement(baseObject);
				BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(
					baseObject, BaseObjectEventDescription.ObjectDocInserted, this);
				DocumentBaseObjectHandling(eventArgs);
				baseObject.FinalizeInsert(true);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Insert the object exclusively into its own foil.
		/// </summary>
		/// <param name="baseObject">BaseObject</param>
		/// <param name="viewMap">IViewMap</param>
		/// <param name="undoText">Additional text for undo description</param>
		public void InsertExclusively(BaseObject baseObject, IViewMap viewMap, string undoText)
		{
			docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);
			InsertExclusively(baseObject, viewMap, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}

		/// <summary>
		/// Insert the object exclusively into its own foil.
		/// </summary>
		/// <param name="baseObjectList">BaseObjectCollList</param>
		/// <param name="viewMap">IViewMap</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void InsertExclusively(BaseObjectCollList baseObjectList, IViewMap viewMap, UndoMode undoMode)
		{
			// The undoMode argument is ignored here; this overload always records undo elements.
			InsertExclusively(baseObjectList, viewMap, UndoMode.CreateItem, false);
		}

		/// <summary>
		/// Insert the object exclusively into its own foil.
		/// </summary>
		/// <param name="baseObjectList">BaseObjectCollList</param>
		/// <param name="viewMap">IViewMap</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="singleEventOnly">Indicates, that only one single inserted objects event should be fired on the whole objects insert.</param>
		public void InsertExclusively(BaseObjectCollList baseObjectList, IViewMap viewMap, 
			UndoMode undoMode, bool singleEventOnly)
		{
			if (baseObjectList == null)
				throw new CyUtil.BaseArgumentNullException("baseObjectList");
			if (viewMap == null)
				throw new CyUtil.BaseArgumentNullException("viewMap");
			BView baseFoil = viewMap.ViewFoil;
			if (baseFoil == null)
				throw new CyUtil.BaseArgumentException("The given viewmap has no valid viewfoil (IViewMap.ViewFoil).", "viewMap");
			ViewMan viewMan = viewMap.ViewMan;
			if (viewMan == null)
				throw new CyUtil.BaseArgumentException("The given viewmap has no valid viewmanager (IViewMap.ViewMan).", "viewMap");

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObjectList.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				InsertObjectsEventArgs eventArgs = new InsertObjectsEventArgs(this, baseObjectList, false, false);
				FireObjectsInsertingEvent(eventArgs);

				BaseObject baseObject;
				// All objects are added to the view foil first, then each is finalized and shown,
				// so the objects can see one another during finalization.
				foreach (IBaseObject iBaseObject in baseObjectList)
				{
					baseObject = (BaseObject)iBaseObject;
					baseObject.IsViewSpecific = true;
					baseObject.InitializeInsert();
					BaseListInsert(baseObject, baseFoil);
				}
				baseFoil.Modified = true;
			
				BaseObject part;
				BaseObjectEventArgs eventArgs2;
				foreach (IBaseObject iBaseObject in baseObjectList)
				{
					part = (BaseObject)iBaseObject;
					// With singleEventOnly the per-object document notification is skipped, and
					// only the InsertedObjects event for the whole list is raised.
					if (!singleEventOnly)
					{
						eventArgs2 = new BaseObjectEventArgs(part, BaseObjectEventDescription.ObjectDocInserted, this);
						DocumentBaseObjectHandling(eventArgs2);
					}
					part.FinalizeInsert();
					if (undoMode == UndoMode.CreateItem && docUndoManager.CurrentEntry != null)
						docUndoManager.AddElement(part);
					viewMan.InsertRepresentation(part);
				}

				FireObjectsInsertedEvent(eventArgs);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Insert the objects exclusively into its own foil.
		/// </summary>
		/// <param name="baseObjectList">BaseObjectCollList</param>
		/// <param name="viewMap">IViewMap</param>
		/// <param name="undoText">Additional text for undo description</param>
		public void InsertExclusively(BaseObjectCollList baseObjectList, IViewMap viewMap, string undoText)
		{
			docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);
			InsertExclusively(baseObjectList, viewMap, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}

		/// <summary>
		/// Insert the object into the document's internal foil.
		/// </summary>
		/// <param name="baseObject">BaseObject to inswer</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void InsertInternally(BaseObject baseObject, UndoMode undoMode)
		{
			// Throws BaseNullReferenceException when the document has no internal foil.
			BFoilInternal foil = FoilInternal;
			Insert(baseObject, (BFoil) foil, undoMode);
		}

		/// <summary>
		/// Insert the object into the document's internal foil.
		/// </summary>
		/// <param name="baseObject">BaseObject to inswer</param>
		/// <param name="undoText">Additional text for undo description</param>
		public void InsertInternally(BaseObject baseObject, string undoText)
		{
			docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);
			InsertInternally(baseObject, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}
		#endregion

		#region document methods - remove operation(s)
		/// <summary>
		/// Remove a BaseObject and signal removal.
		/// </summary>
		/// <param name="baseObject">BaseObject to remove</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="reactive">Indicates that following reactions on that event should done as quickly as possible; is passed to the BaseObject[SendEvents]</param>
		/// <param name="sendEvents">When [false] no events are sent to the outer world (in most cases documents or scene), it is just a reset of a document foil</param>
		public void Remove(BaseObject baseObject, UndoMode undoMode, bool reactive, bool sendEvents)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// InitializeRemove runs before the RemovingObjects event here, while
				// DeleteSelectedObjects raises the event first.
				baseObject.InitializeRemove(sendEvents);
				BaseObjectCollList objectsToInsert = new BaseObjectCollList(1);
				objectsToInsert.Add(baseObject);
				// The list is named objectsToInsert but holds the object being removed.
				RemoveObjectsEventArgs eventArgs = new RemoveObjectsEventArgs(
					this, objectsToInsert, reactive, false);
				if (sendEvents)
					FireObjectsRemovingEvent(eventArgs);
				// The foil is read before BaseListRemove clears the link, because FinalizeRemove
				// needs it.
				BFoil foil = baseObject.Foil;
				if (foil != null)
					foil.Modified = true;
				// The object's own flag is cleared, but it is not taken out of selectedObjects, so
				// that list can still contain the removed object.
				baseObject.IsSelected = false;
				BaseListRemove(baseObject);
				// Recorded only when a caller opened an undo entry; otherwise CreateItem records
				// nothing.
				if (undoMode == UndoMode.CreateItem && DocUndoManager.CurrentEntry != null)
					DocUndoManager.AddElement(baseObject);
				ViewManRemove(baseObject, false);
				if (sendEvents)
				{
					BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(
						baseObject, BaseObjectEventDescription.ObjectDocRemoved, this, reactive);
					this.DocumentBaseObjectHandling(eventArgs2);
					FireObjectsRemovedEvent(eventArgs);
				}
				baseObject.FinalizeRemove(foil);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Remove a BaseObject and signal removal.
		/// </summary>
		/// <param name="baseObject">BaseObject to remove</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="reactive">Indicates that following reactions on that event should done as quickly as possible</param>
		public void Remove(BaseObject baseObject, UndoMode undoMode, bool reactive)
		{
			Remove(baseObject, undoMode, reactive, true);
		}

		/// <summary>
		/// Remove a BaseObject and signal removal.
		/// </summary>
		/// <param name="baseObject">BaseObject to remove</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void Remove(BaseObject baseObject, UndoMode undoMode)
		{
			Remove(baseObject, undoMode, false);
		}

		/// <summary>
		/// Remove a BaseObject and signal removal (together with an entry in the undo-manager)
		/// </summary>
		/// <param name="baseObject">BaseObject to remove</param>
		public void Remove(BaseObject baseObject)
		{
			// Opens and closes its own entry named after the object's type.
			docUndoManager.OpenEntry(UndoManager.UndoType.Deleted, baseObject.GetTypeName(TypeNameCase.NominativeSingular));
			Remove(baseObject, UndoMode.CreateItem);
			docUndoManager.CloseEntry();
		}

		/// <summary>
		/// Remove previously deleted BaseObjects and signal removal.
		/// </summary>
		/// <param name="baseObjectList">BaseObject reference collection to remove</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		/// <param name="undoType">Undo type of the undo entry</param>
		/// <param name="undoText">Text of the undo entry</param>
		/// <param name="reactive">Indicates that following reactions on that event should done as quickly as possible</param>
		public void Remove(BaseObjectCollList baseObjectList, UndoMode undoMode,
			UndoManager.UndoType undoType, string undoText, bool reactive)
		{
			// Unlike the single-object overload, this works per foil: each foil's InitializeRemove
			// and FinalizeRemove handle the actual removal.
			if (baseObjectList == null)
				throw new BaseArgumentNullException("baseObjectList");
			if (baseObjectList.Count == 0)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObjectList.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				RemoveObjectsEventArgs eventArgs = new RemoveObjectsEventArgs(
					this, baseObjectList, reactive, false);
				FireObjectsRemovingEvent(eventArgs);
				BaseObjectCollList foils = new BaseObjectCollList();

				BaseObject baseObject;
				// Collects each distinct parent foil once; objects without a foil add a single
				// null entry, which is skipped below.
				foreach (IBaseObject iobject in baseObjectList)
				{
					baseObject = (BaseObject) iobject;
					if (!foils.Contains(baseObject.Foil))
					foils.Add(baseObject.Foil);
				}
				// The entry is opened after the RemovingObjects event, so handlers of that event
				// do not write into it.
				if (undoMode == UndoMode.CreateItem)
					docUndoManager.OpenEntry(undoType, undoText);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject) iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeRemove(baseObjectList, undoMode);
				}
				// Finalized in reverse order of collection, matching how the foils were
				// initialized.
				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if(foil != null)
					{
						foil.Modified = true;
						foil.FinalizeRemove(baseObjectList, foil.Tag as FoilUpdateResult);
					}
				}
				if (undoMode == UndoMode.CreateItem)
					docUndoManager.CloseEntry();

				// Raised after the entry is closed, unlike DeleteSelectedObjects.
				FireObjectsRemovedEvent(eventArgs);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Remove previously deleted BaseObjects and signal removal.
		/// </summary>
		/// <param name="baseObjectList">BaseObject reference collection to remove</param>
		/// <param name="undoMode">Enum for marking document inserts and removes to be undoable or not.</param>
		public void Remove(BaseObjectCollList baseObjectList, UndoMode undoMode)
		{
			// Records undo under a general plural label; with UndoMode.None no entry is opened.
			Remove(baseObjectList, undoMode, UndoManager.UndoType.Deleted, ResourceHelper.GetString("strBaseObjectPlural"), false);
		}
		#endregion

		#region document methods - undo remove operation(s)
		/// <summary>
		/// Undo the insertion of BaseObjects by removing them and signal removal.
		/// </summary>
		/// <param name="objectsToDelete">BaseObject reference collection to remove</param>
		public void UndoRemove(BaseObjectCollList objectsToDelete)
		{
			// The list must not be null. A handler can cancel or replace the list; replacing
			// changes the caller's list in place.
			if (objectsToDelete.Count == 0)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objectsToDelete.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				RemoveObjectsEventArgs eventArgs = new RemoveObjectsEventArgs(
					this, objectsToDelete, false, true, RemoveObjectsEventArgs.RemoveType.Delete);
				FireObjectsRemovingEvent(eventArgs);
				if (eventArgs.CancelEventArgs.Cancel)
					return;
				if (eventArgs.ResultList1 != null)
				{
					objectsToDelete.Clear();
					objectsToDelete.AddRange(eventArgs.ResultList1);
				}
				foreach (IBaseObject iobject in objectsToDelete)
				{
					BaseObject obj = (BaseObject)iobject;
					// Same order as DeleteSelectedObjects, except nothing is recorded for undo,
					// since undo is replaying an entry.
					obj.InitializeRemove();
					BFoil foil = obj.Foil;
					if (foil != null)
						foil.Modified = true;
					obj.IsSelected = false;
					BaseListRemove(obj);
					ViewManRemove(obj, false);
					BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(
						obj, BaseObjectEventDescription.ObjectUndoRemoved, this);
					this.DocumentBaseObjectHandling(eventArgs2);
					// Also dropped from the selection list, so a later selection does not keep a
					// removed object.
					selectedObjects.Remove(obj);
					obj.FinalizeRemove(foil);
				}
				FireObjectsRemovedEvent(eventArgs);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Undo the last insert-operation by removing the object and signal removal.
		/// </summary>
		public void UndoRemove(BaseObject baseObject)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// This single-object undo path cannot be cancelled; the RemovingObjects event is
				// only informational here.
				BaseObjectCollList objectsToDelete = new BaseObjectCollList();
				objectsToDelete.Add(baseObject);
				RemoveObjectsEventArgs eventArgs = new RemoveObjectsEventArgs(
					this, objectsToDelete, false, true, RemoveObjectsEventArgs.RemoveType.Delete);
				FireObjectsRemovingEvent(eventArgs);
				// undo
				baseObject.InitializeRemove();
				BFoil foil = baseObject.Foil;
				if (foil != null)
					foil.Modified = true;
				// The object is not removed from selectedObjects or unselected here, unlike the
				// list overload.
				BaseListRemove(baseObject);
				ViewManRemove(baseObject, false);
				BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(
					baseObject, BaseObjectEventDescription.ObjectUndoRemoved, this);
				this.DocumentBaseObjectHandling(eventArgs2);
				FireObjectsRemovedEvent(eventArgs);
				baseObject.FinalizeRemove(foil);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		#endregion
		#region document methods - undo and redo - operation(s)
		/// <summary>
		/// Undo the last replace-operation from the undo/redo-manager and signal replacement.
		/// </summary>
		/// <param name="removingObject">baseObject to remove</param>
		/// <param name="insertingObject">baseObject to insert newly</param>
		public void UndoChangeReplaceObject(BaseObject removingObject, BaseObject insertingObject)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(insertingObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Swaps one object for another in the same foil; the new object takes the foil of
				// the one it replaces.
				removingObject.InitializeRemove();
				BFoil foil = removingObject.Foil;

				if (foil != null)
					foil.Modified = true;

				// Observers are told about the swap while the old object is still in its foil, and
				// the args name the new object.
				BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(removingObject, 
					BaseObjectEventDescription.ObjectUndoChanged, insertingObject);
				this.DocumentBaseObjectHandling(eventArgs);

				// Both objects move directly through RemoveFromFoil and InsertToFoil, not through
				// the document's insert and remove paths, so no insert or remove events are
				// raised.
				removingObject.RemoveFromFoil(this);
				removingObject.FinalizeRemove(foil);

				// The selection list follows the IsSelected flags of the swapped objects, so the
				// replacement keeps the old selection state.
				if (removingObject.IsSelected)
					selectedObjects.Remove(removingObject);

				insertingObject.InitializeInsert();
				insertingObject.InsertToFoil(this, foil);

				if (insertingObject.IsSelected && !selectedObjects.Contains(insertingObject))
					selectedObjects.Add(insertingObject);

				eventArgs = new BaseObjectEventArgs(insertingObject, BaseObjectEventDescription.ObjectChanged, null);
				insertingObject.ForwardBaseObjectModified(eventArgs);

				eventArgs = new BaseObjectEventArgs(insertingObject, 
					BaseObjectEventDescription.ObjectUndoInserted, removingObject, true);
				// The true flag on these args marks it as part of undo; UpdateModified receives
				// the old object as data.
				insertingObject.UpdateModified(eventArgs);
				insertingObject.FinalizeInsert();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Reinsert deleted and deallocated BaseObjects and signal insertion.
		/// </summary>
		/// <param name="objects">List of objects to reinsert</param>
		public void ReInsertDeletedObjects(BaseObjectCollList objects)
		{
			// The list must not be null. Handlers of the inserting event can cancel, or replace
			// the list in place, before any view change happens.
			if (objects.Count == 0)
				return;
			InsertObjectsEventArgs eventArgs = new InsertObjectsEventArgs(this, objects, false, true);
			FireObjectsInsertingEvent(eventArgs);
			if (eventArgs.CancelEventArgs.Cancel)
				return;
			if (eventArgs.ResultList1 != null)
			{
				objects.Clear();
				objects.AddRange(eventArgs.ResultList1);
			}

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				foreach (IBaseObject iobject in objects)
				{
					BaseObject baseObject = (BaseObject) iobject;
					baseObject.InitializeInsert();
					BFoil foil = baseObject.Foil;

					// baseObject recreation
					#region baseObject
					if (foil == null)
					{
						if (baseObject is BFoil)
							BaseListInsert(baseObject, null);
						else
						{
							// If no foil is found, BaseListInsert receives null and throws for
							// objects that are not foils.
							foil = FindBaseObjectByGuid(baseObject.objectFoilGuid) as BFoil;
							BaseListInsert(baseObject, foil);
						}
					}
					else
						BaseListInsert(baseObject, foil);
					#endregion

					if (foil != null)
						foil.Modified = true;

					ViewManInsert(baseObject, false);
					BaseObjectEventArgs eventArgs2 = new BaseObjectEventArgs(
						baseObject, BaseObjectEventDescription.ObjectUndoInserted, this);
					this.DocumentBaseObjectHandling(eventArgs2);
					baseObject.FinalizeInsert();
				}
				FireObjectsInsertedEvent(eventArgs);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		#endregion

		#region document methods - Update operation(s) -> changes and transformations on BaseObjects (which simply does not remove those objects from scenegraph)
		/// <summary>
		/// Modify properties of selected objects using selection properties dialog or objects tasks.
		/// </summary>
		/// <param name="viewMap">IViewMap of the caller</param>
		public void PropertiesDialog(IViewMap viewMap)
		{
			// Nothing is shown with an empty selection.
			if (selectedObjects.Count == 0)
				return;

			// Try to reroute properties dialog to
			ReroutePropertiesDialogEventArgs rerouteDlgArgs = new ReroutePropertiesDialogEventArgs(this, selectedObjects, viewMap);
			FireReroutePropertiesDialogEvent(rerouteDlgArgs);

			// A rerouted dialog replaces the built-in one completely; the changed event lists only
			// the objects the handler reports.
			if (rerouteDlgArgs.called)
			{
				if (rerouteDlgArgs.DialogResult == DialogResult.OK)
				{
					ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, rerouteDlgArgs.ChangedObjects);
					FireObjectsChangedEvent(eventArgs);
				}
				return;
			}

			DialogResult result = DialogResult.Cancel;

			// A single object uses its default task when it has one; that path never raises
			// ChangedObjects, because result stays Cancel.
			if (selectedObjects.Count == 1)
			{
				BaseObject baseObject = selectedObjects[0] as BaseObject;
				IDefaultTaskCustomizer defaultTask = baseObject as IDefaultTaskCustomizer;
				if (defaultTask != null)
				{
					defaultTask.OnDefaultTask(viewMap, null);
				}
				else if (baseObject != null)
					result = baseObject.ShowDialog(Application.MDIWindow);
			}
			else
			{
				// Several objects are edited together in one tree dialog.
				CyTreeDialog dialog = new CyTreeDialog();
				dialog.CustomizedDialogTitle = ResourceHelper.GetString("strMultiSelectionDialogTitle");
				result = dialog.ShowDialog(Application.MDIWindow, null, selectedObjects);
			}

			if (result == DialogResult.OK)
			{
				// The event lists the whole selection, whether or not every object actually
				// changed.
				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, selectedObjects);
				FireObjectsChangedEvent(eventArgs);
			}
		}

		/// <summary>
		/// Change the drawing priority of a BaseObject and signal change.s
		/// </summary>
		/// <param name="priority">New priority</param>
		/// <param name="baseObject">BaseObject to use</param>
		public void ChangeBaseObjectDrawingPriority(BaseObject baseObject, int priority)
		{
			// Priority is applied in every view manager.
			foreach (ViewMan viewMan in viewManContainer)
			{
				baseObject.ChangeDrawingPriority(viewMan, priority);
			}
		}

		/// <summary>
		/// Move selected objects.
		/// </summary>
		/// <param name="activeView">View for tool passing and objecct determination</param>
		/// <param name="withReferencePoint">indicates that there should be a reference point for pasting, if the view is a 2d-view</param>
		public void MoveSelection(IView activeView, bool withReferencePoint)
		{
			if (selectedObjects.Count > 0)
			{
				Tool tool = null;
				if (selectedObjects.Count == 1)
				{
					// A single object can supply its own move tool; the generic ToolMove is used
					// only when it does not.
					BaseObject obj = (BaseObject) selectedObjects[0];
					tool = obj.GetMutationTool(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
				}
				if (tool == null)
				{
					ToolMove.ToolMoveFlags flags = ToolMove.ToolMoveFlags.ShowOptionsControl;
					if (withReferencePoint)
						flags |= ToolMove.ToolMoveFlags.WithReferencePoint;
					tool = new ToolMove(this, activeView.ActiveFoil, flags);
				}
				// activeView must not be null here, unlike RotateSelection.
				activeView.Document.ToolStack.Push(tool, true);
			}
		}
		
		/// <summary>
		/// Rotate selected objects.
		/// </summary>
		/// <param name="activeView">View for tool passing</param>
		/// <param name="axis">Axis</param>
		/// <param name="withReferencePoint">indicates that there should be a reference point for pasting, if the view is a 2d-view</param>
		public void RotateSelection(IView activeView, Brivelin.CyMath.Util.AxisType axis, bool withReferencePoint)
		{
			if (activeView == null || activeView.ViewMap == null)
				return;

			// The selection is read from the view's document, which should be this document.
			if (activeView.Document.SelectedObjects.Count > 0)
			{
				ToolRotate tool = new ToolRotate(
					this, activeView.ActiveFoil, null, null, Tool.ExclusiveMode.Exclusive, axis, withReferencePoint);
				activeView.Document.ToolStack.Push(tool, true);
			}
		}
		
		/// <summary>
		/// Rotate selected objects in 2D views within to the plane.
		/// </summary>
		/// <param name="activeView">2D-View for tool passing</param>
		/// <param name="withReferencePoint">indicates that there should be a reference point for pasting, if the view is a 2d-view</param>
		public void RotateSelectionInViewPlane(IView activeView, bool withReferencePoint)
		{
			// Only for 2D view maps; other views are ignored.
			if (activeView == null || activeView.ViewMap == null || !(activeView.ViewMap is ViewMap2D))
				return;
			if (activeView.Document.SelectedObjects.Count > 0)
			{
				ToolRotateInViewPlane tool = new ToolRotateInViewPlane(
					this, activeView.ActiveFoil, activeView, withReferencePoint);
				activeView.Document.ToolStack.Push(tool, true);
			}
		}

		/// <summary>
		/// Move a single object and signal move.
		/// </summary>
		/// <param name="theObject">Object to move</param>
		/// <param name="translation">Translation vector</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MoveObject(BaseObject theObject, Vector3 translation, bool createUndoEntry)
		{
			// build a BaseObjectCollList and insert theObject
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			// One vector for one object; MoveObjects uses entry 0 for objects past the end of the
			// list.
			Vector3List translations = new Vector3List(1);
			translations.Add(translation);

			MoveObjects(objects, translations, createUndoEntry);
		}

		/// <summary>
		/// Move a list of objects and signal move.
		/// </summary>
		/// <param name="objects">List of objects to move</param>
		/// <param name="translations">List of translation vectors to use</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MoveObjects(BaseObjectCollList objects, Vector3List translations, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Each distinct parent foil is collected once, so each foil is initialized and
				// finalized only once per move.
				BaseObjectCollList foils = new BaseObjectCollList();
				BaseObject baseObject;
				foreach (IBaseObject iobject in objects)
				{
					baseObject = (BaseObject)iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}

				// The undo entry must be open before the foils initialize, because
				// InitializeTransform may record elements in it.
				if (createUndoEntry)
					DocPrepareUndo(objects, UndoManager.UndoType.Moved, translations);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject)iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeTransform(objects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				for (int index = 0; index < objects.Count; index++)
				{
					BaseObject object2Move = objects[index] as BaseObject;
					Vector3 translationVector;
					// Example: three objects with one vector all move by translations[0]. The list
					// must not be empty.
					if (index < 0 || index >= translations.Count)
						translationVector = translations[0];
					else
						translationVector = translations[index];
					// Null or almost-zero vectors are skipped, so such objects do not cause a move
					// notification.
					if (object2Move != null && translationVector != null && !Brivelin.CyMath.Util.NearZero(translationVector.LengthSquared))
						object2Move.Move(translationVector, false);
				}

				// Foils are finalized in reverse order, matching the nested order of their
				// initialization.
				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeTransform(objects, BaseObjectEventDescription.ObjectMoved, translations, foil.Tag as FoilUpdateResult);
					}
				}

				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, objects);
				FireObjectsChangedEvent(eventArgs);

				// Closed after ChangedObjects, so handlers may still add to the entry.
				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Reshape a object. The dialog of the baseObject will processed if parameters are default ones
		/// </summary>
		/// <param name="baseObject">Object to reshape</param>
		/// <param name="reshapeData">BaseObjectEventDataReshaped</param>
		/// <param name="createUndoEntry">Is this an undoable entry?</param>
		public void ReshapeObject(BaseObject baseObject, 
			BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			BaseObjectCollList baseObjects = new BaseObjectCollList(1);
			baseObjects.Add(baseObject);
			// One data entry serves the single object.
			System.Collections.Generic.List<BaseObjectEventDataReshaped> reshapeDataList = new System.Collections.Generic.List<BaseObjectEventDataReshaped>();
			reshapeDataList.Add(reshapeData);
			ReshapeObjects(baseObjects, reshapeDataList, createUndoEntry);
		}

		/// <summary>
		/// Reshape baseObjects. The dialog of the baseObject will be processed if parameters are default ones.
		/// </summary>
		/// <param name="baseObjects">Objects to reshape</param>
		/// <param name="reshapeDataList">List of BaseObjectEventDataReshaped</param>
		/// <param name="createUndoEntry">Is this an undoable entry?</param>
		public void ReshapeObjects(BaseObjectCollList baseObjects, 
			System.Collections.Generic.List<BaseObjectEventDataReshaped> reshapeDataList, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(baseObjects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BaseObjectCollList foils = new BaseObjectCollList();
				BaseObject baseObject;
				foreach (IBaseObject iobject in baseObjects)
				{
					baseObject = (BaseObject)iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}

				// Opened before the foils initialize, for the same reason as in MoveObjects.
				if (createUndoEntry)
					DocPrepareUndo(baseObjects, UndoManager.UndoType.Reshaped, reshapeDataList);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject)iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeReshape(baseObjects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				for (int index = 0; index < baseObjects.Count; index++)
				{
					BaseObject object2Reshape = baseObjects[index] as BaseObject;
					BaseObjectEventDataReshaped reshapeObjectVector;
					// As in MoveObjects, objects past the end of the data list use entry 0, which
					// must exist.
					if (index < 0 || index >= reshapeDataList.Count)
						reshapeObjectVector = reshapeDataList[0];
					else
						reshapeObjectVector = reshapeDataList[index];
					if (object2Reshape != null && reshapeObjectVector != null)
						object2Reshape.Reshape(reshapeObjectVector, false);
				}

				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeReshape(baseObjects, BaseObjectEventDescription.ObjectReshaped, reshapeDataList, foil.Tag as FoilUpdateResult);
					}
				}

				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, baseObjects);
				FireObjectsChangedEvent(eventArgs);

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		/// <summary>
		/// Rotate a single object and signal rotation.
		/// </summary>
		/// <param name="theObject">Object to rotate</param>
		/// <param name="center">Center of rotation</param>
		/// <param name="axis">Rotation axis</param>
		/// <param name="angle">Rotation angle</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void RotateObject(BaseObject theObject, Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			// build a BaseObjectCollList and insert theObject
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			RotateObjects(objects, center, axis, angle, createUndoEntry);
		}

		/// <summary>
		/// Rotate a list of objects and signal rotation.
		/// </summary>
		/// <param name="objects">List of objects to rotate</param>
		/// <param name="center">Center of rotation</param>
		/// <param name="axis">Rotation axis</param>
		/// <param name="angle">Rotation angle</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		/// <param name="rotateInViewPlane">Rotate 2D elements within the view plane</param>
		/// <param name="undoText">Undo Text if this objects are undoable <seealso cref="Brivelin.CyCore.UndoRedo.UndoManager"/></param>
		public void RotateObjects(BaseObjectCollList objects, Vector3 center, Vector3 axis, double angle, bool createUndoEntry,
			bool rotateInViewPlane, string undoText)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END
			
			try
			{
				BaseObjectCollList foils = new BaseObjectCollList();

				// search invoked foilArtifacts
				BaseObject baseObject;
				foreach (IBaseObject iobject in objects)
				{
					baseObject = (BaseObject) iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}
			
				// The same event data is used for undo and for the foils' notification, so the
				// undo entry holds the center, axis and angle.
				BaseObjectEventDataRotated eventData = new BaseObjectEventDataRotated (center, axis, angle);
			
				// Unlike move and mirror, the entry is opened directly so the caller can give its
				// own undo text.
				if (createUndoEntry)
					docUndoManager.OpenEntry(UndoManager.UndoType.Rotated, undoText, eventData);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject) iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeTransform(objects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				// rotate objects
				foreach (IBaseObject iobject in objects)
				{
					BaseObject rotatedBaseObject = (BaseObject) iobject;
					// 2D elements rotate in the view plane and ignore the axis; other objects
					// always rotate in 3D about it.
					if (rotateInViewPlane && rotatedBaseObject is IGrapics2DElement)
						((IGrapics2DElement) rotatedBaseObject).RotateInViewPlane(center, angle);
					else
						rotatedBaseObject.Rotate(center, axis, angle, false);
				}

				// notify about modifications
				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeTransform(objects, BaseObjectEventDescription.ObjectRotated, eventData, foil.Tag as FoilUpdateResult);
					}
				}

				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, objects);
				FireObjectsChangedEvent(eventArgs);

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Rotate a list of objects and signal rotation.
		/// </summary>
		/// <param name="objects">List of objects to rotate</param>
		/// <param name="center">Center of rotation</param>
		/// <param name="axis">Rotation axis</param>
		/// <param name="angle">Rotation angle</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void RotateObjects(BaseObjectCollList objects, Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			// Convenience overload: 3D rotation only, with the general selection label as undo
			// text.
			RotateObjects(objects, center, axis, angle, createUndoEntry, false, ResourceHelper.GetString("strSelection"));
		}

		/// <summary>
		/// Mirror a single object and signal mirror.
		/// </summary>
		/// <param name="theObject">Object to mirror</param>
		/// <param name="center">Center of mirroring</param>
		/// <param name="axis">Axis of mirroring</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MirrorObject(BaseObject theObject, Vector3 center, Vector3 axis, bool createUndoEntry)
		{
			// build a BaseObjectCollList and insert theObject
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			MirrorObjects(objects, center, axis, createUndoEntry);
		}

		/// <summary>
		/// Mirror a list of objects and signal mirror.
		/// </summary>
		/// <param name="objects">List of objects to mirror</param>
		/// <param name="center">Center of mirroring</param>
		/// <param name="axis">Axis of mirroring</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MirrorObjects(BaseObjectCollList objects, Vector3 center, Vector3 axis, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BaseObjectCollList foils = new BaseObjectCollList();

				// search invoked foilArtifacts
				BaseObject baseObject;
				foreach (IBaseObject iobject in objects)
				{
					baseObject = (BaseObject) iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}
			
				BaseObjectEventDataMirrored eventData = new BaseObjectEventDataMirrored(center, axis);
			
				// Opened before the foils initialize, so their undo records go into this entry.
				if (createUndoEntry)
					DocPrepareUndo(objects, UndoManager.UndoType.Mirrored, eventData);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject) iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeTransform(objects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				// mirror objects
				foreach (IBaseObject iobject in objects)
				{
					BaseObject mirroredBaseObject = (BaseObject) iobject;
					mirroredBaseObject.Mirror(center, axis, false);
				}

				// notify about modifications
				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeTransform(objects, BaseObjectEventDescription.ObjectMirrored, eventData, foil.Tag as FoilUpdateResult);
					}
				}

				// Raises ChangedObjects, which the plane overload below does not do.
				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, objects);
				FireObjectsChangedEvent(eventArgs);

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Mirror a single object and signal mirror.
		/// </summary>
		/// <param name="theObject">Object to mirror</param>
		/// <param name="plane">Plane to mirror at</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MirrorObject(BaseObject theObject, Plane plane, bool createUndoEntry)
		{
			// build a BaseObjectCollList and insert theObject
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			MirrorObjects(objects, plane, createUndoEntry);
		}

		/// <summary>
		/// Mirror a list of objects and signal mirror.
		/// </summary>
		/// <param name="objects">List of objects to mirror</param>
		/// <param name="plane">Plane to mirror at</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void MirrorObjects(BaseObjectCollList objects, Plane plane, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BaseObjectCollList foils = new BaseObjectCollList();

				// search invoked foilArtifacts
				BaseObject baseObject;
				foreach (IBaseObject iobject in objects)
				{
					baseObject = (BaseObject) iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}
			
				// Plane mirroring follows the same steps as the axis version but sends no
				// ChangedObjects event.
				BaseObjectEventDataMirrored eventData = new BaseObjectEventDataMirrored(plane);
			
				if (createUndoEntry)
					DocPrepareUndo(objects, UndoManager.UndoType.Mirrored, eventData);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject) iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeTransform(objects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				// mirror objects
				foreach (IBaseObject iobject in objects)
				{
					BaseObject mirroredBaseObject = (BaseObject) iobject;
					mirroredBaseObject.Mirror(plane, false);
				}

				// notify about modifications
				for (int index = foils.Count-1; index >= 0; --index)
				{
					BFoil foil = foils[index] as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeTransform(objects, BaseObjectEventDescription.ObjectMirrored, eventData, foil.Tag as FoilUpdateResult);
					}
				}

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		/// <summary>
		/// Transform a single object and signal transformation.
		/// </summary>
		/// <param name="theObject">Object to mirror</param>
		/// <param name="matrix">Transformation matrix</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void TransformObject(BaseObject theObject, Matrix4 matrix, bool createUndoEntry)
		{
			// build a BaseObjectCollList and insert theObject
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			TransformObjects(objects, matrix, createUndoEntry);
		}

		/// <summary>
		/// Transform a list of objects and signal transformation.
		/// </summary>
		/// <param name="objects">List of objects to mirror</param>
		/// <param name="matrix">Transformation matrix</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void TransformObjects(BaseObjectCollList objects, Matrix4 matrix, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BaseObjectCollList foils = new BaseObjectCollList();

				// search invoked foilArtifacts
				BaseObject baseObject;
				foreach (IBaseObject iobject in objects)
				{
					baseObject = (BaseObject) iobject;
					if (!foils.Contains(baseObject.Foil))
						foils.Add(baseObject.Foil);
				}
			
				if (createUndoEntry)
					DocPrepareUndo(objects, UndoManager.UndoType.Transformed, matrix);

				foreach (IBaseObject iobject in foils)
				{
					baseObject = (BaseObject) iobject;
					BFoil foil = baseObject as BFoil;
					if (foil != null)
						foil.Tag = foil.InitializeTransform(objects, (createUndoEntry) ? UndoMode.CreateItem : UndoMode.None);
				}
				
				// transform objects
				foreach (IBaseObject iobject in objects)
				{
					BaseObject transformedBaseObject = (BaseObject) iobject;
					transformedBaseObject.Transform(matrix, false);
				}

				// notify about modifications
				foreach (IBaseObject iobject in foils)
				{
					BaseObject foilObject = (BaseObject) iobject;
					BFoil foil = foilObject as BFoil;
					if (foil != null)
					{
						foil.Modified = true;
						foil.FinalizeTransform(objects, BaseObjectEventDescription.ObjectTransformed, matrix, foil.Tag as FoilUpdateResult);
					}
				}

				ChangeObjectsEventArgs eventArgs = new ChangeObjectsEventArgs(this, objects);
				FireObjectsChangedEvent(eventArgs);

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Change the foil of an object.
		/// </summary>
		/// <param name="objects">Objects to move between foils</param>
		/// <param name="destinationFoil">Destination foil for the objects move</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void ChangeObjectFoil(BaseObjectCollList objects, BFoil destinationFoil, bool createUndoEntry)
		{
			if (objects == null || objects.Count == 0)
				return;

			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Every object is assumed to come from the foil of the first object, and that foil
				// is used for all removals.
				BFoil refFoil = objects[0].Foil;

				// Undo stores the source and destination foil guids so the move can be reversed.
				if (createUndoEntry)
					DocPrepareUndo(objects, UndoManager.UndoType.ChangedFoil, new BaseObjectEventDataChangedFoil(refFoil.ObjectGuid, destinationFoil.ObjectGuid));

				BaseObject intermediateResultObj;
				foreach (IBaseObject interIbaseObj in objects)
				{
					intermediateResultObj = (BaseObject)interIbaseObj;
					// Objects already in the destination foil are skipped, so they are neither
					// recorded nor redrawn.
					if (intermediateResultObj != null && intermediateResultObj.objectFoil != null
						&& !object.ReferenceEquals(intermediateResultObj.objectFoil, destinationFoil))
					{
						if (createUndoEntry)
							docUndoManager.AddElement(intermediateResultObj);

						// The representation is removed before and added again after the foil
						// change, because view-specific handling depends on the foil.
						ViewManRemove(intermediateResultObj, false);
						refFoil.RemoveBaseObject(intermediateResultObj);
						destinationFoil.AddBaseObject(intermediateResultObj);
						ViewManInsert(intermediateResultObj, false);
					}
				}

				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		/// <summary>
		/// Replace a single object's material and signal material replacement.
		/// </summary>
		/// <param name="theObject">Object to work on</param>
		/// <param name="oldMaterial">Material which should not be replaced but overwritten with the new material</param>
		/// <param name="newMaterial">Use as source for new material data</param>
		/// <param name="hitPosition">Indicates the position where the new material has dropped</param>
		/// <param name="oldTexTrans">TextureTransform which should not be replaced but overwritten with the new transform</param>
		/// <param name="newTexTrans">Use as source for new texture-transform informations</param>
		/// <param name="createUndoEntry">Indicates whether to create an undo entry or not</param>
		/// <param name="applyTextureDimensions">Indicates that texture dimensions and mapping types should be adjusted</param>
		public void ReplaceMaterialOnBaseObject(
			BaseObject theObject, IMaterial oldMaterial, IMaterial newMaterial, Vector3 hitPosition,
			Transform3D oldTexTrans, Transform3D newTexTrans, bool createUndoEntry, bool applyTextureDimensions)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(theObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// materialData keeps the old and new materials and texture transforms for undo,
				// before anything is overwritten.
				BaseObjectEventDroppedMaterial materialData = new BaseObjectEventDroppedMaterial(
					hitPosition, oldMaterial, newMaterial, null, null, oldTexTrans, newTexTrans, true, applyTextureDimensions);

				if (createUndoEntry)
				{
					string typeText = theObject.GetTypeName(TypeNameCase.NominativeSingular);
					DocUndoManager.OpenEntry(UndoManager.UndoType.MaterialDropped, typeText, materialData);
					DocUndoManager.AddElement(theObject);
				}
			
				// The object is taken out of the views while its material changes and added back
				// afterwards, so its views rebuild with the new material.
				ViewManRemove(theObject, false);

				// The old material is overwritten in place, so every object that shares it changes
				// as well.
				oldMaterial.CopyFrom(newMaterial, false);
				// Texture transforms are copied only when both are present.
				if (oldTexTrans != null && newTexTrans != null)
					oldTexTrans.CopyValuesFrom(newTexTrans);

				// NOTE: drop a clone since the sender could remain the owner!!!
				BaseObjectEventDroppedMaterial notify = new BaseObjectEventDroppedMaterial(
					materialData.dropPoint, oldMaterial, newMaterial, null, null, materialData.oldTextureTransform, materialData.newTextureTransform, true, applyTextureDimensions);

				BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(
					theObject, BaseObjectEventDescription.ObjectMaterialDropped, notify);
				theObject.ForwardBaseObjectModified(eventArgs);
				theObject.UpdateModified(eventArgs);

				ViewManInsert(theObject, false);
				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Undo replace a single object's material and signal material replacement.
		/// </summary>
		/// <param name="obj">Object to work on</param>
		/// <param name="materialData">BaseObjectEventDroppedMaterial</param>
		/// <param name="isUndo">True if this called because of undo operation, false if because of redo operation</param>
		public void UndoReplaceMaterialOnBaseObject(BaseObject obj, BaseObjectEventDroppedMaterial materialData, bool isUndo)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(obj.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// Undo and redo both work on the stored material guid; a missing material is
				// replaced by a new base material.
				BFoil foil;
				if (obj != null)
				{
					foil = obj.Foil;
					if (foil != null)
						foil.Modified = true;
					ViewManRemove(obj, false);
				}

				// The material is looked up again by guid because the instance seen at drop time
				// may no longer exist.
				IMaterial materialToUpdate = SceneManager.FindMaterial(materialData.materialGuid);
				if (isUndo)
				{
					if (materialToUpdate == null)
						materialToUpdate = SceneManager.CreateBaseMaterial();
					// Undo writes the saved old values into the material; redo writes the saved
					// new ones.
					materialData.oldMatData.CopyValuesTo(materialToUpdate);
					// For undo the new transform receives the old values; for redo the old
					// transform receives the new ones, reversing what the drop did.
					if (materialData.oldTextureTransform != null && materialData.newTextureTransform != null)
						materialData.newTextureTransform.CopyValuesFrom(materialData.oldTextureTransform);
				}
				else
				{
					if (materialToUpdate == null)
						materialToUpdate = SceneManager.CreateBaseMaterial();
					materialData.newMatData.CopyValuesTo(materialToUpdate);
					if (materialData.oldTextureTransform != null && materialData.newTextureTransform != null)
						materialData.oldTextureTransform.CopyValuesFrom(materialData.newTextureTransform);
				}

				if (obj != null)
				{
					BaseObjectEventDroppedMaterial notify;
					// Both material slots of the notification point to the updated material, and
					// the transform order is swapped for redo.
					if (isUndo)
						notify = new BaseObjectEventDroppedMaterial(
							materialData.dropPoint, materialToUpdate, materialToUpdate, null, null,
							materialData.oldTextureTransform, materialData.newTextureTransform, true, false);
					else
						notify = new BaseObjectEventDroppedMaterial(
							materialData.dropPoint, materialToUpdate, materialToUpdate, null, null,
							materialData.newTextureTransform, materialData.oldTextureTransform, true, false);
					BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(
						obj, BaseObjectEventDescription.ObjectUndoMaterialDropped, notify);
					obj.ForwardBaseObjectModified(eventArgs);
					obj.UpdateModified(eventArgs);
					ViewManInsert(obj, false);
				}
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Replace a single object's texture and signal texture replacement.
		/// </summary>
		/// <param name="theObject">Object to work on</param>
		/// <param name="theMaterial">Object's material to work on</param>
		/// <param name="newTexture">New texture to set as basetexture</param>
		/// <param name="hitPosition">Indicates the position where the new material has dropped</param>
		/// <param name="clearNormalMap">Normal map should be removed?</param>
		/// <param name="oldTexTrans">TextureTransform which should not be replaced but overwritten with the new transform</param>
		/// <param name="createUndoEntry">Indicates whether to create an undo entry or not</param>
		/// <param name="newTexTrans">Use as source for new texture-transform informations</param>
		/// <param name="applyTextureDimensions">Indicates that texture dimensions and mapping types should be adjusted</param>
		public void ReplaceTextureOnBaseObject(BaseObject theObject, IMaterial theMaterial, ITexture newTexture, 
			Vector3 hitPosition, bool clearNormalMap, Transform3D oldTexTrans, Transform3D newTexTrans, bool createUndoEntry, bool applyTextureDimensions)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(theObject.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// The old base texture is saved in materialData before it is replaced, so undo can
				// restore it.
				BaseObjectEventDroppedMaterial materialData = new BaseObjectEventDroppedMaterial(
					hitPosition, theMaterial, null, theMaterial.BaseTexture, newTexture, oldTexTrans, newTexTrans, false, applyTextureDimensions);

				if (createUndoEntry)
				{
					string typeText = theObject.GetTypeName(TypeNameCase.NominativeSingular);
					DocUndoManager.OpenEntry(UndoManager.UndoType.TextureDropped, typeText, materialData);
					DocUndoManager.AddElement(theObject);
				}
			
				ViewManRemove(theObject, false);

				// The new texture is set on the given material, so every object that shares it
				// changes as well.
				theMaterial.BaseTexture = newTexture;
				// A removed normal map is not saved in materialData, so undo does not bring it
				// back.
				if (clearNormalMap)
					theMaterial.NormalMap = null;
				if (oldTexTrans != null && newTexTrans != null)
					oldTexTrans.CopyValuesFrom(newTexTrans);

				// NOTE: drop a clone since the sender could remain the owner!!!
				BaseObjectEventDroppedMaterial notify = new BaseObjectEventDroppedMaterial(
					materialData.dropPoint, theMaterial, null, null, null, materialData.oldTextureTransform, materialData.newTextureTransform, false, applyTextureDimensions);

				BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(
					theObject, BaseObjectEventDescription.ObjectMaterialDropped, notify);
				theObject.ForwardBaseObjectModified(eventArgs);
				theObject.UpdateModified(eventArgs);

				ViewManInsert(theObject, false);
				if (createUndoEntry)
					DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Undo replace a single object's texture and signal texture replacement.
		/// </summary>
		/// <param name="obj">Object to work on</param>
		/// <param name="materialData">BaseObjectEventDroppedMaterial</param>
		/// <param name="isUndo">True if this called because of undo operation, false if because of redo operation</param>
		public void UndoReplaceTextureOnBaseObject(BaseObject obj, BaseObjectEventDroppedMaterial materialData, bool isUndo)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(obj.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				BFoil foil;
				if (obj != null)
				{
					foil = obj.Foil;
					if (foil != null)
						foil.Modified = true;
					ViewManRemove(obj, false);
				}

				// Unlike material undo, a missing material is not recreated; the texture change
				// and notification are skipped, but the object is still put back into its views.
				IMaterial materialToUpdate = SceneManager.FindMaterial(materialData.materialGuid);
				if (materialToUpdate != null)
				{
					if (isUndo)
					{
						materialToUpdate.BaseTexture = materialData.oldTexture;
						if (materialData.oldTextureTransform != null && materialData.newTextureTransform != null)
							materialData.newTextureTransform.CopyValuesFrom(materialData.oldTextureTransform);
					}
					else
					{
						materialToUpdate.BaseTexture = materialData.newTexture;
						if (materialData.oldTextureTransform != null && materialData.newTextureTransform != null)
							materialData.oldTextureTransform.CopyValuesFrom(materialData.newTextureTransform);
					}

					if (obj != null)
					{
						BaseObjectEventDroppedMaterial notify;
						if (isUndo)
							notify = new BaseObjectEventDroppedMaterial(
								materialData.dropPoint, materialToUpdate, null, null, null, materialData.oldTextureTransform, materialData.newTextureTransform, false, false);
						else
							notify = new BaseObjectEventDroppedMaterial(
								materialData.dropPoint, materialToUpdate, null, null, null, materialData.newTextureTransform, materialData.oldTextureTransform, false, false);
						BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(
							obj, BaseObjectEventDescription.ObjectUndoMaterialDropped, notify);
						obj.ForwardBaseObjectModified(eventArgs);
						obj.UpdateModified(eventArgs);
					}
				}

				if (obj != null)
					ViewManInsert(obj, false);
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		#endregion

		#region document methods - update-type related methods
		/// <summary>
		/// Prepare for insertion edition and update - call DocDisableAllViewMans
		/// </summary>
		/// <param name="objects">List of objects to work on</param>
		/// <param name="addUndoTypeText">Indicates that an undo text should be added</param>
		/// <param name="undoText">Undo text if this objects are undoable <seealso cref="Brivelin.CyCore.UndoRedo.UndoManager"/></param>
		public virtual BaseObjectCollList InitializeUpdate(BaseObjectCollList objects, string undoText, bool addUndoTypeText)
		{
			// create return collection
			BaseObjectCollList initializeResult = new BaseObjectCollList();

			// search the activated foilartifact
			BaseObject baseObject;
			// Each distinct parent foil of the objects is collected in the returned list; callers
			// pass that list unchanged to FinalizeUpdate.
			foreach (IBaseObject iobject in objects)
			{
				baseObject = (BaseObject)iobject;
				if (!initializeResult.Contains(baseObject.Foil))
					initializeResult.Add(baseObject.Foil);
			}

			// The Tag of the result records whether this call disabled the view managers, so
			// FinalizeUpdate can re-enable only in that case.
			initializeResult.Tag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// A new Changed entry is opened only when none is open; FinalizeUpdate closes whatever
			// entry is open, even one the caller owns.
			if (docUndoManager.CurrentEntry == null)
				docUndoManager.OpenEntry(UndoManager.UndoType.Changed, undoText, null, addUndoTypeText);
		
			// search the activated foilartifact
			foreach (IBaseObject iobject in initializeResult)
			{
				baseObject = (BaseObject) iobject;
				BFoil foil = baseObject as BFoil;
				if(foil != null)
					foil.Tag = foil.InitializeUpdate(objects, undoText, addUndoTypeText);
			}
			return initializeResult;
		}

		/// <summary>
		/// Finialize Updateing, since the return value of the update opration, was gathered <see cref="InitializeUpdate"/>
		/// </summary>
		/// <param name="objects">List of objects to work on</param>
		/// <param name="initializeResult">List of foils returned by <see cref="InitializeUpdate"/>; its tag determines if the viewmans had been disabled</param>
		public virtual void FinalizeUpdate(BaseObjectCollList objects, BaseObjectCollList initializeResult)
		{
			// Foils are finalized in reverse order; foils whose Tag holds no FoilUpdateResult are
			// skipped.
			for (int index = initializeResult.Count-1; index >= 0; index--)
			{
				BFoil foil = initializeResult[index] as BFoil;
				if (foil != null)
				{
					FoilUpdateResult foilUpdateResult = foil.Tag as FoilUpdateResult;
					if (foilUpdateResult != null)
						foil.FinalizeUpdate(objects, foilUpdateResult);
				}
			}
			if (docUndoManager.CurrentEntry != null)
				docUndoManager.CloseEntry();

			// View managers are re-enabled only when InitializeUpdate disabled them.
			if (initializeResult.Tag is bool && (bool)initializeResult.Tag)
				EnableAllViewMans(true);
		}

		/// <summary>
		/// Prepare for insertion undo removles and update - call DocDisableAllViewMans
		/// </summary>
		/// <param name="involvedFoils">List of baseobjects/document foils, responsible for undo insert/remove operations</param>
		public virtual BaseObjectCollList InitializeUndoReplaceObjects(BaseObjectCollList involvedFoils)
		{
			// The caller's list is returned with its Tag set, for FinalizeUndoReplaceObjects to
			// use.
			involvedFoils.Tag = DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);

			// search the activated foilartifact
			foreach (IBaseObject iobject in involvedFoils)
			{
				BaseObject baseObject = (BaseObject) iobject;
				BFoil foil = baseObject as BFoil;
				if(foil != null)
					foil.Tag = foil.InitializeUndoReplaceObjects();
			}
			return involvedFoils;
		}

		/// <summary>
		/// Finalize undo replacements and update - reenables the viewmans if they were disabled
		/// </summary>
		/// <param name="involvedFoils">List of baseobjects/document foils, responsible for undo insert/remove operations</param>
		public virtual void FinalizeUndoReplaceObjects(BaseObjectCollList involvedFoils)
		{
			for (int index = involvedFoils.Count-1; index >= 0; index--)
			{
				BFoil foil = involvedFoils[index] as BFoil;
				if (foil != null)
				{
					FoilUpdateResult foilUpdateResult = foil.Tag as FoilUpdateResult;
					if (foilUpdateResult != null)
						foil.FinalizeUndoReplaceObjects(foilUpdateResult);
				}
			}

			// Re-enables only if the matching initialize call disabled them.
			if (involvedFoils.Tag is bool && (bool)involvedFoils.Tag)
				EnableAllViewMans(true);
		}

		/// <summary>
		/// Prepare for insertion mutation edition and update - call DocDisableAllViewMans
		/// </summary>
		/// <param name="objects">List of objects to work on</param>
		/// <param name="updateReason">Occasion for updating</param>
		public virtual BaseObjectCollList InitializeMutationUpdate(BaseObjectCollList objects, BaseObjectEventDescription updateReason)
		{
			// create return collection
			BaseObjectCollList initializeResult = new BaseObjectCollList();

			// search the activated foilartifact
			BaseObject baseObject;
			foreach (IBaseObject iobject in objects)
			{
				baseObject = (BaseObject)iobject;
				if (!initializeResult.Contains(baseObject.Foil))
					initializeResult.Add(baseObject.Foil);
			}

			// Same contract as InitializeUpdate, but no undo entry is opened.
			initializeResult.Tag = DisableAllViewMans(objects.ViewManUpdateFlags);

			// search the activated foilartifact
			foreach (IBaseObject iobject in initializeResult)
			{
				baseObject = (BaseObject) iobject;
				BFoil foil = baseObject as BFoil;
				if (foil != null)
				{
					FoilUpdateResult foilUpdateResult = foil.InitializeMutationUpdate(objects);
					// The update reason is attached to each foil's result so
					// FinalizeMutationUpdate can pass it on.
					foilUpdateResult.UpdateReason = updateReason;
					foil.Tag = foilUpdateResult;
				}
			}
			return initializeResult;
		}

		/// <summary>
		/// Finialize mutable Updateing, since the return value of the update opration, was gathered <see cref="InitializeMutationUpdate"/>
		/// </summary>
		/// <param name="objects">List of objects to work on</param>
		/// <param name="initializeResult">Parameter to determine if viewman had been disabled <see cref="InitializeMutationUpdate(BaseObjectCollList, BaseObjectEventDescription)"/></param>
		public virtual void FinalizeMutationUpdate(BaseObjectCollList objects, BaseObjectCollList initializeResult)
		{
			for (int index = initializeResult.Count-1; index >= 0; index--)
			{
				BFoil foil = initializeResult[index] as BFoil;
				if (foil != null)
				{
					FoilUpdateResult foilUpdateResult = foil.Tag as FoilUpdateResult;
					if (foilUpdateResult != null)
						foil.FinalizeMutationUpdate(objects, foilUpdateResult);
				}
			}

			if (initializeResult.Tag is bool && (bool)initializeResult.Tag)
				EnableAllViewMans(true);
		}
		#endregion

		#region document methods - clone
		/// <summary>
		/// Clone a single object and signal creation of new object.
		/// </summary>
		/// <param name="theObject">Object to clone</param>
		/// <param name="translation">Translation vector</param>
		/// <param name="rotateZ">Rotation around z-axis</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void CloneObject(BaseObject theObject, Vector3 translation, double rotateZ, bool createUndoEntry)
		{
			BaseObjectCollList objects = new BaseObjectCollList(1);
			objects.Add(theObject);

			CloneObjects(objects, translation, rotateZ, createUndoEntry);
		}

		/// <summary>
		/// Clone a list of objects and signal creation of new objects.
		/// </summary>
		/// <param name="objects">List of objects to clone</param>
		/// <param name="translation">Translation vector</param>
		/// <param name="rotateZ">Rotation around z-axis</param>
		/// <param name="createUndoEntry">Create undo entry?</param>
		public void CloneObjects(BaseObjectCollList objects, Vector3 translation, double rotateZ, bool createUndoEntry)
		{
			// Disable Viewmans
			bool viewManEnablerFlag = DisableAllViewMans(objects.ViewManUpdateFlags);
			// Disable Viewmans - END

			try
			{
				// An undo entry is opened only when asked for and none is already open; an outer
				// entry the caller opened is reused and not closed here.
				bool transactionWasIssued = createUndoEntry && docUndoManager.CurrentEntry == null;

				// one-way undo entry - create framework for 'createUndoEntry' cases
				if (transactionWasIssued)
				{
					if (objects.Count == 1)
						docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, ((BaseObject)objects[0]).GetTypeName(TypeNameCase.NominativeSingular));
					else
						docUndoManager.OpenEntry(UndoManager.UndoType.Inserted, ResourceHelper.GetString("strBaseObjectPlural"));
				}

				// clone objects
				BaseObjectCollList copyObjects = new BaseObjectCollList(objects);
				// DocPrepareCopyBufferObjects removes uncopyable objects from copyObjects, so
				// roCopyBuffer below lists only those that were cloned.
				BaseObjectCollList copies = DocPrepareCopyBufferObjects(copyObjects);
				BaseObjectCollList canNotBePasted = new BaseObjectCollList();

				BaseObjectCollList roCopyBuffer = BaseObjectCollList.ReadOnly(copyObjects);
				BaseObjectCollList roCopies = BaseObjectCollList.ReadOnly(copies);

				CopyObjectsEventArgs copyObjectsEventArgs = new CopyObjectsEventArgs(copies);

				foreach (IBaseObject iobject in copies)
				{
					BaseObject baseObject = (BaseObject)iobject;
					// Each clone's Tag holds its source object, which gives the target foil and
					// view.
					BaseObject copyOfObject = baseObject.Tag as BaseObject;
					if (copyOfObject != null)
					{
						Vector3 rotationCenter = null;
						// The rotation center is found only for a nonzero angle, first from the 3D
						// world bounds.
						if (!Brivelin.CyMath.Util.NearZero(rotateZ))
						{
							BoundingBox bounds = new BoundingBox();
							bool boundsPending = false;
							BConstructionalElement constElBaseObject = baseObject as BConstructionalElement;
							if (constElBaseObject != null)
							{
								ISceneNode visualizationObject = constElBaseObject.GetVisualizationObject();
								if (visualizationObject != null)
								{
									IBounds constElBounds = visualizationObject.WorldBounds;
									if (constElBounds.Empty)
									{
										boundsPending = true;
									}
									else
									{
										bounds.AddBounds(constElBounds);
									}
								}
								else
								{
									boundsPending = true;
								}
							}
							else
							{
								boundsPending = true;
							}

							// Without usable 3D bounds the 2D outline is used: from the active 2D
							// map if it belongs to this document, else from this document's 2D
							// view manager.
							if (boundsPending)
							{
								ViewMap2D viewMap = Application.ActiveViewMap as ViewMap2D;
								if (viewMap == null || !Object.ReferenceEquals(viewMap.View.Document, this))
								{
									ViewMan2D viewMan = viewManContainer.GetViewMan2D();
									if (viewMan != null)
										viewMap = viewMan.ViewMap as ViewMap2D;
								}

								if (viewMap != null)
								{
									Poly2 poly2D = baseObject.GetPoly2D(viewMap.ViewMan as ViewMan2D);
									IBounds tempBounds = new BoundingBox();
									foreach (Vector2 point in poly2D.Points)
									{
										// Each outline point is mapped to world space so its
										// bounds are comparable with the 3D bounds above.
										Vector3 pos = viewMap.ViewToWorld(point);
										tempBounds.AddPoint(pos.x, pos.y, pos.z);
									}
									bounds.AddBounds(tempBounds);
								}
							}
							
							// With no bounds at all the object's own origin is used, so rotation
							// always has a center.
							if (bounds.Empty)
								rotationCenter = baseObject.Transformation.Matrix.Origin;
							else
								rotationCenter = bounds.SphereCenter;
						}
						
						if (baseObject.IsViewSpecific)
						{
							BView thisView = copyOfObject.Foil as BView;
							if (baseObject.PrepareForPasting(this, copyOfObject.Foil, roCopyBuffer, roCopies)
								&& thisView != null)
							{
								// Rotation comes before translation, so the clone turns in place
								// and is then moved by the full vector.
								if (!Brivelin.CyMath.Util.NearZero(rotateZ))
									baseObject.Rotate(rotationCenter, Vector3.unitZ, rotateZ, false);
								baseObject.Move(translation, false);
								baseObject.OnPastedObject(copyObjectsEventArgs);
								// A view-specific clone goes into the same view as its source; it
								// is rejected if the source is not in a view foil.
								InsertExclusively(baseObject, thisView.View.ViewMap, (createUndoEntry)? UndoMode.CreateItem : UndoMode.None);
							}
							else
								canNotBePasted.Add(baseObject);
						}
						else if (baseObject.PrepareForPasting(this, copyOfObject.Foil, roCopyBuffer, roCopies))
						{
							if (!Brivelin.CyMath.Util.NearZero(rotateZ))
								baseObject.Rotate(rotationCenter, Vector3.unitZ, rotateZ, false);
							baseObject.Move(translation, false);
							baseObject.OnPastedObject(copyObjectsEventArgs);
							Insert(baseObject, copyOfObject.Foil, (createUndoEntry)? UndoMode.CreateItem : UndoMode.None);
						}
						else
							canNotBePasted.Add(baseObject);
					}
				}
			
				// cant't move object (e.g. do to limit reachment)
				foreach (IBaseObject iobject in canNotBePasted)
				{
					BaseObject baseObject = (BaseObject)iobject;
					copies.Remove(baseObject);
				}			
				FireObjectsCopiedEvent(copyObjectsEventArgs);
				if (transactionWasIssued)
					docUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManEnablerFlag)
					EnableAllViewMans(true);
			}
		}
		#endregion

		#region document methods - baseobject-limit check
		/// <summary>
		/// Check a base object type against its limit in the document.
		/// </summary>
		/// <param name="baseObjectType">BaseObject-derived type to test</param>
		/// <param name="throwOnFailure">Throw exception if a check fails?</param>
		/// <param name="instancesToBeAdded">Amount of instances of baseObjectType that should additionally be inserted</param>
		/// <returns>True, if building a new base object does not exceed the limit.</returns>
		public bool CheckBaseObjectLimit(Type baseObjectType, bool throwOnFailure, int instancesToBeAdded)
		{
			// -1 means no limit for this type; only types registered in BaseObjectLimits are
			// limited.
			int limit = -1;
			if (Application.BaseObjectLimits.ContainsKey(baseObjectType))
				limit = Application.BaseObjectLimits[baseObjectType];

			if (limit < 0)
				return true;

			// Counts the whole document, walking every foil.
			int instanceCount = DocGetInstanceCountOfBaseObjectType(baseObjectType, null);
			// Example: limit 5 with 4 existing and 2 to add gives 6 > 5, so the check fails.
			bool checkResult = (instanceCount + instancesToBeAdded) <= limit;

			if (!checkResult)
			{
				// Without throwOnFailure, false is simply returned.
				if (throwOnFailure)
					throw new BaseUserException("BaseObjectLimit exceeded.", String.Format(ResourceHelper.GetString("msgBaseObjectLimitExceeded"),
						Application.GetRegisteredBaseObjectName(baseObjectType), limit));
			}
			return checkResult;
		}
		#endregion

		#region document methods - query miscellaneous
		/// <summary>
		/// Get the list of selectable foil objects.
		/// </summary>
		/// <returns>Selectable foils</returns>
		public BaseObjectCollList GetSelectableFoils()
		{
			BaseObjectCollList result = new BaseObjectCollList();
			BFoil foil;
			foreach (IBaseObject iobject in docGroup.BaseObjectList)
			{
				foil = iobject as BFoil;
				if (foil != null && foil.IsSelectable)
				{
					result.Add(foil);
				}
			}
			return result;
		}

		/// <summary>
		/// Get the foils selectable by the user.
		/// </summary>
		/// <param name="includeViewFoils">Indicates that view foils should be included</param>
		/// <returns>List of selectable foils</returns>
		public FoilSelectionList GetFoilSelectionList(bool includeViewFoils)
		{
			FoilSelectionList result = new FoilSelectionList();
			BFoil foil;
			foreach (IBaseObject iobject in docGroup.BaseObjectList)
			{
				foil = iobject as BFoil;
				if (foil != null)
				{
					if (includeViewFoils || !(foil is BView))
					{
						// View foils are always listed when allowed, even if they are not
						// selectable.
						if (foil.IsSelectable || foil is BView)
						{
							result.Add(foil);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Get amount of selectable foils by the uer.
		/// </summary>
		/// <param name="includeViewFoils">Indicates that view foils should be included</param>
		/// <returns>Number of selection list entries</returns>
		public int GetFoilSelectionListCount(bool includeViewFoils)
		{
			// Uses the same filter as GetFoilSelectionList; keep both in step.
			int count = 0;
			BFoil foil;
			foreach (IBaseObject iobject in docGroup.BaseObjectList)
			{
				foil = iobject as BFoil;
				if (foil != null)
				{
					if (includeViewFoils || !(foil is BView))
					{
						if (foil.IsSelectable || foil is BView)
						{
							count++;
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Get ViewManTopView of the current document
		/// </summary>
		/// <returns>ViewManTopView</returns>
		public ViewMan2D GetViewManTopView()
		{
			ViewMan2D result = null;
			foreach (ViewMan viewMan in viewManContainer)
			{
				// Returns the first top-view manager found, or null.
				if (viewMan is ViewManTopView)
				{
					result = viewMan as ViewManTopView;
					break;
				}
			}
			return result;
		}
		#endregion

		#region public methods - fire events
		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsCopyingEvent(CopyObjectsEventArgs eventArgs)
		{
			// Events are ignored when args are null or no handler is attached.
			if (_CopyingObjects != null && eventArgs != null)
				_CopyingObjects(this, eventArgs);	// CopyingEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsCopiedEvent(CopyObjectsEventArgs eventArgs)
		{
			if (_CopiedObjects != null && eventArgs != null)
				_CopiedObjects(this, eventArgs);	// CopyedEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsInsertingEvent(InsertObjectsEventArgs eventArgs)
		{
			if (_InsertingObjects != null && eventArgs != null)
				_InsertingObjects(this, eventArgs);	// InsertingEvent
		}


		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsInsertedEvent(InsertObjectsEventArgs eventArgs)
		{
			if (_InsertedObjects != null && eventArgs != null)
				_InsertedObjects(this, eventArgs); // InsertedEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsRemovingEvent(RemoveObjectsEventArgs eventArgs)
		{
			if (_RemovingObjects != null && eventArgs != null)
				_RemovingObjects(this, eventArgs); // RemovingEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsRemovedEvent(RemoveObjectsEventArgs eventArgs)
		{
			if (_RemovedObjects != null && eventArgs != null)
				_RemovedObjects(this, eventArgs); // RemovedEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsChangingEvent(ChangeObjectsEventArgs eventArgs)
		{
			if (_ChangingObjects != null && eventArgs != null)
				_ChangingObjects(this, eventArgs);	// ChangingEvent
		}

		/// <summary>
		/// Call all event delegators associated with this event.
		/// </summary>
		/// <param name="eventArgs">Event arguments</param>
		public void FireObjectsChangedEvent(ChangeObjectsEventArgs eventArgs)
		{
			if (_ChangedObjects != null && eventArgs != null)
				_ChangedObjects(this, eventArgs);	// ChangedEvent
		}
		#endregion
		#region private methods
		/// <summary>
		/// Helper method to fire rerroute properties of selected object <see cref="Document.PropertiesDialog"/>
		/// </summary>
		/// <param name="eventArgs">ReroutePropertiesDialogEventArgs</param>
		private void FireReroutePropertiesDialogEvent(ReroutePropertiesDialogEventArgs eventArgs)
		{
			if (_ReroutePropertiesDialogEvents != null && eventArgs != null)
				_ReroutePropertiesDialogEvents(this, eventArgs);
		}

		/// <summary>
		/// Mark document modified.
		/// </summary>
		/// <param name="isModified">Document is modified?</param>
		internal void WasModified(bool isModified)
		{
			// Saving clears the flag on all foils too, while setting it true leaves the foils
			// alone.
			docIsModified = isModified;
			if (isModified == false)
			{
				BaseObject obj;
				foreach (IBaseObject iobject in docGroup.BaseObjectList)
				{
					obj = (BaseObject)iobject;
					BFoil foil = obj as BFoil;
					if (foil != null)
						foil.Modified = isModified;
				}
			}
		}

		/// <summary>
		/// New document guid.
		/// </summary>
		internal void NewGuid()
		{
			docID = Guid.NewGuid();
		}

		/// <summary>
		/// Store version of saved document.
		/// </summary>
		/// <param name="high">version high</param>
		/// <param name="low">version low</param>
		internal void StoreVersion(int high, int low)
		{
			versionHigh = high;
			versionLow = low;
		}

		/// <summary>
		/// Notify all base objects of the document and the observers about a modified base object.
		/// </summary>
		/// <param name="eventArgs">Event data describing the modified base object</param>
		internal void DocumentBaseObjectHandling(BaseObjectEventArgs eventArgs)
		{
			// Null args or a null sender send nothing to objects or observers.
			if (eventArgs != null && eventArgs.Sender != null)
			{
				// Both lists are cloned first, because handlers may insert or remove objects while
				// the loop runs.
				BaseObjectCollList docBaseObjectList2 = (BaseObjectCollList) docGroup.BaseObjectList.Clone();
				foreach (IBaseObject iobject in docBaseObjectList2)
				{
					BFoil foil = iobject as BFoil;
					if (foil != null)
					{
						BaseObjectCollList bef1bol2 = (BaseObjectCollList) foil.BaseObjectList.Clone();
						foreach (IBaseObject iobject2 in bef1bol2)
						{
							BaseObject baseObject = iobject2 as BaseObject;
							if (baseObject != null)
							{
								// Every object in every foil is told about every change, including
								// the changed object itself when it is still in a foil.
								baseObject.OnDocumentBaseObjectModified(this, eventArgs);
							}
						}
					}
				}

				// Removed objects are no longer found in the foils above,
				// so they have to be notified explicitly.
				if (eventArgs.Description == BaseObjectEventDescription.ObjectDocRemoved
					|| eventArgs.Description == BaseObjectEventDescription.ObjectUndoRemoved)
				{
					eventArgs.Sender.OnDocumentBaseObjectModified(this, eventArgs);
				}
			}

			// notify observers of the document
			if (_DocumentBaseObjectModifiedEvents != null && eventArgs != null
				&& eventArgs.Sender != null)
				_DocumentBaseObjectModifiedEvents(this, eventArgs);
		}

		/// <summary>
		/// Raise the event of re-created references.
		/// </summary>
		/// <param name="eventArgs">Event data</param>
		internal void FireReconstructedReferences(EventArgs eventArgs)
		{
			if (_DocumentReconstructedReferences != null)
				_DocumentReconstructedReferences(this, eventArgs);
		}

		/// <summary>
		/// Undo and redo - transfer the undo/redo state of the document and all its childs
		/// </summary>
		/// <param name="eventArgs">Undo/Redo event agrs containing who and how the notification has occured.</param>
		internal void DocUndoRedo(UndoRedoData eventArgs)
		{
			// send undoredo event to all baseobjects of all foils
			foreach (IBaseObject iobject in docGroup.BaseObjectList)
			{
				BFoil foil = iobject as BFoil;
				if (foil != null)
				{
					foreach (IBaseObject iobject2 in foil.BaseObjectList)
					{
						BaseObject object2 = iobject2 as BaseObject;
						if (object2 != null)
							object2.OnDocumentUndoRedo(this, eventArgs);
					}
				}
			}
			
			// cloned objects for undo entries have to receive this event, too
			foreach (object obj in eventArgs.UndoRedoEntry.ClonedObjStack)
			{
				BaseObject undoObject = obj as BaseObject;
				if (undoObject != null)
					undoObject.OnDocumentUndoRedo(this, eventArgs);
			}

			// if there is a current tool, send it this event, too
			Tool tool = docToolStack.Peek();
			if (tool != null)
				tool.OnUndoRedo(eventArgs);
		}
		#endregion
		
		/// <summary>
		/// Local protected helper method to prepare objects for copy operations.
		/// </summary>
		/// <param name="objects">List of objects, on which the neaded operation is going to process</param>
		/// <returns>List of prepared objects</returns>
		private BaseObjectCollList DocPrepareCopyBufferObjects(BaseObjectCollList objects)
		{
			#region Derivat control
			// The clone list must stay in step with objects, index for index, for the prepare step
			// below.
			BaseObjectCollList baseResult = new BaseObjectCollList();
			BaseObjectCollList uncopyableBaseObjs = new BaseObjectCollList();
			BaseObject baseObject;
			BaseObject clonedObject;
			foreach (IBaseObject iobject in objects)
			{
				baseObject = (BaseObject)iobject;
				// Objects that cannot be copied are taken out of the caller's list, which changes
				// it in place.
				if (baseObject.IsMutableBy(Modifications.Copy))
				{
					clonedObject = baseObject.Clone() as BaseObject;
					if (clonedObject != null)
					{
						// Each clone keeps its source in Tag, which CloneObjects uses to find the
						// source foil.
						clonedObject.Tag = baseObject;
						baseResult.Add(clonedObject);
					}
				}
				else
					uncopyableBaseObjs.Add(baseObject);
			}

			foreach (IBaseObject uncopyableObj in uncopyableBaseObjs)
				objects.Remove(uncopyableObj);
			uncopyableBaseObjs.Clear();
			#endregion

			BaseObjectCollList undoneObjs = new BaseObjectCollList();
			BaseObjectCollList undoneCopies = new BaseObjectCollList();
			int objectsCount = objects.Count;
			for (int objInex = 0; objInex < objectsCount; objInex++)
			{
				BaseObject oldObj = objects[objInex] as BaseObject;
				// baseResult and objects have the same order here, so index i pairs each source
				// with its clone.
				BaseObject newObj = baseResult[objInex] as BaseObject;
				// PrepareForCopying sees the full lists, so clones can link to one another before
				// any are dropped.
				if (!newObj.PrepareForCopying(false, objects, baseResult))
				{
					uncopyableBaseObjs.Add(oldObj);
					undoneCopies.Add(newObj);
				}
			}

			// Failed pairs are removed only after the loop, to keep the indexes matched during it.
			foreach (IBaseObject uncopyableObj in uncopyableBaseObjs)
				objects.Remove(uncopyableObj);

			foreach (IBaseObject undoneObj in undoneCopies)
				baseResult.Remove(undoneObj);

			CopyObjectsEventArgs eventArgs = new CopyObjectsEventArgs(baseResult);
			// CopyingObjects fires with the final clones, before anything is inserted.
			this.FireObjectsCopyingEvent(eventArgs);
			return baseResult;
		}

		/// <summary>
		/// Method to move basically an BaseObject into its new parent (which is mostly a BFoil). Basically substitutes AddBaseObject of BFoil)
		/// </summary>
		/// <param name="baseObject">Mostly the BaseObject</param>
		/// <param name="foil">BFoil</param>
		private void BaseListInsert(BaseObject baseObject, BFoil foil)
		{
			if (baseObject == null)
				return;
			if (foil != null)
			{
				// A NotSupportedException from the foil is only logged; the object then stays
				// outside the foil, and the caller is not told.
				try 
				{
					foil.AddBaseObject(baseObject);
				}
				catch(System.NotSupportedException e)
				{
					Logging.Log(null, "Document.BaseListInsert", e.Message, LoggingType.Error);
				}
				finally
				{
					// An object added to a selected foil is selected too, without clearing the
					// current selection; this runs even after a logged failure.
					if(foil.IsSelected)
						baseObject.Document.SelectObject(baseObject, false);
				}
			}
			else
			{
				// Without a foil only a BFoil may be added, at the document's top level.
				BFoil topLevelFoil = baseObject as BFoil;
				if (topLevelFoil == null)
					throw new BaseInvalidOperationException("Foil object expected for insertion into Document.docGroup");
				try 
				{
					docGroup.AddBaseObject(topLevelFoil);
				}
				catch(System.NotSupportedException e)
				{
					Logging.Log(null, "Document.BaseListInsert", e.Message, LoggingType.Error);
				}
				finally
				{
					if(docGroup.IsSelected)
						topLevelFoil.Document.SelectObject(baseObject, false);
				}
			}
		}

		/// <summary>
		/// Method to substitute ( Foil.RemoveBaseObject).
		/// </summary>
		/// <param name="baseObject">Object to remove from the foil</param>
		private void BaseListRemove(BaseObject baseObject)
		{
			if (baseObject == null)
				throw new CyUtil.BaseArgumentNullException("baseObject");
			// Objects in a foil are taken out through it; a top-level foil is taken out of the
			// document.
			if (baseObject.Foil != null)
				baseObject.Foil.RemoveBaseObject(baseObject);
			else
			{
				BFoil topLevelFoil = baseObject as BFoil;
				// An object that has no foil and is not a foil is only logged and left as it is.
				if (topLevelFoil == null)
				{
					Logging.Log(this, "Trying to remove a base object that has no parent foil.", LoggingType.Warning);
					return;
				}

				// View managers are told only about selectable foils, which they track for
				// visibility.
				if (topLevelFoil.IsSelectable)
				{
					foreach (ViewMan viewMan in viewManContainer)
					{
						viewMan.VisibilityFoilRemoved(topLevelFoil);
					}
				}

				docGroup.RemoveBaseObject(topLevelFoil);
			}
		}

		/// <summary>
		/// Open new undo unit with objects and given parameter.
		/// </summary>
		/// <param name="objects">List of objects</param>
		/// <param name="undoType">BaseObjectEventDescription undo type</param>
		/// <param name="parameter">Event parameter</param>
		private void DocPrepareUndo(BaseObjectCollList objects, UndoManager.UndoType undoType, object parameter)
		{
			// Opens no entry for an empty list, so callers that later close the entry need a
			// non-empty list.
			if (objects == null || objects.Count == 0)
				return;

			string typeText;
			BaseObject baseObject = objects[0] as BaseObject;
			// One object is labelled by its type name, several by the general selection label.
			if (objects.Count == 1 && baseObject != null)
				typeText = baseObject.GetTypeName(TypeNameCase.NominativeSingular);
			else
				typeText = ResourceHelper.GetString("strSelection");
			
			DocUndoManager.OpenEntry(undoType, typeText, parameter);
		}

		#region logging of serialization version infos
		/// <summary>
		/// Helper method to log the serialized origine of a document's data stream (version infos).
		/// </summary>
		/// <param name="appGuidString">Guid of storing application</param>
		/// <param name="appVersion">Version of storing application</param>
		/// <param name="appCulture">Culture Name</param>
		private void LogSerializedOriginAppInfo(string appGuidString, string appVersion, string appCulture)
		{
			Logging.Log(this,
				String.Format("Loading document saved with:{0}AppGuid = {1}{0}Version = {2} ({3}){0}", System.Environment.NewLine, appGuidString, appVersion, appCulture),
				LoggingType.Info);
		}
		#endregion

		/// <summary>
		/// Helper method to numerate a certian kind of base object within a list of base objects.
		/// </summary>
		/// <param name="baseObjectType">Type of searched base objects</param>
		/// <param name="baseObjectListToCheck">List to numerate instances in; can be null to use the whole document</param>
		/// <returns>Amount of base objects of type basObjectType</returns>
		/// <remarks>Expensive when baseObjectListToCheck is null.</remarks>
		private int DocGetInstanceCountOfBaseObjectType(Type baseObjectType, BaseObjectCollList baseObjectListToCheck)
		{
			int instanceCount = 0;
			BaseObject baseObject;
			BFoil foil;
			BaseObject foilObject;
			if (baseObjectListToCheck != null)
			{
				// Only exact type matches are counted; subclasses are not.
				foreach (IBaseObject iobject in baseObjectListToCheck)
				{
					baseObject = (BaseObject)iobject;
					if (baseObject.GetType().Equals(baseObjectType))
						instanceCount++;
				}
			}
			else
			{
				foreach (IBaseObject iDocumentObject in docGroup.BaseObjectList)
				{
					// The whole document is walked: every foil's direct children are counted, but
					// objects nested inside groups are not.
					foil = (BFoil)iDocumentObject;
					foreach (IBaseObject baseObjectIface in foil.BaseObjectList)
					{
						foilObject = (BaseObject)baseObjectIface;
						if (foilObject.GetType().Equals(baseObjectType))
							instanceCount++;
					}
				}
			}
			return instanceCount;
		}


		#region Coordinate settings

		/// <summary>
		/// The editor settings of a kind of coordinate value (the smallest length an editor
		/// accepts, ...).
		/// </summary>
		public static CoordinateSettings GetSettings(CoordinateValueTypes valueType)
		{
			return CoordinateSettings.Get(valueType);
		}

		#endregion
	} // End of Document class
} // End of namespace CyCore
