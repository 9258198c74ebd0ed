/*
 * Defines a torus primitive for a CSG tree, with the ring radius, tube radius, the segment counts
 * around the ring and the tube, and the single base material index. ComputeSolid asks Solid for
 * the torus mesh and turns it a quarter turn about the Y axis. It then computes texture
 * coordinates, normals, the final transform and edge flags, and applies the node transformation
 * last. The generic extents map width and depth to the outer diameter and height to the tube
 * diameter. Setting them therefore changes the two radii in a coupled way.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Csg
{
  [Serializable]
  public class CsgNodeTorus : CsgNodeSolid
  {
    const double defaultTorusRadius = 1.0;
    const double defaultTubeRadius = 0.5;
    const int defaultTubeSegments = 16;
    const int defaultTorusSegments = 16;
    double torusRadius;
    double tubeRadius;
    int tubeSegments;
    int torusSegments;

    public CsgNodeTorus(CsgTreeNode parentNode) :
      base(parentNode)
    {
      // Uses spherical texture mapping, the same as the sphere.
      textureModeParams = new TextureModeParams(TextureMode.SphericalMapping);
      name = ResourceHelper.GetString("strTorus");
      torusRadius = defaultTorusRadius;
      tubeRadius = defaultTubeRadius;
      tubeSegments = defaultTubeSegments;
      torusSegments = defaultTorusSegments;
    }

    public CsgNodeTorus(CsgNodeTorus source) :
      base(source)
    {
      if(source == null)
        throw new CyUtil.BaseArgumentNullException("source");

      this.torusRadius = source.torusRadius;
      this.tubeRadius = source.tubeRadius;
      this.tubeSegments = source.tubeSegments;
      this.torusSegments = source.torusSegments;
    }

    protected CsgNodeTorus(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      textureModeParams = new TextureModeParams(TextureMode.SphericalMapping);
      torusRadius = info.GetDouble("torusRadius");
      tubeRadius = info.GetDouble("tubeRadius");
      tubeSegments = info.GetInt32("tubeSegments");
      torusSegments = info.GetInt32("torusSegments");
    }

    public override object Clone()
    {
      return new CsgNodeTorus(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // The write order differs from the read order, which is harmless because values are looked
      // up by name.
      info.AddValue("tubeRadius", tubeRadius);
      info.AddValue("torusRadius", torusRadius);
      info.AddValue("tubeSegments", tubeSegments);
      info.AddValue("torusSegments", torusSegments);
    }

    public double TorusRadius
    {
      get { return torusRadius; }
      set { torusRadius = value; }
    }

    public double TubeRadius
    {
      get { return tubeRadius; }
      set { tubeRadius = value; }
    }

    public int TubeSegments
    {
      get { return tubeSegments; }
      set { tubeSegments = value; }
    }

    public int TorusSegments
    {
      get { return torusSegments; }
      set { torusSegments = value; }
    }

    public override Solid ComputeSolid(Transform3DList texTransformList)
    {
      Solid solid = new Solid();
      // The ring segment count is passed before the tube segment count.
      solid.Torus(torusRadius, tubeRadius, torusSegments, tubeSegments, matIndex);
      // Rotates by π/2 about the Y axis through the origin before any texturing, so texture
      // coordinates and normals are computed on the rotated mesh.
      solid.Rotate(Vector3.zeroVector, Vector3.unitY, Math.PI / 2.0);

      // Compute texture coordinates
      solidInfo = new CsgSolidInfo(solid, this);
      solidInfo.RecalcTexcoords();
      // Normals are rebuilt after the rotation and texture step, before the final transform.
      solidInfo.RecalcNormals();
      solidInfo.TransformToFinal();
      solidInfo.RecalcFaceEdgeFlags();

      // Transform to the origin of complex load
      solid.Transform(transformation);

      return solid;
    }

    public override void CopyNodeParams(CsgNodeSolid destNode)
    {
      // Ignores null, the node itself, and nodes that are not tori. Copies the name, the material,
      // both radii and both segment counts.
      if(destNode == null || object.ReferenceEquals(this, destNode)) return;
      CsgNodeTorus  destTorus = destNode as CsgNodeTorus;
      if(destTorus == null) return;

      destNode.Name = this.name;
      destNode.MaterialIndex = this.matIndex;
      destTorus.TorusRadius = this.torusRadius;
      destTorus.TubeRadius = this.tubeRadius;
      destTorus.tubeSegments = this.tubeSegments;
      destTorus.TorusSegments = this.torusSegments;
    }

    public override void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      this.name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strTorus"));
      // The radii fall back to the node's current values while the segment counts fall back to the
      // constants. A missing radius key therefore leaves that radius unchanged.
      this.torusRadius = configCategory.GetValue<double>("TorusRadius", this.torusRadius);
      this.tubeRadius = configCategory.GetValue<double>("TubeRadius", this.tubeRadius);
      this.torusSegments = configCategory.GetValue<int>("TorusSegments", defaultTorusSegments);
      this.tubeSegments = configCategory.GetValue<int>("TubeSegments", defaultTubeSegments);
    }

    public override void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      configCategory.SetValue("Name", this.name);
      configCategory.SetValue("TorusRadius", this.torusRadius);
      configCategory.SetValue("TubeRadius", this.tubeRadius);
      configCategory.SetValue("TubeSegments", this.tubeSegments);
      configCategory.SetValue("TorusSegments", this.torusSegments);
    }

    public override double SolidWidth
    {
      // The outer diameter is twice the ring radius plus twice the tube radius. For example, 1.0
      // and 0.5 give 3.0.
      get { return 2.0 * torusRadius + 2.0 * tubeRadius; }
      set
      {
        // A width no larger than the tube diameter collapses the ring. For example, with a tube
        // radius of 0.5, a width of 0.8 sets the tube radius to 0.4 and the ring radius to 0.
        if(value <= 2.0 * tubeRadius)
        {
          tubeRadius = 0.5 * value;
          torusRadius = 0.0;
          return;
        }
        // Otherwise only the ring radius changes. For example, a width of 3 with a tube radius of
        // 0.5 gives a ring radius of 0.5·(3−1) = 1.
        torusRadius = 0.5 * (value - 2.0 * tubeRadius);
      }
    }

    public override double SolidDepth
    {
      // Depth is the same as width because the torus is round in that plane.
      get { return SolidWidth; }
      set { SolidWidth = value; }
    }

    public override double SolidHeight
    {
      // Height is the tube diameter. Setting it changes only the tube radius, which also changes
      // the width returned by SolidWidth.
      get { return 2.0 * tubeRadius; }
      set { tubeRadius = 0.5 * value; }
    }
  }
}
