/*
 * Lets the user pick beam elements by snapping and collects them in selectedObj, where
 * SelectionCount 0 means no limit and 1 a single pick. TransferPoint turns a snapped point into an
 * entry through AddSelectedObject, which raises OnSelectedObject and redraws the selection cursor.
 * A right click offers ending the selection or pushing a ToolBeamSelectLine, whose picks
 * OnDataReceived merges when it returns. Return, or the end menu item, hands this tool back as the
 * resulting object.
 */
using System;
using System.Windows.Forms;

using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore;

using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;

namespace FenviVan.MelvaTix.Elements.BeamTools {
	public class ToolBeamSelect : ToolNestable {
		public BaseObjectCollList selectedObj = new BaseObjectCollList();
		public string statusText = "";
		public string statusTodo="";
		
		public ToolBeamSelect(Document doc, BFoil foil, string undoText, 
			Brivelin.CyCore.Cursors.Cursor cursor, TypeList selTypeList) : base(doc, foil, undoText, cursor, selTypeList)
		{
			base.flags = ToolFlags.inputMask | ToolFlags.selectable;
			
			// A CursorBeamSelect is built only when no cursor is given; UpdateCursorFromSelection
			// does nothing for other cursor types.
			if( cursor == null ) {
				CursorBeamSelect cbs=new CursorBeamSelect(this);
				cbs.cursorFlags = CursorBeamSelectFlags.boxed | CursorBeamSelectFlags.boxArrow;
				this.cursor = cbs;
			}
		}


		public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			if( e.KeyCode == Keys.Return) {
				return LeaveObject();
			} else if( e.KeyCode == Keys.ShiftKey && SelectionCount != 1 ) {
				ShiftSelectionActive = true;
				return Result.Continue;
			}
			return base.OnKeyDown (sender, e, viewMap);
		}

		public override Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			ShiftSelectionActive = false;
			return base.OnKeyUp (sender, e, viewMap);
		}

		public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu) {
			base.OnMouseUp (sender, e, viewMap, contextMenu);

			// if mouse button (right) was pressed
			// show the pop-up context menu
			if((e.Button == MouseButtons.Right) && (contextMenu != null)) { 
				menu = contextMenu; 
				FillMenu( );
			}
			return Result.Continue;			// atToolResult.OK
		}


		public override void Menu_ExitClick (object sender, EventArgs e) {
			base.Menu_ExitClick (sender, e);
			this.Document.ToolStack.Pop(Result.Cancel);
		}

		
		/// <summary>
		/// Picking an object that is already selected removes it. Otherwise, with multiSelect on
		/// and the limit reached, the last entry is swapped out: SelectionCount 3 with three picked
		/// drops the third and appends the new one. With no limit, or below it, the object is
		/// appended. Without multiSelect the list is cleared first, so one object remains.
		/// </summary>
		protected void AddSelectedObject(bool multiSelect, BaseObject obj) {
			
			// if object already in selection
			if (selectedObj.IndexOf(obj)>=0) {
				selectedObj.Remove(obj);
			} else {
				if ((SelectionCount != 0) && (selectedObj.Count >= SelectionCount) && (multiSelect == true)) {
					selectedObj.RemoveAt(selectedObj.Count-1);
					selectedObj.Add(obj);
				} else if ((SelectionCount == 0) && (multiSelect == true)) {
					selectedObj.Add(obj);
				} else if( multiSelect == true) {
					selectedObj.Add(obj);
				} else {
					selectedObj.Clear();
					selectedObj.Add(obj);
				}
			}

			FireOnSelectedObject(this, new ToolEventSenderArgs(obj));

			UpdateCursorFromSelection();
		}

		internal virtual void UpdateCursorFromSelection() {
			CursorBeamSelect cbc=(Cursor as CursorBeamSelect);
			if( cbc == null ) return;

			cbc.ClearBeams();

			// The foreach casts each entry to AECNcNodeElement, so selectedObj is expected to hold
			// only such elements.
			foreach(AECNcNodeElement o in selectedObj) {
				cbc.AddBeam(o);
			}
		}

		

		protected override Result TransferPoint(Vector3 point) {
			AECNcNodeElement aSnapBeams = SnapBeamComponents(point);
			if(aSnapBeams != null) {
				// A copy of the pick position is stored on the Bough, so later changes to point do
				// not reach it.
				aSnapBeams.Bough.Tag = point.Clone() as Vector3;
				if(CurrentViewMap.ViewMan is ViewMan2D) {
					// In a 2D view the screen point has no depth. The view ray through it is
					// intersected with a ray from the element's page, and the result replaces the
					// stored point when the rays meet.
					NcPage page = new NcPage(aSnapBeams.Bough, eRefPageTyp.eRefPageTypx, false);
					RayXYZ ray1 = page.GetRay(0, 0);
					System.Drawing.Point p = CurrentViewMap.WCtoDC(point); 
					Ray r = (CurrentViewMap as ViewMapGeo).GetViewRay(p);
					RayXYZ ray2 = new RayXYZ(false, r.origin, r.direction);
					Vector3 newPoint = RayXYZ.InterSectionTwoRays(ray1, ray2);
					if(newPoint != null)
						aSnapBeams.Bough.Tag = newPoint;
				}
				AddSelectedObject(this.ShiftSelectionActive , aSnapBeams);
			}
			return Result.Continue;		// atToolResult.OK
		}
		
		public override void OnDataReceived(Result result) {
			base.OnDataReceived (result);

			// Each object picked by the returning ToolBeamSelectLine goes through the toggle in
			// multi mode, so objects that were already selected are removed again.
			ToolBeamSelectLine tbs = resultingObject as ToolBeamSelectLine;
			if( tbs != null ) {
				foreach (Brivelin.CyCore.BaseObject o in tbs.selectedObj)
				{
					AddSelectedObject(true, o);
				}
			}
		}

		public override void SetStatusbarText() {
			base.SetStatusbarText ();

			String todo="";
			// An empty statusTodo falls back to the default prompt. The multi-select hint is left
			// out when only one object may be picked.
			if( statusTodo.Length<1 ) {
				todo = ResourceHelper.GetString("statusToolBeamSelect");
			}else {
				todo = statusTodo;
			}

			if( SelectionCount == 1 ) {
				Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") +
					todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
			}else {
				Brivelin.CyCore.Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") +
					todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolSelectMulti")+ 
					ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
			}
		}
		
		public virtual void FillMenu() {
			menu.MenuItems.Add(0, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionEnd"), new EventHandler(Menu_BeamSelectionEnd)));
			menu.MenuItems.Add(1, new MenuItem("-"));
			if (this.SelectionCount != 1) {
				menu.MenuItems.Add(2, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionOverLine"), new EventHandler(Menu_BeamSelectionOverLine)));
				menu.MenuItems.Add(3, new MenuItem("-"));
			}
		}

		public void Menu_BeamSelectionOverLine(Object sender, EventArgs e) {

			ToolBeamSelectLine tbs = new ToolBeamSelectLine(this.Document, this.foil, this.undoText, this.cursor);
			tbs.statusText = statusText;
			
			ToolStack aToolStack = this.Document.ToolStack;
			if(aToolStack != null) 
				aToolStack.Push(tbs, true); // true is for unlimited tools
		}

		/// <summary>
		/// An empty selection makes this a no-op. Finish(true) counts as aborted, so ToolNestable
		/// does not raise onFinish. LeaveObject then makes this tool the result and returns
		/// Result.Return, which is passed to Pop.
		/// </summary>
		public void Menu_BeamSelectionEnd(Object sender, EventArgs e) {
			if (selectedObj.Count < 1)
				return;
			ToolStack aToolStack = this.Document.ToolStack;
			if(aToolStack != null) {
				Finish(true);			// != null d.h NULL Kommando wird nicht ausgelöst (gefeuert)
				aToolStack.Pop(LeaveObject());
			}
		}
	}
}
