/*
 * Selects beams along a line set by two clicks. The first click clears the selection, fixes the
 * line start and takes any beam under the cursor. The second click fixes the end, takes the beam
 * under it plus every beam NearestBeams finds crossing the line, and then leaves the tool. Between
 * clicks the line end follows the mouse, and ModifyCursorOnReplace hands the line object to a
 * replaced cursor. Each picked beam gets its hit point on Bough.Tag, and callers read selectedObj
 * and isDone.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    class ToolBeamSelectLine : ToolNestable
    {
        /// <summary>
        /// Set true only when Enter ends the tool; the second click sets it false before leaving.
        /// </summary>
        public bool isDone;

        /// <summary>
        /// Start (p1) and live end (p2) of the selection line.
        /// </summary>
        private Line3 lineA = new Line3();
        public BaseObjectCollList selectedObj = new BaseObjectCollList();
        public string statusText = "No ToolBeamsOnLine-Status!";

        public ToolBeamSelectLine(Document doc, BFoil foil, string undoText, Cursor cursor)
            : base(doc, foil, undoText, cursor, null)
        {
            try
            {
                flags = ToolFlags.sameViewMap;
                if (cursor == null)
                {
                    // Without a given cursor, a beam cursor is created that draws the line and the
                    // cross.
                    CursorBeamSelect cbs = new CursorBeamSelect(this);
                    cbs.cursorFlags = CursorBeamSelectFlags.boxed | CursorBeamSelectFlags.boxArrow | CursorBeamSelectFlags.line | CursorBeamSelectFlags.cross;
                    this.cursor = cbs;
                }
                else
                {
                    (cursor as CursorBeamSelect).cursorFlags |= CursorBeamSelectFlags.line | CursorBeamSelectFlags.cross;
                }
            }
            catch (Exception ex)
            {
                // Any setup failure, including a passed cursor that is not a CursorBeamSelect, is
                // only logged, so the tool is still constructed.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Returns the beams crossing the line and tags each with its crossing point. In 2D views a
        /// plane is built through p1 whose normal is the cross product of the line direction and
        /// the view ray. That plane therefore contains both the line and the view ray, so depth
        /// along the view does not matter.
        /// </summary>
        internal BaseObjectCollList NearestBeams(Line3 line)
        {
            BaseObjectCollList collRet;
            try
            {
                collRet = new BaseObjectCollList();
                if (CurrentViewMap is ViewMap2D)
                {
                    Matrix34 boxDim = null;
                    Vector3 boxTrn = null;

                    Ray ray = ((ViewMapGeo)CurrentViewMap).GetViewRay(line.p1);
                    Vector3 d = Vector3.Normalize(line.p2 - line.p1);
                    Vector3 dir = Vector3.CrossProduct(d, ray.direction);
                    PlanePN pln = new PlanePN(line.p1, dir);

                    // Top views test each beam's box X axis against that plane; beams without box
                    // parameters are skipped.
                    if (CurrentViewMap.ViewMan is ViewManTopView)
                    {
                        foreach (IBaseObject bo in foil.BaseObjectList)
                        {
                            BaseObject obj = (BaseObject)bo;
                            AECNcNodeElement elBeam = obj as AECNcNodeElement;
                            if (elBeam != null && elBeam.GetBoxParameter(out boxDim, out boxTrn))
                            {
                                RayXYZ rayTop = RayXYZ.GetXAxis(boxDim, boxTrn.x);
                                double lambda = rayTop.GetLambdaInterSection(pln);
                                Vector3 p = rayTop.Org + rayTop.Dir * lambda;
                                // A hit counts only if its ray parameter lies strictly between
                                // 0.00001 and 1.0 and the point also lies on the drawn segment.
                                // For example, lambda 0.5 with the point inside the segment is
                                // kept, while lambda 1.2 is not.
                                if (lambda > 0.00001 && lambda < 1.0 && line.OnLineSegment(p))
                                {
                                    elBeam.Bough.Tag = p;
                                    collRet.Add(elBeam);
                                }
                            }
                        }
                    }
                    else if (CurrentViewMap.ViewMan is ViewManSection)
                    {
                        // Section views use the beam's own piercing test, as the non-2D branch
                        // below does. A 2D view that is neither a top view nor a section yields an
                        // empty list.
                        Vector3 ipoint = new Vector3();
                        foreach (IBaseObject bo in foil.BaseObjectList)
                        {
                            BaseObject obj = (BaseObject)bo;
                            AECNcNodeElement elBeam = obj as AECNcNodeElement;
                            if (elBeam != null)
                            {
                                if (elBeam.IsPiercing(line, ref ipoint))
                                {
                                    // A new Vector3 is built, so each tag is its own object rather
                                    // than the ipoint variable reused across the loop.
                                    elBeam.Bough.Tag = new Vector3(ipoint);
                                    collRet.Add(elBeam);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Vector3 ipoint = new Vector3();
                    foreach (IBaseObject bo in foil.BaseObjectList)
                    {
                        BaseObject obj = (BaseObject)bo;
                        AECNcNodeElement elBeam = obj as AECNcNodeElement;
                        if (elBeam != null)
                        {
                            if (elBeam.IsPiercing(line, ref ipoint))
                            {
                                elBeam.Bough.Tag = new Vector3(ipoint);
                                collRet.Add(elBeam);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On any error the partial result is dropped and an empty list is returned.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                collRet = new BaseObjectCollList();
            }
            return collRet;
        }

        /// <summary>
        /// After the cursor is replaced, its line list is reset to hold only this tool's lineA.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            CursorBeamSelect cursorBeamSelect = this.Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null) return;
            cursorBeamSelect.ClearLines();
            cursorBeamSelect.AddLine(this.lineA);
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Enter ends the tool early with whatever selectedObj holds, marking isDone.
            if (e.KeyCode == Keys.Enter)
            {
                isDone = true;
                return LeaveObject();
            }
            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // The line end follows the mouse with zero snap tolerance; the clicks below use h
            // instead.
            lineA.p2 = SnapOnCurrentView(0.0d);
            return base.OnMouseMove(sender, e, viewMap);
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // The base result is ignored; this method decides its own return value.
            base.TransferPoint(point);
            const double h = 0.005;

            if (Step == 0)
            {
                // First click: start over, fix the line start and take the beam under the cursor,
                // if there is one.
                selectedObj.Clear();
                Step += 1;
                lineA.p1 = SnapOnCurrentView(h);
                AECNcNodeElement obj = SnapBeamComponents(point);
                if (obj != null)
                {
                    obj.Bough.Tag = new Vector3(point);
                    selectedObj.Add(obj);
                }
                return Result.empty;
            }

            isDone = false;
            // Second click: fix the end and add the clicked beam, then add each crossed beam that
            // is not already in the list.
            lineA.p2 = SnapOnCurrentView(h);
            AECNcNodeElement clickedBeam = SnapBeamComponents(point);
            if (clickedBeam != null)
            {
                clickedBeam.Bough.Tag = new Vector3(point);
                selectedObj.Add(clickedBeam);
            }

            BaseObjectCollList objs = NearestBeams(new Line3(lineA.p1, lineA.p2));
            foreach (IBaseObject obj in objs)
            {
                var crossedBeam = (BaseObject)obj;
                if (!selectedObj.Contains(crossedBeam))
                {
                    selectedObj.Add(crossedBeam);
                }
            }

            CursorBeamSelect cursorBeamSelect = this.Cursor as CursorBeamSelect;
            // Without a beam cursor the method returns without leaving; otherwise the drawn line
            // is cleared and the tool leaves.
            if (cursorBeamSelect == null) return Result.empty;
            cursorBeamSelect.ClearLines();
            return LeaveObject();
        }
        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            // Exiting pops this tool off the document's tool stack with a cancel result.
            this.document.ToolStack.Pop(Result.cancel);
        }
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            // Step 0 prompts for the start and any later step for the end; a negative step leaves
            // only the base text.
            if (Step == 0)
            {
                var msg = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolBeamsOnLineStart");
                Application.StatusbarText = msg;
            }
            else if (Step > 0)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolBeamsOnLineEnd");
            }
        }

    }
}
