using System;

using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D {
  /// <summary>
  /// A dissection consists of several triangles and 
  /// quadrilaterals (rectangles and trapezoids) that in combination describe
  /// a polygon.
  /// </summary>
  /// <remarks>
  /// For shapes with high counts of vertices (points on polygon's corners), it is possible
  /// that they cannot be simplified into rects or trapezoids. A dissection might
  /// optionally contain a list of polygons also.
  /// </remarks>
  public class DissectionResult2 : ICloneable {

    Triangle2List m_triangles;
    Rect2List m_rectangles;
    Trapezoid2List m_trapezoids;
    Poly2List m_polygons;
    private object m_tag;

    /// <summary>
    /// Initializes a new instance of a DissectionResult2 object.
    /// </summary>
    public DissectionResult2 () {
      m_triangles = new Triangle2List ();
      m_rectangles = new Rect2List ();
      m_trapezoids = new Trapezoid2List ();
      // Polygons stays null until a shape with other than 3 or 4 points appears, so readers of
      // Polygons must check for null.
      m_polygons = null;
    }

    /// <summary>
    /// Initializes a new instance of a DissectionResult2 object.
    /// </summary>
    /// <param name="polygonShapes">A list containing polygons.</param>
    public DissectionResult2 (Poly2List polygonShapes) {
      m_triangles = new Triangle2List ();
      m_rectangles = new Rect2List ();
      m_trapezoids = new Trapezoid2List ();
      m_polygons = null;

      // Shapes are sorted by point count: 3 points make a triangle, 4 points a rectangle,
      // trapezoid or triangle pair, and anything else is kept as a polygon.
      foreach (Poly2 poly in polygonShapes) {
        if (poly.PointCount == 3) {
          m_triangles.Add (new Triangle2 (poly));
          continue;
        }
        if (poly.PointCount == 4) {
          if (poly.IsRectangle) {
            m_rectangles.Add (new Rect2 (poly));
            continue;
          }
          // A four-point shape that is not a rectangle becomes a trapezoid if valid. Otherwise it
          // is split along the diagonal from point 0 to point 2 into two triangles.
          Trapezoid2 trap = new Trapezoid2 (poly);
          if (trap.IsValid)
            m_trapezoids.Add (trap);
          else {
            m_triangles.Add (new Triangle2 (poly.Points [0], poly.Points [1], poly.Points [2]));
            m_triangles.Add (new Triangle2 (poly.Points [2], poly.Points [3], poly.Points [0]));
          }
          continue;
        }
        if (m_polygons == null)
          m_polygons = new Poly2List ();
        m_polygons.Add (poly);
      }
    }

    /// <summary>
    /// Initializes a new instance of a DissectionResult2 object with the specified source object.
    /// </summary>
    /// <param name="source">The source.</param>
    public DissectionResult2 (DissectionResult2 source) {
      // source must not be null; it is dereferenced without a check. The lists are copied so the
      // new result does not share them.
      m_triangles = source.m_triangles.Copy ();
      m_rectangles = source.m_rectangles.Copy ();
      m_trapezoids = source.m_trapezoids.Copy ();
      if (source.m_polygons != null)
        m_polygons = source.m_polygons.Copy ();
      else
        m_polygons = null;
      // The tag is shared by reference.
      this.m_tag = source.m_tag;
    }

    /// <summary>
    /// Gets a triangle list.
    /// </summary>
    public Triangle2List Triangles {
      get { return m_triangles; }
    }

    /// <summary>
    /// Gets a rect list.
    /// </summary>
    public Rect2List Rectangles {
      get { return m_rectangles; }
    }

    /// <summary>
    /// Gets a trapezoid list.
    /// </summary>
    public Trapezoid2List Trapezoids {
      get { return m_trapezoids; }
    }

    /// <summary>
    /// Gets a polygon list.
    /// </summary>
    public Poly2List Polygons {
      get { return m_polygons; }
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

    /// <summary>
    /// Optimizes triangles using combining those with same height to rectangles
    /// which is also called polygon by edges.
    /// </summary>
    public void Optimize () {
      // Rectangles extracted from the triangles are appended only when there are any. The whole
      // rectangle list is combined afterwards in either case.
      Rect2List list = m_triangles.ExtractRectangles ();
      if (list != null && list.Count > 0)
        m_rectangles.AddRange (list);
      m_rectangles.CombineRectangles ();
    }

    /// <summary>
    /// Translates the dissection by given amounts in x and y coordinates.
    /// </summary>
    /// <param name="translation">The translation.</param>
    public void Translate (Vector2 translation) {
      foreach (Triangle2 tri in m_triangles)
        tri.Translate (translation);
      foreach (Rect2 rect in m_rectangles)
        rect.Translate (translation);
      foreach (Trapezoid2 trap in m_trapezoids)
        trap.Translate (translation);
      if (m_polygons != null)
        foreach (Poly2 poly in m_polygons)
          poly.Translate (translation);
    }

    /// <summary>
    /// Rotate the instance around a custom center.
    /// </summary>
    /// <param name="center">The specified center.</param>
    /// <param name="angle">The angle to rotate.</param>
    public void Rotate (Vector2 center, double angle) {
      foreach (Triangle2 tri in m_triangles)
        tri.Rotate (center, angle);
      foreach (Rect2 rect in m_rectangles)
        rect.Rotate (center, angle);
      foreach (Trapezoid2 trap in m_trapezoids)
        trap.Rotate (center, angle);
      if (m_polygons != null)
        foreach (Poly2 poly in m_polygons)
          poly.Rotate (center, angle);
    }

    #region equals operators

    /// <summary>
    /// Compares of instances are equal.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <returns>Returns a <see cref="T:System.Booolean"/> which is negative when the arguments are unequal.</returns>
    /// <remarks>
    ///   <p>
    ///   If an instance of this class is being compared with an element of another type,
    ///   the method will always yield negative value. The polygons do not count the comparison when present.
    ///   </p>
    /// </remarks>
    public override bool Equals (object obj) {
      if (obj == null)
        return false;

      DissectionResult2 res = obj as DissectionResult2;
      if (res != null) {
        bool result = false;
        // Equality compares counts and near-equal total area per kind, not shapes or positions.
        // Two results with the same counts and areas at different locations are equal. Polygons
        // are ignored.
        if (m_triangles.Count == res.m_triangles.Count)
          result = Util.NearEqual (m_triangles.Area, res.m_triangles.Area);
        bool result1 = false;
        if (m_rectangles.Count == res.m_rectangles.Count)
          result1 = Util.NearEqual (m_rectangles.Area, res.m_rectangles.Area);
        bool result2 = false;
        if (m_trapezoids.Count == res.m_trapezoids.Count)
          result2 = Util.NearEqual (m_trapezoids.Area, res.m_trapezoids.Area);
        if (result && result1 && result2)
          return true;
        return false;
      }

      //compare other types, failed
      return false;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
    /// </returns>
    public override int GetHashCode () {
      // Polygons are left out here as in Equals; areas are only compared approximately, so
      // only the counts are combined.
      return m_triangles.Count ^ 
             (m_rectangles.Count << 10) ^ 
             (m_trapezoids.Count << 20);
    }

    /// <summary>
    /// Converts this instance into it's string representation.
    /// </summary>
    /// <returns>The geometric relevant data in string representation.</returns>
    public override string ToString () {
      return string.Format ("Dissection: {0} triangles, {1} rectangles and {2} trapezoids.",
          this.Triangles.Count, this.Rectangles.Count, this.Trapezoids.Count);
    }

    /// <summary>
    /// Overload of ==.
    /// </summary>
    public static bool operator == (DissectionResult2 left, DissectionResult2 right) {
      // Handling identical references and nulls first keeps Equals from being called on a null
      // left operand.
      if (ReferenceEquals (left, right))
        return true;
      if (ReferenceEquals (left, null) || ReferenceEquals (right, null))
        return false;
      return left.Equals (right);
    }

    /// <summary>
    /// Overload of !=.
    /// </summary>
    public static bool operator != (DissectionResult2 left, DissectionResult2 right) {
      return !(left == right);
    }
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Clones this instnace.
    /// </summary>
    /// <returns>A clone of this instance.</returns>
    public object Clone () {
      return new DissectionResult2 (this);
    }

    #endregion
  }
}
