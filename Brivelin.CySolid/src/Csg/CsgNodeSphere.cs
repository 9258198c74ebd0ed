/*
 * Defines a sphere primitive for a CSG tree, with a radius, horizontal and vertical segment
 * counts, and the single base material index. ComputeSolid asks Solid for the sphere mesh and
 * computes texture coordinates, the final transform and edge flags through a CsgSolidInfo. It then
 * applies the node transformation last. The other members carry the radius and segment counts
 * through cloning, serialization and configuration defaults. All three generic extents map to the
 * diameter.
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
  public class CsgNodeSphere : CsgNodeSolid
  {
    const double defaultRadius = 1.0;
    const int defaultHorizontalSegments = 16;
    const int defaultVerticalSegments = 16;
    double radius;
    int horizontalSegments;
    int verticalSegments;

    public CsgNodeSphere(CsgTreeNode parentNode) :
      base(parentNode)
    {
      // Uses spherical texture mapping, assigned again in the serialization constructor.
      textureModeParams = new TextureModeParams(TextureMode.SphericalMapping);
      name = ResourceHelper.GetString("strSphere");
      radius = defaultRadius;
      verticalSegments = defaultVerticalSegments;
      horizontalSegments = defaultHorizontalSegments;
    }

    public CsgNodeSphere(CsgNodeSphere source) :
      base(source)
    {
      if(source == null)
        throw new CyUtil.BaseArgumentNullException("source");

      // Reads the radius through the property and the segment counts through the fields; both give
      // the same stored values.
      this.radius = source.Radius;
      this.verticalSegments = source.verticalSegments;
      this.horizontalSegments = source.horizontalSegments;
    }

    protected CsgNodeSphere(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      // Sets the texture mode here because the base serialization constructor does not.
      textureModeParams = new TextureModeParams(TextureMode.SphericalMapping);
      radius = info.GetDouble("radius");
      verticalSegments = info.GetInt32("verticalSegments");
      horizontalSegments = info.GetInt32("horizontalSegments");
    }

    public override object Clone()
    {
      return new CsgNodeSphere(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("radius", radius);
      info.AddValue("verticalSegments", verticalSegments);
      info.AddValue("horizontalSegments", horizontalSegments);
    }

    public double Radius
    {
      get { return radius; }
      set { radius = value; }
    }

    public int VerticalSegments
    {
      get { return verticalSegments; }
      set { verticalSegments = value; }
    }

    public int HorizontalSegments
    {
      get { return horizontalSegments; }
      set { horizontalSegments = value; }
    }

    public override Solid ComputeSolid(Transform3DList texTransformList)
    {
      Solid solid = new Solid();
      // The vertical count is passed before the horizontal one. The sphere uses only the base
      // material index.
      solid.Sphere(radius, verticalSegments, horizontalSegments, matIndex);

      // Compute texture coordinates
      solidInfo = new CsgSolidInfo(solid, this);
      // Texture coordinates, the final transform and edge flags are all computed before the node
      // transformation.
      solidInfo.RecalcTexcoords();
      solidInfo.TransformToFinal();
      solidInfo.RecalcFaceEdgeFlags();

      // Transform to the origin of complex load
      solid.Transform(transformation);

      return solid;
    }

    public override void CopyNodeParams(CsgNodeSolid destNode)
    {
      // Ignores null, the node itself, and nodes that are not spheres. Copies the name, the
      // material, the radius and both segment counts.
      if(destNode == null || object.ReferenceEquals(this, destNode)) return;
      CsgNodeSphere destSphere = destNode as CsgNodeSphere;
      if(destSphere == null) return;

      destNode.Name = this.name;
      destNode.MaterialIndex = this.matIndex;
      destSphere.Radius = this.radius;
      destSphere.verticalSegments = this.verticalSegments;
      destSphere.horizontalSegments = this.horizontalSegments;
    }

    public override void ReadDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      // Missing keys fall back to the constants. Null leaves the node unchanged.
      if(configCategory == null) return;
      this.name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strSphere"));
      this.radius = configCategory.GetValue<double>("Radius", defaultRadius);
      this.horizontalSegments = configCategory.GetValue<int>("HorizontalSegments",
          defaultHorizontalSegments);
      this.verticalSegments = configCategory.GetValue<int>("VerticalSegments", defaultVerticalSegments);
    }

    public override void WriteDefaults(CyUtil.Configuration.CyConfigCategory configCategory)
    {
      if(configCategory == null) return;
      configCategory.SetValue("Name", this.name);
      configCategory.SetValue("Radius", this.radius);
      configCategory.SetValue("HorizontalSegments", this.horizontalSegments);
      configCategory.SetValue("VerticalSegments", this.verticalSegments);
    }

    public override double SolidWidth
    {
      // Width, depth and height all report the diameter. For example, a radius of 1.5 gives 3.0.
      get { return 2.0 * radius; }
      // Setting any extent sets the radius to half the value, which resizes the sphere in all
      // three directions at once.
      set { radius = 0.5 * value; }
    }

    public override double SolidDepth
    {
      get { return SolidWidth; }
      set { SolidWidth = value; }
    }

    public override double SolidHeight
    {
      get { return SolidWidth; }
      set { SolidWidth = value; }
    }
  }
}
