/*
 * Extends the side-face pick tool so its cursor shows every selected beam as a target, while
 * picking itself is inherited. The constructor repeats the base setup. UpdateCursorFromSelection
 * rebuilds the cursor's target list from the whole selection. The status bar text pairs the
 * beam-select prompt with the next-step hint, and adds the multi-select hint unless exactly one
 * selection is allowed.
 */
using System.Data;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Tools;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
  /// <summary>
  /// Side pick tool whose cursor marks every selected beam as a target.
  /// </summary>
  public class ToolBeamSelectSideTarget : ToolBeamSelectSide
  {
    //---------------------------------------------------------------------------
    // частичный конструктор
    //---------------------------------------------------------------------------
    public ToolBeamSelectSideTarget(Document doc, BFoil foil, string undoText,
                                              Cursor cursor,
                                              TypeList selTypeList)
                        : base(doc, foil, undoText, cursor, selTypeList)
    {
      this.flags = ToolFlags.autoOpaque;

      // When no cursor is given, the one built by the base constructor is replaced by a new cursor
      // with the same boxed and plane-boxing flags.
      if (cursor == null)
      {
        CursorBeamSelect curBSel = new CursorBeamSelect(this);
        curBSel.cursorFlags = CursorBeamSelectFlags.boxed |
                              CursorBeamSelectFlags.boxPlane;
        this.cursor =  curBSel;
      }
    }

    //---------------------------------------------------------------------------
    internal override void UpdateCursorFromSelection()
    {CursorBeamSelect curBSel = Cursor as CursorBeamSelect;

      // Without a beam-select cursor there is nothing to mark, so the method returns and the
      // selection stays as it is.
      if (curBSel == null)
        return;

      // Clearing first makes the target list match the current selection, so a deselected beam
      // does not stay marked.
      curBSel.ClearTargetBeams();

      foreach (BaseObject b in selectedObj)
      {
        // A direct cast is used, so every selected object must be a node element or this throws.
        AECNcNodeElement element = (AECNcNodeElement) b;
        curBSel.AddTargetBeam(new TargetBeam(element));
      }
    }

    //---------------------------------------------------------------------------
    public override void SetStatusbarText()
    {
      // The status bar text written by the base chain is overwritten by the assignments below.
      base.SetStatusbarText();

      string y = "";

      if (statusTodo.Length < 1)
      {
        y = ResourceHelper.GetString("statusToolBeamSelect");
      }
      else
      {
        y = statusTodo;
      }

      // SelectionCount is the allowed number of picks, not the current count; any value other than
      // 1, including 0, shows the multi-select hint.
      if (SelectionCount == 1)
      {
        Application.StatusbarText = statusText                   +
                                    ResourceHelper.GetString("statusSeparator") +
                                    y                            +
                                    ResourceHelper.GetString("statusSpace")     +
                                    ResourceHelper.GetString("statusToolNextStep");
      }
      else
      {
        Application.StatusbarText = statusText                   +
                                    ResourceHelper.GetString("statusSeparator") +
                                    y                            +
                                    ResourceHelper.GetString("statusSpace")     +
                                    ResourceHelper.GetString("statusToolSelectMulti") +
                                    ResourceHelper.GetString("statusSpace")     +
                                    ResourceHelper.GetString("statusToolNextStep");
      }
    }
  }
}
