/*
 * Draws the rubber-band preview while a hooked object is reshaped. The preview can be a dragged
 * line end, a stretched rectangle, a moved polygon vertex with its neighbour edges, or a whole
 * line or polygon shifted parallel along a move line. The hook information supplies the geometry,
 * and the constructor used picks the mode: a non-negative hook index drags one hook, while the
 * move-line constructor stores hookIndex -1. Draw lets the base cursor draw first, then draws the
 * preview in black on the Graphics, and ends with a black 20-pixel cross unless it returned early.
 */
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorReshapeObject : Cursor
    {
        /// <summary>
        /// Required; both constructors throw when it is null.
        /// </summary>
        private readonly ViewMap2D.HookInformation hookInformation;
        /// <summary>
        /// Non-negative in hook mode; -1 marks move-line mode, where moveLine is used instead.
        /// </summary>
        private readonly int hookIndex;
        /// <summary>
        /// Set only by the second constructor and may be null there. In that case the move-line
        /// previews return without drawing.
        /// </summary>
        private readonly Line3 moveLine;

        public CursorReshapeObject(Tool tool, ViewMap2D.HookInformation hookInformation, int hookIndex)
            : base(tool)
        {
            if (hookInformation == null)
                throw new BaseArgumentNullException("hookInformation");
            if (hookIndex < 0)
                throw new BaseIndexOutOfRangeException("hookIndex");
            this.hookInformation = hookInformation;
            this.hookIndex = hookIndex;
        }
        public CursorReshapeObject(Tool tool, ViewMap2D.HookInformation hookInformation, Line3 moveLine)
            : base(tool)
        {
            if (hookInformation == null)
                throw new BaseArgumentNullException("hookInformation");
            this.hookInformation = hookInformation;
            this.hookIndex = -1;
            this.moveLine = moveLine;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);

            Point ptDC = viewMap.WCtoDC(point);

            if (hookInformation == null)
            {
                return;
            }
            IGeo3D hookObject = hookInformation.geometry;

            if (hookObject as Line3 != null)
            {
                Line3 l = hookObject as Line3;
                if (hookIndex < 0)
                {
                    if (moveLine == null)
                    {
                        return;
                    }
                    // When the move line collapses or the cursor sits on one of its ends, the
                    // three points cannot span a plane. The method then returns before drawing
                    // anything, including the cross.
                    if (moveLine.p1.NearEqual(moveLine.p2) ||
                        moveLine.p1.NearEqual(point) ||
                        moveLine.p2.NearEqual(point))
                    {
                        return;
                    }

                    // The plane holds the move line and the cursor. The preview is the move line
                    // shifted within that plane, with the negated cursor distance passed to
                    // CreateParallel.
                    Plane p = new Plane(moveLine.p1, moveLine.p2, point);
                    double dist = moveLine.GetDistanceTo(point, p);
                    Line3 l3 = moveLine.CreateParallel(-dist, p);
                    Point ptMoveLine1 = viewMap.WCtoDC(l3.p1);
                    Point ptMoveLine2 = viewMap.WCtoDC(l3.p2);
                    graphics.DrawLine(Pens.Black, ptMoveLine1, ptMoveLine2);
                }
                else
                {
                    // Hook index 0 drags p1, so p2 stays fixed; any other index drags p2 and keeps
                    // p1.
                    Vector3 pointBack = hookIndex == 0 ? l.p2 : l.p1;
                    Point ptBack = viewMap.WCtoDC(pointBack);
                    // While Shift is held, the preview ends at the point PerpendicularPoint gives
                    // for the cursor on the original line. Otherwise it ends at the cursor itself.
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                    {
                        Vector3 perpendicularPoint = l.PerpendicularPoint(point);
                        Point ptPerpendicularPoint = viewMap.WCtoDC(perpendicularPoint);
                        graphics.DrawLine(Pens.Black, ptBack, ptPerpendicularPoint);
                    }
                    else
                    {
                        graphics.DrawLine(Pens.Black, ptBack, ptDC);
                    }
                }
            }
            else if (hookObject as Rect3 != null)
            {
                Rect3 rect3 = hookObject as Rect3;

                ToolReshapeObject tReshape = tool as ToolReshapeObject;
                // The aspect ratio is kept only when the tool is a ToolReshapeObject with
                // KeepAspectRatio set.
                bool keepAspectRatio = tReshape != null ? tReshape.KeepAspectRatio : false;

                // StretchAtHook is called on a new Rect3 built from the hooked one, not on the
                // hooked object itself.
                Rect3 newRect3 = new Rect3(rect3);
                newRect3.StretchAtHook(hookIndex, point, keepAspectRatio);

                Point rectPtLT = viewMap.WCtoDC(newRect3.leftTop);
                Point rectPtLB = viewMap.WCtoDC(newRect3.leftBottom);
                Point rectPtRB = viewMap.WCtoDC(newRect3.RightBottom);
                Point rectPtRT = viewMap.WCtoDC(newRect3.rightTop);
                graphics.DrawLine(Pens.Black, rectPtLT, rectPtLB);
                graphics.DrawLine(Pens.Black, rectPtLB, rectPtRB);
                graphics.DrawLine(Pens.Black, rectPtRB, rectPtRT);
                graphics.DrawLine(Pens.Black, rectPtRT, rectPtLT);
            }
            else if (hookObject as Poly3 != null)
            {
                Poly3 poly3 = hookObject as Poly3;
                if (hookIndex >= 0 && hookIndex < poly3.PointCount)
                {
                    Vector3 prev = null;
                    Vector3 next = null;
                    // An inner vertex has both neighbours, while the first and last vertices get
                    // the wrap-around neighbour only when the polygon is closed. For example, in a
                    // closed 5-point polygon hook 0 joins points 4 and 1 and hook 4 joins points 3
                    // and 0; in an open one hook 0 joins only point 1.
                    if (hookIndex == 0)
                    {
                        next = poly3.Points[hookIndex + 1];
                        if (poly3.Closed)
                        {
                            prev = poly3.Points[poly3.PointCount - 1];
                        }
                    }
                    else if (hookIndex == poly3.PointCount - 1)
                    {
                        prev = poly3.Points[hookIndex - 1];
                        if (poly3.Closed)
                        {
                            next = poly3.Points[0];
                        }
                    }
                    else
                    {
                        prev = poly3.Points[hookIndex - 1];
                        next = poly3.Points[hookIndex + 1];
                    }
                    // Each neighbour that exists is joined to the cursor, showing the edges that
                    // move with the vertex.
                    if (prev != null)
                    {
                        Point pptDC = viewMap.WCtoDC(prev);
                        graphics.DrawLine(Pens.Black, pptDC, ptDC);
                    }
                    if (next != null)
                    {
                        Point npDC = viewMap.WCtoDC(next);
                        graphics.DrawLine(Pens.Black, npDC, ptDC);
                    }
                }
                else
                {
                    // An out-of-range hook index, including -1 from the move-line constructor,
                    // leads to the parallel-offset preview of the whole polygon.
                    if (moveLine == null)
                    {
                        return;
                    }
                    if (moveLine.p1.NearEqual(moveLine.p2) ||
                       moveLine.p1.NearEqual(point) ||
                       moveLine.p2.NearEqual(point))
                    {
                        return;
                    }

                    // The offset distance is measured in the polygon's plane. In a top view with
                    // the normal near -Z its sign is flipped, so a distance of 2 becomes -2 and
                    // MoveEdgesParallel receives 2 instead of -2.
                    Plane p = poly3.GetPolygonPlane();
                    double dist = moveLine.GetDistanceTo(point, p);
                    if (viewMap.ViewMan as ViewManTopView != null &&
                        p.Normal.NearEqual(Vector3.negativeUnitZ))
                    {
                        dist *= -1;
                    }
                    // Edges are moved on a new Poly3 built from the hooked one, and each point is
                    // projected with WCtoDC. Closed polygons use DrawPolygon so the closing edge
                    // appears; open ones use DrawLines.
                    Poly3 parallelOffsetPoly3 = new Poly3(poly3);
                    parallelOffsetPoly3.MoveEdgesParallel(-dist, p);
                    PointF[] pf3 = new PointF[parallelOffsetPoly3.PointCount];
                    for (int i = 0; i < parallelOffsetPoly3.PointCount; i++)
                    {
                        pf3[i] = viewMap.WCtoDC(parallelOffsetPoly3.Points[i]);
                    }
                    if (parallelOffsetPoly3.Closed)
                    {
                        graphics.DrawPolygon(Pens.Black, pf3);
                    }
                    else
                    {
                        graphics.DrawLines(Pens.Black, pf3);
                    }
                }
            }

            // The cross is drawn last so it lies on top of the preview, with arms reaching 10
            // pixels on each side of ptDC.
            Point a, b;
            a = new Point(ptDC.X, ptDC.Y - 10);
            b = new Point(ptDC.X, ptDC.Y + 10);
            graphics.DrawLine(Pens.Black, a, b);
            a.X = ptDC.X - 10;
            a.Y = ptDC.Y;
            b.X = ptDC.X + 10;
            b.Y = ptDC.Y;
            graphics.DrawLine(Pens.Black, a, b);
        }
    }
}
