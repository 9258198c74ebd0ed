/*
 * Builds and maintains a plan child that shows a second 2D view, with its own view manager, foil
 * and view map, inside a rectangle of a plan view. Each of the three creating constructors adds
 * the PlanChild2D and ViewAEC property objects first and then calls a CreateViewMap variant. That
 * variant registers a BViewPlanChild foil and the view manager with the document, wires a
 * PlanChildViewMap into viewMapChild and sets up its coordinate transform. SetEndpoints refits the
 * child's viewport to the rectangle and the ratio of child to plan scale. The two viewport cache
 * fields carry the world-coordinate viewport through serialization, and tempProps carries a
 * property snapshot from GetDataFromObject to OnAppliedData.
 */
namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	using System;
	using System.Drawing;
	using System.Runtime.Serialization;
	using Infragistics.Win.UltraWinEditors;
    using Brivelin.CyCore;
    using Brivelin.CyCore.V2D;
    using Brivelin.PrilaZo;
    using Brivelin.CyMath;
	using Brivelin.CyMath.Geo2D;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
	using Brivelin.PlugIns.PlanComposition.Plan;
	using PlanView;
	using ResourceHelper = Brivelin.PlugIns.PlanComposition.ResourceHelper;

    /// <summary>
    /// Definition of child viewmap geometry, displayed in planview-overlay for other 2D-foils
    /// </summary>
    [Serializable]
    public class BPlanChild2D : BPlanChild, IViewFoilProvider
    {
		/// <summary>
		/// World-coordinate minimum corner of the child's viewport; written by CreateViewMap and
		/// SetEndpoints, saved as "ViewPortMin" and used to rebuild the view map after
		/// deserialization.
		/// </summary>
		private	Vector3		viewPortMinCache = null;
		/// <summary>
		/// World-coordinate maximum corner, the counterpart of viewPortMinCache, saved as
		/// "ViewPortMax".
		/// </summary>
		private	Vector3		viewPortMaxCache = null;
        /// <summary>
        /// Copy of the properties taken in GetDataFromObject, so OnAppliedData can compare the
        /// FixedScale value from before the dialog with the applied one.
        /// </summary>
        private PlanChild2DProperties tempProps = null;

        /// <summary>
        /// Creates a child with no reference view map, so CreateViewMap falls back to a default top
        /// view.
        /// </summary>
        public BPlanChild2D(Document doc, Vector3 p1, Vector3 p2, ViewMapPlan viewMapPlan)
            : this(doc, p1, p2, null, viewMapPlan)
        {
        }

        /// <summary>
        /// Creates a child between p1 and p2, optionally showing a clone of refViewMap's view
        /// manager, foil name, properties and viewport.
        /// </summary>
        public BPlanChild2D(Document doc, Vector3 p1, Vector3 p2, IViewMap refViewMap, ViewMapPlan viewMapPlan)
            : base(doc, p1, p2, viewMapPlan)
        {
			// Only a 2D view map can be mirrored into the child; a null reference is allowed and
			// selects the default setup.
			if (null != refViewMap && false == refViewMap is ViewMap2D)
				throw new BaseInvalidOperationException("The originating Viewmap of a 2D-Plan-Child has to be a ViewMap2D or derived thereof!");

			// The properties need a back reference to this child, and FixedScale reads them from
			// objectProps during CreateViewMap, so they are added before it.
			PlanChild2DProperties planChildProps = new PlanChild2DProperties();
			planChildProps.PlanChild = this;
			objectProps.Add(planChildProps);

			// Without a reference foil the child keeps whatever name the base constructor gave it.
			if (null != refViewMap && null != refViewMap.ViewFoil)
				ChildName = refViewMap.ViewFoil.ViewName;

			// The view properties are copied from the reference foil when it has them; otherwise
			// the stored dialog defaults are read.
			ViewAECProperties viewProps = new ViewAECProperties(typeof(BPlanChild2D));
            ViewAECProperties foundViewProps = null;
            if (null != refViewMap && null != refViewMap.ViewFoil
                && null != (foundViewProps = ((ViewMapGeo)refViewMap).ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties))
            {
                viewProps.CopyValuesFrom(foundViewProps);
            }
            else
            {
				viewProps.ReadDefaults(new CyDialogDefaultsEventArgs(viewProps));
            }
            objectProps.Add(viewProps);

			// Runs last, because CreateViewMap looks up the ViewAEC properties added above and,
			// through FixedScale, the PlanChild2D properties.
			CreateViewMap(refViewMap as ViewMap2D);
		}
        /// <summary>
        /// Creates a child around an existing view manager with an explicit world-coordinate
        /// viewport and preferred active foil, using default view properties.
        /// </summary>
        public BPlanChild2D(Document doc, ViewMan2D childViewMan, ViewMapPlan viewMapPlan, Vector3 p1, Vector3 p2, Vector3 viewPortMin, Vector3 viewPortMax, BFoil activeFoil)
            : base(doc, p1, p2, viewMapPlan)
        {
            PlanChild2DProperties planChildProps = new PlanChild2DProperties();
            planChildProps.PlanChild = this;
            objectProps.Add(planChildProps);
            ViewAECProperties viewProps = new ViewAECProperties(typeof(BPlanChild2D));
            viewProps.ReadDefaults(new CyDialogDefaultsEventArgs(viewProps));
            objectProps.Add(viewProps);

			// The second CreateViewMap finishes with SetEndpoints, so the given viewport is
			// refitted to the child's rectangle and scale.
			CreateViewMap(childViewMan, viewPortMin, viewPortMax, activeFoil);
        }

        /// <summary>
        /// Copy constructor used by Clone and CloneUndo; besides the base state only the viewport
        /// caches are taken over.
        /// </summary>
        public BPlanChild2D(BPlanChild2D source)
            : base(source)
        {
			viewPortMinCache = source.viewPortMinCache;
			viewPortMaxCache = source.viewPortMaxCache;
		}

        // Serialization/copying
        protected BPlanChild2D(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
			// Reads the keys written by GetObjectData; CreateViewMapFromSerialized later rebuilds
			// the view map from these two values.
			viewPortMinCache = (Vector3) info.GetValue("ViewPortMin", typeof(Vector3));
			viewPortMaxCache = (Vector3)info.GetValue("ViewPortMax", typeof(Vector3));
		}

		//---------------------------------------------------------------------------------------------------

		/// <summary>
		/// Is BPlanChild2D mutable by the given modifications? No, it's not. It has been intended to be a
		/// infinitely thin plane, especially not mutable by flips or rotations in that plane.
		/// </summary>
		/// <param name="modifications">Operations to check for mutability.</param>
		/// <returns>Is it ...</returns>
		public override bool IsMutableBy(Modifications modifications) { return false; }

        //------------------------------------------------

        /// <summary>
        /// Rotate
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            // Theoretically no need for rotation in BPlanChild2Ds, keep the empty body for now
        }
        /// <summary>
        /// Mirror
        /// </summary>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            // Theoretically no need for mirroring in BPlanChild2Ds, keep the empty body for now
        }
        /// <summary>
        /// Mirror
        /// </summary>
        public override void Mirror(Plane plane, bool createUndoEntry)
        {
			// Theoretically no need for mirroring in BPlanChild2Ds, keep the empty body for now
		}
        /// <summary>
        /// Transform
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
			// Theoretically no need for transformal operations in BPlanChild2Ds, keep the empty body for now
		}

		/// <summary>
		/// Insert2DRep
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
        {
            // The BPlanChild2D-object may only be in ViewManPlan
            var viewManPlan = viewMan as ViewManPlan;
            // In any view manager other than a plan view manager the child has no 2D
            // representation and nothing is inserted.
            if (null == viewManPlan)
                return;

            // BPlanChilds expected to be contained in BViewPlans, only!
            if (!(Foil is BViewPlan))
                throw new BaseInvalidOperationException("Plan-Childs are expected to be contained in BViewPlan-Foils!");

            // Create and add V2D-PlanChild to ViewMan
            var line2 = new Line2(new Vector2(viewManPlan.WCtoViewManC(StartPoint)), new Vector2(viewManPlan.WCtoViewManC(EndPoint)));
            // The line from StartPoint to EndPoint, converted to view-manager coordinates, becomes
            // a selectable, draggable and movable V2D object drawn with the plan child's line
            // properties.
            v2dPlanChild = new V2DPlanChild(line2, PlanChildProps.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Dragable | V2DObjectBehaviorFlags.Movable);
            viewManPlan.InsertV2DObject(this, v2dPlanChild);
        }

        /// <summary>
        /// Insert3DRep
        /// </summary>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        //------------------------------------------------

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            BPlanChild2D dup = new BPlanChild2D(this);
            // A clone gets a fresh GUID so it is a separate object in the document, while
            // CloneUndo below keeps the GUID so the undo copy still matches this instance.
            dup.objectGuid = Guid.NewGuid();

            return dup;
        }
        /// <summary>
        /// CloneUndo
        /// </summary>
        public override object CloneUndo()
        {
            return new BPlanChild2D(this);
        }

        /// <summary>
        /// GetTypeName
        /// </summary>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            // The three known name cases come from this plug-in's resources; any other case falls
            // through to the base implementation.
            switch (nameCase)
            {
                case TypeNameCase.Singular:
                    return ResourceHelper.GetString("strPlanChild2DSingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strPlanChild2DPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strPlanChild2DGenitive");
            }
            return base.GetTypeName(nameCase);
        }

        /// <summary>
        /// GetDataFromObject
        /// </summary>
        public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
        {
            // The base list holds the property objects shown in the dialog; the PlanChild2D entry
            // is filled from the live view manager so the dialog shows current values.
            System.Collections.IList returnList = base.GetDataFromObject(deepCopyDataObjects);

            var propsList = returnList as Brivelin.CyCore.Collections.BasePropertiesCollList;
            if (null != propsList)
            {
                var props = propsList.GetTypedObject(typeof(PlanChild2DProperties)) as PlanChild2DProperties;
                if (null != props)
                {
                    // Without a view map the properties keep their stored values.
                    if (null != viewMapChild)
                    {
                        var viewMan2D = viewMapChild.ViewMan as ViewMan2D;
                        if (null != viewMan2D)
                        {
                            props.Scale = viewMan2D.Scale;
							props.SectionView = viewMan2D is ViewManSection;

							var rf = viewMan2D.RepresentationFlags;
							// A representation flag counts as set only when all of its bits are
							// present in the current flags.
							props.Exact3DObjects =				(ViewMan2D.Representation2D.R2D_Exact3DObjects == (rf & ViewMan2D.Representation2D.R2D_Exact3DObjects));
							props.Contour3DObjects = (ViewMan2D.Representation2D.R2D_Contour3DObjects == (rf & ViewMan2D.Representation2D.R2D_Contour3DObjects));
							props.SectionHiddenLine = (ViewMan2D.Representation2D.R2D_SectionHiddenLine == (rf & ViewMan2D.Representation2D.R2D_SectionHiddenLine));
						}
					}

                    // Snapshot taken after the live values are copied in; OnAppliedData compares
                    // against it.
                    tempProps = new PlanChild2DProperties(props);
                }
            }
            return returnList;
        }

        /// <summary>
        /// OnAppliedData
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // The base class applies the dialog data first, so PlanChild2DProps already holds the
            // new values below.
            base.OnAppliedData(eventArgs);

            var props = PlanChild2DProps;
            if (null != props && null != viewMapChild)
            {
                bool scaleChanged = false;
                var viewMan2D = viewMapChild.ViewMan as ViewMan2D;
                if (null != viewMan2D)
                {
                    // The scale is written only when it differs, and a change triggers a viewport
                    // refit at the end.
                    if (viewMan2D.Scale != props.Scale)
                    {
                        scaleChanged = true;
                        viewMan2D.Scale = props.Scale;
                    }
                    // Each representation flag is set or cleared separately, so bits not
                    // controlled by the dialog stay as they were.
                    ViewMan2D.Representation2D flags = viewMan2D.RepresentationFlags;
                    if (props.Exact3DObjects)
                        flags |= ViewMan2D.Representation2D.R2D_Exact3DObjects;
                    else
                        flags &= ~ViewMan2D.Representation2D.R2D_Exact3DObjects;
                    if (props.Contour3DObjects)
                        flags |= ViewMan2D.Representation2D.R2D_Contour3DObjects;
                    else
                        flags &= ~ViewMan2D.Representation2D.R2D_Contour3DObjects;
                    if (props.SectionHiddenLine)
                        flags |= ViewMan2D.Representation2D.R2D_SectionHiddenLine;
                    else
                        flags &= ~ViewMan2D.Representation2D.R2D_SectionHiddenLine;
                    viewMan2D.RepresentationFlags = flags;
                }

                // Switching FixedScale from off to on also needs a refit, e.g. snapshot false and
                // applied true sets scaleChanged; switching it off does not.
                if (null != tempProps && !tempProps.FixedScale && props.FixedScale != tempProps.FixedScale)
                    scaleChanged = true;

                // SetEndpoints with unchanged points recomputes the viewport for the new scale
                // without an undo entry.
                if (scaleChanged)
                    SetEndpoints(StartPoint, EndPoint, false);
            }
        }

        /// <summary>
        /// FinalizeUpdate
        /// </summary>
        public override void FinalizeUpdate(bool initializeResult)
        {
            base.FinalizeUpdate(initializeResult);
            // After an update this child becomes the plan view map's active plan child.
            viewMapPlan.ActivePlanChild = this;
        }
        //------------------------------------------------
        
        /// <summary>
        /// GetObjectData (Serializable)
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

			// The viewport is read from the live view map into the caches before they are written;
			// without a view map the cached values are stored as they are.
			PlanChildViewMap viewMap2D = viewMapChild as PlanChildViewMap;
			if (null != viewMap2D)
				viewMap2D.GetViewPort(viewPortMinCache, viewPortMaxCache);

			info.AddValue("ViewPortMin", viewPortMinCache, typeof(Vector3));
			info.AddValue("ViewPortMax", viewPortMaxCache, typeof(Vector3));
		}
		
        /// <summary>
        /// Gives the child's view foil to callers through IViewFoilProvider.
        /// </summary>
        public BView GetViewFoil()
        {
            return ViewChild;
        }

		//------------------------------------------------
		//------------------------------------------------
		//------------------------------------------------
		//------------------------------------------------

		/// <summary>
		/// OnDeserializationFinished
		/// </summary>
		public override void OnDeserializationFinished()
		{
			// The base class must finish first, since the foil and view-manager GUIDs used below
			// come from it.
			base.OnDeserializationFinished();

			// Setup PlanChild properties
			ViewAECProperties viewProps = objectProps.GetTypedObject( typeof(ViewAECProperties) ) as ViewAECProperties;
			// When the stream carried no view properties, defaults are created so the foil setup
			// below finds them.
			if (null == viewProps)
			{
				viewProps = new ViewAECProperties(typeof(BPlanChild2D));
				viewProps.ReadDefaults(new CyDialogDefaultsEventArgs(viewProps));
				objectProps.Add(viewProps);
			}

			// Rebuilds the view map from the stored GUIDs and the deserialized viewport caches.
			CreateViewMapFromSerialized();

			// Links the properties back to this instance, as each creating constructor does.
			PlanChild2DProps.PlanChild = this;
		}
		//---------------------------------------------------------------------------------------------------
		//---------------------------------------------------------------------------------------------------
		//---------------------------------------------------------------------------------------------------

		/// <summary>
		/// PlanChild2DProps
		/// </summary>
		public PlanChild2DProperties PlanChild2DProps
		{
			get { return objectProps.GetTypedObject(typeof(PlanChild2DProperties)) as PlanChild2DProperties; }
		}
		/// <summary>
		/// FixedScale
		/// </summary>
		public bool FixedScale
		{
			// With no PlanChild2D properties the child is treated as having a fixed scale.
			get
			{
				PlanChild2DProperties props = PlanChild2DProps;
				if (null == props)
					return true;
				return props.FixedScale;
			}
		}

        //------------------------------------------------

		/// <summary>
		/// SetEndpoints
		/// </summary>
		internal override void SetEndpoints(Vector3 p1, Vector3 p2, bool addUndoElement)
		{
			// Both points are required; a null point throws before anything is changed.
			if (null == p1)
				throw new BaseArgumentNullException("p1");

			if (null == p2)
				throw new BaseArgumentNullException("p2");

            // The points are normalised to a lower-left and upper-right corner with z set to 0,
            // e.g. (4,0) and (0,2) give (0,0) and (4,2).
            Vector3 v1 = new Vector3(Math.Min(p1.x, p2.x), Math.Min(p1.y, p2.y), 0.0);
            Vector3 v2 = new Vector3(Math.Max(p1.x, p2.x), Math.Max(p1.y, p2.y), 0.0);

            // The undo entry is recorded before any state changes, so undo restores the previous
            // endpoints.
            if (addUndoElement)
				Document.DocUndoManager.AddElement(this);

			// Without a fixed scale only the dialog points are updated and the viewport is left as
			// it is.
			if (false == FixedScale)
			{
				// Set planChild props p1 and p2, to show them in dialog correctly
				PlanChildProps.StartPoint = v1;
				PlanChildProps.EndPoint = v2;
				return;
			}

			PlanChildViewMap viewMap2D = viewMapChild as PlanChildViewMap;
			if (null == viewMap2D || null == viewMapPlan)
				return;

			// The child's corners in plan device coordinates give the screen rectangle; min and
			// absolute values keep its size positive even when the device Y axis is flipped.
			Point s1 = viewMapPlan.WCtoDC(v1);
			Point s2 = viewMapPlan.WCtoDC(v2);
			Point sTl = new Point(Util.Min(s1.X, s2.X), Util.Min(s1.Y, s2.Y));
			Size size = new Size(Math.Abs(s2.X - s1.X), Math.Abs(s2.Y - s1.Y));
			Rectangle screenRect = new Rectangle(sTl, size);

			Vector2 viewP1, viewP2;
			viewMap2D.ViewPortViewManC(out viewP1, out viewP2);
			// The centre of the current viewport in view-manager coordinates is kept, so a refit
			// resizes around it.
			Vector2 viewCenter = new Vector2(Util.Min(viewP1.x, viewP2.x), Util.Min(viewP1.y, viewP2.y));
			double viewWidth = Util.Abs(viewP2.x - viewP1.x);
			double viewHeight = Util.Abs(viewP2.y - viewP1.y);
			viewCenter.x += viewWidth * 0.5;
			viewCenter.y += viewHeight * 0.5;

			// The new viewport size is the child's world size scaled by child scale over plan
			// scale, e.g. width 4 with child scale 50 and plan scale 100 gives width 2.
			viewWidth = Util.Abs(p2.x - p1.x);
			viewHeight = Util.Abs(p2.y - p1.y);
			double scaleChild = viewMap2D.ViewMan2D.Scale;
			double scalePlan = viewMapPlan.ViewMan2D.Scale;
			viewWidth = viewWidth * scaleChild / scalePlan;
			viewHeight = viewHeight * scaleChild / scalePlan;
			// With centre (10,10), width 2 and height 1 the new corners are (9,9.5) and (11,10.5).
			viewP1.x = viewCenter.x - viewWidth * 0.5;
			viewP1.y = viewCenter.y - viewHeight * 0.5;
			viewP2.x = viewCenter.x + viewWidth * 0.5;
			viewP2.y = viewCenter.y + viewHeight * 0.5;

			viewPortMinCache = new Vector3(viewP1);
			viewPortMaxCache = new Vector3(viewP2);

			// The transform is built while the caches still hold view-manager coordinates, before
			// they are converted to world coordinates below.
			ViewMap2D.CoordTrans coordTransNew = new ViewMap2D.CoordTrans(screenRect, new Vector3(viewPortMinCache), new Vector3(viewPortMaxCache));

			// BViewMap::SetViewPort expects the viewPort to be defined in World-Coordinates
			viewPortMinCache = viewMap2D.ViewMan2D.ViewManCtoWC(viewPortMinCache);
			viewPortMaxCache = viewMap2D.ViewMan2D.ViewManCtoWC(viewPortMaxCache);

			// The viewport must be set in world coordinates and the transform installed before the
			// redraw at the end.
			viewMap2D.SetViewPort(viewPortMinCache, viewPortMaxCache);
			viewMap2D.InitViewMap(coordTransNew);

			// Set planChild props p1 and p2, to show them in dialog correctly
			PlanChildProps.StartPoint = v1;
			// The points are stored after the view map is refitted, and only the dirty update
			// below redraws the child.
			PlanChildProps.EndPoint = v2;

			viewMap2D.UpdateView(ViewUpdateReason.Dirty, viewMap2D);
		}

		//---------------------------------------------------------------------------------------------------
		//---------------------------------------------------------------------------------------------------
		//---------------------------------------------------------------------------------------------------

		/// <summary>
		/// CreateViewMap
		/// </summary>
		private void CreateViewMap(ViewMap2D refViewMap)
		{
			// Sets up the child view map either from a reference view map or, without one, from a
			// new top view with a default viewport.
			ViewMan2D refViewMan = null;
			BView refViewFoil = null;
			Vector2 viewP1 = null, viewP2 = null;
			if (null != refViewMap)
			{
				// The child works on its own clone of the reference view manager rather than
				// sharing the reference's instance.
				refViewMan = refViewMap.ViewMan.Clone() as ViewMan2D;
				if (null == refViewMan)
					throw new BaseInvalidOperationException("Failed to clone reference viewmanager!");

				refViewFoil = refViewMap.ViewFoil;

				refViewMap.ViewPortViewManC(out viewP1, out viewP2);

				// The reference viewport is read in view-manager coordinates and cached in world
				// coordinates.
				viewPortMinCache = refViewMan.ViewManCtoWC(new Vector3(viewP1));
				viewPortMaxCache = refViewMan.ViewManCtoWC(new Vector3(viewP2));
			}
			else
			{
				// The default view leaves out ceiling objects and starts with a fixed square
				// viewport.
				refViewMan = new ViewManTopView(Document);
				refViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseCeiling));
				viewPortMinCache = new Vector3(-1.0, -1.0, 0.0);
				viewPortMaxCache = new Vector3(7.0, 7.0, 0.0);
			}

			// Create viewfoil
			string foilName = ResourceHelper.GetString("strPlanChild") + " " + objectGuid.ToString();
			// The foil name combines a resource text with the object GUID, so each child's foil
			// gets its own name.
			var viewFoil2 = new BViewPlanChild(viewMapPlan.View, Document, foilName, new WorkingPlane(foilName), refViewFoil);
			viewFoil2.OwnerPlanChild = this;

			ViewAECProperties viewProps = base.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
			if (null != viewProps)
			{
				// The data index is saved before Add and restored after it, so adding the
				// properties to the foil cannot leave it changed.
				int idx = viewProps.DataIndex;
				viewFoil2.Properties.Add(viewProps);
				viewProps.DataIndex = idx;
			}
			// Both foil and view manager are registered with the document;
			// CreateViewMapFromSerialized looks them up again by GUID.
			Document.AddFoil(viewFoil2, true);
			Document.AddViewMan(refViewMan);

			Rectangle childRectangle = ChildRect;
			var viewMap = new PlanChildViewMap(viewMapPlan.View, refViewMan, this, childRectangle);
			viewMap.ViewFoil = viewFoil2;
			// viewMapChild is set before InsertAllObjects and before SetEndpoints, which needs it
			// to refit the viewport.
			viewMapChild = viewMap;

			refViewMan.InsertAllObjects();

			// ViewMap Foil Properties
			if (null != refViewMap)
			{
				// A 2D view foil of the reference is replaced by the child's own foil; any other
				// active foil is kept.
				if (refViewMap.ActiveFoil is BView2D)
					viewMap.ActiveFoil = viewFoil2;
				else
					viewMap.ActiveFoil = refViewMap.ActiveFoil;
			}
			else
			{
				// Without a reference the current story's foil is used, then the application's
				// active foil as a last fallback.
				BEnvironment env = AECManager.GetEnvironment(Document);
				if (null != env && null != env.CurrentBuilding && null != env.CurrentBuilding.CurrentStory)
					viewMap.ActiveFoil = env.CurrentBuilding.CurrentStory.CurrentFoil;

				if (null == viewMap.ActiveFoil)
					viewMap.ActiveFoil = Application.ActiveFoil;
			}

			// Setup scale etc.
			ViewMap2D.CoordTrans coordTrans = default(ViewMap2D.CoordTrans);

			// The transform maps the child rectangle onto the viewport in view-manager
			// coordinates, while SetViewPort takes world coordinates.
			Vector3 viewManMin = refViewMan.WCtoViewManC(viewPortMinCache);
			Vector3 viewManMax = refViewMan.WCtoViewManC(viewPortMaxCache);
			coordTrans.Construct(childRectangle, viewManMin, viewManMax);

			viewMap.InitViewMap(coordTrans);
			viewMap.SetViewPort(viewPortMinCache, viewPortMaxCache);

			// On first setup, fit the viewport to the child's position and scale
			if (null == refViewMap && true == FixedScale)
				SetEndpoints(StartPoint, EndPoint, false);
		}
		
		/// <summary>
		/// CreateViewMap
		/// </summary>
		private void CreateViewMap(ViewMan2D childViewMan, Vector3 viewPortMin, Vector3 viewPortMax, BFoil activeFoil)
		{
			// The given view manager is used directly without cloning, and a null manager throws.
			if (null == childViewMan)
				throw new BaseInvalidOperationException("Failed to clone reference viewmanager!");
			
			// Create viewfoil
			string foilName = ResourceHelper.GetString("strPlanChild") + " " + objectGuid.ToString();
			var viewFoil2 = new BViewPlanChild(viewMapPlan.View, Document, foilName, new WorkingPlane(foilName), null);
			viewFoil2.OwnerPlanChild = this;

			ViewAECProperties viewProps = base.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
			if (null != viewProps)
			{
				int idx = viewProps.DataIndex;
				viewFoil2.Properties.Add(viewProps);
				viewProps.DataIndex = idx;
			}
			Document.AddFoil(viewFoil2, true);
			Document.AddViewMan(childViewMan);

			Rectangle childRectangle = ChildRect;
			var viewMap = new PlanChildViewMap(viewMapPlan.View, childViewMan, this, childRectangle);
			viewMap.ViewFoil = viewFoil2;
			viewMapChild = viewMap;

			childViewMan.InsertAllObjects();

			// ViewMap Foil Properties
			if (null != activeFoil && false == activeFoil is BView2D)
				viewMap.ActiveFoil = activeFoil;
			else
				viewMap.ActiveFoil = viewFoil2;

			// Setup scale etc.
			ViewMap2D.CoordTrans coordTrans = default(ViewMap2D.CoordTrans);

			// The given viewport is used only as a starting point; SetEndpoints below refits it
			// and updates the caches.
			Vector3 viewManMin = childViewMan.WCtoViewManC(viewPortMin);
			Vector3 viewManMax = childViewMan.WCtoViewManC(viewPortMax);
			coordTrans.Construct(childRectangle, viewManMin, viewManMax);

			viewMap.InitViewMap(coordTrans);
			viewMap.SetViewPort(viewPortMin, viewPortMax);

			// Fit the viewport to the child's position and scale
			SetEndpoints(StartPoint, EndPoint, false);
		}
		
		/// <summary>
		/// CreateViewMapFromSerialized
		/// </summary>
		private void CreateViewMapFromSerialized()
		{
			// Rebuilds the view map from GUIDs stored by the base class; a missing view manager or
			// foil throws rather than leaving a partial child.
			var viewMan = Document.ViewManContainer[viewManPlanChildGuid] as ViewMan2D;
			if (null == viewMan)
				throw new BaseNullReferenceException("Wrong viewman-type occured during deserialization");

			var viewFoil2 = Document.FindBaseObjectByGuid(viewFoilGuid) as BViewPlanChild;
			if (null == viewFoil2)
				throw new BaseNullReferenceException("ViewFoil-Object for PlanChild not found during deserialization");
			
			viewFoil2.OwnerPlanChild = this;
			// The foil is reattached to the plan's view, and the ViewAEC properties are added to
			// it again as in the creating methods.
			viewFoil2.AssignView(viewMapPlan.View);

			ViewAECProperties viewProps = base.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
			if (null != viewProps)
			{
				int idx = viewProps.DataIndex;
				viewFoil2.Properties.Add(viewProps);
				viewProps.DataIndex = idx;
			}

			Rectangle childRectangle = ChildRect;
			var viewMap = new PlanChildViewMap(viewMapPlan.View, viewMan, this, childRectangle);
			viewMap.ViewFoil = viewFoil2;
			viewMapChild = viewMap;

			viewMan.InsertAllObjects();


			// When the stored active foil is gone, a fallback is chosen and the loss is logged.
			var activeFoil = Document.FindBaseObjectByGuid(activeFoilGuid) as BFoil;
			if (null == activeFoil)
			{
				Logging.Log(this, "Failed to find Foil-Instance matching the activeFoilGuid");

				// Try to keep the ActiveFoil from current BViewPlanChild (current environment story), 
				// unless it's aview graphical element, which should be linkable to plan-childs.
				if (viewMan is ViewManGraphics)
				{
					// For a graphics view manager the child's own foil becomes active instead of a
					// story foil.
					activeFoil = viewFoil2;
				}
				else
				{
					BEnvironment env = AECManager.GetEnvironment(Document);
					if (null != env && null != env.CurrentBuilding && null != env.CurrentBuilding.CurrentStory)
						activeFoil = env.CurrentBuilding.CurrentStory.CurrentFoil;
					
					if (null == activeFoil)
						activeFoil = Application.ActiveFoil;

					// If neither the story nor the application supplies a foil, deserialization of
					// this child fails.
					if (null == activeFoil)
						throw new BaseNullReferenceException("ActiveFoil-Object for PlanChild couldn't be set during deserialization");
				}
			}
			viewMap.ActiveFoil = activeFoil;


			// Setup scale etc.
			ViewMap2D.CoordTrans coordTrans = default(ViewMap2D.CoordTrans);

			// The cached world-coordinate viewport is restored as saved, without the refit that
			// the creating methods run.
			Vector3 viewManMin = viewMan.WCtoViewManC(viewPortMinCache);
			Vector3 viewManMax = viewMan.WCtoViewManC(viewPortMaxCache);
			coordTrans.Construct(childRectangle, viewManMin, viewManMax);

			viewMap.InitViewMap(coordTrans);
			viewMap.SetViewPort(viewPortMinCache, viewPortMaxCache);
		}

    }
}
