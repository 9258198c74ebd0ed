/*
 * Represents a plan child's view object. On construction it can clone the view-specific objects of
 * a reference view foil and relink parent references among those clones. ViewAECProperties entries
 * are stripped on deserialization and held out temporarily during serialization, so they never
 * appear in the stream. Visibility in a view manager is decided either by the owning plan child's
 * own view map or, when the child view sits in a plan map, by searching that plan's children for
 * the one that owns this view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using PlanView;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
    [Serializable()]
    public class BViewPlanChild : BView
    {
        #region FIELDS

        /// <summary>
        /// Owning plan child, set through OwnerPlanChild; once it has a ViewMapChild, that map
        /// alone decides IsVisibleIn.
        /// </summary>
        private BPlanChild planChild;

        #endregion FIELDS
        #region CONSTRUCTION

        /// <summary>
        /// Without a reference foil, the new view starts with no copied view-specific objects.
        /// </summary>
        public BViewPlanChild(IView view, Document doc, string name, WorkingPlane workingPlane, BView refViewFoil)
            : base(view, doc, name, workingPlane)
        {
            if (null != refViewFoil)
            {
                this.CopyViewSpecificObjects(refViewFoil);
            }
        }

        // Copy ctor
        public BViewPlanChild(BViewPlanChild source)
            : base(source)
        {

        }

        // Deserialization
        protected BViewPlanChild(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // AEC properties included?
            ViewAECProperties aecProps = this.objectProps.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
            // Loops until none remain, so every ViewAECProperties entry in the stream is dropped,
            // not just the first.
            while (null != aecProps)
            {
                this.objectProps.Remove(aecProps);
                aecProps = this.objectProps.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
            }
        }

        #endregion CONSTRUCTION
        #region PROPERTIES

        // View name
        public override string ViewName
        {
            // Plan child views report no name, and any name that is set is discarded.
            get
            {
                return "";
            }
            set
            {
            }
        }

        // Plan child
        internal BPlanChild OwnerPlanChild
        {
            get { return this.planChild; }
            set { this.planChild = value; }
        }
        #endregion PROPERTIES
        #region METHODS

        // Clone
        public override object Clone()
        {
            // A fresh guid gives the clone its own identity.
            BViewPlanChild clonedObject = new BViewPlanChild(this);
            clonedObject.objectGuid = Guid.NewGuid();

            return clonedObject;
        }

        // Deserialization finished?
        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();
            // Reconnects to the view by looking up viewGuid in the document's views once the base
            // has finished.
            this.view = this.Document.Views[this.viewGuid];
        }

        // ISerializable implementation
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // AEC properties must be removed!
            ViewAECProperties aecProps = this.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
            // Only the first ViewAECProperties entry is held out while the base writes the data.
            if (null != aecProps)
            {
                this.Properties.Remove(aecProps);
            }

            base.GetObjectData(info, context);

            // AEc properties to be added again
            if (null != aecProps)
            {
                // DataIndex is saved before Add and written back afterward, so the re-added entry
                // keeps the index it had before removal.
                int dataIndex = aecProps.DataIndex;
                this.Properties.Add(aecProps);
                aecProps.DataIndex = dataIndex;
            }
        }


        // Is this object visible in the viewman?
        public override bool IsVisibleIn(ViewMan viewMan)
        {
            // With an owning child that has a map, the answer is only whether that map's manager
            // is this exact manager, and later checks are skipped.
            if (null == viewMan)
            {
                return false;
            }

            if (null != this.planChild && null != this.planChild.ViewMapChild)
            {
                if (Object.ReferenceEquals(this.planChild.ViewMapChild.ViewMan, viewMan))
                {
                    return true;
                }
                return false;
            }

            // Plan child view shows child object
            if (null == this.View)
            {
                return false;
            }

            // A view shown in a plan child map counts as visible when the manager contains that
            // map.
            if (this.View.ViewMap is PlanChildViewMap)
            {
                return viewMan.Contains(this.view.ViewMap);
            }


            // Plan view shows plan child object
            if (this.View.ViewMap is Plan.ViewMapPlan)
            {
                // In a plan map, the plan foil's children are searched for the one whose ViewChild
                // is this object, and that child's map is tested; if no child matches, the result
                // is false.
                Plan.BViewPlan planViewFoil = this.View.ViewMap.ViewFoil as Plan.BViewPlan;
                if (null != planViewFoil)
                {
                    foreach (IBaseObject basePlanChild in planViewFoil.BaseObjectList)
                    {
                        BaseObject obj = basePlanChild as BaseObject;

                        BPlanChild planChild = obj as BPlanChild;
                        if (null != planChild && Object.ReferenceEquals(planChild.ViewChild, this))
                        {
                            return viewMan.Contains(planChild.ViewMapChild);
                        }
                    }
                }
                return false;
            }
            return false;
        }


        // Create tree image
        public override System.Drawing.Image CreateTreeImage()
        {
            return ResourceHelper.LoadBitmap("imgPlan");
        }


        // Set view
        internal void AssignView(IView view)
        {
            if (null == view)
            {
                throw new BaseArgumentNullException("view");
            }

            // The view guid must already have been set previously!
            if (view.ViewGuid != this.viewGuid)
            {
                // A view can only be bound when its guid matches the viewGuid already stored here,
                // so the guid has to be set first.
                throw new BaseInvalidOperationException("view cannot be assigned. ViewGuid mismatch!");
            }

            this.view = view;
        }

        // CopyViewSpecificObjects
        private void CopyViewSpecificObjects(BView refViewFoil)
        {
            if (null == refViewFoil)
            {
                return;
            }

            // Maps each source object to its clone, so the second pass can point parents at clones
            // instead of the reference foil's objects.
            Dictionary<BaseObject, BaseObject> cloneMap = new Dictionary<BaseObject, BaseObject>();

            // Copy all view-specific objects within plan foil...
            foreach (IBaseObject vobjBase in refViewFoil.BaseObjectList)
            {
                BaseObject obj = vobjBase as BaseObject;
                if (null != obj && obj.IsViewSpecific)
                {
                    try
                    {
                        // Only objects flagged as view-specific are cloned. A clone that fails is
                        // logged and skipped, and the other objects are still copied.
                        BaseObject cloneObj = obj.Clone() as BaseObject;
                        if (null != cloneObj)
                        {
                            this.AddBaseObject(cloneObj);
                            cloneMap[obj] = cloneObj;

                            // Parent must be re-established
                            BChildText cloneChildText = cloneObj as BChildText;
                            if (null != cloneChildText)
                            {
                                // Child text clones take the source's parent as it is, which is an
                                // object of the reference foil and is not remapped in the second
                                // pass.
                                cloneChildText.Parent = ((BChildText)obj).Parent;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(this, "CopyViewspecificObjects", ex.Message, LoggingType.Error);
                    }
                }
            }

            // Parents to re-establish in clone
            foreach (IBaseObject baseCloneObj in this.baseObjectList)
            {
                // The second pass covers every object in this list. Parents that were not cloned
                // here are left unchanged.
                BaseObject cloneObj = baseCloneObj as BaseObject;

                // Particular parents to re-establish...
                Brivelin.CyCore.Sections.BSectionText section = cloneObj as Brivelin.CyCore.Sections.BSectionText;
                if (null != section)
                {
                    BaseObject refParent = section.Parent;
                    BaseObject cloneParent;
                    if (null != refParent && cloneMap.TryGetValue(refParent, out cloneParent))
                    {
                        section.Parent = cloneParent;
                    }
                }
                else
                {
                    // A measure line whose parent was cloned is attached to the cloned measure and
                    // added to its Lines. For example, a measure M with a line L yields M' and L';
                    // if L' still reports M as parent, it moves to M'.
                    Brivelin.CyCore.Measurement.BMeasureLine measureLine = cloneObj as Brivelin.CyCore.Measurement.BMeasureLine;
                    if (null != measureLine)
                    {
                        BaseObject refParent = measureLine.Parent as BaseObject;
                        BaseObject cloneParent;
                        if (null != refParent && cloneMap.TryGetValue(refParent, out cloneParent))
                        {
                            Brivelin.CyCore.Measurement.BMeasure measure = cloneParent as Brivelin.CyCore.Measurement.BMeasure;
                            if (null != measure)
                            {
                                measureLine.SetParent(measure);
                                measure.Lines.Add(measureLine);
                            }
                        }
                    }
                    else
                    {
                        // Measure texts get the same remap as section texts: the parent is
                        // replaced only when the map holds a clone for it.
                        Brivelin.CyCore.Measurement.BMeasureText measureText = cloneObj as Brivelin.CyCore.Measurement.BMeasureText;
                        if (null != measureText)
                        {
                            BaseObject refParent = measureText.Parent;
                            BaseObject cloneParent;
                            if (null != refParent && cloneMap.TryGetValue(refParent, out cloneParent))
                            {
                                measureText.Parent = cloneParent;
                            }
                        }
                    }
                }
            }
        }

        #endregion METHODS
    }
}
