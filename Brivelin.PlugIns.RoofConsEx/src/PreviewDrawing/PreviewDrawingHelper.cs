/*
 * Static helpers that build small 2D symbols (drill marks, single and double arrows) and add
 * dimension measures to a View2DPreviewCrtl. The MirroringHor overloads place x values relative to
 * a position, either shifted by it or mirrored about it, and they change points and polygons in
 * place. The FindPolygonInPreview overloads search the preview's object list for the first polygon
 * tagged with a given model object, or for the n-th polygon tagged with a battens object, and
 * convert it to view coordinates. The measure helpers work out the line or point to measure and
 * then pass it on to the preview's AddMeasure methods.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath.Geo2D;
using FenviVan.MelvaTix.DortaRo.V2D;
using Brivelin.CyAEC.Elements.Roof;

namespace PreviewDrawing
{
  internal class PreviewDrawingHelper
  {
    #region << MirroringHor >>
    /// <summary>
    /// Mirroring poly2 in local x-axis in relation to position dPos 
    /// </summary>
    public static double MirroringHor(bool mirroring, double dPos, double dValue)
    {
      // if not mirroring
      if (!mirroring)
        return (dValue + dPos);

      // mirroring
      return (dPos - dValue);
    }
    /// <summary>
    /// Mirroring poly2 in local x-axis in relation to position dPos 
    /// </summary>
    public static void MirroringHor(bool mirroring, double dPos, Poly2 poly)
    {
      if (poly == null)
        return;

      // Changes each point's x in place, so the caller's polygon is altered and nothing new is
      // returned.
      foreach(Vector2 point in poly.Points)
        point.x = MirroringHor(mirroring, dPos, point.x);
    }
    /// <summary>
    /// Mirroring poly2 in local x-axis in relation to position dPos 
    /// </summary>
    public static void MirroringHor(bool mirroring, double dPos, Poly2List polys)
    {
      if (polys == null)
        return;

      // Applies the same in-place x change to every point of every polygon in the list.
      foreach(Poly2 poly in polys)
        foreach(Vector2 point in poly.Points)
          point.x = MirroringHor(mirroring, dPos, point.x);
    }
    /// <summary>
    /// Mirroring poly2 in local x-axis in relation to position dPos 
    /// </summary>
    public static void MirroringHor(bool mirroring, double dPos, Vector2 point)
    {
      if (point == null)
        return;

      point.x = MirroringHor(mirroring, dPos, point.x);
    }
    /// <summary>
    /// Mirroring poly2 in local x-axis in relation to position dPos 
    /// </summary>
    public static void MirroringHor(bool mirroring, double dPos, Line2 line)
    {
      if (line == null)
        return;

      // if not mirroring
      if (!mirroring)
        return;

      MirroringHor(true, dPos, line.p1);
      MirroringHor(true, dPos, line.p2);
    }
    #endregion

    /// <summary>
    /// Transforms every point of p in place: each point goes through the matrix as a 3D point and
    /// the result is copied back as 2D.
    /// </summary>
    public static void TransformPoly3(Matrix34 M, Poly2 p)
    {
      // transform
      foreach(Vector2 point in p.Points)
      {
        Vector3 nPoint = M.MultPoint(new Vector3(point));
        point.CopyValuesFrom(new Vector2(nPoint));
      }
    }

    #region << CreateDrillCircle >>
    public static Poly2List CreateDrillCircle(double radius)
    {
      Poly2List crossPoly = new Poly2List();

      // Circle
      Circle2 circle = new Circle2(new Vector2(0, 0), radius);

      // The full circle outline is the first polygon in the returned list.
      Poly2 circlePoint = new Poly2(circle.Discretize());

      // Quadran1
      Arc2 quadranPart = new Arc2(radius, Util.DegreesToRadians(0.0), Util.DegreesToRadians(90.0));

      // Both quadrant polygons come from the same 0 to 90 degree arc, so they start with identical
      // points before the second one is rotated.
      Poly2 quadran1 = new Poly2(quadranPart.Discretize(false));
      Poly2 quadran2 = new Poly2(quadranPart.Discretize(false));

      // Quadran2
      quadran2.Rotate(new Vector2(0, 0), Util.DegreesToRadians(180.0));
            
      // Appends the rotated quadrant's points in reverse order, so the combined outline runs from
      // the end of the first arc to the far end of the opposite one.
      for (int index = quadran2.Points.Count - 1; index > -1 ; index--)
        quadran1.Points.Add(new Vector2(quadran2.Points[index]));

      // The two opposite quarter arcs form one closed polygon, which is the second entry of the
      // list.
      quadran1.Closed = true;

      crossPoly.Add(circlePoint);
      crossPoly.Add(quadran1);

      return crossPoly;
    }
    #endregion

    #region << CreateDrillSideView >>
    public static Poly2 CreateDrillSideView(double length, double angle)
    {
      Poly2 crossPoly = new Poly2();

      // Fixed tick size in drawing units; it does not scale with length.
      double offset = 0.05;
      // Kreuz
      crossPoly.Points.Add(new Vector2(0, 0));
      // The path goes back to (0,length) after each tick stroke, so both ticks and a short stub
      // beyond the end are traced as one continuous polyline.
      crossPoly.Points.Add(new Vector2(0, length));
      crossPoly.Points.Add(new Vector2(-offset, length + offset));
      crossPoly.Points.Add(new Vector2(0, length));
      crossPoly.Points.Add(new Vector2(offset, length + offset));
      crossPoly.Points.Add(new Vector2(0, length));
      crossPoly.Points.Add(new Vector2(0, length + offset));
      
      // Same pattern at the base: two diagonal ticks and a stub of length offset below the origin.
      crossPoly.Points.Add(new Vector2(0, 0));
      crossPoly.Points.Add(new Vector2(-offset, -offset));
      crossPoly.Points.Add(new Vector2(0, 0));
      crossPoly.Points.Add(new Vector2(offset, -offset));
      crossPoly.Points.Add(new Vector2(0, 0));
      crossPoly.Points.Add(new Vector2(0, -offset));
      

      crossPoly.Closed = true;

      // Rotation is applied last, after the shape has been built upright along the y axis.
      crossPoly.Rotate(angle);

      return crossPoly;
    }
    #endregion

    #region << CreateArrow >>
    /// <summary>
    /// Creates an arrow
    /// </summary>
    public static Poly2 CreateArrow(Vector2 center, double rotation, double distance, double size)
    {
      try
      {

        double dSize  = size;
        // Head proportions come from size. For example, size 8 gives dSize2 = 3: the tip is at the
        // origin, the head corners are at (3,±3), and the shaft is 3 wide (±1.5) and reaches back
        // to x = 8.
        double dSize2 = 0.375 * size;

        Poly2 arrow = new Poly2();
        arrow.Points.Add(new Vector2(0, 0));
        arrow.Points.Add(new Vector2(dSize2 , dSize2));
        arrow.Points.Add(new Vector2(dSize2, 0.5 * dSize2));
        arrow.Points.Add(new Vector2(dSize,  0.5 * dSize2));
        arrow.Points.Add(new Vector2(dSize, -0.5 * dSize2));
        arrow.Points.Add(new Vector2(dSize2, -0.5 * dSize2));
        arrow.Points.Add(new Vector2(dSize2, -dSize2));
        arrow.Closed = true;

        // The arrow is pushed back along x by distance, rotated using the cosine and sine of
        // -rotation, and then moved to center; changing the order of these factors moves the arrow
        // somewhere else.
        Matrix4 M = Matrix4.Translation(distance, 0, 0) *
                    Matrix4.RotationZ(Math.Cos(-rotation), Math.Sin(-rotation)) *
                    Matrix4.Translation(center.x, center.y, 0);

        arrow.Transform(M);

        return arrow;
      }
      catch 
      {
        // Any failure, for example a null center, gives an empty polygon instead of an exception.
        return new Poly2();
      }
    }
    /// <summary>
    /// Creates double arrow
    /// </summary>
    public static Poly2 CreateDoubleArrow(Vector2 center)
    {
      // The default rotation is -π/2.
      return CreateDoubleArrow(center, -Math.PI / 2);
    }
    /// <summary>
    /// Creates double arrow
    /// </summary>
    public static Poly2 CreateDoubleArrow(Vector2 center, double rotation)
    {
      // Fixed-size outline centred on the origin along y: tips at ±1.25, heads 0.25 to each side
      // starting at ±0.5, and a shaft 0.2 wide between them.
      Poly2 arrow = new Poly2();
      arrow.Points.Add(new Vector2(0, -1.25));
      arrow.Points.Add(new Vector2(-0.25, -0.5));
      arrow.Points.Add(new Vector2(-0.1, -0.5));
      arrow.Points.Add(new Vector2(-0.1, 0.5));
      arrow.Points.Add(new Vector2(-0.25, 0.5));
      arrow.Points.Add(new Vector2(0, 1.25));
      arrow.Points.Add(new Vector2(0.25, 0.5));
      arrow.Points.Add(new Vector2(0.1, 0.5));
      arrow.Points.Add(new Vector2(0.1, -0.5));
      arrow.Points.Add(new Vector2(0.25, -0.5));
      arrow.Closed = true;

      // Rotated using the cosine and sine of -rotation and then moved to center; it has no size
      // parameter.
      Matrix4 M = Matrix4.RotationZ(Math.Cos(-rotation), Math.Sin(-rotation)) *
                  Matrix4.Translation(center.x, center.y, 0);

      arrow.Transform(M);

      return arrow;
    }
    #endregion

    #region << DrawMeasureLength >>
    /// <summary>
    /// Draws a measure length 
    /// </summary>
    /// <param name="preView">Targeted Preview control</param>
    /// <param name="measureLine">Line for whick stats measures must be</param>
    /// <param name="distance">Offset distanz</param>
    /// <param name="mirroring">Mirroring state</param>
    public static void DrawMeasureLength(View2DPreviewCrtl preView, Line2 measureLine, double distance, bool mirroring)
    {
      DrawMeasureLength(preView, measureLine, distance, mirroring, null);
    }
    /// <summary>
    /// Draws a measure length 
    /// </summary>
    /// <param name="preView">Targeted Preview control</param>
    /// <param name="measureLine">Line for whick stats measures must be</param>
    /// <param name="distance">Offset distanz</param>
    /// <param name="mirroring">Mirroring state</param>
    /// <param name="control">Control computing current variables</param>
    public static void DrawMeasureLength(View2DPreviewCrtl preView, Line2 measureLine, double distance, bool mirroring, Control control)
    {
      // Lines shorter than 1e-5 get no measure.
      if (measureLine.Length < 0.00001)
        return;

      // The side of the parallel offset flips with mirroring: -distance normally and +distance
      // when mirrored.
      if (!mirroring)
        measureLine = measureLine.CreateParallel(-distance);
      else
        measureLine = measureLine.CreateParallel(distance);

      // The preview receives both the offset line and the original distance.
      preView.AddMeasure(measureLine, distance, control);
    }
    #endregion

    #region << DrawMeasureHeight >>
    public static void DrawMeasureHeight(View2DPreviewCrtl preview, Vector2 measurePoint, double moveX, bool toTop, bool mirroring, Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection move)
    {
      DrawMeasureHeight(preview, measurePoint, moveX, toTop, mirroring, move, null);
    }
    public static void DrawMeasureHeight(View2DPreviewCrtl preview, Vector2 measurePoint, double moveX, bool toTop, bool mirroring, Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection move, Control control)
    {
      // Only the size of moveX matters: it gives both the vertical rise, which is negative when
      // toTop is false, and the horizontal run.
      double height = Math.Abs(moveX);

      if (!toTop)
        height = -height;
      
      moveX = Math.Abs(moveX);

      Line2 l;
      if (!mirroring)
      {
        // Unmirrored example: point (2,1) with moveX ±0.5 and toTop true ends at (1.5,1.5) for
        // Left or (2.5,1.5) for Right, so the line is diagonal.
        if (move == Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection.Right)
          moveX = -moveX;

        l = new Line2(new Vector2(measurePoint.x, measurePoint.y), new Vector2(measurePoint.x - moveX, measurePoint.y + height));
      }
      else
      {
        // When mirrored, Left and Right are swapped before the flag is passed to AddMeasureHeight.
        if (move == Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection.Left)
          move = Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection.Right;
        else
          move = Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection.Left;

        l = new Line2(new Vector2(measurePoint.x, measurePoint.y), new Vector2(measurePoint.x + moveX, measurePoint.y));
      }

      // The flag is true unless the final direction is Left, and the point's y is passed along as
      // the reference height.
      preview.AddMeasureHeight(l, !(move == Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview.eMoveDirection.Left), measurePoint.y, control);
    }
    #endregion

    #region << DrawMeasureAngle >>
    public static void DrawMeasureAngle(View2DPreviewCrtl sketch, double pitch, bool mirrow, Vector2 position)
    {
      DrawMeasureAngle(sketch, pitch, mirrow, position, null);
    }
    /// <summary>
    /// Only passes its arguments on to the preview, with mirrow and position swapped into the order
    /// AddMeasureAngle expects.
    /// </summary>
    public static void DrawMeasureAngle(View2DPreviewCrtl sketch, double pitch, bool mirrow, Vector2 position, Control control)
    {
      sketch.AddMeasureAngle(pitch, position, mirrow, control);
    }
    #endregion

    #region << FindPolygonInPreview >>
    /// <summary>
    /// Returns the first polygon object whose Tag equals objTyp, converted through the view's
    /// ViewMan2D, with the Tag copied onto the result. It returns null if there is no match or if
    /// anything throws, in which case the stack trace is logged.
    /// </summary>
    public static Poly2 FindPolygonInPreviewBase(View2DPreviewCrtl sketch, object objTyp)
    {
      Poly2 polygon = null;
      try
      {
        BaseObjectCollList objList = sketch.BaseObjectList;
        foreach(BaseObject item in objList)
        {
          BaseObject gBase = (BaseObject)item;
          if (gBase is BasePoly && gBase.Tag != null && gBase.Tag.Equals(objTyp))
          {
            BasePoly gPoly = gBase as BasePoly;
            Poly2 basePoly = gPoly.GetPoly2D(sketch.ViewMan as ViewMan2D);
            basePoly.Tag = gBase.Tag;
            polygon = basePoly;
            break;
          }
        }
      }
      catch (Exception exp)
      {
        Logging.Log(null, exp.StackTrace, LoggingType.Error);
        polygon = null;
      }
      return polygon;
    }
    /// <summary>
    /// This overload and the crease, edge and tie piece overloads all search by Tag equality
    /// through FindPolygonInPreviewBase.
    /// </summary>
    public static Poly2 FindPolygonInPreview(View2DPreviewCrtl sketch, TemplatePurlin pur)
    {
      return FindPolygonInPreviewBase(sketch, pur);
    }
    public static Poly2 FindPolygonInPreview(FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl sketch, FenviVan.MelvaTix.IxreTia.Crease crease)
    {
      return FindPolygonInPreviewBase(sketch, crease);
    }
    public static Poly2 FindPolygonInPreview(FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl sketch, FenviVan.MelvaTix.IxreTia.ProjectionEdge edge)
    {
      return FindPolygonInPreviewBase(sketch, edge);
    }
    public static Poly2 FindPolygonInPreview(View2DPreviewCrtl sketch, FenviVan.MelvaTix.IxreTia.Battens batt, int battenIndex)
    {
      try
      {
        // check index
        if (battenIndex < 0 || battenIndex > batt.NumBricks + 2)
          battenIndex = 0;       

        int index = 0;
        BaseObjectCollList objList = sketch.BaseObjectList;

        // Counts only polygons whose Tag is this battens object (compared with ==), in list order,
        // and returns the one at position battenIndex.
        foreach(BaseObject item in objList)
        {
          BaseObject gBase = (BaseObject)item;
          BasePoly gPoly = gBase as BasePoly;
          if (gPoly != null)
          {
            FenviVan.MelvaTix.IxreTia.Battens myBatt = gBase.Tag as FenviVan.MelvaTix.IxreTia.Battens;
            if (myBatt == batt)
            {
              if (battenIndex == index)
              {
                Poly2 basePoly = gPoly.GetPoly2D(sketch.ViewMan as ViewMan2D);
                // A matching polygon that comes out null or without points is skipped, and its
                // position still counts, so the search goes on with the next index.
                if (basePoly != null && basePoly.Points.Count > 0)
                  return basePoly;
              }

              index++;
            }
          }
        }
      }
      catch (Exception exp)
      {
        Logging.Log(null, exp.StackTrace, LoggingType.Error);
        return null;
      }
      return null;
    }
    public static Poly2 FindPolygonInPreview(View2DPreviewCrtl sketch, FenviVan.MelvaTix.IxreTia.TiePiece tiepiece)
    {
      return FindPolygonInPreviewBase(sketch, tiepiece);
    }
    #endregion

    /// <summary>
    /// Becomes measure Eactor by width, for small width 1 else a faktor
    /// </summary>
    public static double GetMeasureFaktor(double dWidth)
    {
      double dValue = 1;

      if (dWidth > 8)
        dValue = dWidth / 8;

      return dValue;
    }
  } // class
} // namespace
