/*
 * Wraps a Line2, either a finite segment or an infinite construction line, with its LineProperties
 * as a 2D view object. It computes bounds, draws, snaps, selects, transforms and serializes the
 * line, and it can turn the line into a world-space BaseLine. An infinite line has no endpoints of
 * its own, so both GetBoundingBox and DrawConstructionObject clip it against the four edges of the
 * viewport rectangle. GetDrawingRect fills the inherited lastDrawingRect cache on first use;
 * ClipBounds and Transform clear it, and any new code that moves the geometry must clear it too.
 * SelectByPoint is built on SnapToLine.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Graphics2D;

namespace Brivelin.CyCore.V2D
{
  /// <summary>
  /// V2DLine
  /// </summary>
  [Serializable]
  public class V2DLine : V2DObject
  {
    //=============================
    // Protected data

    protected Line2 line = null;
    /// <summary>
    /// The copy constructor duplicates the Line2 but shares this reference, so a clone and its
    /// source use the same LineProperties object.
    /// </summary>
    protected LineProperties lineProperties = null;
    
    //=============================
    // Constructors

    public V2DLine(Line2 line, 
                        LineProperties lineProperties,
                        V2DObjectBehaviorFlags behaviorFlags) 
      : base(behaviorFlags)
    {
      this.line = line;
      this.lineProperties = lineProperties;
    }

    public V2DLine(Line2 line, 
                        LineProperties lineProperties,
                        V2DObjectBehaviorFlags behaviorFlags, 
                        int priority)
      : base(behaviorFlags, priority)
    {
      this.line = line;
      this.lineProperties = lineProperties;
    }

    public V2DLine(V2DLine source)
      : base(source)
    {
      // The geometry is copied so that Transform or ClipBounds on the copy cannot move the source
      // line.
      this.line = new Line2(source.line);
      this.lineProperties = source.lineProperties;
    }

    /// <summary>
    /// The special constructor for serialization
    /// </summary>
    protected V2DLine(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // These keys must match the names written in GetObjectData.
      this.line = (Line2) info.GetValue("Line", typeof(Line2));
      this.lineProperties = (LineProperties) info.GetValue("LineProperties", typeof(LineProperties));
    }

    /// <summary>
    /// The create constructor
    /// </summary>
    private V2DLine(Line2 line,
                        LineProperties lineProperties)
      : base(V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable)
    {
      this.line = line;
      this.lineProperties = lineProperties;
    }

    public static V2DLine CreateFromLine(Line2 line, 
                                               LineProperties lineProperties,
                                               V2DObjectBehaviorFlags behaviorFlags)
    {
      // The private constructor first sets Visible | Selectable, and the next line replaces that
      // value wholesale, so those defaults are not kept unless the caller passes them.
      V2DLine obj = new V2DLine(line, lineProperties);
      obj.behaviorFlags = behaviorFlags;
      return obj;
    }

    public override void ClipBounds(double minVal, double maxVal)
    {
      // Both endpoints are clamped into the range [minVal, maxVal]. The cached drawing rectangle
      // is then stale, so it is cleared.
      line.p1.Clamp(minVal, maxVal);
      line.p2.Clamp(minVal, maxVal);
      lastDrawingRect = null;
    }

    public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan,
                                              ViewMap2D viewMap)
    {
      if (!this.Infinite)
      {
        return new V2DBoundingBox(line.GetBBox());
      }
      else
      {
        // An infinite line is bounded by the viewport. The given viewMap is used if there is one,
        // otherwise the first entry of viewMan; with neither, or when that entry is not a
        // ViewMap2D, the result is an empty box.
        ViewMap2D vm2D = null;
        if (viewMap == null)
        {
          if (viewMan == null || viewMan.Count == 0)
            return new V2DBoundingBox();
          vm2D = viewMan[0] as ViewMap2D;
        }
        else
        {
          vm2D = viewMap;
        }

        if (vm2D == null)
          return new V2DBoundingBox();
        Vector2 leftbot, upright;
        vm2D.ViewPortViewManC(out leftbot, out upright);
        Vector2 foundPoint1 = null;
        Vector2 foundPoint2 = null;
        Vector2 vTemp = new Vector2();
        Line2 foundLine = null;
        Line2 tempLine = null;
        Line2.IntersectLineResult result;

        // The first edge is the bottom edge, running left to right. The same tempLine is then
        // rewritten in place as the right, top and left edges in turn.
        tempLine = new Line2(
          leftbot.x, leftbot.y, 
          upright.x, leftbot.y);

        result = line.IntersectLine(tempLine, 1.0000000000000002e-10, vTemp);
        if (result == Line2.IntersectLineResult.Intersect ||
          result == Line2.IntersectLineResult.IntersectInflated)
        {
          foundPoint1 = new Vector2(vTemp);
          // The edge is copied because tempLine is overwritten for the next test.
          foundLine = new Line2(tempLine);
        }

        tempLine.p1.x = upright.x;
        tempLine.p1.y = leftbot.y;
        tempLine.p2.x = upright.x;
        tempLine.p2.y = upright.y;

        result = line.IntersectLine(tempLine, 1.0000000000000002e-10, vTemp);
        if (result == Line2.IntersectLineResult.Intersect ||
          result == Line2.IntersectLineResult.IntersectInflated)
        {
          // The first hit records both the point and its edge. Every later hit overwrites
          // foundPoint2, so when a line passes through a corner, the last edge tested decides that
          // point.
          if (foundPoint1 == null)
          {
            foundPoint1 = new Vector2(vTemp);
            foundLine = new Line2(tempLine);
          }
          else
          {
            foundPoint2 = new Vector2(vTemp);
          }
        }

        tempLine.p1.x = upright.x;
        tempLine.p1.y = upright.y;
        tempLine.p2.x = leftbot.x;
        tempLine.p2.y = upright.y;

        result = line.IntersectLine(tempLine, 1.0000000000000002e-10, vTemp);
        if (result == Line2.IntersectLineResult.Intersect ||
          result == Line2.IntersectLineResult.IntersectInflated)
        {
          if (foundPoint1 == null)
          {
            foundPoint1 = new Vector2(vTemp);
            foundLine = new Line2(tempLine);
          }
          else
          {
            foundPoint2 = new Vector2(vTemp);
          }
        }

        tempLine.p1.x = leftbot.x;
        tempLine.p1.y = upright.y;
        tempLine.p2.x = leftbot.x;
        tempLine.p2.y = leftbot.y;

        result = line.IntersectLine(tempLine, 1.0000000000000002e-10, vTemp);
        if (result == Line2.IntersectLineResult.Intersect ||
          result == Line2.IntersectLineResult.IntersectInflated)
        {
          if (foundPoint1 == null)
          {
            foundPoint1 = new Vector2(vTemp);
            foundLine = new Line2(tempLine);
          }
          else
          {
            foundPoint2 = new Vector2(vTemp);
          }
        }

        // Example: with a viewport from (-10,-5) to (10,5), hits at (10,0) and (-10,0) give a box
        // from x -10 to 10 at y 0.
        if (foundPoint1 != null && foundPoint2 != null)
        {
          V2DBoundingBox bbox = new V2DBoundingBox();
          bbox.Add(foundPoint1);
          bbox.Add(foundPoint2);
          return bbox;
        }
        else
        {
          // With only one hit, the bounds become the box of the whole viewport edge that was hit.
          if (foundPoint1 != null && foundLine != null)
          {
            return new V2DBoundingBox(foundLine.GetBBox());
          }
        }

        return new V2DBoundingBox();
      }
    }

    public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan,
                                                    ViewMap2D viewMap)
    {
      if (lastDrawingRect == null)
      {
        lastDrawingRect = this.GetBoundingBox(viewMan, viewMap);
        // Without a viewMan the scale defaults to 50. The margin is scale * width / 1000; for
        // example, a width of 0.5 at scale 50 inflates the box by 0.025. The result is cached
        // until ClipBounds or Transform clears it, so a change of scale or of LineProps alone does
        // not refresh it.
        double scale = (viewMan == null) ? 50.0 : viewMan.Scale;
        lastDrawingRect.Inflate((scale * lineProperties.Width) / 1000.0);
      }

      return lastDrawingRect;
    }

    public override Line2List GetLines()
    {
      if (Visible || DrawSelectedOnly)
      {
        // The list holds a copy, so callers cannot move this line through it. The method returns
        // null when the line is neither Visible nor DrawSelectedOnly.
        Line2List lines = new Line2List();
        lines.Add(new Line2(line));
        return lines;
      }

      return null;
    }

    public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
    {
      if (viewMan2D == null)
        throw new BaseArgumentNullException("viewMan2D");
      if (viewMan2D.ViewManDoc == null)
        throw new BaseNullReferenceException("viewMan2D.ViewManDoc");

      bool onSection = (viewMan2D is ViewManSection);
      // The endpoints are mapped to world coordinates. If they coincide, null is returned instead
      // of a zero-length BaseLine.
      Vector3 p1 = viewMan2D.ViewManCtoWC(line.p1);
      Vector3 p2 = viewMan2D.ViewManCtoWC(line.p2);

      if (p1.NearEqual(p2))
        return null;
      BaseLine baseLine = new BaseLine(
        viewMan2D.ViewManDoc, onSection, p1, p2,
        new Line2DProperties(typeof(BaseLine), 0, lineProperties), false);
      return baseLine;
    }

    private void InternalDraw(ViewMap2D viewMap, System.Drawing.Graphics graphics, System.Drawing.Color color)
    {
      try
      {
        // A null pen means nothing is drawn. Otherwise the using block disposes the pen after
        // drawing. Any exception while drawing is swallowed and logged only at debug level.
        Pen pen = viewMap.CreateScaledPen(lineProperties, graphics, color);
        if (pen != null)
        {
          using (pen)
          {
            if (this.Infinite)
            {
              DrawConstructionObject(viewMap, graphics, pen);
            }
            else
            {
              DrawLineSegment(viewMap, graphics, pen);
            }
          }
        }
      }
      catch (Exception excg)
      {
        if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
        {
          Logging.Log(this, excg);
        }
      }
    }

    public override void Draw(ViewMap2D viewMap, 
                                System.Drawing.Graphics graphics,
                                V2DObjectDrawingFlags drawingFlags)
    {
      if (this.Visible)
      {
        // When DrawSelectedOnly is set, a normal draw happens only if DrawHighlightedOnly is also
        // set and the owner is highlighted.
        if (!DrawSelectedOnly || (DrawHighlightedOnly && owner != null && owner.IsHighlighted))
        {
          // This also skips an unhighlighted owner when DrawHighlightedOnly is set and
          // DrawSelectedOnly is not.
          if (DrawHighlightedOnly && owner != null && (! owner.IsHighlighted))
            return;

          System.Drawing.Color color = lineProperties.LineColor;
          // Highlighted replaces the color first and Pale is applied after it, so a line that is
          // both gets a paled highlight color.
          if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
          {
            color = DrawUtil.HighlightColor;
          }
          if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
          {
            color = DrawUtil.PaleColorFrom(color);
          }
          InternalDraw(viewMap, graphics, color);
        }
      }
    }

    public override void DrawSelected(ViewMap2D viewMap,
                                        System.Drawing.Graphics graphics)
    {
      if (this.Visible || DrawSelectedOnly)
      {
        // The selection color is used unless DrawAlwaysNormal asks for the line's own color.
        if (!DrawAlwaysNormal)
        {
          InternalDraw(viewMap, graphics, Application.Settings.Selection.SelectionColor);
        }
        else
        {
          System.Drawing.Color color = lineProperties.LineColor;
          InternalDraw(viewMap, graphics, color);
        }
      }
    }

    public override bool SnapToPoint(ViewMap2D viewMap,
                                          Vector2 point,
                                          Vector2 snapPoint,
                                          double distance)
    {
      // An infinite line has no endpoints to snap to.
      if (this.Infinite)
        return false;
      double distToP1 = point.GetDistanceTo(this.line.p1);
      double distToP2 = point.GetDistanceTo(this.line.p2);
      // The nearer endpoint wins, and p1 wins a tie. For example, distances of 3 and 3 with a snap
      // distance of 4 snap to p1.
      if (distToP1 <= distToP2 && distToP1 <= distance)
      {
        if (snapPoint != null)
        {
          snapPoint.CopyValuesFrom(this.line.p1);
        }
        return true;
      }
      else
      {
        if (distToP1 > distToP2 && distToP2 <= distance)
        {
          if (snapPoint != null)
          {
            snapPoint.CopyValuesFrom(this.line.p2);
          }
          return true;
        }
      }

      return false;
    }

    public override bool SnapToLine(ViewMap2D viewMap,
                                          Vector2 point,
                                          Line2 snapLine,
                                          Vector2 snapPoint,
                                          double distance)
    {
      // A zero-length line has no direction, so no perpendicular can be dropped onto it.
      if (this.line.p1.NearEqual(this.line.p2))
        return false;//ignore zero length line.

      Vector2 pfoot;
      try
      {
        // The foot of the perpendicular from the point. If computing it throws, the exception is
        // logged and treated as no snap.
        pfoot = this.line.PerpendicularPoint(point);
      }
      catch (Exception perr)
      {
        Logging.Log(
          this, "SnapToLine", perr, LoggingType.Debug);
        return false;
      }
      if (!this.Infinite)
      {
        // A finite line accepts only a foot that lies within the segment; an infinite line accepts
        // any foot.
        if (!this.line.OnLineSegment(pfoot))
          return false; //perpendicular not on line segment.
      }

      // The test is inclusive: a foot exactly at the snap distance still snaps.
      if (distance >= point.GetDistanceTo(pfoot))
      {
        if (snapLine != null)
          this.line.CopyValuesTo(snapLine);
        if (snapPoint != null)
          snapPoint.CopyValuesFrom(pfoot);

        return true;
      }

      return false;
    }

    public override bool SelectByPoint(ViewMap2D viewMap,
                                            Vector2 point,
                                            ref double distance)
    {
      // These are scratch outputs that SnapToLine fills in.
      Line2 snapLine = new Line2();
      Vector2 snapPoint = new Vector2();
      double bestDist = distance;
      if (this.SnapToLine(viewMap, point, snapLine, snapPoint, bestDist))
      {
        // The ref distance is narrowed to the actual perpendicular distance, so the caller can
        // compare this candidate with others.
        distance = point.GetDistanceTo(snapPoint);
        return true;
      }
      return false;
    }

    public override bool SelectByRect(ViewMap2D viewMap,
                                      BBox2 rect,
                                      ref double distance)
    {
      // Rectangle selection never selects this object.
      return false;
    }

    public override LineProperties LineProps
    {
      get
      {
        return lineProperties;
      }
      set
      {
        lineProperties = value;
      }
    }

    public override object Clone()
    {
      return new V2DLine(this);
    }

    public override void Transform(Matrix4 matrix)
    {
      // The line is transformed in place, so the cached drawing rectangle is cleared.
      this.line.Transform(matrix);
      lastDrawingRect = null;
    }

    /// <summary>
    /// Serialization
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // These keys must match the names read in the serialization constructor.
      base.GetObjectData(info, context);
      info.AddValue("Line", this.line);
      info.AddValue("LineProperties", this.lineProperties);
    }

    public Line2 Line
    {
      get
      {
        // This returns the live Line2, not a copy. Changing it directly skips clearing the cached
        // drawing rectangle.
        return this.line;
      }
    }

    private void DrawLineSegment(ViewMap2D viewMap, System.Drawing.Graphics graphics, Pen pen)
    {
      // The endpoints are mapped to device pixels.
      Point pDC1 = viewMap.ViewManCtoDC(line.p1);
      Point pDC2 = viewMap.ViewManCtoDC(line.p2);
      graphics.DrawLine(pen, pDC1, pDC2);
    }

    /// <summary>
    /// Draws the infinite line clipped to the visible area
    /// (or to the clip box while printing).
    /// </summary>
    private void DrawConstructionObject(ViewMap2D viewMap, System.Drawing.Graphics graphics, Pen pen)
    {
      Vector2 start = new Vector2(line.p1);
      Vector2 end = new Vector2(line.p2);
      Vector2 leftbot = new Vector2();
      Vector2 upright = new Vector2();
      // The viewport is used unless the view is printing and has a non-empty clip box.
      if (!Application.IsPrinting || viewMap.ClipBox == null || viewMap.ClipBox.IsEmpty)
      {
        viewMap.ViewPortViewManC(out leftbot, out upright);
      }
      else
      {
        leftbot.CopyValuesFrom(viewMap.ClipBox.min);
        upright.CopyValuesFrom(viewMap.ClipBox.max);
      }

      // For a vertical line, start and end keep the x of p1 and the y values stretch across the
      // full height of the visible area. A horizontal line is stretched across the full width in
      // the same way.
      if (CyMath.Util.NearEqual(line.p1.x, line.p2.x))
      {
        // vertical line: span the full height
        start.y = CyMath.Util.Min(leftbot.y, upright.y);
        end.y = CyMath.Util.Max(leftbot.y, upright.y);
      }
      else if (CyMath.Util.NearEqual(line.p1.y, line.p2.y))
      {
        // horizontal line: span the full width
        start.x = CyMath.Util.Min(leftbot.x, upright.x);
        end.x = CyMath.Util.Max(leftbot.x, upright.x);
      }
      else
      {
        // The edges follow the same order as in GetBoundingBox, and the choice of hits below
        // mirrors that method. Keep the two in step so that the bounds match what is drawn.
        Line2[] edges = new Line2[]
        {
          new Line2(leftbot.x, leftbot.y, upright.x, leftbot.y),
          new Line2(upright.x, leftbot.y, upright.x, upright.y),
          new Line2(upright.x, upright.y, leftbot.x, upright.y),
          new Line2(leftbot.x, upright.y, leftbot.x, leftbot.y)
        };

        Vector2 foundPoint1 = null;
        Vector2 foundPoint2 = null;
        Line2 foundEdge = null;
        Vector2 intersection = new Vector2();

        foreach (Line2 edge in edges)
        {
          Line2.IntersectLineResult result = line.IntersectLine(edge, 1.0000000000000002e-10, intersection);
          if (result == Line2.IntersectLineResult.Intersect ||
            result == Line2.IntersectLineResult.IntersectInflated)
          {
            if (foundPoint1 == null)
            {
              foundPoint1 = new Vector2(intersection);
              foundEdge = edge;
            }
            else
            {
              foundPoint2 = new Vector2(intersection);
            }
          }
        }

        if (foundPoint1 != null && foundPoint2 != null)
        {
          start = foundPoint1;
          end = foundPoint2;
        }
        else if (foundPoint1 != null && foundEdge != null)
        {
          // With only one hit, the whole edge that was hit is drawn instead of the line. With no
          // hit, the line falls back to drawing from p1 to p2.
          start = foundEdge.p1;
          end = foundEdge.p2;
        }
      }

      Point pDC1 = viewMap.ViewManCtoDC(start);
      Point pDC2 = viewMap.ViewManCtoDC(end);
      graphics.DrawLine(pen, pDC1, pDC2);
    }
  }
}
