/*
 * Builds the closed outline of an arch opening inside the box given by leftBottom and rightTop.
 * The floor can be arched with rise R and the ceiling with rise T, each as a segmental,
 * three-centered or pointed arch. Compute clears the inherited contour, checks and clamps the
 * rises, then gathers points in a temporary polygon: first the floor from left to right, then the
 * ceiling from right to left. When distanceLeft or distanceRight is set, the arcs are laid out
 * over the widened span, and a polygon difference cuts off the parts outside the box before the
 * result goes into contour. GetNumberOfSegments is virtual so derived shapes can choose the arc
 * resolution.
 */
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyMath.Geo2D
{
  /// <summary>
  /// Class to create an arch shape.
  /// Define at least the height by ArchRiseTop and/or ArchRiseBottom.
  /// </summary>
  [Serializable]
  public class ShapeArch : Shape2
  {
    #region Data
    /// <summary>
    /// These counts feed GetNumberOfSegments; with both outer distances set the count is 32 + 16 +
    /// 16 = 64.
    /// </summary>
    private const int BaseSegments = 32;
    private const int ExtraSegments = 16;
    /// <summary>
    /// Passed to AddPoint where an arc meets a line or another arc, and used to drop near-duplicate
    /// points after clipping.
    /// </summary>
    private const double PointTolerance = 0.001;

    protected ArchType archType;

    /// <summary>
    /// The stored rises are the requested values; Compute clamps local copies and does not write
    /// them back, except that it fills archRiseTop when both rises are zero.
    /// </summary>
    protected double archRiseTop;

    protected double archRiseBottom;

    /// <summary>
    /// Horizontal extension of the arch beyond the left or right side of the box; Compute rejects
    /// values below -1e-05.
    /// </summary>
    protected double distanceLeft;

    protected double distanceRight;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new ShapeArch instance.
    /// </summary>
    public ShapeArch()
    {
      archType = ArchType.Segmental;

      archRiseTop = 0.0;
      archRiseBottom = 0.0;

      distanceLeft = 0.0;
      distanceRight = 0.0;
    }

    /// <summary>
    /// Initializes a new ShapeArch instance.
    /// It is the deep-copy constructor.
    /// </summary>
    public ShapeArch(ShapeArch source)
      : base(source)
    {
      if (source == null)
      {
        throw new BaseArgumentNullException("source");
      }

      archType = source.archType;

      archRiseTop = source.archRiseTop;
      archRiseBottom = source.archRiseBottom;

      distanceLeft = source.distanceLeft;
      distanceRight = source.distanceRight;
    }

    /// <summary>
    /// Initializes a new ShapeArch instance.
    /// It is the deserialization constructor.
    /// </summary>
    /// <param name="info">See ISerialiazable</param>
    /// <param name="context">See ISerialiazable</param>
    protected ShapeArch(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      archType = (ArchType)info.GetValue("archType", typeof(ArchType));

      archRiseTop = info.GetDouble("archRiseTop");
      archRiseBottom = info.GetDouble("archRiseBottom");

      distanceLeft = info.GetDouble("distanceLeft");
      distanceRight = info.GetDouble("distanceRight");
    }
    #endregion // Constructor

    #region ICloneable Members
    public override object Clone()
    {
      return new ShapeArch(this);
    }
    #endregion // ICloneable Members

    #region IGeo Members
    /// <summary>
    /// The base call already throws on null and returns early for the same object, so the check
    /// below only repeats that early return at this level.
    /// </summary>
    public override void CopyValuesTo(Shape2 destination)
    {
      base.CopyValuesTo(destination);

      if (ReferenceEquals(destination, this))
      { // assignment of same object => nothing to do
        return;
      }

      ShapeArch S = destination as ShapeArch;
      if (S == null)
      {
        throw new BaseArgumentException("Parameter has not type 'ShapeArch'.", "destination");
      }

      S.archType = archType;
      
      S.archRiseTop = archRiseTop;
      S.archRiseBottom = archRiseBottom;

      S.distanceLeft = distanceLeft;
      S.distanceRight = distanceRight;
    }
    #endregion // IGeo Members

    #region ISerializable Members
    /// <summary>
    /// See ISerilizable.GetObjectData
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("archType", archType);

      info.AddValue("archRiseTop", archRiseTop);
      info.AddValue("archRiseBottom", archRiseBottom);

      info.AddValue("distanceLeft", distanceLeft);
      info.AddValue("distanceRight", distanceRight);
    }
    #endregion // ISerializable Members

    #region Public methods for IShape members
    /// <summary>
    /// Fills the list (number of points) using the given coordinates.
    /// </summary>
    public override void Compute(Vector2 leftBottom, Vector2 rightTop)
    {
      // Step 0 - Preparation
      // Get the extent
      contour.Points.Clear();
      // The contour is cleared before any check, so a call that throws leaves it without points.
      contour.Closed = true;

      double width = rightTop.x - leftBottom.x;
      double height = rightTop.y - leftBottom.y;
      if (width < 1e-05 || height < 1e-05)
      {
        throw new InvalidShapeException("The shape's extent is too small.");
      }

      if (distanceLeft < -1e-05 || distanceRight < -1e-05)
      {
        throw new InvalidShapeException("The outer points have to be outside the shape.");
      }

      // All arc geometry uses this widened span: width 4 with distanceRight 4 gives shapeWidth 8,
      // and the right half is cut off at the end.
      double shapeWidth = width + distanceLeft + distanceRight;
      // The actual number of segments
      int sg = GetNumberOfSegments();

      // This assignment changes the field itself, so later calls reuse the computed rise even when
      // the box changes. Example: shapeWidth 2 gives tan 60° · 1 ≈ 1.732.
      if (archRiseTop == 0.0 && archRiseBottom == 0.0)
      { // No arch rise defined => assume 60degree between horz. floor and begin of arch
        archRiseTop = Util.Tan(Math.PI / 3.0 /* = 60° */) * (0.5 * shapeWidth);
      }

      double T = archRiseTop;
      double R = archRiseBottom;
      // When both rises are set and do not fit together, each becomes half the height: height 2, T
      // 1.5 and R 1 give T = R = 1.
      if (!Util.NearZero(T) && !Util.NearZero(R))
      {
        if (T + R > height - 1e-05)
        {
          T = 0.5 * height;
          R = 0.5 * height;
        }
      }

      if (!Util.NearZero(R))
      {
        if (R > height)
        {
          R = height;
        }

        // Except for pointed arches, a rise is capped at half the span, the rise of a semicircle.
        // The default rise of 1.732 from a span of 2 therefore becomes 1 for segmental and
        // three-centered arches.
        if (archType != ArchType.Pointed && R > 0.5 * shapeWidth)
        {
          R = 0.5 * shapeWidth;
        }
      }

      if (!Util.NearZero(T))
      {
        if (T > height)
        {
          T = height;
        }

        if (archType != ArchType.Pointed && T > 0.5 * shapeWidth)
        {
          T = 0.5 * shapeWidth;
        }
      }

      // Points are gathered in a separate polygon so they can be clipped before being copied into
      // contour.
      Poly2 c = new Poly2();
      c.Closed = true;

      // A flat floor needs only its two corners, left then right.
      if (Util.NearZero(R))
      {
        c.AddPoint(new Vector2(leftBottom.x - distanceLeft, leftBottom.y));
        c.AddPoint(new Vector2(rightTop.x + distanceRight, leftBottom.y));
      }
      else
      {
        switch (archType)
        {
          case ArchType.Segmental:
            {// Calculation
              // This is the circle through both floor ends and the floor midpoint. For a chord of
              // shapeWidth and a rise of R, the radius is R/2 + shapeWidth²/(8R). With shapeWidth
              // 4 and R 1 this gives a = 2.5 and w = 2·asin(0.8) ≈ 1.855 rad.
              double a = 0.5 * R + shapeWidth * shapeWidth / (8 * R); // radius
              double w = 2 * Util.ASin(0.5 * shapeWidth / a); // angle
              Vector2 p = new Vector2( // center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                leftBottom.y + a);

              // The center lies a above the floor, so the arc hangs down and touches leftBottom.y
              // in the middle while its ends sit at height R. Both ends are added exactly. The
              // loop adds the sg − 1 inner points, starting one step past the left end.
              c.AddPoint(new Vector2(leftBottom.x - distanceLeft, leftBottom.y + R));
              double dw = w / sg;
              double pw = 1.5 * Math.PI - 0.5 * w + dw;
              for (int i = 1; i < sg; ++i)
              {
                c.AddPoint(new Vector2(
                  p.x + a * Util.Cos(pw),
                  p.y + a * Util.Sin(pw)));
                pw += dw;
              }
              c.AddPoint(new Vector2(rightTop.x + distanceRight, leftBottom.y + R));
            }
            break;

          // Two small arcs of radius b around l and r join a large arc of radius a around center.
          // Each part gets a quarter of the segments (8 of 32), and each loop runs while i is
          // below this possibly fractional count.
          case ArchType.ThreeCentered:
            {// Calculation
              // front segment
              double sgFront = 0.25 * sg;
              // height
              double hFront = 0.5 * shapeWidth - R;
              Vector2 ipc = new Vector2( // start center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                leftBottom.y);
              Vector2 iple = new Vector2( // end left
                leftBottom.x - distanceLeft,
                leftBottom.y + R);

              double angle = Util.Atan(R / (0.5 * shapeWidth));
              // This equals half of the sum of hFront and the diagonal from the floor middle to
              // the left end, divided by sin(angle). With shapeWidth 4 and R 1: angle ≈ 0.4636, a
              // ≈ 3.618, dx ≈ 1.309 and b ≈ 0.691.
              double a = (hFront + 0.5 * (iple.GetDistanceTo(ipc) - hFront)) / Util.Sin(angle);
              Vector2 center = new Vector2(ipc.x, ipc.y + a);

              double dx = (a - R) * Util.Tan(angle);
              Vector2 l = new Vector2(ipc.x - dx, iple.y);
              Vector2 r = new Vector2(ipc.x + dx, iple.y);

              // b makes the small arc start at the left end and meet the large arc with the same
              // tangent. l lies on the large circle's radius at angle 1.5π − angle, and (a −
              // R)/cos(angle) + b = a, e.g. 2.927 + 0.691 ≈ 3.618.
              double b = 0.5 * shapeWidth - dx;

              // Starting at π puts the first point at l.x − b, which is exactly the left end at
              // height R.
              double pw = Math.PI;
              double w = 0.5 * Math.PI - angle;
              double dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   l.x + Util.Cos(pw) * b,
                   l.y + Util.Sin(pw) * b));
                pw += dw;
              }

              // The large arc spans 1.5π ± angle, symmetric around straight down, so its lowest
              // point lies on the floor at the middle.
              pw = 1.5 * Math.PI - angle;
              w = 2 * angle;
              dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   center.x + Util.Cos(pw) * a,
                   center.y + Util.Sin(pw) * a));
                pw += dw;
              }

              // Mirror of the left arc, stopping just before angle 2π; the exact right end is
              // added after the loop.
              w = 0.5 * Math.PI - angle;
              pw = 2 * Math.PI - w;
              dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   r.x + Util.Cos(pw) * b,
                   r.y + Util.Sin(pw) * b));
                pw += dw;
              }

              c.AddPoint(new Vector2(rightTop.x + distanceRight, leftBottom.y + R));
            }
            break;

          // Two arcs of equal radius a, centered on the line at height R, meet at the floor
          // midpoint; each gets half of the segments.
          case ArchType.Pointed:
            {
              // front segment
              double sgFront = 0.5 * sg;
              Vector2 ipc = new Vector2( // start center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                leftBottom.y);
              Vector2 iple = new Vector2( // end left
                leftBottom.x - distanceLeft,
                leftBottom.y + R);

              double angle = Util.Atan(R / (0.5 * shapeWidth));
              // a equals diagonal²/shapeWidth, the radius of a circle through the left end that
              // also passes through the floor midpoint. With shapeWidth 4 and R 3: a = 13/4 =
              // 3.25.
              double a = 0.5 * iple.GetDistanceTo(ipc) / Util.Cos(angle);
              Vector2 ipx = new Vector2(iple.x + a, iple.y);

              double w = Math.PI;
              // alpha is the sweep from the left end down to the midpoint, atan(R / (a −
              // shapeWidth/2)); for the numbers above this is atan(3/1.25) ≈ 1.176 rad.
              double alpha = Util.Atan(R / (0.5 * shapeWidth - (shapeWidth - a)));
              double dw = alpha / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   ipx.x + Util.Cos(w) * a,
                   ipx.y + Util.Sin(w) * a));
                w += dw;
              }
              // The right arc's center mirrors the left one about the middle, so the arc starts at
              // the midpoint (angle 2π − alpha) and rises toward the right end.
              Vector2 ipy = new Vector2(iple.x + shapeWidth - a, iple.y);

              w = 2 * Math.PI - alpha;
              dw = alpha / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   ipy.x + Util.Cos(w) * a,
                   ipy.y + Util.Sin(w) * a),
                   i == 0 ? PointTolerance : 0.0); // Begin of line!
                w += dw;
              }
              c.AddPoint(new Vector2(rightTop.x + distanceRight, leftBottom.y + R), PointTolerance);
            }
            break;
        }
      }

      // top of shape
      if (Util.NearZero(T))
      {
        // Flat ceiling corners are added right then left, so with y pointing up the whole outline
        // runs counterclockwise.
        c.AddPoint(new Vector2(rightTop.x + distanceRight, rightTop.y), PointTolerance);
        c.AddPoint(new Vector2(leftBottom.x - distanceLeft, rightTop.y), PointTolerance);
      }
      else
      {
        switch (archType)
        {
          case ArchType.Segmental:
            {// Calculation
              // This uses the same circle formula as the floor, but the center lies a below the
              // ceiling, so the arc bulges up to rightTop.y in the middle.
              double a = 0.5 * T + shapeWidth * shapeWidth / (8 * T); // radius
              double w = 2 * Util.ASin(0.5 * shapeWidth / a); // angle
              Vector2 p = new Vector2( // center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                rightTop.y - a);

              c.AddPoint(new Vector2(rightTop.x + distanceRight, rightTop.y - T), PointTolerance);
              double dw = w / sg;
              // Angles grow from the right end past 0.5π toward the left end, so the ceiling is
              // traced right to left.
              double pw = 0.5 * Math.PI - 0.5 * w + dw;
              for (int i = 1; i < sg; ++i)
              {
                c.AddPoint(new Vector2(
                  p.x + a * Util.Cos(pw),
                  p.y + a * Util.Sin(pw)));
                pw += dw;
              }
              c.AddPoint(new Vector2(leftBottom.x - distanceLeft, rightTop.y - T), PointTolerance);
            }
            break;

          // Vertical mirror of the floor case: the centers lie below the ceiling, and the arcs run
          // from angle 0 on the right to π on the left.
          case ArchType.ThreeCentered:
            {// Calculation
              // front segment
              double sgFront = 0.25 * sg;
              // height
              double hFront = 0.5 * shapeWidth - T;
              Vector2 ipc = new Vector2( // start center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                rightTop.y);
              Vector2 iple = new Vector2( // end left
                leftBottom.x - distanceLeft,
                rightTop.y - T);

              double angle = Util.Atan(T / (0.5 * shapeWidth));
              double a = (hFront + 0.5 * (iple.GetDistanceTo(ipc) - hFront)) / Util.Sin(angle);
              Vector2 center = new Vector2(ipc.x, ipc.y - a);

              double dx = (a - T) * Util.Tan(angle);
              Vector2 l = new Vector2(ipc.x - dx, iple.y);
              Vector2 r = new Vector2(ipc.x + dx, iple.y);

              double b = 0.5 * shapeWidth - dx;

              double pw = 0.0;
              double w = 0.5 * Math.PI - angle;
              double dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   r.x + Util.Cos(pw) * b,
                   r.y + Util.Sin(pw) * b),
                   i == 0 ? PointTolerance : 0.0);
                pw += dw;
              }

              pw = 0.5 * Math.PI - angle;
              w = 2 * angle;
              dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   center.x + Util.Cos(pw) * a,
                   center.y + Util.Sin(pw) * a));
                pw += dw;
              }

              w = 0.5 * Math.PI - angle;
              pw = Math.PI - w;
              dw = w / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                   l.x + Util.Cos(pw) * b,
                   l.y + Util.Sin(pw) * b));
                pw += dw;
              }

              c.AddPoint(new Vector2(leftBottom.x - distanceLeft, rightTop.y - T), PointTolerance);
            }
            break;

          // Vertical mirror of the pointed floor. The arc around ipx rises from the right end to
          // the apex at rightTop.y, then the arc around ipy falls to the left end.
          case ArchType.Pointed:
            {
              double sgFront = 0.5 * sg;
              // height
              Vector2 ipc = new Vector2( // start center
                leftBottom.x - distanceLeft + 0.5 * shapeWidth,
                rightTop.y);
              Vector2 iple = new Vector2( // end left
                leftBottom.x - distanceLeft,
                rightTop.y - T);

              double angle = Util.Atan(T / (0.5 * shapeWidth));
              double a = 0.5 * iple.GetDistanceTo(ipc) / Util.Cos(angle);
              Vector2 ipx = new Vector2(iple.x + shapeWidth - a, iple.y);

              // adjH is the horizontal distance from the right-side center to the middle; it is
              // zero when T is half the span. Example with shapeWidth 4 and T 3: a = 3.25, adjH =
              // 1.25 and beta ≈ 1.176, so the apex lands at the middle exactly on rightTop.y.
              double adjH = 0.5 * shapeWidth - (shapeWidth - a);
              double w = 0.0;
              // adjH of zero would divide by zero inside Atan, so 90° is used instead.
              double beta = adjH == 0.0 ? 0.5 * Math.PI : Util.Atan(T / Util.Abs(adjH));
              double dw = beta / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                  ipx.x + Util.Cos(w) * a,
                  ipx.y + Util.Sin(w) * a),
                  i == 0 ? PointTolerance : 0.0); // Begin of line!
                w += dw;
              }
              Vector2 ipy = new Vector2(iple.x + a, iple.y);

              w = Math.PI - beta;
              dw = beta / sgFront;
              for (int i = 0; i < sgFront; ++i)
              {
                c.AddPoint(new Vector2(
                  ipy.x + Util.Cos(w) * a,
                  ipy.y + Util.Sin(w) * a),
                  (i == 0 || i == sgFront - 1) ? PointTolerance : 0.0); // Begin or End of line!
                w += dw;
              }
              c.AddPoint(new Vector2(leftBottom.x - distanceLeft, rightTop.y - T), PointTolerance);
            }
            break;
        }
      }

      // Substract other shapes, if any defined (distanceLeft/distanceRight are different of zero)
      if (!Util.NearZero(distanceLeft) || !Util.NearZero(distanceRight))
      {
        // Each nonzero side distance adds a rectangle covering everything beyond that side of the
        // box. Each rectangle is padded by 1.0 past the outer end, the floor and the ceiling, so
        // no contour edge lies on a rectangle edge.
        Poly2List other = new Poly2List(2); // At maximum 2

        // Left shape
        if (!Util.NearZero(distanceLeft))
        {
          Poly2 tmp = new Poly2();
          tmp.Closed = true;
          tmp.Points.Add(new Vector2(leftBottom.x - distanceLeft - 1.0, leftBottom.y - 1.0));
          tmp.Points.Add(new Vector2(leftBottom.x, leftBottom.y - 1.0));
          tmp.Points.Add(new Vector2(leftBottom.x, rightTop.y + 1.0));
          tmp.Points.Add(new Vector2(leftBottom.x - distanceLeft - 1.0, rightTop.y + 1.0));
          other.Add(tmp);
        }

        // Right shape
        if (!Util.NearZero(distanceRight))
        {
          Poly2 tmp = new Poly2();
          tmp.Closed = true;
          tmp.Points.Add(new Vector2(rightTop.x, leftBottom.y - 1.0));
          tmp.Points.Add(new Vector2(rightTop.x + distanceRight + 1.0, leftBottom.y - 1.0));
          tmp.Points.Add(new Vector2(rightTop.x + distanceRight + 1.0, rightTop.y + 1.0));
          tmp.Points.Add(new Vector2(rightTop.x, rightTop.y + 1.0));
          other.Add(tmp);
        }

        // The difference removes the padded strips, leaving only the part of the widened arch
        // between leftBottom.x and rightTop.x.
        Poly2List res = Poly2Clipper.Clip(
          Poly2Clipper.OperationType.Difference,
          new Poly2Ex(c),
          other);

        // The clipped polygon is used only when the difference yields exactly one valid polygon.
        // Otherwise the unclipped outline, including the outer extensions, goes into contour.
        if (res != null && res.Count == 1 && res[0].IsValid)
        {
          res[0].Points.RemoveDuplicates(PointTolerance);

          contour.Points.AddRange(res[0].Points);
        }
        else
        {
          contour.Points.AddRange(c.Points);
        }
      }
      else
      {
        contour.Points.AddRange(c.Points);
      }
    }
    #endregion // Public methods for IShape members

    #region Public properties
    /// <summary>
    /// Choosing Pointed lifts the half-span cap on both rises.
    /// </summary>
    public ArchType Type
    {
      get { return archType; }
      set { archType = value; }
    }

    /// <summary>
    /// Rise of the top arch, measured down from the ceiling.
    /// In the case ArchRiseTop = 0, the arch top is a line.
    /// </summary>
    public double ArchRiseTop
    {
      get { return archRiseTop; }
      set { archRiseTop = value; }
    }

    /// <summary>
    /// Rise of the bottom arch, measured up from the floor.
    /// In the case ArchRiseBottom = 0, the arch bottom is a line.
    /// </summary>
    public double ArchRiseBottom
    {
      get { return archRiseBottom; }
      set { archRiseBottom = value; }
    }

    public double DistanceLeft
    {
      get { return distanceLeft; }
      set { distanceLeft = value; }
    }

    public double DistanceRight
    {
      get { return distanceRight; }
      set { distanceRight = value; }
    }
    #endregion // Public properties

    #region Protected virtual methods
    /// <summary>
    /// Gets the number of segments. Default is 32, plus 16 for each of distanceLeft and distanceRight that is not zero.
    /// </summary>
    protected virtual int GetNumberOfSegments()
    {
      // Example: distanceLeft 0 and distanceRight 2 give 32 + 16 = 48 segments, so a
      // three-centered arch gets 12 points per part.
      int sg = BaseSegments;
      if (!Util.NearZero(distanceLeft))
        sg += ExtraSegments;
      if (!Util.NearZero(distanceRight))
        sg += ExtraSegments;

      return sg;
    }
    #endregion // Protected virtual methods
  }
}
