/*
 * Records edits of a document as undo entries and replays them. A caller opens an entry, adds each
 * affected object and closes it, which pushes the entry onto the undo stack. Undo pops an entry,
 * pushes its reverse onto the redo stack and then runs the entry; Redo does the mirror image. When
 * reversed, insertions and deletions swap their type and their two object stacks, while moves and
 * later types carry Guids. For a document that is not embedded, the application's undo and redo
 * list boxes follow the stacks row for row.
 */
using System;
using System.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.UndoRedo
{
    /// <summary>
    /// Z.B. insert object, change Color of object etc       
    /// </summary>
    public class UndoManager
    {
        #region data

        private readonly Document _document;
        /// <summary>
        /// Hold UndoRedoEntry objects, newest on top; arrays made from them by CopyTo start with
        /// the top, so the loops below walk them from the last index to handle the oldest first.
        /// </summary>
        private readonly Stack undoStack;
        private readonly Stack redoStack;
        /// <summary>
        /// The entry being built between OpenEntry and CloseEntry; Undo and Redo also keep the
        /// popped entry here while they run it.
        /// </summary>
        private UndoRedoEntry currentUndoRedo;
        /// <summary>
        /// Maximum number of entries per stack; 0, as set by the one-argument constructor, means no
        /// limit.
        /// </summary>
        private readonly int stackCount;
        /// <summary>
        /// Set by Undo; the next AddElement then throws away the redo history, because a new edit
        /// after an undo leaves it stale. Reset after each added element.
        /// </summary>
        private bool clearRedoStack;
        /// <summary>
        /// Read once from the configuration when the manager is built; when false, every operation
        /// on the stacks returns at once and both Can methods give false.
        /// </summary>
        private readonly bool HaveToUndo;

        #endregion data

        #region constructor/destructor

        public UndoManager(Document doc)
        {
            _document = doc;
            undoStack = new Stack();
            redoStack = new Stack();
            currentUndoRedo = null;
            stackCount = 0;
            HaveToUndo = !GlobalConfig.DisableUndoRedo;
            // Embedded documents never touch the application's list boxes; the same check recurs
            // in each method that does.
            if (!_document.IsEmbedded)
            {
                Application.ClearUndoListBox();
                Application.ClearRedoListBox();
            }
        }

        /// <summary>
        /// Like the constructor above, but caps each stack at maxCnt entries; when a push would
        /// exceed the cap, the oldest entry is dropped first.
        /// </summary>
        public UndoManager(Document doc, int maxCnt)
            : this(doc)
        {
            stackCount = maxCnt;
        }

        #endregion constructor/destructor

        #region Document
        public Document Document
        {
            get { return _document; }
        }
        #endregion

        #region CurrentEntry
        public UndoRedoEntry CurrentEntry
        {
            get { return currentUndoRedo; }
        }
        #endregion

        #region IsEnabled
        public bool IsEnabled { get { return HaveToUndo; } }
        #endregion IsEnabled

        #region Activate & Deactivate

        /// <summary>
        /// Refills the list boxes from this document's stacks, for when it becomes the active one;
        /// the stacks themselves are not changed.
        /// </summary>
        public void Activate()
        {
            if (!HaveToUndo)
            {
                return;
            }

            if (_document.IsEmbedded)
            {
                return;
            }

            Application.ClearUndoListBox();
            Application.ClearRedoListBox();

            if (undoStack.Count > 0)
            {
                Array theUndoArray = Array.CreateInstance(typeof(object), undoStack.Count);
                undoStack.CopyTo(theUndoArray, 0);

                // Adds entries from the last array index, the oldest entry, down to index 0, the
                // newest, which is the order in which they were first added.
                for (int i = theUndoArray.GetLength(0) - 1; i >= 0; i--)
                {
                    UndoRedoEntry entry = (UndoRedoEntry)theUndoArray.GetValue(i);
                    Application.AddToUndoListBox(entry.Description);
                }
            }

            if (redoStack.Count > 0)
            {
                Array theRedoArray = Array.CreateInstance(typeof(object), redoStack.Count);
                redoStack.CopyTo(theRedoArray, 0);

                for (int i = theRedoArray.GetLength(0) - 1; i >= 0; i--)
                {
                    UndoRedoEntry entry = (UndoRedoEntry)theRedoArray.GetValue(i);
                    Application.AddToRedoListBox(entry.Description);
                }
            }
        }

        /// <summary>
        /// Empties the list boxes but keeps both stacks, so Activate can rebuild the rows later.
        /// </summary>
        public void Deactivate()
        {
            if (!HaveToUndo)
            {
                return;
            }
            if (_document.IsEmbedded)
            {
                return;
            }
            Application.ClearUndoListBox();
            Application.ClearRedoListBox();
        }

        #endregion Activate & Deactivate

        #region ClearStacks

        /// <summary>
        /// be careful with this method
        /// it clearing the undo and redo stack
        /// </summary>
        public void ClearStacks()
        {
            if (!HaveToUndo)
            {
                return;
            }
            // Undo entries are cleared with both flags set and redo entries with the second flag
            // off, matching RemoveOneEntry and ClearRedoStack; a non-entry ends the loop, but the
            // stack is emptied anyway.
            IEnumerator undoEnumerator = undoStack.GetEnumerator();
            while (undoEnumerator.MoveNext())
            {
                UndoRedoEntry entry = undoEnumerator.Current as UndoRedoEntry;
                if (entry == null)
                {
                    break;
                }

                entry.Clear(true, true);
            }
            undoStack.Clear();

            undoEnumerator = redoStack.GetEnumerator();
            while (undoEnumerator.MoveNext())
            {
                UndoRedoEntry entry = undoEnumerator.Current as UndoRedoEntry;
                if (entry == null)
                {
                    break;
                }

                entry.Clear(true, false);
            }
            redoStack.Clear();

            // Only the active document's rows are in the list boxes; a document closed after
            // another one was activated leaves that one's rows alone.
            if (!_document.IsEmbedded && ReferenceEquals(Application.ActiveDocument, _document))
            {
                Application.ClearUndoListBox();
                Application.ClearRedoListBox();
            }
        }

        #endregion UndoStorage

        #region UndoRedoEntry Operations

        /// <summary>
        /// The order of the first fourteen members matters: Undo and Redo treat every value below
        /// Moved (Inserted to TextureDropped) as holding objects, and Moved and later as holding
        /// Guids. The remaining names are aliases with the value of the member they name, so they
        /// share its undo text and its path; inserting a new member before Moved shifts every later
        /// value across that split.
        /// </summary>
        public enum UndoType
        {
            Inserted,
            Deleted,
            GroupObjects,
            UngroupObjects,
            Changed,
            Replace,
            MaterialDropped,
            TextureDropped,
            Moved,
            Rotated,
            Mirrored,
            Transformed,
            Reshaped,
            ChangedFoil,
            Modify = Changed,
            // AddRemove: the roof tile separation records the whole roof before it changes it.
            Simple = Inserted, Global = Inserted, AddRemove = Changed, Troggle = Deleted,
            // None: the trim tool's second step, the pieces it inserts.
            Obj = Changed, Manipulation = Changed, ManipulationMultiple = Changed, None = Inserted,
            // Names of entries of tools that replace objects in two steps: the removal (Standard,
            // Group), then the insertion (Create, End).
            Standard = Deleted, Group = Deleted, Create = Inserted, End = Inserted,
            // Names of the plan sheet: the resize tool's entry (the viewport recorded before its new
            // size), a deletion.
            NESTED = Changed,
            Delete = Deleted,
            // Names of the constructional parts (walls, openings, ceilings, building tools); a split
            // wall's removal is a Construction entry, its two parts a Sumup entry. Remove records the
            // roof before a plumb rafter goes into its crease; Replace swaps it back as Changed does,
            // and stays apart from Modify (= Changed) beside it in the intersect wall tool's switch.
            ElementChange = Changed, Construction = Deleted, Sumup = Inserted, Add = Inserted, Remove = Replace, RedoOn = Inserted,
            UndoRedo = Changed, ExecFunction = Inserted,
            // Name of the start wizard: the entry of the inserted plan.
            TaggedDoUndo = Inserted,
            // Names of the roof elements (026 MelvaTix): each records the whole roof before it
            // changes it (a roof window, a verge, a dormer).
            AddObject = Changed, CreateRepeated = Changed, Update = Changed,
            // Names of the beams and beam tools (FenviVan); Row records the roof before a rafter
            // goes into its crease, eFinish a new beam area before it is put in.
            COMMON = Changed, CREATE = Inserted, ObjectChanged = Changed, Modified = Changed, Edit = Changed, Change = Changed, New = Inserted, Row = Changed, eFinish = Inserted,
            // Names of the RoofConsEx plug-in (007 DortaRo); toolUsedUndo holds the roofs a merge takes out.
            FORM_CONSTRUCTION = Changed, toolUsedUndo = Deleted, addElement = Inserted,
            // Names of the roof construction: panels and an imported roof inserted.
            Undo = Inserted, AddOperation = Inserted
        }

        /// <summary>
        /// Starts a new entry, discarding any one that was opened and never closed. Returns false
        /// only when undo is disabled.
        /// </summary>
        public bool OpenEntry(UndoType type, string desc, object data, bool addUndoTypeText)
        {
            if (!HaveToUndo)
            {
                return false;
            }

            if (currentUndoRedo != null)
            {
                currentUndoRedo.Clear(false, true);
                currentUndoRedo = null;
            }

            // A null or empty description falls back to the resource string strBaseObjectSingular.
            if (string.IsNullOrEmpty(desc))
            {
                desc = ResourceHelper.GetString("strBaseObjectSingular");
            }

            // Appends the resource text for the type, for example "wall" plus the strUndoChanged
            // text for Changed; aliases such as Modify land on their base case, and GroupObjects,
            // UngroupObjects and Replace get no suffix.
            if (addUndoTypeText)
            {
                switch (type)
                {
                    case UndoType.Inserted:
                        desc += ResourceHelper.GetString("strUndoInserted");
                        break;

                    case UndoType.Deleted:
                        desc += ResourceHelper.GetString("strUndoDeleted");
                        break;

                    case UndoType.Changed:
                        desc += ResourceHelper.GetString("strUndoChanged");
                        break;

                    case UndoType.MaterialDropped:
                        desc += ResourceHelper.GetString("strUndoMaterial");
                        break;

                    case UndoType.TextureDropped:
                        desc += ResourceHelper.GetString("strUndoTexture");
                        break;

                    case UndoType.Moved:
                        desc += ResourceHelper.GetString("strUndoMoved");
                        break;

                    case UndoType.Rotated:
                        desc += ResourceHelper.GetString("strUndoRotated");
                        break;

                    case UndoType.Mirrored:
                        desc += ResourceHelper.GetString("strUndoMirrored");
                        break;

                    case UndoType.Transformed:
                        desc += ResourceHelper.GetString("strUndoTransformed");
                        break;

                    case UndoType.Reshaped:
                        desc += ResourceHelper.GetString("strUndoReshaped");
                        break;

                    case UndoType.ChangedFoil:
                        desc += ResourceHelper.GetString("strUndoChangedFoil");
                        break;
                }
            }

            currentUndoRedo = new UndoRedoEntry(this, type, desc, data);

            return true;
        }

        /// <summary>
        /// The shorter overloads append the type text and pass no data.
        /// </summary>
        public bool OpenEntry(UndoType type, string desc, object data)
        {
            return OpenEntry(type, desc, data, true);
        }

        public bool OpenEntry(UndoType type, string desc)
        {
            return OpenEntry(type, desc, null);
        }

        /// <summary>
        /// Adds one object to the open entry; returns false if undo is disabled or no entry is
        /// open, so calls outside an OpenEntry and CloseEntry pair are dropped.
        /// </summary>
        public bool AddElement(BaseObject obj)
        {
            if (!HaveToUndo)
            {
                return false;
            }

            if (currentUndoRedo == null)
            {
                return false;
            }

            // Before an object is recorded as deleted, the redo entries that report a reference to
            // it are removed, together with their list rows.
            if (currentUndoRedo.TheType == UndoType.Deleted)
            {
                DeleteAllRedoReferences(obj);
            }

            currentUndoRedo.AddElement(obj);

            // First element after an Undo: the redo history is discarded here.
            if (clearRedoStack)
            {
                ClearRedoStack();
            }
            clearRedoStack = false;

            return true;
        }

        public void CloseEntry()
        {
            if (!HaveToUndo)
            {
                return;
            }

            // An entry with no objects is dropped without a push, so an empty edit leaves no undo
            // step and does not mark the document modified.
            if (currentUndoRedo == null || currentUndoRedo.ObjStack.Count == 0)
            {
                currentUndoRedo = null;
                return;
            }

            // At the cap the oldest undo entry goes first, so after the push the stack holds
            // exactly stackCount entries.
            if (StackIsFull(undoStack))
            {
                ClearStack(undoStack, true);
            }

            undoStack.Push(currentUndoRedo);

            if (_document != null && !_document.IsEmbedded)
            {
                Application.AddToUndoListBox(currentUndoRedo.Description);
            }

            currentUndoRedo = null;

            if (_document != null)
            {
                _document.WasModified(true);
            }
        }

        /// <summary>
        /// Uses the object's lower-case singular type name as the description; obj must not be
        /// null, since its method is called here.
        /// </summary>
        public bool AddOneEntry(UndoType type, BaseObject obj)
        {
            return AddOneEntry(type, obj, obj.GetTypeName(TypeNameCase.LowerCaseSingularName));
        }

        /// <summary>
        /// Opens, fills and closes an entry for a single object in one call; returns false when
        /// undo is disabled.
        /// </summary>
        public bool AddOneEntry(UndoType type, BaseObject obj, string desc)
        {
            if (!OpenEntry(type, desc))
            {
                return false;
            }

            if (!AddElement(obj))
            {
                return false;
            }

            CloseEntry();

            return true;
        }

        /// <summary>
        /// Discards the newest undo entry and its row without running it; Stack.Pop throws
        /// InvalidOperationException on an empty stack, so at least one entry must exist.
        /// </summary>
        public void RemoveOneEntry()
        {
            if (!HaveToUndo)
            {
                return;
            }

            if (!_document.IsEmbedded)
            {
                Application.RemoveFromUndoListBox(0);
            }

            UndoRedoEntry URE = (UndoRedoEntry)undoStack.Pop();

            URE.Clear(true, true);
        }

        #endregion UndoRedoEntry Operations

        #region Undo & Redo

        /// <summary>
        /// Reverts the newest edit. The popped entry's reverse is built from its stacks and pushed
        /// onto the redo stack before the entry itself runs. The entry is then cleared, and the
        /// remaining undo entries receive the objects that changed.
        /// </summary>
        public void Undo()
        {
            if (!CanDoUndo())
            {
                return;
            }

            currentUndoRedo = (UndoRedoEntry)undoStack.Pop();

            // Row 0 of the undo list is taken to be the newest entry, the one just popped.
            if (!_document.IsEmbedded)
            {
                Application.RemoveFromUndoListBox(0);
            }

            // Inserted and Deleted swap, since undoing an insert is a delete; every other type is
            // kept.
            UndoType type = currentUndoRedo.TheType;
            if (currentUndoRedo.TheType == UndoType.Inserted)
            {
                type = UndoType.Deleted;
            }

            if (currentUndoRedo.TheType == UndoType.Deleted)
            {
                type = UndoType.Inserted;
            }

            UndoRedoEntry RedoRedoEntry = new UndoRedoEntry(this, type, currentUndoRedo.Description, currentUndoRedo.Data);

            Stack ClClonedTargetStack = RedoRedoEntry.ClonedObjStack;
            Stack ObjTargetStack = RedoRedoEntry.ObjStack;

            // For those two types the stacks are also crossed: the current objects go into the
            // reverse entry's cloned stack and the clones into its object stack.
            if (currentUndoRedo.TheType == UndoType.Deleted || currentUndoRedo.TheType == UndoType.Inserted)
            {
                ClClonedTargetStack = RedoRedoEntry.ObjStack;
                ObjTargetStack = RedoRedoEntry.ClonedObjStack;
            }

            // Material and texture drops: each live object's references are detached before it is
            // recorded; Redo reattaches them.
            if (currentUndoRedo.TheType == UndoType.MaterialDropped || currentUndoRedo.TheType == UndoType.TextureDropped)
            {
                object[] tempArray = new object[currentUndoRedo.ObjStack.Count];
                currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                // CopyTo puts the top of the stack at index 0, so walking down from the end
                // re-adds the bottom first and keeps the order: an entry pushed A, B, C copies to
                // [C, B, A] and is re-added A, B, C.
                for (int i = tempArray.Length - 1; i >= 0; i--)
                {
                    BaseObject obj = tempArray[i] as BaseObject;
                    if (obj != null)
                    {
                        obj.DetachReferences();
                        RedoRedoEntry.AddOneElement(obj, ClClonedTargetStack);
                    }
                }

                object[] tempClonedArray = new object[currentUndoRedo.ClonedObjStack.Count];
                currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                for (int i = tempClonedArray.Length - 1; i >= 0; i--)
                {
                    BaseObject clonedObj = tempClonedArray[i] as BaseObject;
                    RedoRedoEntry.AddOneElement(clonedObj, ObjTargetStack);
                }
            }
            else
            {
                // Types before Moved keep objects in both stacks, and those objects are carried
                // over as they are.
                if (currentUndoRedo.TheType < UndoType.Moved)
                {
                    object[] tempArray = new object[currentUndoRedo.ObjStack.Count];
                    currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                    for (int i = tempArray.Length - 1; i >= 0; i--)
                    {
                        BaseObject obj = tempArray[i] as BaseObject;
                        RedoRedoEntry.AddOneElement(obj, ClClonedTargetStack);
                    }

                    object[] tempClonedArray = new object[currentUndoRedo.ClonedObjStack.Count];
                    currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                    for (int i = tempClonedArray.Length - 1; i >= 0; i--)
                    {
                        BaseObject clonedObj = tempClonedArray[i] as BaseObject;
                        RedoRedoEntry.AddOneElement(clonedObj, ObjTargetStack);
                    }
                }
                else
                {
                    // Moved and later keep Guids in the cloned stack, and each Guid goes into both
                    // stacks of the reverse entry. The loop counts the object stack but reads the
                    // cloned one, so both must hold the same number of items.
                    Array tempArray = Array.CreateInstance(typeof(object), currentUndoRedo.ObjStack.Count);
                    currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                    Array tempClonedArray = Array.CreateInstance(typeof(object), currentUndoRedo.ClonedObjStack.Count);
                    currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                    for (int i = tempArray.GetLength(0) - 1; i >= 0; i--)
                    {
                        Guid guid = (Guid)tempClonedArray.GetValue(i);
                        RedoRedoEntry.AddOneElement(guid, ClClonedTargetStack);
                        RedoRedoEntry.AddOneElement(guid, ObjTargetStack);
                    }
                }
            }

            // A full redo stack loses its oldest entry before the push.
            if (StackIsFull(redoStack))
            {
                ClearStack(redoStack, false);
            }
            redoStack.Push(RedoRedoEntry);

            if (!_document.IsEmbedded)
            {
                Application.AddToRedoListBox(RedoRedoEntry.Description);
            }

            // Runs the undo and returns the objects it changed.
            BaseObjectCollList ChangedObjColl = currentUndoRedo.UndoRedo(true);  // UNDO

            currentUndoRedo.Clear(false, true);
            currentUndoRedo = null;

            if (!_document.IsEmbedded)
            {
                Application.MDIParent.UpdateModificationHowButtons(true);
            }

            // The other undo entries may refer to objects this undo replaced; each one is handed
            // the changed collection through ChangeAffectedObjects.
            UpdateUndoRedoTargetBaseObject(undoStack, ChangedObjColl);

            _document.WasModified(true);

            // Makes the next AddElement clear the redo history.
            clearRedoStack = true;
        }

        /// <summary>
        /// Mirror of Undo: pops a redo entry, pushes its reverse onto the undo stack, runs the
        /// entry with false and clears it with the second flag off. For material and texture drops
        /// it reattaches references instead of detaching them. Unlike Undo, it leaves
        /// clearRedoStack as it is.
        /// </summary>
        public void Redo()
        {
            if (!CanDoRedo())
            {
                return;
            }

            currentUndoRedo = (UndoRedoEntry)redoStack.Pop();

            if (_document != null && !_document.IsEmbedded)
            {
                Application.RemoveFromRedoListBox(0);
            }

            UndoType type = currentUndoRedo.TheType;
            if (currentUndoRedo.TheType == UndoType.Inserted)
            {
                type = UndoType.Deleted;
            }

            if (currentUndoRedo.TheType == UndoType.Deleted)
            {
                type = UndoType.Inserted;
            }

            UndoRedoEntry UndoRedoEntry = new UndoRedoEntry(this, type, currentUndoRedo.Description, currentUndoRedo.Data);

            Stack ClClonedTargetStack = UndoRedoEntry.ClonedObjStack;
            Stack ObjTargetStack = UndoRedoEntry.ObjStack;

            if (currentUndoRedo.TheType == UndoType.Deleted || currentUndoRedo.TheType == UndoType.Inserted)
            {
                ClClonedTargetStack = UndoRedoEntry.ObjStack;
                ObjTargetStack = UndoRedoEntry.ClonedObjStack;
            }

            if (currentUndoRedo.TheType == UndoType.MaterialDropped || currentUndoRedo.TheType == UndoType.TextureDropped)
            {
                Array tempArray = Array.CreateInstance(typeof(object), currentUndoRedo.ObjStack.Count);
                currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                for (int i = tempArray.GetLength(0) - 1; i >= 0; i--)
                {
                    BaseObject obj = tempArray.GetValue(i) as BaseObject;
                    if (obj != null)
                    {
                        obj.ReAttachReferences();
                        UndoRedoEntry.AddOneElement(obj, ClClonedTargetStack);
                    }
                }

                Array tempClonedArray = Array.CreateInstance(typeof(object), currentUndoRedo.ClonedObjStack.Count);
                currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                for (int i = tempClonedArray.GetLength(0) - 1; i >= 0; i--)
                {
                    BaseObject clonedObj = tempClonedArray.GetValue(i) as BaseObject;
                    UndoRedoEntry.AddOneElement(clonedObj, ObjTargetStack);
                }
            }
            else
            {
                if (currentUndoRedo.TheType < UndoType.Moved)
                {
                    Array tempArray = Array.CreateInstance(typeof(object), currentUndoRedo.ObjStack.Count);
                    currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                    for (int i = tempArray.GetLength(0) - 1; i >= 0; i--)
                    {
                        BaseObject obj = tempArray.GetValue(i) as BaseObject;
                        UndoRedoEntry.AddOneElement(obj, ClClonedTargetStack);
                    }

                    Array tempClonedArray = Array.CreateInstance(typeof(object), currentUndoRedo.ClonedObjStack.Count);
                    currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                    for (int i = tempClonedArray.GetLength(0) - 1; i >= 0; i--)
                    {
                        BaseObject clonedObj = tempClonedArray.GetValue(i) as BaseObject;
                        UndoRedoEntry.AddOneElement(clonedObj, ObjTargetStack);
                    }
                }
                else
                {
                    Array tempArray = Array.CreateInstance(typeof(object), currentUndoRedo.ObjStack.Count);
                    currentUndoRedo.ObjStack.CopyTo(tempArray, 0);

                    Array tempClonedArray = Array.CreateInstance(typeof(object), currentUndoRedo.ClonedObjStack.Count);
                    currentUndoRedo.ClonedObjStack.CopyTo(tempClonedArray, 0);

                    for (int i = tempArray.GetLength(0) - 1; i >= 0; i--)
                    {
                        Guid guid = (Guid)tempClonedArray.GetValue(i);
                        UndoRedoEntry.AddOneElement(guid, ClClonedTargetStack);
                        UndoRedoEntry.AddOneElement(guid, ObjTargetStack);
                    }
                }
            }

            if (StackIsFull(undoStack))
            {
                ClearStack(undoStack, true);
            }
            undoStack.Push(UndoRedoEntry);

            if (_document != null && !_document.IsEmbedded)
            {
                Application.AddToUndoListBox(UndoRedoEntry.Description);
            }

            // Runs the redo; as after an undo, the changed objects are then passed to the undo
            // stack's entries.
            BaseObjectCollList ChangedObjColl = currentUndoRedo.UndoRedo(false);  // REDO

            currentUndoRedo.Clear(false, false);
            currentUndoRedo = null;

            if (_document != null && !_document.IsEmbedded)
            {
                Application.MDIParent.UpdateModificationHowButtons(true);
            }

            UpdateUndoRedoTargetBaseObject(undoStack, ChangedObjColl);

            if (_document != null)
            {
                _document.WasModified(true);
            }
        }

        #endregion Undo & Redo

        #region Status Info

        /// <summary>
        /// False whenever undo is disabled, even if entries are stored.
        /// </summary>
        public bool CanDoUndo()
        {
            return HaveToUndo && undoStack.Count > 0;
        }

        public bool CanDoRedo()
        {
            return HaveToUndo && redoStack.Count > 0;
        }

        #endregion Status Info

        #region Private functions

        /// <summary>
        /// Drops the bottom, oldest entry and its list row. With the stack [C, B, A] (C on top),
        /// maxIndex is 2, B and then C are pushed back, and row 2 is removed.
        /// </summary>
        private void ClearStack(Stack stack, bool isUndo)
        {
            int maxIndex = stack.Count - 1;

            Array theArray = Array.CreateInstance(typeof(object), stack.Count);
            stack.CopyTo(theArray, 0);
            stack.Clear();

            // without the oldest element, keeping the order of the others
            for (int i = maxIndex - 1; i >= 0; i--)
            {
                stack.Push(theArray.GetValue(i) as UndoRedoEntry);
            }

            if (_document.IsEmbedded)
            {
                return;
            }

            if (isUndo)
            {
                Application.RemoveFromUndoListBox(maxIndex);
            }
            else
            {
                Application.RemoveFromRedoListBox(maxIndex);
            }
        }

        /// <summary>
        /// True only when a positive cap has been reached: a cap of 3 with three entries gives
        /// true, and a cap of 0 never does. Callers trim before pushing.
        /// </summary>
        private bool StackIsFull(Stack stack)
        {
            if (stackCount <= 0)
            {
                return false;
            }

            if (stack.Count < stackCount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws away every redo entry, clearing each one with the second flag off, and empties
        /// the redo list box.
        /// </summary>
        private void ClearRedoStack()
        {
            Array theArray = Array.CreateInstance(typeof(object), redoStack.Count);
            redoStack.CopyTo(theArray, 0);
            redoStack.Clear();

            IEnumerator redoStackEnumerator = theArray.GetEnumerator();
            while (redoStackEnumerator.MoveNext())
            {
                UndoRedoEntry entry = redoStackEnumerator.Current as UndoRedoEntry;
                if (entry == null)
                {
                    break;
                }

                entry.Clear(true, false);
            }

            if (!_document.IsEmbedded)
            {
                Application.ClearRedoListBox();
            }
        }

        /// <summary>
        /// Rebuilds the redo stack without the entries that the call reports as removed. The
        /// counter i counts the entries kept so far, which is the row a removed entry occupies once
        /// the rows of earlier removals are gone. With rows X, Y, Z and Y removed, X is kept (i
        /// becomes 1) and row 1 is removed.
        /// </summary>
        private void DeleteAllRedoReferences(BaseObject obj)
        {
            Array theArray = Array.CreateInstance(typeof(object), redoStack.Count);
            redoStack.CopyTo(theArray, 0);
            redoStack.Clear();

            IEnumerator theArrayEnumerator = theArray.GetEnumerator();

            int i = 0;
            while (theArrayEnumerator.MoveNext())
            {
                UndoRedoEntry redoEntry = theArrayEnumerator.Current as UndoRedoEntry;
                if (redoEntry == null)
                {
                    return;
                }

                bool removed;
                redoEntry.DeleteAllReferencedEntries(obj, out removed);
                if (!removed)
                {
                    redoStack.Push(redoEntry);
                    i++;
                }
                else
                {
                    if (!_document.IsEmbedded)
                    {
                        Application.RemoveFromRedoListBox(i);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the changed objects to every entry in the stack; the stack itself is left as it
        /// is, and a non-entry stops the walk.
        /// </summary>
        private void UpdateUndoRedoTargetBaseObject(Stack stack, BaseObjectCollList objColl)
        {
            Array theArray = Array.CreateInstance(typeof(object), stack.Count);
            stack.CopyTo(theArray, 0);

            IEnumerator theArrayEnumerator = theArray.GetEnumerator();
            while (theArrayEnumerator.MoveNext())
            {
                UndoRedoEntry entry = theArrayEnumerator.Current as UndoRedoEntry;
                if (entry == null)
                {
                    return;
                }

                entry.ChangeAffectedObjects(objColl);
            }
        }

        #endregion Private functions
    }

    #region UndoManagerEventArgs class definition

    /// <summary>
    /// UndoManagerEventArgs class definition
    /// </summary>
    public class UndoManagerEventArgs : EventArgs
    {
        /// <summary>
        /// Sender Object of the EventArgs
        /// </summary>
        private readonly BaseObject sender;

        /// <summary>
        /// Description of the EventArgs
        /// </summary>
        private readonly UndoManager.UndoType description;

        /// <summary>
        /// data of the EventArgs
        /// </summary>
        private readonly object data;
        #region constructor/destructor

        /// <summary>
        /// Carries the object, the undo type (stored as Description) and extra data; all three are
        /// fixed at construction.
        /// </summary>
        public UndoManagerEventArgs(BaseObject sender, UndoManager.UndoType description, object data)
        {
            this.sender = sender;
            this.description = description;
            this.data = data;
        }

        #endregion constructor/destructor

        #region Sender & Description & data
        public BaseObject Sender
        {
            get { return sender; }
        }
        public UndoManager.UndoType Description
        {
            get { return description; }
        }
        public object Data
        {
            get { return data; }
        }
        #endregion
    }
    #endregion UndoManagerEventArgs class definition
}
