/*
 * Provides the rectangle drawing tool built on ToolNPoints and a two-point variant that drags a
 * rectangle in a view. ToolRectangle stores the chosen RectType and, in SetStatusbarText, shows a
 * hint with the live start point, width and height for the number of points placed so far.
 * ToolRectangleFromView fixes the mode to two points, accepts points off the working plane and
 * uses a zoom-rectangle cursor. It redraws that cursor only during left-button drags.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
   /// <summary>
   /// Creation of a rectangle with two or three points.
   /// </summary>
   public class ToolRectangle : ToolNPoints
   {
      #region enum RectType

      /// <summary>
      /// Most names are aliases whose value equals TwoPoints or ThreePoints, so the enum has two
      /// distinct values. A comparison with TwoPoints therefore also matches Rectangle, Corner,
      /// Building and the other aliases.
      /// </summary>
      public enum RectType
      {
         TwoPoints,
         ThreePoints,
         Rectangle = TwoPoints, Normal = TwoPoints, Triangles = ThreePoints, Fixed = ThreePoints, Weak = ThreePoints,
         Corner = TwoPoints, HorizontalRect = TwoPoints,
         // The plan sheet's name of the axis-parallel rectangle by two corners.
         RECT_PARALLEL = TwoPoints,
         // Name of the surface tools.
        Undefined = TwoPoints,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        Building = TwoPoints, Surface = TwoPoints, Rect = TwoPoints,
        // Name of the casement tool, which draws one rectangle after another.
        Repetitions = TwoPoints,
        // Name of the roof construction's rectangle tool.
        TwoPointMode = TwoPoints
      }

      #endregion

      #region Fields

      private readonly RectType rectType;

      #endregion

      #region Construction

      public ToolRectangle (Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
         ExclusiveMode exclusiveMode, int nPoints, RectType rectType) 
         : base (doc, foil, undoText, cursor, exclusiveMode, nPoints)
      {
         this.rectType = rectType;
      }

      #endregion

      #region Properties and events
      public virtual RectType Type
      {
         get { return rectType; }
      }
      #endregion

      #region Overrides and implementation
      public override void SetStatusbarText()
      {
         if (Count == 0)
         {
            Application.StatusbarText = ResourceHelper.GetString ("strStatusToolRect") + ": " + 
               ResourceHelper.GetString ("strStatusHintRectPoint1") + ".";
            return;
         }

         if (Count == 1)
         {
            // With one point placed, TwoPoints takes width and height from the x and y
            // differences; for example, a start of (1, 2) and a cursor at (4, 0) give width 3 and
            // height 2. ThreePoints shows the first point's distance to the cursor as height and
            // leaves width at 0.
            double width = 0, height = 0;
            
            if (this.rectType == RectType.TwoPoints)
            {
               width = Util.Abs (CurrentPoint.x - StartPoint.x);
               height = Util.Abs (CurrentPoint.y - StartPoint.y);
            }
            else if (this.rectType == RectType.ThreePoints)
               height = Points [0].GetDistanceTo (currentPoint);

            // Each number is rounded to three places and formatted as {n,6:F3}, which means
            // right-aligned in six characters with three decimals.
            Application.StatusbarText = string.Format ("{0}: {1}. ({2}  x: {3,6:F3}, y: {4,6:F3}, z: {5,6:F3};  {6}: {7,6:F3};  {8}: {9,6:F3})",
               ResourceHelper.GetString ("strStatusToolRect"), 
               ResourceHelper.GetString ("strStatusHintRectPoint2"), 
               ResourceHelper.GetString ("strStatusToolStartPoint"), Util.Round (StartPoint.x, 3), 
               Util.Round (StartPoint.y, 3), Util.Round (StartPoint.z, 3), 
               ResourceHelper.GetString ("strStatusToolWidth"), Util.Round (width, 3), 
               ResourceHelper.GetString ("strStatusToolHeight"), Util.Round (height, 3));
         }
         else
         {
            // From two points on, the first edge from Points[0] to Points[1] is the height, and
            // the distance from Points[1] to the cursor is the width.
            double width = Points [1].GetDistanceTo (currentPoint);
            double height = Points [0].GetDistanceTo (Points [1]);

            Application.StatusbarText = string.Format ("{0}: {1}. ({2}  x: {3,6:F3}, y: {4,6:F3}, z: {5,6:F3};  {6}: {7,6:F3};  {8}: {9,6:F3})",
               ResourceHelper.GetString ("strStatusToolRect"), 
               ResourceHelper.GetString ("strStatusHintRectPoint3"), 
               ResourceHelper.GetString ("strStatusToolStartPoint"), Util.Round (StartPoint.x, 3), 
               Util.Round (StartPoint.y, 3), Util.Round (StartPoint.z, 3), 
               ResourceHelper.GetString ("strStatusToolWidth"), Util.Round (width, 3), 
               ResourceHelper.GetString ("strStatusToolHeight"), Util.Round (height, 3));
         }
      }

      protected void CreateDefaultCursor (bool show3D)
      {
         cursor = new CursorRectangle (this, show3D);
      }
      #endregion
   }

   /// <summary>
   /// Creation of a rectangle by drawing in view. Only two points are applied to create 
   /// the rectangle.
   /// </summary>
   public class ToolRectangleFromView : ToolRectangle
   {
      #region Constants

      /// <summary>
      /// Drag length in world units below which the cursor is cleared instead of redrawn.
      /// </summary>
      private const double coordTollerance = 0.02;

      #endregion

      #region Construction

      /// <summary>
      /// The tool always runs in two-point mode with no undo text and is nestable.
      /// </summary>
      public ToolRectangleFromView (Document doc, BFoil foil) 
         : base (doc, foil, null, null, ExclusiveMode.Nestable, 2, RectType.TwoPoints)
      {
         // Points are not restricted to the working plane, and the CursorRectZoom cursor replaces
         // the default rectangle cursor.
         restrictToWorkingPlane = false;
         cursor = new CursorRectZoom (this);
      }
      #endregion

      #region Overrides and implementation
      public override void SetStatusbarText()
      {
            Application.StatusbarText = ResourceHelper.GetString ("strStatusToolRect") + ": " + 
               ResourceHelper.GetString ("strStatusHintRectOneClick") + ".";
      }

      public override Result OnMouseMove (object sender, MouseEventArgs e, IViewMapGeo viewMap)
      {
         // Moving without the left button only clears the cursor, so the rectangle is drawn only
         // while dragging.
         if (e.Button != MouseButtons.Left)
         {
             UpdateAllViews (ViewUpdateReason.ClearCursor);
             return Result.GoOn;
         }

         currentPixPoint.X = e.X;
         currentPixPoint.Y = e.Y;
         // The previous world point is kept so the cursor is replaced only when the point has
         // changed.
         this.lastCurrentPoint = currentPoint;
         currentPoint = viewMap.DCtoWC (currentPixPoint);

         Application.SetCurrentCoordinates (currentPoint);

         SetStatusbarText();

         // No StartPoint yet
         if (Count == 0)
            return Result.GoOn;

         // If StartPoint and endPoint are identical only clear the cursor and return.
         // Otherwise unseen cursor lines would stay in the background!
         if (StartPoint.GetDistanceTo (currentPoint) < coordTollerance)
         {
            UpdateAllViews (ViewUpdateReason.ClearCursor);
            return Result.GoOn;
         }

         if (currentPoint != lastCurrentPoint)
            UpdateAllViews (ViewUpdateReason.ReplaceCursor);
         
         return Result.GoOn;
      }

      public override Result OnMouseDown (object sender, MouseEventArgs e, IViewMapGeo viewMap)
      {
         // The view where the left button went down is stored before the base handler runs.
         if (e.Button == MouseButtons.Left)
            startViewMap = viewMap;

         return base.OnMouseDown (sender, e, viewMap);
      }
      #endregion
   }
}
