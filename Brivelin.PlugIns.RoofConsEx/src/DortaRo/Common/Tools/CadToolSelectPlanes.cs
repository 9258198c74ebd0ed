/*
 * Lets the user pick planes and shows the picked ones as triangles in the select-bar cursor.
 * TransferPoint snaps to a plane and the object under the cursor. It attaches triangles to
 * pln.Point.Tag, built from a line or guide or taken from the surface under the cursor, and stores
 * the snapped object in pln.Tag. AddSelectedObject removes a plane that matches an already
 * selected one within tolerance; otherwise it appends or replaces according to SelectionCount and
 * Shift. UpdateCursorPlanes then rebuilds the cursor's planes from the list. When the tool is
 * deactivated, its parent nestable tool is notified before the base runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using DortaRo.Elements;
using DortaRo.Elements.BarTools;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix;
using Brivelin.CyCore.Guides;
using Brivelin.PlugIns.RoofConsEx;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Common.Tools
{
    public class CadToolSelectPlanes : CadToolNestable
    {
	    /// <summary>
	    /// When true, pressing Shift does not enable additive picking and the status bar uses the
	    /// single-plane wording; the count itself is governed by SelectionCount.
	    /// </summary>
	    private	bool	singleSelection = false;
	    

        /// <summary>
        /// Each plane carries its triangles in Point.Tag and the snapped object in Tag;
        /// UpdateCursorPlanes reads both.
        /// </summary>
        public List<PlanePN> selectedPln = new List<PlanePN>();
	    public string		 statusText = "";
	    public string		 statusTodo = "";

	    public CadToolSelectPlanes(Document doc,BFoil foil,Tool calledTool,string undoText,Brivelin.CyCore.Cursors.Cursor cursor)
		    : base(doc,foil,undoText,calledTool,cursor)
	    {
		    flags = ToolFlags.Action;  // That's to prevent selects when drawing.

		    // With no cursor given, a boxed select-bar cursor with plane display is created; it is
		    // the only cursor type that UpdateCursorPlanes draws into.
		    if (cursor == null)
		    {
			    Cursor3dSelectBar cA = new Cursor3dSelectBar(this);
			    cA.cursorFlags = Cursor3dSelectBarFlags.boxed | Cursor3dSelectBarFlags.boxArrow | Cursor3dSelectBarFlags.plane;
			    this.cursor = cA;
		    }
        }

        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
	        if(e.KeyCode == System.Windows.Forms.Keys.Return)
	        {
		        // Return leaves the tool at once with LeaveObject's result.
		        return LeaveObject();
	        }
	        else if(e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
	        {
		        // In single-selection mode, Shift is passed to the base handler instead of
		        // enabling additive picking.
		        if(singleSelection == false)
		        {
			        ShiftSelectionActive = true;
			        return Tool.Result.Continue;
		        }
	        }

	        // ESCape-Button close selection.
	        if(e.KeyCode == System.Windows.Forms.Keys.Escape)
	        {
		        // End of leave tool
		        if (CalledTool != null)
		        {
			        // Unlike the element tool, Escape here does not clear selectedPln before the
			        // calling tool is aborted.
			        CalledTool.OnDeactivate(Tool.Result.Abort);
		        }
	        }

	        return base.OnKeyDown(sender, e, viewMap);
        }

        public override Tool.Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
	        // Any key release ends additive picking.
	        ShiftSelectionActive = false;
	        return base.OnKeyUp (sender,e,viewMap);
        }

        public override Brivelin.CyCore.Tools.Tool.Result OnMouseUp(object sender,
                                                                    System.Windows.Forms.MouseEventArgs e,
                                                                    Brivelin.CyCore.IViewMapGeo viewMap,
                                                                    System.Windows.Forms.ContextMenu contextMenu)
        {
	        base.OnMouseUp (sender,e,viewMap,contextMenu);
	        if(e.Button == MouseButtons.Right)
	        {
		        if(contextMenu != null)
		        {
			        // The context menu is kept, but nothing is added to it.
			        menu = contextMenu;
		        }
	        }

	        return Result.Continue;
        }

        //	Called when you hit ESCape (via ToolStack.ExitCurrentTool)
        public override void Menu_ExitClick(object sender,EventArgs e)
        {
	        base.Menu_ExitClick(sender,e);

	        // After the base exit handling, the tool is popped with Finish.
	        document.ToolStack.Pop(Tool.Result.Finish);
        }

        /// <summary>
        /// A new plane matches a selected one when its point lies within 0.0001 of that plane and
        /// their normals have a dot product within 0.0001 of 1. Opposite normals give a dot of -1,
        /// so such a plane is treated as new.
        /// </summary>
        protected Tool.Result AddSelectedObject(bool multiSelect,PlanePN pln)
        {
            // Get data for optimize
            int idxRemove = -1;

            for (int idx = 0; idx < selectedPln.Count; idx++)
            {
                // Get distance between the plane and the point
                double distance = selectedPln[idx].DistanceToPointAbs(pln.Point);

                // Check distance
                if (distance < 0.0001)
                {
                    // Get angle between the two planes
                    double dot = Vector3.DotProduct(selectedPln[idx].Normal, pln.Normal);

                    // Check angle
                    if (Brivelin.CyMath.Util.Abs(dot - 1) < 0.0001)
                    {
                        // Only the first matching plane is removed.
                        idxRemove = idx;
                        break;
                    }
                }
            }

            // Is we deselect an selected object?
            if (idxRemove >= 0)
            {
                selectedPln.RemoveAt(idxRemove);
            }
            else
            {
                // Is there an fixed count?
                if (SelectionCount > 0 && selectedPln.Count >= SelectionCount && multiSelect != false)
                {
                    // With a limit reached and Shift held, the last entry is replaced: with
                    // SelectionCount 1 and [P], a Shift-click on Q gives [Q].
                    selectedPln.RemoveAt(selectedPln.Count - 1);
                    selectedPln.Add(pln);
                }
                else if (multiSelect)
                {
                    // Shift held with room left or no limit: the plane is appended.
                    selectedPln.Add(pln);
                }
                else
                {
                    // Without Shift, the selection becomes just this plane.
                    selectedPln.Clear();
                    selectedPln.Add(pln);
                }
            }

            // The event carries the picked plane, even when the click removed it.
            FireOnSelectedObject(this, new ToolEventSenderArgs(pln));

            // The cursor is refreshed after every change so it shows exactly the current list.
            UpdateCursorPlanes();

	        return Tool.Result.Continue;
        }

        /// <summary>
        /// Update cursors 
        /// </summary>
        private void UpdateCursorPlanes()
        {
            // Remove all under-cursor-planes
            Cursor3dSelectBar csBar = Cursor as Cursor3dSelectBar;
            if(csBar == null)
            {
                return;
            }
            csBar.ClearPlanes();

            // Add all found planes
            foreach (PlanePN currentPln in this.selectedPln)
            {
                Triangle3List triangleList = currentPln.Point.Tag as Triangle3List;
                if(triangleList == null)
                {
                    continue;
                }

                foreach (Triangle3 tr in triangleList)
                {
                    // Each triangle is tagged with the plane's snapped object before the list goes
                    // to the cursor.
                    tr.Tag = currentPln.Tag;
                }

                csBar.AddPlane(triangleList);
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                object objLocal;
                // SnapPlanePN supplies both the plane and the object it was taken from; the
                // clicked point is only used below to build triangles.
                PlanePN pln = SnapPlanePN(out objLocal);

                if (pln == null)
                {
                    return Tool.Result.Continue;
                }

                // Is it a line
                if (objLocal is Line3)
                {
                    // Get line
                    Line3 currLine = objLocal as Line3;

                    // For a snapped line, the triangles shown for the plane are built from the
                    // line, the plane and the clicked point.
                    pln.Point.Tag = CreateTrianglesFromLine(currLine, pln, point);
                }
                else if (objLocal is BGuide3D)
                {
                    // Get line
                    BGuide3D vLine = objLocal as BGuide3D;
                    // A guide is turned into a Line3 from its two points so the same triangle
                    // helper can be used.
                    Line3 currLine = new Line3(vLine.P1, vLine.P2);

                    pln.Point.Tag = CreateTrianglesFromLine(currLine, pln, point);
                }
                else if (objLocal is AECElement)
                {
                    // Get normal and point
                    Triangle3List trRingList = Cursor3dUniversal.SurfaceUnderCursor(this, point);
                    // Without a surface under the cursor, nothing is selected.
                    if (trRingList == null)
                    {
                        return Tool.Result.Continue;
                    }

                    pln.Point.Tag = trRingList;
                }
                else
                {
                    // Any other snapped object type is ignored.
                    return Tool.Result.Continue;
                }

                // The snapped object is stored on the plane only for the three handled types.
                pln.Tag = objLocal;

                return AddSelectedObject(ShiftSelectionActive, pln);
            }
            catch (Exception exc)
            {
                // Any exception is logged at debug level with its stack trace only, and the tool
                // keeps running.
                Logging.Log(this, exc.StackTrace, LoggingType.Debug);

                return Tool.Result.Continue;
            }
        }

        public override void OnDeactivate(Tool.Result result)
        {
	        CadToolNestable n = Parent;
	        if(n != null)
	        {
		        // The parent is told the sub-tool was canceled for every result, including Finish.
		        n.SubToolCanceled();
	        }
	        base.OnDeactivate (result);  // Muss ganz am Schluß ausgeführt werden
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            string todo = "";
            // A null or empty statusTodo falls back to a prompt worded for one or many planes.
            if (statusTodo == null || statusTodo.Length < 1)
            {
                if (singleSelection == false)
                {
                    todo = ResourceHelper.GetString("strStatusToolSelectPlanes");
                }
                else
                {
                    todo = ResourceHelper.GetString("strStatusToolSelectPlane");
                }
            }
            else
            {
                todo = statusTodo;
            }

            // Single-Selection 
            if (singleSelection)
            {
                // This tool switches on singleSelection rather than on SelectionCount, and it ends
                // with the last-step hint.
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator") +
                                                                               todo + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolLastStep");
            }
            else
            {
                Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("strStatusSeparator") +
                                                                               todo + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolSelectMulti") + ResourceHelper.GetString("strStatusSpace") +
                                                                               ResourceHelper.GetString("strStatusToolLastStep");
            }
        }

        /// <summary>
        /// Setting this changes only Shift handling and the status text.
        /// </summary>
        public bool SingleSelection
        {
            get { return singleSelection; }
            set { singleSelection = value; }
        }
    }
}
