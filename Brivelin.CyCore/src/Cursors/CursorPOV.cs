/*
 * Draws a point-of-view cursor. Once the POV tool has a start point, it shows a 60-degree wedge
 * opening from that point toward the cursor, bounded by two edge lines and an arc. Draw builds the
 * wedge as overlay lines in 2D views and falls back to the standard cursor before the first point.
 * Draw3D draws the same wedge flattened to the start point's height. The constructor creates the
 * group node used for 3D drawing.
 */
using System;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorPOV : CursorStandard
    {
        public CursorPOV(Tool tool, CursorType cursorType)
            : base(tool, cursorType)
        {
            cursorCrossWireAlways = true;

            visuObject = SceneManager.CreateGroupNode();
            visuObject.LockDispose = true;
        }
        
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            ToolPOV tool = Tool as ToolPOV;
            // Without a ToolPOV holding at least one point there is no wedge, so the plain
            // standard cursor is drawn at the cursor point.
            if (tool == null || tool.Count < 1)
            {
                base.Draw(graphics, viewMap, point);
                return;
            }

            ViewMap2D vm2d = viewMap as ViewMap2D;
            if (vm2d == null)
            {
                return;
            }
            Lines3DClear();
            // The wedge radius is the start-to-cursor distance, and its edges are the
            // start-to-cursor vector rotated ±30° about Z. For example, start (0,0,0) and cursor
            // (10,0,0) give r = 10, b ≈ (8.66, 5, 0) and c ≈ (8.66, -5, 0).
            double r = point.GetDistanceTo(tool.StartPoint);
            Vector3 dir = point - tool.StartPoint;
            Vector3 a = tool.StartPoint;
            Vector3 b = a + dir.RotatedZ(Brivelin.CyMath.Util.DegreesToRadians(30));
            Vector3 c = a + dir.RotatedZ(Brivelin.CyMath.Util.DegreesToRadians(-30));
            // The arc runs from c to b around the start point with normal +Z, closing the wedge
            // between the two edge lines.
            Arc3 arc = new Arc3(a, r, r, c, b, Vector3.unitZ);
            Poly3 arcLines = arc.Discretize(false);
            Lines3DAddPoly(arcLines);
            Lines3DAddLine(new Line3(a, b));
            Lines3DAddLine(new Line3(a, c));
            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D vm3d = viewMap as ViewMap3D;
            if (vm3d == null)
            {
                return;
            }
            ToolPOV tool = Tool as ToolPOV;
            if (tool == null)
            {
                return;
            }
            if (visuObject == null)
            {
                return;
            }

            visuObject.Lines3D.Clear();
            DrawCrosswire3D(point, null);
            // Before the first point only the crosswire is added.
            if (tool.Count >= 1)
            {
                double r = point.GetDistanceTo(tool.StartPoint);
                Vector3 dir = point - tool.StartPoint;
                Vector3 a = tool.StartPoint;
                Vector3 b = a + dir.RotatedZ(Brivelin.CyMath.Util.DegreesToRadians(30));
                Vector3 c = a + dir.RotatedZ(Brivelin.CyMath.Util.DegreesToRadians(-30));
                Arc3 arc = new Arc3(a, r, r, c, b, Vector3.unitZ);
                Poly3 arcLines = arc.Discretize(false);
                // Every arc point and the edge ends b and c are set to the start point's z, so the
                // 3D wedge lies flat at the start height even when the cursor is higher or lower.
                // The first point is set before the loop because the loop starts at 1 and draws
                // each segment from i-1 to i.
                arcLines.Points[0].z = a.z;
                for (int i = 1; i < arcLines.PointCount; i++)
                {
                    arcLines.Points[i].z = a.z;
                    DrawLine3D(arcLines.Points[i - 1], arcLines.Points[i], (Color4)null);
                }
                b.z = a.z;
                c.z = a.z;
                DrawLine3D(a, b, (Color4)null);
                DrawLine3D(a, c, (Color4)null);
            }
            vm3d.AddVisuObject(visuObject);
        }
    }
}
