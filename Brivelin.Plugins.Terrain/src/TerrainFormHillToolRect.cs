using System;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
  /// <summary>
  /// Rectangle tool for creating arbitrary terrain heights inside of a rectangle.
  /// </summary>
  public class TerrainFormHillToolRect : ToolRectangle
  {
    private TerrainFormHillProperties _terrainFormHillProps;
    /// <summary>
    /// The default constructor for the TerrainFormHillToolRect.
    /// </summary>
    /// <param name="doc">The document that this tool is working in.</param>
    /// <param name="foil">The foil in which to place the rectangle.</param>
    /// <param name="undoText">The undo text.</param>
    /// <param name="cursor">A cursor for this tool, if null, a default cursor will be created.</param>
    /// <param name="exclusiveMode">Determines how exclusive this tool is.</param>
    public TerrainFormHillToolRect(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Corner) 
    {
      if (cursor == null) CreateDefaultCursor(true);

      //Get the cached properties, if it doesn't exist, use default constructor.
      _terrainFormHillProps = (TerrainFormHillProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormHill));
      // When no cached properties exist, fresh ones are created and filled from stored defaults.
      // They are not registered back in the cache here.
      if (_terrainFormHillProps == null)
      {
        _terrainFormHillProps = new TerrainFormHillProperties();
        _terrainFormHillProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(_terrainFormHillProps, false));
      }
    }

    /// <summary>
    /// Only when the rectangle is complete (Done) is the hill built and the dialog shown. The base
    /// result is returned unchanged either way, so cancelling the dialog still ends the tool step.
    /// </summary>
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      double minX, minY;
      double width, height;

      Tool.Result returnValue = base.TransferPoint(point);
      if (returnValue == Tool.Result.Done)
      {
        // The two corners may be dragged in any direction. Taking the minimum and absolute
        // difference normalises them, e.g. corners (5,8) and (2,3) give origin (2,3), width 3,
        // height 5.
        minX = System.Math.Min(Points[0].x, Points[1].x);
        minY = System.Math.Min(Points[0].y, Points[1].y);
        width = System.Math.Abs(Points[1].x - Points[0].x);
        height = System.Math.Abs(Points[1].y - Points[0].y);

        //Set the properties
        _terrainFormHillProps.Rect = new Brivelin.CyMath.Geo2D.Rect2(minX, minY, width, height);
        // The dialog flag is set on the shared cached properties before the hill is built, then
        // cleared on the hill's own props after OK.
        _terrainFormHillProps.EditInDialog = true;

        // Instanciate a TerrainFormHill with the the specified properties
        TerrainFormHill terrainFormHill = 
          new TerrainFormHill(document, _terrainFormHillProps);

        if (terrainFormHill.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          //Take off the flag that says to edit in dialog.
          terrainFormHill.Props.EditInDialog = false;

          //If it's not shape mode, lets just go ahead and create an object safely.
          if (terrainFormHill.CombineMode != Brivelin.CyAEC.Model.BTerrain.TerrainOp.Shape)
          {
            //Add it to the Document
            BEnvironment envir = AECManager.GetEnvironment(document);
            document.Insert(terrainFormHill, envir.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));
          }
          else
          {
            //Create a new list of TerrainFormHeightPoints, for each point in HillTerrainFormer
            BaseObjectCollList list = new BaseObjectCollList();

            Brivelin.CyMath.Collections.Vertex3List heightList = terrainFormHill.HeightPoints;

            TerrainFormHeightPointProperties heightProp;
            TerrainFormHeightPoint heightPoint;
            #region Convert Height Points
            foreach (Vertex3 pt in heightList)
            {
              heightProp = new TerrainFormHeightPointProperties(pt.Position);
              heightProp.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(heightProp, false));
              heightPoint = new TerrainFormHeightPoint(document, heightProp);
              list.Add(heightPoint);
            }
            #endregion

            #region Insert Heightpoint Objects

            // When the hill yields no height points, nothing is inserted and no undo step is
            // recorded.
            if (list.Count > 0)
            {
              //Otherwise it's shape mode, and we need to add the objects individually.
              BEnvironment envir = AECManager.GetEnvironment(document);

              // View managers are re-enabled only if this call turned them off, so a caller that
              // had already disabled them keeps that state.
              bool autochange = document.DisableAllViewMans();
              try
              {
                //Lock the update for the Terrain Mesh, and unlock it at the end.
                envir.Terrain.TerrainObject.LockUpdate();
                // The terrain mesh stays locked while the whole list is inserted, so it is updated
                // once rather than once per height point. If Insert throws, UnlockUpdate is
                // skipped, because only the view managers are restored in finally.
                document.Insert(list, envir.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));
                envir.Terrain.TerrainObject.UnlockUpdate();
              }
              finally
              {
                if (autochange)
                  document.EnableAllViewMans(true);
              }
            }
            #endregion Insert Heightpoints
          }
        }
      }

      return returnValue;
    }

    /// <summary>
    /// The list of properties that this tool contains, used in the ToolBarView.
    /// </summary>
    public override BasePropertiesCollList Properties
    {
      get
      {
        BasePropertiesCollList list = new BasePropertiesCollList();
        // A new list is built on every read, but it always wraps the same properties instance, so
        // toolbar edits reach the next hill.
        list.Add(_terrainFormHillProps);

        return list;
      }
    }
  }
}
