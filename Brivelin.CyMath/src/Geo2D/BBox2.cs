using System;

using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Geo2D {
  /// <summary>
  /// Represents a 2D axis aligned bounding box.
  /// </summary>
  [Serializable]
  public class BBox2 : IGeo2D, ITransformable, ICloneable, ISerializable {

    /// <summary>
    /// Flags used by the UserValidation method of bounding box objects.
    /// </summary>
    [Flags]
    public enum UserValidationFlags : int {
      /// <summary>No validation, just verification.</summary>
      None = 0,
      /// <summary>Method should react if bounding box is of zero size.</summary>
      ZeroSize = 1,
      // Names of the constructional parts (walls, openings, ceilings, building tools).
      CheckEmptySize = ZeroSize
    }

    /// <summary>
    /// Default UserValidationFlags.
    /// </summary>
    public const BBox2.UserValidationFlags defaultUserValidationFlags = UserValidationFlags.ZeroSize;

    /// <summary>All user validation flags.</summary>
    public const BBox2.UserValidationFlags allUserValidationFlags = UserValidationFlags.ZeroSize;

    /// <summary>
    /// Data for basic types
    /// </summary>
    private object m_tag;

    /// <summary>
    /// The bottom left corner of the bounding box.
    /// </summary>
    public Vector2 min;

    /// <summary>
    /// The top right corner of the bounding box.
    /// </summary>
    public Vector2 max;

    /// <summary>
    /// Initializes a new instance of this class which represents an empty bounding box. See remarks.
    /// </summary>
    /// <remarks>
    /// Initial values for min (xMin, yMin) are double.MaxValue.
    /// Initial values for max (xMax, yMax) are double.MinValue.
    /// </remarks>
    public BBox2 () {
      // An empty box has min above max on both axes. The first AddBounds call therefore replaces
      // all four values, and IsEmpty reports true until then.
      min = new Vector2 ();
      max = new Vector2 ();
      min.x = double.MaxValue;
      min.y = double.MaxValue;
      max.x = double.MinValue;
      max.y = double.MinValue;
    }

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="x1">New value.</param>
    /// <param name="y1">New value.</param>
    /// <param name="x2">New value. See remarks.</param>
    /// <param name="y2">New value. See remarks.</param>
    /// <remarks>
    /// <para>x1 and y1 specify the bounding box's bottom left point while x2 and y2 specify its 
    /// top right point. Therefore x1 and x2 are assigned to min.x and max.x depending on which one of
    /// them is the smaller/bigger one independently on any assigning order. The same is true for y1 and y2.</para>
    /// </remarks>
    public BBox2 (double x1, double y1, double x2, double y2) {
      min = new Vector2 ();
      max = new Vector2 ();
      // The values are sorted per axis, so (10, 0, 2, 5) gives min (2, 0) and max (10, 5).
      min.x = Util.Min (x1, x2);
      min.y = Util.Min (y1, y2);
      max.x = Util.Max (x1, x2);
      max.y = Util.Max (y1, y2);
    }

    /// <summary>
    /// Initializes a new instance of this class using 2 vectors.
    /// </summary>
    /// <param name="min">Vector specifying the bottom left corner. Also see remarks.</param>
    /// <param name="max">Vector specifying the top right corner. Also see remarks.</param>
    /// <exception cref="ArgumentNullException"><paramref name="min"/> is a reference to null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="max"/> is a reference to null.</exception>
    /// <remarks>
    /// x and y components of of min and max are exchanged depending on which one is the smaller/bigger one
    /// independently on any assigning order.
    /// </remarks>
    public BBox2 (Vector2 min, Vector2 max) {
      if (min == null)
        throw new BaseArgumentNullException ("min", "trying to initialize a 'BBox2' object");
      if (max == null)
        throw new BaseArgumentNullException ("max", "trying to initialize a 'BBox2' object");

      // New vectors are used so the box never shares the caller's min and max.
      this.min = new Vector2 ();
      this.max = new Vector2 ();

      this.min.x = Util.Min (min.x, max.x);
      this.min.y = Util.Min (min.y, max.y);
      this.max.x = Util.Max (min.x, max.x);
      this.max.y = Util.Max (min.y, max.y);
    }

    /// <summary>
    /// Initializes a new instance of this class using the given source object.
    /// </summary>
    /// <param name="source">Source object used for initialization. Also see remarks.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is a reference to null.</exception>
    /// <remarks>
    /// The newly created object is a copy of the source object. The newly created object does not
    /// reference any object the source object also references and therefore modifying the source object
    /// does not influence the newly created one.
    /// </remarks>
    public BBox2 (BBox2 source) {
      if (source == null)
        throw new BaseArgumentNullException ("source", "Failed to initialize a 'BBox2' object.");
      this.min = new Vector2 (source.min);
      this.max = new Vector2 (source.max);
      // The tag is copied by reference, not cloned.
      this.m_tag = source.m_tag;
    }

    /// <summary>
    /// Standard serialization constructor.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    protected BBox2 (SerializationInfo info, StreamingContext context) {
      // The tag is not serialized, so a deserialized box starts with a null tag.
      min = (Vector2)info.GetValue ("Min", typeof (Vector2));
      max = (Vector2)info.GetValue ("Max", typeof (Vector2));
    }

    #region IGeo2D Members

    /// <summary>
    /// Transforms a bounding box.
    /// </summary>
    /// <param name="mat">Transformation matrix.</param>
    public void Transform (Matrix4 mat) {
      // All four corners are transformed and the box is set to enclose them. An empty box
      // stays as it is.
      if (min.x > max.x || min.y > max.y)
        return;
      Vector2 c1 = new Vector2 (min.x, max.y);
      Vector2 c2 = new Vector2 (max.x, min.y);
      min.Transform (mat);
      max.Transform (mat);
      c1.Transform (mat);
      c2.Transform (mat);
      SetFromCorners (min, max, c1, c2);
    }

    private void SetFromCorners (Vector2 a, Vector2 b, Vector2 c, Vector2 d) {
      double minX = Math.Min (Math.Min (a.x, b.x), Math.Min (c.x, d.x));
      double minY = Math.Min (Math.Min (a.y, b.y), Math.Min (c.y, d.y));
      double maxX = Math.Max (Math.Max (a.x, b.x), Math.Max (c.x, d.x));
      double maxY = Math.Max (Math.Max (a.y, b.y), Math.Max (c.y, d.y));
      min.x = minX;
      min.y = minY;
      max.x = maxX;
      max.y = maxY;
    }

    /// <summary>
    /// Gets the axis aligned bounding box of the bounding box.
    /// </summary>
    /// <returns>This returns a new instance of this class, not a reference to this.</returns>
    /// <remarks>
    /// This method was made required because this class is derived from IGeo2D.
    /// </remarks>
    public BBox2 GetBBox () {
      return new BBox2 (this);
    }

    /// <summary>
    /// Translate the bounding box by given amounts in x and y coordinates.
    /// </summary>
    /// <param name="dx">Offset in x-direction.</param>
    /// <param name="dy">Offset in y-direction.</param>
    /// <remarks>
    /// Size of bounding box is not changed.
    /// </remarks>
    public void Translate (double dx, double dy) {
      min.Translate (dx, dy);
      max.Translate (dx, dy);
    }

    /// <override/>
    /// <exception cref="ArgumentNullException"><paramref name="translation"/> is a reference to null.</exception>
    public void Translate (Vector2 translation) {
      Translate (translation.x, translation.y);
    }

    /// <summary>
    /// Rotates the bounding box around the coordinate system's origin.
    /// </summary>
    /// <param name="angle">Positive angles are counter-clockwise considering the usual screen orientation.</param>
    public void Rotate (double angle) {
      Rotate (Vector2.zeroVector, angle);
    }

    /// <summary>
    /// Performs a rotation around the given point.
    /// </summary>
    /// <param name="center">Center of the rotation.</param>
    /// <param name="angle">Amount of rotation in radians.</param>
    /// <exception cref="ArgumentNullException"><paramref name="center"/> is a reference to null.</exception>
    public void Rotate (Vector2 center, double angle) {
      // All four corners are rotated and the box is set to enclose them. An empty box stays as
      // it is.
      if (min.x > max.x || min.y > max.y)
        return;
      Vector2 c1 = new Vector2 (min.x, max.y);
      Vector2 c2 = new Vector2 (max.x, min.y);
      min.Rotate (center, angle);
      max.Rotate (center, angle);
      c1.Rotate (center, angle);
      c2.Rotate (center, angle);
      SetFromCorners (min, max, c1, c2);
    }

    /// <summary>
    /// Scales the bounding box by the given values.
    /// </summary>
    /// <param name="v">Scaling factors for x and y.</param>
    /// <exception cref="ArgumentNullException"><paramref name="v"/> is a reference to null.</exception>
    public void Scale (Vector2 v) {
      Scale (v.x, v.y);
    }

    /// <summary>
    /// Scales the bounding box by the given values.
    /// </summary>
    /// <param name="sx">Scaling factor for x.</param>
    /// <param name="sy">Scaling factor for y.</param>
    public void Scale (double sx, double sy) {
      // A negative factor swaps the order of min and max on that axis.
      min.Scale (sx, sy);
      max.Scale (sx, sy);
    }

    /// <summary>
    /// Copies this object's values to a destination object, see remarks.
    /// </summary>
    /// <param name="destination">Destination object to be copied into.</param>
    /// <remarks>Be very careful with using this method!
    /// The underlying objects which are referenced by
    /// destination (specifically <b>destination.min, destination.max</b>) will be copied.
    /// In other words, the reference of the destination object's underlying member variables are preserved
    /// but not the reference. <br/>
    /// <p>destination.min and destination.max are not null references, after this operation.</p></remarks>
    /// <exception cref="ArgumentNullException"><paramref name="destination"/> is a reference to null.
    /// It is also thrown if the underlying objects to be copied are null.</exception>
    public void CopyValuesTo (IGeo2D destination) {
      if (ReferenceEquals (destination, null))
        throw new BaseArgumentNullException ("destination");
      if (ReferenceEquals (destination, this))
        return;

      BBox2 destinationObject = destination as BBox2;
      if (destinationObject == null)
        throw new BaseArgumentNullException ("destination", "Parameter has not the type 'BBox2'.");

      // Values go into the destination's existing corner vectors rather than replacing them.
      min.CopyValuesTo (destinationObject.min);
      max.CopyValuesTo (destinationObject.max);
      destinationObject.m_tag = this.m_tag;
    }

    /// <summary>
    /// Copies the source object's values to this one, see remarks.
    /// </summary>
    /// <param name="source">The object to be copied from.</param>
    /// <remarks>Be very careful with using this method!
    /// The underlying objects which are referenced by 
    /// this (specifically <b>this.min, this.max</b>) will be copied.
    /// In other words, the reference of the underlying member variables are preserved
    /// and the reference is not. <br/>
    /// <p>min and max are not null references, after this operation.</p></remarks>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is a reference to null.
    /// It is also thrown if the underlying objects to be copied are null.</exception>
    public virtual void CopyValuesFrom (IGeo2D source) {
      if (ReferenceEquals (source, null))
        throw new BaseArgumentNullException ("source");
      if (ReferenceEquals (source, this))
        return;
      source.CopyValuesTo (this);
    }

    /// <summary>
    /// Creates a deep copy of this object by cloning all objects to which members of this one point.
    /// </summary>
    /// <returns>A deep copy.</returns>
    public object Clone () {
      return new BBox2 (this);
    }

    /// <summary>
    /// Required by the ISerializable interface, method that fills the 
    /// serialization information with its own data.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context) {
      info.AddValue ("Min", min);
      info.AddValue ("Max", max);
    }
    #endregion

    /// <summary>
    /// Converts this instance into it's string representation.
    /// </summary>
    /// <returns>The geometric relevant data in string representation.</returns>
    public override string ToString () {
      return string.Format ("BBox2: min({0}, {1}), max({2}, {3})", min.x, min.y, max.x, max.y);
    }

    /// <summary>
    /// Returns true if bounding box is of zero size, false otherwise.
    /// </summary>
    public bool IsEmpty {
      get {
        // A box whose corners nearly coincide counts as empty, and so does an inverted one.
        if (Vector2.NearEqual (min, max))
          return true;
        if (min.x > max.x || min.y > max.y)
          return true;
        return false;
      }
    }

    /// <summary>
    /// Calculates the bounding box width (maximum x - minimum x).
    /// </summary>
    public double Width {
      get {
        // This is negative for an inverted box. For the default empty box, double.MinValue -
        // double.MaxValue overflows to negative infinity.
        return max.x - min.x;
      }
    }

    /// <summary>
    /// Calculates the bounding box height (maximum y - minimum y).
    /// </summary>
    public double Height {
      get {
        return max.y - min.y;
      }
    }

    #region Tag accessors

    /// <summary>
    /// Reserved.
    /// </summary>
    public object Tag {
      get {
        return m_tag;
      }

      set {
        m_tag = value;
      }
    }
    #endregion

    #region Methods - Point and BBox membership test

    /// <summary>
    /// Tests if point is inside bounding box.
    /// </summary>
    /// <param name="point">Point to test.</param>
    /// <returns>true if within bounding box, false otherwise.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="point"/> is a reference to null.</exception>
    /// <remarks>
    /// Checks points which lie on the bounding boxes borders as inside.
    /// </remarks>
    public bool ContainsPoint (Vector2 point) {
      if (point == null)
        throw new BaseArgumentNullException ("point", "testing for being contained in a 'BBox2'");
      return ContainsPoint (point.x, point.y);
    }

    /// <summary>
    /// Tests if given x- and y-coordinates is inside bounding box.
    /// </summary>
    /// <param name="px">X-coordinate to test.</param>
    /// <param name="py">Y-coordinate to test.</param>
    /// <returns>true if within bounding box, false otherwise.</returns>
    /// <remarks>
    /// Checks points which lie on the bounding boxes borders as inside.
    /// </remarks>
    public bool ContainsPoint (double px, double py) {

      // Points on the border count as inside.
      if (min.x <= px && px <= max.x &&
          min.y <= py && py <= max.y)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Checks if this bounding box is contained inside the passed bounding box.
    /// </summary>
    /// <param name="box">Bounding box, which might contain this bounding box.</param>
    /// <returns>True if this bounding box is inside or equals the passed box, false otherwise.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="box"/> is a reference to null.</exception>
    public bool IsInside (BBox2 box) {
      if (box == null)
        throw new BaseArgumentNullException ("box", "testing for containing a 'BBox2'");

      //corners
      if (box.ContainsPoint (min.x, max.y) &&
          box.ContainsPoint (max.x, max.y) &&
          box.ContainsPoint (max.x, min.y) &&
          box.ContainsPoint (min.x, min.y))
        return true;
      else
        return false;
    }

    /// <summary>
    /// Inflates the bounding box by amount.
    /// </summary>
    /// <param name="amount">Amount to increase the size of the bounding box.</param>
    /// <remarks>
    /// Negative amounts decrease the size of the bounding box.
    /// </remarks>
    public void Inflate (double amount) {

      // Each side moves by half the amount, so the width and height grow by the full amount. A box
      // from 0 to 10 inflated by 4 spans -2 to 12, a width of 14.
      double tmp = amount / 2.0;

      min.x -= tmp;
      min.y -= tmp;

      max.x += tmp;
      max.y += tmp;
    }

    /// <summary>
    /// Tests if this bounding box intersects with another one.
    /// </summary>
    /// <param name="bBox">The other bounding box.</param>
    /// <returns>true if the bounding boxes intersect, false otherwise.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="bBox"/> is a reference to null.</exception>
    /// <remarks>
    /// Touching bounding boxes e.g. their borders share points also count as intersecting.
    /// </remarks>
    public bool Intersect (BBox2 bBox) {
      if (bBox == null)
        throw new BaseArgumentNullException ("bBox", "testing for bounding box intersection");

      // The boxes are disjoint only if one lies strictly beyond the other on some axis, which is
      // why shared borders count as intersecting.
      if ((bBox.min.y > max.y) || (bBox.max.y < min.y) || (bBox.max.x < min.x) || (bBox.min.x > max.x))
        return false;

      return true;
    }

    #endregion // Methods - Point and BBox membership

    #region additional methods

    /// <summary>
    /// Gets the center point of this bounding box.
    /// </summary>
    /// <returns>New vector instance.</returns>
    public Vector2 GetCenter () {
      // The center of a 0..10 by 0..4 box is (5, 2).
      return new Vector2 (min.x + 0.5 * Width, min.y + 0.5 * Height);
    }

    /// <summary>
    /// Offers the possibility to react on bounding box user error.
    /// </summary>
    /// <param name="flags">Flags defining the kind of validation.</param>
    /// <param name="showUserMessage">If true a message will be shown to the user, 
    /// if the object is considered to be invalid.</param>
    /// <returns>True if the validation succeeded, false otherwise.</returns>
    public bool UserValidation (UserValidationFlags flags, bool showUserMessage) {
      // A box fails this check if either its width or its height is near zero, even when the other
      // side is large.
      if ((flags & UserValidationFlags.ZeroSize) != 0)
        if (min.NearEqual (max) || Util.NearZero (Width) || Util.NearZero (Height)) {
          // The message box has no owner window and blocks until the user closes it.
          if (showUserMessage)
            MessageBox.Show (null, ResourceHelper.GetString ("msgBoxZeroSize"), ResourceHelper.GetString ("strUserValidationTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

      return true;
    }

    /// <summary>
    /// Adds a bounding box to this bounding box.
    /// </summary>
    /// <param name="bounds">The bounds to be added.</param>
    public void AddBounds (BBox2 bounds) {
      // bounds is dereferenced without a null check. Each side is widened independently.
      if (bounds.min.x < min.x) {
        min.x = bounds.min.x;
      }
      if (bounds.min.y < min.y) {
        min.y = bounds.min.y;
      }
      if (bounds.max.x > max.x) {
        max.x = bounds.max.x;
      }
      if (bounds.max.y > max.y) {
        max.y = bounds.max.y;
      }
    }

    /// <summary>
    /// Adds a bounding box to this bounding box, while omitting the z components.
    /// </summary>
    /// <param name="bounds">The bounds to be added.</param>
    public void AddBounds (BBox3 bounds) {
      // The z components of the 3D box are ignored.
      if (bounds.min.x < min.x) {
        min.x = bounds.min.x;
      }
      if (bounds.min.y < min.y) {
        min.y = bounds.min.y;
      }
      if (bounds.max.x > max.x) {
        max.x = bounds.max.x;
      }
      if (bounds.max.y > max.y) {
        max.y = bounds.max.y;
      }
    }

    /// <summary>
    /// Creates a polygon enclosing this bounding box.
    /// </summary>
    /// <returns>A closed polygon with the four corners of this bounding box.</returns>
    public Poly2 CreatePolygon () {
      // Starting at min, the corners go through (max.x, min.y), max and (min.x, max.y), which is
      // counter-clockwise with y pointing up. The corners are cloned so the polygon does not share
      // the box's vectors.
      Poly2 p = new Poly2 ();
      p.Points.Add (min.Clone () as Vector2);
      p.Points.Add (new Vector2 (max.x, min.y));
      p.Points.Add (max.Clone () as Vector2);
      p.Points.Add (new Vector2 (min.x, max.y));
      p.Closed = true;
      return p;
    }

    #endregion
  }
}
