/*
 * Lets the user pick beam components by clicking near them and, when the cursor is in box-plane
 * mode, also records which surface of a snapped element was hit. Each click goes through
 * TransferPoint, which snaps to a beam component, hangs the clicked point and any snapped surface
 * off that component's tags, and passes the component to the inherited AddSelectedObject. The
 * status bar text and the context menu are then adjusted to whether SelectionCount allows one beam
 * or several.
 */
using System.Collections.Generic;
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.PrilaZo;

using Brivelin.CyNcStruct;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Tools;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
  public class ToolBeamSelectSide : ToolBeamSelect
  {
    public List<PlanePN> selectedPln = new List<PlanePN>();

    //---------------------------------------------------------------------------
    // частичный конструктор
    //---------------------------------------------------------------------------
    public ToolBeamSelectSide(Document doc, BFoil foil, string undoText,
                                                         Cursor cursor,
                                                         TypeList selTypeList)
                        :base(doc, foil, undoText, cursor,  selTypeList)
    {
      this.flags = ToolFlags.autoOpaque;

      // A cursor passed in by the caller is kept as is; only when none is given does the tool
      // build its own, with box-plane mode on so that TransferPoint also snaps a surface.
      if (cursor == null)
      {
        CursorBeamSelect curBSel = new CursorBeamSelect(this);
        curBSel.cursorFlags = CursorBeamSelectFlags.boxed |
                              CursorBeamSelectFlags.boxPlane;
        this.cursor =  curBSel;
      }
    }

    //---------------------------------------------------------------------------
    protected override Tool.Result TransferPoint(Vector3 point)
    {AECNcNodeElement foundBough = SnapBeamComponents(point);

      if (foundBough != null)
      {
        // A clone of the clicked point is kept on the component, and the surface data found below
        // is hung off that clone's own tag.
        foundBough.Bough.Tag = point.Clone() as Vector3;

        CursorBeamSelect curBSel = Cursor as CursorBeamSelect;

        if (curBSel != null &&
          FlagSet.AnyFlagsSet(curBSel.cursorFlags,
                              CursorBeamSelectFlags.boxPlane))
        {object foundObj;
         PlanePN pln = SnapPlanePN(out foundObj); //возможно обнуление ptr

          // For a snapped element the chain becomes component Bough.Tag to point, point Tag to
          // plane, plane Point.Tag to the triangles under the cursor and plane Tag to the element;
          // a snapped Line3 is accepted with no surface data, and any other snapped object ends
          // the click without selecting.
          if (foundObj is AECElement)
          {Triangle3List tls =
            CursorMulti3D.SurfaceUnderCursor(this, point);

            // With no surface under the cursor the click is consumed but nothing is selected.
            if (tls == null)
              return Result.eaten;

            pln.Point.Tag = tls;

            pln.Tag = foundObj;

            Vector3 vBough = foundBough.Bough.Tag as Vector3;

            vBough.Tag = pln;
          }
          else if (!(foundObj is Line3))
            return Result.eaten;

        }

        AddSelectedObject(ShiftSelectionActive, foundBough);
      }

      // Every path reports the event as eaten, whether or not anything was selected.
      return Result.eaten;
    }

    //---------------------------------------------------------------------------
    public override void SetStatusbarText()
    {
      base.SetStatusbarText();

      string y = "";

      // Text waiting in statusTodo takes precedence over the default selection prompt.
      if (statusTodo.Length < 1)
      {
        y = ResourceHelper.GetString("statusToolBeamSelect");
      }
      else
      {
        y = statusTodo;
      }

      // The multi-select hint is left out only when exactly one beam may be chosen.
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

    //---------------------------------------------------------------------------
    public override void FillMenu()
    {
      // The base menu must be filled first, since the removal below works on the item positions it
      // creates.
      base.FillMenu();

      // The base puts the line selection and its separator at positions 2 and 3 only when more
      // than one beam may be picked; removing index 2 twice drops those two entries.
      if (this.SelectionCount != 1)
      {
        menu.MenuItems.RemoveAt(2);
        menu.MenuItems.RemoveAt(2);
      }
    }
  }
}
