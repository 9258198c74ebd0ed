/*
 * Standard cursor for building the intersection of two lines. In the tool's current 2D view it
 * draws a red guide along the line under the snap and a green guide along the first chosen line,
 * each stretched one view diagonal both ways from its first point. When an intersection point is
 * set and the tool has at least one entry, the parent tool's cursor is drawn at that intersection
 * rather than at the mouse. The three fields are set from outside through properties, and a null
 * value turns each part off. 3D drawing and clearing go to the parent cursor under the same
 * intersection condition.
 */
using System.Drawing;
using Brivelin.CyCore.Tools.PointConstruction;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Cursors.PointConstruction
{
    public class CursorIntersectionPoint : CursorStandard
    {
        /// <summary>
        /// Line under the snap, in view-manager 2D coordinates; null means no red guide.
        /// </summary>
        Line2 currentSnapLine2D;
        /// <summary>
        /// First line chosen for the intersection, in the same coordinates; null means no green
        /// guide.
        /// </summary>
        Line2 firstIntersectionLine2D;
        /// <summary>
        /// Point where the parent cursor is drawn; null means none is drawn.
        /// </summary>
        Vector3 currentIntersectionPoint;

        public CursorIntersectionPoint(Tools.Tool tool, CursorType cursorType) : 
            base(tool, cursorType)
        {
            cursorCrossWireAlways = true;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);

            // The intersection cursor is nested in here too, so it appears only while at least one
            // of the two lines is set and the view is the tool's current view.
            if (currentSnapLine2D != null || firstIntersectionLine2D != null)
            {
                // Unlike the constraint-line cursor, this checks the tool's current view, not its
                // start view.
                if (viewMap == tool.CurrentViewMap)
                {
                    ViewMap2D viewMap2D = viewMap as ViewMap2D;
                    if (viewMap2D == null)
                        return;

                    if (viewMap2D.ViewForm == null)
                        return;
                    
                    // The client-area diagonal in view-manager units sets the guide length, so a
                    // guide through a point inside the view crosses the whole view.
                    Rectangle vmRect = viewMap2D.ViewForm.ClientRectangle;
                    Vector2 V1 = viewMap2D.DCtoViewManC(new Point(vmRect.Left, vmRect.Top));
                    Vector2 V2 = viewMap2D.DCtoViewManC(new Point(vmRect.Right, vmRect.Bottom));
                    double diagonale = V1.GetDistanceTo(V2);

                    if (currentSnapLine2D != null)
                    {
                        //draw red line
                        Vector2 p1 = new Vector2(currentSnapLine2D.p1);
                        Vector2 p2 = new Vector2(currentSnapLine2D.p2);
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

                    if (firstIntersectionLine2D != null)
                    {
                        //draw green line
                        Vector2 p1 = new Vector2(firstIntersectionLine2D.p1);
                        Vector2 p2 = new Vector2(firstIntersectionLine2D.p2);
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

                    if (currentIntersectionPoint != null)
                    {
                        // A set intersection point alone is not enough; the tool must also have
                        // collected at least one entry.
                        if (tool is ToolIntersectionPoint toolMultiplePoints && toolMultiplePoints.Count > 0)
                        {
                            // The intersection point replaces the mouse point, so the parent
                            // cursor marks the intersection.
                            toolMultiplePoints.ParentTool.Cursor.Draw(graphics, viewMap, currentIntersectionPoint);
                        }
                    }
                }
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw3D(viewMap, point);
            if (currentIntersectionPoint != null)
            {
                ToolIntersectionPoint toolMultiplePoints = tool as ToolIntersectionPoint;
                if (toolMultiplePoints != null && toolMultiplePoints.Count > 0)
                {
                    // In 3D the parent cursor is likewise placed at the intersection point, under
                    // the same two conditions as in Draw.
                    toolMultiplePoints.ParentTool.Cursor.Draw3D(viewMap, currentIntersectionPoint);
                }
            }
        }

        public override void Clear3D(IViewMapGeo viewMap)
        {
            base.Clear3D(viewMap);
            if (currentIntersectionPoint != null)
            {
                ToolIntersectionPoint toolMultiplePoints = tool as ToolIntersectionPoint;
                if (toolMultiplePoints != null && toolMultiplePoints.Count > 0)
                {
                    // Clearing checks the same condition as Draw3D before passing it on to the
                    // parent cursor.
                    toolMultiplePoints.ParentTool.Cursor.Clear3D(viewMap);
                }
            }
        }

        public Line2 CurrentSnapLine
        {
            get => currentSnapLine2D;
            set => currentSnapLine2D = value;
        }

        public Line2 FirstIntersectionLine
        {
            get => firstIntersectionLine2D;
            set => firstIntersectionLine2D = value;
        }

        public Vector3 IntersectionPoint
        {
            get => currentIntersectionPoint;
            set => currentIntersectionPoint = value;
        }



    }
}
