/*
 * Models a dimension annotation between two measured points p1 and p2, where pos sets how far away
 * the dimension line sits and on which side. RecalculateInternal derives the side flag, the offset
 * distance and the shifted segment `line`. Each constructor and ClipBounds must call it after the
 * points change; Transform instead moves `line` directly and rescales the length fields. Drawing
 * runs from Draw or DrawSelected through DrawLines into three helpers that map model coordinates
 * to device pixels, while snapping and picking use only `line`. CreateBaseObject turns the object
 * into a BMeasure in world coordinates and carries the style values across.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
//
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D
{
  /// <summary>
  /// Represents a dimension line V2D Object.
  /// </summary>
	[Serializable()]
  public class V2DDimLine : V2DObject
  {
    /// <summary>
    /// The two measured points. readonly fixes only the references: ClipBounds and Transform change
    /// their coordinates in place.
    /// </summary>
    private readonly Vector2 p1;
    private readonly Vector2 p2;
    /// <summary>
    /// Only its perpendicular distance from the p1–p2 line and its side of that line are used,
    /// through RecalculateInternal.
    /// </summary>
    private readonly Vector2 pos;
    private readonly MarginStyle marginStyle;
    private readonly bool marginFilled;
    /// <summary>
    /// Size of the end symbols: tick length for Standard, circle diameter for Circle, arrow length
    /// for the arrow styles. Transform scales it.
    /// </summary>
    private double marginLength;
    /// <summary>
    /// How far the drawn dimension line runs past each end. It applies only to the styles
    /// HasRectMarginStyle accepts.
    /// </summary>
    private double dimLineExtend;
    /// <summary>
    /// How far the perpendicular end lines reach beyond the dimension line.
    /// </summary>
    private double extLineExtend;
    /// <summary>
    /// Gap left between each measured point and the start of its perpendicular end line.
    /// </summary>
    private double extLineOffset;
    private LineProperties lineProps;
    /// <summary>
    /// onLeftSide, offset and line are derived by RecalculateInternal and are not serialized. They
    /// hold the side of pos relative to p1→p2, the absolute distance of pos from that line, and the
    /// p1–p2 segment shifted by that distance.
    /// </summary>
    private bool onLeftSide;
    private double offset;
    private Line2 line;

    /// <summary>
    /// True for Standard and Circle margins. Only for these does DrawExtLines lengthen the
    /// dimension line by dimLineExtend; arrow tips end exactly at its endpoints.
    /// </summary>
    private bool HasRectMarginStyle
    {
      get { return marginStyle == MarginStyle.Standard || marginStyle == MarginStyle.Circle; }
    }
    //
    // Constructors/Destructor
    //
    public V2DDimLine(Vector2 p1, Vector2 p2, Vector2 pos,
      MarginStyle marginStyle, bool marginFilled, double marginLength,
      double dimLineExtend, double extLineExtend, double extLineOffset,
      LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
      : base(behaviorFlags)
    {
      this.p1 = p1;
      this.p2 = p2;
      this.pos = pos;
      this.marginStyle = marginStyle;
      this.marginFilled = marginFilled;
      this.marginLength = marginLength;
      this.dimLineExtend = dimLineExtend;
      this.extLineExtend = extLineExtend;
      this.extLineOffset = extLineOffset;
      this.lineProps = lineProperties;
      // internal values
      RecalculateInternal();
    }

    /// <summary>
    /// Copy constructor. The three points go into new Vector2 instances, so transforming the clone
    /// does not move the source's points. The derived values are recomputed rather than copied.
    /// </summary>
    public V2DDimLine(V2DDimLine source)
      : base(source)
    {
      // own properties
      this.p1 = new Vector2(source.p1);
      this.p2 = new Vector2(source.p2);
      this.pos = new Vector2(source.pos);
      this.marginStyle = source.marginStyle;
      this.marginFilled = source.marginFilled;
      this.marginLength = source.marginLength;
      this.dimLineExtend = source.dimLineExtend;
      this.extLineExtend = source.extLineExtend;
      this.extLineOffset = source.extLineOffset;
      this.lineProps = source.lineProps;
      // internal values
      RecalculateInternal();
    }

    /// <summary>
    /// Deserialization constructor. The keys must match GetObjectData, including the capitalised
    /// "LineProperties" key. Side, offset and line are not stored and are rebuilt at the end.
    /// </summary>
    protected V2DDimLine(SerializationInfo info, StreamingContext ctxt)
      :base(info, ctxt)
    {
      p1 = (Vector2)info.GetValue("p1", typeof(Vector2));
      p2 = (Vector2)info.GetValue("p2", typeof(Vector2));
      pos = (Vector2)info.GetValue("pos", typeof(Vector2));
      marginStyle = (MarginStyle)info.GetValue("marginStyle", typeof(MarginStyle));
      marginFilled = info.GetBoolean("marginFilled");
      marginLength = info.GetDouble("marginLength");
      dimLineExtend = info.GetDouble("dimLineExtend");
      extLineExtend = info.GetDouble("extLineExtend");
      extLineOffset = info.GetDouble("extLineOffset");
      lineProps = (LineProperties)info.GetValue("LineProperties", typeof(LineProperties)); 
      // internal values
      RecalculateInternal();
    }

    
    //
    // override functions
    //

    public override void ClipBounds(double minVal, double maxVal)
    {
      // Clamps the coordinates of all three points to minVal..maxVal. The derived line is then
      // rebuilt from the clamped points, and the cached drawing rect is dropped.
      p1.Clamp(minVal, maxVal);
      p2.Clamp(minVal, maxVal);
      pos.Clamp(minVal, maxVal);
      RecalculateInternal();
      lastDrawingRect = null;
    }

    //
    // base object functions V2DObject
    //

    /// <summary>
    /// Returns the V2DBBox surronding this V2DLineObject.
    /// </summary>
    /// <param name="viewMap">Defines the coord space and map mode for the bounding box.</param> 
    /// <returns>The V2DBBox surronding this V2DObject.</returns>
    public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
    {
      // Covers only p1, p2 and pos; the end lines, end symbols and extensions are not added, and
      // the view arguments are not used.
      V2DBoundingBox box = new V2DBoundingBox();
      box.Add(p1);
      box.Add(p2);
      box.Add(pos);
      return box;
    }

    /// <summary>
    /// Returns the V2DBBox fitting this V2DLineObject while drawn to the specified ViewMap2D,
    /// with drawing flags applied.
    /// </summary>
    /// <param name="viewMan">Defines the coord space and map mode for the bounding box.</param> 
    /// <returns>The V2DBBox fitting this V2DObject while drawn to the specified ViewMap2D, with drawing flags applied.</returns>
    public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
    {
      // The result is cached; Transform and ClipBounds reset it, but LineProps changes do not.
      if (lastDrawingRect == null)
      {
        lastDrawingRect = GetBoundingBox(viewMan, viewMap);
        // Without a view manager a fixed scale of 50 is used. Example: a line width of 0.4 at
        // scale 50 inflates the box by 50*0.4/1000 = 0.02.
        double scale = (viewMan == null ? 50 : viewMan.Scale);
        lastDrawingRect.Inflate(scale * lineProps.Width / 1000);
      }
      return lastDrawingRect;
    }
    //

    public override Line2List GetLines()
    {
      // Returns a one-element list with a copy of the shifted dimension line, not the segment
      // p1–p2. Callers get null when the object is hidden and not DrawSelectedOnly.
      if (Visible || DrawSelectedOnly)
      {
        Line2List lines = new Line2List();
        lines.Add(new Line2(line));
        return lines; 
      }
      return null;
    }
    
    public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
    {
      if (viewMan2D == null)
        throw new CyUtil.BaseArgumentNullException("viewMan2D");
      if (viewMan2D.ViewManDoc == null)
        throw new CyUtil.BaseNullReferenceException("viewMan2D.ViewManDoc");
      bool isSection = (viewMan2D is ViewManSection);
      // Maps the measured points from view coordinates to 3D world coordinates. If they coincide
      // there, null is returned and no measurement is created.
      Vector3 loc1 = viewMan2D.ViewManCtoWC(p1);
      Vector3 loc2 = viewMan2D.ViewManCtoWC(p2);
      if (loc1.NearEqual(loc2))
        return null; // better dont delete the dim object, till user will do is himself
      // The new measurement starts from the registered default BMeasure properties, which are then
      // overridden below with this object's style.
      MeasureProperties defaultDimProps = (MeasureProperties)
        Application.BaseProps.FindBaseProperties(typeof(BMeasure));
      // The manager's first view is used when it has one; otherwise null.
      IView view = (viewMan2D.Count > 0 ? viewMan2D[0].View : null);
      // offset and onLeftSide are passed on as computed by RecalculateInternal, or as scaled by
      // Transform.
      BMeasure measure = new BMeasure(viewMan2D.ViewManDoc, view, isSection, loc1,
        loc2, offset, onLeftSide, MeasureType.Single, defaultDimProps);
      MeasureProperties dimProps = measure.Props;
      // One LineProperties value styles the dimension, guide and margin lines alike.
      dimProps.LineProps.CopyValuesFrom(lineProps);
      dimProps.GuideLineProps.CopyValuesFrom(lineProps);
      dimProps.MarginLineProps.CopyValuesFrom(lineProps);
      dimProps.MarginStyle = marginStyle;
      dimProps.FillMarginSymbol = marginFilled;
      dimProps.MarginLength = marginLength;
      // Field mapping: dimLineExtend becomes ExtensionLength, extLineExtend becomes GuideLength
      // and extLineOffset becomes GuideOffset, with UseGuideOffset switched on.
      dimProps.ExtensionLength = dimLineExtend;
      dimProps.GuideLength = extLineExtend;
      dimProps.GuideOffset = extLineOffset;
      dimProps.UseGuideOffset = true;
      return measure;
    }

    public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
    {
      if (!Visible)
        return;
      // With DrawSelectedOnly the object is skipped here unless DrawHighlightedOnly is also set
      // and the owner is highlighted.
      if (DrawSelectedOnly &&
        (!DrawHighlightedOnly || owner == null || !owner.IsHighlighted))
        return;  // only drawn when selected
      // DrawHighlightedOnly alone hides the object while its owner exists and is not highlighted.
      // With no owner, the object is drawn.
      if (DrawHighlightedOnly && owner != null && !owner.IsHighlighted)
        return;
      Color lineColor = lineProps.LineColor;
      // The highlight colour replaces the line colour first. When both flags are set, the pale
      // variant of the highlight colour is used.
      if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
        lineColor = DrawUtil.HighlightColor;
      if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
        lineColor = DrawUtil.PaleColorFrom(lineColor);

      DrawLines(viewMap, graphics, lineColor);
    }

    public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
    {
      // Returns only when the object is hidden and not DrawSelectedOnly. Otherwise it draws in the
      // selection colour, or in its own line colour when DrawAlwaysNormal is set.
      if (!Visible && !DrawSelectedOnly)
        return;  // only drawn when selected
      else if (!DrawAlwaysNormal)
      {
        DrawLines(viewMap, graphics, Application.Settings.Selection.SelectionColor);
      }
      else
      {
        Color lineColor = lineProps.LineColor;
        DrawLines(viewMap, graphics, lineColor);
      }
    }

    public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance)
    {
      // Distances are taken to the ends of the shifted dimension line, not to p1 and p2. On a tie
      // the p1 end wins.
      double d1 = point.GetDistanceTo(line.p1);
      double d2 = point.GetDistanceTo(line.p2);
      if (d1 <= d2 && d1 <= distance)
      {
        // snapPoint may be null when the caller only needs the yes/no answer.
        if (snapPoint != null)
          snapPoint.CopyValuesFrom(line.p1);
        return true;
      }
      else if (d1 > d2 && d2 <= distance)
      {
        if (snapPoint != null)
          snapPoint.CopyValuesFrom(line.p2);
        return true;
      }
      return false;
    }

    public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance)
    {
      // get distance of line (can not use IsSnapped)
      if (line.p1.NearEqual(line.p2))
        return false;
      // pLine is the perpendicular foot of point on the line. If computing it throws, the error is
      // logged and treated as no snap.
      Vector2 pLine;
      try
      {
        pLine = line.PerpendicularPoint(point);
      }
      catch (Exception x)
      {
        Logging.Log(this, "SnapToLine", x, LoggingType.Error);
        return false;
      }

      // Unless Infinite is set, the foot must lie within the segment, so points beside the ends do
      // not snap.
      if (!Infinite && !line.OnLineSegment(pLine))
        return false;
      // Snaps when point lies at most distance from the foot. The line and the foot are then
      // copied into whichever output objects are not null.
      if (distance >= point.GetDistanceTo(pLine))
      {
        if (snapLine != null)
        {
          line.CopyValuesTo(snapLine);
        }
        if (snapPoint != null)
        {
          snapPoint.CopyValuesFrom(pLine);
        }
        return true;
      }
      return false;
    }

    public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance)
    {
      // Temporary objects are passed because SnapToLine reports the foot only through them. On
      // success, distance is narrowed to the actual distance to the dimension line; end lines and
      // symbols are never hit.
      Line2 snapLine = new Line2();
      Vector2 snapPoint = new Vector2();
      double td = distance;
      if (SnapToLine(viewMap, point, snapLine, snapPoint, td))
      {
        distance = point.GetDistanceTo(snapPoint);
        return true;
      }
      return false;
    }

    public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance)
    {
      // not differing between selected and not selected objects with this function
      return false;
    }

    public override LineProperties LineProps
    {
      get
      {
        return lineProps; 
      }
      set { this.lineProps = value; }
    }

    //
    // Interface IClonable
    //

    public override object Clone()
    {
      return new V2DDimLine(this);
    }

    //
    // Interface IMathTransformable
    //

    public override void Transform(Matrix4 matrix)
    {
      // The shifted line is transformed along with the points rather than rebuilt, so onLeftSide
      // keeps its earlier value.
      p1.Transform(matrix);
      p2.Transform(matrix);
      pos.Transform(matrix);
      line.Transform(matrix);

      // The scale factor is the length of the vector (matrix[0,0], matrix[0,1], matrix[0,2]).
      // Example: a uniform scale by 2 gives length 2, so a marginLength of 5 becomes 10; offset is
      // scaled in the same way.
      Vector3 v0 = new Vector3(matrix[0, 0], matrix[0, 1], matrix[0, 2]);
      double scale = v0.Length;
      // The cached rect is cleared on every transform, since the points move on every transform.
      lastDrawingRect = null;
      // A factor near 1 leaves all length fields untouched.
      if (Util.NearEqual(scale, 1d))
        return;
      marginLength *= scale;
      dimLineExtend *= scale;
      extLineExtend *= scale;
      extLineOffset *= scale;
      offset *= scale;
    }

    //
    // ISerializable
    //

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Key names must match the deserialization constructor. The derived side, offset and line
      // are not written.
      base.GetObjectData(info, context);
      info.AddValue("p1", p1);
      info.AddValue("p2", p2);
      info.AddValue("pos", pos);
			info.AddValue("marginStyle", marginStyle);
			info.AddValue("marginFilled", marginFilled);
      info.AddValue("marginLength", marginLength);
      info.AddValue("dimLineExtend", dimLineExtend);
      info.AddValue("extLineExtend", extLineExtend);
      info.AddValue("extLineOffset", extLineOffset);
			info.AddValue("LineProperties", lineProps);
		}

    //
    // internals
    //

    private void RecalculateInternal()
    {
      // Example: p1 (0,0), p2 (10,0) and pos (4,3) give offset 3. Both ends of line then move 3
      // units along the unit perpendicular chosen by onLeftSide, giving a parallel segment at
      // pos's distance.
      onLeftSide = pos.OnLeftSide(p1, p2);
      line = new Line2(p1, p2);
      offset = Math.Abs(line.GetDistanceTo(pos));
      // normal starts as the unit direction from p1 to p2 and is turned left or right according to
      // the side pos lies on.
      Vector2 normal = p2.SubtractNormalized(p1);
      if (onLeftSide)
        normal.Perpendicular();
      else
        normal.PerpendicularRight();
      line.p1.AddToPoint(offset, normal);
      line.p2.AddToPoint(offset, normal);
    }

    //
    // Draw internals
    //

    private void DrawLines(ViewMap2D viewMap, Graphics graphics, Color lineColor)
    {
      // Coincident measured points give no direction, so nothing is drawn.
      if (p1.NearEqual(p2))
        return;
      //
      try
      {
        // One pen scaled by the view map is shared by the three parts and disposed afterwards. Any
        // exception is swallowed, and it is logged only at the Debug logging level.
        Pen pen = viewMap.CreateScaledPen(lineProps, graphics, lineColor);
        if (pen != null)
          using (pen)
          {
            // Drawing order: the dimension line itself, then the end symbols, then the two
            // perpendicular end lines.
            DrawExtLines(viewMap, graphics, pen);
            DrawMargins(viewMap, graphics, pen);
            DrawDimLine(viewMap, graphics, pen);
          }
      }
      catch (Exception ex)
      {
        if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
          Logging.Log(this, ex);
      } 
    }

    /// <summary>
    /// Draws the shifted segment `line` itself. For Standard and Circle styles each end is
    /// lengthened outward by dimLineExtend; a 10-unit line with dimLineExtend 1 is drawn 12 units
    /// long.
    /// </summary>
    private void DrawExtLines(ViewMap2D viewMap, Graphics graphics, Pen pen)
    {
      if (viewMap == null || graphics == null || pen == null)
        return;
      // first draw dim line extend lines:
      Vector2 lP1 = new Vector2(line.p1);
      Vector2 lP2 = new Vector2(line.p2);
      Vector2 dir = lP2.SubtractNormalized(lP1);
      if (HasRectMarginStyle)
      {
        lP1.AddToPoint(dimLineExtend, dir.Inverted());
        lP2.AddToPoint(dimLineExtend, dir);
      }
      DrawLine(viewMap, graphics, pen, lP1, lP2);
    }

    /// <summary>
    /// Draws one perpendicular line at each end of `line`. Each runs from the dimension line back
    /// toward the measured point and continues past the dimension line on the other side.
    /// </summary>
    private void DrawDimLine(ViewMap2D viewMap, Graphics graphics, Pen pen)
    {
      if (viewMap == null || graphics == null || pen == null)
        return;
      Vector2 lP1 = new Vector2(line.p1);
      Vector2 lP2 = new Vector2(line.p2);
      Vector2 dimLineDir = lP2.SubtractNormalized(lP1);
      Vector2 dimLinePerp = dimLineDir.Perpendiculared();
      Vector2 dimLinePerpRight = dimLineDir.PerpendicularedRight();

      //
      // draw ext lines of dim line
      //

      double extDirMult = extLineExtend;
      // Toward the measured point the line stops extLineOffset short of it, clamped at 0. Past the
      // dimension line it reaches extLineExtend. Example: offset 10, extLineOffset 2 and
      // extLineExtend 3 give 8 units toward the point and 3 units beyond. Both multipliers flip
      // sign when pos is on the left, so the directions follow the side.
      double extPerpMult = Util.Max(0, offset - extLineOffset);
      if (onLeftSide)
      {
        extDirMult *= -1;
        extPerpMult *= -1;
      }
      // p1 ext:
      Vector2 extP1 = lP1.AddedToPoint(extPerpMult, dimLinePerp);
      Vector2 extP2 = lP1.AddedToPoint(extDirMult, dimLinePerpRight);
      DrawLine(viewMap, graphics, pen, extP1, extP2);
      // p2 ext
      extP1 = lP2.AddedToPoint(extPerpMult, dimLinePerp);
      extP2 = lP2.AddedToPoint(extDirMult, dimLinePerpRight);
      DrawLine(viewMap, graphics, pen, extP1, extP2);
    }

    /// <summary>
    /// Draws the end symbols at both ends of `line`: a tick for Standard, a circle for Circle, and
    /// an arrow for every other style.
    /// </summary>
    private void DrawMargins(ViewMap2D viewMap, Graphics graphics, Pen pen)
    {
      if (viewMap == null || graphics == null || pen == null)
        return;
      Vector2 lP1 = new Vector2(line.p1);
      Vector2 lP2 = new Vector2(line.p2);
      Vector2 dimLineDir = lP2.SubtractNormalized(lP1);

      //
      // draw marginlines
      //
      if (marginStyle == MarginStyle.Standard)
      {
        // The tick direction is the normalized sum of the line direction and its perpendicular, a
        // 45° diagonal; direction (1,0) with perpendicular (0,1) gives about (0.707,0.707). Each
        // tick is marginLength long and centred on its end point.
        Vector2 testLP1P1 = lP1.AddedToPoint(1.0, dimLineDir);
        testLP1P1 = testLP1P1.AddedToPoint(1.0, dimLineDir.Perpendiculared());
        Vector2 marginDir1 = testLP1P1.SubtractNormalized(lP1);
        // p1
        Vector2 p5 = lP1.AddedToPoint(0.5 * marginLength, marginDir1);
        Vector2 p6 = lP1.AddedToPoint(0.5 * marginLength, marginDir1.Inverted());
        DrawLine(viewMap, graphics, pen, p5, p6);
        // p2
        Vector2 testLP2P2 = lP2.AddedToPoint(1.0, dimLineDir);
        testLP2P2 = testLP2P2.AddedToPoint(1.0, dimLineDir.Perpendiculared());
        Vector2 marginDir2 = testLP2P2.SubtractNormalized(lP2);
        p5 = lP2.AddedToPoint(0.5 * marginLength, marginDir2);
        p6 = lP2.AddedToPoint(0.5 * marginLength, marginDir2.Inverted());
        DrawLine(viewMap, graphics, pen, p5, p6);
      }
      else if (marginStyle == MarginStyle.Circle)
      {
        // pp1
        Circle2 circle1 = new Circle2(lP1, 0.5 * marginLength);
        // Each end circle has radius marginLength/2 and is approximated by a 16-point polygon. The
        // single brush, created only when marginFilled is set, serves both circles and is disposed
        // at the end.
        Poly2 poly1 = circle1.Discretize(16);
        Brush brush = null;
        if (marginFilled)
          brush = FillProperties.DefaultBlack.CreateBrush();
        // fill
        if (brush != null)
          DrawPoly(viewMap, graphics, brush, poly1);
        // lines
        DrawPoly(viewMap, graphics, pen, poly1);
        // pp2
        Circle2 circle2 = new Circle2(lP2, 0.5 * marginLength);
        Poly2 poly2 = circle2.Discretize(16);
        // fill
        if (brush != null)
          DrawPoly(viewMap, graphics, brush, poly2);
        // lines
        DrawPoly(viewMap, graphics, pen, poly2);
        if (brush != null)
          brush.Dispose();
      }
      else
      {
        // pp1
        Vector2 perp = dimLineDir.Perpendiculared();
        // The arrow base centre sits marginLength inward along the line, with wings
        // 0.33*marginLength to either side. Example: marginLength 3 gives a 3-unit arrow about 2
        // units wide.
        Vector2 perpRight = perp.Inverted();
        Vector2 lP1P2 = lP1.AddedToPoint(marginLength, dimLineDir);
        Vector2 arrowLeft = lP1P2.AddedToPoint(0.33 * marginLength, perp);
        Vector2 arrowRight = lP1P2.AddedToPoint(0.33 * marginLength, perpRight);
        // fill
        Brush brush = null;
        // Only ArrowClosed gets a base line and, when marginFilled is set, a black filled
        // triangle. Other arrow styles draw just the two wing lines.
        if (marginFilled && marginStyle == MarginStyle.ArrowClosed)
          brush = FillProperties.DefaultBlack.CreateBrush();
        //
        Poly2 poly1;
        if (marginStyle == MarginStyle.ArrowClosed)
        {
          if (marginFilled)
          {
            poly1 = new Poly2(3, true);
            poly1.Points.Add(lP1);
            poly1.Points.Add(arrowLeft);
            poly1.Points.Add(arrowRight);
            DrawPoly(viewMap, graphics, brush, poly1);
          }
          DrawLine(viewMap, graphics, pen, arrowLeft, arrowRight);
        }
        DrawLine(viewMap, graphics, pen, lP1, arrowLeft);
        DrawLine(viewMap, graphics, pen, lP1, arrowRight);
        // pp2
        Vector2 lP2P1 = lP2.AddedToPoint(marginLength, dimLineDir.Inverted());
        Vector2 arrowLeft2 = lP2P1.AddedToPoint(0.33 * marginLength, perp);
        Vector2 arrowRight2 = lP2P1.AddedToPoint(0.33 * marginLength, perpRight);
        // pp
        if (marginStyle == MarginStyle.ArrowClosed)
        {
          if (marginFilled)
          {
            Poly2 poly2 = new Poly2(3, true);
            poly2.Points.Add(lP2);
            poly2.Points.Add(arrowLeft2);
            poly2.Points.Add(arrowRight2);
            DrawPoly(viewMap, graphics, brush, poly2);
          }
          DrawLine(viewMap, graphics, pen, arrowLeft2, arrowRight2);
        }
        DrawLine(viewMap, graphics, pen, lP2, arrowLeft2);
        DrawLine(viewMap, graphics, pen, lP2, arrowRight2);
        // dispose
        if (brush != null)
          brush.Dispose();
      }
    }

    private static void DrawLine(ViewMap2D viewMap, Graphics graphics, Pen pen, Vector2 p1, Vector2 p2)
    {
      // Maps both model points to device pixels before drawing.
      Point p1DC = viewMap.ViewManCtoDC(p1);
      Point p2DC = viewMap.ViewManCtoDC(p2);
      graphics.DrawLine(pen, p1DC, p2DC);
    }

    private static void DrawPoly(ViewMap2D viewMap, Graphics graphics, Brush brush, Poly2 poly)
    {
      // Only closed polygons with more than two points are added. Otherwise the path stays empty
      // and the fill draws nothing.
      using (GraphicsPath gPath = new GraphicsPath())
      {
        List<Point> tempList = new List<Point>(poly.PointCount);
        if (poly.Closed && poly.PointCount > 2)
        {
          Point[] poly1Points = new Point[poly.PointCount];
          for (int i = 0; i < poly.PointCount; i++)
            poly1Points[i] = viewMap.ViewManCtoDC(poly.Points[i]);
          gPath.AddPolygon(poly1Points);
          tempList.AddRange(poly1Points);
        }
        //
        graphics.FillPath(brush, gPath);
      }
    }

    /// <summary>
    /// A closed polygon is drawn with its closing edge; an open one is drawn as a polyline.
    /// </summary>
    private static void DrawPoly(ViewMap2D viewMap, Graphics graphics, Pen pen, Poly2 poly)
    {
      Point[] points = new Point[poly.PointCount];
      for (int i = 0; i < poly.PointCount; i++)
        points[i] = (viewMap.ViewManCtoDC(poly.Points[i]));
      if (poly.Closed)
        graphics.DrawPolygon(pen, points);
      else
        graphics.DrawLines(pen, points);
    }
  }
}
