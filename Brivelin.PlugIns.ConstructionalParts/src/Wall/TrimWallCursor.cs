/*
 * Draws the trim-wall tool's cursor in two ways. In 2D it draws the lines that the choose-object
 * tool stored for the current view. In 3D it draws a green line of width 2 from the tool's wall
 * start point to its end point, which the wall to trim turns into scene geometry. The 3D node is
 * created once with a GUID fixed per cursor, then cleared and refilled on each draw.
 */
using System;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;



namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// TrimWallCursor
    /// </summary>
    public class TrimWallCursor : Brivelin.CyCore.Cursors.Cursor
    {
        private readonly System.Guid cursorGuid;

        public TrimWallCursor(Tool Tool)
            : base(Tool)
        {
            lineWidth = 2;
            lineColor = Color.Green;
            cursorGuid = Guid.NewGuid();
        }

        private void CreateLine3D(TrimWallTool toolTrim, Vector3 startPoint, Vector3 endPoint)
        {
            IGeometryNode node;
            // The first call creates the node; later calls reuse Cursor3D, or stop if it is not a
            // geometry node.
            if (Cursor3D == null)
            {
                node = SceneManager.CreateGeometryNode();
                node.GUID = cursorGuid;
            }
            else
            {
                node = Cursor3D as IGeometryNode;
                if (node == null)
                    return;
                node.ClearGeometry();
            }

            // Missing or coinciding end points leave no 3D cursor.
            if (startPoint == null || endPoint == null)
            {
                Cursor3D = null;
                return;
            }

            if (startPoint.NearEqual(endPoint))
            {
                Cursor3D = null;
                return;
            }

            Line3 shadow = new Line3(startPoint, endPoint);
            // Cursor3D is set only when the wall accepts the line; otherwise it keeps its earlier
            // value.
            if (toolTrim.WallToTrim.AddCursor3D(shadow, node))
                Cursor3D = node;
        }

        /// <summary>
        /// Draws the cursor
        /// </summary>
        /// <param name="graphics">GDI graphics object</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Lines3DClear();
            
            ToolChooseObject toolChooseObject = Tool as ToolChooseObject;
            if (toolChooseObject != null && toolChooseObject.ViewMapLines.ContainsKey(viewMap))
            {
                Line3List lines = (Line3List)toolChooseObject.ViewMapLines[viewMap];
                lines3D.AddRange(lines);
            }

            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }

        /// <summary>
        /// Draws the 3D cursor
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            TrimWallTool toolTrim = Tool as TrimWallTool;
            if (toolTrim != null)
            {
                this.CreateLine3D(toolTrim, toolTrim.WallStartPoint, toolTrim.WallEndPoint);
                if (Cursor3D != null)
                {
                    Vector3 cursorPoint = Cursor3D.GetWorldPosition();
                    // The cursor sits at the node's world position but at the height of the wall
                    // start point.
                    cursorPoint.z = toolTrim.WallStartPoint.z;
                    base.Draw3D(viewMap, cursorPoint);
                }
            }
        }
    }
}
