using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// Placing a node anew and copying it on its own, as the beams of FenviVan do it.
  /// </summary>
  public partial class NcNode
  {
    /// <summary>
    /// The solid built for the node (its box for a beam), or null while none is built.
    /// </summary>
    public SolidObj boxObject
    {
      get { return SolidObject; }
    }

    /// <summary>
    /// Places the node by <paramref name="matrix"/> in its parent: its movements are replaced by
    /// the rotation and translation that give the matrix. With <paramref name="dropSolids"/> the
    /// solids built before are dropped so that they are built again at the new place. Returns
    /// false (and leaves the node) for a matrix that is no rotation and translation.
    /// </summary>
    public bool TransformCoordinates(bool dropSolids, Matrix34 matrix)
    {
      Vector3 trans, angles;
      if (matrix == null || !NcTree.GetLocalizeMatrix(matrix, out trans, out angles))
        return false;
      Movements.Clear();
      Movements.Add(new NcMovementRotation(angles));
      Movements.Add(new NcMovementTranslation(trans));
      UpdateMyMOMatrix();
      if (dropSolids)
        InitAllSolidObjects();
      return true;
    }

    /// <summary>
    /// Adds a beam along <paramref name="axis"/> (from its origin to its end); see the two-point
    /// overload.
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Lib3D.RayXYZ axis, eAxisPosture posture,
      double width, double height, double rotX, int materialID)
    {
      return CreateBeamNode(withSolid, name, axis.Org, axis.End, posture, width, height, rotX, materialID);
    }

    /// <summary>
    /// Adds a beam along <paramref name="axis"/> with no turn about its axis; see the overload with rotX.
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Lib3D.RayXYZ axis, eAxisPosture posture,
      double width, double height, int materialID)
    {
      return CreateBeamNode(withSolid, name, axis, posture, width, height, 0.0, materialID);
    }

    /// <summary>
    /// Adds a beam of the rectangular section <paramref name="width"/> x <paramref name="height"/>
    /// hanging below the points <paramref name="axisPoints"/> (they run along the middle of its
    /// top face, as a rafter lies under the roof surface).
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Matrix34 globalMatrix, double axisLen,
      Vector3List axisPoints, double width, double height, int materialID)
    {
      return CreateBeamNode(withSolid, name, globalMatrix, axisLen, axisPoints, eAxisPosture.eTopMiddle, width, height, materialID, true);
    }

    /// <summary>
    /// Adds a beam of the rectangular section <paramref name="width"/> x <paramref name="height"/>
    /// that lies to its axis as <paramref name="posture"/> says: drawn along
    /// <paramref name="axisPoints"/> (world points) with <paramref name="alongPoints"/>, else a
    /// straight brick of the length <paramref name="axisLen"/> placed by <paramref name="globalMatrix"/>.
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Matrix34 globalMatrix, double axisLen,
      Vector3List axisPoints, eAxisPosture posture, double width, double height, int materialID, bool alongPoints)
    {
      if (!alongPoints || axisPoints == null || axisPoints.Count < 2)
        return CreateBeamNode(withSolid, name, globalMatrix, posture, axisLen, width, height, materialID);
      string[] offset = PostureOffset(posture);
      double y = offset[0] == "0" ? 0.0 : (offset[0][0] == '-' ? -0.5 : 0.5) * width;
      double z = offset[1] == "0" ? 0.0 : (offset[1][0] == '-' ? -0.5 : 0.5) * height;
      Poly2 section = new Poly2();
      section.Points.Add(new Vector2(y - 0.5 * width, z - 0.5 * height));
      section.Points.Add(new Vector2(y + 0.5 * width, z - 0.5 * height));
      section.Points.Add(new Vector2(y + 0.5 * width, z + 0.5 * height));
      section.Points.Add(new Vector2(y - 0.5 * width, z + 0.5 * height));
      return CreateBeamNode(withSolid, name, globalMatrix, axisLen, axisPoints, section, materialID);
    }

    /// <summary>A deep copy of the node in a tree of its own, a client of its root as a bough the tree builds.</summary>
    public NcBaseObj Clone()
    {
      NcTree tree = new NcTree();
      return tree.Root.AddClient((NcNode)Clone(tree.Root));
    }
  }
}
