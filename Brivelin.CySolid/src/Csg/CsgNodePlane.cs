using System;
using System.Runtime.Serialization;

using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
  /// <summary>
  /// A plane in a CSG tree. As a leaf it stands for the half space above the plane (the side its
  /// normal points to), made finite as a block of Width x Depth x Height resting on the plane and
  /// centred on the plane's point; subtracted from a solid it cuts off what lies above the
  /// plane. With a child it splits the child's solid along the plane into two separate parts.
  /// </summary>
  [Serializable]
  public class CsgNodePlane : CsgNodeSolid
  {
    const double defaultWidth = 10.0;
    const double defaultDepth = 10.0;
    const double defaultHeight = 10.0;
    double width = defaultWidth;
    double depth = defaultDepth;
    double height = defaultHeight;
    readonly Plane plane = new Plane(new Vector3(0, 0, 1), 0.0);

    /// <param name="isPrimitive">true for the half space leaf, false for a split node taking one child.</param>
    public CsgNodePlane(CsgTreeNode parentNode, bool isPrimitive) :
      base(parentNode, isPrimitive)
    {
      textureModeParams = new TextureModeParams(TextureMode.BoxMapping);
      name = ResourceHelper.GetString("strPlane");
    }

    public CsgNodePlane(CsgNodePlane source) :
      base(source)
    {
      width = source.width;
      depth = source.depth;
      height = source.height;
      plane.CopyValuesFrom(source.plane);
    }

    protected CsgNodePlane(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      textureModeParams = new TextureModeParams(TextureMode.BoxMapping);
      width = info.GetDouble("width");
      depth = info.GetDouble("depth");
      height = info.GetDouble("height");
      plane.CopyValuesFrom((Plane)info.GetValue("plane", typeof(Plane)));
    }

    public override object Clone()
    {
      return new CsgNodePlane(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("width", width);
      info.AddValue("depth", depth);
      info.AddValue("height", height);
      info.AddValue("plane", plane);
    }

    /// <summary>The plane itself; change it in place (CopyValuesFrom).</summary>
    public Plane Plane
    {
      get { return plane; }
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

    public override double SolidWidth
    {
      get { return Width; }
      set { Width = value; }
    }

    public override double SolidDepth
    {
      get { return Depth; }
      set { Depth = value; }
    }

    public override double SolidHeight
    {
      get { return Height; }
      set { Height = value; }
    }

    public override Solid ComputeSolid(Transform3DList texTransformList)
    {
      Solid solid;
      if (IsLeaf)
      {
        solid = new Solid();
        solid.Box(new Vector3(width, depth, height), matIndex, matIndex, matIndex);
        solid.Translate(-0.5 * width, -0.5 * depth, 0.0);
        // From the plane's own coordinates (plane = xy, normal = +z) into the node's space.
        solid.Transform(plane.CreateInverseMatrix().Inverse());
        solidInfo = new CsgSolidInfo(solid, this);
        solidInfo.RecalcTexcoords();
        solidInfo.TransformToFinal();
      }
      else
      {
        if (leaves.Count == 0)
          return null;
        Solid source = leaves[0].ComputeSolid(texTransformList);
        if (source == null)
          return null;
        Solid above = new Solid();
        solid = new Solid();
        source.Split(plane, above, solid, matIndex);
        solid.Merge(above);
        above.Dispose();
        source.Dispose();
        solidInfo = new CsgSolidInfo(solid, this);
        solidInfo.RecalcNormals();
        solidInfo.TransformToFinal();
      }
      solidInfo.UpdateBBox();
      solid.Transform(transformation);
      return solid;
    }

    public override void CopyNodeParams(CsgNodeSolid destNode)
    {
      CsgNodePlane dest = destNode as CsgNodePlane;
      if (dest == null || ReferenceEquals(this, dest)) return;
      dest.Name = name;
      dest.MaterialIndex = matIndex;
      dest.width = width;
      dest.depth = depth;
      dest.height = height;
      dest.plane.CopyValuesFrom(plane);
    }

    public override void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if (configCategory == null) return;
      name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strPlane"));
      width = configCategory.GetValue<double>("Width", defaultWidth);
      depth = configCategory.GetValue<double>("Depth", defaultDepth);
      height = configCategory.GetValue<double>("Height", defaultHeight);
    }

    public override void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if (configCategory == null) return;
      configCategory.SetValue("Name", name);
      configCategory.SetValue("Width", width);
      configCategory.SetValue("Depth", depth);
      configCategory.SetValue("Height", height);
    }
  }
}
