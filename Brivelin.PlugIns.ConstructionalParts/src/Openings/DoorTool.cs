/*
 * Places doors into walls: a template door previews at the cursor, and a clone of it is inserted
 * at the clicked point. Initialize must run before the tool is used. It finds or creates the door
 * property list, can size the door from a model file's extents, and builds both the template door
 * and the DoorCursor that shows it. UpdateCursor draws the opening outline plus any arrow edges
 * while the wall position is valid. TransferPoint positions the clone and attaches it to the wall
 * while the view managers are suspended.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
  using System;

  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Wall;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyCore.Cursors;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Collections;
  using Brivelin.PrilaZo;
  using Brivelin.CyVisu;
  using Brivelin.CyVisu.Collections;
  using Brivelin.CyVisu.Public;
  using ResourceHelper = Brivelin.PlugIns.ConstructionalParts.ResourceHelper;

  public class DoorTool : WallElementTool, IFileBasedTool
  {
    public DoorTool(Document doc, BFoil foil)
      : base(doc, foil, ResourceHelper.GetString("strDoor"), null, ExclusiveMode.allowed, PlanPositionType.above)
    {
    }

    public void Initialize(string fileName)
    {
      var bpcl = Application.BaseProps.FindBasePropertiesList(typeof(BaseDoor), 0);
      // An empty list gets a default set of door properties, so the template door built below has
      // properties to read.
      if (bpcl.Count == 0)
      {
        bpcl.Add(new Brivelin.CyAEC.Elements.Openings.BaseDoorProperties());
      }

      if (!string.IsNullOrEmpty(fileName))
      {
        var bpdp = bpcl.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseDoorProperties)) as Brivelin.CyAEC.Elements.Openings.BaseDoorProperties;
        if (bpdp is not null)
        {
          bpdp.ObjectFile = fileName;
          ISceneNode snode = SceneManager.LoadSceneNode(fileName);
          if (snode is not null)
          {
            var bbox = snode.GetWorldExtends();
            // Only a model with nonzero x and z extents changes the size: width comes from x and
            // height from z, each rounded to 4 places by Util.Round. A model that is flat in x or
            // z keeps the previous width and height.
            if (bbox is not null && !Util.NearZero(bbox.x) && !Util.NearZero(bbox.z))
            {
              bpdp.Width = Util.Round(bbox.x, 4);
              bpdp.Height = Util.Round(bbox.z, 4);
            }
          }
        }
      }

      // The template sits at the origin and is never inserted itself; TransferPoint inserts clones
      // of it.
      BaseDoor baseDoor = new (document, null, null, Vector3.zeroVector, bpcl, true);
      cursoringObject = baseDoor;

      // Called only once the template door is stored in cursoringObject.
      UpdateToggleOffsets();

      DoorCursor dc = new (this);

      dc.Cursor3D = baseDoor.GetVisualizationObject();
      // The arrow becomes a child of the cursor's 3D visual, so it moves with it; UpdateCursor3D
      // repeats this when the visual is rebuilt.
      if (arrowObject is not null)
      {
        dc.Cursor3D.AddChild(arrowObject);
      }

      cursor = dc;
    }

    /// <summary>
    /// Reads and writes the template door's width; before Initialize the getter falls back to the
    /// base and the setter does nothing.
    /// </summary>
    public override double ElementWidth
    {
      get
      {
        return cursoringObject is BaseDoor door ? door.Width : base.ElementWidth;
      }
      set
      {
        if (cursoringObject is BaseDoor door)
        {
          door.Width = value;
        }
      }
    }

    /// <summary>
    /// Example: plane z 0, door level 0 and height 2.1 give 0 + 0 + 1.05 = 1.05, the door's
    /// mid-height.
    /// </summary>
    public override double GetInsertionLevel()
    {
      return cursoringObject is BaseDoor door
        ? foil.WorkingPlane.PlanePoint.z + door.Level + (0.5 * door.Height)
        : base.GetInsertionLevel();
    }

    #region Overrides

    protected override void UpdateCursor()
    {
      if (cursor is not DoorCursor doorCursor)
      {
        return;
      }

      // No host wall or a rejected position shows only a circle cursor; the "No" form cursor
      // appears only when a wall is present but the position is invalid.
      if (InsertionWall is null || !ValidPosition)
      {
        doorCursor.Lines3DClear();
        doorCursor.TypeOfCursor = CursorStandard.CursorType.circle;

        if (InsertionWall is not null)
        {
          FormCursor = System.Windows.Forms.Cursors.No;
        }
        else
        {
          FormCursor = System.Windows.Forms.Cursors.Default;
        }

        return;
      }

      if (cursoringObject is not BaseDoor baseDoor)
      {
        return;
      }

      FormCursor = System.Windows.Forms.Cursors.Default;

      Poly3ExList edges = baseDoor.GetOpeningPolys();
      // Arrow edges are copied so the rotation below turns the copy, not the stored arrowEdges.
      if (arrowEdges is not null)
      {
        edges.AddRange(arrowEdges.Copy());
      }

      // The outline and arrow are rotated about the z axis through the origin by the door's
      // RefNormalRotationZ.
      edges?.Rotate(Vector3.zeroVector, Vector3.unitZ, baseDoor.RefNormalRotationZ);

      doorCursor.TypeOfCursor = CursorStandard.CursorType.prompt;
      doorCursor.Lines3DClear();
      if (edges is not null)
      {
        doorCursor.Lines3DAddPolys(edges);
      }
    }

    protected override void UpdateCursor3D()
    {
      cursor.Cursor3D = cursoringObject.GetVisualizationObject();
      if (arrowObject is not null)
      {
        cursor.Cursor3D.AddChild(arrowObject);
      }
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // The base result is discarded. This method returns ok even when nothing is inserted or an
      // exception is logged; it returns invalidInsert only when the clone is not a door.
      _ = base.TransferPoint(point);

      if (InsertionWall is null || !ValidPosition)
      {
        return Tool.Result.ok;
      }

      // Views for virtual elements are suspended during the edit; the finally block re-enables
      // them only if this call disabled them.
      Boolean b = document.DisableAllViewMans(ViewManEnableToggleFlags.virtualElements);
      try
      {
        if (cursoringObject.Clone() is not BaseDoor door)
        {
          return Tool.Result.invalidInsert;
        }

        // The clone is detached from its insertion parent, and the wall leaves the views while the
        // door is attached, then both are reinserted.
        door.SetInsertionParent(null);

        document.ViewManRemove(InsertionWall, false);

        door.Transformation.Reset();
        door.Transformation.RotateZ(door.RefNormalRotationZ);
        // Rotation is applied before the move, to currentPoint plus ToggleOffset rather than to
        // the point argument.
        door.Transformation.Move(currentPoint + ToggleOffset);

        document.Insert(door, foil, undoText);
        _ = InsertionWall.AddChildElement(door, false);

        document.ViewManInsert(InsertionWall, false);
        // The door's view entry is removed and inserted again so it is refreshed after joining the
        // wall.
        document.ViewManRemove(door, false);
        document.ViewManInsert(door, false);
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

      return Tool.Result.ok;
    }

    #endregion
  }
}
