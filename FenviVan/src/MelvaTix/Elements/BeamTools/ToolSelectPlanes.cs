/*
 * Collects one or more planes picked in the views. Each click snaps a plane together with the
 * object it came from and builds display triangles from that line, guide or element surface.
 * AddSelectedObject then toggles the plane in selectedPln and refreshes the cursor preview.
 * Holding Shift adds to the selection unless SingleSelection is set, and the context menu can push
 * a ToolSelectPlane3P whose plane comes back through OnDataReceived. Enter or the end menu item
 * leaves the tool, and callers read selectedPln.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenviVan.MelvaTix.Tools;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolSelectPlanes : ToolNestable
    {
        /// <summary>
        /// Planes in pick order; each plane's Point.Tag may hold its display triangles, and its Tag
        /// holds the snapped parent object.
        /// </summary>
        public List<PlanePN> selectedPln = new List<PlanePN>();
        public string statusText = "";
        /// <summary>
        /// Custom prompt; a null or empty value uses the default plane prompt.
        /// </summary>
        public string statusTodo = "";
        private bool singleSelection;

        public ToolSelectPlanes(Document doc, BFoil foil, string undoText, Cursor cursor)
            : base(doc, foil, undoText, cursor, null)
        {
            flags = ToolFlags.sameViewMap;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Enter)
                return LeaveObject();
            else if (e.KeyCode == Keys.ShiftKey)
            {
                // In single-selection mode Shift goes to the base handler instead of turning on
                // multi-select.
                if (!this.singleSelection)
                {
                    ShiftSelectionActive = true;
                    return Result.empty;
                }
            }
            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Releasing any key ends multi-select, not only Shift.
            ShiftSelectionActive = false;
            return base.OnKeyUp(sender, e, viewMap);
        }

        public override Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            base.OnMouseUp(sender, e, viewMap, contextMenu);
            if (e.Button == MouseButtons.Right)
            {
                if (contextMenu != null)
                {
                    this.menu = contextMenu;
                    AddMenuItems();
                }
            }
            return Result.empty;
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            this.document.ToolStack.Pop(Result.cancel);
        }

        protected Result AddSelectedObject(bool multiSelect, PlanePN pln)
        {
            // A plane counts as already selected when the new point lies within 0.0001 of it and
            // the normals point the same way, with a dot product within 0.0001 of 1. A flipped
            // normal counts as a different plane.
            int indexFound = -1;
            for (int i = 0; i < selectedPln.Count; i++)
            {
                double lenDelta = selectedPln[i].DistanceToPointAbs(pln.Point);
                if (lenDelta < 0.0001)
                {
                    double dot = Vector3.DotProduct(selectedPln[i].Normal, pln.Normal);
                    if (Util.Abs(dot - 1.0) < 0.0001)
                    {
                        indexFound = i;
                        break;
                    }
                }
            }

            if (indexFound >= 0)
            {
                // Picking a selected plane again removes it.
                selectedPln.RemoveAt(indexFound);
            }
            else
            {
                // With multi-select on and the list at or above SelectionCount, the last plane is
                // replaced. For example, with SelectionCount 2 and planes A and B, a Shift-pick of
                // C gives A, C.
                if (selectedPln.Count >= SelectionCount && multiSelect != false)
                {
                    selectedPln.RemoveAt(selectedPln.Count - 1);
                    selectedPln.Add(pln);
                }
                else if (multiSelect)
                {
                    selectedPln.Add(pln);
                }
                else
                {
                    // Without multi-select, the new plane replaces the whole selection.
                    selectedPln.Clear();
                    selectedPln.Add(pln);
                }
            }
            // The event fires for removals as well, carrying the picked plane.
            FireOnSelectedObject(this, new ToolEventSenderArgs(pln));
            RenewCursor();
            return Result.empty;
        }
        private void RenewCursor()
        {
            var cursorBeamSelect = Cursor as CursorBeamSelect;

            if (cursorBeamSelect == null)
                return;

            // The preview is rebuilt from scratch; planes without a triangle list on Point.Tag are
            // not drawn.
            cursorBeamSelect.ClearPlanes();
            foreach (PlanePN pln in selectedPln)
            {
                var tris = pln.Point.Tag as Triangle3List;
                if (tris != null)
                {
                    foreach (Triangle3 tri in tris)
                    {
                        // Each triangle is tagged with the plane's parent object before it is
                        // handed to the cursor.
                        tri.Tag = pln.Tag;
                    }
                    cursorBeamSelect.AddPlane(tris);
                }
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            object parentObj;
            try
            {
                // A click that snaps to no plane does nothing.
                PlanePN pln = SnapPlanePN(out parentObj);
                if (pln == null)
                {
                    return Result.empty;
                }

                // Lines and 3D guides give triangles built from the line, the plane and the
                // clicked point. AEC elements use the surface under the cursor, and any other
                // parent is ignored.
                if (parentObj is Line3)
                {
                    Line3 line = parentObj as Line3;
                    pln.Point.Tag = CreateTrianglesFromLine(line, pln, point);
                }
                else if (parentObj is BGuide3D)
                {
                    BGuide3D line = parentObj as BGuide3D;
                    var line3 = new Line3(line.P1, line.P2);
                    pln.Point.Tag = CreateTrianglesFromLine(line3, pln, point);
                }
                else if (parentObj is AECElement)
                {
                    var triList = CursorMulti3D.SurfaceUnderCursor(this, point);
                    if (triList == null)
                    {
                        return Result.empty;
                    }
                    pln.Point.Tag = triList;
                }
                else
                {
                    return Result.empty;
                }

                // The parent object is kept on the plane and copied onto its triangles by
                // RenewCursor.
                pln.Tag = parentObj;
                return AddSelectedObject(this.ShiftSelectionActive, pln);
            }
            catch (Exception ex)
            {
                // Errors are logged and the click is ignored.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return Result.empty;
            }
        }
        public override void OnDeactivate(Result result)
        {
            // The parent tool is told the sub-tool was canceled on every deactivation, whatever
            // the result.
            ToolNestable toolNestable = Parent;
            if (toolNestable != null)
            {
                toolNestable.SubToolCanceled();
            }
            base.OnDeactivate(result);
        }

        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            // The plane held by a returning three-point sub-tool is added in multi-select mode, so
            // it joins the selection instead of replacing it.
            if (this.resultingObject is ToolSelectPlane3P)
            {
                ToolSelectPlane3P t = this.resultingObject as ToolSelectPlane3P;
                if (t != null)
                {
                    AddSelectedObject(true, t.inputPlane);
                }
            }
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            string textSingle = "";
            if ((statusTodo == null || statusTodo.Length < 1))
            {
                if (!this.singleSelection)
                    textSingle = ResourceHelper.GetString("statusToolSelectPlanes");
                else textSingle = ResourceHelper.GetString("statusToolSelectPlane");
            }
            else
            {
                textSingle = statusTodo;
            }
            // Single-selection mode leaves out the multi-select hint.
            if (this.singleSelection)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + textSingle
                                         + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolLastStep");
            }
            else
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + textSingle
                                          + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolSelectMulti")
                                          + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolLastStep");
            }
        }

        private void AddMenuItems()
        {
            this.menu.MenuItems.Add(0, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionEnd"), new System.EventHandler(Menu_BeamSelectionEnd)));
            this.menu.MenuItems.Add(1, new MenuItem("-"));
            // The three-point item is offered only in multi-selection mode.
            if (!this.singleSelection)
            {
                this.menu.MenuItems.Add(2, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionPlane3P"), new System.EventHandler(Menu_BeamSelectionPlane3P)));
                this.menu.MenuItems.Add(3, new MenuItem("-"));
            }
        }

        public void Menu_BeamSelectionPlane3P(object sender, System.EventArgs e)
        {
            // The sub-tool shares this tool's document, foil, undo text, cursor and status prefix.
            ToolSelectPlane3P toolPlane3P = new ToolSelectPlane3P(document, foil, undoText, cursor as Cursor);
            toolPlane3P.statusText = statusText;
            ToolStack toolStack2 = this.document.ToolStack;
            if (toolStack2 != null)
            {
                toolStack2.Push(toolPlane3P,true);
            }
        }

        public void Menu_BeamSelectionEnd(object sender, System.EventArgs e)
        {
            // Ending needs at least one selected plane; otherwise the menu item does nothing.
            if (selectedPln.Count <= 0)
                return;
            ToolStack toolStack = this.document.ToolStack;
            if (toolStack != null)
            {
                Finish(true);
                toolStack.Pop(LeaveObject());
            }
        }

        public bool SingleSelection
        {
            get
            {
                return singleSelection;
            }
            set
            {
                singleSelection = value;
            }
        }
    }
}
