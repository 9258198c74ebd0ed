/*
 * Draws the rubber-band rectangle of a selection drag. When the tool is a ToolSelect, an XOR
 * rectangle spans from the tool's first point to the mouse point, both converted to pixels; with
 * any other tool nothing is drawn.
 */
using System.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Cursors
{
    public class CursorSelectionRect : Cursor
    {
        public CursorSelectionRect(Tool Tool) :
            base(Tool)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Point posPix = viewMap.WCtoDC(point);
            using (GdiXorDrawing gfxXOR = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                if (Tool is ToolSelect toolSelect)
                {
                    Point firstPix = viewMap.WCtoDC(toolSelect.FirstPoint);
                    gfxXOR.DrawRectangle(firstPix, posPix);
                }
            }
        }
    }
}
