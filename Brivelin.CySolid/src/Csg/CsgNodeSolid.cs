/*
 * Forms the abstract base of the primitive CSG solids, holding the shared material index and
 * texture mode parameters. It declares the extent, copy and configuration-default members that
 * each primitive implements. It maps the concrete node type to a PrimitiveType value. It also
 * supplies the material-index operations that subclasses extend with their own extra face
 * materials: collect, shift, remap and removal adjustment. The serialization constructor restores
 * only the material index, and each subclass sets its own texture mode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
  [Serializable]
  public abstract class CsgNodeSolid : CsgTreeNode
  {
    protected int matIndex;
    protected TextureModeParams textureModeParams;

    public abstract double SolidWidth { get; set; }

    public abstract double SolidDepth { get; set; }

    public abstract double SolidHeight { get; set; }

    public abstract void CopyNodeParams(CsgNodeSolid destNode);

    public abstract void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory);

    public abstract void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory);

    protected CsgNodeSolid(CsgTreeNode parentNode) :
      this(parentNode, true)
    {
    }

    /// <summary>
    /// Passes addToParent through to the tree-node base. The one-argument constructor always passes
    /// true.
    /// </summary>
    protected CsgNodeSolid(CsgTreeNode parentNode, bool addToParent) :
      base(parentNode, addToParent)
    {
      matIndex = 0;
    }

    protected CsgNodeSolid(CsgNodeSolid source) :
      base((CsgTreeNode)source)
    {
      if(source == null) throw new BaseArgumentNullException("source");

      this.matIndex = source.matIndex;
      // Takes the source's texture mode parameters by assignment.
      this.textureModeParams = source.textureModeParams;
    }

    protected CsgNodeSolid(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      // The texture mode is not restored here; each subclass's serialization constructor assigns
      // it.
      matIndex = info.GetInt32("matIndex");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("matIndex", matIndex);
    }

    public int MaterialIndex
    {
      get { return matIndex; }
      set { matIndex = value; }
    }

    public TextureModeParams TextureModeParams
    {
      get { return textureModeParams; }
    }

    public PrimitiveType PrimitiveType
    {
      // The checks run in order and the first match wins. Any node type not listed here reports
      // Complex.
      get
      {
        if(this is CsgNodeBox) return PrimitiveType.Box;
        if(this is CsgNodeCone) return PrimitiveType.Cone;
        if(this is CsgNodeCylinder) return PrimitiveType.Cylinder;
        if(this is CsgNodeSphere) return PrimitiveType.Sphere;
        if(this is CsgNodeTorus) return PrimitiveType.Torus;
        if(this is CsgNodeWedge) return PrimitiveType.Wedge;
        if(this is CsgNodePyramid) return PrimitiveType.Pyramid;
        if(this is CsgNodeExtrusion) return PrimitiveType.Extrusion;
        if(this is CsgNodeRotation) return PrimitiveType.Rotation;
        if(this is CsgNodeSweep) return PrimitiveType.Sweep;
        if(this is CsgNodePlane) return PrimitiveType.Plane;
        return PrimitiveType.Complex;
      }
    }

    /// <summary>
    /// Adds all material indices (that are being used) to a list.
    /// A material index will be added only once.
    /// </summary>
    internal virtual void AddMaterialIndices(List<int> indices)
    {
      // Adds the index only if it is absent, so repeated calls over many nodes build a list of
      // distinct indices.
      if(!indices.Contains(matIndex))
        indices.Add(matIndex);
    }

    internal virtual void AdjustMaterialIndices(int adjustment)
    {
      matIndex += adjustment;
    }

    internal virtual void AdjustMaterialIndices(List<int> srcIndices, List<int> destIndices)
    {
      // Positional remap. For example, with srcIndices [2,5] and destIndices [0,1], a matIndex of
      // 5 becomes 1. A value that is not found, or whose position has no destination, stays
      // unchanged.
      int mIndex = srcIndices.IndexOf(matIndex);
      if(mIndex >= 0 && mIndex < destIndices.Count)
        matIndex = destIndices[mIndex];
    }

    /// <summary>
    /// Adjusts all material indices after a material has been removed.
    /// </summary>
    internal virtual void AdjustMaterialIndices(int removedIndex, int materialCount)
    {
      matIndex = AdjustMaterialIndex(matIndex, removedIndex, materialCount);
    }

    /// <summary>
    /// An index equal to the removed one resets to 0, indices above it shift down by one, and the
    /// result is clamped to 0..materialCount-1. For example, index 3 with removedIndex 1 gives 2,
    /// and index 5 with removedIndex 1 and materialCount 3 gives 4, which is clamped to 2.
    /// </summary>
    protected static int AdjustMaterialIndex(int index, int removedIndex, int materialCount)
    {
      if(index == removedIndex)
        index = 0;
      if(index > removedIndex)
        index--;
      if(index < 0)
        index = 0;
      if(index >= materialCount)
        index = materialCount - 1;
      return index;
    }
  }
}
