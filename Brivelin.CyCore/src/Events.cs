namespace Brivelin.CyCore
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Brivelin.CyMath;
	using Brivelin.CyCore.Collections;

	/// <summary>
	/// Argument class for the Copying Objects Event.
	/// </summary>
	public class CopyObjectsEventArgs : EventArgs
	{
		#region Private data members
		/// <summary>
		/// List of objects, which should be copied.
		/// </summary>
		private BaseObjectCollList mcollObjects; 
		#endregion

		#region Constructors
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="objectList">The objects to copy.</param>
		public CopyObjectsEventArgs(BaseObjectCollList objectList)
		{
			// The caller's list is stored by reference, so Objects returns that same list and not
			// a copy of it.
			mcollObjects = objectList;
		}
		#endregion 

		#region Public Properties
		/// <summary>
		/// List of objects, which should be copied.
		/// </summary>
		public BaseObjectCollList Objects
		{
			get { return mcollObjects; }
		} 
		#endregion
	}

	/// <summary>
	/// Argument class for the InsertingObject Event.
	/// </summary>
	public class InsertObjectsEventArgs : EventArgs
	{
		#region Private data members
		/// <summary>
		/// List of objects, which should be inserted.
		/// </summary>
		private BaseObjectCollList mcollObjects;
		/// <summary>
		/// Cancel-arguments to cancel inserting.
		/// </summary>
		private DocumentCancelEventArgs mcanceleventargs;
		/// <summary>
		/// Only a normal object, or a reactive object will be inserted.
		/// </summary>
		private bool mbReactive;
		/// <summary>
		/// True, if the insertion is from undo.
		/// </summary>
		private bool mbFromUndo;
		/// <summary>
		/// Set up in the constructor: the first list is built from the objects passed in, and the
		/// other two start empty.
		/// </summary>
		private BaseObjectCollList resultList1;
		private BaseObjectCollList resultList2;
		private BaseObjectCollList resultList3;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="doc">Document, where the object was inserted.</param>
		/// <param name="objectList">The inserted objects</param>
		/// <param name="reactive">Is true, if ONLY reactive objects are inserted.</param>
		/// <param name="fromUndo">Is true of object is inserted during de undo process.</param>
		public InsertObjectsEventArgs(Document doc, BaseObjectCollList objectList, bool reactive, bool fromUndo)
		{
			this.mcollObjects = objectList;
			// Each args object makes its own DocumentCancelEventArgs for the document, with null
			// as the second argument. All handlers of one raise share this instance.
			this.mcanceleventargs = new DocumentCancelEventArgs(doc, null);
			this.mbReactive = reactive;
			this.mbFromUndo = fromUndo;
			// ResultList1 is a new list built from the inserted objects, so it is never the list
			// returned by Objects. ResultList2 and ResultList3 start empty.
			this.resultList1 = new BaseObjectCollList(mcollObjects);	
			this.resultList2 = new BaseObjectCollList();
			this.resultList3 = new BaseObjectCollList();
		} 
		#endregion 

		#region Public Properties
		/// <summary>
		/// List of objects, which should be inserted.
		/// </summary>
		public BaseObjectCollList Objects
		{
			get { return mcollObjects; }
		}
		/// <summary>
		/// Cancel-arguments to cancel inserting.
		/// </summary>
		public DocumentCancelEventArgs CancelEventArgs
		{
			get { return mcanceleventargs; }
		}
		/// <summary>
		/// Only a normal object, or a reactive object will be inserted.
		/// </summary>
		public bool Reactive
		{
			get { return mbReactive; }		
		}

		/// <summary>
		/// True, if the insertion is from undo.
		/// </summary>
		public bool FromUndo
		{
			get 
			{
				return this.mbFromUndo;
			}
		}
		/// <summary>
		/// Each getter returns the same instance every time, so changes made through it are seen by
		/// every later reader of these args.
		/// </summary>
		public BaseObjectCollList ResultList1 
		{
			get
			{
				return this.resultList1;
			}
		}
		public BaseObjectCollList ResultList2 
		{
			get
			{
				return this.resultList2;
			}
		}
		public BaseObjectCollList ResultList3 
		{
			get
			{
				return this.resultList3;
			}
		}
		#endregion
	}

	/// <summary>
	/// Argument class for the RemovingObjects-Event.
	/// </summary>
	public class RemoveObjectsEventArgs : EventArgs
	{
		#region RemoveType
		/// <summary>
		/// Enumeration to distinguish removing and deletion.
		/// </summary>
		public enum RemoveType
		{
			/// <summary>
			/// This type is valid for all removing events.
			/// </summary>
			Default,
			/// <summary>
			/// The document was removed and all its objects.
			/// </summary>
			DocumentRemove,
			/// <summary>
			/// The objects will be deleted.
			/// </summary>
			Delete
		}
		#endregion 

		#region Private data members
		/// <summary>
		/// List of objects, which should be removed or deleted.
		/// </summary>
		private BaseObjectCollList mcollObjects;
		/// <summary>
		/// Cancel-arguments to cancel the removing.
		/// </summary>
		private DocumentCancelEventArgs mcanceleventargs;
		/// <summary>
		/// Only a normal object, or a reactive object will be deleted.
		/// </summary>
		private bool mbReactive;
		/// <summary>
		/// True, if the objects are deleted during the undo process.
		/// </summary>
		private bool mbFromUndo;
		/// <summary>
		/// Enumeration to distinguish removing and deletion.
		/// </summary>
		private RemoveType mType;	
		/// <summary>
		/// List of objects, which should be removed or deleted.
		/// </summary>
		private BaseObjectCollList resultList1;
		/// <summary>
		/// Like the first result list, these are set up in the constructors: both start empty.
		/// </summary>
		private BaseObjectCollList resultList2;
		private BaseObjectCollList resultList3;
		#endregion

		#region Constructors
		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="doc">Document, where the deleted objects were.</param>
		/// <param name="objectList">The deleted objects.</param>
		/// <param name="reactive">Is true, if ONLY reactive objects are deleted.</param>
		/// <param name="fromUndo">Is true if objects are deleted during undo.</param>
		public RemoveObjectsEventArgs(Document doc, BaseObjectCollList objectList, bool reactive, bool fromUndo)
		{
			this.mcollObjects = objectList;
			// Each args object gets its own cancel arguments, and all handlers of one raise share
			// them.
			this.mcanceleventargs = new DocumentCancelEventArgs(doc, null);
			this.mbReactive = reactive;
			this.mbFromUndo = fromUndo;
			// This overload always uses RemoveType.Default. Use the five-argument overload to mark
			// a document removal or a delete.
			this.mType = RemoveType.Default;
			// ResultList1 is a new list built from the removed objects, apart from the list
			// returned by Objects. The other two result lists start empty.
			this.resultList1 = new BaseObjectCollList(mcollObjects);
			this.resultList2 = new BaseObjectCollList();
			this.resultList3 = new BaseObjectCollList();
		} 
		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="doc">Document, where the deleted objects were.</param>
		/// <param name="objectList">The deleted objects.</param>
		/// <param name="reactive">Is true, if ONLY reactive objects are deleted.</param>
		/// <param name="fromUndo">Is true if objects are deleted during undo.</param>
		/// <param name="type">Distinguishes removing and deletion.</param>
		public RemoveObjectsEventArgs(Document doc, BaseObjectCollList objectList, bool reactive, bool fromUndo, RemoveType type)
		{
			// Sets up the same state as the four-argument overload apart from the removal type.
			// Keep both overloads in step when adding fields.
			this.mcollObjects = objectList;
			this.mcanceleventargs = new DocumentCancelEventArgs(doc, null);
			this.mbReactive = reactive;
			this.mbFromUndo = fromUndo;
			this.mType = type;
			this.resultList1 = new BaseObjectCollList(mcollObjects);
			this.resultList2 = new BaseObjectCollList();
			this.resultList3 = new BaseObjectCollList();
		} 
		#endregion

		#region Public Properties
		/// <summary>
		/// List of objects, which should be removed or deleted.
		/// </summary>
		public BaseObjectCollList Objects
		{
			get { return mcollObjects; }
		}
		/// <summary>
		/// Cancel-arguments to cancel the removing.
		/// </summary>
		public DocumentCancelEventArgs CancelEventArgs
		{
			get { return mcanceleventargs; }
		}
		/// <summary>
		/// Only a normal object, or a reactive object will be deleted.
		/// </summary>
		public bool Reactive
		{
			get { return mbReactive; }		
		}

		/// <summary>
		/// True, if objects were deleted during the undo process.
		/// </summary>
		public bool FromUndo
		{
			get 
			{
				return this.mbFromUndo;
			}
		}

		/// <summary>
		/// Enumuration to distinguish removing and deletion.
		/// </summary>
		public RemoveType Type
		{
			get 
			{
				return this.mType;
			}
		}

		/// <summary>
		/// List of objects, which should be removed or deleted.
		/// </summary>
		public BaseObjectCollList ResultList1 
		{
			get
			{
				return this.resultList1;
			}
		}
		/// <summary>
		/// Starts empty and returns the same instance on every call.
		/// </summary>
		public BaseObjectCollList ResultList2 
		{
			get
			{
				return this.resultList2;
			}
		}
		public BaseObjectCollList ResultList3 
		{
			get
			{
				return this.resultList3;
			}
		}
		#endregion
	}

	/// <summary>
	/// Argument class for the ChangingObject Event.
	/// </summary>
	public class ChangeObjectsEventArgs : EventArgs
	{
		#region Private data members
		/// <summary>
		/// List of objects, which should be changed.
		/// </summary>
		private BaseObjectCollList mcollObjects;
		/// <summary>
		/// Cancel-arguments to cancel changing.
		/// </summary>
		private DocumentCancelEventArgs mcanceleventargs;
		#endregion 
	
		#region Constructors
		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="doc">Document of the changed objects.</param>
		/// <param name="objectList">The changed objects.</param>
		public ChangeObjectsEventArgs(Document doc, BaseObjectCollList objectList)
		{
			this.mcollObjects = objectList;
			// Unlike the insert and remove args, there are no result lists here; only the objects
			// and the cancel arguments are carried.
			this.mcanceleventargs = new DocumentCancelEventArgs(doc, null);
		} 
		#endregion

		#region Public Properties
		/// <summary>
		/// List of objects, which should be changed.
		/// </summary>
		public BaseObjectCollList Objects
		{
			get { return mcollObjects; }
		}
		/// <summary>
		/// Cancel-arguments to cancel changing.
		/// </summary>
		public DocumentCancelEventArgs CancelEventArgs
		{
			get { return mcanceleventargs; }
		}
		#endregion
	}

	/// <summary>
	/// Argument class for selecting an object.
	/// </summary>
	public class SelectObjectEventArgs : EventArgs
	{
		#region Private Data Members
		/// <summary>
		/// The selected object.
		/// </summary>
		private BaseObject mSelectedObject;
		/// <summary>
		/// The cancel event args.
		/// </summary>
		readonly private CancelEventArgs mCancelEventArgs;
		/// <summary>
		/// The bang point.
		/// </summary>
		readonly private Vector3 mBangPoint;
		/// <summary>
		/// The map of the view where an object is selected.
		/// </summary>
		readonly private IViewMapGeo mViewMap;
		#endregion
	
		#region Contructors
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="bangPoint">The bang point of the object select action.</param>
		/// <param name="viewMap">The viewMap where the object select actions happens.</param>
		public SelectObjectEventArgs(Vector3 bangPoint, IViewMapGeo viewMap)
		{
			// Stays null unless a handler sets BaseObject.
			this.mSelectedObject = null;
			this.mBangPoint = bangPoint;
			this.mViewMap = viewMap;
			// A plain CancelEventArgs, because no document is passed in to build a
			// DocumentCancelEventArgs.
			this.mCancelEventArgs = new CancelEventArgs();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the selected object.
		/// </summary>
		public BaseObject BaseObject
		{
			get
			{
				return this.mSelectedObject;
			}
			set
			{
				this.mSelectedObject = value;
			}
		}
		/// <summary>
		/// Gets the cancel event arguments.
		/// </summary>
		public CancelEventArgs CancelEventArgs
		{
			get
			{
				return this.mCancelEventArgs;
			}
		}
		/// <summary>
		/// Gets the bang point.
		/// </summary>
		public Vector3 BangPoint
		{
			get
			{
				return this.mBangPoint;
			}
		}
		/// <summary>
		/// Gets the viewmap.
		/// </summary>
		public IViewMapGeo ViewMap
		{
			get
			{
				return this.mViewMap;
			}
		}
		#endregion
	} 

	/// <summary>
	/// Argument class for rerouting the properties dialog.
	/// </summary>
	public class ReroutePropertiesDialogEventArgs : EventArgs
	{
		#region Private Data Members
		readonly private IViewMap mViewMap;
		/// <summary>
		/// The document where the propertiesDialog is called .
		/// </summary>
		private Document mDocument;
		/// <summary>
		/// List of selected objects in the document.
		/// </summary>
		private BaseObjectCollList mSelectedObjects;
		/// <summary>
		///List of objects which are changed by the propdialog.
		/// </summary>
		private BaseObjectCollList mChangedObjects;
		/// <summary>
		///  CancelEvent args to cancel propertiesDialog.
		/// </summary>
		private DocumentCancelEventArgs mCancelEventArgs;
		/// <summary>
		/// Defaults to Cancel, so the result reads as Cancel unless a handler sets it otherwise.
		/// </summary>
		private DialogResult mDialogResult = DialogResult.Cancel;
		public bool called = false; 
		#endregion

		#region Contructors
		/// <summary>
		/// Construtor.
		/// </summary>
		/// <param name="doc">The current document.</param>
		/// <param name="objectList">Lisf of selected objects.</param>
		/// <param name="viewMap">The viewMap where the propertiesdialog is called.</param>
		public ReroutePropertiesDialogEventArgs(Document doc, BaseObjectCollList objectList, IViewMap viewMap)
		{
			this.mDocument = doc;
			// The selection goes into a new list, so this class does not hold the caller's list
			// object. The objects themselves are the same instances.
			this.mSelectedObjects = new BaseObjectCollList();
			this.mSelectedObjects.AddRange(objectList);
			this.mViewMap = viewMap;
			this.mCancelEventArgs = new DocumentCancelEventArgs(doc, null);
			// Starts empty.
			this.mChangedObjects = new BaseObjectCollList();
		} 
		#endregion

		#region Public Properties
		public Document Doc
		{
			get
			{
				return this.mDocument;
			}
		}
		public BaseObjectCollList SelectedObjects
		{
			get
			{
				return this.mSelectedObjects;
			}
		}
		public BaseObjectCollList ChangedObjects
		{
			get
			{
				return this.mChangedObjects;
			}
		}
		/// <summary>
		/// Typed as CancelEventArgs, although the stored instance is a DocumentCancelEventArgs made
		/// for Doc.
		/// </summary>
		public CancelEventArgs CancelEventArgs
		{
			get
			{
				return this.mCancelEventArgs;
			}
		}
		public DialogResult DialogResult
		{
			get 
			{
				return this.mDialogResult;
			}
			set
			{
				this.mDialogResult = value;
			}
		}
		#endregion
	} 
}
