/*
 * Inserts round holes into ceilings. The constructor finds or creates the hole property list and
 * makes ceilings visible in the active view. It then builds a template hole facing +z with a
 * HoleCursor showing its opening solid, and draws the cursor once. Each click puts a clone of the
 * template into the current ceiling at currentPoint and then adds the opening to the floor above.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
  using System;

  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Ceiling;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyCore.Cursors;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Collections;
  using Brivelin.PrilaZo;

  public class HoleCeilingTool : CeilingElementTool
  {
    public HoleCeilingTool(Document doc, BFoil foil, String undoText, Cursor cursor, ExclusiveMode exclusiveMode)
      : base(doc, foil, undoText, cursor, exclusiveMode, PlanPositionType.above)
    {
      BasePropertiesCollList bpcl = Application.BaseProps.FindBasePropertiesList(typeof(BaseHole), 1);
      // An empty list is seeded with round-hole properties, which matches the round template
      // created below.
      if (bpcl.Count == 0)
      {
        _ = bpcl.Add(new BaseHoleProperties(HoleType.round));
      }

      EnsureVisibiliy(Application.ActiveView, typeof(BaseCeiling));
      BaseHole hole = new (doc, null, null, null, Vector3.unitZ, bpcl, HoleType.round, true);
      cursoringObject = hole;

      HoleCursor hc = new (this);
      hc.Cursor3D = hole.OpeningSolid.VisualizationObject(null);
      this.cursor = hc;
      // Drawn right away so the cursor reflects the initial state before any mouse movement.
      UpdateCursor();
    }

    protected override void UpdateCursor()
    {
      if (cursor is not HoleCursor holeCursor)
      {
        return;
      }

      // Without a host ceiling only a circle cursor is shown, with no outline.
      if (insertionCeiling is null)
      {
        holeCursor.Lines3DClear();
        holeCursor.TypeOfCursor = CursorStandard.CursorType.circle;
        return;
      }

      if (cursoringObject is not BaseHole hole)
      {
        return;
      }

      Poly3ExList edges = hole.GetOpeningPolys();

      // Unlike doors, the hole outline turns about the x axis, by RefNormalRotationXY.
      edges?.Rotate(Vector3.zeroVector, Vector3.unitX, hole.RefNormalRotationXY);

      holeCursor.TypeOfCursor = CursorStandard.CursorType.prompt;
      holeCursor.Lines3DClear();
      if (edges is not null)
      {
        holeCursor.Lines3DAddPolys(edges);
      }
    }

    protected override void UpdateCursor3D()
    {
      if (cursoringObject is BaseOpening opening)
      {
        cursor.Cursor3D = opening.OpeningSolid.VisualizationObject(null);
      }
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // Views are refreshed before the ceiling check, so every click refreshes them even when
      // nothing is inserted.
      UpdateAllViews(ViewUpdateReason.changeData);
      if (insertionCeiling is null)
      {
        return Tool.Result.ok;
      }

      var b = document.DisableAllViewMans(ViewManEnableToggleFlags.virtualElements);
      try
      {
        OnChangingPosition(false);

        // Only a clone that is a BaseHole is inserted; otherwise invalidInsert is returned, and
        // the finally block still re-enables the views.
        if (cursoringObject.Clone() is not BaseHole hole)
        {
          return Tool.Result.invalidInsert;
        }

        hole.SetInsertionParent(null);

        document.ViewManRemove(insertionCeiling, false);

        hole.Transformation.Reset();
        // The hole is only moved, with no rotation and no ToggleOffset.
        hole.Transformation.Move(currentPoint);

        document.Insert(hole, foil, undoText);
        _ = insertionCeiling.AddChildElement(hole, false);

        document.ViewManInsert(insertionCeiling, false);

        // Runs after the ceiling is back in the views, so the hole is already its child.
        hole.AddOpeningToFloorAbove();
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
      finally
      {
        if (b)
        {
          document.EnableAllViewMans(true);
        }
      }

      // Returns ok even when an exception was caught and logged.
      return Result.ok;
    }
  }
}
