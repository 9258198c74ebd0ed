/*
 * Gives a child text's automatic text, position, angle and horizontal and vertical alignment, each
 * looked up by the same child text index.
 */
using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Text
{ 
  public interface IChildTextProvider
  {
    string GetAutoText(
      int childTextIndex);

    Vector3 GetAutoPosition( 
      int childTextIndex); 

    double GetAutoAngle( 
      int childTextIndex);

    HAlignment GetAutoHAlign( 
      int childTextIndex);

    VAlignment GetAutoVAlign( 
      int childTextIndex);
  }
}
