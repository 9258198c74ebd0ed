using Brivelin.PrilaZo;

using Brivelin.CyCore.Cursors;


namespace Brivelin.CyCore.Tools
{
  /// <summary>
  /// Allows for interactively inserting new points into a reshapable object.
  /// </summary>
  public class ToolReshapePointInsertion : Tool
  {
    #region Private Members

    /// <summary>
    /// The original hook information this tool had been created with.
    /// </summary>
    private readonly ViewMap2D.HookInformation originalHookInformation;

    /// <summary>
    /// The polygon of the original hook.
    /// </summary>
    private readonly CyMath.Geo3D.Poly3 originalPolygon;

    /// <summary>
    /// A valid constriction line has been selected and a new point has to be defined.
    /// </summary>
    private bool fixateConstrictionLine;

    /// <summary>
    /// The hit line index previously selected.
    /// </summary>
    private int hitLineIndex = -1;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Initializes a new ToolReshapePointInsertion object.
    /// </summary>
    /// <param name="doc">the document</param>
    /// <param name="foil">the BFoil view</param>
    /// <param name="hookInformation">the hook to operate upon</param>
    /// <param name="undoText">the text for the Undo/Redo item</param>
    public ToolReshapePointInsertion(Document doc, BFoil foil, ViewMap2D.HookInformation hookInformation, string undoText)
      : base(doc, foil, undoText, null, ExclusiveMode.Exclusive)
    {
      // The hook is required because the constructor and both phases of TransferPoint read its
      // geometry and base object.
      if (hookInformation == null)
        throw new BaseArgumentNullException("hookInformation");

      originalHookInformation = hookInformation;

      restrictToWorkingPlane = false;
      restrictToStartViewMap = true;

      suppressSnapping = true;

      // Only a Poly3 geometry is supported; any other geometry leaves originalPolygon null, no
      // constraint is pushed and the first point aborts the tool.
      originalPolygon = hookInformation.geometry as CyMath.Geo3D.Poly3;
      if (originalPolygon != null)
      {
        // The constraint works on a copy, so the hooked object's polygon is not touched while the
        // user picks an edge.
        ToolConstraintPoly constraintPoly = new ToolConstraintPoly(new CyMath.Geo3D.Poly3(originalPolygon));
        ToolConstraintStack.Push(constraintPoly);
      }
    }

    #endregion  // Constructor


    #region Protected Members

    /// <summary>
    /// The current point to transfer to the tool.
    /// </summary>
    /// <param name="point">the point</param>
    /// <returns>the result</returns>
    protected override Result TransferPoint(CyMath.Vector3 point)
    {
      // The base call runs first in both phases, and its result is what gets returned once the
      // insertion has been carried out.
      Result result = base.TransferPoint(point);

      if (originalPolygon == null)
        return Result.Abort;

      if (!fixateConstrictionLine)
      {
        // First phase: the constraint pushed in the constructor is popped and tells which edge was
        // hit.
        ToolConstraintPoly lastConstraintLine = ToolConstraintStack.Pop() as ToolConstraintPoly;
        if (lastConstraintLine != null)
        {
          hitLineIndex = lastConstraintLine.LineIndex;
          if (hitLineIndex >= 0)
          {
            fixateConstrictionLine = true;
            // Snapping stays off while the edge is picked and is switched on only for placing the
            // new point.
            suppressSnapping = false;

            CyMath.Geo3D.Poly3 poly = new CyMath.Geo3D.Poly3();

            CyMath.Vector3 start;
            CyMath.Vector3 end;
            // The last index is the closing edge from the final point back to point 0, so its end
            // point wraps around to index 0.
            if (hitLineIndex == originalPolygon.PointCount - 1)
            {
              start = originalPolygon.Points[originalPolygon.PointCount - 1];
              end = point;
              CyMath.Vector3 clrosePoint = originalPolygon.Points[0];
              poly.Points.Add(start);
              poly.Points.Add(end);
              poly.Points.Add(clrosePoint);
            }
            else
            {
              // For edge i the preview runs from point i through the cursor to point i+1; with 4
              // points and i = 1 it uses points 1 and 2.
              start = originalPolygon.Points[hitLineIndex];
              end = point;
              CyMath.Vector3 close = originalPolygon.Points[hitLineIndex + 1];

              // start->end->close
              poly.Points.Add(start);
              poly.Points.Add(end);
              poly.Points.Add(close);
            }

            ViewMap2D viewMap = startViewMap as ViewMap2D;
            ViewMap2D.HookInformation hookInformation = new ViewMap2D.HookInformation(viewMap, originalHookInformation.baseObject, poly);
            // The three-point preview polygon is reshaped at its middle vertex (index 1), which
            // follows the cursor.
            CursorReshapeObject reshapeCursor = new CursorReshapeObject(this, hookInformation, 1);
            cursor = reshapeCursor;

            return Result.GoOn;
          }
          else
          {
            // No line of the original poly has been hit
            return Result.Abort;
          }
        }
      }
      else
      {
        // Carry out the command!
        if (hitLineIndex < 0 || hitLineIndex >= originalPolygon.PointCount)
          return Result.Abort;

        CyMath.Geo3D.Poly3 newPoly = new CyMath.Geo3D.Poly3(originalPolygon);

        ViewMan2D viewMan = startViewMap.ViewMan as ViewMan2D;
        if (viewMan == null)
          return Result.Abort;

        // Converting to view coordinates and back keeps the point consistent with the view's
        // coordinate handling.
        CyMath.Vector3 vc = viewMan.WCtoViewManC(point);
        vc = viewMan.ViewManCtoWC(vc);

        IReshapeable reshapeable = originalHookInformation.baseObject as IReshapeable;
        if (reshapeable == null)
          return Result.Abort;

        CyMath.Plane reshapePlane = reshapeable.ReshapePlane;
        if (reshapePlane != null)
        {
          // In a top view of an object that allows compatible planes, only the height is taken
          // from the first point; otherwise the point is projected onto the reshape plane.
          if (reshapeable.IsModifiableBy(ReshapeModifications.CompatiblePlane) &&
              viewMan.ViewPlane.Normal.NearEqual(CyMath.Vector3.unitZ))
          {
            // Top view and complex sweep curves
            vc.z = originalPolygon.Points[0].z;
          }
          else
          {
            vc = reshapePlane.Project(vc);
          }
        }

        // The new point goes right after the start of the hit edge; for the closing edge it is
        // appended after the last point.
        if (hitLineIndex < newPoly.PointCount - 1)
          newPoly.Points.Insert(hitLineIndex + 1, vc);
        else
          newPoly.Points.Add(vc);

        // The change is recorded through the document only when the new polygon passes validation;
        // otherwise nothing is reshaped.
        if (newPoly.UserValidation(
          CyMath.Geo3D.Poly3.UserValidationFlags.ApplyGeoStyle |
          CyMath.Geo3D.Poly3.UserValidationFlags.SuppressChecksIsOpen |
          CyMath.Geo3D.Poly3.UserValidationFlags.SuppressChecksIsClosed,
          false))
        {
          BaseObjectEventDataReshaped bedrpl = new BaseObjectEventDataReshaped(originalPolygon, newPoly);
          document.ReshapeObject(originalHookInformation.baseObject, bedrpl, true);
        }
      }
      return result;
    }

    /// <summary>
    /// This defines the text to set to the status bar for the current command.
    /// </summary>
    public override void SetStatusbarText()
    {
      // The status text follows the two phases: first pick an edge, then place the new point.
      if (!fixateConstrictionLine)
      {
        Application.StatusbarText = ResourceHelper.GetString("strStatusReshapeDefineEdge");
      }
      else
      {
        Application.StatusbarText = ResourceHelper.GetString("strStatusReshapeDefinePos");
      }
    }

    #endregion  // Protected Members
  }
}
