/*
 * Lets a 2D element rotate in the view plane by an angle about a centre that is given as a
 * three-component Vector3.
 */
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;




namespace Brivelin.CyCore.Graphics2D
{
  public interface IGrapics2DElement
  {
    void RotateInViewPlane(
      Vector3 center,
      double angle
      );
  }
}
