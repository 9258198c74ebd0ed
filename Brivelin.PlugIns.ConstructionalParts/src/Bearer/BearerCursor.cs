/*
 * Draws the live preview of a wall-shaped box that a BearerTool is placing, from the tool's start
 * point to the current cursor point. Draw builds the plan preview as outline polygons in Lines3D,
 * and Draw3D builds the 3D preview as a mesh through CreateGeometryNode. Both shift the picked
 * line by half the wall thickness according to the tool's input mode, so that line can be the axis
 * or either long face. For the Bearer wall type, the box is lowered so its top meets the story's
 * surface at the start point. Draw3D caches the start and cursor points in _lsp and _lspto and
 * rebuilds the mesh only when one of them moves.
 */
using System;
using System.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Wall;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
    public class BearerCursor : Cursor
    {
        /// <summary>
        /// Start point that the mesh in Cursor3D was last built for.
        /// </summary>
        private Vector3 _lsp;
        /// <summary>
        /// Cursor point paired with _lsp; Draw3D reuses the mesh only when both still match.
        /// </summary>
        private Vector3 _lspto;
        /// <summary>
        /// Identity given to the preview node the first time CreateGeometryNode creates one.
        /// </summary>
        private Guid _guid;

        /// <summary>
        /// Both cache points start null, so the first Draw3D call always builds the mesh.
        /// </summary>
        public BearerCursor(Tool Tool) : base(Tool)
        {
            _lsp = null;
            _lspto = null;
            _guid = Guid.NewGuid();
        }

        /// <summary>
        /// Draws the plan outline of the box as four XOR lines around the segment widened by half
        /// the thickness on each side. p1dc and p2dc are reused so each line starts where the
        /// previous one ended: p1 on one side, p2 on that side, p2 on the other side, p1 on the
        /// other side, then back to the first point, which closes the rectangle.
        /// </summary>
        private void DrawBearerAxis(GdiXorDrawing graphics, IViewMapGeo viewMap, BearerTool tool, Vector2 p1, Vector2 p2)
        {
            Point p1dc, p2dc;

            Vector2 delta = p2.SubtractNormalized(p1);
            Vector2 deltaPerpendiculared = delta.Perpendiculared();
            Vector2 deltaRight = delta.PerpendicularedRight();

            Vector2 pa1 = p1.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
            Vector2 pa2 = p2.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
            p1dc = viewMap.WCtoDC(new Vector3(pa1));
            p2dc = viewMap.WCtoDC(new Vector3(pa2));
            graphics.DrawLine(p1dc, p2dc);

            // From here, each device point is recomputed in turn and joined to the point from the
            // step before.
            pa2 = p2.AddedToPoint((tool.WallProps.Thickness / 2), deltaRight);
            p1dc = viewMap.WCtoDC(new Vector3(pa2));

            graphics.DrawLine(p2dc, p1dc);

            pa2 = p1.AddedToPoint((tool.WallProps.Thickness / 2), deltaRight);
            p2dc = viewMap.WCtoDC(new Vector3(pa2));

            graphics.DrawLine(p1dc, p2dc);
            p1dc = viewMap.WCtoDC(new Vector3(pa1));

            graphics.DrawLine(p2dc, p1dc);
        }

        /// <summary>
        /// Fills Cursor3D with a closed six-quad box: the segment p1-p2 widened by half the
        /// thickness to each side, reaching from the story's Level up by the wall height. Only the
        /// x and y of p1 and p2 are used, so a caller's z does not move the mesh.
        /// </summary>
        private void CreateGeometryNode(BearerTool tool, Vector3 p1, Vector3 p2)
        {
            double z = ((AECModelNode)tool.Story).Level;
            double h = tool.WallProps.Height;
            IGeometryNode pGeometryNode;
            // The first call creates a node with the fixed GUID; later calls clear and refill the
            // existing node, so there is one preview node at a time.
            if (this.Cursor3D == null)
            {
                pGeometryNode = SceneManager.CreateGeometryNode();
                pGeometryNode.GUID = _guid;
            }
            else
            {
                pGeometryNode = this.Cursor3D as IGeometryNode;
                // If Cursor3D holds some other kind of scene node, the method leaves it as it is.
                if (pGeometryNode == null)
                    return;
                pGeometryNode.ClearGeometry();
            }

            // A zero-length segment has no direction to widen, so Cursor3D is cleared and nothing
            // is shown.
            if (p1.NearEqual(p2))
            {
                this.Cursor3D = null;
                return;
            }

            // Every vertex gets texture coordinates (0, 0).
            Vector2 uv = new Vector2();
            Vector2 start = new Vector2(p1);
            Vector2 end = new Vector2(p2);

            // Define Top & Bottom Wall Extremity (Right & Left)
            Vector2 delta = end.SubtractNormalized(start);
            Vector2 deltaPerpendiculared = delta.Perpendiculared();
            Vector2 deltaRight = delta.PerpendicularedRight();
            // v4 and v2 are the start corners and v1 and v3 the end corners; v4 and v1 lie along
            // Perpendiculared, v2 and v3 along PerpendicularedRight. Example: thickness 0.2, start
            // (0,0) and end (5,0) give corners 0.1 to either side of the segment at x = 0 and at x
            // = 5.
            Vector2 v4 = start.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
            Vector2 v2 = start.AddedToPoint((tool.WallProps.Thickness / 2), deltaRight);
            Vector2 v1 = end.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
            Vector2 v3 = end.AddedToPoint((tool.WallProps.Thickness / 2), deltaRight);

            //Wall Left
            pGeometryNode.AddVertex(v2.x, v2.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v2.x, v2.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v4.x, v4.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v4.x, v4.y, z, uv.x, uv.y);
            // Vertices go in groups of four, each group ended by AddFace; this group and the next
            // three are the vertical sides.
            pGeometryNode.AddFace();

            //Wall Top
            pGeometryNode.AddVertex(v3.x, v3.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v3.x, v3.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v2.x, v2.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v2.x, v2.y, z, uv.x, uv.y);
            pGeometryNode.AddFace();

            // Wall Right
            pGeometryNode.AddVertex(v1.x, v1.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v1.x, v1.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v3.x, v3.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v3.x, v3.y, z, uv.x, uv.y);
            pGeometryNode.AddFace();

            // Wall Bottom
            pGeometryNode.AddVertex(v4.x, v4.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v4.x, v4.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v1.x, v1.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v1.x, v1.y, z, uv.x, uv.y);
            pGeometryNode.AddFace();

            // Wall Start
            pGeometryNode.AddVertex(v2.x, v2.y, z, uv.x, uv.y);
            // This quad and the next are the horizontal caps: every vertex of this one is at z,
            // and every vertex of the next is at z + h.
            pGeometryNode.AddVertex(v4.x, v4.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v1.x, v1.y, z, uv.x, uv.y);
            pGeometryNode.AddVertex(v3.x, v3.y, z, uv.x, uv.y);
            pGeometryNode.AddFace();

            // Wall End
            pGeometryNode.AddVertex(v2.x, v2.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v3.x, v3.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v1.x, v1.y, z + h, uv.x, uv.y);
            pGeometryNode.AddVertex(v4.x, v4.y, z + h, uv.x, uv.y);
            pGeometryNode.AddFace();


            // A newly created node becomes the preview only here, after all its faces are in
            // place.
            this.Cursor3D = (ISceneNode)pGeometryNode;

        }

        /// <summary>
        /// Builds the plan preview as six outline polygons and hands them to the base cursor.
        /// Nothing is drawn until the tool has a start point (Count &gt; 0), or while the cursor is
        /// on the start point.
        /// </summary>
        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            var tool = this.Tool as BearerTool;

            if (tool != null && tool.Count > 0)
            {
                Vector3 p1_3 = new Vector3(tool.StartPoint);
                Vector3 p2_3 = new Vector3(point);
                Vector2 p1 = new Vector2(p1_3);
                Vector2 p2 = new Vector2(p2_3);
                // h is the half thickness used to shift the picked line; the box's vertical extent
                // is in height.
                double h = tool.WallProps.Thickness / 2;
                double z = ((AECModelNode)tool.Story).Level;
                // For the Bearer type, the box hangs below the story's surface at the start point.
                // For example, a surface at 3.0 and a wall height of 0.5 give z = 2.5, with the
                // top at 3.0.
                if (tool.WallProps.WallType == WallType.Bearer)
                    z = tool.Story.LevelAtPos(p1, StoryLevelType.Surface, false) - tool.WallProps.Height;
                double height = tool.WallProps.Height;

                // This is checked before the mode switch because Normalized needs a segment with a
                // direction.
                if (p1_3.NearEqual(p2_3)) return;
                Vector2 deltaPerp, deltaRight;
                // Left and Right move the picked line by half the thickness so it becomes one long
                // face of the box instead of its centre line. For example, thickness 0.3 moves
                // both points 0.15 along PerpendicularedRight in Left mode, or along
                // Perpendiculared in Right mode; Axis leaves them in place.
                switch (tool.Mode)
                {
                    case WallTool.InputMode.Left:
                        deltaRight = p2.Subtracted(p1).Normalized().PerpendicularedRight();
                        p1.AddToPoint(h, deltaRight);
                        p2.AddToPoint(h, deltaRight);
                        break;
                    case WallTool.InputMode.Right:
                        deltaPerp = p2.Subtracted(p1).Normalized().Perpendiculared();
                        p1.AddToPoint(h, deltaPerp);
                        p2.AddToPoint(h, deltaPerp);
                        break;
                    case WallTool.InputMode.Axis:
                        break;
                }

                p1_3.x = p1.x;
                p1_3.y = p1.y;
                p2_3.x = p2.x;
                p2_3.y = p2.y;

                // Define Top & Bottom Wall Extremity (Right & Left)
                Vector2 delta = p2.SubtractNormalized(p1);
                // The shifted points are widened again to both sides: vertex1 and vertex2 are at
                // the start, vertex3 and vertex4 at the end, and vertex1 and vertex3 lie along
                // Perpendiculared.
                Vector2 deltaPerpendiculared = delta.Perpendiculared();
                Vector2 deltaRightSide = delta.PerpendicularedRight();
                Vector2 vertex1 = p1.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
                Vector2 vertex2 = p1.AddedToPoint((tool.WallProps.Thickness / 2), deltaRightSide);
                Vector2 vertex3 = p2.AddedToPoint((tool.WallProps.Thickness / 2), deltaPerpendiculared);
                Vector2 vertex4 = p2.AddedToPoint((tool.WallProps.Thickness / 2), deltaRightSide);

                // Clearing first keeps the polygons from the previous cursor position from being
                // drawn again.
                Lines3D.Clear();

                //Wall Left
                Poly3 poly = new Poly3();
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z));
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z + height));
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z + height));
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z));
                this.Lines3DAddPoly(poly);

                //Wall Top
                poly = new Poly3();
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z));
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z + height));
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z + height));
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z));
                this.Lines3DAddPoly(poly);

                // Wall Right
                poly = new Poly3();
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z));
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z + height));
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z + height));
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z));
                this.Lines3DAddPoly(poly);

                // Wall Bottom
                poly = new Poly3();
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z));
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z + height));
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z + height));
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z));
                this.Lines3DAddPoly(poly);

                // Wall Start
                poly = new Poly3();
                // As in CreateGeometryNode, this outline and the next are the bottom and top caps,
                // at z and at z + height.
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z));
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z));
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z));
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z));
                this.Lines3DAddPoly(poly);

                // Wall End
                poly = new Poly3();
                poly.Points.Add(new Vector3(vertex2.x, vertex2.y, z + height));
                poly.Points.Add(new Vector3(vertex4.x, vertex4.y, z + height));
                poly.Points.Add(new Vector3(vertex3.x, vertex3.y, z + height));
                poly.Points.Add(new Vector3(vertex1.x, vertex1.y, z + height));
                this.Lines3DAddPoly(poly);

                // The polygons already hold world positions, and a zero vector is passed as the
                // point.
                base.Draw(graphics, viewMap, new Vector3());
            }

        }

        /// <summary>
        /// Keeps the 3D preview mesh in step with the cursor and draws it. The mesh is rebuilt only
        /// when the start point or the cursor point has moved; otherwise the existing node is drawn
        /// again at a freshly computed height.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var tool = this.Tool as BearerTool;

            if (tool != null && tool.Count > 0)
            {
                Vector2 p1 = new Vector2(tool.StartPoint);
                Vector2 p2 = new Vector2(point);
                Vector3 lsp1 = tool.StartPoint;
                Vector3 lsp2 = point;

                // Cache hit: both points are near-equal to the ones the mesh was built from, so
                // only the draw position's z is refreshed.
                if ((this.Cursor3D != null) && (_lsp != null) && (_lspto != null) && (_lsp.NearEqual(lsp1)) && (_lspto.NearEqual(lsp2)))
                {
                    Vector3 wp = this.Cursor3D.GetWorldPosition();
                    // The cursor's z is used, except for the Bearer type, which uses the surface
                    // level at the start minus the wall height, matching the plan preview.
                    wp.z = point.z;
                    if (tool.WallProps.WallType == WallType.Bearer)
                        wp.z = tool.Story.LevelAtPos(p1, StoryLevelType.Surface, false) - tool.WallProps.Height;
                    base.Draw3D(viewMap, wp);
                    return;
                }

                Vector2 deltaPerp, deltaRight;
                // When start and cursor coincide in plan, Axis is forced because the Left and
                // Right branches would normalize a zero vector. CreateGeometryNode then clears
                // Cursor3D, and nothing is drawn.
                switch (p1.NearEqual(p2) ? WallTool.InputMode.Axis : tool.Mode)
                {
                    case WallTool.InputMode.Axis:
                        // The cursor's z is passed, but CreateGeometryNode uses only x and y.
                        CreateGeometryNode(tool, new Vector3(p1.x, p1.y, point.z), new Vector3(p2.x, p2.y, point.z));

                        break;
                    case WallTool.InputMode.Left:
                        // This is the same shift as in Draw: Left moves the line along
                        // PerpendicularedRight, and Right along Perpendiculared, each by half the
                        // thickness.
                        deltaRight = p2.Subtracted(p1).Normalized().PerpendicularedRight();
                        p1.AddToPoint((tool.WallProps.Thickness / 2), deltaRight);
                        p2.AddToPoint((tool.WallProps.Thickness / 2), deltaRight);

                        CreateGeometryNode(tool, new Vector3(p1.x, p1.y, point.z), new Vector3(p2.x, p2.y, point.z));

                        break;
                    case WallTool.InputMode.Right:
                        deltaPerp = p2.Subtracted(p1).Normalized().Perpendiculared();
                        p1.AddToPoint((tool.WallProps.Thickness / 2), deltaPerp);
                        p2.AddToPoint((tool.WallProps.Thickness / 2), deltaPerp);

                        CreateGeometryNode(tool, new Vector3(p1.x, p1.y, point.z), new Vector3(p2.x, p2.y, point.z));
                        break;
                }
                // The cache is updated only when a mesh exists, so after an empty preview the next
                // call rebuilds instead of reusing a cleared node.
                if (this.Cursor3D != null)
                {
                    // The unshifted points are stored, because those are what the check at the top
                    // of the method compares against.
                    _lsp = tool.StartPoint;
                    _lspto = point;

                        Vector3 wp = this.Cursor3D.GetWorldPosition();
                        wp.z = point.z;
                        // In Left and Right modes p1 has already been offset, so the surface level
                        // is sampled at the picked start, as in the plan view.
                        if (tool.WallProps.WallType == WallType.Bearer)
                            wp.z = tool.Story.LevelAtPos(new Vector2(tool.StartPoint), StoryLevelType.Surface, false) - tool.WallProps.Height;
                        base.Draw3D(viewMap, wp);

                }

            }
        }
    }
}
