using Brivelin.CyMath;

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

    /// <summary>A deep copy of the node as the root of a tree of its own.</summary>
    public NcBaseObj Clone()
    {
      return Clone(new NcTree());
    }
  }
}
