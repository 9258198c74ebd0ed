/*
 * Lets the user pick NC elements with the mouse, keeps them in selectedObj and highlights them in
 * every view. TransferPoint snaps the clicked point to an NC element and stores a 3D hit point in
 * the element's node Tag. In 2D views that point is replaced by the crossing of two rays.
 * AddSelectedObject then toggles, appends or replaces entries depending on SelectionCount and
 * whether Shift is held. Return leaves the tool with the selection, while Escape clears it and
 * aborts the calling tool. Subclasses add right-click entries through FillMenu, and the status bar
 * joins statusText with statusTodo or a default prompt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using DortaRo.Elements;
using FenviVan.MelvaTix;
using Brivelin.CyVisu.Public;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Collections;
using System.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using Brivelin.PlugIns.RoofConsEx;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Common.Tools
{
    public class CadToolSelectElements : CadToolNestable
    {
        /// <summary>
        /// Current selection in picking order; when a fixed count is reached, the last entry is the
        /// one that gets replaced.
        /// </summary>
        public BaseObjectCollList selectedObj = new BaseObjectCollList();
        /// <summary>
        /// Prefix shown before the separator in the status bar.
        /// </summary>
        public string statusText = "";
        /// <summary>
        /// When empty, SetStatusbarText falls back to the default select prompt from the resources.
        /// </summary>
        public string statusTodo = "";

        public CadToolSelectElements(Document doc, BFoil foil, Tool calledTool, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, TypeList selTypeList)
            : base(doc, foil, undoText, calledTool, cursor, selTypeList)
        {
            flags = ToolFlags.Action;
        }

        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The result of LeaveObject is returned at once, so the base handler never sees
                // Return.
                return LeaveObject();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
            {
                // Shift turns on additive picking only when MultiSelect allows it; otherwise the
                // key falls through to the base handler.
                if (MultiSelect)
                {
                    ShiftSelectionActive = true;
                    return Tool.Result.Continue;
                }
            }

            // ESCape-Button close selection.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Highlights are removed with a screen update and the list is emptied before the
                // calling tool is told to abort, and the base handler still runs afterwards.
                CadTool3dUniversal.DeSelectObjects(true, document, selectedObj);
                selectedObj.Clear();

                // End of leave tool
                if (CalledTool != null)
                {
                    CalledTool.OnDeactivate(Tool.Result.Abort);
                }
            }

            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Tool.Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Releasing any key, not only Shift, ends additive picking.
            ShiftSelectionActive = false;
            return base.OnKeyUp(sender, e, viewMap);
        }

        public override Brivelin.CyCore.Tools.Tool.Result OnMouseUp(object sender,
                                                             System.Windows.Forms.MouseEventArgs e,
                                                             Brivelin.CyCore.IViewMapGeo viewMap,
                                                             System.Windows.Forms.ContextMenu contextMenu)
        {
            // The base handler runs for every button; its result is ignored and the tool always
            // continues.
            base.OnMouseUp(sender, e, viewMap, contextMenu);
            if (e.Button == MouseButtons.Right)
            {
                if (contextMenu != null)
                {
                    // The menu is kept in the tool so that FillMenu overrides can add their
                    // entries to it.
                    menu = contextMenu;

                    FillMenu();
                }
            }

            return Tool.Result.Continue;
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);

            document.ToolStack.Pop(Tool.Result.Finish);
        }

        /// <summary>
        /// Hook for subclasses to add context-menu entries; the base version adds nothing.
        /// </summary>
        public virtual void FillMenu()
        {
        }

        public void Menu_BarSelectionEnd(object sender, System.EventArgs e)
        {
            // With nothing selected, the menu command does nothing and the tool stays active.
            if (selectedObj.Count <= 0)
            {
                return;
            }

            ToolStack ts = document.ToolStack;
            if (ts != null)
            {
                // Finish runs before LeaveObject, and the result of LeaveObject is what the tool
                // stack pops with.
                Finish(true);
                ts.Pop(LeaveObject());
            }
        }

        // Functions
        public void DeSelectObjects(bool updateScreen)
        {
            // Removes the highlight from every object in selectedObj without changing the list.
            CadTool3dUniversal.DeSelectObjects(updateScreen, Document, selectedObj);
        }

        protected void AddSelectedObject(bool multiSelect, BaseObject obj)
        {
            // Screen updates and background drawing are suspended while the selection changes; the
            // finally block re-enables them only if this call did the locking.
            bool viewManLocked = Document.DisableAllViewMans(ViewManEnableToggleFlags.UpDateScreen
                                                              | ViewManEnableToggleFlags.DrawBackGround);

            try
            {
                // The whole old selection is un-highlighted first and the new list is
                // re-highlighted below, so a removed object loses its highlight.
                this.DeSelectObjects(false);

                // Is we deselect an selected object?
                if (selectedObj.IndexOf(obj) >= 0)
                {
                    // Clicking an object that is already selected removes it, whether or not Shift
                    // is held.
                    selectedObj.Remove(obj);
                }
                else
                {
                    // Is there an fixed count?
                    if (SelectionCount != 0 && selectedObj.Count >= SelectionCount && multiSelect != false)
                    {
                        // With a limit reached and Shift held, the newest pick replaces the last
                        // one: with SelectionCount 2 and [A,B], a Shift-click on C gives [A,C].
                        selectedObj.RemoveAt(selectedObj.Count - 1);
                        selectedObj.Add(obj);
                    }
                    else if (SelectionCount == 0 && multiSelect != false)
                    {
                        // No limit and Shift held: the object is appended.
                        selectedObj.Add(obj);
                    }
                    // In this case we replace the selection with the new selection.
                    else if (multiSelect)
                    {
                        // Reached with Shift held when a limit is set but not yet reached, so the
                        // object is appended as well.
                        selectedObj.Add(obj);
                    }
                    else
                    {
                        // Without Shift, the selection becomes just this object.
                        selectedObj.Clear();
                        selectedObj.Add(obj);
                    }
                }

                // The event carries the clicked object, even when that click has just removed it
                // from the list.
                FireOnSelectedObject(this, new ToolEventSenderArgs(obj));

                foreach (BaseObject curObj in selectedObj)
                {
                    foreach (ViewMan vMan in Document.ViewManContainer)
                    {
                        // Every remaining object is marked selected and drawn selected in each
                        // view manager.
                        curObj.IsSelected = true;
                        curObj.Select(vMan);
                    }
                }
            }
            finally
            {
                if (viewManLocked)
                {
                    Document.EnableAllViewMans(true);
                }
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Get NC element
            INcElement pln = SnapNcEleComponents(point);
            // When no NC element is near the point, nothing changes.
            if (pln != null)
            {
                (pln.Bough as NcBaseNode).Tag = point.Clone() as Vector3;

                // In 2D-Views we must determine the correct 3D-point 
                if (CurrentViewMap.ViewMan is ViewMan2D)
                {
                    // Get a NcPage of the selected plane
                    NcPage ncpg = new NcPage(pln.Bough, eRefPageTyp.skip, false);
                    // The element page's ray at 0,0 is intersected below with the view ray through
                    // the cursor.
                    RayXYZ ray = ncpg.GetRay(0, 0);

                    // Get the ray at the current cursor position
                    System.Drawing.Point dc = CurrentViewMap.WCtoDC(point);
                    // The world point is mapped to device coordinates so the view can build its
                    // viewing ray through that pixel.
                    Ray r = (CurrentViewMap as ViewMapGeo).GetViewRay(dc);
                    RayXYZ ray2 = new RayXYZ(false, r.origin, r.direction);

                    // Now we can compute the cross point
                    Vector3 cpl = RayXYZ.InterSectionTwoRays(ray, ray2);
                    // If the rays give no crossing, the Tag keeps the snapped point stored above.
                    if (cpl != null)
                    {
                        (pln.Bough as NcBaseNode).Tag = cpl;
                    }
                }

                // The Shift state decides between adding to the selection and replacing it.
                AddSelectedObject(ShiftSelectionActive, pln as BaseObject);
            }

            return Tool.Result.Continue;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            string todo = "";
            // An empty statusTodo selects the default prompt.
            if (statusTodo.Length < 1)
            {
                todo = ResourceHelper.GetString("strStatusSelectElements");
            }
            else
            {
                todo = statusTodo;
            }
            
            // Single-Selection 
            if (SelectionCount == 1)
            {
                // With exactly one element to pick, only the next-step hint follows the prompt.
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator") +
                                                                               todo + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolNextStep");
            }
            else
            {
                // For any other SelectionCount, the multi-select hint is inserted before the
                // next-step hint.
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator") +
                                                                               todo + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolSelectMulti") + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolNextStep");
            }
        }
    }
}
