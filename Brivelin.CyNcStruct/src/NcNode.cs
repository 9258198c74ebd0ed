using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyNcStruct.Solids;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// A node of the timber tree: a part (beam, board, ...), a machining on a part or a logical
  /// group. Its parameters and movements place it in its parent; its solid elements
  /// (<see cref="Solids"/>) make its geometry, merged into <see cref="NcBaseSolid.SolidObject"/>
  /// by ComputeSolidObjs. A child node with a boolean operation (a machining) is applied to the
  /// solid of its parent; other children keep their own solids.
  /// </summary>
  [Serializable]
  public partial class NcNode : NcBaseNode
  {
    /// <summary>The representative of this node in the redundant tree while the tree computes.</summary>
    internal NcNode mRedTail;

    /// <summary>On a representative: the nodes of the tree it stands for.</summary>
    internal NcBaseObjCollection mRedDeps;

    public NcNode(NcBaseNode parent) : base(parent)
    {
    }

    /// <summary>A root node of <paramref name="tree"/>.</summary>
    public NcNode(NcBaseTree tree) : base(null)
    {
      _myParentObjectAndTreeNodeBaseObj = tree;
    }

    protected NcNode(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>The solid elements of this node.</summary>
    public NcBaseObjCollection Solids
    {
      get { return mSolids; }
    }

    public int ChildrenCount
    {
      get { return mClients.Count; }
    }

    /// <summary>The child node at <paramref name="index"/>, or null.</summary>
    public NcNode GetChild(int index)
    {
      return GetChildNode(index);
    }

    /// <summary>Makes <paramref name="node"/> a child of this node and returns it.</summary>
    public NcNode AddClient(NcNode node)
    {
      if (node == null)
        throw new BaseArgumentNullException("node");
      NcBaseNode oldParent = node.ParentBaseObj as NcBaseNode;
      if (oldParent != null && !ReferenceEquals(oldParent, this))
        oldParent.Clients.Remove(node);
      node._myParentObjectAndTreeNodeBaseObj = this;
      if (mClients.IndexOf(node) < 0)
        mClients.Add(node);
      return node;
    }

    /// <summary>
    /// Adds a copy of <paramref name="bough"/> with all its solids and subnodes below this node
    /// and returns the copy; the original stays where it is.
    /// </summary>
    public NcNode InsertBough(NcNode bough)
    {
      if (bough == null)
        return null;
      NcNode copy = (NcNode)bough.Clone(this);
      mClients.Add(copy);
      return copy;
    }

    /// <summary>Adds a child that only groups other nodes and makes no solid.</summary>
    public NcNode CreateLogicalNode(string name)
    {
      NcNode node = new NcNode(this);
      node.Name = name;
      node.mLogical = true;
      mClients.Add(node);
      return node;
    }

    /// <summary>
    /// Adds a beam below this node: a node with the parameters LX (axis length), WY (width)
    /// and HZ (height), placed by <paramref name="globalMatrix"/> (its x axis is the beam axis,
    /// which starts at the origin), whose brick lies to the axis as <paramref name="posture"/>
    /// says (e.g. eBottomMiddle: the axis runs along the middle of the bottom face).
    /// </summary>
    /// <param name="withSolid">Kept in the callers' form: the beam gets its brick either way, as the
    /// statics make their trimmers and packing pieces with false and draw them from their brick.</param>
    public NcNode CreateBeamNode(bool withSolid, string name, Matrix34 globalMatrix, eAxisPosture posture,
      double axisLen, double width, double height, int materialID)
    {
      NcNode beam = new NcNode(this);
      beam.Name = name;
      beam.MaterialID = materialID;
      beam.Typ = NcNodeTypes.AxisTyp.eCOMMON;
      beam.Parameter.Set(new NcPara("LX", axisLen, null));
      beam.Parameter.Set(new NcPara("WY", width, null));
      beam.Parameter.Set(new NcPara("HZ", height, null));
      Vector3 trans, angles;
      if (globalMatrix != null && NcTree.GetLocalizeMatrix(globalMatrix, out trans, out angles))
      {
        beam.Movements.Add(new NcMovementRotation(angles));
        beam.Movements.Add(new NcMovementTranslation(trans));
      }
      SolidBrick brick = new SolidBrick(beam, "BRICK", "&LX", "&WY", "&HZ");
      brick.MaterialID = materialID;
      string[] offset = PostureOffset(posture);
      brick.Movements.AddTranslation("0.5*&LX", offset[0], offset[1]);
      beam.Solids.Add(brick);
      mClients.Add(beam);
      beam.ComputeMovementsAndParameter();
      return beam;
    }

    /// <summary>
    /// Adds a beam from <paramref name="p1"/> to <paramref name="p2"/>, turned by
    /// <paramref name="rotX"/> (radians) about its axis; see the matrix overload.
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Vector3 p1, Vector3 p2, eAxisPosture posture,
      double width, double height, double rotX, int materialID)
    {
      Matrix34 frame = Matrix34.RotationX(rotX) * Matrix34.FromTwoPoints(p1, p2);
      return CreateBeamNode(withSolid, name, frame, posture, p1.GetDistanceTo(p2), width, height, materialID);
    }

    /// <summary>
    /// Adds a beam of the cross section <paramref name="crossSection"/> (x of the section along
    /// the beam's y, y along its z) drawn along <paramref name="axisPoints"/> (world points);
    /// WY and HZ are the extents of the section. See the matrix overload for the placement.
    /// </summary>
    public NcNode CreateBeamNode(bool withSolid, string name, Matrix34 globalMatrix, double axisLen,
      Vector3List axisPoints, Poly2 crossSection, int materialID)
    {
      double minY = double.MaxValue, maxY = double.MinValue, minZ = double.MaxValue, maxZ = double.MinValue;
      NcParaCollection ys = new NcParaCollection(), zs = new NcParaCollection();
      foreach (Vector2 p in crossSection.Points)
      {
        minY = Math.Min(minY, p.x); maxY = Math.Max(maxY, p.x);
        minZ = Math.Min(minZ, p.y); maxZ = Math.Max(maxZ, p.y);
        ys.Add(new NcPara("Y" + ys.Count, p.x, null));
        zs.Add(new NcPara("Z" + zs.Count, p.y, null));
      }
      NcNode beam = CreateBeamNode(false, name, globalMatrix, eAxisPosture.eCenter, axisLen, maxY - minY, maxZ - minZ, materialID);
      beam.Solids.Clear();
      if (withSolid)
      {
        Matrix34 toLocal = Matrix34.Invert(globalMatrix ?? new Matrix34());
        Vector3List spline = new Vector3List();
        foreach (Vector3 p in axisPoints)
          spline.Add(toLocal.MultPoint(p));
        SolidPolyAlongSpline solid = new SolidPolyAlongSpline(beam, "SPLINE", "&LX", "0", "0", ys, zs, spline);
        solid.MaterialID = materialID;
        beam.Solids.Add(solid);
      }
      return beam;
    }

    /// <summary>
    /// Where the brick's centre lies seen from the axis, as y and z expressions: left is +y,
    /// top is +z.
    /// </summary>
    private static string[] PostureOffset(eAxisPosture posture)
    {
      string y = "0", z = "0";
      switch (posture)
      {
        case eAxisPosture.eTopLeft: case eAxisPosture.eBottomLeft: case eAxisPosture.eLeftMiddle: y = "-0.5*&WY"; break;
        case eAxisPosture.eTopRight: case eAxisPosture.eBottomRight: case eAxisPosture.eRightMiddle: y = "0.5*&WY"; break;
      }
      switch (posture)
      {
        case eAxisPosture.eTopLeft: case eAxisPosture.eTopMiddle: case eAxisPosture.eTopRight: z = "-0.5*&HZ"; break;
        case eAxisPosture.eBottomLeft: case eAxisPosture.eBottomMiddle: case eAxisPosture.eBottomRight: z = "0.5*&HZ"; break;
      }
      return new string[] { y, z };
    }

    /// <summary>A deep copy below <paramref name="parentObj"/> (a node or a tree): solids and subnodes included.</summary>
    public override NcBaseObj Clone(object parentObj)
    {
      NcNode copy = parentObj is NcBaseTree ? new NcNode((NcBaseTree)parentObj) : new NcNode(parentObj as NcBaseNode);
      copy.Copy(this);
      foreach (NcBaseObj solid in mSolids)
        copy.mSolids.Add(solid.Clone(copy));
      foreach (NcBaseObj client in mClients)
        copy.mClients.Add(client.Clone(copy));
      return copy;
    }

    /// <summary>
    /// Evaluates parameters and movements of this node, its solid elements and all subnodes,
    /// parents first, and builds their local matrices. False when an evaluation failed.
    /// </summary>
    public bool ComputeMovementsAndParameter()
    {
      bool ok = ComputeAll();
      ComputeBaseObj();
      foreach (NcBaseSolid solid in mSolids)
      {
        ok &= solid.ComputeAll();
        solid.ComputeBaseObj();
      }
      foreach (NcBaseObj client in mClients)
      {
        NcNode child = client as NcNode;
        if (child != null)
          ok &= child.ComputeMovementsAndParameter();
      }
      return ok;
    }

    /// <summary>Evaluates the movements of this node only and rebuilds its local matrix.</summary>
    public void UpdateMyMOMatrix()
    {
      ComputeMovements();
      ComputeBaseObj();
    }

    /// <summary>Drops the solids made before, of this node, its solid elements and all subnodes.</summary>
    public void InitAllSolidObjects()
    {
      DropSolid(this);
      foreach (NcBaseSolid solid in mSolids)
        DropSolid(solid);
      foreach (NcBaseObj client in mClients)
      {
        NcNode child = client as NcNode;
        if (child != null)
          child.InitAllSolidObjects();
      }
    }

    private static void DropSolid(NcBaseSolid obj)
    {
      obj.SolidObject = null;
    }

    /// <summary>
    /// Makes the solids of the subtree (subnodes first): each node builds its solid elements
    /// in world coordinates and merges them; a node standing for a redundant representative
    /// copies the representative's solid to its own place instead. Then the subnodes with a
    /// boolean operation are applied to this node's solid. Logical nodes make none.
    /// </summary>
    public bool ComputeSolidObjs()
    {
      bool ok = true;
      foreach (NcBaseObj client in mClients)
      {
        NcNode child = client as NcNode;
        if (child != null)
          ok &= child.ComputeSolidObjs();
      }
      if (mLogical)
        return ok;

      if (mRedTail != null && mRedTail.SolidObject != null && mRedTail.SolidObject.mCySolid != null)
      {
        Matrix34 global = ComputeGlobalMatrix();
        CySolid.Solid copy = (CySolid.Solid)mRedTail.SolidObject.mCySolid.Clone();
        copy.Transform(new Matrix4(global));
        SolidObject = new SolidObj(global, this, copy, null);
      }
      else
      {
        foreach (NcBaseSolid solid in mSolids)
        {
          if (solid.MaterialID < 0)
            solid.MaterialID = MaterialID;
          if (!solid.ConstructSolidGeometry())
            ok = false;
        }
        WriteBackToMaster();
      }

      foreach (NcBaseObj client in mClients)
      {
        NcNode child = client as NcNode;
        if (child == null || child.SolidObject == null)
          continue;
        eBooleanOperation op = child.BooleanOperation;
        if (op == eBooleanOperation.eDifference || op == eBooleanOperation.eUnion ||
            op == eBooleanOperation.eIntersection || op == eBooleanOperation.eAddNode)
          ApplyBoolOp(child);
      }
      return ok;
    }

    /// <summary>
    /// Whether <paramref name="other"/> makes the same part as this node: same type, parameters
    /// and solid elements equal within <paramref name="eps"/>, and the same subnodes; the
    /// movements (the placement) count only with <paramref name="withMovements"/>.
    /// </summary>
    internal bool CompareForRedundantOnly(NcNode other, double eps, bool withMovements)
    {
      if (other == null || other.Typ != Typ || !CompareBaseObj(other, eps) || !IsEqualTo(other))
        return false;
      if (withMovements && !CompareMovements(other, eps))
        return false;
      if (other.mSolids.Count != mSolids.Count || other.mClients.Count != mClients.Count)
        return false;
      for (int i = 0; i < mSolids.Count; i++)
      {
        NcBaseObj a = mSolids[i], b = other.mSolids[i];
        if (!a.IsCopyOf(b, eps))
          return false;
      }
      for (int i = 0; i < mClients.Count; i++)
      {
        NcNode a = GetChildNode(i), b = other.GetChildNode(i);
        if (a == null || b == null || !a.CompareForRedundantOnly(b, eps, true))
          return false;
      }
      return true;
    }
  }
}
