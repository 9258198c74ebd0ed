/*
 * Joins a selected arc, line or polyline with other arcs, lines and polylines on the same foil
 * that meet it end to end, and replaces all of them with one new polyline. The constructor or
 * OnDataReceived sets the curve and checks its type, and TransferObject then calls CreateContour.
 * CreateContour asks CreateRectilinearContour for the joined outline. That method calls
 * ObtainAdjecantObject again and again to grow the chain at either end in 2D view coordinates,
 * then converts the result back to world coordinates. The originals are removed and the new
 * polyline inserted in two undo entries while the document's view managers are disabled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
    /// <summary>
    /// Creates a contour from selected contures.
    /// </summary>
    public class ToolCreateContour : Tool
    {
        /// <summary>
        /// Object types which could be connected by this tool.
        /// </summary>
        public static System.Type[] SupportedObjectTypes = new System.Type[] {
            typeof(BaseArc), typeof(BaseLine), typeof(BasePoly) };

        /// <summary>
        /// The selected object the chain grows from; set by the constructor or OnDataReceived, and
        /// while it is null TransferObject falls back to the base behaviour.
        /// </summary>
        private BaseObject curve;
        /// <summary>
        /// View manager of the start view map; the constructor throws when the start view is not
        /// 2D, so it is never null after construction.
        /// </summary>
        private ViewMan2D viewMan2D;

        /// <summary>
        /// Ctor.
        /// </summary>
        public ToolCreateContour(Document doc, BFoil foil, BaseObject sourceObject) :
          base(doc, foil, (string)null, (Brivelin.CyCore.Cursors.Cursor) null, ExclusiveMode.ExlusiveRecursive)
        {
            this.restrictToStartViewMap = true;
            this.viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
            if (this.viewMan2D == null)
                throw new BaseNotSupportedException("The contour tool only supports 2D-views.");

            // A null sourceObject is allowed; the curve can then arrive later through
            // OnDataReceived.
            if (sourceObject != null)
            {
                this.curve = sourceObject;
                this.CheckSourceObject();
            }
        }

        /// <summary>
        /// Keeps the tool bound to the active view map when that map is 2D; for other view kinds
        /// the maps from the constructor stay in place.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            // The start view is re-read on activation in a 2D view because the active view map may
            // differ from the one seen in the constructor.
            if (Brivelin.CyCore.Application.ActiveViewMap.ViewMan is ViewMan2D)
            {
                this.startViewMap = Brivelin.CyCore.Application.ActiveViewMap;
                this.currentViewMap = this.startViewMap;
                this.viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
            }
        }

        public override void OnDataReceived(Result result)
        {
            // Reads the tool's resultingObject field rather than the result argument; if the type
            // check throws, base.OnDataReceived is not reached.
            BaseObject resultingObject = this.resultingObject as BaseObject;
            if (resultingObject != null)
            {
                this.curve = resultingObject;
                this.CheckSourceObject();
            }
            base.OnDataReceived(result);
        }

        /// <summary>
        /// Returns ResultCreate whenever a curve is set, even when CreateContour only showed its
        /// failure message and changed nothing.
        /// </summary>
        public override Result TransferObject()
        {
            if (this.curve != null)
            {
                this.CreateContour();
                return Result.ResultCreate;
            }
            return base.TransferObject();
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of BaseArc, BaseLine or BasePoly is
        /// rejected; curve must be non-null when this is called.
        /// </summary>
        private void CheckSourceObject()
        {
            System.Type type = this.curve.GetType();
            bool supported = false;
            foreach (System.Type supportedObjectType in SupportedObjectTypes)
            {
                if (type == supportedObjectType)
                {
                    supported = true;
                    break;
                }
            }
            if (!supported)
                throw new BaseNotSupportedException("Selected object is not supported by the parallel copy tool.");
        }

        /// <summary>
        /// Create new contour from objects within the BFoils BGroup ignoring the source object.
        /// </summary>
        private Poly3 CreateRectilinearContour(BaseObjectCollList connectedObjects)
        {
            // Only works on the tool's own foil; a curve on another foil, or with no foil, gives
            // null and CreateContour reports failure.
            if (this.curve == null || this.curve.Foil == null
                || !object.ReferenceEquals(this.Foil, this.curve.Foil))
                return null;

            ObjectTypeFilter typeFilter = new ObjectTypeFilter();
            foreach (System.Type supportedObjectType in ToolCreateContour.SupportedObjectTypes)
                typeFilter.IncludeTypes.Add(supportedObjectType);

            // Candidates are every foil object of a supported type except the selected curve
            // itself.
            BaseObjectCollList search = new BaseObjectCollList();
            foreach (BaseObject baseObject in this.Foil.BaseObjectList)
            {
                if (typeFilter.Matches(baseObject) && !object.ReferenceEquals(this.curve, baseObject))
                    search.Add(baseObject);
            }
            if (search.Count == 0)
                return null;

            ViewMan2D viewMan = this.currentViewMap.ViewMan as ViewMan2D;
            if (viewMan == null)
                return null;

            // Chain ends are kept in view-manager coordinates, so all NearEqual comparisons below
            // happen in that space and not in world coordinates.
            Vector3 chainStart = null, chainEnd = null;
            BaseArc selectedArc = this.curve as BaseArc;
            if (selectedArc != null)
            {
                chainStart = viewMan.WCtoViewManC(selectedArc.StartPoint);
                chainEnd = viewMan.WCtoViewManC(selectedArc.EndPoint);
            }
            BaseLine selectedLine = this.curve as BaseLine;
            if (selectedLine != null)
            {
                chainStart = viewMan.WCtoViewManC(selectedLine.StartPoint);
                chainEnd = viewMan.WCtoViewManC(selectedLine.EndPoint);
            }
            BasePoly selectedPolyline = this.curve as BasePoly;
            if (selectedPolyline != null)
            {
                chainStart = viewMan.WCtoViewManC(selectedPolyline.Polygon.FirstPoint);
                chainEnd = viewMan.WCtoViewManC(selectedPolyline.Polygon.LastPoint);
            }
            if (chainStart == null || chainEnd == null)
                return null;

            // Copies of the ends, separate from chainStart and chainEnd, which
            // ObtainAdjecantObject replaces with new vectors; comparing against them shows which
            // end moved.
            Vector3 previousStart = new Vector3(chainStart);
            Vector3 previousEnd = new Vector3(chainEnd);
            Poly3 contour = null;
            // Each pass moves one touching object from search into connectedObjects, so search
            // shrinks and the loop ends once no remaining object touches either chain end.
            while (ObtainAdjecantObject(ref chainStart, ref chainEnd, search, connectedObjects, viewMan))
            {
                // The chain is seeded from the selected curve only once a neighbour is found. When
                // no curve touches, contour stays null and the method returns null.
                if (contour == null)
                {
                    contour = new Poly3(8, false);
                    BaseArc arc = this.curve as BaseArc;
                    if (arc != null)
                    {
                        Poly3 arcPoints = viewMan.WCtoViewManC(arc.Arc.Discretize(false,
                            arc.Props2D.NumSegments));
                        contour.Points.AddRange((IEnumerable<Vector3>)arcPoints.Points);
                    }
                    BaseLine line = this.curve as BaseLine;
                    if (line != null)
                    {
                        Poly3 points = new Poly3(2, false);
                        points.Points.Add(viewMan.WCtoViewManC(line.StartPoint));
                        points.Points.Add(viewMan.WCtoViewManC(line.EndPoint));
                        contour.Points.AddRange(points.Points);
                    }
                    BasePoly polyline = this.curve as BasePoly;
                    if (polyline != null)
                    {
                        Poly3 points = viewMan.WCtoViewManC(polyline.Polygon);
                        contour.Points.AddRange((IEnumerable<Vector3>)points.Points);
                    }
                }

                // The object just added by ObtainAdjecantObject is always the last entry of
                // connectedObjects.
                BaseObject baseObject = connectedObjects[connectedObjects.Count - 1] as BaseObject;
                if (baseObject == null)
                    break;

                // The end that ObtainAdjecantObject moved tells which side grew. previousStart and
                // previousEnd keep the previous ends, so a change at point1 means prepend and a
                // change at point2 means append.
                if (!chainStart.NearEqual(previousStart))
                {
                    // chainStart now holds the far end of the new piece. Reversing when the first
                    // point equals it makes the points run from the touching end outward;
                    // inserting each at index 0 then flips them again. Example: points
                    // A(touching), B, C(far) give contour C, B, A, ... Index 0 is skipped because
                    // it repeats the contour's current first point.
                    BaseArc arc = baseObject as BaseArc;
                    if (arc != null)
                    {
                        Poly3 points = viewMan.WCtoViewManC(arc.Arc.Discretize(false,
                            arc.Props2D.NumSegments));
                        if (points.FirstPoint.NearEqual(chainStart))
                            points.Points.Reverse();

                        for (int index = 1; index < points.Points.Count; ++index)
                            contour.Points.Insert(0, points.Points[index]);
                    }
                    BaseLine line = baseObject as BaseLine;
                    if (line != null)
                    {
                        // The swap makes p1 the far end that equals the new chainStart, and only
                        // that point is prepended; the touching end is already in the contour.
                        Line3 lineViewMan = viewMan.WCtoViewManC(new Line3(line.StartPoint,
                            line.EndPoint));
                        if (lineViewMan.p2.NearEqual(chainStart))
                            lineViewMan.SwapPoints();

                        contour.Points.Insert(0, lineViewMan.p1);
                    }
                    BasePoly polyline = baseObject as BasePoly;
                    if (polyline != null)
                    {
                        Poly3 points = viewMan.WCtoViewManC(polyline.Polygon);
                        if (points.FirstPoint.NearEqual(chainStart))
                            points.Points.Reverse();

                        for (int index = 1; index < points.Points.Count; ++index)
                            contour.Points.Insert(0, points.Points[index]);
                    }
                    // When an object touched both chain ends, both ends moved, but only this start
                    // branch runs and previousEnd keeps its old value.
                    previousStart.CopyValuesFrom(chainStart);
                }
                else if (!chainEnd.NearEqual(previousEnd))
                {
                    // Same as the prepend case but at the end: after the optional reverse the
                    // points run from the touching end to the far end, and from index 1 on they
                    // are appended in order.
                    BaseArc arc = baseObject as BaseArc;
                    if (arc != null)
                    {
                        Poly3 points = viewMan.WCtoViewManC(arc.Arc.Discretize(false,
                            arc.Props2D.NumSegments));
                        if (points.FirstPoint.NearEqual(chainEnd))
                            points.Points.Reverse();

                        for (int index = 1; index < points.Points.Count; ++index)
                            contour.Points.Add(points.Points[index]);
                    }
                    BaseLine line = baseObject as BaseLine;
                    if (line != null)
                    {
                        // The swap makes p2 the far end that equals the new chainEnd, and only p2
                        // is appended.
                        Line3 lineViewMan = viewMan.WCtoViewManC(new Line3(line.StartPoint,
                            line.EndPoint));
                        if (lineViewMan.p1.NearEqual(chainEnd))
                            lineViewMan.SwapPoints();

                        contour.Points.Add(lineViewMan.p2);
                    }
                    BasePoly polyline = baseObject as BasePoly;
                    if (polyline != null)
                    {
                        Poly3 points = viewMan.WCtoViewManC(polyline.Polygon);
                        if (points.FirstPoint.NearEqual(chainEnd))
                            points.Points.Reverse();

                        for (int index = 1; index < points.Points.Count; ++index)
                            contour.Points.Add(points.Points[index]);
                    }
                    previousEnd.CopyValuesFrom(chainEnd);
                }
                else
                {
                    // Reached when the matched object left both chain ends where they were, for
                    // example when its start and end coincide; no points are added here.
                    Logging.Log(this, string.Format("Creating contour failed.{0}{1}",
                        Environment.NewLine, contour), LoggingType.Debug);
                }
            }

            // A chain whose ends meet repeats its first point at the end; that repeated point is
            // dropped and the polyline is marked closed instead.
            if (contour != null && contour.FirstPoint.NearEqual(contour.LastPoint))
            {
                contour.Points.Remove(contour.LastPoint);

                contour.Closed = true;
            }
            if (contour == null)
                return null;
            // Converts the outline from view-manager coordinates back to world coordinates for the
            // new document object.
            return viewMan.ViewManCtoWC(contour);
        }

        /// <summary>
        /// An arc or polyline passes on its own fill properties; a line has none, so the default
        /// BasePoly properties at index 0 are used, and the as-cast can give null.
        /// </summary>
        private Filled2DProperties GetFilledProperties()
        {
            BaseArc arc = this.curve as BaseArc;
            if (arc != null)
                return arc.Props2D;
            BasePoly polyline = this.curve as BasePoly;
            if (polyline != null)
                return polyline.Props2D;
            return Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BasePoly), 0)
                as Filled2DProperties;
        }

        /// <summary>
        /// Scans temp in order and takes the first object whose start or end NearEquals either
        /// chain end. Each end that matched is replaced by the object's opposite endpoint; for a
        /// polyline these are the first and last polygon points. Returns true and moves that object
        /// from temp to connectedObjects, or returns false and changes nothing when no object
        /// touches.
        /// </summary>
        private static bool ObtainAdjecantObject(ref Vector3 point1, ref Vector3 point2,
          BaseObjectCollList temp, BaseObjectCollList connectedObjects, ViewMan2D viewMan2D)
        {
            // The count is compared at the end to tell whether this call added an object.
            int count = connectedObjects.Count;
            foreach (IBaseObject iobj in temp)
            {
                BaseObject baseObject = (BaseObject)iobj;
                BaseArc baseArc = baseObject as BaseArc;
                if (baseArc != null)
                {
                    Vector3 start = viewMan2D.WCtoViewManC(baseArc.StartPoint);
                    Vector3 end = viewMan2D.WCtoViewManC(baseArc.EndPoint);
                    // All four matches are taken before any end is reassigned, so the later checks
                    // still use the original ends.
                    bool point1AtStart = point1.NearEqual(start);
                    bool point1AtEnd = point1.NearEqual(end);
                    bool point2AtStart = point2.NearEqual(start);
                    bool point2AtEnd = point2.NearEqual(end);
                    if (point1AtStart)
                        point1 = end;
                    if (point1AtEnd)
                        point1 = start;
                    if (point2AtStart)
                        point2 = end;
                    if (point2AtEnd)
                        point2 = start;
                    if (point1AtStart || point1AtEnd || point2AtStart || point2AtEnd)
                    {
                        connectedObjects.Add(baseArc);
                        break;
                    }
                }
                else
                {
                    BaseLine baseLine = baseObject as BaseLine;
                    if (baseLine != null)
                    {
                        Vector3 start = viewMan2D.WCtoViewManC(baseLine.StartPoint);
                        Vector3 end = viewMan2D.WCtoViewManC(baseLine.EndPoint);
                        bool point1AtStart = point1.NearEqual(start);
                        bool point1AtEnd = point1.NearEqual(end);
                        bool point2AtStart = point2.NearEqual(start);
                        bool point2AtEnd = point2.NearEqual(end);
                        if (point1AtStart)
                            point1 = end;
                        if (point1AtEnd)
                            point1 = start;
                        if (point2AtStart)
                            point2 = end;
                        if (point2AtEnd)
                            point2 = start;
                        if (point1AtStart || point1AtEnd || point2AtStart || point2AtEnd)
                        {
                            connectedObjects.Add(baseLine);
                            break;
                        }
                    }
                    else
                    {
                        BasePoly basePoly = baseObject as BasePoly;
                        if (basePoly != null)
                        {
                            Vector3 start = viewMan2D.WCtoViewManC(basePoly.Polygon.FirstPoint);
                            Vector3 end = viewMan2D.WCtoViewManC(basePoly.Polygon.LastPoint);
                            bool point1AtStart = point1.NearEqual(start);
                            bool point1AtEnd = point1.NearEqual(end);
                            bool point2AtStart = point2.NearEqual(start);
                            bool point2AtEnd = point2.NearEqual(end);
                            if (point1AtStart)
                                point1 = end;
                            if (point1AtEnd)
                                point1 = start;
                            if (point2AtStart)
                                point2 = end;
                            if (point2AtEnd)
                                point2 = start;
                            if (point1AtStart || point1AtEnd || point2AtStart || point2AtEnd)
                            {
                                connectedObjects.Add(basePoly);
                                break;
                            }
                        }
                    }
                }
            }
            if (connectedObjects.Count > count)
            {
                // Removing the match from temp keeps it from being joined a second time.
                temp.Remove(connectedObjects[connectedObjects.Count - 1]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the contour and replaces the source objects with it; does nothing when no curve
        /// or foil is set.
        /// </summary>
        internal void CreateContour()
        {
            if (this.curve == null || this.curve.Foil == null)
                return;

            // Sets the curve's foil on the tool first, because CreateRectilinearContour only
            // proceeds when the tool's Foil and the curve's Foil are the same object.
            this.foil = this.curve.Foil;

            BaseObjectCollList connectedObjects = new BaseObjectCollList(8);
            Poly3 newContour = this.CreateRectilinearContour(connectedObjects);

            // A null contour means no other object touched the curve; the user is told and the
            // document is left unchanged.
            if (newContour == null || connectedObjects.Count == 0)
            {
                MessageBox.Show(ResourceHelper.GetString("msgCreateContourFailed"),
                    ResourceHelper.GetString("strToolCreateContour"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            // The selected curve is added last so it is removed together with the objects joined
            // to it.
            connectedObjects.Add(this.curve);
            // The returned flag says whether this call disabled the view managers; the finally
            // block re-enables them only in that case, even if an exception occurs.
            bool disableAllViewMans = this.document.DisableAllViewMans(
                ViewManEnableToggleFlags.ViewManEnableToggleFlags1
                | ViewManEnableToggleFlags.ViewManEnableToggleFlags2);
            try
            {
                string strToolCreateContour = ResourceHelper.GetString("strToolCreateContour");
                string strToolStep = ResourceHelper.GetString("strToolStep");
                string pstName = strToolCreateContour + " (" + strToolStep + " 1//2)";
                // Step 1 of 2 removes every source object inside one undoable entry; step 2
                // inserts the new polyline in a second entry.
                this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Troggle,
                    pstName, null, false);
                foreach (IBaseObject iobj in connectedObjects)
                {
                    BaseObject baseObject = (BaseObject)iobj;
                    this.document.Remove(baseObject, Document.UndoMode.Undoable);
                }
                this.document.DocUndoManager.CloseEntry();

                this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Global,
                    strToolCreateContour + " (" + strToolStep + " 2//2)", null, false);
                Filled2DProperties filledProperties = this.GetFilledProperties();
                // The new polyline keeps the curve's view-specific flag; view-specific objects go
                // only to the current view map, others to the tool's foil.
                BasePoly basePoly = new BasePoly(this.document,
                    this.curve.IsViewSpecific, newContour, filledProperties, false,
                    true);
                if (this.curve.IsViewSpecific)
                    this.document.InsertExclusively(basePoly, this.currentViewMap,
                        this.undoText);
                else
                    this.document.Insert(basePoly, this.Foil, this.undoText);
                this.document.DocUndoManager.CloseEntry();
                // Selects the new polyline after both undo entries are closed.
                this.document.SelectObject(basePoly, true);
            }
            finally
            {
                if (disableAllViewMans)
                    this.document.EnableAllViewMans(true);
            }
        }
    }
}
