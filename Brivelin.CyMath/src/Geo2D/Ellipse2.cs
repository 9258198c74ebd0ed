using System;

using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D {
  /// <summary>
  /// Represents a 2D ellipse.
  /// </summary>
  [Serializable]
  public class Ellipse2 : IGeo2D, ITransformable, ICloneable, ISerializable {

    /// <summary>
    /// The default number of segments into which a curve can be sub-divided. 32
    /// </summary>
    public const int DefaultDiscretizationSegments = 32;

    private Vector2 m_center;
    private double m_radiusX;
    private double m_radiusY;
    private double m_angle;

    /// <summary>
    /// Initializes a new instance of a Ellipse2.
    /// </summary>
    public Ellipse2 () {
      m_center = new Vector2 (0, 0);
      m_radiusX = 1;
      m_radiusY = 1;
      m_angle = 0;
    }

    /// <summary>
    /// Initializes a new instance of a Ellipse2.
    /// </summary>
    /// <param name="center">Ellipse's center.</param>
    /// <param name="radiusX">Ellipse's radius in x-direction.</param>
    /// <param name="radiusY">Ellipse's radius in y-direction.</param>
    public Ellipse2 (Vector2 center, double radiusX, double radiusY) {
      // The center reference is kept rather than copied. The radii are stored as absolute values.
      this.m_center = center;
      this.m_radiusX = Util.Abs (radiusX);
      this.m_radiusY = Util.Abs (radiusY);
      m_angle = 0;
    }

    /// <summary>
    /// Initializes a new instance of a Ellipse2.
    /// </summary>
    /// <param name="center">Ellipse's center.</param>
    /// <param name="radiusX">Ellipse's radius in x-direction.</param>
    /// <param name="radiusY">Ellipse's radius in y-direction.</param>
    /// <param name="angle">Rotation of ellipse in radians.</param>
    public Ellipse2 (Vector2 center, double radiusX, double radiusY, double angle) {
      this.m_center = center;
      this.m_radiusX = Util.Abs (radiusX);
      this.m_radiusY = Util.Abs (radiusY);
      // The angle is stored as given here; only the Angle setter normalizes it.
      this.m_angle = angle;
    }

    /// <summary>
    /// Initializes a new instance of a Ellipse2 from another one.
    /// </summary>
    /// <param name="source">Source instance to be copied.</param>
    public Ellipse2 (Ellipse2 source) {
      // source must not be null; it is dereferenced without a check. The center is copied so the
      // two ellipses share no vector.
      this.m_center = new Vector2 (source.m_center);
      this.m_radiusX = source.m_radiusX;
      this.m_radiusY = source.m_radiusY;
      this.m_angle = source.m_angle;
    }

    /// <summary>
    /// Standard serialization constructor.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    protected Ellipse2 (SerializationInfo info, StreamingContext context) {
      m_center = (Vector2)info.GetValue ("Center", typeof (Vector2));
      m_radiusX = (double)info.GetValue ("RadiusX", typeof (double));
      m_radiusY = (double)info.GetValue ("RadiusY", typeof (double));
      m_angle = (double)info.GetValue ("Angle", typeof (double));
    }

    #region IGeo2D Members

    /// <summary>
    /// Performs an affine transformation on the ellipse. The rotation is untouched by this.
    /// </summary>
    /// <param name="matrix">Transformation matrix to apply on the geometric entity.</param>
    /// <exception cref="ArgumentNullException"><paramref name="matrix"/> is a reference to null.</exception>
    public void Transform (Matrix4 matrix) {
      // Only the center is moved by the matrix; the radii and the rotation stay.
      m_center.Transform (matrix);
    }

    /// <summary>
    /// Gets the axis aligned bounding box of the ellipse.
    /// </summary>
    public BBox2 GetBBox () {
      // The box of the radii is rotated about the origin and then moved to the center. For angle
      // 0, radii 3 and 2 and center (1, 1), it spans -2..4 by -1..3.
      BBox2 result = new BBox2 (-m_radiusX, -m_radiusY, m_radiusX, m_radiusY);
      result.Rotate (m_angle);
      result.Translate (m_center);
      return result;
    }

    /// <summary>
    /// Translate the ellipse by given amounts in x and y coordinates.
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
    /// Rotates the ellipse around the coordinate system's origin.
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
      // The center moves and the orientation turns by the same angle.
      m_center.Rotate (center, angle);
      m_angle += angle;
    }

    /// <summary>
    /// Scales the ellipse by the given vector values.
    /// </summary>
    /// <param name="v">Scaling factors for x and y.</param>
    /// <exception cref="ArgumentNullException"><paramref name="v"/> is a reference to null.</exception>
    public void Scale (Vector2 v) {
      Scale (v.x, v.y);
    }

    /// <summary>
    /// Scales the ellipse by the given values.
    /// </summary>
    /// <param name="sx">Scaling factor for x.</param>
    /// <param name="sy">Scaling factor for y.</param>
    public void Scale (double sx, double sy) {
      m_center.Scale (sx, sy);
      m_radiusX *= Util.Abs (sx);
      // Each radius takes the magnitude of its own factor, so scaling a circle-shaped ellipse by
      // (2, 1) doubles only RadiusX.
      m_radiusY *= Util.Abs (sy);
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

      Ellipse2 destinationObject = destination as Ellipse2;
      if (destinationObject == null)
        throw new BaseArgumentNullException ("destination", "Parameter has not the type 'Ellipse2'.");

      // The value goes into the destination's existing center vector, which must not be null.
      m_center.CopyValuesTo (destinationObject.m_center);
      destinationObject.m_radiusX = m_radiusX;
      destinationObject.m_radiusY = m_radiusY;
      destinationObject.m_angle = m_angle;
    }

    /// <summary>
    /// Copies the source object's values to this one.
    /// </summary>
    /// <param name="source">The object to be copied from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is a reference to null.
    /// It is also thrown if the underlying objects to be copied are null.</exception>
    public void CopyValuesFrom (IGeo2D source) {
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
      return new Ellipse2 (this);
    }

    /// <summary>
    /// Required by the ISerializable interface, method that fills the 
    /// serialization information with its own data.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context) {
      info.AddValue ("Center", m_center);
      info.AddValue ("RadiusX", m_radiusX);
      info.AddValue ("RadiusY", m_radiusY);
      info.AddValue ("Angle", m_angle);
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
    /// Gets or sets the ellipse's radius in x-direction.
    /// </summary>
    public double RadiusX {
      get {
        return m_radiusX;
      }
      set {
        m_radiusX = Util.Abs (value);
      }
    }

    /// <summary>
    /// Gets or sets the ellipse's radius in y-direction.
    /// </summary>
    public double RadiusY {
      get {
        return m_radiusY;
      }
      set {
        m_radiusY = Util.Abs (value);
      }
    }

    /// <summary>
    /// Gets or sets the ellipse's angle in radians.
    /// </summary>
    public double Angle {
      get {
        return m_angle;
      }
      set {
        m_angle = Util.NormalizeAngle(value);
      }
    }

    #endregion

    #region additional methods

    /// <summary>
    /// Calculates the common geometric corners of an ellipse.
    /// </summary>
    /// <param name="topLeft">Output parameter. Top left corner of ellipse's bounding rectangle.</param>
    /// <param name="bottomRight">Output parameter. Bottom right corner of ellipse's bounding rectangle.</param>
    public void GetCorners (ref Vector2 topLeft, ref Vector2 bottomRight) {
      // The corners are built in the unrotated frame, then rotated about the origin, then moved to
      // the center. This order matters: rotating after translating would swing them around the
      // origin.
      topLeft = new Vector2 (-m_radiusX, m_radiusY);
      bottomRight = new Vector2 (m_radiusX, -m_radiusY);
      topLeft.Rotate (m_angle);
      bottomRight.Rotate (m_angle);
      topLeft.Translate (m_center);
      bottomRight.Translate (m_center);
    }

    /// <summary>
    /// Calculates the ellipse's point located at the angle phi.
    /// </summary>
    /// <param name="phi">Angle to calculate point for.</param>
    /// <returns>The ellipse's point located at the angle phi.</returns>
    public Vector2 CalculatedPoint (double phi) {
      Vector2 result = new Vector2 ();
      CalculatePoint (phi, result);
      return result;
    }

    /// <summary>
    /// Calculates the ellipse's point located at the angle phi.
    /// </summary>
    /// <param name="phi">Angle to calculate point for.</param>
    /// <param name="resultingPoint">Resulting point.</param>
    /// <exception cref="ArgumentNullException"><paramref name="resultingPoint"/> is a reference to null.</exception>
    public void CalculatePoint (double phi, Vector2 resultingPoint) {
      if (resultingPoint == null)
        throw new BaseArgumentNullException ("resultingPoint");
      // phi is the parametric angle, not the polar one. With radii 2 and 1, phi = pi/4 gives
      // (1.414, 0.707), a direction of about 26.6 degrees. The point is rotated about the origin
      // before being moved to the center.
      resultingPoint.x = Util.Cos (phi) * m_radiusX;
      resultingPoint.y = Util.Sin (phi) * m_radiusY;
      resultingPoint.Rotate (m_angle);
      resultingPoint.Translate (m_center);
    }

    /// <summary>
    /// Discretizes the ellipse by the default number of segments.
    /// </summary>
    /// <returns>A polygon approximating the ellipse.</returns>
    public Poly2 Discretize () {
      return Discretize (DefaultDiscretizationSegments);
    }

    /// <summary>
    /// Discretizes the ellipse by the given number of segments.
    /// </summary>
    /// <param name="explicitlyClosePolygon">If true the resulting polygon is explicitly closed.</param>
    /// <returns>A polygon approximating the ellipse.</returns>
    public Poly2 Discretize (bool explicitlyClosePolygon) {
      return this.Discretize (new DiscretizationParams (explicitlyClosePolygon));
    }

    /// <summary>
    /// Discretizes the ellipse by the given number of segments.
    /// </summary>
    /// <param name="numberOfSegments">Number of segments.</param>
    /// <returns>A polygon approximating the ellipse.</returns>
    public Poly2 Discretize (int numberOfSegments) {
      return this.Discretize (new DiscretizationParams (numberOfSegments));
    }

    /// <summary>
    /// Discretizes the ellipse by the given number of segments.
    /// </summary>
    /// <param name="numberOfSegments">Number of segments.</param>
    /// <param name="startAngle">Start angle in radians.</param>
    /// <param name="sweepAngle">Sweep angle in radians.</param>
    /// <returns>A polygon approximating the ellipse.</returns>
    internal Poly2 Discretize (int numberOfSegments, double startAngle, double sweepAngle) {
      return this.Discretize (new DiscretizationParams (numberOfSegments, startAngle, sweepAngle));
    }

    /// <summary>
    /// Discretizes the ellipse based on a set of parameters.
    /// </summary>
    /// <param name="p">Discretization parameters.</param>
    /// <returns>A polygon approximating the ellipse.</returns>
    internal Poly2 Discretize (DiscretizationParams p) {
      Vector2List points = new Vector2List ();
      double phi = p.StartAngle;
      // The sweep is split evenly in parameter space, so the points are not evenly spaced along
      // the curve unless the radii are equal.
      double deltaPhi = p.SweepAngle / p.NumberOfSegments;

      // With explicit closing, one extra point is added at start + sweep, as in Circle2.
      for (int i = 0; p.ExplicitlyClosePolygon ? i <= p.NumberOfSegments : i < p.NumberOfSegments; ++i) {
        points.Add (this.CalculatedPoint (phi));
        phi += deltaPhi;
      }

      return new Poly2 (points, p.SetPolygonClosed);
    }

    #endregion
  }
}
