/*
 * Draws the zoom rectangle while it is dragged. In 2D views it delegates to the rectangle cursor;
 * in 3D views it draws a screen-aligned frame built from view rays. Both methods draw only in the
 * view map where the rectangle was started, and Draw3D also needs at least one tool point. The
 * constructor turns DrawCursor3D on after the base constructor has cleared the draw flags. Draw3D
 * creates the group node on first use when none exists.
 */
using System;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    public class CursorRectZoom : CursorRectangle
    {
        public CursorRectZoom(Tool tool)
            : base(tool)
        {
            drawFlags = CursorDrawingFlags.DrawCursor3D;
        }
        
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (viewMap as ViewMap2D != null)
            {
                ToolRectangle tp = Tool as ToolRectangle;
                if (tp != null && tp.StartViewMap == viewMap)
                {
                    base.Draw(graphics, viewMap, point);
                }
            }
        }
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D vm3d = viewMap as ViewMap3D;
            if (vm3d == null)
            {
                return;
            }
            ToolRectangle tp = Tool as ToolRectangle;
            if (tp == null || tp.Count <= 0 || tp.StartViewMap != viewMap)
            {
                return;
            }
            if (visuObject == null)
            {
                visuObject = SceneManager.CreateGroupNode();
                visuObject.LockDispose = true;
            }

            // The two screen corners from WCtoDC are completed to four by swapping coordinates: r2
            // takes r0's X and r1's Y, and r3 takes r1's X and r0's Y.
            Point r0 = viewMap.WCtoDC(tp.Points[0]);
            Point r1 = viewMap.WCtoDC(point);

            Point r2 = new Point(r0.X, r1.Y);
            Point r3 = new Point(r1.X, r0.Y);

            Ray ray0 = viewMap.GetViewRay(r0);
            Ray ray1 = viewMap.GetViewRay(r1);
            Ray ray2 = viewMap.GetViewRay(r2);
            Ray ray3 = viewMap.GetViewRay(r3);

            // All four corners are placed at one shared distance d along their view rays. d is the
            // mean of the distances from the r2 and r3 ray origins to the two world corners; for
            // example, distances 10, 12, 11 and 13 give d = 11.5.
            double d = (ray2.origin.GetDistanceTo(tp.Points[0]) + ray2.origin.GetDistanceTo(point) 
                + ray3.origin.GetDistanceTo(tp.Points[0]) + ray3.origin.GetDistanceTo(point)) / 4.0;
            Vector3 a = ray0.origin + ray0.direction * d;
            Vector3 c = ray1.origin + ray1.direction * d;
            Vector3 b = ray2.origin + ray2.direction * d;
            Vector3 d2 = ray3.origin + ray3.direction * d;

            visuObject.Lines3D.Clear();
            // a–b and c–d2 are the sides at constant screen X, and a–d2 and c–b are the sides at
            // constant screen Y.
            DrawLine3D(a, b, null, false, true, false, 1);
            DrawLine3D(a, d2, null, false, true, false, 1);
            DrawLine3D(c, b, null, false, true, false, 1);
            DrawLine3D(c, d2, null, false, true, false, 1);

            vm3d.AddVisuObject(visuObject);
        }
    }
}
