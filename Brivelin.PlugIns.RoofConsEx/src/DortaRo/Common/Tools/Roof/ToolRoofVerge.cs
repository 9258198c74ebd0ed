/*
 * Interactive tool that places a verge on a roof surface through a chain of clicks counted in
 * clickStep. The first click picks a surface and derives the reference edge from its crease matrix
 * and section width. Later clicks settle P1, then P2, then the offset P3. Meanwhile
 * ModifyCursorOnReplace and SetPlumbPoints rebuild preview lines and polygons on each cursor
 * update from the same refEdge, targetPoint and Referenceplane. The last click stores the
 * horizontal overhang in the shared RoofDraggMainProperties and calls
 * BaseRoofDragg.CreateAndInsert. GetDistance and SetDistance read and set P1's offset along the
 * edge direction.
 */
using System;
using System.Text;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.RoofConsEx;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;


namespace DortaRo.Common.Tools.Roof
{
    public class ToolRoofVerge : CadTool3dUniversal
    {
        /// <summary>
        /// Drag settings taken from the application's registered base properties, or a private
        /// instance when none is registered. The final click writes CircaOverhang into it and
        /// passes it to CreateAndInsert.
        /// </summary>
        private RoofDraggMainProperties dataHandle;
        /// <summary>
        /// Click state: 0 while choosing a surface, 2 after the first accepted click, then 3, 4 and
        /// 5 with each further click. Previews, cursor flags and status text all branch on it.
        /// </summary>
        private int clickStep = 0;
        /// <summary>
        /// Surface picked by the first click; without it the final click creates nothing.
        /// </summary>
        private BaseRoofSurface roofSurface;
        /// <summary>
        /// Outline of a roof surface lifted to its shape's level height. Its Tag holds the surface,
        /// so the hover code can tell when the cached outline belongs to a different surface.
        /// </summary>
        private Poly3 refPoly3 = new Poly3();
        /// <summary>
        /// Preview geometry, cleared and refilled on every cursor update and exposed through
        /// CursorPolyList and CursorLines.
        /// </summary>
        private Poly3List cursorPolyList = new Poly3List();
        private Line3List cursorLines = new Line3List();

        public ToolRoofVerge(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.oneToolTransaction, ToolPolygon.PolyType.type3d)
        {
            // Assignment replaces whatever flags the base constructor set.
            flags = ToolFlags.noAutoStart;

            // Reuses registered drag properties when the lookup finds them; a fresh instance is
            // used if it returns null.
            dataHandle = (RoofDraggMainProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(RoofDraggMainProperties), 0);
            if (dataHandle == null)
                dataHandle = new RoofDraggMainProperties();

            CreateRoofSufaceBuffer(true);

            CursorRoofVerge cv = new CursorRoofVerge(this);
            cursor = cv;

            CursorLineColor = System.Drawing.Color.Red;
            CursorLineWidth = 2;

            // Flags are cleared to zero before each new set is assigned; the same pattern recurs
            // at every step change below.
            UniversalCursor3D.CursorFlags = 0;
            UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;
        }

        #region methods

        #region overrides

        #region menu

        public override void Menu_CancelClick(object sender, System.EventArgs e)
        {
            UpdateAllViews(ViewUpdateReason.normalUpdate);
            document.ToolStack.Pop(Result.cancel);
        }

        #endregion menu

        #region values

        /// <summary>
        /// Measures P1 against a plane. The plane passes through the point PerpendicularPoint gives
        /// for P3 on refEdge and takes the edge direction as its normal. Example: refEdge from
        /// (0,0,0) to (10,0,0), that point (3,0,0) and P1 at (5,0,0) give the plane x = 3 and a
        /// distance of 2. An exception leaves dis at 0 and returns false.
        /// </summary>
        public override bool GetDistance(out double dis)
        {
            dis = 0.0;
            try
            {
                Vector3 intersection = PerpendicularPoint(refEdge.p1, refEdge.p2, P3);
                PlanePN plane = new PlanePN(intersection, Vector3.Normalize(refEdge.p2 - refEdge.p1));
                dis = plane.DistanceToPoint(P1);
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Inverse of GetDistance: P1 becomes the base point plus dis along the edge direction, so
        /// base (3,0,0), normal (1,0,0) and dis 2 give P1 (5,0,0). targetPoint is first reduced to
        /// its PerpendicularPoint on the line from the base point to P3, then shifted by the same
        /// vector, so it moves with P1.
        /// </summary>
        public override bool SetDistance(double dis)
        {
            try
            {
                Vector3 intersection = PerpendicularPoint(refEdge.p1, refEdge.p2, P3);

                PlanePN plane = new PlanePN(intersection, Vector3.Normalize(refEdge.p2 - refEdge.p1));
                Vector3 vdis = plane.Normal * dis;
                P1 = intersection + vdis;

                Vector3 perpendicularPoint = PerpendicularPoint(intersection, P3, targetPoint);
                targetPoint = perpendicularPoint + vdis;
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        #endregion values

        /// <summary>
        /// Runs on each cursor update. The preview lists start empty, the cached outline is rebuilt
        /// only when the hovered surface differs from refPoly3.Tag, and SetPlumbPoints appends the
        /// step-specific lines last.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            cursorLines.Clear();
            cursorPolyList.Clear();

            if (CurrRoofSurface != null)
            {
                // Comparing tags means the outline copy and translation run once per surface, not
                // on every cursor move.
                if (refPoly3 == null || (refPoly3.Tag != ((Poly3W)CurrRoofSurface).Tag))
                {
                    BaseRoofSurface surface = ((Poly3W)CurrRoofSurface).Tag as BaseRoofSurface;
                    if (surface != null)
                    {
                        BaseRoofShape parentShape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (parentShape != null)
                        {
                            refPoly3 = new Poly3(((AECRoofSurface)surface).RoofSurface);
                            // Lifted by the parent shape's GetLevelZ so the preview outline sits
                            // at that shape's level.
                            refPoly3.Translate(0, 0, ((AECRoofElement)parentShape).GetLevelZ());
                            refPoly3.Tag = surface;
                        }
                    }
                }
            }

            // Step 0 outlines the hovered surface and step 2 shows the reference edge; steps 3 and
            // 4 draw only through SetPlumbPoints.
            if (clickStep == 0)
            {
                if (CurrRoofSurface != null)
                {
                    cursorPolyList.Add(refPoly3);
                }
            }
            else if (clickStep == 2)
            {
                cursorLines.Add(new Line3(RefEdge));
            }

            SetPlumbPoints();
        }

        /// <summary>
        /// clickStep is incremented before branching, so the first click arrives at 1 and each
        /// later click moves the step from 2 to 3, 4 and 5. Returns Result.noResult to keep
        /// collecting points, Result.ok after inserting, and Result.cancel when an exception is
        /// caught.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            try
            {
                clickStep++;

                base.TransferPoint(point);
                // A missing reference plane also routes the click here, so the plane and edge are
                // set up before later steps read them.
                if (Referenceplane == null || clickStep == 1)
                {
                    CursorLineWidth = 1;
                    // Step 1 lasts only until here; the tool goes straight to 2 unless the surface
                    // is rejected below.
                    clickStep = 2;
                    SetReferencePlane(point);
                    SetTargetPoint(this.CurrentViewMap as ViewMapGeo);

                    roofSurface = ((Poly3W)CurrRoofSurface).Tag as BaseRoofSurface;
                    if (roofSurface != null)
                    {
                        BaseRoofCrease roofCrease = roofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                        if (roofCrease != null)
                        {
                            BaseRoofShape parentShape = roofCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            if (parentShape != null)
                            {
                                refPoly3 = new Poly3(((AECRoofSurface)roofSurface).RoofSurface);
                                refPoly3.Translate(0, 0, ((AECRoofElement)parentShape).GetLevelZ());
                                refPoly3.Tag = roofSurface;
                                // Edge length used when no section is found; otherwise the
                                // section's ReferenceEdge length replaces it.
                                double width = 1;
                                BaseRoofSection roofSection = roofCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                                if (roofSection != null)
                                {
                                    width = (roofSection.SectionProperties.Data as RoofSection).ReferenceEdge.Length;
                                }

                                Matrix34 m = roofCrease.GetGlobalMatrix();
                                // The reference edge starts at the crease's global origin; its far
                                // end comes from the same matrix and the width found above.
                                refEdge = new Line3(m.Origin, m.MultPointX(width));
                            }
                        }
                        else
                        {
                            // A surface without a crease parent is rejected: the step resets to 0
                            // so the next click picks again, and noResult keeps the tool running.
                            clickStep = 0;
                            return Result.noResult;
                        }
                    }
                    // Points the base class gathered for the pick click are discarded before
                    // measuring starts, and the cursor switches from surface picking to crosswire
                    // with edge and plumb-edge aids.
                    Poly.Points.Clear();
                    UniversalCursor3D.CursorFlags = 0;
                    UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.edgeAndPlumbEdge;
                }
                else if (clickStep == 3)
                {
                    UniversalCursor3D.CursorFlags = 0;
                    UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.edgeAndPlumbEdge;
                }
                else if (clickStep == 4)
                {
                    // Third click: SetPlumbPoints runs once more at step 4 to set P3 from this
                    // click's target; a false return cancels the tool.
                    if (!SetPlumbPoints())
                        return Result.cancel;
                }
                else if (clickStep >= 5)
                {
                    // Final click: the overhang is the horizontal distance from the target to the
                    // reference edge, measured on copies with z set to 0 so heights do not count.
                    // Example: with the edge on the x axis, target (4,1.5,2.7) and foot point
                    // (4,0,0), the overhang is 1.5.
                    Line3 refEdge2 = new Line3(refEdge);
                    Vector3 targPnt = new Vector3(targetPoint);
                    refEdge2.p1.z = refEdge2.p2.z = targPnt.z = 0;
                    Vector3 int1 = PerpendicularPoint(refEdge2.p1, refEdge2.p2, targPnt);
                    double dis = int1.GetDistanceTo(targPnt);

                    dataHandle.CircaOverhang = dis;

                    // Without a picked surface nothing is created and noResult is returned, so
                    // further clicks land here again.
                    if (roofSurface != null)
                    {
                        BaseRoofDragg.CreateAndInsert(P1, P2, P3, document, foil, UndoTextRef, roofSurface, dataHandle);
                        return Result.ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return Result.cancel;
            }

            return Result.noResult;
        }

        /// <summary>
        /// Fills the preview for the current step from refEdge and targetPoint. As a side effect it
        /// sets P1 at step 2, P2 at step 3 or P3 at step 4. Returns false only when an exception is
        /// caught, which TransferPoint turns into a cancel.
        /// </summary>
        protected bool SetPlumbPoints()
        {
            try
            {
                if (refEdge != null)
                {
                    if (clickStep == 2)
                    {
                        // Step 2: P1 follows the target's perpendicular point on the edge, falling
                        // back to the edge start when none is returned, and P3 is the target
                        // itself.
                        Vector3 intersection = PerpendicularPoint(refEdge.p1, refEdge.p2, targetPoint);
                        if (intersection != null)
                        {
                            P1 = new Vector3(intersection);
                            P3 = new Vector3(targetPoint);
                        }
                        else
                        {
                            P1 = new Vector3(refEdge.p1);
                            P3 = new Vector3(targetPoint);
                        }
                        // Segments of 0.001 or less are skipped here and below, so no zero-length
                        // lines reach the preview.
                        if (P1.GetDistanceTo(P3) > 0.001)
                            CursorLines.Add(new Line3(P1, P3));
                    }
                    else if (clickStep == 3)
                    {
                        Vector3 gib = PerpendicularPoint(refEdge.p1, refEdge.p2, this.TargetPoint);
                        if (gib != null)
                        {
                            // Step 3 updates P2 in place rather than replacing the Vector3
                            // instance.
                            P2.CopyValuesFrom(gib);
                            CursorLines.Add(new Line3(refEdge.p1, refEdge.p2));

                            Line2 refEdge2d = new Line2(refEdge);
                            Vector2 targetPntVect = new Vector2(this.TargetPoint);
                            // Offset width is the negated 2D distance from edge to target, and
                            // anything below 0.1 falls back to 1. Example: a distance of -2.5
                            // gives 2.5, while 3 gives -3, which becomes 1.
                            double firstVertialWidth = -refEdge2d.GetDistanceTo(targetPntVect);
                            if (firstVertialWidth < 0.1)
                                firstVertialWidth = 1;

                            Vector3 dirVect = Vector3.Normalize(refEdge.GetDirection());
                            // (dir.y, -dir.x, 0) is the edge direction turned a quarter turn
                            // clockwise in plan: direction (1,0,0) and width 2 give (0,-2,0).
                            Vector3 offsetVect = new Vector3(dirVect.y, -dirVect.x, 0) * firstVertialWidth;
                            if (offsetVect.Length > 0.001)
                            {
                                Line3 fistEdge = new Line3(refEdge.p1 + offsetVect, refEdge.p2 + offsetVect);
                                Vector3 perpPnt1 = PerpendicularPoint(fistEdge.p1, fistEdge.p2, P1);
                                Vector3 perpPnt2 = PerpendicularPoint(fistEdge.p1, fistEdge.p2, P2);
                                if (perpPnt1 != null && perpPnt2 != null)
                                {
                                    // Both offset points pass through PiercingVertialWidthPlane
                                    // with the reference plane's point and normal before they are
                                    // drawn.
                                    perpPnt1 = Vector3.PiercingVertialWidthPlane(perpPnt1, Referenceplane.Point, Referenceplane.Normal);
                                    perpPnt2 = Vector3.PiercingVertialWidthPlane(perpPnt2, Referenceplane.Point, Referenceplane.Normal);

                                    if (P1.GetDistanceTo(perpPnt1) > 0.001)
                                        CursorLines.Add(new Line3(P1, perpPnt1));

                                    if (perpPnt1.GetDistanceTo(perpPnt2) > 0.001)
                                        CursorLines.Add(new Line3(perpPnt1, perpPnt2));

                                    if (perpPnt2.GetDistanceTo(P2) > 0.001)
                                        CursorLines.Add(new Line3(perpPnt2, P2));
                                }
                            }
                        }
                    }
                    else if (clickStep == 4)
                    {
                        Vector3 gib = PerpendicularPoint(refEdge.p1, refEdge.p2, this.TargetPoint);
                        if (gib != null)
                        {
                            Line2 refEdge2d = new Line2(refEdge);
                            Vector2 targetPntVect = new Vector2(this.TargetPoint);
                            // Same width as step 3 but without the fallback: values below 0.001
                            // become 0, so no offset is drawn and P3 ends up equal to P1.
                            double firstVertialWidth = -refEdge2d.GetDistanceTo(targetPntVect);
                            if (firstVertialWidth < 0.001)
                                firstVertialWidth = 0;

                            CursorLines.Add(new Line3(refEdge.p1, refEdge.p2));
                            if (roofSurface != null && refPoly3 != null)
                                 CursorPolyList.Add(refPoly3);

                            Vector3 dirVect = Vector3.Normalize(refEdge.GetDirection());
                            Vector3 offsetVect = new Vector3(dirVect.y, -dirVect.x, 0) * firstVertialWidth;
                            if (offsetVect.Length > 0.001)
                            {
                                Line3 fistEdge = new Line3(refEdge.p1 + offsetVect, refEdge.p2 + offsetVect);
                                Vector3 perpPnt1 = PerpendicularPoint(fistEdge.p1, fistEdge.p2, P1);
                                Vector3 perpPnt2 = PerpendicularPoint(fistEdge.p1, fistEdge.p2, P2);

                                if (perpPnt1 != null && perpPnt2 != null)
                                {
                                    perpPnt1 = Vector3.PiercingVertialWidthPlane(perpPnt1, Referenceplane.Point, Referenceplane.Normal);
                                    perpPnt2 = Vector3.PiercingVertialWidthPlane(perpPnt2, Referenceplane.Point, Referenceplane.Normal);

                                    if (P1.GetDistanceTo(perpPnt1) > 0.001)
                                        CursorLines.Add(new Line3(P1, perpPnt1));

                                    if (perpPnt1.GetDistanceTo(perpPnt2) > 0.001)
                                        CursorLines.Add(new Line3(perpPnt1, perpPnt2));

                                    if (perpPnt2.GetDistanceTo(P2) > 0.001)
                                        CursorLines.Add(new Line3(perpPnt2, P2));

                                    // The closed quad P1, P2, perpPnt2, perpPnt1 previews the
                                    // strip between the edge segment and its offset. It is drawn
                                    // only when both the width and P1–P2 exceed 0.001.
                                    if (firstVertialWidth > 0.001)
                                        if (P1.GetDistanceTo(P2) > 0.001)
                                        {
                                            Poly3 splitPoly = new Poly3();
                                            splitPoly.Points.Add(P1);
                                            splitPoly.Points.Add(P2);
                                            splitPoly.Points.Add(perpPnt2);
                                            splitPoly.Points.Add(perpPnt1);
                                            splitPoly.Closed = true;
                                            cursorPolyList.Add(splitPoly);
                                        }
                                }
                            }
                            // P3 is set even when offsetVect is too short to draw, so the final
                            // click still has an offset point.
                            P3 = P1 + offsetVect;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>  Displays information in the status bar  </summary>
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            // Only steps 0, 2 and 3 set a message; at step 4 and later the text left by the base
            // call stays.
            if (clickStep == 0)
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strRoofVergeSelect");
            else if (clickStep == 2)
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strRoofVerge1");
            else if (clickStep == 3)
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strRoofVerge2");
        }
        #endregion overrides

        #endregion methods

        #region properties

        /// <summary>
        /// Setting this from outside changes which preview, cursor flags and click handling apply
        /// next.
        /// </summary>
        public int ClickStep
        {
            get { return clickStep; }
            set { clickStep = value; }
        }

        /// <summary>
        /// Same list instance as cursorPolyList, so callers see the live preview that each cursor
        /// update clears and refills.
        /// </summary>
        public Poly3List CursorPolyList
        {
            get { return cursorPolyList; }
        }

        public Line3List CursorLines
        {
            get { return cursorLines; }
        }

        #endregion properties
    }
}
