using System;

using System.Runtime.Serialization;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D {
  /// <summary>
  /// Represents an arc as a part of a circle or an ellipse.
  /// </summary>
  [Serializable]
  public class Arc2 : IGeo2D, ITransformable, ICloneable, ISerializable {

    /// <summary>
    /// The default number of segments into which a curve can be sub-divided. 32
    /// </summary>
    public const int DefaultDiscretizationSegments = 32;

    /// <summary>
    /// The constructors set exactly one of m_circle and m_ellipse and leave the other null. Every
    /// member checks both fields, so the arc follows whichever curve is present.
    /// </summary>
    private Circle2 m_circle;
    private Ellipse2 m_ellipse;
    private double m_startAngle;
    private double m_sweepAngle;
    /// <summary>
    /// The points are kept alongside the angles. calculatePoints derives the points from the
    /// angles, and calculateParameters derives the angles from the points. Each constructor runs
    /// one of the two, or copies both from its source, so both views agree once construction is
    /// done.
    /// </summary>
    private Vector2 m_startPoint;
    private Vector2 m_endPoint;

    /// <summary>
    /// Initializes a new instance of an Arc2 representing a full unit circle.
    /// </summary>
    public Arc2 () : this (1, 0, 2 * Math.PI) {
    }

    /// <summary>
    /// Initializes a new instance of an Arc2.
    /// </summary>
    /// <param name="radius">Radius of the circle.</param>
    /// <param name="startAngle">Start angle in radians.</param>
    /// <param name="sweepAngle">Sweep angle in radians, positive values are counter-clockwise, negative values are clockwise.</param>
    public Arc2 (double radius, double startAngle, double sweepAngle) {
      // The circle is centred at the origin. Translate and Rotate move this center later.
      m_circle = new Circle2 (new Vector2 (), radius);
      m_ellipse = null;
      m_startAngle = startAngle;
      m_sweepAngle = sweepAngle;
      // The points come from the angles. With radius 1, start 0 and sweep pi/2, the start point is
      // (1, 0) and the end point is (0, 1).
      calculatePoints ();
    }

    /// <summary>
    /// Initializes a new instance of an Arc2.
    /// </summary>
    /// <param name="radiusX">Ellipse's x-radius.</param>
    /// <param name="radiusY">Ellipse's y-radius.</param>
    /// <param name="angle">Rotation of ellipse in radians.</param>
    /// <param name="startAngle">Start angle in radians.</param>
    /// <param name="sweepAngle">Sweep angle in radians, positive values are counter-clockwise, negative values are clockwise.</param>
    public Arc2 (double radiusX, double radiusY, double angle, double startAngle, double sweepAngle) {
      m_circle = null;
      // The ellipse is centred at the origin. Its rotation angle is applied inside the ellipse
      // when the points are calculated.
      m_ellipse = new Ellipse2 (new Vector2 (), radiusX, radiusY, angle);
      m_startAngle = startAngle;
      m_sweepAngle = sweepAngle;
      calculatePoints ();
    }

    /// <summary>
    /// Initializes a new instance of an Arc2 with given start and end points.
    /// </summary>
    /// <param name="center">Ellipse's center point.</param>
    /// <param name="radiusX">Ellipse's x-radius.</param>
    /// <param name="radiusY">Ellipse's y-radius.</param>
    /// <param name="p1">Start point. p1 must be a point on the arc.</param>
    /// <param name="p2">End point. p2 must be a point on the arc.</param>
    public Arc2 (Vector2 center, double radiusX, double radiusY, Vector2 p1, Vector2 p2) : this (center, radiusX, radiusY, p1, p2, 0) {
    }

    /// <summary>
    /// Initializes a new instance of an Arc2 with given start and end points.
    /// </summary>
    /// <param name="center">Ellipse's center point.</param>
    /// <param name="radiusX">Ellipse's x-radius.</param>
    /// <param name="radiusY">Ellipse's y-radius.</param>
    /// <param name="p1">Start point. p1 must be a point on the arc.</param>
    /// <param name="p2">End point. p2 must be a point on the arc.</param>
    /// <param name="angle">Rotation of ellipse in radians.</param>
    public Arc2 (Vector2 center, double radiusX, double radiusY, Vector2 p1, Vector2 p2, double angle) {
      m_circle = null;
      // Ellipse2 keeps the given center reference, so changing that vector afterwards also moves
      // this arc's center.
      m_ellipse = new Ellipse2 (center, radiusX, radiusY, angle);
      m_startPoint = p1;
      m_endPoint = p2;

      // The angles are derived from the given points. p1 and p2 are expected to lie on the
      // ellipse; any other points still yield angles measured from the center.
      calculateParameters ();
    }

    /// <summary>
    /// Initializes a new instance of an Arc2 from another one.
    /// </summary>
    /// <param name="source">Source instance to be copied.</param>
    public Arc2 (Arc2 source) {
      if (source == null)
        throw new BaseArgumentNullException ("source");
      this.m_circle = (source.m_circle != null) ? new Circle2 (source.m_circle) : null;
      this.m_ellipse = (source.m_ellipse != null) ? new Ellipse2 (source.m_ellipse) : null;
      // The points are cloned so the copy and the source never share point vectors.
      this.m_startPoint = (Vector2)source.m_startPoint.Clone ();
      this.m_endPoint = (Vector2)source.m_endPoint.Clone ();
      // The angles are copied, not recomputed from the copied points.
      this.m_startAngle = source.m_startAngle;
      this.m_sweepAngle = source.m_sweepAngle;
    }

    /// <summary>
    /// Standard serialization constructor.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    protected Arc2 (SerializationInfo info, StreamingContext context) {
      m_circle = (Circle2)info.GetValue ("Circle", typeof (Circle2));
      m_ellipse = (Ellipse2)info.GetValue ("Ellipse", typeof (Ellipse2));
      m_startAngle = (double)info.GetValue ("StartAngle", typeof (double));
      m_sweepAngle = (double)info.GetValue ("SweepAngle", typeof (double));
      // Only the curve and the angles are serialized. The point fields are still null here, so
      // calculatePoints allocates new vectors for them.
      calculatePoints ();
    }

    #region IGeo2D Members

    /// <summary>
    /// Performs an affine transformation on the arc.
    /// </summary>
    /// <param name="matrix">Transformation matrix to apply on the geometric entity.</param>
    /// <exception cref="ArgumentNullException"><paramref name="matrix"/> is a reference to null.</exception>
    public void Transform (Matrix4 matrix) {
      if (m_circle != null)
        m_circle.Center.Transform (matrix);
      if (m_ellipse != null)
        m_ellipse.Center.Transform (matrix);
      m_startPoint.Transform (matrix);
      m_endPoint.Transform (matrix);

      // The angles are recomputed from the transformed points. The ellipse's radii and rotation
      // are not changed by the matrix.
      calculateParameters ();
    }

    /// <summary>
    /// Gets the axis aligned bounding box of the arc.
    /// </summary>
    public BBox2 GetBBox () {
      // The box is taken from an 8-segment explicitly closed approximation, which has 9 sample
      // points. Where the curve bulges between samples, it can extend past this box.
      Poly2 dummy = Discretize (true, 8);
      return dummy.GetBBox ();
    }

    /// <summary>
    /// Translate the arc by given amounts in x and y coordinates.
    /// </summary>
    /// <param name="dx">Offset in x-direction.</param>
    /// <param name="dy">Offset in y-direction.</param>
    public void Translate (double dx, double dy) {
      if (m_circle != null)
        m_circle.Center.Translate (dx, dy);
      if (m_ellipse != null)
        m_ellipse.Center.Translate (dx, dy);
      m_startPoint.Translate (dx, dy);
      m_endPoint.Translate (dx, dy);
    }

    /// <override/>
    /// <exception cref="ArgumentNullException"><paramref name="translation"/> is a reference to null.</exception>
    public void Translate (Vector2 translation) {
      Translate (translation.x, translation.y);
    }

    /// <summary>
    /// Rotates the arc around the coordinate system's origin.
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
      // Sine and cosine are computed once and reused for the vectors.
      double sinValue = Util.Sin (angle);
      double cosValue = Util.Cos (angle);
      // An ellipse turns its orientation with the arc, so its start angle stays; a circle has no
      // orientation, so its start angle turns instead.
      if (m_circle != null) {
        m_circle.Center.Rotate (center, sinValue, cosValue);
        m_startAngle = Util.NormalizeAngle (m_startAngle + angle);
      }
      if (m_ellipse != null)
        m_ellipse.Rotate (center, angle);
      m_startPoint.Rotate (center, sinValue, cosValue);
      m_endPoint.Rotate (center, sinValue, cosValue);
    }

    /// <summary>
    /// Scales the arc by the given values.
    /// </summary>
    /// <param name="v">Scaling factors for x and y.</param>
    /// <exception cref="ArgumentNullException"><paramref name="v"/> is a reference to null.</exception>
    public void Scale (Vector2 v) {
      Scale (v.x, v.y);
    }

    /// <summary>
    /// Scales the arc by the given values.
    /// </summary>
    /// <param name="sx">Scaling factor for x.</param>
    /// <param name="sy">Scaling factor for y.</param>
    public void Scale (double sx, double sy) {
      // The underlying curve is scaled. The angles stay as they are and the start and end points
      // are recalculated from them.
      if (m_circle != null)
        m_circle.Scale (sx, sy);
      if (m_ellipse != null)
        m_ellipse.Scale (sx, sy);
      calculatePoints ();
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

      Arc2 destinationObject = destination as Arc2;
      if (destinationObject == null)
        throw new BaseArgumentNullException ("destination", "Parameter has not the type 'Arc2'.");

      // If the destination has no circle yet, it gets a fresh copy. An existing one is overwritten
      // in place, so references already handed out for it stay valid.
      if (m_circle != null) {
        if (destinationObject.m_circle == null)
          destinationObject.m_circle = new Circle2 (m_circle);
        else
          m_circle.CopyValuesTo (destinationObject.m_circle);
      }
      else
        destinationObject.m_circle = null;
      // Same rule as for the circle: create the ellipse when missing, otherwise overwrite it in
      // place.
      if (m_ellipse != null) {
        if (destinationObject.m_ellipse == null)
          destinationObject.m_ellipse = new Ellipse2 (m_ellipse);
        else
          m_ellipse.CopyValuesTo (destinationObject.m_ellipse);
      }
      else
        destinationObject.m_ellipse = null;
      // Values are copied into the destination's existing point vectors, which must not be null.
      m_startPoint.CopyValuesTo (destinationObject.m_startPoint);
      m_endPoint.CopyValuesTo (destinationObject.m_endPoint);
      destinationObject.m_startAngle = m_startAngle;
      destinationObject.m_sweepAngle = m_sweepAngle;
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
      // Dispatching to the source means a non-Arc2 source is handled, or rejected, by its own
      // CopyValuesTo.
      source.CopyValuesTo (this);
    }

    /// <summary>
    /// Creates a deep copy of this object by cloning all objects to which members of this one point.
    /// </summary>
    /// <returns>A deep copy.</returns>
    public object Clone () {
      return new Arc2 (this);
    }

    /// <summary>
    /// Required by the ISerializable interface, method that fills the 
    /// serialization information with its own data.
    /// </summary>
    /// <param name="info">Serialization info object.</param>
    /// <param name="context">Streaming context.</param>
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context) {
      info.AddValue ("Circle", m_circle);
      info.AddValue ("Ellipse", m_ellipse);
      info.AddValue ("StartAngle", m_startAngle);
      info.AddValue ("SweepAngle", m_sweepAngle);
    }

    #endregion

    #region properties

    /// <summary>
    /// Gets the center point.
    /// </summary>
    public Vector2 Center {
      get {
        if (m_circle != null)
          return m_circle.Center;
        if (m_ellipse != null)
          return m_ellipse.Center;
        // This is reached only when neither curve is set.
        return null;
      }
    }

    /// <summary>
    /// Gets a reference to the used circle.
    /// </summary>
    public Circle2 Circle {
      get { return m_circle; }
    }

    /// <summary>
    /// Gets a reference to the used ellipse.
    /// </summary>
    public Ellipse2 Ellipse {
      get { return m_ellipse; }
    }

    /// <summary>
    /// Gets the start point.
    /// </summary>
    public Vector2 StartPoint {
      get { return m_startPoint; }
    }

    /// <summary>
    /// Gets the end point.
    /// </summary>
    public Vector2 EndPoint {
      get { return m_endPoint; }
    }

    /// <summary>
    /// Gets/Sets the arc's start angle.
    /// This function is responsible for normalizing values into the range from 0..2pi.
    /// </summary>
    public double StartAngle {
      get { return m_startAngle; }
      set {
        // The value is normalized before use, and the points are then moved to match the new
        // angle.
        m_startAngle = Util.NormalizeAngle (value);
        calculatePoints ();
      }
    }

    /// <summary>
    /// Gets/Sets the arc's sweep angle in radians.
    /// This function is responsible for normalizing values into the range from 0..2pi.
    /// </summary>
    public double SweepAngle {
      get { return m_sweepAngle; }
      set {
        // As with StartAngle, the value is normalized and the end point follows.
        m_sweepAngle = Util.NormalizeAngle (value);
        calculatePoints ();
      }
    }
    #endregion

    #region additional methods

    /// <summary>
    /// Calculates the common geometric corners of an arc.
    /// The arc may be a circular arc or an elliptical arc. In the latter case
    /// the bounding rectange's width or height may differ between the top-left and bottom-right parameters.
    /// </summary>
    /// <param name="topLeft">Output parameter. Top left corner of arc's bounding rectangle.</param>
    /// <param name="bottomRight">Output parameter. Bottom right corner of arc's bounding rectangle.</param>
    public void GetCorners (ref Vector2 topLeft, ref Vector2 bottomRight) {
      // These are the corners of the whole circle or ellipse, not of the swept part only.
      if (m_circle != null)
        m_circle.GetCorners (ref topLeft, ref bottomRight);
      else if (m_ellipse != null)
        m_ellipse.GetCorners (ref topLeft, ref bottomRight);
      else {
        topLeft = new Vector2 ();
        bottomRight = new Vector2 ();
      }
    }

    /// <summary>
    /// Discretizes the arc by the default number of segments.
    /// </summary>
    /// <param name="closePolygon">If true the resulting polygon is explicitly closed, see remarks.</param>
    /// <returns>A polygon approximating the arc.</returns>
    /// <remarks>
    /// <para>See <see cref="Discretize(bool,int)"/> for how to discretize into a given number
    /// of segments.</para>
    /// </remarks>
    public Poly2 Discretize (bool closePolygon) {
      return Discretize (closePolygon, DefaultDiscretizationSegments);
    }

    /// <summary>
    /// Discretizes the arc by the given number of segments.
    /// </summary>
    /// <param name="closePolygon">If true the resulting polygon is explicitly closed, see remarks.</param>
    /// <param name="numberOfSegments">Number of segments.</param>
    /// <returns>A polygon approximating the arc.</returns>
    /// <remarks>
    /// <para>The current parameter settings of radius and start- and sweep angle are
    /// used for the discretization.</para>
    /// <para>
    /// If the polygon should be explicitly closed (closePolygon parameter), the goal is that the 
    /// returning polygon will not even be implicitly closed as is done by the Poly2.Draw(Graphics,Pen); method. 
    /// For this to achieve, the polygon's end point and starting points needs to be the identical, which means 
    /// that in this case those two points are the same. Note that this leads to a polygon containing one point 
    /// more as is known from Discretize(numberOfSegments=4) which returns a polygon containing 4 points.
    /// Note that the latter is identical with Discretize(closePolygon=false, numberOfSegments=4)
    /// </para>
    /// </remarks>
    public Poly2 Discretize (bool closePolygon, int numberOfSegments) {
      // The sweep is divided evenly into numberOfSegments steps, starting at the start angle.
      DiscretizationParams dp = new DiscretizationParams (numberOfSegments, m_startAngle, m_sweepAngle);
      dp.SetPolygonClosed = closePolygon;
      if (m_circle != null)
        return m_circle.Discretize (dp);
      if (m_ellipse != null)
        return m_ellipse.Discretize (dp);
      return null;
    }

    #endregion

    #region private helper methods

    /// <summary>
    /// Recalculate arc's internal parameters.
    /// This is a recalculation of start- and sweep angle from start and end point.
    /// </summary>
    void calculateParameters () {
      // The start angle is the direction of the start point as seen from the center.
      m_startAngle = Util.NormalizeAngle (m_startPoint.Subtracted (Center).Angle);
      m_sweepAngle = Util.NormalizeAngle (Vector2.AngleBetweenThreePoints (Center, m_startPoint, m_endPoint));
    }

    /// <summary>
    /// If at least one of the input parameters change then all dependent parameters must be updated.
    /// This is here in the following cases:<br/>
    /// The arc has a radius if it's a flavor of a circle. This being updated means that start and end
    /// points needs update. If an elliptical arc's flatten factor changes, then start and end point also
    /// need a conversion.<br/>
    /// </summary>
    void calculatePoints () {
      // Existing point vectors are updated in place, so references obtained through StartPoint and
      // EndPoint keep following the arc. New vectors are allocated only while the fields are still
      // null.
      if (m_circle != null) {
        if (m_startPoint == null)
          m_startPoint = m_circle.CalculatedPoint (m_startAngle);
        else
          m_circle.CalculatePoint (m_startAngle, m_startPoint);
        if (m_endPoint == null)
          m_endPoint = m_circle.CalculatedPoint (m_startAngle + m_sweepAngle);
        else
          m_circle.CalculatePoint (m_startAngle + m_sweepAngle, m_endPoint);
      }
      // For the ellipse branch, CalculatePoint also applies the ellipse's rotation and center.
      if (m_ellipse != null) {
        if (m_startPoint == null)
          m_startPoint = m_ellipse.CalculatedPoint (m_startAngle);
        else
          m_ellipse.CalculatePoint (m_startAngle, m_startPoint);
        if (m_endPoint == null)
          m_endPoint = m_ellipse.CalculatedPoint (m_startAngle + m_sweepAngle);
        else
          m_ellipse.CalculatePoint (m_startAngle + m_sweepAngle, m_endPoint);
      }
    }
    #endregion

  }
}
