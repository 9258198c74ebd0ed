using System.Windows.Forms;
using System.Xml.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// The NcBaseTree class is the root interface for all CyNcStruct trees. It consists of one master node that reallocates the entire tree structure and offers basic methods and properties.
  /// </summary>
  public class NcBaseTree
  {
    private NcNode mRoot;
    private NcBaseTree mEmbTree;
    internal NcBaseTree()
    {
      Init(null);
    }

    /// <summary>
    /// Constructor of embedded tree object. Each NcRef object refers to a component tree that represents this kind of component. the according component tree is <see cref="NcBaseTree"/> in terms of encapsulated tree structure.
    /// </summary>
    /// <param name="parentTree"></param>
    public NcBaseTree(NcBaseTree parentTree)
    {
      this.mEmbTree = parentTree;
      Init(null);
    }

    /// <summary>
    /// The root is always recreated and named "root"; parameters from copyFrom are added by
    /// reference, not cloned.
    /// </summary>
    private void Init(NcParaCollection copyFrom)
    {
      mRoot = new NcNode(this);
      mRoot.Name = "root";

      if ( copyFrom != null ) {
        foreach (NcPara p in copyFrom) {
          mRoot.Parameter.Add(p);
        }
      }
    }

    #region common methods
    /// <summary>
    /// Calculates the tree structure and all according transformation matrices.
    /// </summary>
    /// <returns>bool Value.true indicates successful calculation, otherwise false</returns>
    protected bool ComputeMovementsAndParameter(NcNode root)
    {
      // Any exception during the computation gives false, so the cause is lost to the caller.
      try	{
        if ( root == null ) {
          root = this.Root;
        }
        return root.ComputeMovementsAndParameter();
      }
      catch {
        return false;
      }
    }

    internal bool ComputeTreeObjects(NcNode root)
    {
      try {
        if (root == null) {
          root = this.Root;
        }
        // Order matters: matrices and parameters first, then the solids are reset, then the solids
        // are built from those matrices.
        if (ComputeMovementsAndParameter(root) == true) {
          root.InitAllSolidObjects();
          if (root.ComputeSolidObjs() == true) {
            return true;
          }
        }
        return false;
      }
      catch {
        return false;
      }
    }
    #endregion

    internal NcBaseTree EmbeddedTree
    {
      get
      {
        return mEmbTree;
      }
    }


    /// <summary>
    /// Finds all nodes in the tree that fullfill the optional passed criterion.
    /// </summary>
    /// <param name="root">The root of the (sub)tree to search</param>
    /// <param name="filter">A pointer to an <see cref="NcNodeFilterCollection"/> object. The pointer shoud be null if a full tree sould be searched (regardless of absolut or derived nodes). </param>
    /// <param name="nodeList">(in/out) pointer to an NcBaseObject collection that will contain the elements if any nodes were found that fullfill the passed filter criterion</param>
    /// <returns>true if the search completed, otherwise false</returns>
    public bool FindNodes(NcNode root, NcNodeFilterCollection filter, ref NcBaseObjCollection nodeList)
    {
      try
      {
        if (root == null) {
          root = this.Root;
        }

        // A null filter accepts every node.
        if (root.IsInFilter(filter)) {
          nodeList.Add(root);
        }

        for (int i = 0; i < root.ChildrenCount; i++)
        {
          // A child that is not an NcNode comes back as null and is skipped.
          NcNode child = root.GetChildNode(i);
          if (child != null && !FindNodes(child, filter, ref nodeList)) {
            return false;
          }
        }
        return true;
      }
      catch {
      }
      return false;
    }




    #region Other properties

    /// <summary>
    /// Disposes all solid geometries of the entire tree.
    /// </summary>
    public void Dispose()
    {
      NcBaseObjCollection srcNodes = new NcBaseObjCollection();
      // A null root and a null filter collect every node of the tree, so all of their solids get
      // disposed.
      FindNodes(null, null, ref srcNodes);

      foreach ( NcBaseNode v in srcNodes ) {
        v.Dispose();
      }
    }


    /// <summary>
    /// Gets the parent node of the entire tree.
    /// </summary>
    public NcNode Root
    {
      get {
        return mRoot;
      }
    }
    #endregion

  }
}
