using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyMath.Geo2D
{
  /// <summary>
  /// Infomation of the profile for the extrusion operation.
  /// </summary>
  [Serializable]
  public class Profile2 : IGeo2D, ITransformable, ICloneable, ISerializable
  {
    #region Constructor
    /// <summary>
    /// Initializes a new Profile2 instance.
    /// </summary>
    public Profile2()
    {
      // Default profile is a unit square centred on the origin, from -0.5 to 0.5 on both axes.
      Poly2 profilePoly = new Poly2(4, true);
      profilePoly.AddPoint(new Vector2(-0.5, -0.5));
      profilePoly.AddPoint(new Vector2(-0.5, 0.5));
      profilePoly.AddPoint(new Vector2(0.5, 0.5));
      profilePoly.AddPoint(new Vector2(0.5, -0.5));

      profile = profilePoly;
      origin = new Vector2();
      m_tag = null;
    }

    /// <summary>
    /// Initializes a new Profile2 instance.
    /// </summary>
    public Profile2(Poly2 profilePoly)
    {
      if (profilePoly == null)
      {
        throw new BaseArgumentNullException("profilePoly");
      }

      profile = profilePoly;
      origin = new Vector2();
      m_tag = null;
    }

    /// <summary>
    /// Initializes a new Profile2 instance.
    /// </summary>
    public Profile2(Path2 profilePath)
    {
      if (profilePath == null)
      {
        throw new BaseArgumentNullException("profilePath");
      }

      profile = profilePath;
      origin = new Vector2();
      m_tag = null;
    }

    /// <summary>
    /// Initializes a new Profile2 instance.
    /// It is the deep-copy constructor.
    /// </summary>
    public Profile2(Profile2 source)
    {
      if (source == null)
      {
        throw new BaseArgumentNullException("srcLine", "Trying to initialize a 'Profile2' object using a null reference.");
      }

      // Profile and origin are cloned so transforming the copy leaves the source unchanged; the
      // tag is shared by reference.
      profile = (IGeo2D)source.profile.Clone();
      origin = (Vector2)source.origin.Clone();
      m_tag = source.m_tag; // does not make a deep copy
    }

    /// <summary>
    /// Initializes a new Profile2 instance.
    /// It is the Deserialization constructor.
    /// </summary>
    protected Profile2(SerializationInfo info, StreamingContext context)
    {
      // Only profile and origin are serialized, so the tag is null after deserialization.
      profile = (IGeo2D)info.GetValue(ProfileKey, typeof(IGeo2D));
      origin = (Vector2)info.GetValue(OriginKey, typeof(Vector2));
    }
    #endregion

    /// <summary>
    /// Transform this instance by the given matrix.
    /// </summary>
    public void Transform(Matrix4 matrix)
    {
      // Profile and origin are always transformed together so the origin stays at the same place
      // relative to the profile.
      profile.Transform(matrix);
      origin.Transform(matrix);
    }

    /// <summary>
    /// Gets the axis's aligned bounding box.
    /// </summary>
    public BBox2 GetBBox()
    {
      // Only Path2 and Poly2 profiles have a box here; any other profile type yields a zero-size
      // box at the origin.
      Path2 path = profile as Path2;
      if (path != null)
      {
        return path.GetBBox();
      }

      Poly2 poly = profile as Poly2;
      if (poly != null)
      {
        return poly.GetBBox();
      }

      return new BBox2(origin, origin);
    }

    /// <summary>
    /// Move the profile by the given values.
    /// </summary>
    public void Translate(double dx, double dy)
    {
      profile.Translate(dx, dy);
      origin.Translate(dx, dy);
    }

    /// <summary>
    /// Move the profile by the given values.
    /// </summary>
    public void Translate(Vector2 translation)
    {
      Translate(translation.x, translation.y);
    }

    /// <summary>
    /// Rotate the profile around the zero-origin by the given angle.
    /// </summary>
    public void Rotate(double angle)
    {
      Rotate(Vector2.zeroVector, angle);
    }

    /// <summary>
    /// Rotate the profile around the given center by the given angle.
    /// </summary>
    public void Rotate(Vector2 center, double angle)
    {
      profile.Rotate(center, angle);
      origin.Rotate(center, angle);
    }

    /// <summary>
    /// Scale the profile by the values given by the vector.
    /// </summary>
    public void Scale(Vector2 v)
    {
      Scale(v.x, v.y);
    }

    /// <summary>
    /// Scale the profile by sx in x-direction and by sy in y-direction.
    /// </summary>
    public void Scale(double sx, double sy)
    {
      profile.Scale(sx, sy);
      origin.Scale(sx, sy);
    }

    /// <summary>
    /// Copies the values from this instance to the given destination.
    /// </summary>
    /// <param name="destination">The destination to copy the values to.</param>
    /// <exception cref="BaseArgumentNullException">'destination' may not be null.</exception>
    public void CopyValuesTo(IGeo2D destination)
    {
      if (ReferenceEquals(destination, null))
      {
        throw new BaseArgumentNullException("destination");
      }

      // Copying onto itself is a no-op.
      if (ReferenceEquals(destination, this))
      {
        return;
      }

      Profile2 dest = destination as Profile2;
      if (dest == null)
      {
        throw new BaseArgumentNullException("destination", "Parameter has not the type 'Profile2'.");
      }

      // The destination keeps its own profile and origin objects and receives their values; this
      // needs both profiles to be of compatible types.
      profile.CopyValuesTo(dest.profile);
      origin.CopyValuesTo(dest.origin);
      // does not copy tag
    }

    /// <summary>
    /// Copies the values from the source to this instance.
    /// </summary>
    /// <param name="source">The source object. May not be null.</param>
    /// <exception cref="BaseArgumentNullException">'source' may not be null.</exception>
    public void CopyValuesFrom(IGeo2D source)
    {
      if (ReferenceEquals(source, null))
      {
        throw new BaseArgumentNullException("source");
      }

      if (ReferenceEquals(source, this))
      {
        return;
      }

      // Delegates to the source so the source type decides what gets copied.
      source.CopyValuesTo(this);
    }

    /// <summary>
    /// See ICloneable.Clone
    /// </summary>
    public virtual object Clone()
    {
      return new Profile2(this);
    }

    /// <summary>
    /// See ISerilizable.GetObjectData
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue(ProfileKey, profile);
      info.AddValue(OriginKey, origin);
    }

    /// <summary>
    /// Gets or sets the tag.
    /// </summary>
    public object Tag
    {
      get { return m_tag; }
      set { m_tag = value; }
    }

    /// <summary>
    /// Gets the Profile as Poly2 using direction CounterClockwise.
    /// </summary>
    public Poly2 GetPoly2(bool translateByOrigin)
    {
      return GetPoly2(translateByOrigin, Util.WindingRule.CounterClockwise);
    }

    /// <summary>
    /// Gets the Profile as Poly2.
    /// </summary>
    public Poly2 GetPoly2(bool translateByOrigin, Util.WindingRule windingRule)
    {
      // A Path2 profile gives null here, and GetPoly3 passes that null on.
      Poly2 p2 = profile as Poly2; // p2 could be null if profile is a path!
      if (p2 == null)
      {
        return null;
      }

      // Works on a copy so translating and setting the winding leave the stored profile untouched.
      Poly2 profilePoly = new Poly2(p2);
      if (translateByOrigin)
      {
        // Moves the polygon so the profile origin ends up at (0,0).
        profilePoly.Translate(-origin.x, -origin.y);
      }

      profilePoly.Winding = windingRule;

      return profilePoly;
    }

    /// <summary>
    /// Gets the Profile as Poly3 using direction CounterClockwise.
    /// </summary>
    public Poly3 GetPoly3(bool translateByOrigin)
    {
      return GetPoly3(translateByOrigin, Util.WindingRule.CounterClockwise);
    }

    /// <summary>
    /// Gets the Profile as Poly3 (z=0).
    /// </summary>
    public Poly3 GetPoly3(bool translateByOrigin, Util.WindingRule windingRule)
    {
      Poly2 p2 = GetPoly2(translateByOrigin, windingRule);
      if (p2 == null)
      {
        return null;
      }

      return new Poly3(p2);
    }

    /// <summary>
    /// Test for Equals. Compares the profile reference and the origin of this and the given object.
    /// </summary>
    public override bool Equals(object obj)
    {
      Profile2 prof = obj as Profile2;
      // The profile is compared by reference, so two profiles with equal points but separate
      // objects are not equal.
      return (prof != null && ((profile == prof.profile) && (origin == prof.origin)));
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    public override int GetHashCode()
    {
      // Uses the same two members as Equals, so equal objects give the same hash.
      return profile.GetHashCode() ^ origin.GetHashCode();
    }

    /// <summary>
    /// Gets a string for debugging purposes.
    /// </summary>
    public override string ToString()
    {
      return string.Format("Profile2: {0}", this.profile);
    }

    /// <summary>
    /// Test for equality.
    /// </summary>
    public static bool operator ==(Profile2 profile1, Profile2 profile2)
    {
      // Reference check first also covers both being null.
      if (ReferenceEquals(profile1, profile2))
      {
        return true;
      }

      // If one is null, but not both, return false.
      if (ReferenceEquals(profile1, null) || ReferenceEquals(profile2, null))
      {
        return false;
      }

      return profile1.Equals(profile2);
    }

    /// <summary>
    /// Test for inequality.
    /// </summary>
    public static bool operator !=(Profile2 profile1, Profile2 profile2)
    {
      return !(profile1 == profile2);
    }

    /// <summary>
    /// The actual profile.
    /// </summary>
    public IGeo2D profile;

    /// <summary>Serialization key of the profile.</summary>
    private const string ProfileKey = "profile";
    /// <summary>Serialization key of the origin.</summary>
    private const string OriginKey = "origin";

    /// <summary>
    /// The reference origin of the profile. The profile is situated in the xy-plane.
    /// </summary>
    public Vector2 origin;

    /// <summary>
    /// A reference for external use.
    /// </summary>
    private object m_tag;
  }
}
