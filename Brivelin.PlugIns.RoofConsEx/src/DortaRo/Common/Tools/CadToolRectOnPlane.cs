/*
 * Collects a rectangle on a plane in three clicks. The first click sets the reference plane. The
 * second stores P1 and adds the rectangle to the crosswire cursor. The third stores P2 and returns
 * leaveObject, which ends the input.
 */
#region usings
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;

using DortaRo.Elements;

using Brivelin.PlugIns.RoofConsEx;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;
#endregion

namespace DortaRo.Common.Tools
{
  public class CadToolRectOnPlane : CadTool3dUniversal
  {
    public CadToolRectOnPlane(Document doc, BFoil foil, string undoText, Cursor cursor)
      : base(doc, foil, undoText, cursor)
    {
      // Clearing referencePlane makes the first TransferPoint take the branch that sets the plane.
      restrictToWorkingPlane = false;
      referencePlane = null;
    }

    #region region methods
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      base.TransferPoint(point);

      if (Referenceplane == null)
      {
        SetReferencePlane(point);
        this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.none;
        this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire;
      }
      else
      {
        // Count is read after base.TransferPoint has handled the point. A count of 0 with the
        // plane already set changes nothing.
        if (this.Count == 1)
        {
          this.P1 = new Vector3(this.targetPoint);
          this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.none;
          this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.rect;
        }
        else if (this.Count > 1)
        {
          this.P2 = new Vector3(this.targetPoint);
          return Tool.Result.leaveObject;
        }
      }
      return Tool.Result.unknown;
    }
    #endregion

    #region override methods
    /// <summary>
    /// Sets the Statusbartext in the CrkApplication Statusbar
    /// </summary>
    public override void SetStatusbarText()
    {
      base.SetStatusbarText();
      // The prompt to pick a plane replaces the base text only while no plane has been chosen.
      if (referencePlane == null)
      {
        Application.StatusbarText = ResourceHelper.GetString("strEnterPlane");
      }
    }
    #endregion
  }
}
