using System;

using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D {
  /// <summary>
  /// Represents a 2D circle.
  /// </summary>
  [Serializable]
  public class Circle2 : IGeo2D, ITransformable, ICloneable, ISerializable {

    /// <summary>
    /// The default number of segments into which a circle can be sub-divided. 32
    /// </summary>
    public const int DefaultDiscretizationSegments = 32;

    private Vector2 m_center;
    private double m_radius;

    /// <summary>
    /// Initializes a new instance of a Circle2.
    /// </summary>
    public Circle2 () {
      m_center = new Vector2 (0, 0);
      m_radius = 1;
    }

    /// <summary>
    /// Initializes a new instance of a Circle2.
    /// </summary>
    /// <param name="center">Circles's center point.</param>
    /// <param name="radius">Circles's radius.</param>
    public Circle2 (Vector2 center, double radius) {
      // The center reference is kept rather than copied. The radius is stored as its absolute
      // value, so -2 becomes 2.
      this.m_center = center;
      this.m_radius = Util.Abs (radius);
    }

    /// <summary>
    /// Initializes a new instance of a Circle2 from another one.
    /// </summary>
    /// <param name="source">Source instance to be copied.</param>
    public Circle2 (Circle2 source) {
      if (source == null)
        throw new BaseArgumentNullException ("source");
      // The center is copied so the new circle does not share the source's vector.
      this.m_center = new Vector2 (source.m_center);
      this.m_radius = source.m_radius;
    }

    /// <summary>
    /// Standard serialization constructor.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    protected Circle2 (SerializationInfo info, StreamingContext context) {
      m_center = (Vector2)info.GetValue ("Center", typeof (Vector2));
      m_radius = (double)info.GetValue ("Radius", typeof (double));
    }

    #region IGeo2D Members

    /// <summary>
    /// Performs an affine transformation on the circle.
    /// </summary>
    /// <param name="matrix">Transformation matrix to apply on the geometric entity.</param>
    /// <exception cref="ArgumentNullException"><paramref name="matrix"/> is a reference to null.</exception>
    public void Transform (Matrix4 matrix) {
      // Only the center is transformed; a scaling matrix leaves the radius unchanged.
      m_center.Transform (matrix);
    }

    /// <summary>
    /// Gets the axis aligned bounding box of the circle.
    /// </summary>
    public BBox2 GetBBox () {
      // The box is the center plus or minus the radius. A center of (1, 1) with radius 2 gives
      // -1..3 on both axes.
      return new BBox2 (m_center.x - m_radius, m_center.y - m_radius,
          m_center.x + m_radius, m_center.y + m_radius);
    }

    /// <summary>
    /// Translate the circle by given amounts in x and y coordinates.
    /// </summary>
    /// <param name="dx">Offset in x-direction.</param>
    /// <param name="dy">Offset in y-direction.</param>
    public void Translate (double dx, double dy) {
      m_center.Translate (dx, dy);
    }

    /// <override/>
    /// <exception cref="ArgumentNullException"><paramref name="translation"/> is a reference to null.</exception>
    public void Translate (Vector2 translation) {
      Translate (translation.x, translation.y);
    }

    /// <summary>
    /// Rotates the circle around the coordinate system's origin.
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
      m_center.Rotate (center, angle);
    }

    /// <summary>
    /// Scales the circle by the given values.
    /// </summary>
    /// <param name="v">Scaling factors for x and y.</param>
    /// <exception cref="ArgumentNullException"><paramref name="v"/> is a reference to null.</exception>
    public void Scale (Vector2 v) {
      Scale (v.x, v.y);
    }

    /// <summary>
    /// Scales the circle by the given values.
    /// </summary>
    /// <param name="sx">Scaling factor for x.</param>
    /// <param name="sy">Scaling factor for y.</param>
    public void Scale (double sx, double sy) {
      m_center.Scale (sx, sy);
      // The radius follows the magnitude of sx alone, while sy affects only the center.
      m_radius *= Util.Abs (sx);
    }

    /// <summary>
    /// Copies this object's values to a destination object.
    /// </summary>
    /// <param name="destination">Destination object to be copied into.</param>
    /// <exception cref="ArgumentNullException"><paramref name="destination"/> is a reference to null.
    /// It is also thrown if the underlying objects to be copied are null.</exception>
    public void CopyValuesTo (IGeo2D destination) {
      if (ReferenceEquals (destination, null))
        throw new BaseArgumentNullException ("destination");
      if (ReferenceEquals (destination, this))
        return;

      Circle2 destinationObject = destination as Circle2;
      if (destinationObject == null)
        throw new BaseArgumentNullException ("destination", "Parameter has not the type 'Circle2'.");

      // The value goes into the destination's existing center vector, which must not be null.
      m_center.CopyValuesTo (destinationObject.m_center);
      destinationObject.m_radius = m_radius;
    }

    /// <summary>
    /// Copies the source object's values to this one.
    /// </summary>
    /// <param name="source">The object to be copied from.</param>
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
      return new Circle2 (this);
    }

    /// <summary>
    /// Required by the ISerializable interface, method that fills the 
    /// serialization information with its own data.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context) {
      info.AddValue ("Center", m_center);
      info.AddValue ("Radius", m_radius);
    }
    #endregion

    #region properties

    /// <summary>
    /// Gets or sets the center point.
    /// </summary>
    public Vector2 Center {
      get {
        return m_center;
      }
      set {
        m_center = value;
      }
    }

    /// <summary>
    /// Gets or sets the radius.
    /// </summary>
    public double Radius {
      get {
        return m_radius;
      }
      set {
        m_radius = Util.Abs (value);
      }
    }

    #endregion

    #region additional methods

    /// <summary>
    /// Calculates the common geometric corners of a circle.
    /// </summary>
    /// <param name="topLeft">Output parameter. Top left corner of circle's bounding rectangle.</param>
    /// <param name="bottomRight">Output parameter. Bottom right corner of circle's bounding rectangle.</param>
    public void GetCorners (ref Vector2 topLeft, ref Vector2 bottomRight) {
      // y points up here, so topLeft takes +radius in y and bottomRight takes -radius.
      topLeft = new Vector2 (m_center.x - m_radius, m_center.y + m_radius);
      bottomRight = new Vector2 (m_center.x + m_radius, m_center.y - m_radius);
    }

    /// <summary>
    /// Calculates the circle's point located at the angle phi.
    /// </summary>
    /// <param name="phi">Angle to calculate the point for.</param>
    /// <returns>The circle's point located at the angle phi.</returns>
    public Vector2 CalculatedPoint (double phi) {
      Vector2 result = new Vector2 ();
      CalculatePoint (phi, result);
      return result;
    }

    /// <summary>
    /// Calculates the circle's point located at the angle phi.
    /// </summary>
    /// <param name="phi">Angle to calculate the point for.</param>
    /// <param name="resultingPoint">Resulting point.</param>
    /// <exception cref="ArgumentNullException"><paramref name="resultingPoint"/> is a reference to null.</exception>
    public void CalculatePoint (double phi, Vector2 resultingPoint) {
      if (resultingPoint == null)
        throw new BaseArgumentNullException ("resultingPoint");
      // phi is measured counter-clockwise from the +x axis. phi = pi/2 gives (cx, cy + r).
      resultingPoint.x = m_center.x + Util.Cos (phi) * m_radius;
      resultingPoint.y = m_center.y + Util.Sin (phi) * m_radius;
    }

    /// <summary>
    /// Discretizes the circle by the default number of segments.
    /// </summary>
    /// <returns>A polygon approximating the circle.</returns>
    public Poly2 Discretize () {
      return Discretize (DefaultDiscretizationSegments);
    }

    /// <summary>
    /// Discretizes the circle by the given number of segments.
    /// </summary>
    /// <param name="explicitlyClosePolygon">If true the resulting polygon is explicitly closed.</param>
    /// <returns>A polygon approximating the circle.</returns>
    public Poly2 Discretize (bool explicitlyClosePolygon) {
      return Discretize (new DiscretizationParams (explicitlyClosePolygon));
    }

    /// <summary>
    /// Discretizes the circle by the given number of segments.
    /// </summary>
    /// <param name="numberOfSegments">Number of segments.</param>
    /// <returns>A polygon approximating the circle.</returns>
    public Poly2 Discretize (int numberOfSegments) {
      return Discretize (new DiscretizationParams (numberOfSegments));
    }

    /// <summary>
    /// Discretizes the circle by the given number of segments.
    /// </summary>
    /// <param name="numberOfSegments">Number of segments.</param>
    /// <param name="startAngle">Start angle in radians.</param>
    /// <param name="sweepAngle">Sweep angle in radians.</param>
    /// <returns>A polygon approximating the circle.</returns>
    internal Poly2 Discretize (int numberOfSegments, double startAngle, double sweepAngle) {
      return Discretize (new DiscretizationParams (numberOfSegments, startAngle, sweepAngle));
    }

    /// <summary>
    /// Discretizes the circle by the given number of segments.
    /// </summary>
    /// <param name="dp">Discretization parameters.</param>
    /// <returns>A polygon approximating the circle.</returns>
    public Poly2 Discretize (DiscretizationParams dp) {
      Vector2List points = new Vector2List ();
      double phi = dp.StartAngle;
      // With 32 segments and a sweep of 2pi, each step is about 0.196 radians.
      double deltaPhi = dp.SweepAngle / dp.NumberOfSegments;

      // With explicit closing, the loop adds one extra point at start + sweep. For a full turn
      // that point coincides with the first one, so 4 segments give 5 points instead of 4.
      for (int i = 0; dp.ExplicitlyClosePolygon ? i <= dp.NumberOfSegments : i < dp.NumberOfSegments; ++i) {
        points.Add (CalculatedPoint (phi));
        phi += deltaPhi;
      }

      // Whether Poly2 is marked closed depends on SetPolygonClosed, independently of the extra
      // point.
      return new Poly2 (points, dp.SetPolygonClosed);
    }

    #endregion
  }
}
