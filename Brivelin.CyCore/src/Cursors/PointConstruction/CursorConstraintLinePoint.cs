/*
 * Extends the standard cursor for picking a point on a constraint line. After the base drawing, 2D
 * views can show two guide lines: a red one along the snap line set through CurrentSnapLine, and a
 * green one along the tool's ConstraintLine. Each appears only in the tool's start view and
 * reaches one view diagonal each way from its first point. Once a constraint line exists, 2D
 * drawing, 3D drawing and 3D clearing are also passed on to the parent tool's cursor.
 */
using System.Drawing;
using Brivelin.CyCore.Tools.PointConstruction;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Cursors.PointConstruction
{
    public class CursorConstraintLinePoint : CursorStandard
    {
        /// <summary>
        /// Snap line in view-manager 2D coordinates, set from outside; null means no red guide.
        /// </summary>
        Line2 currentSnapLine2D;

        public CursorConstraintLinePoint(Tools.Tool tool, CursorType cursorType) : 
            base(tool, cursorType)
        {
            cursorCrossWireAlways = true;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);

            ToolConstraintLinePoint toolMultiplePoints = tool as ToolConstraintLinePoint;
            if (toolMultiplePoints == null)
            {
                return;
            }

            // Nothing beyond the base cursor is drawn unless one of the two lines exists, and only
            // in 2D views with a view form.
            if (currentSnapLine2D != null || toolMultiplePoints.ConstraintLine != null)
            {
                if (viewMap is ViewMap2D viewMap2D)
                {
                    if (viewMap2D.ViewForm == null)
                        return;

                    // The guide length is the diagonal of the view's client area in view-manager
                    // units. If the area maps to 30 by 40 units, each guide runs 50 units both
                    // ways from p1, which crosses the whole view when p1 lies inside it.
                    Rectangle vmRect = viewMap2D.ViewForm.ClientRectangle;
                    Vector2 V1 = viewMap2D.DCtoViewManC(new Point(vmRect.Left, vmRect.Top));
                    Vector2 V2 = viewMap2D.DCtoViewManC(new Point(vmRect.Right, vmRect.Bottom));
                    double diagonale = V1.GetDistanceTo(V2);

                    if (currentSnapLine2D != null && viewMap == toolMultiplePoints.StartViewMap)
                    {
                        //draw red line
                        Vector2 p1 = new Vector2(currentSnapLine2D.p1);
                        Vector2 p2 = new Vector2(currentSnapLine2D.p2);
                        // Direction from p1 towards p2; the guide is stretched along it and along
                        // its inverse.
                        Vector2 dir = p2.SubtractNormalized(p1);
                        Vector2 left = p1.AddedToPoint(diagonale, dir);
                        Vector2 right = p1.AddedToPoint(diagonale, dir.Inverted());
                        Point currentSnapLine2DLeftPix = viewMap2D.ViewManCtoDC(left);
                        Point currentSnapLine2DRightPix = viewMap2D.ViewManCtoDC(right);
                        using (GdiXorDrawing gfxXOR = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
                        {
                            gfxXOR.DrawLine(currentSnapLine2DLeftPix, currentSnapLine2DRightPix);
                        }
                    }

                    if (toolMultiplePoints.ConstraintLine != null)
                    {
                        if (viewMap == toolMultiplePoints.StartViewMap)
                        {
                            //draw green line
                            Vector2 p1 = viewMap2D.VD(toolMultiplePoints.ConstraintLine.p1);
                            Vector2 p2 = viewMap2D.VD(toolMultiplePoints.ConstraintLine.p2);
                            Vector2 dir = p2.SubtractNormalized(p1);
                            Vector2 left = p1.AddedToPoint(diagonale, dir);
                            Vector2 right = p1.AddedToPoint(diagonale, dir.Inverted());
                            Point p10 = viewMap2D.ViewManCtoDC(left);
                            Point p20 = viewMap2D.ViewManCtoDC(right);
                            using (GdiXorDrawing gfxXOR = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(0, 255, 0)))
                            {
                                gfxXOR.DrawLine(p10, p20);
                            }
                        }
                        // The parent cursor is drawn in every 2D view with a view form once a
                        // constraint line exists, not only in the start view.
                        toolMultiplePoints.ParentTool.Cursor.Draw(graphics, viewMap, point);
                    }
                }

            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw3D(viewMap, point);
            ToolConstraintLinePoint toolMultiplePoints = tool as ToolConstraintLinePoint;
            if (toolMultiplePoints != null && toolMultiplePoints.ConstraintLine != null)
            {
                // 3D drawing goes to the parent cursor under the same condition as in Draw, a set
                // constraint line.
                toolMultiplePoints.ParentTool.Cursor.Draw3D(viewMap, point);
            }
        }

        public override void Clear3D(IViewMapGeo viewMap)
        {
            base.Clear3D(viewMap);
            ToolConstraintLinePoint toolMultiplePoints = tool as ToolConstraintLinePoint;
            if (toolMultiplePoints != null && toolMultiplePoints.ConstraintLine != null)
            {
                // Clearing uses the same condition as Draw3D, so the parent's 3D cursor is cleared
                // while the constraint line is still set.
                toolMultiplePoints.ParentTool.Cursor.Clear3D(viewMap);
            }
        }

        public Line2 CurrentSnapLine
        {
            get => currentSnapLine2D;
            set => currentSnapLine2D = value;
        }
    }
}
