using System;
using System.Collections;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// The computed geometry of a tree object: a CySolid solid in world coordinates, the global
  /// matrix it was placed with and the tree object it belongs to.
  /// </summary>
  public class SolidObj : IDisposable
  {
    /// <summary>The solid; boolean operations of the tree work on it directly.</summary>
    public Solid mCySolid;
    /// <summary>The global matrix of the owner when the solid was made.</summary>
    public Matrix34 mMatrix;
    private readonly NcBaseObj owner;

    public SolidObj(Matrix34 matrix, NcBaseObj owner, Solid solid, object tag)
    {
      mMatrix = matrix;
      this.owner = owner;
      mCySolid = solid;
      Tag = tag;
    }

    /// <summary>The tree object (solid element or node) this geometry was made for.</summary>
    public NcBaseObj Owner
    {
      get { return owner; }
    }

    public object Tag { get; set; }

    /// <summary>Turns the solid inside out (its faces point the other way).</summary>
    public void ReverseOrientation()
    {
      if (mCySolid != null)
        mCySolid.Revert();
    }

    public void Dispose()
    {
      if (mCySolid != null)
      {
        mCySolid.Dispose();
        mCySolid = null;
      }
    }

    /// <summary>The tree object the solid was made for (the name the roof's callers read).</summary>
    public NcBaseObj mNcRef
    {
      get { return owner; }
    }
  }

  /// <summary>The solids of a tree (see NcTree.CreateSolids).</summary>
  public class SolidObjCollection : CollectionBase
  {
    public int Add(SolidObj obj)
    {
      return List.Add(obj);
    }

    public SolidObj this[int i]
    {
      get { return (SolidObj)List[i]; }
    }
  }
}
