/*
 * Draws the tool's 3D preview, only in 3D views and only while the owning wall or ceiling tool has
 * a host element. On each draw it resets the transforms of the visual and its first two children.
 * It rotates the visual by the hole's RefNormalRotationZ when the cursoring object is a BaseHole,
 * then moves it to the point plus the tool's ToggleOffset.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Ceiling;
  using Brivelin.CyAEC.Elements.Wall;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Cursors;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyMath;
  using Brivelin.CyVisu.Public;

  public class HoleCursor : CursorStandard
  {
    public HoleCursor(Tool Tool)
      : base(Tool, CursorType.circle)
    {
    }

    public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
    {
      if (visuObject is null)
      {
        return;
      }

      ISceneNode snode1 = null;
      ISceneNode snode2 = null;
      // Children are optional; at most the first two get their transforms reset.
      if (visuObject.ChildCount > 0)
      {
        snode1 = visuObject.GetChild(0);
      }

      if (visuObject.ChildCount > 1)
      {
        snode2 = visuObject.GetChild(1);
      }

      CeilingElementTool cet = tool as CeilingElementTool;
      WallElementTool wet = tool as WallElementTool;

      ViewMap3D view3D = viewMap as ViewMap3D;
      BaseHole ceilingHole = null;
      if (wet is not null && wet.CursoringObject is not null)
      {
        ceilingHole = wet.CursoringObject as BaseHole;
      }

      if (cet is not null && cet.CursoringObject is not null)
      {
        ceilingHole = cet.CursoringObject as BaseHole;
      }

      if (view3D is not null)
      {
        if ((wet is not null && wet.InsertionWall is not null) || (cet is not null && cet.InsertionCeiling is not null))
        {
          // Transforms are reset first, so the rotation and move start fresh on each draw instead
          // of stacking.
          visuObject.TransformControl.Reset();
          snode1?.TransformControl.Reset();
          snode2?.TransformControl.Reset();
          // A cursoring object that is not a BaseHole leaves ceilingHole null, so no rotation is
          // applied.
          if (ceilingHole is not null)
          {
            visuObject.TransformControl.RotateZ(ceilingHole.RefNormalRotationZ);
          }

          visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);
          view3D.AddVisuObject(visuObject);
        }
      }
    }
  }
}
