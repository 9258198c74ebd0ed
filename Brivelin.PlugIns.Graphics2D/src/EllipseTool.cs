/*
 * Creates a 2D ellipse object from the points collected by the ToolEllipse base in one of three
 * ways: from a centre and a corner, from two opposite corners of a bounding box, or from the two
 * ends of a diameter plus a third point. TransferPoint lets the base collect points. Once enough
 * are in, RealizeEllipse builds the ellipse in the current 2D view and inserts it, and the point
 * list is reset for the next ellipse. New ellipses take the Filled2DProperties found for
 * BaseEllipse, or a filled default when none is found.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;


namespace Brivelin.PlugIns.Graphics2D
{
  public class EllipseTool : ToolEllipse
  {
    private readonly Filled2DProperties mProps;

    public EllipseTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, int nPoints, ToolEllipse.EllipseType ellipseType, bool bDiameter)
      : base(doc, foil, undoText, cursor, exclusiveMode, nPoints, ellipseType, bDiameter)
    {
      this.restrictToWorkingPlane = false;
      this.mProps = (Filled2DProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof (BaseEllipse), 0);
      if (this.mProps == null)
        this.mProps = new Filled2DProperties(typeof (BaseEllipse), 0, Filled2DType.Filled);
      // Without a cursor from the caller, the tool creates its default one.
      if (cursor != null)
        return;
      this.CreateDefaultCursor();
    }

    private void RealizeEllipse()
    {
      this.UpdateAllViews(ViewUpdateReason.Notify);
      ViewMan2D viewMan2D = this.currentViewMap.ViewMan as ViewMan2D;
      // Outside a 2D view, no ellipse is created, although the points are still cleared by
      // TransferPoint.
      if (viewMan2D == null)
        return;
      switch (this.Type)
      {
        case ToolEllipse.EllipseType.Radius:
          Vector2 radiusCenter = new Vector2(viewMan2D.WCtoViewManC(this.Points[0]));
          Vector2 radiusCorner = new Vector2(viewMan2D.WCtoViewManC(this.Points[1]));
          // The half-axes are the absolute offsets of the corner from the centre in view
          // coordinates. For example, centre (0,0) and corner (3,-2) give half-axes 3 and 2.
          double radiusWidth = Util.Abs(radiusCorner.x - radiusCenter.x);
          double radiusHeight = Util.Abs(radiusCorner.y - radiusCenter.y);
          // The centre stays in world coordinates, and the view's Z axis puts the ellipse in the
          // view plane.
          Ellipse3 radiusEllipse = new Ellipse3(this.Points[0], radiusWidth, radiusHeight, viewMan2D.Transform.ZAxis);
          BaseEllipse radiusObject = new BaseEllipse(this.document, viewMan2D.PrefersViewSpecific, radiusEllipse, this.mProps, true);
          // A view-specific ellipse goes only into the view map where the tool started; otherwise
          // it is inserted on the tool's foil.
          if (radiusObject.IsViewSpecific)
          {
            this.document.InsertExclusively(radiusObject, this.startViewMap, this.undoText);
            break;
          }
          this.document.Insert(radiusObject, this.foil, this.undoText);
          break;
        case ToolEllipse.EllipseType.Diagonal:
          Vector2 diagonalStart = new Vector2(viewMan2D.WCtoViewManC(this.Points[0]));
          Vector2 diagonalEnd = new Vector2(viewMan2D.WCtoViewManC(this.Points[1]));
          Vector2 diagonalMid = diagonalStart.MidPoint(diagonalEnd);
          // The half-axes are measured from the midpoint of the two corners. For example, corners
          // (0,0) and (6,4) give half-axes 3 and 2 around (3,2).
          double diagonalWidth = Util.Abs(diagonalEnd.x - diagonalMid.x);
          double diagonalHeight = Util.Abs(diagonalEnd.y - diagonalMid.y);
          Vector3 diagonalCenter = this.Points[0].MidPoint(this.Points[1]);
          Ellipse3 diagonalEllipse = new Ellipse3(diagonalCenter, diagonalWidth, diagonalHeight, viewMan2D.Transform.ZAxis);
          BaseEllipse diagonalObject = new BaseEllipse(this.document, viewMan2D.PrefersViewSpecific, diagonalEllipse, this.mProps, true);
          if (diagonalObject.IsViewSpecific)
          {
            this.document.InsertExclusively(diagonalObject, this.startViewMap, this.undoText);
            break;
          }
          this.document.Insert(diagonalObject, this.foil, this.undoText);
          break;
        case ToolEllipse.EllipseType.ThreePoint:
          // The points are mapped with the view transform so that the angle and lengths are
          // measured in the view.
          Vector3 start = this.Points[0].Transformed(viewMan2D.Transform);
          Vector3 end = this.Points[1].Transformed(viewMan2D.Transform);
          Vector3 third = this.Points[2].Transformed(viewMan2D.Transform);
          double fAngle = (end - start).Angle;
          Vector3 center = start.MidPoint(end);
          // The first half-axis is half the distance from start to end, along their direction. The
          // second is the distance from the third point to their midpoint.
          double len1 = (end - center).Length;
          double len2 = (third - center).Length;
          Ellipse3 threePointEllipse = new Ellipse3(this.Points[0].MidPoint(this.Points[1]), len1, len2, viewMan2D.Transform.ZAxis, fAngle);
          BaseEllipse threePointObject = new BaseEllipse(this.document, viewMan2D.PrefersViewSpecific, threePointEllipse, this.mProps, true);
          if (threePointObject.IsViewSpecific)
          {
            this.document.InsertExclusively(threePointObject, this.startViewMap, this.undoText);
            break;
          }
          this.document.Insert(threePointObject, this.foil, this.undoText);
          break;
      }
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      base.TransferPoint(point);
      // Count is reset together with Points, so the next ellipse starts again from its first
      // point.
      if (this.Count >= this.NumberOfPoints)
      {
        this.RealizeEllipse();
        this.Points.Clear();
        this.Count = 0;
      }
      return Tool.Result.Failed;
    }

    public override BasePropertiesCollList Properties
    {
      get
      {
        // A fresh list holding only the ellipse properties is returned on each call.
        BasePropertiesCollList propertiesCollList = new BasePropertiesCollList();
        propertiesCollList.Add(this.mProps);
        return propertiesCollList;
      }
    }

    public Filled2DProperties Props
    {
      get
      {
        return this.mProps;
      }
    }
  }
}
