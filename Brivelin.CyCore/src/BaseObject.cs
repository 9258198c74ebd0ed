using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    //---[class BaseObject]------------------------------------------------|
    /// <summary>
    /// Base object that all objects in a Document derive from.
    /// </summary>
    [ClassVersionAttribute(1)]
    [Serializable]
    public abstract class BaseObject :
        IBaseObject,
        ICloneable,
        IComparable,
        IDisposable,
        ISerializable,
        IDeserializationCallback,
        ICyDialogObject,
        ICyDialogService
    {
        // constants for version control
        private const int baseObjectVersion       = 1;
        private const int updateFlagsAddedVersion = 1;

        /// <summary>
        /// All move modifications.
        /// </summary>
        public const Modifications modificationsMove = Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ;
        /// <summary>
        /// All rotate modifications.
        /// </summary>
        public const Modifications modificationsRotate = Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ;
        /// <summary>
        /// All mirror modifications.
        /// </summary>
        public const Modifications modificationsMirror = Modifications.MirrorByAxis | Modifications.MirrorByPlane;
        /// <summary>
        /// All modifications.
        /// </summary>
        public const Modifications modificationsAll =
            Modifications.Delete | Modifications.Copy |
            Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ |
            Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ |
            Modifications.MirrorByAxis | Modifications.MirrorByPlane |
            Modifications.Transform | Modifications.ChangeDrawingPriority |
            Modifications.AssignProperties;

        #region Events
        //---[base object event]--------------------------------------------|
        /// <summary>
        /// Delegate declaration for base object events.
        /// </summary>
        public delegate void BaseObjectEventHandler(BaseObjectEventArgs eventArg);

        /// <summary>
        /// Event to be fired when a modification of base object occurred.
        /// </summary>
        private event BaseObjectEventHandler BaseObjectModified;

        //---[cursor request events]----------------------------------------|
        /// <summary>
        /// Delegate declaration for base object cursor request events.
        /// </summary>
        public delegate void CursorRequestEventHandler(BaseObject sender, CursorRequestEventArgs eventArgs);

        /// <summary>
        /// Event to be fired when a cursor request should be handled by an all current views.
        /// </summary>
        public static event CursorRequestEventHandler CursorRequest;
        #endregion

        #region Members
        /// <summary>
        /// Globally unique identifier for this object.
        /// </summary>
        protected Guid objectGuid;
        /// <summary>
        /// List of implicit properties of this object.
        /// </summary>
        protected BasePropertiesCollList objectProps;
        /// <summary>
        /// Document container where this object belongs to.
        /// </summary>
        protected Document objectDocument;
        /// <summary>
        /// Composite group of this object.
        /// </summary>
        protected BGroup objectGroup;
        /// <summary>
        /// Containering foil.
        /// </summary>
        protected internal BFoil objectFoil;
        /// <summary>
        /// Identifies the foil where this object belongs to.
        /// </summary>
        protected internal Guid objectFoilGuid;
        /// <summary>
        /// True, if this object is selected.
        /// </summary>
        protected bool objectSelected;
        /// <summary>
        /// True if this object is highlighted.
        /// </summary>
        protected bool objectHighlighted;
        /// <summary>
        /// True if this object is view specific, e.g. marked as non-static.
        /// </summary>
        protected bool objectViewSpecific;
        /// <summary>
        /// Version number of the object.
        /// </summary>
        private int objVersion;
        /// <summary>
        /// Drawing order priority of this object. The lower the higher this object gets placed.
        /// </summary>
        protected int drawingPriority;
        /// <summary>
        /// List of guids of all dependent objects.
        /// </summary>
        private readonly GuidCollList objectReferences;
        /// <summary>
        /// List of fellow objects.
        /// </summary>
        protected CyDialogFellowObjectList fellowObjects;
        /// <summary>
        /// List of guids of all fellow objects.
        /// </summary>
        private GuidCollList fellowObjectGuids;
        /// <summary>
        /// True if this dialog object is currently updating.
        /// </summary>
        protected bool updatingObject;
        /// <summary>
        /// Object transformation
        /// </summary>
        protected Transform3D transformation;
        /// <summary>
        /// Object Flags (see ObjectFlags)
        /// </summary>
        protected uint objectFlags;
        /// <summary>
        /// True if the instance has been disposed.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Arbitrary data for additional storage of custom usage.
        /// </summary>
        private Object tag;
        /// <summary>
        /// True if the last update succeeded in copying the data.
        /// </summary>
        private bool dataApplied = false;

        #region ICyDialogService Members
        /// <summary>
        /// Global event which gets fired before a BaseObjectEditDialog
        /// collects its pages.
        /// </summary>
        private static AddDialogPagesEventHandler addingDialogPages;

        /// <summary>
        /// Global event which gets fired after a BaseObjectEditDialog
        /// collected its pages.
        /// </summary>
        private static AddDialogPagesEventHandler addedDialogPages;
        #endregion
        #endregion

        #region Constructors
        //---[constructor]-----------------------------------------------|
        /// <summary>
        /// Constructor to initialize a base object with default values.
        /// </summary>
        /// <remarks>
        /// Typically the constructor is used if an (new) object is
        /// created in the application. The guid for the object
        /// is also created in this constructor and is uniquely valid for the singular
        /// user runtime only!
        /// </remarks>
        /// <param name="doc">
        /// Document.
        /// </param>
        protected BaseObject(Document doc)
        {
            this.objectGuid = Guid.NewGuid();
            this.objectProps = new BasePropertiesCollList(this, baseObjectVersion);
            this.objectDocument = doc;
            this.objectReferences = new GuidCollList();
            // With IsUnique set, adding a guid that is already present is rejected. AddReferenceTo
            // catches the resulting NotSupportedException and logs it.
            this.objectReferences.IsUnique = true;
            this.objectViewSpecific = false;
            this.objVersion = baseObjectVersion;
            // The default priority of 10 is the middle of the 0 to 20 range that DrawingPriority
            // allows.
            this.drawingPriority = 10;
            this.fellowObjects = null;
            this.transformation = new Transform3D();
        }

        //---[copy constructor]-------------------------------------------|
        /// <summary>
        /// Copy constructor to create new base object from an already existing one.
        /// </summary>
        /// <param name="obj">Object to create copy from.</param>
        protected BaseObject(BaseObject obj)
        {
            // The copy keeps the same guid as its source. This constructor therefore produces a
            // second instance with the same identity, as used for undo snapshots, and not a new
            // document object.
            this.objectGuid = obj.ObjectGuid;
            this.objectProps = obj.objectProps.Copy();
            this.objectProps.SetParent(this);

            this.objectDocument = obj.objectDocument;
            // The reference list is a new list filled from the source. Changing references on the
            // copy does not change the source's list.
            this.objectReferences = new GuidCollList(obj.objectReferences);
            this.objectReferences.IsUnique = true;
            this.objectViewSpecific = obj.objectViewSpecific;

            this.objVersion = obj.objVersion;
            this.drawingPriority = obj.drawingPriority;
            // The copy gets the same set of modification listeners as the source. Both instances
            // then notify the same subscribers.
            this.BaseObjectModified = obj.BaseObjectModified;
            this.disposed = false;

            if (obj.fellowObjects != null)
            {
                this.fellowObjects = (CyDialogFellowObjectList)obj.fellowObjects.Clone();
            }
            else
            {
                this.fellowObjects = null;
            }

            this.transformation = (Transform3D)obj.transformation.Clone();
            this.objectFlags = obj.objectFlags;
            // Only the reference is assigned, so the copy and the source share the same Tag
            // object.
            this.tag = obj.tag;
        }

        //---[serialization constructor]----------------------------------|
        /// <summary>
        /// Special constructor for deserialization of base object data.
        /// </summary>
        /// <remarks>
        /// Called automatically during deserialization. Restores all non-transient
        /// or non-dynamic members from the information. 
        /// It is not necessary to call the base classes constructor from the deriving classes constructor.
        /// </remarks>
        /// <param name="info">
        /// Serialization information containing deserialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context, e.g. file type that should get (de)serialized.
        /// </param>
        protected BaseObject(SerializationInfo info, StreamingContext context)
        {
            this.objectGuid = (Guid)info.GetValue("ObjectGuid", typeof(Guid));
            this.objectProps = (BasePropertiesCollList)info.GetValue("ObjectProps", typeof(BasePropertiesCollList));
            this.objectReferences = (GuidCollList)info.GetValue("ReferencedGuids", typeof(GuidCollList));
            this.objVersion = (int)info.GetValue("ObjectVersion", typeof(int));
            this.drawingPriority = (int)info.GetValue("DrawingPriority", typeof(int));
            this.fellowObjectGuids = (GuidCollList)info.GetValue("FellowObjectGuids", typeof(GuidCollList));
            this.transformation = (Transform3D)info.GetValue("Transform", typeof(Transform3D));
            this.objectFlags = (uint)info.GetValue("ObjectFlags", typeof(uint));

            // Files from version 0.2 on always contain IsViewSpecific, so it is read directly.
            // Older files may lack it, and SerializationInfo.GetValue throws for a missing name.
            // For those, the entries are scanned first.
            if (DocumentLoader.CheckFileVersion(context, 0, 2) == true)
            {
                this.objectViewSpecific = (bool)info.GetValue("IsViewSpecific", typeof(bool));
            }
            else
            {
                try
                {
                    bool isViewSpecificInList = false;
                    SerializationInfoEnumerator serEnum = info.GetEnumerator();

                    while (serEnum.MoveNext() == true)
                    {
                        if (String.Compare(serEnum.Name, "IsViewSpecific") == 0) 
                        {
                            isViewSpecificInList = true;
                            break;
                        }
                    }

                    // The flag is read only when the stored object version is at least
                    // updateFlagsAddedVersion and the entry actually exists. In every other case
                    // it defaults to false.
                    if (this.objVersion >= BaseObject.updateFlagsAddedVersion &&
                        isViewSpecificInList != false)
                    {
                        this.objectViewSpecific = (bool)info.GetValue("IsViewSpecific", typeof(bool));
                    }
                    else
                    {
                        this.objectViewSpecific = false;
                    }
                }
                catch 
                {
                    // no problem - so assume false;
                    this.objectViewSpecific = false;
                }
            }
        }
        #endregion

        #region BaseObject Abstract Members
        /// <summary>
        /// Updates the object after a modification notification.
        /// </summary>
        /// <param name="eventArgs">Event arguments describing the modification.</param>
        public abstract void UpdateModified(BaseObjectEventArgs eventArgs);

        /// <summary>
        /// True if the object supports the given modification.
        /// </summary>
        /// <param name="modification">Modification to check.</param>
        public abstract bool IsMutableBy(Modifications modification);

        /// <summary>
        /// Inserts the 2D representation of the object into the given view.
        /// </summary>
        /// <param name="viewMan">2D view manager.</param>
        public abstract void Insert2DRep(ViewMan2D viewMan);

        /// <summary>
        /// Inserts the 3D representation of the object into the given view.
        /// </summary>
        /// <param name="viewMan">3D view manager.</param>
        public abstract void Insert3DRep(ViewMan3D viewMan);
        #endregion

        #region IDisposable Members
        //---[dispose]-----------------------------------------------------|
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        /// <remarks>
        /// After showing the options dialog the object calls 
        /// this method to clean the properties allocated there. If you want to dispose
        /// additional objects (to full extend), be sure to call the method of the
        /// base class into which you can add code.
        /// </remarks>
        /// <param name="disposing">True if called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls harmless. Properties are disposed only on the
            // explicit Dispose path, not when disposing is false.
            if (this.disposed == false)
            {
                if (disposing == true)
                {
                    foreach (BaseProperties prop in this.objectProps)
                    {
                        prop.Dispose();
                    }
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region BaseObject Members
        /// <summary>
        /// Globally unique identifier for this base object.
        /// </summary>
        public Guid ObjectGuid
        {
            get
            {
                return this.objectGuid;
            }
        }

        /// <summary>
        /// Adds the object's snap offsets for the given modification when the object provides
        /// them (IToggleOffsetProvider); false if it has none.
        /// </summary>
        public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            IToggleOffsetProvider provider = this as IToggleOffsetProvider;
            return provider != null && provider.AddToggleOffsets(toggleOffsets, modification);
        }

        /// <summary>
        /// List of implicit properties of this base object.
        /// </summary>
        /// <remarks>
        /// Some base objects may not support this. In this case, the list has
        /// 0 elements.
        /// </remarks>
        public BasePropertiesCollList Properties
        {
            get
            {
                return this.objectProps;
            }
        }

        /// <summary>
        /// Gets or sets the containing document.
        /// </summary>
        public virtual Document Document
        {
            get
            {
                return this.objectDocument;
            }
            set
            {
                this.objectDocument = value;
            }
        }

        //---[object group]------------------------------------------------|
        /// <summary>
        /// Gets the main parent group if this object belongs to one.
        /// </summary>
        /// <remarks>
        /// If a group belongs to another group the main parent group must
        /// be queried recursively. The default value is null.
        /// </remarks>
        public virtual BGroup Group
        {
            get
            {
                // The loop walks up the ContainingGroup chain and returns the topmost group. It
                // returns null when the object is in no group. The direct parent is available
                // through ContainingGroup.
                BGroup group = this.objectGroup;
                while (group != null)
                {
                    if (group.objectGroup == null)
                    {
                        return group;
                    }
                    else
                    {
                        group = group.objectGroup;
                    }
                }
                return group;
            }
        }

        //---[foil]--------------------------------------------------------|
        /// <summary>
        /// Get the BFoil instance where this object belongs to.
        /// </summary>
        public virtual BFoil Foil
        {
            get
            {
                return this.objectFoil;
            }
        }

        /// <summary>
        /// Get the GUID for foil object where this object belongs to.
        /// </summary>
        public Guid FoilGuid
        {
            get
            {
                return this.objectFoilGuid;
            }
        }

        /// <summary>
        /// True if this object is selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return this.objectSelected;
            }
            set
            {
                this.objectSelected = value;
            }
        }

        /// <summary>
        /// True if this object is highlighted.
        /// </summary>
        public virtual bool IsHighlighted
        {
            get
            {
                return this.objectHighlighted;
            }
            set
            {
                this.objectHighlighted = value;
            }
        }

        /// <summary>
        /// Get or set if the object shall be viewed static. A static object is viewed in world coordinates.
        /// </summary>
        public virtual bool IsViewSpecific
        {
            get { return objectViewSpecific; }
            set { objectViewSpecific = value; }
        }

        /// <summary>
        /// Drawing priority of this object.
        /// </summary>
        /// <remarks>
        /// Objects with a high priority value will be drawn after those with a 
        /// low priority value. Objects with lower priority will be drawn first.
        /// </remarks>
        public int DrawingPriority
        {
            get
            {
                return this.drawingPriority;
            }
            set 
            {
                // The value is clamped to the range 0 to 20. For example, -5 becomes 0, 25 becomes
                // 20, and 7 stays 7.
                if (value < 0)
                {
                    this.drawingPriority = 0;
                }
                else if (value > 20)
                {
                    this.drawingPriority = 20;
                }
                else
                {
                    this.drawingPriority = value;
                }
            }
        }

        /// <summary>
        /// Gets a collection containing the guids of all referenced objects.
        /// </summary>
        public GuidCollList ReferencedGuids
        {
            get 
            {
                // Callers get a read-only wrapper. The guid list can only change through the
                // reference methods of this class.
                return GuidCollList.ReadOnly(this.objectReferences);
            }
        }

        /// <summary>
        /// Get the transformation members of the object.
        /// </summary>
        public Transform3D Transformation
        {
            get
            {
                return this.transformation;
            }
        }

        /// <summary>
        /// Returns flags informing 2D/3D views how to toggle part updating.
        /// </summary>
        /// <remarks>
        /// We ship a default in-behavior. If you override this property do not call
        /// the implementation of this object!
        /// </remarks>
        public ViewManEnableToggleFlags ViewManUpdateFlags
        {
            get
            {
                // wait cursor flag
                if (1u == (this.objectFlags & 1u))
                {
                    return ViewManEnableToggleFlags.WaitCursor;
                }
                else
                {
                    return ViewMan.DefaultViewManUpdateFlags;
                }
            }
        }

        //---[Item description]--------------------------------------------|
        /// <summary>
        /// Gets an item description to be used in the DocumentBrowser item list
        /// for identification.
        /// </summary>
        public virtual string ItemDescription
        {
            get
            {
                return GetTypeName(TypeNameCase.Default);
            }
        }

        //---[Tag]---------------------------------------------------------|
        /// <summary>
        /// Custom object to attach arbitrary data.
        /// </summary>
        /// <remarks>
        /// You can use this property to store arbitrary data, either per
        /// instance or a custom derived instance, but only valid for
        /// your application run time.
        /// </remarks>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }
        #endregion

        #region BaseObject Internal members
        /// <summary>
        /// Counts repeated picks of this object at one place (cycling through stacked objects);
        /// null when the object has not been picked in the current selection.
        /// </summary>
        internal int? SelectionCounter { get; set; }

        //---[internal Group]----------------------------------------------|
        /// <summary>
        /// Gets or sets the containing (sub) group.
        /// </summary>
        internal BGroup ContainingGroup
        {
            get
            {
                return this.objectGroup;
            }
            set
            {
                this.objectGroup = value;
            }
        }
        #endregion

        #region BaseObject Protected Members
        //---[main body version]-------------------------------------------|
        /// <summary>
        /// Gets or sets the version of this object.
        /// </summary>
        protected int ObjectVersion
        {
            get
            {
                int objVersion;

                // The getter asks for the version of the class whose method called it (stack frame
                // 1), not of the runtime type. This lets a derived class that reads ObjectVersion
                // from its own code get its own version number. If the stack walk fails, the
                // runtime type's version is used instead.
                try
                {
                    // Get the class version of the calling class and not the applicant class,
                    // so that the user can set another version number (if needed deriving classes)
                    StackTrace trace = new StackTrace();
                    StackFrame frame = trace.GetFrame(1);

                    // version
                    objVersion = Brivelin.PrilaZo.Serialization.Util.GetCurrentClassVersion( frame.GetMethod().ReflectedType.FullName );
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                    objVersion = Brivelin.PrilaZo.Serialization.Util.GetCurrentClassVersion( this.GetType().FullName );
                }


                // A negative result means no current version is known for that class, so the
                // version stored in the object is returned instead.
                if (objVersion < 0)
                {
                    return this.objVersion;
                }

                return objVersion;
            }
            set
            {
                // The stored version can only rise, never fall. For example, with a stored version
                // of 3, setting 1 keeps 3 and setting 5 gives 5.
                this.objVersion = Brivelin.CyMath.Util.Max(this.objVersion, value);
            }
        }
        #endregion

        #region BaseObject Methods
        //---[undo and redo methods]-------------------------------------------|
        /// <summary>
        /// Called during delete operation to store added objects in undo or
        /// remove objects in redo manager.
        /// </summary>
        /// <remarks>
        /// This method can be overloaded if derived object contains additional
        /// objects that should also be handled by undo or redo. Do not
        /// call this method from derived implementations.
        /// </remarks>
        public virtual void GetUndoRedoObjects(BaseObjectCollList undoRedoObjects)
        {
            // Each object is added once, even when several paths collect it.
            if (undoRedoObjects.Contains(this) == false)
            {
                undoRedoObjects.Add(this);
            }
        }

        //---[is pale]-----------------------------------------------------|
        /// <summary>
        /// True, if this object should be drawn in a 'faded' way.
        /// </summary>
        /// <remarks>
        /// This method returns true if the current objects foil is not active
        /// or in post view.
        /// </remarks>
        public virtual bool IsPale(IViewMap viewMap)
        {
            if (viewMap == null)
            {
                return false;
            }
            BFoil objectFoil = this.Foil;
            // A null viewMap never makes an object pale. An object on neither the active foil nor
            // the view foil is drawn pale, including an object whose foil is null.
            if (objectFoil != viewMap.ActiveFoil && 
                objectFoil != viewMap.ViewFoil)
            {
                return true;
            }
            return false;
        }

        //---[foil handling]-----------------------------------------------|
        /// <summary>
        /// Inserts a base object to a foil.
        /// </summary>
        /// <remarks>
        /// This method has no effect on objects which are already part of the foil.
        /// </remarks>
        /// <param name="docContext">
        /// Document to insert the object to.
        /// </param>
        /// <param name="foil">
        /// Foil to which the object should belong to. A value equal null
        /// signals that this objects should be inserted in the document root
        /// group. Since every document group must contain one and only
        /// one foil, the <i>docContext</i> must specify a foil
        /// to be inserted. Otherwise an exception is thrown.
        /// </param>
        /// <exception cref="CyUtil.BaseException">
        /// Thrown if a problem occurs during the insert.
        /// </exception>
        /// <exception cref="CyUtil.BaseArgumentNullException">
        /// Thrown id <i>docContext</i> is null.
        /// </exception>
        /// <exception cref="CyUtil.BaseInvalidOperationException">
        /// Thrown if <i>foil</i> is null and this object does not represent a BFoil instance.
        /// </exception>
        /// <remarks>
        /// Do not overload this method in derived classes.
        /// </remarks>
        public virtual void InsertToFoil(Document doc, BFoil foil)
        {
            // Make sure doc is valid (instance and containing argument document)
            if (doc == null)
            {
                // A null document returns without doing anything and without an exception.
                return;
            }

            // A null foil means the object is itself a foil going into the document root group.
            // Any other object type throws.
            if (foil != null)
            {
                try
                {
                    // Insert this object to the given foil list.
                    // Also triggers event notifications.
                    foil.AddBaseObject(this);

                    doc.ViewManInsert(this, false);
                }
                catch (NotSupportedException e)
                {
                    Logging.Log(null, "Document.BaseListInsert", e.Message, LoggingType.Warning);
                }
                finally
                {
                    // We need to select the object again, because its part of a foil list
                    // which did not exist while groupe selecting the base objects.
                    if (foil.IsSelected == true)
                    {
                        this.Document.SelectObject(this, false);
                    }
                }
            }
            else
            {
                //foil == null
                // This object shall belong directly to the root group of the document.
                BFoil insertObject = this as BFoil;

                if (insertObject == null)
                {
                    throw new BaseInvalidOperationException("Foil object expected for insertion into Document.docGroup");
                }
                else
                {
                    try
                    {
                        // Insert it directly to the document root group.
                        // Also triggers event notifications.
                        doc.DocumentGroup.AddBaseObject(insertObject);

                        doc.ViewManInsert(insertObject, false);
                    }
                    catch (NotSupportedException e)
                    {
                        Logging.Log(null, "Document.BaseListInsert", e.Message, LoggingType.Warning);
                    }
                    finally
                    {
                        // We need to select the object again, because its part of a foil list
                        // which did not exist while groupe selecting the base objects.
                        if (doc.DocumentGroup.IsSelected == true)
                        {
                            insertObject.Document.SelectObject(this, false);
                        }
                    }
                }
            }
        }

        //---[remove from foil]--------------------------------------------|
        /// <summary>
        /// Removes object from foil via document.
        /// </summary>
        public virtual void RemoveFromFoil(Document doc)
        {
            if (doc == null)
            {
                throw new BaseArgumentNullException("doc");
            }
            // Views are not updated in either branch. A single ViewManRemove at the end takes the
            // object out of the views.
            if (this.Foil != null)
            {
                // the object is part of a foil.
                // do _not_ update the views here!!
                this.Foil.RemoveBaseObject(this);
            }
            else
            {
                //The object is the foil.
                BFoil removeObject = this as BFoil;
                if (removeObject == null)
                {
                    throw new BaseInvalidOperationException("Trying to remove a base object that has no parent foil.");
                }
                else
                {
                    // View managers are told about a removed foil only when it is selectable, and
                    // only before it leaves the root group.
                    if (removeObject.IsSelectable == true)
                    {
                        foreach (ViewMan viewMan in doc.ViewManContainer) 
                        {
                            viewMan.VisibilityFoilRemoved(removeObject);
                        }
                    }
                    // remove the foil from the root folder of the document.
                    // do _not_ update the views here!!
                    doc.DocumentGroup.RemoveBaseObject(removeObject);
                }
            }
            doc.ViewManRemove(this, false);
        }

        //---[delete]---------------------------------------------|
        /// <summary>
        /// Deletes the base object from the document and updates the document.
        /// </summary>
        /// <param name="createUndoEntry">If true the object gets an undo/redo entry, if it is deleted.</param>
        public virtual void Delete(bool createUndoEntry)
        {
            //Fix for DE-1223. Even an active document was using the memory for single deleted objects. Deep ref chain was not cleared.
            IsSelected = false;

            // check if we are deleting a complete base folder
            if (createUndoEntry == true &&
                this.objectDocument != null &&
                this.objectDocument.DocUndoManager.CurrentEntry != null &&
                this.objectDocument.DocUndoManager.CurrentEntry.TheType == UndoManager.UndoType.Deleted)
            {
                this.objectDocument.DocUndoManager.AddElement(this);
            }

            // Listeners hear about the deletion before the object updates itself through
            // UpdateModified. Objects that reference this one react to ObjectDeleted by dropping
            // its guid.
            FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectDeleted, null);
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectDeleted, null));
        }

        //---[copy of things]-------------------------------------------|
        /// <summary>
        /// Returns the type that is used for selecting approved objects
        /// with cursors.
        /// </summary>
        public virtual Type GetSelectableType()
        {
            return this.GetType();
        }

        //---[move, rotate and other]-------------------------------------------|
        /// <summary>
        /// Returns the mutation origin of the query type.
        /// </summary>
        /// <param name="query">
        /// Modification, the reason, for query.
        /// </param>
        /// <returns>
        /// Origin point of the object or one component of the object.
        /// </returns>
        public virtual Vector3 GetMutationOrigin(Modifications modification)
        {
            return this.transformation.Matrix.Origin;
        }

        /// <summary>
        /// Returns constraint for the specified modification, e.g. an plane.
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="modification"></param>
        /// <returns></returns>
        public virtual ToolConstraint GetMutationConstraint(Tools.Tool tool, Modifications modification)
        {
            return null;
        }

        //---[ModificationParent]-----------------------------------------------|
        /// <summary>
        /// Get the object that initially created this object via one specific modification.
        /// </summary>
        /// <param name="modification">Modification the object is queried for.</param>
        /// <returns>Instance of calling object or ModificationParent instance.</returns>
        public virtual BaseObject GetMutationParent(Modifications modification)
        {
            return null;
        }

        /// <summary>
        /// Returns the mutation cursor of either move, rotate,...
        /// </summary>
        public virtual Cursors.Cursor GetMutationCursor(Modifications modification, Tool tool, Vector3 refPoint)
        {
            return new CursorBaseObject(tool, this, refPoint);
        }

        /// <summary>
        /// Returns the tool to mutate the object.
        /// </summary>
        /// <param name="modification">
        /// Modification for which the tool is queried.
        /// If the modification is invalid null is returned.
        /// </param>
        public virtual Tool GetMutationTool(Modifications modification)
        {
            return null;
        }

        /// <summary>
        /// Store specific objects into an option object.
        /// </summary>
        /// <param name="modification">
        /// Modification for which the options are queried.
        /// </param>
        /// <param name="options">
        /// Options are stored in that object via their own interface.
        /// </param>
        public virtual void ModifyMutationOptions(Modifications modification, Object options)
        {
            // do nothing base implementation;
        }

        /// <summary>
        /// Adds an object listener to BaseObject modification events.
        /// </summary>
        /// <param name="eventHandler">
        /// Delegate object receiving event notifications.
        /// </param>
        public void DelegateAddToEvent(BaseObjectEventHandler eventHandler)
        {
            // Null handlers are ignored on both add and remove.
            if (eventHandler != null)
            {
                this.BaseObjectModified += eventHandler;
            }
        }

        /// <summary>
        /// Removes an object listener from BaseObject modification events.
        /// </summary>
        /// <param name="eventHandler">
        /// Delegate object instance that is to be removed from receiving event notifications.
        /// </param>
        public void DelegateRemoveFromEvent(BaseObjectEventHandler eventHandler)
        {
            if (eventHandler != null)
            {
                this.BaseObjectModified -= eventHandler;
            }
        }

        //---[FireAppliedData]-----------------------------------------|
        /// <summary>
        /// Use this method to fire explicit the Applied Data event to external listening UIs, 
        /// e.g. Document Browser.
        /// </summary>
        /// <param name="eventArgs">Event arguments</param>
        public void FireAppliedData(AppliedDataEventArgs eventArgs)
        {
            // This routes through the virtual OnAppliedData, so overrides run, and the base
            // version sets dataApplied.
            this.OnAppliedData(eventArgs);
        }

        //---[move, rotate and other]-------------------------------------------|
        /// <summary>
        /// Called to move the base object.
        /// </summary>
        /// <param name="translation">
        /// translation
        /// </param>
        /// <param name="createUndoEntry">
        /// true if an undo entry shall be made for the operation
        /// </param>
        /// <remarks>
        /// Method is only called the first time the user wants to move this object.
        /// For all following movings the object is just transformed.
        /// </remarks>
        public virtual void Move(Vector3 translation, bool createUndoEntry)
        {
            if (createUndoEntry == true)
            {
                // The object is registered with undo before it changes, so the entry captures the
                // state before the move. This applies equally to Rotate, Transform and Reshape.
                this.Document.DocUndoManager.AddElement(this);
            }

            //--- Default handling for all objects.
            this.transformation.Move(translation);

            // Are we an anchor points provider?
            IAnchorPointsProvider anchorprov = this as IAnchorPointsProvider;
            if (anchorprov != null)
            {
                // Move all anchor points, if any
                if (anchorprov.AnchorPoints != null)
                {
                    // Anchor points and intersection lines are moved in place, together with the
                    // transformation. Other geometry is left to derived classes.
                    foreach (Vector3 n in anchorprov.AnchorPoints)
                    {
                        n.Translate(translation);
                    }
                }
            }

            // Are we an measurement intersection providing object?
            IMeasureIntersectionLinesProvider measureLineProv = this as IMeasureIntersectionLinesProvider;
            if (measureLineProv != null)
            {
                // Move intersections, if any
                if (measureLineProv.MeasureIntersectionLines != null)
                {
                    foreach (Line3 intersection in measureLineProv.MeasureIntersectionLines)
                    {
                        intersection.Translate(translation);
                    }
                }
            }
        }

        /// <summary>
        /// Rotate about a fixed axis without an undo entry (e.g. an object still being placed).
        /// </summary>
        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            Rotate(center, axis, angle, false);
        }

        //---[Rotate]-----------------------------------------------------------|
        /// <summary>
        /// Rotate about a fixed axis.
        /// </summary>
        /// <param name="center">
        /// Point Pi on the axis.
        /// </param>
        /// <param name="axis">
        /// Direction of the axis.
        /// </param>
        /// <param name="angle">
        /// Rotation angle in radian.
        /// </param>
        /// <param name="createUndoEntry">
        /// True, if an undo entry should be created.
        /// </param>
        public virtual void Rotate(
            Vector3 center, 
            Vector3 axis, 
            double angle, 
            bool createUndoEntry)
        {
            if (createUndoEntry == true)
            {
                this.Document.DocUndoManager.AddElement(this);
            }
                
            //--- Default handling for all objects.
            this.transformation.Rotate(center, axis, angle);

            // Are we an anchor points provider?
            IAnchorPointsProvider anchorprov = this as IAnchorPointsProvider;
            if (anchorprov != null)
            {
                if (anchorprov.AnchorPoints != null)
                {
                    // Rotate all anchor points, if any
                    foreach (Vector3 n in anchorprov.AnchorPoints)
                    {
                        n.Rotate(center, axis, angle);
                    }
                }
            }

            IMeasureIntersectionLinesProvider measureLineProv = this as IMeasureIntersectionLinesProvider;
            if (measureLineProv != null)
            {
                if (measureLineProv.MeasureIntersectionLines != null)
                {
                    // Rotate intersections, if any
                    foreach (Line3 intersection in measureLineProv.MeasureIntersectionLines)
                    {
                        intersection.Rotate(center, axis, angle);
                    }
                }
            }
        }


        //---[Mirror by point and axis]--------------------------------------|
        /// <summary>
        /// Mirror object by point and axis.
        /// </summary>
        /// <param name="center">
        /// The point about which to mirror.
        /// </param>
        /// <param name="axis">
        /// The vector about which to mirror. 
        /// </param>
        /// <param name="createUndoEntry">
        /// True, if an undo entry shall be created.
        /// </param>
        /// <remarks>
        /// Do not overload this method if you want to modify the 
        /// undo handling. Overload the method UseUndoInsteadOfRefresh.
        /// </remarks>
        public virtual void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            // Both mirror overloads build a mirror matrix and go through Transform, so undo and
            // anchor handling are the same as for Transform.
            Matrix4 m = new Matrix4();
            m.InitMirrored(center, axis);
            this.Transform(m,createUndoEntry);
        }

        //---[Mirror by plane]------------------------------------------------|
        /// <summary>
        /// Mirror object by plane.
        /// </summary>
        /// <param name="c">
        /// Plane containing the point p.
        /// </param>
        /// <param name="createUndoEntry">
        /// True, if an undo entry is to be created.
        /// </param>
        /// <remarks>
        /// Do not overload this method if you want to modify the 
        /// undo handling. Overload the method UseUndoInsteadOfRefresh.
        /// </remarks>
        public virtual void Mirror(Plane plane, bool createUndoEntry)
        {
            Matrix4 m = new Matrix4();
            m.InitMirrored(plane);
            this.Transform(m, createUndoEntry);
        }

        //---[Transform]------------------------------------------------|
        /// <summary>
        /// Multiply object by matrix.
        /// </summary>
        /// <param name="matrix">
        /// 4x4 matrix to transform the object with.
        /// </param>
        /// <param name="createUndoEntry">
        /// True, if an undo entry should be created.
        /// </param>
        public virtual void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            if (createUndoEntry == true)
            {
                this.Document.DocUndoManager.AddElement(this);
            }

            //--- Default handling for all objects.
            this.transformation.Transform(matrix);

            // Are we an anchor points provider?
            IAnchorPointsProvider anchorprov = this as IAnchorPointsProvider;
            if (anchorprov != null)
            {
                // Transform all anchor points, if any
                if (anchorprov.AnchorPoints != null)
                {
                    foreach (Vector3 p in anchorprov.AnchorPoints)
                    {
                        p.Transform(matrix);
                    }
                }
            }

            IMeasureIntersectionLinesProvider measureLineProv = this as IMeasureIntersectionLinesProvider;
            if (measureLineProv != null)
            {
                if (measureLineProv.MeasureIntersectionLines != null)
                {
                    // Transform intersections, if any
                    foreach (Line3 intersection in measureLineProv.MeasureIntersectionLines)
                    {
                        intersection.Transform(matrix);
                    }
                }
            }
        }

        #region Mutation support: Reshape
        /// <summary>
        /// Called to reshape the base object.
        /// </summary>
        /// <param name="reshapeData">
        /// Data about reshaping.
        /// </param>
        /// <param name="createUndoEntry">
        /// Create undo/redo entries if true.
        /// </param>
        public virtual void Reshape(
            BaseObjectEventDataReshaped reshapeData, 
            bool createUndoEntry)
        {
            if (createUndoEntry == true)
            {
                this.Document.DocUndoManager.AddElement(this);
            }
        }
        #endregion

        //---[remove, update, draw representation]--------------------------------------------|
        /// <summary>
        /// Removes the graphic representation of the base object from the views.
        /// </summary>
        /// <param name="viewMan">View manager to remove object representation from.</param>
        /// <param name="updateOnly">
        /// True, if the object will get inserted again after remove.
        /// </param>
        public virtual void RemoveRepresentation(ViewMan viewMan, bool updateOnly)
        {
            viewMan.RemoveBaseObject(this, updateOnly);
        }

        /// <summary>
        /// Update the graphical representation.
        /// </summary>
        /// <param name="viewMan">View to update the representation in.</param>
        public virtual void UpdateRepresentation(ViewMan viewMan)
        {
        }

        //---[drawing priority]--------------------------------------------|
        /// <summary>
        /// Changes the drawing priority and calls 
        /// viewMan.ChangedBaseObjectDrawingPriority.
        /// 
        /// In some cases can't it be easy done if calling the method
        /// viewMan.ChangedBaseObjectDrawingPriority directly. 
        /// If it is called from inside a loop the list can break 
        /// caused by the delegate. The priority list must be open 
        /// while changing. Previously viewMan.OpenBaseObjectDrawingPriority 
        /// must be called and after changed 
        /// viewMan.CloseBaseObjectDrawingPriority.
        /// </summary>
        /// <param name="viewMan"></param>
        /// <param name="priority"></param>
        public virtual void ChangeDrawingPriority(ViewMan viewMan, int priority)
        {
            viewMan.ChangeBaseObjectDrawingPriority(this, priority);
        }
        #endregion

        #region BaseObject Methods (further)
        //--- Methods ---------------------------------------------------------|
        //---[MinimumBox]---------------------------------------------|
        /// <summary>
        /// Get minimum box of object or components. The points are buffered
        /// in a member of the Base2DViewMan and will not be recalculated 
        /// every time. If they are existing the method is returned with
        /// the buffered values.
        /// viewMan.CountFrame is equal min == MaxVal
        /// Update the minimum box Pmin, Pmax. If set the points
        /// 9.... is created.
        /// 
        ///              5 ------ 4
        ///             /        / |
        ///            6 ------ 7  |
        ///            |        |  |
        ///            |  10    |  0
        ///            |        | /
        ///            Pmin ----3
        /// 
        /// 10 is the minPos insertion point.
        /// 
        /// </summary>
        /// <param name="viewMan">
        /// Object to the __Base2DViewMan provides the scale factor in the view.
        /// </param>
        /// <returns>
        /// Polygon calculated from object
        /// </returns>
        public virtual Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            if (viewMan == null)
            {
                return null;
            }
            Line2List listLines = viewMan.Get2DLines(this);
            if (listLines == null || listLines.Count == 0)
            {
                return null;
            }
            try
            {
                // If the convex hull fails, the bounding box of the lines is used instead. A null
                // view manager or no lines gives null.
                return Poly2.ConvexHull(listLines);
            }
            catch (Exception e)
            {
                Logging.Log(this, "GetPoly2D", e.ToString(), LoggingType.Warning);
                BBox2 boundingBox = listLines.GetBBox();
                return new Poly2(boundingBox);
            }
        }

        //--- ObjectToolTipInfo -----------------------------------------------|
        /// <summary>
        /// Gets tool tip info for this base object.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Base objects should try to override this method and to provide more
        /// sophisticated ob ject tool tips!
        /// </remarks>
        public virtual ObjectToolTipInfo GetToolTipInfo()
        {
            ObjectToolTipInfo tipInfo = new ObjectToolTipInfo();
            StringBuilder builder = new StringBuilder(GetToolTipInfoObjectText());
            builder.Append(",<br/>");
            builder.Append(this.objectFoil != null ? this.objectFoil.NameExtended : "Error - base object without foil reference!");
            IViewMap map = Application.ActiveViewMap;
            // The hint is added only in a 3D view whose active foil is not this object's foil.
            if (map is ViewMap3D && object.ReferenceEquals(map.ActiveFoil, this.objectFoil) == false)
            {
                builder.Append(",<br/>");
                builder.Append(ResourceHelper.GetString("strHintActivateFoilIn3D"));
            }

            tipInfo.ToolTipText = builder.ToString();

            return tipInfo;
        }

        /// <summary>
        /// Provides default description of the object to use in a tool tip.
        /// </summary>
        /// <returns>Returns default object description</returns>
        public virtual string GetToolTipInfoObjectText()
        {
            return GetTypeName(TypeNameCase.Default);
        }

        //---[Select and Deselect]-----------------------------------------|
        /// <summary>
        /// Select this base object.
        /// </summary>
        /// <param name="viewMan">
        /// ViewMan.
        /// </param>
        /// <remarks>
        /// This typical uses for internal implementation of the selection process, e.g.
        /// <c>if (IsSelected == false) {do_select_update}</c>. For this reason the deriving
        /// objects need to update the selection state explicitly.
        /// </remarks>
        public virtual void Select(ViewMan viewMan)
        {
            // The state is set before the view manager is told, so the view manager sees the
            // object as already selected.
            this.IsSelected = true;
            viewMan.SelectObject(this);
        }

        /// <summary>
        /// Deselect this base object.
        /// </summary>
        /// <param name="viewMan">
        /// ViewMan.
        /// </param>
        /// <remarks>
        /// This typical uses for internal implementation of the selection process, e.g.
        /// <c>if (IsSelected == true) {do_deselect_update}</c>. For this reason the deriving
        /// objects need to update the selection state explicitly.
        /// </remarks>
        public virtual void Deselect(ViewMan viewMan)
        {
            this.IsSelected = false;
            viewMan.DeselectObject(this);
        }

        //---[object references]----------------------------------------------|
        /// <summary>
        /// Detaches the reference to the specified object.
        /// </summary>
        /// <remarks>
        /// Detaches the reference to the specified object. The appropriate
        /// BaseObjectEventDescription.ObjectReferenceDetached notification
        /// is triggered for the target object. </remarks>
        /// <param name="baseObject">
        /// Target object to detach this object from. Normally the object is
        /// uses this method for objects it is part of a list like group.
        /// </param>
        public virtual void DetachReferenceTo(BaseObject baseObject)
        {
            // This unsubscribes a new delegate for the same method on this instance. Delegate
            // removal matches by target and method, so the earlier subscription is removed.
            baseObject.BaseObjectModified -= new BaseObjectEventHandler(OnBaseObjectNotification);
            BaseObjectEventArgs buffer = new BaseObjectEventArgs(this,BaseObjectEventDescription.ObjectReferenceDetached, null);
            baseObject.OnBaseObjectNotification(buffer);
        }

        //---[DetachReferences]-----------------------------------------------|
        /// <summary>
        /// Detach the notifications from all referenced objects.
        /// </summary>
        /// <remarks>
        /// The appropriate event
        /// description BaseObjectEventDescription.ObjectReferenceDetached is
        /// triggered for each referenced object.
        /// </remarks>
        public virtual void DetachReferences()
        {
            BaseObject buffer;
            foreach(Guid objectGuid in this.objectReferences)
            {
                // Guids that no longer resolve in the document are skipped, and they stay in the
                // reference list.
                buffer = this.Document.FindBaseObjectByGuid(objectGuid) as BaseObject;
                if(null != buffer)
                {
                    DetachReferenceTo(buffer);
                }
            }
        }

        //---[ReAttachReferenceTo]--------------------------------------|
        /// <summary>
        /// Re-attaches the object reference to the specified object.
        /// </summary>
        /// <remarks>
        /// Re-attaches the object reference to the specified object. Normally used
        /// for certain UndoRedo actions.
        /// The value BaseObjectEventDescription.ObjectReferenceReAttached is fired.
        /// </remarks>
        /// <param name="baseObject">
        /// Target object to remove this object from. Normally the object is
        /// uses this method for objects it is part of a list like group.
        /// </param>
        public virtual void ReAttachReferenceTo(BaseObject baseObject)
        {
            baseObject.BaseObjectModified += new BaseObjectEventHandler(OnBaseObjectNotification);
            BaseObjectEventArgs buffer = new BaseObjectEventArgs(this,BaseObjectEventDescription.ObjectReferenceReAttached, null);
            baseObject.OnBaseObjectNotification(buffer);
        }

        //---[ReAttachReferences]---------------------------------------------|
        /// <summary>
        /// Reattaches all referenced formally stored objects.
        /// </summary>
        /// <remarks>
        /// The appropriate event
        /// description BaseObjectEventDescription.ObjectReferenceReAttached is
        /// triggered for each referenced object.		
        /// The method can be overloaded.
        /// </remarks>
        public virtual void ReAttachReferences()
        {
            // ReAttachReferencesImpl silently does nothing while the object has no document.
            if(0 < this.objectReferences.Count)
            {
                ReAttachReferencesImpl();
            }
        }

        /// <summary>
        /// Replaces the reference to one object by a reference to another object.
        /// </summary>
        /// <param name="removingObject">Object that is no longer referenced.</param>
        /// <param name="insertingObject">Object that gets referenced instead.</param>
        public virtual void ExChangeReference(BaseObject removingObject, BaseObject insertingObject)
        {
            if (removingObject == null)
            {
                throw new BaseArgumentNullException("removingObject");
            }
            if (insertingObject == null)
            {
                throw new BaseArgumentNullException("insertingObject");
            }

            // The old entry for insertingObject is removed first, so the following add does not
            // meet an existing guid in the unique list. If removingObject is not referenced, this
            // method only adds the new reference.
            if (this.HasReferenceTo(insertingObject) == true)
            {
                this.RemoveReferenceTo(insertingObject);
            }

            if (this.HasReferenceTo(removingObject) == true)
            {
                this.RemoveReferenceTo(removingObject);
            }

            this.AddReferenceTo(insertingObject);
        }

        //---[ChangeReferences]------------------------------------------------|
        /// <summary>
        /// Change references of dependent object over to a new set of objects.
        /// </summary>
        /// <remarks>
        /// Change references of dependent object over to a new set of objects.
        /// Normally used in copy/paste process.
        /// </remarks>
        /// <param name="oldGuids">
        /// Old object id's, matching the new ones on same index.
        /// </param>
        /// <param name="newGuids">
        /// New object id's, matching the old ones on same index.
        /// </param>
        public virtual void ChangeReferencedGuids(GuidCollList oldGuids, GuidCollList newGuids)
        {
            // Both lists are matched by index. Null lists or lists of different length leave the
            // references unchanged.
            if (oldGuids == null || 
                newGuids == null || 
                oldGuids.Count != newGuids.Count)
            {
                return;
            }
            for (int i = 0; i < this.objectReferences.Count; i++)
            {
                Guid referencedGuid = this.objectReferences[i];
                // Each stored guid found in the old list is replaced by the new guid at the same
                // index. For example, with old [A, B] and new [C, D], the references [B, X] become
                // [D, X].
                if (oldGuids.Contains(referencedGuid))
                {
                    int index = oldGuids.IndexOf(referencedGuid);
                    this.objectReferences[i] = newGuids[index];
                }
            }
        }

        //---[PrepareForCopying]---------------------------------------------|
        /// <summary>
        /// Prepare this document base object for it (and the list it occurs) to be copied.
        /// </summary>
        /// <remarks>
        /// The document context is removed and references on other objects are dissolved.
        /// These changes are incremental and not deep, e.g. Settings of reference chains
        /// are up to the implementing object or containing list.
        /// The method can be overloaded, for sub classes.
        /// </remarks>
        public virtual bool PrepareForCopying(
            bool notifyDereferencedObjects, 
            BaseObjectCollList origs, 
            BaseObjectCollList copies)
        {
            GuidCollList copyRefs = new GuidCollList();
            //all objects referenced by the object about to copy
            BaseObject base2Base;
            BaseObjectEventArgs eventArg;
            // This walk runs before the document link is cleared below, because resolving the
            // guids needs the document.
            foreach (Guid guid in this.objectReferences)
            {
                base2Base = this.objectDocument.FindBaseObjectByGuid(guid) as BaseObject;
                if (base2Base != null)
                {
                    //detach the copying object from this referenced object...
                    base2Base.BaseObjectModified -= 
                        new BaseObjectEventHandler(OnBaseObjectNotification);
                    //...and, possibly, notify the referenced object about that...
                    if (notifyDereferencedObjects)
                    {
                        eventArg = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceRemoved, null);
                        base2Base.OnBaseObjectNotification(eventArg);
                    }
                    //...and, if the referenced object was copied with this
                    //one, "remember" the copied referenced object in the copied object
                    int idx = origs.IndexOf(base2Base);
                    if (0 <= idx) //yes, the referenced object is being copied
                    {
                        copyRefs.Add(copies[idx].ObjectGuid);
                    }
                }
            }

            //"delete" this object's links to the documrnt and views
            this.objectDocument = null;
            this.objectFoil = null;
            this.BaseObjectModified = null;

            //also "forget" all references, if any, but "remember" the copied ones
            this.objectReferences.Clear();
            if (0 < copyRefs.Count)
            {
                this.objectReferences.AddRange(copyRefs);
            }

            //done (the sub classes, if any, have done their part, too)
            return true;
        }

        //---[PrepareForPasting]-----------------------------------|
        /// <summary>
        /// Prepares this instance for pasting.
        /// </summary>
        /// <remarks>
        /// This method must be overwritten by deriving classes. It sets the type 
        /// to name to the current object and shows an error message if the type 
        /// is not available in the execution system. If you want to change the 
        /// type to be thrown you need to overwrite this method with the new type.
        /// If multiple base classes are involved such that one class broadens
        /// the set of accepted types, each overwriting implementation should
        /// throw a new instance of
        /// <c>BaseLoadException</c> if the types are not satisfied. Otherwise the
        /// types are not set.
        /// </remarks>
        /// <exception cref="BaseLoadException">
        /// Thrown if a general problem occurs during load and the application cannot reliably restore the
        /// instance, e.g. version of required type are incompatible.
        /// </exception>
        /// <param name="doc">
        /// Document that is currently loaded.
        /// </param>
        /// <param name="foil">
        /// Foil where objects shall be inserted.
        /// </param>
        /// <param name="copies">
        /// Copied instances.
        /// </param>
        /// <param name="pastings">
        /// Pasted instances.
        /// </param>
        /// <returns>
        /// True if it worked, false if it failed. An exception is rather thrown
        /// than the method returns false.
        /// </returns>
        public virtual bool PrepareForPasting(
            Document document, 
            BFoil foil,
            BaseObjectCollList copyObjects,
            BaseObjectCollList pasteObjects)
        {
            if (document == null)
            {
                throw new BaseArgumentNullException("document");
            }
            if (foil == null)
            {
                throw new BaseArgumentNullException("foil");
            }
            //we're lucky; we "know" what document to use already
            this.objectDocument = document;

            //a bit complicated, but necessary; try to establish object notifications
            //(for this object and all referenced objects pasted with this object)...
            for (int i = 0; i < this.objectReferences.Count; i++)
            {
                Guid objectRef = this.objectReferences[i];
                // Empty guids are skipped.
                if (objectRef != Guid.Empty)
                {
                    bool found = false;
                    // copyObjects and pasteObjects must be parallel lists. A reference to a copied
                    // object is changed to the pasted object at the same index.
                    for (int j = 0; j < copyObjects.Count; j++)
                    {
                        if (objectRef == copyObjects[j].ObjectGuid)
                        {
                            found = true;
                            BaseObject found2Base = pasteObjects[j] as BaseObject;
                            if (found2Base != null)
                            {
                                //the referenced object was pasted with this object
                                this.objectReferences[i] = found2Base.ObjectGuid;
                                //...re-attach references...
                                found2Base.BaseObjectModified += new BaseObjectEventHandler(OnBaseObjectNotification);
                                //...and notify the referenced object about that.
                                BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceReAttached, null);
                                found2Base.OnBaseObjectNotification(eventArgs);
                                break;
                            }
                        }
                    }
                    // A reference not found among the copies is looked up by its unchanged guid
                    // among the pasted objects. If it is found there, it is re-attached without
                    // changing the stored guid.
                    if (!found)
                    {
                        //the referenced object wasn't pasted with this
                        //object; is it still among the pasted ones?
                        for (int k = 0; k < pasteObjects.Count; k++)
                        {
                            if (objectRef == pasteObjects[k].ObjectGuid)
                            {
                                BaseObject found2Base = pasteObjects[k] as BaseObject;
                                if (found2Base != null)
                                {
                                    found2Base.BaseObjectModified += new BaseObjectEventHandler(OnBaseObjectNotification);
                                    BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceReAttached, null);
                                    found2Base.OnBaseObjectNotification(eventArgs);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called after the object was pasted.
        /// </summary>
        /// <param name="eventArgs">Copy event arguments.</param>
        public virtual void OnPastedObject(CopyObjectsEventArgs eventArgs)
        {
        }
        #endregion

        #region BaseObject Events Methods
        //---[on reconstruct references]------------------------------------|
        /// <summary>
        /// Reinitializes listening of objects etc. through the BaseObjectModified event after deserialization or paste.
        /// </summary>
        /// <remarks>
        /// This method is provided as a convenience method to simplify adding event handler functionality in the future
        /// versions.</remarks>
        public virtual void OnReconstructReferences()
        {
            if (this.objectReferences.Count > 0)
            {
                this.ReAttachReferencesImpl();
            }

            if (fellowObjectGuids != null && fellowObjectGuids.Count > 0)
            {
                // Fellow objects are stored as guids and resolved against the document after
                // loading. Guids that no longer resolve to an ICyDialogFellowObject are skipped,
                // so the list may end up shorter than the stored guid list.
                fellowObjects = new CyDialogFellowObjectList(this, fellowObjectGuids.Count);

                foreach (Guid objectGuid in fellowObjectGuids)
                {
                    ICyDialogFellowObject fellowObject = this.objectDocument.FindBaseObjectByGuid(objectGuid) as ICyDialogFellowObject;
                    if (fellowObject != null)
                    {
                        fellowObjects.Add(fellowObject);
                    }
                }
            }
            else
            {
                fellowObjects = null;
            }

            // Each property is given the chance to rebuild its own links after this object's links
            // are rebuilt.
            foreach (BaseProperties prop in this.objectProps)
            {
                prop.OnReconstructReferences();
            }
        }

        /// <summary>
        /// Reconstructs relations between serialized object during deserialization callback.
        /// </summary>
        public virtual void OnDeserializationFinished()
        {
            foreach (BaseProperties prop in this.objectProps)
            {
                prop.OnDeserializationFinished();
            }
        }

        /// <summary>
        /// Method that gets called before object gets inserted into document.
        /// </summary>
        /// <param name="sendEvents">True if events shall be dispatched to inform others about the op</param>
        public virtual void InitializeInsert(bool sendEvents)
        {
        }

        /// <summary>
        /// Method that gets called before object gets inserted into document.
        /// </summary>
        public void InitializeInsert()
        {
            // The parameterless forms of InitializeInsert, FinalizeInsert, InitializeRemove and
            // FinalizeRemove always send events.
            this.InitializeInsert(true);
        }

        /// <summary>
        /// Method that gets called after object gets inserted into document.
        /// </summary>
        /// <param name="sendEvents">True if events shall be dispatched to inform others about the op</param>
        public virtual void FinalizeInsert(bool sendEvents)
        {
        }

        /// <summary>
        /// Method that gets called after object gets inserted into document.
        /// </summary>
        public void FinalizeInsert()
        {
            this.FinalizeInsert(true);
        }

        /// <summary>
        /// Method that gets called after object gets removed from document.
        /// </summary>
        /// <param name="sendEvents">True if events shall be dispatched to inform others about the op</param>
        public virtual void InitializeRemove(bool sendEvents)
        {
        }

        /// <summary>
        /// Method that gets called before object gets removed from document.
        /// </summary>
        public void InitializeRemove()
        {
            this.InitializeRemove(true);
        }

        /// <summary>
        /// Method that gets called after object gets removed from document.
        /// </summary>
        /// <param name="sendEvents">True if events shall be dispatched to inform others about the op</param>
        /// <param name="foil">Foil from which the object were removed</param>
        public virtual void FinalizeRemove(bool sendEvents, BFoil foil)
        {
        }

        /// <summary>
        /// Method that gets called after object gets removed from document.
        /// </summary>
        /// <param name="foil">Foil from which the object were removed</param>
        public void FinalizeRemove(BFoil foil)
        {
            this.FinalizeRemove(true, foil);
        }

        #region Mutation support: Transform
        /// <summary>
        /// Method that gets called right before the object gets transformed
        /// </summary>
        public virtual void InitializeTransform()
        {
        }

        /// <summary>
        /// Method that gets called right after the object got transformed
        /// </summary>
        public virtual void FinalizeTransform()
        {
        }
        #endregion

        #region Mutation support: Reshape
        /// <summary>
        /// Method that gets called right before the object gets 
        /// afterwards reshaped.
        /// </summary>
        public virtual void InitializeReshape()
        {
        }

        /// <summary>
        /// Method that gets called right after the object 
        /// was reshaped.
        /// </summary>
        public virtual void FinalizeReshape()
        {
        }
        #endregion
        #endregion

        #region IComparable Members
        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <remarks>
        /// As the object guids are distinct comparing two objects compares the two guids.
        /// </remarks>
        /// <param name="obj">
        /// Object to be compared to this instance.
        /// </param>
        /// <returns>
        /// A value indicating the relative order of the objects being compared.
        /// The return value has the following meaning:
        /// <list type="table">
        /// <listheader>
        /// <term>Value</term>
        /// <description>Meaning</description>
        /// </listheader>
        /// <item>
        /// <term>Less than zero</term>
        /// <description>This instance is less than obj. </description></item>
        /// <item>
        /// <term>Zero </term>
        /// <description>This instance is the same as obj.</description>
        /// </item>
        /// <item>
        /// <term>Greater than zero </term>
        /// <description>This instance is greater than obj.</description>
        /// </item>
        /// </list>
        /// </returns>
        public virtual int CompareTo(object obj)
        {
            BaseObject baseObj = obj as BaseObject;
            if (baseObj != null)
            {
                // Ordering is by guid only, so a copy made with the copy constructor compares
                // equal to its source. A null argument or an object that is not a BaseObject
                // throws.
                return this.ObjectGuid.CompareTo(baseObj.ObjectGuid);
            }
            throw new BaseArgumentException("object is not a BaseObject");
        }
        #endregion

        #region ICloneable Methods
        //---[implement copyCloneable from ICloneable]----------|
        /// <summary>
        /// Create clone object for undo and addElement
        /// purposes
        /// </summary>
        /// <returns>
        /// copyCloneable meta copy of object
        /// </returns>
        public abstract object CloneUndo();

        /// <summary>
        /// Create clone of object for copy to clipboard feature
        /// </summary>
        /// <returns>
        /// copyCloneable complete meta copy of object
        /// </returns>
        public abstract object Clone();
        #endregion

        #region ISerializable Methods

        /// <summary>
        /// Serializes object data.
        /// </summary>
        /// <param name="info">
        /// Serialization container for serializing object instance information.
        /// </param>
        /// <param name="context">
        /// Serialization <see cref="StreamingContext"/>.
        /// </param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //CALL: ONLY WHEN SAVING!!
            this.ObjectVersion = BaseObject.baseObjectVersion;
            // The key names written here must match those read in the serialization constructor.
            info.AddValue("ObjectGuid", this.objectGuid);
            info.AddValue("ObjectProps", this.objectProps);
            info.AddValue("ReferencedGuids", this.objectReferences);
            info.AddValue("ObjectVersion", this.objVersion);
            info.AddValue("DrawingPriority",this.drawingPriority);

            // The fellow guid list is rebuilt from the live fellow list on every save, so it
            // always matches the current fellows. Fellows that are not BaseObject instances are
            // left out, because only a guid can be stored.
            if (this.fellowObjectGuids == null)
            {
                this.fellowObjectGuids = new GuidCollList();
            }
            else
            {
                this.fellowObjectGuids.Clear();
            } 
            
            if (this.fellowObjects != null)
            {
                BaseObject fellowObject;
                foreach (ICyDialogFellowObject dialogObject in this.fellowObjects)
                {
                    fellowObject = dialogObject as BaseObject;
                    if (fellowObject != null)
                    {
                        fellowObjectGuids.Add(fellowObject.ObjectGuid);
                    }
                }
            }

            info.AddValue("FellowObjectGuids", this.fellowObjectGuids);
            info.AddValue("Transform", this.transformation);
            info.AddValue("ObjectFlags", this.objectFlags);
            // IsViewSpecific is always written, so files saved by this code take the direct read
            // path on loading.
            info.AddValue("IsViewSpecific", this.objectViewSpecific);
        }

        #endregion

        #region IDeserializationCallback Methods
        //---[on deserialization]-----------------------------------------|
        /// <summary>
        /// Callback function that gets called by the Document Loader to 
        /// revert the object tree created by the serialized custom structure.
        /// </summary>
        /// <remarks>
        /// Any child object should be reverted in this method.
        /// </remarks>
        /// <param name="sender">
        /// Caller of the deserialization method.
        /// </param>
        /// <see cref="IDeserializationCallback.OnDeserialization"/>
        public virtual void OnDeserialization(object sender)
        {
            // The property list is deserialized separately from this object, so its parent link is
            // set again here.
            this.objectProps.SetParent(this);
        }
        #endregion

        #region ICyDialogObject Members
        /// <summary>
        /// Gets the type of the dialog associated with this pointer.
        /// </summary>
        /// <remarks>
        /// Overloadable method in derived classes.
        /// </remarks>
        public virtual System.Type DialogType
        {
            get
            {
                return null; 
            }
        }

        /// <summary>
        /// Gets title text of the options dialog.
        /// </summary>
        /// <remarks>
        /// This implementation calls <see cref="GetTypeName"/> to retrieve a title.
        /// </remarks>
        /// <see cref="GetTypeName"/>
        public virtual string DialogTitle
        {
            get
            {
                return GetTypeName(TypeNameCase.Default);
            }
        }

        /// <summary>
        /// Modal showing of the object's data dialog with the application main
        /// window as parent and default create flags.        
        /// </summary>
        /// <seealso cref="ICyDialogObject.ShowDialog"/>
        /// <returns>Dialog box result.</returns>
        /// <see cref="DialogResult"/>
        public DialogResult ShowDialog()
        {
            return ShowDialog(Application.MDIWindow, DialogCreateFlags.PlaceYourSelf |
                DialogCreateFlags.Resizeable | DialogCreateFlags.ShowApplyButton |
                DialogCreateFlags.ShowCancelButton | DialogCreateFlags.ShowHelpButton |
                DialogCreateFlags.ShowOKButton);
        }

        //---[ShowDialog]-----------------------------------------|
        /// <summary>
        /// Modal showing of the object's data dialog with the given owner and
        /// default create flags.
        /// </summary>
        /// <param name="owner">
        /// The owner window to hold the dialog.
        /// </param>
        /// <seealso cref="ICyDialogObject.ShowDialog"/>
        /// <returns>Dialog box result.</returns>
        /// <see cref="DialogResult"/>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner, DialogCreateFlags.PlaceYourSelf |
                DialogCreateFlags.Resizeable | DialogCreateFlags.ShowApplyButton |
                DialogCreateFlags.ShowCancelButton | DialogCreateFlags.ShowHelpButton |
                DialogCreateFlags.ShowOKButton);
        }

        /// <summary>
        /// Modal showing of the object's data dialog with the given owner and
        /// create flags.
        /// </summary>
        /// <param name="owner">
        /// The owner window to hold the dialog.
        /// </param>
        /// <param name="createFlags">
        /// Dialog creation flags.
        /// </param>
        /// <seealso cref="ICyDialogObject.ShowDialog"/>
        /// <returns>Dialog box result.</returns>
        /// <see cref="DialogResult"/>
        public DialogResult ShowDialog(
            IWin32Window owner, 
            DialogCreateFlags createFlags)
        {
            BaseObject dialogObject;
            
            ICyDialogFellowObject fellowObject = this as ICyDialogFellowObject;
            CyDialogFellowObjectList fellowObjects = null;

            // The dialog is opened for the object that owns the fellows. That is this object when
            // it has fellows, otherwise the parent of a fellow object. When a fellow has no
            // BaseObject parent, the dialog falls back to this object alone.
            if (this.HasFellowObjects == true)
            {
                dialogObject = this;
                fellowObjects = this.fellowObjects;
            }
            else if (fellowObject != null)
            {
                dialogObject = fellowObject.ParentDialogObject as BaseObject;
                if (dialogObject != null)
                {
                    fellowObjects = dialogObject.FellowObjects;
                }
                else
                {
                    dialogObject = this;
                }
            }
            else
            {
                dialogObject = this;
            }
            
            CyPageDialog dialog;
            // A fellow list always gives a tree dialog. Otherwise the first property's preferred
            // page type decides, and an empty property list gives a list dialog.
            if (fellowObjects != null)
            {
                dialog = new CyTreeDialog(createFlags);
            }
            else if (this.objectProps.Count > 0)
            {
                // This algorithm only uses the first data which has
                // to present all needed informations about other data.
                if (this.objectProps[0].PreferedPageDialog ==
                    PageDialogType.FramedData)
                {
                    dialog = new CyListDialog(createFlags);
                }
                else if (this.objectProps[0].PreferedPageDialog ==
                    PageDialogType.TreeView)
                {
                    dialog = new CyTreeDialog(createFlags);
                }
                else
                {
                    // Default List dialog without editing framework
                    dialog = new CyListDialog(createFlags);
                }
            }
            else
            {
                // Default List dialog without editing framework
                dialog = new CyListDialog(createFlags);
            }

            // Views are re-enabled only if this call was the one that disabled them. A caller that
            // had already disabled the views keeps them disabled.
            bool viewmanUpdatesDisabled = this.objectDocument.DisableAllViewMans(this.ViewManUpdateFlags);
            try
            {
                if (fellowObjects != null)
                {
                    return dialog.ShowDialog(owner, dialogObject, fellowObjects);
                }
                else
                {
                    return dialog.ShowDialog(owner, dialogObject);
                }
            }
            finally
            {
                if (viewmanUpdatesDisabled == true)
                {
                    this.objectDocument.EnableAllViewMans(true);
                }
            }
        }
        #endregion

        #region ICyDialogService Members

        /// <summary>
        /// Event which notifies clients that new pages are added to the
        /// base object edit dialog.
        /// </summary>
        public static event AddDialogPagesEventHandler AddingDialogPages
        {
            add
            {
                AddDialogPagesEventHandler originalHandler;
                AddDialogPagesEventHandler comparedHandler;
                originalHandler = BaseObject.addingDialogPages;
                // This is a lock-free add. If another thread changes the field between the read
                // and the CompareExchange, the exchange fails, the new value is returned, and the
                // combine is retried on that value.
                do
                {
                    comparedHandler = originalHandler;
                    AddDialogPagesEventHandler newHandler = (AddDialogPagesEventHandler)System.Delegate.Combine(comparedHandler, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<AddDialogPagesEventHandler>(ref
                        BaseObject.addingDialogPages, newHandler, comparedHandler);
                } while (originalHandler != comparedHandler);
            }
            remove
            {
                AddDialogPagesEventHandler originalHandler;
                AddDialogPagesEventHandler comparedHandler;
                // This removal uses the same compare-and-retry loop as add, so concurrent changes
                // to the handler list are not lost.
                originalHandler = BaseObject.addingDialogPages;
                do
                {
                    comparedHandler = originalHandler;
                    AddDialogPagesEventHandler newHandler = (AddDialogPagesEventHandler)System.Delegate.Remove(comparedHandler, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<AddDialogPagesEventHandler>(ref
                        BaseObject.addingDialogPages, newHandler, comparedHandler);
                } while (originalHandler != comparedHandler);
            }
        }

        /// <summary>
        /// Event which notifies clients that new pages were added to the
        /// base object edit dialog.
        /// </summary>
        public static event AddDialogPagesEventHandler AddedDialogPages
        {
            add
            {
                AddDialogPagesEventHandler originalHandler;
                AddDialogPagesEventHandler comparedHandler;
                // This uses the same lock-free compare-and-retry pattern as AddingDialogPages.
                originalHandler = BaseObject.addedDialogPages;
                do
                {
                    comparedHandler = originalHandler;
                    AddDialogPagesEventHandler newHandler = (AddDialogPagesEventHandler)System.Delegate.Combine(comparedHandler, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<AddDialogPagesEventHandler>(ref
                        BaseObject.addedDialogPages, newHandler, comparedHandler);
                } while (originalHandler != comparedHandler);
            }
            remove
            {
                AddDialogPagesEventHandler originalHandler;
                AddDialogPagesEventHandler comparedHandler;
                // This uses the same lock-free compare-and-retry pattern as the removal for
                // AddingDialogPages.
                originalHandler = BaseObject.addedDialogPages;
                do
                {
                    comparedHandler = originalHandler;
                    AddDialogPagesEventHandler newHandler = (AddDialogPagesEventHandler)System.Delegate.Remove(comparedHandler, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<AddDialogPagesEventHandler>(ref
                        BaseObject.addedDialogPages, newHandler, comparedHandler);
                } while (originalHandler != comparedHandler);
            }
        }

        /// <summary>
        /// Fires AddingDialogPages event.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        private void FireAddingDialogPages(AddDialogPagesEventArgs eventArgs)
        {
            // The static field is read again for the invoke, so a handler removed by another
            // thread between the check and the call could make the field null.
            if (addingDialogPages != null)
            {
                addingDialogPages(this, eventArgs);
            }
        }
        /// <summary>
        /// Fires AddedDialogPages event.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        private void FireAddedDialogPages(AddDialogPagesEventArgs eventArgs)
        {
            if (addedDialogPages != null)
            {
                addedDialogPages(this, eventArgs);
            }
        }

        //---[On Document Undo Redo]-----------------------------------------------|
        /// <summary>
        /// Reacts on Undo/Redo events from the document that owns this object.
        /// </summary>
        /// <remarks>
        /// This notification is needed to re-initialize Fellow objects in dialogs which are from stack, which dies invisible from undo/redo action.
        /// Instead of fellow objects, the objects in the stack are left out.
        /// The method can be overloaded for own implementations. </remarks>
        protected internal virtual void OnDocumentUndoRedo(Document sender, UndoRedoData undoRedoData)
        {
            // Only undo and redo of Changed entries matter. Those entries are the ones that swap
            // object instances that a fellow list may still hold.
            if (undoRedoData == null ||
                undoRedoData.UndoRedoEntry == null ||
                undoRedoData.UndoRedoEntry.TheType != UndoManager.UndoType.Changed)
            {
                return;
            }

            if (fellowObjects == null || fellowObjects.Count == 0)
            {
                return;
            }

            //verify if undo action comes from our own stack and if so do nothing
            if (undoRedoData.UndoRedoEntry.ObjStack.Contains(this))
            {
                return;
            }

            IEnumerator stack = undoRedoData.UndoRedoEntry.ObjStack.GetEnumerator();
            IEnumerator cstack = undoRedoData.UndoRedoEntry.ClonedObjStack.GetEnumerator();
            // ObjStack and ClonedObjStack are walked in parallel by position, and the walk stops
            // at the end of the shorter list. Each fellow found in the first list is replaced by
            // the clone at the same position.
            while (stack.MoveNext() && cstack.MoveNext())
            {

                ICyDialogFellowObject objectToReplace = stack.Current as ICyDialogFellowObject;
                ICyDialogFellowObject objectToInsert = cstack.Current as ICyDialogFellowObject;
                if (objectToReplace != null && objectToInsert != null)
                {
                    int index = fellowObjects.IndexOf(objectToReplace);
                    if (index >= 0)
                    {
                        fellowObjects[index] = objectToInsert;
                    }
                }
            }
        } 

        //---[On Document Base Object Modified]-----------------------------------------------|
        /// <summary>
        /// Reacts on ModDocument messages from the document that owns this object.
        /// </summary>
        /// <remarks>
        /// Base objects are notified on Insert, Remove or Undo/Redo events that the document
        /// fires with every BaseObjectModified notification to the document's listeners.
        /// The method can be overloaded for own implementations.
        /// </remarks>
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        /// <param name="eventArgs">
        /// Document base object notification.
        /// </param>
        protected internal virtual void OnDocumentBaseObjectModified(Document sender, BaseObjectEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }

            // Document-wide notifications reach every object. Only those about this instance are
            // passed on, and only for insert, remove and undo descriptions.
            if (!object.ReferenceEquals(eventArgs.Sender, this)) 
            {
                // we don't care about events that aren't sent by this very instance
                return;
            }

            // Notification for document insert/remove log:
            if (eventArgs.Description == BaseObjectEventDescription.ObjectDocInserted ||
                eventArgs.Description == BaseObjectEventDescription.ObjectDocRemoved || 
                eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted ||
                eventArgs.Description == BaseObjectEventDescription.ObjectUndoRemoved ||
                eventArgs.Description == BaseObjectEventDescription.ObjectUndoChanged)
            {
                FireBaseObjectModifiedEvent(eventArgs.Description, eventArgs.Data, eventArgs.Reactive);
                UpdateModified(new BaseObjectEventArgs(this, eventArgs.Description, eventArgs.Data, eventArgs.Reactive));
            }
        }

        //---[OnBaseObjectNotification]-----------------------------------|
        /// <summary>
        /// Receives and filters notification from other base objects needed by this object.
        /// </summary>
        /// <remarks>
        /// All incoming messages from receiving BaseObjects get panned out here.
        /// This object can react on all kinds of notifications, when they come from
        /// objects it depends on.
        /// </remarks>
        /// <param name="eventArgs">
        /// Event arguments object.
        /// </param>
        protected virtual void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }
            else if (eventArgs.Description == BaseObjectEventDescription.ObjectDeleted)
            {
                BaseObject deletedBaseObject = eventArgs.Sender;
                if (deletedBaseObject != null)
                {
                    Guid deletedObjectGuid = deletedBaseObject.ObjectGuid;
                    // Only references held by this object are dropped when a referenced object is
                    // deleted. The event subscription itself is left as it is.
                    if (this.objectReferences.IndexOf(deletedObjectGuid) >= 0)
                    {
                        this.objectReferences.Remove(deletedObjectGuid);
                    }
                }
            }
        }

        //---[FireBaseObjectModifiedEvent]------------------------------------------------|
        /// <summary>
        /// Fire our baseObjectModifiedEvent.
        /// </summary>
        /// <param name="eventDescription">
        /// Description of the event to be fired.
        /// </param>
        /// <param name="eventData">
        /// Additional event data.
        /// </param>
        protected void FireBaseObjectModifiedEvent(
            BaseObjectEventDescription eventDescription,
            object eventData)
        {
            FireBaseObjectModifiedEvent(eventDescription, eventData, false);
        }
        protected void FireBaseObjectModifiedEvent(
            BaseObjectEventDescription eventDescription,
            object eventData,
            bool reactive)
        {
            if (this.BaseObjectModified != null)
            {
                BaseObjectEventArgs baseObjectEventArgs = new BaseObjectEventArgs(this, eventDescription, eventData, reactive);
                this.BaseObjectModified(baseObjectEventArgs);
            }
        }

        /// <summary>
        /// Forwards the given event arguments to all listeners of this object.
        /// </summary>
        /// <param name="eventArgs">
        /// Event to be fired.
        /// </param>
        internal void ForwardBaseObjectModified(BaseObjectEventArgs eventArgs)
        {
            if (this.BaseObjectModified != null)
            {
                this.BaseObjectModified(eventArgs);
            }
        }

        //---[AddReferenceTo]-----------------------------------------------|
        /// <summary>
        /// Adds a notification that another object can be referenced with.
        /// </summary>
        /// <remarks>
        /// An appropriate event description BaseObjectEventDescription.ObjectReferenceAdded
        /// is triggered. With this mechanism the other object knows that it is
        /// referenced by another object. These uses are often 'linking'-behavior
        /// of objects where 'views' exist (that are often invisible views consisting
        /// of no geometric arrangements).</remarks>
        /// <param name="baseObject">
        /// Referenced object.
        /// </param>
        /// <exception cref="BaseException">
        /// If a BaseObject repeatedly listens an exception is thrown.
        /// </exception>
        protected void AddReferenceTo(BaseObject baseObject)
        {
            if(null == baseObject)
            {
                throw new BaseArgumentNullException("baseObject",
                    "The given reference of the BaseObject to which to listen is null!");
            }

            // Self references and references across documents are rejected before anything
            // changes.
            if(Object.ReferenceEquals(baseObject, this))
            {
                throw new BaseInvalidOperationException(
                    "The given reference of the BaseObject to which to listen refers to this object! "
                    + "Self referencing is not supported!");
            }

            if (baseObject.Document != this.Document)
            {
                throw new BaseInvalidOperationException(
                    "Only BaseObjects existing in the same document can be listened to!");
            }

            Guid referenceGuid = baseObject.ObjectGuid;
            try
            {
                // The guid is added before the subscription. If the unique list rejects a
                // duplicate, no second subscription is made and the case is only logged.
                this.objectReferences.Add(referenceGuid);
                baseObject.BaseObjectModified += new BaseObjectEventHandler(OnBaseObjectNotification);
                BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceAdded, null);
                baseObject.OnBaseObjectNotification(eventArgs);
            }
            catch (NotSupportedException exception)
            {
                string message = exception.Message + Environment.NewLine + 
                    "Attempt to repeatedly add to certain BaseObjects-Notifications!";
                Logging.Log(this, "AddReferenceTo", message, LoggingType.Warning);
            }
            catch (Exception exception)
            {
                throw new BaseException("Unknown error during 'AddReferenceTo'.", exception);
            }
        }

        //---[RemoveReferenceTo]--------------------------------------------------------|
        /// <summary>
        /// Removes a notification that another object is referenced with.
        /// </summary>
        /// <remarks>
        /// An appropriate event description BaseObjectEventDescription.ObjectReferenceRemoved
        /// is triggered. With this mechanism the other object knows that it is no
        /// longer referenced by another object. These uses are often ‘linking’-behavior
        /// of objects where ‘views’ exist (that are often invisible views consisting of
        /// no geometric arrangements).
        /// </remarks>
        /// <param name="baseObject">
        /// Referenced object.
        /// </param>
        protected void RemoveReferenceTo(BaseObject baseObject)
        {
            if(null == baseObject)
            {
                throw new BaseArgumentNullException("baseObject",
                    "The given reference of the BaseObject to which to listen is null!");
            }

            Guid referenceGuid = baseObject.ObjectGuid;
            // Nothing happens, and no event is sent, when the object is not referenced.
            if(-1 != this.objectReferences.IndexOf(referenceGuid))
            {
                baseObject.BaseObjectModified -= new BaseObjectEventHandler(OnBaseObjectNotification);
                this.objectReferences.Remove(referenceGuid);
                BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceRemoved, null);
                baseObject.OnBaseObjectNotification(eventArgs); 
            }
        }
        
        //---[HasReferenceTo]-------------------------------------------------|
        /// <summary>
        /// Checks if this object references the specified one.
        /// </summary>
        /// <param name="baseObject">
        /// Checked object.
        /// </param>
        /// <returns>
        /// True, if this object references the specified one.
        /// </returns>
        protected bool HasReferenceTo(BaseObject baseObject)
        {
            // baseObject must not be null. Its guid is read without a check.
            return this.objectReferences.Contains(baseObject.ObjectGuid);
        }
        #endregion

        #region BaseObject Protected Events
        //---[FireCursorRequest]--------------|
        /// <summary>
        /// Fires a cursor request an all associated cursor treatment listeners
        /// configure as they need.
        /// </summary>
        /// <remarks>
        /// Should be called by deriving objects that need to pan
        /// different cursors based on where the mouse hovers.
        /// </remarks>
        protected void FireCursorRequest(CursorRequestEventArgs eventArgs)
        {
            if (BaseObject.CursorRequest != null)
            {
                BaseObject.CursorRequest(this, eventArgs);
            }
        }

        //---[OnApplyingData]---------------------------------------------------|
        /// <summary>
        /// Call to allow data to be overridden or canceled before applying.
        /// </summary>
        /// <param name="dataObjects">
        /// Modified data objects after dialog returns with OK, Apply etc.
        /// </param>
        protected virtual void OnApplyingData(ApplyingDataCancelEventArgs cancelEventArgs)
        {
        }

        //---[OnAppliedData]-------------------------------------------------|
        /// <summary>
        /// Called to apply additional changes.
        /// </summary>
        /// <param name="dataObjects">
        /// Modified data objects after dialog returns with OK, Apply etc.
        /// </param>
        protected virtual void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // Set data applied if the base method is called, too.
            this.dataApplied = true;
        }

        #region Undo and Redo
        /// <summary>
        /// This method is used to register base object values during an update from UI. 
        /// It is called from InitializeUpdate.
        /// </summary>
        protected virtual void InitializeUpdateUndo()
        {
            if (this.objectDocument == null || this.objectDocument.DocUndoManager == null)
            {
                return;
            }

            // A new Changed entry is opened unless an entry is already open and this object is a
            // fellow. Fellow objects join the entry of their dialog owner, so one dialog edit
            // gives one undo step.
            if (this.objectDocument.DocUndoManager.CurrentEntry == null || !( this is ICyDialogFellowObject ) )
            {
                this.objectDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.Changed, this.GetTypeName(TypeNameCase.Default));
            }

            this.objectDocument.DocUndoManager.AddElement(this);
        }

        /// <summary>
        /// Close the undo entry. Do not call the method in case of fellow objects!
        /// </summary>
        protected virtual void FinalizeUpdateUndo()
        {
            if (this.objectDocument == null || this.objectDocument.DocUndoManager == null)
            {
                return;
            }
            // Fellow objects never close the entry. The owning object that opened it closes it.
            if (this.objectDocument.DocUndoManager.CurrentEntry != null && !(this is ICyDialogFellowObject))
            {
                this.objectDocument.DocUndoManager.CloseEntry();
            }
        }
        #endregion
        #endregion

        #region BaseObject Private Methods
        private void ReAttachReferencesImpl()
        {
            // Without a document, guids cannot be resolved, so nothing is attached. Guids that no
            // longer resolve are skipped.
            if (this.objectDocument == null)
            {
                return;
            }

            foreach(Guid objectGuid in this.objectReferences)
            {
                BaseObject baseObject = this.objectDocument.FindBaseObjectByGuid(objectGuid) as BaseObject;
                if(null != baseObject)
                {
                    baseObject.BaseObjectModified += new BaseObjectEventHandler(OnBaseObjectNotification);
                    BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectReferenceReAttached, null);
                    baseObject.OnBaseObjectNotification(eventArgs);
                }
            }
        }
        #endregion

        #region ICyDialogObject Members
        /// <summary>
        /// True, if data container has fellow objects, that should displayed
        /// in a tree dialog instead of a list dialog.
        /// </summary>
        public virtual bool HasFellowObjects
        {
            get
            {
                return (this.fellowObjects != null &&
                        this.fellowObjects.Count > 0);
            }
        }

        /// <summary>
        /// Gets or sets collection of fellow objects to be displayed in a tree
        /// template dialog. If this value is not null, the options dialog
        /// automatically shows pages of the fellow objects.
        /// </summary>
        public virtual CyDialogFellowObjectList FellowObjects
        {
            get 
            {
                if (this.fellowObjects == null)
                {
                    return null;
                }
                else
                {
                    // Callers get a read-only view. Replacements of fellow objects, as done on
                    // undo and redo, go through the private field.
                    return CyDialogFellowObjectList.ReadOnly(this.fellowObjects);
                }
            }
        }
        #endregion

        #region ICyDialogService Members

        /// <summary>
        /// Gets data objects that are wished to be edited in dialog.
        /// </summary>
        public virtual IList GetDataFromObject(bool deepCopyDataObjects)
        {
            if (deepCopyDataObjects == true)
            {
                return this.objectProps.Copy();
            }
            else
            {
                return (IList)this.objectProps.Clone();
            }
        }

        /// <summary>
        /// Called to set object data modifications.
        /// </summary>
        /// <param name="dataObjects">
        /// Objects that were modified through Dialog editing.
        /// </param>
        /// <returns>If requested by the user and the application sets the data true.</returns>
        public virtual bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            // The list must match the property list one to one by index. A null list or a
            // different count is rejected, and dataApplied is set to false.
            if (dataObjects == null || dataObjects.Count != this.objectProps.Count)
            {
                this.dataApplied = false;
                return false;
            }

            ApplyingDataCancelEventArgs cancelEventArgs = new ApplyingDataCancelEventArgs(dataObjects, eventArgs);
            this.OnApplyingData(cancelEventArgs);
            if (cancelEventArgs.Cancel == true)
            {
                this.dataApplied = false;
                return false;
            }

            for (int i = 0; i < dataObjects.Count; i++)
            {
                // Entries that are not CyDialogData are passed on as null by the as-cast.
                this.objectProps[i].CopyValuesFrom(dataObjects[i] as CyDialogData);
            }

            // The override of OnAppliedData in this class sets dataApplied. A derived override
            // that does not call the base method leaves it unchanged.
            this.OnAppliedData(new AppliedDataEventArgs(dataObjects, eventArgs));
            return true;
        }

        /// <summary>
        /// Called to set a specific object data modifications.
        /// </summary>
        /// <param name="data">
        /// Modifed data graph object. The data index specifies the specific data to be copied.
        /// </param>
        /// <returns>If requested by the user and the application sets the data true.</returns>
        public virtual bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
        {
            // DataIndex selects the property to update. Only the upper bound is checked here.
            if (data == null || data.DataIndex >= this.objectProps.Count)
            {
                this.dataApplied = false;
                return false;
            }

            ApplyingDataCancelEventArgs cancelEventArgs = new ApplyingDataCancelEventArgs(data, eventArgs);
            this.OnApplyingData(cancelEventArgs);
            if (cancelEventArgs.Cancel == true)
            {
                this.dataApplied = false;
                return false;
            }

            this.objectProps[data.DataIndex].CopyValuesFrom(data);
            this.OnAppliedData(new AppliedDataEventArgs(data, eventArgs));
            return true;
        }

        /// <summary>
        /// Get a string representing the type of the data container. 
        /// </summary>
        /// <remarks>
        /// Deriving classes must overload this method to
        /// get locale independent string support.
        /// </remarks>
        /// <param name="nameCase">
        /// Typecase of the type, e.g. genitive, dative, etc.
        /// </param>
        /// <returns>
        /// Non null string containing the name.
        /// </returns>
        public virtual string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Default:
                default:
                    // Unknown cases fall through to the singular name.
                    return ResourceHelper.GetString("strBaseObjectSingular");
                case TypeNameCase.NounPlural:
                    return ResourceHelper.GetString("strBaseObjectPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strBaseObjectGenitive");
            }
        }

        /// <summary>
        /// Prepares the CyDialog object to be filled with the pages for a
        /// base object data dialog.
        /// </summary>
        /// <param name="args">
        /// Dialog page arguments.
        /// </param>
        /// <returns>
        /// List of created data items that were added to the page dialog.
        /// </returns>
        public virtual IList PreparePageDialog(CyDialogPageArgs args)
        {
            // Invalid arguments are logged and give null, not an exception.
            if (args == null || args.PageDialog == null)
            {
                Logging.Log(this, "PreparePageDialog", "Invalid arguments!", LoggingType.Error);
                return null;
            }

            return this.AddDialogPages(args);
        }

        /// <summary>
        /// Adds dialog pages to a page dialog.
        /// </summary>
        /// <param name="pageDialog">
        /// <see cref="CyDialogPageArgs"/> prepared by a base object.
        /// </param>
        /// <returns>
        /// List of data pages that were added, e.g. to rebind after apply.
        /// </returns>
        public virtual IList AddDialogPages(CyDialogPageArgs args)
        {
            // The same data list is returned so the caller can apply it back through
            // ApplyDataToObject after editing.
            IList dataObjects = this.GetDataFromObject(args.DeepCopyDataObjects);
            AddDialogPagesEventArgs addPagesEventArgs = new AddDialogPagesEventArgs(args);
            // Page providers are called between the "adding" and "added" events. Listeners can
            // therefore place pages before and after the pages of the object's own data.
            this.FireAddingDialogPages(addPagesEventArgs);

            foreach (CyDialogData data in dataObjects)
            {
                ICyDialogPageProvider pageProvider = data as ICyDialogPageProvider;
                if (pageProvider != null)
                {
                    pageProvider.AddDialogPages(args);
                }
            }

            this.FireAddedDialogPages(addPagesEventArgs);
            return dataObjects;
        }
        #endregion

        #region ICyDialogObject Members

        /// <summary>
        /// True if the data object was committed by the object.
        /// </summary>
        public bool DataApplied
        {
            get { return this.dataApplied; }
        }

        /// <summary>
        /// Sets up all needed references for updating an object from options dialog, 
        /// e.g. creating undo and removing object from views.
        /// </summary>
        /// <returns>True if updated container data was set phsically on an object (not necessarily the same).</returns>
        public virtual bool InitializeUpdate()
        {
            if (this.objectDocument == null)
            {
                return false;
            }

            // dataApplied is set to true before any work, so it is true even when the object is
            // not found in the document or an exception is logged.
            this.dataApplied = true;
            bool updateUnlocked = false;
            try
            {
                this.updatingObject = true;
                // The object is taken out of the views and registered for undo only while it is
                // part of the document. An object that is not in the document is updated without
                // either step.
                IBaseObject objectToFind = this.objectDocument.FindBaseObjectByGuid(this.objectGuid);
                // objectToFind can be null, for example, if we are updating objects to snap (DE-1174)
                if (objectToFind != null)
                {
                    updateUnlocked = this.Document.DisableAllViewMans(this.ViewManUpdateFlags);

                    // remove the object from the views:
                    this.objectDocument.ViewManRemove(this, false);

                    // Undo Handling
                    this.InitializeUpdateUndo();
                }
                // The return value tells FinalizeUpdate whether this call disabled the views and
                // must re-enable them.
                return updateUnlocked;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            return updateUnlocked;
        }

        /// <summary>
        /// Sets up all needed references for updating an object from options dialog, 
        /// e.g. creating undo and removing object from views.
        /// </summary>
        /// <param name="initializeResult">True if result of initialize update.</param>
        public virtual void FinalizeUpdate(bool initializeResult)
        {
            if (this.objectDocument == null)
            {
                return;
            }

            try
            {
                // Inform views about the object representation after it changed as it
                // may have been kept modeless, e.g. the old representation is
                // still displayed.
                BaseObject baseObject = this.objectDocument.FindBaseObjectByGuid(this.ObjectGuid) as BaseObject;
                // The undo entry is closed and change events are fired only while an undo entry is
                // open. The object is put back into the views in either case.
                if (baseObject != null)
                {
                    // Check if the base object has a valid undo in case of an an api change.
                    if (this.objectDocument.DocUndoManager != null && this.objectDocument.DocUndoManager.CurrentEntry != null)
                    {
                        this.FinalizeUpdateUndo();
                        this.FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectChanged, null);
                        this.UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectChanged, null));
                    }
                    this.objectDocument.ViewManInsert(this, false);
                }
                // ObjectFinalizedUpdate is fired even when the object is not in the document.
                this.FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectFinalizedUpdate, null);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            finally
            {
                // The views are re-enabled only when InitializeUpdate reported that it disabled
                // them. updatingObject is always cleared, even after an exception.
                if (initializeResult == true)
                {
                    this.objectDocument.EnableAllViewMans(true);
                }
                this.updatingObject = false;
            }
        }
        #endregion

        /// <summary>
        /// Applies edited properties to the object outside a dialog (a tool's template element).
        /// </summary>
        public bool ApplyDataToObject(IList dataObjects)
        {
            return ApplyDataToObject(dataObjects, null);
        }
    }
}
