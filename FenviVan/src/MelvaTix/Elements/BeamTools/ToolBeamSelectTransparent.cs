/*
 * Beam pick tool whose cursor draws the selected beams as transparent in the document. When no
 * cursor is given, the constructor installs a cursor that is only boxed. UpdateCursorFromSelection
 * clears all transparent beams against the document and then adds one transparent beam per
 * selected object, so the display follows the selection. OnDeactivate undoes the transparency when
 * the tool ends without a resulting object, before the base deactivation runs. The status bar text
 * is built as in the other beam pick tools.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;

using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
  /// <summary>
  /// Beam pick tool whose cursor draws the selected beams as transparent.
  /// </summary>
  public class ToolBeamSelectTransparent : ToolBeamSelect
  {
    //---------------------------------------------------------------------------
    // частичный конструктор
    //---------------------------------------------------------------------------
    public ToolBeamSelectTransparent(Document doc, BFoil foil, string undoText,
                                               Cursor cursor,
                                               TypeList selTypeList)
                           : base(doc, foil, undoText, cursor,  selTypeList)
    {
      this.flags = ToolFlags.autoOpaque;

      if (cursor == null)
      {
        CursorBeamSelect curBSel = new CursorBeamSelect(this);
        // Only the boxed flag is set, without the plane or arrow flags the side and target tools
        // use, so no face plane or arrow is requested.
        curBSel.cursorFlags = CursorBeamSelectFlags.boxed;
        this.cursor =  curBSel;
      }
    }

    //---------------------------------------------------------------------------
    public override void OnDeactivate(Result result)
    {
      // Transparency is cleared only when the tool ends without a result, so a finished pick
      // leaves the beams as the cursor set them.
      if (ResultingObject == null)
      {
        // The cursor is read through the Cursor property, so a cursor passed in by the caller is
        // also cleared, provided it is a beam-select cursor.
        CursorBeamSelect curBSel = Cursor as CursorBeamSelect;

        if (curBSel != null)
          curBSel.ClearTransparentBeams(Document);
      }

      // The base deactivation runs after the cleanup in every case, whatever the result.
      base.OnDeactivate(result);
    }

    //---------------------------------------------------------------------------
    internal override void UpdateCursorFromSelection()
    {
      CursorBeamSelect curBSel = Cursor as CursorBeamSelect;

      // Without a beam-select cursor nothing is drawn transparent, so there is nothing to rebuild.
      if (curBSel == null)
        return;

      // The old transparent beams are cleared against the document before the current selection is
      // re-added.
      curBSel.ClearTransparentBeams(Document);

      // Every selected object is cast directly, so a selected object that is not a node element
      // throws here, after the old transparency has already been cleared.
      foreach (BaseObject b in selectedObj)
      {AECNcNodeElement element = (AECNcNodeElement) b;

        // The document passed here is the same one later given to ClearTransparentBeams when the
        // transparency is undone.
        curBSel.AddTransparentBeam(Document, new TransparentBeam(element));
      }
    }

    //---------------------------------------------------------------------------
    public override void SetStatusbarText()
    {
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

      // SelectionCount is the allowed number of picks; only a limit of exactly 1 leaves out the
      // multi-select hint.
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
        // The pieces join as status text, separator, prompt, space, multi-select hint, space and
        // next-step hint.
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
