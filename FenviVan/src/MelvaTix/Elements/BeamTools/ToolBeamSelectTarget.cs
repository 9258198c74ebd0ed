/*
 * Lets the user pick beams as targets by clicking them. Each click snaps to a beam component,
 * records the clicked point on that beam and adds the beam to the selection inherited from
 * ToolBeamSelect. UpdateCursorFromSelection copies the current selection into the beam cursor as
 * target beams. The status bar text changes with whether one or several beams may be selected.
 */
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Beams;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolBeamSelectTarget : ToolBeamSelect
    {
        public ToolBeamSelectTarget(Document doc, BFoil foil, string undoText, Cursor cursor, TypeList selTypeList)
            : base(doc, foil, undoText, cursor, selTypeList)
        {
            flags = ToolFlags.sameViewMap;
            // If no cursor is passed, a beam cursor is built that draws a boxed arrow and a plane;
            // a passed cursor is kept as given.
            if (cursor == null)
            {
                CursorBeamSelect cursorBeamSelect = new CursorBeamSelect(this);
                cursorBeamSelect.cursorFlags = CursorBeamSelectFlags.boxed | CursorBeamSelectFlags.boxArrow | CursorBeamSelectFlags.plane;
                this.cursor = cursorBeamSelect;
            }
        }
        internal override void UpdateCursorFromSelection()
        {
            // Rebuilds the cursor's target list from scratch each time. With any cursor that is
            // not a CursorBeamSelect, nothing happens.
            CursorBeamSelect cursorBeamSelect = Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null) return;
            cursorBeamSelect.ClearTargetBeams();
            foreach (IBaseObject b in this.selectedObj)
            {
                // Every selected object must be an AECNcNodeElement; any other type makes this
                // cast throw.
                AECNcNodeElement element = (AECNcNodeElement)b;
                cursorBeamSelect.AddTargetBeam(new TargetBeam(element));
            }
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            string textSingle = "";
            // An empty statusTodo falls back to the tool's default prompt.
            if (statusTodo.Length < 1)
            {
                textSingle = ResourceHelper.GetString("statusToolBeamSelectTarget");
            }
            else
            {
                textSingle = statusTodo;
            }
            // The multi-selection hint is left out only when SelectionCount is exactly 1.
            if (SelectionCount == 1)
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + textSingle
                                          + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
            }
            else
            {
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") + textSingle
                                          + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolSelectMulti")
                                          + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
            }
        }
        protected override Result TransferPoint(Vector3 point)
        {
            AECNcNodeElement element = SnapBeamComponents(point);
            if (element != null)
            {
                // A clone of the clicked point is stored on the beam's Bough.Tag, recording where
                // the beam was hit. A click that snaps to no beam adds nothing, and the method
                // always returns an empty result.
                element.Bough.Tag = point.Clone() as Vector3;
                AddSelectedObject(this.ShiftSelectionActive, element);
            }
            return Result.empty;
        }
    }

}
