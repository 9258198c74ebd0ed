using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

using Brivelin.CyCore.V2D;
using Brivelin.CyCore.UndoRedo;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;

using Brivelin.CyCore.Graphics2D;

using Geo3D = Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore
{
    #region ViewManGraphics

    /// <summary>
    /// View manager for 2D graphics layout purpose.
    /// 
    /// This view manager presents all objects within the original views, but none of the
    /// three-dimensional objects. 2D representations of foils are displayed. A scale for
    /// the coordinate mentioning can be chosen.
    /// </summary>
    [Serializable]
    public class ViewManGraphics : ViewMan2D
    {
        public ViewManGraphics(Document doc, Matrix4 viewTrans)
            : base(doc, viewTrans)
        {
            // The document's foil shell is hidden; when there is none, only the origin and grid
            // types are hidden.
            BFoil sFoil = document.FoilShell;
            if (sFoil != null)
                viewVisibilities.SetFoilInvisible(sFoil);

            viewVisibilities.SetBaseObjectTypeInvisible(typeof(BOrigin));
            viewVisibilities.SetBaseObjectTypeInvisible(typeof(BGridRectangular));
        }// end of ctor
        public ViewManGraphics(ViewManGraphics source)
            : base(source)
        {
        }
        #region serialisation

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        protected ViewManGraphics(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion

        /// <summary>
        /// Gets whether this ViewMan prefers view-specific representations.
        /// 
        /// All possible representations (such as BaseObjects like points, lines
        /// and so on) are held in a list-based structure,  the Document. If this
        /// class returns "true", view-specific representations are used when two
        /// baseObject representations of the same baseObject are inserted (one
        /// normal, the other view-specific).
        /// 
        /// Example: 
        /// A gravitation center and its graphic is to be inserted into the structure.
        /// The center is itself a BaseObject and thus implements the BaseObject interface.
        /// A graphic is needed for representation purpose; gravitation centers are thus
        /// able to pass graphics through. Example, some GravCenter classes implement
        /// interface IGraphicsContainer, which presents this functionality.
        /// 
        /// The graphics representation might be a point or a 3-class (using CoordinateCross3D).
        /// For the representation within an Graphics2D-environment, the 3-class graphics
        /// representation will not be drawn, even when it is in the list. Nevertheless, the
        /// helper graphics can be removed if a view-specific point representation is added
        /// into the graphics.
        /// </summary>
        public override bool PrefersViewSpecific
        {
            get { return true; }
        }// end of prop
        /// <summary>
        /// Creates an exact copy of the object.
        /// </summary>
        /// <returns>A clone (copy) of this instance of ViewManGraphics.</returns>
        public override object Clone()
        {
            ViewManGraphics viewMan = new ViewManGraphics(this);
            // The copy gets a new identity, so two managers never share a Guid after cloning.
            viewMan.viewManGuid = Guid.NewGuid();
            return viewMan;
        }// end of fct
        /// <summary>
        /// Gets whether this baseObject is visible in this view.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <returns></returns>
        public override bool IsObjectVisible(BaseObject baseObject)
        {
            // show up all viewFoils, foilInternals and foilShells
            if (baseObject is BFoil)
            {
                // Among foils, only views, internal foils and shells can be visible; every other
                // foil is hidden without asking the base class.
                if (baseObject is BView || baseObject is BFoilInternal || baseObject is BFoilShell)
                    return base.IsObjectVisible(baseObject);
            }
            else
            {
                // else show only objects within viewFoils, if any
                if (baseObject.Foil is BView || baseObject.Foil is BFoilInternal || baseObject.Foil is BFoilShell)
                    return base.IsObjectVisible(baseObject);
            }// if - else all foils are excluded
            return false;
        }// end of fct
        /// <summary>
        /// Gets all foils, which can be selected.
        /// </summary>
        /// <returns></returns>
        public override BaseObjectCollList GetSelectableFoils()
        {
            // Only shells can be selected in this view. The list is narrowed in place, so this
            // assumes the document returns a list this method may change.
            BaseObjectCollList foils = document.GetSelectableFoils();
            // remove all those foils, that are not base foils
            for (int i = foils.Count - 1; i >= 0; i--)
                if (!(foils[i] is BFoilShell))
                    foils.RemoveAt(i);
            return foils;
        }// end of fct
        /// <summary>
        /// Initializes the ViewManGraphics from a provided view. 
        /// </summary>
        /// <param name="originView">The view whose representations should be included in this ViewMan.</param>
        public virtual void InitializeFromView(IView originView)
        {
            if (originView == null) throw new BaseArgumentNullException("originView");
            // A view without a map is an error, but a map whose manager is not 2D is silently
            // ignored and nothing is copied.
            if (originView.ViewMap == null) throw new BaseNullReferenceException("originView.ViewMap is null");
            // only accept ViewMan of the 2D type
            ViewMan2D viewMan2D = originView.ViewMap.ViewMan as ViewMan2D;
            if (viewMan2D != null) FillFromViewMan2D(viewMan2D);
        } // end of fct
        #region helper functions

        private void FillFromViewMan2D(ViewMan2D viewMan2D)
        {
            if (viewMan2D == null) return;

            // copy basic state information
            this.scale = viewMan2D.Scale;

            // traverse all baseObjects in viewMan and add them as view-specific representations
            foreach (BaseObjectV2DObjectListPair pair in viewMan2D.ObjectV2DDictionary)
            {
                BaseObject bObj = pair.Key;
                // do not copy over FoilShells/"Bodies", this seems to corrupt many things
                if (bObj == null || bObj.Foil is BFoilInternal || bObj.Foil is BFoilShell)
                    continue;
                // A symbol is copied as a whole from its owning object, not rebuilt from its V2D
                // representation, so its drawn parts are not converted one by one.
                if (bObj is BSymbol)
                {
                    // create copy for local use
                    BSymbol bSymbolCopy = new BSymbol(bObj as BSymbol);
                    // set local-type
                    bSymbolCopy.IsViewSpecific = true;
                    // and insert copy into document
                    document.InsertExclusively(bSymbolCopy, (this.Count > 0) ? this[0] : null, Document.UndoMode.None);
                }
                else
                {
                    // get representation
                    V2DObjectList objList = pair.Value;
                    // create target baseObjects
                    BaseObjectCollList tmpList = new BaseObjectCollList();
                    // create baseObjects by converting V2DObj to baseObjects
                    foreach (V2DObject v2dObj in objList)
                    {
                        // skip disabled objects
                        if (!v2dObj.Visible) continue;
                        // skip elements that should be drawn selected-only
                        if (v2dObj.DrawSelectedOnly && !v2dObj.Owner.IsSelected)
                            continue;
                        // else convert to appropriate target BaseObject
                        BaseObject bObjFromV2D = null;
                        if (v2dObj is V2DPoint)
                        {
                            V2DPoint v2dPnt = v2dObj as V2DPoint;
                            Point2DProperties pointProps = new Point2DProperties(typeof(BasePoint), 0, v2dPnt.MarkerProps);
                            bObjFromV2D = new BasePoint(document, true, new Vector3(v2dPnt.Point), pointProps, false);
                        }
                        // A line inside a polygon's contour list reaches the else-chain below, so
                        // it is not also converted as a polygon; only this first test stands apart
                        // from that chain.
                        if (v2dObj is V2DLine)
                        {
                            V2DLine v2dLine = v2dObj as V2DLine;
                            Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, v2dLine.LineProps);
                            bObjFromV2D = new BaseLine(document, true, new Vector3(v2dLine.Line.p1), new Vector3(v2dLine.Line.p2), lineProps, false);
                        }
                        else if (v2dObj is V2DPolygon)
                        {
                            // A failure while converting one polygon is logged and that polygon is
                            // dropped; the loop continues with the next V2D object.
                            try
                            {
                                V2DPolygon v2dPoly = v2dObj as V2DPolygon;
                                Filled2DProperties polyProps = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Poly, v2dPoly.LineProps, v2dPoly.FillProps);
                                if ((v2dPoly.Poly != null) && (v2dPoly.Poly.Contours != null))
                                {
                                    // A single contour of two points becomes a line and one of
                                    // more than two becomes a polygon. Contours with fewer points
                                    // produce nothing.
                                    if (v2dPoly.Poly.Contours.Count == 1)
                                    {
                                        Poly2 poly = v2dPoly.Poly.Contours[0];
                                        if (poly.Points.Count == 2)
                                        {
                                            Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, polyProps.LineProps);
                                            bObjFromV2D = new BaseLine(document, true, new Vector3(poly.Points[0]), new Vector3(poly.Points[1]), lineProps, false);
                                        }
                                        else if (poly.Points.Count > 2)
                                        {
                                            Geo3D.Poly3 p3 = new Geo3D.Poly3(poly);
                                            bObjFromV2D = new BasePoly(document, true, p3, polyProps, false, false);
                                        }
                                    }
                                    else if (v2dPoly.Poly.Contours.Count > 1)
                                    {
                                        Geo3D.Poly3Ex p3Ex = new Geo3D.Poly3Ex();
                                        // With several contours, two-point contours are inserted
                                        // at once as separate lines, while the larger contours are
                                        // gathered into one multi-contour polygon that shares the
                                        // fill and line properties.
                                        foreach (Poly2 poly in v2dPoly.Poly.Contours)
                                        {
                                            // Null contours or contours without points are
                                            // skipped, so a polygon whose contours are all
                                            // degenerate yields no BasePolyEx.
                                            if ((poly != null) && (poly.Points != null))
                                            {
                                                if (poly.Points.Count == 2)
                                                {
                                                    Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, polyProps.LineProps);
                                                    BaseLine bLine = new BaseLine(document, true, new Vector3(poly.Points[0]), new Vector3(poly.Points[1]), lineProps, false);
                                                    bLine.DrawingPriority = v2dObj.DrawingPriority;
                                                    // These lines go into the document straight away,
                                                    // not through tmpList, so they are inserted before
                                                    // the polygon made from the same V2D object.
                                                    document.InsertExclusively(bLine, (this.Count > 0) ? this[0] : null, Document.UndoMode.None);
                                                }
                                                else if (poly.Points.Count > 2)
                                                {
                                                    Geo3D.Poly3 p3 = new Geo3D.Poly3(poly);
                                                    p3Ex.Contours.Add(p3);
                                                }
                                            }
                                        }
                                        // An empty contour set produces no object, which avoids a
                                        // BasePolyEx without geometry.
                                        if (p3Ex.Contours.Count > 0)
                                        {
                                            bObjFromV2D = new BasePolyEx(document, true, p3Ex, polyProps, false, false);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.Log(this, "FillFromViewMan2D", ex);
                            }
                        }
                        else if (v2dObj is V2DMeshObject)
                        {
                            V2DMeshObject v2dMeshObj = v2dObj as V2DMeshObject;
                            //copy V2DMeshObject lines to separate BaseLine objects, this allows enabling/disabling
                            //individually when the user presses the "eye" icon in the graphics view panel, rather
                            //than BaseMultiLines, which is individually enabled/disabled as a whole.
                            Line2List meshLinesList = v2dMeshObj.MeshLines;
                            //if it is a lot of lines (e.g. many, many meshpoints), then
                            //create a BaseMultiLines item (faster), else create individual BaseLines so
                            //user can select them individually in the Graphics View Panel.
                            if (meshLinesList.Count <= 50)
                            {
                                Line2DProperties lineProps = new Line2DProperties(typeof(BaseLine), 0, v2dMeshObj.LineProps);
                                foreach (Line2 l in meshLinesList)
                                {
                                    BaseLine bLine = new BaseLine(document, true, new Vector3(l.p1), new Vector3(l.p2), lineProps, false);
                                    bLine.DrawingPriority = v2dObj.DrawingPriority;
                                    // Each mesh line is inserted at once, so bObjFromV2D stays
                                    // null for this branch and nothing is added to tmpList.
                                    document.InsertExclusively(bLine, (this.Count > 0) ? this[0] : null, Document.UndoMode.None);
                                }
                            }
                            else //create a BaseMultiLines item
                            {
                                Line2DProperties lineProps = new Line2DProperties(typeof(BaseMultiLines), 0, v2dMeshObj.LineProps);
                                Line3List lines3D = new Line3List();
                                foreach (Line2 l in meshLinesList)
                                {
                                    // Each 2D line is lifted into 3D, because BaseMultiLines
                                    // stores Line3 segments.
                                    Geo3D.Line3 l2 = new Geo3D.Line3(l);
                                    lines3D.Add(l2);
                                }
                                bObjFromV2D = new BaseMultiLines(document, true, lines3D, lineProps, false);
                            }
                        }
                        else if (v2dObj is V2DMultiLines)
                        {
                            V2DMultiLines v2dNLines = v2dObj as V2DMultiLines;
                            Line2List poly2Lines = v2dNLines.Lines;
                            Line2DProperties lineProps = new Line2DProperties(typeof(BaseMultiLines), 0, v2dNLines.LineProps);
                            Line3List lines3D = new Line3List();
                            foreach (Line2 l in poly2Lines)
                            {
                                Geo3D.Line3 l2 = new Geo3D.Line3(l);
                                lines3D.Add(l2);
                            }
                            bObjFromV2D = new BaseMultiLines(document, true, lines3D, lineProps, false);
                        }
                        else if (v2dObj is V2DImage)
                        {
                            V2DImage v2dImage = v2dObj as V2DImage;
                            Poly2Ex poly = v2dImage.Poly;
                            // Only the first contour is read, so the four image corners come from
                            // Contours[0] alone. An empty contour list is not guarded here and
                            // would fail on the index.
                            if ((poly == null) || (poly.Contours == null) || (poly.Contours[0] == null))
                                continue;
                            Vector2List points = poly.Contours[0].Points;
                            // Four corners are required because BaseImage is built from points 0
                            // to 3. Points beyond the fourth are ignored, and fewer than four skip
                            // the image without a log entry.
                            if ((points == null) || (points.Count < 4))
                                continue;
                            Image2DProperties imageProps = new Image2DProperties(typeof(BaseImage), 0, Filled2DType.Poly);
                            imageProps.FillProps.CopyValuesFrom(v2dImage.FillProps);
                            imageProps.LineProps.CopyValuesFrom(v2dImage.LineProps);
                            bObjFromV2D = new BaseImage(document, true, new Vector3(points[0]), new Vector3(points[1]), new Vector3(points[2]), new Vector3(points[3]), imageProps, false);
                        }
                        else if (v2dObj is V2DText)
                        {
                            V2DText v2dText = v2dObj as V2DText;
                            BText orig = v2dText.Owner as BText;
                            // Text is copied only when its owner is a BText, because the owner's
                            // text properties are reused; other owners are skipped.
                            if (orig == null) continue;
                            Vector3 position = new Vector3(v2dText.Position); // Position is Vector2
                            // The copy is bound to the view of the first view map, or to no view
                            // when this manager has none.
                            bObjFromV2D = new BText(document, (this.Count>0? this[0].View: null), true, position, orig.TextProps);
                        }
                        if (bObjFromV2D != null)
                        {
                            // The V2D drawing priority is carried over, so the copies keep the
                            // stacking order of the source view.
                            bObjFromV2D.DrawingPriority = v2dObj.DrawingPriority;
                            tmpList.Add(bObjFromV2D);
                        }
                    }// foreach - V2DObject in V2DObjectListPair
                    // add values to viewMan
                    IViewMap iv = (this.Count > 0) ? this[0] : null;
                    // Objects converted from one source object are inserted together only after
                    // all of its V2D parts have been converted.
                    foreach (IBaseObject ibObj in tmpList)
                    {
                        BaseObject bObj2 = (BaseObject)ibObj;
                        document.InsertExclusively(bObj2, iv, Document.UndoMode.None);
                    }
                }// if - not BSymbol type
            }// foreach - key in v2dObjDict
        }// end of fct
        #endregion helper functions
    }// end of class
    #endregion ViewManGraphics
    #region ViewManPlan

    /// <summary>
    /// View manager for 2D plans of ship etc.
    /// </summary>
    [Serializable]
    public class ViewManPlan : ViewMan2D
    {
        public ViewManPlan(Document doc, Matrix4 viewTrans)
            : base(doc, viewTrans)
        {
        }// end of ctor
        public ViewManPlan(ViewManPlan source)
            : base(source)
        {
            // The creation callback is copied to the new manager, but the freeze callback is not,
            // so a copied manager does not report freeze changes until one is set.
            viewMapCreationCallback = source.viewMapCreationCallback;
        }
        #region serialisation

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        protected ViewManPlan(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
        #endregion

        /// <summary>
        /// Gets whether this ViewMan prefers view-specific representations.
        /// 
        /// All possible representations (such as BaseObjects like points, lines
        /// and so on) are held in a list-based structure,  the Document. If this
        /// class returns "true", view-specific representations are used when two
        /// baseObject representations of the same baseObject are inserted (one
        /// normal, the other view-specific).
        /// 
        /// Example: 
        /// A gravitation center and its graphic is to be inserted into the structure.
        /// The center is itself a BaseObject and thus implements the BaseObject interface.
        /// A graphic is needed for representation purpose; gravitation centers are thus
        /// able to pass graphics through. Example, some GravCenter classes implement
        /// interface IGraphicsContainer, which presents this functionality.
        /// 
        /// The graphics representation might be a point or a 3-class (using CoordinateCross3D).
        /// For the representation within an Graphics2D-environment, the 3-class graphics
        /// representation will not be drawn, even when it is in the list. Nevertheless, the
        /// helper graphics can be removed if a view-specific point representation is added
        /// into the graphics.
        /// </summary>
        public override bool PrefersViewSpecific
        {
            get { return true; }
        }// end of prop
        /// <summary>
        /// Gets all foils, which can be selected.
        /// </summary>
        /// <returns></returns>
        public override BaseObjectCollList GetSelectableFoils()
        {
            // view foils cannot be selected, excluded
            return new BaseObjectCollList();
        }// end of fct
        /// <summary>
        /// Inserts baseObject as part of the current view.
        /// This view manager (ViewManPlan) constrains representation of views and
        /// their content to 2D objects associated to the views of this view manager.
        /// </summary>
        /// <param name="baseObject">The BaseObject.</param>
        public override void InsertRepresentation(BaseObject baseObject)
        {
            if (baseObject == null)
                return;
            // Restrict representation to the views of this view manager
            BView view = baseObject as BView;
            if (view == null)
            {
                view = baseObject.Foil as BView;
                // directly check if foils should be inserted, else
                // delegate representation to base
                if (baseObject.IsViewSpecific && (view != null) && !(IsViewInList(view)))
                    return;
            }
            else if (!IsViewInList(view))
                return;
            // be sure to fill values up correctly:
            base.InsertRepresentation(baseObject);
        }// end of fct
        /// <summary>
        /// Creates a new ViewMap object that is stored internally.
        /// </summary>
        /// <returns>IViewMap</returns>
        public override IViewMap CreateViewMap(IView view)
        {
            if (view == null) throw new BaseArgumentNullException("view");
            IViewMap nMap = null;
            // invoke delegate, if any, to get ViewMap
            if (viewMapCreationCallback != null)
                nMap = viewMapCreationCallback(view, this);
            else
                nMap = new ViewMap2D(view, this);
            return nMap;
        }// end of fct

        public override object Clone()
        {
            ViewManPlan result = new ViewManPlan(this);
            result.viewManGuid = Guid.NewGuid();
            return result;
        }// end of fct

        /// <summary>
        /// Creation delegate for ViewMap.
        /// </summary>
        public virtual ViewMapCreationCallback ViewMapCreator
        {
            // A null value is ignored, so once a callback is set it can never be cleared through
            // this property.
            set { if (value != null) viewMapCreationCallback = value; }
            get { return viewMapCreationCallback; }
        }// end of prop
        /// <summary>
        /// Event fired when the FrozenState changes.
        /// </summary>
        public virtual FrozenStateChangeCallback FrozenStateChange
        {
            // As with ViewMapCreator, assigning null leaves the existing callback in place.
            set { if (value != null) frozenStateChangeCallback = value; }
            get { return frozenStateChangeCallback; }
        }// end of prop

        #region visibilities
        public virtual void InitializeVisibilities()
        {
            // These exclusions are added on every call with no duplicate check, unlike
            // ValidateVisibilities.
            viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BGridRectangular));
            viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BOrigin));
            // Foils must be excluded before AdjustVisibility runs so that it applies the full
            // exclusion list.
            HideAllExceptShellAndViewFoil();
            AdjustVisibility();
        }// end of fct
        /// <summary>
        /// Adds all selectable foils that are no views to the excluded foils list.
        /// </summary>
        public virtual void ValidateVisibilities()
        {
            // foreach selectable foil that is no view -if not yet in excl-foil-list- -> add it
            BView view;
            foreach (IBaseObject iBObj in document.DocumentGroup.BaseObjectList)
            {
                BFoil foil = iBObj as BFoil;
                if (foil != null)
                {
                    view = foil as BView;
                    // Only selectable foils that are not views are added, and the Contains check
                    // keeps repeated calls from adding duplicates.
                    if ((view == null) && foil.IsSelectable && !viewVisibilities.ExcludedFoils.Contains(foil))
                        viewVisibilities.ExcludedFoils.Add(foil);
                }
            }// foreach iBObj
        }// end of fct
        /// <summary>
        /// If frozen state has changed, fires an event.
        /// </summary>
        /// <param name="toFrozen"></param>
        protected override void FrozenStateChanged(bool toFrozen)
        {
            // The callback fires before the base class handles the change, so listeners see the
            // manager before the base reacts.
            if (frozenStateChangeCallback != null)
                frozenStateChangeCallback(this, toFrozen);
            base.FrozenStateChanged(toFrozen);
        }// end of fct
        #endregion

        /// <summary>
        /// Main helper function to check whether a view is investigated by this
        /// view manager or not.
        /// </summary>
        /// <param name="view">View that might be investigated.</param>
        /// <returns>True if view is inside the list; false otherwise.</returns>
        private bool IsViewInList(BView view)
        {
            if (view == null) return false;
            foreach (IViewMap viewMap in this)
            {
                // Views are compared by reference against each map's view foil.
                if (view == viewMap.ViewFoil)
                    return true;
            }// foreach
            return false;
        }// end of fct

        /// <summary>
        /// Hides all foils except the view foil of this ViewMan and internal foils.
        /// </summary>
        private void HideAllExceptShellAndViewFoil()
        {
            // go through all foils
            BFoil foil;
            foreach (IBaseObject iBObj in document.DocumentGroup.BaseObjectList)
            {
                foil = iBObj as BFoil;
                if (foil != null)
                {
                    // hide views if not assigned to this viewMan and select nothing
                    if ((foil is BView2D) && (this.Count > 0))
                    {
                        // if another view, then exclude it
                        if (!object.ReferenceEquals(foil, this[0].ViewFoil))
                            viewVisibilities.ExcludedFoils.Add(foil);
                    }
                    else
                    {
                        // if no view, then draw nothing
                        if (!(foil is BFoilInternal))
                            viewVisibilities.ExcludedFoils.Add(foil);
                    }
                }// if - not foil
            }// foreach
        }// end of fct

        /// <summary>
        /// This is the creation callback used in ViewManPlan.CreateViewMap.
        /// You might set a function to be called within CreateViewMap instead of
        /// the default creation of a ViewMap2D.
        /// It is often useful to set the ViewMapCreator to an own fct when a derived
        /// class of ViewMap is to be used.
        /// </summary>
        /// <param name="view">The view that should be set as value.</param>
        /// <param name="viewMan">The viewManager setting up the ViewMap properly.</param>
        public delegate IViewMap ViewMapCreationCallback(IView view, ViewMan viewMan);

        /// <summary>
        /// If frozen or nonfrozen state changes, this delegate is fired.
        /// </summary>
        /// <param name="viewMan"></param>
        /// <param name="toFrozen"></param>
        public delegate void FrozenStateChangeCallback(ViewMan viewMan, bool toFrozen);

        /// <summary>
        /// Creation callback that is invoked within CreateViewMap.
        /// </summary>
        private ViewMapCreationCallback viewMapCreationCallback;
        /// <summary>
        /// Event fired when the FrozenState changes.
        /// </summary>
        private FrozenStateChangeCallback frozenStateChangeCallback;
    }// end of class
    #endregion ViewManPlan
}// end of namespace
