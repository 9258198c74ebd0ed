using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

using Brivelin.PlugIns.PlanComposition.Plan;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
    /// <summary>
    /// Base class for all plan child area types.
    /// </summary>
    #region SerializableAttribute
    [SerializableAttribute()]
    #endregion 
    public abstract class BPlanChild : BaseObject
    {
        #region Constructors & Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="p1">First child area boundary point</param>
        /// <param name="p2">Second child area boundary point</param>
        /// <param name="viewMapPlan">The plan view</param>
        public BPlanChild(Document doc, Vector3 p1, Vector3 p2, ViewMapPlan viewMapPlan)
            : base(doc)
        {
            // Argument checks
            if (doc == null)
            {
                throw new BaseArgumentNullException("doc");
            }
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1");
            }
            if (p2 == null)
            {
                throw new BaseArgumentNullException("p2");
            }
            if (viewMapPlan == null)
            {
                throw new BaseArgumentNullException("viewMapPlan");
            }
            // Add the property list to the coordpair
            objectProps.Add(new PlanChildProperties());
            // Initial values
            PlanChildProps.StartPoint = p1;
            PlanChildProps.EndPoint = p2;
            this.viewMapPlan = viewMapPlan;
            drawingPriority = (int)PlanChild.DrawingPriority.PlanChildArea;
        }

        /// <summary>
        /// Copy all data from source except lists
        /// </summary>
        /// <param name="source"></param>
        public BPlanChild(BPlanChild source)
            : base(source)
        {
            // The boundary points are copied rather than shared, so moving the copy through
            // Translate cannot shift the source. The plan map and child space are shared
            // references.
            PlanChildProps.StartPoint = new Vector3(source.StartPoint);
            PlanChildProps.EndPoint = new Vector3(source.EndPoint);
            viewMapPlan = source.viewMapPlan;
            viewMapChild = source.viewMapChild;
        }

        /// <summary>
        /// Serialization contructor
        /// </summary>
        /// <param name="e">Serialization info</param>
        /// <param name="p">Streaming context</param>
        protected BPlanChild(SerializationInfo e, StreamingContext p)
            : base(e, p)
        {
            // Note: the serialization priority for PlanChild (child areas)
            //       is lower than for ViewManPlan => retrieval of viewManPlan and
            //       its viewCollection occurs in OnDeserializationFinished

            viewManPlanGuid = (Guid)e.GetValue("ViewManPlanGuid", typeof(Guid));
            // Only the Guids are read here. Matching objects may not exist yet while the stream is
            // still being read, so the plan map is resolved later in OnDeserializationFinished.
            viewManPlanChildGuid = (Guid)e.GetValue("ViewManChildGuid", typeof(Guid));
            activeFoilGuid = (Guid)e.GetValue("ActiveFoilGuid", typeof(Guid));
            viewFoilGuid = (Guid)e.GetValue("ViewFoilGuid", typeof(Guid));
            viewGuid = (Guid)e.GetValue("ViewGuid", typeof(Guid));
        }

        #endregion

        #region Public Member Functions

        /// <summary>
        /// Move the child area
        /// </summary>
        /// <param name="translation"></param>
        /// <param name="createUndoEntry"></param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            // Process base class
            base.Move(translation, createUndoEntry);
            // Move both boundary points
            PlanChildProps.StartPoint.Translate(translation);
            // Both points are translated in place on the stored property objects. Callers only get
            // copies from StartPoint and EndPoint, so this is the one path that moves the area.
            PlanChildProps.EndPoint.Translate(translation);
        }

        /// <summary>
        /// Remove this representation from the view
        /// </summary>
        /// <param name="viewMan"></param>
        /// <param name="updateOnly"></param>
        public override void RemoveRepresentation(ViewMan viewMan, bool updateOnly)
        {
            // Remove active plan child property if the removed area is active
            if (viewMapPlan != null)
            {
                // Only the active-child marker is cleared here. The child space itself is left in
                // place, so a representation update does not destroy it.
                if (viewMapPlan.ActivePlanChild == this)
                {
                    viewMapPlan.ActivePlanChild = null;
                }
            }
            // Process base class
            base.RemoveRepresentation(viewMan, updateOnly);
        }

        /// <summary>
        /// UpdateModified
        /// </summary>
        /// <param name="eventArgs"></param>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            switch (eventArgs.Description)
            {
                case BaseObjectEventDescription.Inserted:
                    // An undo that restores an inserted area needs a child space with its own view
                    // manager. Without one the area cannot be re-registered, so the context is
                    // treated as corrupt.
                    if (viewMapChild == null || viewMapChild.ViewMan == null)
                    {
                        throw new BaseInvalidOperationException(
                            "Plan-Child corrupt context encountered in " +
                            "BPlanChild2D.UpdateModified(...);ObjectUndoInserted");
                    }
                    if (Document != null)
                    {
                        if (Document.ViewManContainer != null)
                        {
                            // This check keeps a repeated insert notification from adding the same
                            // view manager to the document twice.
                            if (Document.ViewManContainer.Contains(
                                viewMapChild.ViewMan) == false)
                            {
                                Document.AddViewMan(viewMapChild.ViewMan);
                            }
                        }
                    }
                    // Add the view foil if it's not included in the doc
                    // and foil list
                    if (ViewChild != null && Document != null)
                    {
                        // The foil is added again only when it is missing from the document group,
                        // so an undo/redo cycle never duplicates it.
                        if (Document.DocumentGroup.BaseObjectList.Contains(ViewChild) == false)
                        {
                            Document.AddFoil(ViewChild, true);
                        }
                    }
                    break;
                // Direct and cascade removal both unlink the child space through Remove, which is
                // the same path a derived class may override.
                case BaseObjectEventDescription.Removed:
                case BaseObjectEventDescription.CascadeRemoved:
                    // Remove this binding, if the removed area was bound to
                    // this area we want to unregister the link
                    Remove();
                    break;
            }
        }

        /// <summary>
        /// Serialization of derived classes
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            // serialize base class
            base.GetObjectData(info, context);

            // Every reference written here must be non-null at save time, so the child space must
            // have its view manager, active foil, view foil and view. The serialization
            // constructor reads back exactly these five keys, so a key renamed here must also be
            // renamed there.
            info.AddValue("ViewManPlanGuid", viewMapPlan.ViewMan.ViewManGuid);
            info.AddValue("ViewManChildGuid", viewMapChild.ViewMan.ViewManGuid);
            info.AddValue("ActiveFoilGuid", viewMapChild.ActiveFoil.ObjectGuid);
            info.AddValue("ViewFoilGuid", viewMapChild.ViewFoil.ObjectGuid);
            info.AddValue("ViewGuid", viewMapChild.View.ViewGuid);
        }

        /// <summary>
        /// Implements delegate from base
        /// </summary>
        public override void OnDeserializationFinished()
        {
            // Process base class
            base.OnDeserializationFinished();

            // Retrieve the same referenced ViewManPlan (as during serialization)
            ViewManPlan viewManPlan = Document.ViewManContainer[viewManPlanGuid] as ViewManPlan;
            if (viewManPlan == null)
            {
                // Unrecoverable error
                throw new BaseNullReferenceException(
                    "ViewManPlan not found during deserialization");
            }

            // The plan view is taken from index 0 of the plan view manager's collection. Both
            // lookups throw rather than leaving viewMapPlan null, because the ChildRect getter and
            // the active-child bookkeeping in RemoveRepresentation and Remove depend on it.
            viewMapPlan = ((ViewMapCollList)viewManPlan)[0] as ViewMapPlan;
            if (viewMapPlan == null)
            {
                // Unrecoverable error
                throw new BaseNullReferenceException(
                    "ViewMapPlan not found during deserialization");
            }
        }

        /// <summary>
        /// Removes the plan-child from the viewMapChild (viewMan) i.e., remove
        /// the model-space of the plan child.
        /// </summary>
        public virtual void Remove()
        {
            // The plan's active-child reference is cleared first, so the plan does not keep
            // pointing at an area whose space is about to go.
            if (PlanView != null)
            {
                if (PlanView.ActivePlanChild == this)
                {
                    PlanView.ActivePlanChild = null;
                }
            }
            if (viewMapChild != null)
            {
                ViewMan viewManToRemove = viewMapChild.ViewMan;
                if (viewManToRemove != null && Document != null)
                {
                    Document.RemoveViewMan(viewManToRemove);
                }
                // Remove the view foil from doc, but do not add undo entries
                if (ViewChild != null && Document != null)
                {
                    // This removal is not undoable. Undo restores the foil through the Inserted
                    // branch of UpdateModified instead.
                    Document.Remove(ViewChild, Document.UndoMode.ActionNotUndoable);
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Rectangle containing the area in the plan layout
        /// using DC coordinates.
        /// </summary>
        public virtual Rectangle ChildRect
        {
            get
            {
                if (viewMapPlan == null)
                {
                    return new Rectangle();
                }
                // The corners may be in any order, so the rectangle is normalised. For example, DC
                // points (50,80) and (10,20) give an origin of (10,20) and a size of 40x60.
                // Without a plan map the result is an empty rectangle.
                Point p1 = viewMapPlan.WCtoDC(StartPoint);
                Point p2 = viewMapPlan.WCtoDC(EndPoint);
                Point p = new Point(Util.Min(p1.X, p2.X), Util.Min(p1.Y, p2.Y));
                Size size = new Size(Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y));
                return new Rectangle(p, size);
            }
        }

        /// <summary>
        /// This is the coord space of the child area that is drawn in the plan
        /// </summary>
        public virtual ViewMapGeo ViewMapChild
        {
            get
            {
                return viewMapChild;
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Sets the boundary points of the child area
        /// </summary>
        internal abstract void SetEndpoints(Vector3 p1, Vector3 p2, bool isMirrored);
        #region Protected Data Members
        protected ViewMapPlan viewMapPlan;
        protected V2DPlanChild v2dPlanChild;
        protected ViewMapGeo viewMapChild;
        protected Guid viewManPlanGuid;
        protected Guid viewManPlanChildGuid;
        protected Guid activeFoilGuid;
        protected Guid viewFoilGuid;
        protected Guid viewGuid;    			// the viewGuid is used with the view
        #endregion

        #region Internal Properties
        /// <summary>
        /// Return the coord-space of the parent plan
        /// </summary>
        internal virtual ViewMapPlan PlanView
        {
            get
            {
                return viewMapPlan;
            }
        }

        /// <summary>
        /// The manipulator for the child area
        /// </summary>
        internal virtual V2DPlanChild Child2D
        {
            get
            {
                return v2dPlanChild;
            }
        }

        internal virtual Vector3 StartPoint
        {
            get
            {
                // A new vector is returned each time, so callers cannot move the area by changing
                // the result. Use Move for that.
                return new Vector3(PlanChildProps.StartPoint);
            }
        }

        internal virtual Vector3 EndPoint
        {
            get
            {
                return new Vector3(PlanChildProps.EndPoint);
            }
        }

        internal virtual BViewPlanChild ViewChild
        {
            get
            {
                // The getter returns null when there is no child space, when the space has no
                // foil, or when the foil is not a BViewPlanChild.
                if (ViewMapChild != null && ViewMapChild.ViewFoil != null)
                {
                    return ViewMapChild.ViewFoil as BViewPlanChild;
                }
                else
                {
                    return null;
                }
            }
        }

        internal string ChildName
        {
            // The stored name is copied on each read, so editing the returned string does not
            // change the stored one.
            get { return String.Copy(PlanChildProps.PlanChildName); }
            set
            {
                // A null assignment is ignored and the previous name is kept.
                if (value != null)
                {
                    // Copy string so modifications in option string
                    // can be rolledback and to avoid reference ptr problems
                    PlanChildProps.PlanChildName = String.Copy(value);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Specifies whether to draw or not draw
        /// the child frame.
        /// </summary>
        public bool DrawFrame
        {
            get
            {
                return PlanChildProps.ShowFrame;
            }

            // No undo entry is made here because the frame flag only affects display.
            set
            {
                // Note: Do not add an undo entry, the drawFrame
                // is show/hide property only
                PlanChildProps.ShowFrame = value;
            }
        }
        #endregion

        #region Child View Manager
        /// <summary>
        /// The view manager of the child area, looked up in the document
        /// </summary>
        internal ViewMan ViewManChild
        {
            get
            {
                // The lookup is done fresh on every access using the Guid restored by
                // deserialization, so a new plan child that has not been saved yet looks up an
                // empty Guid.
                return objectDocument.ViewManContainer[viewManPlanChildGuid];
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// This property contains all editable variables for
        /// the plan-child area
        /// </summary>
        protected PlanChildProperties PlanChildProps
        {
            get
            {
                // This relies on the PlanChildProperties entry that every constructor path is
                // expected to place in objectProps. If that entry is missing, the property returns
                // null.
                return objectProps.GetTypedObject(typeof(PlanChildProperties))
                    as PlanChildProperties;
            }
        }
        #endregion

        #endregion
    }
}
