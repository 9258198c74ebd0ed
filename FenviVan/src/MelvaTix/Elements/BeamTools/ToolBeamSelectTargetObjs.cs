/*
 * Lets the user pick target objects: beam components, or lines and guide edges that define target
 * planes. TransferPoint tries a beam component first and falls back to snapping a plane; a snapped
 * line or guide becomes a BGuide3D that carries the plane, and the plane's point tag holds
 * triangles built from the line. AddSelectedPlane toggles or adds that guide in the shared
 * selectedObj list, fires the selection event and calls UpdateCursorFromSelection, which rebuilds
 * the cursor's target beams and planes from scratch out of the current selection.
 */
using System;
using System.Data;

using Brivelin.CyCore;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Tools;
using System.Drawing;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
  public class ToolBeamSelectTargetObjs : ToolBeamSelect
  {
    //---------------------------------------------------------------------------
    // частичный конструктор
    //---------------------------------------------------------------------------
    public ToolBeamSelectTargetObjs(Document doc, BFoil foil, string undoText,
                                              Cursor cursor,
                                              TypeList selTypeList)
                        : base(doc, foil, undoText, cursor, selTypeList)
    {
      this.flags = ToolFlags.autoOpaque;

      // Only when no cursor is passed does the tool create its own; a cursor passed in keeps its
      // own flags.
      if (cursor == null)
      {
        CursorBeamSelect curBSel = new CursorBeamSelect(this);
        curBSel.cursorFlags = CursorBeamSelectFlags.boxed |
                              CursorBeamSelectFlags.boxArrow |
                              CursorBeamSelectFlags.plane;
        this.cursor =  curBSel;
      }
    }

    //---------------------------------------------------------------------------
    internal override void UpdateCursorFromSelection()
    {CursorBeamSelect curBSel = Cursor as CursorBeamSelect;

      if (curBSel == null)
        return;

      // Both cursor lists are cleared first so that objects removed from the selection drop out of
      // them; the loop then re-adds everything still in selectedObj.
      curBSel.ClearTargetBeams();
      curBSel.ClearPlanes();

      foreach (BaseObject b in selectedObj)
      {AECNcNodeElement element = b as AECNcNodeElement;

        if (element != null)
        {
          curBSel.AddTargetBeam(new TargetBeam(element));
        }
        else
        {BGuide3D guide3D = b as BGuide3D;

          if (guide3D != null)
          {PlanePN pln = guide3D.Tag as PlanePN;

            // Only guides that carry a PlanePN with a triangle list on its point contribute a
            // plane, as the guides built by AddSelectedPlane do.
            if (pln != null)
            {Triangle3List tls = pln.Point.Tag as Triangle3List;

              if (tls != null)
              {
                // Each triangle gets the plane's snapped object as its tag before the list is
                // handed to the cursor.
                foreach (Triangle3 t in tls)
                {
                  t.Tag = pln.Tag;
                }

                curBSel.AddPlane(tls);
              }
            }
          }
        }
      }
    }

    //---------------------------------------------------------------------------
    public override void SetStatusbarText()
    {
      base.SetStatusbarText();

      string y = "";

      // Text waiting in statusTodo overrides the default target-selection prompt.
      if (statusTodo.Length < 1)
      {
        y = ResourceHelper.GetString("statusToolBeamSelectTargetObjs");
      }
      else
      {
        y = statusTodo;
      }

      // The multi-select hint is left out only when SelectionCount is exactly one.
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
    protected override Tool.Result TransferPoint(Vector3 point)
    {AECNcNodeElement foundBough = SnapBeamComponents(point);

      // Beam components win over planes: a plane is only snapped when no component lies at the
      // point.
      if (foundBough != null)
      {
        foundBough.Bough.Tag = point.Clone() as Vector3;

        AddSelectedObject(ShiftSelectionActive, foundBough);
      }
      else
      {object foundObj;
       PlanePN pln = SnapPlanePN(out foundObj); //возможно обнуление ptr

        // Nothing snapped, so the click is consumed without changing the selection.
        if (pln == null)
          return Result.eaten;

        // Only Line3 and BGuide3D snaps are handled; any other snapped object leaves the selection
        // as it is.
        if (foundObj is Line3)
        {Line3 l = foundObj as Line3;
     
         // The view ray passes through currentPoint, converted to device coordinates and cast back
         // into the scene by the view map.
         System.Drawing.Point dcPnt = CurrentViewMap.WCtoDC(currentPoint);
                   Ray ray = (CurrentViewMap as ViewMapGeo).GetViewRay(dcPnt);
         RayXYZ viewRay = new RayXYZ(false, ray.origin, ray.direction);
         
           RayXYZ lineRay = new RayXYZ(true, l.p1, l.p2);

          //transform Line3 -> RayXYZ -> Line3
          Vector3 intersectionPoint =
            RayXYZ.InterSectionTwoRays(lineRay, viewRay);

          // When the two rays meet, the snapped line is rewritten as a segment of length 10
          // centred on the meeting point; with the meeting point at (0,0,0) and direction (1,0,0),
          // p1 becomes (5,0,0) and p2 (-5,0,0). When they do not meet, the line keeps its snapped
          // endpoints.
          if (intersectionPoint != null)
          {double lineExt = 10;

            Vector3 addVct = Vector3.Normalize(lineRay.Dir) * 0.5 * lineExt;

            l.p1.CopyValuesFrom(intersectionPoint + addVct);
            l.p2.CopyValuesFrom(intersectionPoint - addVct);
          }

          // The plane's point tag receives the triangles and its own tag the snapped object;
          // UpdateCursorFromSelection reads both back later.
          pln.Point.Tag = CreateTrianglesFromLine(l, pln, point);

          pln.Tag = foundObj;

          AddSelectedPlane(ShiftSelectionActive, pln, l);
        }
        else if (foundObj is BGuide3D)
        {BGuide3D g = foundObj as BGuide3D;

          // A guide is turned into a line through its two endpoints and then handled like a
          // snapped line, without the view-ray trimming.
          Line3 l = new Line3(g.P1, g.P2);

          pln.Point.Tag = CreateTrianglesFromLine(l, pln, point);

          pln.Tag = foundObj;

          AddSelectedPlane(ShiftSelectionActive, pln, l);
        }
      }

      return Result.eaten;
    }

    //---------------------------------------------------------------------------
    protected Tool.Result AddSelectedPlane(bool multiSelect,
                                   PlanePN pln,
                                   Line3 l3)
    {
      // The new guide lies in a plane with the snapped normal through the line's first point, and
      // carries the PlanePN as its tag.
      Plane plane = new Plane(pln.Normal, l3.p1);

      BGuide3D b = new BGuide3D(document, null, l3.p1, l3.p2, false, plane);
               b.Tag = pln;

      int ind = -1;

      // A guide counts as already selected when both endpoints match within 0.0001 in the same
      // order; the same edge with swapped endpoints is not matched.
      for (int i = 0; i < selectedObj.Count; i++)
      {
        BGuide3D o = selectedObj[i] as BGuide3D;

        if ((o != null) &&
            (o.P1.GetDistanceTo(b.P1) < 0.0001) &&
            (o.P2.GetDistanceTo(b.P2) < 0.0001))
        {
          ind = i;
          break;
        }
      }

      // A match is deselected and the new guide dropped. Otherwise, with multi-select and the
      // SelectionCount limit reached, the last entry is replaced, so SelectionCount 2 with two
      // entries still leaves two, the second now the new guide; SelectionCount 0 with multi-select
      // adds without limit; multi-select below the limit appends; without multi-select the
      // selection is reset to the new guide alone. The limit counts beam components too, as they
      // share selectedObj.
      if (ind >= 0)
      {
        selectedObj.RemoveAt(ind);
      }
      else if (((SelectionCount != 0) && (selectedObj.Count >= SelectionCount)) &&
                (multiSelect != false))
      {
        selectedObj.RemoveAt(selectedObj.Count - 1);
        selectedObj.Add(b);
      }
      else if (SelectionCount == 0 && (multiSelect != false))
      {
        selectedObj.Add(b);
      }
      else if (multiSelect)
      {
        selectedObj.Add(b);
      }
      else
      {
        selectedObj.Clear();
        selectedObj.Add(b);
      }

      // The event fires with the plane even when the click removed a guide, and the cursor is then
      // rebuilt from the updated list.
      FireOnSelectedObject(this, new ToolEventSenderArgs(pln));

      UpdateCursorFromSelection();

      return Result.eaten;
    }
  }
}
