/*
 * Draws the preview for a midpoint construction in 2D and 3D views. After the first click of
 * ToolMidPoint, and while the parent CadTool3dUniversal has a P1, it marks the start point, the
 * midpoint between the start and the cursor, and the cursor itself. It also draws a line from the
 * start to the cursor and a line from the parent's P1 to that midpoint. Otherwise only the cursor
 * point is marked. The 3D path sizes its crosswires from the parent's snap radius and takes the
 * parent cursor's flags.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.PointConstruction;
using Brivelin.CyMath;
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace DortaRo.Common.Tools.PointConstruction
{
    public class CursorMidPoint3D : Cursor3dUniversal
    {
        // Constructor
        public CursorMidPoint3D(Tool tool)
            : base(tool)
        { }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);
        }

        protected override void Draw2DPrimitives(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // The midpoint tool supplies the start point and click count, and its parent supplies
            // the base point P1.
            ToolMidPoint mTool = tool as ToolMidPoint;
            CadTool3dUniversal pTool = mTool.ParentTool as CadTool3dUniversal;

            if (mTool != null && pTool != null)
            {
                // The full preview appears only after the first click and only when the parent
                // already has a base point.
                if (mTool.Count > 0 && pTool.P1 != null)
                {
                    // Draw StartPoint
                    DrawSnap(graphics, viewMap, mTool.StartPoint);
                    // The midpoint of the start and the cursor is the candidate result: start
                    // (0,0,0) and cursor (2,4,0) give (1,2,0).
                    DrawSnap(graphics, viewMap, mTool.StartPoint.MidPoint(point));

                    // Draw Mouse-Position
                    DrawSnap(graphics, viewMap, point);

                    // Draw connection-Lines
                    DrawLine2D(mTool.StartPoint, point);
                    // Connects the parent's base point to the candidate midpoint.
                    DrawLine2D(pTool.P1, mTool.StartPoint.MidPoint(point));

                    // Draw base point of parent
                    DrawSnap(graphics, viewMap, pTool.P1);
                }
                else
                {
                    DrawSnap(graphics, viewMap, point);
                }
            }


        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw3D(viewMap, point);
        }

        protected override void Draw3DPrimitives(Vector3 point)
        {
            ToolMidPoint mTool = tool as ToolMidPoint;
            CadTool3dUniversal pTool = mTool.ParentTool as CadTool3dUniversal;

            if (mTool != null && pTool != null)
            {
                // Crosswires use the parent's world snap radius, but never less than 0.05.
                double radius = Math.Max(0.05, pTool.GetWourldSnapRadius());

                // Set pointer
                CursorFlags = ((Cursor3dUniversal)pTool.Cursor).CursorFlags;

                if (mTool.Count > 0 && pTool.P1 != null)
                {
                    // Draw StartPoint
                    DrawCrosswire3D(mTool.StartPoint, radius, new Color4(1, 0, 0));
                    DrawCrosswire3D(mTool.StartPoint.MidPoint(point), radius, new Color4(1, 0, 0));

                    DrawCrosswire3D(null, radius, point, point);

                    Color4 color = new Color4(1, 0, 0);

                    // Red finite line from the start point to the cursor, attached to the visual
                    // object.
                    ColoredLine3 lT = new ColoredLine3();

                    lT.Line.p1.CopyValuesFrom(mTool.StartPoint);
                    lT.Line.p2.CopyValuesFrom(point);
                    lT.Color = color;
                    lT.Endless = false;
                    lT.ParentNode = visuObject;

                    visuObject.Lines3D.Add(lT);

                    // Draw connection-Lines
                    color = new Color4(0, 1, 0);
                    // Green finite line from the parent's P1 to the candidate midpoint.
                    lT = new ColoredLine3();

                    lT.Line.p1.CopyValuesFrom(pTool.P1);
                    lT.Line.p2.CopyValuesFrom(mTool.StartPoint.MidPoint(point));
                    lT.Color = color;
                    lT.Endless = false;
                    lT.ParentNode = visuObject;

                    visuObject.Lines3D.Add(lT);

                    // Draw base point of parent
                    DrawCrosswire3D(pTool.P1, radius, color);
                }
                else
                {
                    // Before the first click, only the cursor crosswire is drawn.
                    DrawCrosswire3D(null, radius, point, point);
                }
            }
        }
    }
}
