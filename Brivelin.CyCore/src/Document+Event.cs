/*
 * Declares the delegate types for document notifications and the events that carry them. Each
 * event keeps its handlers in a private backing field, and its add and remove accessors update
 * that field with a lock-free compare-and-swap loop instead of a lock. The per-instance events
 * concern one document (selection, modified base objects, rebuilt references, rerouted property
 * dialogs). The static events (copy, insert, remove, change, selection changed) are shared by
 * every document, and each handler tells documents apart by the sender argument. The rest of the
 * class raises each event by testing its backing field for null and invoking it directly.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Brivelin.CyCore
{
	/// <summary>
	/// The Base-Class for all data objects in an Brivelin application
	/// </summary>
	public partial class Document : Brivelin.CyGUI.Base.CyDialogObject, IDeserializationCallback
	{
		#region local types
		/// <summary>
		/// Handler for notifications about a modified base object of a document
		/// </summary>
		public delegate void DocumentBaseObjectEventHandler (Document sender, BaseObjectEventArgs eventArgs);

		/// <summary>
		/// Handler for notifications about modified base objects of a document.
		/// </summary>
		/// <param name="sender">document instance</param>
		/// <param name="objects">the affected objects</param>
		/// <param name="eventArgs">data object</param>
		public delegate void DocumentBaseObjectModifiedEventHandler(Document sender, Brivelin.CyCore.Collections.BaseObjectCollList objects,
			BaseObjectEventArgs eventArgs);

		/// <summary>
		/// Element provided to incorporate objects into a document
		/// </summary>
		/// <param name="sender">document into which the objects should be inserted</param>
		/// <param name="eventArgs">Data structure incorporating fields to modify this incorporation action.</param>
		public delegate void InsertObjectsEventHandler (Document sender, InsertObjectsEventArgs eventArgs);

		/// <summary>
		/// Element provided to remove objects from a document
		/// </summary>
		/// <param name="sender">document object from which the objects should be removed</param>
		/// <param name="eventArgs">Data structure incorporating fields to modify this remove action</param>
		public delegate void RemoveObjectsEventHandler (Document sender, RemoveObjectsEventArgs eventArgs);
		#endregion

		#region global fields
		/// <summary>Separator between the document name and the view name</summary>
		public static string docNameViewNameSeperator = " : ";
		/// <summary>Number of created documents</summary>
		protected static uint docCount = 0;
		#endregion

		#region event stuff
		/// <summary>
		/// The deserialization constructor never assigns this field, so a loaded document starts
		/// with no subscribers.
		/// </summary>
		[field:NonSerialized]
		private DocumentBaseObjectEventHandler _DocumentBaseObjectModifiedEvents;
		/// <summary>Used to signal other objects that a base object of the document was modified</summary>
		public event DocumentBaseObjectEventHandler DocumentBaseObjectModified
		{
			// The accessor retries until its update is published without an intervening change by
			// another thread.
			add
			{
				DocumentBaseObjectEventHandler deleg;
				do
				{
					// Snapshot the current list; delegates are immutable, so later steps build a
					// new list rather than changing this one.
					deleg = _DocumentBaseObjectModifiedEvents;
					// Combine with a null snapshot yields just the new handler; combining a null
					// value yields the snapshot unchanged.
					DocumentBaseObjectEventHandler deleg2 = (DocumentBaseObjectEventHandler)System.Delegate.Combine(deleg, value);
					// CompareExchange stores the new list only if the field still holds the
					// snapshot, and in every case returns what the field held just before.
					DocumentBaseObjectEventHandler curDeleg = (DocumentBaseObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentBaseObjectModifiedEvents, deleg2, deleg);
					// The casts force a reference comparison, because the delegate equality
					// operator compares invocation lists by value. If thread A reads null, thread
					// B then adds its handler, and A tries to publish, A gets back B's list rather
					// than null and loops to combine with it, so no handler is lost.
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			// Works like add. If the handler is not subscribed, Delegate.Remove returns the
			// snapshot itself, so the swap stores the same list and the loop ends at once.
			remove
			{
				DocumentBaseObjectEventHandler deleg;
				do
				{
					deleg = _DocumentBaseObjectModifiedEvents;
					// Removes the last occurrence of the handler; removing the only one leaves
					// null, which the raising code treats as no subscribers.
					DocumentBaseObjectEventHandler deleg2 = (DocumentBaseObjectEventHandler)System.Delegate.Remove(deleg, value);
					DocumentBaseObjectEventHandler curDeleg = (DocumentBaseObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentBaseObjectModifiedEvents, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// FireReconstructedReferences raises this event with whatever EventArgs its caller
		/// supplies.
		/// </summary>
		[field:NonSerialized]
		private EventHandler _DocumentReconstructedReferences;
		/// <summary>Used to signal that all references between buildels of a document are initialized</summary>
		public event System.EventHandler ReconstructedReferences
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				EventHandler deleg;
				do
				{
					deleg = _DocumentReconstructedReferences;
					EventHandler deleg2 = (EventHandler)System.Delegate.Combine(deleg, value);
					EventHandler curDeleg = (EventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentReconstructedReferences, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				EventHandler deleg;
				do
				{
					deleg = _DocumentReconstructedReferences;
					EventHandler deleg2 = (EventHandler)System.Delegate.Remove(deleg, value);
					EventHandler curDeleg = (EventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentReconstructedReferences, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// SelectObjects raises this once per newly selected object, after all deselection notices.
		/// It reuses one argument object and reassigns its BaseObject before each call, so a
		/// handler must not keep the argument object for later use.
		/// </summary>
		[field:NonSerialized]
		private SelectObjectEventHandler _DocumentSelectingBaseObjectHandlers;
		/// <summary>Event provided to notify observers about the selection of a baseobject (within this document) <seealso cref="SelectObjectEventHandler"/></summary>
		public event SelectObjectEventHandler SelectingBaseObject
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				SelectObjectEventHandler deleg;
				do
				{
					deleg = _DocumentSelectingBaseObjectHandlers;
					SelectObjectEventHandler deleg2 = (SelectObjectEventHandler)System.Delegate.Combine(deleg, value);
					SelectObjectEventHandler curDeleg = (SelectObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentSelectingBaseObjectHandlers, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				SelectObjectEventHandler deleg;
				do
				{
					deleg = _DocumentSelectingBaseObjectHandlers;
					SelectObjectEventHandler deleg2 = (SelectObjectEventHandler)System.Delegate.Remove(deleg, value);
					SelectObjectEventHandler curDeleg = (SelectObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentSelectingBaseObjectHandlers, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// SelectObjects raises this for each deselected object before that object's Deselect runs
		/// on every view manager. The view managers stay disabled during these calls and are
		/// re-enabled in a finally block.
		/// </summary>
		[field: NonSerialized]
		private SelectObjectEventHandler _DocumentDeselectingBaseObject;
		/// <summary>Observer-Event provided to notify objects inside the document about the deselection of a documented object <seealso cref="SelectObjectEventHandler"/></summary>
		public event SelectObjectEventHandler DeselectingBaseObject
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				SelectObjectEventHandler deleg;
				do
				{
					deleg = _DocumentDeselectingBaseObject;
					SelectObjectEventHandler deleg2 = (SelectObjectEventHandler)System.Delegate.Combine(deleg, value);
					SelectObjectEventHandler curDeleg = (SelectObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentDeselectingBaseObject, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				SelectObjectEventHandler deleg;
				do
				{
					deleg = _DocumentDeselectingBaseObject;
					SelectObjectEventHandler deleg2 = (SelectObjectEventHandler)System.Delegate.Remove(deleg, value);
					SelectObjectEventHandler curDeleg = (SelectObjectEventHandler)System.Threading.Interlocked.CompareExchange(ref _DocumentDeselectingBaseObject, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// PropertiesDialog raises this with the selected objects first. If a handler marks the
		/// arguments as called, the built-in dialog is skipped and ChangedObjects fires only when
		/// the handler's dialog result is OK.
		/// </summary>
		[field:NonSerialized]
		private ReroutePropertiesDialogEventHandler _ReroutePropertiesDialogEvents;
		/// <summary>DataEvent provided to exchange the Properties-Dialog, that a selected object owns when its propagated <seealso cref="ReroutePropertiesDialogEventHandler"/></summary>
		public event ReroutePropertiesDialogEventHandler ReroutePropertiesDialog
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				ReroutePropertiesDialogEventHandler deleg;
				do
				{
					deleg = _ReroutePropertiesDialogEvents;
					ReroutePropertiesDialogEventHandler deleg2 = (ReroutePropertiesDialogEventHandler)System.Delegate.Combine(deleg, value);
					ReroutePropertiesDialogEventHandler curDeleg = (ReroutePropertiesDialogEventHandler)System.Threading.Interlocked.CompareExchange(ref _ReroutePropertiesDialogEvents, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				ReroutePropertiesDialogEventHandler deleg;
				do
				{
					deleg = _ReroutePropertiesDialogEvents;
					ReroutePropertiesDialogEventHandler deleg2 = (ReroutePropertiesDialogEventHandler)System.Delegate.Remove(deleg, value);
					ReroutePropertiesDialogEventHandler curDeleg = (ReroutePropertiesDialogEventHandler)System.Threading.Interlocked.CompareExchange(ref _ReroutePropertiesDialogEvents, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// Raised from DocPrepareCopyBufferObjects once the clones exist and objects that refuse
		/// copying have been dropped, before the clones reach the copy buffer or a foil.
		/// </summary>
		[field: NonSerialized]
		private static CopyObjectsEventHandler _CopyingObjects;
		/// <summary>Event provided to report baseobjects being copied</summary>
		/// <remarks>Event is fired after the copies are prepared</remarks>
		public static event CopyObjectsEventHandler CopyingObjects
		{
			// Same pattern, applied to a static field, so concurrent subscribers from any document
			// are merged.
			add
			{
				CopyObjectsEventHandler deleg;
				do
				{
					deleg = _CopyingObjects;
					CopyObjectsEventHandler deleg2 = (CopyObjectsEventHandler)System.Delegate.Combine(deleg, value);
					CopyObjectsEventHandler curDeleg = (CopyObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _CopyingObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				CopyObjectsEventHandler deleg;
				do
				{
					deleg = _CopyingObjects;
					CopyObjectsEventHandler deleg2 = (CopyObjectsEventHandler)System.Delegate.Remove(deleg, value);
					CopyObjectsEventHandler curDeleg = (CopyObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _CopyingObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// Paste and CloneObjects raise this after inserting the copies. By then, copies that could
		/// not be pasted have been taken out of the list carried by the arguments.
		/// </summary>
		[field:NonSerialized]
		private static CopyObjectsEventHandler _CopiedObjects;
		/// <summary>Event provided to report an copied baseobjectss</summary>
		/// <remarks>Event is fired after the objects are copied</remarks>
		public static event CopyObjectsEventHandler CopiedObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				CopyObjectsEventHandler deleg;
				do
				{
					deleg = _CopiedObjects;
					CopyObjectsEventHandler deleg2 = (CopyObjectsEventHandler)System.Delegate.Combine(deleg, value);
					CopyObjectsEventHandler curDeleg = (CopyObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _CopiedObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				CopyObjectsEventHandler deleg;
				do
				{
					deleg = _CopiedObjects;
					CopyObjectsEventHandler deleg2 = (CopyObjectsEventHandler)System.Delegate.Remove(deleg, value);
					CopyObjectsEventHandler curDeleg = (CopyObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _CopiedObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// Raised before objects enter their foils. ReInsertDeletedObjects stops if a handler sets
		/// Cancel, and replaces its list with ResultList1 when a handler fills it. The
		/// single-object Insert raises this only when sendEvents is true.
		/// </summary>
		[field: NonSerialized]
		private static InsertObjectsEventHandler _InsertingObjects;
		/// <summary>Event provided upon incorporating objects into a document <see cref="Brivelin.CyCore.InsertObjectsEventArgs"/></summary>
		public static event InsertObjectsEventHandler InsertingObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				InsertObjectsEventHandler deleg;
				do
				{
					deleg = _InsertingObjects;
					InsertObjectsEventHandler deleg2 = (InsertObjectsEventHandler)System.Delegate.Combine(deleg, value);
					InsertObjectsEventHandler curDeleg = (InsertObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _InsertingObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				InsertObjectsEventHandler deleg;
				do
				{
					deleg = _InsertingObjects;
					InsertObjectsEventHandler deleg2 = (InsertObjectsEventHandler)System.Delegate.Remove(deleg, value);
					InsertObjectsEventHandler curDeleg = (InsertObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _InsertingObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// The insert methods raise this with the same argument object they passed to
		/// InsertingObjects, so handlers can compare it with what they saw before insertion.
		/// </summary>
		[field:NonSerialized]
		private static InsertObjectsEventHandler _InsertedObjects;
		/// <summary>Event provided after incorporationg if objects into a document<see cref="Brivelin.CyCore.InsertObjectsEventArgs"/></summary>
		public static event InsertObjectsEventHandler InsertedObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				InsertObjectsEventHandler deleg;
				do
				{
					deleg = _InsertedObjects;
					InsertObjectsEventHandler deleg2 = (InsertObjectsEventHandler)System.Delegate.Combine(deleg, value);
					InsertObjectsEventHandler curDeleg = (InsertObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _InsertedObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				InsertObjectsEventHandler deleg;
				do
				{
					deleg = _InsertedObjects;
					InsertObjectsEventHandler deleg2 = (InsertObjectsEventHandler)System.Delegate.Remove(deleg, value);
					InsertObjectsEventHandler curDeleg = (InsertObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _InsertedObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// DeleteSelectedObjects and the list form of UndoRemove check Cancel after raising this
		/// and take ResultList1 as the list to remove. DeleteSelectedObjects also uses ResultList2
		/// for its undo text when nothing is left.
		/// </summary>
		[field:NonSerialized]
		private static RemoveObjectsEventHandler _RemovingObjects;
		/// <summary>Event provided notify observer about objecet removal from  this document <see cref="Brivelin.CyCore.RemoveObjectsEventArgs"/></summary>
		public static event RemoveObjectsEventHandler RemovingObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				RemoveObjectsEventHandler deleg;
				do
				{
					deleg = _RemovingObjects;
					RemoveObjectsEventHandler deleg2 = (RemoveObjectsEventHandler)System.Delegate.Combine(deleg, value);
					RemoveObjectsEventHandler curDeleg = (RemoveObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _RemovingObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				RemoveObjectsEventHandler deleg;
				do
				{
					deleg = _RemovingObjects;
					RemoveObjectsEventHandler deleg2 = (RemoveObjectsEventHandler)System.Delegate.Remove(deleg, value);
					RemoveObjectsEventHandler curDeleg = (RemoveObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _RemovingObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// Raised after the objects have left their foils and view managers, and before the undo
		/// entry closes where one was opened.
		/// </summary>
		[field:NonSerialized]
		private static RemoveObjectsEventHandler _RemovedObjects;
		/// <summary>Event provided notify observer about objecet removal from  this document <see cref="Brivelin.CyCore.RemoveObjectsEventArgs"/></summary>
		public static event RemoveObjectsEventHandler RemovedObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				RemoveObjectsEventHandler deleg;
				do
				{
					deleg = _RemovedObjects;
					RemoveObjectsEventHandler deleg2 = (RemoveObjectsEventHandler)System.Delegate.Combine(deleg, value);
					RemoveObjectsEventHandler curDeleg = (RemoveObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _RemovedObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				RemoveObjectsEventHandler deleg;
				do
				{
					deleg = _RemovedObjects;
					RemoveObjectsEventHandler deleg2 = (RemoveObjectsEventHandler)System.Delegate.Remove(deleg, value);
					RemoveObjectsEventHandler curDeleg = (RemoveObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _RemovedObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// FireObjectsChangingEvent raises this, and only when both a handler and non-null
		/// arguments exist.
		/// </summary>
		[field: NonSerialized]
		private static ChangeObjectsEventHandler _ChangingObjects;
		/// <summary>Event provided to report a change of baseobjects</summary>
		/// <remarks>Event is fired befor changes are processed.</remarks>
		public static event ChangeObjectsEventHandler ChangingObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				ChangeObjectsEventHandler deleg;
				do
				{
					deleg = _ChangingObjects;
					ChangeObjectsEventHandler deleg2 = (ChangeObjectsEventHandler)System.Delegate.Combine(deleg, value);
					ChangeObjectsEventHandler curDeleg = (ChangeObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _ChangingObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				ChangeObjectsEventHandler deleg;
				do
				{
					deleg = _ChangingObjects;
					ChangeObjectsEventHandler deleg2 = (ChangeObjectsEventHandler)System.Delegate.Remove(deleg, value);
					ChangeObjectsEventHandler curDeleg = (ChangeObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _ChangingObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}

		/// <summary>
		/// The move, reshape, rotate and transform methods raise this after every foil has
		/// finalized and before the undo entry closes. PropertiesDialog raises it when its dialog
		/// returns OK.
		/// </summary>
		[field: NonSerialized]
		private static ChangeObjectsEventHandler _ChangedObjects;
		/// <summary>Event provided to report a change of baseobjects</summary>
		/// <remarks>Event is fired after changes are processed.</remarks>
		public static event ChangeObjectsEventHandler ChangedObjects
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				ChangeObjectsEventHandler deleg;
				do
				{
					deleg = _ChangedObjects;
					ChangeObjectsEventHandler deleg2 = (ChangeObjectsEventHandler)System.Delegate.Combine(deleg, value);
					ChangeObjectsEventHandler curDeleg = (ChangeObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _ChangedObjects, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			remove
			{
				ChangeObjectsEventHandler deleg;
				do
				{
					deleg = _ChangedObjects;
					ChangeObjectsEventHandler deleg2 = (ChangeObjectsEventHandler)System.Delegate.Remove(deleg, value);
					ChangeObjectsEventHandler curDeleg = (ChangeObjectsEventHandler)System.Threading.Interlocked.CompareExchange(ref _ChangedObjects, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}


		/// <summary>
		/// SelectObjects raises this last, only when at least one object was selected or
		/// deselected, just before view managers are re-enabled. Handlers receive only
		/// DocumentEventArgs wrapping the document.
		/// </summary>
		[field: NonSerialized]
		private static DocumentEventHandler _SelectedObjectsChangedEvent;
		/// <summary>Event provided to report a change of the selected objects</summary>
		public static event DocumentEventHandler SelectedObjectsChanged
		{
			// Same compare-and-swap pattern as the accessors above.
			add
			{
				DocumentEventHandler deleg;
				do
				{
					deleg = _SelectedObjectsChangedEvent;
					DocumentEventHandler deleg2 = (DocumentEventHandler)System.Delegate.Combine(deleg, value);
					DocumentEventHandler curDeleg = (DocumentEventHandler)System.Threading.Interlocked.CompareExchange(ref _SelectedObjectsChangedEvent, deleg2, deleg);
					if ((object)curDeleg == (object)deleg) break;
				} while (true);
			}
			// Removal mirrors the add loop; a handler that was never added leaves the list as it
			// was.
			remove
			{
				DocumentEventHandler deleg;
				do
				{
					deleg = _SelectedObjectsChangedEvent;
					DocumentEventHandler deleg2 = (DocumentEventHandler)System.Delegate.Remove(deleg, value);
					DocumentEventHandler curDeleg = (DocumentEventHandler)System.Threading.Interlocked.CompareExchange(ref _SelectedObjectsChangedEvent, deleg2, deleg);
					if((object)curDeleg == (object)deleg) break;
				} while(true);
			}
		}
		#endregion
	} // End of Document class
} // End of namespace CyCore
