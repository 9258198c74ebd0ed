/*
 * Defines a cone or frustum primitive for a CSG tree, with bottom and top radii, height, segment
 * count, and separate materials for the top and bottom caps. If neither radius is near zero,
 * ComputeSolid asks Solid for a frustum and centers it on z. Otherwise it builds the polygons
 * itself in GetPoly3s, tagging each polygon with its material, and constructs the solid from them.
 * Both paths end the same way: texture coordinates, normals where needed, final transform, edge
 * flags, and then the node transformation. The other members carry the parameters through cloning,
 * serialization, configuration defaults and material-index bookkeeping.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
  [Serializable]
  public class CsgNodeCone : CsgNodeSolid
  {
    const double defaultRadius = 1.0;
    /// <summary>
    /// The small nonzero top radius by default makes a new cone a near-pointed frustum rather than
    /// a true apex.
    /// </summary>
    const double defaultTopRadius = 0.01;
    const double defaultHeight = 1.0;
    const int defaultSegments = 16;
    double bottomRadius;
    double topRadius;
    double height;
    int segments;
    int topMatIndex;
    int bottomMatIndex;

    public CsgNodeCone(CsgTreeNode parentNode) :
      base(parentNode)
    {
      // Uses cylindrical mapping, set in both constructors that do not copy from a source.
      textureModeParams = new TextureModeParams(TextureMode.CylindricalMapping);
      name = ResourceHelper.GetString("strCone");
      bottomRadius = defaultRadius;
      topRadius = defaultTopRadius;
      height = defaultHeight;
      segments = defaultSegments;
      topMatIndex = this.matIndex;
      bottomMatIndex = this.matIndex;
    }

    public CsgNodeCone(CsgNodeCone source) :
      base(source)
    {
      if(source == null) throw new BaseArgumentNullException("source");

      this.bottomRadius = source.bottomRadius;
      this.topRadius = source.topRadius;
      this.height = source.height;
      this.segments = source.segments;
      this.topMatIndex = source.topMatIndex;
      this.bottomMatIndex = source.bottomMatIndex;
    }

    protected CsgNodeCone(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      textureModeParams = new TextureModeParams(TextureMode.CylindricalMapping);
      bottomRadius = info.GetDouble("bottomRadius");
      topRadius = info.GetDouble("topRadius");
      height = info.GetDouble("height");
      segments = info.GetInt32("segments");
      // The cap indices default to the base material when the stream does not carry them.
      topMatIndex = this.matIndex;
      bottomMatIndex = this.matIndex;
      try
      {
        // The cap indices are read only when the stream holds more than 9 entries. Any exception
        // from reading them is logged and swallowed, and the fallback values are kept.
        if(info.MemberCount > 9)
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
      return new CsgNodeCone(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("bottomRadius", bottomRadius);
      info.AddValue("topRadius", topRadius);
      info.AddValue("height", height);
      info.AddValue("segments", segments);
      info.AddValue("topMatIndex", topMatIndex);
      info.AddValue("bottomMatIndex", bottomMatIndex);
    }

    public double TopRadius
    {
      get { return topRadius; }
      set { topRadius = value; }
    }

    public double BottomRadius
    {
      get { return bottomRadius; }
      set { bottomRadius = value; }
    }

    public double Height
    {
      get { return height; }
      set { height = value; }
    }

    public int Segments
    {
      get { return segments; }
      set { segments = value; }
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
      // A near-zero radius means a pointed end. Such a shape is built from explicit polygons
      // instead of the frustum call.
      if(Util.NearZero(bottomRadius) || Util.NearZero(topRadius))
      {
        // A null result leaves the solid empty. This happens for near-zero height, fewer than 3
        // segments, or both radii near zero.
        Poly3List solidPolys = GetPoly3s();
        if(solidPolys != null)
        {
          // Each polygon's Tag holds the material index set in GetPoly3s, boxed as an object. It
          // is unboxed here into a per-face array in polygon order.
          int[] faceMatIndices = new int[solidPolys.Count];
          for(int i = 0; i < faceMatIndices.Length; ++i)
            faceMatIndices[i] = (int)solidPolys[i].Tag;
          solid.Construct(solidPolys, faceMatIndices);
        }
      }
      else
      {
        // The cap materials are passed in top-then-bottom order, followed by the side material.
        solid.Frustrum(bottomRadius, topRadius, height, segments, topMatIndex, bottomMatIndex, matIndex);
        // Moves the frustum down by half its height, which matches the -h/2..h/2 span that
        // GetPoly3s uses.
        solid.Translate(0.0, 0.0, -0.5 * height);
      }

      // Compute texture coordinates
      solidInfo = new CsgSolidInfo(solid, this);
      solidInfo.RecalcTexcoords();
      if(Util.NearZero(bottomRadius) || Util.NearZero(topRadius))
      {
        // Normals are recalculated only for the polygon-built solid, not for the frustum path.
        solidInfo.RecalcNormals();
      }
      solidInfo.TransformToFinal();
      solidInfo.RecalcFaceEdgeFlags();

      // Transform to the origin of complex load
      solid.Transform(transformation);

      return solid;
    }

    /// <summary>
    /// Ignores null, the node itself, and nodes that are not cones. Copies the name, all materials,
    /// the radii, the height and the segment count.
    /// </summary>
    public override void CopyNodeParams(CsgNodeSolid destNode)
    {
      if(destNode == null || object.ReferenceEquals(this, destNode)) return;
      CsgNodeCone destCone = destNode as CsgNodeCone;
      if(destCone == null) return;

      destNode.Name = this.name;
      destNode.MaterialIndex = this.matIndex;
      destCone.BottomRadius = this.bottomRadius;
      destCone.TopRadius = this.topRadius;
      destCone.Height = this.height;
      destCone.Segments = this.segments;
      destCone.topMatIndex = this.topMatIndex;
      destCone.bottomMatIndex = this.bottomMatIndex;
    }

    public override void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      this.name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strCone"));
      // Missing keys fall back to the constants. Cap materials are not part of the defaults.
      this.bottomRadius = configCategory.GetValue<double>("BottomRadius", defaultRadius);
      this.topRadius = configCategory.GetValue<double>("TopRadius", defaultTopRadius);
      this.height = configCategory.GetValue<double>("Height", defaultHeight);
      this.segments = configCategory.GetValue<int>("Segments", defaultSegments);
    }

    public override void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      configCategory.SetValue("Name", this.name);
      configCategory.SetValue("BottomRadius", this.bottomRadius);
      configCategory.SetValue("TopRadius", this.topRadius);
      configCategory.SetValue("Height", this.height);
      configCategory.SetValue("Segments", this.segments);
    }

    public override double SolidWidth
    {
      // The larger of the two radii sets the footprint. For example, radii 1.0 and 0.01 give a
      // width of 2.0.
      get { return 2.0 * Util.Max(this.bottomRadius, this.topRadius); }
      // Scales both radii by the ratio of the new width to the current one, so their proportion is
      // kept. For example, width 2 to 4 doubles each radius.
      set { double factor = value / SolidWidth; bottomRadius = bottomRadius * factor; topRadius = topRadius * factor; }
    }

    public override double SolidDepth
    {
      // The cone is round, so depth is the same value as width and setting it rescales both radii.
      get { return SolidWidth; }
      set { SolidWidth = value; }
    }

    public override double SolidHeight
    {
      // Height maps directly, without any change to the radii.
      get { return Height; }
      set { Height = value; }
    }

    /// <summary>
    /// Adds all material indices (that are being used) to a list.
    /// A material index will be added only once.
    /// </summary>
    internal override void AddMaterialIndices(List<int> indices)
    {
      // Adds the base, top and bottom indices, skipping any that are already present.
      base.AddMaterialIndices(indices);
      if(!indices.Contains(topMatIndex))
        indices.Add(topMatIndex);
      if(!indices.Contains(bottomMatIndex))
        indices.Add(bottomMatIndex);
    }

    internal override void AdjustMaterialIndices(int adjustment)
    {
      base.AdjustMaterialIndices(adjustment);
      this.topMatIndex += adjustment;
      this.bottomMatIndex += adjustment;
    }

    internal override void AdjustMaterialIndices(List<int> srcIndices, List<int> destIndices)
    {
      base.AdjustMaterialIndices(srcIndices, destIndices);

      // Positional remap: an index found at position k in srcIndices becomes destIndices[k], if
      // that position exists.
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
      // Clamps each cap index with the shared rule used for the base material.
      this.topMatIndex = CsgNodeSolid.AdjustMaterialIndex(this.topMatIndex, removedIndex, materialCount);
      this.bottomMatIndex = CsgNodeSolid.AdjustMaterialIndex(this.bottomMatIndex, removedIndex, materialCount);
    }
    
    /// <summary>
    /// Builds the closed cone surface as a list of polygons spanning z from -h/2 to +h/2. Per
    /// segment, it adds one side polygon plus a top and a bottom triangle for each cap whose radius
    /// exceeds 1e-5. Each polygon's Tag carries its material for ComputeSolid.
    /// </summary>
    private Poly3List GetPoly3s()
    {
      if(Util.NearZero(height) ||
          segments < 3 ||
          (Util.NearZero(topRadius) && Util.NearZero(bottomRadius)))
      {
        return null;
      }

      // The constructor argument is only an initial size. The loop may add up to three polygons
      // per segment.
      Poly3List solidPolys = new Poly3List(segments + 2);  // Cone is a CSG solid

      // Add triangles on the outer surface
      double dAlpha = 2.0 * Math.PI / (double)segments; // In radians.
      for(int i = 0; i < segments; ++i)
      {
        double alpha = (double)i * dAlpha;
        double ca = Math.Cos(alpha);
        double sa = Math.Sin(alpha);
        double cb = Math.Cos(alpha + dAlpha);
        double sb = Math.Sin(alpha + dAlpha);

        Poly3 surfaceFace = new Poly3(4, true);
        surfaceFace.Tag = this.matIndex;
        // With both radii above 1e-5 the side is a quad. Its corners run top at alpha, bottom at
        // alpha, bottom at alpha+dAlpha, top at alpha+dAlpha.
        if(this.topRadius > 1e-5 && this.bottomRadius > 1e-5)
        {
          Vector3 v0 = new Vector3();
          v0.x = this.topRadius * ca;
          v0.y = this.topRadius * sa;
          v0.z = 0.5 * this.height;
          surfaceFace.Points.Add(v0);
          Vector3 v1 = new Vector3();
          v1.x = this.bottomRadius * ca;
          v1.y = this.bottomRadius * sa;
          v1.z = -0.5 * this.height;
          surfaceFace.Points.Add(v1);
          Vector3 v2 = new Vector3();
          v2.x = this.bottomRadius * cb;
          v2.y = this.bottomRadius * sb;
          v2.z = -0.5 * this.height;
          surfaceFace.Points.Add(v2);
          Vector3 v3 = new Vector3();
          v3.x = this.topRadius * cb;
          v3.y = this.topRadius * sb;
          v3.z = 0.5 * this.height;
          surfaceFace.Points.Add(v3);
        }
        else if(this.topRadius > 1e-5)
        {
          Vector3 v0 = new Vector3();
          v0.x = this.topRadius * ca;
          v0.y = this.topRadius * sa;
          v0.z = 0.5 * this.height;
          surfaceFace.Points.Add(v0);
          Vector3 v1 = new Vector3();
          v1.x = 0.0;
          v1.y = 0.0;
          v1.z = -0.5 * this.height;
          surfaceFace.Points.Add(v1);
          Vector3 v2 = new Vector3();
          v2.x = this.topRadius * cb;
          v2.y = this.topRadius * sb;
          v2.z = 0.5 * this.height;
          surfaceFace.Points.Add(v2);
        }
        else
        {
          Vector3 v0 = new Vector3();
          v0.x = 0.0;
          v0.y = 0.0;
          v0.z = 0.5 * this.height;
          surfaceFace.Points.Add(v0);
          Vector3 v1 = new Vector3();
          v1.x = this.bottomRadius * ca;
          v1.y = this.bottomRadius * sa;
          v1.z = -0.5 * this.height;
          surfaceFace.Points.Add(v1);
          Vector3 v2 = new Vector3();
          v2.x = this.bottomRadius * cb;
          v2.y = this.bottomRadius * sb;
          v2.z = -0.5 * this.height;
          surfaceFace.Points.Add(v2);
        }
        solidPolys.Add(surfaceFace);

        // Add triangles on the top
        if(this.topRadius > 1e-5)
        {
          // Each top triangle fans from the top center through alpha to alpha+dAlpha and carries
          // the top material.
          Poly3 topFace = new Poly3(3, true);
          topFace.Tag = this.topMatIndex;
          Vector3 v0 = new Vector3();
          v0.x = 0.0;
          v0.y = 0.0;
          v0.z = 0.5 * this.height;
          topFace.Points.Add(v0);
          Vector3 v1 = new Vector3();
          v1.x = this.topRadius * ca;
          v1.y = this.topRadius * sa;
          v1.z = 0.5 * this.height;
          topFace.Points.Add(v1);
          Vector3 v2 = new Vector3();
          v2.x = this.topRadius * cb;
          v2.y = this.topRadius * sb;
          v2.z = 0.5 * this.height;
          topFace.Points.Add(v2);
          solidPolys.Add(topFace);
        }

        // Add triangles on the bottom
        if(this.bottomRadius > 1e-5)
        {
          Poly3 bottomFace = new Poly3(3, true);
          bottomFace.Tag = this.bottomMatIndex;
          Vector3 v0 = new Vector3();
          v0.x = 0.0;
          v0.y = 0.0;
          v0.z = -0.5 * this.height;
          bottomFace.Points.Add(v0);
          // The bottom triangle lists alpha+dAlpha before alpha, which reverses its winding
          // relative to the top triangle.
          Vector3 v1 = new Vector3();
          v1.x = this.bottomRadius * cb;
          v1.y = this.bottomRadius * sb;
          v1.z = -0.5 * this.height;
          bottomFace.Points.Add(v1);
          Vector3 v2 = new Vector3();
          v2.x = this.bottomRadius * ca;
          v2.y = this.bottomRadius * sa;
          v2.z = -0.5 * this.height;
          bottomFace.Points.Add(v2);
          solidPolys.Add(bottomFace);
        }
      }

      return solidPolys;
    }
  }
}
