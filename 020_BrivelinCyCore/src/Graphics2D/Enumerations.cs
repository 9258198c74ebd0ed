using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
  /// <summary>
  /// Shape of a filled 2D element; None means no fill.
  /// </summary>
  public enum Filled2DType
  {
    None,
    Rect,
    Poly,
    Circle,
    Ellipse,
    Arc
  }

  public enum PointDrawingType
  {
    Point,
    Cross,
    Circle
  }

}
