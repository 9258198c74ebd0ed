/*
 * A nested pick tool for bar elements. Each click goes through TransferPoint, which snaps to a
 * bar, toggles it in selectedObj through AddSelectedObject and stores the picked point on the
 * bar's node; RefreshCursor then redraws the selected bars in the select-bar cursor. Holding Shift
 * with MultiSelect on sets ShiftSelectionActive, which TransferPoint passes on as the multi-select
 * flag. The tool is left by Return or the menu end item through LeaveObject, or by the exit item,
 * which pops with CancelDispose.
 */
using System;
using System.Windows.Forms;

using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.PlugIns.RoofConsEx;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct;
using DortaRo.Common.Tools;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// Nested tool for picking bar elements by click; Return leaves with the current selection.
    /// </summary>
    public class BarToolSelect : CadToolNestable
    {
        /// <param name="calledTool">
        /// the tool that called
        /// </param>
        /// <param name="foil">
        /// BFoil.
        /// </param>
        public BarToolSelect(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, Brivelin.CyCore.Tools.Tool calledTool, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, TypeList selTypeList) :
            base(doc, foil, undoText, calledTool, cursor, selTypeList)
        {
            // This is an assignment rather than a bitwise OR, so allowKWindow is the only flag set
            // after this line.
            flags = ToolFlags.allowKWindow;

            // A default select-bar cursor is built only when the caller passes none; RefreshCursor
            // draws bars only into a Cursor3dSelectBar and returns early for any other cursor.
            if (cursor == null)
            {
                Cursor3dSelectBar bc = new Cursor3dSelectBar(this);
                bc.cursorFlags = Cursor3dSelectBarFlags.boxed | Cursor3dSelectBarFlags.boxArrow;
                this.cursor = bc;
            }

        }
        /// <summary>
        /// The order of entries matters, because a full multi-selection replaces the last entry.
        /// </summary>
        public BaseObjectCollList selectedObj = new BaseObjectCollList();
        /// <summary>
        /// Placed before the separator in the status bar text.
        /// </summary>
        public string statusText = "";
        /// <summary>
        /// When this is empty, the default select prompt from the resources is shown instead.
        /// </summary>
        public string statusTodo = "";
        public override Brivelin.CyCore.Tools.Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Return)
            {
                return LeaveObject();
            }
            else if (e.KeyCode == Keys.ShiftKey && MultiSelect == true)
            {
                // Shift turns on additive selection only when MultiSelect is set; returning here
                // keeps the base handler from seeing the key.
                ShiftSelectionActive = true;
                return Result.OK;
            }

            return base.OnKeyDown(sender, e, viewMap);
        }
        public override Brivelin.CyCore.Tools.Tool.Result OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Releasing any key, not only Shift, ends additive selection.
            ShiftSelectionActive = false;
            return base.OnKeyUp(sender, e, viewMap);
        }
        public override Brivelin.CyCore.Tools.Tool.Result OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {

            // The base result is ignored; this handler returns OK in every case.
            base.OnMouseUp(sender, e, viewMap, contextMenu);

            // On a right click the given context menu is stored and passed to FillMenu, which adds
            // nothing here.
            if (e.Button == MouseButtons.Right && contextMenu != null)
            {
                menu = contextMenu;
                FillMenu();
            }
            return Result.OK;
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);

            // The tool stack is popped with CancelDispose after the base exit handling has run.
            document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.CancelDispose);
        }

        /// <summary>
        /// Clicking a selected object deselects it. When a selection limit is reached in
        /// multi-select, the last entry is replaced. Without multi-select the selection is replaced
        /// by the clicked object.
        /// </summary>
        protected void AddSelectedObject(bool multiSelect, BaseObject obj)
        {
            if (selectedObj.IndexOf(obj) >= 0)
            {
                selectedObj.Remove(obj);
            }
            else if (SelectionCount != 0 && selectedObj.Count >= SelectionCount && multiSelect != false)
            {
                // For example, with SelectionCount 2, selection [A, B] and a Shift click on C, the
                // selection becomes [A, C].
                selectedObj.RemoveAt(selectedObj.Count - 1);
                selectedObj.Add(obj);
            }
            else if (SelectionCount == 0 && multiSelect != false)
            {
                // A SelectionCount of 0 means there is no limit.
                selectedObj.Add(obj);
            }
            else if (multiSelect)
            {
                // This branch is reached only when there is a limit and it has not yet been
                // reached.
                selectedObj.Add(obj);
            }
            else
            {
                selectedObj.Clear();
                selectedObj.Add(obj);
            }




                // The event fires for deselection as well as for selection.
                FireOnSelectedObject(this, new ToolEventSenderArgs(obj));


            RefreshCursor();
        }

        protected virtual void RefreshCursor()
        {
            Cursor3dSelectBar bc = this.Cursor as Cursor3dSelectBar;
            if (bc == null)
                return;
            bc.ClearBars();

            AECElement e;

            // Every selected object is cast to AECElement; only bar elements are drawn by the
            // cursor.
            foreach (IBaseObject obj in selectedObj)
            {
                // This is a direct cast, so an entry that is not an AECElement throws here.
                e = (AECElement)obj;
                if (e is IBarNcBaseElement)
                    bc.AddBar((e as IBarNcBaseElement));
            }
        }
        

        /// <summary>
        /// The clicked point is stored in the bar node's Tag. In 2D views it is replaced by the
        /// intersection of the view ray with the bar's frame ray, when they meet.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            NcNode node = null;
            IBarNcBaseElement bne = null;

            // When no bar is found, the selection and the node tag are left unchanged.
            bne = SnapBarComponents(point);
                
            if (bne != null)
            {
                node = bne.Bough;
                AddSelectedObject(ShiftSelectionActive, (bne as BaseObject));
            }
            
            if (node != null)
            {
                // A clone is stored, so later changes to the passed point do not reach the tag.
                node.Tag = point.Clone() as Vector3;

                if (CurrentViewMap.ViewMan is ViewMan2D)
                {
                    // The ray of the bar's frame page at (0, 0) is the line that the click is
                    // projected onto.
                    NcPage page = new NcPage(bne.Bough, eRefPageTyp.frame, false);

                    RayXYZ rxyz = page.GetRay(0, 0);

                    // The world point is turned back into a pixel so that the view can build its
                    // sight ray through that pixel.
                    System.Drawing.Point p = CurrentViewMap.WCtoDC(point);

                    Ray ray = (CurrentViewMap as ViewMapGeo).GetViewRay(p);
                    RayXYZ cray = new RayXYZ(false, ray.origin, ray.direction);

                    Vector3 p2 = RayXYZ.InterSectionTwoRays(rxyz, cray);
                    // When the rays do not meet, the tag keeps the cloned click point.
                    if (p2 != null)
                        node.Tag = p2;
                }
            }
            return Result.OK;
        }
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            string todo = "";

            if (statusTodo.Length < 1)
                todo = ResourceHelper.GetString("strStatusBarToolSelect");
            else
                todo = statusTodo;

            
            // With a limit of one object, the multi-select hint is left out of the text.
            if (SelectionCount == 1)
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator")
                                                          + todo + ResourceHelper.GetString("strStatusSpace") + ResourceHelper.GetString("strStatusToolNextStep");
            else
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator")
                                                          + todo + ResourceHelper.GetString("strStatusSpace")
                                                          + ResourceHelper.GetString("strStatusToolSelectMulti") + ResourceHelper.GetString("strStatusSpace") + ResourceHelper.GetString("strStatusToolNextStep");
        }
		#region Menufunctions
		//Zusatzmenü
		public virtual void FillMenu() 
		{ 
		}
        /// <summary>
        /// Does nothing until at least one object is selected.
        /// </summary>
        public void Menu_BarSelectionEnd(object sender, EventArgs e)
        {
            if (selectedObj.Count <= 0)
            {
                return;
            }

            ToolStack stack = document.ToolStack;
            if (stack != null)
            {
                // Finish runs before LeaveObject is evaluated, and LeaveObject's result becomes
                // the result that the stack is popped with.
                Finish(true);
                stack.Pop(LeaveObject());
            }
        }        
		#endregion
    }
}
