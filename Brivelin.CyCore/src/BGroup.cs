using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Base class representing an object group.
    /// </summary>
    [Serializable]
    public class BGroup : BaseObject
    {
        #region fields

        /// <summary>
        /// The name of the <see cref="BGroup"/> instance.
        /// </summary>
        protected string groupName;

        /// <summary>
        /// List of all objects belonging to the <see cref="BGroup"/>.
        /// </summary>
        protected BaseObjectCollList baseObjectList;

        /// <summary>
        /// The base object Guids.
        /// </summary>
        private GuidCollList baseObjectGuids;

        /// <summary>
        /// Specifies if all the objects should be strictly serialized.
        /// </summary>
        private bool serializeObjRefs = true;

        #endregion fields
        #region contructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BGroup"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public BGroup(Document doc)
            : base(doc)
        {
            // Members are unique, so adding the same object twice leaves it in the list only once.
            this.groupName = String.Empty;
            this.baseObjectList = new BaseObjectCollList();
            this.baseObjectList.IsUnique = true;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">The <see cref="BGroup"/> group to copy.</param>
        public BGroup(BGroup source)
            : base(source)
        {
            this.groupName = source.groupName;
            this.serializeObjRefs = source.serializeObjRefs;
            // The list is copied, but the members themselves are shared with the source. Their
            // parentGroup still points to the source group.
            this.baseObjectList = new BaseObjectCollList(source.baseObjectList);
            this.baseObjectList.IsUnique = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BGroup"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="serializeObjRefs">if set to <c>true</c> the objects are serialized.</param>
        internal BGroup(Document doc, bool serializeObjRefs) : base (doc)
        {
            // When serializeObjRefs is false, GetObjectData stores no member GUIDs, and the group
            // comes back empty after loading. groupName is left null here.
            this.serializeObjRefs = serializeObjRefs;
            this.baseObjectList = new BaseObjectCollList();
            this.baseObjectList.IsUnique = true;
        }

        /// <summary>
        /// Creates a new instance based on serialized data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.groupName = (string)info.GetValue("Name", typeof(string));
            this.serializeObjRefs = (bool)info.GetValue("SerializeObjRefs", typeof(bool));
            // Member GUIDs are only present when they were written. They are resolved into objects
            // later, in OnReconstructReferences.
            if (this.serializeObjRefs)
            {
                this.baseObjectGuids = (GuidCollList)info.GetValue("Objects", typeof(GuidCollList));
            }
            else
            {
                this.baseObjectGuids = null;
            }
            this.baseObjectList = new BaseObjectCollList();
            this.baseObjectList.IsUnique = true;
        }

        #endregion contructors
        #region methods

        /// <summary>
        /// Specifies if the object is mutable by a specified <see cref="Modifications"/> type.
        /// </summary>
        /// <returns>True, if the object is mutable by the given <see cref="Modifications"/> type.</returns>
        public override bool IsMutableBy(Modifications modification)
        {
            // A group only takes part in copy and delete. Its transforms below do nothing, so its
            // members have to be transformed themselves.
            if (modification == Modifications.Copy ||
                modification == Modifications.Delete)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// updates all (optional) modified data.
        /// this should be called only in the EventManager for postponed updates.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Called after the members of the <see cref="BGroup"/> were copied.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);
            GroupProperties grp = this.GroupProps;
            if (grp != null)
            {
                this.groupName = grp.ObjectName;
                // in look-group verschieben, sonst wird die Ebene der untergruppe falsch berechnet
                grp.MoveObjectsToLevel();
            }
        }

        /// <summary>
        /// Moves the object by a specified translation vector.
        /// </summary>
        /// <param name="translation">The translation vector.</param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Rotates the object about a specified axis.
        /// </summary>
        /// <param name="center">The center of rotation.</param>
        /// <param name="axis">The directional vector for the rotation axis.</param>
        /// <param name="angle">An angle in radians.</param>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Mirrors the object about the specified axis.
        /// </summary>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Mirrors the object about the specified plane.
        /// </summary>
        public override void Mirror(Plane plane, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Transforms the object by a specified transformation matrix.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Inserts the 2D representation of the <see cref="BGroup"/>
        /// into the specified <see cref="ViewMan2D"/>.
        /// </summary>
        /// <param name="viewMan"></param>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            foreach (IBaseObject baseObject in this.baseObjectList)
            {
                // The cast assumes every member is a BaseObject. Any other IBaseObject would throw
                // an InvalidCastException outside the try.
                BaseObject o = (BaseObject)baseObject;
                try
                {
                    // Errors are logged for each member, so one bad member does not hide the rest
                    // of the group.
                    if (viewMan.IsObjectVisible(o))
                    {
                        o.Insert2DRep(viewMan);
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }
            }
        }

        /// <summary>
        /// Inserts the 3D representation of the <see cref="BGroup"/>into the specified <see cref="ViewMan3D"/>.
        /// </summary>
        /// <param name="viewMan"></param>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            foreach (IBaseObject baseObject in this.baseObjectList)
            {
                BaseObject o = (BaseObject)baseObject;
                // Unlike the 2D path, an exception here stops the remaining members from being
                // drawn.
                if (viewMan.IsObjectVisible(o))
                {
                    o.Insert3DRep(viewMan);
                }
            }
        }

        /// <summary>
        /// Removes the representation indicated by the specified <see cref="ViewMan"/> object from the rendering.
        /// </summary>
        public override void RemoveRepresentation(ViewMan viewMan, bool updateOnly)
        {
            foreach (IBaseObject baseObject in this.baseObjectList)
            {
                BaseObject o = (BaseObject)baseObject;
                o.RemoveRepresentation(viewMan, updateOnly);
            }
        }

        /// <summary>
        /// Returns a copy of the <see cref="BGroup"/> for the undo history.
        /// </summary>
        /// <returns></returns>
        public override object CloneUndo()
        {
            // The undo copy keeps the same GUID, so an undo can restore it in place of the
            // original.
            return new BGroup(this);
        }

        /// <summary>
        /// Returns a copy of the specified <see cref="BGroup"/> object.
        /// </summary>
        /// <returns>A copy of the specified object.</returns>
        public override Object Clone()
        {
            BGroup objectGroup = new BGroup(this);
            // A clone gets a new GUID so it does not clash with the source. Its members are still
            // shared with the source.
            objectGroup.objectGuid = Guid.NewGuid();
            return objectGroup;
        }

        /// <summary>
        /// Called when the instance was created by deserialization.
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            if (this.serializeObjRefs && this.baseObjectGuids != null)
            {
                foreach (Guid uniqueGuid in this.baseObjectGuids)
                {
                    IBaseObject baseObject = this.objectDocument.FindBaseObjectByGuid(uniqueGuid);
                    // Members that cannot be found are skipped without any message. AddBaseObject
                    // sets parentGroup to this group again.
                    if (baseObject != null)
                    {
                        this.AddBaseObject(baseObject as BaseObject);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the instance has been deserialized.
        /// </summary>
        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();
            // update level with known foil position
            GroupProperties grp = this.GroupProps;
            if (grp != null)
            {
                // The level is set up from the z value of the foil's working plane, or 0 when
                // there is no foil.
                grp.InitializeLevel(this.Foil != null ? this.Foil.WorkingPlane.PlanePoint.z : 0);
            }
        }

        #endregion methods
        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the <see cref="BGroup"/> instance.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> instance to use in serialization.</param>
        /// <param name="context">An object implementing <see cref="StreamingContext"/> to use in serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Name", this.groupName);
            info.AddValue("SerializeObjRefs", this.serializeObjRefs);
            if (this.serializeObjRefs)
            {
                if (this.baseObjectGuids == null)
                {
                    this.baseObjectGuids = new GuidCollList();
                }
                else
                {
                    this.baseObjectGuids.Clear();
                }
                // collection is null for group template
                if (this.baseObjectList != null)
                {
                    foreach (IBaseObject curBaseObject in this.baseObjectList)
                    {
                        this.baseObjectGuids.Add(curBaseObject.ObjectGuid);
                    }
                }
                info.AddValue("Objects", this.baseObjectGuids);
            }
        }

        /// <summary>
        /// OnDeserializations the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
        }
        #endregion
        #region properties

        /// <summary>
        /// Gets/sets the name of the <see cref="BGroup"/> instance.
        /// </summary>
        public virtual String Name
        {
            get
            {
                return this.groupName;
            }
            set
            {
                // Null is ignored, so Name never becomes null through the setter.
                if (value != null)
                {
                    this.groupName = value;
                }
            }
        }

        /// <summary>   
        /// List of all objects belonging to the <see cref="BGroup"/>.
        /// </summary>
        public virtual BaseObjectCollList BaseObjectList
        {
            get
            {
                return this.baseObjectList;
            }
        }

        /// <summary>
        /// Gets the group properties.
        /// </summary>
        public GroupProperties GroupProps
        {
            get
            {
                return this.objectProps.GetTypedObject(typeof(GroupProperties)) as GroupProperties;
            }
        }

        #endregion properties
        #region add/remove

        /// <summary>
        /// Adds a <see cref="BaseObject"/> to the <see cref="BGroup"/>.
        /// </summary>
        /// <param name="baseObject">The <see cref="BaseObject"/> to add.</param>
        public virtual void AddBaseObject(BaseObject baseObject)
        {
            if (baseObject == null)
            {
                throw new BaseArgumentNullException("baseObject");
            }
            this.baseObjectList.Add(baseObject);
            // The back-reference is set after adding, even when the list refused a duplicate.
            baseObject.ContainingGroup = this;
        }

        /// <summary>
        /// Removes a <see cref="BaseObject"/> from the <see cref="BGroup"/>.
        /// </summary>
        /// <param name="baseObject">The <see cref="BaseObject"/> to remove from the <see cref="BGroup"/>.</param>
        public virtual void RemoveBaseObject(BaseObject baseObject)
        {
            if (baseObject == null)
            {
                throw new BaseArgumentNullException("baseObject");
            }
            // The member's parentGroup is not cleared, so it still points to this group after
            // removal.
            this.baseObjectList.Remove(baseObject);
        }

        #endregion add/remove
    }
}
