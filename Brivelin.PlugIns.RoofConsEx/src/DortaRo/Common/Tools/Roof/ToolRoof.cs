/*
 * Lets the user cut openings into roof surfaces. ToolSelectRoofSurfaces picks a surface and
 * returns itself as the result. ToolRoofHolesBase.OnDataReceived then stores that surface and its
 * roof shape, sets ClickStep from 0 to 1, and derives the drawing plane from the surface outline.
 * Each later click goes through TransferPoint in ToolRoofHolePoly or ToolRoofHoleRect, and
 * ModifyCursorOnReplace rebuilds the preview from CursorPolyList. CreateAndInsertIntoRoof records
 * one undo entry for the roof shape, reverses a counterclockwise outline and attaches the opening
 * to the surface's crease. ToolSelectRoofs separately collects distinct roof shapes until its
 * limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Cursors;
using Winding = Brivelin.CyMath.Util.WindingRule;

namespace DortaRo.Common.Tools.Roof
{
    public class ToolRoofHolesBase : CadTool3dUniversal
    {
        /// <summary>
        /// Defaults for new openings, looked up from the application's stored properties for
        /// RoofOpening. CreateAndInsertIntoRoof works on a clone of them, so an opening's outline
        /// is never written into these defaults.
        /// </summary>
        protected RoofOpeningProperties holeProperties;
        /// <summary>
        /// Set together with currRoofSurfaceEle in OnDataReceived. CreateAndInsertIntoRoof records
        /// this shape for undo, not one looked up from its surface argument.
        /// </summary>
        protected BaseRoofShape currRoofShape;
        protected BaseRoofSurface currRoofSurfaceEle;
        // erster Klick für das Loch

        int clickStep = 0;
        public string statusText = "TODO !";
        /// <summary>
        /// Outline of the chosen surface, raised by the roof level. It defines the reference plane
        /// and is the preview at step 1.
        /// </summary>
        Poly3 p = new Poly3();
        /// <summary>
        /// Rebuilt on every cursor update: the base ModifyCursorOnReplace clears it and refills it,
        /// then the subclasses add their own preview polygons.
        /// </summary>
        Poly3List cursorPolyList = new Poly3List();
        Line3List cursorLines = new Line3List();

        public ToolRoofHolesBase(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.none, Brivelin.CyCore.Tools.ToolPolygon.PolyType.normal)
        {
            restrictToWorkingPlane = false;
            // Falls back to fresh properties when none are stored, so holeProperties is never null
            // afterwards.
            holeProperties = (RoofOpeningProperties)Application.BaseProps.FindBaseProperties(typeof(RoofOpening));
            if (holeProperties == null)
            { holeProperties = new RoofOpeningProperties(); }
        }

        /// <summary>
        /// Builds the drawing plane from the plane of p, so clicks land in the roof surface rather
        /// than the working plane (restrictToWorkingPlane is off). Returns false when no surface is
        /// chosen or when the plane cannot be computed.
        /// </summary>
        protected override bool SetReferencePlane(Vector3 point)
        {
            try
            {
                if (currRoofSurfaceEle != null)
                {
                    Plane p0 = p.GetPolygonPlane();
                    PlanePN pp = new PlanePN(p0.Normal * p0.D, p0.Normal);
                    Referenceplane = pp;
                    ReferenceplaneMatrixInvers = referencePlane.CreateInverseMatrix();
                    // Both directions are kept. GetRectangle maps clicks into plane coordinates
                    // with the inverse matrix and maps the corners back with this one.
                    ReferenceplaneMatrix = Matrix34.Invert(ReferenceplaneMatrixInvers);
                    this.explizitOrigin = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Handles only a ToolSelectRoofSurfaces result. Any exception is swallowed and the tool
        /// keeps whatever state it had reached.
        /// </summary>
        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);

            try
            {
                ToolSelectRoofSurfaces tsrs =  this.resultingObject as ToolSelectRoofSurfaces;
                if (tsrs != null)
                {
                    BaseRoofSurface currSfear = tsrs.CurrRoofSurface.Tag as BaseRoofSurface;
                    BaseRoofCrease rc = currSfear.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    BaseRoofSection rs = rc.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                    BaseRoofShape rsh = currSfear.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;


                    if (currSfear != null)
                    {
                        // Step 1 enables point input in the subclasses; before that their clicks
                        // add nothing.
                        clickStep = 1;
                        currRoofSurfaceEle = currSfear;
                        currRoofShape = currSfear.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        p = new Poly3(currSfear.RoofSurface);
                        // Raises the outline by the shape's level height, so the reference plane
                        // passes through the roof at that level.
                        p.Translate(0, 0, rsh.GetLevelZ());
                        CursorRoofHole cph = new CursorRoofHole(this);
                        this.cursor = cph;

                        this.CursorLineColor = System.Drawing.Color.Red;
                        this.CursorLineWidth = 2;
                        // Schalte genauen Snapping-Bereich ein
                        UniversalCursor3D.CursorFlags = default(Cursor3dUniversalFlags);
                        UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;
                        // Must come after p and currRoofSurfaceEle are assigned, because
                        // SetReferencePlane reads both.
                        SetReferencePlane(null);
                    }
                }
            }
            catch
            {
            }
        }

        public override void ModifyCursorOnReplace(Brivelin.CyCore.IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            cursorLines.Clear();
            cursorPolyList.Clear();


            if (clickStep == 1)
            {
                if (p != null)
                    cursorPolyList.Add(p);
            }
        }

        /// <summary>
        /// Returns false when the surface has no crease parent or when any step throws. On success
        /// the opening becomes a child of the crease, not of the surface.
        /// </summary>
        protected bool CreateAndInsertIntoRoof(BaseRoofSurface surface, RoofOpeningProperties properties, Poly3 outherPoly)
        {
            Document doc = this.Document;
            // The returned flag decides in finally whether EnableAllViewMans is called, on success
            // and on failure alike.
            bool ardid = FenviVan.MelvaTix.Elements.Common.RennotraUtils.GetDisableAllViewMans(doc);
            try
            {
                BaseRoofCrease rc = surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (rc == null) return false;

                var ft = this.FoilRef;
                string undoText = this.UndoTextRef;
                // The roof is recorded before the opening changes it: one undo step.
                doc.DocUndoManager.AddOneEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, currRoofShape, undoText);

                RoofOpeningProperties openingProperties = properties.Clone() as RoofOpeningProperties;
                openingProperties.ConturPolygon = outherPoly.Clone() as Poly3;
                // The outline is closed before the winding test, so Poly2 sees a complete ring.
                openingProperties.ConturPolygon.Closed = true;
                Poly2 op2 = new Poly2(openingProperties.ConturPolygon);
                // A counterclockwise outline is reversed, so openings are not stored
                // counterclockwise. Example: (0,0),(1,0),(1,1),(0,1) runs counterclockwise and is
                // stored as (0,1),(1,1),(1,0),(0,0).
                if (op2.Winding == Winding.ccw)
                {
                    openingProperties.ConturPolygon.Revert();
                }
                RoofOpening rp = new RoofOpening(doc, openingProperties);
                rp.Parent = rc;
                rp.InitDelegates(Brivelin.CyAEC.Elements.TreeMutationReason.CreateNewElement);
                rc.InitDelegates(Brivelin.CyAEC.Elements.TreeMutationReason.CreateNewElement);
                // Runs only after both elements have InitDelegates called with CreateNewElement.
                rc.InsertBough(rp);

                return true;
            }
            catch (System.Exception ex) 
            {
                // Only the stack trace is logged, and the caller sees false.
                Brivelin.PrilaZo.Logging.Log(null, ex.StackTrace, Brivelin.PrilaZo.LoggingType.Exception); return false; 
            }
            finally 
            { 
                if (ardid) doc.EnableAllViewMans(true); 
            }
        }

        /// <summary>
        /// 0 means no surface is chosen and 1 means a surface is chosen. The rectangle tool also
        /// uses 2 between its two corners.
        /// </summary>
        public int ClickStep { get { return clickStep; } set { clickStep = value; } }

        public Poly3List CursorPolyList { get { return cursorPolyList; } }

        public Line3List CursorLines { get { return cursorLines; } }
    }

    public class ToolRoofHolePoly : ToolRoofHolesBase
    {
        public ToolRoofHolePoly(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>
        /// Rubber-band preview: the stored vertices plus the current target point.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            // erst wenn es mindestens zwei Punkte gibt und es ein Startpunkt gibt
            if (ClickStep >= 1 && Poly.Points.Count > 0)
            {
                // der aktuelle Punkt wird mit in das lokale Poly eingefügt
                SetTargetPoint(CurrentViewMap as ViewMapGeo);
                // Cloned so the moving point never enters Poly itself.
                Poly3 tempPoly = Poly.Clone() as Poly3;
                tempPoly.Points.Add(targetPoint);
                CursorPolyList.Add(tempPoly);

            }
        }

        /// <summary>
        /// Each click adds a vertex at the target point. The outline closes when, with three or
        /// more vertices, the click hits the first or last vertex. A returned chooseSingle ends the
        /// tool, and an exception gives notFound.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                // punkt plotten
                SetTargetPoint(CurrentViewMap as ViewMapGeo);
                // erst wenn ein Startpunkt definiert ist, kann der nächst Punkt bestimmt werden
                if (ClickStep >= 1)
                {
                    // Beende das Polygon und erzeuge die Fläche, wenn der ZeigerPunkt auf dem Anfang- oder dem Ende des Polygons ist
                    if (Poly.Points.Count > 2)
                    {
                        Vector3 p0 = Poly.Points[0];
                        Vector3 p1 = Poly.Points[Poly.Points.Count - 1];
                        // Tolerance is 0.0001. Example: after A, B, C, a click on A or again on C
                        // creates the opening from A, B, C, and the closing click is not added.
                        // With two vertices or fewer, such a click is simply added as another
                        // vertex.
                        if (targetPoint.GetDistanceTo(p0) < 0.0001 || targetPoint.GetDistanceTo(p1) < 0.0001)
                        {
                            CreateAndInsertIntoRoof(currRoofSurfaceEle, holeProperties, Poly);
                            return Tool.Result.chooseSingle;

                        }
                    }
                    // Stores a copy rather than the targetPoint object itself.
                    Poly.Points.Add(targetPoint.Clone() as Vector3);
                }
                return Tool.Result.inProgress;
            }
            catch
            {
                return Tool.Result.notFound;
            }
        }

        /// <summary>
        /// Enter finishes the outline at once. As when closing by click, at least three vertices
        /// are needed; with fewer, drawing continues.
        /// </summary>
        public override Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter)
            {
                if (Poly.Points.Count < 3)
                    return Tool.Result.inProgress;
                CreateAndInsertIntoRoof(currRoofSurfaceEle, holeProperties, Poly);
                return Tool.Result.chooseSingle;
            }
            else
                return base.OnKeyDown(sender, e, viewMap);
        }
    }

    public class ToolRoofHoleRect : ToolRoofHolesBase
    {
        public ToolRoofHoleRect(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>
        /// During step 2, P2 follows the cursor, so the preview spans from the first corner to the
        /// current point.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            // erst wenn ein Startpunkt definiert ist, kann der nächst Punkt bestimmt werden
            if (ClickStep == 2)
            {
                SetTargetPoint(CurrentViewMap as ViewMapGeo);
                // Overwrites P2 in place; the second click in TransferPoint replaces it with a new
                // vector.
                P2.CopyValuesFrom(targetPoint);
                Poly3 rect = GetRectangle();
                CursorPolyList.Add(rect);
            }
        }

        /// <summary>
        /// Step 1 takes the first corner and step 2 the opposite corner, then creates the opening.
        /// At step 0, with no surface chosen, clicks leave the step at 0.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                // punkt plotten
                SetTargetPoint(CurrentViewMap as ViewMapGeo);

                // erster punkt
                if (ClickStep == 1)
                {
                    P1 = new Vector3(targetPoint);
                    ClickStep = 2;
                }
                else
                    if (ClickStep == 2)
                {
                    P2 = new Vector3(targetPoint);
                    // Reset before inserting, so the step is 0 whether or not the insert succeeds.
                    ClickStep = 0;
                    Poly3 clone = GetRectangle();
                    CreateAndInsertIntoRoof(currRoofSurfaceEle, holeProperties, clone);
                    return Tool.Result.chooseSingle;
                }
                else
                {
                    ClickStep = 0;
                }

                return Tool.Result.inProgress;
            }
            catch
            {
                return Tool.Result.notFound;
            }
        }

        /// <summary>
        /// Builds the rectangle in reference-plane coordinates, so its sides follow the plane's
        /// local axes rather than the world axes.
        /// </summary>
        private Poly3 GetRectangle()
        {
            Vector3 tP1 = ReferenceplaneMatrixInvers.MultPoint(P1);
            Vector3 tP2 = ReferenceplaneMatrixInvers.MultPoint(P2);

            // The bounding box of the two local points makes the click order irrelevant. Example:
            // local (2,5) and (0,1) give (0,1),(2,1),(2,5),(0,5).
            BBox3 bbox = new BBox3(tP1, tP2);
            Poly3 clone = new Poly3();
            // z is 0 in plane coordinates, which drops any offset of the clicked points along the
            // local third axis.
            clone.Points.Add(new Vector3(bbox.min.x, bbox.min.y, 0));
            clone.Points.Add(new Vector3(bbox.max.x, bbox.min.y, 0));
            clone.Points.Add(new Vector3(bbox.max.x, bbox.max.y, 0));
            clone.Points.Add(new Vector3(bbox.min.x, bbox.max.y, 0));
            clone.Closed = true;
            // Maps the corners back to world coordinates on the roof plane.
            clone.Transform(new Matrix4(ReferenceplaneMatrix));
            return clone;
        }
    }




    /// <summary>
    /// Collects distinct roof shapes under the cursor, one per click, until CntMaxRoofs is reached,
    /// then returns itself with roofList filled.
    /// </summary>
    public class ToolSelectRoofs : CadTool3dUniversal
    {
        int cntMaxRoofs = 1;
        public string statusText = "";

        public List<BaseRoofShape> roofList = new List<BaseRoofShape>();

        public ToolSelectRoofs(Document doc, BFoil foil, Tool calledTool, string undoText, Cursor cursor, int cntMaxFaces)
            : base(doc, foil, undoText, cursor, ExclusiveMode.first, Brivelin.CyCore.Tools.ToolPolygon.PolyType.normal)
        {
            this.flags = ToolFlags.noAdditionalData;
            // The constructor's face count is used as the roof limit.
            cntMaxRoofs = cntMaxFaces;
            CreateRoofSufaceBuffer(true);

            // A cursor passed in is used as given; line colour and width are set only for the
            // default cursor.
            if (cursor == null)
            {
                this.CursorLineColor = System.Drawing.Color.Red;
                this.CursorLineWidth = 2;
                CursorSelectRoof cursorRoof = new CursorSelectRoof(this);
                this.cursor = cursorRoof;
            }
        }


        /// <summary>
        /// Example with a limit of 2: clicking roof A, then A again (count stays 1), then B gives
        /// count 2 and finishes. A click on anything without a roof surface leaves the tool in
        /// progress.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            if (CurrRoofSurface != null)
            {
                BaseRoofSurface currSfear = CurrRoofSurface.Tag as BaseRoofSurface;
                if (currSfear != null)
                {
                    BaseRoofShape currRoof = currSfear.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    if (currRoof != null)
                    {
                        if (!roofList.Contains(currRoof))
                            roofList.Add(currRoof);

                        // Checked only after a roof is found, so a limit of 1 or less finishes on
                        // the first roof.
                        if (roofList.Count >= CntMaxRoofs)
                        {
                            // Returns the tool itself as the result, so the caller reads roofList
                            // from it.
                            resultingObject = this;
                            return Tool.Result.chooseFree;
                        }
                    }
                }
            }
            return Tool.Result.inProgress;
        }

        public int CntMaxRoofs
        {
            get { return cntMaxRoofs; }
        }
    }


    /// <summary>
    /// Picks one roof surface and returns itself. The count given to the constructor only chooses
    /// the default cursor's highlighting and is exposed through CntMaxFaces.
    /// </summary>
    public class ToolSelectRoofSurfaces : CadTool3dUniversal
    {
        /// <summary>
        /// COMPLETE_ROOF makes the default cursor highlight the whole roof. SINGLE_SURFACE and any
        /// other value highlight one surface.
        /// </summary>
        public const int COMPLETE_ROOF = 99999;
        public const int SINGLE_SURFACE = 1;

        int cntMaxFaces = 1;
        public string statusText = "";

        public ToolSelectRoofSurfaces(Document doc, BFoil foil, Tool calledTool, string undoText, Cursor cursor, int cntMaxFaces)
            : base(doc, foil, undoText, cursor, ExclusiveMode.first, Brivelin.CyCore.Tools.ToolPolygon.PolyType.normal)
        {
            this.flags = ToolFlags.noAdditionalData;
            this.cntMaxFaces = cntMaxFaces;
            CreateRoofSufaceBuffer(true);

            if (cursor == null)
            {
                this.CursorLineColor = System.Drawing.Color.Red;
                this.CursorLineWidth = 2;
                Cursor3dUniversal cursor3d = new Cursor3dUniversal(this);
                switch (cntMaxFaces)
                {
                    case SINGLE_SURFACE:
                        cursor3d.CursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;
                        break;
                    case COMPLETE_ROOF:
                        cursor3d.CursorFlags = Cursor3dUniversalFlags.roofUnderCursor;
                        break;
                    default:
                        cursor3d.CursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;
                        break;
                }
                this.cursor = cursor3d;
            }
        }

        /// <summary>
        /// Finishes on the first click that has a surface under the cursor, whatever cntMaxFaces
        /// is. The receiver reads CurrRoofSurface from the returned tool, as
        /// ToolRoofHolesBase.OnDataReceived does.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            if (CurrRoofSurface != null)
            {
                this.resultingObject = this;
                return Tool.Result.chooseFree;
            }
            return Tool.Result.inProgress;
        }

        public int CntMaxFaces
        {
            get { return cntMaxFaces; }
        }
    }
}
