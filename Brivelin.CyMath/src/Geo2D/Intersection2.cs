using System;

namespace Brivelin.CyMath.Geo2D
{
  /// <summary>
  /// Static helpers for line and polygon intersection; the private constructor keeps the class from
  /// being instantiated.
  /// </summary>
  public sealed class Intersection2
  {
    private const double Epsilon = 1e-010;

    private Intersection2()
    {
    }

    /// <summary>
    /// Compute the intersection of two 2D lines.
    /// </summary>
    public static LineIntersectionResult IntersectionTwoLines
      (Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
      Line2 l1 = new Line2(p1, p2);
      Line2 l2 = new Line2(p3, p4);

      Vector2 ip = new Vector2(0, 0);

      // A cross product of the two direction vectors near zero means parallel or degenerate lines,
      // so no point is computed and Hit is false.
      if (Util.Abs((p1.x - p2.x) * (p3.y - p4.y) - (p1.y - p2.y) * (p3.x - p4.x))
        < Epsilon)
      {
        return new LineIntersectionResult(false, ip, LineIntersectionType.None);
      }

      // Vertical and horizontal cases are handled first so the slope form below never divides by a
      // zero x-difference.
      if (Util.Abs(p1.x - p2.x) < Epsilon)
      {
        ip.x = p1.x;
        if (Util.Abs(p4.y - p3.y) < Epsilon) ip.y = p3.y;
        else ip.y = (ip.x - p3.x) * (p4.y - p3.y) / (p4.x - p3.x) + p3.y;
      }
      else if (Util.Abs(p3.x - p4.x) < Epsilon)
      {
        ip.x = p3.x;
        if (Util.Abs(p2.y - p1.y) < Epsilon) ip.y = p1.y;
        else ip.y = (ip.x - p1.x) * (p2.y - p1.y) / (p2.x - p1.x) + p1.y;
      }
      else if (Util.Abs(p1.y - p2.y) < Epsilon)
      {
        ip.y = p1.y;
        if (Util.Abs(p4.x - p3.x) < Epsilon) ip.x = p3.x;
        else ip.x = (ip.y - p3.y) * (p4.x - p3.x) / (p4.y - p3.y) + p3.x;
      }
      else if (Util.Abs(p3.y - p4.y) < Epsilon)
      {
        ip.y = p3.y;
        if (Util.Abs(p2.x - p1.x) < Epsilon) ip.x = p1.x;
        else ip.x = (ip.y - p1.y) * (p2.x - p1.x) / (p2.y - p1.y) + p1.x;
      }
      else
      {
        double tanA, tanB;

        tanA = (p1.y - p2.y) / (p1.x - p2.x);
        tanB = (p3.y - p4.y) / (p3.x - p4.x);

        // Exact comparison only; near-equal slopes were already rejected by the cross-product test
        // above.
        if (tanA - tanB == 0)
        {
          return new LineIntersectionResult(false, new Vector2(0, 0), LineIntersectionType.None);
        }

        ip.x = (tanA * p1.x - tanB * p3.x + p3.y - p1.y) / (tanA - tanB);
        ip.y = tanA * (ip.x - p1.x) + p1.y;
      }

      // Hit is true for any non-parallel pair; Type then tells whether the point lies on neither,
      // one or both segments.
      LineIntersectionResult result = new LineIntersectionResult(true, ip, LineIntersectionType.Outside);

      if (l1.OnLineSegment(ip))
      {
        // Hit l1 is inside
        result.Type = LineIntersectionType.InsideLine1;
        if (l2.OnLineSegment(ip))
        {
          // The hit is also inside l2
          result.Type = LineIntersectionType.InsideBoth;
        }
      }
      else if (l2.OnLineSegment(ip))
      {
        result.Type = LineIntersectionType.InsideLine2;
      }

      return result;
    }

    /// <summary>
    /// Compute the intersection of two 2D lines.
    /// </summary>
    public static LineIntersectionResult IntersectionTwoLines(Line2 line1, Line2 line2)
    {
      return IntersectionTwoLines(
        line1.p1, line1.p2,
        line2.p1, line2.p2);
    }

    /// <summary>
    /// Test is two polygons are intersecting.
    /// </summary>
    /// <returns>True, if the polygons intersect.</returns>
    public static bool IntersectionTwoPolygons(Poly2 p1, Poly2 p2)
    {
      if (p1 == null || p2 == null)
      {
        return false;
      }

      LineIntersectionResult result = new LineIntersectionResult(
        false, new Vector2(0f, 0f),
        LineIntersectionType.None);

      // Each polygon is walked as a closed ring, so the last point pairs with the first.
      for (int i = 0; i < p1.PointCount; ++i)
      {
        int iNext = i + 1;
        if (iNext >= p1.PointCount) iNext = 0;

        for (int j = 0; j < p2.PointCount; ++j)
        {
          int jNext = j + 1;
          if (jNext >= p2.PointCount) jNext = 0;

          // Every edge of p1 is tested against every edge of p2, which is O(n*m) for n and m
          // points.
          result = IntersectionTwoLines(
            p1.Points[i], p1.Points[iNext],
            p2.Points[j], p2.Points[jNext]);

          if (result.Hit)
          {
            // Only a point inside both segments counts; crossings of the infinite lines outside an
            // edge are ignored.
            if (result.Type == LineIntersectionType.InsideBoth)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    public struct LineIntersectionResult
    {
      public bool Hit;
      public Vector2 IntersectionPoint;
      public LineIntersectionType Type;

      public LineIntersectionResult(bool hit, Vector2 ip, LineIntersectionType type)
      {
        Hit = hit;
        IntersectionPoint = ip;
        Type = type;
      }
    }

    public enum LineIntersectionType
    {
      None,
      Outside,
      InsideBoth,
      InsideLine1,
      InsideLine2,
      /// <summary>
      /// Other names used by callers: Touch lies on both segments; Intersect and OnSegment lie on
      /// the second segment with the first one extended.
      /// </summary>
      Touch = InsideBoth, Intersect = InsideLine2, OnSegment = InsideLine2
    }

    /// <summary>
    /// Computes the relation to polygons. Mainly used for bsp.
    /// P1InsideP2 means polygon p1 is completly inside polygon p2. P2InsideP1 means
    /// polygon p2 is completly inside polygon p1. If the polygons intersect, Intersection is returned.
    /// If one of the polygons is null, None is returned.
    /// </summary>
    public static PolyRelationType RelationTwoPolygons(Poly2 p1, Poly2 p2)
    {
      if (p1 == null || p2 == null)
      {
        return PolyRelationType.None;
      }

      PolyRelationType relationType;

      // Containment is tested with one vertex only, which is enough once no edges cross; a polygon
      // with no points would fail on Points[0].
      if (IntersectionTwoPolygons(p1, p2))
      {
        relationType = PolyRelationType.Intersection;
      }
      else if (p2.IsPointInside(p1.Points[0]))
      {
        // completly p1 inside polygon
        relationType = PolyRelationType.P1InsideP2;
      }
      else if (p1.IsPointInside(p2.Points[0]))
      {
        // completly p2 inside polygon!
        relationType = PolyRelationType.P2InsideP1;
      }
      else
        relationType = PolyRelationType.None;

      return relationType;
    }

    public enum PolyRelationType
    {
      None,
      Intersection,
      P1InsideP2,
      P2InsideP1
    }
  }
}
