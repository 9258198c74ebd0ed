/*
 * Lets the user define a plane by clicking three points, which fill a triangle's corners in order.
 * Until the third click, the third corner follows the mouse so the beam cursor can preview the
 * plane. Enter (after at least two clicks) or the context-menu end item turns the triangle into a
 * plane through its first point with the triangle's normal. It stores the triangle on the plane
 * point's Tag and leaves the tool. The owning tool reads inputPlane afterwards, as
 * ToolSelectPlanes does in OnDataReceived.
 */
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Tools;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolSelectPlane3P : ToolNestable
    {
        /// <summary>
        /// Set only when Enter finishes the tool; the menu finish leaves it unchanged.
        /// </summary>
        public bool isDone;
        public PlanePN inputPlane = new PlanePN();
        public string statusText = "";

        /// <summary>
        /// Triangle whose corners p1, p2 and p3 are filled by successive clicks.
        /// </summary>
        private Triangle3 tri = new Triangle3();

        public ToolSelectPlane3P(Document doc, BFoil foil, string undoText, Cursor cursor)
            : base(doc, foil, undoText, cursor, null)
        {
            flags = ToolFlags.sameViewMap;
            // The passed cursor must be a CursorBeamSelect; a null or any other cursor makes this
            // assignment throw.
            CursorBeamSelect cbs = cursor as CursorBeamSelect;
            cbs.cursorFlags = CursorBeamSelectFlags.boxed | CursorBeamSelectFlags.boxArrow | CursorBeamSelectFlags.plane;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Two clicks are enough, since p3 then holds the last mouse position; with fewer
                // clicks Enter goes to the base handling.
                if (Step >= 2)
                {
                    inputPlane = new PlanePN(tri.p1, tri.Normal);
                    Triangle3List lst = new Triangle3List();
                    lst.Add(tri);
                    inputPlane.Point.Tag = lst;
                    isDone = true;
                    return LeaveObject();
                }
            }

            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            // On a right click with a context menu, the end item is added at the top of the menu.
            // The method always returns an empty result and ignores the base result.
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

        public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // IsCursor is cleared by the third click, which freezes p3 and the preview.
            if (IsCursor)
            {
                tri.p3 = SnapOnCurrentView(0.0d);
                RenewCursor();
                UpdateAllViews(ViewUpdateReason.InteractiveDrawing);
            }

            return base.OnMouseMove(sender, e, viewMap);
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            this.document.ToolStack.Pop(Result.cancel);
        }

        private void RenewCursor()
        {
            CursorBeamSelect cursorBeamSelect = this.Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null) return;

            // Each call adds a new one-triangle list holding the live tri to the cursor's planes.
            Triangle3List lst = new Triangle3List();
            lst.Add(tri);
            cursorBeamSelect.AddPlane(lst);

        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Steps 0, 1 and 2 fill p1, p2 and p3 in turn; further clicks change nothing.
            if (Step == 0)
            {
                Step += 1;
                tri.p1 = SnapOnCurrentView(0.0d);
                return Result.empty;
            }

            if (Step == 1)
            {
                Step += 1;
                tri.p2 = SnapOnCurrentView(0.0d);
                return Result.empty;
            }

            if (Step == 2)
            {
                Step += 1;
                tri.p3 = SnapOnCurrentView(0.0d);
                this.IsCursor = false;
                return Result.empty;
            }

            return Result.empty;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            if (Step == 0)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolSelectPlane3P1");
            }
            else if (Step == 1)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolSelectPlane3P2");
            }
            else if (Step == 2)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolSelectPlane3P3");
            }
            else
            {
                // After the third click the prompt announces the final step.
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + ResourceHelper.GetString("statusToolSelectPlane3P") +
                    ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolLastStep");
            }
        }

        private void AddMenuItems()
        {
            // The end item goes first, followed by a separator, at the top of the menu.
            this.menu.MenuItems.Add(0, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionEnd"), new System.EventHandler(Menu_BeamSelectionEnd)));
            this.menu.MenuItems.Add(1, new MenuItem("-"));
        }

        public void Menu_BeamSelectionEnd(object sender, System.EventArgs e)
        {
            // Builds the plane the same way Enter does, but without checking Step, then finishes
            // and pops the tool with its leave result.
            inputPlane = new PlanePN(tri.p1, tri.Normal);
            Triangle3List lst = new Triangle3List();
            lst.Add(tri);
            inputPlane.Point.Tag = lst;
            ToolStack toolStack = this.document.ToolStack;
            if (toolStack != null)
            {
                Finish(true);
                toolStack.Pop(LeaveObject());
            }
        }
    }
}
