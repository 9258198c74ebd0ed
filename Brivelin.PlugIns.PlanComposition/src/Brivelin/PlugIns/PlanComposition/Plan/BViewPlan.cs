/*
 * Represents a plan-sheet view object. Its ViewPlanProperties and ViewPlanSheetProperties entries
 * in objectProps supply the view name, the scale and the sheet size, and these feed the sheet
 * width and height in model units and the sheet border drawn in plan view managers. When plan
 * properties are applied, the window title and the view manager scale are brought into line with
 * them, and plan children rebuild their scale-dependent geometry if the scale changed. After
 * deserialization the object finds its view manager by guid, rewires callbacks and recreates its
 * view, so that manager must already have been deserialized. Serialization requires the view to
 * carry a plan view map and a plan view manager.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using PlanView;

// ***************************************************************************

namespace Brivelin.PlugIns.PlanComposition.Plan
{
    [Serializable()]
    public class BViewPlan : BView2D
    {
        #region CONSTRUCTION

        /// <summary>
        /// Takes from the shared property list only the entries registered for BViewPlan with the
        /// Normal subtype, and stores clones so this view never edits the list's own instances.
        /// </summary>
        public BViewPlan(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList)
            : base(view, doc, name, workingPlane)
        {
            Type baseObjectType = typeof(BViewPlan);

            // Initialize the custom object properties
            BaseProperties dlgData;

            foreach (object item in propsList)
            {
                dlgData = item as BaseProperties;
                if (null != dlgData && dlgData.BaseObjectType == baseObjectType
                        && (int)BViewPlanSubTypes.Normal == dlgData.BaseObjectSubType)
                {
                    this.objectProps.Add((BaseProperties)dlgData.Clone());
                }
            }
        }

        public BViewPlan(BViewPlan source)
            : base(source)
        {
        }

        // Deserialization
        protected BViewPlan(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion CONSTRUCTION
        #region PROPERTIES

        // ViewPlanProperties
        public ViewPlanProperties ViewProps
        {
            // Returns the first ViewPlanProperties entry, or null when objectProps holds none;
            // ViewName, Scale and PlanWidth/PlanHeight all read through it.
            get { return this.objectProps.GetTypedObject(typeof(ViewPlanProperties)) as ViewPlanProperties; }
        }

        // ViewPlanSheetProperties
        public virtual ViewPlanSheetProperties ViewSheetProps
        {
            get { return this.objectProps.GetTypedObject(typeof(ViewPlanSheetProperties)) as ViewPlanSheetProperties; }
        }

        // View name
        public override string ViewName
        {
            get
            {
                // With no plan properties the name reads as an empty string rather than null.
                ViewPlanProperties props = this.ViewProps;
                if (null != props)
                {
                    return props.ObjectName;
                }
                return "";
            }
            set
            {
                // A null name or missing plan properties leaves the stored name unchanged, without
                // an error.
                if (null != value)
                {
                    ViewPlanProperties props = this.ViewProps;
                    if (null != props)
                    {
                        props.ObjectName = value;
                    }
                }
            }
        }

        // Scale
        public override double Scale
        {
            get
            {
                // Unlike ViewName, a missing ViewPlanProperties is an error here, in both the
                // getter and the setter.
                ViewPlanProperties props = this.ViewProps;
                if (null != props)
                {
                    return props.Scale;
                }
                throw new BaseNullReferenceException("No View2DProperties-object found!");
            }
            set
            {
                ViewPlanProperties props = this.ViewProps;
                if (null != props)
                {
                    props.Scale = value;
                    return;
                }

                throw new BaseNullReferenceException("No View2DProperties-object found!");
            }
        }

        // Dimensions
        public double PlanWidth
        {
            // Sheet width in model units; for example, a sheet width of 420 at scale 50 gives
            // 21000. Returns 0 without sheet properties, but still throws through Scale if the
            // plan properties are missing.
            get
            {
                double dWidth = 0.0;
                ViewPlanSheetProperties props = this.ViewSheetProps;
                if (null != props)
                {
                    dWidth = (double)(props.SheetSize.Width) * this.Scale;
                }
                return dWidth;
            }
        }
        /// <summary>
        /// Same rule as PlanWidth, applied to the sheet height.
        /// </summary>
        public double PlanHeight
        {
            get
            {
                double dHeight = 0.0;
                ViewPlanSheetProperties props = this.ViewSheetProps;
                if (null != props)
                {
                    dHeight = (double)(props.SheetSize.Height) * this.Scale;
                }
                return dHeight;
            }
        }

        #endregion PROPERTIES
        #region METHODS

        /// <summary>
        /// For each plan child, removes its child view from the document without an undo record,
        /// then calls Remove on the child, then drops the child from this object's list.
        /// </summary>
        internal virtual void RemovePlanChilds()
        {
            try
            {
                // Walks backwards because RemoveBaseObject shrinks the list; counting upward would
                // skip the entry that slides into the freed index.
                for (int i = this.BaseObjectList.Count - 1; i >= 0; i--)
                {
                    BPlanChild planChild = this.baseObjectList[i] as BPlanChild;
                    if (null != planChild)
                    {
                        BViewPlanChild planChildView = planChild.ViewChild;
                        if (planChildView != null)
                        {
                            planChild.Document.Remove(planChildView, Document.UndoMode.DISABLED);
                        }

                        planChild.Remove();
                        this.RemoveBaseObject(planChild);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so children not yet reached stay in the list; the
                // error is only logged.
                Logging.Log(this, "RemovePlanChilds", ex, LoggingType.Error);
            }
        }

        // Palen?
        public override bool IsPale(IViewMap viewMap)
        {
            // Returns false only when the map is a ViewMapPlan whose active foil is this very
            // object; a null map, any other map type, or another active foil all make it pale.
            if (null == viewMap)
            {
                return true;
            }

            if (!(viewMap is ViewMapPlan))
            {
                return true;
            }

            if (false == Object.ReferenceEquals(this, viewMap.ActiveFoil))
            {
                return true;
            }
            return false;
        }

        // CloneUndo
        public override object CloneUndo()
        {
            // Undo copies keep the copied identity (no new guid, unlike Clone) but lose the
            // visibility settings for categories and foils. Only the first entry of each type is
            // removed.
            BViewPlan clone = new BViewPlan(this);

            // Remove props fot visibility of foils
            ViewVisibleCategories cats = clone.Properties.GetTypedObject(typeof(ViewVisibleCategories)) as ViewVisibleCategories;
            if (null != cats)
            {
                clone.Properties.Remove(cats);
            }

            ViewVisibleFoils foils = clone.Properties.GetTypedObject(typeof(ViewVisibleFoils)) as ViewVisibleFoils;
            if (null != foils)
            {
                clone.Properties.Remove(foils);
            }

            return clone;
        }

        // Clone
        public override object Clone()
        {
            BViewPlan clonedObject = new BViewPlan(this);
            // A fresh guid gives the clone its own identity, apart from the source.
            clonedObject.objectGuid = Guid.NewGuid();

            return clonedObject;
        }

        // Deserialization finished
        public override void OnDeserializationFinished()
        {
            try
            {
                // ViewMan deserialized?
                ViewManPlan viewMan = this.objectDocument.ViewManContainer[this.viewManGuid] as ViewManPlan;
                // The view manager must already be in the document's container under viewManGuid;
                // otherwise the exception is caught below, the error is logged and the view is not
                // recreated.
                if (null == viewMan)
                {
                    throw new SerializationException("No viewmanager deserialized!");
                }

                // Recreate the callbacks...
                viewMan.ViewMapCreator = new ViewManPlan.ViewMapCreationCallback(PlanComposition.CreateViewMapPlan);
                viewMan.FrozenStateChange = new ViewManPlan.FrozenStateChangeCallback(PlanComposition.FrozenStateChanged);

                // Set ViewMan scale if view scale not default scale
                ViewPlanProperties props = this.ViewProps;
                if (null != props)
                {
                    // The scale flows from the view manager into the properties, so the manager's
                    // value wins after loading.
                    props.Scale = viewMan.Scale;
                }

                // Recreate the view-object associated with this base view object.
                this.view = Brivelin.CyCore.Application.MDIParent.RecreateView(this.Document, viewMan, this.viewGuid, this.formProps, this.activeFoilGuid, this);

                // ReCreate view form
                Icon icon = ResourceHelper.LoadIcon("symPlanSmall", 16, 16);
                // The window title takes the form document name, separator, view name; this is the
                // same pattern OnAppliedData uses.
                Form viewForm = this.view.ViewMap.ViewForm;
                if (null != viewForm)
                {
                    if (null != icon)
                    {
                        viewForm.Icon = icon;
                    }
                    if (null != props)
                    {
                        viewForm.Text = this.Document.DocumentName
                                + Document.docNameViewNameSeperator + props.ObjectName;
                    }
                }

                // A view whose form was saved as not visible gets its view manager frozen again.
                if (!this.formProps.Visible)
                {
                    viewMan.Freeze();
                }
            }
            catch (Exception excp)
            {
                Logging.Log(this, "OnDeserializationFinished", excp, LoggingType.Error);
            }
        }

        // Properties
        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            // A null argument yields null, and no pages are added.
            if (null == args)
            {
                return null;
            }
            args.PageDialog.Text = ResourceHelper.GetString("strBViewPlanTitle");

            // Pages come from AddDialogPages; chained handling is set only after they are added.
            IList pages = this.AddDialogPages(args);

            // Init dialog behavior
            args.PageDialog.DataEventHandling = PageEventHandlingType.Chained;
            args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Chained;

            return pages;
        }

        // Objects data applied
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // Base handling runs first; the code below then decides whether the plan properties
            // were part of the applied data.
            base.OnAppliedData(eventArgs);
            bool viewPropsAffected = false;

            // Which objects are affected?
            if (null == eventArgs)
            {
                // Null arguments are treated as if the plan properties changed. When Data is set,
                // DataObjects is never inspected.
                viewPropsAffected = true;
            }
            else if (null != eventArgs.Data)
            {
                if (eventArgs.Data is ViewPlanProperties)
                {
                    viewPropsAffected = true;
                }
            }
            else if (null != eventArgs.DataObjects)
            {
                foreach (object item in eventArgs.DataObjects)
                {
                    if (item is ViewPlanProperties)
                    {
                        viewPropsAffected = true;
                    }
                }
            }

            // Do the work...
            ViewPlanProperties viewProps = this.ViewProps;

            // Update dependent objects
            bool childs3Z = false;
            // Assumes ViewProps is present whenever plan properties are judged affected; its name
            // and scale are read without a null check.
            if (true == viewPropsAffected)
            {
                // Update view name to reflect doc name...
                Form viewForm = this.view.ViewMap.ViewForm;
                if (null != viewForm)
                {
                    viewForm.Text = this.Document.DocumentName
                        + Document.docNameViewNameSeperator + viewProps.ObjectName;

                }

                // Update view scale to reflect base object scale..
                ViewMan2D viewMan2D = this.view.ViewMap.ViewMan as ViewMan2D;
                if (null != viewMan2D)
                {
                    // Child geometry is rebuilt only on a real scale change; for example,
                    // properties at 100 against a manager at 50 set the manager to 100 and update
                    // the children, while equal values skip both steps.
                    if (viewMan2D.Scale != viewProps.Scale)
                    {
                        viewMan2D.Scale = viewProps.Scale;
                        childs3Z = true;
                    }
                }

                // Scale has changed...?
                if (childs3Z)
                {
                    // Passing each child's current endpoints back with the flag true keeps
                    // positions and lets the child recreate the 2D representations that depend on
                    // scale.
                    foreach (BaseObject obj in this.BaseObjectList)
                    {
                        BPlanChild planChild = obj as BPlanChild;
                        if (null != planChild)
                        {
                            // Have to update 3Z-dependent 2Rep's...
                            planChild.SetEndpoints(planChild.StartPoint, planChild.EndPoint, true);
                        }
                    }
                }
            }
        }

        // Tooltip
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            // Plan views provide no tooltip.
            return null;
        }

        // Insert 2D representation for paper size
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            base.Insert2DRep(viewMan);
            ViewManPlan planViewMan = viewMan as ViewManPlan;
            // The sheet border is drawn only into plan view managers, and only when sheet
            // properties exist.
            if (null == planViewMan)
            {
                return;
            }

            ViewPlanSheetProperties moProps = this.ViewSheetProps;
            if (null == moProps)
            {
                return;
            }

            // Wee need this object for transformation WC to SC!
            planViewMan.RemoveBaseObject(this, false); // Control shows this object...?

            // Show sheet?
            if (false == moProps.ShowSheet)
            {
                // Once sheet properties exist, this object is removed from the manager before the
                // ShowSheet check, so the removal also happens when no border is drawn.
                return;
            }

            // Paper size dependent lines
            System.Drawing.SizeF size = moProps.SheetSize;
            LineProperties lineProps = moProps.LineProps ?? LineProperties.Default;

            // Border lines are imaginary and cannot be snapped to, so they frame the sheet without
            // acting as drawing geometry.
            V2DObjectBehaviorFlags behaviorFlags = V2DObjectBehaviorFlags.IMAGINARY | V2DObjectBehaviorFlags.NON_SNAPPABLE;
            Vector3 ptSheet = new Vector3(0.0, 0.0, 0.0);
            // Corners scale the sheet size by the manager's scale, not by the Scale property. For
            // example, 297 by 210 at scale 100 gives a rectangle from (0,0) to (29700,21000),
            // closed by four segments.
            Vector3 p1 = new Vector3(size.Width * viewMan.Scale, 0.0, 0.0);
            Vector3 p2 = new Vector3(size.Width * viewMan.Scale, size.Height * viewMan.Scale, 0.0);
            Vector3 p3 = new Vector3(0.0, size.Height * viewMan.Scale, 0.0);

            planViewMan.InsertLineSegment(this, ptSheet, p1, lineProps, behaviorFlags);
            planViewMan.InsertLineSegment(this, p1, p2, lineProps, behaviorFlags);
            planViewMan.InsertLineSegment(this, p2, p3, lineProps, behaviorFlags);
            planViewMan.InsertLineSegment(this, p3, ptSheet, lineProps, behaviorFlags);
        }

        // OnCustomViewCreation...
        public override void OnCustomViewCreation(IView newView)
        {
            // This is a plan-view: create the intial object 2D rep in it.
            base.OnCustomViewCreation(newView);
            // The sheet border is added only when the new view has a map backed by a ViewManPlan.
            if (this.view.ViewMap != null && this.view.ViewMap.ViewMan != null)
            {
                ViewManPlan viewMan = this.view.ViewMap.ViewMan as ViewManPlan;
                if (null != viewMan)
                {
                    this.Insert2DRep(viewMan);
                }
            }
        }

        // ISerializable implementation
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // When the view currently shows a plan child map, clearing ActivePlanChild on the plan
            // view is tried before giving up.
            if (false == (this.view.ViewMap is ViewMapPlan) || false == (this.view.ViewMap.ViewMan is ViewManPlan))
            {
                // HACK...
                PlanChildViewMap pcViewMap = this.view.ViewMap as PlanChildViewMap;
                if (null != pcViewMap && null != pcViewMap.PlanChild)
                {
                    ViewMapPlan planViewMap = pcViewMap.PlanChild.PlanView;
                    if (null != planViewMap && null != planViewMap.ActivePlanChild)
                    {
                        planViewMap.ActivePlanChild = null;
                    }
                }

                // The check is repeated after that clearing; if the view still lacks the plan map
                // and plan view manager, serialization stops with an exception instead of writing
                // data.
                if (false == (this.view.ViewMap is ViewMapPlan) || false == (this.view.ViewMap.ViewMan is ViewManPlan))
                {
                    throw new BaseInvalidOperationException("Unexpected viewman-type encountered!");
                }
            }
            base.GetObjectData(info, context);
        }

        #endregion METHODS
    }
}
