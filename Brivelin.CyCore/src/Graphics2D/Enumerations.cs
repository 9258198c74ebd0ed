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
    Arc,
    // Names the 2D tools and property pages use for the shapes.
    Rectangle = Rect, Polygon = Poly, Concave = Poly, RectangleWithTriangleWall = Poly, Enclosed = Poly,
    PointsClosed = Poly, Circular = Circle, CircleFilledBorder = Circle, Ellipsoidal = Ellipse, Filled = Ellipse,
    Pie = Arc, PolyLine = Arc,
    // Names of the roof elements (026 MelvaTix)
    Solid = Poly,
    // Names of the RoofConsEx plug-in (007 DortaRo)
    SolidFill2D = Poly
  }

  public enum PointDrawingType
  {
    Point,
    Cross,
    Circle
  }

}
