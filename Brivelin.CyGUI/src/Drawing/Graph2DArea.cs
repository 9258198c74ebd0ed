using System.Collections;
using System.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// A drawing area that shows 3D edges in the plane, each edge in its own colour.
  /// </summary>
  public class Graph2DArea
  {
    private ArrayList edge3DList = new ArrayList();

    /// <summary>
    /// The edges shown (ColoredEdge3D).
    /// </summary>
    public ArrayList Edge3DList
    {
      get { return edge3DList; }
    }
  }

  /// <summary>
  /// A 3D edge with its colour; a selected edge is drawn as selected.
  /// </summary>
  public class ColoredEdge3D
  {
    public Vector3 P1;
    public Vector3 P2;
    public Color Color;
    public bool Selected;
  }
}
