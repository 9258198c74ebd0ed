/*
 * Cursor for SplitWallTool that marks where the current wall would be split. In both the 2D and
 * the 3D view, the pointer is first projected onto the wall's center line, and the mark runs
 * across the wall at that point, CursorLineLength to each side. In 2D it is a single line drawn in
 * device coordinates; in 3D it is a wall-high double-sided panel that is built again on each draw.
 */
using System;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class SplitWallCursor : CursorChooseObject
    {
        /// <summary>
        /// Created once per cursor and given to the geometry node the first time it is created;
        /// later calls reuse that node.
        /// </summary>
        readonly Guid _poleGuid;

        public SplitWallCursor(Tool Tool) :
            base(Tool)
        {
            _poleGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Builds the 3D mark in world coordinates. It starts at pos.z and is as tall as the wall's
        /// Props.Height.
        /// </summary>
        private void BuildSplitLineCursor(SplitWallTool splTool, Vector3 pos)
        {
            var z = pos.z;
            var h = splTool.CurrentWall.Props.Height;

            IGeometryNode geom;
            if (Cursor3D == null)
            {
                geom = SceneManager.CreateGeometryNode();
                geom.GUID = _poleGuid;
            }
            else
            {
                geom = Cursor3D as IGeometryNode;
                // A Cursor3D that is not a geometry node is left as it is, and nothing is built.
                if (geom == null)
                {
                    return;
                }

                geom.ClearGeometry();
            }

            var org = new Vector2(pos);
            var dir = new Vector2(splTool.CurrentWall.Direction).Perpendiculared();
            var dir2 = new Vector2(splTool.CurrentWall.Direction).PerpendicularedRight();

            // v1 and v2 lie CursorLineLength on opposite sides of the projected point, so the
            // panel is twice that length wide.
            var v1 = org.AddedToPoint(splTool.CursorLineLength, dir);
            var v2 = org.AddedToPoint(splTool.CursorLineLength, dir2);

            Vector2 texPos = new Vector2();

            geom.AddVertex(v1.x, v1.y, z, texPos.x, texPos.y);
            geom.AddVertex(v2.x, v2.y, z, texPos.x, texPos.y);
            geom.AddVertex(v2.x, v2.y, z + h, texPos.x, texPos.y);
            geom.AddVertex(v1.x, v1.y, z + h, texPos.x, texPos.y);
            geom.AddFace();

            // The second face repeats the same four corners in reverse order, so the panel has a
            // face pointing each way.
            geom.AddVertex(v2.x, v2.y, z, texPos.x, texPos.y);
            geom.AddVertex(v1.x, v1.y, z, texPos.x, texPos.y);
            geom.AddVertex(v1.x, v1.y, z + h, texPos.x, texPos.y);
            geom.AddVertex(v2.x, v2.y, z + h, texPos.x, texPos.y);
            geom.AddFace();

            Cursor3D = geom;
        }

        public override void Draw(Graphics graphics, Brivelin.CyCore.IViewMapGeo viewMap, Vector3 point)
        {
            // The base draws with a zero point and not the pointer position.
            base.Draw(graphics, viewMap, new Vector3());
 
            SplitWallTool splitTool = Tool as SplitWallTool;
             
            if (splitTool != null && splitTool.CurrentWall != null)
            {  

                var viewMap2D = viewMap as ViewMap2D;
                if (viewMap2D == null)
                {
                    return;
                }

                var viewMan = viewMap2D.ViewMan2D;
                if (viewMan == null)
                {
                    return;
                }

                // The pointer is projected onto the center line, and the mark is measured out from
                // that point in view manager coordinates before being mapped back to world and
                // then device coordinates.
                var p12 = splitTool.CurrentWall.CenterLine.PerpendicularPoint(point);
                var p1 = new Vector2(viewMan.WCtoViewManC(p12));
                var dir = new Vector2(splitTool.CurrentWall.Direction).Perpendiculared();
                var v1 = p1.AddedToPoint(splitTool.CursorLineLength, dir);
                var p2 = p1.AddedToPoint(splitTool.CursorLineLength, dir.Inverted());
                var v4 = viewMan.ViewManCtoWC(new Vector3(v1));
                var v5 = viewMan.ViewManCtoWC(new Vector3(p2));
                var p3 = viewMap.WCtoDC(v4);
                Point p4 = viewMap.WCtoDC(v5);
                using (Cursor.GdiXorDrawing gdiXorDrawing = new Cursor.GdiXorDrawing(graphics))
                {
                    gdiXorDrawing.DrawLine(p3, p4);
                }
            }
        }

        /// <summary>
        /// draw splitting lines around split point
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            SplitWallTool splitTool = Tool as SplitWallTool;

            if (splitTool != null && splitTool.CurrentWall != null)
            {
                // Pos3D is set to the projected point only after the geometry has been rebuilt
                // around it.
                var p = splitTool.CurrentWall.CenterLine.PerpendicularPoint(point);
                BuildSplitLineCursor(splitTool, p);

                if (Cursor3D != null)
                {
                    Pos3D.CopyValuesFrom(p);

                    base.Draw3D(viewMap, point);
                }
            }
        }
    }
}
