/*
 * Defines a rectangular box primitive for a CSG tree, holding its width, depth and height plus
 * separate material indices for the top and bottom faces. The base material index covers the
 * sides. ComputeSolid builds a box mesh centered on the origin from these values, computes texture
 * coordinates through a CsgSolidInfo, and applies the node's transformation last. The remaining
 * members carry the dimensions and face materials through cloning, serialization, configuration
 * defaults, and the material-index bookkeeping defined by CsgNodeSolid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
  [Serializable]
  public class CsgNodeBox : CsgNodeSolid
  {
    const double defaultWidth = 1.0;
    const double defaultDepth = 1.0;
    const double defaultHeight = 1.0;
    double width;
    double depth;
    double height;
    int topMatIndex;
    int bottomMatIndex;

    public CsgNodeBox(CsgTreeNode parentNode) :
      base(parentNode)
    {
      textureModeParams = new TextureModeParams(TextureMode.BoxMapping);
      name = ResourceHelper.GetString("strBox");
      width = defaultWidth;
      depth = defaultDepth;
      height = defaultHeight;
      // The top and bottom faces start with the base material index, which the base constructor
      // sets to 0, so a new box is a single material until these are changed.
      topMatIndex = this.matIndex;
      bottomMatIndex = this.matIndex;
    }

    public CsgNodeBox(CsgNodeBox source) :
      base(source)
    {
      if(source == null) throw new BaseArgumentNullException("source");

      this.width = source.width;
      this.depth = source.depth;
      this.height = source.height;
      this.topMatIndex = source.topMatIndex;
      this.bottomMatIndex = source.bottomMatIndex;
    }

    /// <summary>
    /// Rebuilds the texture mode here because the base serialization constructor does not set it.
    /// </summary>
    protected CsgNodeBox(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      textureModeParams = new TextureModeParams(TextureMode.BoxMapping);
      width = info.GetDouble("width");
      depth = info.GetDouble("depth");
      height = info.GetDouble("height");
      // The face indices first fall back to the base material, so a stream that lacks them still
      // yields a consistent single-material box.
      topMatIndex = this.matIndex;
      bottomMatIndex = this.matIndex;
      try
      {
        // The face indices are read only when the stream holds more than 8 entries. Any exception
        // from reading them is logged and swallowed, and the fallback values are kept.
        if(info.MemberCount > 8)
        {
          this.topMatIndex = info.GetInt32("topMatIndex");
          this.bottomMatIndex = info.GetInt32("bottomMatIndex");
        }
      }
      catch(Exception e)
      {
        Logging.Log(this, e);
      }
    }

    public override object Clone()
    {
      return new CsgNodeBox(this);
    }

    /// <summary>
    /// Writes the same names that the serialization constructor reads back.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("width", width);
      info.AddValue("depth", depth);
      info.AddValue("height", height);
      info.AddValue("topMatIndex", topMatIndex);
      info.AddValue("bottomMatIndex", bottomMatIndex);
    }

    public double Width
    {
      get { return width; }
      set { width = value; }
    }

    public double Depth
    {
      get { return depth; }
      set { depth = value; }
    }

    public double Height
    {
      get { return height; }
      set { height = value; }
    }

    public int TopMatIndex
    {
      get { return topMatIndex; }
      set { topMatIndex = value; }
    }

    public int BottomMatIndex
    {
      get { return bottomMatIndex; }
      set { bottomMatIndex = value; }
    }

    public override Solid ComputeSolid(Transform3DList texTransformList)
    {
      Solid solid = new Solid();
      // The size vector is passed in (width, depth, height) order, and the three material indices
      // go to the bottom, top and side faces.
      solid.Box(new Vector3(width, depth, height), bottomMatIndex, topMatIndex, matIndex);
      // Shifts the solid by minus half of each dimension. For example, a width of 2 moves x by -1.
      solid.Translate(-0.5 * width, -0.5 * depth, -0.5 * height);

      // Compute texture coordinates
      solidInfo = new CsgSolidInfo(solid, this);
      // Texture coordinates, the final transform inside solidInfo, and edge flags are all computed
      // before the node transformation, so they work on the untransformed box.
      solidInfo.RecalcTexcoords();
      solidInfo.TransformToFinal();
      solidInfo.RecalcFaceEdgeFlags();

      // Transform to the origin of complex load
      solid.Transform(transformation);

      return solid;
    }

    public override void CopyNodeParams(CsgNodeSolid destNode)
    {
      // Does nothing for null, for the node itself, or for a node of another primitive type.
      if(destNode == null || object.ReferenceEquals(this, destNode)) return;
      CsgNodeBox destBox = destNode as CsgNodeBox;
      if(destBox == null) return;

      // Copies the name, the base material, the dimensions and both face materials, but not the
      // texture mode or the transformation.
      destNode.Name = this.name;
      destNode.MaterialIndex = this.matIndex;
      destBox.Width = this.width;
      destBox.Depth = this.depth;
      destBox.Height = this.height;
      destBox.topMatIndex = this.topMatIndex;
      destBox.bottomMatIndex = this.bottomMatIndex;
    }

    public override void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      // Any key missing from the category falls back to the class defaults. Material indices are
      // neither read nor written here.
      if(configCategory == null) return;
      this.name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strBox"));
      this.width = configCategory.GetValue<double>("Width", defaultWidth);
      this.depth = configCategory.GetValue<double>("Depth", defaultDepth);
      this.height = configCategory.GetValue<double>("Height", defaultHeight);
    }

    public override void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      configCategory.SetValue("Name", this.name);
      configCategory.SetValue("Width", this.width);
      configCategory.SetValue("Depth", this.depth);
      configCategory.SetValue("Height", this.height);
    }

    /// <summary>
    /// Each generic extent maps one-to-one onto the matching box dimension.
    /// </summary>
    public override double SolidWidth
    {
      get { return this.Width; }
      set { this.Width = value; }
    }

    public override double SolidDepth
    {
      get { return this.Depth; }
      set { this.Depth = value; }
    }

    public override double SolidHeight
    {
      get { return this.Height; }
      set { this.Height = value; }
    }

    /// <summary>
    /// Adds all material indices (that are being used) to a list.
    /// A material index will be added only once.
    /// </summary>
    internal override void AddMaterialIndices(List<int> indices)
    {
      // Adds the base index first, then the top and bottom indices. Each is skipped if it is
      // already in the list.
      base.AddMaterialIndices(indices);
      if(!indices.Contains(topMatIndex))
        indices.Add(topMatIndex);
      if(!indices.Contains(bottomMatIndex))
        indices.Add(bottomMatIndex);
    }

    internal override void AdjustMaterialIndices(int adjustment)
    {
      base.AdjustMaterialIndices(adjustment);
      // Shifts the base index and both face indices by the same amount, so their relative order is
      // kept.
      this.topMatIndex += adjustment;
      this.bottomMatIndex += adjustment;
    }

    internal override void AdjustMaterialIndices(List<int> srcIndices, List<int> destIndices)
    {
      base.AdjustMaterialIndices(srcIndices, destIndices);

      // Maps each face index by its position in srcIndices. An index that is not found, or whose
      // position is past the end of destIndices, stays unchanged.
      int tmIndex = srcIndices.IndexOf(this.topMatIndex);
      if(tmIndex >= 0 && tmIndex < destIndices.Count)
        this.topMatIndex = destIndices[tmIndex];

      int bmIndex = srcIndices.IndexOf(this.bottomMatIndex);
      if(bmIndex >= 0 && bmIndex < destIndices.Count)
        this.bottomMatIndex = destIndices[bmIndex];
    }

    /// <summary>
    /// Adjusts all material indices after a material has been removed.
    /// </summary>
    internal override void AdjustMaterialIndices(int removedIndex, int materialCount)
    {
      base.AdjustMaterialIndices(removedIndex, materialCount);
      // Each face index goes through the same clamp-and-shift rule as the base index.
      this.topMatIndex = CsgNodeSolid.AdjustMaterialIndex(this.topMatIndex, removedIndex, materialCount);
      this.bottomMatIndex = CsgNodeSolid.AdjustMaterialIndex(this.bottomMatIndex, removedIndex, materialCount);
    }
  }
}
